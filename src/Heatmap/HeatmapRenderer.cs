/*
 * Samples the mouse position and elapsed time on every FixedUpdate between StartHeatmap and
 * StopHeatmap. StopHeatmap sums segment lengths for the distance. When saving, it writes the CSV,
 * passes the truncated points to Calc_Class, and loads the resulting PNG through GazeView.ReadPng
 * into the overlay image. Instance and Awake keep one persistent object holding a hidden canvas
 * that VisibleHeatmap toggles.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace EyeMoT.Heatmap
{
    /// <summary>
    /// ラウンド中の視線（ポインタ）を記録し、終了時に移動距離を返してログとそのヒートマップ（名前_HM.png）を書く
    /// （シーンを跨いで1つだけ）。ヒートマップは VisibleHeatmap でオーバーレイに表示する。
    /// ログは LogView_Manager が読む形：1行目 幅,高さ,サンプル数,半径,日付,総距離、2行目から 時刻,x,y。
    /// </summary>
    public class HeatmapRenderer : MonoBehaviour
    {
        /// <summary>
        /// Spread radius in pixels, also written into the CSV header.
        /// </summary>
        private const int Radius = 30;
        private static HeatmapRenderer instance;
        /// <summary>
        /// points and times stay index-aligned because FixedUpdate appends to both together.
        /// </summary>
        private readonly List<Vector2> points = new List<Vector2>();
        private readonly List<float> times = new List<float>();
        /// <summary>
        /// Null until StartHeatmap runs, and StopHeatmap writes nothing while it is.
        /// </summary>
        private string player;
        private string fileName;
        private float start_Time;
        private bool recording;
        private Canvas overlay;
        private Image picture;

        public static HeatmapRenderer Instance
        {
            get
            {
                if (instance == null)
                {
                    new GameObject("HeatmapRenderer").AddComponent<HeatmapRenderer>();
                }
                return instance;
            }
        }

        void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }
            instance = this;
            DontDestroyOnLoad(gameObject);
            // The canvas is parented to this object, so it survives scene loads along with it.
            GameObject canvas = new GameObject("HeatmapOverlay", typeof(RectTransform));
            canvas.transform.SetParent(transform, false);
            overlay = canvas.AddComponent<Canvas>();
            overlay.enabled = false;
            picture = new GameObject("HeatmapImage", typeof(RectTransform)).AddComponent<Image>();
            picture.transform.SetParent(canvas.transform, false);
        }

        public void StartHeatmap(string player_Name)
        {
            player = player_Name;
            // Stamped to the minute when recording starts, not when it is saved.
            fileName = "EyeMoT3D_Game_00_" + DateTime.Now.ToString("yyyyMMddHHmm");
            // Drops any earlier round's samples.
            points.Clear();
            times.Clear();
            start_Time = Time.time;
            recording = true;
        }

        void FixedUpdate()
        {
            if (recording)
            {
                // The implicit conversion to Vector2 drops z.
                points.Add(Input.mousePosition);
                times.Add(Time.time - start_Time);
            }
        }

        /// <summary>
        /// 記録を止め、視線の移動距離（ピクセル）を返す。save なら dataPath/log/プレイヤー名/ にログを書く。
        /// </summary>
        public float StopHeatmap(bool save)
        {
            recording = false;
            float distance = 0f;
            // Fewer than two samples leave 0. For example, (0,0), (3,4), (3,10) give 5 + 6 = 11.
            for (int i = 1; i < points.Count; i++)
            {
                distance += (points[i] - points[i - 1]).magnitude;
            }
            if (save && player != null)
            {
                string folder = Application.dataPath + "/log/" + player + "/";
                Directory.CreateDirectory(folder);
                var csv = new StringBuilder();
                // The invariant culture keeps the date separators as slashes and colons, and the
                // distance is truncated to an integer.
                csv.AppendLine(string.Join(",", Screen.width, Screen.height, points.Count, Radius,
                    DateTime.Now.ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture), (int)distance));
                int[,] xy = new int[points.Count, 2];
                for (int i = 0; i < points.Count; i++)
                {
                    // Truncated to whole pixels, and the same values go to both the CSV and the
                    // heatmap.
                    xy[i, 0] = (int)points[i].x;
                    xy[i, 1] = (int)points[i].y;
                    // The invariant culture keeps a period decimal point, so it cannot clash with
                    // the commas.
                    csv.AppendLine(times[i].ToString("F2", CultureInfo.InvariantCulture) + "," + xy[i, 0] + "," + xy[i, 1]);
                }
                File.WriteAllText(folder + fileName + ".csv", csv.ToString());

                // Requests only the heatmap image and runs synchronously, so the PNG exists before
                // the next line reads it.
                new HeatMap_Calc.Calc_Class().Calc(xy, new[] { Screen.width, Screen.height }, points.Count, Radius, true, false, false, fileName, player);
                Texture2D texture = GazeView.ReadPng(folder + fileName + "_HM.png");
                texture.name = fileName + "_HM";
                // A zero pivot anchors the sprite at its bottom-left corner.
                picture.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
                // Stretches the image to the full screen size captured at save time.
                picture.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
            }
            return distance;
        }

        public void VisibleHeatmap(bool visible)
        {
            // Hiding only disables the canvas, so the last sprite is kept.
            overlay.enabled = visible;
        }
    }
}
