/*
 * Plays balloon rounds through the title's dwell buttons and checks spawning, dwell popping,
 * replacement, the end of the round and what the round writes: the gaze log, the heat map,
 * recorded frames and drawn paths. Play starts each round with a 10 s game time, Balloons finds
 * live balloons by their clone name, and Pop aims the gaze at one balloon each frame until it is
 * destroyed. Statics on Manager, EndScript, SaveScore and Create_Target carry the round's state
 * and are read directly.
 */
using System.Collections.Generic;
using Bitmap = System.Drawing.Bitmap;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The balloon round in EasyScene.
public class RoundTests
{
    /// <summary>
    /// Only objects named "Balloon(Clone)" count. The list is a snapshot: a balloon destroyed later
    /// stays in it and compares equal to null.
    /// </summary>
    static List<GameObject> Balloons() => Host.Objects().Where(g => g.name == "Balloon(Clone)").ToList();

    /// <summary>A round of the level's button, with the given game time (the slider's own range).</summary>
    static void Play(Game game, string button = "EasyButton", string settings = null)
    {
        game.Run("set GameTimePopSlider 10");
        if (settings != null) game.Run("click OptionButton", settings, "click BackButton");
        // The 1.1 s wait covers the one-second dwell on the level button; the further 0.3 s comes
        // before any balloon is counted.
        game.Run("enter " + button, "wait 1.1", "wait 0.3");
    }

    /// <summary>The gaze rests on the balloon, following it, until it pops.</summary>
    static void Pop(Game game, GameObject balloon)
    {
        // Another balloon that drifts before it for the dwell time would pop too: only this one takes the gaze.
        foreach (var other in Balloons().Where(b => b != balloon)) other.GetComponent<Target_Manager>().enabled = false;
        // At most 200 frames; Unity's == reports a destroyed balloon as null, which ends the loop
        // early.
        for (int i = 0; i < 200 && balloon != null; i++)
        {
            game.Aim(balloon.transform.position);
            Host.Frame();
        }
        Assert.True(balloon == null);
    }

