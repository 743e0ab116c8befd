// The game's scenes as the start builds them: just the objects, components, Inspector values and
// Inspector-bound listeners that the scripts look up or call, in build order.
using System;
using HeartbeatTrend;
using ImageSlider;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using XCharts.Runtime;
using static Build;

public static class Scenes
{
    public static readonly string[] Names =
    {
        "TitleScene", "EasyScene", "AssessmentScene", "HardScene", "PositionCheckScene",
        "CubeWallEasyScene", "ImageSliderScene", "GA FREE - Demo00 (960x600px)", "GA FREE - Demo01 (960x600px)",
    };

    public static void Register()
    {
        Host.Layers["RayWall"] = 8;
        Action[] builders = { Title, Easy, Assessment, Hard, PositionCheck, CubeWallEasy, ImageSliderScene, Demo00, Demo01 };
        for (int i = 0; i < Names.Length; i++) Host.AddScene(Names[i], builders[i]);
    }

    static UnityAction Bind(object target, string method) => (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method);
    static UnityAction<float> BindFloat(object target, string method) => (UnityAction<float>)Delegate.CreateDelegate(typeof(UnityAction<float>), target, method);

    /// <summary>What every scene holds: the event system, the select sound, Escape, the gaze button and the device log.</summary>
    static (AudioSource se, Button gaze) Common()
    {
        Go("EventSystem").AddComponent<EventSystem>();
        Go("ErrorTextOutputer").AddComponent<ErrorTextOutputer>();
        var se = Go("Select_SE").Audio("select");
        Go("EscapeKey").AddComponent<EscapeKeyDetector>();
        var canvas = Canvas("GazeButtonCanvas", 3);
        var gaze = Button("GazeButton", canvas.transform, null, 900, 500);
        gaze.gameObject.Tagged("exe_awake");
        return (se, gaze);
    }

    static Camera MainCamera(Transform parent, float x, float y, float z) =>
        Go("Main Camera", parent).Tagged("MainCamera").At(x, y, z).AddComponent<Camera>();

    // ---- 0: title, licence, mode buttons, options, gaze marker, helper start ----

