/*
 * Exposes the first awakened SpawnHole statically, with a public carsDestroyed count; later copies
 * only log.
 */
using UnityEngine;

public class SpawnHole : MonoBehaviour
{
    public static SpawnHole instance;
    public int carsDestroyed;

    private void Awake()
    {
        if (instance != null)
        {
            Debug.Log("One more SpawnHole is used!");
            return;
        }
        instance = this;
    }
}
