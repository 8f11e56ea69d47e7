/*
 * Shows log messages raised through ListViewProvider in a two-column list, newest first, with rows
 * coloured by message type. It subscribes on load and unsubscribes when the handle is destroyed.
 * Rendering and clearing share one lock. Each insert trims the list to AppConfig's MaxShowRecord
 * and then refits the columns. A context menu clears the rows or exports them to CSV, and
 * double-clicking a row shows its cells in a message box.
 */
using Keyboard.Core.Message;
using System;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using SeldeVan.Common;

namespace SeldeVan.UserControls
{
    public partial class MonitorLog : UserControl
    {
        #region Property

        /// <summary>
        /// Read in InitHistory: 1 selects the Success, Warn and Info type names, and any other
        /// value selects Error.
        /// </summary>
        public int MonitorLogMode { get; set; }

        #endregion

        #region 私有变量

        /// <summary>
        /// Serializes rendering against clearing so the two never modify the item list at the same
        /// time.
        /// </summary>
        private readonly object _renderRecordLocker = new object();

        #endregion

        #region Constructor

        public MonitorLog()
        {
            InitializeComponent();
            InitializeMyComponent();
        }

        #endregion

        #region Private Method
        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeMyComponent()
        {
            // Removes the sample row the designer adds. DoubleBuffered is protected on ListView,
            // so it is set through reflection to cut flicker on frequent inserts.
            this.listRecord.Items.Clear();

            //开启双缓冲
            listRecord.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(listRecord, true, null);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Messages raised before the control loads are not shown.
            ListViewProvider.MessageHandler += ListViewProvider_MessageHandler;
            base.OnLoad(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            ListViewProvider.MessageHandler -= ListViewProvider_MessageHandler;
            base.OnHandleDestroyed(e);
        }

        private void ListViewProvider_MessageHandler(object sender, MessageEventArgs e)
        {
            if (!CheckMessageValid(e)) return;
            RenderListViewItem(e);
        }
        #endregion

        #region Event Region
        private void toolMenuItemClear_Click(object sender, EventArgs e)
        {
            // Shares the lock with rendering so the list is not cleared in the middle of an
            // insert.
            lock (_renderRecordLocker)
            {
                listRecord.Items.Clear();
            }
        }

        private void toolMenuItemExport_Click(object sender, EventArgs e)
        {
            try
            {
                // With no rows, the save dialog is never opened.
                if (listRecord.Items.Count == 0) return;
                using (var saveDialog = new SaveFileDialog())
                {
                    saveDialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
                    saveDialog.Filter = @"csv Files|*.csv|All Files|*.*";
                    saveDialog.FilterIndex = 1;
                    saveDialog.DefaultExt = "csv";
                    saveDialog.CheckPathExists = true;
                    saveDialog.RestoreDirectory = true;
                    // Cancelling the dialog writes nothing.
                    DialogResult result = saveDialog.ShowDialog(this);
                    if (result == DialogResult.OK)
                    {
                        var filePath = saveDialog.FileName;
                        //获取列名写到第一行
                        var stringBuilder = new StringBuilder();
                        // The header names the two columns: message and time.
                        stringBuilder.AppendLine("日志内容,时间");
                        //获取每行数据
                        foreach (ListViewItem item in listRecord.Items)
                        {
                            var line = string.Empty;
                            foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                            {
                                // Each cell is quoted, as messages hold commas, and followed by a
                                // comma: "Start, OK" at 10:42:22 is written as "Start, OK","10:42:22",
                                line += $"\"{subItem.Text.Replace("\"", "\"\"")}\",";
                            }
                            stringBuilder.AppendLine(line);
                        }
                        // The whole file is replaced with the header and the rows.
                        if (stringBuilder.Length > 0) File.WriteAllText(filePath, stringBuilder.ToString());
                    }
                }

            }
            catch (Exception exception)
            {
                // The exception is printed and then rethrown to the click dispatch.
                Console.WriteLine(exception);
                throw;
            }
        }

