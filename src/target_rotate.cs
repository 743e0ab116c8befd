using UnityEngine;

public class target_rotate : MonoBehaviour
{
	public Transform target;
	public float speed = 10;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
			// The object's local up axis is used, so it orbits target at speed degrees per second.
			Vector3 axis = transform.TransformDirection(Vector3.up);

			transform.RotateAround(target.position, axis ,speed * Time.deltaTime);
	}
}
