/*
 * Picks and activates boss enemies. Start collects every child of EnemyParent. On each
 * FixedUpdate, while the game is not stopped and canSpawn holds, CheckSpawnCars activates the
 * first boss in child order whose enemyLevel has reached the score level, once the distance is 2
 * past the last saved value. Activating a boss sets BossFight and closes canSpawn until EnemyDeath
 * or another controller reopens it.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject[] EnemyBoss;

    public static EnemySpawner instance;

    public GameObject EnemyParent;

    public bool canSpawn = true;

    public GameObject actualBoss;

    private void Awake()
    {
        // A second instance only logs a message and leaves the first one as the singleton.
        if (instance != null)
        {
            Debug.Log("One more EnemySpawner is used!");
            return;
        }
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {

        EnemyBoss = new GameObject[EnemyParent.transform.childCount];
        //dynamically get all bosses
        for (int i = 0; i < EnemyParent.transform.childCount; i++)
        {
            EnemyBoss[i] = EnemyParent.transform.GetChild(i).gameObject;
        }
    }

    void FixedUpdate()
    {
        if (!StopController.instance.Stop)
        {
            if (canSpawn)
            {
            CheckSpawnCars();
            }
        }
    }

    public void CheckSpawnCars()
    {
        //loop through all bosses, check if Enemycontroller = ScoreController.instance.level
        for (int i = 0; i < EnemyBoss.Length; i++)
        {
            // When the last boss's enemyLevel falls behind the score level, each boss is raised by
            // 24 as the loop reaches it, so a boss set for level 3 also serves level 27.
            if (EnemyBoss[EnemyBoss.Length-1].GetComponent<EnemyController>().enemyLevel < ScoreController.instance.level)
            {
                EnemyBoss[i].GetComponent<EnemyController>().enemyLevel += 24;
            }

            //Distance pre bossov
            if (EnemyBoss[i].GetComponent<EnemyController>().enemyLevel >= ScoreController.instance.level
                && ScoreController.instance.saveDistance + 2f <=  ScoreController.instance.distance)
            {

                EnemyBoss[i].SetActive(true);
            
                StopController.instance.BossFight = true;
                canSpawn = false;
                actualBoss = EnemyBoss[i];

                if (EnemyBoss[i].GetComponent<EnemyController>().SpawnRockets)
                {
                    SpawnRocket.instance.SpawnEnemyRocket();
                }
                break;
            }
          
        }
    }


    public void EnemyDeath()
    {
        //after boss destroy
        //spawn normal
        canSpawn = true;
    }



}
