/*
 * Colours the last Image under this dropdown item with one of eight preset colours, chosen by a
 * digit read from the object's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class GazeTraceDropdownITem : MonoBehaviour
{
    [SerializeField] private Color[] eight_colors = new Color[]
    {
        new Color(0,0,0),
        new Color(1,0,0),
        new Color(1,1,0),
        new Color(1,0,1),
        new Color(0,1,0),
        new Color(0,1,1),
        new Color(0,0,1),
        new Color(1,1,1),
    };

    private void Start()
    {
        Debug.Log("item name:" + gameObject.name.Split('m')[1].Substring(1, 1));
        // Reads the single character just after the first "m" and a following character. For "Item
        // 3: Red", splitting gives " 3: Red", so the index is 3. Only one digit is read, so only
        // 0–9 can be parsed.
        int index = int.Parse(gameObject.name.Split('m')[1].Substring(1, 1));

        Image[] images = GetComponentsInChildren<Image>();
        Debug.Log("item image length: " + images.Length);

        // The colour goes on the last Image found in the hierarchy search.
        images[images.Length - 1].color = eight_colors[index];
    }
}
