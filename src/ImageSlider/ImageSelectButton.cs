/*
 * Wraps a generated button's Button, Image and RectTransform together with its index, so callers
 * can place, scale and tint it and attach click handlers through This_Button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ImageSlider
{
    public class ImageSelectButton
    {
        private Button this_Button;
        private Image button_Image;

        private RectTransform rectTransform;

        public ImageSelectButton(Button button, Image image, RectTransform transform,int imagebutton_number)
        {
            this_Button = button;
            button_Image = image;
            rectTransform = transform;
            // The index that ButtonGeneration assigns, counting from 0 in creation order.
            ImageButtonNumber = imagebutton_number;
        }

        public void SetPostion(Vector2 postion)
        {
            // anchoredPosition is measured from the anchors, so the values from ButtonGeneration
            // are offsets from them, not screen coordinates.
            rectTransform.anchoredPosition = postion;
        }

        public void SetScale(Vector3 scale)
        {
            rectTransform.localScale = scale;
        }

        public void Set_ImageColor(Color color)
        {
            // The slider uses full alpha for the selected button and 0.3 alpha for the others.
            button_Image.color = color;
        }

        public Button This_Button
        {
            get { return this_Button; }
            private set { this_Button = value; }
        }

        public RectTransform RectTransform
        {
            get { return rectTransform; }
            private set { rectTransform = value; }
        }

        public int ImageButtonNumber { get; private set; }
    }

}
