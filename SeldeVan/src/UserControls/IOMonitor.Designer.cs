namespace SeldeVan.UserControls
{
    partial class IOMonitor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IOMonitor));
            this.IOInputPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.imageList4IOState = new System.Windows.Forms.ImageList(this.components);
            this.toolTip4Label = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxInput = new System.Windows.Forms.GroupBox();
            this.groupBoxOuput = new System.Windows.Forms.GroupBox();
            this.IOOutputPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBoxInput.SuspendLayout();
            this.groupBoxOuput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // IOInputPanel
            // 
            this.IOInputPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.IOInputPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.IOInputPanel.ForeColor = System.Drawing.Color.White;
            this.IOInputPanel.Location = new System.Drawing.Point(3, 17);
            this.IOInputPanel.Name = "IOInputPanel";
            this.IOInputPanel.Size = new System.Drawing.Size(330, 66);
            this.IOInputPanel.TabIndex = 0;
            // 
            // imageList4IOState
            // 
            this.imageList4IOState.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList4IOState.ImageStream")));
            this.imageList4IOState.TransparentColor = System.Drawing.Color.Empty;
            this.imageList4IOState.Images.SetKeyName(0, "icon_ok.png");
            this.imageList4IOState.Images.SetKeyName(1, "icon_ng.png");
            // 
            // toolTip4Label
            // 
            this.toolTip4Label.IsBalloon = true;
            this.toolTip4Label.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // groupBoxInput
            // 
            this.groupBoxInput.Controls.Add(this.IOInputPanel);
            this.groupBoxInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxInput.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.groupBoxInput.Location = new System.Drawing.Point(0, 0);
            this.groupBoxInput.Name = "groupBoxInput";
            this.groupBoxInput.Size = new System.Drawing.Size(336, 86);
            this.groupBoxInput.TabIndex = 3;
            this.groupBoxInput.TabStop = false;
            this.groupBoxInput.Text = "输入IO";
            // 
            // groupBoxOuput
            // 
            this.groupBoxOuput.Controls.Add(this.IOOutputPanel);
            this.groupBoxOuput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxOuput.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.groupBoxOuput.Location = new System.Drawing.Point(0, 0);
            this.groupBoxOuput.Name = "groupBoxOuput";
            this.groupBoxOuput.Size = new System.Drawing.Size(336, 105);
            this.groupBoxOuput.TabIndex = 4;
            this.groupBoxOuput.TabStop = false;
            this.groupBoxOuput.Text = "输出IO";
            // 
            // IOOutputPanel
            // 
            this.IOOutputPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.IOOutputPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.IOOutputPanel.ForeColor = System.Drawing.Color.White;
            this.IOOutputPanel.Location = new System.Drawing.Point(3, 17);
            this.IOOutputPanel.Name = "IOOutputPanel";
            this.IOOutputPanel.Size = new System.Drawing.Size(330, 85);
            this.IOOutputPanel.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBoxInput);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBoxOuput);
            this.splitContainer1.Size = new System.Drawing.Size(336, 195);
            this.splitContainer1.SplitterDistance = 86;
            this.splitContainer1.TabIndex = 5;
            // 
            // IOMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.Controls.Add(this.splitContainer1);
            this.Name = "IOMonitor";
            this.Size = new System.Drawing.Size(336, 195);
            this.groupBoxInput.ResumeLayout(false);
            this.groupBoxOuput.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel IOInputPanel;
        private System.Windows.Forms.ImageList imageList4IOState;
        private System.Windows.Forms.ToolTip toolTip4Label;
        private System.Windows.Forms.GroupBox groupBoxInput;
        private System.Windows.Forms.GroupBox groupBoxOuput;
        private System.Windows.Forms.FlowLayoutPanel IOOutputPanel;
        private System.Windows.Forms.SplitContainer splitContainer1;
    }
}
