/*
 * Covers smaller features: the image slider's layout and slide, the screenshot and its shutter,
 * the update reminder read from a local web root, and the switch box enabled by an environment
 * variable. It also covers the switch probe on a pseudo-terminal named COM5, the GUI animation
 * demo's timing, and the title scene's decoration. Environment variables are cleared in finally so
 * the following tests start without them.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Image slider, screenshot, update check, switch box, GUI demo, scene dressing.
public class ExtrasTests
{
    /// <summary>
    /// Reads the element's anchored position, the offset from its anchors, not its world position.
    /// </summary>
    static Vector2 At(Game game, string path) => game.Find(path).GetComponent<RectTransform>().anchoredPosition;

    [Fact]
    public void TheImageSliderLaysOutAndSlidesTheChosenImageIn()
    {
        using (var game = new Game("ImageSliderScene"))
        {
            game.Run("wait 0.6");
            // After 0.6 seconds the items sit 800 apart from 0, and the buttons sit 75 apart
            // around 0.
            Assert.Equal(new[] { 0f, 800, 1600 }, Enumerable.Range(0, 3).Select(i => At(game, $"ImageItem(Clone)[{i}]").x));
            Assert.Equal(new[] { -75f, 0, 75 }, Enumerable.Range(0, 3).Select(i => At(game, $"SelectButton(Clone)[{i}]").x));
            // 0.24 seconds after item 2 is chosen it lies between 400 and 1200, so the slide is
            // still in progress.
            game.Run("click SelectButton(Clone)[2]", "wait 0.24");
            Assert.InRange(At(game, "ImageItem(Clone)[2]").x, 400, 1200);
            game.Run("click SelectButton(Clone)[1]", "wait 0.3");
            // After both clicks item 2 is at 0, and only button 2 is fully opaque while the others
            // are at 0.3.
            Assert.Equal(new[] { -1600f, -800, 0 }, Enumerable.Range(0, 3).Select(i => At(game, $"ImageItem(Clone)[{i}]").x));
            Assert.Equal(new[] { 0.3f, 0.3f, 1 }, Enumerable.Range(0, 3).Select(i => game.Get<Image>($"SelectButton(Clone)[{i}]").color.a));
            // Set_Active with False disables the slider's Canvas.
            game.Run("call ImageSlider ImageSliderApplication.Set_Active False");
            Assert.False(game.Get<Canvas>("ImageSlider").enabled);
        }
    }

    [Fact]
    public void AScreenshotIsSavedWithAShortShutterByTheOneCaptureObject()
    {
        using (var game = new Game())
        {
            // The shutter shows by 0.02 seconds and is off by 0.24.
            game.Run("click ScreenShotButton", "wait 0.02");
            Assert.True(game.Get<Image>("Shutter").enabled);
            game.Run("wait 0.22");
            Assert.False(game.Get<Image>("Shutter").enabled);
            var shot = Directory.GetFiles(Path.Combine(game.Root, "YOUR_RECORD", "ScreenShot")).Single();
            // The name is fourteen digits followed by .png, and the saved image is 1080 high.
            Assert.Matches(@"\d{14}\.png$", shot);
            using (var image = System.Drawing.Image.FromFile(shot)) Assert.Equal(1080, image.Height);
            game.Run("click StartButton", "wait 0.1");
            // Entering the round leaves exactly one object with a Capture component.
            Assert.Single(Host.Objects(), g => g.GetComponent<Capture>() != null);
            // The test waits a second before the second shot and expects two files afterwards.
            Thread.Sleep(1000);
            game.Run("click ScreenShotButton", "wait 0.1");
            Assert.Equal(2, Directory.GetFiles(Path.Combine(game.Root, "YOUR_RECORD", "ScreenShot")).Length);
        }
    }

    [Fact]
    public void TheUpdateReminderComparesTheVersionPartByPart()
    {
        // A temporary folder serves as the web root, with the version file at a host-named path
        // inside it.
        var web = Path.Combine(Path.GetTempPath(), "eyemot-web-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        var file = Path.Combine(web, "updates.example", "eyemot", "version", "3d_00.ver");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        Environment.SetEnvironmentVariable("EYEMOT_WEB_ROOT", web);
        try
        {
            using (var game = new Game())
            {
                // With 1.0.0 installed, as VersionText shows, 1.0.1 and 1.1 bring up the reminder
                // and link; an equal, older or missing file does not. Each case runs after a fresh
                // restart.
                foreach (var (version, shown) in new[] { ("1.0.1", true), ("1.0.0", false), ("0.9.9", false), (null, false), ("1.1", true) })
                {
                    if (version == null) File.Delete(file); else File.WriteAllText(file, version);
                    game.Restart();
                    game.Run("wait 0.1");
                    Assert.Equal(shown, game.Find("UpdateRemind").activeSelf);
                    Assert.Equal(shown, game.Find("LinkButton").activeSelf);
                }
                // The text holds the installed version and the last remote one on two lines.
                Assert.Equal("1.0.0\n1.1", game.Get<TMPro.TMP_Text>("VersionText").text);
                // The link button is expected to log an OpenURL line, and OK closes the reminder.
                game.Run("click LinkButton", "click OKButton");
                Assert.Contains("OpenURL: https://updates.example/download/eyemot-3d-game_00", game.Log);
                Assert.False(game.Find("UpdateRemind").activeSelf);
                // Leaving a round and returning to the title does not bring the reminder back.
                game.Run("click StartButton", "wait 0.1", "key Escape", "wait 0.1");
                Assert.False(game.Find("UpdateRemind").activeSelf);
            }
        }
        finally { Environment.SetEnvironmentVariable("EYEMOT_WEB_ROOT", null); }
    }

    [Fact]
    public void TheSwitchBoxIsPulsedWhileAttachedAndClosedOnLeaving()
    {
        // The instance is read again after each restart, since ResetStatics reruns static
        // initializers.
        var box = miyasuku.SwitchBox.Instance;
        using (var game = new Game())
        {
            game.Run("click StartButton", "wait 0.1");
            Assert.False(box.IsOpened);
            // The variable is set only after a round with the box closed, which shows that without
            // it the box stays shut.
            Environment.SetEnvironmentVariable("EYEMOT_SWITCHBOX", "1");
            try
            {
                game.Restart();
                box = miyasuku.SwitchBox.Instance;
                game.Run("click StartButton", "wait 0.1");
                Assert.True(box.IsOpened);
                // Each 0.1 seconds of the round adds ten output pulses.
                int before = box.OutputSwitchCount;
                game.Run("wait 0.1");
                Assert.Equal(before + 10, box.OutputSwitchCount);
                game.Run("key Escape", "wait 0.1");
                Assert.False(box.IsOpened);
                // A quit inside the round ends the scene too, and so closes the box.
                game.Run("click StartButton", "wait 0.1");
                Assert.True(box.IsOpened);
                game.Run("quit");
                Assert.False(box.IsOpened);
            }
            finally { Environment.SetEnvironmentVariable("EYEMOT_SWITCHBOX", null); }
        }
    }

    [Fact]
    public void TheSwitchProbeAsksComFiveAndLogsTheAnswer()
    {
        using (var game = new Game())
        using (var device = new Device("COM5", game.Root))
        {
            // Answers the probe on another thread so the game's read does not wait on the test;
            // Receive waits up to ten seconds.
            var answer = new Thread(() => { if (device.Receive(10000) == "areyouswich") device.Send("yes,1"); });
            answer.Start();
            game.Run("click CubeWallButton");
            Host.Run(() => SceneManager.LoadScene("CubeWallEasyScene"));
            game.Run("wait 0.1");
            answer.Join();
            // The game log is passed as the failure message so a mismatch shows what was logged.
            Assert.True(game.Log.Contains("yes,1"), game.Log);
        }
    }

    [Fact]
    public void TheGuiDemoMovesThePanelInAndOutThenLoadsTheNextDemo()
    {
        using (var game = new Game("GA FREE - Demo00 (960x600px)"))
        {
            Assert.False(GUIAnimSystemFREE.Instance.m_AutoAnimation);
            // The middle panel is still shown at 2.9 seconds, is hidden by 3.1, and the next demo
            // scene is active by 3.6.
            game.Run("wait 2.9");
            Assert.True(game.Find("Panel (Middle Center)").activeSelf);
            game.Run("wait 0.2");
            Assert.False(game.Find("Panel (Middle Center)").activeSelf);
            game.Run("wait 0.5");
            Assert.Equal("GA FREE - Demo01 (960x600px)", SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void SceneDressingMovesTurnsFlickersSwapsAndRemoves()
    {
        using (var game = new Game())
        {
            var stage = game.Get<MeshRenderer>("Stage").sharedMaterials[1].color;
            // The stage's second material takes one of three colours, any of which passes.
            Assert.Contains(stage, new[] { new Color(1, 0, 1), new Color(0, 1, 1), new Color(0, 0, 1) });
            Assert.Equal(new Vector2(10, 10), game.Get<RectTransform>("SampleImage").sizeDelta);
            var orbit = game.Find("OrbitBalloon").transform.position;
            var spin = game.Find("BalloonA").transform.rotation;
            // The cursor is hidden here and is expected to be visible again after 0.5 seconds.
            Cursor.visible = false;
            game.Run("wait 0.5");
            Assert.True(Cursor.visible);
            Assert.NotEqual(orbit, game.Find("OrbitBalloon").transform.position);
            // Rounded to two decimals, distance + 5 equals 8, so the orbiting balloon stays 3
            // units from (0, 0, 8).
            Assert.Equal(8, Vector3.Distance(game.Find("OrbitBalloon").transform.position, new Vector3(0, 0, 8)) + 5, 2);
            Assert.NotEqual(spin, game.Find("BalloonA").transform.rotation);
            game.Run("click StartButton", "wait 0.1");
            Assert.Equal(1, game.Get<AudioSource>("Jet").playCount);
            Assert.Equal(game.Find("ShooterObj").transform.position, game.Find("Sky").transform.position);
            var look = game.Find("Jet").transform.forward;
            // A dot product above 0.99 between the jet's forward and the direction to the shooter
            // means the jet faces the shooter.
            Assert.True(Vector3.Dot(look, (game.Find("ShooterObj").transform.position - game.Find("Jet").transform.position).normalized) > 0.99f);
            // The cookie name is kept to show that the spot light's cookie changes after 5.1
            // seconds in all.
            var cookie = game.Get<Light>("SpotLight").cookie.name;
            var green = game.Get<Light>("Candle").color.g;
            Assert.InRange(green, 0.7f, 1f);
            game.Run("wait 1");
            // Confetti plays once after 1 second and twice after 6.1, while the clouds have turned
            // to 3 degrees by the first check.
            Assert.Equal(1, game.Get<ParticleSystem>("Confetti").playCount);
            Assert.Equal(3f, game.Find("Clouds").transform.eulerAngles.y, 0);
            game.Run("wait 4.1");
            Assert.NotEqual(cookie, game.Get<Light>("SpotLight").cookie.name);
            game.Run("wait 1");
            Assert.Equal(2, game.Get<ParticleSystem>("Confetti").playCount);
            var plane = game.Find("Plane");
            Assert.True(plane.transform.position.x > -55);
            // Moved to (61, 15, 60), the plane is destroyed within 0.1 seconds and a PlaneLeft
            // object is left behind.
            plane.transform.position = new Vector3(61, 15, 60);
            game.Run("wait 0.1");
            Assert.True(plane == null);
            Assert.NotNull(Host.Objects().FirstOrDefault(g => g.name == "PlaneLeft"));
        }
    }
}
