/*
 * Pushes the body backward each physics step and destroys it once x leaves -150 to 100.
 */
using UnityEngine;

public class AddF_plane2 : MonoBehaviour
{
	void FixedUpdate()
	{
		GetComponent<Rigidbody>().AddForce(transform.forward * -15.0f);
		if (transform.position.x < -150.0f || transform.position.x > 100.0f)
		{
			Destroy(gameObject);
		}
	}
}
