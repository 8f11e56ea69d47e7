/*
 * Converts height grids to and from disk and derives images and plane values from them. The
 * integer SaveData and the ref-based ReadData are inverses. One packs a big-endian width and
 * height header followed by clamped sign-magnitude cells, and the other checks the file length
 * against that header and unpacks it. The file-name ReadData and the Scan3DDataSimple SaveData
 * instead pass the whole object through LZ4 MessagePack, and that ReadData turns every failure
 * into null. GetGray scales heights into bytes and hands them to GetGrayImage, which builds an
 * 8-bit indexed bitmap with a gray palette. GetPlaneFactors fits a least-squares plane whose A, B,
 * C, D coefficients, in that order, are what GetDistance and GetHeight read from their arrays.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Keyboard.Core;
using MessagePack;
using Color = System.Drawing.Color;
using SeldeVan._3D;

namespace SeldeVan.Scan3D
{
    /// <summary>
    /// Stores and reads height files in two formats: a legacy big-endian sign-magnitude integer
    /// format and LZ4-compressed MessagePack. Also contains gray-image and plane helpers.
    /// </summary>
    public static class Data3DHelper
    {
        #region save and read

        /// <summary>
        /// data must hold at least width × height values, since each cell is read by index. A null
        /// array returns false before anything is written. Width and height are written as given,
        /// without checks.
        /// </summary>
        public static bool SaveData(string savePath, int[] data, int width, int height)
        {
            if (data == null) { return false; }
            // Layout: 4-byte width, 4-byte height, then one 4-byte value per cell. A 10×10 grid
            // takes 4 × 102 = 408 bytes.
            int len = 4 * (height * width + 2);
            byte[] bytes = new byte[len];
            byte[] v = new byte[4];
            // Each int is split into four bytes, most significant first, so a width of 256 is
            // written as 00 00 01 00.
            v[0] = Convert.ToByte((width & 0xff000000) >> 24);
            v[1] = Convert.ToByte((width & 0x00ff0000) >> 16);
            v[2] = Convert.ToByte((width & 0x0000ff00) >> 8);
            v[3] = Convert.ToByte((width & 0x000000ff) >> 0);
            int i = 0;
            Array.Copy(v, 0, bytes, i, 4);
            i += 4;

            v[0] = Convert.ToByte((height & 0xff000000) >> 24);
            v[1] = Convert.ToByte((height & 0x00ff0000) >> 16);
            v[2] = Convert.ToByte((height & 0x0000ff00) >> 8);
            v[3] = Convert.ToByte((height & 0x000000ff) >> 0);
            Array.Copy(v, 0, bytes, i, 4);
            i += 4;
            for (int j = 0; j < width * height; j++)
            {
                int val = data[j];
                // Values are clamped to 30 bits of magnitude so the top bit stays free for the
                // sign flag.
                if (val > 0x1fffffff)
                {
                    // For example, 0x30000000 is written as 0x1fffffff, and -0x30000000 as
                    // -0x20000000.
                    val = 0x1fffffff;
                }

                if (val < -0x20000000)
                {
                    val = -0x20000000;
                }

                bool sign = false;
                if (val < 0)
                {
                    // The clamp above keeps val away from int.MinValue, which Math.Abs cannot
                    // negate.
                    val = Math.Abs(val);
                    sign = true;
                }
                v[0] = Convert.ToByte((val & 0xff000000) >> 24);
                v[1] = Convert.ToByte((val & 0x00ff0000) >> 16);
                v[2] = Convert.ToByte((val & 0x0000ff00) >> 8);
                v[3] = Convert.ToByte((val & 0x000000ff) >> 0);
                if (sign)
                {
                    // Sign-magnitude encoding: -5 is stored as 0x80 00 00 05, not in two's
                    // complement.
                    v[0] += 128;
                }
                Array.Copy(v, 0, bytes, i, 4);
                i += 4;
            }

            // Missing parent folders are created. A bare file name has no folder part and is
            // written relative to the current directory.
            if (!string.IsNullOrEmpty(Path.GetDirectoryName(savePath)) && !Directory.Exists(Path.GetDirectoryName(savePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(savePath));
            }
            // FileMode.Create replaces any existing file of the same name.
            using (FileStream fileStream = new FileStream(savePath, FileMode.Create, FileAccess.Write))
            {
                fileStream.Write(bytes, 0, bytes.Length);
            }

            v = null;
            return true;
        }

        /// <summary>
        /// On success, data receives width × height values, and width and height are set from the
        /// header. On a false result, width and height keep their old values. Once the file is
        /// found to exist, data is cleared, so it is null after a rejected length check.
        /// </summary>
        public static bool ReadData(string savePath, ref int[] data, ref int width,
            ref int height)
        {
            if (!File.Exists(savePath))
            {
                return false;
            }
            if (data != null)
            {
                data = null;
            }
            using (FileStream fileStream = new FileStream(savePath, FileMode.Open))
            {
                int fileLen = (int)fileStream.Length;
                // Files of two bytes or fewer are rejected before any header is read.
                if (fileLen <= 2)
                {
                    return false;
                }
                byte[] buff = new byte[fileLen];
                int res = fileStream.Read(buff, 0, buff.Length);
                int i = 0;
                byte[] v = new byte[4];
                Array.Copy(buff, i, v, 0, 4);
                i += 4;
                // The header is decoded most significant byte first, matching the order SaveData
                // writes.
                int WIDTH = (v[0] << 24) + (v[1] << 16) + (v[2] << 8) + v[3];
                Array.Copy(buff, i, v, 0, 4);
                i += 4;
                int HEIGHT = (v[0] << 24) + (v[1] << 16) + (v[2] << 8) + v[3];

                // The header size must match the file length exactly, or the read is rejected.
                if (fileLen != (WIDTH * HEIGHT + 2) * 4)
                {
                    return false;
                }
                data = new int[WIDTH * HEIGHT];
                for (int j = 0; j < WIDTH * HEIGHT; j++)
                {
                    Array.Copy(buff, i, v, 0, 4);
                    i += 4;
                    bool sign = false;
                    // A top bit of 1 marks a negative value, the inverse of the encoding in
                    // SaveData.
                    if (v[0] / 128 >= 1)
                    {
                        // For example, 0x80 00 00 05 loses its top bit here, reads as 5 and is
                        // then negated to -5.
                        v[0] = (byte)(v[0] - 128);
                        sign = true;
                    }

                    int val = (v[0] << 24) + (v[1] << 16) + (v[2] << 8) + v[3];
                    data[j] = val;
                    if (sign)
                    {
                        data[j] = 0 - data[j];
                    }
                }
                width = WIDTH;
                height = HEIGHT;
            }
            return true;
        }

        /// <summary>
        /// Returns null for a missing file as well as an unreadable one. The debug log records the
        /// combined read and decode time in milliseconds.
        /// </summary>
        public static Scan3DDataSimple ReadData(string fileName)
        {
            try
            {
                if (!File.Exists(fileName)) return null;
                Scan3DDataSimple data3D = null;
                var startTicks = Environment.TickCount;
                var bytes = File.ReadAllBytes(fileName);
                // Any deserialization failure is caught below and reported as null, the same as a
                // missing file.
                data3D = LZ4MessagePackSerializer.Deserialize<Scan3DDataSimple>(bytes);
                LoggerHelper.Debug($"读取LMI 3D数据完成，文件:{fileName},耗时:{Environment.TickCount - startTicks}ms");
                bytes = null;
                return data3D;
            }
            catch (Exception e)
            {
                LoggerHelper.Error($"读取LMI 3D数据出错，无效的文件:{fileName}", e);
                return null;
            }
        }

        /// <summary>
        /// Unlike the integer SaveData, no folder is created here. Serialization or write errors
        /// surface as exceptions, so true is the only value this method returns.
        /// </summary>
        public static bool SaveData(string saveFileName, Scan3DDataSimple data3d)
        {
            var bytes = LZ4MessagePackSerializer.Serialize(data3d);
            File.WriteAllBytes(saveFileName, bytes);
            return true;
        }
        #endregion

        #region image
        /// <summary>
        /// data is read as width × height values, row by row. maxZ and minZ are divided by
        /// fResolution so they are in the same units as the stored values.
        /// </summary>
        public static System.Drawing.Bitmap GetGray(double[] data, int width, int height, float maxZ, float minZ, float fResolution = 1)
        {
            float max = maxZ / fResolution;
            float min = minZ / fResolution;
            // Maps the range [min, max] onto 0..255. With heights 0..2.55 at resolution 1, each
            // gray level is 0.01 units.
            float step = (max - min) / 255;
            byte[] grayValue = new byte[width * height];
            for (int i = 0; i < height; i++)
            {
                int heightOffset = i * width;
                for (int j = 0; j < width; j++)
                {
                    // With min 0 and step 0.01, a height of 1.0 gives gray level 100.
                    int val = (int)((data[heightOffset + j] - min) / step);
                    if (val > 255)
                        val = 0;
                    if (val < 0)
                        val = 0;
                    grayValue[heightOffset + j] = (byte)val;
                }
            }

            return GetGrayImage(grayValue, width, height);
        }
        /// <summary>
        /// The returned bitmap is a new object that the caller owns and should dispose. Null is
        /// returned for null or empty gray data.
        /// </summary>
        public static System.Drawing.Bitmap GetGrayImage(byte[] grayValue, int width, int height)
        {
            if (grayValue == null || grayValue.Length == 0)
            {
                return null;
            }

            var bmp = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
            var bmpData = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height),
                System.Drawing.Imaging.ImageLockMode.ReadWrite, bmp.PixelFormat);
            var ptr = bmpData.Scan0;
            // Rows are copied one by one, because the bitmap stride is width rounded up to a
            // multiple of 4.
            for (var y = 0; y < height; y++)
                Marshal.Copy(grayValue, y * width, ptr + y * bmpData.Stride, width);
            bmp.UnlockBits(bmpData);
            // An 8-bit indexed bitmap draws through its palette, so the palette is set so that
            // index i shows as gray level i.
            SetGray8Palette(bmp);
            return bmp;
        }
        public static void SetGray8Palette(System.Drawing.Bitmap bitmap)
        {
            // Bitmap.Palette hands back a copy, so the edited palette takes effect only when it is
            // assigned back below.
            var pal = bitmap.Palette;
            for (int i = 0; i < pal.Entries.Length; i++)
            {
                pal.Entries[i] = Color.FromArgb(i, i, i);
            }
            bitmap.Palette = pal;
        }

        #endregion

        #region arithmetic

        /// <summary> 
        /// 3维空间最小二乘方获取平面方程所有系数 
        /// </summary> 
        /// <param name="value">坐标集合</param> 
        /// <returns>平面方程四个系数：a, b, c, d</returns> 
        /// <remarks>方程：a * x + b * y + c * z + d = 0</remarks> 
        public static Data3dPlaneFactorStruct GetPlaneFactors(float[] value)
        {
            // Fits z = A·x + B·y + D by least squares and reports the plane as A·x + B·y - z + D =
            // 0, hence C = -1. value holds x, y, z triples. Trailing values that do not make a
            // full triple are ignored.
            float sumZ = 0;
            float sumX2 = 0;
            float sumXY = 0;
            float sumX = 0;
            float sumXZ = 0;
            float sumYX = 0;
            float sumY2 = 0;
            float sumY = 0;
            float sumYZ = 0;
            float sumZX = 0;
            float sumZY = 0;
            float count = 0;
            float sumZ2 = 0;
            float A = 0;
            float B = 0;
            Data3dStruct[] coordinateStructs = new Data3dStruct[value.Length / 3];
            for (int i = 0; i < value.Length / 3; i++)
            {
                coordinateStructs[i].X = value[i * 3 + 0];
                coordinateStructs[i].Y = value[i * 3 + 1];
                coordinateStructs[i].Z = value[i * 3 + 2];
                sumZ = sumZ + coordinateStructs[i].Z;
            }
            for (int i = 0; i < coordinateStructs.Length; i++)
            {
                sumX2 = sumX2 + (coordinateStructs[i].X * coordinateStructs[i].X);
                sumXY = sumXY + (coordinateStructs[i].X * coordinateStructs[i].Y);
                sumX = sumX + (coordinateStructs[i].X);
                sumXZ = sumXZ + (coordinateStructs[i].X * coordinateStructs[i].Z);

                sumYX = sumYX + (coordinateStructs[i].X * coordinateStructs[i].Y);
                sumY2 = sumY2 + (coordinateStructs[i].Y * coordinateStructs[i].Y);
                sumY = sumY + (coordinateStructs[i].Y);
                sumYZ = sumYZ + (coordinateStructs[i].Y * coordinateStructs[i].Z);
                sumZX = sumZX + (coordinateStructs[i].X);
                sumZY = sumZY + (coordinateStructs[i].Y);
                count = coordinateStructs.Length;
                // sumZ2 adds plain Z and not Z², so it equals sumZ. sumZX and sumZY likewise equal
                // sumX and sumY.
                sumZ2 = sumZ2 + (coordinateStructs[i].Z);
            }
            // The normal equations are eliminated by hand. Removing A with the sumXZ equation
            // gives temp2 = B·temp4 + D·temp3 and temp6 = B·temp8 + D·temp7, which are then solved
            // for D.
            double temp2 = sumYZ * sumX2 - sumXZ * sumYX;
            double temp3 = sumX2 * sumY - sumX * sumYX;
            double temp4 = sumX2 * sumY2 - sumXY * sumYX;

            double temp6 = sumZ2 * sumX2 - sumXZ * sumZX;
            double temp7 = sumX2 * count - sumX * sumZX;
            double temp8 = sumX2 * sumZY - sumXY * sumZX;

            // Sums are accumulated as float and combined as double. With collinear or very few
            // distinct points the denominators approach 0 and the result can be infinite or NaN.
            var D = Convert.ToSingle((temp4 * temp6 - temp2 * temp8) / (temp4 * temp7 - temp3 * temp8));
            // Back-substitution finds B from the temp2 equation, then A from the sumXZ equation.
            // For the points (0,0,1), (1,0,3) and (0,1,1), this gives D = 1, B = 0 and A = 2,
            // which is the plane z = 2x + 1.
            B = Convert.ToSingle((temp2 - temp3 * D) / temp4);
            A = Convert.ToSingle((sumXZ - B * sumXY - D * sumX) / sumX2);
            return new Data3dPlaneFactorStruct
            {
                A = A,
                B = B,
                C = -1,
                D = D,
            };
        }

        /// <summary>
        /// 计算点到3D平面的距离
        /// 距离公式：d=|Ax+By+Cz+D|/sqrt(A^2+B^2+C^2)
        /// </summary>
        /// <param name="ABCD">最小二乘方拟合平面方程系数</param>
        public static float GetDistance(float[] ABCD, float x, float y, float z)
        {
            // ABCD must hold at least four values, in A, B, C, D order. For the plane 0, 0, -1, 0
            // (z = 0) and a point with z = 5, temp1 is 5, temp2 is 1 and the distance is 5.
            float A = ABCD[0];
            float B = ABCD[1];
            float C = ABCD[2];
            float D = ABCD[3];
            float temp1 = Math.Abs(A * x + B * y + C * z + D);
            float temp2 = Convert.ToSingle(Math.Sqrt(A * A + B * B + C * C));
            return temp1 / temp2;
        }

        /// <summary>
        /// 根据3D平面方程计算Z值
        /// 公式：Z=（-D-Ax-By）/C
        /// </summary>
        public static float GetHeight(float[] ABCD, float x, float y)
        {
            // With A = 2, B = 0, C = -1, D = 1 and x = 3, the result is 6 + 0 + 1 = 7.
            float A = ABCD[0];
            float B = ABCD[1];
            float C = ABCD[2];
            float D = ABCD[3];
            // Dividing by C requires C ≠ 0. Planes from GetPlaneFactors always have C = -1.
            return -A / C * x - B / C * y - D / C;
        }
        #endregion
    }
}
