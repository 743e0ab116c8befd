/*
 * Drives four option buttons that pick the target type and, for type 3, the Puyo rotate mode,
 * keeping the choice in Option_Manager's static fields and saving it through SaveProcessClass.
 * Each click sets the values, saves them, plays the select sound and recolors the buttons so the
 * chosen one is white and the rest gray. Update also recolors when ValueChanged_for_TargetType is
 * raised elsewhere, then clears that flag. Start must run before any click, since it looks up the
 * sound, the colors and the images.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetOptionBtn : MonoBehaviour
{
	public GameObject BalloonBtn;
	public GameObject ImageCircleBtn;
	public GameObject PuyoBtn;
	public GameObject PuyoFrontBtn;

	Color on_Color;
	Color off_Color;

	AudioSource SE;
	Image balloonImage;
	Image cubeImage;
	Image puyoImage;
	Image puyoFrontImage;

	string hayo;
	Option_Manager OM;


	// Start is called before the first frame update
	void Start()
	{
		OM = FindObjectOfType<Option_Manager>();
		SE = GameObject.Find("Select_SE").GetComponent<AudioSource>();

		on_Color = new Color(1.0f, 1.0f, 1.0f);
		off_Color = new Color(0.5f, 0.5f, 0.5f);

		balloonImage = BalloonBtn.GetComponent<Image>();
		cubeImage = ImageCircleBtn.GetComponent<Image>();
		puyoImage = PuyoBtn.GetComponent<Image>();
		puyoFrontImage = PuyoFrontBtn.GetComponent<Image>();
		// Shows the stored selection at startup, before any click.
		ColorChanged();
	}

	// Update is called once per frame
	void Update()
	{
		if (Option_Manager.ValueChanged_for_TargetType)
		{
			ColorChanged();
			Option_Manager.ValueChanged_for_TargetType = false;
		}
	}

	public void ClickedBalloonBtn()
	{
		Option_Manager.TargetType = 0;
		SaveProcessClass.Set_Value(Option_Manager.TargetType_Key, Option_Manager.TargetType.ToString());
		SE.Play();
		ColorChanged();
	}

	public void ClickedImageCubeBtn()
	{
		Option_Manager.TargetType = 2;
		SaveProcessClass.Set_Value(Option_Manager.TargetType_Key, Option_Manager.TargetType.ToString());
		SE.Play();
		ColorChanged();
	}

	public void ClickedPuyoBtn()
	{
		Option_Manager.TargetType = 3;
		Option_Manager.PuyoRotateMode_str = "Turn";
		SaveProcessClass.Set_Value(Option_Manager.TargetType_Key, Option_Manager.TargetType.ToString());
		SaveProcessClass.Set_Value(Option_Manager.PuyoRotateMode_Key, Option_Manager.PuyoRotateMode_str);
		SE.Play();
		ColorChanged();
	}

	public void ClickedPuyoFrontBtn()
	{
		// Shares type 3 with ClickedPuyoBtn, so only PuyoRotateMode_str tells these two buttons
		// apart.
		Option_Manager.TargetType = 3;
		Option_Manager.PuyoRotateMode_str = "Front";
		SaveProcessClass.Set_Value(Option_Manager.TargetType_Key, Option_Manager.TargetType.ToString());
		SaveProcessClass.Set_Value(Option_Manager.PuyoRotateMode_Key, Option_Manager.PuyoRotateMode_str);
		SE.Play();
		ColorChanged();
	}

	void ColorChanged()
	{
		if (Option_Manager.TargetType == 0)
		{
			balloonImage.color = on_Color;
			cubeImage.color = off_Color;
			puyoImage.color = off_Color;
			puyoFrontImage.color = off_Color;
		}
		else if (Option_Manager.TargetType == 2)
		{
			balloonImage.color = off_Color;
			cubeImage.color = on_Color;
			puyoImage.color = off_Color;
			puyoFrontImage.color = off_Color;
		}
		else if (Option_Manager.TargetType == 3)
		{
			balloonImage.color = off_Color;
			cubeImage.color = off_Color;
			// A mode string other than Turn or Front leaves both Puyo images with their earlier
			// colors.
			if (Option_Manager.PuyoRotateMode_str == "Turn")
			{
				puyoImage.color = on_Color;
				puyoFrontImage.color = off_Color;
			}
			if (Option_Manager.PuyoRotateMode_str == "Front")
			{
				puyoImage.color = off_Color;
				puyoFrontImage.color = on_Color;
			}
		}
		// Runs on every recolor, including types other than 0, 2 and 3, which change no image.
		OM.BallonSize_Text_Change();
	}
}