    [Fact]
    public void ARoundSpawnsBalloonsPopsOneByDwellAndEndsWithTheResult()
    {
        using (var game = new Game())
        {
            Play(game);
            Assert.Equal(5, Balloons().Count);
            Pop(game, Balloons()[0]);
            game.Run("wait 0.1");
            // The popped balloon is counted and replaced, so five remain and the result is not yet
            // shown.
            Assert.Equal("1", game.Get<Text>("KillNum").text);
            Assert.Equal(5, Balloons().Count);
            Assert.False(game.Find("Result").activeSelf);
            // The gaze rests 1 s at (1500, 800) and then stays at (300, 300) until the round ends,
            // so (300, 300) gathers the most samples and is the hottest spot.
            game.Run("mouse 1500 800", "wait 1", "mouse 300 300");
            Assert.True(game.WaitFor(() => Manager.Complete_flag == 1, 10));
            // The end timer stands at the 10 s game time within 0.1 s.
            Assert.InRange(EndScript.timer, 9.9f, 10.1f);
            game.Run("wait 0.1");
            // After one more frame the round is cleared, the score has ended and spawning has
            // stopped.
            Assert.True(Manager.ClearFlg && SaveScore.Game_End && !Create_Target.CreateBool);
            Assert.True(game.Find("Result").activeSelf && game.Find("RstBtn").activeSelf && game.Find("ExitBtn").activeSelf);
            Assert.Equal("Guest", game.Get<TMPro.TMP_Text>("PlayerName").text);
            Assert.Equal("なまえ", game.Get<TMPro.TMP_Text>("PlayerLabel").text);
            Assert.Equal("ひづけ", game.Get<TMPro.TMP_Text>("DateLabel").text);
            Assert.EndsWith(" px", game.Get<TMPro.TMP_Text>("Distance").text);
            // The round writes exactly one CSV in log/Guest.
            var csv = Directory.GetFiles(Path.Combine(game.Data, "log", "Guest"), "*.csv").Single();
            var log = File.ReadAllLines(csv);
            var header = log[0].Split(',');
            // The header starts with 1920, 1080, the number of sample rows (lines after the
            // header) and 30; field 5 is the distance shown on screen without " px".
            Assert.Equal(new[] { "1920", "1080", (log.Length - 1).ToString(), "30" }, header.Take(4));
            Assert.Equal(game.Get<TMPro.TMP_Text>("Distance").text, header[5] + " px");
            Assert.Single(Directory.GetFiles(game.Root, "*EyeMoT3D_Game_00.csv"));
            Assert.True(game.Get<Canvas>("HeatmapOverlay").enabled);
            // The round's heat map is drawn beside its log and shown: hottest where the gaze rested longest.
            Assert.Equal(Path.GetFileNameWithoutExtension(csv) + "_HM", game.Get<Image>("HeatmapOverlay/HeatmapImage").sprite.name);
            using (var map = new Bitmap(Path.ChangeExtension(csv, null) + "_HM.png"))
            {
                // Rows are taken as 1079 − y, so gaze y 300 is pixel row 779 of the 1080-row
                // image; the longest rest must be pure red there.
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), map.GetPixel(300, 1079 - 300).ToArgb());
                var shorter = map.GetPixel(1500, 1079 - 800);
                // The 1 s spot is coloured but short of full red.
                Assert.True(shorter.A > 0 && shorter.R < 255);
                // No heat where no gaze came: the corner farthest from the samples (the popped balloon flew anywhere).
                var gaze = log.Skip(1).Select(l => l.Split(',')).Select(c => new Vector2(int.Parse(c[1]), int.Parse(c[2]))).ToList();
                // Picks the screen corner whose nearest sample is farthest away; if every sample
                // lay near (300, 300), (1919, 1079) would win. That pixel must be fully
                // transparent.
                var corner = new[] { new Vector2(0, 0), new Vector2(1919, 0), new Vector2(0, 1079), new Vector2(1919, 1079) }.OrderByDescending(c => gaze.Min(p => (p - c).magnitude)).First();
                Assert.Equal(0, map.GetPixel((int)corner.x, 1079 - (int)corner.y).A);
            }
            game.Run("enter TitleBtn", "wait 1.1");
            Assert.Equal("TitleScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            // Leaving for the title hides the overlay.
            Assert.False(game.Get<Canvas>("HeatmapOverlay").enabled);
        }
    }

    [Fact]
    public void ABalloonThatLeavesTheViewIsReplacedButNotCounted()
    {
        using (var game = new Game())
        {
            Play(game, "NormalButton");
            // At x 60 the balloon is out of view: it is destroyed, counted in destroy_count but
            // not in KillNum, and replaced.
            Balloons()[0].transform.position = new Vector3(60, 0, 5.46f);
            game.Run("wait 0.1");
            Assert.Equal(1, Manager.destroy_count);
            Assert.Equal("0", game.Get<Text>("KillNum").text);
            Assert.Equal(5, Balloons().Count);
            Pop(game, Balloons()[1]);
            game.Run("wait 0.1");
            Assert.Equal("1", game.Get<Text>("KillNum").text);
            // destroy_count now counts both the escaped balloon and the popped one.
            Assert.Equal(2, Manager.destroy_count);
        }
    }

    [Fact]
    public void AFarHardBalloonPopsThoughTheRayWallStandsBeforeIt()
    {
        using (var game = new Game())
        {
            Play(game, "HardButton");
            var far = Balloons().OrderByDescending(b => b.transform.position.z).First();
            // The farthest balloon must lie beyond z 20.
            Assert.True(far.transform.position.z > 20);
            // Pop follows it for 4 s at most, while it is still far behind the wall at z 5.46.
            Pop(game, far);
        }
    }

    [Fact]
    public void FixBalloonsInflateInTheirSlotAndAPoppedOneFreesIt()
    {
        using (var game = new Game())
        {
            game.Run("wait 0.1");
            var path = Path.Combine(game.Root, "YOUR_RESOURCES", "Settings", "00_Guest_Settings.csv");
            // The guest settings switch movement from Flow to Fix; the change is used after the
            // restart.
            File.WriteAllText(path, File.ReadAllText(path).Replace("targetMovement,Flow", "targetMovement,Fix"));
            game.Restart();
            Play(game, "HardButton");
            var first = Balloons();
            Assert.Equal(5, first.Count);
            // Fix balloons start kinematic and below full size, and reach scale 1 within a second.
            Assert.True(first.All(b => b.GetComponent<Rigidbody>().isKinematic && b.transform.localScale.x < 1));
            game.Run("wait 1");
            Assert.Equal(1f, first[0].transform.localScale.x);
            var spots = first.Select(b => b.transform.position).ToList();
            // The five balloons sit in five distinct places.
            Assert.Equal(5, spots.Distinct().Count());
            Pop(game, first[0]);
            game.Run("wait 0.1");
            // The four others keep their slots; the new one takes a free slot, the popped one's among them.
            var now = Balloons().Select(b => b.transform.position).ToList();
            Assert.Equal(5, now.Distinct().Count());
            // The positions of the four balloons that were not popped must all still be occupied.
            Assert.Subset(new System.Collections.Generic.HashSet<Vector3>(now), new System.Collections.Generic.HashSet<Vector3>(spots.Skip(1)));
        }
    }

    [Fact]
    public void InSingleModeEachBalloonsPathIsDrawnOnceAtTheEnd()
    {
        using (var game = new Game())
        {
            Play(game, "EasyButton", "click SingleButton");
            // Single mode keeps one balloon at a time and replaces it after a pop.
            Assert.Single(Balloons());
            Pop(game, Balloons()[0]);
            game.Run("wait 0.1");
            Assert.Single(Balloons());
            Assert.True(game.WaitFor(() => Manager.ClearFlg, 10));
            game.Run("wait 0.2");
            // 0.2 s after the clear no balloon is left.
            Assert.Empty(Balloons());
            var lines = game.Find("DrawCanvas").GetComponentsInChildren<LineRenderer>();
            // Two red lines with more than 10 points each; there are still two after 0.5 s, so the
            // paths are drawn once and not added again.
            Assert.Equal(2, lines.Length);
            Assert.True(lines.All(l => l.positionCount > 10 && l.startColor == Color.red));
            game.Run("wait 0.5");
            Assert.Equal(2, game.Find("DrawCanvas").GetComponentsInChildren<LineRenderer>().Length);
        }
    }

    [Fact]
    public void TheRoundIsRecordedOnlyWhenTheSwitchIsOn()
    {
        using (var game = new Game())
        {
            string record = Path.Combine(game.Root, "YOUR_RECORD", "Guest");
            // With RecordToggle off the round leaves no folder under YOUR_RECORD/Guest.
            Play(game, "EasyButton", "set RecordToggle false");
            Assert.True(game.WaitFor(() => Manager.ClearFlg, 10));
            Assert.Empty(Directory.GetDirectories(record));
            // Back on the title the toggle is turned on and the same Easy round is entered by
            // dwell.
            game.Run("click TitleBtn", "enter TitleBtn", "wait 1.1", "click OptionButton", "set RecordToggle true", "click BackButton", "enter EasyButton", "wait 1.5");
            Assert.True(game.WaitFor(() => Manager.ClearFlg, 10));
            var frames = Directory.GetFiles(Directory.GetDirectories(record).Single(), "*.png");
            // A 10 s round gives 9 to 11 frames, each 1920 pixels wide.
            Assert.InRange(frames.Length, 9, 11);
            using (var image = System.Drawing.Image.FromFile(frames[0])) Assert.Equal(1920, image.Width);
        }
    }

    [Fact]
    public void TheGazeDistanceIsTheSumOfItsSteps()
    {
        using (var game = new Game())
        {
            // The heat map recorder is started and stopped by hand here, outside any round.
            var heatmap = EyeMoT.Heatmap.HeatmapRenderer.Instance;
            heatmap.StartHeatmap("Guest");
            game.Run("wait 0.1", "mouse 300 400", "wait 0.1", "mouse 300 0", "wait 0.1");
            // StopHeatmap(true) returns the distance, 900 within 1, and the same value is field 5
            // of the log header.
            Assert.Equal(900f, heatmap.StopHeatmap(true), 1);
            var log = File.ReadAllLines(Directory.GetFiles(Path.Combine(game.Data, "log", "Guest"), "*.csv").Single());
            Assert.Equal("900", log[0].Split(',')[5]);
            // Row 8 is a sample taken while the pointer was at (300, 400).
            Assert.Contains(",300,400", log[8]);
        }
    }

    [Fact]
    public void BalloonsWearThePlayersPicturesOrTheDefault()
    {
        using (var game = new Game())
        {
            Play(game);
            // With no pictures in the player's folder, every balloon wears balloon_default.
            Assert.True(Balloons().All(b => b.transform.Find("balloon main").GetComponent<MeshRenderer>().material.mainTexture.name == "balloon_default"));
            var folder = Path.Combine(game.Root, "YOUR_RESOURCES", "Guest");
            // A 40×30 PNG goes into the guest's picture folder, and a text file with a .png name
            // goes into YOUR_RESOURCES.
            using (var bmp = new Bitmap(40, 30)) bmp.Save(Path.Combine(folder, "cat.png"));
            File.WriteAllText(Path.Combine(game.Root, "YOUR_RESOURCES", "notes.png"), "not a picture");
            // Going back to the title and entering Easy again puts the picture on every balloon,
            // and the unreadable file is logged as skipped.
            game.Run("enter TitleEyeButton", "wait 1.1", "enter EasyButton", "wait 1.1", "wait 0.3");
            Assert.True(Balloons().All(b => b.transform.Find("balloon main").GetComponent<MeshRenderer>().material.mainTexture.name == "cat.png"));
            Assert.Contains("skipped notes.png", game.Log);
        }
    }
}
