/*
 * Holds static round state that scenes share. Each Awake resets the counters, the clear flag and
 * text_killnum's miss count, so every scene with this component starts its round from zero.
 */
using UnityEngine;

/// <summary>
/// ゲームの進行状態をシーン間で共有する。各ゲームシーンに置かれ、Awakeでラウンドを始める。
/// </summary>
public class Manager : MonoBehaviour
{
    public static string Game_level = "Easy";
    // VisibleRange_Manager はこの名前でモードを読む。中身は Game_level と同じ。
    public static string GameModeName => Game_level;
    public static int Complete_flag;   // 1 = ラウンド終了
    public static bool ClearFlg;
    public static int target_count;
    public static int destroy_count;
    public static int Demo_flag;
    public static bool debug_mode;

    void Awake()
    {
        Complete_flag = 0;
        ClearFlg = false;
        target_count = 0;
        destroy_count = 0;
        text_killnum.miss_destroycount = 0;
    }
}
