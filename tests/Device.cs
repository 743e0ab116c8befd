// Test helper: a serial device as a pseudo-terminal pair from socat; the game opens one end (a
// link under the test's folder) and the test reads and writes the other.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

public sealed class Device : IDisposable
{
    readonly Process socat;
    readonly FileStream input, output;
    public readonly string Port;

    public Device(string name, string folder = null)
    {
        folder = folder ?? Path.Combine(Path.GetTempPath(), "eyemot-device-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        Directory.CreateDirectory(folder);
        Port = Path.Combine(folder, name);
        string end = Port + ".device";
        socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={Port} pty,raw,echo=0,link={end}") { UseShellExecute = false });
        for (int i = 0; i < 100 && !(File.Exists(Port) && File.Exists(end)); i++) Thread.Sleep(20);
        // One unbuffered stream each way: a shared buffer would send read bytes back.
        input = new FileStream(end, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
        output = new FileStream(end, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
    }

    public void Send(string line)
    {
        var bytes = Encoding.ASCII.GetBytes(line + "\n");
        output.Write(bytes, 0, bytes.Length);
        output.Flush();
    }

    /// <summary>The next line the game wrote, or null after the timeout.</summary>
    public string Receive(int milliseconds = 3000)
    {
        var line = new StringBuilder();
        var done = new ManualResetEvent(false);
        new Thread(() =>
        {
            try
            {
                int b;
                while ((b = input.ReadByte()) >= 0 && b != '\n') line.Append((char)b);
                done.Set();
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
        return done.WaitOne(milliseconds) ? line.ToString().TrimEnd('\r') : null;
    }

    public void Dispose()
    {
        try { socat.Kill(); } catch (InvalidOperationException) { }
        input.Dispose();
        output.Dispose();
    }
}
