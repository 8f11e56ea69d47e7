/*
 * Grab-bag helpers: reading and saving app config settings, packing integers to and from bits and
 * 16-bit words, point-in-ellipse tests, finding the first free number in an index array, default
 * instance creation, dictionary type checks, pseudo-random ids, hex parsing and drive free space.
 * The only shared state is one Random seeded from the clock.
 */
using Keyboard.Core.Message;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;

namespace Keyboard.Core
{
    public static class Utils
    {
        private static readonly Random _random = new Random((int)DateTime.Now.Ticks);

        public static ConnectionStringSettings GetConnectionSetting()
        {
            // When DefaultConn is set, it names the connection string to use, and an unknown name
            // yields null. With no connection strings at all, a placeholder named "Error" is
            // returned, whose connection string is a message. Otherwise the last entry wins, so
            // with 3 entries index 2 is used.
            string defaultConn = ConfigurationManager.AppSettings["DefaultConn"];
            if (!string.IsNullOrEmpty(defaultConn))
            {
                return ConfigurationManager.ConnectionStrings[defaultConn];
            }
            else if (ConfigurationManager.ConnectionStrings.Count == 0)
                return new ConnectionStringSettings("Error", "App.Config(Web.config)未配置数据库链接");
            
            int lastIndex = ConfigurationManager.ConnectionStrings.Count - 1;
            lastIndex = (lastIndex < 0) ? 0 : lastIndex;
            return ConfigurationManager.ConnectionStrings[lastIndex];
        }

