using UnityEngine;

public class LookAtShooter : MonoBehaviour
{
    private Transform shooterObject;

    // Start is called before the first frame update
    void Start()
    {
        // Requires an object named ShooterObj in the scene. Otherwise Find returns null and
        // .transform throws.
        shooterObject = GameObject.Find("ShooterObj").transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Turns this object to face the shooter every frame.
        transform.LookAt(shooterObject);
    }
}
