using System;
using System.IO;
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;

// Each test starts the game afresh on the stand-in, as a new launch would (the statics that the game keeps
// across its own scene loads included), with its own save folder, and plays the example's scenes.
public abstract class Play : IDisposable
{
    /// <summary>
    /// Each test gets its own temporary save folder, so files saved by one test never reach
    /// another.
    /// </summary>
    protected readonly string data = Directory.CreateTempSubdirectory("mallow").FullName;

    protected Play()
    {
        // Set before any scene loads, so every save and read in the test goes to this folder.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
        // Cleared so that a value set in the process environment cannot reach a test.
        Environment.SetEnvironmentVariable("MALLOW_SHEET_URL", null);
        // These statics live through scene loads and from one test to the next, so each one is set
        // back to the value a fresh launch would have.
        Movement.can_get_attacked = true;
        EffectManager.Slowness_time = EffectManager.Stun_time = 0;
        NewGameButtons.map_type = 0;
        NewGameButtons.LowQuality = false;
        NewGameButtons.speed = 3;
        EnemyManager.wavetimes = 30;
        // A fixed seed makes the random map repeat, so the object counts asserted in the tests
        // stay the same on every run.
        UnityEngine.Random.InitState(1);
        Host.Reset();
        Scenes.Register();
    }

    public void Dispose()
    {
        Host.Reset();
        // The delete is recursive so it also removes playerdata.json and any other files the game
        // wrote.
        Directory.Delete(data, true);
    }

    protected static void Open(string scene)
    {
        Host.Load(scene);
        // One frame runs after the load so the scene's objects have started before the test looks
        // at them.
        Host.Frame();
    }

    protected static void Click(string name)
    {
        Host.Click(GameObject.Find(name));
        Host.Frame();
    }

    protected static void Wait(float seconds) => Host.Run(seconds);
    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    protected static string Text(string name) => GameObject.Find(name).GetComponent<TMP_Text>().text;
    /// <summary>
    /// Searches every object the host holds, inactive templates included, which GameObject.Find
    /// would not return.
    /// </summary>
    protected static GameObject Any(string name) => Host.Objects.First(o => o.name == name);
    protected static GameObject[] All(string name) => Host.Objects.Where(o => o.name == name).ToArray();
    protected static GameObject Player => GameObject.Find("player");
    protected string Json => File.ReadAllText(Path.Combine(data, "playerdata.json"));

    // A clone of a scene's template, set active at a spot, as the game's spawners do.
    protected static GameObject Spawn(string template, Vector3 at)
    {
        GameObject clone = UnityEngine.Object.Instantiate(Any(template), at, Quaternion.identity);
        // Templates are held inactive, so the clone must be switched on to run.
        clone.SetActive(true);
        return clone;
    }
}
