using UnityEngine;

public class CloudRotation : MonoBehaviour
{
    public float planetSpeedRotation = 3f;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Scaled by deltaTime, so the value is degrees per second around Y.
        transform.Rotate(Vector3.up * Time.deltaTime * planetSpeedRotation);
    }
}
