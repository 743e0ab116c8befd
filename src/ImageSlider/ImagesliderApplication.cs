/*
 * Builds the slider at start from one image item per sprite and one selection button per sprite. A
 * click on a button is ignored while any image is animating. Otherwise it shifts every image by
 * the gap between the current and the chosen image over half a second, then shows that button at
 * full alpha and fades the rest. The first button is clicked once during setup so the buttons
 * start tinted. thisImage_Number holds the current index, shared by the click handlers and Slide.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ImageSlider
{
    public class ImageSliderApplication : MonoBehaviour
    {
        private readonly Color On_Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        private readonly Color Off_Color = new Color(1.0f, 1.0f, 1.0f, 0.3f);


        #region UnityMethod

        private void Start()
        {
            sliderImageItems = FindObjectOfType<ImageGeneration>().Generation(ItemImage_Sprite);

            // The button count equals the sprite count, so button i selects image i.
            selectButtons = FindObjectOfType<ButtonGeneration>().Generation(ItemImage_Sprite.Length);
            SelectButtonInit();
        }
        private void SelectButtonInit()
        {
            for (int ButtonIndex = 0; ButtonIndex < selectButtons.Length; ButtonIndex++)
            {
                // Copied into a local so that each lambda captures its own index; capturing
                // ButtonIndex would give every listener the value it has after the loop.
                int Number = ButtonIndex;

                selectButtons[ButtonIndex].This_Button.onClick.AddListener(() =>
                {
                    // A new shift must not start from a mid-animation position, so the click does
                    // nothing while any image is moving.
                    foreach (var item in sliderImageItems)
                    {
                        if (item.In_Moving)
                        {
                            return;
                        }
                    }

                    Set_ImageNumber(Number);

                    foreach (var button in selectButtons)
                    {
                        if (button == selectButtons[Number])
                        {
                            button.Set_ImageColor(On_Color);
                        }
                        else
                        {
                            button.Set_ImageColor(Off_Color);
                        }
                    }
                });
            }

            // thisImage_Number is still 0 here, so the shift distance is 0 and the call only tints
            // the buttons; with an empty sprite list this index throws.
            selectButtons[0].This_Button.onClick.Invoke();
        }

        private void Update()
        {

        }

        #endregion

        #region Method

        /// <summary>
        /// Advances to the next image and wraps to the first, so with 4 images index 3 goes to 0;
        /// it does nothing while any image is moving.
        /// </summary>
        private void Slide()
        {

            foreach (var item in sliderImageItems)
            {
                if (item.In_Moving)
                {
                    return;
                }
            }

            var next_number = thisImage_Number + 1;
            if (next_number >= sliderImageItems.Length)
            {
                next_number = 0;
            }

            Set_ImageNumber(next_number);
        }

        private void Set_ImageNumber(int to_number)
        {
            int from_number = thisImage_Number;

            var fromValue = sliderImageItems[from_number].This_Recttransform.anchoredPosition;
            var toValue = sliderImageItems[to_number].This_Recttransform.anchoredPosition;

            // Every image moves by from.x − to.x, which brings the target to where the current
            // image was: with a width of 400, going from image 0 to image 2 gives 0 − 800 = −800.
            var diffrence = fromValue.x - toValue.x;

            foreach (var image in sliderImageItems)
            {
                var position = image.This_Recttransform.anchoredPosition;

                var f_Value = new Vector3(image.This_Recttransform.anchoredPosition.x + diffrence, 0);
                StartCoroutine(image.Move_Enumerator(position.x, f_Value.x, Anima_Time));
            }

            // Updated at once, before the coroutines finish; the In_Moving checks keep later calls
            // from acting in the meantime.
            thisImage_Number = to_number;

        }

        #endregion 

        #region PublicMethod

        /// <summary>
        /// Toggles only the Canvas component, so the objects and any running coroutines stay
        /// active.
        /// </summary>
        public void Set_Active(bool is_active)
        {
            GetComponent<Canvas>().enabled = is_active;
        }
            
        #endregion

        #region Field

        [SerializeField]
        private Sprite[] ItemImage_Sprite = null;

        [SerializeField]
        private ImageSelectButton[] selectButtons = null;

        private int thisImage_Number = 0;

        private SliderImageItem[] sliderImageItems = null;

        #endregion Field

        #region AnimationCurve

        private const float Anima_Time = 0.5f;

        #endregion
    }
}
