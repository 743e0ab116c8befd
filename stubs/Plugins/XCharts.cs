// Stand-in for the XCharts chart asset (XCharts.Runtime): a line chart keeps its series' points;
// nothing is drawn. Not the asset's code.
using System.Collections.Generic;
using UnityEngine;

namespace XCharts.Runtime
{
    public class SerieData
    {
        public List<double> data = new List<double>();
    }

    public class Serie
    {
        public readonly List<SerieData> points = new List<SerieData>();
        public void AddSerieData(SerieData serieData) => points.Add(serieData);
        public void ClearData() => points.Clear();
    }

    public class LineChart : MonoBehaviour
    {
        public List<Serie> series = new List<Serie> { new Serie() };
    }
}
