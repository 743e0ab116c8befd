using UnityEngine;
using UnityEngine.UI;

using BayatGames.SaveGameFree;

/// <summary>
/// Shares label positions with the background sliders. ValueChanged has an empty body, so wiring a
/// slider to it does nothing.
/// </summary>
public class BalloonHistorySlider : MonoBehaviour {
    Slider this_Slider;
    public Text BalloonHistoryState_txt;
    Vector3 onPos = new Vector3(-12.8f, -1, 0);
    Vector3 offPos = new Vector3(37.2f, -1, 0);

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ValueChanged()
    {
    }

}
