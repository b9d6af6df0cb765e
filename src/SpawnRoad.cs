using UnityEngine;

public class SpawnRoad : MonoBehaviour
{
    public static SpawnRoad Instance;

    private void Awake()
    {
        if (Instance != null)
        {
            Debug.Log("One more SpawnRoad is used!");
            return;
        }
        Instance = this;
    }

    /// <summary>
    /// After a boss's death animation: traffic and the next boss may come again, and the new level's
    /// banner shows.
    /// </summary>
    public void SetNextLevel()
    {
        StopController.instance.BossFight = false;
        EnemySpawner.instance.EnemyDeath();
        StartGameController.instance.ShowLvlText();
    }
}
