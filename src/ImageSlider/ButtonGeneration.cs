/*
 * Creates the requested number of selection buttons from a prefab under this object, spaces them
 * evenly in a row between x = -150 and 150 at y = -180, and returns their wrappers numbered from
 * 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;



namespace ImageSlider
{

    public class ButtonGeneration : MonoBehaviour
    {
        [SerializeField]
        private GameObject prefab_Button = null;

        private const float Max_Value = 150;
        private const float Min_Value = -150;
        private const float Y_Pos = -180;

        public ImageSelectButton[] Generation(int generation_number)
        {
            List<ImageSelectButton> result = new List<ImageSelectButton>();

            float ALL_VALUE = Max_Value - Min_Value;
            int wakatta_Number = generation_number + 1;

            // Dividing by count + 1 leaves a gap at both ends: with 3 buttons, 300 / 4 = 75, so x
            // = -75, 0, 75; with 0 buttons the loop never runs and the array is empty.
            float OneValue = ALL_VALUE / wakatta_Number;

            for (int GenerationNumber = 0; GenerationNumber < generation_number; GenerationNumber++)
            {
                var button = Instantiate(prefab_Button);
                // Passing false keeps the prefab's local layout under the new parent rather than
                // its world position.
                button.transform.SetParent(this.gameObject.transform, false);

                var BUTTON = new ImageSelectButton(button.GetComponent<Button>(), button.GetComponent<Image>(), button.GetComponent<RectTransform>(), GenerationNumber);

                Vector2 postion = new Vector2(Min_Value + (GenerationNumber + 1) * OneValue, Y_Pos);
                BUTTON.SetPostion(postion);

                BUTTON.SetScale(new Vector3(1.0f, 1.0f, 1.0f));

                result.Add(BUTTON);
            }

            return result.ToArray();
        }


    }

}
