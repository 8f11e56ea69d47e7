/*
 * Edits the user list held in UserConfig.Instance and the login timeout, then writes both back on
 * save. On load the permissions dictionary's values are copied into a BindingList that backs the
 * grid, and an admin entry is seeded first when the dictionary is empty. Selecting a grid row
 * checks the list-view items whose Tag appears in that user's PermissionStrings, and checking
 * items writes the checked tags back to the selected user. Grid row indexes are used directly as
 * BindingList indexes throughout, which holds because users cannot add, delete or sort rows in the
 * grid itself. Saving rebuilds the dictionary keyed by account, saves it and closes with
 * DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace SeldeVan.Forms
{
    /// <summary>
    /// 用户权限设置
    /// </summary>
    public partial class FrmUser : Form
    {
        //绑定用户权限
        private BindingList<UserPermission> _bindUserPermissions;
        /// <summary>
        /// True only while SetListViewState assigns Checked. Each assignment raises ItemChecked,
        /// and without this flag the handler would write a half-updated set of checks into the
        /// selected user's permissions partway through the loop.
        /// </summary>
        private bool _isSettingListView;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmUser()
        {
            InitializeComponent();
            // Columns come only from the designer, each bound through DataPropertyName;
            // auto-generation would add further columns for the bound item's properties.
            gridUserView.AutoGenerateColumns = false;
            gridUserView.SelectionChanged += GridUserView_SelectionChanged;
            listViewPermission.ItemChecked += (sender, e) =>
            {
                // The checked tags replace the whole array rather than toggling one code, so the
                // codes are stored in list-view order. For example, checking the first and fourth
                // items gives a two-element array holding those two Tag values.
                if (_isSettingListView || gridUserView.SelectedRows.Count == 0) return;
                _bindUserPermissions[gridUserView.SelectedRows[0].Index].PermissionStrings = listViewPermission.CheckedItems.Cast<ListViewItem>().Select(x => x.Tag.ToString()).ToArray();
            };
            // 权限编码
            listViewPermission.Items.Clear();
            // Matching uses each item's Tag, not its displayed text, in both ItemChecked and
            // SetListViewState. The blank first column sits under the empty header beside the
            // check box.
            listViewPermission.Items.AddRange(new ListViewItem[] {
                new ListViewItem(new string[] {"", "物料管理", UserPermissionConst.MaterialManager}, -1) { Tag = UserPermissionConst.MaterialManager},
                new ListViewItem(new string[] {"", "全局参数", UserPermissionConst.GlobalSetting}, -1) { Tag = UserPermissionConst.GlobalSetting},
                new ListViewItem(new string[] {"", "系统权限", UserPermissionConst.SystemUser }, -1) { Tag = UserPermissionConst.SystemUser},
                new ListViewItem(new string[] {"", "系统日志", UserPermissionConst.DetectLogOperation}, -1) { Tag = UserPermissionConst.DetectLogOperation},
                new ListViewItem(new string[] {"", "运行检测", UserPermissionConst.DetectOperation}, -1) { Tag = UserPermissionConst.DetectOperation}
            });
        }

        /// <summary>
        /// 初始化加载数据
        /// </summary>
        private void InitFormData()
        {
            // NumericUpDown.Value throws if the stored value lies outside the control's range, 0
            // to the designer's Maximum of 10000.
            txtLoginTimeout.Value = UserConfig.Instance.LoginTimeoutMinutes;
            if (UserConfig.Instance.Permissions.Count == 0)
            {
                // Exists only in memory until Save. Its dictionary key matches UserAccount, the
                // same key that btnSave_Click derives when it rebuilds the dictionary.
                UserPermission admin = new UserPermission()
                {
                    UserName = "系统管理员",
                    UserAccount = "admin",
                };
                admin.SetPassword("123456");
                UserConfig.Instance.Permissions.Add("admin", admin);
            }
            // Row order follows the dictionary's enumeration order.
            _bindUserPermissions = new BindingList<UserPermission>(UserConfig.Instance.Permissions.Values.ToList());
            gridUserView.DataSource = _bindUserPermissions;
        }

        /// <summary>
        /// 控件加载
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Loads data before base.OnLoad raises Load, so Load handlers already see a bound
            // grid.
            InitFormData();
            base.OnLoad(e);
        }

        /// <summary>
        /// Handle destroyed(窗口关闭时调用本方法)
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// 选中行改变(刷新权限列表)
        /// </summary>
        private void GridUserView_SelectionChanged(object sender, EventArgs e)
        {
            var count = gridUserView.SelectedRows.Count;
            if (count == 0) return;
            DataGridViewRow selected = gridUserView.SelectedRows[0];
            // Grid row index equals binding-list index because the grid is bound directly and
            // users cannot add or sort rows themselves; while a row is being removed the grid can
            // still select a row past the end of the list.
            if (selected == null || selected.Index >= _bindUserPermissions.Count) return;
            UserPermission permission = _bindUserPermissions[selected.Index];
            // A null PermissionStrings leaves every item unchecked.
            SetListViewState(permission.PermissionStrings);
        }

        #region === 用户编辑 ===

        /// <summary>
        /// 单元格开始编辑(密码列内容用密码的方式显示)
        /// </summary>
        private void gridUserView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            //密码列内容用密码的方式显示
            if (e.Control is TextBox textBox)
            {
                // Index 2 is colPwd in the designer's column order (name, account, password,
                // permissions, disabled); CellFormatting relies on the same indexes 2 and 3.
                textBox.UseSystemPasswordChar = gridUserView.CurrentCell.ColumnIndex == 2;
            }
        }

        /// <summary>
        /// 单元格格式化(将密码暗文形式显示)
        /// </summary>
        private void gridUserView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 2 && e.Value != null)
            {
                // The unmasked value is kept in the row's Tag. The mask has one ● per character of
                // the bound Password string, so six characters show as ●●●●●●.
                gridUserView.Rows[e.RowIndex].Tag = e.Value;//密码原文内容
                e.Value = new string('●', e.Value.ToString().Length);//密文密码
            }
            else if (e.ColumnIndex == 3 && e.Value is string[] codes)
            {
                // Shows the string[] as comma-joined text, so {"A","B"} displays as A,B. The
                // column is read-only, so this text is never parsed back.
                e.Value = string.Join(",", codes);
            }
        }

        /// <summary>
        /// 密码列输入的原文加密后保存
        /// </summary>
        private void gridUserView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Reads the committed Password back from the bound item and passes it to that item's
            // SetPassword.
            if (e.ColumnIndex == 2) _bindUserPermissions[e.RowIndex].SetPassword(_bindUserPermissions[e.RowIndex].Password);
        }

        /// <summary>
        /// 添加权限
        /// </summary>
        private void labPermissionAdd_Click(object sender, System.EventArgs e)
        {
            // Inserts just below the current row, or at the end when there is none; with a current
            // row at index 1, the new user goes to index 2.
            var newRowIndex = _bindUserPermissions.Count;
            if (gridUserView.CurrentRow != null)
            {
                newRowIndex = gridUserView.CurrentRow.Index + 1;
            }
            UserPermission permission = new UserPermission();
            _bindUserPermissions.Insert(newRowIndex, permission);
            // Selecting the new row raises SelectionChanged, which shows the blank user's checks.
            gridUserView.Rows[newRowIndex].Selected = true;
        }

        /// <summary>
        /// 删除权限
        /// </summary>
        private void labPermissionDelete_Click(object sender, System.EventArgs e)
        {
            //选择需要删除的数据
            if (gridUserView.CurrentRow == null)
            {
                MessageBox.Show("选择需要删除的数据", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var rowIndex = gridUserView.CurrentRow.Index;
            // Skips a current row that no longer maps to a list entry.
            if (rowIndex >= _bindUserPermissions.Count)
            {
                return;
            }
            _bindUserPermissions.RemoveAt(rowIndex);
            // Refreshes the checks for whichever row is now selected; with no row selected the
            // handler returns and the old checks stay.
            GridUserView_SelectionChanged(gridUserView, EventArgs.Empty);
        }

        #endregion

        #region === 保存配置 ===

        /// <summary>
        /// 保存配置
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The control has no decimal places, so the conversion yields the whole number
                // shown.
                UserConfig.Instance.LoginTimeoutMinutes = Convert.ToInt32(txtLoginTimeout.Value);
                // Rebuilds the dictionary from the grid so deletions and account renames take
                // effect; keys come from UserAccount, not from the keys loaded at start. A duplicate
                // or null account throws before Permissions is replaced, and the catch reports it.
                UserConfig.Instance.Permissions = _bindUserPermissions.ToDictionary(x => x.UserAccount);
                // Permissions is already replaced in memory before Save runs, so a failing Save
                // leaves the new dictionary in place while the form stays open.
                UserConfig.Instance.Save();
                this.DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // The form stays open so the user can correct the input and save again.
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #region === 操作方法 ===

        /// <summary>
        /// 设置权限(权限列表控件)
        /// </summary>
        private void SetListViewState(string[] permissions)
        {
            _isSettingListView = true;
            foreach (ListViewItem listItem in listViewPermission.Items)
            {
                // Each item is cleared first, so an item with a null Tag stays unchecked.
                listItem.Checked = false;
                if (listItem.Tag == null) continue;
                // Matches on the Tag's string form; a null array unchecks all items.
                listItem.Checked = permissions != null && permissions.Contains(listItem.Tag.ToString());
            }
            _isSettingListView = false;
        }

        #endregion
    }
}
