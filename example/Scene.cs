/*
 * Builds the whole game scene in code and resolves objects by name for the command loop. Build
 * creates the root, then the controllers, audio, menus, HUD, panels, player cars, shop, quests,
 * lanes, bosses and pooled prefabs. It fills each controller's fields with the components the
 * helpers return and adds button listeners that call controller methods in a fixed order. The
 * helpers Obj, Label, Button, Sound, Car, Shot, ShopPanel, Boss, Traffic, Body and Pool each
 * create a child under a given parent and return the part Build wires. Find lets commands pick one
 * object among several that share a name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part of loading the game's scene: its objects with the real scripts, wired as the
/// scene holds them. Everything is built under an inactive root and woken at once, so every field
/// is set before Awake.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Bosses and traffic cars start with Green and switch to Red at half health. Both health bars
    /// are first painted Green.
    /// </summary>
    static readonly Color Green = new Color(0, 1, 0), Red = new Color(1, 0, 0);

    public static GameObject Build()
    {
        Engine.Clear();
        GameObject root = new GameObject("Scene");
        // The root is made inactive before any child exists. Children that Obj sets active stay
        // inactive in the hierarchy until the root is switched on at the end.
        root.SetActive(false);
        Transform r = root.transform;

        // The strings load in this Awake, before any SetLocalizedText wakes.
        Add<LocalizationController>(Obj("LocalizationController", r));
        // The "MainCamera" tag is what Camera.main looks for.
        Obj("Main Camera", r, "MainCamera").AddComponent<Camera>();
        Obj("EventSystem", r).AddComponent<EventSystem>();
        Transform canvas = Obj("Canvas", r).transform;
        GraphicRaycaster raycaster = canvas.gameObject.AddComponent<GraphicRaycaster>();

        // Each controller sits on its own object under the root. Add returns the component so
        // later steps can set its fields.
        StopController stop = Add<StopController>(Obj("StopController", r));
        BackController back = Add<BackController>(Obj("BackController", r));
        StartGameController start = Add<StartGameController>(Obj("StartGameController", r));
        ScoreController score = Add<ScoreController>(Obj("ScoreController", r));
        MoneyController money = Add<MoneyController>(Obj("MoneyController", r));
        HealthController health = Add<HealthController>(Obj("HealthController", r));
        PowerUpController powerUps = Add<PowerUpController>(Obj("PowerUpController", r));
        SaveController save = Add<SaveController>(Obj("SaveController", r));
        ShopController shop = Add<ShopController>(Obj("ShopController", r));
        CarChangeController carChange = Add<CarChangeController>(Obj("CarChangeController", r));
        AchievementController achievements = Add<AchievementController>(Obj("AchievementController", r));
        AudioCotroller audio = Add<AudioCotroller>(Obj("AudioCotroller", r));
        PlayMusic music = Add<PlayMusic>(Obj("PlayMusic", r));
        ButtonClick buttonClick = Add<ButtonClick>(Obj("ButtonClick", r));
        ExplosionSound explosion = Add<ExplosionSound>(Obj("ExplosionSound", r));
        Add<RipplePostProcessor>(Obj("RipplePostProcessor", r));
        ObjectPooler pooler = Add<ObjectPooler>(Obj("ObjectPooler", r));
        EnemySpawner enemySpawner = Add<EnemySpawner>(Obj("EnemySpawner", r));
        SpawnCars spawnCars = Add<SpawnCars>(Obj("SpawnCars", r));
        Add<SpawnRoad>(Obj("SpawnRoad", r));
        // The rocket spawner sits at height 12, the same height as the traffic lanes below.
        Add<SpawnRocket>(Obj("SpawnRocket", r, at: new Vector3(3, 12)));
        Add<SpawnHole>(Obj("SpawnHole", r));
        Add<FPSDisplay>(Obj("FPSDisplay", r));

        // Sounds
        music.menuMusic = Sound("MenuMusic", r);
        // Only menu music plays on awake, matching the menu being shown first. Game music and the
        // effect sources wait for a call.
        music.gameMusic = Sound("GameMusic", r, playOnAwake: false);
        explosion.explosion = Sound("ExplosionSource", r, playOnAwake: false);
        buttonClick.enemyGunShot = Sound("EnemyGunShotSource", r, playOnAwake: false);
        // The laser sound's object is switched off right after creation. It still joins
        // audio.sounds, so muting reaches it.
        powerUps.laserSound = Sound("LaserSound", r).gameObject;
        powerUps.laserSound.SetActive(false);
        // These arrays are what AudioCotroller's mute methods loop over. A source left out of them
        // would ignore the music and sound switches.
        audio.music = new[] { music.menuMusic, music.gameMusic };
        audio.sounds = new[] { explosion.explosion, buttonClick.enemyGunShot, powerUps.laserSound.GetComponent<AudioSource>() };

        // Menu, with a label for each way SetLocalizedText shapes its text
        Transform menu = Obj("Menu", canvas).transform;
        // Each label sets StringID and caseType before the root wakes, so SetLocalizedText sees
        // them in its Awake.
        Localized("PlayLabel", menu, "play", CASE_TYPE.UPPER);
        Localized("ShopLabel", menu, "upgrade_shop", CASE_TYPE.UPPER_FIRST);
        Localized("SettingsLabel", menu, "settings", CASE_TYPE.LOWER);
        Localized("DistanceLabel", menu, "distance", CASE_TYPE.DVOJBODKA);
        save.versionText = Label("VersionText", menu);

        // In-run interface
        Transform hud = Obj("Hud", canvas).transform;
        score.distanceText = Label("DistanceText", hud);
        money.moneyTextUI = Label("MoneyText", hud);
        // HealthUI is an Image, whose fillAmount the "show" command prints.
        health.HealthUI = Obj("HealthBar", hud).AddComponent<Image>();
        // One pause button is shared by StopController and HealthController. A click pauses first,
        // then switches to menu music, in the order the listeners are given.
        stop.pauseButton = health.pauseButton = Button("PauseButton", hud, stop.PauseGame, music.PlayMenuMusic).gameObject;
        powerUps.TextMagnet = Label("TextMagnet", hud).gameObject;
        powerUps.TextNitro = Label("TextNitro", hud).gameObject;
        powerUps.TextLaser = Label("TextLaser", hud).gameObject;
        // The three power-up timers start hidden.
        foreach (GameObject timer in new[] { powerUps.TextMagnet, powerUps.TextNitro, powerUps.TextLaser }) timer.SetActive(false);
        start.levelText = Label("LevelText", hud).gameObject;
        start.levelText.AddComponent<Animator>();
        health.DamageGradient = Obj("DamageGradient", hud).AddComponent<Animator>();
        health.HealGradient = Obj("HealGradient", hud).AddComponent<Animator>();

        // Pause, settings and help panels
        stop.pauseUI = Obj("PauseUI", canvas).gameObject;
        stop.pauseUI.AddComponent<Animator>();
        // Resume unpauses, then stops menu music and starts game music.
        Button("Resume", stop.pauseUI.transform, stop.UnPauseGame, music.menuMusic.Stop, music.gameMusic.Play);
        stop.settingsUI = Obj("SettingsUI", canvas);
        Animator settingsAnim = stop.settingsUI.AddComponent<Animator>();
        stop.settingsUI.AddComponent<ScriptForBackController>();
        // The help panel is created inactive. openHelp switches it on before sending
        // SetHelpActive.
        GameObject help = Obj("HelpUI", canvas, active: false);
        help.AddComponent<ScriptForBackController>();
        Localized("HelpText", help.transform, "help_text", CASE_TYPE.NORMAL);
        // One action serves both the menu's Help and the pause screen's Help.
        UnityAction openHelp = () => { help.SetActive(true); help.SendMessage("SetHelpActive"); };
        save.buttonToHelp = Button("Help", menu, openHelp);
        Button("PauseHelp", stop.pauseUI.transform, openHelp);
        // From the HUD, settings open through StopController.SetSettings. From the menu, they open
        // by setting the Animator's "Show" bool directly.
        stop.settingsButton = Button("SettingsButton", hud, stop.SetSettings, () => stop.settingsUI.SendMessage("SetSettingsActive")).gameObject;
        Button("MenuSettings", menu, () => settingsAnim.SetBool("Show", true), () => stop.settingsUI.SendMessage("SetSettingsActive"));
        // Back buttons reached from the menu end with SetQuitTrue. Their in-game twins,
        // BackHelpPause and BackSettingsGame, leave that out.
        back.buttonBackHelp = Button("BackHelp", help.transform, () => help.SetActive(false), back.SetHelpFalse, back.SetQuitTrue);
        back.buttonBackHelpPause = Button("BackHelpPause", help.transform, () => help.SetActive(false), back.SetHelpFalse);
        back.buttonBackSettings = Button("BackSettings", stop.settingsUI.transform, stop.UnsetMenuSettings, back.SetSettingsFalse, back.SetQuitTrue);
        back.buttonBackSettingsGame = Button("BackSettingsGame", stop.settingsUI.transform, stop.UnsetSettings, back.SetSettingsFalse);

        // Death screen
        health.deathUI = Obj("DeathUI", canvas);
        health.deathUI.AddComponent<Animator>();
        Transform death = health.deathUI.transform;
        score.metersResultText = Label("MetersResultText", death);
        score.killedCarsText = Label("KilledCarsText", death);
        score.distanceResultText = Label("DistanceResultText", death);
        score.killedbossesText = Label("KilledBossesText", death);
        score.totalText = Label("TotalText", death);
        // The new-best marks and CanBuyItem start hidden on the death screen.
        score.NewBestUI = Obj("NewBestUI", death, active: false);
        score.NewBestShine = Obj("NewBestShine", death, active: false);
        health.canBuyItem = Obj("CanBuyItem", death, active: false);
        // Restart calls start.restartButton before swapping to game music.
        Button("Restart", death, start.restartButton, music.menuMusic.Stop, music.gameMusic.Play);
        stop.buttonToMenu = Button("ToMenu", death, () => stop.SetMenu(true), back.SetQuitTrue);

        // Road, cars and the player's shots
        Transform startPlace = Obj("StartPlace", r, at: new Vector3(3, -4)).transform;
        Transform deathPlace = Obj("DeathPlace", r, at: new Vector3(3, -20)).transform;
        // Three player cars with health 300, 400 and 500 and speed 5, 6 and 7. Only Car1 starts
        // active, which is why actualPlayer is set to cars[0].
        carChange.cars = new[]
        {
            Car("Car1", r, 300, 5, startPlace, deathPlace, raycaster, true),
            Car("Car2", r, 400, 6, startPlace, deathPlace, raycaster, false),
            Car("Car3", r, 500, 7, startPlace, deathPlace, raycaster, false),
        };
        powerUps.actualPlayer = carChange.cars[0];
        powerUps.magnetForce = 5;
        powerUps.laserDmg = 2;
        Transform shots = Obj("PlayerShots", r).transform;
        // The player's shots carry tags "Bullet" and "Bullet-side" with damage 50 and 25. The
        // Laser gets only a tag and a collider, with no CarShot damage.
        Shot("Bullet", shots, "Bullet", 50);
        Shot("BulletSide", shots, "Bullet-side", 25);
        Obj("Laser", shots, "Laser").AddComponent<Collider2D>();

        // Shop: one panel a car, the upgrade buttons and the car arrows
        GameObject shopUI = Obj("ShopUI", canvas);
        shopUI.AddComponent<ScriptForBackController>();
        // Range(1, 3) yields 1, 2, 3, giving ShopUI1 to ShopUI3. Only the first is active, and
        // actualUI starts on it.
        shop.shopUIs = Enumerable.Range(1, 3).Select(i => ShopPanel("ShopUI" + i, shopUI.transform, i == 1)).ToArray();
        shop.actualUI = shop.shopUIs[0];
        // The stat tables have six entries and the price table five.
        shop.health = new[] { 0, 100, 200, 300, 400, 500 };
        shop.gunDamage = new[] { 0, 5, 10, 15, 20, 25 };
        shop.sideGunDamage = new[] { 0, 5, 10, 15, 20, 25 };
        shop.price = new[] { 100, 200, 400, 800, 1600 };
        string[] upgrades = { "Shield", "Gun", "DoubleGun", "Magnet", "Laser", "Nitro" };
        for (int i = 0; i < upgrades.Length; i++)
        {
            // The index is copied because a C# for-loop variable is shared by every closure.
            // Without the copy every button would call BuyUpgrade(6); with it, BuyShield calls
            // BuyUpgrade(0).
            int upgrade = i;
            Button("Buy" + upgrades[i], shopUI.transform, () => shop.BuyUpgrade(upgrade));
        }
        Button("LeftArrow", shopUI.transform, carChange.LeftArrow);
        Button("RightArrow", shopUI.transform, carChange.RightArrow);
        // One Play button for the menu and the shop, so the purchase check holds on both.
        carChange.ShopPlayButton = Button("Play", canvas, back.SetQuitFalse, stop.PlayGame, music.menuMusic.Stop, music.gameMusic.Play).gameObject;
        carChange.ShopPlayButtonLocked = Obj("ShopPlayLocked", canvas, active: false);
        stop.buttonToShop = Button("Shop", menu, stop.SetShop, () => shopUI.SendMessage("SetShopActive"));
        // shop.actualUI is read when the button is clicked, so Back hides whichever car panel is
        // current then.
        back.buttonBackShop = Button("BackShop", shopUI.transform, () => shop.actualUI.GetComponent<Animator>().SetBool("Show", false), back.SetShopFalse, back.SetQuitTrue);

        // Lifetime quests
        Transform quests = Obj("Quests", canvas).transform;
        // Quest goals are compared against ScoreController's lifetime totals in
        // CheckForAchievements.
        achievements.distanceGoal = 10;
        achievements.killedCarsGoal = 100;
        achievements.policeCarsGoal = 10;
        achievements.boostersGoal = 20;
        // Each quest mark starts hidden until CheckForAchievements switches it on.
        achievements.distanceDone = Obj("DistanceDone", quests, active: false);
        achievements.killedCarsDone = Obj("KilledCarsDone", quests, active: false);
        achievements.policeCarsDone = Obj("PoliceCarsDone", quests, active: false);
        achievements.boostersDone = Obj("BoostersDone", quests, active: false);

        // Traffic lanes
        spawnCars.placePosition = Enumerable.Range(0, 5).Select(i => Obj("Lane" + i, spawnCars.transform, at: new Vector3(0.6f + 1.25f * i, 12)).transform).ToArray();
        // These names must equal pool tags, and each pool's tag is its prefab's name.
        spawnCars.cars = new[] { "Car" };
        spawnCars.specialCars = new[] { "SpecialCar" };
        spawnCars.trucks = new[] { "Truck" };
        spawnCars.police = "Police";
        spawnCars.spawnRate = 50;
        spawnCars.spawnTrucks = 10;
        spawnCars.spawnPolice = 20;

        // Bosses, from the lowest level up: each enemyLevel is the highest level it covers, and the
        // last covers level 24, so the list cycles from level 25.
        enemySpawner.EnemyParent = Obj("Bosses", r);
        Transform bosses = enemySpawner.EnemyParent.transform;
        // One variable is reused to set each boss's own flags right after Boss creates it.
        EnemyController boss = Boss("Boss1", bosses, 6, 100, "EnemyShot1", aim: true);
        boss.followReverse = true;
        boss = Boss("Boss2", bosses, 12, 150, "EnemyShot2", aim: false);
        boss.move = true;
        boss.SpawnRockets = true;
        boss.OnDeathPowerUpSecond = "Magnet";
        boss = Boss("Boss3", bosses, 18, 200, "EnemyShot3", aim: true);
        boss.follow = true;
        boss.CustomShots = true;
        boss = Boss("Boss4", bosses, 24, 250, "EnemyShot3", aim: false);
        boss.CustomShots = true;
        boss.explode = true;
        // Boss4 alone gets a side gun, with one muzzle one unit below it.
        GameObject sideGun = Obj("SideGun", boss.transform);
        sideGun.AddComponent<Animator>();
        sideGun.AddComponent<ShotEnemySide>().BulletSpawnPlace = new[] { Obj("SideMuzzle", sideGun.transform, at: new Vector3(0, -1)).transform };

        // Pooled prefabs, inactive
        Transform prefabs = Obj("Prefabs", r).transform;
        // ObjectPooler adds each tag to a dictionary in its Awake, so a repeated prefab name here
        // would throw there.
        pooler.pools = new List<ObjectPooler.Pool>
        {
            Pool(Traffic("Car", prefabs, 100, "Untagged", "none").gameObject, 8),
            Pool(Traffic("SpecialCar", prefabs, 80, "explode", "Magnet", explode: true).gameObject, 2),
            Pool(Traffic("Truck", prefabs, 300, "Untagged", "none").gameObject, 3),
            Pool(Traffic("Police", prefabs, 150, "Untagged", "none", police: true).gameObject, 2),
            Pool(Body("Coin", prefabs), 6),
            Pool(Body("Magnet", prefabs), 3),
            Pool(Body("Piece1", prefabs), 6),
            Pool(Body("Piece2", prefabs), 6),
            Pool(Body("EnemyShot1", prefabs), 6),
            Pool(Body("EnemyShot2", prefabs), 6),
            Pool(Body("EnemyShot3", prefabs), 6),
            Pool(Body("EnemyShot4", prefabs), 6),
            Pool(Body("EnemyRocket", prefabs), 2),
        };
        // These two pools are added after the list so their prefabs can get extra components
        // first. Both prefabs start inactive like the rest.
        GameObject particle = Obj("TrafficParticle", prefabs, active: false);
        // The particle's piece names match the Piece1 and Piece2 pools above.
        particle.AddComponent<TrafficCarParticle>().particle = new[] { "Piece1", "Piece2" };
        pooler.pools.Add(Pool(particle, 3));
        GameObject text = Obj("text", prefabs, active: false);
        text.AddComponent<TextMeshPro>();
        text.AddComponent<TextScript>();
        pooler.pools.Add(Pool(text, 3));

        // The menu shows first: play is stopped until Play is tapped.
        stop.Stop = true;
        stop.End = true;
        // Run level starts at 1, the lowest of the boss levels.
        score.level = 1;
        root.SetActive(true);
        return root;
    }

    /// <summary>
    /// The first object of that name, active ones first; "NAME#2" is the second. Null if none.
    /// </summary>
    public static GameObject Find(string name)
    {
        // "Car#2" gives nth 2 and name "Car". A '#' at position 0 keeps the whole name. A
        // non-number after '#' makes TryParse set nth to 0, and Skip(-1) then skips nothing, so
        // the first match is returned.
        int nth = 1;
        int hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth))
        {
            name = name.Substring(0, hash);
        }
        // OrderBy is stable and false sorts first, so active objects come first and keep their
        // order among themselves.
        return Engine.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).Skip(nth - 1).FirstOrDefault();
    }

    static GameObject Obj(string name, Transform parent, string tag = "Untagged", bool active = true, Vector3 at = default)
    {
        GameObject go = new GameObject(name) { tag = tag };
        // The parent is set before the position, so "at" is relative to the parent. For example,
        // the lanes sit relative to SpawnCars.
        go.transform.parent = parent;
        go.transform.localPosition = at;
        // Activation comes after parenting. Under the inactive root, "active" only sets the
        // object's own flag.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();

    static Text Label(string name, Transform parent) => Obj(name, parent).AddComponent<Text>();

    static void Localized(string name, Transform parent, string id, CASE_TYPE caseType)
    {
        GameObject go = Label(name, parent).gameObject;
        SetLocalizedText localized = go.AddComponent<SetLocalizedText>();
        localized.StringID = id;
        localized.caseType = caseType;
    }

    /// <summary>
    /// Listeners are added in the order given, which is the order a click runs them.
    /// </summary>
    static Button Button(string name, Transform parent, params UnityAction[] onClick)
    {
        Button button = Obj(name, parent).AddComponent<Button>();
        foreach (UnityAction action in onClick) button.onClick.AddListener(action);
        return button;
    }

    /// <summary>
    /// playOnAwake is set before the root wakes, so the choice takes effect on that first wake.
    /// </summary>
    static AudioSource Sound(string name, Transform parent, bool playOnAwake = true)
    {
        AudioSource source = Obj(name, parent).AddComponent<AudioSource>();
        source.playOnAwake = playOnAwake;
        return source;
    }

    static GameObject Car(string name, Transform parent, int health, float speed, Transform startPlace, Transform deathPlace, GraphicRaycaster raycaster, bool active)
    {
        // Obj sets local position, but with the root at the origin the car lands on the start
        // place's world position.
        GameObject car = Obj(name, parent, "Player", active, startPlace.position);
        car.AddComponent<Animator>();
        car.AddComponent<Rigidbody2D>();
        car.AddComponent<Collider2D>();
        car.AddComponent<CarStats>();
        TouchMove move = car.AddComponent<TouchMove>();
        move.health = health;
        move.StartPlace = startPlace;
        move.DeathPlace = deathPlace;
        move.GR = raycaster;
        // A serialized private field, as the scene file sets it.
        typeof(TouchMove).GetField("moveSpeed", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(move, speed);
        Obj("carSprite", car.transform);
        // The double gun child starts off.
        Obj("DoubleGun", car.transform, active: false);
        return car;
    }

    static void Shot(string name, Transform parent, string tag, int damage)
    {
        GameObject shot = Obj(name, parent, tag);
        shot.AddComponent<Collider2D>();
        shot.AddComponent<CarShot>().damage = damage;
    }

    static GameObject ShopPanel(string name, Transform parent, bool active)
    {
        GameObject panel = Obj(name, parent, active: active);
        panel.AddComponent<Animator>();
        UpgradeCar ui = panel.AddComponent<UpgradeCar>();
        ui.shieldText = Label("ShieldLevel", panel.transform);
        ui.gunText = Label("GunLevel", panel.transform);
        ui.doubleGunText = Label("DoubleGunLevel", panel.transform);
        ui.magnetText = Label("MagnetLevel", panel.transform);
        ui.laserText = Label("LaserLevel", panel.transform);
        ui.nitroText = Label("NitroLevel", panel.transform);
        return panel;
    }

    static EnemyController Boss(string name, Transform parent, int level, int health, string bullet, bool aim)
    {
        // Bosses start inactive at local (3, 18) under Bosses.
        GameObject go = Obj(name, parent, active: false, at: new Vector3(3, 18));
        go.AddComponent<Animator>();
        go.AddComponent<Collider2D>();
        EnemyController boss = go.AddComponent<EnemyController>();
        boss.enemyLevel = level;
        boss.health = health;
        boss.BulletType = bullet;
        boss.spawnTime = 1.5f;
        boss.customShotTime = 0.5f;
        boss.startColor = Green;
        boss.halfHealth = Red;
        boss.healthUI = Obj("Bar", go.transform);
        boss.healthUI.AddComponent<SpriteRenderer>().color = Green;
        boss.smoke = Obj("Smoke", go.transform, active: false);
        boss.smoke.AddComponent<Animator>();
        boss.furnace = Obj("Furnace", go.transform, active: false);
        boss.furnace.AddComponent<Animator>();
        GameObject gun = Obj("Gun", go.transform, at: new Vector3(0, -0.5f));
        // Aiming bosses get a gun that does not rotate randomly. The muzzle sits 0.5 below the
        // gun, which is 0.5 below the boss, so shots leave from (0, -1) in boss space.
        gun.AddComponent<EnemyGunRotation>().rotateRandom = !aim;
        boss.BulletSpawnPlace = new[] { Obj("Muzzle", gun.transform, at: new Vector3(0, -0.5f)).transform };
        return boss;
    }

    static TrafficCarHealth Traffic(string name, Transform parent, int health, string tag, string secondDrop, bool explode = false, bool police = false)
    {
        // Traffic prefabs start inactive and take the tag given. Only SpecialCar uses "explode".
        GameObject go = Obj(name, parent, tag, active: false);
        go.AddComponent<Animator>();
        go.AddComponent<Collider2D>();
        Obj("carSprite", go.transform);
        TrafficCarHealth car = go.AddComponent<TrafficCarHealth>();
        car.health = health;
        car.healthUI = Obj("Bar", go.transform);
        car.healthUI.AddComponent<SpriteRenderer>();
        car.startColor = Green;
        car.halfHealth = Red;
        car.OnDeathPowerUpSecond = secondDrop;
        car.explode = explode;
        car.police = police;
        return car;
    }

    static GameObject Body(string name, Transform parent)
    {
        // Drops, pieces and enemy shots share this shape: an inactive object with a Rigidbody2D
        // and a Collider2D.
        GameObject go = Obj(name, parent, active: false);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Collider2D>();
        return go;
    }

    /// <summary>
    /// The tag is the prefab's name, so spawning by "Coin" finds the Coin pool.
    /// </summary>
    static ObjectPooler.Pool Pool(GameObject prefab, int size) => new ObjectPooler.Pool { tag = prefab.name, prefab = prefab, size = size };
}
