/*
 * Exercises peripherals and the result screen. The log viewer reads CSV logs and images under the
 * data folder, and its button hides when there are no logs. The heart-rate chart is fed from a
 * pseudo-terminal. Microphones are listed from an environment variable and the choice is saved
 * with SaveGame. A folder dialog is answered from another thread. Environment variables are set
 * before each Game starts and cleared in finally. Values read after game.Restart show what
 * survives a new start.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Forms = System.Windows.Forms;
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Bitmap = System.Drawing.Bitmap;

// Record switch and microphones, the log viewer, the heart-rate trend.
public class DeviceTests
{
    [Fact]
    public void TheLogViewerDrawsMissingImagesAndShowsOneOlderLogAClick()
    {
        using (var game = new Game())
        {
            // The viewer looks for logs under log/Guest in the data folder.
            var folder = Path.Combine(game.Data, "log", "Guest");
            Directory.CreateDirectory(folder);
            // Each log's first line holds width and height, two more numbers, the date and the
            // total distance, followed by three sample rows; the name ends in a stamp that orders
            // the logs by age.
            string Log(string name, string date, int distance)
            {
                File.WriteAllText(Path.Combine(folder, name + ".csv"), $"1920,1080,3,30,{date},{distance}\n0.02,100,100\n0.04,400,500\n0.06,800,500\n");
                return name;
            }
            var newest = Log("EyeMoT3D_Game_00_202603150900", "2026/03/15 09:00", 789);
            var old = Log("EyeMoT3D_Game_00_202601050900", "2026/01/05 09:00", 123);
            var young = Log("EyeMoT3D_Game_00_202602100900", "2026/02/10 09:00", 456);
            // Only the oldest log gets its own 10 by 10 images; the other two have none and must
            // be drawn by the viewer.
            using (var bmp = new Bitmap(10, 10)) { bmp.Save(Path.Combine(folder, old + "_HM.png")); bmp.Save(Path.Combine(folder, old + "_Line.png")); }
            var kept = File.ReadAllBytes(Path.Combine(folder, old + "_HM.png"));
            game.Run("click StartButton", "wait 0.1");
            game.Find("Result").SetActive(true);
            // Newest first; the newest (the round just played) is not shown, each click shows the next older.
            game.Run("wait 0.1", "click LogViewButton");
            // Loading runs over several frames, so the test waits up to 15 seconds for the date
            // text.
            Assert.True(game.WaitFor(() => game.Get<Text>("LogDate").text != "", 15));
            game.Run("wait 1");
            Assert.False(game.Find("Loading").activeSelf);
            Assert.True(game.Find("LogViewButton").activeSelf && game.Find("LogViewRightButton").activeSelf);
            // The middle log is shown first because the newest is skipped.
            Assert.Equal("Date: 2026/02/10 09:00", game.Get<Text>("LogDate").text);
            Assert.Equal("Total Distance: 456 px", game.Get<Text>("LogDistance").text);
            // Drawn images take the width and height from the log's first line, 1920 by 1080.
            Assert.Equal(1920, game.Get<Image>("HeatMapImage").sprite.texture.width);
            Assert.Equal(1080, game.Get<Image>("LineImage").sprite.texture.height);
            game.Run("click LogViewButton");
            // Once the oldest log is shown, no older one remains and the button hides.
            Assert.False(game.Find("LogViewButton").activeSelf);
            Assert.Equal("Date: 2026/01/05 09:00", game.Get<Text>("LogDate").text);
            Assert.Equal("Total Distance: 123 px", game.Get<Text>("LogDistance").text);
            // The oldest log's own 10-pixel image is loaded, and its file is left byte for byte as
            // written.
            Assert.Equal(10, game.Get<Image>("HeatMapImage").sprite.texture.width);
            Assert.Equal(kept, File.ReadAllBytes(Path.Combine(folder, old + "_HM.png")));
            // The newest log was never shown, yet its heat map was written to disk at the log's
            // width.
            using (var hm = new Bitmap(Path.Combine(folder, newest + "_HM.png"))) Assert.Equal(1920, hm.Width);
        }
    }

    [Fact]
    public void TheLogButtonHidesWithoutLogs()
    {
        using (var game = new Game())
        {
            game.Run("click StartButton", "wait 0.1");
            game.Find("Result").SetActive(true);
            game.Run("wait 0.1", "click LogViewButton", "wait 0.1");
            Assert.False(game.Find("LogViewButton").activeSelf);
            // Hidden, it starts no loading: the engine refuses a coroutine there.
            Assert.False(game.Find("Loading").activeSelf);
            // The assertion relies on the exact wording of the engine's log message.
            Assert.Contains("Coroutine couldn't be started because the game object 'LogViewButton' is inactive!", game.Log);
            // With an empty log folder, a direct call of CSV_Checker hides the button again.
            Directory.CreateDirectory(Path.Combine(game.Data, "log", "Guest"));
            game.Find("LogViewButton").SetActive(true);
            game.Run("call LogViewButton LogView_Manager.CSV_Checker");
            Assert.False(game.Find("LogViewButton").activeSelf);
        }
    }

    [Fact]
    public void SensorLinesArePlottedAndWrittenAndTheChartHidesWithoutTheSensor()
    {
        using (var game = new Game())
        {
            // Without a heart-rate port, the chart and its background are both hidden.
            game.Run("click StartButton", "wait 0.1");
            Assert.False(game.Find("LineChart").activeSelf);
            Assert.False(game.Get<Image>("ChartBackground").enabled);
        }
        using (var device = new Device("heartrate"))
        {
            Environment.SetEnvironmentVariable("EYEMOT_HEARTRATE_PORT", device.Port);
            try
            {
                using (var game = new Game())
                {
                    game.Run("click StartButton", "wait 0.1");
                    var chart = game.Get<XCharts.Runtime.LineChart>("LineChart");
                    Assert.True(chart.gameObject.activeSelf);
                    // Of the four lines, only "1,72,510" and "3,76,530" become points; the log is
                    // expected to contain an IndexOutOfRangeException.
                    foreach (var line in new[] { "1,72,510", "2,74", "bad", "3,76,530" }) device.Send(line);
                    Assert.True(game.WaitFor(() => chart.series[0].points.Count == 2, 5));
                    Assert.Equal(76, chart.series[0].points[1].data[1]);
                    Assert.Contains("IndexOutOfRangeException", game.Log);
                    // One trend file is written under YOUR_RECORD/Guest, with a TIME,BPM header
                    // and one row per accepted reading.
                    var csv = Directory.GetFiles(Path.Combine(game.Root, "YOUR_RECORD", "Guest"), "EyeMoT3D_Game_00_*_HeartBeatTrend.csv").Single();
                    var rows = File.ReadAllLines(csv);
                    Assert.Equal(new[] { "TIME", "BPM" }, rows[0].Split(','));
                    Assert.Equal(new[] { "72", "76" }, rows.Skip(1).Select(r => r.Split(',')[1]));
                    game.Run("key Escape", "wait 0.1");
                    // Escape leaves the round and turns heart-rate mode off.
                    Assert.False(SerialHandler.Get_HeartrateMode);
                }
            }
            finally { Environment.SetEnvironmentVariable("EYEMOT_HEARTRATE_PORT", null); }
        }
    }

    [Fact]
    public void MicrophonesThatStartAreListedTheChoiceIsKeptAndLoggedOnQuit()
    {
        // The variable lists the microphones the game sees; None comes first in the dropdown,
        // ahead of them.
        Environment.SetEnvironmentVariable("EYEMOT_MICROPHONES", "Mic A,Mic B");
        try
        {
            using (var game = new Game())
            {
                var mikes = game.Get<TMPro.TMP_Dropdown>("MikeDropdown");
                Assert.Equal(new[] { "None", "Mic A", "Mic B" }, mikes.options.Select(o => o.text));
                Assert.Equal("None", ARMM_Manager.ML.select_microphone);
                // Choosing index 2 saves Mic B under selectMike; the test also turns audio
                // recording on and screen recording off.
                game.Run("set MikeDropdown 2", "set AudioRecordToggle true", "set RecordToggle false");
                Assert.Equal("Mic B", SaveGame.Load("selectMike", "None"));
                Assert.True(AudioCreateAndMakeMovie.use_recording_flag);
                Assert.False(GameRecoder.Instance.canRecord);
                // Quit from the round: the device log is written there too, and the quit throws nothing.
                game.Run("click StartButton", "wait 0.1", "quit");
                Assert.DoesNotContain("Exception", game.Log);
                // Each listed microphone is written as name::44100 to Device_Error.csv in the
                // working folder.
                Assert.Equal(new[] { "Mic A::44100", "Mic B::44100" }, File.ReadAllLines(Path.Combine(game.Root, "Device_Error.csv")));
                // After a restart the dropdown still shows 2, but both toggles are off again.
                game.Restart();
                Assert.Equal(2, game.Get<TMPro.TMP_Dropdown>("MikeDropdown").value);
                Assert.False(game.Get<Toggle>("AudioRecordToggle").isOn);
                Assert.False(game.Get<Toggle>("RecordToggle").isOn);
                // With no microphones listed, only None is offered and the selection falls back to
                // None.
                Environment.SetEnvironmentVariable("EYEMOT_MICROPHONES", null);
                game.Restart();
                Assert.Single(game.Get<TMPro.TMP_Dropdown>("MikeDropdown").options);
                Assert.Equal("None", ARMM_Manager.ML.select_microphone);
            }
        }
        finally { Environment.SetEnvironmentVariable("EYEMOT_MICROPHONES", null); }
    }

    /// <summary>Chooses a folder in Mono's folder dialog once it shows (from another thread, as a user would).</summary>
    static Task PickFolder(string target) => Task.Run(() =>
    {
        // Polls for up to 20 seconds; OpenForms can change while it is being enumerated, so that
        // exception is caught and the next poll tries again.
        var clock = Stopwatch.StartNew();
        Forms.Form dialog = null;
        while (dialog == null && clock.ElapsedMilliseconds < 20000)
        {
            try { dialog = Forms.Application.OpenForms.Cast<Forms.Form>().FirstOrDefault(f => f.Text == "Browse For Folder" && f.IsHandleCreated && f.Visible); }
            catch (InvalidOperationException) { }
            Thread.Sleep(20);
        }
        // The tree and the button are handled on the dialog's own thread through Invoke.
        dialog.Invoke((Forms.MethodInvoker)(() =>
        {
            var tree = dialog.Controls.OfType<Forms.TreeView>().Single();
            var node = tree.Nodes[0];
            // Starting at the first root node, it expands each node and steps into the child whose
            // tag is the computer root, the target itself, or a parent folder of the target, until
            // it reaches the target.
            while ((string)node.Tag != target)
            {
                node.Expand();
                node = node.Nodes.Cast<Forms.TreeNode>().First(c => c.Tag is string t &&
                    (t == "MyComputer://" || t == target || target.StartsWith(t.TrimEnd('/') + "/")));
            }
            tree.SelectedNode = node;
            dialog.Controls.OfType<Forms.Button>().Single(b => b.Text == "OK").PerformClick();
        }));
    });

    [Fact]
    public void TheFolderDialogsChoiceIsShownAndKeptForTheNextStart()
    {
        using (var game = new Game())
        {
            var chosen = Path.Combine(game.Root, "pictures", "cats");
            Directory.CreateDirectory(chosen);
            using (var bmp = new Bitmap(40, 30)) bmp.Save(Path.Combine(chosen, "cat.png"));
            game.Run("click OptionButton", "click Tab2", "wait 0.1");
            // The picker runs on another thread started before the click, so it can answer the
            // dialog the click opens; Wait makes the test wait for it to finish.
            var pick = PickFolder(chosen);
            game.Run("click FolderButton");
            pick.Wait();
            Assert.Equal("cats", game.Get<Text>("FolderName").text);
            // Both the static field and the YOUR_RESOURCES key hold the full path, while the label
            // shows only the last folder name.
            Assert.Equal(chosen, Open_File_Dialog_Btn.Save_YOUR_IMAGES);
            game.Restart();
            game.Run("click OptionButton", "click Tab2", "wait 0.1");
            Assert.Equal("cats", game.Get<Text>("FolderName").text);
            Assert.Equal(chosen, SaveGame.Load("YOUR_RESOURCES", ""));
            // The balloons wear the chosen folder's pictures.
            game.Run("click BackButton", "enter EasyButton", "wait 1.1", "wait 0.3");
            var balloons = Host.Objects().Where(g => g.name == "Balloon(Clone)").ToList();
            Assert.NotEmpty(balloons);
            Assert.True(balloons.All(b => b.transform.Find("balloon main").GetComponent<MeshRenderer>().material.mainTexture.name == "cat.png"));
        }
    }
}
