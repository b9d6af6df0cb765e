/*
 * Cycles through the selectable cars in the shop, one step per arrow press with wrap-around at
 * both ends. Each step fades the current car and its shop panel out, makes the next car the active
 * player in PowerUpController, points ShopController at that car's panel and reloads it. It then
 * shows either the play button or the locked one, based on the paid flags in
 * AchievementController. The index bounds come from shopUIs.Length, so cars must have at least
 * that many entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarChangeController : MonoBehaviour
{
    public static CarChangeController instance;

    /// <summary>
    /// Index shared by cars and ShopController.shopUIs; SaveController also reads it to find the
    /// selected car.
    /// </summary>
    public int actualCar;
    public GameObject[] cars;
    public GameObject ShopPlayButton, ShopPlayButtonLocked;


    private void Awake()

    {

        if (instance != null)
        {

            Debug.Log("One more CarChangeController is used!");

            return;

        }

        instance = this;

    }



    public void RightArrow()
    {
        // The outgoing car's animation and stats calls run before actualCar changes, so they act
        // on the car being left.
        ShopController.instance.shopUIs[actualCar].GetComponent<Animator>().SetBool("GoLeft", true);
        cars[actualCar].GetComponent<TouchMove>().StartFadeAwayAnim();
        cars[actualCar].GetComponent<CarStats>().LoadStatsFromController();
        actualCar = actualCar + 1;


        // Wraps past the last panel, for example with three panels 2 goes to 3 and then back to 0.
        if (actualCar > ShopController.instance.shopUIs.Length - 1)
        {
            actualCar = 0;
        }
        cars[actualCar].SetActive(true);
        PowerUpController.instance.actualPlayer = cars[actualCar];
        cars[actualCar].GetComponent<TouchMove>().StartFadeInAnim();
        cars[actualCar].GetComponent<CarStats>().SetStatsForController();
        Animator shopUIAnim = ShopController.instance.shopUIs[actualCar].GetComponent<Animator>();
        ShopController.instance.shopUIs[actualCar].SetActive(true);
        ShopController.instance.actualUI = ShopController.instance.shopUIs[actualCar];
        ShopController.instance.LoadUI();
        shopUIAnim.SetBool("ComeRight", true);

        CheckIfCarBought();

    }
    /// <summary>
    /// Car 0 is always playable. Cars 1 and 2 show the locked button until they are paid for, and
    /// any index above 2 falls through to playable.
    /// </summary>
    void CheckIfCarBought()
    {
        if (actualCar == 0)
        {
            ShopPlayButton.SetActive(true);
            ShopPlayButtonLocked.SetActive(false);
        }
        else if(actualCar == 1 && !AchievementController.instance.car2Paid)
        {
            ShopPlayButton.SetActive(false);
            ShopPlayButtonLocked.SetActive(true);
        }
        else if (actualCar == 2 && !AchievementController.instance.car3Paid)
        {
            ShopPlayButton.SetActive(false);
            ShopPlayButtonLocked.SetActive(true);
        }
        else
        {
            ShopPlayButton.SetActive(true);
            ShopPlayButtonLocked.SetActive(false);
        }
    }

    public void LeftArrow()
    {
        ShopController.instance.shopUIs[actualCar].GetComponent<Animator>().SetBool("GoRight", true);
        cars[actualCar].GetComponent<TouchMove>().StartFadeAwayAnim();
        cars[actualCar].GetComponent<CarStats>().LoadStatsFromController();
        actualCar = actualCar - 1;

        // Wraps below zero to the last panel, for example 0 goes to -1 and then to 2 with three
        // panels.
        if (actualCar == -1)
        {
            actualCar = ShopController.instance.shopUIs.Length - 1;
        }
        cars[actualCar].SetActive(true);
        cars[actualCar].GetComponent<CarStats>().SetStatsForController();
        PowerUpController.instance.actualPlayer = cars[actualCar];
        cars[actualCar].GetComponent<TouchMove>().StartFadeInAnim();
        Animator shopUIAnim = ShopController.instance.shopUIs[actualCar].GetComponent<Animator>();
        ShopController.instance.shopUIs[actualCar].SetActive(true);
        ShopController.instance.actualUI = ShopController.instance.shopUIs[actualCar];
        ShopController.instance.LoadUI();
        shopUIAnim.SetBool("ComeLeft", true);
        CheckIfCarBought();
    }


}
