/*
 * Borderless dialog that asks for an employee number and saves it to the app configuration. OK, or
 * Enter through AcceptButton, runs the check-and-save handler and closes with OK only when the
 * trimmed text is not empty. Escape or the close label in the top strip closes with Cancel and
 * saves nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Keyboard.Core.MultiLanguage;

namespace SeldeVan.Forms;

public class FrmSwitchUser:Form
{
    private Button btnOk;
    private TextBox txtUserName;
    private Label labTop;
    private Label labClose;
    private Label label1;
    private IContainer components = null;
  

    public FrmSwitchUser()
    {
        InitializeComponent();
        // Lets the form see Escape before the focused text box handles it.
        KeyPreview = true;
        labTop.MouseDown += (sender, args) =>
        {
            // The top label acts as the title bar, since the form has no border to drag.
            Keyboard.Core.WinFormUtil.DragMoveEventHandler.Invoke(Handle, args);
        };
    }

    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        // Focus is set once the form is shown, so typing can start at once.
        txtUserName.Focus();
       
    }

  

    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (e.KeyCode == System.Windows.Forms.Keys.Escape)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        // The base call still raises KeyDown for any other handlers, even after Escape has closed
        // the form.
        base.OnKeyDown(e);
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
   

        // Surrounding spaces are dropped, so input made only of spaces counts as empty and is
        // refused.
        var userName = txtUserName.Text.Trim();
        if (string.IsNullOrEmpty(userName))
        {
            MessageBox.Show("请输入员工工号", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            txtUserName.Focus();
            // Returning here leaves the dialog open with no DialogResult set, so the user can
            // retry.
            return;
        }

        // Both the admin login record and the shop floor user get the same number, and the
        // configuration is saved before the dialog closes with OK.
        AppConfig.Instance.Admin.LastLoginUserNumber = userName;
        AppConfig.Instance.ShopFloor.UserNumber = userName;
        AppConfig.Instance.Save();
        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// The close label's Click is wired here; the form has no separate Cancel button.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(FrmSwitchUser));
        btnOk = new Button();
        txtUserName = new TextBox();
        labTop = new Label();
        labClose = new Label();
        label1 = new Label();
        SuspendLayout();
        // btnOk
        btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        btnOk.BackColor = Color.Brown;
        btnOk.FlatStyle = FlatStyle.Flat;
        btnOk.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
        btnOk.ForeColor = Color.White;
        btnOk.Location = new Point(130, 178);
        btnOk.Margin = new Padding(3, 2, 3, 2);
        btnOk.Name = "btnOk";
        btnOk.Size = new Size(171, 45);
        btnOk.TabIndex = 8;
        btnOk.Text = "确定";
        btnOk.UseVisualStyleBackColor = false;
        btnOk.Click += btnOk_Click;
        // txtUserName
        txtUserName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        txtUserName.Font = new Font("宋体", 16F, FontStyle.Regular, GraphicsUnit.Point, 134);
        txtUserName.Location = new Point(117, 106);
        txtUserName.Name = "txtUserName";
        txtUserName.Size = new Size(266, 32);
        txtUserName.TabIndex = 11;
        // labTop
        labTop.BackColor = Color.Brown;
        labTop.Dock = DockStyle.Top;
        labTop.Font = new Font("宋体", 18F, FontStyle.Regular, GraphicsUnit.Point, 134);
        labTop.ForeColor = Color.White;
        labTop.Location = new Point(0, 0);
        labTop.Name = "labTop";
        labTop.Padding = new Padding(10, 0, 0, 0);
        labTop.Size = new Size(430, 55);
        labTop.TabIndex = 12;
        labTop.Text = "登录";
        labTop.TextAlign = ContentAlignment.MiddleLeft;
        // labClose
        labClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        labClose.BackColor = Color.Brown;
        labClose.Image = (Image)resources.GetObject("labClose.Image");
        labClose.Location = new Point(378, 9);
        labClose.Name = "labClose";
        labClose.Size = new Size(40, 32);
        labClose.TabIndex = 14;
        labClose.Click += btnCancel_Click;
        // label1
        label1.AutoSize = true;
        label1.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
        label1.Location = new Point(23, 113);
        label1.Name = "label1";
        label1.Size = new Size(72, 16);
        label1.TabIndex = 15;
        label1.Text = "员工工号";
        // FrmSwitchUser
        AcceptButton = btnOk;
        AutoScaleDimensions = new SizeF(6F, 12F);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.LightGray;
        ClientSize = new Size(430, 250);
        Controls.Add(label1);
        Controls.Add(labClose);
        Controls.Add(labTop);
        Controls.Add(txtUserName);
        Controls.Add(btnOk);
        FormBorderStyle = FormBorderStyle.None;
        Name = "FrmSwitchUser";
        StartPosition = FormStartPosition.CenterParent;
        Tag = "";
        ResumeLayout(false);
        PerformLayout();
    }
}
