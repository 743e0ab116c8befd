/*
 * Restarts the particle system after delay seconds and then every interval seconds, also playing
 * the AudioSource when one is attached.
 */
using UnityEngine;

public class TriggerParticlesTimer : MonoBehaviour
{
	public float delay;
	public float interval;
	float t;

	void Start()
	{
		t = delay;
	}

	void Update()
	{
		t -= Time.deltaTime;
		if (t > 0)
		{
			return;
		}
		gameObject.GetComponent<ParticleSystem>().Stop();
		gameObject.GetComponent<ParticleSystem>().Play();

		if (gameObject.GetComponent<AudioSource>() != null)
		{
			gameObject.GetComponent<AudioSource>().Play();
		}

		t = interval;
	}
}
