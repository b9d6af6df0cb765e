/*
 * Measures the run's distance and tallies kills, then scores the run at death. Distance grows on
 * every physics step until StopController.End is set. The death screen fills its result texts,
 * adds the total to money, updates the best distance in PlayerPrefs and saves the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreController : MonoBehaviour
{
    public static ScoreController instance;
    public int KilledCars, OverallKilledCars, KilledBosses;
    public float OverallDistance;
    public int level;
    public float distance;
    /// <summary>
    /// Baseline subtracted from distance when scoring, so only distance covered after it counts.
    /// </summary>
    public float startDistance;


    public float saveDistance;
    public Text distanceText, killedCarsText, distanceResultText, killedbossesText,metersResultText;

    public GameObject NewBestUI, NewBestShine;

    public Text totalText;
    public int total;

    public int boosters;
    public int policeCars;

    private void Awake()

    {

        if (instance != null)
        {

            Debug.Log("One more ScoreController is used!");

            return;

        }

        instance = this;

    }

    private void FixedUpdate()
    {
        if (!StopController.instance.End)
        {
            // Distance is in kilometres at 1 km per 28 seconds, so one second adds about 0.036 km,
            // or 36 m.
            distance = distance + (Time.fixedDeltaTime / 28f);
            OverallDistance = OverallDistance + (Time.fixedDeltaTime / 28f);
            updateDistanceUI();
        }


    }

    public void updateDistanceUI()
    {
        if (distance < 1)
        {
            // Below 1 km the distance is shown in whole metres; for example, 0.4567 shows "457 m".
            // From 1 km it shows two decimals, with a comma separator replaced by a dot.
            distanceText.text = ((distance * 1000).ToString("0")) + " m";
        }
        else
        {
            distanceText.text = (distance.ToString("F") + " km").Replace(",", ".");
        }

    }

    public void SetStartUI()
    {
        if (saveDistance < 1)
        {
            distanceText.text = ((saveDistance * 1000).ToString("0")) + " meters";
        }
        else
        {
            distanceText.text = (saveDistance.ToString("F") + " km").Replace(",", ".");
        }
    }

    public void SetDeathResultScreen()
    {
        
        metersResultText.text = (distance * 1000).ToString("0");
        killedCarsText.text = KilledCars.ToString();
        // Scores a point per 10 m past startDistance, truncated. For example, 1.50 km with a start
        // of 0.25 gives 125 points.
        distanceResultText.text = ((int)((distance - startDistance) * 100)).ToString("0");
        killedbossesText.text = KilledBosses.ToString();

        // With 12 kills, 1 boss and the 125 distance points above, the total is 138, and it is
        // added to money.
        total = KilledCars + KilledBosses + (int)((distance - startDistance) * 100);
        totalText.text = total.ToString();
        MoneyController.instance.AddMoney(total);

        // The best score is a distance in kilometres, not the point total.
        if (!PlayerPrefs.HasKey("BestScore"))
        {
            PlayerPrefs.SetFloat("BestScore", distance);
            NewBestShine.SetActive(true);
            NewBestUI.SetActive(true);
            Debug.Log("x");
        }
        else if (PlayerPrefs.GetFloat("BestScore") < distance)
        {
            PlayerPrefs.SetFloat("BestScore", distance);
            NewBestShine.SetActive(true);
            NewBestUI.SetActive(true);
        }
        else
        {
            NewBestUI.SetActive(false);
            NewBestShine.SetActive(false);
        }

        // Saving last keeps the money just added and the counters in the file.
        SaveController.instance.SaveGame();
    }
}