    static void Title()
    {
        var (se, _) = Common();
        MainCamera(null, 0, 1, -10);

        var licence = Canvas("LicenceCanvas", 10, true, true);
        Text("Message", licence.transform, "EyeMoT 3D 風船わり 利用許諾");
        licence.gameObject.AddComponent<LicenceAcseptManager>().Set("LicenceCanvas", licence)
            .Set("Y_Btn", Button("YesButton", licence.transform, null, -100, -200))
            .Set("N_Btn", Button("NoButton", licence.transform, null, 100, -200)).Set("selectSE", se);
        Go("SaveDirectry").AddComponent<Create_SaveDirectry>();

        var title = Canvas("TitleCanvas", 0);
        var t = title.transform;
        title.gameObject.AddComponent<TitleManager>().Set("startButton", Button("StartButton", t, null, 0, -100))
            .Set("exitButton", Button("ExitButton", t, null, 0, -400));
        var menu = title.gameObject.AddComponent<MenuLoadLevel>();
        Image("TitleLogo", t, 0, 300).gameObject.AddComponent<title_ray>();
        Button("CubeWallButton", t, () => menu.LoadLevel(3), 600, -400);
        LevelButton<eye_button_easy>("EasyButton", t, "かんたん[Easy]", -600);
        LevelButton<eye_button_normal>("NormalButton", t, "ふつう[Normal]", -200);
        LevelButton<eye_button_hard>("HardButton", t, "むずかしい[Hard]", 200);
        LevelButton<ModeSelectBtn>("PracticeButton", t, "れんしゅう[Practice]", 600).Set("modeName", "Practice");
        DwellButton<eye_button_assessment>("AssessmentButton", t, -600, -250);
        DwellButton<eye_button_demo>("DemoButton", t, -200, -250);
        DwellButton<eye_button_exit>("ExitEyeButton", t, 200, -250);
        var assessment = Button("AssessmentStartButton", t, null, 600, -250);
        assessment.gameObject.Audio("decide");
        var start = assessment.gameObject.AddComponent<button_start_assessment>();
        start.SE = Clip("decide");
        assessment.onClick.AddListener(start.Button_hard);

        var version = title.gameObject.AddComponent<VersionChecker>();
        var remind = Ui("UpdateRemind", t).Inactive();
        Button("OKButton", remind.transform, version.ClickedOKBtn);
        version.Set("updateRemindObject", remind).Set("verNumText", Tmp("VersionText", remind.transform))
            .Set("linkBtn", Button("LinkButton", t, version.ClickedLinkBtn, 0, 450).gameObject.Inactive()).Set("selectSE", se);

        var options = Options(title, se);
        Button("OptionButton", t, () => { title.enabled = false; options.enabled = true; }, 600, -100);

        Capture();
        GazeDisplay();
        GazeTrace(Find(options, "GamePanel/GazeTraceCover"));
        var exe = Go("Exe_Awaker(Clone)");
        exe.AddComponent<EP_ExeAwake>().CursorImage = new Texture2D(128, 128) { name = "EyeCursor" };
        exe.AddComponent<exe_awake>();
        exe.AddComponent<Image_Create>();
        Go("Localize").AddComponent<Localize>();
        Go("SettingRepository").AddComponent<SettingRepository>();

        // Dressing: turning balloons and the title stage.
        var spin = Go("TitleBalloons").At(0, 2, 5);
        spin.AddComponent<X_rot>().Set("gameObject", Go("BalloonA", spin.transform)).Set("gameObject2", Go("BalloonB", spin.transform));
        var centre = Go("OrbitCentre").At(0, 0, 8);
        Go("OrbitBalloon").At(3, 0, 8).AddComponent<target_rotate>().target = centre.transform;
        Go("OrbitBalloonDown").At(-3, 0, 8).AddComponent<target_rotatedown>().target = centre.transform;
        var stage = Go("Stage").At(0, -3, 8);
        stage.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(Shader.Find("Standard")) { name = "StageBase" }, new Material(Shader.Find("Standard")) { name = "StageTop" } };
        stage.AddComponent<MaterialTest>();
        var stone = Go("Stone").At(4, -3, 8);
        stone.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "Stone" };
        stone.AddComponent<MeshEditor>();
        Ui("SampleIcon", t, -800, 450).AddComponent<Sample>().Set("gameObject", Image("SampleImage", t, -800, 400).gameObject);
        Go("Cursor").AddComponent<CursorManager>();
    }

    static T LevelButton<T>(string name, Transform parent, string label, float x) where T : Component
    {
        var b = Button(name, parent, null, x, 0);
        Tmp("Text", b.transform, label);
        b.gameObject.Audio("decide");
        return b.gameObject.AddComponent<T>().Set("slider", Slider("Slider", b.transform, 0, 1, false)).Set("se", Clip("decide"));
    }

    static void DwellButton<T>(string name, Transform parent, float x, float y) where T : Component
    {
        var g = Image(name, parent, x, y).gameObject;
        g.Audio("decide");
        g.AddComponent<T>().Set("se", Clip("decide"));
    }

    static GameObject Find(Component root, string path) => root.transform.Find(path).gameObject;

    /// <summary>The options screen: Option_Manager with every widget it is given, and the switches.</summary>
    static Canvas Options(Canvas title, AudioSource se)
    {
        var canvas = Canvas("OptionCanvas", 1);
        var t = canvas.transform;
        var om = canvas.gameObject.AddComponent<Option_Manager>();
        var arrows = canvas.gameObject.AddComponent<Option_Arrow_Btn>().Set("option_manager", om);
        om.Set("option_Canvas", canvas).Set("SE", se);
        var panels = new[] { Ui("GamePanel", t), Ui("GazePanel", t), Ui("SystemPanel", t) };
        Transform game = panels[0].transform, gaze = panels[1].transform, sys = panels[2].transform;
        om.Set("OptionTab_Button", Many(3, i => Button("Tab" + i, t, null, -600 + 300 * i, 480))).Set("OptionTab_Panel", panels);

        // Size and difficulty: a number, a slider and arrows each, and five buttons.
        void Stepper(Transform p, string label, string text, string slider, float min, float max, bool whole, string arrow, string onSlider, float y)
        {
            var txt = Text(label, p, "", -300, y);
            var s = Slider(label + "Slider", p, min, max, whole, 0, y);
            om.Set(text, txt.gameObject).Set(slider, s);
            Button(label + "Left", p, Bind(arrows, arrow + "_Left_Arrow"), -200, y);
            Button(label + "Right", p, Bind(arrows, arrow + "_Right_Arrow"), 200, y);
            if (onSlider != null) s.onValueChanged.AddListener(BindFloat(om, onSlider));
        }
        Stepper(game, "BalloonSize", "balloon_Size_num_text", "balloon_size_slider", 1, 5, true, "Balloon_Size", null, 400);
        Stepper(game, "CollisionSize", "collision_Size_num_text", "collision_size_slider", 1, 5, true, "Collision_Size", null, 350);
        // The balloon game is "Pop"; the other games' values are kept on a hidden panel.
        var others = Ui("OtherGames", game).Inactive().transform;
        float row = 300;
        foreach (var g in new[] { "Pop", "Sky", "Dino", "Invader" })
        {
            var p = g == "Pop" ? game : others;
            Stepper(p, "DwellTime" + g, "dwell_Time_" + g + "_num_text", "dwell_time_" + g + "_slider", 0.5f, 3, false, "Dwell_Time_" + g, "Update_Dwell_Time_" + g + "_txt_for_Slider", row);
            Stepper(p, "GameTime" + g, "game_time_" + g + "_num_text", "game_time_" + g + "_slider", 10, 180, false, "Game_Time_" + g, "Update_Game_Time_" + g + "_txt_for_Slider", row - 50);
            var num = Text("CreateNum" + g, p, "", -300, row - 100);
            var s = Slider("CreateNum" + g + "Slider", p, 1, 20, true, 0, row - 100);
            s.onValueChanged.AddListener(BindFloat(om, "Update_CreateTargetNum_" + g + "_for_Slider"));
            om.Set("CreateNum_" + g + "_slider", s).Set("CreateTargetNum_" + g + "_txt", num);
            Button("CreateNum" + g + "Left", p, Bind(arrows, "CreateTargetNum_" + g + "_Left_Arrow"), -200, row - 100);
            Button("CreateNum" + g + "Right", p, Bind(arrows, "CreateTargetNum_" + g + "_Right_Arrow"), 200, row - 100);
            row -= 150;
        }
        om.Set("ballonSize_button", Many(5, i => Button("SizeButton" + i, game, null, -400 + 100 * i, 100)))
            .Set("size_text", Many(5, i => Tmp("SizeText" + i, game, "", -400 + 100 * i, 60)))
            .Set("targetsize_image", Image("TargetSizeImage", game, 300, 100))
            .Set("difficulty_button", Many(5, i => Button("DifficultyButton" + i, game, null, -400 + 100 * i, 0)))
            .Set("difficulty_image", Image("DifficultyImage", game, 300, 0));

        // Interaction effects, their sample videos and the attention settings.
        om.Set("IntractionBtn", Many(6, i => Button("IntractionButton" + i, game, null, -500 + 100 * i, -100)))
            .Set("Dwell_AttentionBtn", Many(6, i => Button("DwellAttentionButton" + i, game, null, -500 + 100 * i, -150)))
            .Set("IntractionSampleBtn", Many(8, i => Button("SampleVideoButton" + i, game, null, -500 + 100 * i, -200)))
            .Set("IntractionSampleVideo", Many(8, i => new VideoClip { name = "Sample" + i }))
            .Set("IntractionSampleVideoPlayer", Go("SampleVideo", game).AddComponent<VideoPlayer>())
            .Set("Attention_Hide_Obj", Image("AttentionHide", game, 0, -250).gameObject)
            .Set("AttentionState_DropDown", Dropdown("AttentionState", game, -300, -300))
            .Set("DwellAttentionState_DropDown", Dropdown("DwellAttentionState", game, 0, -300))
            .Set("AttentionToIntraction_DropDown", Dropdown("AttentionToIntraction", game, 300, -300))
            .Set("AttentionStateNum_Slider", Slider("AttentionNum", game, 0, 1, true, -300, -350))
            .Set("AttentionStateNum_Text", Text("AttentionNumText", game, "", -450, -350));
        Button("AttentionNumMinus", game, () => om.AttentionSliderValueChange_Button(-1), -200, -350);
        Button("AttentionNumPlus", game, () => om.AttentionSliderValueChange_Button(1), 0, -350);
        // Reset_of_Number and PlayerChanged look up its label from any tab, so it stands outside them.
        var dwellAttention = Slider("DwellAttention", t, 0, 1, true, 300, -350);
        Text("Label", dwellAttention.transform, "注視アニメーション");
        Text("State", dwellAttention.transform);
        dwellAttention.onValueChanged.AddListener(_ => om.DwellAttentionSliderEventChange());
        om.Set("DwellAttentionSlider", dwellAttention);

        // Appearance mode, target type and the recording settings.
        var appearance = game.gameObject.AddComponent<BalloonAppearanceMode_Btn>();
        appearance.RandomBtn = Button("RandomButton", game, appearance.ClickedRandomBtn, -400, -420).gameObject;
        appearance.SingleBtn = Button("SingleButton", game, appearance.ClickedSingleBtn, -300, -420).gameObject;
        var type = game.gameObject.AddComponent<TargetOptionBtn>();
        type.BalloonBtn = Button("BalloonButton", game, type.ClickedBalloonBtn, -100, -420).gameObject;
        type.ImageCircleBtn = Button("ImageCircleButton", game, type.ClickedImageCubeBtn, 0, -420).gameObject;
        type.PuyoBtn = Button("PuyoButton", game, type.ClickedPuyoBtn, 100, -420).gameObject;
        type.PuyoFrontBtn = Button("PuyoFrontButton", game, type.ClickedPuyoFrontBtn, 200, -420).gameObject;
        game.gameObject.AddComponent<RecoderSetting>().Set("recordToggle", Toggle("RecordToggle", game, 400, -420));
        game.gameObject.AddComponent<ARMM_Manager>().Set("mike_dropdown", Dropdown("MikeDropdown", game, 600, -420))
            .Set("record_Toggle", Toggle("AudioRecordToggle", game, 800, -420));

        // The gaze trace settings (looked up in their children, so on the tab shown at first).
        var enable = Slider("GazeTraceEnable", game, 0, 1, true, 0, 300);
        Text("State", enable.transform);
        Button("GazeTraceEnableButton", game, om.GazeTraceEnbleSlider_Change, 200, 300);
        var keys = new[] { "BLACK", "RED", "YELLOW", "MAGENTA", "GREEN", "CYAN", "BLUE", "WHITE" };
        var colour = Dropdown("GazeTraceColor", game, 0, 250);
        colour.template = Ui("Item", colour.transform).Inactive();
        Image("Item Background", colour.template.transform);
        Image("Item Colour", colour.template.transform);
        colour.template.AddComponent<GazeTraceDropdownITem>();
        om.Set("gazeTraceEnable_Slider", enable).Set("gazeTraceColor_Dropdown", colour)
            .Set("gazeTraceTime_Slider", Slider("GazeTraceTime", game, 0, 1, false, 0, 200))
            .Set("gazeTraceTime_Btn", new[] { Button("GazeTraceTimeMinus", game, null, -200, 200), Button("GazeTraceTimePlus", game, null, 200, 200) })
            .Set("gazeTraceTime_Text", Text("GazeTraceTimeText", game, "", -300, 200))
            .Set("gazeTraceWidth_Slider", Slider("GazeTraceWidth", game, 0, 1, false, 0, 150))
            .Set("gazeTraceWidth_Btn", new[] { Button("GazeTraceWidthMinus", game, null, -200, 150), Button("GazeTraceWidthPlus", game, null, 200, 150) })
            .Set("gazeTraceWidth_Text", Text("GazeTraceWidthText", game, "", -300, 150))
            .Set("spriteImage", Sprite("square")).Set("key_GazeTrace_Dropdown", keys);
        Image("GazeTraceCover", game, 0, 225);
        // Gaze tab: the pointer and the marker panel.
        om.Set("slider_PointerView", Slider("PointerView", gaze, 0, 1, true, 0, -200))
            .Set("text_PointerViewState", Text("PointerViewState", gaze, "", 0, -200));
        var view = gaze.gameObject.AddComponent<GazeViewPropaty>();
        var viewSwitch = Slider("GazeViewSwitch", gaze, 0, 1, true, 0, 0);
        view.Set("Enable_Swich", viewSwitch).Set("enable_Text", Text("GazeViewState", viewSwitch.transform))
            .Set("backGround", Image("GazeViewBackground", gaze, 0, 0))
            .Set("IconButton", Many(2, i => Button("GazeIcon" + i, gaze, null, -100 + 200 * i, -100)));

        // System: background, hint text, history, folder, vibration, language, position check, defaults.
        var move = Slider("Slider_3", sys, 0, 1, true, 0, 350);
        var moveManager = move.gameObject.AddComponent<BackGroundSlider_Manager>();
        moveManager.BackGroundState_txt = Text("State", move.transform);
        move.onValueChanged.AddListener(_ => moveManager.MoveSliderValueChange());
        var ground = Slider("Slider_2", sys, 0, 1, true, 0, 400);
        var groundManager = ground.gameObject.AddComponent<BackGroundSlider_Manager>();
        groundManager.BackGroundState_txt = Text("State", ground.transform);
        groundManager.BackMoveBtn = move.gameObject;
        groundManager.SetColorBtn = Button("SetColorButton", sys, null, 300, 400).gameObject;
        groundManager.FillObject = Image("BackGroundFill", sys, 0, 375).gameObject;
        ground.onValueChanged.AddListener(_ => groundManager.SliderValueChange());
        om.Set("dropdown_GroundColor", Dropdown("GroundColor", sys, 300, 350)).Set("defult_Icon", Sprite("default_ground"));
        var hint = Slider("TextEnabled", sys, 0, 1, true, 0, 300);
        var hintSlider = hint.gameObject.AddComponent<TextEnabledSlider>();
        hintSlider.TextState_txt = Text("State", hint.transform);
        hint.onValueChanged.AddListener(_ => hintSlider.ValueChanged());
        var history = Slider("BalloonHistory", sys, 0, 1, true, 0, 250);
        var historySlider = history.gameObject.AddComponent<BalloonHistorySlider>();
        historySlider.BalloonHistoryState_txt = Text("State", history.transform);
        history.onValueChanged.AddListener(_ => historySlider.ValueChanged());
        var swich = Toggle("SwichModeToggle", sys, 0, 200);
        var toggleScript = swich.gameObject.AddComponent<Toggle_script>();
        toggleScript.toggle = swich.gameObject;
        swich.onValueChanged.AddListener(_ => toggleScript.ClickedToggle());
        var folder = Button("FolderButton", sys, null, 0, 150);
        var dialog = folder.gameObject.AddComponent<Open_File_Dialog_Btn>();
        dialog.File_Name_Text = Text("FolderName", folder.transform);
        folder.onClick.AddListener(dialog.Open_File_Btn);
        om.Set("viberationSEFlag_Toggle", Toggle("ViberationSEToggle", sys, 0, 100))
            .Set("text_UserName", Tmp("UserName", t, "", 0, 520));
        Button("LanguageButton", sys, () => UnityEngine.Object.FindObjectOfType<Localize>().Langage_Switch(), 0, 50);
        Button("PositionCheckButton", sys, om.EyeMoTPositionButton_Onclick, 0, 0);
        // The defaults dialog looks up its buttons at Awake, so it stands outside the tabs.
        var defaults = Ui("DefaultDialog", t, 0, -200);
        Button("Cancel", defaults.transform, null, -100, 0);
        Button("OK", defaults.transform, null, 100, 0);
        om.Set("defalt_Button", Button("DefaultButton", t, null, 0, -100)).Set("defalt_dialog_Panel", defaults);

        var back = canvas.gameObject.AddComponent<Back_Btn>();
        back.Canvas = title;
        back.Option_Canvas = canvas;
        Button("BackButton", t, back.Back_Canvas, 800, 480);
        canvas.gameObject.AddComponent<PointerViewUIController>();
        return canvas;
    }

    /// <summary>The screenshot object: its shutter image and button go with it across scenes.</summary>
    static void Capture()
    {
        var canvas = Canvas("Capture", 50);
        var shutter = Image("Shutter", canvas.transform);
        shutter.enabled = false;
        canvas.gameObject.Audio("shutter");
        var capture = canvas.gameObject.AddComponent<Capture>().Set("Camera_Sound", Clip("shutter")).Set("shutter_Image", shutter);
        Button("ScreenShotButton", canvas.transform, capture.ScreenShot, 880, -500);
    }

    static void GazeDisplay()
    {
        var canvas = Canvas("GazeDisplay", 100, false);
        canvas.gameObject.AddComponent<Gaze_Display>().Set("move_Icon", Image("GazeIcon", canvas.transform).gameObject)
            .Set("circle_Icon", new[] { Sprite("gaze_circle"), Sprite("gaze_ring") }).Set("canvas", canvas);
    }

    static void GazeTrace(GameObject cover)
    {
        var canvas = Canvas("GazeTraceCanvas", 90, false);
        var line = Prefab(Ui("GazeLinkLine", null));
        line.AddComponent<Image>();
        var pointer = Prefab(Go("GazePointer"));
        pointer.AddComponent<SpriteRenderer>();
        var trace = Go("GazeTrace");
        trace.AddComponent<GazeLinkLine_Create>().Set("gazeLinkLineCanvas_Transform", canvas.transform)
            .Set("gazeLinkLine_Obj", line).Set("gazePointer_Obj", pointer).Set("gazeTraceValueChangeCover_Obj", cover);
        trace.AddComponent<GazePointObjControler>().Set("controlTarget_Obj", Go("GazePoint"));
    }

    // ---- 1: the balloon round and its result screen ----

    static void Easy()
    {
        var (se, _) = Common();
        var shooter = Go("ShooterObj").Tagged("Player").At(0, 0, -13);
        var camera = MainCamera(Go("CameraOwner", shooter.transform).transform, 0, 0, 0);
        var wall = Go("RayWall").At(0, 0, 5.46f).Scaled(200, 200, 0.1f);
        wall.layer = LayerMask.NameToLayer("RayWall");
        wall.AddComponent<BoxCollider>();
        camera.gameObject.AddComponent<VisibleRange_Manager>().Set("Center", Go("Center").At(0, 0, 5.46f).transform);
        camera.gameObject.AddComponent<Create_Target>().Set("target_Prefab",
            new[] { Target("balloon main"), Target("Sphere (2)"), Target("Transform/TargetCircle"), Target("MainPuyo") });
        var draw = Canvas("DrawCanvas", 5, false, false, RenderMode.ScreenSpaceCamera);
        draw.gameObject.At(0, 0, -3);
        camera.gameObject.AddComponent<BalloonLocusCreate>().Set("EmptyObject", Prefab(Go("LocusLine")))
            .Set("LRMaterial", new Material(Shader.Find("Sprites/Default")) { name = "Locus" });
        Go("AppearanceSE").Audio("appearance");
        Go("TargetTextureImport").AddComponent<TargetTextureImport>()
            .Set("defaultImage", new Texture[] { new Texture2D(256, 256) { name = "balloon_default" } });

        var canvas = Canvas("GameCanvas", 0);
        var t = canvas.transform;
        Text("KillNum", t, "0", -800, 480).gameObject.AddComponent<text_killnum>();
        DwellButton<eye_button_title>("TitleEyeButton", t, 800, 480);
        var result = Ui("Result", t).Inactive();
        var r = result.transform;
        var results = new[] { ResultButton("RstBtn", t, -300), ResultButton("TitleBtn", t, 0), ResultButton("ExitBtn", t, 300), result };

        var log = Button("LogViewButton", r, null, 600, -300);
        var viewer = log.gameObject.AddComponent<LogView_Manager>();
        viewer.HeatMap_Image = Image("HeatMapImage", r, -300, 100);
        viewer.Line_Image = Image("LineImage", r, 300, 100);
        viewer.LogView_RightBtn = Button("LogViewRightButton", r, null, 800, -300).gameObject.Inactive();
        viewer.FileName_txt = Text("LogDate", r, "", 0, -200);
        viewer.TotalDistance_txt = Text("LogDistance", r, "", 0, -250);
        viewer.Loading_Object = Image("Loading", r).gameObject.Inactive();
        viewer.DrawCanvas = draw.gameObject;
        log.onClick.AddListener(viewer.CSV_Checker);
        log.onClick.AddListener(viewer.Get_CSV_File);

        var manager = Go("GameManager");
        manager.AddComponent<Manager>();
        manager.AddComponent<EndScript>().Set("result_Objects", results);
        manager.AddComponent<EyeLoger>();
        var gazeplot = Canvas("GazePlotCanvas", 4, false);
        var view = manager.AddComponent<GazeView>();
        view.FileName_txt = Tmp("Date", r, "", 100, 400);
        view.TotalDistance_txt = Tmp("Distance", r, "", 100, 350);
        view.PlayerName_txt = Tmp("PlayerName", r, "", 100, 450);
        view.Set("Date_Propaty", Tmp("DateLabel", r, "", -100, 400)).Set("Distance_Propaty", Tmp("DistanceLabel", r, "", -100, 350))
            .Set("User_Propaty", Tmp("PlayerLabel", r, "", -100, 450));
        view.image_canvas = Canvas("HeatMapCanvas", 6, false).gameObject;
        view.gazeprot_canvas = gazeplot.gameObject;
        view.camera = camera;

        var chartCanvas = Canvas("HeartRateCanvas", 2, false);
        var heart = Go("HeartRate");
        heart.AddComponent<SerialHandler>().Set("portName", Environment.GetEnvironmentVariable("EYEMOT_HEARTRATE_PORT"));
        heart.AddComponent<Heartbeat_TrendDisplayer>().Set("image_Background", Image("ChartBackground", chartCanvas.transform, 700, 300))
            .Set("lineChart", Ui("LineChart", chartCanvas.transform, 700, 300).AddComponent<LineChart>());
        heart.AddComponent<Heartbeat_Trend_DomainService>();

        Go("SwitchBox").AddComponent<SwitchBoxUsage>();
        Go("Localize").AddComponent<Localize>();
        Capture();
        GazeDisplay();
        GazeTrace(null);

        // Dressing: the sky around the shooter, planes, a jet, lights and confetti.
        Go("Sky").AddComponent<CopyTransformv2>();
        Go("Clouds").At(0, 30, 40).AddComponent<CloudRotation>();
        Plane<AddF_plane>("Plane", -55, 15, 90);
        Plane<AddF_plane_left>("PlaneLeft", 55, 12, -90);
        var plane2 = Go("Plane2").At(50, 20, 70).Scaled(1, 1, 1);
        plane2.transform.rotation = Quaternion.Euler(0, -90, 0);
        plane2.AddComponent<Rigidbody>().useGravity = false;
        plane2.AddComponent<AddF_plane2>();
        var jet = Go("Jet").At(-20, 25, 60);
        jet.Audio("jet");
        jet.AddComponent<LookAtShooter>();
        jet.AddComponent<Jet_SE>().SE = Clip("jet");
        Go("Candle").At(-10, -5, 10).AddComponent<Light>().gameObject.AddComponent<CandleLight>();
        var spot = Go("SpotLight").At(0, 20, 10);
        spot.AddComponent<Light>();
        spot.AddComponent<CycleCookiesTimer>().cookies = new[] { new Cubemap { name = "CookieA" }, new Cubemap { name = "CookieB" } };
        var confetti = Go("Confetti").At(0, 12, 10);
        confetti.AddComponent<ParticleSystem>();
        confetti.Audio("confetti");
        var timer = confetti.AddComponent<TriggerParticlesTimer>();
        timer.delay = 1;
        timer.interval = 5;
    }

    /// <summary>A result button: MainGameBtn_Manager picks its listener by the name and fills the slider.</summary>
    static GameObject ResultButton(string name, Transform parent, float x)
    {
        var b = Button(name, parent, null, x, -450);
        Slider("Slider", b.transform, 0, 1, false);
        return b.gameObject.AddComponent<MainGameBtn_Manager>().gameObject;
    }

    static void Plane<T>(string name, float x, float y, float turn) where T : Component
    {
        var plane = Go(name).At(x, y, 60);
        plane.transform.rotation = Quaternion.Euler(0, turn, 0);
        plane.AddComponent<Rigidbody>().useGravity = false;
        plane.AddComponent<T>().Set("propera", Go("Propeller", plane.transform));
    }

    /// <summary>The target prefab of one TargetType: the child path is where BalloonMovementLocus looks.</summary>
    static GameObject Target(string path)
    {
        var root = Go("Balloon");
        root.AddComponent<MeshRenderer>();
        root.AddComponent<Rigidbody>().useGravity = false;
        root.AddComponent<SphereCollider>();
        root.AddComponent<ball_F>().ball = root;
        root.AddComponent<Target_Manager>();
        root.AddComponent<BalloonMovementLocus>().ThisColor = Color.red;
        var body = root.transform;
        foreach (var part in path.Split('/')) body = Go(part, body).transform;
        body.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = "Balloon", color = Color.red };
        body.gameObject.AddComponent<IsRendererEnabled>();
        body.gameObject.AddComponent<MaterialChangeSample>();
        return Prefab(root);
    }

    // ---- 2: assessment ----

    static void Assessment()
    {
        var (se, _) = Common();
        MainCamera(null, 0, 0, -13);
        var canvas = Canvas("GameCanvas", 0);
        var shown = new[] { ResultButton("TitleBtn", canvas.transform, -150), ResultButton("ExitBtn", canvas.transform, 150) };
        var manager = Go("GameManager");
        manager.AddComponent<Manager>();
        manager.AddComponent<EndScript>().Set("result_Objects", shown);
        Material Colour(string name, Color c) => new Material(Shader.Find("Standard")) { name = name, color = c };
        var clear = Colour("BalloonClear", new Color(1, 1, 1, 0));
        var target = Go("AssessmentTarget").Tagged("Target");
        target.AddComponent<SphereCollider>();
        target.AddComponent<Target_Manager>();
        var body = Go("balloon main", target.transform).Tagged("Target");
        body.AddComponent<MeshRenderer>().sharedMaterial = clear;
        var det = Go("Det");
        det.AddComponent<ParticleSystem>();
        var create = manager.AddComponent<TargetCreate_assessment>();
        create.balloon_ClearMaterial = clear;
        create.target_original_red = Prefab(target);
        create.red = Colour("Red", Color.red);
        create.green = Colour("Green", Color.green);
        create.blue = Colour("Blue", Color.blue);
        create.Det = Prefab(det);
    }

    // ---- 3 and 5: the cube wall, hard and easy layouts ----

    /// <summary>A body that stays where it is until a script lets it fall.</summary>
    static GameObject Held(GameObject g)
    {
        var body = g.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.isKinematic = true;
        return g;
    }

    static GameObject Block(string name, float w, float h, bool cylinder)
    {
        var g = Held(Go(name).Tagged("Cube").Scaled(w, h, 0.5f));
        g.AddComponent<BoxCollider>();
        g.AddComponent<MeshRenderer>();
        if (cylinder)
        {
            g.AddComponent<HingeJoint>();
            g.AddComponent<Cubes_manager>();
        }
        return g;
    }

    static GameObject Wall(string name, float x, float y, float w, float h)
    {
        var g = Held(Go(name).At(x, y, 0).Scaled(w, h, 1));
        g.AddComponent<BoxCollider>();
        return g;
    }

    static GameObject Gobj()
    {
        var g = Held(Go("Gobj").At(100, 100, 100));
        g.AddComponent<MeshRenderer>();
        return g;
    }

    static void Hard()
    {
        var (se, _) = Common();
        MainCamera(null, 19.2f, -2.8f, -20);
        var manager = Go("GameManager");
        manager.AddComponent<Manager>();
        manager.Audio("break");
        var hit = manager.AddComponent<MouseHit_Hard>();
        hit.original = Prefab(Block("Cube_hard", 0.8f, 0.6f, false));
        hit.original_cyl = Prefab(Block("Cube_cylin_hard", 0.8f, 0.6f, true));
        hit.SE = Clip("break");
        hit.wall1 = Wall("Wall1", 9, -2.8f, 0.5f, 10);
        hit.wall2 = Wall("Wall2", 29.4f, -2.8f, 0.5f, 10);
        hit.wall3 = Wall("Wall3", 19.2f, -8, 21, 0.5f);
        hit.Gobj = Gobj();
        var canvas = Canvas("GameCanvas", 0);
        hit.text = Text("Message", canvas.transform, "ブロックを見てくずそう").gameObject;
        manager.AddComponent<UnderCube_move>();
        var restart = canvas.gameObject.AddComponent<Restart_button>();
        canvas.gameObject.Audio("decide");
        restart.SE = Clip("decide");
        Button("RestartButton", canvas.transform, restart.Restart, -300, -450);
        Button("TitleButton", canvas.transform, restart.Title, 0, -450);
        Button("EndButton", canvas.transform, restart.End, 300, -450);
    }

    static void CubeWallEasy()
    {
        var (se, _) = Common();
        MainCamera(null, 19.1f, -2.2f, -15);
        // The templates stand in the scene at the origin, out of view; MouseHit_easy leaves them out of its count.
        var cube = Block("Cube_easy", 2, 1.7f, false);
        var cylinder = Block("Cube_cylin_easy", 2, 1.7f, true);
        var manager = Go("GameManager");
        manager.AddComponent<Manager>();
        manager.Audio("break");
        var hit = manager.AddComponent<MouseHit_easy>();
        hit.original = cube;
        hit.original_cyl = cylinder;
        hit.SE = Clip("break");
        hit.wall1 = Wall("Wall1", 9.2f, -2.2f, 0.5f, 10);
        hit.wall2 = Wall("Wall2", 29, -2.2f, 0.5f, 10);
        hit.wall3 = Wall("Wall3", 19.1f, -7, 21, 0.5f);
        hit.Gobj = Gobj();
        hit.text = Text("Message", Canvas("GameCanvas", 0).transform, "ブロックを見てくずそう").gameObject;
        manager.AddComponent<UnderCube_move>();
        Go("SwitchProbe").AddComponent<Sample_SerialComunicate>();
    }

    // ---- 4: the eye-position check ----

    static void PositionCheck()
    {
        var (se, gaze) = Common();
        MainCamera(null, 0, 0, -10);
        var canvas = Canvas("PositionCanvas", 0);
        var t = canvas.transform;
        var body = Go("Body");
        var face = Go("Face", body.transform).At(0, 12.5f, 0);
        var eye = Go("Eye", body.transform).At(0, 12.5f, 0.2f);
        Image XYZ(string name, float y) => Image(name, t, 400, y).gameObject.Inactive().GetComponent<Image>();
        var pm = Go("PositionManager").AddComponent<EP_PositionManager>();
        pm.Set("correctSE", Go("CorrectSE").Audio("correct")).Set("eyeDistLineRectTransform", Ui("EyeDistLine", t, 0, 300).transform)
            .Set("text", Tmp("EyeText", t, "", 0, 450)).Set("faceObject", face).Set("bodyObject", body).Set("eyeObject", eye)
            .Set("laptopObject", Go("Laptop").At(0, -1, -5)).Set("distanceObjct", Go("Distance"))
            .Set("XdistanceObject", Go("XDistance")).Set("YdistanceObject", Go("YDistance"))
            .Set("xDistText", Tmp("XDistText", t, "", -400, 200)).Set("xAngText", Tmp("XAngText", t, "", -400, 150))
            .Set("yDistText", Tmp("YDistText", t, "", -400, 100)).Set("zDistText", Tmp("ZDistText", t, "", -400, 50))
            .Set("zPosSlider", Slider("ZPosSlider", t, 0, 10, false, 0, 50)).Set("xPosSlider", Slider("XPosSlider", t, -5, 5, false, 0, 200))
            .Set("xAngSlider", Slider("XAngSlider", t, -180, 180, false, 0, 150))
            .Set("zPosToggle", Toggle("ZPosToggle", t, 200, 50)).Set("xPosToggle", Toggle("XPosToggle", t, 200, 200))
            .Set("xAngToggle", Toggle("XAngToggle", t, 200, 150))
            .Set("xCorrectImage", XYZ("XCorrect", 200)).Set("yCorrectImage", XYZ("YCorrect", 100)).Set("zCorrectImage", XYZ("ZCorrect", 50));
        pm.gameObject.AddComponent<EP_KeyConfig>().Set("selectSE", se).Set("gazeBtn", gaze)
            .Set("exitBtn", Button("ExitButton", t, null, 300, -450)).Set("backBtn", Button("BackButton", t, null, -300, -450));
    }

    // ---- 6 to 8: the image slider and the GUI-animation demos ----

    static void ImageSliderScene()
    {
        Common();
        MainCamera(null, 0, 0, -10);
        var canvas = Canvas("ImageSlider", 0);
        canvas.gameObject.AddComponent<ImageSliderApplication>().Set("ItemImage_Sprite", Many(3, i => Sprite("photo" + i, 800, 450)));
        var images = Ui("Images", canvas.transform);
        ((RectTransform)images.transform).sizeDelta = new Vector2(800, 450);
        var item = Prefab(Ui("ImageItem", null));
        item.AddComponent<Image>();
        images.AddComponent<ImageGeneration>().Set("prefab_ImageItme", item);
        var button = Prefab(Ui("SelectButton", null));
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        Ui("Buttons", canvas.transform).AddComponent<ButtonGeneration>().Set("prefab_Button", button);
    }

    static void Demo00()
    {
        Demo01();
        Go("Demo00").AddComponent<GA_FREE_Demo00>();
    }

    static void Demo01()
    {
        Common();
        MainCamera(null, 0, 0, -10);
        Go("GUIAnimSystemFREE").AddComponent<GUIAnimSystemFREE>();
        Text("Title", Image("Panel (Middle Center)", Canvas("Canvas", 0).transform).transform, "GUI Animator FREE");
    }
}
