/*
 * Gives the renderer's second shared material one of three colours at random. Because the material
 * is shared, the change reaches every renderer that uses it.
 */
using UnityEngine;

public class MaterialTest : MonoBehaviour
{
    Color magenta = new Color(1, 0, 1);
    Color cyan = new Color(0, 1, 1);
    Color blue = new Color(0, 0, 1);

    Color[] materialColor;
    Renderer render;

    // Start is called before the first frame update
    void Start()
    {
        materialColor = new Color[] { magenta, cyan, blue };
        render = GetComponent<Renderer>();
        render.sharedMaterials[1].color = materialColor[Random.Range(0, materialColor.Length)];
    }
}
