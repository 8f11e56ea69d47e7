// Stand-in for the 3D algorithm library AM3DArithmCaller: the three calls the program makes, done plainly.
// Heights are in mm; 100.0 marks a point with no data. Rotate codes: 0 = 90 deg clockwise, 1 = 180 deg,
// 2 = 90 deg counter-clockwise, anything else (the steps' default -1) = none; the flips follow the rotation.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace AM3DArithmCaller
{
    public class AM3DArithm
    {
        private const float InvalidHeight = 100.0f;
        private const float NoAltitude = -99999;

        public static AM3DArithm Instance { get; } = new AM3DArithm();

        /// <summary>The heights as an 8-bit grey image, rotated and flipped: 0 = no data, 1..255 = lowest..highest.</summary>
        public Bitmap getGray8(float[] data, int width, int rotate90, bool hFlip, bool vFlip)
        {
            int height = data.Length / width;
            float min = float.MaxValue, max = float.MinValue;
            foreach (var h in data)
            {
                if (h == InvalidHeight) continue;
                min = Math.Min(min, h);
                max = Math.Max(max, h);
            }
            var size = ImageSize(width, height, rotate90);
            var bmp = new Bitmap(size.Width, size.Height, PixelFormat.Format8bppIndexed);
            var palette = bmp.Palette;
            for (int i = 0; i < palette.Entries.Length; i++)
                palette.Entries[i] = Color.FromArgb(i, i, i);
            bmp.Palette = palette;

            var bits = bmp.LockBits(new Rectangle(Point.Empty, size), ImageLockMode.WriteOnly, bmp.PixelFormat);
            var row = new byte[bits.Stride];
            for (int y = 0; y < size.Height; y++)
            {
                for (int x = 0; x < size.Width; x++)
                {
                    var h = data[SourceIndex(x, y, width, height, rotate90, hFlip, vFlip)];
                    row[x] = h == InvalidHeight ? (byte)0
                        : max > min ? (byte)(1 + Math.Round((h - min) * 254 / (max - min))) : (byte)255;
                }
                Marshal.Copy(row, 0, bits.Scan0 + y * bits.Stride, row.Length);
            }
            bmp.UnlockBits(bits);
            return bmp;
        }

        /// <summary>
        /// Bounding rectangles of the raised areas (the key caps): the valid grey levels split by Otsu's
        /// threshold, 4-connected bright pixels grouped, groups of fewer than minAreaSize pixels dropped.
        /// </summary>
        public Rectangle[] analyseAreas(Bitmap gray8, int minAreaSize)
        {
            int w = gray8.Width, h = gray8.Height;
            var bits = gray8.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format8bppIndexed);
            var pixels = new byte[w * h];
            for (int y = 0; y < h; y++)
                Marshal.Copy(bits.Scan0 + y * bits.Stride, pixels, y * w, w);
            gray8.UnlockBits(bits);

            var hist = new long[256];
            foreach (var p in pixels)
                if (p > 0) hist[p]++;
            long total = 0;
            double sumAll = 0;
            for (int i = 1; i < 256; i++) { total += hist[i]; sumAll += i * (double)hist[i]; }
            long below = 0;
            double sumBelow = 0, best = -1;
            int threshold = 0;
            for (int t = 1; t < 256; t++)
            {
                below += hist[t];
                sumBelow += t * (double)hist[t];
                long above = total - below;
                if (below == 0) continue;
                if (above == 0) break;
                double diff = sumBelow / below - (sumAll - sumBelow) / above;
                double between = (double)below * above * diff * diff;
                if (between > best) { best = between; threshold = t; }
            }

            var result = new List<Rectangle>();
            var seen = new bool[pixels.Length];
            var stack = new Stack<int>();
            for (int start = 0; start < pixels.Length; start++)
            {
                if (seen[start] || pixels[start] <= threshold) continue;
                int left = w, top = h, right = -1, bottom = -1, count = 0;
                seen[start] = true;
                stack.Push(start);
                while (stack.Count > 0)
                {
                    int i = stack.Pop(), x = i % w, y = i / w;
                    count++;
                    left = Math.Min(left, x); right = Math.Max(right, x);
                    top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                    foreach (var n in new[] { x > 0 ? i - 1 : -1, x < w - 1 ? i + 1 : -1, y > 0 ? i - w : -1, y < h - 1 ? i + w : -1 })
                    {
                        if (n < 0 || seen[n] || pixels[n] <= threshold) continue;
                        seen[n] = true;
                        stack.Push(n);
                    }
                }
                if (count >= minAreaSize)
                    result.Add(Rectangle.FromLTRB(left, top, right + 1, bottom + 1));
            }
            return result.ToArray();
        }

        /// <summary>The mean valid height within radius of an image point (image as getGray8 makes it); -99999 when there is none.</summary>
        public float getAltitude(float[] data, int width, int rotate90, bool hFlip, bool vFlip, int x, int y, int radius)
        {
            int height = data.Length / width;
            var size = ImageSize(width, height, rotate90);
            double sum = 0;
            int count = 0;
            for (int dy = -radius; dy <= radius; dy++)
            {
                for (int dx = -radius; dx <= radius; dx++)
                {
                    int px = x + dx, py = y + dy;
                    if (dx * dx + dy * dy > radius * radius || px < 0 || py < 0 || px >= size.Width || py >= size.Height)
                        continue;
                    var h = data[SourceIndex(px, py, width, height, rotate90, hFlip, vFlip)];
                    if (h == InvalidHeight) continue;
                    sum += h;
                    count++;
                }
            }
            return count > 0 ? (float)(sum / count) : NoAltitude;
        }

        private static Size ImageSize(int width, int height, int rotate90) =>
            rotate90 == 0 || rotate90 == 2 ? new Size(height, width) : new Size(width, height);

        /// <summary>Index into the height grid of the image pixel (x, y): undo the flips, then the rotation.</summary>
        private static int SourceIndex(int x, int y, int width, int height, int rotate90, bool hFlip, bool vFlip)
        {
            var size = ImageSize(width, height, rotate90);
            if (hFlip) x = size.Width - 1 - x;
            if (vFlip) y = size.Height - 1 - y;
            switch (rotate90)
            {
                case 0: return (height - 1 - x) * width + y;
                case 1: return (height - 1 - y) * width + (width - 1 - x);
                case 2: return x * width + (width - 1 - y);
                default: return y * width + x;
            }
        }
    }
}
