/*
 * Saves one screenshot per second into a per-player folder between RecordStart and RecordEnd. The
 * Instance getter creates a host object on first use; Awake registers it and destroys any later
 * copy, so one recorder persists across scenes.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// ラウンドの画面を記録する（シーンを跨いで1つだけ）。canRecord が true のときだけ、RecordStart から RecordEnd まで
/// 1秒ごとに画面を YOUR_RECORD/プレイヤー名/ のラウンドのフォルダへ保存する。
/// </summary>
public class GameRecoder : MonoBehaviour
{
    private static GameRecoder instance;
    public bool canRecord = true;
    private bool recording;

    public static GameRecoder Instance
    {
        get
        {
            // AddComponent runs Awake at once, which sets instance before the getter returns.
            if (instance == null)
            {
                new GameObject("GameRecoder").AddComponent<GameRecoder>();
            }
            return instance;
        }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    // folder_Name が空ならラウンドの開始時刻をフォルダ名にする
    public void RecordStart(string folder_Name, string file_Name)
    {
        // With canRecord false, no folder is created and no capture starts.
        if (!canRecord)
        {
            return;
        }
        if (string.IsNullOrEmpty(folder_Name))
        {
            folder_Name = DateTime.Now.ToString("yyyyMMddHHmmss");
        }
        string path = Application.dataPath + "/../YOUR_RECORD/" + Option_Manager.PlayerName + "/" + folder_Name + "/";
        Directory.CreateDirectory(path);
        recording = true;
        StartCoroutine(Record(path, file_Name));
    }

    public void RecordEnd()
    {
        // Only clears the flag; the capture loop notices at its next check, up to one second
        // later.
        recording = false;
    }

    IEnumerator Record(string path, string file_Name)
    {
        // The loop re-reads recording after each one-second wait.
        for (int frame = 0; recording; frame++)
        {
            // The frame index is zero-padded to five digits so files sort in order: frame 7
            // becomes file_Name00007.png.
            ScreenCapture.CaptureScreenshot(path + file_Name + frame.ToString("D5") + ".png");
            yield return new WaitForSeconds(1f);
        }
    }
}
