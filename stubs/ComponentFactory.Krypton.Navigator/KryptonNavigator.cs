// Stand-in for the Krypton toolkit's navigator (ComponentFactory.Krypton.Navigator, not served here):
// a navigator shows its selected page under a header bar with the page's small image and text.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace ComponentFactory.Krypton.Navigator
{
    public enum ButtonDisplay { Logic, Hide }

    public enum MapKryptonPageText { None, Text }

    public enum NavigatorMode { HeaderGroup }

    public class NavigatorButton
    {
        public ButtonDisplay CloseButtonDisplay { get; set; }
        public ButtonDisplay ContextButtonDisplay { get; set; }
    }

    public class NavigatorHeaderValues
    {
        public MapKryptonPageText MapHeading { get; set; } = MapKryptonPageText.Text;
    }

    public class NavigatorHeader
    {
        public NavigatorHeaderValues HeaderValuesPrimary { get; } = new NavigatorHeaderValues();
        public NavigatorHeaderValues HeaderValuesSecondary { get; } = new NavigatorHeaderValues();
        public bool HeaderVisibleSecondary { get; set; }
    }

    public class PaletteNavigatorPage
    {
        public PaletteHeaderGroup HeaderGroup { get; } = new PaletteHeaderGroup();
    }

    public class KryptonPage : Panel, ISupportInitialize
    {
        public Size AutoHiddenSlideSize { get; set; }
        public int Flags { get; set; }
        public Image ImageSmall { get; set; }
        public bool LastVisibleSet { get; set; }
        public PaletteNavigatorPage StateNormal { get; } = new PaletteNavigatorPage();
        public string ToolTipTitle { get; set; }
        public string UniqueName { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>The navigator's pages; adding one makes it a child control filling the page area.</summary>
    public class KryptonPageCollection : Collection<KryptonPage>
    {
        private readonly KryptonNavigator _owner;

        public KryptonPageCollection(KryptonNavigator owner) { _owner = owner; }

        public void AddRange(KryptonPage[] pages)
        {
            foreach (var page in pages)
                Add(page);
        }

        protected override void InsertItem(int index, KryptonPage page)
        {
            base.InsertItem(index, page);
            _owner.Controls.Add(page);
            _owner.ShowSelectedPage();
        }

        protected override void RemoveItem(int index)
        {
            _owner.Controls.Remove(this[index]);
            base.RemoveItem(index);
            _owner.ShowSelectedPage();
        }

        protected override void ClearItems()
        {
            foreach (var page in this)
                _owner.Controls.Remove(page);
            base.ClearItems();
            _owner.ShowSelectedPage();
        }
    }

    public class KryptonNavigator : Control
    {
        protected const int HeaderHeight = 24;
        private int _selectedIndex;
        private PaletteMode _paletteMode;

        public KryptonNavigator()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            Pages = new KryptonPageCollection(this);
        }

        public bool AllowPageDrag { get; set; }
        public bool AllowTabFocus { get; set; }
        /// <summary>
        /// The close and context button settings are only stored, and this stub draws no header
        /// buttons at all, unlike Krypton, where a navigator shows those buttons on its header by
        /// default.
        /// </summary>
        public NavigatorButton Button { get; } = new NavigatorButton();
        public NavigatorHeader Header { get; } = new NavigatorHeader();
        /// <summary>
        /// The mode is only stored, and the layout is always a single header bar over the selected
        /// page, unlike Krypton, where the mode chooses among many layouts such as tab bars, stacks
        /// and outlook styles.
        /// </summary>
        public NavigatorMode NavigatorMode { get; set; }
        public KryptonPageCollection Pages { get; }
        public PaletteMode PaletteMode { get => _paletteMode; set { _paletteMode = value; Invalidate(); } }
        public int SelectedIndex { get => _selectedIndex; set { _selectedIndex = value; ShowSelectedPage(); } }

        public KryptonPage SelectedPage => _selectedIndex >= 0 && _selectedIndex < Pages.Count ? Pages[_selectedIndex] : null;

        internal void ShowSelectedPage()
        {
            for (int i = 0; i < Pages.Count; i++)
                Pages[i].Visible = i == _selectedIndex;
            PlacePage();
            Invalidate();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            PlacePage();
        }

        private void PlacePage() => SelectedPage?.SetBounds(1, HeaderHeight, Math.Max(0, Width - 2), Math.Max(0, Height - HeaderHeight - 1));

        /// <summary>Paints the frame and the header bar; the selected page fills the rest.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            int h = HeaderHeight;
            using (var back = new SolidBrush(PaletteModeColors.HeaderBack(PaletteMode)))
                g.FillRectangle(back, ClientRectangle);
            var page = SelectedPage;
            if (page == null)
                return;
            int x = 4;
            if (page.ImageSmall != null)
            {
                g.DrawImage(page.ImageSmall, x, (h - 16) / 2, 16, 16);
                x += 20;
            }
            if (Header.HeaderValuesPrimary.MapHeading == MapKryptonPageText.Text)
                TextRenderer.DrawText(g, page.Text, Font, Rectangle.FromLTRB(x, 0, Width - h, h), PaletteModeColors.HeaderText(PaletteMode),
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
        }
    }
}
