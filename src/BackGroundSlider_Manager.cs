using UnityEngine;
using UnityEngine.UI;

using BayatGames.SaveGameFree;

/// <summary>
/// One script drives two sliders, told apart by GameObject name: "Slider_2" for the background,
/// "Slider_3" for its motion. Under any other name Start sets up nothing.
/// </summary>
public class BackGroundSlider_Manager : MonoBehaviour {

    public Text BackGroundState_txt;
    private Slider this_Slider;
    bool awake_delay;
    public GameObject SetColorBtn;

    public static string background_Key;

    public GameObject BackMoveBtn;
    /// <summary>
    /// The state label sits left of the knob when On and right when Off; the two x positions are 50
    /// units apart.
    /// </summary>
    Vector3 onPos = new Vector3 (-12.8f, -1, 0);
    Vector3 offPos = new Vector3 (37.2f, -1, 0);


    public GameObject FillObject;

    private Image thisBtnImage;
    private Color on_Color;
    private Color off_Color;

    // Set before any Start runs, so the background slider's Start can call MoveSliderValueChange
    // on the motion slider whichever of the two starts first.
    void Awake () {
        this_Slider = this.GetComponent<Slider>();
    }

	// Use this for initialization
	void Start () {
        // Assigned in Start, so this static key is null until some instance has started.
        background_Key = "BackGround";

        if(this.gameObject.name == "Slider_3")
        { 
            this_Slider = this.GetComponent<Slider>();

            if (Option_Manager.BackMove)
            { 
                this_Slider.value = 1;
                BackGroundState_txt.text = "On";
                BackGroundState_txt.transform.localPosition = onPos;
            }
            else
            {
                this_Slider.value = 0;
                BackGroundState_txt.text = "Off";
                BackGroundState_txt.transform.localPosition = offPos;
            }
        }

        if(this.gameObject.name == "Slider_2")
        {
            this_Slider = this.GetComponent<Slider>();

            if(Option_Manager.BackGround_Avairable)
            {
                this_Slider.value = 1;
            }
            else
            {
                this_Slider.value = 0;
            }

            if(this_Slider.value == 0)
            {
                BackGroundState_txt.text = "Off";
                BackGroundState_txt.transform.localPosition = offPos;
                // Turning the background off also forces motion off and saves that, through the
                // motion slider's instance, whose this_Slider is set in its Awake.
                BackMoveBtn.GetComponent<Slider>().value = 0f;
                BackMoveBtn.GetComponent<BackGroundSlider_Manager>().MoveSliderValueChange();
                FillObject.SetActive(true);
            }
            else
            {
                BackGroundState_txt.text = "On";
                BackGroundState_txt.transform.localPosition = onPos;
                BackMoveBtn.SetActive(true);

                SetColorBtn.SetActive(false);
                FillObject.SetActive(false);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {

        // The flag is shared: only the motion slider shows BackMove, so only it takes the flag.
        if(Option_Manager.ChangeValue_Backmove && this.gameObject.name == "Slider_3")
        {
            Update_Display();
            Option_Manager.ChangeValue_Backmove = false;
        }


	}


    public void SliderValueChange()
    {
        if(this_Slider.value == 0)
        {
            BackGroundState_txt.text = "Off";
            BackGroundState_txt.transform.localPosition = offPos;

            Option_Manager.BackGround_Avairable = false;

            BackMoveBtn.GetComponent<Slider>().value = 0f;
            BackMoveBtn.GetComponent<BackGroundSlider_Manager>().MoveSliderValueChange();
            FillObject.SetActive(true);

        }
        else
        {
            BackGroundState_txt.text = "On";
            BackGroundState_txt.transform.localPosition = onPos;

            Option_Manager.BackGround_Avairable = true;

            BackMoveBtn.SetActive(true);

            SetColorBtn.SetActive(false);
            FillObject.SetActive(false);
        }

        // Background state is saved as a bool through SaveGame, while motion goes through
        // SaveProcessClass.
        SaveGame.Save<bool>(background_Key, Option_Manager.BackGround_Avairable);
    }

    public void MoveSliderValueChange()
    {
        // A value other than exactly 0 or 1 changes nothing, but the current BackMove is still
        // saved.
        if (this_Slider.value == 0)
        {
            Option_Manager.BackMove = false;

            BackGroundState_txt.text = "Off";
            BackGroundState_txt.transform.localPosition = offPos;

        }
        else if(this_Slider.value == 1)
        {
            Option_Manager.BackMove = true;
            BackGroundState_txt.text = "On";
            BackGroundState_txt.transform.localPosition = onPos;
        }

        // Stored as bool.ToString(), i.e. "True" or "False".
        SaveProcessClass.Set_Value(Option_Manager.backmove_Key, Option_Manager.BackMove.ToString());
    }

    void Update_Display()
    {
        if(Option_Manager.BackMove)
        {
            this_Slider.value = 1;
            BackGroundState_txt.text = "On";
            BackGroundState_txt.transform.localPosition = onPos;
        }
        else
        {
            this_Slider.value = 0;
            BackGroundState_txt.text = "Off";
            BackGroundState_txt.transform.localPosition = offPos;
        }
    }


}
