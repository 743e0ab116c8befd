/*
 * Each physics step, records elapsed time and mouse position into parallel lists. When
 * Manager.Complete_flag first becomes 1, writes every sample up to then to a CSV named with the
 * game's start time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class EyeLoger : MonoBehaviour
{
    private float timer;

    private List<float> Eyepos_x = new List<float>();
    private List<float> Eyepos_y = new List<float>();
    private List<float> GameTime = new List<float>();
    private int count;
    private int countend;
    private int countstop;
    private string gamestarttime;
    // Use this for initialization
    void Start()
    {
        count = 0;
        timer = 0;
        countstop = 0;
        gamestarttime = System.DateTime.Now.ToString("yyyyMMddHHmmss");
    }
    /// <summary>
    /// In FixedUpdate, Time.deltaTime equals the fixed step, so timer advances by that amount per
    /// sample.
    /// </summary>
    private void FixedUpdate()
    {
        timer += Time.deltaTime;
        GameTime.Add(timer);
        Eyepos_x.Add(Input.mousePosition.x);
        Eyepos_y.Add(Input.mousePosition.y);

        count++;
        // countstop makes the file be written only once. Sampling continues afterward, but those
        // later samples are never written.
        if (Manager.Complete_flag == 1 && countstop == 0)
        {
            // count equals the list length here, so all samples recorded so far are written.
            countend = count;
            EyeLog();
            countstop = 1;
        }
    }
    private void EyeLog()
    {
        // AppendText adds to the file, or creates it if missing; the timestamp prefix gives each
        // run its own file.
        StreamWriter sw = new FileInfo(gamestarttime + "EyeMoT3D_Game_00.csv").AppendText();
        for (int i = 0; i < countend; i++)
        {
            // Each row holds time, x and y, e.g. "0.020,512,384".
            sw.Write(GameTime[i].ToString("f3"));
            sw.Write(",");
            sw.Write(Eyepos_x[i]);
            sw.Write(",");
            sw.Write(Eyepos_y[i]);
            sw.WriteLine("");
        }

        //ファイルを閉じる
        sw.Flush();
        sw.Close();
    }
}
