/*
 * Turns a gaze-dwell hover into a mode choice. A timer fills the slider while the pointer is over
 * the button, and after one second a click is sent. The click stores the mode and label, then
 * loads the game scene.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
/// <summary>
/// 透明なパネルに入れて使う。
/// </summary>
public class ModeSelectBtn : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    string modeName;
    /// <summary>
    /// 認識されたとき等の効果音
    /// </summary>
    [SerializeField]
    AudioClip se;
    [SerializeField]
    private Slider slider;

    private float timer=0;

    /// <summary>
    /// タイマー開始フラグ
    /// </summary>
    private bool start_flg=false;

    private GameObject Child;

    private Button thisBtn;

    private TextMeshProUGUI button_Text;

    // Start is called before the first frame update
    void Start()
    {
        timer = 0;
        thisBtn = GetComponent<Button>();
        button_Text = transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        
        thisBtn.onClick.AddListener(Clicked);
    }

    void FixedUpdate()
    {
        // The slider shows the value from before this step's increment. Inside FixedUpdate,
        // Time.deltaTime is the fixed step, so the timer counts scaled seconds. Once the timer
        // passes 1, a click is sent on every step until the pointer leaves.
        slider.value = timer;
        if (start_flg)
        {
            timer += Time.deltaTime;
        }
        else if(!start_flg)
        {
            timer = 0;
        }

        if (timer >= 1f)
        {
            ExecuteEvents.Execute(
                    target: thisBtn.gameObject,
                    eventData: new PointerEventData(EventSystem.current),
                    functor: ExecuteEvents.pointerClickHandler
                );
        }
    }

    public void Clicked()
    {
        button_Text.text.Split('[');
        // The serialized modeName is what the game reads as its level, not the label text.
        Manager.Game_level = modeName;

        string labelText = transform.GetChild(0).GetComponent<TextMeshProUGUI>().text;
        Debug.Log(labelText);

        // Keeps the label text before the first '['. A label "Abc [x]" gives "Abc " with its
        // trailing space.
        Localize.Mode_Text = labelText.Split('[')[0];

        GetComponent<AudioSource>().PlayOneShot(se);
        SceneManager.LoadScene("EasyScene");
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        start_flg = true;
        Debug.Log("The cursor entered the selectable UI element.");
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        start_flg = false;
    }

}
