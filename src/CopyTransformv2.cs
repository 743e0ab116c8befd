/*
 * Each LateUpdate, moves this object to the followed Transform's position plus offset, ignoring
 * rotation. If no Transform is assigned, it looks for the object tagged "Player" in Start and
 * again every frame until one is found.
 */
using UnityEngine;

public class CopyTransformv2 : MonoBehaviour {

    public Transform from;
    public Vector3 offset = Vector3.zero;

    private Transform to;
    private Vector3 Pos;

    private void Start() {
        if (from == null) {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null) {
                from = player.transform;
            }
        }
        to = transform;
    }
    void LateUpdate () {
        if (from == null) {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null) {
                from = player.transform;
            }
        }
        if(from == null) {
            return;
        }
        // With offset (0, 2, 0) and a target at (1, 0, 3), this object goes to (1, 2, 3).
        Pos = from.position + offset;
        // Assigns only when the position differs, using Unity's approximate Vector3 equality.
        if(Pos != to.position) {
            to.position = Pos;
        }
    }
}
