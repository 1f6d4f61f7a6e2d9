/*
 * Host builds the scene once, then turns each input line into frames: waits, key presses, typing,
 * mouse moves and clicks, each input taking one frame of its own. After each command, Report walks
 * the scene, compares what shows with the set kept from the last report, and prints only the
 * topmost objects that changed. A click on a named object is a move, a press and a release run as
 * three nested commands, so it reports after each. The Quit flag, raised when the application
 * quits, stops both the frame loop and the reading loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// The example host does the engine's part: it builds the game's scene, then reads commands, one a line, and runs
// frames of 1/60 s. After each command it prints what appeared (+Name) and disappeared (-Name).
public class Host
{
    /// <summary>
    /// What showed at the last report; each report compares against it and then replaces it.
    /// </summary>
    private HashSet<GameObject> shown = new HashSet<GameObject>();

    public Host()
    {
        Engine.Clear();
        // Registered before the build, so a quit raised at any point stops further frames and
        // input.
        Application.quitting += () => Quit = true;
        GameScene.Build();
        // shown is empty here, so every topmost visible object is printed with +.
        Report();
    }

    public bool Quit { get; private set; }

    public static void Main()
    {
        var host = new Host();
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null) host.Run(line);
    }

    public void Run(string line)
    {
        // The command word and everything after it, e.g. "move 1.5 -2" gives "move" and "1.5 -2".
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait":
                // Seconds to frames, rounded: "wait 0.5" runs 30 frames.
                Frames((int)Math.Round(Number(rest) * 60));
                break;
            case "key":
                if (!Enum.TryParse(rest, true, out KeyCode key)) Console.Error.WriteLine("no key " + rest);
                else Press(key);
                break;
            case "type":
                // A letter maps to its upper-case key, a digit to Alpha0 plus its value, and
                // anything else to Space; "a1!" presses A, Alpha1 and Space, one frame each.
                foreach (char c in rest) Press(char.IsLetter(c) ? Enum.Parse<KeyCode>(char.ToUpperInvariant(c).ToString()) : char.IsDigit(c) ? KeyCode.Alpha0 + (c - '0') : KeyCode.Space);
                break;
            case "move":
                string[] xy = rest.Split(' ');
                MoveMouse(new Vector3(Number(xy[0]), Number(xy[1])));
                break;
            case "down":
            case "up":
                // The button change takes effect in the single frame run next.
                Input.SetMouseButton(words[0] == "down");
                Frames(1);
                break;
            case "click":
            case "hover":
                GameObject target = GameObject.Find(rest);
                if (target == null)
                {
                    Console.Error.WriteLine("nothing shows as " + rest);
                    break;
                }
                MoveMouse(target.transform.position);
                if (words[0] == "hover") break;
                // Press and release each get their own frame and report after the one-frame mouse
                // move.
                Run("down");
                Run("up");
                break;
            case "show":
                foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects()) Show(root.transform, 0);
                break;
            default:
                Console.Error.WriteLine("unknown command: " + line);
                break;
        }
        Report();
    }

    /// <summary>
    /// The invariant culture keeps "0.5" readable whatever the machine's locale.
    /// </summary>
    private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    private void Frames(int count)
    {
        for (int i = 0; i < count && !Quit; i++) Engine.Step();
    }

    private void Press(KeyCode key)
    {
        Input.PressKey(key);
        Frames(1);
    }

    private void MoveMouse(Vector3 world)
    {
        // Converted through the active main camera, so the game reads back the same world point.
        Input.mousePosition = Camera.main.WorldToScreenPoint(world);
        Frames(1);
    }

    // an object shows while it is active, its sprite enabled and its particles playing
    private static bool Visible(GameObject go) =>
        go.activeInHierarchy && go.GetComponent<SpriteRenderer>()?.enabled != false && go.GetComponent<ParticleSystem>()?.isPlaying != false;

    // prints the topmost objects whose showing changed
    private void Report()
    {
        var visible = new HashSet<GameObject>();
        foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects()) Report(root.transform, visible, false);
        // Replaced with the fresh set, so objects now hidden drop out.
        shown = visible;
    }

    private void Report(Transform transform, HashSet<GameObject> visible, bool quiet)
    {
        GameObject go = transform.gameObject;
        bool now = Visible(go);
        if (now) visible.Add(go);
        // An object seen for the first time counts as changed only if it shows.
        bool changed = now != shown.Contains(go);
        if (changed && !quiet) Console.WriteLine((now ? "+" : "-") + go.name);
        // Once an object has changed, its subtree is quiet: showing a task prints +AlarmClock but
        // not its Clock, though the Clock still goes into visible.
        for (int i = 0; i < transform.childCount; i++) Report(transform.GetChild(i), visible, quiet || changed);
    }

    private static void Show(Transform transform, int depth)
    {
        GameObject go = transform.gameObject;
        // A hidden object prints nothing, nor does any of its children.
        if (!go.activeInHierarchy) return;
        var line = new StringBuilder().Append(' ', 2 * depth).Append(go.name)
            .Append(" at ").Append(transform.position).Append(" turned ").Append(transform.eulerAngles).Append(" scaled ").Append(transform.localScale);
        var sprite = go.GetComponent<SpriteRenderer>();
        // A sprite prints its alpha to two places, or hidden if its renderer is off.
        if (sprite != null) line.Append(sprite.enabled ? " alpha " + sprite.color.a.ToString("F2", CultureInfo.InvariantCulture) : " hidden");
        if (go.GetComponent<ParticleSystem>()?.isPlaying == true) line.Append(" particles");
        var text = go.GetComponent<TextMeshPro>();
        if (text != null) line.Append(" text \"").Append(text.text?.Replace("\n", "\\n")).Append('"');
        Console.WriteLine(line);
        for (int i = 0; i < transform.childCount; i++) Show(transform.GetChild(i), depth + 1);
    }
}
