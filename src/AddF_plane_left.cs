/*
 * Each fixed step turns propera 6 degrees about y, pushes the body along its forward axis, and
 * destroys it beyond x ±60.
 */
using UnityEngine;

public class AddF_plane_left : MonoBehaviour
{
    public GameObject propera;
    void FixedUpdate()
    {
        propera.transform.Rotate(0, 6, 0);
        GetComponent<Rigidbody>().AddForce(transform.forward*1.5f); 

        if(transform.position.x < -60.0f || transform.position.x > 60.0f)
        {
            Destroy(this.gameObject);
        }
    }
}
