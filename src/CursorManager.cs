/*
 * Shows and frees the cursor, or hides and locks it, following ShowCursor, and reapplies that
 * whenever visibility drifts.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour
{
    public bool ShowCursor = true;
    private void Start()
    {
        UpdateCursor();
    }
    private void Update()
    {
        if (Cursor.visible != ShowCursor)
        {
            UpdateCursor();
        }
    }
    private void UpdateCursor()
    {
        Cursor.visible = ShowCursor;
        // A hidden cursor is also locked to the window centre; a visible one moves freely.
        Cursor.lockState = ShowCursor ? CursorLockMode.None : CursorLockMode.Locked;
    }
}
