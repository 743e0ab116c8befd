/*
 * Shows an icon overlay that follows the gaze coordinates from exe_awake every frame. The first
 * instance survives scene loads, and later copies destroy themselves. The canvas is visible only
 * while Is_Enable is true, and that state is saved under "GazeView". The Z key flips it, going
 * through the settings panel's slider when one exists so the panel stays in sync. Set_Icon swaps
 * the icon sprite and size and saves the choice.
 */
using UnityEngine;
using UnityEngine.UI;
using BayatGames.SaveGameFree;

public class Gaze_Display : MonoBehaviour
{
    [SerializeField] private GameObject move_Icon;
    [SerializeField] Sprite[] circle_Icon = new Sprite[2];

    [SerializeField] private Canvas canvas;

    private RectTransform icon_Transform;
    /// <summary>
    /// Static, so the on/off state is shared across instances and scene loads.
    /// </summary>
    static bool is_Enable;

    GazeViewPropaty viewPropaty;

    /// <summary>
    /// Set by the first instance to wake; copies that see it set destroy themselves.
    /// </summary>
    private static bool is_Exist;

    public bool Is_Enable
    {
        get { return is_Enable; }
        // Every assignment also shows or hides the canvas and saves the value.
        set
        {
            is_Enable = value;
            canvas.enabled = value;
            SaveGame.Save<bool>("GazeView", is_Enable);
        }
    }

    private void Awake()
    {
        if (!is_Exist)
        {
            is_Exist = true;
            DontDestroyOnLoad(this.gameObject);
        }else{
            Destroy(this.gameObject);
        }
        // This runs for both the kept instance and a duplicate being destroyed.
        canvas.enabled = false;
    }


    private void Start()
    {
        icon_Transform = move_Icon.GetComponent<RectTransform>();

        Is_Enable = SaveGame.Load<bool>("GazeView", false);
        canvas.enabled = Is_Enable;

        var sprite_Num = SaveGame.Load<int>("GazeView_Sprite_Num", 0);
        // A saved index outside the sprite array fails here.
        move_Icon.GetComponent<Image>().sprite = circle_Icon[sprite_Num];

        if (sprite_Num == 0)
        {
            icon_Transform.sizeDelta = new Vector2(50, 50);
        }
        else
        {
            icon_Transform.sizeDelta = new Vector2(130, 130);
        }

    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Z))
        {
            viewPropaty = FindObjectOfType<GazeViewPropaty>();
            Debug.Log(viewPropaty);
            if (viewPropaty != null)
            {
                // 1 - value flips the slider between 0 and 1. The slider's listener then calls
                // ChangeEnable, which sets Is_Enable.
                viewPropaty.Enable_Swich.value = 1- viewPropaty.Enable_Swich.value;
            }
            else
            {
                Is_Enable = !Is_Enable;
                Debug.Log(Is_Enable);
            }
        }

        Vector2 pos = new Vector2(exe_awake.Eyes_X, exe_awake.Eyes_Y);
        icon_Transform.position = pos;
    }

    public void Set_Icon(int num)
    {
        move_Icon.GetComponent<Image>().sprite = circle_Icon[num];
        icon_Transform = move_Icon.GetComponent<RectTransform>();
        // Icon 0 gets 50×50 and any other icon gets 130×130, matching Start.
        if (num == 0)
        {
            icon_Transform.sizeDelta = new Vector2(50, 50);
        }
        else
        {
            icon_Transform.sizeDelta = new Vector2(130, 130);
        }
        SaveGame.Save<int>("GazeView_Sprite_Num", num);
    }


}
