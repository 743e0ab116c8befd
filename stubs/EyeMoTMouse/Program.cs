// Stand-in for the EyeMoTMouse gaze-mouse helper and its eye tracker (a console program, not the
// helper's code). It prints "StartUp", then reads command lines from the game: mouse_on/mouse_off
// (answered 0/1), PosZ, EyeTracker_Name (answered "Tobii_<device>"), PositionStart (replays the
// tracker lines of the samples file EYEMOT_HELPER_SAMPLES, one every 1/rate s, rate = first
// argument), PositionEnd and exit. What it is sent is echoed on its error output.
using System;
using System.IO;
using System.Threading;

static class Program
{
    const string DeviceName = "EYETRACKER4C";
    static volatile bool replaying;

    static void Main(string[] args)
    {
        int rate = args.Length > 0 && int.TryParse(args[0], out int r) && r > 0 ? r : 30;
        Say("StartUp");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Error.WriteLine("EyeMoTMouse got: " + line);
            switch (line.Trim())
            {
                case "mouse_on": Say("0"); break;
                case "mouse_off": Say("1"); break;
                case "EyeTracker_Name": Say("Tobii_" + DeviceName); break;
                case "PositionStart": Replay(rate); break;
                case "PositionEnd": replaying = false; break;
                case "exit": return;
            }
        }
    }

    static void Say(string text)
    {
        lock (typeof(Program))
        {
            Console.WriteLine(text);
            Console.Out.Flush();
        }
    }

    static void Replay(int rate)
    {
        string path = Environment.GetEnvironmentVariable("EYEMOT_HELPER_SAMPLES");
        if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;
        replaying = true;
        new Thread(() =>
        {
            foreach (string sample in File.ReadAllLines(path))
            {
                if (!replaying) return;
                if (sample.Length > 0) Say(sample);
                Thread.Sleep(1000 / rate);
            }
        }) { IsBackground = true }.Start();
    }
}