        public static void SaveAppConfig(string key, string value)
        {
            Configuration configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            AppSettingsSection appSetting = configFile.AppSettings;
            // Removing the key first makes Add replace its value instead of adding to the existing
            // entry.
            if (appSetting.Settings.AllKeys.Contains(key))
                appSetting.Settings.Remove(key);
            appSetting.Settings.Add(key, value);
            configFile.Save(ConfigurationSaveMode.Modified);
            // Refreshing the section makes later AppSettings reads see the saved value instead of
            // the cached one.
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// 整型转换为BitArray
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static BitArray IntToBitArray(int value) => new BitArray(new int[] { value });

        /// <summary>
        /// ushort转BitArray
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static BitArray UshortToBitArray(ushort value) => new BitArray(BitConverter.GetBytes(value));

        /// <summary>
        /// BitArray转bool[]
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool[] BitArrayToBoolArray(BitArray value)
        {
            bool[] target = new bool[value.Length];
            value.CopyTo(target, 0);
            return target;
        }

        /// <summary>
        /// Int转两两Ushort
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static ushort[] IntToUshort(int value)
        {
            byte[] bytes = new byte[4];
            // BitArray packs bit 0 into the low bit of byte 0, so the bytes are little-endian. The
            // low 16 bits come first: 0x00012345 gives { 0x2345, 0x0001 } on a little-endian
            // machine.
            new BitArray(new int[] { value }).CopyTo(bytes, 0);
            return new ushort[] { BitConverter.ToUInt16(bytes, 0), BitConverter.ToUInt16(bytes, 2) };
        }

        /// <summary>
        /// 2个ushort元素转换为int
        /// </summary>
        /// <param name="u1"></param>
        /// <param name="u2"></param>
        /// <returns></returns>
        public static int DoubleUshortToInt(ushort u1, ushort u2)
        {
            // Inverse of IntToUshort, with u1 as the low word and u2 as the high word. 0x2345 and
            // 0x0001 give 0x00012345 = 74565, and a u2 of 0x8000 or more gives a negative int.
            byte[] bytes = new byte[4];
            BitConverter.GetBytes(u1).CopyTo(bytes, 0);
            BitConverter.GetBytes(u2).CopyTo(bytes, 2);
            return BitConverter.ToInt32(bytes, 0);
        }

        public static bool IsInEllipseGraphicsPath(PointF center, float xRadius, float yRadius, PointF location)
        {
            // The ellipse's bounding box: center (10, 10) with radii 5 and 3 gives (5, 7, 10, 6).
            RectangleF rect = new RectangleF(center.X - xRadius, center.Y - yRadius, xRadius * 2, yRadius * 2);
            GraphicsPath path = new GraphicsPath();
            path.AddEllipse(rect);
            var inside = path.IsVisible(location);
            path.Dispose();
            Debug.WriteLine("1-IsInEllipseGraphicsPath Point:{0} {1}", location, inside ? "Inside" : "Outside");
            return inside;
        }

        /// <summary>
        /// 判断设备圆形Rect中的点
        /// </summary>
        /// <param name="center">设备矩形中心点</param>
        /// <param name="xRadius">长轴半径</param>
        /// <param name="yRadius">z轴半径</param>
        /// <param name="location">检查点</param>
        /// <returns></returns>
        public static bool IsInEllipse(PointF center, float xRadius, float yRadius, PointF location)
        {
            if (xRadius <= 0 || yRadius <= 0)
                return false;
            PointF lp = new PointF(location.X - center.X, location.Y - center.Y);
            // Tests x²/a² + y²/b² < 1 on the offset from center. The test is strict, so boundary
            // points count as outside. For center (0, 0), radii 4 and 2, the point (2, 1) gives
            // 0.25 + 0.25 = 0.5, so it is inside.
            return lp.X * lp.X / (xRadius * xRadius) + lp.Y * lp.Y / (yRadius * yRadius) < 1;
        }

        public static int NextSequenceInArray(this int[] indexes, int start = 0)
        {
            if (indexes == null || indexes.Length == 0)
                return start;

            // Sorts the caller's array in place.
            Array.Sort(indexes);
            for (int i = 0; i < indexes.Length; i++)
            {
                // Returns the first value from start up to start + Length − 1 that is absent: {0,
                // 1, 3} with start 0 gives 2. When all are present, the fallback returns the
                // largest plus one: {5, 6} with start 5 gives 7.
                int k = i + start;
                if (!indexes.Contains(k))
                {
                    return k;
                }
            }
            return indexes.LastOrDefault() + 1;
        }

        public static T Generic<T>()
        {
            Type type = typeof(T);
            // Reference types need a public parameterless constructor, otherwise Activator throws.
            // Value types get their default.
            if (type.IsClass)
                return (T)Activator.CreateInstance(type);
            else
                return default(T);
        }

        /// <summary>
        /// 判断是否是字典类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool IsDictionary(Type type)
        {
            if (!type.IsGenericType)
                return false;
            Type generic = type.GetGenericTypeDefinition();

            // True only for constructed Dictionary<K, V> and IDictionary<K, V>. Other generic
            // dictionaries, Hashtable, and non-generic subclasses of Dictionary give false.
            return generic.IsAssignableFrom(typeof(Dictionary<,>)) || generic.IsAssignableFrom(typeof(IDictionary<,>));
        }

        public static long RandomNumber()
        {
            // Appends the decimal random value to the decimal tick count: 123456 and 42 give
            // 12345642. The random part is not zero-padded, and once TickCount turns negative the
            // result is negative.
            string str = $"{Environment.TickCount}{ _random.Next(0, 1000)}";
            return Convert.ToInt64(str);
        }

        /// <summary>
        /// 十六进制字符串转byte[]
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        public static byte[] StringToByteArray(string hex)
        {
            // Every "0x" is removed, so "0x1A2B" becomes "1A2B" and yields { 0x1A, 0x2B }. An odd
            // digit count makes the last Substring throw, and null input throws.
            hex = hex.ToUpper().Replace("0X", "");
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }

        /// <summary>
        /// 获取指定驱动器的剩余空间总大小(单位为G)
        /// </summary>
        /// <returns>指定驱动器的剩余空间总大小(单位为G)</returns>
        public static float GetDriverFreeSpace(string driveName)
        {
            if (string.IsNullOrEmpty(driveName))
                return 0;
            float HardDiskFreeSpace = 0;
            // Expects a bare letter: "c" becomes "c:\", matched against drive names ignoring case.
            // An unknown drive gives 0.
            driveName = driveName + ":\\";
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.Name.ToLower() == driveName.ToLower())
                {
                    // Bytes are divided by 2^30, so 53,687,091,200 free bytes give 50.
                    // TotalFreeSpace ignores per-user quotas, and a drive that is not ready throws
                    // here.
                    HardDiskFreeSpace = (drive.TotalFreeSpace / (1024 * 1024 * 1024f));
                }
            }
            return HardDiskFreeSpace;
        }

        public static DriveInfo GetDriveInfo(string driveName)
        {
            try
            {
                // Accepts "C", "C:" or "C:\". Names the DriveInfo constructor rejects give null,
                // while a well-formed letter with no drive behind it still returns an object.
                return new DriveInfo(driveName);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
