/*
 * Plays the SE clip once on its AudioSource when started.
 */
using UnityEngine;
public class Jet_SE : MonoBehaviour
{
	public AudioClip SE;

	void Start()
	{
		GetComponent<AudioSource>().PlayOneShot(SE);
	}

	void Update()
	{
	}
}
