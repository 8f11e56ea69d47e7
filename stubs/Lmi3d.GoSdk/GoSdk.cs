// Stand-in for the LMI 3D sensor SDK (Lmi3d.GoSdk): only the members the program calls. It opens no
// connection. GoSystem.Start hands the data handler one GoDataSet with a GoUniformSurfaceMsg read from
// the height-map file named by the environment variable LMI3D_HEIGHTMAP; with none named nothing arrives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lmi3d.GoSdk.Messages;
using Lmi3d.Zen;
using Lmi3d.Zen.Io;

namespace Lmi3d.GoSdk
{
    public static class GoSdkLib
    {
        public static void Construct() { }
    }

    public enum GoMode
    {
        Surface
    }

    public class GoSetup : KObject
    {
        public GoMode ScanMode { get; set; }
    }

    public class GoSensor : KObject
    {
        public GoSensor(KIpAddress address) { Address = address; }

        public KIpAddress Address { get; }

        public GoSetup Setup { get; } = new GoSetup();

        /// <summary>Nothing is contacted: the height-map file stands in for the device.</summary>
        public void Connect() { }
    }

    public class GoAccelerator : KObject
    {
        public void Start() { }

        public void Stop() { }
    }

    public class GoDataSet : KObject
    {
        private readonly List<KObject> _items;

        public GoDataSet(params KObject[] items) { _items = new List<KObject>(items); }

        public long Count => _items.Count;

        public KObject Get(long index) => _items[(int)index];

        public override void Dispose()
        {
            _items.ForEach(i => i.Dispose());
            _items.Clear();
        }
    }

    public class GoSystem : KObject
    {
        public delegate void DataFx(KObject data);

        /// <summary>Environment variable naming the height-map file: rows of whitespace-separated heights in mm.</summary>
        public const string HeightMapVariable = "LMI3D_HEIGHTMAP";

        /// <summary>A point with no data, as the program marks it (raw value short.MinValue).</summary>
        public const double InvalidHeight = 100.0;

        /// <summary>Time a scan takes before its data arrives: as with a sensor that scans once triggered, well
        /// after the program's Start has returned (which clears its whole Z buffer first).</summary>
        private const int ScanMilliseconds = 500;

        private DataFx _dataHandler;
        private bool _dataEnabled;
        private int _run;

        public GoSensor FindSensorByIpAddress(KIpAddress address) => new GoSensor(address);

        public void EnableData(bool enable) => _dataEnabled = enable;

        public void SetDataHandler(DataFx handler) => _dataHandler = handler;

        public void Start()
        {
            var run = Interlocked.Increment(ref _run);
            var file = Environment.GetEnvironmentVariable(HeightMapVariable);
            var handler = _dataHandler;
            if (string.IsNullOrEmpty(file) || !_dataEnabled || handler == null)
                return;
            var msg = ReadHeightMap(file);
            Task.Run(async () =>
            {
                await Task.Delay(ScanMilliseconds);
                // A scan stopped (or restarted) meanwhile delivers nothing.
                if (run == Volatile.Read(ref _run))
                    handler(new GoDataSet(msg));
            });
        }

        public void Stop() => Interlocked.Increment(ref _run);

        public void Disconnect() => Stop();

        public override void Dispose()
        {
            Stop();
            _dataHandler = null;
        }

        /// <summary>
        /// Reads the heights (mm, one text row per scan row) and turns them into raw values with a
        /// ZResolution (nm) and ZOffset (um) chosen so the valid heights fit a short.
        /// </summary>
        private static GoUniformSurfaceMsg ReadHeightMap(string path)
        {
            var rows = new List<double[]>();
            foreach (var line in File.ReadAllLines(path))
            {
                var cells = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (cells.Length == 0)
                    continue;
                if (rows.Count > 0 && cells.Length != rows[0].Length)
                    throw new FormatException($"{path}: row {rows.Count + 1} has {cells.Length} heights, the first row {rows[0].Length}");
                rows.Add(Array.ConvertAll(cells, c => double.Parse(c, CultureInfo.InvariantCulture)));
            }
            if (rows.Count == 0)
                throw new FormatException(path + ": no heights");

            var valid = rows.SelectMany(r => r).Where(h => h != InvalidHeight).DefaultIfEmpty(0).ToArray();
            double min = valid.Min(), max = valid.Max();
            long zResolution = Math.Max(1, (long)Math.Ceiling((max - min) * 1e6 / 64000));
            long zOffset = (long)Math.Round((max + min) / 2 * 1000);
            int width = rows[0].Length;
            var raw = new short[rows.Count * width];
            for (int i = 0; i < raw.Length; i++)
            {
                double h = rows[i / width][i % width];
                raw[i] = h == InvalidHeight ? short.MinValue : (short)Math.Round((h * 1e6 - zOffset * 1000.0) / zResolution);
            }
            return new GoUniformSurfaceMsg(raw, width, rows.Count, zResolution, zOffset);
        }
    }
}
