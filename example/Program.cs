// The start: registers the game's scenes, loads the title (the licence screen stands before any
// other scene) and turns typed commands into pointer, key and frame input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Start
{
    static string pendingScene;

    public static void Main(string[] args)
    {
        Open(args.FirstOrDefault());
        string line;
        while (!Host.HasQuit && (line = Console.ReadLine()) != null) Execute(line);
        if (!Host.HasQuit) Execute("quit");
        Environment.Exit(0);
    }

    /// <summary>Takes the settings, registers the scenes and loads the title; a named scene follows
    /// once the licence has been accepted.</summary>
    public static void Open(string scene)
    {
        string data = Environment.GetEnvironmentVariable("EYEMOT_DATA");
        if (!string.IsNullOrEmpty(data)) Application.dataPath = Path.GetFullPath(data).Replace('\\', '/');
        VibemanState.PortName = Environment.GetEnvironmentVariable("EYEMOT_VIBRATION_PORT");
        Scenes.Register();
        pendingScene = scene;
        Host.Load("0");
        Host.Frame();
        OpenPendingScene();
    }

    static void OpenPendingScene()
    {
        var licence = GameObject.Find("LicenceCanvas");
        if (pendingScene == null || Host.HasQuit || licence == null || licence.GetComponent<Canvas>().enabled) return;
        string name = pendingScene;
        pendingScene = null;
        Host.Load(name);
        Host.Frame();
    }

    public static void Execute(string line)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, 2);
        string rest = w.Length > 1 ? w[1].Trim() : "";
        try
        {
            switch (w[0])
            {
                case "": case "#": break;
                case "mouse":
                    var xy = rest.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                    Host.MousePosition = new Vector3(xy[0], xy[1], 0);
                    break;
                case "key":
                    Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                    Host.Frame();
                    break;
                case "enter": Host.Pointer(Find(rest), true); break;
                case "leave": Host.Pointer(Find(rest), false); break;
                case "click": Host.Click(Find(rest)); break;
                case "set": Set(rest); break;
                case "call": Call(rest); break;
                case "wait": Host.Step(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                case "show": Host.Output(Show(Find(rest))); break;
                case "list": foreach (var g in Host.Objects()) Host.Output(Describe(g)); break;
                case "quit": Host.Quit(); break;
                default: Host.Output("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e) when (!(e is TargetInvocationException))
        {
            Host.Output("error: " + e.Message);
        }
        OpenPendingScene();
    }

    /// <summary>An object by path ("a/b/c", the last names of its path) or name, active or not;
    /// "path[n]" is the n-th of several objects with that path.</summary>
    public static GameObject Find(string path)
    {
        int n = 0, open = path.LastIndexOf('[');
        if (path.EndsWith("]") && open > 0 && int.TryParse(path.Substring(open + 1, path.Length - open - 2), out n)) path = path.Substring(0, open);
        var parts = path.Split('/');
        var found = Host.Objects().Where(g =>
        {
            var t = g.transform;
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.gameObject.name != parts[i]) return false;
            return true;
        }).Skip(n).FirstOrDefault();
        if (found == null) throw new ArgumentException("no object " + path);
        return found;
    }

    static void Set(string args)
    {
        int cut = args.LastIndexOf(' ');
        var g = Find(args.Substring(0, cut));
        string value = args.Substring(cut + 1);
        Host.Run(() =>
        {
            if (g.GetComponent<Slider>() is Slider s) s.value = float.Parse(value, CultureInfo.InvariantCulture);
            else if (g.GetComponent<Toggle>() is Toggle t) t.isOn = bool.Parse(value);
            else if (g.GetComponent<TMP_Dropdown>() is TMP_Dropdown d) d.value = int.Parse(value);
            else throw new ArgumentException(g.name + " has no slider, toggle or dropdown");
        });
    }

    static void Call(string args)
    {
        var w = args.Split(' ');
        int dot = w[1].IndexOf('.');
        var g = Find(w[0]);
        var c = g.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == w[1].Substring(0, dot))
            ?? throw new ArgumentException(w[0] + " has no " + w[1].Substring(0, dot));
        var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .First(x => x.Name == w[1].Substring(dot + 1) && x.GetParameters().Length == w.Length - 2);
        var p = m.GetParameters().Select((x, i) => x.ParameterType.IsEnum ? Enum.Parse(x.ParameterType, w[2 + i])
            : Convert.ChangeType(w[2 + i], x.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        Host.Run(() => m.Invoke(c, p));
    }

    static string PathOf(GameObject g) => g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;

    static string Describe(GameObject g) =>
        new string(' ', 2 * (PathOf(g).Count(ch => ch == '/'))) + g.name + (g.activeSelf ? "" : " (inactive)") +
        " [" + string.Join(", ", g.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name)) + "]";

    static string Show(GameObject g)
    {
        var s = PathOf(g) + ": " + (g.activeInHierarchy ? "active" : "inactive");
        foreach (var c in g.GetComponents<Component>())
        {
            switch (c)
            {
                case Text t: s += " text=\"" + t.text + "\""; break;
                case TMP_Text t: s += " text=\"" + t.text + "\""; break;
                case Slider sl: s += " value=" + sl.value.ToString(CultureInfo.InvariantCulture) + " [" + sl.minValue + ".." + sl.maxValue + "]"; break;
                case Toggle t: s += " isOn=" + t.isOn; break;
                case TMP_Dropdown d: s += " value=" + d.value + " \"" + d.captionText?.text + "\" of " + d.options.Count; break;
                case Canvas cv: s += " canvas=" + (cv.enabled ? "shown" : "hidden"); break;
                case Image i: s += " color=" + i.color + (i.sprite != null ? " sprite=" + i.sprite.name : "") + (i.enabled ? "" : " (disabled)"); break;
                case Renderer r: s += " renderer=" + (r.enabled ? "on" : "off") + (r.isVisible ? " visible" : ""); break;
                case Light l: s += " light=" + l.color + (l.cookie != null ? " cookie=" + l.cookie.name : ""); break;
            }
        }
        var p = g.transform.position;
        var e = g.transform.eulerAngles;
        s += string.Format(CultureInfo.InvariantCulture, " at ({0:0.##}, {1:0.##}, {2:0.##}) turned ({3:0.#}, {4:0.#}, {5:0.#})", p.x, p.y, p.z, e.x, e.y, e.z);
        if (g.GetComponent<Collider>() != null && Camera.main != null)
        {
            var sp = Camera.main.WorldToScreenPoint(p);
            s += string.Format(CultureInfo.InvariantCulture, " screen ({0:0}, {1:0})", sp.x, sp.y);
        }
        return s;
    }
}
