namespace SeldeVan.Forms
{
    partial class FrmUser
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnSave = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.txtLoginTimeout = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBoxUsers = new System.Windows.Forms.GroupBox();
            this.panelUsers = new System.Windows.Forms.Panel();
            this.gridUserView = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAccount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPwd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPermission = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIsDiable = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.groupBoxPermission = new System.Windows.Forms.GroupBox();
            this.listViewPermission = new System.Windows.Forms.ListView();
            this.listColOperation = new System.Windows.Forms.ColumnHeader();
            this.listColName = new System.Windows.Forms.ColumnHeader();
            this.listColCode = new System.Windows.Forms.ColumnHeader();
            this.panelInput = new System.Windows.Forms.Panel();
            this.labPermissionDelete = new System.Windows.Forms.Label();
            this.labPermissionAdd = new System.Windows.Forms.Label();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.groupBox5.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLoginTimeout)).BeginInit();
            this.groupBoxUsers.SuspendLayout();
            this.panelUsers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridUserView)).BeginInit();
            this.groupBoxPermission.SuspendLayout();
            this.panelInput.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.BackColor = System.Drawing.Color.Brown;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(230, 2);
            this.btnSave.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(267, 32);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "保存配置";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.panel1);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox5.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBox5.ForeColor = System.Drawing.Color.Brown;
            this.groupBox5.Location = new System.Drawing.Point(5, 4);
            this.groupBox5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox5.Size = new System.Drawing.Size(774, 76);
            this.groupBox5.TabIndex = 10;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "全局配置";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.txtLoginTimeout);
            this.panel1.Controls.Add(this.label17);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panel1.Location = new System.Drawing.Point(3, 19);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.panel1.Size = new System.Drawing.Size(768, 55);
            this.panel1.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(225, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 37;
            this.label4.Text = "分钟";
            // 
            // txtLoginTimeout
            // 
            this.txtLoginTimeout.Location = new System.Drawing.Point(110, 10);
            this.txtLoginTimeout.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtLoginTimeout.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.txtLoginTimeout.Name = "txtLoginTimeout";
            this.txtLoginTimeout.Size = new System.Drawing.Size(108, 21);
            this.txtLoginTimeout.TabIndex = 32;
            this.txtLoginTimeout.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(14, 15);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(77, 12);
            this.label17.TabIndex = 18;
            this.label17.Text = "登录超时时长";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // groupBoxUsers
            // 
            this.groupBoxUsers.Controls.Add(this.panelUsers);
            this.groupBoxUsers.Controls.Add(this.groupBoxPermission);
            this.groupBoxUsers.Controls.Add(this.panelInput);
            this.groupBoxUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxUsers.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBoxUsers.ForeColor = System.Drawing.Color.Brown;
            this.groupBoxUsers.Location = new System.Drawing.Point(5, 80);
            this.groupBoxUsers.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBoxUsers.Name = "groupBoxUsers";
            this.groupBoxUsers.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBoxUsers.Size = new System.Drawing.Size(774, 635);
            this.groupBoxUsers.TabIndex = 11;
            this.groupBoxUsers.TabStop = false;
            this.groupBoxUsers.Text = "系统用户";
            // 
            // panelUsers
            // 
            this.panelUsers.Controls.Add(this.gridUserView);
            this.panelUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUsers.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panelUsers.Location = new System.Drawing.Point(3, 51);
            this.panelUsers.Name = "panelUsers";
            this.panelUsers.Padding = new System.Windows.Forms.Padding(2);
            this.panelUsers.Size = new System.Drawing.Size(768, 407);
            this.panelUsers.TabIndex = 4;
            // 
            // gridUserView
            // 
            this.gridUserView.AllowUserToAddRows = false;
            this.gridUserView.AllowUserToDeleteRows = false;
            this.gridUserView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gridUserView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridUserView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridUserView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colAccount,
            this.colPwd,
            this.colPermission,
            this.colIsDiable});
            this.gridUserView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUserView.Location = new System.Drawing.Point(2, 2);
            this.gridUserView.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.gridUserView.Name = "gridUserView";
            this.gridUserView.RowHeadersVisible = false;
            this.gridUserView.RowHeadersWidth = 62;
            this.gridUserView.RowTemplate.Height = 30;
            this.gridUserView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridUserView.Size = new System.Drawing.Size(764, 403);
            this.gridUserView.TabIndex = 0;
            this.gridUserView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gridUserView_CellFormatting);
            this.gridUserView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridUserView_CellValueChanged);
            this.gridUserView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.gridUserView_EditingControlShowing);
            // 
            // colName
            // 
            this.colName.DataPropertyName = "UserName";
            this.colName.HeaderText = "用户名称";
            this.colName.MinimumWidth = 8;
            this.colName.Name = "colName";
            // 
            // colAccount
            // 
            this.colAccount.DataPropertyName = "UserAccount";
            this.colAccount.HeaderText = "登录账号";
            this.colAccount.MinimumWidth = 8;
            this.colAccount.Name = "colAccount";
            // 
            // colPwd
            // 
            this.colPwd.DataPropertyName = "Password";
            this.colPwd.HeaderText = "密码";
            this.colPwd.MinimumWidth = 8;
            this.colPwd.Name = "colPwd";
            // 
            // colPermission
            // 
            this.colPermission.DataPropertyName = "PermissionStrings";
            this.colPermission.HeaderText = "权限集合";
            this.colPermission.MinimumWidth = 8;
            this.colPermission.Name = "colPermission";
            this.colPermission.ReadOnly = true;
            // 
            // colIsDiable
            // 
            this.colIsDiable.DataPropertyName = "IsDisable";
            this.colIsDiable.HeaderText = "是否禁用";
            this.colIsDiable.Name = "colIsDiable";
            // 
            // groupBoxPermission
            // 
            this.groupBoxPermission.Controls.Add(this.listViewPermission);
            this.groupBoxPermission.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxPermission.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBoxPermission.Location = new System.Drawing.Point(3, 458);
            this.groupBoxPermission.Name = "groupBoxPermission";
            this.groupBoxPermission.Size = new System.Drawing.Size(768, 175);
            this.groupBoxPermission.TabIndex = 3;
            this.groupBoxPermission.TabStop = false;
            this.groupBoxPermission.Text = "操作权限列表";
            // 
            // listViewPermission
            // 
            this.listViewPermission.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewPermission.CheckBoxes = true;
            this.listViewPermission.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.listColOperation,
            this.listColName,
            this.listColCode});
            this.listViewPermission.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewPermission.FullRowSelect = true;
            this.listViewPermission.HideSelection = false;
            this.listViewPermission.HoverSelection = true;
            this.listViewPermission.Location = new System.Drawing.Point(3, 17);
            this.listViewPermission.Name = "listViewPermission";
            this.listViewPermission.ShowItemToolTips = true;
            this.listViewPermission.Size = new System.Drawing.Size(762, 155);
            this.listViewPermission.TabIndex = 1;
            this.listViewPermission.UseCompatibleStateImageBehavior = false;
            this.listViewPermission.View = System.Windows.Forms.View.Details;
            // 
            // listColOperation
            // 
            this.listColOperation.Text = "";
            this.listColOperation.Width = 64;
            // 
            // listColName
            // 
            this.listColName.Text = "权限名称";
            this.listColName.Width = 191;
            // 
            // listColCode
            // 
            this.listColCode.Text = "权限编码";
            this.listColCode.Width = 217;
            // 
            // panelInput
            // 
            this.panelInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelInput.Controls.Add(this.labPermissionDelete);
            this.panelInput.Controls.Add(this.labPermissionAdd);
            this.panelInput.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelInput.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.panelInput.Location = new System.Drawing.Point(3, 19);
            this.panelInput.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.panelInput.Name = "panelInput";
            this.panelInput.Size = new System.Drawing.Size(768, 32);
            this.panelInput.TabIndex = 1;
            // 
            // labPermissionDelete
            // 
            this.labPermissionDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labPermissionDelete.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labPermissionDelete.Image = global::SeldeVan.Properties.Resources.icon_roundreduce;
            this.labPermissionDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labPermissionDelete.Location = new System.Drawing.Point(705, 4);
            this.labPermissionDelete.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labPermissionDelete.Name = "labPermissionDelete";
            this.labPermissionDelete.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labPermissionDelete.Size = new System.Drawing.Size(54, 20);
            this.labPermissionDelete.TabIndex = 10;
            this.labPermissionDelete.Text = "删除";
            this.labPermissionDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labPermissionDelete.Click += new System.EventHandler(this.labPermissionDelete_Click);
            // 
            // labPermissionAdd
            // 
            this.labPermissionAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labPermissionAdd.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labPermissionAdd.Image = global::SeldeVan.Properties.Resources.icon_roundadd;
            this.labPermissionAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labPermissionAdd.Location = new System.Drawing.Point(645, 4);
            this.labPermissionAdd.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labPermissionAdd.Name = "labPermissionAdd";
            this.labPermissionAdd.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labPermissionAdd.Size = new System.Drawing.Size(54, 20);
            this.labPermissionAdd.TabIndex = 9;
            this.labPermissionAdd.Text = "添加";
            this.labPermissionAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labPermissionAdd.Click += new System.EventHandler(this.labPermissionAdd_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnSave);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(5, 715);
            this.pnlBottom.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(774, 37);
            this.pnlBottom.TabIndex = 12;
            // 
            // FrmUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 756);
            this.Controls.Add(this.groupBoxUsers);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.groupBox5);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "FrmUser";
            this.Padding = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "用户权限";
            this.groupBox5.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLoginTimeout)).EndInit();
            this.groupBoxUsers.ResumeLayout(false);
            this.panelUsers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridUserView)).EndInit();
            this.groupBoxPermission.ResumeLayout(false);
            this.panelInput.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.GroupBox groupBoxUsers;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.NumericUpDown txtLoginTimeout;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DataGridView gridUserView;
        private System.Windows.Forms.Panel panelInput;
        private System.Windows.Forms.Label labPermissionDelete;
        private System.Windows.Forms.Label labPermissionAdd;
        private System.Windows.Forms.GroupBox groupBoxPermission;
        private System.Windows.Forms.ListView listViewPermission;
        private System.Windows.Forms.ColumnHeader listColName;
        private System.Windows.Forms.ColumnHeader listColCode;
        private System.Windows.Forms.Panel panelUsers;
        private System.Windows.Forms.ColumnHeader listColOperation;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAccount;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPwd;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPermission;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colIsDiable;
    }
}
