/*
 * Settings panel for the gaze view overlay. Start finds the Gaze_Display, wraps the on/off label
 * and background in a GazeViewToggle, and applies the saved on/off state. It also highlights the
 * saved icon button and connects the icon buttons and the on/off slider. The "GazeView" and
 * "GazeView_Sprite_Num" saved keys are shared with Gaze_Display.
 */
using UnityEngine;
using UnityEngine.UI;
using BayatGames.SaveGameFree;

public class GazeViewPropaty : MonoBehaviour
{
    //記録¾ライト¼
    [SerializeField] private Button[] IconButton = new Button[2];

    //GazeView¼
    [SerializeField] public Slider Enable_Swich;
    [SerializeField] private Text enable_Text;
    [SerializeField] private Image backGround;

    private Gaze_Display gazeDisplay;

    private GazeViewToggle viewToggle;

    private void Start()
    {
        gazeDisplay = FindObjectOfType<Gaze_Display>();

        // The helper needs gazeDisplay to exist, because every Set_Value call writes to it.
        viewToggle = new GazeViewToggle(enable_Text, backGround, gazeDisplay);

        var view_flag = SaveGame.Load<bool>("GazeView", false);
        viewToggle.Set_Value(view_flag);


        var saved_Sprite_Num = SaveGame.Load<int>("GazeView_Sprite_Num", 0);
        for (int i = 0; i < IconButton.Length; i++)
        {
            Color col;
            // The saved icon is shown at full brightness and the others are dimmed.
            if (i == saved_Sprite_Num)
                col = new Color(1, 1, 1, 1);
            else
                col = new Color(0.3f, 0.3f, 0.3f, 1);

            IconButton[i].GetComponent<Image>().color = col;
        }

        for (int i = 0; i < IconButton.Length; i++)
        {
            // Copies the loop index so that each listener keeps its own button number instead of
            // the shared loop variable.
            var sprite_Num = i;
            IconButton[i].onClick.AddListener(() =>
            {
                gazeDisplay.Set_Icon(sprite_Num);
                // Repeats the highlight pass so that only the clicked icon stays bright.
                for (int j = 0; j < IconButton.Length; j++)
                {
                    Color col;
                    if (sprite_Num == j)
                        col = new Color(1, 1, 1, 1);
                    else
                        col = new Color(0.3f, 0.3f, 0.3f, 1);

                    IconButton[j].GetComponent<Image>().color = col;
                }
            });
        }

        Enable_Swich.onValueChanged.AddListener((float flag) =>
        {
            // The slider value is truncated, so only exactly 1 counts as on; for example 0.6
            // becomes 0, which is off.
            ChangeEnable((int)Enable_Swich.value);
        });
    }

    /// <summary>
    /// OnEnable runs before Start on the first activation, so this first sync happens before the
    /// slider listener exists. On later enables, a changed value also fires ChangeEnable.
    /// </summary>
    private void OnEnable()
    {
        if (SaveGame.Load<bool>("GazeView", false))
        {
            Enable_Swich.value = 1f;
        }
        else
        {
            Enable_Swich.value = 0f;
        }
    }

    public void ChangeEnable(int num)
    {
        bool view_flag = num == 1 ? true : false;

        viewToggle.Set_Value(view_flag);
    }


    /// <summary>
    /// Keeps the label text, its position, the background colour, the display and the saved flag
    /// consistent for a given on/off state.
    /// </summary>
    public class GazeViewToggle
    {
        private Text state_Text;
        private Image backGround;

        private Gaze_Display gazeDisplay;

        private const string text_ONState = "ON";
        private const string text_OFFState = "OFF";

        private readonly Color background_ONColor = Color.green;
        private readonly Color background_OFFColor = Color.red;

        private readonly Vector3 text_ONPos = new Vector3(-40, 0, 0);
        private readonly Vector3 text_OFFPos = new Vector3(40, 0, 0);

        public GazeViewToggle(Text state_text, Image background,Gaze_Display gaze_display)
        {
            this.state_Text = state_text;
            this.backGround = background;
            this.gazeDisplay = gaze_display;
        }

        public void Set_Value(bool is_gazeview)
        {
            // Setting Is_Enable also toggles the display canvas and saves the flag there.
            gazeDisplay.Is_Enable = is_gazeview;

            if (is_gazeview)
            {
                state_Text.text = text_ONState;
                state_Text.transform.localPosition = text_ONPos;
                backGround.color = background_ONColor;

                Debug.Log(backGround.color);
            }
            else
            {
                state_Text.text = text_OFFState;
                state_Text.transform.localPosition = text_OFFPos;
                backGround.color = background_OFFColor;
            }

            // Saves the same key that Is_Enable wrote a moment earlier.
            SaveGame.Save<bool>("GazeView", is_gazeview);
        }

    }

}
