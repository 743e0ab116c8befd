/*
 * Parses eye-tracker text messages into eye-position, head-position and head-rotation samples,
 * keeps every sample in memory, and mirrors the newest values into a 3D scene and UI readouts.
 * TobiiDataSepManage splits a message on '#' into blocks and each block on '@' into words, then
 * TobiiDataManage picks a sample type from the second word. Parsing runs under lock(this), and
 * scene changes are posted to the Unity thread captured in Start. On quit, the lists are written
 * to two timestamped CSV files under app_path while the same lock is held. Start registers this
 * object with EP_ExeAwake, and OnDestroy unregisters it unless the application is quitting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.IO;
using System.Threading;

public class EP_PositionManager : MonoBehaviour
{
    /// <summary>
    /// Set through EyeTrackerDeviceName and read inside posted callbacks. Only "EYETRACKER4C" lets
    /// eye positions drive the face yaw, the X-angle readout and the X check; for any other value
    /// the X check also needs XstateBool from CalcHeadRot.
    /// </summary>
    private string deviceName = "";
    [SerializeField] private AudioSource correctSE;
    [SerializeField] private RectTransform eyeDistLineRectTransform;
    private Vector3 eyeDistLineDefaultPos;
    [SerializeField] private TextMeshProUGUI text;
    
    [SerializeField] private GameObject faceObject;
    [SerializeField] private GameObject bodyObject;
    [SerializeField] private GameObject eyeObject;
    [SerializeField] private GameObject laptopObject;
    [SerializeField] private GameObject distanceObjct;
    [SerializeField] private GameObject XdistanceObject;
    [SerializeField] private GameObject YdistanceObject;
    [SerializeField] private TextMeshProUGUI xDistText;
    [SerializeField] private TextMeshProUGUI xAngText;
    [SerializeField] private TextMeshProUGUI yDistText;
    [SerializeField] private TextMeshProUGUI zDistText;
    [SerializeField] private Slider zPosSlider;
    [SerializeField] private Slider xPosSlider;
    [SerializeField] private Slider xAngSlider;
    [SerializeField] private Toggle zPosToggle;
    [SerializeField] private Toggle xPosToggle;
    [SerializeField] private Toggle xAngToggle;
    [SerializeField] private Image xCorrectImage;
    [SerializeField] private Image yCorrectImage;
    [SerializeField] private Image zCorrectImage;

    /// <summary>
    /// Divisor for summed eye coordinates: sum / (2 * pow) is the mean of the two eyes divided by
    /// 100, e.g. left X 30 and right X 50 give 80 / 200 = 0.4 scene units.
    /// </summary>
    private float pow = 100;
    /// <summary>
    /// Assigned to the body in Init_CalcGazeData and then read back from the transform. It is the
    /// base for body offsets and is also subtracted when sizing the Y distance bar.
    /// </summary>
    private Vector3 bodyObjectDefaultPos = new Vector3(0, -12.5f, 0);
    /// <summary>
    /// Shared base position for the three distance bars; the bars are offset from it, never from
    /// their current positions.
    /// </summary>
    private Vector3 distanceObjDefaultPos = new Vector3(0, 1, 0.25f);
    /// <summary>
    /// Written only on the main thread by CalcHeadRot, true while the head Z angle truncates to 0.
    /// For devices other than "EYETRACKER4C" the X check passes only when this is true.
    /// </summary>
    private bool XstateBool = false;

    //別スレッドでUnityのAPIを触るのでSynchronizationContext使う
    private SynchronizationContext main_thread;

    //データ記録リスト
    List<EyePosData> eyePosDataList;
    /// <summary>
    /// The three lists grow for the whole session and are read only when the logs are written on
    /// quit. Parsing and writing both lock this object, so no sample is added while a file is being
    /// written.
    /// </summary>
    List<HeadPosData> headPosDataList;
    List<HeadRotData> headRotDataList;

    //アプリケーションパス
    private const string app_path = @".\YOUR_RECORD";

    // Start is called before the first frame update
    void Start()
    {
        // Start runs on the Unity main thread, so callbacks posted to this context can safely
        // touch scene objects.
        main_thread = SynchronizationContext.Current;
        Init_TobiiDataManage();
        // The lists and the scene defaults are set up before this object is handed to EP_ExeAwake.
        FindObjectOfType<EP_ExeAwake>().PositionManager_Start(this);
    }

    // On a quit the helper has been told to exit already (EP_ExeAwake.OnApplicationQuit).
    private bool quitting;

    void OnDestroy()
    {
        // Tells the helper to stop when this object is destroyed for a reason other than quitting,
        // for example on a scene change.
        if (!quitting) FindObjectOfType<EP_ExeAwake>().PositionManager_End();
    }

    void OnApplicationQuit()
    {
        quitting = true;
        // StartCoroutine runs each method up to its first yield at once, and both write their
        // whole file before yielding, so the files are complete before quitting goes on. The
        // lock keeps the tracker thread from adding samples while they are written.
        lock (this)
        {
            StartCoroutine(EyePos_Log());
            StartCoroutine(HeadPos_Log());
        }
    }

    /// <summary>
    /// データ記録リストの初期化と初期値入力計算を行う
    /// </summary>
    void Init_TobiiDataManage()
    {
        eyePosDataList = new List<EyePosData>();
        headPosDataList = new List<HeadPosData>();
        headRotDataList = new List<HeadRotData>();

        Init_CalcGazeData();
    }

    /// <summary>
    /// Later posted callbacks compare this value with "EYETRACKER4C", so a change affects only
    /// callbacks that run after it.
    /// </summary>
    public void EyeTrackerDeviceName(string name)
    {
        deviceName = name;
    }

    /// <summary>
    /// 全データの分離処理を行う
    /// </summary>
    /// <param name="msg"></param>
    public void TobiiDataSepManage(string msg)
    {
        //デコーディングされたブロックをリストへ分裂
        string[] tobiiMsgBlock = msg.Split(blockSepChar);

        //分離したブロックごとにデータ整形を行う（ログの書き出しと同時に記録リストへ追加しない）
        lock (this)
        for (int i = 0; i < tobiiMsgBlock.Length; i++)
        {
            // Empty blocks are skipped. A trailing '#', as in "a@EyePos@...#", yields an empty
            // last block.
            if (tobiiMsgBlock[i].Length > 0) TobiiDataManage(tobiiMsgBlock[i]);
        }

    }


    private const char blockSepChar = '#';
    private const char wordSepChar = '@';
    /// <summary>
    /// データ記録リストの追加と
    /// リアルタイム計算に使う情報の整形を行う
    /// </summary>
    private void TobiiDataManage(string msg)
    {
        // Word 0 is never read, word 1 picks the sample type, and words from 2 on are fields. A
        // block with fewer words than its case needs throws IndexOutOfRangeException, and an
        // unknown type is ignored.
        string[] tobiiMsg = msg.Split(wordSepChar);
        switch (tobiiMsg[1])
        {
            // Expected word layout: time, left validity, left X, Y, Z, right validity, right X, Y,
            // Z. The constructor takes the right validity (word 7) before the left coordinates.
            case "EyePos":
                //注視点の３次元座標を記録リストに追加
                var epd = new EyePosData(tobiiMsg[2], tobiiMsg[3], tobiiMsg[7], tobiiMsg[4], tobiiMsg[5], tobiiMsg[6], tobiiMsg[8], tobiiMsg[9], tobiiMsg[10]);
                // The sample is stored before the validity check, so the log also keeps samples
                // where one eye is "Invalid".
                eyePosDataList.Add(epd);

                //両方の眼が取得できている場合のみ計算を行う
                if (epd.eyeValidityLeft != "Invalid" && epd.eyeValidityRight != "Invalid")
                {
                    //注視点の３次元座標からお顔の向いてる方向を計算する
                    CalcGazeRot(epd);
                }
                break;
            // Words 2 to 6: time, validity, X, Y, Z. Head position is only logged and drives no
            // scene object.
            case "HeadPos":
                var hpd = new HeadPosData(tobiiMsg[2], tobiiMsg[3], tobiiMsg[4], tobiiMsg[5], tobiiMsg[6]);
                headPosDataList.Add(hpd);
                break;
            // Words 2 to 8: time, the three axis validities, then the X, Y and Z angles, in the
            // constructor's parameter order.
            case "HeadRot":
                var hrd = new HeadRotData(tobiiMsg[2], tobiiMsg[3], tobiiMsg[4], tobiiMsg[5], tobiiMsg[6], tobiiMsg[7], tobiiMsg[8]);
                headRotDataList.Add(hrd);

                //XYZすべての角度が取得できている場合は頭の角度をUnity側に反映する
                if (hrd.headValidityX != "Invalid" && hrd.headValidityY != "Invalid" && hrd.headValidityZ != "Invalid")
                {
                    CalcHeadRot(hrd);
                }
                break;
        }
    }

     /// <summary>
    /// 計算に必要な情報の初期化
    /// </summary>
    private void Init_CalcGazeData()
    {
        // Called from Start through Init_TobiiDataManage, so every default is set before any
        // posted callback reads it.
        eyeDistLineDefaultPos = eyeDistLineRectTransform.transform.position;

        //体の中心からボディへの距離情報を更新
        bodyObject.transform.position = bodyObjectDefaultPos;
        bodyObjectDefaultPos = bodyObject.transform.position;

        // All three bars start at the same base. CalcGazeRot then moves each bar along its own
        // axis.
        XdistanceObject.transform.position = distanceObjDefaultPos;
        YdistanceObject.transform.position = distanceObjDefaultPos;
        distanceObjct.transform.position = distanceObjDefaultPos;
    }

    /// <summary>
    /// 注視点の距離情報からお顔の回転処理を記述
    /// </summary>
    private void CalcGazeRot(EyePosData ep)
    {
        //お顔の正面ベクトルを注視点からの２次元ベクトルで計算
        float vecX = ep.leftEyePosX - ep.rightEyePosX;
        // (vecX, vecY) points from the right eye to the left eye in the tracker's XY plane. For
        // example, left (30, 0) and right (-30, 0) give (60, 0), a length of 60 and an angle of 0.
        float vecY = ep.leftEyePosY - ep.rightEyePosY;
        float eyedist = Mathf.Sqrt(Mathf.Pow(vecX, 2) + Mathf.Pow(vecY, 2));
        Debug.Log("CalcGazeRot::" + vecX.ToString() + "," + vecY.ToString() + "->" + eyedist.ToString());
        // The math runs on the caller's thread and only the scene work is posted. ep has private
        // setters, so the captured sample stays fixed until the callback runs.
        main_thread.Post(_ =>
        {
            // The line grows from 100 by the eye distance and turns to the eye-line angle, e.g.
            // 160 wide at 0° for the sample above.
            eyeDistLineRectTransform.sizeDelta = new Vector2(100 + eyedist, 5);
            eyeDistLineRectTransform.transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(vecY, vecX) * (180 / Mathf.PI));

            if (deviceName == "EYETRACKER4C")
            {
                // Yaw is the eye-line angle minus 180, e.g. an angle of 0 gives -180 and an angle
                // of 180 gives 0.
                faceObject.transform.localEulerAngles = new Vector3(0, Mathf.Atan2(vecY, vecX) * (180 / Mathf.PI) - 180, 10);
            }

            // The body follows the mean eye position divided by 100 on each axis, with Z
            // subtracted rather than added.
            bodyObject.transform.position = new Vector3(bodyObjectDefaultPos.x + (ep.leftEyePosX + ep.rightEyePosX) / (2 * pow),
                                                        bodyObjectDefaultPos.y + (ep.leftEyePosY + ep.rightEyePosY) / (2 * pow),
                                                        bodyObjectDefaultPos.z - (ep.leftEyePosZ + ep.rightEyePosZ) / (2 * pow));

            // The bar's centre sits halfway between the eye and laptop objects along Z, and the
            // next line scales its Z length to that gap.
            distanceObjct.transform.position = new Vector3(distanceObjDefaultPos.x + (ep.leftEyePosX + ep.rightEyePosX) / (2 * pow), distanceObjct.transform.position.y, distanceObjDefaultPos.z + (eyeObject.transform.position.z - laptopObject.transform.position.z) / 2);
            distanceObjct.transform.localScale = new Vector3(distanceObjct.transform.localScale.x, distanceObjct.transform.localScale.y, eyeObject.transform.position.z - laptopObject.transform.position.z);
            XdistanceObject.transform.position = new Vector3(distanceObjDefaultPos.x + (ep.leftEyePosX + ep.rightEyePosX) / (2 * pow), XdistanceObject.transform.position.y, distanceObjDefaultPos.z);
            if (deviceName == "EYETRACKER4C")
            {
                XdistanceObject.transform.localEulerAngles = new Vector3(XdistanceObject.transform.localEulerAngles.x, XdistanceObject.transform.localEulerAngles.y, Mathf.Atan2(vecY, vecX) * (180 / Mathf.PI) - 180);
            }
            // Same halfway-and-length scheme on Y, using the eye height minus the body base Y and
            // the laptop Y.
            YdistanceObject.transform.position = new Vector3(distanceObjDefaultPos.x, distanceObjDefaultPos.y + (eyeObject.transform.position.y - bodyObjectDefaultPos.y - laptopObject.transform.position.y) / 2, distanceObjDefaultPos.z);
            YdistanceObject.transform.localScale = new Vector3(YdistanceObject.transform.localScale.x, eyeObject.transform.position.y - bodyObjectDefaultPos.y - laptopObject.transform.position.y, YdistanceObject.transform.localScale.z);

            // Mean eye X divided by 10 and shown as cm. Left 30 and right 50 give 4, displayed as
            // "-4[cm]" with the slider at -0.4.
            float _xDist = (ep.leftEyePosX + ep.rightEyePosX) / 20;
            xDistText.text = (-_xDist).ToString("F0") + "[cm]";
            xPosSlider.value = -_xDist / 10;
            if (deviceName == "EYETRACKER4C")
            {
                // Adding 180 and then wrapping values above 180 keeps the angle in (-180, 180]. A
                // raw atan2 of 179 becomes 359 and then -1.
                float _xAng = Mathf.Atan2(vecY, vecX) * (180 / Mathf.PI) + 180;
                if (_xAng > 180) _xAng -= 360;
                xAngText.text = _xAng.ToString("F0") + "[°]";
                xAngSlider.value = _xAng;
                // The (int) cast truncates toward zero, so any value between -1 and 1 (exclusive),
                // such as 0.9 cm, counts as centred.
                if ((int)_xDist == 0 && (int)_xAng == 0)
                {
                    // The sound plays only when the marker turns from hidden to shown, not on
                    // every sample that stays centred.
                    if (!xCorrectImage.gameObject.activeSelf)
                    {
                        correctSE.PlayOneShot(correctSE.clip);
                        xCorrectImage.gameObject.SetActive(true);
                    }
                }
                else
                {
                    xCorrectImage.gameObject.SetActive(false);
                }
            }
            else
            {
                // For other devices the X check needs a centred X position and a centred head
                // angle from CalcHeadRot.
                if ((int)_xDist == 0)
                {
                    if (XstateBool)
                    {
                        if (!xCorrectImage.gameObject.activeSelf)
                        {
                            correctSE.PlayOneShot(correctSE.clip);
                            xCorrectImage.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        xCorrectImage.gameObject.SetActive(false);
                    }
                }
                else
                {
                    xCorrectImage.gameObject.SetActive(false);
                }
            }
            // Y has no slider. A truncated value of 0 passes, as with X.
            float _yDist = (ep.leftEyePosY + ep.rightEyePosY) / 20;
            yDistText.text = _yDist.ToString("F0") + "[cm]";
            if ((int)_yDist == 0)
            {
                if (!yCorrectImage.gameObject.activeSelf)
                {
                    correctSE.PlayOneShot(correctSE.clip);
                    yCorrectImage.gameObject.SetActive(true);
                }
            }
            else
            {
                yCorrectImage.gameObject.SetActive(false);
            }
            float _zDist = (ep.leftEyePosZ + ep.rightEyePosZ) / 20;
            zDistText.text = _zDist.ToString("F0") + "[cm]";
            zPosSlider.value = _zDist / 10;
            // Z passes from 50 to 60 inclusive. Left Z 550 and right Z 550 give 1100 / 20 = 55,
            // which passes.
            if (_zDist <= 60 && _zDist >= 50)
            {
                if (!zCorrectImage.gameObject.activeSelf)
                {
                    correctSE.PlayOneShot(correctSE.clip);
                    zCorrectImage.gameObject.SetActive(true);
                }
            }
            else
            {
                zCorrectImage.gameObject.SetActive(false);
            }   
            
            // Raw readout of both eyes, with their validity strings and unscaled coordinates.
            text.text = "LeftEye:" + ep.eyeValidityLeft + "(" + ep.leftEyePosX.ToString() + "," + ep.leftEyePosY.ToString() + "," + ep.leftEyePosZ.ToString() + ")\n" +
                        "RightEye:" + ep.eyeValidityRight + "(" + ep.rightEyePosX.ToString() + "," + ep.rightEyePosY.ToString() + "," + ep.rightEyePosZ.ToString() + ")";
        }, null);
    }

    /// <summary>
    /// ログを記録
    /// </summary>
    /// <returns></returns>
    IEnumerator EyePos_Log()
    {
        // 記録ファイルを格納するパスの設定
        var _path = app_path;

        // ディレクトリがない場合作成する
        if (Directory.Exists(_path) == false)
        {
            // Creates the relative record folder on first use. Each log gets a new file named
            // after the time to the second.
            Directory.CreateDirectory(_path);
        }

        // ファイル書き込みなのでUnicode（UTF-8）でよい
        var _encode = System.Text.Encoding.GetEncoding("UTF-8");

        // ファイル名の作成 現在時刻を取得してファイル名に
        var _date = System.DateTime.Now.ToString("yyyyMMdd_HHmmss");

        // 出力ストリーム作成（フルパス、追加書き込み（true:追加書き込み false:上書き）、エンコード指定）
        var _sw = new StreamWriter(_path + "\\EyePosData_" + _date + ".csv", true, _encode);

        //ヘッダーを作る
        _sw.WriteLine("timeStamp,eyeValidityLeft,leftEyePosX,leftEyePosY,leftEyePosZ,eyeValidityRight,rightEyePosX,rightEyePosY,rightEyePosZ");

        // Rows keep arrival order, one per stored sample, including samples with invalid eyes.
        for (int i = 0; i < eyePosDataList.Count; i++)
        {
            _sw.WriteLine(eyePosDataList[i].timeStamp + "," +
                          eyePosDataList[i].eyeValidityLeft + "," +
                          eyePosDataList[i].leftEyePosX.ToString() + "," +
                          eyePosDataList[i].leftEyePosY.ToString() + "," +
                          eyePosDataList[i].leftEyePosZ.ToString() + "," +
                          eyePosDataList[i].eyeValidityRight + "," +
                          eyePosDataList[i].rightEyePosX.ToString() + "," +
                          eyePosDataList[i].rightEyePosY.ToString() + "," +
                          eyePosDataList[i].rightEyePosZ.ToString());
        }
        // 実際の書き込みを行う
        _sw.Flush();
        // 終了
        _sw.Close();

        // All writing happens before this first yield, so StartCoroutine finishes the file at
        // once.
        yield return null;
    }

    /// <summary>
    /// 頭の向いている角度情報からお顔の回転処理を記述
    /// </summary>
    private void CalcHeadRot(HeadRotData hr)
    {
        // headRotZ is treated as radians and turned into degrees on the main thread, where
        // XstateBool is also written.
        main_thread.Post(_ =>
        {
            //頭のZ軸回転角を度に変換
            float _xAng = hr.headRotZ * (180 / Mathf.PI);
            faceObject.transform.localEulerAngles = new Vector3(0, _xAng, 10);
            XdistanceObject.transform.localEulerAngles = new Vector3(XdistanceObject.transform.localEulerAngles.x, XdistanceObject.transform.localEulerAngles.y, _xAng);
            // The face and bar angles above get the unwrapped value. Only the readout and the
            // check see the (-180, 180] value.
            if (_xAng > 180) _xAng -= 360;
            xAngText.text = _xAng.ToString("F0") + "[°]";
            xAngSlider.value = _xAng;
            // The (int) cast truncates toward zero, so any angle between -1° and 1° (exclusive)
            // sets XstateBool to true.
            if ((int)_xAng == 0)
            {
                XstateBool = true;
            }
            else
            {
                XstateBool = false;
            }
        }, null);
    }

        /// <summary>
    /// ログを記録
    /// </summary>
    /// <returns></returns>
    IEnumerator HeadPos_Log()
    {
        // 記録ファイルを格納するパスの設定
        var _path = app_path;

        // ディレクトリがない場合作成する
        if (Directory.Exists(_path) == false)
        {
            Directory.CreateDirectory(_path);
        }

        // ファイル書き込みなのでUnicode（UTF-8）でよい
        var _encode = System.Text.Encoding.GetEncoding("UTF-8");

        // ファイル名の作成 現在時刻を取得してファイル名に
        var _date = System.DateTime.Now.ToString("yyyyMMdd_HHmmss");

        // 出力ストリーム作成（フルパス、追加書き込み（true:追加書き込み false:上書き）、エンコード指定）
        var _sw = new StreamWriter(_path + "\\HeadPosData_" + _date + ".csv", true, _encode);

        //ヘッダーを作る
        _sw.Write("hp_timeStamp,headValidity,headPosX,headPosY,headPosZ,,");
        // The ",," written above ends the position group with one empty column that separates it
        // from the rotation group.
        _sw.Write("headValidityX,headRotX,headValidityY,headRotY,headValidityZ,headRotZ");

        //改行
        _sw.Write("\n");

        // The row count is the longer list's count, and rows pair samples by index rather than
        // timestamp. With 3 positions and 5 rotations, rows 3 and 4 begin with six commas.
        int headPosCnt = headPosDataList.Count;
        int headRotCnt = headRotDataList.Count;

        int maxCnt = 0;
        if(headPosCnt < headRotCnt){
            maxCnt = headRotCnt;
        }else{
            maxCnt = headPosCnt;
        }

        for (int i = 0;i < maxCnt; i++)
        {
            if(i < headPosCnt){
                _sw.Write(headPosDataList[i].timeStamp + "," +
                          headPosDataList[i].headValidity + "," +
                          headPosDataList[i].headPosX.ToString() + "," +
                          headPosDataList[i].headPosY.ToString() + "," +
                          headPosDataList[i].headPosZ.ToString() + ",,");                
            }else{
                // No position for this row: its five columns and the gap stay empty.
                _sw.Write(",,,,,,");
            }
            // A row with no rotation sample just ends after the empty separator column.
            if(i < headRotCnt){
            _sw.Write( headRotDataList[i].headValidityX + "," +
                       headRotDataList[i].headRotX.ToString() + "," +
                       headRotDataList[i].headValidityY + "," +
                       headRotDataList[i].headRotY.ToString() + "," +
                       headRotDataList[i].headValidityZ + "," +
                       headRotDataList[i].headRotZ.ToString());
            }
            _sw.Write("\n");
        }

        // 実際の書き込みを行う
        _sw.Flush();
        // 終了
        _sw.Close();

        yield return null;
    }

    /// <summary>
    /// Eye-position sample. Coordinates are parsed with float.Parse under the current culture, and
    /// text that doesn't parse throws FormatException, which stops the whole message.
    /// </summary>
    private class EyePosData
    {
        public string timeStamp { get; private set; }
        public string eyeValidityLeft { get; private set; }
        public string eyeValidityRight { get; private set; }
        public float leftEyePosX { get; private set; }
        public float leftEyePosY { get; private set; }
        public float leftEyePosZ { get; private set; }
        public float rightEyePosX { get; private set; }
        public float rightEyePosY { get; private set; }
        public float rightEyePosZ { get; private set; }


        public EyePosData(string timeStamp, string lv, string rv, string lx, string ly, string lz, string rx, string ry, string rz)
        {
            this.timeStamp = timeStamp;
            eyeValidityLeft = lv;
            eyeValidityRight = rv;
            leftEyePosX = float.Parse(lx);
            leftEyePosY = float.Parse(ly);
            leftEyePosZ = float.Parse(lz);
            rightEyePosX = float.Parse(rx);
            rightEyePosY = float.Parse(ry);
            rightEyePosZ = float.Parse(rz);
        }
    }

        /// <summary>
        /// Head-position sample. It is only logged, never used in the scene.
        /// </summary>
        private class HeadPosData
    {
        public string timeStamp { get; private set; }
        public string headValidity { get; private set; }
        public float headPosX { get; private set; }
        public float headPosY { get; private set; }
        public float headPosZ { get; private set; }

        public HeadPosData(string timeStamp, string hv, string x, string y, string z)
        {
            this.timeStamp = timeStamp;
            headValidity = hv;
            headPosX = float.Parse(x);
            headPosY = float.Parse(y);
            headPosZ = float.Parse(z);
        }
    }

    /// <summary>
    /// Head-rotation sample. Each axis carries its own validity string, which is compared with
    /// "Invalid".
    /// </summary>
    private class HeadRotData
    {
        public string timeStamp { get; private set; }
        public string headValidityX { get; private set; }
        public string headValidityY { get; private set; }
        public string headValidityZ { get; private set; }
        public float headRotX { get; private set; }
        public float headRotY { get; private set; }
        public float headRotZ { get; private set; }

        public HeadRotData(string timeStamp, string hvx, string hvy, string hvz, string x, string y, string z)
        {
            this.timeStamp = timeStamp;
            headValidityX = hvx;
            headValidityY = hvy;
            headValidityZ = hvz;
            headRotX = float.Parse(x);
            headRotY = float.Parse(y);
            headRotZ = float.Parse(z);
        }
    }
}
