/*
 * Loads a comma-separated table into nested dictionaries, keyed first by the first column and then
 * by each header's language name, and keeps the current language in static fields. Start builds
 * the table before it asks the scene's Option_Manager to set up its gaze trace, so that setup runs
 * only after the table exists. Langage_Switch flips between the two languages and passes the new
 * one to the same manager's dropdown.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public enum Langage
{
    English,
    Japanese
}

/// <summary>
/// StreamingAssets/Localize.csv（key,English,Japanese）の表を読み込む。読み込んだら Option_Manager の
/// 視線軌跡の設定を始める。
/// </summary>
public class Localize : MonoBehaviour
{
    public static string Mode_Text = "";
    public static Langage langage = Langage.Japanese;
    public static string Key_English = "English";
    public static string Key_Japanese = "Japanese";
    public static Dictionary<string, Dictionary<string, string>> _localizeData = new Dictionary<string, Dictionary<string, string>>();

    public static string Get_ThisLangage()
    {
        return langage == Langage.English ? Key_English : Key_Japanese;
    }

    void Start()
    {
        string[] lines = File.ReadAllLines(Application.streamingAssetsPath + "/Localize.csv", Encoding.UTF8);
        string[] header = lines[0].Split(',');
        _localizeData = new Dictionary<string, Dictionary<string, string>>();
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].Split(',');
            // Short rows are skipped. A row with extra cells, such as text that holds a comma,
            // keeps only its first header-length cells.
            if (cells.Length < header.Length) continue;
            var row = new Dictionary<string, string>();
            // Column 0 holds the key, so copying starts at 1.
            for (int j = 1; j < header.Length; j++)
            {
                row[header[j]] = cells[j];
            }
            _localizeData[cells[0]] = row;
        }

        Option_Manager option_Manager = FindObjectOfType<Option_Manager>();
        if (option_Manager != null)
        {
            option_Manager.GazeTrace_Init();
        }
    }

    // 言語切り替えボタン用
    public void Langage_Switch()
    {
        langage = langage == Langage.English ? Langage.Japanese : Langage.English;
        Option_Manager option_Manager = FindObjectOfType<Option_Manager>();
        if (option_Manager != null)
        {
            option_Manager.Langage_Switch_Dropdown(langage);
        }
    }
}
