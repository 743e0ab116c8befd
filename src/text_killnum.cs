/*
 * Each frame shows Manager.destroy_count plus miss_destroycount, which Manager's Awake resets. The
 * Text component is fetched once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 割った風船の数を表示する。画面外に出ただけの風船は destroy_count に1足され、miss_destroycount で1引かれる。
/// </summary>
public class text_killnum : MonoBehaviour
{
    public static int miss_destroycount;
    private Text killnum_Text;

    void Start()
    {
        killnum_Text = GetComponent<Text>();
    }

    void Update()
    {
        killnum_Text.text = (Manager.destroy_count + miss_destroycount).ToString();
    }
}
