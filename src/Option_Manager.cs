/*
 * Backs an options screen. In Awake it reads the last player's name and number from SaveGame,
 * loads that player's settings through SaveProcessClass, and copies each stored string into a
 * public static field that other scripts read. It also fills the matching texts, sliders, buttons
 * and dropdowns. Each control handler then updates the static value, its text and its slider, and
 * saves the new string at once, so the saved data and the statics stay in step. Update polls the
 * static PlayerNumber; when it changes, PlayerChanged reloads everything for the current
 * PlayerName.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using TMPro;

public class Option_Manager : MonoBehaviour
{
    /// <summary>
    /// Maps the player name to the identifier used for per-player save data. Every name passes
    /// through unchanged except "Guest", which becomes "00_Guest". Awake and PlayerChanged pass
    /// this result to SaveProcessClass.Load, so PlayerName must already hold the wanted player
    /// before either runs. Example: "Player1" yields "Player1", and "Guest" yields "00_Guest".
    /// </summary>
    public static string Get_Number_PlayerName
    {
        get
        {
            string temp_PlayerName = PlayerName;
            if (temp_PlayerName == "Guest") { temp_PlayerName = "00_Guest"; }
            return temp_PlayerName;
        }
    }
    //balloonmodeは本来camelcase
    //BalloonModeとしてしまっても変更できませんでした....
    public static string Beta_Mode;
    /// <summary>
    /// Key under which the current effect name (Beta_Mode) is saved. PlayerChanged also copies it
    /// into Balloon_Mode_Btn.balloon_Mode_Key, so that class writes to the same entry.
    /// </summary>
    private string balloon_Mode_Key;

    //BackGround
    public static bool BackGround_Avairable;
    /// <summary>
    /// Index into the ground-color list built in GrandColor_Init, from 0 to 8, where 0 is
    /// "Default". It is loaded in Awake and PlayerChanged, set to 0 by Reset_of_Number, and saved
    /// as a decimal string under backGround_Key.
    /// </summary>
    static int backGround_Color_Num;
    string backGround_Key;
    public Slider BackGroundMove_Slider;
    public Text MoveBackGroundState_txt;
    public GameObject BackMoveBtn;

    [SerializeField]
    private TMP_Dropdown dropdown_GroundColor;
    [SerializeField]
    private Sprite defult_Icon;

    // -- Background Color late position -- 
    public static float Color_R = 0;
    /// <summary>
    /// Together with Color_R and Color_B, holds the RGB of the chosen ground color. Awake zeroes
    /// all three. Only the ground-color dropdown listener writes them, and only for a non-default
    /// index; for example, index 2 (Red) gives 1, 0, 0.
    /// </summary>
    public static float Color_G = 0;
    public static float Color_B = 0;
    public static bool Select_Color = false;
    public static bool BackMove = false;
    public static string backmove_Key;

    //UserData
    public static string PlayerName;
    /// <summary>
    /// PlayerName is what SaveGame keeps as the last player and what the name label shows.
    /// PlayerName_for_Display is only loaded and persisted in this file. PlayerNumber is checked by
    /// Update every frame to detect a player switch.
    /// </summary>
    public static string PlayerName_for_Display;
    public static int PlayerNumber;
    /// <summary>
    /// These keys go to SaveGame directly, not to SaveProcessClass. They are therefore shared by
    /// all players, and they tell Awake whom to load on the next start.
    /// </summary>
    string lastPlayerNumber_Key;
    string lastPlayerName_Key;
    string lastPlayerName_for_Display_Key;
    /// <summary>
    /// Player number whose settings this instance has loaded. Update compares it with the static
    /// PlayerNumber, and both Awake and PlayerChanged set it equal, so the comparison only trips
    /// after a change made elsewhere.
    /// </summary>
    int nowPlayerNumber;
    
    //Valuebool
    public static bool ValueChanged_for_BalloonMode;
    /// <summary>
    /// This file clears most ValueChanged_ flags in Awake and sets them to true in Reset_of_Number
    /// or PlayerChanged. It never reads them and never clears them after Awake.
    /// </summary>
    public static bool ValueChanged_for_LockOnSE = false;
    public static bool ValueChanged_for_BGM = false;
    public static bool BGM_Play;
    string bgm_key;

    //VisibilityOfBalloon
    public static int BalloonAppearanceMode;
    /// <summary>
    /// Integer appearance mode stored under "Appearance". It is loaded in Awake and PlayerChanged
    /// and set to 0 by Reset_of_Number; no control in this file changes it.
    /// </summary>
    public static string BalloonAppearanceMode_Key;
    public static bool ValueChanged_for_Appearance;

    //TextPanelEnabled
    public static bool TextEnabled;
    /// <summary>
    /// The hint-panel flag is read with bool.Parse, so its stored text must be "True" or "False" in
    /// any letter case. Reset_of_Number writes true.
    /// </summary>
    public static string TextEnabled_Key;
    public static bool ValueChanged_for_TextEnabled;
    public Slider TextEnabled_Slider;
    public Text TextState_txt;

    /// <summary>
    /// Static, so ActiveSceneChanged, which is subscribed only once, always sees the latest
    /// instance. The pointer slider listener replaces both pointerView and its UI controller with
    /// new objects on every change.
    /// </summary>
    public static PointerView pointerView;
    public static PointerViewUIController pointerView_UIController;

    //Shooter
    public static bool ShooterEnabled;
    /// <summary>
    /// Loaded in Awake and PlayerChanged and set to true by Reset_of_Number; no control in this
    /// file changes it.
    /// </summary>
    public static string ShooterEnabled_Key;
    public static bool ValueChanged_for_ShooterEnabled;
    public Text ShooterState_txt;

    /// <summary>
    /// Selects which percentage labels BallonSize_Text_Change shows. Values 0 and 3 use 100 to
    /// 500%, 2 uses the 100/163/193/237/261% set, and any other value leaves the labels unchanged.
    /// Awake loads it before BallonSize_Button_Init runs, so the first labels match.
    /// </summary>
    public static int TargetType;
    public static string TargetType_Key;
    public static bool ValueChanged_for_TargetType;

    //targetcreatenum
    public static int CreateTargetNum_Pop = 20;
    /// <summary>
    /// Creation counts per game. The initializer values of 20 hold only until Awake overwrites them
    /// from saved data, and Reset_of_Number sets each to 5. Each count is saved as an integer
    /// string under its own key.
    /// </summary>
    public static string CreateTargetNum_Pop_Key;
    public static int CreateTargetNum_Sky = 20;
    public static string CreateTargetNum_Sky_Key;
    public static int CreateTargetNum_Dino = 20;
    public static string CreateTargetNum_Dino_Key;
    public static int CreateTargetNum_Invader = 20;
    public static string CreateTargetNum_Invader_Key;
    public Slider CreateNum_Sky_slider;
    public Slider CreateNum_Dino_slider;
    public Slider CreateNum_Invader_slider;
    public Slider CreateNum_Pop_slider;
    public Text CreateTargetNum_Sky_txt;
    public Text CreateTargetNum_Dino_txt;
    public Text CreateTargetNum_Invader_txt;
    public Text CreateTargetNum_Pop_txt;
    /// <summary>
    /// Integer copies of the count sliders' Inspector ranges, taken in Awake by truncating minValue
    /// and maxValue. The +/- count methods accept a step only if the result stays inside these
    /// bounds.
    /// </summary>
    int minCreateTargetNum_value_Pop;
    int minCreateTargetNum_value_Sky;
    int minCreateTargetNum_value_Dino;
    int minCreateTargetNum_value_Invader;
    int maxCreateTargetNum_value_Pop;
    int maxCreateTargetNum_value_Sky;
    int maxCreateTargetNum_value_Dino;
    int maxCreateTargetNum_value_Invader;

    
    GameObject Select_SE;
    [SerializeField]
    private AudioSource SE;

    //GUI_SliderOpsion
    public GameObject balloon_Size_num_text;
    public GameObject collision_Size_num_text;
    public GameObject dwell_Time_Sky_num_text;
    public GameObject dwell_Time_Dino_num_text;
    public GameObject dwell_Time_Invader_num_text;
    public GameObject dwell_Time_Pop_num_text;
    public GameObject game_time_Sky_num_text;
    public GameObject game_time_Dino_num_text;
    public GameObject game_time_Invader_num_text;
    public GameObject game_time_Pop_num_text;

    /// <summary>
    /// Awake copies each slider's Inspector minValue and maxValue into the bounds fields below, so
    /// the Inspector range is the only place these limits are defined.
    /// </summary>
    public Slider balloon_size_slider;
    public Slider collision_size_slider;
    public Slider dwell_time_Sky_slider;
    public Slider dwell_time_Dino_slider;
    public Slider dwell_time_Invader_slider;
    public Slider dwell_time_Pop_slider;
    public Slider game_time_Sky_slider;
    public Slider game_time_Dino_slider;
    public Slider game_time_Invader_slider;
    public Slider game_time_Pop_slider;

    /// <summary>
    /// Cached in Awake from the *_num_text objects above. Each of those objects must carry a Text
    /// component; otherwise GetComponent yields null and the first text assignment throws.
    /// </summary>
    Text balloon_size_txt;
    Text collision_size_txt;
    Text dwell_time_Sky_txt;
    Text dwell_time_Dino_txt;
    Text dwell_time_Invader_txt;
    Text dwell_time_Pop_txt;
    Text game_time_Sky_txt;
    Text game_time_Dino_txt;
    Text game_time_Invader_txt;
    Text game_time_Pop_txt;

    //GUIの値を管理する変数
    public static int Balloon_Size_num;
    /// <summary>
    /// Static values read by other scripts. Dwell times are shown with one decimal and game times
    /// with none, but all are saved with plain ToString. float.Parse and ToString both follow the
    /// current culture, so a value reads back correctly only under the same decimal separator.
    /// LockOn_SE_Play is forced to true in Awake and never saved.
    /// </summary>
    public static float Collision_Size_num;
    public static bool LockOn_SE_Play;
    public static float Dwell_Time_Sky_num;
    public static float Dwell_Time_Dino_num;
    public static float Dwell_Time_Invader_num;
    public static float Dwell_Time_Pop_num;
    public static float GameTime_Sky_num;
    public static float GameTime_Dino_num;
    public static float GameTime_Invader_num;
    public static float GameTime_Pop_num;

    /// <summary>
    /// Bounds for the +/- step methods, copied from each slider in Awake. A step that would leave
    /// the range is dropped silently, and no sound plays.
    /// </summary>
    float max_balloon_size_value;
    float min_balloon_size_value;

    float max_collision_size_value;
    float min_collision_size_value;

    float max_dwell_time_Sky_value;
    float min_dwell_time_Sky_value;

    float max_dwell_time_Dino_value;
    float min_dwell_time_Dino_value;

    float max_dwell_time_Invader_value;
    float min_dwell_time_Invader_value;

    float max_dwell_time_Pop_value;
    float min_dwell_time_Pop_value;

    float max_game_time_Sky_value;
    float max_game_time_Dino_value;
    float max_game_time_Invader_value;
    float max_game_time_Pop_value;

    float min_game_time_Sky_value;
    float min_game_time_Dino_value;
    float min_game_time_Invader_value;
    float min_game_time_Pop_value;

    /// <summary>
    /// Keys for SaveProcessClass entries. They are assigned as constants in Awake and again,
    /// unchanged, in PlayerChanged. Reset_of_Number lists them in an order that its values array
    /// must follow.
    /// </summary>
    string balloon_size_key, collision_size_key, lockon_se_key, dwell_time_Sky_key, dwell_time_Dino_key, dwell_time_Invader_key, dwell_time_Pop_key, game_time_Sky_key, game_time_Dino_key, game_time_Invader_key, game_time_Pop_key;

    /// <summary>
    /// Last seen value of BackMove. Update only copies BackMove into it when the two differ.
    /// </summary>
    bool lastBackMove;

    /// <summary>
    /// Set to false in Awake; nothing else in this file reads or writes it.
    /// </summary>
    public static bool InputFieldFocused;

    //AttentionString
    public static string TargetMovement_Key;
    /// <summary>
    /// Keys and values for the effect settings. AttensionState_str is the dropdown choice among
    /// seven names, and AttensionStateNum is 1 to 3 from its slider. DwellAttension is the on/off
    /// switch, and DwellAttensionState_str is the name picked with the Dwell_AttentionBtn buttons.
    /// All four are saved per player.
    /// </summary>
    public static string PuyoRotateMode_Key;
    public static string AttensionState_str;
    public static string AttensionState_Key;
    public static string AttensionStateNum_str;
    public static string AttensionStateNum_Key;
    public static int AttensionStateNum;
    public static string DwellAttention_str;
    public static string DwellAttention_Key;
    public static bool DwellAttension;
    public static string DwellAttensionState_str;
    static string DwellAttensionState_Key;

    public Slider AttentionStateNum_Slider;
    public Text AttentionStateNum_Text;
    public TMP_Dropdown AttentionState_DropDown;
    public Slider DwellAttentionSlider;
    public TMP_Dropdown DwellAttentionState_DropDown;
    public TMP_Dropdown AttentionToIntraction_DropDown;



    //このスクリプトがアタッチされているオブジェクトのUI.Buttonを入れるもの
    [SerializeField]
    private UnityEngine.UI.Button[] OptionTab_Button;
    /// <summary>
    /// Tab buttons and panels pair up by index. TabButton_Init loops over OptionTab_Panel.Length
    /// and indexes OptionTab_Button with the same counter, so there must be at least as many
    /// buttons as panels.
    /// </summary>
    [SerializeField]
    private GameObject[] OptionTab_Panel;
    [SerializeField]
    private UnityEngine.UI.Button defalt_Button;
    [SerializeField]
    private GameObject defalt_dialog_Panel;

    //difficultybtn
    [SerializeField]
    private TMP_Dropdown difficulty_dropdown;
    [SerializeField]
    private UnityEngine.UI.Button[] difficulty_button;

    //ballonsizebtn

    [SerializeField]
    private TMP_Dropdown ballonSize_dropdown;

    [SerializeField]
    private UnityEngine.UI.Button[] ballonSize_button;
    [SerializeField]
    private TextMeshProUGUI[] size_text;
    //intractionbtn
    [SerializeField]
    private UnityEngine.UI.Button[] IntractionBtn;
    [SerializeField]
    private GameObject Attention_Hide_Obj;

    [SerializeField]
    private UnityEngine.UI.Button[] Dwell_AttentionBtn;

    [SerializeField]
    private UnityEngine.Video.VideoPlayer IntractionSampleVideoPlayer;
    [SerializeField]
    private VideoClip[] IntractionSampleVideo;
    [SerializeField]
    private UnityEngine.UI.Button[] IntractionSampleBtn;
    [SerializeField]
    private Image difficulty_image;
    [SerializeField]
    private Image targetsize_image;

    [SerializeField]
    private TMP_Dropdown gazeTraceColor_Dropdown;
    [SerializeField]
    private Slider gazeTraceTime_Slider;
    [SerializeField]
    private Button[] gazeTraceTime_Btn;
    [SerializeField]
    private Text gazeTraceTime_Text;
    [SerializeField]
    private Slider gazeTraceWidth_Slider;
    [SerializeField]
    private Button[] gazeTraceWidth_Btn;
    [SerializeField]
    private Text gazeTraceWidth_Text;
    [SerializeField]
    private Slider gazeTraceEnable_Slider;
    [SerializeField]
    private Sprite spriteImage;

    public static float GazeTrace_Time;
    public static bool GazeTrace_Flag;
    public static Color GazeTrace_Color;
    public static float GazeTrace_Width;

    [SerializeField]
    Toggle viberationSEFlag_Toggle;

    /// <summary>
    /// Local positions for the On/Off label of DwellAttentionSlider: "On" sits at x -34 and "Off"
    /// at x +34, so the label swaps sides along with the value.
    /// </summary>
    readonly Vector3 onPos_Toggle = new Vector3(-34f, 0f, 0f);
    readonly Vector3 offPos_Toggle = new Vector3(34f, 0f, 0f);

    [SerializeField]
    private string[] key_GazeTrace_Dropdown;
    [SerializeField]
    private Canvas option_Canvas;

    [SerializeField]
    private TextMeshProUGUI text_UserName;
    [SerializeField]
    private Slider slider_PointerView;
    [SerializeField]
    private Text text_PointerViewState;

    /// <summary>
    /// Raised by Reset_of_Number and PlayerChanged; this file never clears it.
    /// </summary>
    public static bool ChangeValue_Backmove = false;

    // ゲーム主体振り分けのための変数
    public static bool ValueChanged_for_TargetMovement = false;
    /// <summary>
    /// Unlike the other keys, this one is set at its declaration, so it holds its value even before
    /// any Awake runs.
    /// </summary>
    public static string pointerView_Key = "PointerView";

    //ゲーム主体の選択肢
    public static string TargetMove_str = "Flow";

    //パズルの回転の仕様 ーTurn/ Slideー
    public static string PuyoRotateMode_str = "Turn";

    /// <summary>
    /// Static, so it survives scene reloads. Only the first Awake in a run subscribes
    /// ActiveSceneChanged, and later instances add no second handler.
    /// </summary>
    static bool is_First = true;
    /// <summary>
    /// The order in Awake matters. PlayerName must come from SaveGame before SaveProcessClass.Load
    /// runs, and every key must be set before its Get_UserData_Value call. TargetType must be
    /// loaded before BallonSize_Button_Init. Several listeners are added only after their control's
    /// initial value is set, so loading does not save the value again. The canvas starts disabled,
    /// and nothing in this file enables it.
    /// </summary>
    private void Awake()
    {
        option_Canvas.enabled = false;
        lastPlayerName_Key = "LastPlayerName";
        lastPlayerName_for_Display_Key = "LastPlayerName_for_Display";
        PlayerName = SaveGame.Load<string>(lastPlayerName_Key, "Guest");
        PlayerName_for_Display = SaveGame.Load<string>(lastPlayerName_for_Display_Key, "Guest");
        // Loads the player's stored settings; every Get_UserData_Value below reads from this load.
        // Example: with no saved name, PlayerName is "Guest" and the data for "00_Guest" is
        // loaded.
        SaveProcessClass.Load(Get_Number_PlayerName);

        //keyの設定
        balloon_size_key = "Balloon_Size";
        collision_size_key = "Difficulty";
        dwell_time_Sky_key = "Dwell_Time_Sky";
        dwell_time_Dino_key = "Dwell_Time_Dino";
        dwell_time_Invader_key = "Dwell_Time_Invader";
        dwell_time_Pop_key = "Dwell_Time_Pop";
        balloon_Mode_Key = "Balloon_Mode";
        backGround_Key = "BackGround";
        backmove_Key = "BackMove";
        BalloonAppearanceMode_Key = "Appearance";
        TextEnabled_Key = "TextEnabled";
        ShooterEnabled_Key = "ShooterEnabled";
        TargetType_Key = "TargetType";
        game_time_Sky_key = "GameTime_Sky";
        game_time_Dino_key = "GameTime_Dino";
        game_time_Invader_key = "GameTime_Invader";
        game_time_Pop_key = "GameTime_Pop";
        
        TargetMovement_Key = "targetMovement";
        PuyoRotateMode_Key = "PuyoRotateMode";
        AttensionState_Key = "AttentionState";
        AttensionStateNum_Key = "AttentionState_Num";
        DwellAttention_Key = "DwellAttention";
        DwellAttensionState_Key = "DwellAttentionState";
        CreateTargetNum_Sky_Key = "CreateTargetNum_Sky";
        CreateTargetNum_Dino_Key = "CreateTargetNum_Dino";
        CreateTargetNum_Invader_Key = "CreateTargetNum_Invader";
        CreateTargetNum_Pop_Key = "CreateTargetNum_Pop";
        lastPlayerNumber_Key = "LastPlayerNumber";

        //テキストの設定
        balloon_size_txt = balloon_Size_num_text.GetComponent<Text>();
        collision_size_txt = collision_Size_num_text.GetComponent<Text>();
        dwell_time_Sky_txt = dwell_Time_Sky_num_text.GetComponent<Text>();
        dwell_time_Dino_txt = dwell_Time_Dino_num_text.GetComponent<Text>();
        dwell_time_Invader_txt = dwell_Time_Invader_num_text.GetComponent<Text>();
        dwell_time_Pop_txt = dwell_Time_Pop_num_text.GetComponent<Text>();
        game_time_Sky_txt = game_time_Sky_num_text.GetComponent<Text>();
        game_time_Dino_txt = game_time_Dino_num_text.GetComponent<Text>();
        game_time_Invader_txt = game_time_Invader_num_text.GetComponent<Text>();
        game_time_Pop_txt = game_time_Pop_num_text.GetComponent<Text>();

        //各固有値に各プレファレンスのデータを渡し、テキスト値を更新する。

        Balloon_Size_num = int.Parse(SaveProcessClass.Get_UserData_Value(balloon_size_key));
        // int.Parse, float.Parse and bool.Parse throw on text outside their format. A missing or
        // malformed entry therefore stops Awake at that line and leaves later fields and controls
        // unset.
        Collision_Size_num = float.Parse(SaveProcessClass.Get_UserData_Value(collision_size_key));
        LockOn_SE_Play = true;
        Dwell_Time_Sky_num = float.Parse(SaveProcessClass.Get_UserData_Value(dwell_time_Sky_key));
        Dwell_Time_Dino_num = float.Parse(SaveProcessClass.Get_UserData_Value(dwell_time_Dino_key));
        Dwell_Time_Invader_num = float.Parse(SaveProcessClass.Get_UserData_Value(dwell_time_Invader_key));
        Dwell_Time_Pop_num = float.Parse(SaveProcessClass.Get_UserData_Value(dwell_time_Pop_key));
        GameTime_Sky_num = float.Parse(SaveProcessClass.Get_UserData_Value(game_time_Sky_key));
        GameTime_Dino_num = float.Parse(SaveProcessClass.Get_UserData_Value(game_time_Dino_key));
        GameTime_Invader_num = float.Parse(SaveProcessClass.Get_UserData_Value(game_time_Invader_key));
        GameTime_Pop_num = float.Parse(SaveProcessClass.Get_UserData_Value(game_time_Pop_key));

        balloon_size_txt.text = Balloon_Size_num.ToString();
        collision_size_txt.text = Collision_Size_num.ToString();
        // "N1" keeps one decimal and "N0" none, both with group separators. For example, a dwell
        // time of 1.5 shows "1.5s" and a game time of 40 shows "40s".
        dwell_time_Sky_txt.text = Dwell_Time_Sky_num.ToString("N1") + "s";
        dwell_time_Dino_txt.text = Dwell_Time_Dino_num.ToString("N1") + "s";
        dwell_time_Invader_txt.text = Dwell_Time_Invader_num.ToString("N1") + "s";
        dwell_time_Pop_txt.text = Dwell_Time_Pop_num.ToString("N1") + "s";
        game_time_Sky_txt.text = GameTime_Sky_num.ToString("N0") + "s";
        game_time_Dino_txt.text = GameTime_Dino_num.ToString("N0") + "s";
        game_time_Invader_txt.text = GameTime_Invader_num.ToString("N0") + "s";
        game_time_Pop_txt.text = GameTime_Pop_num.ToString("N0") + "s";

        //スライダー値の更新
        balloon_size_slider.value = Balloon_Size_num;
        // Unity clamps a slider value to its minValue..maxValue range. A stored value outside the
        // Inspector range therefore shows at the nearest end, while the static field keeps the
        // stored number.
        collision_size_slider.value = Collision_Size_num;
        dwell_time_Sky_slider.value = Dwell_Time_Sky_num;
        dwell_time_Dino_slider.value = Dwell_Time_Dino_num;
        dwell_time_Invader_slider.value = Dwell_Time_Invader_num;
        dwell_time_Pop_slider.value = Dwell_Time_Pop_num;
        game_time_Sky_slider.value = GameTime_Sky_num;
        game_time_Dino_slider.value = GameTime_Dino_num;
        game_time_Invader_slider.value = GameTime_Invader_num;
        game_time_Pop_slider.value = GameTime_Pop_num;

        //値制限
        max_balloon_size_value = balloon_size_slider.maxValue;
        min_balloon_size_value = balloon_size_slider.minValue;

        max_collision_size_value = collision_size_slider.maxValue;
        min_collision_size_value = collision_size_slider.minValue;

        max_dwell_time_Sky_value = dwell_time_Sky_slider.maxValue;
        min_dwell_time_Sky_value = dwell_time_Sky_slider.minValue;
        
        max_dwell_time_Dino_value = dwell_time_Dino_slider.maxValue;
        min_dwell_time_Dino_value = dwell_time_Dino_slider.minValue;

        max_dwell_time_Invader_value = dwell_time_Invader_slider.maxValue;
        min_dwell_time_Invader_value = dwell_time_Invader_slider.minValue;

        max_dwell_time_Pop_value = dwell_time_Pop_slider.maxValue;
        min_dwell_time_Pop_value = dwell_time_Pop_slider.minValue;

        max_game_time_Sky_value = game_time_Sky_slider.maxValue;
        min_game_time_Sky_value = game_time_Sky_slider.minValue;
        max_game_time_Dino_value = game_time_Dino_slider.maxValue;
        min_game_time_Dino_value = game_time_Dino_slider.minValue;
        max_game_time_Invader_value = game_time_Invader_slider.maxValue;
        min_game_time_Invader_value = game_time_Invader_slider.minValue;
        max_game_time_Pop_value = game_time_Pop_slider.maxValue;
        min_game_time_Pop_value = game_time_Pop_slider.minValue;

        // Beta_Mode must be one of six names: the four dropdown names plus "Explosion" and
        // "Expansion". Any other stored value is replaced by "Explosion" and saved back, so later
        // readers see a known name.
        Beta_Mode = SaveProcessClass.Get_UserData_Value(balloon_Mode_Key);

        List<string> newOptions_2 = new List<string>() { "StarLight", "FireWorks","Fire","WavePattern" };

        if (!newOptions_2.Contains(Beta_Mode) && Beta_Mode != "Explosion" && Beta_Mode != "Expansion") {

            SaveProcessClass.Set_Value(balloon_Mode_Key, "Explosion");
            Beta_Mode = "Explosion";
        }
        

        //現在の仕様ではDropDownでモードを選ぶ仕様
        AttentionToIntraction_DropDown.ClearOptions();
        AttentionToIntraction_DropDown.AddOptions(newOptions_2);
        // The dropdown lists only four names, so "Explosion" or "Expansion" leaves its selection
        // where it is. The listener is added after the value is set, so this initial selection
        // does not overwrite the saved mode.
        if (newOptions_2.Contains(Beta_Mode)) AttentionToIntraction_DropDown.value = newOptions_2.IndexOf(Beta_Mode);
        AttentionToIntraction_DropDown.onValueChanged.AddListener((System.Int32 _) => { AttentionToIntractionDropDownChange(); });


        backGround_Color_Num = int.Parse(SaveProcessClass.Get_UserData_Value(backGround_Key));
        Select_Color = true;
        Color_R = 0f;
        Color_G = 0f;
        Color_B = 0f;
        // BackMove comes from saved data, and lastBackMove starts equal to it below, so Update
        // sees no change on the first frame.
        BackMove = bool.Parse(SaveProcessClass.Get_UserData_Value(backmove_Key));

        // PlayerNumber is read from SaveGame with a default of 0. It is copied to nowPlayerNumber
        // so Update does not call PlayerChanged right after startup.
        PlayerNumber = SaveGame.Load<int>(lastPlayerNumber_Key, 0);
        nowPlayerNumber = PlayerNumber;

        ValueChanged_for_BalloonMode = false;
        ValueChanged_for_LockOnSE = false;

        lastBackMove = BackMove;

        ValueChanged_for_BGM = false;

        InputFieldFocused = false;
        //挙動喚起アニメーションの設定

        BalloonAppearanceMode = int.Parse(SaveProcessClass.Get_UserData_Value(BalloonAppearanceMode_Key));

        ValueChanged_for_Appearance = false;

        //ヒントテキストパネル表示・非表示
        TextEnabled = bool.Parse(SaveProcessClass.Get_UserData_Value(TextEnabled_Key));
        ValueChanged_for_TextEnabled = false;

        // The pointer-view flag is stored as "True" or "False". The controller is built from it
        // and told to set its slider and apply the UI before the slider listener exists.
        pointerView = new PointerView(bool.Parse(SaveProcessClass.Get_UserData_Value(pointerView_Key)));
        pointerView_UIController = new PointerViewUIController(pointerView, slider_PointerView, text_PointerViewState);
        pointerView_UIController.SetSliderValue();
        pointerView_UIController.ApplyUI();

        // slider の値が変更されたとき
        slider_PointerView.onValueChanged.AddListener(_ =>
        {
            // Any slider value other than exactly 1 counts as hidden. The new state is saved at
            // once as bool text, and a fresh controller is built for the new PointerView.
            if (slider_PointerView.value == 1f)
            {
                pointerView = new PointerView(true);
            }
            else
            {
                pointerView = new PointerView(false);
            }
            SaveProcessClass.Set_Value(pointerView_Key, pointerView.Get_IsView.ToString());
            pointerView_UIController = new PointerViewUIController(pointerView, slider_PointerView, text_PointerViewState);
        });

        //ターゲット射出仕様
        ShooterEnabled = bool.Parse(SaveProcessClass.Get_UserData_Value(ShooterEnabled_Key));
        ValueChanged_for_ShooterEnabled = false;

        TargetType = int.Parse(SaveProcessClass.Get_UserData_Value(TargetType_Key));
        ValueChanged_for_TargetType = false;

        // Both strings are kept exactly as stored, with no check against known values.
        TargetMove_str = SaveProcessClass.Get_UserData_Value(TargetMovement_Key);
        PuyoRotateMode_str = SaveProcessClass.Get_UserData_Value(PuyoRotateMode_Key);

        CreateTargetNum_Pop = int.Parse(SaveProcessClass.Get_UserData_Value(CreateTargetNum_Pop_Key));
        CreateTargetNum_Sky = int.Parse(SaveProcessClass.Get_UserData_Value(CreateTargetNum_Sky_Key));
        CreateTargetNum_Dino = int.Parse(SaveProcessClass.Get_UserData_Value(CreateTargetNum_Dino_Key));
        CreateTargetNum_Invader = int.Parse(SaveProcessClass.Get_UserData_Value(CreateTargetNum_Invader_Key));

        // Count sliders get their values before their ranges are copied, and Unity clamps them.
        // For example, a saved 50 on a slider with maxValue 30 shows 30 while CreateTargetNum_Sky
        // stays 50. The +/- methods step from the slider value, so the next step starts from 30.
        CreateNum_Sky_slider.value = CreateTargetNum_Sky;
        CreateNum_Dino_slider.value = CreateTargetNum_Dino;
        CreateNum_Invader_slider.value = CreateTargetNum_Invader;
        CreateNum_Pop_slider.value = CreateTargetNum_Pop;

        minCreateTargetNum_value_Sky = (int)CreateNum_Sky_slider.minValue;
        minCreateTargetNum_value_Dino = (int)CreateNum_Dino_slider.minValue;
        minCreateTargetNum_value_Invader = (int)CreateNum_Invader_slider.minValue;
        minCreateTargetNum_value_Pop = (int)CreateNum_Pop_slider.minValue;

        maxCreateTargetNum_value_Sky = (int)CreateNum_Sky_slider.maxValue;
        maxCreateTargetNum_value_Dino = (int)CreateNum_Dino_slider.maxValue;
        maxCreateTargetNum_value_Invader = (int)CreateNum_Invader_slider.maxValue;
        maxCreateTargetNum_value_Pop = (int)CreateNum_Pop_slider.maxValue;

        CreateTargetNum_Sky_txt.text = CreateTargetNum_Sky.ToString("N0");
        CreateTargetNum_Dino_txt.text = CreateTargetNum_Dino.ToString("N0");
        CreateTargetNum_Invader_txt.text = CreateTargetNum_Invader.ToString("N0");
        CreateTargetNum_Pop_txt.text = CreateTargetNum_Pop.ToString("N0");

        AttensionState_str = SaveProcessClass.Get_UserData_Value(AttensionState_Key);
        AttensionStateNum = int.Parse(SaveProcessClass.Get_UserData_Value(AttensionStateNum_Key));
        DwellAttension = bool.Parse(SaveProcessClass.Get_UserData_Value(DwellAttention_Key));
        DwellAttensionState_str = SaveProcessClass.Get_UserData_Value(DwellAttensionState_Key);

        // The 1 to 3 range is fixed in code and overrides any Inspector range. The listener is
        // added after the value is set, so loading does not save it again.
        AttentionStateNum_Slider.minValue = 1f;
        AttentionStateNum_Slider.maxValue = 3f;
        AttentionStateNum_Slider.value = AttensionStateNum;
        AttentionStateNum_Text.text = AttensionStateNum.ToString();
        AttentionStateNum_Slider.onValueChanged.AddListener(_ => { AttentionSliderOnValueChange(); });

        // The option order defines the indexes. IndexOf maps a saved name to its position, for
        // example "Fire" to 3, and gives -1 for a name not in the list. Reset_of_Number and
        // PlayerChanged rebuild the same seven names in the same order, and all copies must stay
        // identical.
        List<string> newOptions = new List<string>() { "None", "StarLight", "FireWorks", "Fire", "WavePattern","Rainbow","Swing" };
        AttentionState_DropDown.ClearOptions();
        AttentionState_DropDown.AddOptions(newOptions);
        AttentionState_DropDown.value = newOptions.IndexOf(AttensionState_str);

        AttentionState_DropDown.onValueChanged.AddListener(
            (Int32 _) => { AttentionDropDownChange(); });
        // Works as a two-state switch: whole numbers from 0 to 1, where 1 means on.
        DwellAttentionSlider.minValue = 0f;
        DwellAttentionSlider.maxValue = 1f;
        DwellAttentionSlider.wholeNumbers = true;
        //注視アニメーションの表示・非表示
        if (DwellAttension)
        {
            DwellAttentionSlider.value = 1;
        }
        else
        {
            DwellAttentionSlider.value = 0;
        }
        // Both calls run directly so the On/Off label and Attention_Hide_Obj match the loaded
        // values. Each call also saves the value it reads.
        DwellAttentionSliderEventChange();
        AttentionDropDownChange();

        //UserNameの設定
        text_UserName.text = PlayerName;

        //ボタンの初期化
        TabButton_Init();
        // Each init wires its buttons and then highlights the saved choice. GrandColor_Init must
        // come after the key setup above, because its listener and its first read both use
        // backGround_Key.
        Difficulty_Button_Init();
        BallonSize_Button_Init();
        Intraction_Button_Init();
        DwellAttention_Button_Init();
        IntractionSample_Button_Init();
        DefaltButton_Init();
        ViberationSE_Init();

        //Background
        GrandColor_Init();
        if (is_First)
        {
            SceneManager.activeSceneChanged += ActiveSceneChanged;
            is_First = false;
        }
    }
    private void Start()
    {
    }
    /// <summary>
    /// Polls PlayerNumber because the change can come from outside this object. Whoever switches
    /// players should set PlayerName before the next frame, since PlayerChanged loads data for
    /// Get_Number_PlayerName.
    /// </summary>
    private void Update()
    {
        if (nowPlayerNumber != PlayerNumber)
        {
            Debug.Log("PlayerName: " + PlayerName + "\nPlayerNumber: " + PlayerNumber);
            PlayerChanged();
        }
        if (lastBackMove != BackMove)
        {

            // Only records the new value; nothing else in this file reacts to it.
            lastBackMove = BackMove;
        }
    }

    // --Balloon Size Method--
    //start - textの更新
    public void Update_Balloon_Size_txt(int num)
    {
        // +/- step for the balloon size. The result must stay inside the slider range; otherwise
        // nothing changes and no sound plays. Example with a range of 1 to 5: at 5, a step of +1
        // gives 6 and is ignored; at 3, a step of -1 gives 2, which is shown, saved and confirmed
        // with SE.
        if (min_balloon_size_value <= Balloon_Size_num + num && max_balloon_size_value >= Balloon_Size_num + num)
        {
            //硬さの変更
            Balloon_Size_num += num;
            balloon_size_slider.value = Balloon_Size_num;
            balloon_size_txt.text = Balloon_Size_num.ToString();
            SaveProcessClass.Set_Value(balloon_size_key, Balloon_Size_num.ToString());
            SE.Play();
        }
    }

    // --Collision Size Method-- //Difficulty
    public void Update_Collision_Size_txt(int num)
    {
        // Same step rule for the difficulty level, which is kept as a float. Whole values print
        // without decimals, so 3f shows and saves as "3", and Awake's float.Parse reads it back
        // unchanged.
        if (min_collision_size_value <= Collision_Size_num + num && max_collision_size_value >= Collision_Size_num + num)
        {
            //硬さの変更
            Collision_Size_num += num;
            collision_size_slider.value = Collision_Size_num;
            collision_size_txt.text = Collision_Size_num.ToString();
            SaveProcessClass.Set_Value(collision_size_key, Collision_Size_num.ToString());
            SE.Play();
        }
    }
    // --Dwell Time Sky button Method--
    //start - textの更新
    public void Update_Dwell_Time_Sky_txt(float num)
    {
        // Step for the Sky dwell time in seconds, using whatever step the caller passes, such as
        // 0.1. Example with a range of 0.5 to 3: 1.0 plus 0.1 gives 1.1, shown as "1.1s", while a
        // +0.1 step at 3.0 is dropped. The saved string is the full float text, not the
        // one-decimal display.
        if (min_dwell_time_Sky_value <= Dwell_Time_Sky_num + num && max_dwell_time_Sky_value >= Dwell_Time_Sky_num + num)
        {
            //滞留秒数の変更
            Dwell_Time_Sky_num += num;
            dwell_time_Sky_slider.value = Dwell_Time_Sky_num;
            dwell_time_Sky_txt.text = Dwell_Time_Sky_num.ToString("N1") + "s";
            SaveProcessClass.Set_Value(dwell_time_Sky_key, Dwell_Time_Sky_num.ToString());
            SE.Play();
        }
    }

    // --Dwell Time Dino button Method--
    //start - textの更新
    public void Update_Dwell_Time_Dino_txt(float num)
    {
        // Dino version of the dwell-time step. Only the static value, slider, text and key differ
        // from the Sky version.
        if (min_dwell_time_Dino_value <= Dwell_Time_Dino_num + num && max_dwell_time_Dino_value >= Dwell_Time_Dino_num + num)
        {
            //滞留秒数の変更
            Dwell_Time_Dino_num += num;
            dwell_time_Dino_slider.value = Dwell_Time_Dino_num;
            dwell_time_Dino_txt.text = Dwell_Time_Dino_num.ToString("N1") + "s";
            SaveProcessClass.Set_Value(dwell_time_Dino_key, Dwell_Time_Dino_num.ToString());
            SE.Play();
        }
    }


    // --Dwell Time Invader button Method--
    //start - textの更新
    public void Update_Dwell_Time_Invader_txt(float num)
    {
        // Invader version of the dwell-time step, with the same range check against the values
        // copied from its slider in Awake.
        if (min_dwell_time_Invader_value <= Dwell_Time_Invader_num + num && max_dwell_time_Invader_value >= Dwell_Time_Invader_num + num)
        {
            //滞留秒数の変更
            Dwell_Time_Invader_num += num;
            dwell_time_Invader_slider.value = Dwell_Time_Invader_num;
            dwell_time_Invader_txt.text = Dwell_Time_Invader_num.ToString("N1") + "s";
            SaveProcessClass.Set_Value(dwell_time_Invader_key, Dwell_Time_Invader_num.ToString());
            SE.Play();
        }
    }

    // --Dwell Time Pop button Method  --
    //start - textの更新
    public void Update_Dwell_Time_Pop_txt(float num)
    {
        // Pop version of the dwell-time step. A rejected step leaves the value, slider and saved
        // entry untouched and plays no sound.
        if (min_dwell_time_Pop_value <= Dwell_Time_Pop_num + num && max_dwell_time_Pop_value >= Dwell_Time_Pop_num + num)
        {
            //滞留秒数の変更
            Dwell_Time_Pop_num += num;
            dwell_time_Pop_slider.value = Dwell_Time_Pop_num;
            dwell_time_Pop_txt.text = Dwell_Time_Pop_num.ToString("N1") + "s";
            SaveProcessClass.Set_Value(dwell_time_Pop_key, Dwell_Time_Pop_num.ToString());
            SE.Play();
        }
    }

    // --Game Time Sky button Method--
    //start - textの更新
    public void Update_Game_Time_Sky_txt(float num)
    {
        // Game-time step in seconds, shown without decimals. Example with a range of 10 to 120: 40
        // plus 10 gives 50 ("50s"), while 120 plus 10 is dropped.
        if (min_game_time_Sky_value <= GameTime_Sky_num + num && max_game_time_Sky_value >= GameTime_Sky_num + num)
        {
            GameTime_Sky_num += num;
            game_time_Sky_slider.value = GameTime_Sky_num;
            game_time_Sky_txt.text = GameTime_Sky_num.ToString("N0") + "s";
            SaveProcessClass.Set_Value(game_time_Sky_key, GameTime_Sky_num.ToString());
            SE.Play();
        }
    }

    // --Game Time Dino button Method--
    //start - textの更新
    public void Update_Game_Time_Dino_txt(float num)
    {
        // Dino game-time step; it accepts only results inside the bounds copied from
        // game_time_Dino_slider in Awake.
        if (min_game_time_Dino_value <= GameTime_Dino_num + num && max_game_time_Dino_value >= GameTime_Dino_num + num)
        {
            //制限時間の変更
            GameTime_Dino_num += num;
            game_time_Dino_slider.value = GameTime_Dino_num;
            game_time_Dino_txt.text = GameTime_Dino_num.ToString("N0") + "s";
            SaveProcessClass.Set_Value(game_time_Dino_key, GameTime_Dino_num.ToString());
            SE.Play();
        }
    }


    // --Game Time Invader button Method--
    //start - textの更新
    public void Update_Game_Time_Invader_txt(float num)
    {
        // Invader game-time step, following the same check, display and save pattern as Sky.
        if (min_game_time_Invader_value <= GameTime_Invader_num + num && max_game_time_Invader_value >= GameTime_Invader_num + num)
        {
            GameTime_Invader_num += num;
            game_time_Invader_slider.value = GameTime_Invader_num;
            game_time_Invader_txt.text = GameTime_Invader_num.ToString("N0") + "s";
            SaveProcessClass.Set_Value(game_time_Invader_key, GameTime_Invader_num.ToString());
            SE.Play();
        }
    }

    // --Game Time Pop button Method--
    //start - textの更新
    public void Update_Game_Time_Pop_txt(float num)
    {
        // Pop game-time step, following the same check, display and save pattern as Sky.
        if (min_game_time_Pop_value <= GameTime_Pop_num + num && max_game_time_Pop_value >= GameTime_Pop_num + num)
        {
            GameTime_Pop_num += num;
            game_time_Pop_slider.value = GameTime_Pop_num;
            game_time_Pop_txt.text = GameTime_Pop_num.ToString("N0") + "s";
            SaveProcessClass.Set_Value(game_time_Pop_key, GameTime_Pop_num.ToString());
            SE.Play();
        }
    }

    /// <summary>
    /// Steps from the slider's current value, truncated to int, not from CreateTargetNum_Sky, so
    /// the count follows a slider that was clamped or dragged. Example: with the slider at 20, a
    /// step of -1 gives 19, which is kept if minCreateTargetNum_value_Sky is 19 or less.
    /// </summary>
    public void Update_CreateTargetNum_Sky(int num)
    {
        if (minCreateTargetNum_value_Sky <= (int)CreateNum_Sky_slider.value + num
            && maxCreateTargetNum_value_Sky >= (int)CreateNum_Sky_slider.value + num)
        {
            CreateTargetNum_Sky = (int)CreateNum_Sky_slider.value + num;
            CreateNum_Sky_slider.value = CreateTargetNum_Sky;
            CreateTargetNum_Sky_txt.text = CreateTargetNum_Sky.ToString("N0");
            SaveProcessClass.Set_Value(CreateTargetNum_Sky_Key, CreateTargetNum_Sky.ToString());
            SE.Play();
        }
    }

    /// <summary>
    /// Dino count step; like Sky, it starts from the slider value and then overwrites the static,
    /// text and saved entry.
    /// </summary>
    public void Update_CreateTargetNum_Dino(int num)
    {
        if (minCreateTargetNum_value_Dino <= (int)CreateNum_Dino_slider.value + num
            && maxCreateTargetNum_value_Dino >= (int)CreateNum_Dino_slider.value + num)
        {
            CreateTargetNum_Dino = (int)CreateNum_Dino_slider.value + num;
            CreateNum_Dino_slider.value = CreateTargetNum_Dino;
            CreateTargetNum_Dino_txt.text = CreateTargetNum_Dino.ToString("N0");
            SaveProcessClass.Set_Value(CreateTargetNum_Dino_Key, CreateTargetNum_Dino.ToString());
            SE.Play();
        }
    }

    /// <summary>
    /// Invader count step, using the same slider-based rule as Sky.
    /// </summary>
    public void Update_CreateTargetNum_Invader(int num)
    {
        if (minCreateTargetNum_value_Invader <= (int)CreateNum_Invader_slider.value + num
            && maxCreateTargetNum_value_Invader >= (int)CreateNum_Invader_slider.value + num)
        {
            CreateTargetNum_Invader = (int)CreateNum_Invader_slider.value + num;
            CreateNum_Invader_slider.value = CreateTargetNum_Invader;
            CreateTargetNum_Invader_txt.text = CreateTargetNum_Invader.ToString("N0");
            SaveProcessClass.Set_Value(CreateTargetNum_Invader_Key, CreateTargetNum_Invader.ToString());
            SE.Play();
        }
    }

    /// <summary>
    /// Pop count step, using the same slider-based rule as Sky.
    /// </summary>
    public void Update_CreateTargetNum_Pop(int num)
    {
        if (minCreateTargetNum_value_Pop <= (int)CreateNum_Pop_slider.value + num
            && maxCreateTargetNum_value_Pop >= (int)CreateNum_Pop_slider.value + num)
        {
            CreateTargetNum_Pop = (int)CreateNum_Pop_slider.value + num;
            CreateNum_Pop_slider.value = CreateTargetNum_Pop;
            CreateTargetNum_Pop_txt.text = CreateTargetNum_Pop.ToString("N0");
            SaveProcessClass.Set_Value(CreateTargetNum_Pop_Key, CreateTargetNum_Pop.ToString());
            SE.Play();
        }
    }

    //スライダー用メソッド(制限時間Sky)
    public void Update_Game_Time_Sky_txt_for_Slider(float num)
    {
        // Slider path for the Sky game time. Rounding truncates num to one decimal, and the result
        // is then written to the static, text, slider and save with no range check. Example: 45.67
        // becomes 45.6 and displays as "46s", because "N0" rounds.
        num = Rounding(num);
        GameTime_Sky_num = num;
        game_time_Sky_txt.text = GameTime_Sky_num.ToString("N0") + "s";
        game_time_Sky_slider.value = GameTime_Sky_num;
        SaveProcessClass.Set_Value(game_time_Sky_key, GameTime_Sky_num.ToString());
    }

    //スライダー用メソッド(制限時間Dino)
    public void Update_Game_Time_Dino_txt_for_Slider(float num)
    {
        // Dino game time from its slider, with the same truncation and write order as Sky.
        num = Rounding(num);
        GameTime_Dino_num = num;
        game_time_Dino_txt.text = GameTime_Dino_num.ToString("N0") + "s";
        game_time_Dino_slider.value = GameTime_Dino_num;
        SaveProcessClass.Set_Value(game_time_Dino_key, GameTime_Dino_num.ToString());
    }

    //スライダー用メソッド
    public void Update_Game_Time_Invader_txt_for_Slider(float num)
    {
        // Invader game time from its slider, with the same truncation and write order as Sky.
        num = Rounding(num);
        GameTime_Invader_num = num;
        game_time_Invader_txt.text = GameTime_Invader_num.ToString("N0") + "s";
        game_time_Invader_slider.value = GameTime_Invader_num;
        SaveProcessClass.Set_Value(game_time_Invader_key, GameTime_Invader_num.ToString());
    }

    //スライダー用メソッド(制限時間Pop)
    public void Update_Game_Time_Pop_txt_for_Slider(float num)
    {
        // Pop game time from its slider, with the same truncation and write order as Sky.
        num = Rounding(num);
        GameTime_Pop_num = num;
        game_time_Pop_txt.text = GameTime_Pop_num.ToString("N0") + "s";
        game_time_Pop_slider.value = GameTime_Pop_num;
        SaveProcessClass.Set_Value(game_time_Pop_key, GameTime_Pop_num.ToString());
    }


    // --Balloon Size Method（スライダー用）--
    public void Update_Balloon_Size_txt_for_Slider(int num)
    {
        // Whole-number slider path for the balloon size. The value is taken as given and saved,
        // with no range check and without touching the size buttons.
        Balloon_Size_num = num;
        balloon_size_slider.value = Balloon_Size_num;
        balloon_size_txt.text = Balloon_Size_num.ToString();
        SaveProcessClass.Set_Value(balloon_size_key, Balloon_Size_num.ToString());
    }

    //balloon sizeのボタン
    //size_Vlues_Mainscene
    private void BallonSize_Button_Init()
    {
        // Button i selects size i+1. After wiring, the saved size is highlighted (size 3 lights
        // button 2), and the percentage labels are set for the current TargetType.
        for (int i = 0; i < ballonSize_button.Length; i++)
        {
            //無名関数の中で用いる変数はローカル変数で指定する必要があるらしい。 
            int k = i;
            ballonSize_button[i].onClick.AddListener(() =>
            {
                BallonSize_Button_Change(k);
                SE.Play();
            });
        }
        BallonSize_Button_Change(Balloon_Size_num - 1);
        BallonSize_Text_Change();
    }

    //balloon sizeのボタンの変化
    private void BallonSize_Button_Change(int k)
    {
        // Marks button k and dims the rest. For the marked button it stores size k+1, saves it,
        // and scales the preview image by 1 + 0.5k; for example, k = 2 gives size 3 and scale 2.0.
        // The TargetType branches compute the same scale. If k matches no button (a saved size of
        // 0 gives k = -1), every button is dimmed and nothing is stored.
        int[] BalloonSize_Value_Main1 = { 100, 200, 300, 400, 500 };
        int[] BalloonSize_Value_Main2 = { 100, 163, 193, 237, 261 };
        int[] BalloonSize_Value_Main3 = { 100, 200, 300, 400, 500 };

        Color On_Color = new Color(255f / 255f, 66f / 255f, 108f / 255f);
        Color Off_Color = new Color(0.5f, 0.5f, 0.5f);

        for (int i = 0; i < ballonSize_button.Length; i++)
        {
            if (i == k)
            {
                ballonSize_button[i].GetComponent<Image>().color = On_Color;

                Balloon_Size_num = k + 1;
                SaveProcessClass.Set_Value(balloon_size_key, Balloon_Size_num.ToString());
                float scale_num = 1f + 0.5f * k;
                if (TargetType == 2)
                {
                    scale_num = 1f + 0.5f * k;
                }
                else if (TargetType == 3)
                {
                    scale_num = 1f + 0.5f * k;
                }
                targetsize_image.transform.localScale = new Vector3(scale_num, scale_num, 1);
            }
            else
            {
                ballonSize_button[i].GetComponent<Image>().color = Off_Color;
            }
        }
    }

    /// <summary>
    /// Writes one label per size_text entry from a five-item table chosen by TargetType, so
    /// size_text may hold at most five labels. Example: with TargetType 2, the label at index 2
    /// reads "193%".
    /// </summary>
    public void BallonSize_Text_Change()
    {
        int[] BalloonSize_Value_Main1 = { 100, 200, 300, 400, 500 };
        int[] BalloonSize_Value_Main2 = { 100, 163, 193, 237, 261 };
        int[] BalloonSize_Value_Main3 = { 100, 200, 300, 400, 500 };
        Debug.Log("Option_Manager.TargetType:" + TargetType);
        if (TargetType == 0)
        {
            for (int i = 0; i < size_text.Length; i++)
            {
                size_text[i].text = BalloonSize_Value_Main1[i].ToString() + "%";
            }
        }
        else if (TargetType == 2)
        {
            for (int i = 0; i < size_text.Length; i++)
            {
                size_text[i].text = BalloonSize_Value_Main2[i].ToString() + "%";
            }
        }
        else if (TargetType == 3)
        {
            for (int i = 0; i < size_text.Length; i++)
            {
                size_text[i].text = BalloonSize_Value_Main3[i].ToString() + "%";
            }
        }
    }

    // --Collision Size Method（スライダー用）--　//Difficulty
    public void Update_Collision_Size_txt_for_Slider(int num)
    {
        // Slider path for difficulty. It stores the level as given and saves it, without updating
        // the difficulty buttons or the preview.
        Collision_Size_num = num;
        collision_size_txt.text = Collision_Size_num.ToString();
        collision_size_slider.value = Collision_Size_num;
        SaveProcessClass.Set_Value(collision_size_key, Collision_Size_num.ToString());
    }
    //collision sizeのボタン
    private void Difficulty_Button_Init()
    {
        // Button i selects level i+1. After wiring, the saved level is highlighted; for example, a
        // stored "2" lights button 1.
        for (int i = 0; i < difficulty_button.Length; i++)
        {
            //無名関数の中で用いる変数はローカル変数で指定する必要があるらしい。 
            int k = i;
            difficulty_button[i].onClick.AddListener(() =>
            {
                Difficulty_Button_Change(k);
                SE.Play();
            });
        }
        Difficulty_Button_Change((int)Collision_Size_num - 1);
    }

    //collision sizeのボタンの変化
    private void Difficulty_Button_Change(int k)
    {
        // Stores level k+1 and scales the preview by 100 divided by the table entry for k. For
        // example, k = 0 gives 100/25 = 4, k = 2 gives about 1.59, and k = 4 gives 1, so higher
        // levels show a smaller preview. The table has five entries, so more than five buttons
        // would make k index past it.
        int[] DifficultyValueMain1 = { 25, 43, 63, 81, 100 };

        Color On_Color = new Color(45f / 255f, 215f / 255f, 255f / 255f);
        Color Off_Color = new Color(0.5f, 0.5f, 0.5f);

        for (int i = 0; i < difficulty_button.Length; i++)
        {
            if (i == k)
            {
                difficulty_button[i].GetComponent<Image>().color = On_Color;

                Collision_Size_num = k + 1;
                SaveProcessClass.Set_Value(collision_size_key, Collision_Size_num.ToString());
                float scale_num = 100f / DifficultyValueMain1[k];
                difficulty_image.transform.localScale = new Vector3(scale_num, scale_num, 1);
            }
            else
            {
                difficulty_button[i].GetComponent<Image>().color = Off_Color;
            }
        }
    }

    // ====GUIスライダー関連メソッド群=====================================================================
    //スライダー用メソッド(Sky)
    public void Update_Dwell_Time_Sky_txt_for_Slider(float num)
    {
        // Sky dwell slider path. Rounding turns 1.26 into 1.2, shown as "1.2s". The value is
        // written back to the slider so the handle matches the stored number before it is saved.
        num = Rounding(num);
        //Dwell_Time_Sky_numを上書きだけ、制約はSpiner側で済ませてある。
        Dwell_Time_Sky_num = num;

        //テキスト表示を数値にあわせる
        dwell_time_Sky_txt.text = Dwell_Time_Sky_num.ToString("N1") + "s";
        dwell_time_Sky_slider.value = Dwell_Time_Sky_num;
        SaveProcessClass.Set_Value(dwell_time_Sky_key, Dwell_Time_Sky_num.ToString());

    }

    //スライダー用メソッド(Dino)
    public void Update_Dwell_Time_Dino_txt_for_Slider(float num)
    {
        // Dino dwell slider path, with the same one-decimal truncation and write-back as Sky.
        num = Rounding(num);
        //Dwell_Time_Sky_numを上書きだけ、制約はSpiner側で済ませてある。
        Dwell_Time_Dino_num = num;

        //テキスト表示を数値にあわせる
        dwell_time_Dino_txt.text = Dwell_Time_Dino_num.ToString("N1") + "s";
        dwell_time_Dino_slider.value = Dwell_Time_Dino_num;
        SaveProcessClass.Set_Value(dwell_time_Dino_key, Dwell_Time_Dino_num.ToString());
    }

    //スライダー用メソッド(invader)
    public void Update_Dwell_Time_Invader_txt_for_Slider(float num)
    {
        // Invader dwell slider path, with the same one-decimal truncation and write-back as Sky.
        num = Rounding(num);
        //Dwell_Time_Sky_numを上書きだけ、制約はSpiner側で済ませてある。
        Dwell_Time_Invader_num = num;

        //テキスト表示を数値にあわせる
        dwell_time_Invader_txt.text = Dwell_Time_Invader_num.ToString("N1") + "s";
        dwell_time_Invader_slider.value = Dwell_Time_Invader_num;
        SaveProcessClass.Set_Value(dwell_time_Invader_key, Dwell_Time_Invader_num.ToString());

    }

    //スライダー用メソッド(Pop)
    public void Update_Dwell_Time_Pop_txt_for_Slider(float num)
    {
        // Pop dwell slider path, with the same one-decimal truncation and write-back as Sky.
        num = Rounding(num);
        //Dwell_Time_Sky_numを上書きだけ、制約はSpiner側で済ませてある。
        Dwell_Time_Pop_num = num;

        //テキスト表示を数値にあわせる
        dwell_time_Pop_txt.text = Dwell_Time_Pop_num.ToString("N1") + "s";
        dwell_time_Pop_slider.value = Dwell_Time_Pop_num;
        SaveProcessClass.Set_Value(dwell_time_Pop_key, Dwell_Time_Pop_num.ToString());
    }

    //発生数の操作
    public void Update_CreateTargetNum_Sky_for_Slider(float num)
    {
        // Rounding followed by the int cast drops any fraction; for example, 12.7 becomes 12,
        // which then goes to the label, the slider and the save.
        num = Rounding(num);

        CreateTargetNum_Sky = (int)num;

        //テキスト表示を数値にあわせる
        CreateTargetNum_Sky_txt.text = CreateTargetNum_Sky.ToString("N0");
        CreateNum_Sky_slider.value = CreateTargetNum_Sky;
        SaveProcessClass.Set_Value(CreateTargetNum_Sky_Key, CreateTargetNum_Sky.ToString());
    }

    /// <summary>
    /// Dino count from its slider, truncated to a whole number the same way as Sky.
    /// </summary>
    public void Update_CreateTargetNum_Dino_for_Slider(float num)
    {
        num = Rounding(num);
        CreateTargetNum_Dino = (int)num;

        //テキスト表示を数値にあわせる
        CreateTargetNum_Dino_txt.text = CreateTargetNum_Dino.ToString("N0");
        CreateNum_Dino_slider.value = CreateTargetNum_Dino;
        SaveProcessClass.Set_Value(CreateTargetNum_Dino_Key, CreateTargetNum_Dino.ToString());
    }

    /// <summary>
    /// Invader count from its slider, truncated to a whole number the same way as Sky.
    /// </summary>
    public void Update_CreateTargetNum_Invader_for_Slider(float num)
    {
        num = Rounding(num);

        CreateTargetNum_Invader = (int)num;

        //テキスト表示を数値にあわせる
        CreateTargetNum_Invader_txt.text = CreateTargetNum_Invader.ToString("N0");
        CreateNum_Invader_slider.value = CreateTargetNum_Invader;
        SaveProcessClass.Set_Value(CreateTargetNum_Invader_Key, CreateTargetNum_Invader.ToString());
    }

    /// <summary>
    /// Pop count from its slider, truncated to a whole number the same way as Sky.
    /// </summary>
    public void Update_CreateTargetNum_Pop_for_Slider(float num)
    {
        num = Rounding(num);

        CreateTargetNum_Pop = (int)num;

        //テキスト表示を数値にあわせる
        CreateTargetNum_Pop_txt.text = CreateTargetNum_Pop.ToString("N0");
        CreateNum_Pop_slider.value = CreateTargetNum_Pop;
        SaveProcessClass.Set_Value(CreateTargetNum_Pop_Key, CreateTargetNum_Pop.ToString());
    }


    //注視ステート数値変更
    private void AttentionSliderOnValueChange()
    {
        // The label shows the slider value's default float text ("2" for 2). The stored count is
        // its truncation, saved as integer text.
        AttentionStateNum_Text.text = AttentionStateNum_Slider.value.ToString();
        AttensionStateNum = (int)AttentionStateNum_Slider.value;
        SaveProcessClass.Set_Value(AttensionStateNum_Key, AttensionStateNum.ToString());
    }

    /// <summary>
    /// Reads the shown caption, not the index, so the saved name is whatever text the selected
    /// option displays. "None" shows Attention_Hide_Obj, and any other name hides it. Awake calls
    /// this once so the object matches the loaded choice.
    /// </summary>
    private void AttentionDropDownChange()
    {
        AttensionState_str = AttentionState_DropDown.captionText.text;
        SaveProcessClass.Set_Value(AttensionState_Key, AttensionState_str);
        if (AttensionState_str == "None")
        {
            Attention_Hide_Obj.SetActive(true);
        }
        else
        {
            Attention_Hide_Obj.SetActive(false);
        }
    }


    /// <summary>
    /// Moves the count slider by value. The slider's 1 to 3 clamp stops it at the ends, and its
    /// listener then updates the label and the save. The sound plays even when the clamp leaves the
    /// value unchanged.
    /// </summary>
    public void AttentionSliderValueChange_Button(int value)
    {
        AttentionStateNum_Slider.value = AttentionStateNum_Slider.value + value;
        SE.Play();
    }
    private void DwellAttentionDropDownChange()
    {
        DwellAttensionState_str = DwellAttentionState_DropDown.captionText.text;
        if (DwellAttensionState_str == "None") DwellAttension = false;
        else DwellAttension = true;
        SaveProcessClass.Set_Value(DwellAttensionState_Key, DwellAttensionState_str);
    }

    /// <summary>
    /// Drives the On/Off label: a value of 1 means on, anything else means off. The label is the
    /// second Text found under the slider (index 1; the search includes the slider's own object
    /// first), so that hierarchy must hold at least two Text components in that order. The flag is
    /// saved as "True" or "False".
    /// </summary>
    public void DwellAttentionSliderEventChange()
    {
        if (DwellAttentionSlider.value == 1)
        {
            DwellAttension = true;
            Text onOff_Text = DwellAttentionSlider.
                GetComponentsInChildren<Text>()[1];
            onOff_Text.text = "On";
            onOff_Text.transform.localPosition = onPos_Toggle;
        }
        else
        {
            DwellAttension = false;
            Text onOff_Text = DwellAttentionSlider.GetComponentsInChildren<Text>()[1];
            onOff_Text.text = "Off";
            onOff_Text.transform.localPosition = offPos_Toggle;
        }
        SaveProcessClass.Set_Value(DwellAttention_Key, DwellAttension.ToString());
    }

    /// <summary>
    /// Button i is bound to the i-th of six effect names, so at most six buttons fit. The name, not
    /// the index, is captured and passed on. The saved choice is highlighted last.
    /// </summary>
    private void DwellAttention_Button_Init()
    {

        List<string> newOptions = new List<string>() { "None", "StarLight", "FireWorks", "Fire", "WavePattern","Swing" };

        for (int i = 0; i < Dwell_AttentionBtn.Length; i++)
        {
            //無名関数の中で用いる変数はローカル変数で指定する必要があるらしい。 
            int k = i;

            string name = newOptions[k];
            Dwell_AttentionBtn[i].onClick.AddListener(() =>
            {
                DwellAttention_Button_Change(name);
                SE.Play();
            });
        }
        DwellAttention_Button_Change(DwellAttensionState_str);
    }

    /// <summary>
    /// Looks the name up in the same six-name list. The matching button is lit, and the name is
    /// stored and saved. An unknown name gives -1, dims every button and stores nothing. The on/off
    /// flag belongs to DwellAttentionSlider and is not changed here.
    /// </summary>
    private void DwellAttention_Button_Change(string name)
    {

        List<string> newOptions = new List<string>() { "None", "StarLight", "FireWorks", "Fire", "WavePattern","Swing" };
        int blockNumber = newOptions.IndexOf(name);

        Color On_Color = new Color(255f / 255f, 255f / 255f, 255f / 255f);
        Color Off_Color = new Color(0.5f, 0.5f, 0.5f);
        for (int i = 0; i < Dwell_AttentionBtn.Length; i++)
        {
            if (i == blockNumber)
            {
                Dwell_AttentionBtn[i].GetComponent<Image>().color = On_Color;

                DwellAttensionState_str = name;
                SaveProcessClass.Set_Value(DwellAttensionState_Key, DwellAttensionState_str);
            }
            else
            {
                Dwell_AttentionBtn[i].GetComponent<Image>().color = Off_Color;
            }
        }
    }
    //ステートにおける注視エフェクトの変更のし方。現状はドロップダウン形式
    private void AttentionToIntractionDropDownChange()
    {
        // Takes the caption of the four-name dropdown as the new mode and saves it. The
        // IntractionBtn highlight is left as it is.
        Beta_Mode = AttentionToIntraction_DropDown.captionText.text;
        SaveProcessClass.Set_Value(balloon_Mode_Key, Beta_Mode);

    }

    //小数第2位以下を切り捨て（float の誤差で 2.2 が 2.1999998 になっても一段落とさない）
    private float Rounding(float num)
    {
        // Truncates to one decimal: num times 10, plus a small margin, is cut to an int and
        // divided by 10. Example: 2.37 gives 23.701, which is cut to 23, so the result is 2.3; 40
        // stays 40. Negative inputs are cut toward zero.
        return ((int)(num * 10 + 0.001f) / 10f);
    }

    /// <summary>
    /// Restores every per-player setting to fixed defaults, refreshes the texts, buttons and
    /// sliders, and writes all 28 entries in one Set_Values call. The keys and values arrays pair
    /// up by position, so an entry added to one must go in the same place in the other. The
    /// ValueChanged_ flags and ChangeValue_Backmove are raised afterwards. The reset dialog's
    /// confirm button calls this method.
    /// </summary>
    public void Reset_of_Number()
    {
        Balloon_Size_num = 1;
        Collision_Size_num = 1f;
        Dwell_Time_Sky_num = 1f;
        Dwell_Time_Dino_num = 1f;
        Dwell_Time_Invader_num = 1f;
        Dwell_Time_Pop_num = 1f;
        GameTime_Sky_num = 40f;
        GameTime_Dino_num = 40f;
        GameTime_Invader_num = 40f;
        GameTime_Pop_num = 40f;
        CreateTargetNum_Sky = 5;
        CreateTargetNum_Dino = 5;
        CreateTargetNum_Invader = 5;
        CreateTargetNum_Pop = 5;
        TargetMove_str = "Flow";
        BalloonAppearanceMode = 0;
        PuyoRotateMode_str = "Turn";
        TargetType = 0;
        backGround_Color_Num = 0;
        // The result of Set_IsView replaces pointerView, and a new controller is built and applied
        // so the slider and label show the hidden state.
        pointerView = pointerView.Set_IsView(false);
        pointerView_UIController = new PointerViewUIController(pointerView, slider_PointerView, text_PointerViewState);
        pointerView_UIController.SetSliderValue();
        pointerView_UIController.ApplyUI();
        ShooterEnabled = true;
        TextEnabled = true;
        BackMove = true;

        Beta_Mode = "Explosion";
        AttensionStateNum = 1;
        AttensionState_str = "None";

        DwellAttensionState_str = "None";
        DwellAttension = false;

        balloon_size_txt.text = Balloon_Size_num.ToString();
        collision_size_txt.text = Collision_Size_num.ToString();
        dwell_time_Sky_txt.text = Dwell_Time_Sky_num.ToString("N1") + "s";
        dwell_time_Dino_txt.text = Dwell_Time_Dino_num.ToString("N1") + "s";
        dwell_time_Invader_txt.text = Dwell_Time_Invader_num.ToString("N1") + "s";
        dwell_time_Pop_txt.text = Dwell_Time_Pop_num.ToString("N1") + "s";
        game_time_Sky_txt.text = GameTime_Sky_num.ToString("N0") + "s";
        game_time_Dino_txt.text = GameTime_Dino_num.ToString("N0") + "s";
        game_time_Invader_txt.text = GameTime_Invader_num.ToString("N0") + "s";
        game_time_Pop_txt.text = GameTime_Pop_num.ToString("N0") + "s";

        CreateTargetNum_Sky_txt.text = CreateTargetNum_Sky.ToString("N0");
        CreateTargetNum_Dino_txt.text = CreateTargetNum_Dino.ToString("N0");
        CreateTargetNum_Invader_txt.text = CreateTargetNum_Invader.ToString("N0");
        CreateTargetNum_Pop_txt.text = CreateTargetNum_Pop.ToString("N0");

        // These button updates also save size 1 and difficulty 1 on their own; the batch below
        // writes the same values again.
        BallonSize_Button_Change(Balloon_Size_num - 1);
        Difficulty_Button_Change((int)Collision_Size_num - 1);

        dwell_time_Sky_slider.value = Dwell_Time_Sky_num;
        dwell_time_Dino_slider.value = Dwell_Time_Dino_num;
        dwell_time_Invader_slider.value = Dwell_Time_Invader_num;
        dwell_time_Pop_slider.value = Dwell_Time_Pop_num;
        game_time_Sky_slider.value = GameTime_Sky_num;
        game_time_Dino_slider.value = GameTime_Dino_num;
        game_time_Invader_slider.value = GameTime_Invader_num;
        game_time_Pop_slider.value = GameTime_Pop_num;

        CreateNum_Sky_slider.value = CreateTargetNum_Sky;
        CreateNum_Dino_slider.value = CreateTargetNum_Dino;
        CreateNum_Invader_slider.value = CreateTargetNum_Invader;
        CreateNum_Pop_slider.value = CreateTargetNum_Pop;

        string[] keys = { balloon_size_key, collision_size_key,CreateTargetNum_Pop_Key,CreateTargetNum_Sky_Key,CreateTargetNum_Dino_Key,CreateTargetNum_Invader_Key, dwell_time_Pop_key, dwell_time_Sky_key ,dwell_time_Dino_key ,dwell_time_Invader_key
                ,game_time_Pop_key,game_time_Sky_key ,game_time_Dino_key,game_time_Invader_key ,TargetMovement_Key,BalloonAppearanceMode_Key,TargetType_Key,PuyoRotateMode_Key,
                backGround_Key,pointerView_Key,ShooterEnabled_Key,TextEnabled_Key,backmove_Key,balloon_Mode_Key,AttensionStateNum_Key,AttensionState_Key,DwellAttensionState_Key
                ,DwellAttention_Key
        };
        string[] values = { Balloon_Size_num.ToString(), Collision_Size_num.ToString(),
            CreateTargetNum_Pop.ToString(),CreateTargetNum_Sky.ToString(),CreateTargetNum_Dino.ToString(),CreateTargetNum_Invader.ToString(),
            Dwell_Time_Pop_num.ToString(),Dwell_Time_Sky_num.ToString(),Dwell_Time_Dino_num.ToString(),Dwell_Time_Invader_num.ToString(),
              GameTime_Pop_num.ToString(),GameTime_Sky_num.ToString(),GameTime_Dino_num.ToString(),GameTime_Invader_num.ToString(),
            TargetMove_str,BalloonAppearanceMode.ToString(),TargetType.ToString(),PuyoRotateMode_str,backGround_Color_Num.ToString(),pointerView.Get_IsView.ToString(),
            ShooterEnabled.ToString(),TextEnabled.ToString(),BackMove.ToString(),Beta_Mode,AttensionStateNum.ToString(),
            AttensionState_str,DwellAttensionState_str,DwellAttension.ToString()


        };
        SaveProcessClass.Set_Values(keys, values);
        // Lights the "Explosion" effect button to match the reset mode; this call saves nothing.
        Intraction_Button_Change(Beta_Mode);
        ValueChanged_for_BalloonMode = true;
        ValueChanged_for_Appearance = true;
        ValueChanged_for_TargetMovement = true;
        ValueChanged_for_TargetType = true;
        ValueChanged_for_TextEnabled = true;
        // TMP_Dropdown skips its listener when the index does not change, so the ground-color
        // handler runs here only if the old index was not 0.
        dropdown_GroundColor.value = backGround_Color_Num;
        //センサー注視のステート回りの値
        AttentionStateNum_Slider.value = AttensionStateNum;
        AttentionStateNum_Text.text = AttensionStateNum.ToString();
        List<string> newOptions = new List<string>() { "None", "StarLight", "FireWorks", "Fire", "WavePattern", "Rainbow","Swing" };
        AttentionState_DropDown.value = newOptions.IndexOf(AttensionState_str);
        ValueChanged_for_ShooterEnabled = true;
        if (DwellAttension)
        {
            DwellAttentionSlider.value = 1;
        }
        else
        {
            DwellAttentionSlider.value = 0;
        }
        DwellAttentionSliderEventChange();
        DwellAttention_Button_Change(DwellAttensionState_str);

        ChangeValue_Backmove = true;
        SE.Play();
    }

    /// <summary>
    /// Reloads all per-player settings after PlayerNumber changes. It loads the data for the
    /// current PlayerName, parses every entry, and refreshes the controls. It then stores this
    /// player as the last one via SaveGame and raises the change flags. Setting nowPlayerNumber
    /// stops Update from calling it again. Beta_Mode is taken as stored, so an unknown stored name
    /// leaves every effect button dimmed.
    /// </summary>
    public void PlayerChanged()
    {

        // Every Get_UserData_Value below reads from this load, so it has to come first.
        SaveProcessClass.Load(Get_Number_PlayerName);
        //keyの設定
        balloon_size_key = "Balloon_Size";
        collision_size_key = "Difficulty";
        dwell_time_Sky_key = "Dwell_Time_Sky";
        dwell_time_Dino_key = "Dwell_Time_Dino";
        dwell_time_Invader_key = "Dwell_Time_Invader";
        dwell_time_Pop_key = "Dwell_Time_Pop";
        balloon_Mode_Key = "Balloon_Mode";
        backGround_Key = "BackGround";
        backmove_Key = "BackMove";
        BalloonAppearanceMode_Key = "Appearance";
        TextEnabled_Key = "TextEnabled";
        ShooterEnabled_Key = "ShooterEnabled";
        TargetType_Key = "TargetType";
        game_time_Sky_key = "GameTime_Sky";
        game_time_Dino_key = "GameTime_Dino";
        game_time_Invader_key = "GameTime_Invader";
        game_time_Pop_key = "GameTime_Pop";
        TargetMovement_Key = "targetMovement";
        PuyoRotateMode_Key = "PuyoRotateMode";
        CreateTargetNum_Sky_Key = "CreateTargetNum_Sky";
        CreateTargetNum_Dino_Key = "CreateTargetNum_Dino";
        CreateTargetNum_Invader_Key = "CreateTargetNum_Invader";
        CreateTargetNum_Pop_Key = "CreateTargetNum_Pop";
        //各固有値に各プレファレンスのデータを渡し、テキスト値を更新する。

        Balloon_Size_num = int.Parse(SaveProcessClass.Get_UserData_Value(balloon_size_key));
        Collision_Size_num = float.Parse(SaveProcessClass.Get_UserData_Value(collision_size_key));
        Dwell_Time_Sky_num = float.Parse(SaveProcessClass.Get_UserData_Value(dwell_time_Sky_key));
        Dwell_Time_Dino_num = float.Parse(SaveProcessClass.Get_UserData_Value(dwell_time_Dino_key));
        Dwell_Time_Invader_num = float.Parse(SaveProcessClass.Get_UserData_Value(dwell_time_Invader_key));
        Dwell_Time_Pop_num = float.Parse(SaveProcessClass.Get_UserData_Value(dwell_time_Pop_key));
        GameTime_Sky_num = float.Parse(SaveProcessClass.Get_UserData_Value(game_time_Sky_key));
        GameTime_Dino_num = float.Parse(SaveProcessClass.Get_UserData_Value(game_time_Dino_key));
        GameTime_Invader_num = float.Parse(SaveProcessClass.Get_UserData_Value(game_time_Invader_key));
        GameTime_Pop_num = float.Parse(SaveProcessClass.Get_UserData_Value(game_time_Pop_key));
        CreateTargetNum_Pop = int.Parse(SaveProcessClass.Get_UserData_Value(CreateTargetNum_Pop_Key));
        CreateTargetNum_Sky = int.Parse(SaveProcessClass.Get_UserData_Value(CreateTargetNum_Sky_Key));
        CreateTargetNum_Dino = int.Parse(SaveProcessClass.Get_UserData_Value(CreateTargetNum_Dino_Key));
        CreateTargetNum_Invader = int.Parse(SaveProcessClass.Get_UserData_Value(CreateTargetNum_Invader_Key));


        Beta_Mode = SaveProcessClass.Get_UserData_Value(balloon_Mode_Key);
        Intraction_Button_Change(Beta_Mode);
        backGround_Color_Num = int.Parse(SaveProcessClass.Get_UserData_Value(backGround_Key));
        BalloonAppearanceMode = int.Parse(SaveProcessClass.Get_UserData_Value(BalloonAppearanceMode_Key));
        TextEnabled = bool.Parse(SaveProcessClass.Get_UserData_Value(TextEnabled_Key));
        pointerView = new PointerView(bool.Parse(SaveProcessClass.Get_UserData_Value(pointerView_Key)));
        pointerView_UIController = new PointerViewUIController(pointerView, slider_PointerView, text_PointerViewState);
        pointerView_UIController.SetSliderValue();
        ShooterEnabled = bool.Parse(SaveProcessClass.Get_UserData_Value(ShooterEnabled_Key));
        TargetMove_str = SaveProcessClass.Get_UserData_Value(TargetMovement_Key);
        PuyoRotateMode_str = SaveProcessClass.Get_UserData_Value(PuyoRotateMode_Key);
        TargetType = int.Parse(SaveProcessClass.Get_UserData_Value(TargetType_Key));

        BackMove = bool.Parse(SaveProcessClass.Get_UserData_Value(backmove_Key));

        balloon_size_txt.text = Balloon_Size_num.ToString();
        collision_size_txt.text = Collision_Size_num.ToString();
        dwell_time_Sky_txt.text = Dwell_Time_Sky_num.ToString("N1") + "s";
        dwell_time_Dino_txt.text = Dwell_Time_Dino_num.ToString("N1") + "s";
        dwell_time_Invader_txt.text = Dwell_Time_Invader_num.ToString("N1") + "s";
        dwell_time_Pop_txt.text = Dwell_Time_Pop_num.ToString("N1") + "s";
        game_time_Sky_txt.text = GameTime_Sky_num.ToString("N0") + "s";
        game_time_Dino_txt.text = GameTime_Dino_num.ToString("N0") + "s";
        game_time_Invader_txt.text = GameTime_Invader_num.ToString("N0") + "s";
        game_time_Pop_txt.text = GameTime_Pop_num.ToString("N0") + "s";

        CreateTargetNum_Sky_txt.text = CreateTargetNum_Sky.ToString("N0");
        CreateTargetNum_Dino_txt.text = CreateTargetNum_Dino.ToString("N0");
        CreateTargetNum_Invader_txt.text = CreateTargetNum_Invader.ToString("N0");
        CreateTargetNum_Pop_txt.text = CreateTargetNum_Pop.ToString("N0");

        BallonSize_Button_Change(Balloon_Size_num - 1);
        Difficulty_Button_Change((int)Collision_Size_num - 1);


        dwell_time_Sky_slider.value = Dwell_Time_Sky_num;
        dwell_time_Dino_slider.value = Dwell_Time_Dino_num;
        dwell_time_Invader_slider.value = Dwell_Time_Invader_num;
        dwell_time_Pop_slider.value = Dwell_Time_Pop_num;
        game_time_Sky_slider.value = GameTime_Sky_num;
        game_time_Dino_slider.value = GameTime_Dino_num;
        game_time_Invader_slider.value = GameTime_Invader_num;
        game_time_Pop_slider.value = GameTime_Pop_num;

        CreateNum_Sky_slider.value = CreateTargetNum_Sky;
        CreateNum_Dino_slider.value = CreateTargetNum_Dino;
        CreateNum_Invader_slider.value = CreateTargetNum_Invader;
        CreateNum_Pop_slider.value = CreateTargetNum_Pop;


        //  playerName
        SaveGame.Save<string>(lastPlayerName_Key, PlayerName);
        SaveGame.Save<string>(lastPlayerName_for_Display_Key, PlayerName_for_Display);
        SaveGame.Save<int>(lastPlayerNumber_Key, PlayerNumber);

        //  UserNameの設定
        text_UserName.text = PlayerName;

        //各値変更監視を有効化
        ValueChanged_for_BalloonMode = true;
        ValueChanged_for_LockOnSE = true;
        ValueChanged_for_BGM = true;
        ValueChanged_for_Appearance = true;
        ValueChanged_for_TargetMovement = true;
        ValueChanged_for_TextEnabled = true;
        ValueChanged_for_ShooterEnabled = true;
        ValueChanged_for_TargetType = true;
        dropdown_GroundColor.value = backGround_Color_Num;
        // Hands the same key to Balloon_Mode_Btn, so its writes go to the entry read above.
        Balloon_Mode_Btn.balloon_Mode_Key = balloon_Mode_Key;

        nowPlayerNumber = PlayerNumber;


        // The attention keys are reassigned and read after the other settings. The slider and
        // dropdown changes below may fire their listeners and save the loaded values again.
        AttensionState_Key = "AttentionState";
        AttensionStateNum_Key = "AttentionState_Num";
        DwellAttention_Key = "DwellAttention";
        DwellAttensionState_Key = "DwellAttentionState";
        AttensionState_str = SaveProcessClass.Get_UserData_Value(AttensionState_Key);
        AttensionStateNum = int.Parse(SaveProcessClass.Get_UserData_Value(AttensionStateNum_Key));
        DwellAttension = bool.Parse(SaveProcessClass.Get_UserData_Value(DwellAttention_Key));
        DwellAttensionState_str = SaveProcessClass.Get_UserData_Value(DwellAttensionState_Key);

        AttentionStateNum_Slider.value = AttensionStateNum;
        AttentionStateNum_Text.text = AttensionStateNum.ToString();
        List<string> newOptions = new List<string>() { "None", "StarLight", "FireWorks", "Fire", "WavePattern", "Rainbow" ,"Swing"};
        AttentionState_DropDown.value = newOptions.IndexOf(AttensionState_str);
        

        if (DwellAttension)
        {
            DwellAttentionSlider.value = 1;
        }
        else
        {
            DwellAttentionSlider.value = 0;
        }
        DwellAttentionSliderEventChange();
        DwellAttention_Button_Change(DwellAttensionState_str);
        ChangeValue_Backmove = true;

    }


    //mode選択画面のボタン群
    private void TabButton_Init()
    {
        // The active tab is drawn black and the others light gray. Each click lights its own
        // button, shows its panel and hides every other panel; at startup, tab 0 is selected the
        // same way.
        Color on_color = new Color(0 / 255f, 0 / 255f, 0 / 255f);
        Color off_color = new Color(0.75f, 0.75f, 0.75f);

        for (int i = 0; i < OptionTab_Button.Length; i++)
        {
            //これで各ボタンに違う値を仕込めます。
            int _k = i;
            OptionTab_Button[i].onClick.AddListener(() =>
            {
                for (int j = 0; j < OptionTab_Panel.Length; j++)
                {
                    if (j == _k)
                    {
                        OptionTab_Button[j].GetComponent<Image>().color = on_color;
                        OptionTab_Panel[j].SetActive(true);
                    }
                    else
                    {
                        OptionTab_Button[j].GetComponent<Image>().color = off_color;
                        OptionTab_Panel[j].SetActive(false);
                    }
                }
                Debug.Log("_k:" + _k);
                SE.Play();
            });
        }

        int k = 0;
        for (int i = 0; i < OptionTab_Panel.Length; i++)
        {
            if (i == k)
            {
                OptionTab_Button[i].GetComponent<Image>().color = on_color;
                OptionTab_Panel[i].SetActive(true);
            }
            else
            {
                OptionTab_Button[i].GetComponent<Image>().color = off_color;
                OptionTab_Panel[i].SetActive(false);
            }
        }

    }

    /// <summary>
    /// The dialog's buttons are taken in hierarchy order: the first closes the dialog, and the
    /// second runs Reset_of_Number and then closes it. Reordering the children under the panel
    /// swaps these roles.
    /// </summary>
    private void DefaltButton_Init()
    {
        defalt_Button.onClick.AddListener(() =>
        {
            defalt_dialog_Panel.SetActive(true);
            SE.Play();
        });

        Button[] dialog_btns = defalt_dialog_Panel.GetComponentsInChildren<Button>();
        dialog_btns[0].onClick.AddListener(() =>
        {
            defalt_dialog_Panel.SetActive(false);
            SE.Play();
        });

        dialog_btns[1].onClick.AddListener(() =>
        {
            Reset_of_Number();
            defalt_dialog_Panel.SetActive(false);
            SE.Play();
        });
    }


    //intraction sample
    
    private void Intraction_Button_Init()
    {
        // Button i is bound to the i-th of six mode names, so at most six buttons fit. A click
        // lights that button, dims the others, and sets and saves Beta_Mode; the four-name
        // dropdown is not updated. The saved mode is highlighted at the end.
        List<string> newOptions = new List<string>(6) { "Explosion","Expansion", "StarLight", "FireWorks", "Fire", "WavePattern"};

        Color on_color = new Color(1f, 1f, 1f);
        Color off_color = new Color(0.5f, 0.5f, 0.5f);



        for (int i = 0; i < IntractionBtn.Length; i++)
        {
            //これで各ボタンに違う値を仕込めます。
            //無名関数の中で用いる変数はローカル変数で指定する必要があるらしい。 
            int _k = i;
            string _name = newOptions[i];
            IntractionBtn[i].onClick.AddListener(() =>
            {
                for (int j = 0; j < IntractionBtn.Length; j++)
                {
                    if (j == _k)
                    {
                        IntractionBtn[j].GetComponent<Image>().color = on_color;
                        Beta_Mode = _name;

                        SaveProcessClass.Set_Value(balloon_Mode_Key, _name);

                    }
                    else
                    {
                        IntractionBtn[j].GetComponent<Image>().color = off_color;
                    }
                }
                Debug.Log("_k:" + _k);
                SE.Play();
            });
        }

        Intraction_Button_Change(SaveProcessClass.Get_UserData_Value(balloon_Mode_Key));
    }
    /// <summary>
    /// Highlights the button whose index matches name in the six-name list and sets Beta_Mode;
    /// nothing is saved here. An unknown name dims all buttons and leaves Beta_Mode as it was.
    /// </summary>
    private void Intraction_Button_Change(string name)
    {
        List<string> newOptions = new List<string>(6) { "Explosion","Expansion", "StarLight", "FireWorks", "Fire", "WavePattern"};
        int blockNumber = newOptions.IndexOf(name);



        Color On_Color = new Color(1f, 1f, 1f);
        Color Off_Color = new Color(0.5f, 0.5f, 0.5f);

        for (int i = 0; i < IntractionBtn.Length; i++)
        {
            if (i == blockNumber)
            {
                IntractionBtn[i].GetComponent<Image>().color = On_Color;
                Beta_Mode = name;
            }
            else
            {
                IntractionBtn[i].GetComponent<Image>().color = Off_Color;
            }
        }
    }

    /// <summary>
    /// Each sample button plays the clip with its own index. Button 0 is selected and its clip
    /// started during init.
    /// </summary>
    private void IntractionSample_Button_Init()
    {
        List<string> newOptions = new List<string>(8) { "Explosion","Expansion", "StarLight", "FireWorks", "Fire", "WavePattern","Swing","Rainbow" };


        for (int i = 0; i < IntractionSampleBtn.Length; i++)
        {
            //無名関数の中で用いる変数はローカル変数で指定する必要があるらしい。 
            int k = i;
            IntractionSampleBtn[i].onClick.AddListener(() =>
            {
                IntractionSample_Button_Change(k);
                SE.Play();
            });
        }
        IntractionSample_Button_Change(0);
    }
    /// <summary>
    /// Lights button k, dims the others, and starts the clip switch for k. IntractionSampleVideo
    /// must therefore have a clip at every button index.
    /// </summary>
    private void IntractionSample_Button_Change(int k)
    {
        Color On_Color = new Color(1f, 1f, 1f);
        Color Off_Color = new Color(0.5f, 0.5f, 0.5f);
        for (int i = 0; i < IntractionSampleBtn.Length; i++)
        {
            if (i == k)
            {
                IntractionSampleBtn[i].GetComponent<Image>().color = On_Color;
                StartCoroutine(Intraction_Video_Change(k));
            }
            else
            {
                IntractionSampleBtn[i].GetComponent<Image>().color = Off_Color;
            }
        }
    }

    /// <summary>
    /// Stops playback if needed and assigns the clip. Yielding the assigned clip, an ordinary
    /// object, makes Unity resume the coroutine on the next frame, and Play is called then.
    /// </summary>
    private IEnumerator Intraction_Video_Change(int num)
    {
        if (IntractionSampleVideoPlayer.isPlaying)
        {
            IntractionSampleVideoPlayer.Stop();
        }
        yield return IntractionSampleVideoPlayer.clip = IntractionSampleVideo[num];
        IntractionSampleVideoPlayer.Play();
    }
    /// <summary>
    /// Sets up the gaze trace controls from SaveGame entries shared by all players, not from
    /// SaveProcessClass. It builds localized color options, fixes the slider ranges, wires
    /// listeners, and then loads the saved values. Each listener updates its static value, saves
    /// it, and asks the scene's GazeLinkLine_Create to reset, so that object must exist whenever a
    /// value changes. Defaults are off, 3 s, 5 px and color index 1 (red).
    /// </summary>
    public void GazeTrace_Init()
    {
        string gazeTraceEnable_Key = "gazeTraceEnable_Key";
        string gazeTraceTime_Key = "gazeTraceTime_Key";
        string gazeTraceWidth_Key = "gazeTraceWidth_Key";
        string gazeTraceColor_Key = "gazeTraceColor_Key";

        //dropdowmoption
        string[] gazeTraceOptionArray = new string[key_GazeTrace_Dropdown.Length];

        string langageKey = "";
        // Any language other than English uses the Japanese key.
        if (Localize.langage == Langage.English)
        {
            langageKey = Localize.Key_English;
        }
        else
        {
            langageKey = Localize.Key_Japanese;
        }

        for (int i = 0; i < gazeTraceOptionArray.Length; i++)
        {
            // Localize._localizeData must hold every key in key_GazeTrace_Dropdown, each with an
            // entry for the chosen language.
            gazeTraceOptionArray[i] = Localize._localizeData[key_GazeTrace_Dropdown[i]][langageKey];
        }

        // Eight colors, indexed by the dropdown value: black, red, yellow, magenta, green, cyan,
        // blue and white. key_GazeTrace_Dropdown can therefore hold at most eight labels.
        Color[] colors = { new Color(0f, 0f, 0f), new Color(1f, 0f, 0f), new Color(1f, 1f, 0f),
            new Color(1f, 0f, 1f), new Color(0f, 1f, 0f), new Color(0f, 1f, 1f), new Color(0f, 0f, 1f),new Color(1f, 1f, 1f) };
        gazeTraceEnable_Slider.minValue = 0f;
        gazeTraceEnable_Slider.maxValue = 1f;


        // Trace time runs from 1 to 10 seconds. The +/- buttons move it by 1, and the slider's
        // clamp stops them at the ends.
        gazeTraceTime_Slider.minValue = 1f;
        gazeTraceTime_Slider.maxValue = 10f;
        gazeTraceTime_Slider.onValueChanged.AddListener(_ =>
        {

            GazeTrace_Time = gazeTraceTime_Slider.value;
            gazeTraceTime_Text.text = GazeTrace_Time.ToString() + "s";
            SaveGame.Save<float>(gazeTraceTime_Key, gazeTraceTime_Slider.value);
            FindObjectOfType<GazeLinkLine_Create>().StateReset_Method();
        });

        gazeTraceTime_Btn[0].onClick.AddListener(() =>
        {
            gazeTraceTime_Slider.value = gazeTraceTime_Slider.value - 1;
            SE.Play();
        });
        gazeTraceTime_Btn[1].onClick.AddListener(() =>
        {
            gazeTraceTime_Slider.value = gazeTraceTime_Slider.value + 1;
            SE.Play();
        });

        // Width runs from 1 to 20 and is shown with a "px" suffix; its buttons also step by 1
        // within the clamp.
        gazeTraceWidth_Slider.minValue = 1f;
        gazeTraceWidth_Slider.maxValue = 20f;
        gazeTraceWidth_Slider.onValueChanged.AddListener(_ =>
        {

            GazeTrace_Width = gazeTraceWidth_Slider.value;
            SaveGame.Save<float>(gazeTraceWidth_Key, gazeTraceWidth_Slider.value);
            gazeTraceWidth_Text.text = GazeTrace_Width.ToString() + "px";
            FindObjectOfType<GazeLinkLine_Create>().StateReset_Method();
        });

        gazeTraceWidth_Btn[0].onClick.AddListener(() =>
        {
            gazeTraceWidth_Slider.value = gazeTraceWidth_Slider.value - 1;
            SE.Play();
        });
        gazeTraceWidth_Btn[1].onClick.AddListener(() =>
        {
            gazeTraceWidth_Slider.value = gazeTraceWidth_Slider.value + 1;
            SE.Play();
        });

        gazeTraceColor_Dropdown.ClearOptions();
        var optionDataNew = new List<TMP_Dropdown.OptionData>();
        for (int i = 0; i < gazeTraceOptionArray.Length; i++)
        {
            optionDataNew.Add(new TMP_Dropdown.OptionData(gazeTraceOptionArray[i], spriteImage));
        }
        gazeTraceColor_Dropdown.AddOptions(optionDataNew);
        gazeTraceColor_Dropdown.onValueChanged.AddListener(_ =>
        {
            GazeTrace_Color = colors[gazeTraceColor_Dropdown.value];
            SaveGame.Save<int>(gazeTraceColor_Key, gazeTraceColor_Dropdown.value);
            FindObjectOfType<GazeLinkLine_Create>().StateReset_Method();
            gazeTraceColor_Dropdown.captionImage.color = colors[gazeTraceColor_Dropdown.value];
        });
        // The listeners already exist, so these assignments fire them whenever a loaded value
        // differs from the control's current one. Time and width are copied explicitly below,
        // because an unchanged value fires nothing.
        gazeTraceEnable_Slider.value = SaveGame.Load<int>(gazeTraceEnable_Key, 0);
        gazeTraceTime_Slider.value = SaveGame.Load<float>(gazeTraceTime_Key, 3);
        gazeTraceWidth_Slider.value = SaveGame.Load<float>(gazeTraceWidth_Key, 5);
        gazeTraceColor_Dropdown.value = SaveGame.Load<int>(gazeTraceColor_Key, 1);
        gazeTraceColor_Dropdown.captionImage.color = colors[gazeTraceColor_Dropdown.value];
        GazeTrace_Time = gazeTraceTime_Slider.value;
        GazeTrace_Width = gazeTraceWidth_Slider.value;
        // Applies the loaded on/off state to the label and the flag, and saves it.
        GazeTraceEnable_Method();
    }

    /// <summary>
    /// A slider value of 0 means off, and any other value means on. The first Text under the slider
    /// becomes the label, placed at x -12.8 for "On" or 37.2 for "Off". The state is then saved and
    /// the line creator reset.
    /// </summary>
    public void GazeTraceEnable_Method()
    {
        Vector3 onPos = new Vector3(-12.8f, -1, 0);
        Vector3 offPos = new Vector3(37.2f, -1, 0);
        string gazeTraceEnable_Key = "gazeTraceEnable_Key";
        if (gazeTraceEnable_Slider.value == 0)
        {
            GazeTrace_Flag = false;
            Text onOff_Text = gazeTraceEnable_Slider.GetComponentInChildren<Text>();
            onOff_Text.text = "Off";
            onOff_Text.gameObject.transform.localPosition = offPos;
        }
        else
        {
            GazeTrace_Flag = true;
            Text onOff_Text = gazeTraceEnable_Slider.GetComponentInChildren<Text>();
            onOff_Text.text = "On";
            onOff_Text.gameObject.transform.localPosition = onPos;
        }
        SaveGame.Save<float>(gazeTraceEnable_Key, gazeTraceEnable_Slider.value);
        FindObjectOfType<GazeLinkLine_Create>().StateReset_Method();
    }

    /// <summary>
    /// Flips the switch between 0 and 1 and applies the new state.
    /// </summary>
    public void GazeTraceEnbleSlider_Change()
    {
        if (gazeTraceEnable_Slider.value == 0)
        {
            gazeTraceEnable_Slider.value = 1;
            GazeTraceEnable_Method();
        }
        else
        {
            gazeTraceEnable_Slider.value = 0;
            GazeTraceEnable_Method();
        }
        Debug.Log("gazeTraceEnable_Slider.value::" + gazeTraceEnable_Slider.value);
    }

    /// <summary>
    /// The toggle starts from ViberationSE's stored flag. Its handler ignores the new bool and
    /// calls ViberationSE.ViberationSEFlagChange() on every change.
    /// </summary>
    private void ViberationSE_Init()
    {
        viberationSEFlag_Toggle.isOn = ViberationSE.GetViberationSEFlag();
        viberationSEFlag_Toggle.onValueChanged.AddListener(_ => { ViberationSE.ViberationSEFlagChange(); });
    }

    //地面の色の設定
    private void GrandColor_Init()
    {
        // The nine names and colors share indexes. Index 0, "Default", uses its own icon with a
        // white tint, and only it sets BackGround_Avairable to true. Any other index sets it to
        // false and copies the color into Color_R, Color_G and Color_B; for example, 7 (Blue)
        // gives 0, 0, 1. Each pick is saved as its index.
        string[] colorNames = { "Default", "Black", "Red", "Yellow", "Magenta", "Green", "Cyan", "Blue", "White" };
        Color[] colors = { Color.white, Color.black, Color.red, Color.yellow, Color.magenta, Color.green, Color.cyan, Color.blue, Color.white };

        var optionDataNew = new List<TMP_Dropdown.OptionData>();
        for (int i = 0; i < colorNames.Length; i++)
        {
            if (i == 0)
            {
                optionDataNew.Add(new TMP_Dropdown.OptionData(colorNames[i], defult_Icon));
            }
            else
            {
                optionDataNew.Add(new TMP_Dropdown.OptionData(colorNames[i], spriteImage));
            }
        }
        dropdown_GroundColor.ClearOptions();
        dropdown_GroundColor.AddOptions(optionDataNew);
        dropdown_GroundColor.onValueChanged.AddListener(_ =>
        {
            int colorNum = dropdown_GroundColor.value;
            SaveProcessClass.Set_Value(backGround_Key, colorNum.ToString());
            if (colorNum == 0)
            {
                BackGround_Avairable = true;
                dropdown_GroundColor.captionImage.sprite = defult_Icon;
                dropdown_GroundColor.captionImage.color = colors[colorNum];
                return;
            }
            BackGround_Avairable = false;
            Color_R = colors[colorNum].r;
            Color_G = colors[colorNum].g;
            Color_B = colors[colorNum].b;
            dropdown_GroundColor.captionImage.sprite = spriteImage;
            dropdown_GroundColor.captionImage.color = colors[colorNum];
        });

        // Loading the saved index fires the listener only if it differs from the current value, so
        // the block below applies the default state directly for index 0.
        dropdown_GroundColor.value = int.Parse(SaveProcessClass.Get_UserData_Value(backGround_Key));
        if (dropdown_GroundColor.value == 0)
        {
            BackGround_Avairable = true;
            dropdown_GroundColor.captionImage.sprite = defult_Icon;
            dropdown_GroundColor.captionImage.color = colors[dropdown_GroundColor.value];
        }
    }

    public void EyeMoTPositionButton_Onclick()
    {
        // Replaces the open scenes with the scene at build index 4.
        SceneManager.LoadScene(4);
    }

    /// <summary>
    /// Rebuilds the gaze color labels in the given language while keeping the chosen color. The
    /// index is remembered before ClearOptions and set back afterwards, and the caption tint is set
    /// from whatever index the dropdown holds after the rebuild.
    /// </summary>
    public void Langage_Switch_Dropdown(Langage langage)
    {
        int colorNum = gazeTraceColor_Dropdown.value;
        string[] gazeTraceOptionArray = new string[key_GazeTrace_Dropdown.Length];
        string langageKey = "";
        if (langage == Langage.English)
        {
            langageKey = Localize.Key_English;
        }
        else
        {
            langageKey = Localize.Key_Japanese;
        }
        for (int i = 0; i < gazeTraceOptionArray.Length; i++)
        {
            gazeTraceOptionArray[i] = Localize._localizeData[key_GazeTrace_Dropdown[i]][langageKey];
        }
        Color[] colors = { new Color(0f, 0f, 0f), new Color(1f, 0f, 0f), new Color(1f, 1f, 0f),
            new Color(1f, 0f, 1f), new Color(0f, 1f, 0f), new Color(0f, 1f, 1f), new Color(0f, 0f, 1f),new Color(1f, 1f, 1f) };
        gazeTraceColor_Dropdown.ClearOptions();
        var optionDataNew = new List<TMP_Dropdown.OptionData>();
        for (int i = 0; i < gazeTraceOptionArray.Length; i++)
        {
            optionDataNew.Add(new TMP_Dropdown.OptionData(gazeTraceOptionArray[i], spriteImage));
        }
        gazeTraceColor_Dropdown.AddOptions(optionDataNew);
        gazeTraceColor_Dropdown.captionImage.color = colors[gazeTraceColor_Dropdown.value];
        gazeTraceColor_Dropdown.value = colorNum;
    }

    /// <summary>
    /// Subscribed once to SceneManager.activeSceneChanged. When the newly active scene is named
    /// "EasyScene", the current static pointerView applies its visual state.
    /// </summary>
    public void ActiveSceneChanged(Scene thisScene, Scene nextScene)
    {
        if (nextScene.name == "EasyScene")
        {
            pointerView.SetVisual();
        }
    }
}
