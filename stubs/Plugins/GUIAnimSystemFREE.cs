// Stand-in for the GUI Animator FREE asset's animation system: moving in shows the object and
// moving out hides it, with no animation. Not the asset's code.
using UnityEngine;

public class GUIAnimSystemFREE : MonoBehaviour
{
    static GUIAnimSystemFREE instance;
    public bool m_AutoAnimation = true;

    public static GUIAnimSystemFREE Instance =>
        instance ? instance : (instance = FindObjectOfType<GUIAnimSystemFREE>() ?? new GameObject("GUIAnimSystemFREE").AddComponent<GUIAnimSystemFREE>());

    public void MoveIn(Transform trans, bool isRecursive) => trans.gameObject.SetActive(true);
    public void MoveOut(Transform trans, bool isRecursive) => trans.gameObject.SetActive(false);
}
