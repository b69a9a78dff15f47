/*
 * Plays one game from text commands. The constructor sets the save slot, resets the engine, builds
 * the scene and runs a frame. Each Do then acts on the engine, drains its log and appends a status
 * line. Time passes only in whole frames of 1/60 second, so waits, holds and presses are all
 * counted in frames. Objects are found by name in the engine's scene list, and the Scripts and
 * MainCamera objects by tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// One game on a fresh engine: builds the scene and plays it from typed commands, doing the
/// engine's part (frames at 60 a second, keys, the mouse's looks and clicks, and walking).
/// </summary>
public class Session
{
    /// <summary>
    /// Seconds per frame, so one second runs 60 frames.
    /// </summary>
    const float frame = 1 / 60f;
    readonly MaterialFactory materials = new MaterialFactory();
    /// <summary>
    /// The slot the mouse is over, kept so that choosing another slot first sends this one a
    /// pointer exit.
    /// </summary>
    InvSlot pointed;

    /// <summary>The level is Global.curLevel, the save slot that the title screen would set.</summary>
    public Session(int level = 0)
    {
        // Set before the scene is built so that PlayerParams.Start sees the slot.
        Global.curLevel = level;
        Engine.Reset();
        Scene.Build();
        // One frame runs before any command, so the first status comes from a started scene.
        Engine.Frame(frame);
    }

    /// <summary>
    /// Returns the first object with exactly that name, or null; Get on a null throws, and Do turns
    /// that into cannot do.
    /// </summary>
    public GameObject Find(string name) => Engine.Scene.FirstOrDefault(g => g.name == name);
    public T Get<T>(string name) => Find(name).GetComponent<T>();
    GameObject Camera => GameObject.FindGameObjectWithTag("MainCamera");

    /// <summary>Runs one command; returns what the engine logged, then the status line.</summary>
    public string Do(string command)
    {
        // The first word picks the action and arg is everything after it, trimmed, so names with
        // spaces still work for look, goto, inspect and click.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = command.Substring(words[0].Length).Trim();
        string answer = null;
        try {
            switch (words[0]) {
                case "wait":
                    Run(Number(arg));
                    break;
                case "hold":
                    // For hold KEY SECONDS the key stays down for that many frames, then one more
                    // frame runs so the release is seen.
                    Engine.SetKey(Key(words[1]), true);
                    Run(Number(words[2]));
                    Engine.SetKey(Key(words[1]), false);
                    Engine.Frame(frame);
                    break;
                case "look":
                    Camera.transform.rotation = Quaternion.LookRotation(Find(arg).transform.position - Camera.transform.position);
                    Engine.Frame(frame);
                    break;
                case "goto":
                    Vector3 target = Find(arg).transform.position;
                    // Puts the player 1.5 short of the target in z, at height 1; for Money at (74,
                    // 1, 0) that is (74, 1, -1.5).
                    GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(target.x, 1, target.z - 1.5f);
                    Engine.Frame(frame);
                    break;
                case "wheel":
                    Engine.Scroll(Number(arg));
                    Engine.Frame(frame);
                    break;
                case "slot":
                    // The old slot gets its exit before the new one's enter, and then a left click
                    // lands on the new slot.
                    pointed?.OnPointerExit(new PointerEventData());
                    pointed = Get<InvSlot>("Slot" + arg);
                    pointed.OnPointerEnter(new PointerEventData());
                    Press(KeyCode.Mouse0);
                    break;
                case "click":
                    // Several objects share names such as Back, so only an active one that has a
                    // Button is clicked.
                    Engine.Scene.First(g => g.name == arg && g.activeInHierarchy && g.GetComponent<Button>() != null).GetComponent<Button>().OnPointerClick(new PointerEventData());
                    Engine.Frame(frame);
                    break;
                case "inspect":
                    answer = Inspect(Find(arg));
                    break;
                case "shader":
                    try {
                        // An unknown shader answers with the factory's own message rather than
                        // cannot do.
                        answer = materials.Get(arg).name;
                    } catch (ArgumentException e) {
                        answer = e.Message;
                    }
                    break;
                default:
                    // Any other word is a key name, pressed for one frame.
                    Press(Key(words[0]));
                    break;
            }
        } catch (Exception e) when (e is ArgumentException || e is NullReferenceException || e is InvalidOperationException || e is FormatException || e is IndexOutOfRangeException) {
            // Bad names, numbers or missing objects give this answer, and the log is still
            // returned.
            answer = "cannot do: " + command;
        }
        var output = new StringBuilder();
        // The log is drained so that each answer holds only what this command caused.
        Engine.log.ForEach(line => output.AppendLine(line));
        Engine.log.Clear();
        if (answer != null) output.AppendLine(answer);
        return output.Append(Status()).ToString();
    }

    /// <summary>
    /// Invariant culture, so 0.5 parses the same whatever the machine's locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    /// <summary>
    /// Case-insensitive, so space and Space both give KeyCode.Space.
    /// </summary>
    static KeyCode Key(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name, true);

    static void Run(float seconds)
    {
        // Rounds to whole frames: 2 seconds gives 120 frames, 0.01 gives 0.6, which rounds to 1,
        // and 0 runs none.
        for (int i = 0; i < Math.Round(seconds / frame); i++) Engine.Frame(frame);
    }

    static void Press(KeyCode key)
    {
        Engine.SetKey(key, true);
        Engine.Frame(frame);
        // No frame follows the release; the next frame any command runs sees the key up.
        Engine.SetKey(key, false);
    }

    /// <summary>
    /// Clock, stats, money, wanted level, weapon in hand, ammo label, inventory, flags, fade alpha
    /// and the level loaded.
    /// </summary>
    public string Status()
    {
        GameObject scripts = GameObject.FindGameObjectWithTag("Scripts");
        var p = scripts.GetComponent<PlayerParams>();
        var time = scripts.GetComponent<GameTime>();
        var inventory = scripts.GetComponent<Inventory>();
        // The index of the first active weapon, which is its weapon number, or -1 when none is
        // active; null slots are skipped.
        int weapon = Array.FindIndex(scripts.GetComponent<Weapons>().weapons, w => w != null && w.activeSelf);
        // Only named items are listed, and item 4, the matches, shows its count.
        IEnumerable<string> items = inventory.inventoryItems.Where(i => i.itemName != null).Select(i => i.itemID == 4 ? i.itemName + " x" + i.itemAmount : i.itemName);
        Texture hint = Camera.GetComponent<Toggler>().toggler;
        var flags = new[] { (scripts.GetComponent<Pause>().isPause, "paused"), (scripts.GetComponent<MainMenu>().isMenu, "menu"), (p.isSleep, "asleep"), (p.isDead, "dead"), (Engine.drawn.Any(d => d.texture == hint), "hint") };
        // The alpha of the first drawn texture other than the hint, or 0 when there is none.
        float fade = Engine.drawn.Where(d => d.texture != hint).Select(d => d.color.a).FirstOrDefault();
        return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00} health {2:0} heat {3:0} hunger {4:0} thirst {5:0} sleepiness {6:0} money {7} wanted {8} | weapon {9} ammo {10} | {11} {12} | {13} | fade {14:0.00} | level {15}",
            time.hrs, Math.Floor(time.min), p.playerHealth, p.playerHeat, p.playerHunger, p.playerThirst, p.playerSleepiness, p.playerMoney, p.GetWantedLevel(),
            weapon, Get<Text>("AmmoText").text, inventory.headerText.text, string.Join(", ", items), string.Join(" ", flags.Where(f => f.Item1).Select(f => f.Item2)),
            fade, Application.loadedLevelName ?? "-");
    }

    /// <summary>The object's state and position, then its components' public fields and properties.</summary>
    static string Inspect(GameObject g)
    {
        var text = new StringBuilder(g.name + " active " + g.activeInHierarchy + " at " + g.transform.position + " facing " + g.transform.forward + " up " + g.transform.up + " scale " + g.transform.localScale);
        foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform))) {
            var values = new List<string>();
            // Walks from the component's own type up to, but not including, Component;
            // DeclaredOnly lists each member once, at the type that declares it.
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
                const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                values.AddRange(t.GetFields(flags).Select(f => f.Name + "=" + Show(f.GetValue(c))));
                // Indexers are skipped because reading them needs an argument.
                values.AddRange(t.GetProperties(flags).Where(p => p.GetIndexParameters().Length == 0).Select(p => p.Name + "=" + Show(p.GetValue(c))));
            }
            text.Append("\n  " + c.GetType().Name + ": " + string.Join(" ", values));
        }
        return text.ToString();
    }

    static string Show(object value)
    {
        // A live material shows its name, then each float property by name.
        if (value is Material m && m) return m.name + string.Concat(m.floats.Select(p => " " + Shader.PropertyName(p.Key) + "=" + Show(p.Value)));
        // Unity objects show their name, or null when the object tests false.
        if (value is UnityEngine.Object o) return o ? o.name : "null";
        if (value is float f) return f.ToString("0.##", CultureInfo.InvariantCulture);
        // Strings are left out here because they are enumerable too.
        if (value is IEnumerable list && !(value is string)) return "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]";
        return value?.ToString() ?? "null";
    }
}
