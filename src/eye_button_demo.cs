/*
 * Dwell button that starts a demo game. After one unbroken second of hover, it plays the sound,
 * sets Manager.Demo_flag to 1 and loads EasyScene at a randomly chosen level.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Start画面の「遊び方」ボタン用
public class eye_button_demo : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private float timer;
    public bool start_flg;
    public AudioClip se;
    private GameObject Child;
    // Start is called before the first frame update
    void Start()
    {
        timer = 0.0f;
        // Demo mode is cleared whenever this button's scene starts, so only a dwell here sets it
        // again.
        Manager.Demo_flag = 0;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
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
            this.GetComponent<AudioSource>().PlayOneShot(se);
            Manager.Demo_flag = 1;
            // Integer Random.Range excludes its upper bound, so rnd is 0, 1 or 2, giving Normal,
            // Easy or Hard. Each branch loads the same scene and differs only in Game_level.
            int rnd = Random.Range(0, 3);
            if (rnd == 0)
            {
                Manager.Game_level = "Normal";
                SceneManager.LoadScene("EasyScene");
            }else if (rnd == 1)
            {
                Manager.Game_level = "Easy";
                SceneManager.LoadScene("EasyScene");
            }
            else if (rnd == 2)
            {
                Manager.Game_level = "Hard";
                SceneManager.LoadScene("EasyScene");
            }
            
        }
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
