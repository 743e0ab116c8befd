/*
 * Runs the assessment scene with the Game helper. The first test sets a pseudo-terminal as the
 * vibration port and starts the round. It checks when the first target appears and disappears and
 * the line written to the device, then rests the pointer on each of the next fourteen targets.
 * Last, it reads the per-target CSV files left after returning to the title. The second test loads
 * the simple level in debug mode and checks that all fifteen targets appear at once and that the
 * balloon material's alpha follows the debug flag.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The assessment, with the vibration device on a pseudo-terminal.
public class AssessmentTests
{
    /// <summary>
    /// A destroyed Unity object compares equal to null while the C# reference remains, so the tests
    /// check targets with == null rather than relying on the reference going away.
    /// </summary>
    static GameObject Target() => Host.Objects().FirstOrDefault(g => g.name == "AssessmentTarget(Clone)");

    [Fact]
    public void FifteenTargetsComeOneByOneEachWithItsSamplesAndTheRoundEnds()
    {
        using (var device = new Device("vibration"))
        {
            // The variable is set before the Game starts so the round can open this end; the
            // finally below clears it so later tests start without a vibration port.
            Environment.SetEnvironmentVariable("EYEMOT_VIBRATION_PORT", device.Port);
            try
            {
                using (var game = new Game())
                {
                    // After 1.1 + 1.8 = 2.9 seconds there is still no target; 0.3 seconds more,
                    // 3.2 seconds in all, brings the first.
                    game.Run("enter AssessmentButton", "wait 1.1", "wait 1.8");
                    Assert.True(Target() == null);
                    game.Run("wait 0.3");
                    var first = Target();
                    Assert.NotNull(first);
                    // Not looked at, the first target still stands 4.6 seconds later and is gone
                    // within the next 0.6, so it lives between 4.6 and 5.2 seconds.
                    game.Run("wait 4.6");
                    Assert.True(first != null);
                    Assert.True(game.WaitFor(() => first == null, 0.6f));
                    // Its removal is expected to write the line "9" to the port; Receive gives up
                    // after three seconds and returns null.
                    Assert.Equal("9", device.Receive());
                    Assert.NotNull(Host.Objects().FirstOrDefault(g => g.name == "Det(Clone)"));
                    game.Run("wait 1.1");
                    Assert.Null(Host.Objects().FirstOrDefault(g => g.name == "Det(Clone)"));
                    // For each of the next fourteen targets, its spot is read once and the pointer
                    // is held there until the target goes; the spot is returned so the positions
                    // can be compared afterwards.
                    var seen = Enumerable.Range(0, 14).Select(k =>
                    {
                        var target = Target();
                        var spot = target.transform.position;
                        var samples = target.GetComponent<Target_Manager>();
                        // The loop stops as soon as the target is destroyed, and gives up after
                        // 120 frames.
                        for (int i = 0; i < 120 && target != null; i++) { game.Aim(spot); Host.Frame(); }
                        Assert.True(target == null);
                        // From the second on, the gaze rested on each target all its time, so its
                        // samples lie no pixel away from it.
                        if (k > 0) Assert.InRange(samples.distance_sum / samples.distance_count, 0f, 1f);
                        // Either the next target appears or the round flags completion within two
                        // seconds, which lets the fourteenth iteration pass too.
                        Assert.True(game.WaitFor(() => Target() != null || Manager.Complete_flag == 1, 2));
                        return spot;
                    }).ToList();
                    Assert.Equal(14, seen.Distinct().Count());
                    Assert.True(game.WaitFor(() => Manager.Complete_flag == 1, 6));
                    Assert.True(game.Find("TitleBtn").activeSelf);
                    // Leaving the scene closes the last target's file with all its samples.
                    game.Run("enter TitleBtn", "wait 1.1");
                    Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
                    // Sorting by path length and then by text puts array0 to array9 before array10
                    // to array14, so the last file is the last target's file, the one closed on
                    // leaving the scene.
                    var files = Directory.GetFiles(game.Root, "*array*.csv").OrderBy(f => f.Length).ThenBy(f => f).ToList();
                    Assert.InRange(File.ReadAllLines(files.Last()).Length, 20, 31);
                    Assert.Equal(15, files.Count);
                    // array5 is the sixth target, which is seen[4] because seen begins at the
                    // second target; its first line's first field is compared with the target's x
                    // to three decimals.
                    var lines = File.ReadAllLines(files.First(f => f.EndsWith("array5.csv")));
                    var spot5 = seen[4];
                    Assert.Equal(spot5.x, float.Parse(lines[0].Split(',')[0]), 3);
                    Assert.InRange(lines.Length - 1, 20, 30);
                    // Each line after the first is one sample, and their number matches the
                    // creator's count at index 5.
                    Assert.Equal(lines.Length - 1, TargetCreate_assessment.Gc_count[5]);
                }
            }
            finally { Environment.SetEnvironmentVariable("EYEMOT_VIBRATION_PORT", null); }
        }
    }

    [Fact]
    public void SimpleAssessmentShowsAllFifteenAtOnceAndDebugModeShowsTheClearBalloon()
    {
        using (var game = new Game())
        {
            // Level and debug flag are set before the scene loads, so the scene starts with them
            // already set.
            Manager.Game_level = "SimpleAssessment";
            Manager.debug_mode = true;
            Host.Run(() => SceneManager.LoadScene("AssessmentScene"));
            game.Run("wait 0.1");
            var targets = Host.Objects().Where(g => g.name == "AssessmentTarget(Clone)").ToList();
            Assert.Equal(15, targets.Count);
            Assert.All(targets, t => Assert.Equal(0.5f, t.GetComponent<Target_Manager>().target_BreakTime));
            var clear = UnityEngine.Object.FindObjectOfType<TargetCreate_assessment>().balloon_ClearMaterial;
            // Alpha is 0.25 with debug mode on and falls to 0 within 0.1 seconds of turning it
            // off, so the material follows the flag after loading, not only at load.
            Assert.Equal(0.25f, clear.color.a);
            Manager.debug_mode = false;
            game.Run("wait 0.1");
            Assert.Equal(0f, clear.color.a);
        }
    }
}
