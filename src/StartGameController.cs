/*
 * Holds the level banner and the restart routine. ShowLvlText writes the localized Level_x text
 * plus the level number and triggers its animation. restartButton resets the player, health,
 * traffic, power-ups, counters and the active boss, then saves the game.
 */
using UnityEngine;

public class StartGameController : MonoBehaviour
{

    public static StartGameController instance;
    public GameObject levelText;

    private void Awake()
    {
        if (instance != null)
        {
            Debug.Log("One more StartGameController is used!");
            return;
        }
        instance = this;
    }

    public void ShowLvlText()
    {
        levelText.GetComponent<UnityEngine.UI.Text>().text = LocalizationManager.i.GetText("Level_x") + " " + ScoreController.instance.level;
        levelText.GetComponent<Animator>().SetTrigger("ShowLvl");
    }

    public void restartButton()
    {
        // The player is put back at its start position before being reactivated.
        PowerUpController.instance.actualPlayer.GetComponent<TouchMove>().SetStartPosition();
        PowerUpController.instance.actualPlayer.SetActive(true);
        StopController.instance.End = false;
        HealthController.instance.EndDeathUI();
        HealthController.instance.ResetHealth();
        //reset spawned traffic, items 
        SpawnCars.instance.DespawnCars();
        StopController.instance.BossFight = false;
        PowerUpController.instance.ResetPowerUps();
        ScoreController.instance.KilledCars = 0;
        ScoreController.instance.KilledBosses = 0;
        // Distance rewinds to the value saved at the last boss kill. The level itself is kept.
        ScoreController.instance.distance = ScoreController.instance.saveDistance;
        ScoreController.instance.startDistance = ScoreController.instance.saveDistance;
        //reset boss 
        if (EnemySpawner.instance.actualBoss != null)
        {
            //reset enemy
            if (EnemySpawner.instance.actualBoss.activeSelf)
            {
                // An active boss is reset, which also deactivates it, and spawning is reopened so
                // a boss can appear again.
                EnemySpawner.instance.actualBoss.GetComponent<EnemyController>().ResetBoss();
                EnemySpawner.instance.canSpawn = true;
            }
        }
        //reset hole timer
        SpawnHole.instance.carsDestroyed = 35;
        SaveController.instance.SaveGame();
    }

}
