/*
 * Makes a gaze-dwell button: while the pointer rests on it, a child slider fills with elapsed
 * seconds, and after one second a click event is sent to the button. Start binds the click to a
 * restart, title or exit action chosen by the object's name, then hides the object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainGameBtn_Manager : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private AudioSource SE;

    private Slider this_Slider;

    bool pointer_On;
    float time;

    private Button thisBtn;

    // Start is called before the first frame update
    void Start()
    {
        SE = GameObject.Find("Select_SE").GetComponent<AudioSource>();
        this_Slider = transform.Find("Slider").gameObject.GetComponent<Slider>();
        thisBtn = GetComponent<Button>();

        if(gameObject.name == "RstBtn"){
            thisBtn.onClick.AddListener(Clicked_RstBtn);
        }
        else if(gameObject.name == "TitleBtn"){
            thisBtn.onClick.AddListener(Clicked_TitleBtn);
        }
        else if(gameObject.name == "ExitBtn"){
            thisBtn.onClick.AddListener(Clicked_ExitBtn);
        }
        
        // The listener is bound before the object hides itself.
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // time is not reset after the click, so a click is sent again on every frame while the
        // pointer stays. Leaving resets time and the slider to 0.
        if(pointer_On){
            time += Time.deltaTime;
            this_Slider.value = time;
            if(time >= 1){
                ExecuteEvents.Execute(
                    target: thisBtn.gameObject,
                    eventData: new PointerEventData(EventSystem.current),
                    functor: ExecuteEvents.pointerClickHandler

                );
            }
        }
        else if(!pointer_On){
            time = 0;
            this_Slider.value = 0;
        }
    }

    public void Clicked_TitleBtn(){
        // The heatmap overlay is hidden before the scene changes.
        EyeMoT.Heatmap.HeatmapRenderer.Instance.VisibleHeatmap(false);
        SceneManager.LoadScene("TitleScene");
        SE.Play();
    }

    public void Clicked_RstBtn(){
        EyeMoT.Heatmap.HeatmapRenderer.Instance.VisibleHeatmap(false);
        SceneManager.LoadScene("EasyScene");
        SE.Play();
    }

    public void Clicked_ExitBtn(){
        SE.Play();
        Application.Quit();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        pointer_On = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        pointer_On = false;
    }
}
