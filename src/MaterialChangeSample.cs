/*
 * Waits for the texture import to finish, then switches this object's material to an unlit shader
 * showing one randomly chosen imported texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MaterialChangeSample : MonoBehaviour
{
    Material thisMaterial;
    public Texture Tex;

    IEnumerator Start()
    {
        // Polls once per frame. If there are no textures, the material is left unchanged.
        while (TargetTextureImport.IsLoading)
        {
            yield return null;
        }
        if (TargetTextureImport.UseTexture == null ||
            TargetTextureImport.UseTexture.Count == 0)
        {
            // １つも対象テクスチャがなかったとき
            yield break;
        }
        // マテリアル入れ替えへ


        thisMaterial = GetComponent<Renderer>().material;

        // The int overload excludes the upper bound, so the index ranges from 0 to Count-1.
        int textureIndex = Random.Range(0, TargetTextureImport.UseTexture.Count);

        thisMaterial.shader = Shader.Find("Unlit/Texture");
        thisMaterial.mainTexture = TargetTextureImport.UseTexture[textureIndex];

        thisMaterial.renderQueue = 2600;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
