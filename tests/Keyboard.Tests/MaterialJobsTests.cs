/*
 * Builds saved materials through MaterialManager, then checks listing, loading, copying and
 * deleting, and edits materials in FrmMaterialManager through its named controls and toolbar
 * entries. SaveMaterial is the common fixture: one key, corner and hand-placed points, a line
 * between them, a base plane, a tolerance, a step, an SN check and a 60 x 40 height map. Editor
 * work runs on the test thread. Until pumps messages with Application.DoEvents, and AnsweringOk's
 * WinForms timer closes any message box with OK while that pumping goes on.
 * MaterialManager.Instance and Current are shared, so each fact uses its own material name and
 * deletes what it made. The last fact drives FrmMain's result-header menu and restores it through
 * Bootstrapper.UnInit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Workspace;
using Keyboard.Core;
using Keyboard.Material.Component;
using Keyboard.Material.Creator;
using SeldeVan;
using SeldeVan._3D;
using SeldeVan.Forms;
using SeldeVan.Material;
using SysaLix.EasyCanvas;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Keyboard.Tests
{
    /// <summary>
    /// P6-P8 and M1: materials saved, listed, loaded, copied and deleted, and edited in the material
    /// editor as its buttons do it (message boxes answered OK); the detection mode switch.
    /// </summary>
    public class MaterialJobsTests
    {
        /// <summary>
        /// Rectangles in template pixels where the height map is raised to 2. The automatic-key
        /// fact expects exactly these back, in this order.
        /// </summary>
        private static readonly Rectangle[] Caps = { new Rectangle(5, 5, 20, 16), new Rectangle(30, 8, 24, 22) };

        /// <summary>Saved with a key (two points joined by a line), a base plane, tolerances, a step, the SN check and a
        /// template: a 60 x 40 height map with two raised key caps (Caps).</summary>
        private static SeldeVanMaterial SaveMaterial(string name)
        {
            var m = MaterialManager.Instance.NewProject(name);
            m.PointCorner = new PointF(0.1f, 0.1f);
            m.Template = new Bitmap(60, 40);
            // Index i is pixel (i % 60, i / 60). Inside a cap the height is 2, elsewhere it is a
            // ramp of 0.01 per column. For example, i = 305 is (5, 5), inside the first cap,
            // giving 2; i = 61 is (1, 1), giving 0.01.
            var z = Enumerable.Range(0, 2400).Select(i => Caps.Any(c => c.Contains(i % 60, i / 60)) ? 2f : 0.01f * (i % 60));
            m.Data3d = new Scan3DDataSimple { Name = "keys", Data = z.ToArray(), Width = 60, Height = 40, Resolution = 0.001f, Rotate90 = -1 };
            // Location is the centre: (15, 13) with size 20 x 16 spans x 5-25 and y 5-21, exactly
            // the first cap.
            var key = new KeyItem { Name = "Esc", Location = new PointF(15, 13), Width = 20, Height = 16, Sort = 1 };
            var corner = Point(key, PointLocation.KeyTopLeft, 7, 7, ToleranceType.Ball);
            var byHand = Point(key, PointLocation.KeyCustom, 15, 13, ToleranceType.Normal);
            m.KeyItems[DetectKeyMode.Normal] = new List<KeyItem> { key };
            m.KeyPoints[DetectKeyMode.Normal] = new List<KeyPointItem> { corner, byHand };
            // A separate point list for the Thimble mode, used to show that edits in Normal leave
            // it alone.
            m.KeyPoints[DetectKeyMode.Thimble] = new List<KeyPointItem> { Point(key, PointLocation.KeyTopLeft, 7, 7, ToleranceType.Ball) };
            // Joined by point Id; after loading, the line's EndPoint is expected to be the same
            // point object as in the list.
            m.AdjacentPoints[DetectKeyMode.Normal] = new List<KeyLinePointItem>
            {
                new KeyLinePointItem { StartPointId = corner.Id, EndPointId = byHand.Id, Tolerance = new ToleranceRange { Type = ToleranceType.AdjacentPointsThimble, Standard = 0 } }
            };
            m.KeyBasePlaneItems.Add(new KeyBasePlaneItem { Name = "B_1", Location = new PointF(3, 35), Width = 4, Height = 4 });
            // Replaces the Normal Ball range; it reads back as "2(-0.1~0.1)".
            m.ToleranceRanges[DetectKeyMode.Normal][ToleranceType.Ball].Replace(new ToleranceRange { Standard = 2, ToleranceLowerLimit = -0.1f, ToleranceUpperLimit = 0.1f });
            m.DetectItems.Add(new SeldeVanStepItem { Index = 1, Name = "3D正向扫描", StartPort = 19 });
            m.SnCheck.EnableSNCheck = true;
            m.SnCheck.SNLength = 12;
            // Saving puts the name into data.json under MaterialManager.Instance.Folder, as the
            // first fact checks.
            m.Save();
            return m;
        }

        /// <summary>
        /// Every point gets the same tolerance, "1(-1~1)", so a replacement shows up as the only
        /// different value.
        /// </summary>
        private static KeyPointItem Point(KeyItem key, PointLocation location, float x, float y, ToleranceType type) => new KeyPointItem
        {
            KeyId = key.Id, Name = location.ToString(), Location = new PointF(x, y), LocationType = location,
            Tolerance = new ToleranceRange { Type = type, Standard = 1, ToleranceLowerLimit = -1, ToleranceUpperLimit = 1 }
        };

        /// <summary>Runs an action while every message box it opens is answered OK.</summary>
        private static void AnsweringOk(Action action)
        {
            // The timer ticks only while messages are pumped, by DoEvents or a modal box's own
            // loop. Setting DialogResult on a shown modal form closes it.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // Boxes are matched by type name. ToList takes a copy first because closing a
                    // form changes OpenForms.
                    foreach (var box in Application.OpenForms.OfType<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                        box.DialogResult = DialogResult.OK;
                };
                timer.Start();
                action();
            }
        }

        private static void Until(Func<bool> done)
        {
            // Pumps messages every 10 ms for at most ten seconds and returns quietly on timeout;
            // the asserts after it then report the failure.
            for (var end = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < end; Thread.Sleep(10))
                Application.DoEvents();
        }

        private static FrmMaterialManager OpenEditor(string name, bool isCopy = false)
        {
            // Shown modelessly, then pumped once so the form's load work runs before controls are
            // read.
            var frm = new FrmMaterialManager { MaterialName = name, IsCopy = isCopy };
            frm.Show();
            Application.DoEvents();
            return frm;
        }

        /// <summary>
        /// Searches all nested controls and takes the first match; an unknown name throws instead
        /// of returning null.
        /// </summary>
        private static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        /// <summary>Clicks an entry of the editor's 自动处理 drop-down.</summary>
        private static void Click(Control form, string item) =>
            ((ToolStripDropDownItem)Find<ToolStrip>(form, "toolStripRoiBar").Items["toolStripDropDownButton1"]).DropDownItems[item].PerformClick();

        /// <summary>
        /// Waiting for disposal means the editor closed itself after a successful save.
        /// </summary>
        private static void Save(FrmMaterialManager frm) => AnsweringOk(() =>
        {
            Find<Button>(frm, "btnSave").PerformClick();
            Until(() => frm.IsDisposed);
        });

        [Fact]
        public void A_material_saved_is_listed_loads_back_the_same_and_is_deleted()
        {
            SaveMaterial("P6-Trip");

            Assert.Contains("P6-Trip", MaterialManager.Instance.GetProjectNames());
            Assert.Contains("P6-Trip", File.ReadAllText(Path.Combine(MaterialManager.Instance.Folder, "data.json")));
            var m = MaterialManager.Instance.LoadProject("P6-Trip");
            // Loading a material makes it the current one.
            Assert.Same(m, MaterialManager.Current);
            Assert.Equal("Esc", m.KeyItems[DetectKeyMode.Normal].Single().Name);
            Assert.Equal(new PointF(7, 7), m.KeyPoints[DetectKeyMode.Normal][0].Location);
            Assert.Same(m.KeyPoints[DetectKeyMode.Normal][1], m.AdjacentPoints[DetectKeyMode.Normal].Single().EndPoint);
            Assert.Equal("B_1", m.KeyBasePlaneItems.Single().Name);
            Assert.Equal("2(-0.1~0.1)", m.ToleranceRanges[DetectKeyMode.Normal][ToleranceType.Ball].ToString());
            Assert.Equal(19, m.DetectItems.Single().StartPort);
            Assert.Equal(12, m.SnCheck.SNLength);
            Assert.Equal(new Size(60, 40), m.Template.Size);
            // The height data is read separately from the rest; without this, Data3d would not
            // hold the saved values.
            m.Load3dData();
            // Index 5 * 60 + 5 is pixel (5, 5), inside the first cap.
            Assert.Equal(2f, m.Data3d.Data[5 * 60 + 5]);

            SaveMaterial("P6-Other");
            Assert.True(MaterialManager.Instance.DeleteProject("P6-Other"));
            // Deleting another material leaves Current untouched; deleting the current one clears
            // it.
            Assert.Same(m, MaterialManager.Current);
            Assert.True(MaterialManager.Instance.DeleteProject("P6-Trip"));
            Assert.Null(MaterialManager.Current);
            Assert.DoesNotContain("P6-Trip", MaterialManager.Instance.GetProjectNames());
            Assert.False(MaterialManager.Projects.ContainsKey("P6-Trip"));
        }

        [Fact]
        public void A_copy_made_in_the_editor_keeps_keys_lines_and_template_under_its_new_name()
        {
            SaveMaterial("P6-Source");
            // Opened as a copy, so saving under the new name keeps the source.
            var frm = OpenEditor("P6-Source", isCopy: true);
            Find<TextBox>(frm, "txtName").Text = "P6-Copy";
            Save(frm);

            Assert.Contains("P6-Copy", MaterialManager.Instance.GetProjectNames());
            // After saving, Current is the copy and holds the same Code as its Projects entry.
            Assert.Equal(MaterialManager.Current.Code, MaterialManager.Projects["P6-Copy"].Code);
            var copy = MaterialManager.Current;
            Assert.Equal("P6-Copy", copy.Name);
            Assert.Equal("Esc", copy.KeyItems[DetectKeyMode.Normal].Single().Name);
            Assert.NotNull(copy.AdjacentPoints[DetectKeyMode.Normal].Single().StartPoint);
            Assert.NotNull(copy.Template);
            copy.Load3dData();
            // 60 x 40 = 2400 heights came across with the template.
            Assert.Equal(2400, copy.Data3d.Data.Length);
            Assert.True(MaterialManager.Instance.DeleteProject("P6-Copy"));
            Assert.Contains("P6-Source", MaterialManager.Instance.GetProjectNames());
            MaterialManager.Instance.DeleteProject("P6-Source");
        }

        [Fact]
        public void Automatic_keys_are_the_raised_caps_of_the_template_in_row_order()
        {
            SaveMaterial("P7-Auto");
            var frm = OpenEditor("P7-Auto");
            // The grid's data source is the list the editor fills, so the wait below can watch it.
            var keys = (IList<KeyItem>)Find<DataGridView>(frm, "dataGridKeyView").DataSource;
            AnsweringOk(() =>
            {
                Click(frm, "btnAutoProcessKey");
                Until(() => keys.Count == 2 && keys[0].Name == "Key_1");
            });
            Save(frm);

            var saved = MaterialManager.Current.KeyItems[DetectKeyMode.Normal];
            // Caps are numbered in row order: the first cap's top is at y 5 and the second's at y
            // 8. Converting each centre back to a top-left corner must give Caps exactly.
            Assert.Equal(new[] { "Key_1", "Key_2" }, saved.Select(k => k.Name));
            Assert.Equal(Caps.Select(c => new RectangleF(c.X, c.Y, c.Width, c.Height)),
                saved.Select(k => new RectangleF(k.Location.X - k.Width / 2, k.Location.Y - k.Height / 2, k.Width, k.Height)));
            MaterialManager.Instance.DeleteProject("P7-Auto");
        }

        [Fact]
        public void Key_points_are_made_inside_the_corners_and_follow_their_key_but_a_hand_placed_one_stays()
        {
            SaveMaterial("P7-Points");
            var frm = OpenEditor("P7-Points");
            // Makes corner points for the only key, including the original corner and hand-placed
            // points.
            AnsweringOk(() => Click(frm, "btnAutoProcessKeyPoints"));
            var key = MaterialManager.Current.KeyItems[DetectKeyMode.Normal].Single();
            // The key moves 10 right, a hand point is added at (20, 13), and the key moves back.
            // The corner points follow the key back, while the hand point stays at (20, 13).
            key.Location = new PointF(key.Location.X + 10, key.Location.Y);
            var byHand = new KeyPointItem { KeyId = key.Id, LocationType = PointLocation.KeyCustom, Location = new PointF(20, 13), Sequence = 5 };
            MaterialManager.Current.KeyPoints[DetectKeyMode.Normal].Add(byHand);
            key.Location = new PointF(key.Location.X - 10, key.Location.Y);
            Save(frm);

            // A 0.1 inset converted to pixels with the configured resolutions, so corner points
            // lie that far inside the key's corners.
            float dx = 0.1f / AppConfig.Instance.XResolution, dy = 0.1f / AppConfig.Instance.YResolution;
            var points = MaterialManager.Current.KeyPoints[DetectKeyMode.Normal].OrderBy(p => p.Sequence).ToList();
            // Z1..Z4 are headed top-left, top-right, bottom-right, bottom-left in the statistics grid.
            Assert.Equal(new[] { new PointF(5 + dx, 5 + dy), new PointF(25 - dx, 5 + dy), new PointF(25 - dx, 21 - dy), new PointF(5 + dx, 21 - dy), new PointF(20, 13) },
                points.Select(p => p.Location));
            // Made points keep the Ball tolerance type.
            Assert.Equal(ToleranceType.Ball, points[0].Tolerance.Type);
            MaterialManager.Instance.DeleteProject("P7-Points");
        }

        [Fact]
        public void Replacing_a_tolerance_changes_the_points_of_that_type_in_the_mode_shown()
        {
            SaveMaterial("P7-Tolerance");
            var frm = OpenEditor("P7-Tolerance");
            // The combo lists tolerance types by their descriptions.
            Find<ComboBox>(frm, "cmbTolerance").SelectedItem = ToleranceType.Ball.GetDescription();
            Find<NumericUpDown>(frm, "txtStandard").Value = 3;
            Find<NumericUpDown>(frm, "txtLowerLimit").Value = -0.2m;
            Find<NumericUpDown>(frm, "txtUpperLimit").Value = 0.3m;
            AnsweringOk(() => Find<Button>(frm, "btnReplaceKeyTolerance").PerformClick());
            Save(frm);

            var m = MaterialManager.Current;
            // Only the Normal Ball point changes; the Normal-type hand point and the Thimble point
            // keep "1(-1~1)", and the stored Normal Ball range takes the new value.
            Assert.Equal(new[] { "3(-0.2~0.3)", "1(-1~1)" }, m.KeyPoints[DetectKeyMode.Normal].Select(p => p.Tolerance.ToString()));
            Assert.Equal("1(-1~1)", m.KeyPoints[DetectKeyMode.Thimble].Single().Tolerance.ToString());
            Assert.Equal("3(-0.2~0.3)", m.ToleranceRanges[DetectKeyMode.Normal][ToleranceType.Ball].ToString());
            MaterialManager.Instance.DeleteProject("P7-Tolerance");
        }

        [Fact]
        public void The_mode_menu_on_the_result_header_switches_the_detection_mode_and_the_canvas_layout()
        {
            FileDirectory.Init();
            Startup.Init();
            using (var frmMain = new FrmMain())
            {
                var header = Find<KryptonHeaderGroup>(frmMain, "HeaderGroupResult");
                // The menu is the first header button's context menu, holding one group of mode
                // items.
                var modes = header.ButtonSpecs.Select(b => b.KryptonContextMenu).First(c => c != null).Items.OfType<KryptonContextMenuItems>().Single().Items;
                try
                {
                    // Thimble_Normal shows the second canvas cell, and Normal hides it.
                    foreach (var (mode, twoCells) in new[] { (DetectMode.Thimble_Normal, true), (DetectMode.Normal, false) })
                    {
                        // Each mode item carries its mode's name as a string in Tag.
                        var item = modes.OfType<KryptonContextMenuItem>().Single(x => (string)x.Tag == mode.ToString());
                        // The stand-in menu item raises its Click when its drop-down entry is clicked.
                        ((EventHandler)typeof(KryptonContextMenuItem).GetField("Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(item))(item, EventArgs.Empty);
                        // Clicking switches AppConfig's detection mode and the header description
                        // to the chosen mode.
                        Assert.Equal(mode, AppConfig.Instance.DetectMode);
                        Assert.Equal(mode.GetDescription(), header.ValuesPrimary.Description);
                        Assert.Equal(twoCells, Find<KryptonWorkspaceCell>(frmMain, "canvasWorkspaceCell2").Visible);
                    }
                }
                finally
                {
                    // The sensor start waits for the settings' accelerator; closing before it is up would leave it waiting.
                    System.Threading.SpinWait.SpinUntil(() => SeldeVan._3D.LMI3DManager.Instance.Initialized, 10000);
                    // In the finally block, so it runs whether or not the mode checks passed.
                    Bootstrapper.UnInit();
                }
            }
        }
    }
}
