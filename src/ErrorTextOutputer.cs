/*
 * Collects error lines in a static list that outlives scenes, and on quit appends them to
 * Device_Error.csv in the working directory as UTF-8.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class ErrorTextOutputer : MonoBehaviour
{
    private const string LogPath = ".\\";
    static private List<string> errorTextList;

    public static void AddLogText(string log)
    {
        // Created on first use, so AddLogText works before any instance exists.
        if (errorTextList == null)
        {
            errorTextList = new List<string>();
        }
        errorTextList.Add(log);
    }

    void OnApplicationQuit() => OutputLogData();

    void OutputLogData()
    {
        // With nothing logged, no file is opened or created.
        if (errorTextList == null) { return; }
        StreamWriter tw = new StreamWriter("Device_Error.csv", true, Encoding.UTF8);

        for (int i = 0; i < errorTextList.Count; i++)
        {
            tw.WriteLine(errorTextList[i]);
        }

        tw.Flush();
        tw.Close();
    }

}
