/*
 * Dwell-to-select button: while the pointer stays over it, FixedUpdate adds up time, and leaving
 * resets the time to zero. After one unbroken second it sets the level to Assessment, plays the
 * sound and loads AssessmentScene.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// シーン「TitleScene」で使用
// CanvasにBox_Coutである視線を集中させるボタンに使用される
public class eye_button_assessment : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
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
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so with a 0.02 s step the
            // threshold is reached after 50 steps.
            timer += Time.deltaTime;
        }
        else if (!start_flg)
        {
            timer = 0.0f;
        }

        if (timer >= 1.0f)
        {
            Manager.Game_level = "Assessment";
            this.GetComponent<AudioSource>().PlayOneShot(se);
            SceneManager.LoadScene("AssessmentScene");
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
