/*
 * Drives the game without a player through text commands. start registers the scene builders by
 * name, builds the manager scene if no GameManager instance exists yet, and loads the first scene.
 * run splits a command into words and dispatches on the first word joined with the word count, so
 * "tap Play" matches "tap2". A command fakes input or sends a message, advances whole frames, and
 * answers with one line of text, and an exception becomes an "error:" answer.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Scenes must be registered before the load below, because run rejects names that are not in
    /// Engine.scenes; shop and garage share one builder and differ only in its flag.
    /// </summary>
    public static void start(string scene)
    {
        Engine.scenes["menu"] = Scenes.menu;
        Engine.scenes["shop"] = () => Scenes.shop(false);
        Engine.scenes["garage"] = () => Scenes.shop(true);
        Engine.scenes["level"] = Scenes.level;
        Engine.scenes["evo"] = Scenes.evo;
        // GameManager keeps its object across scene loads, so the manager scene is built only
        // while no instance exists.
        if (GameManager.me == null) Engine.Build(Scenes.manager);
        run("load " + scene);
    }

    /// <summary>
    /// Prefers an active object with that name and falls back to an inactive one, so send and
    /// inspect still reach hidden objects; it returns null when nothing matches, and callers turn
    /// that into "no object".
    /// </summary>
    public static GameObject find(string name)
    {
        return Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? Engine.scene.FirstOrDefault(g => g.name == name);
    }

    public static string run(string line)
    {
        string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return "";
        try
        {
            // The word count is part of the key, so "key Horizontal 1" gives "key3" and a wrong
            // number of arguments falls through to unknown command.
            switch (a[0] + a.Length)
            {
                case "tap2": return tap(find(a[1]) ?? throw new ArgumentException("no object " + a[1]));
                case "swipe2": return swipe(a[1]);
                case "key3":
                    // Strips the 9 characters of "joystick.", so "joystick.Vertical 1" sets the
                    // Vertical joystick axis.
                    if (a[1].StartsWith("joystick.")) ETCInput.SetAxis(a[1].Substring(9), number(a[2]));
                    else Input.SetAxis(a[1], number(a[2]));
                    return "ok";
                case "button3": Input.SetAxis(a[1], number(a[2])); return "ok";
                case "wait2": Engine.Run(number(a[1])); return "ok";
                case "send3":
                case "send4":
                    GameObject g = find(a[1]) ?? throw new ArgumentException("no object " + a[1]);
                    if (a.Length == 3) g.SendMessage(a[2]);
                    else g.SendMessage(a[2], int.TryParse(a[3], out int i) ? i : float.TryParse(a[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : (object)a[3]);
                    return "ok";
                case "load2":
                    if (!Engine.scenes.ContainsKey(a[1])) throw new ArgumentException("no scene " + a[1]);
                    // LoadLevel only records the name, and the first Frame performs the load at
                    // its end; the loop then steps until every awake behaviour has run Start.
                    Application.LoadLevel(a[1]);
                    Engine.Frame();
                    do Engine.Frame(); while (Engine.starting);
                    return "scene " + Application.loadedLevelName;
                case "show1": return string.Join("\n", Engine.scene.Where(o => o.activeInHierarchy).Select(show));
                case "inspect2": return inspect(find(a[1]) ?? throw new ArgumentException("no object " + a[1]));
            }
            return "error: unknown command " + line.Trim();
        }
        catch (Exception e)
        {
            return "error: " + e.Message;
        }
    }

    static float number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static string tap(GameObject g)
    {
        if (g.transform is RectTransform)
        {
            EventSystem.Tap(g);
            Engine.Frame();
            return "tapped " + g.name;
        }
        Camera cam = Camera.main ?? throw new ArgumentException("no camera");
        Vector3 p = cam.WorldToScreenPoint(g.transform.position);
        if (p.z <= 0 || p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height) throw new ArgumentException(g.name + " is off the screen");
        // Press and release fall on separate frames so touch handlers see both the start and the
        // end of the touch.
        Input.SetMouse(p, true);
        Engine.Frame();
        Input.SetMouse(p, false);
        Engine.Frame();
        return "touched " + g.name;
    }

    static string swipe(string dir)
    {
        Vector3 c = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        Vector3 d = dir == "left" ? new Vector3(-40, 0, 0) : dir == "right" ? new Vector3(40, 0, 0) : dir == "up" ? new Vector3(0, 40, 0) : dir == "down" ? new Vector3(0, -40, 0) : throw new ArgumentException("no direction " + dir);
        // Six held frames step 40 pixels from the centre, 200 pixels in all: on an 800-wide
        // screen, "left" goes from x 400 to x 200 and releases there.
        for (int i = 0; i <= 5; i++)
        {
            Input.SetMouse(c + d * i, true);
            Engine.Frame();
        }
        Input.SetMouse(c + d * 5, false);
        Engine.Frame();
        return "swiped " + dir;
    }

    static string show(GameObject g)
    {
        string s = g.name + " " + g.transform.position;
        if (g.GetComponent<Text>() != null) s += " text=\"" + g.GetComponent<Text>().text + "\"";
        if (g.GetComponent<Slider>() != null) s += " value=" + g.GetComponent<Slider>().value;
        if (g.GetComponent<Image>() != null) s += " sprite=" + value(g.GetComponent<Image>().sprite) + " fill=" + g.GetComponent<Image>().fillAmount + " color=" + g.GetComponent<Image>().color;
        if (g.GetComponent<RawImage>() != null) s += " texture=" + value(g.GetComponent<RawImage>().texture);
        return s;
    }

    static string inspect(GameObject g)
    {
        return g.name + " active=" + g.activeSelf + " tag=" + g.tag + string.Concat(g.GetComponents<Component>().Select(c => "\n" + c.GetType().Name
            + string.Concat(c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => "\n  " + f.Name + " = " + value(f.GetValue(c))))));
    }

    static string value(object v)
    {
        // Unity objects print by name, and the cast makes == use UnityEngine.Object's own
        // comparison, so an object it counts as null prints as null.
        if (v is UnityEngine.Object) return (UnityEngine.Object)v == null ? "null" : ((UnityEngine.Object)v).name;
        if (v is IDictionary) return "{" + string.Join(", ", ((IDictionary)v).Keys.Cast<object>().Select(k => k + ": " + ((IDictionary)v)[k])) + "}";
        // Strings are excluded so they print whole rather than as characters; elements are
        // formatted recursively, while dictionary values above are not.
        if (v is IEnumerable && !(v is string)) return "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Select(value)) + "]";
        return v == null ? "null" : v.ToString();
    }
}
