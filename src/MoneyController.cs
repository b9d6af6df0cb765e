/*
 * Holds the player's coin balance and refreshes its text. Each refresh first runs the achievement
 * check.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyController : MonoBehaviour
{
    public static MoneyController instance;
    public int money;

    public Text moneyTextUI;

    private void Awake()

    {

        if (instance != null)
        {

            Debug.Log("One more MoneyController is used!");

            return;

        }

        instance = this;

    }

    /// <summary>
    /// No bounds are checked, so a large subtraction can make money negative.
    /// </summary>
    public void AddMoney(int moneyToAdd)
    {
        money = money + moneyToAdd;
        UpdateMoneyUI();
    }

    public void SubstractMoney(int moneyToSubstract)
    {
        money = money - moneyToSubstract;
        UpdateMoneyUI();
    }
    public void UpdateMoneyUI()
    {
        AchievementController.instance.CheckForAchievements();
        moneyTextUI.text = money.ToString();
    }
}