        private void listRecord_DoubleClick(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected.
            var selectedItems = listRecord.SelectedItems;
            if (selectedItems.Count == 0) return;
            var item = selectedItems[0];
            var message = string.Empty;
            foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
            {
                // Each cell goes on its own line, giving the title and then the time.
                message += subItem.Text + Environment.NewLine;
            }
            if (string.IsNullOrEmpty(message)) return;
            MessageBox.Show(message, @"日志详情", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        #endregion

        #region Private Method

        private bool CheckMessageValid(MessageEventArgs message)
        {
            return true;
        }

        /// <summary>
        /// 重置列表的列宽
        /// </summary>
        private void ResizeColumnHeaders()
        {
            // Every column except the last is sized to its content.
            for (var i = 0; i < listRecord.Columns.Count - 1; i++)
            {
                listRecord.AutoResizeColumn(i, ColumnHeaderAutoResizeStyle.ColumnContent);
            }
            // Width -2 makes WinForms stretch the last column to fill the remaining width.
            listRecord.Columns[listRecord.Columns.Count - 1].Width = -2;
        }

        /// <summary>
        /// 初始化历史记录
        /// </summary>
        private void InitHistory()
        {
            try
            {
                lock (_renderRecordLocker)
                {
                    string[] messageTypes = MonitorLogMode == 1 ? new[] { "Success", "Warn", "Info" } : new[] { "Error" };
                    listRecord.SuspendLayout();
                    listRecord.Items.Clear();
                    listRecord.ResumeLayout(false);
                    this.ResizeColumnHeaders();
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("初始化监听日志列表出错:" + ex.Message);
            }
        }

        /// <summary>
        /// 绘制消息记录列表
        /// </summary>
        private void RenderListViewItem(MessageEventArgs message)
        {
            // A null message adds no row.
            if (message == null) return;
            try
            {
                lock (_renderRecordLocker)
                {
                    listRecord.SuspendLayout();
                    // Rows are trimmed before the insert so the count stays within the limit after
                    // it.
                    RemoveListViewItem();

                    // Only the time of day is kept, e.g. "10:42:22", with no date.
                    string[] datas = { message.Title, message.MessageTime.ToString("HH:mm:ss") };
                    
                    // The type's name picks the colours, compared without regard to case.
                    var style = GetListViewItemStyle(message.Type.ToString());
                    // The type colour goes into the constructor's foreground slot and the window
                    // colour into its background; with UseItemStyleForSubItems both cells use
                    // them.
                    var lvItem = new ListViewItem(datas, -1, style.backColor, SystemColors.Window, null);
                    lvItem.Tag = lvItem;
                    lvItem.UseItemStyleForSubItems = true;
                    // Index 0 puts the newest message on top, so trimming from the end drops the
                    // oldest.
                    listRecord.Items.Insert(0, lvItem);
                    listRecord.ResumeLayout();

                    // Columns are refitted after every insert, while the lock is still held.
                    this.ResizeColumnHeaders();
                }
            }
            catch (Exception ex)
            {
                // A failed render is only written to debug output, and that message gets no row.
                Debug.WriteLine("绘制结果列表出错:" + ex.Message);
            }
        }

        /// <summary>
        /// 获取消息体对应的样式
        /// </summary>
        /// <param name="type">消息类型</param>
        /// <returns></returns>
        private (Color foreColor, Color backColor) GetListViewItemStyle(string type)
        {
            // Example: "Warn" becomes "warn" and gets goldenrod; an unknown type gets black on
            // white.
            var mType = type.ToLower();
            switch (mType)
            {
                case "success":
                    return (Color.White, Color.Green);
                case "error":
                    return (Color.White, Color.Brown);
                case "warn":
                    return (Color.White, Color.Goldenrod);
                case "info":
                    return (Color.White, Color.DodgerBlue);
                default:
                    return (Color.Black, Color.White);
            }
        }

        private void RemoveListViewItem()
        {
            // Example with a limit of 100 and 105 rows: i runs from 105 down to 100, which removes
            // 6 rows from the end and leaves 99, so the insert brings the list to 100.
            var maxShowRecords = AppConfig.Instance.MaxShowRecord;
            // A limit of zero or less turns trimming off.
            if (maxShowRecords <= 0 || listRecord.Items.Count < maxShowRecords) return;
            for (var i = listRecord.Items.Count; i >= maxShowRecords; i--)
            {
                listRecord.Items.RemoveAt(listRecord.Items.Count - 1);
            }
        }
        #endregion
    }
}
