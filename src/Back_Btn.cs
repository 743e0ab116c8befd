/*
 * Returns from the option canvas to the main canvas with the select sound, but only while
 * Option_Manager.Select_Color is true; otherwise a click does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Back_Btn : MonoBehaviour {

    public Canvas Canvas, Option_Canvas;
    GameObject Select_SE;
    AudioSource SE;

	// Use this for initialization
	void Start () {
        Select_SE = GameObject.Find("Select_SE");
        SE = Select_SE.GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Back_Canvas()
    {
        if (Option_Manager.Select_Color)
        {
            Canvas.enabled = true;
            Option_Canvas.enabled = false;
            SE.Play();
        }
    }




}
