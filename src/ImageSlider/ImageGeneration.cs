/*
 * Instantiates one image item per sprite under this object and lays them out in a row, with item i
 * at x = i × this object's width, returning them in sprite order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


namespace ImageSlider
{
    public class ImageGeneration : MonoBehaviour
    {
        #region


        [SerializeField]
        private GameObject prefab_ImageItme = null;

        #endregion

        #region Method

        public SliderImageItem[] Generation(Sprite[] items_sprite)
        {
            List<SliderImageItem> result = new List<SliderImageItem>();

            // The width is read once: with a width of 400, the items go to x = 0, 400, 800.
            var rect = GetComponent<RectTransform>().rect;

            for (int GenerationIndex = 0; GenerationIndex < items_sprite.Length; GenerationIndex++)
            {
                var instance = Instantiate(prefab_ImageItme);
                // Assigning parent directly keeps the world transform, so local scale can change;
                // the position and scale set below reset it.
                instance.transform.parent = this.gameObject.transform;

                SliderImageItem sliderimage = new SliderImageItem(instance.GetComponent<Image>(), instance.GetComponent<RectTransform>(), GenerationIndex);
                sliderimage.Set_Sprite(items_sprite[GenerationIndex]);
                sliderimage.Set_Postion(new Vector3(GenerationIndex * rect.width, 0.0f));
                sliderimage.Set_Scall(new Vector3(1, 1, 1));
                result.Add(sliderimage);
            }

            return result.ToArray();
        }

        #endregion
    }


}
