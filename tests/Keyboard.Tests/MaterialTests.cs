/*
 * Tests the tolerance checks, the binder between toolbar buttons and canvas tools, and the
 * key-rectangle creator. The creator and binder tests run against a real Canvas. The canvas is
 * hosted on a Panel subclass whose protected mouse handlers can be called directly. NewCanvas sets
 * the canvas to a scale of 2, so each view pixel the tests send is half an image unit.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Keyboard.Material.Component;
using Keyboard.Material.Creator;
using SysaLix.EasyCanvas;
using SysaLix.EasyCanvas.Objects;
using Xunit;

namespace Keyboard.Tests
{
    public class MaterialTests
    {
        /// <summary>
        /// Exposes the panel's protected mouse handlers, so a test can drive the canvas attached to
        /// it without a real pointer.
        /// </summary>
        private class HostPanel : Panel
        {
            /// <summary>
            /// "down" and "move" pick their handler, and any other word sends a mouse-up. Each
            /// event is a single left-button click at (x, y) in panel pixels.
            /// </summary>
            public void Mouse(string what, int x, int y)
            {
                var e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
                if (what == "down") OnMouseDown(e);
                else if (what == "move") OnMouseMove(e);
                else OnMouseUp(e);
            }

            /// <summary>
            /// The move and the up both land on the end point, so the canvas sees one straight drag
            /// with no points in between.
            /// </summary>
            public void Drag(int x1, int y1, int x2, int y2)
            {
                Mouse("down", x1, y1);
                Mouse("move", x2, y2);
                Mouse("up", x2, y2);
            }
        }

        /// <summary>A canvas with one layer, showing image points at twice their size from the view's corner.</summary>
        private static Canvas NewCanvas(HostPanel panel)
        {
            var canvas = new Canvas(panel) { PassEventToSelectedObjectFirst = false };
            canvas.Layers.Add(new CanvasLayer("layer_keyItem"));
            canvas.SetScale(2f, new PointF(0, 0));
            return canvas;
        }

        // Standard 2, limits -0.5/+0.25: measured values are judged by their offset from the standard,
        // as the detection does (GetOffsetValue, then IsNG).
        [Theory]
        [InlineData(1.5f, false)]
        [InlineData(1.25f, true)]
        [InlineData(2.25f, false)]
        [InlineData(2.5f, true)]
        public void ToleranceRange_IsNG_at_and_beyond_each_limit(float measured, bool ng)
        {
            // The offset is the measured value minus the standard. 1.5 gives -0.5 and 2.25 gives
            // 0.25, each exactly on a limit and not NG. 1.25 gives -0.75 and 2.5 gives 0.5, which
            // fall outside and are NG.
            var range = new ToleranceRange { Standard = 2f, ToleranceLowerLimit = -0.5f, ToleranceUpperLimit = 0.25f };
            Assert.Equal(ng, range.IsNG(range.GetOffsetValue(measured)));
        }

        [Fact]
        public void ToleranceRange_without_standard_is_NG_and_Replace_keeps_type()
        {
            // With no standard or limits set, a reading of 0 is NG. After Replace takes the
            // standard and limits from another range, 1 passes with offset 0, and Type stays Ball.
            var range = new ToleranceRange { Type = ToleranceType.Ball };
            Assert.True(range.IsNG(range.GetOffsetValue(0f)));
            range.Replace(new ToleranceRange { Standard = 1f, ToleranceLowerLimit = -1f, ToleranceUpperLimit = 1f });
            Assert.False(range.IsNG(range.GetOffsetValue(1f)));
            Assert.Equal(ToleranceType.Ball, range.Type);
        }

        [Fact]
        public void ToolButtonBinder_goes_back_to_the_tool_before_and_then_lets_each_button_turn_its_tool_on_or_off()
        {
            var canvas = NewCanvas(new HostPanel());
            canvas.AddTool(new KeyCreator());
            canvas.AddTool(new KeyPointCreator());
            ToolStripButton a = new ToolStripButton(), b = new ToolStripButton();
            using (var binder = new ToolButtonBinder(canvas))
            {
                // Click trace: a selects KeyCreator and b selects KeyPointCreator. b again returns
                // to KeyCreator, the tool before, and checks a. b selects KeyPointCreator once
                // more. b then returns to KeyCreator, and a click on a turns it off, leaving no
                // tool. A last b selects KeyPointCreator and checks b.
                binder.Bind(a, "KeyCreator");
                binder.Bind(b, "KeyPointCreator");
                a.PerformClick();
                b.PerformClick();
                Assert.Equal("KeyPointCreator", canvas.SelectedTool?.Name);
                b.PerformClick();
                Assert.Equal("KeyCreator", canvas.SelectedTool?.Name);
                Assert.True(a.Checked);
                b.PerformClick();
                Assert.Equal("KeyPointCreator", canvas.SelectedTool?.Name);
                b.PerformClick();
                a.PerformClick();
                Assert.Null(canvas.SelectedTool);
                b.PerformClick();
                Assert.Equal("KeyPointCreator", canvas.SelectedTool?.Name);
                Assert.True(b.Checked);
            }
        }

        [Fact]
        public void KeyCreator_makes_a_rectangle_from_a_drag()
        {
            var panel = new HostPanel();
            var canvas = NewCanvas(panel);
            var creator = new KeyCreator();
            canvas.AddTool(creator);
            var created = new List<RoiObject>();
            creator.ObjectCreated += (s, e) => created.Add(e.Data);
            canvas.SelectTool("KeyCreator");

            // At scale 2 from (0, 0), view (20, 40) to (120, 100) is image (10, 20) to (60, 50).
            // That gives width 50 and height 30, and the asserted Location (35, 35) is the middle
            // of both spans.
            panel.Drag(20, 40, 120, 100);
            var rect = Assert.IsType<RectObject>(Assert.Single(created));
            Assert.Equal(new PointF(35, 35), rect.Location);
            Assert.Equal(50f, rect.Width);
            Assert.Equal(30f, rect.Height);
        }
    }
}
