/*
 * Lists each material with its code and IO port, marks the current one, and opens
 * FrmMaterialManager modally for new, edit and copy. Any action that may change or switch the
 * material sets _changed, and closing turns that flag into DialogResult OK or Cancel for the
 * caller. The list is rebuilt after each action, so deletions and the current mark stay up to
 * date.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SeldeVan.Material;

namespace SeldeVan.Forms;

/// <summary>
/// The material list: new, edit, copy, delete and load (switch to) a material. It closes with OK
/// when the current material may have changed.
/// </summary>
public class FrmMaterial : Form
{
    /// <summary>
    /// Set by any action that may have altered or switched the material, and read only when the
    /// form closes.
    /// </summary>
    private bool _changed;

    private ListView listMaterials;
    private ColumnHeader colName;
    private ColumnHeader colCode;
    private ColumnHeader colIoPort;
    private FlowLayoutPanel panelButtons;
    private Button btnNew;
    private Button btnEdit;
    private Button btnCopy;
    private Button btnDelete;
    private Button btnLoad;
    private Button btnClose;
    private IContainer components = null;

    public FrmMaterial()
    {
        InitializeComponent();
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        LoadMaterials();
    }

    private void LoadMaterials()
    {
        listMaterials.Items.Clear();
        foreach (var name in MaterialManager.Instance.GetProjectNames())
        {
            // A name with no entry in Projects is still listed, with empty code and port columns.
            MaterialManager.Projects.TryGetValue(name, out var item);
            // Current is matched by name; a null Current marks no row.
            var current = name == MaterialManager.Current?.Name ? " (当前)" : string.Empty;
            // Tag keeps the bare name, so the " (当前)" suffix never reaches the handlers.
            listMaterials.Items.Add(new ListViewItem(new[] { name + current, item?.Code ?? string.Empty, item?.IoPort.ToString() ?? string.Empty }) { Tag = name });
        }
    }

    /// <summary>
    /// Null when nothing is selected; MultiSelect is off, so at most one item can be selected.
    /// </summary>
    private string SelectedName => listMaterials.SelectedItems.Count > 0 ? listMaterials.SelectedItems[0].Tag as string : null;

    private void OpenEditor(string materialName, bool isCopy)
    {
        using (var frm = new FrmMaterialManager() { MaterialName = materialName, IsCopy = isCopy })
        {
            // The editor loads the material it opens as the current one, saved or not.
            frm.ShowDialog();
            // Set whatever the dialog returned, so this form closes with OK even after a cancelled
            // edit.
            _changed = true;
        }
        LoadMaterials();
    }

    private void btnNew_Click(object sender, EventArgs e)
    {
        OpenEditor(null, false);
    }

    private void btnEdit_Click(object sender, EventArgs e)
    {
        if (SelectedName == null) return;
        OpenEditor(SelectedName, false);
    }

    private void btnCopy_Click(object sender, EventArgs e)
    {
        if (SelectedName == null) return;
        OpenEditor(SelectedName, true);
    }

    private void btnDelete_Click(object sender, EventArgs e)
    {
        var name = SelectedName;
        if (name == null) return;
        if (MessageBox.Show($"确定要删除物料:{name}?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
            return;
        // Only a folder that was actually removed counts as a change.
        if (MaterialManager.Instance.DeleteProject(name))
            _changed = true;
        LoadMaterials();
    }

    private void btnLoad_Click(object sender, EventArgs e)
    {
        var name = SelectedName;
        if (name == null) return;
        // Switching is refused while running, and the list is left as it is.
        if (Bootstrapper.IsStarted)
        {
            MessageBox.Show("运行模式下无法切换物料，请先停止运行!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }
        // A null result leaves the flag unchanged, but the list is still refreshed.
        if (MaterialManager.Instance.LoadProject(name) != null)
            _changed = true;
        LoadMaterials();
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
        Close();
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        // Runs on every close, including the window's own close button, so the result always
        // follows the flag.
        DialogResult = _changed ? DialogResult.OK : DialogResult.Cancel;
        base.OnFormClosing(e);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// The six buttons are built in one loop with a shared size and font; double-clicking a row
    /// runs the same handler as Edit.
    /// </summary>
    private void InitializeComponent()
    {
        listMaterials = new ListView();
        colName = new ColumnHeader();
        colCode = new ColumnHeader();
        colIoPort = new ColumnHeader();
        panelButtons = new FlowLayoutPanel();
        btnNew = new Button();
        btnEdit = new Button();
        btnCopy = new Button();
        btnDelete = new Button();
        btnLoad = new Button();
        btnClose = new Button();
        SuspendLayout();
        // listMaterials
        listMaterials.Columns.AddRange(new[] { colName, colCode, colIoPort });
        listMaterials.Dock = DockStyle.Fill;
        listMaterials.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
        listMaterials.FullRowSelect = true;
        listMaterials.HideSelection = false;
        listMaterials.MultiSelect = false;
        listMaterials.Name = "listMaterials";
        listMaterials.View = View.Details;
        listMaterials.DoubleClick += btnEdit_Click;
        colName.Text = "物料名称";
        colName.Width = 260;
        colCode.Text = "物料编码";
        colCode.Width = 200;
        colIoPort.Text = "IO端口";
        colIoPort.Width = 80;
        // panelButtons
        panelButtons.Dock = DockStyle.Bottom;
        panelButtons.Name = "panelButtons";
        panelButtons.Padding = new Padding(6);
        panelButtons.Size = new Size(600, 52);
        foreach (var (button, name, text, handler) in new (Button, string, string, EventHandler)[]
                 {
                     (btnNew, "btnNew", "新建", btnNew_Click), (btnEdit, "btnEdit", "编辑", btnEdit_Click),
                     (btnCopy, "btnCopy", "复制", btnCopy_Click), (btnDelete, "btnDelete", "删除", btnDelete_Click),
                     (btnLoad, "btnLoad", "加载", btnLoad_Click), (btnClose, "btnClose", "关闭", btnClose_Click),
                 })
        {
            button.Name = name;
            button.Text = text;
            button.Size = new Size(88, 34);
            button.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            button.Click += handler;
            panelButtons.Controls.Add(button);
        }
        // FrmMaterial
        AutoScaleDimensions = new SizeF(6F, 12F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(600, 420);
        Controls.Add(listMaterials);
        Controls.Add(panelButtons);
        Name = "FrmMaterial";
        StartPosition = FormStartPosition.CenterParent;
        Text = "物料管理";
        ResumeLayout(false);
    }
}
