/*
 * Dwell button that quits the application after one unbroken second of pointer hover, playing its
 * sound effect first. Leaving the button resets the count to zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class eye_button_exit : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private float timer;
    public bool start_flg;
    public AudioClip se;
    private GameObject Child;
    // Start is called before the first frame update
    void Start()
    {
        timer = 0.0f;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (start_flg)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the timer counts
            // physics steps in seconds.
            timer += Time.deltaTime;
        }
        else if (!start_flg)
        {
            timer = 0.0f;
        }

        if (timer >= 1.0f)
        {
            this.GetComponent<AudioSource>().PlayOneShot(se);
            Application.Quit();
        }
    }

    // ポインタが要素に入った時に呼び出される
    public void OnPointerEnter(PointerEventData eventData)
    {
        start_flg = true;
        UnityEngine.Debug.Log("The cursor entered the selectable UI element.");
    }

    // ポインタが要素から退出した時に呼び出される
    public void OnPointerExit(PointerEventData eventData)
    {
        start_flg = false;
    }
}
