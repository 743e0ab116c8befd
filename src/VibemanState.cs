/*
 * Writes each message as a line to a serial port at 9600 baud, opened on first use and kept open.
 * Without a port name it only logs. A failed open or write clears the port, so the next call opens
 * it again.
 */
using System;
using System.IO.Ports;
using UnityEngine;

/// <summary>
/// 振動デバイスへシリアルポートでメッセージを1行ずつ送る。ポートがなければ送らずにログだけ出す。
/// </summary>
public static class VibemanState
{
    public static string PortName;
    private static SerialPort port;

    public static void Write_Messeage(string message)
    {
        if (string.IsNullOrEmpty(PortName))
        {
            Debug.Log("VibemanState: no vibration device, not sent: " + message);
            return;
        }
        try
        {
            if (port == null || !port.IsOpen)
            {
                port = new SerialPort(PortName, 9600);
                port.Open();
            }
            port.WriteLine(message);
        }
        catch (Exception e)
        {
            Debug.Log("VibemanState: " + PortName + ": " + e.Message);
            port = null;
        }
    }
}
