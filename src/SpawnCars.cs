/*
 * Spawns pooled traffic on a timer in FixedUpdate. Each spawn picks a lane different from the two
 * most recent ones and chooses a car category by random rolls and the kill count. The new car is
 * parented under this object and reset through SetNewCar. While StopController reports Stop, every
 * active child that has TrafficCarHealth is deactivated. The ScoreController, StopController and
 * ObjectPooler singletons must exist before the first FixedUpdate.
 */
using UnityEngine;

public class SpawnCars : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to the first instance; later instances only log and leave it unchanged.
    /// </summary>
    [HideInInspector]
    public static SpawnCars instance;
    public string[] cars;
    public string[] specialCars;
    public string[] trucks;
    public string police;
    public Transform[] placePosition;
    /// <summary>
    /// spawnTime is drawn between spawnRate and this value. The interval is 100 / spawnTime, so a
    /// larger draw means faster spawning: 100 gives 1 second and 1 gives 100 seconds.
    /// </summary>
    public float maxSpawnRate = 150f;
    public float spawnRate = 1;
    private float spawnTime;
    private float time;
    /// <summary>
    /// Kill count below which a roll of 15 or more always gives a regular car.
    /// </summary>
    public int spawnTrucks;
    /// <summary>
    /// Police can appear once KilledCars exceeds this value minus twice the level.
    /// </summary>
    public int spawnPolice;
    public bool spawn = true;

    /// <summary>
    /// The last two lane indices used. 10 is a placeholder that blocks no lane while placePosition
    /// has at most ten entries.
    /// </summary>
    int[] previousRoad;
    /// <summary>
    /// Slot of previousRoad to overwrite next, cycling 0, 1, 0.
    /// </summary>
    int roadi = 0;

    void Awake()
    {
        //Singleton <Instance>
        if (instance != null)
        {
            Debug.Log("One more SpawnCars is used!");
        }
        else instance = this;
    }
    void Start()
    {
        previousRoad = new int[2];
        for (int a = 0; a < previousRoad.Length; a++)
        {
            previousRoad[a] = 10;
        }

        spawnTime = Random.Range(spawnRate, maxSpawnRate);
    }
    void FixedUpdate()
    {
        time += Time.deltaTime;

        // Shortens the interval by kills / 500 seconds; for example, 100 kills give 0.2. It is
        // capped at 0.4 past 200 kills.
        float speed = ScoreController.instance.KilledCars / 500f;
        if (ScoreController.instance.KilledCars > 200)
        {
            speed = 0.4f;
        }

        // The timer resets even when spawning is suppressed, so the next attempt waits a full
        // interval. spawnTime is only rerolled on a real spawn.
        if (time > 100 / spawnTime - speed)
        {
            time = 0;
            if (spawn && !StopController.instance.End && !StopController.instance.BossFight)
            {
                spawnTime = Random.Range(spawnRate, maxSpawnRate);

                Spawn();
            }
        }
        // This runs every fixed step while Stop holds, so newly active cars are hidden again.
        if (StopController.instance.Stop)
        {
            DespawnCars();
        }

    }
    public void DespawnCars()
    {
        // Only children carrying TrafficCarHealth are touched; they are deactivated rather than
        // destroyed, which keeps them in the pool.
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            GameObject go = gameObject.transform.GetChild(i).gameObject;

            if (go.GetComponent<TrafficCarHealth>() != null)
            {
                if (go.activeSelf == true)
                {
                    go.SetActive(false);
                }
            }
        }
    }
    void Spawn()
    {
        int roadId = Random.Range(0, placePosition.Length);

        // Rerolls recursively. Once two distinct lanes are recorded, placePosition needs at least
        // three entries for any roll to pass.
        if (roadId == previousRoad[0] || roadId == previousRoad[1])
        {
            Spawn();
            return;
        }

        if (roadi > 1)
        {
            roadi = 0;
        }

        previousRoad[roadi] = roadId;

        roadi++;
        GameObject clone;

        // Below 15 (15%), a special car spawns if kills exceed 5; otherwise nothing spawns. At 15
        // or above, a regular car spawns under the spawnTrucks threshold; past it, a second roll
        // decides.
        int r = Random.Range(0, 100);

        if (r >= 15)
        {
            if (ScoreController.instance.KilledCars < spawnTrucks)
            {
                int carId = Random.Range(0, cars.Length);

                clone = ObjectPooler.instance.SpawnFromPool(cars[carId], placePosition[roadId].position, Quaternion.identity);
                if (clone)
                {
                    // Keeping clones under this object lets DespawnCars and ExplodeAll find them
                    // among its children.
                    if (clone.transform.parent != gameObject.transform)
                    {
                        clone.transform.parent = gameObject.transform;
                    }

                    clone.GetComponent<TrafficCarHealth>().SetNewCar();
                }
                return;
            }
            else
            {

                r = Random.Range(0, 100);

                // A roll of 94–99 gives police only if the kill condition holds. Otherwise the
                // roll falls through to the regular-car branch, since it is also at least 15.
                if (r >= 94 && spawnPolice - ScoreController.instance.level * 2 < ScoreController.instance.KilledCars)
                {
                    clone = ObjectPooler.instance.SpawnFromPool(police, placePosition[roadId].position, Quaternion.identity);
                    if (clone)
                    {
                        if (clone.transform.parent != gameObject.transform)
                        {
                            clone.transform.parent = gameObject.transform;
                        }

                        clone.GetComponent<TrafficCarHealth>().SetNewCar();
                    }
                }
                else if (r >= 15)
                {
                    int carId = Random.Range(0, cars.Length);

                    clone = ObjectPooler.instance.SpawnFromPool(cars[carId], placePosition[roadId].position, Quaternion.identity);
                    if (clone)
                    {
                        if (clone.transform.parent != gameObject.transform)
                        {
                            clone.transform.parent = gameObject.transform;
                        }

                        clone.GetComponent<TrafficCarHealth>().SetNewCar();
                    }
                }
                else if (ScoreController.instance.level > 1)
                {
                    int carId = Random.Range(0, trucks.Length);

                    clone = ObjectPooler.instance.SpawnFromPool(trucks[carId], placePosition[roadId].position, Quaternion.identity);
                    if (clone)
                    {
                        if (clone.transform.parent != gameObject.transform)
                        {
                            clone.transform.parent = gameObject.transform;
                        }

                        clone.GetComponent<TrafficCarHealth>().SetNewCar();
                    }
                }
            }
        }
        else if (ScoreController.instance.KilledCars > 5)
        {
            int carId = Random.Range(0, specialCars.Length);

            clone = ObjectPooler.instance.SpawnFromPool(specialCars[carId], placePosition[roadId].position, Quaternion.identity);
            if (clone)
            {
                if (clone.transform.parent != gameObject.transform)
                {
                    clone.transform.parent = gameObject.transform;
                }

                clone.GetComponent<TrafficCarHealth>().SetNewCar();
            }
        }
    }
}
