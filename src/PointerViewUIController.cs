/*
 * Holds whether the mouse cursor is shown and mirrors that flag on a settings slider and an On/Off
 * label. PointerView stores the flag and never changes it: Set_IsView hands back a new instance
 * instead. The controller keeps a PointerView together with the slider and label, and
 * Display_Change swaps in a new PointerView before refreshing both. SoundPlayer plays one clip on
 * a given AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointerView
{
	bool is_View;
	Slider setting_Slider;
	Text setting_Text;

	readonly Vector3 onPostion = new Vector3(-34,0,0);
	readonly Vector3 offPostion = new Vector3(34,0,0);

	public PointerView(bool is_view)
	{
		is_View = is_view;
	}

	public bool Get_IsView
	{
		get
		{
			return is_View;
		}
	}

	/// <summary>
	/// This instance stays unchanged, so callers must keep the returned object to see the new flag.
	/// </summary>
	public PointerView Set_IsView(bool is_view)
	{
		return new PointerView(is_view);
	}

	public void SetVisual()
	{
		// Cursor.visible is only written when this is called; building the object does not change
		// the cursor.
		Cursor.visible = is_View;
	}
}

public class PointerViewUIController : MonoBehaviour
{
	//Sliderのポジションを管理する
	readonly Vector3 onPostion = new Vector3(-34,0,0);
	readonly Vector3 offPostion = new Vector3(34,0,0);

	PointerView pointerView;
	Slider setting_Slider;
	Text setting_Text;

	// Start is called before the first frame update
	void Start()
    {
		Cursor.visible = true;
	}


	public PointerViewUIController(PointerView pointerview,Slider slider,Text text)
	{
		pointerView = pointerview;
		setting_Slider = slider;
		setting_Text = text;
		ApplyUI();
	}


	public void ApplyUI()
	{
		// A shown pointer gives the label "On" at local x=-34, and a hidden pointer gives "Off" at
		// x=+34.
		if(pointerView.Get_IsView)
		{
			setting_Text.text= "On";
			setting_Text.transform.localPosition = onPostion;
		}
		else
		{
			setting_Text.text= "Off";
			setting_Text.transform.localPosition = offPostion;

		}
	}

	//ApplyUIと混ぜちゃだめやぞ
	public void Display_Change(PointerView pointer_view)
	{
		pointerView = pointer_view;
		// The slider value is set first, then the label is updated from the same PointerView.
		SetSliderValue();
		ApplyUI();
	}

	public void SetSliderValue()
	{
		if(pointerView.Get_IsView)
		{
			// A slider value of 1 means shown and 0 means hidden.
			setting_Slider.value = 1;
		}
		else
		{
			setting_Slider.value = 0;
		}
	}
}


public class SoundPlayer
{
	AudioSource audioSource;

	AudioClip SoundEffect;

	public SoundPlayer(AudioClip clip,AudioSource audio_souce )
	{
		// A null source is only logged, and the object is still built with it.
		if(audio_souce==null)
		{
			Debug.LogError("AudioSouce is null");
		}
		audioSource = audio_souce;
		SoundEffect = clip;
	}

	public void Play()
	{
		audioSource.PlayOneShot(SoundEffect);
	}
}
