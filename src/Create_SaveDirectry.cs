/*
 * On Awake, creates a settings folder tree under the user's Documents folder and a folder on the
 * Desktop. It then writes an Internet-shortcut file into the Desktop folder that opens the
 * Documents folder. Start and Update do nothing.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class Create_SaveDirectry : MonoBehaviour
{
    /// <summary>
    /// Ends with a slash, so the subfolder names appended in Create_Directry form valid paths.
    /// </summary>
    string directry_Path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/EYEMOT_SYSTEM/EYEMOT3DG00/";
    string desktop_Path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "\\EyeMoT_設定";

    private void Awake()
    {
        // The Documents folders are created first, so the shortcut written below points to a
        // folder that exists.
        Create_Directry();
        if (!Directory.Exists(desktop_Path))
        {
            Directory.CreateDirectory(desktop_Path);
        }        
        Encoding sjisEnc = Encoding.GetEncoding("shift_jis");
        // append is false, so the shortcut is rewritten on every Awake, in Shift-JIS to match the
        // Japanese file name.
        StreamWriter sw = new StreamWriter(Path.Combine(desktop_Path, "00_設定_風船わり.url"), false, sjisEnc);
        sw.WriteLine("[InternetShortcut]");
        sw.WriteLine("URL=file:///" + directry_Path);
        sw.WriteLine("IconFile=" + directry_Path);
        sw.WriteLine("IconIndex=0");
        sw.Close();
        Debug.Log("..\\" + Application.dataPath);
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Create_Directry()
    {
        string system_Path = directry_Path + "SYSTEM/";
        string resource_Path = directry_Path + "YOUR_RESOUCES/";

        // Directory.CreateDirectory also creates any missing parent folders, so directry_Path
        // itself is made here too.
        if (!Directory.Exists(system_Path))
        {
            Directory.CreateDirectory(system_Path);
        }

        if (!Directory.Exists(resource_Path))
        {
            Directory.CreateDirectory(resource_Path);
        }
    }
    
}
