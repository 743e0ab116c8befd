/*
 * Plots heart-rate samples on the first series of a line chart as (time, BPM) points, clears that
 * series, and shows or hides the chart and its background image together.
 */
using UnityEngine;
using UnityEngine.UI;

using XCharts.Runtime;
using System.Collections.Generic;
using TMPro;

namespace HeartbeatTrend
{
    public class Heartbeat_TrendDisplayer : MonoBehaviour
    {
        [SerializeField]
        private LineChart lineChart = null;

        [SerializeField]
        private Image image_Background = null;

        public void AddChartIndex(BPMData bpm_data)
        {

            var serie = new SerieData();
            // The pair order matters: time comes first as the x value and BPM second as the y
            // value.
            serie.data = new List<double>() { bpm_data.time, bpm_data.BPM };
            lineChart.series[0].AddSerieData(serie);
        }

        public void ChartClear()
        {
            lineChart.series[0].ClearData();
        }

        public void SetActive(bool is_active)
        {
            lineChart.gameObject.SetActive(is_active);
            image_Background.enabled = is_active;



        }
    }
}
