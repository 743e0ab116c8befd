/*
 * Builds a browsable list of one player's saved gaze logs and steps through them, one entry per
 * press. On first entry a coroutine shows the loading object for a frame and then flags Update,
 * which calls Get_CSV_File to do the real scan. Each CSV under the player's log folder is read for
 * its header. A log missing its heatmap or path image is parsed in full and handed to a worker
 * thread that renders it, and the worker's flag makes Update scan again. Once a pass finds every
 * image, it reverses the arrays to newest first, loads the PNGs as sprites, publishes them in
 * static fields and hides the loading object. Later calls only advance Click_Counter and show that
 * entry.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Threading;
using HeatMap_Calc;

public class LogView_Manager : MonoBehaviour
{
    /// <summary>
    /// All CSV paths found by the last scan. Its length sizes every per-log array, and it stays in
    /// sorted order while the arrays built from it are reversed.
    /// </summary>
    private string [] path;
    private string CSV_Name;
    /// <summary>
    /// Matches for the current log's heatmap and path images. An empty array means that image has
    /// not been made yet and triggers rendering.
    /// </summary>
    private string [] HM_path;
    private string [] Line_path;
    private WWW www;
    private Texture2D texture;
    
    private AudioSource SE;

    public Image HeatMap_Image;
    public Image Line_Image;
    public GameObject LogView_RightBtn;

    public Text FileName_txt;

    public GameObject Loading_Object;

    ///////// 引数 ///////////
    private int [] displaySize;
    /// <summary>
    /// Header values of the log being rendered: num_of_Data sizes eyeData, and radius is passed on
    /// to the calculator unchanged.
    /// </summary>
    private int num_of_Data;
    private int radius;
    /// <summary>
    /// One row per data line, holding the x and y read from CSV columns 1 and 2. The worker threads
    /// read it.
    /// </summary>
    private int [ , ] eyeData;
    ///////////////////////////

    public static Sprite[,] HeatMap_And_Line_Sprite;
    /// <summary>
    /// Two nested lists, index 0 for heatmap sprites and index 1 for path sprites. They are filled
    /// only when a pass completes with every image present.
    /// </summary>
    public static List<List<Sprite>> GazeSprite;
    /// <summary>
    /// One row per log, newest first after a complete scan. Column 0 holds the heatmap PNG path and
    /// column 1 the path PNG path, and its row count is what the step logic counts against.
    /// </summary>
    public static string [ , ] image_Path;
    public static List<List<string>> Image_Path_Origin;
    /// <summary>
    /// The array is reversed together with image_Path, while the list below is filled in sorted
    /// scan order and is not reversed.
    /// </summary>
    public static string [] CSV_NameList;
    public static List<string> CSV_Namelists;
    /// <summary>
    /// Header field 4 of each log, indexed like image_Path and shown as the date label.
    /// </summary>
    public static string [] File_Date;
    public static List<string> File_Dates;

    /// <summary>
    /// True once a file's header line has been taken. It is reset after each file so the next file
    /// starts at its header again.
    /// </summary>
    private bool once_Read;
    /// <summary>
    /// Next free eyeData row while a file is parsed. It is reset to zero after each file.
    /// </summary>
    private int dataReadCount;

    /// <summary>
    /// Set once a complete scan has published its results. From then on Get_CSV_File skips loading
    /// and only steps through entries.
    /// </summary>
    public static bool only_OneClick;
    /// <summary>
    /// Index of the entry shown last. It starts at 0 and rises by one per step up to the last row.
    /// </summary>
    public static int Click_Counter;

    Thread thread;

    string send_Name;

    /// <summary>
    /// Scratch lists that a complete scan fills and then nests into Image_Path_Origin and
    /// GazeSprite.
    /// </summary>
    List<string> image_path_HM;
    List<string> image_path_Line;
    List<Sprite> gazeSprite_HM;
    List<Sprite> gazeSprite_Line;

    /// <summary>
    /// Stays true only while a pass has rendered nothing. Any rendering clears it, so that pass
    /// skips reversal, sprite loading and publishing, and waits for the rescan.
    /// </summary>
    private bool through_Processing;

    /// <summary>
    /// When true, a loading pass rereads only the header of the last path GetFiles returns instead
    /// of rebuilding everything.
    /// </summary>
    public static bool Reloading;

    public Text TotalDistance_txt;
    /// <summary>
    /// Header field 5 of each log, reversed with image_Path and shown with a px suffix. The list
    /// below keeps scan order.
    /// </summary>
    public static string [] totalDistance;
    public static List<string> TotalDistance;

    public GameObject DrawCanvas;

    /// <summary>
    /// Request flag read by Update, set by the loading coroutine and by both workers. Update clears
    /// it before rescanning, so one request gives one scan.
    /// </summary>
    private bool again_ReadCSV;

    private GameObject thisBtn;

    /// <summary>
    /// True from the end of the loading coroutine until a complete scan. While it is false,
    /// Get_CSV_File does no file work.
    /// </summary>
    private bool displayLoading;


    // Start is called before the first frame update
    void Start()
    {
        // Needs a scene object named Select_SE that has an AudioSource. If none exists, Find
        // returns null and this line throws.
        SE = GameObject.Find("Select_SE").GetComponent<AudioSource>();

        thisBtn = this.gameObject;

        // The static step state is reset here, so entering the view again starts at entry 0 and
        // needs a fresh loading pass.
        only_OneClick = false;

        Click_Counter = 0;

        once_Read = false;

        dataReadCount = 0;

        again_ReadCSV = false;

        through_Processing = true;

        displayLoading = false;

        image_path_HM = new List<string>();
        image_path_Line = new List<string>();
        Image_Path_Origin = new List<List<string>>();
        TotalDistance = new List<string>();

        GazeSprite = new List<List<Sprite>>();
        gazeSprite_HM = new List<Sprite>();
        gazeSprite_Line = new List<Sprite>();

        CSV_Namelists = new List<string>();
        File_Dates = new List<string>();
    }

    // Update is called once per frame
    void Update()
    {
        // Handles one request per set flag. Clearing only_OneClick makes the step logic wait for
        // the new scan, resetting through_Processing lets a pass that renders nothing publish, and
        // the shared lists are emptied before Get_CSV_File runs.
        if(again_ReadCSV == true){
            only_OneClick = false;
            through_Processing = true;
            again_ReadCSV = false;
            GazeSprite.Clear();
            gazeSprite_HM.Clear();
            gazeSprite_Line.Clear();
            image_path_HM.Clear();
            image_path_Line.Clear();
            Image_Path_Origin.Clear();
            CSV_Namelists.Clear();
            File_Dates.Clear();
            TotalDistance.Clear();
            Get_CSV_File();
        }

        // The left arrow key acts like a press of this control: it starts loading if nothing is
        // loaded yet, and otherwise steps to the next entry.
        if(Input.GetKeyDown(KeyCode.LeftArrow)){
            Get_CSV_File();
        }
    }

    /// <summary>
    /// Serves both loading and stepping. A first call only starts the loading coroutine, a call
    /// with displayLoading set scans the logs, and once only_OneClick is set every call advances
    /// one entry. The step block runs after the scan in the same call, so the call that completes a
    /// scan also moves Click_Counter from 0 to 1.
    /// </summary>
    public void Get_CSV_File(){

        ///////////// もし、LogViewに初めて入った時、Loadingを表示する処理 //////////////
        if(!only_OneClick && !displayLoading){
            // The coroutine runs to its first yield and control returns here with displayLoading
            // still false, so this call does nothing more. The scan happens in a later frame
            // through Update.
            StartCoroutine("DisplayLoading");
        }

        ///////////// Loadingを表示したら下記の処理 ///////////////
        if(displayLoading == true){
            if(Reloading == true){
                // Reload pass: only the last path GetFiles returns is used, without sorting. Its
                // header fills the last slot of File_Date and totalDistance, so those arrays must
                // come from an earlier full scan with at least as many logs.
                path = Directory.GetFiles(Application.dataPath + "/log/" + Option_Manager.PlayerName, "*.csv", SearchOption.AllDirectories);
                CSV_Name = Path.GetFileNameWithoutExtension(path[path.Length-1]);
                HM_path = Directory.GetFiles(Application.dataPath + "/log/" + Option_Manager.PlayerName, CSV_Name+ "_HM.png");
                Line_path = Directory.GetFiles(Application.dataPath + "/log/" + Option_Manager.PlayerName, CSV_Name+ "_Line.png");
                StreamReader reader = new StreamReader(path[path.Length-1], System.Text.Encoding.GetEncoding("UTF-8"));

                while (reader.Peek() >= 0) {
                    string[] str = reader.ReadLine().Split(',');
                    if(once_Read == false){
                        File_Date[path.Length-1] = str[4];
                        totalDistance[path.Length-1] = str[5];
                        once_Read = true;
                    }
                    else break;
                }
                reader.Close();
                once_Read = false;
            }
            else{
                // Full scan. This CSV search includes subfolders, but the image lookups below
                // search only the player folder itself.
                path = Directory.GetFiles(Application.dataPath + "/log/" + Option_Manager.PlayerName, "*.csv", SearchOption.AllDirectories);
                if(path != null){
                    // GetFiles returns no set order; the names carry the date, so sorting them puts
                    // the logs oldest first for the reversal below.
                    Array.Sort(path);
                    // Every per-log array is recreated at the current file count, so nothing from
                    // an earlier scan survives in them.
                    totalDistance = new string[path.Length];
                    TotalDistance = new List<string>();
                    image_Path = new string[path.Length, 2];
                    image_path_HM = new List<string>();
                    image_path_Line = new List<string>();
                    Image_Path_Origin = new List<List<string>>();
                    HeatMap_And_Line_Sprite = new Sprite[path.Length, 2];
                    GazeSprite = new List<List<Sprite>>();
                    CSV_NameList = new string[path.Length];
                    CSV_Namelists = new List<string>();
                    File_Date = new string[path.Length];
                    File_Dates = new List<string>();

                    // For each log, an existing image is only recorded and a missing one is
                    // rendered from the full CSV. The heatmap and path images are checked
                    // separately, so one log can start two renders in one pass.
                    for(int i = 0;i < path.Length;i++){
                        CSV_NameList[i] = Path.GetFileNameWithoutExtension(path[i]);
                        CSV_Namelists.Add(Path.GetFileNameWithoutExtension(path[i]));
                    
                        CSV_Name = Path.GetFileNameWithoutExtension(path[i]);
                        HM_path = Directory.GetFiles(Application.dataPath + "/log/" + Option_Manager.PlayerName, CSV_Name+ "_HM.png");
                        Line_path = Directory.GetFiles(Application.dataPath + "/log/" + Option_Manager.PlayerName, CSV_Name+ "_Line.png");
                        
                        ///////////////// もし、HeatMapの画像データが見つからなかったら・・・ ///////////////////
                        if(HM_path.Length == 0){

                            StreamReader reader = new StreamReader(path[i], System.Text.Encoding.GetEncoding("UTF-8"));

                            while (reader.Peek() >= 0) {
                                string[] str = reader.ReadLine().Split(',');
                                if(once_Read == false){
                                    // Example: a header with width 1920, height 1080, count 3 and
                                    // radius 50 gives displaySize {1920,1080} and a 3-row eyeData.
                                    // A data line beyond the count indexes past eyeData and
                                    // throws, and a non-numeric field makes int.Parse throw.
                                    displaySize = new int[2];
                                    
                                    displaySize[0] = int.Parse(str[0]);
                                    displaySize[1] = int.Parse(str[1]);
                                    num_of_Data = int.Parse(str[2]);
                                    radius = int.Parse(str[3]);
                                    File_Date[i] = str[4];
                                    eyeData = new int[num_of_Data,2];

                                    totalDistance[i] = str[5];
                                    TotalDistance.Add(str[5]);

                                    send_Name = CSV_Name;

                                    once_Read = true;
                                }
                                else{
                                    // Data lines supply x and y from columns 1 and 2; column 0 is
                                    // not read.
                                    eyeData[dataReadCount, 0] = int.Parse(str[1]);
                                    eyeData[dataReadCount, 1] = int.Parse(str[2]);
                                    dataReadCount++;
                                }
                            }
                            reader.Close();
                            dataReadCount = 0;
                            once_Read = false;

                            // The worker reads the shared fields eyeData, displaySize,
                            // num_of_Data, radius and send_Name, so the pass waits for it before
                            // it changes them. It sets again_ReadCSV, and Update then clears the
                            // lists and rescans once, with every image written.
                            thread = new Thread(ThreadWorks_HM);
                            thread.Start();
                            thread.Join();

                            /*読み取りが終了したら*/
                            through_Processing = false;

                            Debug.Log("Nothing!");
                        }
                        else if(HM_path.Length != 0){

                            // The heatmap exists, so only the header is read for the date and
                            // distance, and the image path goes into column 0.
                            StreamReader reader = new StreamReader(path[i], System.Text.Encoding.GetEncoding("UTF-8"));

                            while (reader.Peek() >= 0) {
                                string[] str = reader.ReadLine().Split(',');
                                if(once_Read == false){
                                    File_Date[i] = str[4];

                                    totalDistance[i] = str[5];
                                    TotalDistance.Add(str[5]);

                                    once_Read = true;
                                }
                                else break;
                            }
                            reader.Close();
                            once_Read = false;
                            image_Path[i,0] = HM_path[0];
                        }
                        ///////////////////////////////////////////////////////////////////////////////

                        if(Line_path.Length == 0){

                            // The path image is missing, so the file is parsed in full again,
                            // whether or not the heatmap branch read its data lines. This read
                            // does not store the date or distance again.
                            StreamReader reader = new StreamReader(path[i], System.Text.Encoding.GetEncoding("UTF-8"));

                            while (reader.Peek() >= 0) {
                                string[] str = reader.ReadLine().Split(',');
                                if(once_Read == false){
                                    displaySize = new int[2];
                                    
                                    displaySize[0] = int.Parse(str[0]);
                                    displaySize[1] = int.Parse(str[1]);
                                    num_of_Data = int.Parse(str[2]);
                                    radius = int.Parse(str[3]);
                                    eyeData = new int[num_of_Data,2];

                                    send_Name = CSV_Name;

                                    once_Read = true;
                                }
                                else{
                                    eyeData[dataReadCount, 0] = int.Parse(str[1]);
                                    eyeData[dataReadCount, 1] = int.Parse(str[2]);
                                    dataReadCount++;
                                }
                            }
                            reader.Close();
                            dataReadCount = 0;
                            once_Read = false;

                            // A second worker on the same fields as the heatmap thread, waited
                            // for in the same way.
                            thread = new Thread(ThreadWorks_Line);
                            thread.Start();
                            thread.Join();

                            /*読み取りが終了したら*/
                            through_Processing = false;

                            Debug.Log("Nothing!");
                        }
                        else if(Line_path.Length != 0){
                            image_Path[i,1] = Line_path[0];
                        }
                        ///////////////////////////////////////////////////////////////////////////////
                    }

                    Debug.Log(image_Path.GetLength(0).ToString());

                    // Reversal and sprite loading run only when the pass rendered nothing and
                    // there is more than one log. With a single log, neither happens.
                    if(image_Path.GetLength(0) > 1 && through_Processing == true){
                        //// !!!!! 取ってきたファイルを逆順にソートしている箇所( CSV_NameListもソートしている ) !!!! ////
                        for(int i = 0;i < image_Path.GetLength(0)/2;i++){
                            // Swaps row i with row n-1-i in image_Path, CSV_NameList,
                            // totalDistance and File_Date together, so one index still names one
                            // log. For n = 5 it swaps 0 with 4 and 1 with 3, and leaves 2. Since
                            // the paths were sorted ascending, the result is in descending name
                            // order.
                            string [,]buffer = new string [image_Path.GetLength(0), 2];
                            buffer[0, 0] = image_Path[i,0];
                            image_Path[i,0] = image_Path[image_Path.GetLength(0) - 1 - i,0];
                            image_Path[image_Path.GetLength(0) - 1 - i,0] = buffer[0,0];

                            buffer[0, 1] = image_Path[i,1];
                            image_Path[i,1] = image_Path[image_Path.GetLength(0) - 1 - i,1];
                            image_Path[image_Path.GetLength(0) - 1 - i,1] = buffer[0,1];

                            string NameBuffer = "";
                            NameBuffer = CSV_NameList[i];
                            CSV_NameList[i] = CSV_NameList[image_Path.GetLength(0) - 1 - i];
                            CSV_NameList[image_Path.GetLength(0) - 1 - i] = NameBuffer;

                            string DinstanceBuffer = "";
                            DinstanceBuffer = totalDistance[i];
                            totalDistance[i] = totalDistance[image_Path.GetLength(0) - 1 - i];
                            totalDistance[image_Path.GetLength(0) - 1 - i] = DinstanceBuffer;

                            string DateBuffer = "";
                            DateBuffer = File_Date[i];
                            File_Date[i] = File_Date[image_Path.GetLength(0) - 1 - i];
                            File_Date[image_Path.GetLength(0) - 1 - i] = DateBuffer;
                        }

                        for(int i = 0;i < CSV_NameList.Length;i++){
                            Debug.Log(totalDistance[i]);
                        }

                        // Loads each PNG file through WWW (as a file:// URL, waiting until it is
                        // read) and wraps the texture in a sprite. Column 0 is the heatmap and
                        // column 1 is the gaze path.
                        for(int i = 0;i < image_Path.GetLength(0);i++){
                            // The pivot Vector2.zero puts each sprite's origin at its bottom-left
                            // corner, and the rect spans the whole texture.
                            www = new WWW("file://" + image_Path[i,0]);
                            while (!www.isDone) { }
                            texture = www.texture;
                            HeatMap_And_Line_Sprite[i,0] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);

                            www = new WWW("file://" + image_Path[i,1]);
                            while (!www.isDone) { }
                            texture = www.texture;
                            HeatMap_And_Line_Sprite[i,1] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
                        }
                    }

                    // Publishing runs for every pass that rendered nothing, including one with a
                    // single log, and it ends the loading state.
                    if(through_Processing == true){
                        only_OneClick = true;

                        // With displayLoading cleared, later calls skip the file work and only
                        // step.
                        displayLoading = false;
                        Loading_Object.SetActive(false);

                        for(int i = 0;i < image_Path.GetLength(0);i++){
                            image_path_HM.Add(image_Path[i,0]);
                            image_path_Line.Add(image_Path[i,1]);
                            gazeSprite_HM.Add(HeatMap_And_Line_Sprite[i,0]);
                            gazeSprite_Line.Add(HeatMap_And_Line_Sprite[i,1]);
                        }

                        // Index 0 of both nested lists holds heatmap data and index 1 holds path
                        // data, matching the columns of image_Path.
                        Image_Path_Origin.Add(image_path_HM);
                        Image_Path_Origin.Add(image_path_Line);
                        GazeSprite.Add(gazeSprite_HM);
                        GazeSprite.Add(gazeSprite_Line);
                    }
                }
            }
        }

        // Steps one entry, and plays the sound on every call even at the end. With n = 3, the call
        // that finishes the scan shows row 1, and the next press shows row 2 and deactivates this
        // object.
        if(only_OneClick == true){
            SE.Play();
            if(image_Path.GetLength(0)-1 > Click_Counter){
                Click_Counter++;
                HeatMap_Image.sprite = HeatMap_And_Line_Sprite[Click_Counter, 0];
                Line_Image.sprite = HeatMap_And_Line_Sprite[Click_Counter, 1];
                FileName_txt.text = "Date: " + File_Date[Click_Counter];

                TotalDistance_txt.text = "Total Distance: " + totalDistance[Click_Counter] + " px";

                // The first step turns on LogView_RightBtn and, when the balloon appearance mode
                // is 1, hides DrawCanvas.
                if(Click_Counter == 1){
                    LogView_RightBtn.SetActive(true);

                    if(Option_Manager.BalloonAppearanceMode == 1){
                        DrawCanvas.SetActive(false);
                    }
                }
            }
            // Reaching the last row disables this object so it takes no more presses. With a
            // single log this happens at once, because Click_Counter 0 already equals n-1.
            if(Click_Counter == image_Path.GetLength(0) - 1){
                this.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Waits for Display, which activates the loading object and yields one frame, so the loading
    /// object is drawn before the blocking file work starts. It then sets both flags, so the next
    /// Update runs the scan.
    /// </summary>
    private IEnumerator DisplayLoading(){
        yield return StartCoroutine("Display");
        displayLoading = true;
        again_ReadCSV = true;
    }

    private IEnumerator Display(){
        Loading_Object.SetActive(true);

        yield return null;
    }

    public static int count = 0;

    /// <summary>
    /// Disables this object when the player has no log folder or, from the second call on, when
    /// that folder holds no CSV files. count is static and never reset here, so the second-call
    /// rule holds across instances.
    /// </summary>
    public void CSV_Checker(){

        string dirName = Application.dataPath + "/log/" + Option_Manager.PlayerName;
        count++;

        if(!Directory.Exists(dirName)){
            this.gameObject.SetActive(false);
        }
        else if(count >= 2){
            path = Directory.GetFiles(Application.dataPath + "/log/" + Option_Manager.PlayerName, "*.csv", SearchOption.AllDirectories);
            if(path != null && path.Length == 0){
                Debug.Log("なんて日だ！");
                this.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Calc receives the fields parsed for the current log together with the player name. This
    /// worker passes the flag pattern true, false, false, and ThreadWorks_Line passes false, true,
    /// true.
    /// </summary>
    private void ThreadWorks_HM(){
        HeatMap_Calc.Calc_Class calc_Class = new HeatMap_Calc.Calc_Class();
        calc_Class.Calc(eyeData, displaySize, num_of_Data, radius, true, false, false, send_Name, Option_Manager.PlayerName);
        again_ReadCSV = true;
    }

    private void ThreadWorks_Line(){
        HeatMap_Calc.Calc_Class calc_Class = new HeatMap_Calc.Calc_Class();
        calc_Class.Calc(eyeData, displaySize, num_of_Data, radius, false, true, true, send_Name, Option_Manager.PlayerName);
        again_ReadCSV = true;
    }
}
