using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// The host's part of a run: it reads the input verbs, gives them to the stand-in engine and runs
/// the frames. Each verb but show runs at least one frame.
/// </summary>
public static class Host
{
    public static bool quit;

    public static void Start(int scene)
    {
        quit = false;
        Application.quitting -= Quit;
        Application.quitting += Quit;
        Engine.sceneBuilder = Scenes.Build;
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    static void Quit() { quit = true; }

    public static void Do(string line)
    {
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        int frames = 1;
        try
        {
            switch (w[0])
            {
                case "click":
                    GameObject pressed = Named(w[1]);
                    if (pressed != null && pressed.GetComponent<Button>() != null) pressed.GetComponent<Button>().onClick.Invoke();
                    else if (pressed != null) Engine.Print("no button on " + w[1]);
                    break;
                case "call":
                    Call(Named(w[1]), w[2], w.Skip(3).ToArray());
                    break;
                case "touch":
                    Engine.Touch(Number(w[1]), Number(w[2]), (TouchPhase)Enum.Parse(typeof(TouchPhase), w[3], true));
                    break;
                case "key":
                    Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                    break;
                case "wait":
                    frames = Math.Max(1, (int)Math.Round(Number(w[1]) * 60));
                    break;
                case "remote":
                    RemoteSettings.Receive(w[1], w[2]);
                    break;
                case "show":
                    Show();
                    return;
                default:
                    Engine.Print("unknown verb: " + w[0]);
                    return;
            }
        }
        catch (Exception e)
        {
            Engine.Print(e.GetType().Name + ": " + e.Message);
        }
        for (int i = 0; i < frames && !quit; i++) Engine.Frame();
    }

    static GameObject Named(string name)
    {
        GameObject g = GameObject.Find(name);
        if (g == null) Engine.Print("no active object named " + name);
        return g;
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>A position written x,y or x,y,z.</summary>
    static Vector3 Vector(string s)
    {
        float[] f = s.Split(',').Select(Number).ToArray();
        return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0);
    }

    /// <summary>What only a paid purchase runs (IAPManager.ProcessPurchase and the unlock it calls): no verb may.</summary>
    static readonly string[] s_PaidOnly = { "ProcessPurchase", "IapUnlock" };

    /// <summary>
    /// A scene-wired button, input field or event trigger, or a remote client's command: a public
    /// or [Command] method of a component on the object. A Vector3 argument is written x,y or x,y,z.
    /// </summary>
    static void Call(GameObject target, string method, string[] args)
    {
        if (target == null) return;
        if (s_PaidOnly.Contains(method))
        {
            Engine.Print("refused: " + method + " runs only when the store confirms a payment");
            return;
        }
        foreach (Component c in target.GetComponents<Component>())
        {
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && (x.IsPublic || x.IsDefined(typeof(CommandAttribute))) && Fits(x.GetParameters(), args.Length));
            if (m == null) continue;
            ParameterInfo[] p = m.GetParameters();
            object[] values = new object[p.Length];
            for (int i = 0; i < p.Length; i++)
            {
                string a = p.Length < args.Length && i == p.Length - 1 ? string.Join(" ", args.Skip(i)) : args[i];
                Type t = p[i].ParameterType;
                values[i] = t == typeof(GameObject) ? GameObject.Find(a) : t == typeof(string) ? a : t == typeof(Vector3) ? Vector(a)
                    : Convert.ChangeType(a, t, CultureInfo.InvariantCulture);
            }
            Engine.Invoke(c, m, values);
            return;
        }
        Engine.Print("no method " + method + " on " + target.name);
    }

    /// <summary>Words beyond the parameters join into the last one when it takes text.</summary>
    static bool Fits(ParameterInfo[] p, int words)
    {
        return p.Length == words || (p.Length > 0 && p.Length < words && p[p.Length - 1].ParameterType == typeof(string));
    }

    /// <summary>The screen: each active object that shows something, indented by depth, with its position (and scale, a bar's length).</summary>
    public static void Show()
    {
        foreach (GameObject g in Engine.Live().Where(g => g.transform.parent == null)) Show(g, 0);
    }

    static void Show(GameObject g, int depth)
    {
        if (!g.activeSelf) return;
        Text text = g.GetComponent<Text>();
        Image image = g.GetComponent<Image>();
        SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
        string shown = text != null && text.enabled ? ": " + text.text.Replace("\n", " / ")
            : image != null && image.enabled ? " [" + (image.sprite == null ? "blank" : image.sprite.name) + "]"
            : sprite != null && sprite.enabled ? " [" + (sprite.sprite == null ? "blank" : sprite.sprite.name) + "]" : null;
        Vector3 scale = g.transform.localScale;
        if (shown != null) Engine.Print(new string(' ', 2 * depth) + g.name + shown + " at " + (Vector2)g.transform.position + (scale == Vector3.one ? "" : " scale " + (Vector2)scale));
        for (int i = 0; i < g.transform.childCount; i++) Show(g.transform.GetChild(i).gameObject, depth + 1);
    }
}
