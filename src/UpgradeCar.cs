using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One car's shop panel: the labels of its six upgrade levels.
/// </summary>
public class UpgradeCar : MonoBehaviour
{
    public Text shieldText, gunText, doubleGunText, magnetText, laserText, nitroText;

    public void SetAnimationShow()
    {
        GetComponent<Animator>().SetBool("Show", true);
    }
}
