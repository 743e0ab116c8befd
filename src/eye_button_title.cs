/*
 * Dwell button that returns to TitleScene after one unbroken second of pointer hover, playing its
 * sound first. Moving the pointer away resets the count.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// シーン「EasyScene」で使用
// CanvasにBox_Coutである視線を集中させるボタンに使用される
public class eye_button_title : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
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
            // Inside FixedUpdate, Time.deltaTime gives the fixed step, so at 0.02 s the jump
            // happens after 50 steps of hover.
            timer += Time.deltaTime;
        }
        else if (!start_flg)
        {
            timer = 0.0f;
        }

        if (timer >= 1.0f)
        {
            this.GetComponent<AudioSource>().PlayOneShot(se);
            SceneManager.LoadScene("TitleScene");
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
