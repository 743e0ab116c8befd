/*
 * Updates the static elapsed timer every frame. Until Manager.Complete_flag is 1, it also checks
 * the end condition, and on ending it sets both completion flags and shows every result object.
 */
using UnityEngine;

/// <summary>
/// ラウンドの時計。制限時間（アセスメントでは15個目のターゲットの後）でラウンドを終え、結果のボタンを表示する。
/// </summary>
public class EndScript : MonoBehaviour
{
    public static float timer;
    public static float set_time;
    [SerializeField] private GameObject[] result_Objects;

    void Start()
    {
        set_time = Time.time;
        timer = 0f;
    }

    void Update()
    {
        timer = Time.time - set_time;
        // The timer keeps counting after completion, but the end block runs once.
        if (Manager.Complete_flag == 1)
        {
            return;
        }
        bool end;
        if (Manager.Game_level == "Assessment")
        {
            // Assessment ignores the time limit entirely.
            end = TargetCreate_assessment.arraycount > 15;
        }
        else
        {
            end = timer >= Option_Manager.GameTime_Pop_num;
        }
        if (end)
        {
            Manager.Complete_flag = 1;
            Manager.ClearFlg = true;
            foreach (GameObject result in result_Objects)
            {
                result.SetActive(true);
            }
        }
    }
}
