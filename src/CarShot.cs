using UnityEngine;

/// <summary>
/// One of the player's bullets; whatever it hits reads its damage.
/// </summary>
public class CarShot : MonoBehaviour
{
    public int damage;
}
