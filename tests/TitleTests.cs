/*
 * Checks the title's buttons, Escape, the licence agreement, the folders and shortcut made at
 * start, and mode choice by dwell, judging each step by the active scene name, Host.HasQuit and
 * the static Manager values. Tests that need a fresh title call game.Restart, optionally into
 * another scene or without the licence accepted.
 */
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Title and Escape, the licence agreement, the save folders, the mode choice by dwell.
public class TitleTests
{
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void TitleButtonsStartTheRoundOrQuit()
    {
        using (var game = new Game())
        {
            // Entering the logo writes the cursor message to the log; StartButton loads EasyScene.
            game.Run("enter TitleLogo", "click StartButton", "wait 0.1");
            Assert.Contains("The cursor entered the selectable UI element.", game.Log);
            Assert.Equal("EasyScene", Scene);
            game.Restart();
            game.Run("click CubeWallButton");
            Assert.Equal("HardScene", Scene);
            game.Restart();
            game.Run("click ExitButton");
            Assert.True(Host.HasQuit);
        }
    }

    [Fact]
    public void EscapeReturnsToTheTitleFromAGameAndQuitsOnTheTitle()
    {
        using (var game = new Game())
        {
            // Escape in a game returns to the title without quitting; a second Escape on the title
            // quits.
            game.Run("click StartButton", "wait 0.1", "key Escape", "wait 0.1");
            Assert.Equal("TitleScene", Scene);
            Assert.False(Host.HasQuit);
            game.Run("key Escape");
            Assert.True(Host.HasQuit);
        }
    }

    [Fact]
    public void PositionCheckBackAndEscapeLoadTheTitleAndExitQuits()
    {
        using (var game = new Game("PositionCheckScene"))
        {
            Assert.Equal("PositionCheckScene", Scene);
            // Back and Escape both lead to the title; ExitButton quits.
            game.Run("click PositionCanvas/BackButton", "wait 0.1");
            Assert.Equal("TitleScene", Scene);
            game.Run("click PositionCheckButton", "wait 0.1", "key Escape", "wait 0.1");
            Assert.Equal("TitleScene", Scene);
            game.Run("click PositionCheckButton", "wait 0.1", "click PositionCanvas/ExitButton");
            Assert.True(Host.HasQuit);
        }
    }

    [Fact]
    public void LicenceShowsUntilYesAndStaysHiddenAfterwards()
    {
        // With accept: false the game starts with the licence not yet accepted, so its canvas is
        // up and the documents folder already exists.
        using (var game = new Game(accept: false))
        {
            Assert.True(game.Get<Canvas>("LicenceCanvas").enabled);
            Assert.True(Directory.Exists(game.Documents));
            // While the licence shows, StartButton leaves the title in place.
            game.Run("click StartButton");
            Assert.Equal("TitleScene", Scene);
            game.Run("click YesButton");
            Assert.False(game.Get<Canvas>("LicenceCanvas").enabled);
            // Yes writes LicenceAccept.txt: OK on the first line and one line each for the date,
            // user name, host and machine details.
            var lines = File.ReadAllLines(Path.Combine(game.Data, "StreamingAssets", "LicenceAccept.txt"));
            Assert.Equal("OK", lines[0]);
            foreach (var key in new[] { "Date:", "UserName:", "Host:", "OS:", "CPU:", "GPU:", "Memory:" })
                Assert.Contains(lines, l => l.StartsWith(key));
            // After a restart the OK file keeps the licence hidden.
            game.Restart(accept: false);
            Assert.False(game.Get<Canvas>("LicenceCanvas").enabled);
        }
    }

    [Fact]
    public void LicenceNoWritesNoAndQuitsAndAFileWithoutOkShowsItAgain()
    {
        using (var game = new Game(accept: false))
        {
            game.Run("click NoButton");
            Assert.True(Host.HasQuit);
            // No writes only "No", so the next start shows the licence again.
            Assert.Equal("No", File.ReadAllText(Path.Combine(game.Data, "StreamingAssets", "LicenceAccept.txt")).Trim());
            game.Restart(accept: false);
            Assert.True(game.Get<Canvas>("LicenceCanvas").enabled);
        }
    }

