/*
 * Each physics step spins propera, pushes this body forward, and destroys it once x leaves
 * -60..60.
 */
using UnityEngine;

public class AddF_plane : MonoBehaviour
{

    public GameObject propera;

    void FixedUpdate(){
    propera.transform.Rotate(0, 6, 0);
    GetComponent<Rigidbody>().AddForce(transform.forward*1.5f); 

    if(transform.position.x < -60.0f || transform.position.x > 60.0f)
    {
        Destroy(this.gameObject);
    }
}

}
