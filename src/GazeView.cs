/*
 * Runs one gaze-tracking game session and fills its result screen. Start resets the shared static
 * gaze lists and starts the heatmap renderer and game recorder. It also starts a coroutine that
 * saves a screenshot after one second. FixedUpdate waits for Manager.Complete_flag to reach 1 and
 * then, once per scene load, stops the heatmap, fills the result labels, ends recording and stops
 * target creation. CreateHeatMap copies the gaze lists into an integer array and hands it to a
 * worker thread that writes heatmap images named from the csv_name built in Start, so Start must
 * have run first. The static helpers load PNG files from disk into textures.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using HeatMap_Calc;
using NAudio.Wave;

public class GazeView : MonoBehaviour
{
    private float timer;

    // Gameのログ
    private string filename;
    private string fileDate;
    private int time;

    // スレッド
    private Thread thread;

    // 視線の記録配列
    public static List<float> Eyepos_x;
    /// <summary>
    /// Both lists are static, so they are shared by every GazeView and reachable from other
    /// classes. CreateHeatMap indexes Eyepos_y with the indices of Eyepos_x, so the y list must be
    /// at least as long as the x list.
    /// </summary>
    public static List<float> Eyepos_y;

    private int count;

    private int countend;
    /// <summary>
    /// Stays 0 until the end-of-game block in FixedUpdate has run, then becomes 1 so that block is
    /// not repeated while Complete_flag stays 1.
    /// </summary>
    private int countstop;
    // ゲーム開始時刻
    private string gamestarttime;
    /// <summary>
    /// Month/day hour:minute form of the start time, which EyeLog shows in the file-name label.
    /// </summary>
    private string record_StartTime;

    // CSV書き込み用の名前
    private string csv_name;

    // ResultのPropaty,Text 割り振り
    public TextMeshProUGUI FileName_txt;
    public TextMeshProUGUI TotalDistance_txt;
    public TextMeshProUGUI PlayerName_txt;
    [SerializeField] private TextMeshProUGUI Date_Propaty;
    [SerializeField] private TextMeshProUGUI Distance_Propaty;
    [SerializeField] private TextMeshProUGUI User_Propaty;

    private List<float> GameTime = new List<float>();

    private AudioCreateAndMakeMovie ACAMM;



    public GameObject image_canvas;
    public GameObject gazeprot_canvas;

    public bool createPrimitive;

    public Camera camera;

    private Vector3[] positionArray;

    // 視線と時刻のデータを入力する配列
    private int[,] pos_calc;
    /// <summary>
    /// Screen width and height in pixels, passed to the heatmap calculation alongside pos_calc.
    /// </summary>
    private int[] resolution;


    // ヒートマップ作成に用いる変数
    private int datacount;
    private int total_distance;
    /// <summary>
    /// Set to 1 by the worker thread after both heatmap images are done, and set back to 0 by
    /// FixedUpdate; it is written from two threads.
    /// </summary>
    private int heatmap_flag;


    private int i;


    /// <summary>
    /// Snapshots the gaze samples as whole pixels. The int cast truncates toward zero, so a sample
    /// of (123.7, 45.2) is stored as (123, 45). datacount and the array size are fixed here, so
    /// samples added afterwards are not in this heatmap. The calculation then runs on a new thread,
    /// off the frame loop.
    /// </summary>
    private void CreateHeatMap()
    {
        this.datacount = GazeView.Eyepos_x.Count;
        this.pos_calc = new int[GazeView.Eyepos_x.Count, 2];
        this.resolution = new int[2];
        this.resolution[0] = UnityEngine.Screen.width;
        this.resolution[1] = UnityEngine.Screen.height;
        i = 0;
        while (i < GazeView.Eyepos_x.Count)
        {
            pos_calc[i, 0] = (int)GazeView.Eyepos_x[i];
            pos_calc[i, 1] = (int)GazeView.Eyepos_y[i];
            i++;
        }

        thread = new Thread(new ThreadStart(ThreadWork));
        thread.Start();
    }

    /// <summary>
    /// Runs on the thread started by CreateHeatMap. It calls Calc twice on the same snapshot, once
    /// for each image kind named in the inline comments, and passes csv_name and the player name
    /// for the output.
    /// </summary>
    void ThreadWork()
    {
        HeatMap_Calc.Calc_Class calc_Class = new HeatMap_Calc.Calc_Class();
        // Heatmapの色付きの画像
        calc_Class.Calc(pos_calc, resolution, datacount, 30, true, false, false
        , csv_name, Option_Manager.PlayerName);
        //Heatmapの通常画像
        calc_Class.Calc(pos_calc, resolution, datacount, 30, false, true, false
        , csv_name, Option_Manager.PlayerName);

        // Completion is signalled only after both Calc calls have returned.
        this.heatmap_flag = 1;
    }
    /// <summary>
    /// PNG stores width and height as big-endian 32-bit values at byte offsets 16 and 20. Each loop
    /// shifts the running value up one byte and adds the next, so the bytes 00 00 02 80 give 640.
    /// LoadImage then decodes the whole file and may change the texture's size to the image's, so
    /// the header values only set the starting size.
    /// </summary>
    public static Texture2D ReadPng(string path)
    {
        byte[] bytes = GazeView.ReadPngFile(path);
        int pos = 16; // 16バイトから開始
        int width = 0;
        for (int i = 0; i < 4; i++)
            width = width * 256 + bytes[pos++];
        int height = 0;
        for (int i = 0; i < 4; i++)
            height = height * 256 + bytes[pos++];


        Texture2D texture2D = new Texture2D(width, height);
        texture2D.LoadImage(bytes);
        return texture2D;
    }

    /// <summary>
    /// Reads the whole file in one call. Casting the length to int limits this to files under 2 GB.
    /// Closing the reader also closes the file stream beneath it.
    /// </summary>
    private static byte[] ReadPngFile(string path)
    {
        var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
        var bin = new BinaryReader(fileStream);
        byte[] values = bin.ReadBytes((int)bin.BaseStream.Length);

        bin.Close();
        return values;
    }
    /// <summary>
    /// Like ReadPng, but the caller gives the starting size, which LoadImage may replace with the
    /// decoded image's size.
    /// </summary>
    private static Texture ReadTexture(string path, int width, int height)
    {
        var bytes = GazeView.ReadPngFile(path);

        var texture = new Texture2D(width, height);
        texture.LoadImage(bytes);
        return texture;
    }



    void Start()
    {
        // Canvasのサイズを画面に合わせる
        gazeprot_canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);

        heatmap_flag = 0;
        count = 0;
        timer = 0.0f;
        countstop = 0;

        total_distance = 0;

        // Heatmap recording starts with the scene. FixedUpdate stops it and takes the total
        // distance that StopHeatmap returns.
        EyeMoT.Heatmap.HeatmapRenderer.Instance.StartHeatmap(Option_Manager.PlayerName);

        // ゲーム開始時間
        this.gamestarttime = DateTime.Now.ToString("yyyyMMddHHmm");
        // The minute-resolution yyyyMMddHHmm stamp above becomes the suffix of csv_name, which
        // names every file this session writes. Two sessions started within the same minute
        // therefore get the same name.
        this.record_StartTime = DateTime.Now.ToString("MM/dd HH:mm");

        // CSVファイルに書き込む用の名前を作る
        this.csv_name = "EyeMoT3D_Game_00_" + gamestarttime;


        // 視線時刻のList初期化
        Eyepos_x = new List<float>();
        // New lists each session, replacing whatever a previous scene left in the statics.
        Eyepos_y = new List<float>();
        // CreateHeatMap later overwrites this with the screen size at that moment.
        this.resolution = new int[2];
        this.resolution[0] = UnityEngine.Screen.width;
        this.resolution[1] = UnityEngine.Screen.height;
        //----------mp4作成

        GameRecoder.Instance.RecordStart("", "");

        StartCoroutine(TakeScreenShot_Coroutine());
    }

    /// <summary>
    /// Polls the completion flag every physics step. The total distance is taken from StopHeatmap
    /// before EyeLog runs, so the label shows the final value. Recording ends and
    /// SaveScore.Game_End is set in the same step.
    /// </summary>
    void FixedUpdate()
    {
        if (Manager.Complete_flag == 1)
        {
            // カウントストップしてない
            if (countstop == 0)
            {
                countend = count;
                // The returned distance is truncated to whole pixels for display.
                this.total_distance=(int)EyeMoT.Heatmap.HeatmapRenderer.Instance.StopHeatmap(true);
                EyeMoT.Heatmap.HeatmapRenderer.Instance.VisibleHeatmap(true);
                EyeLog();
                GameRecoder.Instance.RecordEnd();
                SaveScore.Game_End = true;
                // ターゲット生成スクリプトを無効化
                Create_Target.CreateBool = false;
                // カウントストップを1に
                countstop = 1;
            }

            // Clears the worker thread's done flag once FixedUpdate sees it.
            if (this.heatmap_flag == 1)
            {
                this.heatmap_flag = 0;
            }

        }
    }
    public void Restart()
    {

        SceneManager.LoadScene("EasyScene");
    }

    public void Title()
    {
        SceneManager.LoadScene("TitleScene");
    }

    public void End()
    {
        Application.Quit();
    }


    void OnGUI()
    {

    }

    /// <summary>
    /// Fills the result panel. Each caption is looked up in Localize._localizeData, first by an
    /// English key and then by the current language. The values are the display name, the start
    /// time and the distance with a px suffix, for example "1520 px".
    /// </summary>
    private void EyeLog()
    {
        // 言語の変更に合わせて表を変更する
        string user = "PLAYER NAME";
        var strUser = Localize._localizeData[user][Localize.Get_ThisLangage()];

        string date = "DATE";
        var strDate = Localize._localizeData[date][Localize.Get_ThisLangage()];

        string distance = "TOTAL DISTANCE";
        var strDistance = Localize._localizeData[distance][Localize.Get_ThisLangage()];

        // Textファイルに変更を書き込む
        this.PlayerName_txt.text = Option_Manager.PlayerName_for_Display;
        this.User_Propaty.text = strUser;
        this.FileName_txt.text = this.record_StartTime;
        this.Date_Propaty.text = strDate;
        this.TotalDistance_txt.text = this.total_distance + " px";
        this.Distance_Propaty.text = strDistance;
    }

    //スクリーンショットをとってアセットデータに保存 
    private string gazeViewSceenShot_1Second;
    /// <summary>
    /// Waits one second, then captures the screen to YOUR_RECORD/&lt;player
    /// name&gt;/&lt;csv_name&gt;.png. YOUR_RECORD sits one level above Application.dataPath, and
    /// the player folder is created when missing.
    /// </summary>
    IEnumerator TakeScreenShot_Coroutine()
    {
        //UI・main cameraも全部撮影
        string gazeViewSceenShot_1SecondPath = Application.dataPath + @"/../YOUR_RECORD/";

        //コルーチンを１秒間止める(１秒待つ)
        yield return new WaitForSeconds(1);

        string _Path = gazeViewSceenShot_1SecondPath + Option_Manager.PlayerName;
        if (!System.IO.Directory.Exists(_Path))
        {
            System.IO.Directory.CreateDirectory(_Path);
        }


        // ConbineSSAndHM_Method opens this path as its base image, so it can only work after this
        // coroutine has run and the capture file exists.
        gazeViewSceenShot_1Second = _Path + "/" + csv_name + ".png";

        //スクリーンショット処理
        ScreenCapture.CaptureScreenshot(gazeViewSceenShot_1Second);
    }

    /// <summary>
    /// Overlays &lt;csv_name&gt;_HM.png at its own size on the top-left corner of the screenshot.
    /// It saves the result as &lt;csv_name&gt;_SS_HM.png in the same player folder. Both source
    /// files must already exist on disk, because the Bitmap constructors open them.
    /// </summary>
    private void ConbineSSAndHM_Method()
    {
        string start = Application.dataPath + @"/../YOUR_RECORD/";
        System.Drawing.Bitmap bmp1 = new System.Drawing.Bitmap(gazeViewSceenShot_1Second);
        System.Drawing.Bitmap bmp2 = new System.Drawing.Bitmap(Application.dataPath + @"/../YOUR_RECORD/" + Option_Manager.PlayerName + @"/" + csv_name + "_HM.png");

        System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp1);

        Debug.Log("bmp1::" + bmp1.Width.ToString() + ",," + bmp1.Height.ToString());
        Debug.Log("bmp2::" + bmp2.Width.ToString() + ",," + bmp2.Height.ToString());
        //bmp2を画像bmp1の上に描画する
        g.DrawImage(bmp2, 0, 0, bmp2.Width, bmp2.Height);

        g.Dispose();

        // 合成画像を保存
        bmp1.Save(start + Option_Manager.PlayerName + @"\" + csv_name + "_SS_HM.png", System.Drawing.Imaging.ImageFormat.Png);
        bmp1.Dispose();
        bmp2.Dispose();
    }

}
