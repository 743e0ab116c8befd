/*
 * Copies the pointer position each frame into static fields that any script can read.
 */
using UnityEngine;

/// <summary>
/// 視線の位置（画面のピクセル）。視線マウスがポインタを動かすので、毎フレームポインタの位置を取る。
/// </summary>
public class exe_awake : MonoBehaviour
{
    public static float Eyes_X;
    public static float Eyes_Y;

    void Update()
    {
        Eyes_X = Input.mousePosition.x;
        Eyes_Y = Input.mousePosition.y;
    }
}
