/*
 * Checks the option screen against the per-player settings file and the static values in
 * Option_Manager, SaveGame and SettingRepository. Most tests click or set controls by name and
 * then read the profile CSV back through Settings, so each check sees what reached the disk and
 * not only the UI. Player switching, restarts and the general settings XML show what survives a
 * new start.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Per-player settings, the option switches, the general settings file.
public class OptionTests
{
    /// <summary>
    /// Reads YOUR_RESOURCES/Settings/&lt;profile&gt;_Settings.csv as key,value lines into a
    /// dictionary, keeping only the second field of each line. A line without a comma or a repeated
    /// key makes it throw.
    /// </summary>
    static Dictionary<string, string> Settings(Game game, string profile = "00_Guest") =>
        File.ReadAllLines(Path.Combine(game.Root, "YOUR_RESOURCES", "Settings", profile + "_Settings.csv"))
            .Select(l => l.Split(',')).ToDictionary(p => p[0], p => p[1]);

    [Fact]
    public void ArrowsChangeValuesInsideTheSliderRangeAndSaveThem()
    {
        using (var game = new Game())
        {
            // The guest profile starts with a pop dwell time of 1.
            Assert.Equal(1f, float.Parse(Settings(game)["Dwell_Time_Pop"]));
            game.Run("click OptionButton");
            // One 0.1 s step a press, up to the slider's 3.0 and down to its 0.5, text, slider and file agreeing.
            var presses = Enumerable.Range(1, 21).Select(k => ("Right", System.Math.Min(10 + k, 30)))
                .Concat(Enumerable.Range(1, 26).Select(k => ("Left", System.Math.Max(30 - k, 5))));
            // Right presses k = 1…21 expect min(10 + k, 30) tenths, so the 21st press stays at 30;
            // Left presses k = 1…26 expect max(30 − k, 5), so the 26th stays at 5. Each end is
            // pushed once past its limit, and counting in tenths keeps the expected steps whole
            // numbers.
            foreach (var (arrow, tenths) in presses)
            {
                game.Run("click DwellTimePop" + arrow);
                Assert.Equal((tenths / 10f).ToString("N1") + "s", game.Get<Text>("DwellTimePop").text);
                // Slider and file are compared to 4 decimal places, since tenths / 10f is not
                // exact in float.
                Assert.Equal(tenths / 10f, game.Get<Slider>("DwellTimePopSlider").value, 4);
                Assert.Equal(tenths / 10f, float.Parse(Settings(game)["Dwell_Time_Pop"]), 4);
            }
            // One left press each gives 4 balloons and size 1, the first saved under
            // CreateTargetNum_Pop.
            game.Run("click CreateNumPopLeft", "click BalloonSizeLeft");
            Assert.Equal("4", game.Get<Text>("CreateNumPop").text);
            Assert.Equal("4", Settings(game)["CreateTargetNum_Pop"]);
            Assert.Equal("1", game.Get<Text>("BalloonSize").text);
            // The slider is set to 180 and the right arrow leaves it there, so 180 is the top of
            // the game time range.
            game.Run("set GameTimePopSlider 180", "click GameTimePopRight");
            Assert.Equal("180s", game.Get<Text>("GameTimePop").text);
            Assert.Equal("180", Settings(game)["GameTime_Pop"]);
        }
    }

    [Fact]
    public void SliderMethodsKeepOneDecimalAndSave()
    {
        using (var game = new Game())
        {
            // 2.37 shows and saves as 2.3, not 2.4: the value is cut to one decimal rather than
            // rounded, and Option_Manager gets the same 2.3.
            game.Run("set DwellTimePopSlider 2.37");
            Assert.Equal("2.3s", game.Get<Text>("DwellTimePop").text);
            Assert.Equal("2.3", Settings(game)["Dwell_Time_Pop"]);
            Assert.Equal(2.3f, Option_Manager.Dwell_Time_Pop_num, 4);
        }
    }

    [Fact]
    public void TheDefaultsDialogResetsEverySetting()
    {
        using (var game = new Game())
        {
            game.Run("click OptionButton", "set DwellTimePopSlider 2.5", "click SingleButton", "click PuyoButton",
                "set AttentionState 3", "set DwellAttention 1", "click DefaultButton");
            Assert.True(game.Find("DefaultDialog").activeSelf);
            // Cancel hides the dialog and leaves the SingleButton choice, Appearance 1, in the
            // file.
            game.Run("click DefaultDialog/Cancel");
            Assert.False(game.Find("DefaultDialog").activeSelf);
            Assert.Equal("1", Settings(game)["Appearance"]);
            // OK writes the default of every changed key, including None and False for the two
            // attention settings.
            game.Run("click DefaultButton", "click DefaultDialog/OK");
            var saved = Settings(game);
            Assert.Equal("1", saved["Dwell_Time_Pop"]);
            Assert.Equal("0", saved["Appearance"]);
            Assert.Equal("0", saved["TargetType"]);
            Assert.Equal("None", saved["AttentionState"]);
            Assert.Equal("False", saved["DwellAttention"]);
            Assert.Equal("1.0s", game.Get<Text>("DwellTimePop").text);
            game.Run("wait 0.1");
            // One frame later the random button is white again and the appearance change flag is
            // cleared.
            Assert.Equal(Color.white, game.Get<Image>("RandomButton").color);
            Assert.False(Option_Manager.ValueChanged_for_Appearance);
        }
    }

    [Fact]
    public void APlayerChangeLoadsThatPlayersSettingsAndIsKeptForTheNextStart()
    {
        using (var game = new Game())
        {
            // A second profile is copied from the guest file with GameTime_Pop changed from 40 to
            // 75, so that value alone tells the two apart.
            var folder = Path.Combine(game.Root, "YOUR_RESOURCES", "Settings");
            File.WriteAllText(Path.Combine(folder, "01_MOMOTARO_Settings.csv"),
                File.ReadAllText(Path.Combine(folder, "00_Guest_Settings.csv")).Replace("GameTime_Pop,40", "GameTime_Pop,75"));
            Option_Manager.PlayerName = "01_MOMOTARO";
            Option_Manager.PlayerNumber = 1;
            // Setting the static player name and number and running a frame is enough for the
            // screen to load that profile.
            game.Run("wait 0.1");
            Assert.Equal(75f, Option_Manager.GameTime_Pop_num);
            Assert.Equal("75s", game.Get<Text>("GameTimePop").text);
            Assert.Equal("01_MOMOTARO", game.Get<TMPro.TextMeshProUGUI>("UserName").text);
            // The arrow press is saved to the current player's file only: 01_MOMOTARO gets 1.1
            // while the guest keeps 1.
            game.Run("click OptionButton", "click DwellTimePopRight");
            Assert.Equal(1.1f, float.Parse(Settings(game, "01_MOMOTARO")["Dwell_Time_Pop"]), 3);
            Assert.Equal(1f, float.Parse(Settings(game)["Dwell_Time_Pop"]));
            // After a restart the player and their 75 s game time are still in use.
            game.Restart();
            Assert.Equal("01_MOMOTARO", Option_Manager.PlayerName);
            Assert.Equal(75f, Option_Manager.GameTime_Pop_num);
        }
    }

    [Fact]
    public void TheDinoDwellTimeAndTheDifficultySliderAreKeptInTheProfileForTheNextStart()
    {
        using (var game = new Game())
        {
            // The difficulty is set by calling the slider handler directly with 3.
            game.Run("set DwellTimeDinoSlider 2.5", "call OptionCanvas Option_Manager.Update_Collision_Size_txt_for_Slider 3");
            Assert.Equal("3", Settings(game)["Difficulty"]);
            game.Restart();
            Assert.Equal(2.5f, Option_Manager.Dwell_Time_Dino_num);
            Assert.Equal(3f, Option_Manager.Collision_Size_num);
        }
    }

    [Fact]
    public void SaveProcessClassReadsBackWhatItWrote()
    {
        using (var game = new Game())
        {
            // Set_Values writes the two pairs, and a fresh Load of the guest profile reads them
            // back.
            SaveProcessClass.Set_Values(new[] { "TargetType", "Balloon_Mode" }, new[] { "3", "Fire" });
            SaveProcessClass.Load("00_Guest");
            Assert.Equal("3", SaveProcessClass.Get_UserData_Value("TargetType"));
            Assert.Equal("Fire", SaveProcessClass.Get_UserData_Value("Balloon_Mode"));
            // The file still has 28 keys, so setting existing keys adds no lines.
            Assert.Equal(28, Settings(game).Count);
        }
    }

    [Fact]
    public void SwitchesShowTheirStateAndSaveIt()
    {
        using (var game = new Game())
        {
            game.Run("click OptionButton", "click Tab2", "wait 0.1");
            Assert.False(game.Find("GamePanel").activeSelf);
            Assert.Equal("On", game.Get<Text>("Slider_2/State").text);
            // Setting Slider_2 to 0 saves BackMove as False in the profile and BackGround as false
            // in SaveGame; that key is loaded with true as its default, so a missing key would
            // fail.
            game.Run("set Slider_2 0");
            Assert.Equal("Off", game.Get<Text>("Slider_3/State").text);
            Assert.Equal("False", Settings(game)["BackMove"]);
            Assert.False(SaveGame.Load("BackGround", true));
            // Sliders and toggles are set in one run; the static flags Toggle_script.SwichMode and
            // the vibration flag follow their toggles.
            game.Run("set TextEnabled 0", "set SwichModeToggle true", "set BalloonHistory 1", "set ViberationSEToggle true");
            Assert.Equal("Off", game.Get<Text>("TextEnabled/State").text);
            Assert.Equal("False", Settings(game)["TextEnabled"]);
            Assert.True(Toggle_script.SwichMode);
            Assert.True(ViberationSE.GetViberationSEFlag());
            // A chosen button turns white and saves its value, here Appearance 1 and
            // PuyoRotateMode Front.
            game.Run("click Tab0", "wait 0.1", "click SingleButton", "click PuyoFrontButton");
            Assert.Equal(Color.white, game.Get<Image>("SingleButton").color);
            Assert.Equal("1", Settings(game)["Appearance"]);
            Assert.Equal(Color.white, game.Get<Image>("PuyoFrontButton").color);
            Assert.Equal("Front", Settings(game)["PuyoRotateMode"]);
            // With PointerView at 0 the cursor is hidden once the game starts.
            game.Run("click Tab1", "set PointerView 0", "click BackButton");
            Assert.True(game.Get<Canvas>("TitleCanvas").enabled);
            Assert.False(game.Get<Canvas>("OptionCanvas").enabled);
            game.Run("click StartButton", "wait 0.1");
            Assert.False(Cursor.visible);
        }
    }

    [Fact]
    public void GeneralSettingsFileIsWrittenWithDefaultsAndKeepsASavedSetting()
    {
        using (var game = new Game())
        {
            var xml = Path.Combine(game.Root, "YOUR_RESOURCES", "Settings", "GeneralSetting.xml");
            // The XML file exists right after start, with GazeTraceTime at its default, 3.
            Assert.True(File.Exists(xml));
            Assert.Equal("3", SettingRepository.Load(SettingRepository.GeneralSetting.GazeTraceTime));
            // A saved value survives a restart.
            SettingRepository.Save(SettingRepository.GeneralSetting.GazeTraceTime, "7");
            game.Restart();
            Assert.Equal("7", SettingRepository.Load(SettingRepository.GeneralSetting.GazeTraceTime));
            // With the file deleted, Load still answers the GazeView default, false.
            File.Delete(xml);
            Assert.Equal("false", SettingRepository.Load(SettingRepository.GeneralSetting.GazeView));
        }
    }
}
