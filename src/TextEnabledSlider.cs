/*
 * Keeps a two-position slider and its On/Off label in step with Option_Manager.TextEnabled. Moving
 * the slider writes the flag and saves it, and Update redraws when ValueChanged_for_TextEnabled is
 * raised elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextEnabledSlider : MonoBehaviour
{
	private Slider this_Slider;
	/// <summary>
	/// Label positions for On and Off, local to the label's parent.
	/// </summary>
	private Vector3 onPos = new Vector3(-12.8f, -1.0f, 0);
	private Vector3 offPos = new Vector3(37.2f, -1.0f, 0);

	public Text TextState_txt;

	// Start is called before the first frame update
	void Start()
	{
		this_Slider = GetComponent<Slider>();
		Update_Display();
	}

	// Update is called once per frame
	void Update()
	{
		if (Option_Manager.ValueChanged_for_TextEnabled)
		{
			Update_Display();
			Option_Manager.ValueChanged_for_TextEnabled = false;
		}
	}

	public void ValueChanged()
	{
		// Exact comparisons: only the ends 0 and 1 change the flag, yet the save below runs for
		// any value.
		if (this_Slider.value == 1.0f)
		{
			Option_Manager.TextEnabled = true;
			TextState_txt.text = "On";
			TextState_txt.transform.localPosition = onPos;
		}
		else if (this_Slider.value == 0.0f)
		{
			Option_Manager.TextEnabled = false;
			TextState_txt.text = "Off";
			TextState_txt.transform.localPosition = offPos;
		}
		SaveProcessClass.Set_Value(Option_Manager.TextEnabled_Key, Option_Manager.TextEnabled.ToString());
	}

	void Update_Display()
	{
		if (Option_Manager.TextEnabled)
		{
			this_Slider.value = 1.0f;
			TextState_txt.text = "On";
			TextState_txt.transform.localPosition = onPos;
		}
		else if (!Option_Manager.TextEnabled)
		{
			this_Slider.value = 0.0f;
			TextState_txt.text = "Off";
			TextState_txt.transform.localPosition = offPos;
		}
	}
}
