using UnityEngine;

//プレーヤー視点で、左回転
public class target_rotatedown : MonoBehaviour
{
	public Transform target;
	public float speed = 10;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
			// The local down axis orbits opposite to target_rotate.
			Vector3 axis = transform.TransformDirection(Vector3.down);

			transform.RotateAround(target.position, axis ,speed * Time.deltaTime);
	}
}
