using UnityEngine;

public class SaveScore : MonoBehaviour
{
    // ラウンドが終わったら GazeView が true にする
    public static bool Game_End;
}
