using UnityEngine;

/// <summary>
/// Spins two separate objects at speed degrees per second in opposite senses on different axes.
/// </summary>
public class X_rot : MonoBehaviour
{
    // 回転させる速度
    public float speed = 20;
    public GameObject gameObject;
    public GameObject gameObject2;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // 回転
        gameObject.transform.Rotate(0, 0, speed * Time.deltaTime); //z軸に回転
        // Negative speed turns this one the other way about y.
        gameObject2.transform.Rotate(0, -speed * Time.deltaTime, 0); //y軸に回転         
    }
}
