using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep static singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game's scene as the host does: a fresh scene, frames, taps, messages and triggers.
/// </summary>
static class Game
{
    /// <summary>Builds the scene and runs its first frame; fresh means a first launch, with no save.</summary>
    public static void Launch(bool fresh = true, string language = "en-US")
    {
        if (fresh)
        {
            PlayerPrefs.DeleteAll();
        }
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentUICulture = new CultureInfo(language);
        Scene.Build();
        Engine.Step();
    }

    /// <summary>A launch with a save: no money, level 1 and these ints and floats.</summary>
    public static void LaunchWithSave(params (string key, object value)[] save)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Money", 0);
        PlayerPrefs.SetInt("Level", 1);
        foreach ((string key, object value) in save)
        {
            if (value is int i)
            {
                PlayerPrefs.SetInt(key, i);
            }
            else
            {
                PlayerPrefs.SetFloat(key, (float)value);
            }
        }
        Launch(fresh: false);
    }

    /// <summary>Whether the game asks to quit while the action runs.</summary>
    public static bool Quits(System.Action action)
    {
        bool quit = false;
        System.Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        try
        {
            action();
        }
        finally
        {
            Application.quitting -= onQuit;
        }
        return quit;
    }

    /// <summary>A first launch, the help closed and Play tapped.</summary>
    public static void Play()
    {
        Launch();
        Click("BackHelp");
        Click("Play");
        Step();
    }

    public static void Step(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step();
        }
    }

    public static GameObject Find(string name) => Scene.Find(name);
    public static T Get<T>(string name) => Find(name).GetComponent<T>();
    public static string Text(string name) => Get<Text>(name).text;
    public static bool Shows(string name, string animatorBool) => Get<Animator>(name).GetBool(animatorBool);
    public static bool Playing(string name) => Get<AudioSource>(name).isPlaying;

    public static void Click(string name)
    {
        Button button = Get<Button>(name);
        Assert.True(button.gameObject.activeInHierarchy, name + " is not on screen");
        button.onClick.Invoke();
    }

    public static void Send(string name, string method, object value = null) => Find(name).SendMessage(method, value);
    public static void Hit(Component target, string other) => target.gameObject.SendMessage("OnTriggerEnter2D", Get<Collider2D>(other));
    public static void Overlap(Component target, string other) => target.gameObject.SendMessage("OnTriggerStay2D", Get<Collider2D>(other));

    public static void Key(KeyCode key)
    {
        Engine.KeyDown(key);
        Step();
        Engine.KeyUp(key);
        Step();
    }

    /// <summary>The traffic cars on the road, in the order they first came.</summary>
    public static TrafficCarHealth[] Traffic()
    {
        Transform road = SpawnCars.instance.transform;
        return Enumerable.Range(0, road.childCount).Select(i => road.GetChild(i).GetComponent<TrafficCarHealth>())
            .Where(car => car != null && car.gameObject.activeSelf).ToArray();
    }

    /// <summary>Plays until the first traffic car comes.</summary>
    public static TrafficCarHealth NextCar()
    {
        for (int i = 0; i < 500 && Traffic().Length == 0; i++)
        {
            Step();
        }
        return Traffic().First();
    }

    /// <summary>A run at that level with 2 km behind the checkpoint: its boss comes in the next frame.</summary>
    public static EnemyController Boss(int level)
    {
        Play();
        ScoreController.instance.level = level;
        ScoreController.instance.distance = 2;
        Step(2);
        return EnemySpawner.instance.actualBoss.GetComponent<EnemyController>();
    }

    /// <summary>Plays until the boss has come down on screen and has had its first frame there.</summary>
    public static void Arrive(EnemyController boss)
    {
        while (boss.transform.position.y > 7)
        {
            Step();
        }
        Step();
    }

    public static int Active(string name) => Engine.Objects.Count(o => o.name == name && o.activeInHierarchy);

    /// <summary>The turn about z, in degrees.</summary>
    public static float Angle(Quaternion q) => 2 * Mathf.Atan2(q.z, q.w) * Mathf.Rad2Deg;
}
