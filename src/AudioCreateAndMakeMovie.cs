/*
 * Exposes one static flag that switches round recording on or off.
 */
using UnityEngine;

public class AudioCreateAndMakeMovie : MonoBehaviour
{
    // 設定画面の録音スイッチ（ARMM_Manager）
    public static bool use_recording_flag;
}