    [Fact]
    public void SaveFoldersAndTheShiftJisDesktopShortcutAreMade()
    {
        using (var game = new Game())
        {
            Assert.True(Directory.Exists(Path.Combine(game.Documents, "SYSTEM")));
            Assert.True(Directory.Exists(Path.Combine(game.Documents, "YOUR_RESOUCES")));
            var url = Path.Combine(Game.Home, "Desktop", "EyeMoT_設定", "00_設定_風船わり.url");
            // The shortcut file is read as Shift JIS, the encoding it is checked in.
            var text = File.ReadAllText(url, Encoding.GetEncoding("shift_jis"));
            Assert.StartsWith("[InternetShortcut]", text);
            Assert.Contains("URL=file:///" + Game.Home + "/EYEMOT_SYSTEM/EYEMOT3DG00/", text);
        }
    }

    [Theory]
    [InlineData("EasyButton", "Easy", "かんたん", "EasyScene")]
    [InlineData("NormalButton", "Normal", "ふつう", "EasyScene")]
    [InlineData("HardButton", "Hard", "むずかしい", "EasyScene")]
    [InlineData("PracticeButton", "Practice", "れんしゅう", "EasyScene")]
    [InlineData("AssessmentButton", "Assessment", null, "AssessmentScene")]
    public void OneSecondOfGazeOnAModeButtonChoosesIt(string button, string level, string label, string scene)
    {
        using (var game = new Game())
        {
            // After 0.6 s of the 1 s dwell the scene is unchanged and the button's slider shows
            // 0.5 to 0.6. Another 0.5 s, 1.1 s in all, passes the second and loads the mode's
            // scene.
            game.Run("enter " + button, "wait 0.6");
            Assert.Equal("TitleScene", Scene);
            // The assessment row has no label, so its slider and mode text are not checked.
            if (label != null) Assert.InRange(game.Get<UnityEngine.UI.Slider>(button + "/Slider").value, 0.5f, 0.6f);
            game.Run("wait 0.5");
            Assert.Equal(scene, Scene);
            Assert.Equal(level, Manager.Game_level);
            if (label != null) Assert.Equal(label, Localize.Mode_Text);
        }
    }

    [Fact]
    public void LeavingBeforeOneSecondStartsTheDwellAgain()
    {
        using (var game = new Game())
        {
            // Leaving at 0.8 s resets the slider to 0. A new 0.6 s then does not choose the mode,
            // though 0.8 + 0.6 would have passed 1 s had the progress been kept.
            game.Run("enter EasyButton", "wait 0.8", "leave EasyButton", "wait 0.1");
            Assert.Equal(0f, game.Get<UnityEngine.UI.Slider>("EasyButton/Slider").value);
            game.Run("enter EasyButton", "wait 0.6");
            Assert.Equal("TitleScene", Scene);
        }
    }

    [Fact]
    public void OtherDwellButtonsDemoExitAndAssessmentStart()
    {
        using (var game = new Game())
        {
            // Demo starts at 0 and becomes 1, with the level drawn from Easy, Normal and Hard.
            Assert.Equal(0, Manager.Demo_flag);
            game.Run("enter DemoButton", "wait 1.1");
            Assert.Equal("EasyScene", Scene);
            Assert.Equal(1, Manager.Demo_flag);
            Assert.Contains(Manager.Game_level, new[] { "Easy", "Normal", "Hard" });
            game.Run("enter TitleEyeButton", "wait 1.1");
            Assert.Equal("TitleScene", Scene);
            // The assessment start button opens AssessmentScene at Hard.
            game.Run("click AssessmentStartButton");
            Assert.Equal("AssessmentScene", Scene);
            Assert.Equal("Hard", Manager.Game_level);
            game.Restart();
            // Exit by dwell quits.
            game.Run("enter ExitEyeButton", "wait 1.1");
            Assert.True(Host.HasQuit);
        }
    }

    [Fact]
    public void RestartButtonsOfTheCubeWall()
    {
        // The cube wall scene is opened directly: Restart leads to EasyScene, Title to the title,
        // End quits.
        using (var game = new Game("HardScene"))
        {
            game.Run("click RestartButton");
            Assert.Equal("EasyScene", Scene);
            game.Restart("HardScene");
            game.Run("click TitleButton");
            Assert.Equal("TitleScene", Scene);
            game.Restart("HardScene");
            game.Run("click EndButton");
            Assert.True(Host.HasQuit);
        }
    }
}
