/*
 * Drives the station IO through the static IOMonitorManager, mostly with the software
 * LocalVisualIOController and once with LeadShineIOCardController. Each fact builds port settings
 * with Input and Output, then calls Start. Start swaps AppConfig.Instance's IO settings,
 * subscribes to IoSignalTrigger, starts the monitor and waits for its first poll. xUnit makes a
 * new instance per fact, so the fields capture the settings before each fact and Dispose
 * unsubscribes, stops the monitor and puts them back. Triggers arrive from the monitor's thread
 * into a concurrent queue, and TriggersAfter takes a snapshot of them. Outputs are read back as
 * bits of the controller's output batch.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using SeldeVan;
using SeldeVan.IO;
using Xunit;

namespace Keyboard.Tests
{
    /// <summary>
    /// The station's IO through IOMonitorManager, started on AppConfig.Instance.IoSetting as
    /// Bootstrapper.Start starts it.
    /// </summary>
    public class IOTests : IDisposable
    {
        /// <summary>
        /// Concurrent because the monitor raises triggers on its own thread while the test reads
        /// them.
        /// </summary>
        private readonly ConcurrentQueue<IOPortTriggerEventArgs> _triggers = new ConcurrentQueue<IOPortTriggerEventArgs>();
        /// <summary>
        /// Captured when the instance is built, before Start replaces it, so Dispose can restore
        /// it.
        /// </summary>
        private readonly IOControlSetting _savedSetting = AppConfig.Instance.IoSetting;
        private readonly bool _savedLight = AppConfig.Instance.IsEnableThreeColorLight;

        /// <summary>
        /// Mode 0 marks an input; the name is just the event type. MonitorMode chooses which edges
        /// raise a trigger.
        /// </summary>
        private static IOPortSetting Input(int port, IOPortEventType type, IOMonitorMode mode) =>
            new IOPortSetting { Name = type.ToString(), Port = port, Mode = 0, EventType = type, Level = 0, MonitorMode = mode, Duration = 100 };

        /// <summary>
        /// Mode 1 marks an output. Level is the level the port takes when signalled, and Duration
        /// is how long it holds that level before reversing.
        /// </summary>
        private static IOPortSetting Output(string name, int port, IOPortEventType type, int level, int duration = 100) =>
            new IOPortSetting { Name = name, Port = port, Mode = 1, EventType = type, Level = level, MonitorMode = IOMonitorMode.None, Duration = duration };

        /// <summary>
        /// The settings go in before IOMonitorManager.Start reads them, and the handler is attached
        /// first so no early trigger is missed.
        /// </summary>
        private void Start(string controller, params IOPortSetting[] ports)
        {
            AppConfig.Instance.IsEnableThreeColorLight = true;
            AppConfig.Instance.IoSetting = new IOControlSetting { IOControllerType = controller, Ports = ports.ToList() };
            IOMonitorManager.IoSignalTrigger += OnTrigger;
            // On failure, LastError becomes the assert message.
            Assert.True(IOMonitorManager.Start(), IOMonitorManager.LastError);
            // A non-empty IoBitArrays means the monitor has polled at least once, so later edges
            // are measured against a known state.
            Assert.True(WaitUntil(() => IOMonitorManager.IoBitArrays.Count > 0, 5000), "the monitor never polled");
        }

        private void OnTrigger(object sender, IOPortTriggerEventArgs e) => _triggers.Enqueue(e);

        /// <summary>
        /// Unsubscribes before stopping so no trigger lands in a finished fact; a fact that already
        /// called Stop gets a second Stop here.
        /// </summary>
        public void Dispose()
        {
            IOMonitorManager.IoSignalTrigger -= OnTrigger;
            IOMonitorManager.Stop();
            AppConfig.Instance.IoSetting = _savedSetting;
            AppConfig.Instance.IsEnableThreeColorLight = _savedLight;
        }

        /// <summary>
        /// Tests the condition every 5 ms and gives false once timeoutMs has passed. The condition
        /// is always tried at least once.
        /// </summary>
        private static bool WaitUntil(Func<bool> condition, int timeoutMs)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs) return false;
                Thread.Sleep(5);
            }
            return true;
        }

        /// <summary>
        /// Bit n of output group 0 is port n's level; for example, port 25 is (batch &gt;&gt; 25)
        /// &amp; 1.
        /// </summary>
        private static int OutputBit(int port) => (int)(IOMonitorManager.IoController.ReadOutputBatch(0) >> port) & 1;

        /// <summary>
        /// Drains leftovers, performs the write, then waits a fixed 300 ms for the monitor to poll.
        /// The empty checks rely on that window.
        /// </summary>
        private List<IOPortTriggerEventArgs> TriggersAfter(Action write)
        {
            while (_triggers.TryDequeue(out _)) { }
            write();
            Thread.Sleep(300);
            return _triggers.ToList();
        }

        [Fact]
        public void InputRaisesItsEventTypeOnTheEdgesItsMonitorModeNames()
        {
            var feed = Input(4, IOPortEventType.Feed, IOMonitorMode.Low);
            var emergency = Input(2, IOPortEventType.Emergency, IOMonitorMode.Both);
            var start = Input(6, IOPortEventType.Start, IOMonitorMode.High);
            var ignored = Input(7, IOPortEventType.Stop, IOMonitorMode.None);
            Start(nameof(LocalVisualIOController), feed, emergency, start, ignored);

            // Writing true drives the port to level 0. Feed watches Low, so this edge raises one
            // trigger at level 0, and the release below raises none.
            var fed = TriggersAfter(() => IOMonitorManager.WriteInput(feed, true));
            var trigger = Assert.Single(fed);
            Assert.Equal((4, IOPortEventType.Feed, 0), (trigger.Port, trigger.EventType, trigger.TriggerLevel));
            Assert.Empty(TriggersAfter(() => IOMonitorManager.WriteInput(feed, false)));

            // Both mode raises on each edge: level 0 going in and level 1 coming out.
            Assert.Equal(IOPortEventType.Emergency, Assert.Single(TriggersAfter(() => IOMonitorManager.WriteInput(emergency, true))).EventType);
            Assert.Equal(1, Assert.Single(TriggersAfter(() => IOMonitorManager.WriteInput(emergency, false))).TriggerLevel);

            // High mode ignores the drop to 0 and raises only on the return to 1.
            Assert.Empty(TriggersAfter(() => IOMonitorManager.WriteInput(start, true)));
            var started = Assert.Single(TriggersAfter(() => IOMonitorManager.WriteInput(start, false)));
            Assert.Equal((IOPortEventType.Start, 1), (started.EventType, started.TriggerLevel));

            // A port with MonitorMode None never raises, whatever is written.
            Assert.Empty(TriggersAfter(() => IOMonitorManager.WriteInput(ignored, true)));
        }

        [Fact]
        public void OutputSignalWritesTheLevelThenItsReverseAfterDuration()
        {
            // Signalled level 0 for 300 ms; the idle port reads 1.
            var ok = Output("正向检测OK", 25, IOPortEventType.Other, 0, duration: 300);
            Start(nameof(LocalVisualIOController), ok);
            Assert.Equal(1, OutputBit(25));

            Assert.True(IOMonitorManager.EnqueueOutputIoSignal(25));
            // The stopwatch starts only once the drop is seen, so the 300 ms hold shows as at
            // least 200 ms here, and the port is still 0 at 150 ms.
            Assert.True(WaitUntil(() => OutputBit(25) == 0, 1000), "the port never took its level");
            var pulse = Stopwatch.StartNew();
            Thread.Sleep(150);
            Assert.Equal(0, OutputBit(25));
            Assert.True(WaitUntil(() => OutputBit(25) == 1, 1000), "the port never went back");
            Assert.InRange(pulse.ElapsedMilliseconds, 200, 1000);
        }

        [Fact]
        public void ThreeColorLightWritesTheColoursPort()
        {
            // Colours are found by their output names; both ports idle at 1.
            var red = Output("红灯", 20, IOPortEventType.ThreeColorLight, 0);
            var green = Output("绿灯", 22, IOPortEventType.ThreeColorLight, 0);
            Start(nameof(LocalVisualIOController), red, green);
            Assert.Equal(1, OutputBit(22));

            Assert.True(IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Red, true)));
            // Turning red on puts its port at level 0 and leaves green at 1.
            Assert.Equal((0, 1), (OutputBit(20), OutputBit(22)));
            Assert.True(IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Red, false)));
            Assert.Equal(1, OutputBit(20));
            // No yellow port is configured, so the request reports false.
            Assert.False(IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Yellow, true)));
        }

        [Fact]
        public void BlinkingYellowLightStopsWithTheMonitor()
        {
            // The third ThreeColorState argument asks for blinking; Duration 100 is the blink
            // step.
            var yellow = Output("黄灯", 21, IOPortEventType.ThreeColorLight, 0, duration: 100);
            Start(nameof(LocalVisualIOController), yellow);
            Assert.True(IOMonitorManager.TurnThreeColorLight(new IOMonitorManager.ThreeColorState(IOMonitorManager.ThreeColorEnum.Yellow, true, true)));
            Assert.True(WaitUntil(() => OutputBit(21) == 0, 2000), "the light never blinked");
            // After Stop, the port returns to 1 within a second and must not drop again for 1.5 s.
            IOMonitorManager.Stop();
            Assert.True(WaitUntil(() => OutputBit(21) == 1, 1000));
            Assert.False(WaitUntil(() => OutputBit(21) == 0, 1500), "the light still blinks after stop");
        }

        [Fact]
        public void HeartbeatOutputPulsesWhileStarted()
        {
            var ping = Output("心跳检测", 18, IOPortEventType.Ping, 0);
            Start(nameof(LocalVisualIOController), ping);
            // The heartbeat port must go to 1 and then back to 0, each within a second, with
            // nothing but the monitor running.
            Assert.True(WaitUntil(() => OutputBit(18) == 1, 1000) && WaitUntil(() => OutputBit(18) == 0, 1000), "no heartbeat pulse");
        }

        [Fact]
        public void SoftwareIOReadsEachPortAtTheBitItsWriteSets()
        {
            var scan = Input(0, IOPortEventType.Scan3D, IOMonitorMode.Low);
            var ok = Output("正向检测OK", 31, IOPortEventType.Other, 0);
            Start(nameof(LocalVisualIOController), scan, ok);
            var card = IOMonitorManager.IoController;
            // Idle: both ports read 1 and port 0 reports high volt.
            Assert.Equal((1, 1, true), (IOMonitorManager.Read(scan), IOMonitorManager.Read(ok), card.IsHighVolt(0)));
            Assert.True(IOMonitorManager.WriteInput(scan, true) && IOMonitorManager.Write(ok, true));
            // After the writes, both read 0; port 0 and port 32 report no high volt.
            Assert.Equal((0, 0, false, false), (IOMonitorManager.Read(scan), IOMonitorManager.Read(ok), card.IsHighVolt(0), card.IsHighVolt(32)));
        }

        [Fact]
        public void LeadShineCardInitialisesReadsAndWritesThroughTheCardLibrary()
        {
            var ng = Output("正向检测NG", 24, IOPortEventType.Other, 0);
            var feed = Input(4, IOPortEventType.Feed, IOMonitorMode.Low);
            // The controller type name in the settings picks the card controller.
            Start(nameof(LeadShineIOCardController), ng, feed);
            Assert.IsType<LeadShineIOCardController>(IOMonitorManager.IoController);

            Assert.Equal(1, IOMonitorManager.Read(feed));
            Assert.True(IOMonitorManager.Write(ng, true));
            Assert.Equal(0, IOMonitorManager.Read(ng));
            // The batch comes back as bytes; the first four taken as a UInt32 hold port 24's level
            // at bit 24, matching the single-port read.
            Assert.Equal(0, (int)(BitConverter.ToUInt32(IOMonitorManager.ReadBatch(new IOCardGroup { GroupNumber = 0, Type = 1 }), 0) >> 24) & 1);
            Assert.True(IOMonitorManager.Write(ng, false));
            Assert.Equal(1, IOMonitorManager.Read(ng));
        }
    }
}
