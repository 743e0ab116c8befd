/*
 * Turns integer screen points into PNG images with System.Drawing. Calc limits count to the rows
 * present, creates the output folder, then draws and saves each requested image. HeatMap
 * accumulates a density field and colours it through Hue and Clamp.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace HeatMap_Calc
{
    /// <summary>
    /// 視線データから画像を描く（ワーカースレッドから呼ばれるので Unity の API は使わない）。
    /// heatmap なら 名前_HM.png（各点を半径 radius に広げ、寒色から暖色へ）、line なら 名前_Line.png（視線の軌跡）を
    /// dataPath/log/プレイヤー名/ に書く。y は Unity と同じく下から数える。
    /// </summary>
    public class Calc_Class
    {
        /// <summary>
        /// xy rows are (x, y) pixel pairs, and size holds width then height.
        /// </summary>
        public void Calc(int[,] xy, int[] size, int count, int radius, bool heatmap, bool plain, bool line, string name, string player)
        {
            int width = size[0];
            int height = size[1];
            // A count larger than the row count is cut down, so reads stay inside the array.
            count = Math.Min(count, xy.GetLength(0));
            string folder = UnityEngine.Application.dataPath + "/log/" + player + "/";
            Directory.CreateDirectory(folder);

            if (heatmap)
            {
                using (Bitmap bmp = HeatMap(xy, width, height, count, radius))
                {
                    bmp.Save(folder + name + "_HM.png", ImageFormat.Png);
                }
            }
            if (line)
            {
                using (Bitmap bmp = new Bitmap(width, height))
                using (Graphics g = Graphics.FromImage(bmp))
                using (Pen pen = new Pen(Color.FromArgb(255, 0, 128, 255), 3))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.Clear(Color.White);
                    for (int i = 1; i < count; i++)
                    {
                        // Each segment joins consecutive samples, with y flipped because bitmap
                        // rows start at the top. Fewer than two points leave a blank white image.
                        g.DrawLine(pen, xy[i - 1, 0], height - 1 - xy[i - 1, 1], xy[i, 0], height - 1 - xy[i, 1]);
                    }
                    bmp.Save(folder + name + "_Line.png", ImageFormat.Png);
                }
            }
        }

        static Bitmap HeatMap(int[,] xy, int width, int height, int count, int radius)
        {
            // Row-major, one float per pixel, in bitmap orientation.
            float[] density = new float[width * height];
            float max = 0f;
            for (int i = 0; i < count; i++)
            {
                int cx = xy[i, 0];
                int cy = height - 1 - xy[i, 1];
                // Only the square around each point, clipped to the image, is visited.
                for (int y = Math.Max(0, cy - radius); y <= Math.Min(height - 1, cy + radius); y++)
                {
                    for (int x = Math.Max(0, cx - radius); x <= Math.Min(width - 1, cx + radius); x++)
                    {
                        // d is distance over radius. With radius 30, a pixel 15 away adds 0.5, and
                        // one 30 or more away adds nothing.
                        float d = (float)Math.Sqrt((x - cx) * (x - cx) + (y - cy) * (y - cy)) / radius;
                        if (d >= 1f) continue;
                        // The running maximum lets colours be normalised to 0..1 below.
                        float v = density[y * width + x] += 1f - d;
                        if (v > max) max = v;
                    }
                }
            }

            int[] pixels = new int[width * height];
            for (int i = 0; i < pixels.Length; i++)
            {
                // Untouched pixels stay 0, which is fully transparent black.
                if (density[i] <= 0f) continue;
                pixels[i] = Hue(density[i] / max).ToArgb();
            }
            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < height; y++)
            {
                // Rows are copied one at a time because Stride may exceed width times four bytes.
                Marshal.Copy(pixels, y * width, data.Scan0 + y * data.Stride, width);
            }
            bmp.UnlockBits(data);
            return bmp;
        }

        // 0 は青（冷）、1 は赤（熱）
        static Color Hue(float t)
        {
            // At t 0 the colour is pure blue, at t 0.5 it is (127,255,127), and at t 1 it is pure
            // red.
            int r = (int)(255 * Clamp(2f * t - 0.5f));
            int g = (int)(255 * Clamp(1f - Math.Abs(2f * t - 1f) * 1.5f + 0.5f));
            int b = (int)(255 * Clamp(1.5f - 2f * t));
            // Alpha rises from 96 to 255 with t, so hotter spots are more opaque.
            return Color.FromArgb((int)(96 + 159 * t), r, g, b);
        }

        static float Clamp(float v)
        {
            return v < 0f ? 0f : v > 1f ? 1f : v;
        }
    }
}
