/*
 * Reads lines from a serial port on a background thread. Each trimmed line is posted to
 * OnDataReceived through the synchronization context captured in Awake. The port is opened only
 * when a name is set, and a failed open is only logged. OnDestroy clears isRunning so the loop
 * ends, then closes the port.
 */
using System;
using System.IO.Ports;
using System.Threading;
using UnityEngine;

/// <summary>
/// 心拍センサーのシリアルポートを開き、読んだ1行ごとに OnDataReceived をメインスレッドで呼ぶ。
/// ポートが開いている間 Get_HeartrateMode は true。
/// </summary>
public class SerialHandler : MonoBehaviour
{
    public event Action<string> OnDataReceived;
    public static bool Get_HeartrateMode { get; private set; }

    [SerializeField] private string portName;
    [SerializeField] private int baudRate = 9600;

    private SerialPort serialPort;
    private SynchronizationContext main_thread;
    private volatile bool isRunning;

    void Awake()
    {
        main_thread = SynchronizationContext.Current;
        Get_HeartrateMode = false;
        if (string.IsNullOrEmpty(portName))
        {
            return;
        }
        try
        {
            serialPort = new SerialPort(portName, baudRate);
            // The timeout makes ReadLine return often enough for the loop to see isRunning go
            // false; timeouts are ignored below.
            serialPort.ReadTimeout = 200;
            serialPort.Open();
            isRunning = true;
            Get_HeartrateMode = true;
            new Thread(Read) { IsBackground = true }.Start();
        }
        catch (Exception e)
        {
            Debug.Log("SerialHandler: " + portName + ": " + e.Message);
        }
    }

    void Read()
    {
        while (isRunning)
        {
            try
            {
                string message = serialPort.ReadLine().Trim();
                main_thread.Post(_ => OnDataReceived?.Invoke(message), null);
            }
            catch (TimeoutException)
            {
            }
            catch (Exception e)
            {
                // Closing the port in OnDestroy makes ReadLine throw; isRunning is already false
                // then, so that exit is not logged.
                if (isRunning) Debug.Log("SerialHandler: " + e.Message);
                return;
            }
        }
    }

    void OnDestroy()
    {
        isRunning = false;
        Get_HeartrateMode = false;
        if (serialPort != null && serialPort.IsOpen)
        {
            serialPort.Close();
        }
    }
}
