/*
 * Fires pooled EnemyShot4 bullets from every spawn point every 3.5 seconds once the object is
 * below y 7 and End is not set, and sets the Shot animator flag.
 */
using UnityEngine;

public class ShotEnemySide : MonoBehaviour
{

    private float spawnTime = 3.5f;
    private float actTime;
    public Transform[] BulletSpawnPlace;
    private string BulletType = "EnemyShot4";

    private void FixedUpdate()
    {
        actTime += Time.deltaTime;
        // The timer keeps running while firing is blocked, so the first eligible physics step
        // fires at once.
        if (actTime >= spawnTime)
        {
            if (this.transform.position.y < 7f)
            {

                if (!StopController.instance.End)
                {
                    actTime = 0;
                    SpawnBullet();
                    ButtonClick.instance.EnemyGunShot();

                }

            }
        }
    }

    public void SpawnBullet()
    {
        for (int i = 0; i < BulletSpawnPlace.Length; i++)
        {
            ObjectPooler.instance.SpawnFromPool(BulletType, BulletSpawnPlace[i].transform.position, BulletSpawnPlace[i].transform.rotation);
        }

        this.gameObject.GetComponent<Animator>().SetBool("Shot", true);
    }

}
