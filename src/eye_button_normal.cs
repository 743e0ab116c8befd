/*
 * Dwell button for the Normal level. Hovering fills the slider with elapsed time, and one unbroken
 * second sends a click to the button itself. The Button's onClick calls EnterStage, which records
 * Normal and the mode label, plays the sound and loads EasyScene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

// CanvasにBox_Coutである視線を集中させるボタンに使用される
public class eye_button_normal : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private float timer;
    public bool start_flg;
    public AudioClip se;
    private GameObject Child;
    public Slider slider;
    private Button thisBtn;
    // Start is called before the first frame update
    void Start()
    {
        timer = 0.0f;

        //このスクリプトがアタッチされている自身のボタンコンポーネントを取得
        thisBtn = this.GetComponent<Button>();
        //ボタンが押された時に呼ばれるメソッドを追加
        thisBtn.onClick.AddListener(EnterStage);
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        slider.value = timer;
        if (start_flg)
        {
            timer += Time.deltaTime;
        }
        else if (!start_flg)
        {
            timer = 0.0f;
        }

        // Once past one second, a click is sent again on every later step while the pointer stays
        // over the button, because the timer is only reset on exit.
        if (timer >= 1.0f)
        {
            //ボタンが押された時に呼ばれるメソッド
            ExecuteEvents.Execute(thisBtn.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        }
    }

    void EnterStage()
    {
        Manager.Game_level = "Normal";

        var labelText = this.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text;
        Debug.Log(labelText);
        // Takes the first child's label text up to the first '['; for example, "Mode[3]" gives
        // "Mode".
        Localize.Mode_Text = labelText.Split('[')[0];
        
        this.GetComponent<AudioSource>().PlayOneShot(se);
        SceneManager.LoadScene("EasyScene");
    }

    // ポインタが要素に入った時に呼び出される
    public void OnPointerEnter(PointerEventData eventData)
    {
        start_flg = true;
    }

    // ポインタが要素から退出した時に呼び出される
    public void OnPointerExit(PointerEventData eventData)
    {
        start_flg = false;
    }
}
