// Stand-in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit, not served here): a context
// menu of headings and item groups. Show raises Opening and, unless cancelled, drops down a
// WinForms ContextMenuStrip built from the items as they are at that moment.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public class KryptonContextMenu : Component
    {
        private ContextMenuStrip _strip;

        public List<KryptonContextMenuItemBase> Items { get; } = new List<KryptonContextMenuItemBase>();

        public event CancelEventHandler Opening;

        public bool Show(Control owner, Point location)
        {
            var e = new CancelEventArgs();
            Opening?.Invoke(this, e);
            if (e.Cancel)
                return false;
            _strip?.Dispose();
            _strip = new ContextMenuStrip();
            foreach (var item in Items)
                item.AddTo(_strip.Items);
            // The location is taken in the owner's client coordinates, as
            // ContextMenuStrip.Show(Control, Point) expects, unlike Krypton's Show, which takes a
            // point in screen coordinates.
            _strip.Show(owner, location);
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _strip?.Dispose();
            base.Dispose(disposing);
        }
    }

    public abstract class KryptonContextMenuItemBase : Component
    {
        internal abstract void AddTo(ToolStripItemCollection target);
    }

    public class KryptonContextMenuHeading : KryptonContextMenuItemBase
    {
        public string Text { get; set; }
        public string ExtraText { get; set; }
        public Image Image { get; set; }

        internal override void AddTo(ToolStripItemCollection target)
        {
            var text = string.IsNullOrEmpty(ExtraText) ? Text : Text + " " + ExtraText;
            var heading = new ToolStripLabel(text, Image);
            heading.Font = new Font(heading.Font, FontStyle.Bold);
            target.Add(heading);
            target.Add(new ToolStripSeparator());
        }
    }

    public class KryptonContextMenuItems : KryptonContextMenuItemBase
    {
        public List<KryptonContextMenuItemBase> Items { get; } = new List<KryptonContextMenuItemBase>();

        internal override void AddTo(ToolStripItemCollection target)
        {
            foreach (var item in Items)
                item.AddTo(target);
        }
    }

    public class KryptonContextMenuItem : KryptonContextMenuItemBase
    {
        public string Text { get; set; }
        public object Tag { get; set; }
        public bool Checked { get; set; }

        public event EventHandler Click;

        internal override void AddTo(ToolStripItemCollection target)
        {
            var item = new ToolStripMenuItem(Text) { Checked = Checked };
            item.Click += (s, e) => Click?.Invoke(this, EventArgs.Empty);
            target.Add(item);
        }
    }
}
