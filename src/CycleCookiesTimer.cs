/*
 * Steps the light's cookie through the cookies array every interval seconds and wraps back to the
 * first after the last.
 */
using UnityEngine;

public class CycleCookiesTimer : MonoBehaviour
{
	public float interval = 5.0f;
	public Cubemap[] cookies;
	float t;
	int i;

	void Start()
	{
		gameObject.GetComponent<Light>().cookie = cookies[0];
		t = interval;
	}

	void Update()
	{
		t -= Time.deltaTime;
		if (t > 0)
		{
			return;
		}
		// i starts at 0, so the first change shows cookies[1].
		i++;
		if (i >= cookies.Length)
		{
			i = 0;
		}
		gameObject.GetComponent<Light>().cookie = cookies[i];
		t = interval;
	}
}
