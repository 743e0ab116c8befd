using UnityEngine;

/// <summary>
/// メインカメラに映っている間 checkCameraEnabled が true になる。
/// </summary>
public class IsRendererEnabled : MonoBehaviour
{
    public bool checkCameraEnabled;

    void OnBecameVisible()
    {
        checkCameraEnabled = true;
    }

    void OnBecameInvisible()
    {
        checkCameraEnabled = false;
    }
}
