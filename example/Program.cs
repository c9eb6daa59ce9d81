// The host's part and no more: has GameScene build the scene, loads it, steps frames and plays
// the host's commands, one a line, from standard input (the README lists them).
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
    /// <summary>
    /// The last stick direction given by a joystick command; it stays until changed and is sent on
    /// each frame of run while it is not zero.
    /// </summary>
    static Vector2 joystick;

    static void Main()
    {
        GameScene.Build();
        Host.Load();
        // As in Unity, the first frame runs before any input.
        Host.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces split as one, so a blank line gives an empty array and is skipped.
            string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // A number or bool that won't parse, or a missing argument, prints Bad command and the
            // loop goes on; other exceptions are not caught.
            try
            {
                if (a.Length > 0) Run(a);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("Bad command: " + line);
            }
        }
    }

    static void Run(string[] a)
    {
        // send, set and show with an argument take an object's name as their second word; show on
        // its own leaves go null.
        bool named = a[0] == "send" || a[0] == "set" || (a[0] == "show" && a.Length > 1);
        GameObject go = named ? Host.Find(a[1]) : null;
        if (named && go == null)
        {
            Console.WriteLine("No object named " + a[1]);
            return;
        }
        switch (a[0])
        {
            case "run":
                // The stick, while held, reports every frame.
                for (int i = 0, n = (int)Math.Round(F(a[1]) / Time.deltaTime); i < n; i++)
                {
                    if (joystick != Vector2.zero) Host.Find("Joystick").SendMessage("OnJoystick", joystick);
                    Host.Step();
                }
                break;
            case "mouse":
                Input.mousePosition = new Vector3(F(a[1]), F(a[2]), 0f);
                break;
            case "joystick":
                joystick = new Vector2(F(a[1]), F(a[2]));
                break;
            case "send":
                // The words after the method name are joined with single spaces into one argument
                // for Arg; with none, null is sent.
                go.SendMessage(a[2], a.Length > 3 ? Arg(string.Join(" ", a, 3, a.Length - 3)) : null);
                break;
            case "set":
                Set(go, string.Join(" ", a, 2, a.Length - 2));
                break;
            case "join":
                // Six words give a name, an int, a position and a second int; shorter lines use
                // the two-argument Join.
                if (a.Length > 5) PhotonServer.Join(a[1], I(a[2]), new Vector2(F(a[3]), F(a[4])), I(a[5]));
                else PhotonServer.Join(a[1], I(a[2]));
                break;
            case "move":
                PhotonServer.Move(a[1], new Vector2(F(a[2]), F(a[3])), I(a[4]));
                break;
            case "rpc":
                PhotonServer.Rpc(I(a[1]), a[2]);
                break;
            case "leave":
                PhotonServer.Leave(a[1]);
                break;
            case "show":
                Console.Write(Host.Print(go));
                ShowHud();
                break;
            default:
                Console.WriteLine("Unknown command: " + a[0]);
                break;
        }
    }

    // What typing, dragging or ticking does: a toggle's state, a slider's value, a label's text.
    static void Set(GameObject go, string value)
    {
        // Toggle is checked first, then slider, then label, so an object with more than one gets
        // only the first.
        if (go.GetComponent<UIToggle>() != null) go.GetComponent<UIToggle>().value = bool.Parse(value);
        else if (go.GetComponent<UISlider>() != null) go.GetComponent<UISlider>().value = F(value);
        else if (go.GetComponent<UILabel>() != null) go.GetComponent<UILabel>().text = value;
        else Console.WriteLine(go.name + " has no toggle, slider or label");
    }

    static void ShowHud()
    {
        Ngui hud = Ngui.inst;
        Console.WriteLine("HUD load panel: " + (hud.LoadPanel.Visible ? "\"" + hud.LoadPanel.LoadText + "\"" : "hidden"));
        foreach (ScorePanelItem item in hud.ScorePanel.Collection)
            if (item.VisibleBack) Console.WriteLine("HUD top ten: " + item.Name + " " + item.Score);
        foreach (NamePanelItem item in hud.NamePanel.Collection)
            Console.WriteLine("HUD name over a cell: " + item.Name + " at " + item.Position);
    }

    // true/false, a number, X,Y, or text.
    static object Arg(string s)
    {
        bool b;
        float f;
        string[] xy = s.Split(',');
        // Order matters: true is tried as a bool first, and 1,2 fails as one float under the
        // invariant culture, so it becomes Vector2(1, 2); a,b is returned as text, while 1,b
        // reaches F and throws.
        if (bool.TryParse(s, out b)) return b;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return new Vector2(f, F(xy[1]));
        return s;
    }

    /// <summary>
    /// The invariant culture reads a decimal point the same on every locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static int I(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }
}
