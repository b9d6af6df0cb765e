/*
 * Deactivates its own GameObject whenever the EndAnimation method is invoked.
 */
using UnityEngine;

public class TextScript : MonoBehaviour
{
    void EndAnimation()
    {
        gameObject.SetActive(false);
    }
}
