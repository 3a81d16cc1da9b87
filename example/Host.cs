// The host: stands in for a phone running the game. It starts the engine in "Menu", builds each
// scene as it loads, and turns typed lines into the player's touches (README, "Playing").
using System;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Facebook.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Set after the first Start so the sceneLoaded handler is added only once. Without it, each
    /// restart would add another handler, and every scene would then be built once per handler.
    /// </summary>
    static bool hooked;
    /// <summary>
    /// The last touch position. A `drag` or `lift` line without coordinates reuses it.
    /// </summary>
    static Vector2 finger;

    public static void Start(int seed = 1)
    {
        // A scene's objects are created here, from its name, each time SceneManager reports a
        // load. So `scene` and the first LoadScene only take effect through Scenes.Build.
        if (!hooked) SceneManager.sceneLoaded += scene => Scenes.Build(scene.name);
        hooked = true;
        // Clears the engine, saved prefs and random sequence, so each Start with the same seed
        // replays identically.
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        Random.InitState(seed);
        Application.isMobilePlatform = true;
        FB.AppId = "no-app";
        // Must run before LoadScene, because Menu hands the new shipMaterial to its shops.
        Scenes.NewAssets();
        SceneManager.LoadScene("Menu");
        // 2/60 s times 60 is 2, so the menu gets two frames before the first typed line.
        Wait(2 / 60f);
    }

    public static void Wait(float seconds)
    {
        // The frame count is seconds times 60, rounded. "wait 0.5" runs 30 frames, "wait 0.01"
        // gives 0.6 and runs 1, and "wait 0.005" gives 0.3 and runs none.
        for (int i = 0; i < Math.Round(seconds * 60); i++) EngineLoop.Frame();
    }

    // Carries out one typed line; returns what it has to say (the screen, for show).
    public static string Do(string line)
    {
        // The line is split on single spaces. A blank line becomes one empty word and lands on
        // case "".
        string[] words = line.Trim().Split(' ');
        if (words[0].StartsWith("#")) return "";
        // `rest` is everything after the first word and one space, so "type Ann Lee" gives "Ann
        // Lee". A single word gives "".
        string rest = line.Trim().Length > words[0].Length ? line.Trim().Substring(words[0].Length + 1) : "";
        switch (words[0])
        {
            case "":
                return "";
            case "wait":
                // The invariant culture makes "0.5" parse the same under any system locale.
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                return "";
            case "show":
                return Show();
            case "scene":
                SceneManager.LoadScene(rest);
                break;
            case "type":
                // Only the first input field found is filled. With several on screen,
                // FindObjectsOfType's order picks it.
                TMP_InputField field = Object.FindObjectsOfType<TMP_InputField>().FirstOrDefault();
                if (field == null) return "no input field on screen";
                field.text = rest;
                break;
            case "press":
                string said = Press(words[1], words[2]);
                if (said != null) return said;
                break;
            case "touch":
            case "drag":
            case "lift":
                Touch(words);
                break;
            case "hit":
                // The first object is resolved nearest the player and the second nearest the
                // first. So "hit Player laser" takes the laser-tagged object closest to the
                // player.
                GameObject a = Resolve(words[1], Player()), b = a == null ? null : Resolve(words[2], a);
                if (a == null || b == null) return "nothing to hit: " + (a == null ? words[1] : words[2]);
                if (a.GetComponent<Collider>() == null || b.GetComponent<Collider>() == null) return "no collider on " + a.name + " or " + b.name;
                // Each side receives OnTriggerEnter with the other's collider, as a trigger
                // contact would deliver it. SendMessage also reaches private handlers such as
                // Ship.OnTriggerEnter.
                a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
                b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
                break;
            case "click":
                // A click is allowed only when GUILayout.Shown holds the label in square brackets.
                if (!GUILayout.Shown.Contains("[" + rest + "]")) return "no button " + rest;
                GUILayout.Click(rest);
                break;
            default:
                return "unknown line: " + line;
        }
        EngineLoop.Frame();
        return "";
    }

    static GameObject Player() { return GameObject.FindWithTag("Player"); }

    // An object's name, or else a tag: the active object with that tag nearest to `near`.
    static GameObject Resolve(string nameOrTag, GameObject near)
    {
        // An exact name wins over a tag. If nothing matches either, the result is null.
        GameObject named = GameObject.Find(nameOrTag);
        if (named != null) return named;
        // With no player, distances are measured from the origin.
        Vector3 from = near == null ? Vector3.zero : near.transform.position;
        return GameObject.FindGameObjectsWithTag(nameOrTag)
            .OrderBy(o => Vector3.Distance(o.transform.position, from)).FirstOrDefault();
    }

    static string Press(string objectName, string method)
    {
        GameObject target = Resolve(objectName, Player());
        if (target == null) return "no " + objectName + " on screen";
        // Scripts are tried in FindObjectsOfType order. The first one on the target with a public
        // parameterless method of that name is invoked, and the others are left alone.
        foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.gameObject == target))
        {
            MethodInfo handler = script.GetType().GetMethod(method, Type.EmptyTypes);
            if (handler == null) continue;
            // An exception thrown inside the handler is only logged as its type and message. The
            // press still returns null, so Do runs its frame.
            try { handler.Invoke(script, null); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
            return null;
        }
        return "no " + method + " on " + objectName;
    }

    static void Touch(string[] words)
    {
        // Only lines with two numbers move the finger. For example, "touch 150 150", then "drag
        // 200 150", then a bare "lift" releases at (200, 150).
        if (words.Length > 2) finger = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
        PointerEventData data = new PointerEventData { position = finger };
        // Every joystick in the scene gets the same event, whatever the finger's position.
        foreach (Joystick stick in Object.FindObjectsOfType<Joystick>())
        {
            if (words[0] == "touch") stick.OnPointerDown(data);
            if (words[0] == "drag") stick.OnDrag(data);
            if (words[0] == "lift") stick.OnPointerUp(data);
        }
    }

    static string Path(Component c)
    {
        string path = c.gameObject.name;
        // The loop stops at the topmost ancestor, so the root's name is left out. Buy under
        // Canvas/basicship gives "basicship/Buy".
        for (Transform t = c.transform.parent; t != null && t.parent != null; t = t.parent) path = t.gameObject.name + "/" + path;
        return path;
    }

    // What the screen shows: texts, fields, sliders, buttons, the ships and the GUI lines.
    public static string Show()
    {
        StringBuilder screen = new StringBuilder("== " + SceneManager.GetActiveScene().name + " ==\n");
        foreach (TextMeshProUGUI text in Object.FindObjectsOfType<TextMeshProUGUI>())
            if (text.text != "") screen.Append(Path(text) + ": " + text.text + (text.color != Color.white ? " " + text.color : "") + "\n");
        foreach (TMP_InputField field in Object.FindObjectsOfType<TMP_InputField>())
            screen.Append(Path(field) + ": [" + field.text + "]\n");
        foreach (Slider slider in Object.FindObjectsOfType<Slider>())
            screen.Append(Path(slider) + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture) + "\n");
        foreach (Scrollbar bar in Object.FindObjectsOfType<Scrollbar>())
            screen.Append(Path(bar) + ": " + bar.value.ToString("0.00", CultureInfo.InvariantCulture) + "\n");
        // All buttons go on one line, each as (path). The line is dropped when there are none.
        string buttons = string.Join(" ", Object.FindObjectsOfType<Button>().Select(b => "(" + Path(b) + ")"));
        if (buttons != "") screen.Append("buttons: " + buttons + "\n");
        foreach (Ship ship in Object.FindObjectsOfType<Ship>())
        {
            // Only the first entry in the ship's Guns list is read for its angle and target.
            Gun gun = ship.GetComponent<shooting>().Guns[0].GetComponent<Gun>();
            screen.Append("ship " + ship.gameObject.name + " at " + new Vector2(ship.transform.position.x, ship.transform.position.y) + " gun " +
                gun.transform.rotation.zAngle.ToString("0") + "° at " + (gun.target == null ? "nothing" : gun.target.name) + ", health " +
                ship.currenthealth + " points " + ship.points + " fuel " + ship.fuel.ToString("0") + "\n");
        }
        foreach (rotateShipMenu ship in Object.FindObjectsOfType<rotateShipMenu>())
            screen.Append("menu ship turned " + ship.transform.rotation.zAngle.ToString("0.0") + "° in " +
                Object.FindObjectsOfType<MenuScript>()[0].shipcolor.GetColor("_Color") + "\n");
        foreach (MonoBehaviour player in Object.FindObjectsOfType<MonoBehaviour>().Where(p => p is Player2DExample || p is Player3DExample))
            screen.Append(player.gameObject.name + " at " + player.transform.position + "\n");
        foreach (string line in GUILayout.Shown) screen.Append(line + "\n");
        // The trailing newline is trimmed, so Program prints no blank line after the screen.
        return screen.ToString().TrimEnd('\n');
    }
}
