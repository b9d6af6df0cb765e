using UnityEngine;

/// <summary>
/// The upgrade shop of the car on show: its six upgrade levels, the bonus each level gives and the
/// price of the next one.
/// </summary>
public class ShopController : MonoBehaviour
{
    public static ShopController instance;
    public GameObject[] shopUIs;
    public GameObject actualUI;
    public int shield, gun, doubleGun, magnet, laser, nitro;
    // Bonuses looked up by level.
    public int[] health, gunDamage, sideGunDamage;
    // price[level] buys the step from level to level + 1; no level goes past this table.
    public int[] price;

    private void Awake()
    {
        if (instance != null)
        {
            Debug.Log("One more ShopController is used!");
            return;
        }
        instance = this;
    }

    public void LoadUI()
    {
        UpgradeCar ui = actualUI.GetComponent<UpgradeCar>();
        ui.shieldText.text = shield.ToString();
        ui.gunText.text = gun.ToString();
        ui.doubleGunText.text = doubleGun.ToString();
        ui.magnetText.text = magnet.ToString();
        ui.laserText.text = laser.ToString();
        ui.nitroText.text = nitro.ToString();
    }

    int[] Levels()
    {
        return new int[] { shield, gun, doubleGun, magnet, laser, nitro };
    }

    bool Affordable(int level)
    {
        return level < price.Length && MoneyController.instance.money >= price[level];
    }

    /// <summary>
    /// upgrade: 0 shield, 1 gun, 2 doubleGun, 3 magnet, 4 laser, 5 nitro.
    /// </summary>
    public void BuyUpgrade(int upgrade)
    {
        int level = Levels()[upgrade];
        if (!Affordable(level))
        {
            return;
        }
        MoneyController.instance.SubstractMoney(price[level]);
        switch (upgrade)
        {
            case 0: shield++; break;
            case 1: gun++; break;
            case 2: doubleGun++; break;
            case 3: magnet++; break;
            case 4: laser++; break;
            case 5: nitro++; break;
        }
        LoadUI();
        SaveController.instance.SaveGame();
    }

    public bool CanBuy()
    {
        foreach (int level in Levels())
        {
            if (Affordable(level))
            {
                return true;
            }
        }
        return false;
    }

    public void SetDoubleGun()
    {
        PowerUpController.instance.actualPlayer.transform.Find("DoubleGun").gameObject.SetActive(doubleGun > 0);
    }
}
