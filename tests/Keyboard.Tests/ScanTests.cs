using System;
using System.IO;
using System.Linq;
using System.Threading;
using SeldeVan;
using SeldeVan._3D;
using SeldeVan.Scan3D;
using Xunit;

namespace Keyboard.Tests
{
    public class ScanTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ScanTests-" + Guid.NewGuid().ToString("N"));

        public ScanTests() => Directory.CreateDirectory(_dir);

        public void Dispose() => Directory.Delete(_dir, true);

        [Fact]
        public void ScanBringsTheHeightMapIntoLmi3DData()
        {
            var file = Path.Combine(_dir, "keys.txt");
            File.WriteAllText(file, "1.250 1.500 2.000\n0.800 100.0 3.125\n");
            Environment.SetEnvironmentVariable("LMI3D_HEIGHTMAP", file);
            AppConfig.Instance.LmiListenIP = "127.0.0.1";
            var manager = LMI3DManager.Instance;
            try
            {
                Assert.True(manager.Init(AppConfig.Instance.LmiListenIP, 0), manager.LastError);
                var data = new LMI3DData();
                Assert.True(manager.Start(data), manager.LastError);
                var result = manager.TryGetScanDataSync(5000).Result;

                Assert.True(result.Success, manager.LastError);
                Assert.Same(data, result.Data);
                Assert.Equal(3, data.Width);
                Assert.Equal(2, data.Height);
                var expected = new[] { 1.25f, 1.5f, 2f, 0.8f, 100f, 3.125f };
                for (var i = 0; i < expected.Length; i++)
                    Assert.Equal(expected[i], data.ZData[i], 0.0001);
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
            var data = new LMI3DData
            {
                Name = "lmi1", Width = 4, Height = 30, ZResolution = 0.0005f, Rotate90 = 2, H_Flip = true,
                ZData = Enumerable.Range(0, 120).Select(i => i % 7 == 0 ? 100f : i % 4 * 0.25f + i / 4 * 0.001f).ToArray()
            };
            Assert.True(data.Save3DData(_dir));

            // LZ4-compressed MessagePack: an extension (ext 8/16/32) of type 99, as scan files have always been written.
            var bytes = File.ReadAllBytes(Path.Combine(_dir, data.Scan3dDataFileName));
            Assert.Equal(99, bytes[new[] { 2, 3, 5 }[Array.IndexOf(new byte[] { 0xC7, 0xC8, 0xC9 }, bytes[0])]]);

            var read = new LMI3DData { Name = "lmi1", Width = 4, Height = 30 };
            Assert.True(read.LoadScanData(_dir));
            Assert.Equal(data.ZData, read.ZData);
            Assert.Equal(new object[] { "lmi1", 4, 30, 0.0005f, 2, true, false },
                new object[] { read.Name, read.Width, read.Height, read.ZResolution, read.Rotate90, read.H_Flip, read.V_Flip });
        }
    }
}
