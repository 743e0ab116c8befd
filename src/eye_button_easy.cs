/*
 * Dwell button for the Easy level. While hovered, the slider shows the elapsed time. After one
 * unbroken second, the script sends a click event to its own button, whose onClick calls
 * EnterStage, so a dwell and a real click take the same path. EnterStage records the level and
 * mode label, plays the sound and loads EasyScene.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class eye_button_easy : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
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
        // The slider is set before the timer advances, so it shows the previous step's value.
        slider.value = timer;
        if (start_flg)
        {
            timer += Time.deltaTime;
        }
        else if (!start_flg)
        {
            timer = 0.0f;
        }

        if (timer >= 1.0f)
        {
            //ボタンが押された時に呼ばれるメソッド
            ExecuteEvents.Execute(thisBtn.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        }
    }

    void EnterStage()
    {
        Manager.Game_level = "Easy";

        var labelText = this.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text;
        Debug.Log(labelText);
        // Keeps the label text before the first '[', so "Mode[1]" gives "Mode". A label without
        // '[' is kept whole.
        Localize.Mode_Text = labelText.Split('[')[0];

        this.GetComponent<AudioSource>().PlayOneShot(se);
        SceneManager.LoadScene("EasyScene");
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
