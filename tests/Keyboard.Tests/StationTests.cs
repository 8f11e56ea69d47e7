/*
 * Runs whole station cycles through Bootstrapper on a 50 by 30 height-map grid. The constructor
 * writes a passing map and one with key A's top-right corner raised to 1.3, redirects summary and
 * shop-floor output into a temporary folder, subscribes to input triggers and output-state
 * notifications, and saves and loads material StationA. The helpers pulse inputs and then wait for
 * their effect, because the IO monitor and detection run on other threads. Dispose stops the
 * station, releases the sensor and restores the four settings the constructor changed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Keyboard.Core;
using Keyboard.Core.Notification;
using Keyboard.Material.Component;
using Newtonsoft.Json.Linq;
using OfficeOpenXml;
using SeldeVan;
using SeldeVan.Common;
using SeldeVan.Detect;
using SeldeVan.IO;
using SeldeVan.Material;
using SeldeVan.Notification;
using SeldeVan.Scan3D;
using Xunit;

namespace Keyboard.Tests
{
    /// <summary>
    /// The station's jobs (P9-P13, P21) driven through Bootstrapper as the program runs it: the software IO
    /// and ports of Storage/AppConfig.json, inputs written as a click on the IO panel writes them, the sensor
    /// stand-in reading a height map, and materials made and saved through MaterialManager.
    /// </summary>
    public class StationTests : IDisposable
    {
        private const int W = 50, H = 30;
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "StationTests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Holds every input trigger the IO monitor raises; Click counts the entries of one event
        /// type to tell a new trigger from older ones.
        /// </summary>
        private readonly ConcurrentQueue<IOPortTriggerEventArgs> _triggers = new ConcurrentQueue<IOPortTriggerEventArgs>();
        /// <summary>
        /// Holds output port states (Mode 1) as reported to the IO panel; Pulsed searches this
        /// queue and RunPart drains it for each part.
        /// </summary>
        private readonly ConcurrentQueue<IoPortItem> _outputs = new ConcurrentQueue<IoPortItem>();
        private readonly EventSubscribeResponse _ioPanel;
        private readonly AppConfig _config = AppConfig.Instance;
        private readonly ResultSummarySaveConfig _savedSummary;
        private readonly ShopFloorConfig _savedShopFloor;
        private readonly float _savedUsage;
        private readonly DetectMode _savedMode;
        private readonly string _ok, _ng;

        public StationTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "sf"));
            _ok = HeightMap("ok.txt", 1.0);
            _ng = HeightMap("ng.txt", 1.3);
            Environment.SetEnvironmentVariable("LMI3D_HEIGHTMAP", _ok);
            (_savedSummary, _savedShopFloor, _savedUsage, _savedMode) = (_config.SummarySave, _config.ShopFloor, _config.DiskUsagePercent, _config.DetectMode);
            _config.DetectMode = DetectMode.Normal;
            _config.SummarySave = new ResultSummarySaveConfig { FolderPath = Path.Combine(_dir, "summary") };
            _config.ShopFloor = new ShopFloorConfig { EnableShopFloor = true, ShopFloorFolder = Path.Combine(_dir, "sf"), FileExtension = "txt", UserNumber = "U7", LineNumber = "L2" };
            _config.DiskUsagePercent = 0;
            IOMonitorManager.IoSignalTrigger += OnTrigger;
            // What the IO panel is told of the outputs.
            _ioPanel = EventNotificationCenter.Subcribe<IoStateChangeNotificationData>(data =>
            {
                // Only output entries are queued here; inputs arrive through OnTrigger.
                foreach (var item in data.PortItems.Where(x => x.Mode == 1)) _outputs.Enqueue(item);
            });
            // The material is loaded as current, so tests that load no other material run against
            // it.
            SaveMaterial("StationA");
        }

        public void Dispose()
        {
            // Stop and UnInit come first so nothing is running when the material and result
            // folders are deleted.
            Bootstrapper.Stop();
            SeldeVan._3D.LMI3DManager.Instance.UnInit();
            IOMonitorManager.IoSignalTrigger -= OnTrigger;
            EventNotificationCenter.UnSubscribe(_ioPanel);
            Environment.SetEnvironmentVariable("LMI3D_HEIGHTMAP", null);
            (_config.SummarySave, _config.ShopFloor, _config.DiskUsagePercent, _config.DetectMode) = (_savedSummary, _savedShopFloor, _savedUsage, _savedMode);
            MaterialManager.Instance.DeleteProject("StationA");
            var results = Path.Combine(FileDirectory.SavedDetectResultFolder, "StationA");
            if (Directory.Exists(results)) Directory.Delete(results, true);
            AppConfig.Instance.Save();
            Directory.Delete(_dir, true);
        }

        private void OnTrigger(object sender, IOPortTriggerEventArgs e) => _triggers.Enqueue(e);

        /// <summary>Flat base at 0 with two raised keys at 1.0, key A's top right corner at cornerA, one point without data (100).</summary>
        private string HeightMap(string name, double cornerA)
        {
            var sb = new StringBuilder();
            for (var y = 0; y < H; y++)
            {
                for (var x = 0; x < W; x++)
                {
                    // Key A spans x 5-14 and the space key x 20-39, both over y 5-14. Inside key
                    // A, the area x 11-14, y 5-8 takes cornerA, which covers A2 at (13,7) but not
                    // A1 at (7,7) or A3 at (13,13).
                    var z = x >= 11 && x <= 14 && y >= 5 && y <= 8 ? cornerA
                        : y >= 5 && y <= 14 && (x >= 5 && x <= 14 || x >= 20 && x <= 39) ? 1.0 : 0.0;
                    // Invariant culture keeps the decimal point a dot whatever the machine's
                    // locale; (48,0) is written as the 100 no-data value.
                    sb.Append(x == 48 && y == 0 ? "100" : z.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture)).Append(' ');
                }
                sb.AppendLine();
            }
            var file = Path.Combine(_dir, name);
            File.WriteAllText(file, sb.ToString());
            return file;
        }

        /// <summary>
        /// Every range is ±0.1 about its standard, so a reading 0.3 above the standard is NG.
        /// </summary>
        private static ToleranceRange Range(ToleranceType type, float standard) =>
            new ToleranceRange { Type = type, Standard = standard, ToleranceLowerLimit = -0.1f, ToleranceUpperLimit = 0.1f };

        /// <summary>
        /// Key A (its four corners) and a space key (corners and the middles of its upper and lower edges), one
        /// adjacent line between them, four base planes; made and saved as the material editor saves.
        /// </summary>
        private static void SaveMaterial(string name)
        {
            var m = MaterialManager.Instance.NewProject(name);
            m.ScanSetting = new Scan3DSetting { Width = W, Height = H, MaxScanMilliseconds = 3000 };
            // Step 1 reports through OK port 25 and NG port 24, which the measurement test waits
            // for.
            m.DetectItems = new List<SeldeVanStepItem>
            {
                new SeldeVanStepItem { Index = 1, Name = "正向", PreparePort = 0, StartPort = 30, OKPort = 25, NGPort = 24 },
                new SeldeVanStepItem { Index = 2, Name = "反向", PreparePort = 1, StartPort = 30, OKPort = 4, NGPort = 27 },
            };
            var keyA = new KeyItem { Name = "A", Location = new PointF(10, 10), Width = 10, Height = 10 };
            var space = new KeyItem { Name = "Space", Location = new PointF(30, 10), Width = 20, Height = 10 };
            var points = new List<KeyPointItem>();
            // Sequence follows insertion order, and every point gets standard 1 with ±0.1,
            // matching the 1.0 key height in both maps.
            void Point(KeyItem key, string pointName, PointLocation location, float x, float y) =>
                points.Add(new KeyPointItem { KeyId = key.Id, Name = pointName, LocationType = location, Location = new PointF(x, y), Radius = 1, Sequence = points.Count, Tolerance = Range(ToleranceType.Point, 1f) });
            Point(keyA, "A1", PointLocation.KeyTopLeft, 7, 7);
            Point(keyA, "A2", PointLocation.KeyTopRight, 13, 7);
            Point(keyA, "A3", PointLocation.KeyDownRight, 13, 13);
            Point(keyA, "A4", PointLocation.KeyDownLeft, 7, 13);
            Point(space, "S1", PointLocation.KeyTopLeft, 22, 7);
            Point(space, "S2", PointLocation.KeyUp, 30, 7);
            Point(space, "S3", PointLocation.KeyTopRight, 38, 7);
            Point(space, "S4", PointLocation.KeyDownRight, 38, 13);
            Point(space, "S5", PointLocation.KeyDown, 30, 13);
            Point(space, "S6", PointLocation.KeyDownLeft, 22, 13);
            m.KeyItems[DetectKeyMode.Normal] = new List<KeyItem> { keyA, space };
            m.KeyPoints[DetectKeyMode.Normal] = points;
            // Joins A2 on key A to S1 on the space key; with standard 0, a 0.3 height difference
            // between them is NG.
            m.AdjacentPoints[DetectKeyMode.Normal] = new List<KeyLinePointItem>
            {
                new KeyLinePointItem { Name = "A2-S1", KeyId = keyA.Id, StartPointId = points[1].Id, EndPointId = points[4].Id, Start = points[1].Location, End = points[4].Location, Tolerance = Range(ToleranceType.AdjacentPointsBase, 0f) }
            };
            // The Thimble lists are set empty so the saved material has both modes.
            m.KeyItems[DetectKeyMode.Thimble] = new List<KeyItem>();
            m.KeyPoints[DetectKeyMode.Thimble] = new List<KeyPointItem>();
            m.AdjacentPoints[DetectKeyMode.Thimble] = new List<KeyLinePointItem>();
            // Each range keeps its own Type and gets standard 0 with ±0.1.
            foreach (var range in m.ToleranceRanges[DetectKeyMode.Normal].Values)
                range.Replace(Range(range.Type, 0f));
            // Base planes near the four corners of the flat 0 base.
            foreach (var (x, y) in new[] { (2, 2), (47, 2), (2, 27), (47, 27) })
                m.KeyBasePlaneItems.Add(new KeyBasePlaneItem { Name = $"B{x}-{y}", Location = new PointF(x, y), Width = 2, Height = 2 });
            m.Save();
            MaterialManager.Instance.LoadProject(name);
        }

        /// <summary>
        /// Returns the first input port (Mode 0) for the event type; First throws if the
        /// configuration has none.
        /// </summary>
        internal static IOPortSetting Port(IOPortEventType type) =>
            AppConfig.Instance.IoSetting.Ports.First(x => x.Mode == 0 && x.EventType == type);

        private static bool WaitUntil(Func<bool> condition, int timeoutMs = 5000)
        {
            var watch = Stopwatch.StartNew();
            // Polls every 10 ms and returns false only once the timeout has passed with the
            // condition still false.
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs) return false;
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>Writes the input to its active level and back, as two clicks on its label in the IO panel write it,
        /// waiting until the first is handled.</summary>
        private void Click(IOPortEventType type)
        {
            // Counting first means that a trigger from an earlier click cannot satisfy the wait.
            var seen = _triggers.Count(x => x.EventType == type);
            IOMonitorManager.WriteInput(Port(type), true);
            Assert.True(WaitUntil(() => _triggers.Count(x => x.EventType == type) > seen), $"the {type} input was not seen");
            // Holds the active level for 50 ms, then writes it low and pauses 20 ms before the
            // caller goes on.
            Thread.Sleep(50);
            IOMonitorManager.WriteInput(Port(type), false);
            Thread.Sleep(20);
        }

        /// <summary>
        /// Reads ReadOutputBatch(0) as a bit mask; for example, port 14 is bit 14, so a mask with
        /// 0x4000 set gives 1.
        /// </summary>
        private static int Output(int port) => (int)(IOMonitorManager.IoController.ReadOutputBatch(0) >> port) & 1;

        /// <summary>
        /// A port counts as pulsed once the IO panel has been told of it at level 0 within 2 s.
        /// </summary>
        private bool Pulsed(int port) => WaitUntil(() => _outputs.Any(x => x.Port == port && x.Level == 0), 2000);

        private void StartStation()
        {
            Assert.True(Bootstrapper.Start(), Bootstrapper.LastError);
            Click(IOPortEventType.Start);
            // Start only arms the station; detection begins after the Start input.
            Assert.True(WaitUntil(() => Bootstrapper.IsDetecting), "the Start input did not start detecting");
        }

        private ProjectDetection Feed()
        {
            var count = Bootstrapper.DetectionInProcess.Count;
            Click(IOPortEventType.Feed);
            Assert.True(WaitUntil(() => Bootstrapper.DetectionInProcess.Count == count + 1), "no part was fed: " + Bootstrapper.LastError);
            // The fed part is the last entry once the in-process count has grown by one.
            return Bootstrapper.DetectionInProcess.Last();
        }

        /// <summary>Feed, scan and measure, then Reset; the grey image is made as the result canvas makes it when it shows the step.</summary>
        private ProjectDetection RunPart(string heightMap)
        {
            // The sensor reads the height map named in LMI3D_HEIGHTMAP, so setting it here chooses
            // this part's scan.
            Environment.SetEnvironmentVariable("LMI3D_HEIGHTMAP", heightMap);
            // Draining the old output notifications means Pulsed sees only this part's OK or NG
            // port.
            while (_outputs.TryDequeue(out _)) { }
            var part = Feed();
            Click(IOPortEventType.Scan3D);
            Assert.True(WaitUntil(() => part.IsComplete), "the scan never finished: " + part.DetectItems[0].LastError);
            Assert.True(part.DetectItems[0].Result.Data3D.TryGetZBitmap(out _));
            // The folder is taken before Reset, which ends the part's cycle and starts the saving
            // awaited below.
            var folder = part.Result.ProjectFolder;
            Click(IOPortEventType.Reset);
            // The scan data file appearing in the folder marks the part as saved.
            Assert.True(WaitUntil(() => File.Exists(Path.Combine(folder, $"lmi1_{W}_{H}.data"))), "the part was not saved");
            return part;
        }

        [Fact]
        public void StartNeedsAMaterialAndEachFedPartGetsTheNextSerialOrAValidScannedSn()
        {
            // Loading a project and then deleting it leaves no usable material, so Start fails
            // with the expected message.
            MaterialManager.Instance.NewProject("StationNone").Save();
            MaterialManager.Instance.LoadProject("StationNone");
            MaterialManager.Instance.DeleteProject("StationNone");
            Assert.False(Bootstrapper.Start());
            Assert.Equal("未加载物料配置信息，启动失败!", Bootstrapper.LastError);

            MaterialManager.Instance.LoadProject("StationA");
            Assert.True(Bootstrapper.Start(), Bootstrapper.LastError);
            Assert.True(IOMonitorManager.IsStarted);
            // A Feed before the Start input creates no part.
            Click(IOPortEventType.Feed);
            Assert.Empty(Bootstrapper.DetectionInProcess);
            Click(IOPortEventType.Start);
            Assert.True(WaitUntil(() => Bootstrapper.IsDetecting));
            var first = Feed();
            var second = Feed();
            // A serial is K- followed by ten digits and a five-digit count starting at 00001, and
            // the next part adds one; for example, K-123456789000001 is followed by
            // K-123456789000002.
            Assert.Matches(@"^K-\d{10}00001$", first.SerialNumber);
            Assert.Equal("K-" + (long.Parse(first.SerialNumber.Substring(2)) + 1), second.SerialNumber);
            Assert.Equal("StationA", first.Result.MaterialName);

            // Stopping drops the parts under detection; with the SN check on, each part takes the SN typed by the scanner.
            Bootstrapper.Stop();
            // With this SN check, each part takes the scanned SN, and an SN of any length other
            // than 6 is refused.
            MaterialManager.Current.SnCheck = new SNCheckConfig { EnableSNCheck = true, SNLength = 6, SNCheckMode = 2 };
            StartStation();
            KeyboardInputMonitor.Instance.IsStart = true;
            void Scan(string sn)
            {
                // Uppercase letters and digits share their Keys values with their character codes,
                // so the cast types them; Enter ends the code.
                foreach (var key in sn.Select(c => (Keys)c).Concat(new[] { Keys.Enter }))
                    KeyboardInputMonitor.Instance.Invoke(new KeyEventArgs(key));
            }
            Scan("AB12345");
            Click(IOPortEventType.Feed);
            Assert.Empty(Bootstrapper.DetectionInProcess);
            // Seven characters against the required six: the part is refused, and the message
            // names both.
            Assert.Equal("SN码(AB12345)长度必须为:6,当前不满足要求", Bootstrapper.LastError);
            Scan("AB1234");
            Assert.Equal("AB1234", Feed().SerialNumber);
        }

        [Fact]
        public void ScanMeasuresKeyHeightsLinesAndTiltsAndWritesTheOkOrNgPort()
        {
            var scans = new ConcurrentQueue<string>();
            // Records serial numbers from scan-finished notifications, the ones the result canvas
            // and statistics panel receive.
            var shown = EventNotificationCenter.Subcribe<ProjectScanFinishedNotificationData>(x => scans.Enqueue(x.SerialNumber));
            StartStation();
            var okPart = RunPart(_ok);
            var ok = okPart.Result.Results[1];
            Assert.True(WaitUntil(() => scans.Contains(okPart.SerialNumber)), "the result canvas and statistics panel were not told of the scan");
            EventNotificationCenter.UnSubscribe(shown);
            Assert.True(Pulsed(25), "OK port 25 not written");
            Assert.False(ok.IsNG);
            Assert.Equal(10, ok.KeyPoints.Count);
            // On the passing map, every point reads 1.0 raw and ZValue 0 against its standard of
            // 1, inside ±0.1.
            Assert.All(ok.KeyPoints, p => Assert.Equal((0f, 1f, false), ((float)Math.Round(p.ZValue, 3), (float)Math.Round(p.LmiZValue, 3), p.IsNG)));
            Assert.Equal(4, ok.BasePlanes.Count(x => Math.Abs(x.ZValue) < 0.001));
            // Key A is expected to have six zero, passing tilts and the space key four.
            Assert.Equal(new[] { 6, 4 }, ok.Keys.Select(k => k.Tilts.Count(t => t != null && Math.Abs(t.Value) < 0.001 && !t.IsNG)));
            Assert.Equal(0f, Assert.Single(ok.KeyAdjacent).Value, 3);

            var ng = RunPart(_ng).Result.Results[1];
            Assert.True(Pulsed(24), "NG port 24 not written");
            // Outputs were drained before this part, so any port 25 entry would mean an OK was
            // also written.
            Assert.DoesNotContain(_outputs, x => x.Port == 25 && x.Level == 0);
            Assert.True(ng.IsNG);
            Assert.Equal(new[] { "A2" }, ng.KeyPoints.Where(p => p.IsNG).Select(p => p.Name));
            // A2 reads 1.3 on this map, 0.3 above its standard of 1 and outside ±0.1.
            Assert.Equal(0.3f, ng.KeyPoints.Single(p => p.Name == "A2").ZValue, 3);
            var keyA = ng.Keys.Single(k => k.Name == "A");
            Assert.True(keyA.IsNG && keyA.IsTiltNG);
            // The values match A1 = 1.0 and A2 = 1.3: DistanceX is 1.0 - 1.3 = -0.3, the right-up
            // to left-down slant is A2 - A4 = 0.3, and ZAverage is (0 + 0.3 + 0 + 0) / 4 = 0.075
            // over the point ZValues.
            Assert.Equal(-0.3f, keyA.Tilts.Single(t => t.Type == ToleranceType.DistanceX).Value, 3);
            Assert.Equal(0.3f, keyA.Tilts.Single(t => t.Type == ToleranceType.InKeySlantRightUp2LeftDown).Value, 3);
            Assert.Equal(0.075f, keyA.ZAverage, 3);
            Assert.False(ng.Keys.Single(k => k.Name == "Space").IsNG);
            // The A2-S1 line differs by 1.3 - 1.0 = 0.3 against standard 0, so it is NG.
            Assert.Equal((0.3f, true), ((float)Math.Round(ng.KeyAdjacent[0].Value, 3), ng.KeyAdjacent[0].IsNG));
        }

        [Fact]
        public void ResetCountsThePartAndSavesItsResultScanImageSummaryAndShopFloorFiles()
        {
            StartStation();
            var ok = RunPart(_ok);
            var ng = RunPart(_ng);
            // Switching the extension before the third part sends that part to an .xlsx summary
            // instead of the CSV.
            _config.SummarySave.FileExtension = ".xlsx";
            var ok2 = RunPart(_ok);

            var statistics = Bootstrapper.YieldStatistics;
            // Three parts with one NG give a yield of 2/3, which rounds to 0.6667.
            Assert.Equal((3L, 1L, 0.6667), (statistics.Total, statistics.NgCount, Math.Round(statistics.Yield, 4)));

            var folder = ng.Result.ProjectFolder;
            var json = JObject.Parse(File.ReadAllText(Path.Combine(folder, ng.SerialNumber + "_data.json")));
            Assert.Equal(("StationA", ng.SerialNumber, true), ((string)json["MaterialName"], (string)json["SerialNumber"], (bool)json["Results"]["1"]["IsNG"]));
            Assert.Equal(0.075, (double)json["Results"]["1"]["Keys"][0]["ZAverage"], 3);
            Assert.Equal(6, json["Results"]["1"]["Keys"][0]["Tilts"].Count());
            var scan = new LMI3DData { Name = "lmi1", Width = W, Height = H };
            Assert.True(scan.LoadScanData(folder));
            // Index 6 * 50 + 12 is (12,6), inside key A's raised corner, so the saved scan keeps
            // 1.3 there.
            Assert.Equal(1.3f, scan.ZData[6 * W + 12], 3);
            using (var image = new Bitmap(Path.Combine(folder, $"lmi1_{W}_{H}.bmp")))
                Assert.Equal(new Size(W, H), image.Size);

            var day = $"{ng.Result.CreateTime:yyyy-MM-dd}";
            var csv = File.ReadAllLines(Path.Combine(_dir, "summary", $"StationA#{day}.csv"));
            // The CSV lines are the key row, the header row, then the OK and NG parts; the third
            // part went to the .xlsx.
            Assert.Equal(4, csv.Length);
            Assert.StartsWith("测试时间,K/B,模式,结果,A1,A2,A3,A4,最大倾斜,左右高度差,", csv[1]);
            var row = csv[3].Split(',');
            // The NG row has as many columns as the header: column 1 is the serial with the step
            // suffix #1, column 3 is FAIL, column 5 is A2's 0.3000 and column 9 is the -0.3000 of
            // key A's DistanceX tilt.
            Assert.Equal((csv[1].Split(',').Length, $"\"{ng.SerialNumber}#1\"", "FAIL", "0.3000", "-0.3000"), (row.Length, row[1], row[3], row[5], row[9]));
            Assert.Contains($"\"{ok.SerialNumber}#1\",\"普通模式\",PASS,0.0000", csv[2]);
            using (var xlsx = new ExcelPackage(new FileInfo(Path.Combine(_dir, "summary", $"StationA#{day}.xlsx"))))
            {
                var sheet = xlsx.Workbook.Worksheets.Single();
                // EPPlus cells are 1-based: row 2 is the header and row 3 the third part, and
                // columns 6 and 10 match CSV columns 5 and 9.
                Assert.Equal(($"{ok2.SerialNumber}#1", "PASS", "A2", "左右高度差"), (sheet.Cells[3, 2].Text, sheet.Cells[3, 4].Text, sheet.Cells[2, 6].Text, sheet.Cells[2, 10].Text));
            }

            // The shop-floor file is named after the serial and holds the result line with FAIL,
            // the material, the configured user U7, line L2 and the part's time to the minute.
            Assert.Equal($"[Test Result]{Environment.NewLine}Test Result={ng.SerialNumber},FAIL,StationA,Misadex,U7,L2,{ng.Result.CreateTime:yyyy.MM.dd-HH:mm}",
                File.ReadAllText(Path.Combine(_dir, "sf", ng.SerialNumber + "-Ixsafen.txt")));
        }

        [Fact]
        public void AlarmRefusesFeedAndSetsTheLightsUntilItClears()
        {
            StartStation();
            // After Start, output 10 is on and output 14 off; the alarm turns 14 on and output 11
            // is pulsed.
            Assert.Equal((1, 0), (Output(10), Output(14)));
            while (_outputs.TryDequeue(out _)) { }
            IOMonitorManager.WriteInput(Port(IOPortEventType.Alarm), true);
            Assert.True(WaitUntil(() => Bootstrapper.IsAlarm));
            Click(IOPortEventType.Feed);
            Assert.Empty(Bootstrapper.DetectionInProcess);
            // While an alarm is active, a Feed is refused with this message.
            Assert.Equal("当前有异常警报未处理或急停开启，此进料信号无效！", Bootstrapper.LastError);
            Assert.Equal((1, 1), (Output(10), Output(14)));
            Assert.True(Pulsed(11), "the yellow light does not blink");

            IOMonitorManager.WriteInput(Port(IOPortEventType.Alarm), false);
            Assert.True(WaitUntil(() => !Bootstrapper.IsAlarm));
            Feed();
            // Once the alarm clears, output 14 goes back off.
            Assert.Equal(0, Output(14));
        }

        [Fact]
        public void LocalSequenceStartsWithNoMaterialLoadedAndGoesOnAfterARestart()
        {
            // With this flag, serials take K- with eight digits, as checked below; it is reset in
            // finally so that other tests keep the default.
            _config.SaveSequenceLocal = true;
            try
            {
                MaterialManager.Instance.NewProject("StationNone").Save();
                MaterialManager.Instance.LoadProject("StationNone");
                MaterialManager.Instance.DeleteProject("StationNone");
                // The station is reinitialised while no material is loaded, and only then is
                // StationA loaded.
                Bootstrapper.UnInit();
                Bootstrapper.Init(true);
                MaterialManager.Instance.LoadProject("StationA");
                StartStation();
                Assert.Equal(new[] { "K-00000001", "K-00000002" }, new[] { Feed().SerialNumber, Feed().SerialNumber });
                Bootstrapper.Stop();
                StartStation();
                // Stop and Start keep the count, so the third part continues at 3.
                Assert.Equal("K-00000003", Feed().SerialNumber);
            }
            finally
            {
                _config.SaveSequenceLocal = false;
            }
        }

        [Fact]
        public void AFailedScanStartFreesTheSensorAndARefusedOneLeavesTheRunningScanStarted()
        {
            var lmi = SeldeVan._3D.LMI3DManager.Instance;
            Assert.True(lmi.Init(_config.LmiListenIP), lmi.LastError);
            Environment.SetEnvironmentVariable("LMI3D_HEIGHTMAP", Path.Combine(_dir, "missing.txt"));
            // A missing height-map file makes Start fail; the next Start with the variable cleared
            // must still succeed, which shows the failure freed the sensor.
            Assert.False(lmi.Start());
            Environment.SetEnvironmentVariable("LMI3D_HEIGHTMAP", null);
            Assert.True(lmi.Start(), lmi.LastError);
            // A second Start while a scan is running is refused, and UnInit is refused while
            // started; Stop ends the scan.
            Assert.False(lmi.Start());
            Assert.False(lmi.UnInit());
            Assert.True(lmi.Stop());
        }

        [Fact]
        public void AnAcceleratorThatEndsAtOnceDoesNotHoldTheSensorStart()
        {
            // An accelerator program that exits at once, with a 100 ms init sleep;
            // StartGoAccelerator must return within 5 s.
            var saved = (_config.LmiGoAcceleratorEnable, _config.LmiGoAccelerator, _config.LmiInitSleepMilliseconds);
            (_config.LmiGoAcceleratorEnable, _config.LmiGoAccelerator, _config.LmiInitSleepMilliseconds) = (true, "/bin/true", 100);
            try
            {
                var start = System.Threading.Tasks.Task.Run(() => SeldeVan._3D.LMI3DManager.Instance.StartGoAccelerator());
                Assert.True(start.Wait(5000), "the accelerator start still waits for a program that has ended");
            }
            finally
            {
                (_config.LmiGoAcceleratorEnable, _config.LmiGoAccelerator, _config.LmiInitSleepMilliseconds) = saved;
            }
        }

        [Fact]
        public void ASecondAlarmPortSetsTheLightsAndAnEmergencyReleaseWithNoEmergencyStopStartsNothing()
        {
            // An extra alarm input on port 9, monitored on both edges and removed again in
            // finally.
            var second = new IOPortSetting { Name = "报警2", Port = 9, EventType = IOPortEventType.Alarm, MonitorMode = IOMonitorMode.Both };
            _config.IoSetting.Ports.Add(second);
            try
            {
                Assert.True(Bootstrapper.Start(), Bootstrapper.LastError);
                // What the IO monitor reports when an emergency button held at the station's start is let go.
                Bootstrapper.OnIoTriggerEmergency(new IOPortTriggerEventArgs { Port = 7, EventType = IOPortEventType.Emergency, Level = 0, TriggerLevel = 1 });
                // Level 0 against trigger level 1 on port 7 reports the release; it must not start
                // detecting, so this Feed creates no part.
                Click(IOPortEventType.Feed);
                Assert.Empty(Bootstrapper.DetectionInProcess);

                Click(IOPortEventType.Start);
                IOMonitorManager.WriteInput(Port(IOPortEventType.Alarm), true);
                Assert.True(WaitUntil(() => Bootstrapper.IsAlarm));
                IOMonitorManager.WriteInput(Port(IOPortEventType.Alarm), false);
                Assert.True(WaitUntil(() => !Bootstrapper.IsAlarm));
                Feed();
                Assert.Equal(0, Output(14));
                IOMonitorManager.WriteInput(second, true);
                // An alarm on the added port must turn output 14 on, as the first alarm port does.
                Assert.True(WaitUntil(() => Output(14) == 1), "the alarm on the second port left the green light on");
                IOMonitorManager.WriteInput(second, false);
            }
            finally
            {
                _config.IoSetting.Ports.Remove(second);
            }
        }

        [Fact]
        public async System.Threading.Tasks.Task RecheckOfAStep12ScanRunsStep12()
        {
            // Adds step 12 to the loaded material; the scan file named lmi12, with all-zero data,
            // is expected to select this step.
            MaterialManager.Current.DetectItems.Add(new SeldeVanStepItem { Index = 12, Name = "复检", PreparePort = 12, StartPort = 30, OKPort = 25, NGPort = 24 });
            var file = Path.Combine(_dir, $"lmi12_{W}_{H}.data");
            Assert.True(Data3DHelper.SaveData(file, new SeldeVan._3D.Scan3DDataSimple { Name = "lmi12", Width = W, Height = H, Data = new float[W * H], Rotate90 = -1 }));
            await Bootstrapper.RunRecheck(file);
            // The finished recheck's step index shows which step ran.
            Assert.Equal(12, Bootstrapper.RecheckFinishedProcess.Last().StepItem.Index);
        }

        [Fact]
        public void DiskCleanupRemovesResultFoldersOlderThanTheKeptDays()
        {
            var root = MaterialManager.Current.ResultRootFolder;
            // Creates date folders one day beyond and one day within SavedResultKeepDays, which
            // are 31 and 29 days ago for 30 kept days; Parent is the date folder.
            var old = Directory.CreateDirectory(Path.Combine(root, $"{DateTime.Today.AddDays(-_config.SavedResultKeepDays - 1):yyyy-MM-dd}", "K-1#10-00-00")).Parent;
            var recent = Directory.CreateDirectory(Path.Combine(root, $"{DateTime.Today.AddDays(1 - _config.SavedResultKeepDays):yyyy-MM-dd}", "K-2#10-00-00")).Parent;
            // Starting the station runs the cleanup; the wait allows it to finish after Start
            // returns.
            Assert.True(Bootstrapper.Start(), Bootstrapper.LastError);
            Assert.True(WaitUntil(() => !Directory.Exists(old.FullName)), "the old folder was kept");
            Assert.True(Directory.Exists(recent.FullName));
        }
    }
}
