/*
 * Keeps the image folder shown on screen and passed to Image_Create. Awake loads the saved folder,
 * and Update forwards any change of the static Save_YOUR_IMAGES. The button opens a folder browser
 * and sends a chosen folder straight on.
 */
using System.IO;
using System.Windows.Forms;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.UI;

public class Open_File_Dialog_Btn : MonoBehaviour
{
    public Text File_Name_Text;

    private GameObject Image_Create_Object;
    private Image_Create image_create;
    
    private string all_path;

    private GameObject SE;
    private AudioSource _SE;

    private string folderName;
    public static string Save_YOUR_IMAGES;

    private void Awake()
    {
        all_path = SaveGame.Load<string>("YOUR_RESOURCES", UnityEngine.Application.dataPath + "/../YOUR_RESOURCES/");
        // The trailing slash is trimmed first, because Path.GetFileName of a path ending in '/'
        // returns an empty string.
        File_Name_Text.text = Path.GetFileName(all_path.TrimEnd('/'));
    }

    // Start is called before the first frame update
    void Start()
    {
        SE = GameObject.Find("Select_SE");
        _SE = SE.GetComponent<AudioSource>();

        // Needs an object named Exe_Awaker(Clone) with an Image_Create component, or the next line
        // throws.
        Image_Create_Object = GameObject.Find("Exe_Awaker(Clone)");
        image_create = Image_Create_Object.GetComponent<Image_Create>();

        Save_YOUR_IMAGES = all_path;
        folderName = Save_YOUR_IMAGES;
    }

    // Update is called once per frame
    void Update()
    {
        if(folderName != Save_YOUR_IMAGES){
            folderName = Save_YOUR_IMAGES;
            image_create.Folder_path_Change(folderName);
        }
    }

    public void Open_File_Btn()
    {
        _SE.Play();
        //フォルダ可選択ダイアログ
        FolderBrowserDialog fbd = new FolderBrowserDialog();
        //上部に表示する説明テキスト
        fbd.Description = "フォルダを選択してください";
        //ルートフォルダ
        fbd.SelectedPath = @"C:/Windows";
        //新しいフォルダの作成ボタンを表示
        fbd.ShowNewFolderButton = true;

        if (fbd.ShowDialog() == DialogResult.OK)
        {
            //フォルダを指定し、OKボタンが押されたときの処理
            File_Name_Text.text = Path.GetFileName(fbd.SelectedPath);
            
            // A folder chosen in the dialog is not written to Save_YOUR_IMAGES, so Update does not
            // forward it a second time.
            image_create.Folder_path_Change(fbd.SelectedPath);
        }
    }
}
