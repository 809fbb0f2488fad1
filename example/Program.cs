using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host example: does the engine's part for the game. It loads the scenes, runs frames at real
/// time, takes a line of input at a time (clicks, typing, waiting) and shows what changed on the
/// screen as text.
/// </summary>
public static class Host
{
    public const float FrameTime = 1f / 30;
    private static Dictionary<string, string> shown = new Dictionary<string, string>();

    /// <summary>Shown what changes while the computer plays.</summary>
    public static Action<List<string>> onComputerTurn;

    /// <summary>Starts the engine on the Menu scene.</summary>
    public static void Start()
    {
        Application.platform = RuntimePlatform.WindowsPlayer;
        EngineLoop.sceneBuilder = Scenes.Build;
        EngineLoop.LoadScene("Menu");
        EngineLoop.Frame(FrameTime);
    }

    /// <summary>Runs frames at real-time pace for the given seconds.</summary>
    public static void Frames(double seconds)
    {
        Stopwatch watch = Stopwatch.StartNew();
        for (int frame = 1; frame <= Math.Max(1, (int)(seconds / FrameTime)); frame++)
        {
            EngineLoop.Frame(FrameTime);
            int ahead = (int)(frame * FrameTime * 1000 - watch.ElapsedMilliseconds);
            if (ahead > 0) Thread.Sleep(ahead);
        }
    }

    /// <summary>Runs frames until the figure stands, no panel is closing and no computer is on
    /// turn; at most the given seconds.</summary>
    public static void Settle(double maxSeconds = 600)
    {
        Stopwatch watch = Stopwatch.StartNew();
        Frames(0.4);
        for (int step = 1; (PanelOpenStatic.moving || PanelOpenStatic.closing || Game.Players != null && Game.IsComputerOnTurn())
            && watch.Elapsed.TotalSeconds < maxSeconds; step++)
        {
            Frames(0.2);
            if (onComputerTurn != null && step % 5 == 0 && Game.Players != null && Game.IsComputerOnTurn()) onComputerTurn(Changes());
        }
    }

    public static GameObject Find(string name)
    {
        return EngineLoop.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    /// <summary>A click at the screen point of a building, through BackgroundClick's path.</summary>
    public static bool Click(string building)
    {
        GameObject go = Find(building);
        Camera camera = EngineLoop.Objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        if (go == null || go.GetComponent<Collider>() == null || camera == null) return false;
        Input.Click(camera.WorldToScreenPoint(go.transform.position));
        return true;
    }

    /// <summary>Presses the shown button of a name or a text (or the start of its text).</summary>
    public static bool Press(string nameOrText)
    {
        List<Button> buttons = EngineLoop.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Button>())
            .Where(b => b != null && b.enabled).ToList();
        Func<Button, string> text = b => { Text t = b.gameObject.GetComponentInChildren<Text>(); return t == null ? "" : t.text; };
        Button button = buttons.FirstOrDefault(b => b.name == nameOrText || text(b) == nameOrText)
            ?? buttons.FirstOrDefault(b => text(b).StartsWith(nameOrText));
        if (button == null) return false;
        EngineLoop.Post(button.onClick.Invoke);
        return true;
    }

    /// <summary>Types into the shown input field.</summary>
    public static bool Type(string text)
    {
        InputField field = EngineLoop.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<InputField>())
            .FirstOrDefault(f => f != null);
        if (field == null) return false;
        field.text = text;
        field.textComponent.text = text;
        return true;
    }

    /// <summary>Carries out one input line; false for an unknown one.</summary>
    public static bool Command(string line)
    {
        string[] parts = line.Trim().Split(new[] { ' ' }, 2);
        string argument = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "click": if (!Click(argument)) return false; Frames(0.1); Settle(); return true;
            case "press": if (!Press(argument)) return false; Settle(); return true;
            case "type": return Type(argument);
            case "wait": Frames(argument.Length > 0 ? double.Parse(argument, System.Globalization.CultureInfo.InvariantCulture) : 1); Settle(); return true;
            case "screen": shown.Clear(); return true;
            default: return false;
        }
    }

    /// <summary>What the screen shows now: texts, pictures, panels, the figure and the grid.</summary>
    public static Dictionary<string, string> Screen()
    {
        Dictionary<string, string> screen = new Dictionary<string, string>();
        foreach (GameObject go in EngineLoop.Objects.Where(o => o.activeInHierarchy))
        {
            string key = (go.transform.parent != null ? go.transform.parent.name + "/" : "") + go.name;
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            if (text != null && text.text.Length > 0) screen[key] = text.text.Replace(Environment.NewLine, " / ");
            else if (image != null && image.sprite != null) screen[key] = "[" + image.sprite.name + "]";
            else if (sprite != null && sprite.sprite != null) screen[key] = "[" + sprite.sprite.name + "]";
            if (go.name.StartsWith("Panel") || go.name.EndsWith("Panel")) screen[key + " "] = "(offen)";
            bool figure = go.GetComponent<PlayerMoveScript>() != null || go.GetComponent<CarScript>() != null;
            if (figure && !go.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name.EndsWith("Hidden"))
            {
                screen[key] = "steht bei " + go.transform.position;
            }
            if (go.transform.parent != null && go.transform.parent.gameObject.GetComponent<ScrollableList>() != null)
            {
                RectTransform rect = (RectTransform)go.transform;
                screen[key] = "Feld " + rect.offsetMin + " bis " + rect.offsetMax;
            }
        }
        return screen;
    }

    /// <summary>The lines that changed since the last call, the sounds played and the errors.</summary>
    public static List<string> Changes()
    {
        List<string> lines = new List<string>();
        Dictionary<string, string> screen = Screen();
        foreach (KeyValuePair<string, string> pair in screen)
        {
            string before;
            if (!shown.TryGetValue(pair.Key, out before) || before != pair.Value) lines.Add(pair.Key.Trim() + ": " + pair.Value);
        }
        foreach (string key in shown.Keys.Where(k => !screen.ContainsKey(k)))
        {
            lines.Add(key.Trim() + (key.EndsWith(" ") ? ": (geschlossen)" : ": -"));
        }
        shown = screen;
        lines.AddRange(AudioSource.played.Select(sound => "Ton: " + sound));
        AudioSource.played.Clear();
        lines.AddRange(Debug.errors.Select(error => "Fehler: " + error));
        Debug.errors.Clear();
        return lines;
    }
}

public static class Program
{
    /// <summary>Arguments: human players (1-4), computer (yes/no), money, business and pleasure goal.</summary>
    public static void Main(string[] args)
    {
        if (args.Length > 0) Scenes.humanPlayers = int.Parse(args[0]);
        if (args.Length > 1) Scenes.computerPlayer = args[1] != "no";
        if (args.Length > 2) Scenes.moneyGoal = double.Parse(args[2]);
        if (args.Length > 3) Scenes.businessGoal = int.Parse(args[3]);
        if (args.Length > 4) Scenes.pleasureGoal = int.Parse(args[4]);
        Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "town-game");
        Directory.CreateDirectory(Application.persistentDataPath);
        Host.Start();
        Host.onComputerTurn = Print;
        Print(Host.Changes());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (!Host.Command(line)) Console.WriteLine("? click <Gebäude> | press <Knopf> | type <Text> | wait <Sekunden> | screen | quit");
            Print(Host.Changes());
        }
    }

    private static void Print(List<string> lines)
    {
        foreach (string line in lines) Console.WriteLine("  " + line);
    }
}
