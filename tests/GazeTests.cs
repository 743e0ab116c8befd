/*
 * Drives the game through the Game and Host helpers to check the gaze trace left behind the
 * pointer, the gaze marker switched with Z, the helper process whose replies appear in the log,
 * and the position-check scene that reads eye and head samples. Each test opens its own Game in a
 * using block and judges results by UI objects found by name, SaveGame keys and static fields. The
 * position tests feed messages either from a sample file named in an environment variable or
 * straight into EP_PositionManager.TobiiDataSepManage.
 */
using System;
using System.IO;
using System.Linq;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Gaze trace, gaze marker, the gaze helper, the eye-position check.
public class GazeTests
{
    /// <summary>
    /// Counts the children of GazeTraceCanvas, the trace segments. With a bucket name only children
    /// of exactly that name count; with null every child counts, so Segments(game) is the whole
    /// trace.
    /// </summary>
    static int Segments(Game game, string bucket = null) =>
        game.Find("GazeTraceCanvas").transform.Cast<Transform>().Count(t => bucket == null || t.name == bucket);

    static void Move(Game game, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            // Each frame puts the pointer on y 300 at x = 100 + 10 × (frameCount mod 50), so it
            // sweeps 100, 110 … 590 and jumps back to 100 every 50 frames. At frame 57, for
            // example, 57 mod 50 = 7 gives x 170. The moving pointer keeps new segments coming.
            Host.MousePosition = new Vector3(100 + 10 * (Time.frameCount % 50), 300, 0);
            Host.Frame();
        }
    }

    [Fact]
    public void TraceSegmentsFollowThePointerAndGoBucketByBucket()
    {
        using (var game = new Game())
        {
            // Trace time and width are set before the switch is turned on, and the wait comes
            // before any pointer movement.
            game.Run("click OptionButton", "set GazeTraceTime 1", "click GazeTraceEnableButton", "set GazeTraceWidth 8", "wait 0.7");
            Assert.Equal(1f, SaveGame.Load("gazeTraceTime_Key", 0f));
            Assert.Equal(8f, SaveGame.Load("gazeTraceWidth_Key", 0f));
            Assert.Equal("On", game.Get<Text>("GazeTraceEnable/State").text);
            Move(game, 30);
            // After 30 frames of movement the trace holds segments under both bucket names, "0"
            // and "1".
            Assert.True(Segments(game, "0") > 0 && Segments(game, "1") > 0);
            // The width setting of 8 reaches a segment as the height of its RectTransform.
            Assert.Equal(8f, game.Find("GazeTraceCanvas").transform.GetChild(0).GetComponent<RectTransform>().sizeDelta.y);
            Move(game, 26);
            // After 26 more frames every segment named "0" is gone while those named "1" remain,
            // so old segments leave a whole bucket at a time.
            Assert.Equal(0, Segments(game, "0"));
            Assert.True(Segments(game, "1") > 0);
            game.Run("click GazeTraceEnableButton", "wait 0.1");
            // Switching the trace off removes every segment, whatever its bucket.
            Assert.Equal(0, Segments(game));
        }
    }

    [Fact]
    public void TraceColoursAreLabelledInTheLanguageAndSaved()
    {
        using (var game = new Game())
        {
            game.Run("click OptionButton", "click GazeTraceColor", "wait 0.1");
            // The opened dropdown has one item per colour; the item at index 3 carries its label
            // in the current language and a magenta swatch.
            Assert.Equal(new Color(1, 0, 1), game.Get<Image>("Dropdown List/Item 3: むらさき/Item Colour").color);
            // Choosing index 6 saves 6 under gazeTraceColor_Key and sets the static
            // Option_Manager.GazeTrace_Color to blue.
            game.Run("set GazeTraceColor 6");
            Assert.Equal(6, SaveGame.Load("gazeTraceColor_Key", 0));
            Assert.Equal(Color.blue, Option_Manager.GazeTrace_Color);
            // After the language switch the caption reads "Blue" and the index is still 6, so
            // relabelling keeps the choice.
            game.Run("call Localize Localize.Langage_Switch");
            Assert.Equal("Blue", game.Get<TMPro.TMP_Dropdown>("GazeTraceColor").captionText.text);
            Assert.Equal(6, game.Get<TMPro.TMP_Dropdown>("GazeTraceColor").value);
        }
    }

    [Fact]
    public void TheMarkerFollowsTheGazeSwitchesWithZAndIsKept()
    {
        using (var game = new Game())
        {
            // Z turns the marker canvas on, and its icon sits at the pointer's screen position.
            game.Run("mouse 640 360", "key Z", "wait 0.1");
            Assert.True(game.Get<Canvas>("GazeDisplay").enabled);
            Assert.Equal(new Vector3(640, 360, 0), game.Find("GazeDisplay/GazeIcon").transform.position);
            // Picking GazeIcon1 and pressing Z again switches the marker off; the switch slider,
            // its label and the canvas all follow, and icon number 1 is saved.
            game.Run("click OptionButton", "click Tab1", "wait 0.1", "click GazeIcon1", "key Z", "wait 0.1");
            Assert.Equal(0f, game.Get<Slider>("GazeViewSwitch").value);
            Assert.Equal("OFF", game.Get<Text>("GazeViewState").text);
            Assert.False(game.Get<Canvas>("GazeDisplay").enabled);
            Assert.Equal(1, SaveGame.Load("GazeView_Sprite_Num", 0));
            game.Run("key Z", "click BackButton", "click StartButton", "wait 0.1");
            // Z turned the marker back on before the scene change. After the title-to-game load
            // exactly one object carries Gaze_Display, so the load does not duplicate it.
            Assert.Single(Host.Objects(), g => g.GetComponent<Gaze_Display>() != null);
            // After a restart the marker is on again and shows the saved icon's sprite.
            game.Restart();
            Assert.True(game.Get<Canvas>("GazeDisplay").enabled);
            Assert.Equal("gaze_ring", game.Get<Image>("GazeDisplay/GazeIcon").sprite.name);
        }
    }

    [Fact]
    public void TheHelperStartsOnceAndTheGazeButtonAndXSwitchMouseControl()
    {
        using (var game = new Game())
        {
            // The helper's process id is taken at start so it can be compared after the scene
            // change and after quit.
            int helper = EP_ExeAwake.cmdprocess.Id;
            Assert.True(game.WaitFor(() => game.Log.Contains("s:StartUp")));
            // Clicking GazeButton brings the answer "Yes!" into the log, shows the button white
            // and sets X_Push.
            game.Run("click GazeButton");
            Assert.True(game.WaitFor(() => game.Log.Contains("Yes!")));
            Assert.Equal(Color.white, game.Get<Image>("GazeButton").color);
            Assert.True(EP_ExeAwake.X_Push);
            // In the game scene X hands control back: the button is greyed to 0.3 and X_Push is
            // cleared.
            game.Run("click StartButton", "wait 0.1", "key X", "wait 0.5");
            Assert.Equal(new Color(0.3f, 0.3f, 0.3f), game.Get<Image>("GazeButton").color);
            Assert.False(EP_ExeAwake.X_Push);
            // The same id means the scene change did not start a second helper.
            Assert.Equal(helper, EP_ExeAwake.cmdprocess.Id);
            game.Run("quit");
            // Process.GetProcessById throws ArgumentException when no process has that id, so this
            // shows the helper is gone after quit; the static reference is cleared as well.
            Assert.Throws<ArgumentException>(() => System.Diagnostics.Process.GetProcessById(helper));
            Assert.Null(EP_ExeAwake.cmdprocess);
        }
    }

    [Fact]
    public void AStartUpLineThatComesJustBeforeAQuitLeavesNoError()
    {
        using (var game = new Game())
        {
            // "No!" (the answer to the first mouse_off) follows StartUp, so its reply is posted; the quit comes with no frame between.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => game.Log.Contains("No!"), 10000));
            game.Run("quit");
            // Quitting straight after the reply must leave no exception text in the log.
            Assert.DoesNotContain("Exception", game.Log);
        }
    }

    /// <summary>
    /// A block of two messages, each ending in '#', fields split by '@'. Eyes at x -30 and 30 with
    /// depth 550 are shown below as 0[cm] across and 55[cm] deep.
    /// </summary>
    const string Good = "EyeMoTMouse@EyePos@1@Valid@-30@4@550@Valid@30@4@550#EyeMoTMouse@HeadPos@1@Valid@0@4@550#";

    [Fact]
    public void ThePositionCheckShowsTheHelpersSamplesAndLogsThemOnQuit()
    {
        var samples = Path.GetTempFileName();
        File.WriteAllLines(samples, new[] { Good, "EyeMoTMouse@HeadRot@2@Valid@Valid@Valid@0.1@0.2@0.3#", "EyeMoTMouse@HeadRot@3@Valid@Valid@Valid@0.1@0.2@0.3#" });
        // The sample file is named through EYEMOT_HELPER_SAMPLES before the scene opens; the
        // finally clears the variable so later tests in the same process do not see it.
        Environment.SetEnvironmentVariable("EYEMOT_HELPER_SAMPLES", samples);
        try
        {
            using (var game = new Game("PositionCheckScene"))
            {
                // The marks appear only once a sample has been read, so the checks wait for
                // XCorrect first.
                Assert.True(game.WaitFor(() => game.Find("XCorrect").activeSelf));
                Assert.Equal("0[cm]", game.Get<TMPro.TMP_Text>("XDistText").text);
                Assert.Equal("55[cm]", game.Get<TMPro.TMP_Text>("ZDistText").text);
                Assert.Equal(5.5f, game.Get<Slider>("ZPosSlider").value);
                foreach (var mark in new[] { "XCorrect", "YCorrect", "ZCorrect" }) Assert.True(game.Find(mark).activeSelf);
                // The correct sound has played three times, matching the three marks.
                Assert.Equal(3, game.Get<AudioSource>("CorrectSE").playCount);
                Assert.True(game.WaitFor(() => game.Get<TMPro.TMP_Text>("XAngText").text == "17[°]"));
                game.Run("wait 0.2", "quit");
                Assert.DoesNotContain("Exception", game.Log);
                // Quit writes one EyePosData and one HeadPosData file under YOUR_RECORD; Single
                // fails on none or more than one.
                var eyes = Directory.GetFiles(Path.Combine(game.Root, "YOUR_RECORD"), "EyePosData_*.csv").Single();
                // Row 1, after the header, holds the eye message's fields after its kind name,
                // with '@' turned into commas.
                Assert.Equal("1,Valid,-30,4,550,Valid,30,4,550", File.ReadAllLines(eyes)[1]);
                var head = File.ReadAllLines(Directory.GetFiles(Path.Combine(game.Root, "YOUR_RECORD"), "HeadPosData_*.csv").Single());
                // The head position row carries the first rotation beside it after one empty
                // column, as validity and value pairs.
                Assert.Equal("1,Valid,0,4,550,,Valid,0.1,Valid,0.2,Valid,0.3", head[1]);
                // A rotation with no position beside it stays under the rotation headers.
                Assert.Equal(",,,,,,Valid,0.1,Valid,0.2,Valid,0.3", head[2]);
            }
        }
        finally { Environment.SetEnvironmentVariable("EYEMOT_HELPER_SAMPLES", null); }
    }

    [Fact]
    public void MessagesAreSplitIntoBlocksAndInvalidEyesOrUnknownKindsLeaveTheMarks()
    {
        using (var game = new Game("PositionCheckScene"))
        {
            var check = UnityEngine.Object.FindObjectOfType<EP_PositionManager>();
            check.EyeTrackerDeviceName("EYETRACKER4C");
            // Two blocks in one string are split at '#'; the Blink kind after the good block
            // leaves ZCorrect shown.
            check.TobiiDataSepManage(Good + "EyeMoTMouse@Blink@1@x#");
            game.Run("wait 0.1");
            Assert.True(game.Find("ZCorrect").activeSelf);
            // With the first eye invalid, the sample changes neither the mark nor the distance
            // text, though the other eye reports 900.
            check.TobiiDataSepManage("EyeMoTMouse@EyePos@2@Invalid@0@0@900@Valid@30@4@900");
            game.Run("wait 0.1");
            Assert.True(game.Find("ZCorrect").activeSelf);
            Assert.Equal("55[cm]", game.Get<TMPro.TMP_Text>("ZDistText").text);
            // Both eyes at 1220 give 122[cm] and hide ZCorrect.
            check.TobiiDataSepManage("EyeMoTMouse@EyePos@3@Valid@-30@4@1220@Valid@30@4@1220");
            game.Run("wait 0.1");
            Assert.False(game.Find("ZCorrect").activeSelf);
            Assert.Equal("122[cm]", game.Get<TMPro.TMP_Text>("ZDistText").text);
            // Eyes at x -10 and 50 hide XCorrect and show -2[cm]; with the depth back at 550
            // ZCorrect returns.
            check.TobiiDataSepManage("EyeMoTMouse@EyePos@4@Valid@-10@4@550@Valid@50@4@550");
            game.Run("wait 0.1");
            Assert.False(game.Find("XCorrect").activeSelf);
            Assert.Equal("-2[cm]", game.Get<TMPro.TMP_Text>("XDistText").text);
            Assert.True(game.Find("ZCorrect").activeSelf);
            // Heights of 20 and -20 give -34[°] and keep XCorrect hidden.
            check.TobiiDataSepManage("EyeMoTMouse@EyePos@5@Valid@-30@20@550@Valid@30@-20@550");
            game.Run("wait 0.1");
            Assert.Equal("-34[°]", game.Get<TMPro.TMP_Text>("XAngText").text);
            Assert.False(game.Find("XCorrect").activeSelf);
        }
    }
}
