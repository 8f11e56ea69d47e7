// Stand-in for the Krypton toolkit's workspace (ComponentFactory.Krypton.Workspace, not served here):
// a workspace lays out the visible cells of its Root sequence (split evenly along each sequence's
// orientation); a cell is a navigator whose header has a maximize/restore button.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Toolkit;

namespace ComponentFactory.Krypton.Workspace
{
    public class KryptonWorkspaceSequence : Component
    {
        public List<Component> Children { get; } = new List<Component>();
        public Orientation Orientation { get; set; }
        public string UniqueName { get; set; }
        public KryptonWorkspace WorkspaceControl { get; set; }
    }

    public class PaletteWorkspaceBack
    {
        public PaletteBack Back { get; } = new PaletteBack();
    }

    public class WorkspaceCellButton
    {
        private readonly Action _changed;
        private bool _visible = true;

        public WorkspaceCellButton(Action changed) { _changed = changed; }

        public bool Visible { get => _visible; set { _visible = value; _changed(); } }
    }

    public class KryptonWorkspaceCell : KryptonNavigator, ISupportInitialize
    {
        private bool _visible = true;

        public KryptonWorkspaceCell()
        {
            MaximizeRestoreButton = new WorkspaceCellButton(Invalidate);
        }

        public WorkspaceCellButton MaximizeRestoreButton { get; }
        public string UniqueName { get; set; }

        /// <summary>Whether the workspace lays this cell out; it is shown only while the workspace places it.</summary>
        public new bool Visible
        {
            get => _visible;
            set { _visible = value; (Parent as KryptonWorkspace)?.LayoutCells(); }
        }

        public void BeginInit() { }
        public void EndInit() { }

        internal void Place(Rectangle? bounds)
        {
            if (bounds.HasValue)
                Bounds = bounds.Value;
            base.Visible = bounds.HasValue;
        }

