// The start: plays Unity's part on the stand-in. It builds the scenes (Scenes.cs), loads "Main Screen" and
// runs frames while it reads commands, one a line: click NAME, press KEY, move X Y, wait SECONDS, show [NAME].
using System;
using System.Globalization;
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// MALLOW_SEED makes a session repeatable.
if (int.TryParse(Environment.GetEnvironmentVariable("MALLOW_SEED"), out int seed)) UnityEngine.Random.InitState(seed);
// Scenes are registered by name before the first one is loaded by that name.
Scenes.Register();
Host.Load("Main Screen");
Host.Frame();

string line;
while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
{
    // Splitting into at most two parts keeps names with spaces whole: "click New Game" gives
    // command "click" and argument "New Game"; a blank line gives no words at all.
    string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    string argument = words.Length > 1 ? words[1].Trim() : "";
    switch (words.FirstOrDefault())
    {
        // A blank line makes FirstOrDefault null and is ignored.
        case null:
            break;
        case "click":
            GameObject target = GameObject.Find(argument);
            if (target == null) Console.WriteLine("No active object named '" + argument + "'");
            else { Host.Click(target); Host.Frame(); }
            break;
        case "press":
            // Key names match in any letter case.
            if (!Enum.TryParse(argument, true, out KeyCode key)) { Console.WriteLine("Unknown key '" + argument + "'"); break; }
            Host.Press(key);
            Host.Frame();
            break;
        case "move":
            // Each value is read in invariant culture and clamped to -1..1, so "move 2 -0.5" sets
            // 1 and -0.5; an unreadable value becomes NaN and, like fewer than two values, prints
            // the help.
            float[] xy = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(a => float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? Math.Clamp(v, -1f, 1f) : float.NaN).ToArray();
            if (xy.Length < 2 || xy.Any(float.IsNaN)) goto default;
            Host.SetAxes(xy[0], xy[1]);
            break;
        case "wait":
            // Invariant culture makes "0.5" read the same in every locale.
            if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) goto default;
            Host.Run(seconds);
            break;
        case "show":
            if (argument.Length > 0) ShowObject(argument);
            else Show();
            break;
        default:
            Console.WriteLine("Commands: click NAME, press KEY, move X Y, wait SECONDS, show [NAME]");
            break;
    }
}
return 0;

static void Show()
{
    Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
    var shown = Host.Objects.Where(o => o.activeInHierarchy).ToArray();
    foreach (GameObject o in shown)
    {
        TMP_Text text = o.GetComponent<TMP_Text>();
        if (text == null || text.text.Length == 0) continue;
        // A name shared by several shown objects is prefixed with its parent's name, e.g. "Color1
        // price/Text (TMP)".
        string name = shown.Count(x => x.name == o.name) > 1 && o.transform.parent != null ? o.transform.parent.name + "/" + o.name : o.name;
        // Line breaks become " / " so each label prints on one line.
        Console.WriteLine(name + ": " + text.text.Replace("\n", " / "));
    }
    // Distinct lists a repeated name once.
    var clickable = shown.Where(Host.Clickable).Select(o => o.name).Distinct();
    Console.WriteLine("Clickable: " + string.Join(", ", clickable));
}

static void ShowObject(string name)
{
    // An active object wins; otherwise an inactive one of that name is still reported.
    GameObject o = Host.Objects.FirstOrDefault(x => x.name == name && x.activeInHierarchy) ?? Host.Objects.FirstOrDefault(x => x.name == name);
    if (o == null) Console.WriteLine("No object named '" + name + "'");
    else Console.WriteLine(name + ": position " + o.transform.position + ", scale " + o.transform.localScale + ", " + (o.activeInHierarchy ? "active" : "inactive"));
}
