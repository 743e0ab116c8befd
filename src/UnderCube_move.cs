/*
 * Every frame, casts a ray of up to 1000 units from the main camera through the mouse position,
 * and when it hits a gravity-using object tagged Cube that sits low enough, kicks it upward.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class UnderCube_move : MonoBehaviour
{
    GameObject selectedObject;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame


void Update(){
    RaycastHit hit;
    float max_distance = 1000.0f;
    if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit, max_distance)){
        if(hit.collider.gameObject.tag == "Cube"){
          selectedObject = hit.collider.gameObject;      //選択オブジェクトの取り込み

          if(hit.rigidbody.useGravity){
          // Only a cube at or below y 0.85 gets the kick, so hovering over a cube in the air adds
          // no more upward speed.
          if(selectedObject.GetComponent<Rigidbody>().position.y <= 0.85f)
          {
              
              // VelocityChange ignores mass and adds 1.5 to the y velocity at once.
              selectedObject.GetComponent<Rigidbody>().AddForce(new Vector3(0, 1.5f, 0), ForceMode.VelocityChange);
          }
         }
       }
    }

}
}
