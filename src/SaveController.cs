/*
 * Persists game progress in PlayerPrefs and restores it at startup. Start loads the save, spawns a
 * pooled text object, caps the frame rate at 60 and shows the app version. With no saved money
 * key, loading treats the start as a first run and opens the help screen instead of restoring
 * anything. Saving writes the totals from MoneyController and ScoreController, the car purchase
 * flags, each car's upgrade levels and the audio mute flags. Booleans are stored as 1 or 0 ints.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SaveController : MonoBehaviour
{
    public static SaveController instance;
    public Text versionText;

    public Button buttonToHelp;
    private void Awake()

    {

        if (instance != null)
        {

            Debug.Log("One more SaveController is used!");

            return;

        }

        instance = this;

    }
    private void Start()
    {

        

        LoadGame();
        LoadOneText();
        Application.targetFrameRate = 60;
        SetVersionAbout();
    }

    void SetVersionAbout()
    {
        versionText.text = Application.version;
    }

    /// <summary>
    /// Called by ScoreController at the end of each run, after that run's score has been added to
    /// money.
    /// </summary>
    public void SaveGame()
    {
        PlayerPrefs.SetInt("Money", MoneyController.instance.money);
        PlayerPrefs.SetFloat("QuestDistance", ScoreController.instance.OverallDistance);
        PlayerPrefs.SetInt("QuestCars", ScoreController.instance.OverallKilledCars);
        PlayerPrefs.SetInt("QuestPolice", ScoreController.instance.policeCars);
        PlayerPrefs.SetInt("QuestBoosters", ScoreController.instance.boosters);
        PlayerPrefs.SetInt("Level", ScoreController.instance.level);
        PlayerPrefs.SetFloat("StartDist", ScoreController.instance.saveDistance);

        if (AchievementController.instance.car2Paid)
        {
            PlayerPrefs.SetInt("car2", 1);
        }
        else
        {

            PlayerPrefs.SetInt("car2", 0);
        }

        if (AchievementController.instance.car3Paid)
        {
            PlayerPrefs.SetInt("car3", 1);
        }
        else
        {

            PlayerPrefs.SetInt("car3", 0);
        }

        // Refreshes the selected car's CarStats from the controller before the loop, so its
        // upgrades are included in the save.
        CarChangeController.instance.cars[CarChangeController.instance.actualCar].GetComponent<CarStats>().LoadStatsFromController();
        for (int i = 0; i < CarChangeController.instance.cars.Length; i++)
        {
            CarStats car = CarChangeController.instance.cars[i].GetComponent<CarStats>();
            // The keys are suffixed with the car index, such as carShield0 and carShield1, so
            // reordering cars would mix up their saved levels.
            PlayerPrefs.SetInt("carShield" + i, car.shield);
            PlayerPrefs.SetInt("carGun" + i, car.gun);
            PlayerPrefs.SetInt("carDoubleGun" + i, car.doubleGun);
            PlayerPrefs.SetInt("carMagnet" + i, car.magnet);
            PlayerPrefs.SetInt("carLaser" + i, car.laser);
            PlayerPrefs.SetInt("carNitro" + i, car.nitro);

        }
        if(AudioCotroller.instance.audioMute)
        {
            PlayerPrefs.SetInt("audioMute", 1);
        }
        else
        {
            PlayerPrefs.SetInt("audioMute", 0);
        }
        if (AudioCotroller.instance.soundMute)
        {
            PlayerPrefs.SetInt("soundMute", 1);
        }
        else
        {
            PlayerPrefs.SetInt("soundMute", 0);
        }
    }

    public void LoadGame()
    {
        // A missing Money key marks a first launch: help opens, and everything else keeps its
        // scene values without a UI refresh.
        if (!PlayerPrefs.HasKey("Money"))
        {
            buttonToHelp.onClick.Invoke();
            return;
        }
        
        MoneyController.instance.money = PlayerPrefs.GetInt("Money");
        ScoreController.instance.OverallDistance = PlayerPrefs.GetFloat("QuestDistance");
        ScoreController.instance.OverallKilledCars = PlayerPrefs.GetInt("QuestCars");
        ScoreController.instance.policeCars = PlayerPrefs.GetInt("QuestPolice");
        ScoreController.instance.boosters = PlayerPrefs.GetInt("QuestBoosters");
        ScoreController.instance.level = PlayerPrefs.GetInt("Level");
        ScoreController.instance.saveDistance = PlayerPrefs.GetFloat("StartDist");
        // The run starts from the saved start distance instead of zero.
        ScoreController.instance.distance = ScoreController.instance.saveDistance;

        if (PlayerPrefs.GetInt("car2")==1)
        {
            AchievementController.instance.car2Paid = true;
        }
        else
        {

            AchievementController.instance.car2Paid = false;
        }
        if (PlayerPrefs.GetInt("car3") == 1)
        {
            AchievementController.instance.car3Paid = true;
        }
        else
        {

            AchievementController.instance.car3Paid = false;
        }
        // PlayerPrefs returns 0 for missing keys, so a car with no saved entries loads with every
        // level at 0.
        for (int i = 0; i < CarChangeController.instance.cars.Length; i++)
        {
            CarStats car = CarChangeController.instance.cars[i].GetComponent<CarStats>();
            car.shield = PlayerPrefs.GetInt("carShield" + i);
            car.gun = PlayerPrefs.GetInt("carGun" + i);
            car.doubleGun = PlayerPrefs.GetInt("carDoubleGun" + i);
            car.magnet = PlayerPrefs.GetInt("carMagnet" + i);
            car.laser = PlayerPrefs.GetInt("carLaser" + i);
            car.nitro = PlayerPrefs.GetInt("carNitro" + i);

        }

        if (PlayerPrefs.GetInt("audioMute") == 1)
        {
            AudioCotroller.instance.audioMute = true;
        }
        else
        {
            AudioCotroller.instance.audioMute = false;
        }
        if (PlayerPrefs.GetInt("soundMute") == 1)
        {
            AudioCotroller.instance.soundMute = true;
        }
        else
        {
            AudioCotroller.instance.soundMute = false;
        }
        UpdateUI();
    }

    /// <summary>
    /// Pushes the loaded values into the selected car's stats, the money text, the start distance
    /// text and the audio mute state.
    /// </summary>
    public void UpdateUI()
    {
        CarChangeController.instance.cars[CarChangeController.instance.actualCar].GetComponent<CarStats>().SetStatsForController();
        MoneyController.instance.UpdateMoneyUI();
        ScoreController.instance.SetStartUI();

        AudioCotroller.instance.SetAudioMusicMute(AudioCotroller.instance.audioMute);
        AudioCotroller.instance.SetSoundMute(AudioCotroller.instance.soundMute);


    }

    public void LoadOneText()
    {
        // If the pool returns nothing, the call does nothing.
        GameObject textTmp = ObjectPooler.instance.SpawnFromPool("text", transform.position, Quaternion.identity);
        if (textTmp)
        {

            TMPro.TextMeshPro textTmpCurrent = textTmp.GetComponent<TMPro.TextMeshPro>();
            // Keeps the RGB values and sets alpha to 255, then sets the text to a single space.
            textTmpCurrent.color = new Color(textTmpCurrent.color.r, textTmpCurrent.color.g, textTmpCurrent.color.b, 255);
            textTmpCurrent.text = " ";

        }
    }
}