        private Rectangle MaximizeBounds => new Rectangle(Width - HeaderHeight, 0, HeaderHeight, HeaderHeight);

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!MaximizeRestoreButton.Visible)
                return;
            var box = Rectangle.Inflate(MaximizeBounds, -7, -7);
            using (var pen = new Pen(PaletteModeColors.HeaderText(PaletteMode)))
            {
                if ((Parent as KryptonWorkspace)?.MaximizedCell == this)
                {
                    box.Inflate(-1, -1);
                    e.Graphics.DrawRectangle(pen, box.X + 2, box.Y - 2, box.Width, box.Height);
                    box.Offset(-1, 1);
                }
                e.Graphics.DrawRectangle(pen, box);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (MaximizeRestoreButton.Visible && MaximizeBounds.Contains(e.Location) && Parent is KryptonWorkspace workspace)
                workspace.MaximizedCell = workspace.MaximizedCell == this ? null : this;
        }
    }

    public class KryptonWorkspace : Control, ISupportInitialize
    {
        private KryptonWorkspaceCell _maximizedCell;

        public KryptonWorkspace()
        {
            Root = new KryptonWorkspaceSequence { WorkspaceControl = this, Orientation = Orientation.Horizontal };
        }

        public PaletteMode PaletteMode { get; set; }
        public KryptonWorkspaceSequence Root { get; }
        public PaletteWorkspaceBack StateNormal { get; } = new PaletteWorkspaceBack();

        public int PageCount => Cells().Sum(c => c.Pages.Count);

        internal KryptonWorkspaceCell MaximizedCell
        {
            get => _maximizedCell;
            set
            {
                _maximizedCell = value;
                LayoutCells();
                foreach (var cell in Cells())
                    cell.Invalidate();
            }
        }

        public void BeginInit() { }

        public void EndInit()
        {
            if (!StateNormal.Back.Color1.IsEmpty)
                BackColor = StateNormal.Back.Color1;
            SyncCellControls();
        }

        public KryptonWorkspaceCell FirstCell() => Cells().FirstOrDefault();

        public KryptonWorkspaceCell NextCell(KryptonWorkspaceCell cell)
        {
            var cells = Cells();
            int index = cells.IndexOf(cell);
            return index >= 0 && index + 1 < cells.Count ? cells[index + 1] : null;
        }

        /// <summary>Gives every page a cell of its own, the cells in rows of a near-square grid.</summary>
        public void ApplyGridPages()
        {
            var cells = Cells();
            var pages = TakeAllPages(cells);
            int columns = Math.Max(1, (int)Math.Ceiling(Math.Sqrt(pages.Count)));
            Root.Children.Clear();
            Root.Orientation = Orientation.Vertical;
            KryptonWorkspaceSequence row = null;
            for (int i = 0; i < pages.Count; i++)
            {
                if (i % columns == 0)
                {
                    row = new KryptonWorkspaceSequence { WorkspaceControl = this, Orientation = Orientation.Horizontal };
                    Root.Children.Add(row);
                }
                var cell = i < cells.Count ? cells[i] : new KryptonWorkspaceCell { PaletteMode = cells.Count > 0 ? cells[0].PaletteMode : PaletteMode };
                cell.Pages.Add(pages[i]);
                cell.SelectedIndex = 0;
                row.Children.Add(cell);
            }
            SyncCellControls();
        }

        /// <summary>Moves every page into the first cell, which then fills the workspace.</summary>
        public void ApplySingleCell()
        {
            var cells = Cells();
            var pages = TakeAllPages(cells);
            var single = cells.Count > 0 ? cells[0] : new KryptonWorkspaceCell { PaletteMode = PaletteMode };
            foreach (var page in pages)
                single.Pages.Add(page);
            single.SelectedIndex = 0;
            Root.Children.Clear();
            Root.Children.Add(single);
            SyncCellControls();
        }

        private static List<KryptonPage> TakeAllPages(List<KryptonWorkspaceCell> cells)
        {
            var pages = cells.SelectMany(c => c.Pages).ToList();
            foreach (var cell in cells)
                cell.Pages.Clear();
            return pages;
        }

        private List<KryptonWorkspaceCell> Cells()
        {
            var cells = new List<KryptonWorkspaceCell>();
            CollectCells(Root, cells);
            return cells;
        }

        private static void CollectCells(KryptonWorkspaceSequence sequence, List<KryptonWorkspaceCell> cells)
        {
            foreach (var child in sequence.Children)
            {
                if (child is KryptonWorkspaceSequence inner)
                    CollectCells(inner, cells);
                else if (child is KryptonWorkspaceCell cell)
                    cells.Add(cell);
            }
        }

        /// <summary>Makes the cells in the Root tree, and only those, child controls, then lays them out.</summary>
        private void SyncCellControls()
        {
            var cells = Cells();
            foreach (var old in Controls.OfType<KryptonWorkspaceCell>().Where(c => !cells.Contains(c)).ToList())
                Controls.Remove(old);
            foreach (var cell in cells.Where(c => c.Parent != this))
                Controls.Add(cell);
            if (_maximizedCell != null && !cells.Contains(_maximizedCell))
                _maximizedCell = null;
            LayoutCells();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutCells();
        }

        /// <summary>Gives the maximized cell, or else every visible cell of the Root tree, its share of the area; hides the rest.</summary>
        internal void LayoutCells()
        {
            var places = new Dictionary<KryptonWorkspaceCell, Rectangle>();
            if (_maximizedCell != null && _maximizedCell.Visible)
                places[_maximizedCell] = ClientRectangle;
            else
                Arrange(Root, ClientRectangle, places);
            foreach (var cell in Cells())
                cell.Place(places.TryGetValue(cell, out var bounds) ? bounds : (Rectangle?)null);
        }

        /// <summary>
        /// Each child holding a visible cell gets an equal share of the area along the sequence's
        /// orientation, with no gap or separator between shares. The edges come from integer
        /// division, so a width of 100 split three ways gives columns 0–33, 33–66 and 66–100.
        /// Krypton's own workspace instead sizes children by their StarSize settings and puts
        /// draggable separators between them.
        /// </summary>
        private static void Arrange(KryptonWorkspaceSequence sequence, Rectangle area, Dictionary<KryptonWorkspaceCell, Rectangle> places)
        {
            var shown = sequence.Children.Where(HasVisibleCell).ToList();
            for (int i = 0; i < shown.Count; i++)
            {
                var part = sequence.Orientation == Orientation.Vertical
                    ? Rectangle.FromLTRB(area.Left, area.Top + area.Height * i / shown.Count, area.Right, area.Top + area.Height * (i + 1) / shown.Count)
                    : Rectangle.FromLTRB(area.Left + area.Width * i / shown.Count, area.Top, area.Left + area.Width * (i + 1) / shown.Count, area.Bottom);
                if (shown[i] is KryptonWorkspaceSequence inner)
                    Arrange(inner, part, places);
                else
                    places[(KryptonWorkspaceCell)shown[i]] = part;
            }
        }

        private static bool HasVisibleCell(Component child) =>
            child is KryptonWorkspaceSequence inner ? inner.Children.Any(HasVisibleCell) : child is KryptonWorkspaceCell cell && cell.Visible;
    }
}
