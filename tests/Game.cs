// Test helper: one game run in a folder of its own (data folder, Documents, working folder), the
// start's scenes and commands, and a fresh process state for each test.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
    static readonly string Repo = FindRepo();
    public readonly string Root = Path.Combine(Path.GetTempPath(), "eyemot-test-" + Guid.NewGuid().ToString("N").Substring(0, 8));
    readonly StringBuilder log = new StringBuilder();

    public string Data => Path.Combine(Root, "EyeMoT3DG00_Data");
    public static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
    public string Documents => Path.Combine(Home, "EYEMOT_SYSTEM", "EYEMOT3DG00");
    public string Log => log.ToString();

    public Game(string scene = null, bool accept = true)
    {
        Directory.CreateDirectory(Path.Combine(Data, "StreamingAssets"));
        foreach (var made in new[] { Path.Combine(Home, "EYEMOT_SYSTEM"), Path.Combine(Home, "Desktop", "EyeMoT_設定") })
            if (Directory.Exists(made)) Directory.Delete(made, true);
        File.Copy(Path.Combine(Repo, "src", "StreamingAssets", "Localize.csv"), Path.Combine(Data, "StreamingAssets", "Localize.csv"));
        var helper = Path.Combine(Root, "EyeMoTMouse");
        Directory.CreateDirectory(helper);
        foreach (var f in Directory.GetFiles(Path.Combine(Repo, "build", "EyeMoTMouse")))
            File.Copy(f, Path.Combine(helper, Path.GetFileName(f)));
        Environment.SetEnvironmentVariable("EYEMOT_DATA", Data);
        Directory.SetCurrentDirectory(Root);
        Application.persistentDataPath = Path.Combine(Root, "persistent");
        Host.Output = s => { lock (log) log.AppendLine(s); };
        Restart(scene, accept);
    }

    /// <summary>Ends the run and starts the program anew, as a user does (files stay).</summary>
    public void Restart(string scene = null, bool accept = true)
    {
        if (!Host.HasQuit) Host.Quit();
        Host.Reset();
        ResetStatics();
        Start.Open(scene);
        if (accept && GameObject.Find("LicenceCanvas")?.GetComponent<Canvas>().enabled == true) Run("click YesButton");
    }

    public Game Run(params string[] commands)
    {
        foreach (var c in commands) Start.Execute(c);
        return this;
    }

    public GameObject Find(string path) => Start.Find(path);
    public T Get<T>(string path) => Find(path).GetComponent<T>();

    /// <summary>Runs frames until the condition holds (another process answers in its own time).</summary>
    public bool WaitFor(Func<bool> condition, float seconds = 10)
    {
        for (float t = 0; t < seconds && !condition(); t += Host.FrameTime) Host.Frame();
        return condition();
    }

    /// <summary>Puts the pointer on a world point as the main camera sees it.</summary>
    public void Aim(Vector3 world)
    {
        var p = Camera.main.WorldToScreenPoint(world);
        Host.MousePosition = new Vector3(p.x, p.y, 0);
    }

    /// <summary>Static state as a new process has it: each type's initializer runs again.</summary>
    static void ResetStatics()
    {
        foreach (var asm in new[] { typeof(Manager).Assembly, typeof(miyasuku.SwitchBox).Assembly })
            foreach (var type in asm.GetTypes().Where(t => !t.Name.StartsWith("<") && !t.IsGenericTypeDefinition))
            {
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral))
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                type.TypeInitializer?.Invoke(null, null);
            }
    }

    static string FindRepo()
    {
        var dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "build", "EyeMoTMouse"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
        return dir;
    }

    public void Dispose()
    {
        if (!Host.HasQuit) Host.Quit();
        Host.Reset();
        Host.Output = Console.WriteLine;
        Directory.SetCurrentDirectory(Path.GetTempPath());
        try { Directory.Delete(Root, true); } catch (IOException) { }
    }
}
