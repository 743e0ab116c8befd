/*
 * Shows a licence acceptance canvas on the first launch and remembers the user's answer in a text
 * file under the streaming assets folder. Awake first builds that file's path and wires the two
 * buttons, then reads the file to decide whether the canvas appears. Accepting writes "OK"
 * followed by machine details and hides the canvas. Declining writes "No" and quits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

using System;

using System.IO;
using System.Diagnostics;

using miyasuku;

using Debug = UnityEngine.Debug;
/// <summary>
/// 利用許諾画面の表示
/// 一度承認された場合は画面を表示させない
/// 動作マシン情報のtxt書き込み
/// </summary>
public class LicenceAcseptManager : MonoBehaviour
{
    const string LicenceAcceptName = "LicenceAccept";
    /// <summary>
    /// Set once in Awake and shared by both button listeners and the startup check.
    /// </summary>
    static string LicencePath;

    [SerializeField] private Canvas LicenceCanvas;
    [SerializeField] private Button Y_Btn;
    [SerializeField] private Button N_Btn;
    [SerializeField] private AudioSource selectSE;  // キー選択SE

    void Awake()
    {
        //パスを決定して
        LicencePath = Application.streamingAssetsPath + "\\" + LicenceAcceptName + ".txt";


        //初期化とリスナー登録
        Y_Btn.onClick.AddListener(() =>
        {
            // Only an IOException is caught, but the finally block hides the canvas and plays the
            // sound even when the write fails.
            try
            {
                //txtを有効にする
                using (StreamWriter sw = new StreamWriter(LicencePath, false))
                {
                    sw.WriteLine("OK");
                    sw.WriteLine("Date:" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));
                    sw.WriteLine("UserName:" + Environment.UserName);
                    sw.WriteLine("Host:" + Environment.MachineName);
                    sw.WriteLine("OS:" + SystemInfo.operatingSystem);
                    sw.WriteLine("CPU:" + SystemInfo.processorType);
                    sw.WriteLine("GPU:" + SystemInfo.graphicsDeviceName);
                    sw.WriteLine("GPU_API:" + SystemInfo.graphicsDeviceType.ToString());
                    sw.WriteLine("Memory:" + SystemInfo.systemMemorySize.ToString() + "MB");
                }
            }
            catch (IOException e)
            {
                UnityEngine.Debug.Log(e);
            }finally
            {
                LicenceCanvas.enabled = false;
                selectSE.Play();
            }
        });


        N_Btn.onClick.AddListener(() =>
        {
            // Overwrites any earlier answer, so the next launch shows the canvas again because the
            // first line is no longer "OK".
            var sw = new StreamWriter(LicencePath, false);
            sw.WriteLine("No");
            sw.Close();
            Application.Quit();
            selectSE.Play();
        });




        //初対面だったら表示する
        if (File.Exists(LicencePath))
        {
            using (StreamReader SR = new StreamReader(LicencePath))
            {
                //一行目にOKの文字列があったら
                if (SR.ReadLine() == "OK")
                {
                    //表示を消して終了
                    LicenceCanvas.enabled = false;
                    // Returning here skips the Documents folder creation below, which happens only
                    // when no answer file exists yet.
                    return;
                }
                else
                {
                    LicenceCanvas.enabled = true;
                    return;
                }
            }
        }

        //マイドキュメントのpath
        var path1 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/EYEMOT_SYSTEM/EYEMOT3DG00/";
        if (Directory.Exists(path1) == false)
        {
            Directory.CreateDirectory(path1);
        }



        LicenceCanvas.enabled = true;
    }
}
