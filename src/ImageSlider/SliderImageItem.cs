/*
 * Holds one slider image's Image and RectTransform with its index, and animates its x position
 * between two values over a given time as a coroutine, exposing In_Moving while the animation
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace ImageSlider
{


    public class SliderImageItem
    {
        public SliderImageItem(Image image, RectTransform rectTransform, int number)
        {
            this_Image = image;
            this_RectTransform = rectTransform;
            this_Number = number;
        }

        public IEnumerator Move_Enumerator(float from_value, float to_value, float anima_time)
        {
            // Set before the first yield, so a caller that checks In_Moving right after
            // StartCoroutine already sees true.
            In_Moving = true;

            // A curve from (0, from_value) to (anima_time, to_value); Evaluate gives the x
            // position for the elapsed time.
            AnimationCurve animation = new AnimationCurve(new Keyframe(0, from_value), new Keyframe(anima_time, to_value));

            var elapsed_time = 0.0f;
            while (true)
            {
                elapsed_time += Time.deltaTime;
                // Clamping makes the last step land exactly on anima_time, so the equality check
                // below ends the loop at to_value: with 0.5 s and 0.2 s frames, the times are 0.2,
                // 0.4, then 0.6 clamped to 0.5, which stops the loop.
                elapsed_time = Mathf.Clamp(elapsed_time, 0, anima_time);

                // y is always set to 0, so any vertical offset is lost while the image moves.
                Set_Postion(new Vector3(animation.Evaluate(elapsed_time), 0));

                if (elapsed_time == anima_time)
                {
                    break;
                }

                // Waits one frame before advancing again.
                yield return null;
            }

            In_Moving = false;

        }
        #region PublicMethod

        public void Set_Sprite(Sprite sprite)
        {
            this_Image.sprite = sprite;
        }

        public void Set_Postion(Vector3 postion)
        {
            this_RectTransform.anchoredPosition = postion;
        }

        public void Set_Scall(Vector3 scall)
        {
            this_RectTransform.localScale = scall;
        }

        #endregion
        #region Properties

        public Image This_Image { get { return this_Image; } }
        public RectTransform This_Recttransform { get { return this_RectTransform; } }
        public int This_Number { get { return this_Number; } }
        public bool In_Moving { get; private set; }

        #endregion

        private Image this_Image;
        private RectTransform this_RectTransform;
        private int this_Number;
    }
}
