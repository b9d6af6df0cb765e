/*
 * Spawns an EnemyRocket from the object pool at this object's position with no rotation; the first
 * awakened instance is reachable statically, and later ones only log.
 */
using UnityEngine;

public class SpawnRocket : MonoBehaviour
{
    public static SpawnRocket instance;

    private void Awake()
    {
        if (instance != null)
        {
            Debug.Log("One more SpawnRocket is used!");
            return;
        }
        instance = this;
    }

    public void SpawnEnemyRocket()
    {
        ObjectPooler.instance.SpawnFromPool("EnemyRocket", transform.position, Quaternion.identity);
    }
}
