/*
 * Flickers the light's color by varying its green between 0.7 and 1.0, updated every 0.05 seconds.
 */
using UnityEngine;

public class CandleLight : MonoBehaviour
{
	float delay;
	void Start()
	{
	}

	void Update()
	{
		delay -= Time.deltaTime;
		if (delay > 0)
		{
			return;
		}
		float g = 0.7f + Mathf.Sin (Time.time * 10.0f) * 0.15f+0.15f;
		GetComponent<Light>().color = new Color(1.0f, g, 0.35f);
		delay = 0.05f;
	}
}
