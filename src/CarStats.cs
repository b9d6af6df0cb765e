using UnityEngine;

/// <summary>
/// The upgrade levels that belong to one car; the shop works on a shared copy of them.
/// </summary>
public class CarStats : MonoBehaviour
{
    public int shield, gun, doubleGun, magnet, laser, nitro;

    public void LoadStatsFromController()
    {
        shield = ShopController.instance.shield;
        gun = ShopController.instance.gun;
        doubleGun = ShopController.instance.doubleGun;
        magnet = ShopController.instance.magnet;
        laser = ShopController.instance.laser;
        nitro = ShopController.instance.nitro;
    }

    public void SetStatsForController()
    {
        ShopController.instance.shield = shield;
        ShopController.instance.gun = gun;
        ShopController.instance.doubleGun = doubleGun;
        ShopController.instance.magnet = magnet;
        ShopController.instance.laser = laser;
        ShopController.instance.nitro = nitro;
    }
}
