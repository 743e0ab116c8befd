/*
 * Two buttons choose the balloon appearance mode, 0 for the random button and 1 for the single
 * button. Each click stores the mode in Option_Manager, saves it through SaveProcessClass, plays
 * the select sound and repaints the buttons. The chosen button is lit and the other is greyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BalloonAppearanceMode_Btn : MonoBehaviour {

    public GameObject RandomBtn, SingleBtn;
    Color on_Color, off_Color;
    AudioSource SE;
    Image random_Image, single_Image;
    string hayo;

	// Use this for initialization
	void Start () {
        SE = GameObject.Find("Select_SE").GetComponent<AudioSource>();
        on_Color = new Color(1, 1, 1);
        off_Color = new Color(0.5f, 0.5f, 0.5f);
        random_Image = RandomBtn.GetComponent<Image>();
        single_Image = SingleBtn.GetComponent<Image>();
        ColorChanged();
    }
	
	// Update is called once per frame
	void Update () {
	
        // Code that changes the mode can raise this shared flag to make this script repaint once.
        // Clearing it after the repaint stops the work from repeating every frame.
        if(Option_Manager.ValueChanged_for_Appearance)
        {
            ColorChanged();
            Option_Manager.ValueChanged_for_Appearance = false;
        }
	}

    public void ClickedRandomBtn()
    {
        Option_Manager.BalloonAppearanceMode = 0;
        SaveProcessClass.Set_Value(Option_Manager.BalloonAppearanceMode_Key, Option_Manager.BalloonAppearanceMode.ToString());
        SE.Play();
        ColorChanged();
    }
    public void ClickedSingleBtn()
    {
        Option_Manager.BalloonAppearanceMode = 1;
        SaveProcessClass.Set_Value(Option_Manager.BalloonAppearanceMode_Key, Option_Manager.BalloonAppearanceMode.ToString());
        SE.Play();
        ColorChanged();
    }

    /// <summary>
    /// A mode other than 0 or 1 leaves both buttons at their current colours.
    /// </summary>
    void ColorChanged()
    {
        if (Option_Manager.BalloonAppearanceMode == 0)
        {
            random_Image.color = on_Color;
            single_Image.color = off_Color;
        }
        else if(Option_Manager.BalloonAppearanceMode == 1)
        {
            random_Image.color = off_Color;
            single_Image.color = on_Color;
        }
    }

}
