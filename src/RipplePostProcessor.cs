using UnityEngine;

/// <summary>
/// Screen ripple after explosions: keeps the ripple's centre and a strength that fades each frame.
/// Drawing it is the renderer's part.
/// </summary>
public class RipplePostProcessor : MonoBehaviour
{
    public static RipplePostProcessor instance;
    public float maxAmount = 50f;
    public float friction = 0.9f;
    public Vector3 center;
    public float amount;

    private void Awake()
    {
        if (instance != null)
        {
            Debug.Log("One more RipplePostProcessor is used!");
            return;
        }
        instance = this;
    }

    void Update()
    {
        amount *= friction;
    }

    public void RippleEffect(Vector3 position)
    {
        center = position;
        amount = maxAmount;
    }
}
