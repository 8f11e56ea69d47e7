/*
 * Keeps the time of the last good password entry in a static field shared by every instance, so
 * CheckLogin can answer without a dialog until the timeout runs out. The dialog has no border: the
 * top label drags it, and the × label or Escape cancels. Enter or OK checks the entry through
 * Login and closes with OK only when it matches.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeVan.Forms;

/// <summary>
/// Asks for the admin password (AppConfig.Admin.AdminPassword) before the material, settings,
/// users and accelerator actions. A good entry holds for Admin.LoginTimeoutMinutes (0: until the
/// program ends).
/// </summary>
public class FrmPwdConfirm : Form
{
    /// <summary>
    /// Null until the first good entry; being static, it carries across dialogs for as long as the
    /// program runs.
    /// </summary>
    private static DateTime? _lastLoginTime;

    private Button btnOk;
    private TextBox txtPassword;
    private Label labTop;
    private Label labClose;
    private Label label1;
    private IContainer components = null;

    public FrmPwdConfirm()
    {
        InitializeComponent();
        KeyPreview = true;
        // With no border, dragging the title label is how the form is moved.
        labTop.MouseDown += (sender, args) => Keyboard.Core.WinFormUtil.DragMoveEventHandler.Invoke(Handle, args);
    }

    /// <summary>
    /// True while an earlier good entry holds; otherwise, when showDialog is set, asks for the
    /// password.
    /// </summary>
    public static bool CheckLogin(bool showDialog)
    {
        var timeout = AppConfig.Instance.Admin.LoginTimeoutMinutes;
        // A negative timeout counts like 0. With a timeout of 10 and a login 9 minutes ago this
        // returns true; at exactly 10 minutes the strict < fails, so the password is needed again.
        if (_lastLoginTime.HasValue && (timeout <= 0 || DateTime.Now - _lastLoginTime.Value < TimeSpan.FromMinutes(timeout)))
            return true;
        if (!showDialog)
            return false;
        using (var frm = new FrmPwdConfirm())
        {
            // A good entry in the dialog goes through Login and refreshes the time, so later calls
            // within the timeout skip the dialog.
            return frm.ShowDialog() == DialogResult.OK;
        }
    }

    /// <summary>
    /// Takes the password entered; an empty or wrong one is refused.
    /// </summary>
    public static bool Login(string password)
    {
        // An exact, case-sensitive comparison.
        if (string.IsNullOrEmpty(password) || password != AppConfig.Instance.Admin.AdminPassword)
            return false;
        // Only a good entry refreshes the time; a wrong one leaves an earlier login in force.
        _lastLoginTime = DateTime.Now;
        return true;
    }

    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        txtPassword.Focus();
    }

    /// <summary>
    /// KeyPreview routes Escape here even while the text box has focus.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (e.KeyCode == System.Windows.Forms.Keys.Escape)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        base.OnKeyDown(e);
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
        if (!Login(txtPassword.Text))
        {
            MessageBox.Show("密码错误，请重新输入", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // The wrong entry is selected, so the next typing replaces it.
            txtPassword.SelectAll();
            txtPassword.Focus();
            return;
        }
        DialogResult = DialogResult.OK;
        Close();
    }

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
        btnOk = new Button();
        txtPassword = new TextBox();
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
        btnOk.Name = "btnOk";
        btnOk.Size = new Size(171, 45);
        btnOk.TabIndex = 2;
        btnOk.Text = "确定";
        btnOk.UseVisualStyleBackColor = false;
        btnOk.Click += btnOk_Click;
        // txtPassword
        txtPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        txtPassword.Font = new Font("宋体", 16F, FontStyle.Regular, GraphicsUnit.Point, 134);
        txtPassword.Location = new Point(117, 106);
        txtPassword.Name = "txtPassword";
        txtPassword.PasswordChar = '*';
        txtPassword.Size = new Size(266, 32);
        txtPassword.TabIndex = 1;
        // labTop
        labTop.BackColor = Color.Brown;
        labTop.Dock = DockStyle.Top;
        labTop.Font = new Font("宋体", 18F, FontStyle.Regular, GraphicsUnit.Point, 134);
        labTop.ForeColor = Color.White;
        labTop.Name = "labTop";
        labTop.Padding = new Padding(10, 0, 0, 0);
        labTop.Size = new Size(430, 55);
        labTop.Text = "管理员登录";
        labTop.TextAlign = ContentAlignment.MiddleLeft;
        // labClose
        labClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        labClose.BackColor = Color.Brown;
        labClose.Font = new Font("宋体", 16F, FontStyle.Regular, GraphicsUnit.Point, 134);
        labClose.ForeColor = Color.White;
        labClose.Location = new Point(378, 9);
        labClose.Name = "labClose";
        labClose.Size = new Size(40, 32);
        labClose.Text = "×";
        labClose.Click += btnCancel_Click;
        // label1
        label1.AutoSize = true;
        label1.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
        label1.Location = new Point(23, 113);
        label1.Name = "label1";
        label1.Text = "管理员密码";
        // FrmPwdConfirm
        AcceptButton = btnOk;
        AutoScaleDimensions = new SizeF(6F, 12F);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.LightGray;
        ClientSize = new Size(430, 250);
        Controls.Add(label1);
        Controls.Add(labClose);
        Controls.Add(labTop);
        Controls.Add(txtPassword);
        Controls.Add(btnOk);
        FormBorderStyle = FormBorderStyle.None;
        Name = "FrmPwdConfirm";
        StartPosition = FormStartPosition.CenterParent;
        ResumeLayout(false);
        PerformLayout();
    }
}
