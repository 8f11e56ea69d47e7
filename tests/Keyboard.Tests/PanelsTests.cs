/*
 * End-to-end tests run the real main window, material list and editor, IO panel, log and
 * statistics panels, and result canvas on a WinForms synchronization context. The constructor
 * builds and loads a material whose keys and points line up with the synthetic scan SaveScan
 * writes. Dispose deletes that material and puts back the shared configuration. A 100 ms timer
 * calls Answer, which handles each modal window the program opens: material forms go to _drive,
 * file dialogs get _file, the admin login gets its password, and message boxes are closed with
 * their text kept. Pump runs the message loop until a condition holds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Keyboard.Core.Message;
using Keyboard.Material.Component;
using SeldeVan;
using SeldeVan._3D;
using SeldeVan.Detect;
using SeldeVan.Forms;
using SeldeVan.IO;
using SeldeVan.Material;
using SeldeVan.Material.Dto;
using SeldeVan.Scan3D;
using SeldeVan.UserControls;
using SysaLix.EasyCanvas;
using Xunit;

namespace Keyboard.Tests
{
    /// <summary>
    /// P6 material list, P14 change material by IO, P15 recheck, P16 clear, P17 IO panel, P18 log panel, P19 statistics
    /// panel, P20 result canvas, P22 accelerator restart.
    /// Material "Panels": keys A and B, a point at each corner, on a 200x150 scan (base 0.5 mm, keys 4.2 mm)
    /// where B's upper right quarter stands 0.6 mm higher, so B is NG.
    /// </summary>
    public class PanelsTests : IDisposable
    {
        private const string Material = "Panels";
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own folder for scans, CSV
        /// exports and the missing accelerator path; Dispose removes it.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "PanelsTests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Written back in Dispose together with the configuration save, so the tests leave the
        /// last project setting as they found it.
        /// </summary>
        private readonly string _lastProject = AppConfig.Instance.LastProjectName;
        /// <summary>
        /// The context current before the constructor installs a WinForms one; Dispose restores it.
        /// </summary>
        private readonly SynchronizationContext _context = SynchronizationContext.Current;
        /// <summary>
        /// A WinForms timer ticks only while a message loop runs on this thread. That is a modal
        /// window's own loop or Pump's DoEvents, so Answer runs while a PerformClick is blocked on
        /// a dialog.
        /// </summary>
        private readonly System.Windows.Forms.Timer _answer = new System.Windows.Forms.Timer { Interval = 100 };
        /// <summary>
        /// Texts of the boxes Answer closed, in order. A modal form without a msgbox_text field
        /// adds null, which Boxes skips.
        /// </summary>
        private readonly List<string> _boxes = new List<string>();
        /// <summary>
        /// Material forms already posted to _drive, so later ticks while such a form is still open
        /// do not drive it a second time.
        /// </summary>
        private readonly HashSet<Form> _driven = new HashSet<Form>();
        /// <summary>
        /// Path typed into the next file dialog; null makes Answer press Cancel instead.
        /// </summary>
        private string _file;
        /// <summary>What the test does in the material list or editor once it is open.</summary>
        private Action<Form> _drive;

        public PanelsTests()
        {
            Directory.CreateDirectory(_dir);
            AppConfig.Instance.LmiListenIP = "127.0.0.1";
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            _answer.Tick += Answer;
            _answer.Start();
            // Builds the test material in code: one detection step, two keys with four corner
            // points each, no adjacent points and three base-plane squares.
            var m = MaterialManager.Instance.NewProject(Material);
            m.DetectItems.Add(new SeldeVanStepItem { Index = 1, Name = "正面", IsOnlyNGRoi = false });
            var corners = new[] { PointLocation.KeyTopLeft, PointLocation.KeyTopRight, PointLocation.KeyDownRight, PointLocation.KeyDownLeft };
            // Key centres (65, 65) and (135, 65) with size 50 sit in the middle of the raised
            // squares SaveScan writes, x 40–89 and 110–159 over y 40–89.
            var keys = new[] { new KeyItem { Name = "A", Location = new PointF(65, 65), Width = 50, Height = 50, Sort = 1 },
                new KeyItem { Name = "B", Location = new PointF(135, 65), Width = 50, Height = 50, Sort = 2 } };
            m.KeyItems[DetectKeyMode.Normal] = keys.ToList();
            // Point i of a key sits 15 right of the centre for i = 1 and 2, and 15 left otherwise;
            // y is 50 for i < 2 and 80 otherwise. For B this gives (120, 50), (150, 50), (150, 80)
            // and (120, 80). (150, 50) lies in the 4.8 mm area, 0.6 above the 4.2 that the
            // standard 3.7 over the 0.5 base expects, beyond the ±0.2 limits.
            m.KeyPoints[DetectKeyMode.Normal] = keys.SelectMany(k => corners.Select((c, i) => new KeyPointItem
            {
                KeyId = k.Id, Name = $"Z_{i + 1}", Sequence = i + 1, LocationType = c, Radius = 3,
                Location = new PointF(k.Location.X + (i == 1 || i == 2 ? 15 : -15), i < 2 ? 50 : 80),
                Tolerance = new ToleranceRange { Standard = 3.7f, ToleranceLowerLimit = -0.2f, ToleranceUpperLimit = 0.2f }
            })).ToList();
            // With no adjacent-point lines, the key-line CSV export in the statistics test holds
            // only its header.
            m.AdjacentPoints[DetectKeyMode.Normal] = new List<KeyLinePointItem>();
            // Every tolerance range of the normal mode gets standard 0 and ±0.3 limits, which B's
            // 0.6 mm rise also exceeds.
            foreach (var range in m.ToleranceRanges[DetectKeyMode.Normal].Values)
                (range.Standard, range.ToleranceLowerLimit, range.ToleranceUpperLimit) = (0, -0.3f, 0.3f);
            // The three squares sit on the 0.5 mm floor, outside both key areas and inside the 200
            // by 150 scan, so the base plane is fitted to the floor height.
            m.KeyBasePlaneItems.AddRange(new[] { new PointF(15, 15), new PointF(185, 15), new PointF(100, 135) }
                .Select(p => new KeyBasePlaneItem { Name = "P", Location = p, Width = 8, Height = 8 }));
            // Saved, then loaded so it is the current material when a test opens the main window
            // or runs a recheck.
            m.Save();
            MaterialManager.Instance.LoadProject(Material);
        }

        public void Dispose()
        {
            // Stopped first, so no Answer tick runs while the shared state below is being cleared.
            _answer.Dispose();
            // The recheck results are static and shared, so each test's results are dropped before
            // the next test.
            Bootstrapper.ClearRecheckFinishedProcess();
            MaterialManager.Instance.DeleteProject(Material);
            AppConfig.Instance.LastProjectName = _lastProject;
            AppConfig.Instance.Save();
            SynchronizationContext.SetSynchronizationContext(_context);
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void MaterialListCopiesLoadsAndDeletesWithItsButtonsAndTheTopBarShowsTheCurrentMaterial()
        {
            const string copy = Material + "-Copy";
            var rows = new List<string[]>();
            // Selects the row whose Tag is the material name and clicks the button. After the
            // click returns, it records every row's text, so each entry in rows shows the list the
            // button left behind.
            void Press(Form list, string name, string button)
            {
                var items = Find<ListView>(list, "listMaterials").Items.Cast<ListViewItem>();
                items.Single(x => (string)x.Tag == name).Selected = true;
                Find<Button>(list, button).PerformClick();
                rows.Add(items.Select(x => x.Text).ToArray());
            }
            // The first list shows are driven by Copy, which opens the editor: the copy is named
            // and saved there. The second list loads the test material and then deletes the copy.
            _drive = form =>
            {
                if (form is FrmMaterialManager)
                {
                    Find<TextBox>(form, "txtName").Text = copy;
                    Find<Button>(form, "btnSave").PerformClick();
                }
                else if (rows.Count == 0)
                    Press(form, Material, "btnCopy");
                else
                {
                    Press(form, Material, "btnLoad");
                    Press(form, copy, "btnDelete");
                }
            };
            RunMain(frm =>
            {
                // The top bar's material item shows the current material's name.
                var current = Find<ToolStrip>(frm, "toolStripTopBar").Items["menuMaterial"];
                // The list opens modally; Answer drives it from the timer and closes it, so the
                // assert after each click sees the result.
                MenuItem(frm, "menuMaterial", "menuMaterialManager").PerformClick();
                Assert.Equal(copy, current.Text);
                MenuItem(frm, "menuMaterial", "menuMaterialManager").PerformClick();
                Assert.Equal(Material, current.Text);
            });
            // Done before the asserts, so the copy is removed even when one of them fails.
            MaterialManager.Instance.DeleteProject(copy);
            // Three rows lists: after Copy the copy is current, after Load the test material is
            // current beside the copy, and after Delete the copy is gone.
            Assert.Equal(3, rows.Count);
            Assert.Contains(copy + " (当前)", rows[0]);
            Assert.Contains(Material, rows[0]);
            Assert.Contains(Material + " (当前)", rows[1]);
            Assert.Contains(copy, rows[1]);
            Assert.Contains(Material + " (当前)", rows[2]);
            Assert.DoesNotContain(rows[2], x => x.StartsWith(copy));
        }

        [Fact]
        public void ChangeSettingInputSwitchesToTheMaterialWithThatIoPortMadeInTheEditorAndStartsAgain()
        {
            // The input port the program reads as a request to change material.
            var change = StationTests.Port(IOPortEventType.ChangeSetting);
            RunMain(frm =>
            {
                // Shown modeless, so Answer, which only handles modal windows, leaves this editor
                // to the test.
                var editor = new FrmMaterialManager();
                editor.Show();
                Find<TextBox>(editor, "txtName").Text = "P14";
                Find<NumericUpDown>(editor, "txtIoPort").Value = change.Port;
                Find<Button>(editor, "btnSave").PerformClick();
                // Saving closes and disposes the editor.
                Assert.True(editor.IsDisposed);
                // The test material is loaded back before Start, so only the IO input can make P14
                // current.
                MaterialManager.Instance.LoadProject(Material);
                Find<Button>(frm, "btnStart").PerformClick();
                Assert.True(Bootstrapper.IsStarted, Bootstrapper.LastError);

                // Raising the input must restart detection with P14 as current material and in the
                // top bar; Pump waits up to 10 s for all three.
                IOMonitorManager.WriteInput(change, true);
                var current = Find<ToolStrip>(frm, "toolStripTopBar").Items["menuMaterial"];
                Assert.True(Pump(() => Bootstrapper.IsStarted && MaterialManager.Current?.Name == "P14" && current.Text == "P14"), "no switch to P14");
                // Lowered again so the port is left off.
                IOMonitorManager.WriteInput(change, false);
            });
            MaterialManager.Instance.DeleteProject("P14");
        }

        [Fact]
        public void StartButtonClickedWhileAStartOrStopHoldsTheMainWindowDoesNothing()
        {
            // The main window's private static semaphore, taken here by reflection. Holding it
            // stands for a start or stop already in progress.
            var busy = (SemaphoreSlim)typeof(FrmMain).GetField("MainUiSemaphoreSlim", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            RunMain(frm =>
            {
                busy.Wait();
                Find<Button>(frm, "btnStart").PerformClick();
                Assert.False(Bootstrapper.IsStarted);
                // A count still at 0 shows the click neither took nor released the held slot.
                Assert.Equal(0, busy.CurrentCount);
                busy.Release();
            });
        }

        [Fact]
        public void EditorShowsNoResultWhenThe3dFileOrKeyNameFileDialogIsCancelled()
        {
            // Modeless, so the file dialogs it opens are answered by Answer with _file. _file is
            // still null in this test, so every dialog is cancelled.
            var editor = new FrmMaterialManager();
            editor.Show();
            try
            {
                // ToolStripItem.OnDoubleClick is protected, so it is invoked through reflection to
                // stand for a double-click on the logo.
                typeof(ToolStripItem).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Find<ToolStripLabel>(editor, "labKeyboardLogo"), new object[] { EventArgs.Empty });
                Find<ToolStripMenuItem>(editor, "buttonRoiKeyName").PerformClick();
                // Only the key-name matching reports a box after its cancelled dialog; the 3D scan
                // and key-name setting texts must show none.
                Assert.Single(Boxes("自动匹配按键名称"));
                Assert.Empty(Boxes("3D扫描"));
                Assert.Empty(Boxes("按键名称配置"));
            }
            finally
            {
                editor.Close();
            }
        }

        [Fact]
        public void IoPanelClickOnAnInputLabelTogglesTheInputAndItsStateImage()
        {
            // Under mono with no window manager, a port's tooltip shown under the pointer makes its label leave and
            // enter again without end, so the pointer is kept in the screen's far corner, away from the panel.
            Cursor.Position = new Point(10000, 10000);
            // The IO panel's label for the feed input is named after its port number.
            var panel = Host(new IOMonitor());
            var feed = StationTests.Port(IOPortEventType.Feed);
            var label = Find<Label>(panel, $"labInputIO_{feed.Port}");
            Assert.True(IOMonitorManager.Start(), IOMonitorManager.LastError);
            try
            {
                // A click before the monitor's first poll would be taken as the starting state.
                Assert.True(Pump(() => IOMonitorManager.IoBitArrays.Count > 0));
                // Each click flips the input: the first is expected to leave it at 0 and the
                // second at 1. Both the port read and the label's image index must follow.
                foreach (var level in new[] { 0, 1 })
                {
                    SettingsTests.Click(label);
                    Assert.True(Pump(() => IOMonitorManager.Read(feed) == level && label.ImageIndex == level), $"the input did not go to {level}");
                }
            }
            finally
            {
                // In finally, so the monitor's polling stops even when an assert fails.
                IOMonitorManager.Stop();
                panel.FindForm().Close();
            }
        }

        [Fact]
        public void RecheckMenuShowsTheResultOfAScanFileAndRefusesAnUnknownName()
        {
            RunMain(frm =>
            {
                var recheck = MenuItem(frm, "menuMaterial", "menuMaterialReDetect");
                // A scan named xyz is refused with the invalid-data box; lmi1 further down is
                // accepted.
                _file = SaveScan("xyz");
                recheck.PerformClick();
                Assert.True(Pump(() => Boxes("手动复检").Length == 1));
                // With _file null the dialog is cancelled and no box follows, so the second box
                // can only come from the lmi1 recheck.
                _file = null;
                recheck.PerformClick();
                _file = SaveScan("lmi1");
                recheck.PerformClick();
                var grid = Find<DataGridView>(frm, "gridViewRecord");
                // One grid row per key, A then B.
                Assert.True(Pump(() => Boxes("手动复检").Length == 2 && grid.Rows.Count == 2));

                Assert.StartsWith("手动复检失败:选择的Lmi 3D数据不合法", Boxes("手动复检")[0]);
                Assert.Equal("手动复检完成", Boxes("手动复检")[1]);
                Assert.Equal(AppConfig.Instance.ShopFloor.NGName, Find<Label>(frm, "labResult").Text);
                var b = (KeyResultDto)grid.Rows[1].DataBoundItem;
                // B's second value is 0.6, the 4.8 against 4.2 rise of its raised corner. The
                // values are rounded to four places because they come from float sums.
                Assert.Equal(new object[] { "B", true, 0.0, 0.6, 0.6 }, new object[] { b.Name, b.IsNG, Math.Round(b.Z1, 4), Math.Round(b.Z2, 4), Math.Round(b.MaxTilt, 4) });
            });
        }

        [Fact]
        public void ClearMenuEmptiesTheQueuesCanvasesAndStatistics()
        {
            RunMain(frm =>
            {
                _file = SaveScan("lmi1");
                MenuItem(frm, "menuMaterial", "menuMaterialReDetect").PerformClick();
                var grid = Find<DataGridView>(frm, "gridViewRecord");
                // The clear is only pressed once the recheck has finished and filled the grid, so
                // it has results to remove.
                Assert.True(Pump(() => Boxes("手动复检完成").Any() && grid.Rows.Count == 2));
                MenuItem(frm, "menuMaterial", "menuClearDetection").PerformClick();

                var summary = Find<Label>(frm, "labSummary");
                // Pump waits for the grid to empty and the summary to show a production count of
                // 0.
                Assert.True(Pump(() => grid.Rows.Count == 0 && summary.Text.StartsWith("产能:0 |")));
                Assert.Empty(Bootstrapper.RecheckFinishedProcess);
                // The result canvas is the first control of the canvasPage1 page; its private
                // _currentResult must be dropped.
                Assert.Null(Field(frm.Controls.Find("canvasPage1", true)[0].Controls[0], "_currentResult"));
                Assert.Equal(new[] { "0", "0" }, new[] { Find<Label>(frm, "labOK").Text, Find<Label>(frm, "labNG").Text });
            });
        }

        [Fact]
        public void LogPanelShowsMessagesExportsThemToCsvShowsDetailsAndClears()
        {
            // Prepares the UI thread environment with the log panel's assembly before the panel is
            // created.
            Keyboard.Core.Startup.InitMainUiThreadEnvironment(typeof(MonitorLog).Assembly);
            var log = Host(new MonitorLog());
            var list = Find<ListView>(log, "listRecord");
            // A Global message reaches the log list through the message center; Pump waits for its
            // row.
            MessageCenter.Instance.Info("物料:K-1,步骤:1,检测完成", MessageMode.Global);
            Assert.True(Pump(() => list.Items.Count == 1));

            // Path the Export menu's save dialog receives from Answer.
            _file = Path.Combine(_dir, "log.csv");
            Find<ContextMenuStrip>(log, "contextMenuLogs").Items["toolMenuItemExport"].PerformClick();
            var time = list.Items[0].SubItems[1].Text;
            // The CSV has a header line, then one row with each field quoted and a comma after the
            // last; the time is taken from the list's second column.
            Assert.Equal(new[] { "日志内容,时间", $"\"物料:K-1,步骤:1,检测完成\",\"{time}\"," }, File.ReadAllLines(_file));

            list.Items[0].Selected = true;
            // Control.OnDoubleClick is protected, so reflection stands in for a double-click on
            // the selected row. The box shows the message, a newline, the time and a newline.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
            Assert.Equal($"物料:K-1,步骤:1,检测完成{Environment.NewLine}{time}{Environment.NewLine}", Boxes("物料:K-1").Single());

            Find<ContextMenuStrip>(log, "contextMenuLogs").Items["toolMenuItemClear"].PerformClick();
            Assert.Empty(list.Items);
            log.FindForm().Close();
        }

        [Fact]
        public void StatisticsPanelShowsVerdictYieldAndKeysAndExportsAStepToCsv()
        {
            var stats = Host(new DetectResultStatistics());
            var grid = Find<DataGridView>(stats, "gridViewRecord");
            // Runs the recheck without the main window; the returned task reports completion and
            // success.
            var recheck = Bootstrapper.RunRecheck(SaveScan("lmi1"));
            Assert.True(Pump(() => recheck.IsCompleted && grid.Rows.Count == 2));
            // Two produced items with one marked NG give a production count of 2, 1 NG and a yield
            // of 0.5. That yield is formatted with P1 in the current culture, as the assert below
            // does.
            Bootstrapper.YieldStatistics.Enqueue(new StatisticsItem("1"));
            Bootstrapper.YieldStatistics.Enqueue(new StatisticsItem("2"));
            Bootstrapper.YieldStatistics.Increment(true);
            Bootstrapper.NotifyStatistics();
            var summary = Find<Label>(stats, "labSummary");
            Assert.True(Pump(() => summary.Text.StartsWith("产能:2 |")));
            // The shared counters are reset before the asserts, so a failing assert does not leave
            // them to other tests; the label keeps the text it already shows.
            Bootstrapper.YieldStatistics.Reset();

            Assert.Equal($"产能:2 | {AppConfig.Instance.ShopFloor.NGName}次数:1 | 良率:{0.5:P1}", summary.Text);
            Assert.Equal(AppConfig.Instance.ShopFloor.NGName, Find<Label>(stats, "labResult").Text);
            Assert.Equal(new[] { "1", "1" }, new[] { Find<Label>(stats, "labOK").Text, Find<Label>(stats, "labNG").Text });
            // Row 1 is key B; selecting it puts B's result into the property grid.
            grid.Rows[1].Selected = true;
            Assert.Equal("B", ((KeyResultDto)Find<PropertyGrid>(stats, "propertyGridRoi").SelectedObject).Name);

            // Only this path's folder shows in the result: the exported files are named after the
            // serial number and step 1.
            _file = Path.Combine(_dir, "ignored.csv");
            Find<ContextMenuStrip>(stats, "contextMenus").Items["toolMenuItemExport"].PerformClick();
            Assert.Single(Boxes("保存完成"));
            Assert.True(recheck.Result.Success);
            var serial = Bootstrapper.RecheckFinishedProcess.Single().SerialNumber;
            // The third line of the key file holds B's row, NG true with 0.6000 in the first value
            // column.
            Assert.Equal("\"B\",True,0.6000,0.1500,0.0000,0.6000,0.0000,0.0000, , ,",
                File.ReadAllLines(Path.Combine(_dir, $"{serial}_1_key.csv"))[2]);
            // AdjacentPoints is empty, so the key-line file holds only its header.
            Assert.Equal("Name,NG,Z", File.ReadAllText(Path.Combine(_dir, $"{serial}_1_keyLine.csv")).Trim());
            stats.FindForm().Close();
        }

        [Fact]
        public void ResultCanvasZoomsPansFitsShowsAClickedMarkerAndTheHeightUnderTheMouse()
        {
            // In order, the scale, mouse position, height under the mouse and marker height labels
            // the canvas writes to.
            var labels = new[] { new ToolStripLabel(), new ToolStripLabel(), new ToolStripLabel(), new ToolStripLabel() };
            var canvas = new DetectResultRoiCanvas(1) { LabScale = labels[0], LabMouseLocation = labels[1], LabMouseHeight = labels[2], LabRoiHeight = labels[3] };
            // Docked into the same form, so marker clicks on the canvas reach this panel's grid
            // and property grid.
            var stats = new DetectResultStatistics { Dock = DockStyle.Right };
            Host(canvas).FindForm().Controls.Add(stats);
            var recheck = Bootstrapper.RunRecheck(SaveScan("lmi1"));
            Assert.True(Pump(() => recheck.IsCompleted && Field(canvas, "_currentResult") != null));
            var panel = canvas.Controls[0];
            var view = ((Canvas)Field(canvas, "_canvas")).ViewPort;
            // The scale the canvas chose when it showed the result, used to check the fit after
            // the double-click.
            var fit = view.Scale;

            // A wheel delta of -120 zooms out below the fitted scale, and the scale label shows
            // the new value as a whole percent.
            Mouse(panel, "OnMouseWheel", MouseButtons.None, new Point(100, 100), -120);
            Assert.True(view.Scale < fit);
            Assert.Equal(view.Scale.ToString("P0"), labels[0].Text);
            var offset = view.Offset;
            // A right-button drag of (30, 20) pixels shifts the view offset by the same amount,
            // compared to 3 decimals.
            Mouse(panel, "OnMouseDown", MouseButtons.Right, new Point(100, 100));
            Mouse(panel, "OnMouseMove", MouseButtons.Right, new Point(130, 120));
            Mouse(panel, "OnMouseUp", MouseButtons.Right, new Point(130, 120));
            Assert.Equal(offset.X + 30, view.Offset.X, 3);
            Assert.Equal(offset.Y + 20, view.Offset.Y, 3);
            // A right double-click restores the fitted scale.
            Mouse(panel, "OnMouseDoubleClick", MouseButtons.Right, new Point(130, 120));
            Assert.Equal(fit, view.Scale);

            // A's centre (65, 65) in image units is mapped to panel pixels for the mouse events.
            var keyA = Point.Round(view.ToViewPoint(new PointF(65, 65)));
            Mouse(panel, "OnMouseMove", MouseButtons.None, keyA);
            // 3.7000 equals A's 4.2 mm top less the 0.5 mm floor, and 4.2000 is the height
            // SaveScan wrote there.
            Assert.Equal("Z=3.7000#4.2000", labels[2].Text);
            Mouse(panel, "OnMouseDown", MouseButtons.Left, keyA);
            Mouse(panel, "OnMouseUp", MouseButtons.Left, keyA);
            var grid = Find<PropertyGrid>(stats, "propertyGridRoi");
            Assert.True(Pump(() => (grid.SelectedObject as dynamic)?.Name == "A"));
            // Key B's row is not selected yet: the property grid keeps the clicked marker's result, not the row's.
            var keyB = Point.Round(view.ToViewPoint(new PointF(135, 65)));
            Mouse(panel, "OnMouseDown", MouseButtons.Left, keyB);
            Mouse(panel, "OnMouseUp", MouseButtons.Left, keyB);
            Assert.True(Pump(() => (grid.SelectedObject as KeyResult)?.Name == "B"), grid.SelectedObject?.GetType().Name);
            // Clicking B's marker also selects B's row in the statistics grid.
            Assert.True(Find<DataGridView>(stats, "gridViewRecord").Rows[1].Selected);
            canvas.FindForm().Close();
        }

        [Fact]
        public void AcceleratorMenuRestartsTheProgramNamedInTheSettingsAndFailsForAMissingOne()
        {
            // An accelerator program expected next to the test binaries, named in the settings for
            // this test.
            var program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GoAccelerator");
            var config = AppConfig.Instance;
            // The three settings are saved as a tuple and written back in finally.
            var saved = (config.LmiGoAcceleratorEnable, config.LmiGoAccelerator, config.LmiInitSleepMilliseconds);
            (config.LmiGoAcceleratorEnable, config.LmiGoAccelerator, config.LmiInitSleepMilliseconds) = (true, program, 100);
            try
            {
                RunMain(frm =>
                {
                    // RunMain has already waited for the sensor start, which starts the
                    // accelerator, so at least one process is expected here.
                    var before = Process.GetProcessesByName("GoAccelerator").Select(x => x.Id).ToArray();
                    var log = Find<ListView>(frm, "listRecord");
                    MenuItem(frm, "menuSystem", "btnRestartAccelerator").PerformClick();
                    Assert.True(Pump(() => log.Items.Cast<ListViewItem>().Any(x => x.Text == "LMI加速器手动重启成功")));
                    var after = Process.GetProcessesByName("GoAccelerator").Select(x => x.Id).ToArray();
                    Assert.NotEmpty(before);
                    Assert.NotEmpty(after);
                    // No process id is shared before and after, so the restart ended the old
                    // process and started a new one.
                    Assert.Empty(before.Intersect(after));

                    // The running accelerator is stopped, then the setting points to a file that
                    // was never created in the test folder.
                    LMI3DManager.Instance.StopGoAccelerator();
                    config.LmiGoAccelerator = Path.Combine(_dir, "GoAccelerator");
                    MenuItem(frm, "menuSystem", "btnRestartAccelerator").PerformClick();
                    Assert.True(Pump(() => log.Items.Cast<ListViewItem>().Any(x => x.Text == "LMI加速器手动重启失败")));
                    Assert.StartsWith("Lmi GoAccelerator 服务启动失败,无效的路径", LMI3DManager.Instance.LastError);
                });
            }
            finally
            {
                // The path is put back before the last stop, so that stop is made with the real
                // program set.
                config.LmiGoAccelerator = program;
                LMI3DManager.Instance.StopGoAccelerator();
                (config.LmiGoAcceleratorEnable, config.LmiGoAccelerator, config.LmiInitSleepMilliseconds) = saved;
            }
        }

        /// <summary>Writes the scan as the program saves one: {name}_200_150.data.</summary>
        private string SaveScan(string name)
        {
            // Writes a 200 by 150 height map: a 0.5 mm floor, two 50 by 50 key squares at 4.2 mm,
            // and B's x ≥ 135, y < 65 quarter at 4.8 mm.
            var z = new float[200 * 150];
            for (var i = 0; i < z.Length; i++)
            {
                // Rows are stored one after another. For example, i = 10140 gives x 140 and y 50,
                // which lies in B's raised quarter, so it gets 4.8.
                int x = i % 200, y = i / 200;
                z[i] = y >= 40 && y < 90 && (x >= 40 && x < 90 || x >= 110 && x < 160) ? (x >= 135 && y < 65 ? 4.8f : 4.2f) : 0.5f;
            }
            // The file name carries the scan's width and height after the name, which the recheck
            // test varies to get an accepted or a refused scan.
            var file = Path.Combine(_dir, $"{name}_200_150.data");
            Assert.True(Data3DHelper.SaveData(file, new Scan3DDataSimple { Name = name, Width = 200, Height = 150, Data = z, Rotate90 = -1 }));
            return file;
        }

        /// <summary>Opens the main window as Program.Main does and runs the action in it.</summary>
        private static void RunMain(Action<FrmMain> act)
        {
            // Sets up the program's folders before the main window is created.
            Keyboard.Core.FileDirectory.Init();
            var frm = new FrmMain();
            // Bootstrapper.UnInit runs when the window closes, so detection stops between tests.
            frm.FormClosed += (sender, e) => Bootstrapper.UnInit();
            frm.Show();
            try
            {
                // The sensor start (Bootstrapper.Init) first starts the settings' accelerator and waits for it.
                Assert.True(Pump(() => LMI3DManager.Instance.Initialized), LMI3DManager.Instance.LastError);
                act(frm);
            }
            finally
            {
                // Closed and disposed in finally, so the window and its started detection end even
                // when the action fails.
                frm.Close();
                frm.Dispose();
            }
        }

        /// <summary>Answers the program's modal windows: the material list and editor are handed to _drive, a file dialog
        /// gets _file (none: cancelled), the admin login its password; a message box is closed and its text kept.</summary>
        private void Answer(object sender, EventArgs e)
        {
            // Copied first, because pressing a button closes a form and changes OpenForms during
            // the loop.
            foreach (var form in Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToList())
            {
                if (form is FrmMaterial || form is FrmMaterialManager)
                {
                    // Posted, so that a modal window it opens is answered by the next ticks.
                    if (_driven.Add(form)) form.BeginInvoke(new Action(() => { try { _drive(form); } finally { form.Close(); } }));
                    continue;
                }
                // Every control of the form at any depth, in tree order, searched for the file
                // name box, password box and buttons.
                var controls = All(form).ToList();
                // The first combo box that accepts typing is taken as a file dialog's file name
                // field.
                var name = controls.OfType<ComboBox>().FirstOrDefault(x => x.DropDownStyle != ComboBoxStyle.DropDownList);
                if (name != null)
                    name.Text = _file;
                else if (form is FrmPwdConfirm)
                    controls.OfType<TextBox>().Single().Text = AppConfig.Instance.Admin.AdminPassword;
                else
                    _boxes.Add(form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string);
                // A file dialog with no _file is cancelled. Any other window gets the first button
                // whose text is one of the accept labels.
                var button = name != null && _file == null ? new[] { "Cancel" } : new[] { "Open", "Save", "确定", "OK" };
                controls.OfType<Button>().First(x => button.Contains(x.Text)).PerformClick();
            }
        }

        /// <summary>The message boxes shown so far that start with the text (boxes of other tests' messages may show too).</summary>
        private string[] Boxes(string start) => _boxes.Where(x => x?.StartsWith(start) == true).ToArray();

        /// <summary>
        /// Runs the message loop in 20 ms steps until the condition holds or the time (10 s by
        /// default) runs out. The condition is checked once more at the end, so one met in the last
        /// step still counts.
        /// </summary>
        private static bool Pump(Func<bool> done, int milliseconds = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        private static T Host<T>(T control) where T : Control
        {
            // A plain 1000 by 700 form hosts a panel or canvas on its own, with the control
            // filling it.
            var form = new Form { Size = new Size(1000, 700) };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            // The condition is never true, so this always pumps for the full 200 ms, letting the
            // shown form lay out before the test uses it.
            Pump(() => false, 200);
            return control;
        }

        /// <summary>
        /// Calls the named protected handler of Control through reflection. Names with "Double" get
        /// a click count of 2, all others 1, and delta is the wheel amount.
        /// </summary>
        private static void Mouse(Control control, string method, MouseButtons button, Point at, int delta = 0) =>
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(button, method.Contains("Double") ? 2 : 1, at.X, at.Y, delta) });

        /// <summary>
        /// An item inside one of the top bar's drop-down menus, looked up by both names.
        /// </summary>
        private static ToolStripItem MenuItem(FrmMain frm, string menu, string item) =>
            ((ToolStripDropDownItem)Find<ToolStrip>(frm, "toolStripTopBar").Items[menu]).DropDownItems[item];

        /// <summary>
        /// Looks first for a control of that name and type anywhere below root. Otherwise it reads
        /// the private field of that name, as for menus and strip items that are not in Controls.
        /// </summary>
        private static T Find<T>(Control root, string name) => root.Controls.Find(name, true).OfType<T>().FirstOrDefault() is T found
            ? found
            : (T)root.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(root);

        /// <summary>
        /// Reads a private instance field of the object's own type, for state with no public
        /// accessor.
        /// </summary>
        private static object Field(object owner, string name) =>
            owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// Each child comes before its own children, recursively, so the whole tree is listed
        /// depth-first.
        /// </summary>
        private static IEnumerable<Control> All(Control root) =>
            root.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
    }
}
