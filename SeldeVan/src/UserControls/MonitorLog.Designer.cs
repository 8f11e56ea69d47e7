namespace SeldeVan.UserControls
{
    partial class MonitorLog
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "服务启动  OK",
            "2019-07-11 10:42:22",
            "0-admin"}, -1, System.Drawing.SystemColors.Window, System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0))))), new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134))));
            this.listRecord = new System.Windows.Forms.ListView();
            this.colMessage = new System.Windows.Forms.ColumnHeader();
            this.colDateTime = new System.Windows.Forms.ColumnHeader();
            this.contextMenuLogs = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolMenuItemClear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuLogs.SuspendLayout();
            this.SuspendLayout();
            // 
            // listRecord
            // 
            this.listRecord.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colMessage,
            this.colDateTime});
            this.listRecord.ContextMenuStrip = this.contextMenuLogs;
            this.listRecord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listRecord.FullRowSelect = true;
            this.listRecord.GridLines = true;
            this.listRecord.HideSelection = false;
            this.listRecord.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.listRecord.Location = new System.Drawing.Point(0, 0);
            this.listRecord.MultiSelect = false;
            this.listRecord.Name = "listRecord";
            this.listRecord.Size = new System.Drawing.Size(276, 363);
            this.listRecord.TabIndex = 0;
            this.listRecord.UseCompatibleStateImageBehavior = false;
            this.listRecord.View = System.Windows.Forms.View.Details;
            this.listRecord.DoubleClick += new System.EventHandler(this.listRecord_DoubleClick);
            // 
            // colMessage
            // 
            this.colMessage.Name = "colMessage";
            this.colMessage.Text = "日志";
            this.colMessage.Width = 123;
            // 
            // colDateTime
            // 
            this.colDateTime.Name = "colDateTime";
            this.colDateTime.Text = "时间";
            this.colDateTime.Width = 134;
            // 
            // contextMenuLogs
            // 
            this.contextMenuLogs.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.contextMenuLogs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolMenuItemClear,
            this.toolMenuItemExport});
            this.contextMenuLogs.Name = "contextMenuLogs";
            this.contextMenuLogs.Size = new System.Drawing.Size(137, 48);
            // 
            // toolMenuItemClear
            // 
            this.toolMenuItemClear.Name = "toolMenuItemClear";
            this.toolMenuItemClear.Size = new System.Drawing.Size(136, 22);
            this.toolMenuItemClear.Text = "Clear Logs";
            this.toolMenuItemClear.Click += new System.EventHandler(this.toolMenuItemClear_Click);
            // 
            // toolMenuItemExport
            // 
            this.toolMenuItemExport.Name = "toolMenuItemExport";
            this.toolMenuItemExport.Size = new System.Drawing.Size(136, 22);
            this.toolMenuItemExport.Text = "Export Logs";
            this.toolMenuItemExport.Click += new System.EventHandler(this.toolMenuItemExport_Click);
            // 
            // MonitorLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listRecord);
            this.Name = "MonitorLog";
            this.Size = new System.Drawing.Size(276, 363);
            this.contextMenuLogs.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listRecord;
        private System.Windows.Forms.ColumnHeader colMessage;
        private System.Windows.Forms.ColumnHeader colDateTime;
        private System.Windows.Forms.ContextMenuStrip contextMenuLogs;
        private System.Windows.Forms.ToolStripMenuItem toolMenuItemClear;
        private System.Windows.Forms.ToolStripMenuItem toolMenuItemExport;
    }
}
