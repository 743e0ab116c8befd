/*
 * Keeps general gaze-display settings in an XML file beside the data folder, with one element per
 * GeneralSetting value under a root named General. Awake and Load create the file with default
 * values when it is missing. Save loads the file, changes a single element's text and writes the
 * whole file back. Values are stored and returned as strings, so callers parse them.
 */
using System.IO;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SettingRepository : MonoBehaviour
{
    private const string SavePath = "/../YOUR_RESOURCES/Settings/GeneralSetting.xml";


    private const string Player = "General";

    
    /// <summary>
    /// Member names are used verbatim as element names, so renaming a member breaks the lookup of
    /// files that were already written.
    /// </summary>
    public enum GeneralSetting
    {
        GazeTraceEnable,
        GazeTraceTime,
        GazeTraceWidth,
        GazeTraceColor,
        GazeView,
        GazeViewImageNumber
    }



    private void Awake()
    {
        if (!File.Exists(Application.dataPath + SavePath))
        {
            Generation();
        }
    }
    public static void Generation()
    {
        var current = Application.dataPath + SavePath;

        // Saving replaces any existing file, so calling Generation resets every setting to these
        // defaults.
        XDocument xml = new XDocument(
                                new XDeclaration("1.0", "utf-8", "true"),
                                new XElement(
                                    Player,
                                         new XElement(GeneralSetting.GazeTraceEnable.ToString(), false),
                                         new XElement(GeneralSetting.GazeTraceTime.ToString(), 3),
                                         new XElement(GeneralSetting.GazeTraceWidth.ToString(), 5),
                                         new XElement(GeneralSetting.GazeTraceColor.ToString(), 1),
                                         new XElement(GeneralSetting.GazeView.ToString(), false),
                                         new XElement(GeneralSetting.GazeViewImageNumber.ToString(), 0)
                                     )
                               );

        // The Settings folder must already exist, because nothing here creates directories.
        xml.Save(current);
    }

    public static void Save(GeneralSetting setting, string to_value)
    {
        var current = Application.dataPath + SavePath;

        XElement loadXML = XElement.Load(current);
        // Element returns null for a name the file lacks, so a file without this setting makes
        // this line throw.
        loadXML.Element(setting.ToString()).Value = to_value;
        loadXML.Save(current);
    }

    public static string Load(GeneralSetting setting)
    {
        var current = Application.dataPath + SavePath;

        if (!File.Exists(current))
        {
            Generation();
        }
        
        XElement loadXML = XElement.Load(current);
        return loadXML.Element(setting.ToString()).Value;
    }

}
