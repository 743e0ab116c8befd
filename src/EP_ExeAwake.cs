/*
 * Starts an external helper program once and keeps one instance of this component alive across
 * scenes. Gaze-mouse state and position requests are sent to the helper as text lines on its
 * standard input. Its standard output is read line by line on a background thread; marked lines
 * are forwarded to the EP_PositionManager registered through PositionManager_Start. After each
 * scene change, the component finds the button tagged "exe_awake" and hooks it to the on/off
 * toggle, which the X key also triggers. On quit, the helper is asked to exit and is killed if it
 * has not.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static UnityEngine.CullingGroup;
using Debug = UnityEngine.Debug;

public class EP_ExeAwake : MonoBehaviour
{
    /// <summary>
    /// Neither separator is read in this class.
    /// </summary>
    private const char blockSepChar = '#';
    private const char wordSepChar = '@';
    private const string MOUSE_ON = "0";
    private const string MOUSE_OFF = "1";

    // "exe_awake"GameObjectTag付近のImageコンポーネント
    private Image eye_image;
    /// <summary>
    /// Static, so every scene and instance shares one helper process.
    /// </summary>
    public static Process cmdprocess { get; private set; }

    private string output_line;
    /// <summary>
    /// Shared gaze-mouse state: true after mouse_on was sent, false after mouse_off.
    /// </summary>
    public static bool X_Push;

    private GameObject cautionCanvas;
    private Button eye_button;

    public Texture2D CursorImage;
    private Vector2 hotspot;

    private static GameObject exe_awake;
    private static bool process_flag; //フラグでプロセスが二回立ち上がるのを防ぐ
    private SynchronizationContext main_thread;
    private EP_PositionManager ep_pm;

    /// <summary>
    /// Only the kept instance subscribes, so the button is looked up again in each newly active
    /// scene, since the previous one is gone.
    /// </summary>
    private void ChangedActiveScene(Scene current, Scene next)
    {
        string currentName = current.name;
        if (currentName == null)
        {
            currentName = "Replaced";
        }
        Debug.Log("Scenes: " + currentName + ", " + next.name);
        SerchEyeMoTButtonImage();
    }

    private void SerchEyeMoTButtonImage()
    {
        // 視線モードボタンのImageコンポーネントを取得する
        GameObject eye_button_object = GameObject.FindGameObjectWithTag("exe_awake");
        eye_image = eye_button_object.GetComponent<Image>();
        eye_button = eye_button_object.GetComponent<Button>();
        // Routes the button to the toggle, and thus through Update to the X key as well.
        eye_button.onClick.AddListener(delegate { ClickedGazeBtn(); });

        // Brightness mirrors the state: full white when on, dimmed grey when off.
        if (X_Push) eye_image.color = new Color(1f, 1f, 1f, 1f);
        else eye_image.color = new Color(0.3f, 0.3f, 0.3f, 1f);
    }

    private void Awake()
    {
        // The cursor's active point is pixel (64, 64) of CursorImage; ForceSoftware makes Unity
        // draw the cursor itself. Every instance sets it, even those destroyed just below.
        hotspot = new Vector2(64, 64);
        Cursor.SetCursor(CursorImage, hotspot, CursorMode.ForceSoftware);
        // The first instance keeps itself and starts the helper. Any later copy, such as one from
        // reloading the first scene, destroys itself.
        if (exe_awake == null)
        {
            if (!process_flag) //フラグでプロセスが二回立ち上がるのを防ぐ
            {
                main_thread = SynchronizationContext.Current;
                Process_Start();
                process_flag = true;
                exe_awake = gameObject;
                DontDestroyOnLoad(gameObject);
                SceneManager.activeSceneChanged += ChangedActiveScene;
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else
        {
            Destroy(gameObject);
        }
        // Captures the main thread's context, so OutputHandler can post work back to it.
        main_thread = SynchronizationContext.Current;
    }

    private void Process_Start()
    {
        DontDestroyOnLoad(gameObject);

        //プロセス起動(1回のみ)
        if (cmdprocess == null)
        {
            cmdprocess = new Process();
            // The helper executable sits one folder above the game's data folder.
            cmdprocess.StartInfo.FileName =Application.dataPath + "\\..\\EyeMoTMouse\\EyeMoTMouse_Wpf.exe";
            cmdprocess.StartInfo.Arguments = "30";
            cmdprocess.EnableRaisingEvents = true;
            cmdprocess.StartInfo.UseShellExecute = false;
            cmdprocess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // Redirection requires UseShellExecute to be false; BeginOutputReadLine then raises
            // OutputDataReceived once per output line.
            cmdprocess.StartInfo.RedirectStandardOutput = true;
            cmdprocess.StartInfo.RedirectStandardInput = true;
            cmdprocess.OutputDataReceived += new DataReceivedEventHandler(OutputHandler);
            cmdprocess.Start();
            cmdprocess.BeginOutputReadLine();
        }

        //常に最初はマウスOFFの状態でスタート
        cmdprocess.StandardInput.WriteLine("mouse_off");
        // Reset on every call so the button color and the helper agree on "off".
        X_Push = false;
    }

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.X))
        {
            eye_button.onClick.Invoke();
            Debug.Log("X_Push");
        }
    }

    /// <summary>
    /// Runs on the process's reading thread, not Unity's main thread. The forwarded calls below
    /// therefore reach EP_PositionManager on that thread.
    /// </summary>
    private void OutputHandler(object sender, DataReceivedEventArgs args)
    {
        if (!string.IsNullOrEmpty(args.Data))
        {
            output_line = args.Data.Trim();
            Debug.Log("s:" + output_line);

            // "0" and "1" are only logged; the X_Push state is not changed from here.
            if (output_line == MOUSE_ON)
            {
                Debug.Log("Yes!");
            }
            else if (output_line == MOUSE_OFF)
            {
                Debug.Log("No!");
            }
            else if (output_line == "StartUp")
            {
                // Answers a StartUp line with mouse_off, keeping gaze control off; written on the
                // main thread, as every other command is, so that two writes never meet; none is
                // written once the game has quit and the helper is gone.
                main_thread.Post(_ => cmdprocess?.StandardInput.WriteLine("mouse_off"), null);
            }
            else if (output_line.Contains("EyeMoTMouse"))
            {
                // Checked before the device-name test, so a line holding both markers is forwarded
                // whole as data.
                TobiiDataSepManage(output_line);
            }
            else if(output_line.Contains("Tobii_"))
            {
                // Passes only the text between the first and second underscores, e.g. "a_B_c"
                // gives "B".
                EyeTrackerDeviceName(output_line.Split('_')[1]);
            }
        }
    }

    //終了時の処理
    private void OnApplicationQuit()
    {
        // Asks the helper to exit (unless it is gone already), waits up to 1.5 s, then kills it
        // if it is still running.
        if (!cmdprocess.HasExited) cmdprocess.StandardInput.WriteLine("exit");
        // Waits up to 1500 ms.
        cmdprocess.WaitForExit(1500);
        if (!cmdprocess.HasExited)
        {
            cmdprocess.Kill();
        }
        cmdprocess.Dispose();
        // Cleared so that the null-conditional in the posted StartUp reply skips writing after
        // shutdown.
        cmdprocess = null;
    }

    /// <summary>
    /// Each call flips X_Push and sends the matching command, so repeated clicks alternate on and
    /// off.
    /// </summary>
    public void ClickedGazeBtn()
    {
        if (!X_Push)
        {
            eye_image.color = new Color(1f, 1f, 1f, 1f);
            cmdprocess.StandardInput.WriteLine("mouse_on");
            X_Push = true;
        }
        else if (X_Push)
        {
            eye_image.color = new Color(0.3f, 0.3f, 0.3f, 1f);
            cmdprocess.StandardInput.WriteLine("mouse_off");
            X_Push = false;
        }
    }

    public void getEyePosZ()
    {
        cmdprocess.StandardInput.WriteLine("PosZ");
    }

    /// <summary>
    /// async void, so callers cannot await it or catch its exceptions; a 100 ms gap separates the
    /// name request from PositionStart. Both are written at once, as every other command is: a
    /// write still under way refuses the next one.
    /// </summary>
    public async void PositionManager_Start(EP_PositionManager ep)
    {
        ep_pm = ep;
        cmdprocess.StandardInput.WriteLine("EyeTracker_Name");
        await Task.Delay(100);
        cmdprocess.StandardInput.WriteLine("PositionStart");
    }

    /// <summary>
    /// async void: the write finishes in the background and its errors cannot be caught by callers.
    /// </summary>
    public async void PositionManager_End()
    {
        await cmdprocess.StandardInput.WriteLineAsync("PositionEnd");
    }

    private void TobiiDataSepManage(string msg)
    {
        // Data arriving before PositionManager_Start has registered a manager is dropped.
        if(ep_pm != null)
        {
            ep_pm.TobiiDataSepManage(msg);
        }
    }
    
    private void  EyeTrackerDeviceName(string name)
    {
        if (ep_pm != null)
        {
            ep_pm.EyeTrackerDeviceName(name);
        }
    }

}
