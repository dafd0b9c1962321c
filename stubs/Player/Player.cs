// Stand-in for the Unity player: loads the first scene and runs frames through the engine stand-in
// (EngineHost), building the scenes and prefabs from its table (Table.cs, Builder.cs), and plays
// the user's part from commands on standard input, one a line:
//   wait N               run N frames
//   click NAME           press and release the tk2dUIItem of the active object of that name or path,
//                        else the IMGUI button with that label
//   tap X Y [SECONDS]    a touch at screen X,Y: down one frame, up the next (or held SECONDS), with
//                        the gesture events: a short tap (a double tap when it comes soon after one at
//                        the same place), or a long tap when held long enough
//   drag X1 Y1 X2 Y2     a touch moved over a few frames, with the gesture library's drag events
//   location LAT LON     the device's location fix
//   web URL              the open web view goes to URL, as a tap on a link would
//   load SCENE           loads SCENE, as the start does (the screens that no code loads, visited again)
//   dump                 the active objects as a tree, with each text mesh's text, sprite's name,
//                        web view's page, toggle button's on state and place (when away from its
//                        parent's origin)
//   quit                 (end of input quits too)
// Usage: Player [SCENE] [--realtime]. After the load one frame runs; each command runs one frame
// after acting (drag a few). Frames run as fast as they go, unless --realtime paces them at 60 a
// second of wall time, and runs them on while no command comes.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Player
{
    public const string FirstScene = "Boot";
    const int DragFrames = 4;
    // The gesture library's timing, in frames: a touch held this long is a long tap, and a short tap
    // this soon after one at the same place a double tap.
    const int LongTapFrames = 48, DoubleTapFrames = 21;

    static Vector2 lastTap;
    static int lastTapFrame = -1000;

    static Stopwatch clock;
    static long frames;

    public static int Main(string[] args)
    {
        bool realtime = args.Contains("--realtime");
        string scene = args.FirstOrDefault(a => !a.StartsWith("--")) ?? FirstScene;
        Start(scene);
        if (realtime) RunRealtime(Console.In);
        else Run(Console.In);
        return 0;
    }

    // Joins the host's table to the engine and loads the first scene (then one frame).
    public static void Start(string scene)
    {
        EngineHost.SceneBuilder = Builder.BuildScene;
        EngineHost.PrefabProvider = Builder.BuildPrefab;
        lastTapFrame = -1000;
        EngineHost.Start(scene);
    }

    // Takes the commands until quit or the end of input, then quits.
    static void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null && Execute(line)) { }
        EngineHost.Quit();
    }

    static void RunRealtime(TextReader input)
    {
        clock = Stopwatch.StartNew();
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = input.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        while (!lines.IsCompleted)
        {
            string line;
            if (!lines.TryTake(out line)) Frame();
            else if (!Execute(line)) break;
        }
        EngineHost.Quit();
    }

    static void Frame()
    {
        if (clock != null)
        {
            var due = TimeSpan.FromSeconds(frames / 60.0);
            var early = due - clock.Elapsed;
            if (early > TimeSpan.Zero) Thread.Sleep(early);
        }
        frames++;
        EngineHost.Frame();
    }

    // Runs one command; false for quit.
    public static bool Execute(string line)
    {
        var words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        Console.WriteLine("> " + line.Trim());
        string rest = line.Trim().Substring(words[0].Length).Trim();
        try
        {
            switch (words[0])
            {
                case "wait": for (int i = int.Parse(words[1]); i > 0; i--) Frame(); break;
                case "click": Click(rest); Frame(); break;
                case "tap": Tap(Number(words[1]), Number(words[2]), words.Length > 3 ? Number(words[3]) : 0f); break;
                case "drag": Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4])); break;
                case "location": Input.SetLocation(Number(words[1]), Number(words[2])); Frame(); break;
                case "web": Web(rest); Frame(); break;
                case "load": Application.LoadLevelAsync(rest); Frame(); break;
                case "dump": Dump(); break;
                case "quit": return false;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine("bad command: " + line.Trim());
        }
        return true;
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static void Click(string name)
    {
        var go = GameObject.Find(name);
        var item = go == null ? null : go.GetComponent<tk2dUIItem>() ?? go.GetComponentInChildren<tk2dUIItem>();
        if (item == null)
        {
            if (go != null) Console.WriteLine(name + ": no UI item, pressing the IMGUI button of that label");
            GUI.Click(name);
        }
        else if (!item.SimulateClick(new Vector2(Screen.width / 2f, Screen.height / 2f)))
            Console.WriteLine(name + ": takes no touch");
    }

    static Touch NewTouch(Vector2 position, TouchPhase phase)
    {
        return new Touch { position = position, phase = phase };
    }

    static void Tap(float x, float y, float hold)
    {
        var position = new Vector2(x, y);
        var down = NewTouch(position, TouchPhase.Began);
        int held = Math.Max(1, (int)Math.Round(hold * 60));
        Input.SetTouches(down);
        IT_Gesture.RaiseTouchDown(down);
        IT_Gesture.RaiseTouch(down);
        IT_Gesture.RaiseCharging(new ChargedInfo(position));
        Frame();
        for (int i = 1; i < held; i++)
        {
            var still = NewTouch(position, TouchPhase.Stationary);
            Input.SetTouches(still);
            IT_Gesture.RaiseTouch(still);
            IT_Gesture.RaiseCharging(new ChargedInfo(position));
            if (i == LongTapFrames) IT_Gesture.RaiseLongTap(new Tap(position));
            Frame();
        }
        Input.SetTouches(NewTouch(position, TouchPhase.Ended));
        IT_Gesture.RaiseChargeEnd(new ChargedInfo(position));
        if (held <= LongTapFrames)
        {
            int since = Time.frameCount - lastTapFrame;
            bool second = since >= 0 && since <= DoubleTapFrames && (position - lastTap).magnitude < 20f;
            if (second) IT_Gesture.RaiseDoubleTap(position);
            else IT_Gesture.RaiseShortTap(position);
            lastTap = position;
            lastTapFrame = second ? -1000 : Time.frameCount;
        }
        Frame();
    }

    static void Drag(float x1, float y1, float x2, float y2)
    {
        Vector2 from = new Vector2(x1, y1), to = new Vector2(x2, y2), last = from;
        var down = NewTouch(from, TouchPhase.Began);
        Input.SetTouches(down);
        IT_Gesture.RaiseTouchDown(down);
        IT_Gesture.RaiseTouch(down);
        IT_Gesture.RaiseCharging(new ChargedInfo(from));
        IT_Gesture.RaiseDraggingStart(new DragInfo(from, Vector2.zero, false));
        Frame();
        for (int i = 1; i <= DragFrames; i++)
        {
            var position = Vector2.Lerp(from, to, i / (float)DragFrames);
            var moved = NewTouch(position, TouchPhase.Moved);
            Input.SetTouches(moved);
            IT_Gesture.RaiseTouch(moved);
            IT_Gesture.RaiseDragging(new DragInfo(position, position - last, false));
            last = position;
            Frame();
        }
        Input.SetTouches(NewTouch(to, TouchPhase.Ended));
        IT_Gesture.RaiseChargeEnd(new ChargedInfo(to));
        IT_Gesture.RaiseDraggingEnd(new DragInfo(to, Vector2.zero, false));
        Frame();
    }

    static void Web(string url)
    {
        var view = UnityEngine.Object.FindObjectsOfType<UniWebView>().FirstOrDefault(v => v.IsShown);
        if (view == null || !view.Navigate(url)) Console.WriteLine("no web view is open");
    }

    // The active objects as an indented tree: a text mesh's text in quotes, a sprite's name in brackets,
    // a shown web view's page in angle brackets, and "at (x, y, z)" for one away from its parent's origin.
    static void Dump()
    {
        var text = new StringBuilder();
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
            Dump(t, 0, text);
        Console.Write(text);
    }

    static void Dump(Transform t, int depth, StringBuilder text)
    {
        if (!t.gameObject.activeSelf) return;
        text.Append(' ', depth * 2).Append(t.name);
        var mesh = t.GetComponent<TextMesh>();
        if (mesh != null) text.Append(" \"").Append(mesh.text.Replace("\n", "\\n")).Append('"');
        var sprite = t.GetComponent<tk2dBaseSprite>();
        if (sprite != null && sprite.CurrentSpriteName.Length > 0) text.Append(" [").Append(sprite.CurrentSpriteName).Append(']');
        var web = t.GetComponent<UniWebView>();
        if (web != null && web.IsShown) text.Append(" <").Append(web.currentUrl).Append('>');
        var toggle = t.GetComponent<tk2dUIToggleButton>();
        if (toggle != null && toggle.IsOn) text.Append(" (on)");
        if (t.localPosition != Vector3.zero) text.Append(" at ").Append(t.localPosition);
        text.AppendLine();
        for (int i = 0; i < t.childCount; i++) Dump(t.GetChild(i), depth + 1, text);
    }
}
