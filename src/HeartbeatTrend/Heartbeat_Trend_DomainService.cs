/*
 * At scene start, looks up the chart displayer and the serial handler, and if heart-rate mode is
 * off it hides the chart and stops there. Otherwise it clears the chart, subscribes to serial
 * messages and scene loads, starts an elapsed-time clock and creates a CSV file with a TIME,BPM
 * header. Each message that arrives while display is on is plotted against elapsed seconds and
 * appended as a row to that file. The next scene load removes both subscriptions.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace HeartbeatTrend
{


    public class Heartbeat_Trend_DomainService : MonoBehaviour
    {

        private const string EndOfFileName = "_HeartBeatTrend.csv";


        private void Start()
        {
            displayer = FindObjectOfType<Heartbeat_TrendDisplayer>();

            serialHandler = FindObjectOfType<SerialHandler>();

            // Checked before subscribing, so in off mode no handler is attached and SceneLoaded
            // never runs.
            if (!SerialHandler.Get_HeartrateMode)
            {
                displayer.SetActive(false);
                return;
            }

            displayer.ChartClear();

            serialHandler.OnDataReceived += OndataRecived;
            SceneManager.sceneLoaded += SceneLoaded;

            StartSystem();
        }

        public void StartSystem()
        {
            Is_HeartbeatDisplay = true;
            deltatime = new Deltatime(DateTime.Now);

            string path = Application.dataPath + "/../YOUR_RECORD/" + Option_Manager.PlayerName + "/";
            // The name carries the start time to the minute, and WriteLine appends, so two starts
            // within the same minute write into one file.
            FilePath = path + "EyeMoT3D_Game_00_" + DateTime.Now.ToString("yyyyMMddHHmm") + EndOfFileName;

            FileStreamer.WriteLine(FilePath, "TIME,BPM");
        }

        public void StopSystem()
        {
            Is_HeartbeatDisplay = false;
        }

        private void OndataRecived(string message)
        {
            if (!Is_HeartbeatDisplay)
            {
                return;
            }

            // The message needs at least three comma-separated numeric fields; fewer fields or a
            // non-numeric one makes the indexing or float.Parse throw.
            string[] split = message.Split(",");

            var value_raw = float.Parse(split[1]);
            var value_voltage = float.Parse(split[2]) / 1000;

            var time = (float)deltatime.Value;

            displayer.AddChartIndex(new BPMData(value_raw, time));

            FileStreamer.WriteLine(FilePath,
                $"{time},{value_raw}");
        }


        private void SceneLoaded(Scene nextScene, LoadSceneMode mode)
        {
            // Both handlers are removed on the first scene load after Start, so later messages are
            // neither plotted nor logged.
            serialHandler.OnDataReceived -= OndataRecived;
            SceneManager.sceneLoaded -= SceneLoaded;
        }


        #region Field

        private Heartbeat_TrendDisplayer displayer;
        private Deltatime deltatime;
        private SerialHandler serialHandler;

        private bool Is_HeartbeatDisplay;

        private string FilePath;

        #endregion
    }


}
