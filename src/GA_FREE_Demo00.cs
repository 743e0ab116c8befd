/*
 * Turns off automatic GUI animation, slides the middle-center panel in, holds it three seconds,
 * slides it out, waits half of Delay, then loads the next demo scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class GA_FREE_Demo00: MonoBehaviour
{
	void Awake()
	{
		if(enabled) GUIAnimSystemFREE.Instance.m_AutoAnimation = false;
	}
	
	void Start()
	{
		StartCoroutine(ShowText(1.0f));
	}
	
	void Update()
	{	
	}

	IEnumerator ShowText(float Delay)
	{		
		GameObject go = GameObject.Find("Panel (Middle Center)");

		if(go) GUIAnimSystemFREE.Instance.MoveIn(go.transform, true);

		// The panel stays on screen for a fixed three seconds; Delay only affects the pause after
		// it moves out.
		yield return new WaitForSeconds(3);

		if(go) GUIAnimSystemFREE.Instance.MoveOut(go.transform, true);

		yield return new WaitForSeconds(Delay / 2.0f);

		SceneManager.LoadScene("GA FREE - Demo01 (960x600px)");
	}
}
