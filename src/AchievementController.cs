using UnityEngine;

/// <summary>
/// Keeps which cars are paid for (from the save) and marks the lifetime quests that the save keeps
/// as reached once they meet their goals.
/// </summary>
public class AchievementController : MonoBehaviour
{
    public static AchievementController instance;
    public bool car2Paid, car3Paid;

    public float distanceGoal;
    public int killedCarsGoal, policeCarsGoal, boostersGoal;
    public GameObject distanceDone, killedCarsDone, policeCarsDone, boostersDone;

    private void Awake()
    {
        if (instance != null)
        {
            Debug.Log("One more AchievementController is used!");
            return;
        }
        instance = this;
    }

    public void CheckForAchievements()
    {
        distanceDone.SetActive(ScoreController.instance.OverallDistance >= distanceGoal);
        killedCarsDone.SetActive(ScoreController.instance.OverallKilledCars >= killedCarsGoal);
        policeCarsDone.SetActive(ScoreController.instance.policeCars >= policeCarsGoal);
        boostersDone.SetActive(ScoreController.instance.boosters >= boostersGoal);
    }
}
