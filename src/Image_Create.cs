/*
 * Stores a chosen image folder path in a static field of Open_File_Dialog_Btn and in save data
 * under YOUR_RESOURCES.
 */
using BayatGames.SaveGameFree;
using UnityEngine;

/// <summary>
/// 画像フォルダの変更を受けて、次の起動でも使えるように保存する。
/// </summary>
public class Image_Create : MonoBehaviour
{
    public void Folder_path_Change(string path)
    {
        Open_File_Dialog_Btn.Save_YOUR_IMAGES = path;
        SaveGame.Save<string>("YOUR_RESOURCES", path);
    }
}
