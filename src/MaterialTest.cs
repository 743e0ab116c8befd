using UnityEngine;

public class MaterialTest : MonoBehaviour
{
    /// <summary>
    /// Despite the names, red is magenta (1,0,1) and green is cyan (0,1,1).
    /// </summary>
    Color red = new Color(1, 0, 1);
    Color green = new Color(0, 1, 1);
    Color blue = new Color(0, 0, 1);

    Color[] materialColor;
    Renderer render;

    // Start is called before the first frame update
    void Start()
    {
        materialColor = new Color[] { red, green, blue };
        render = GetComponent<Renderer>();
        // Writing to sharedMaterials changes the material asset used by every renderer that shares
        // it. The renderer needs at least two material slots.
        render.sharedMaterials[1].color = materialColor[Random.Range(0, materialColor.Length)];
    }
}
