/*
 * Exercises offline detection on synthetic 40 by 20 scans: a two-key material with five base
 * planes is saved and loaded as current, a height map is written as a scan file, and
 * Bootstrapper's recheck measures it. Each test instance owns a temporary folder, and on disposal
 * it restores the last project name and summary settings and removes the material and its results.
 * Two further tests cover the sensor manager reading a text height map and a scan file round trip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Keyboard.Core;
using Keyboard.Material.Component;
using SeldeVan;
using SeldeVan._3D;
using SeldeVan.Detect;
using SeldeVan.Material;
using SeldeVan.Scan3D;
using Xunit;

namespace Keyboard.Tests
{
    public class ScanTests : IDisposable
    {
        private const int W = 40, H = 20;
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ScanTests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured when the instance is built so Dispose can put the shared configuration back
        /// after a test changes it.
        /// </summary>
        private readonly string _lastProject = AppConfig.Instance.LastProjectName;
        private readonly ResultSummarySaveConfig _summary = AppConfig.Instance.SummarySave;

        public ScanTests() => Directory.CreateDirectory(_dir);

        public void Dispose()
        {
            // Clears finished rechecks so a later Recheck, which takes the last entry, cannot pick
            // up one from this test.
            Bootstrapper.ClearRecheckFinishedProcess();
            MaterialManager.Instance.DeleteProject("ScanA");
            var results = Path.Combine(FileDirectory.SavedDetectResultFolder, "ScanA");
            if (Directory.Exists(results)) Directory.Delete(results, true);
            (AppConfig.Instance.LastProjectName, AppConfig.Instance.SummarySave) = (_lastProject, _summary);
            AppConfig.Instance.Save();
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// The lower limit is the negated upper one, so limit 0.1 gives -0.1 and +0.1.
        /// </summary>
        private static ToleranceRange Range(float standard, float limit) =>
            new ToleranceRange { Standard = standard, ToleranceLowerLimit = -limit, ToleranceUpperLimit = limit };

        /// <summary>
        /// Material "ScanA", loaded as the current one: key A at its four corners (A2 without a tolerance), key B at three
        /// (its lower left missing), a line A1-A3 without a tolerance, four base planes and a fifth on a patch without data.
        /// </summary>
        private static SeldeVanMaterial SaveMaterial(float limit)
        {
            var m = MaterialManager.Instance.NewProject("ScanA");
            m.DetectItems = new List<SeldeVanStepItem> { new SeldeVanStepItem { Index = 1, Name = "正向" } };
            var a = new KeyItem { Name = "A", Location = new PointF(10, 10), Width = 10, Height = 10 };
            var b = new KeyItem { Name = "B", Location = new PointF(25, 10), Width = 10, Height = 10 };
            // Names come from i % 4 + 1: indices 0-3 give A1-A4 and indices 4-6 give B1-B3. Index
            // 1 (A2) alone gets a null tolerance; the rest get standard 1 with ±limit.
            var points = new[] { (a, 7, 7, PointLocation.KeyTopLeft), (a, 12, 7, PointLocation.KeyTopRight), (a, 12, 12, PointLocation.KeyDownRight),
                (a, 7, 12, PointLocation.KeyDownLeft), (b, 22, 7, PointLocation.KeyTopLeft), (b, 27, 7, PointLocation.KeyTopRight), (b, 27, 12, PointLocation.KeyDownRight) }
                .Select((p, i) => new KeyPointItem { KeyId = p.Item1.Id, Name = p.Item1.Name + (i % 4 + 1), LocationType = p.Item4, Location = new PointF(p.Item2, p.Item3), Radius = 1, Sequence = i, Tolerance = i == 1 ? null : Range(1f, limit) }).ToList();
            // Both modes get empty lists first so the Thimble mode is saved empty; Normal is then
            // replaced with the two keys and their points.
            foreach (var mode in new[] { DetectKeyMode.Normal, DetectKeyMode.Thimble })
                (m.KeyItems[mode], m.KeyPoints[mode], m.AdjacentPoints[mode]) = (new List<KeyItem>(), new List<KeyPointItem>(), new List<KeyLinePointItem>());
            (m.KeyItems[DetectKeyMode.Normal], m.KeyPoints[DetectKeyMode.Normal]) = (new List<KeyItem> { a, b }, points);
            m.AdjacentPoints[DetectKeyMode.Normal].Add(new KeyLinePointItem { Name = "A1-A3", KeyId = a.Id, StartPointId = points[0].Id, EndPointId = points[2].Id, Start = points[0].Location, End = points[2].Location });
            // Every Normal-mode tolerance range gets standard 0 and ±limit, so the test's limit
            // governs all of them.
            foreach (var range in m.ToleranceRanges[DetectKeyMode.Normal].Values)
                range.Replace(Range(0f, limit));
            // The first four sit on the 0 base near the corners; (17,17) lies inside the 15-19
            // patch that SaveScan fills with 100.
            foreach (var (x, y) in new[] { (2, 2), (37, 2), (2, 17), (37, 17), (17, 17) })
                m.KeyBasePlaneItems.Add(new KeyBasePlaneItem { Name = $"B{x}-{y}", Location = new PointF(x, y), Width = 2, Height = 2 });
            m.Save();
            // Returned from LoadProject so callers edit the loaded current material, as the second
            // test does with its base planes.
            return MaterialManager.Instance.LoadProject("ScanA");
        }

        /// <summary>Base 0, keys A and B 1.0 high, no data (100) at x 15-19, y 15-19; saved as lmi1_40_20.data.</summary>
        private string SaveScan()
        {
            // Index i maps to x = i % 40 and y = i / 40. For example, i = 617 is (17,15), inside
            // the no-data patch, while (7,7) lies on key A at 1.
            var z = Enumerable.Range(0, W * H).Select(i => (x: i % W, y: i / W))
                .Select(p => p.x >= 15 && p.x < 20 && p.y >= 15 ? 100f : p.y >= 5 && p.y < 15 && (p.x >= 5 && p.x < 15 || p.x >= 20 && p.x < 30) ? 1f : 0f).ToArray();
            var file = Path.Combine(_dir, $"lmi1_{W}_{H}.data");
            Assert.True(Data3DHelper.SaveData(file, new Scan3DDataSimple { Name = "lmi1", Width = W, Height = H, Data = z, Rotate90 = -1 }));
            return file;
        }

        /// <summary>Runs the recheck (P15) on the file and waits for its detection to finish.</summary>
        private static DetectStepItem Recheck(string file)
        {
            // The wait blocks until RunRecheck's task completes, but the step's detection may
            // still be running, hence the spin on IsFinished with LastError as the failure text.
            Task.Run(() => Bootstrapper.RunRecheck(file)).Wait();
            var step = Bootstrapper.RecheckFinishedProcess.Last();
            Assert.True(SpinWait.SpinUntil(() => step.IsFinished, 5000), step.LastError);
            return step;
        }

        [Fact]
        public void DetectionLeavesAFailedBasePlaneOutMarksPointsAndLinesWithoutToleranceNgAndSavesAKeyMissingAPoint()
        {
            AppConfig.Instance.SummarySave = new ResultSummarySaveConfig { FolderPath = _dir };
            SaveMaterial(0.1f);
            // With limit 0.1, only A2, which has no tolerance, is expected NG, and the A1-A3 line,
            // also without one, is NG too.
            var r = Recheck(SaveScan()).Result;

            Assert.Equal(new[] { "A2" }, r.KeyPoints.Where(p => p.IsNG).Select(p => p.Name));
            Assert.All(r.KeyPoints, p => Assert.Equal(p.Name == "A2" ? 1f : 0f, p.ZValue, 3));
            Assert.True(Assert.Single(r.KeyAdjacent).IsNG);

            // Finish the part (P12): result, summary and scan are saved, and the result loads back.
            var part = new DetectResult("ScanA", r.SerialNumber);
            part.Results[1] = r;
            part.SaveAsync().Wait();
            // The summary CSV is written to the folder set above and named by material and
            // creation day; its three lines are the key row, the header row and this part's row.
            var csv = File.ReadAllLines(Path.Combine(_dir, $"ScanA#{part.CreateTime:yyyy-MM-dd}.csv"));
            Assert.Equal(3, csv.Length);
            // Key A's quoted name in the first row must stand above its first point column, A1, in
            // the header row.
            Assert.Equal(Array.IndexOf(csv[1].Split(','), "A1"), Array.IndexOf(csv[0].Split(','), "\"A\""));
            // Seven points come back, so key B with only three corners is still saved.
            Assert.Equal(7, DetectResult.Load(Path.GetFileName(part.ProjectFolder), part.CreateTime, "ScanA").Results[1].KeyPoints.Count);
        }

        [Fact]
        public void RecheckIsNgWhenTheScanCannotBeReadOrHasFewerThanThreeBasePlanes()
        {
            // Limit 10 keeps every point inside tolerance, so NG can come only from the base
            // planes and, later, from the unreadable file.
            var m = SaveMaterial(10f);
            m.KeyPoints[DetectKeyMode.Normal][1].Tolerance = Range(1f, 10f);
            var file = SaveScan();
            // Removing indices 2-4 from the loaded material leaves the planes at (2,2) and (37,2),
            // which is fewer than three.
            m.KeyBasePlaneItems.RemoveRange(2, 3);
            Assert.True(Recheck(file).Result.IsNG);

            File.WriteAllText(file, "not a scan");
            Assert.True(Recheck(file).Result.IsNG);
        }

        [Fact]
        public void ScanBringsTheHeightMapIntoLmi3DData()
        {
            var file = Path.Combine(_dir, "keys.txt");
            // Two rows of three values; the fifth sample, 100, comes through unchanged.
            File.WriteAllText(file, "1.250 1.500 2.000\n0.800 100.0 3.125\n");
            Environment.SetEnvironmentVariable("LMI3D_HEIGHTMAP", file);
            AppConfig.Instance.LmiListenIP = "127.0.0.1";
            var manager = LMI3DManager.Instance;
            try
            {
                Assert.True(manager.Init(AppConfig.Instance.LmiListenIP, 0), manager.LastError);
                var data = new LMI3DData();
                Assert.True(manager.Start(data), manager.LastError);
                var result = manager.TryGetScanDataAsync(5000).Result;

                Assert.True(result.Success, manager.LastError);
                // The scan fills the LMI3DData passed to Start rather than a new one.
                Assert.Same(data, result.Data);
                Assert.Equal(3, data.Width);
                Assert.Equal(2, data.Height);
                var expected = new[] { 1.25f, 1.5f, 2f, 0.8f, 100f, 3.125f };
                for (var i = 0; i < expected.Length; i++)
                    Assert.Equal(expected[i], data.ZData[i], 0.0001);
                // After one scan the manager stops by itself, and UnInit needs it stopped.
                Assert.True(SpinWait.SpinUntil(() => !manager.IsStarted, 2000));
                Assert.True(manager.UnInit());
            }
            finally
            {
                Environment.SetEnvironmentVariable("LMI3D_HEIGHTMAP", null);
            }
        }

        [Fact]
        public void SavedScanFileReadsBackEqual()
        {
            // Every seventh value is 100 and the rest differ, so a lossy or reordered round trip
            // would not match.
            var data = new LMI3DData
            {
                Name = "lmi1", Width = 4, Height = 30, ZResolution = 0.0005f, Rotate90 = 2, H_Flip = true,
                ZData = Enumerable.Range(0, 120).Select(i => i % 7 == 0 ? 100f : i % 4 * 0.25f + i / 4 * 0.001f).ToArray()
            };
            Assert.True(data.Save3DData(_dir));

            // LZ4-compressed MessagePack: an extension (ext 8/16/32) of type 99, as scan files have always been written.
            var bytes = File.ReadAllBytes(Path.Combine(_dir, data.Scan3dDataFileName));
            // MessagePack ext 8, 16 and 32 carry a 1, 2 or 4 byte length after their lead byte, so
            // the type byte sits at index 2, 3 or 5; any other lead byte gives index -1 and the
            // test throws.
            Assert.Equal(99, bytes[new[] { 2, 3, 5 }[Array.IndexOf(new byte[] { 0xC7, 0xC8, 0xC9 }, bytes[0])]]);

            // Name, Width and Height are set before loading because the file is found by the same
            // name that Save3DData wrote.
            var read = new LMI3DData { Name = "lmi1", Width = 4, Height = 30 };
            Assert.True(read.LoadScanData(_dir));
            Assert.Equal(data.ZData, read.ZData);
            // V_Flip was never set, so it reads back false.
            Assert.Equal(new object[] { "lmi1", 4, 30, 0.0005f, 2, true, false },
                new object[] { read.Name, read.Width, read.Height, read.ZResolution, read.Rotate90, read.H_Flip, read.V_Flip });
        }
    }
}
