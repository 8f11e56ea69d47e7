/*
 * Drives the admin password gate and the operator switch, settings and user dialogs, then checks
 * the JSON they write to the Storage folder. The constructor snapshots both configuration
 * singletons as JSON and the raw text of both files, recording null for a file that did not exist.
 * Dispose repopulates the singletons and rewrites or deletes the files, so each test may save
 * freely. Controls are found by name and are clicked through their public methods or, for labels,
 * through reflection on the protected OnClick.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SeldeVan;
using SeldeVan.Forms;
using SeldeVan.Storage;
using SeldeVan.UserControls;
using Xunit;

namespace Keyboard.Tests
{
    /// <summary>
    /// P2-P5: the admin gate, the operator, settings and users dialogs driven as FrmMain opens them, with the files they save.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        private static readonly string Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Storage");
        private readonly string _appConfig = JsonConvert.SerializeObject(AppConfig.Instance);
        private readonly string _userConfig = JsonConvert.SerializeObject(UserConfig.Instance);
        private readonly Dictionary<string, string> _files = new Dictionary<string, string>();

        public SettingsTests()
        {
            foreach (var name in new[] { "AppConfig", "UserConfig" })
            {
                var path = Path.Combine(Folder, name + ".json");
                _files[path] = File.Exists(path) ? File.ReadAllText(path) : null;
            }
        }

        public void Dispose()
        {
            JsonConvert.PopulateObject(_appConfig, AppConfig.Instance);
            JsonConvert.PopulateObject(_userConfig, UserConfig.Instance);
            foreach (var file in _files)
            {
                if (file.Value == null) File.Delete(file.Key);
                else File.WriteAllText(file.Key, file.Value);
            }
        }

        /// <summary>
        /// Searches nested controls; a missing name throws IndexOutOfRangeException from the [0].
        /// </summary>
        private static T Get<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true)[0];

        private static JObject Saved(string name) => JObject.Parse(File.ReadAllText(Path.Combine(Folder, name + ".json")));

        /// <summary>Clicks a label (FrmUser's add and delete "buttons", the IO panel's ports), which has no PerformClick.</summary>
        internal static void Click(Control label) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(label, new object[] { EventArgs.Empty });

        [Fact]
        public void AdminGate_RefusesAnEmptyOrWrongPasswordAndHoldsAGoodOneUntilTheTimeout()
        {
            var lastLogin = typeof(FrmPwdConfirm).GetField("_lastLoginTime", BindingFlags.NonPublic | BindingFlags.Static);
            // Clearing the static last-login time starts the gate logged out, whatever earlier
            // tests did.
            lastLogin.SetValue(null, null);
            // With false, the gate answers from the remembered login: false before any success,
            // and true within the timeout afterwards, as the later calls check.
            Assert.False(FrmPwdConfirm.CheckLogin(false));
            Assert.False(FrmPwdConfirm.Login(""));
            Assert.False(FrmPwdConfirm.Login(AppConfig.Instance.Admin.AdminPassword + "x"));
            Assert.False(FrmPwdConfirm.CheckLogin(false));

            // The dialog as a gated menu opens it, answered with the password from the settings.
            using (var answer = new Timer { Interval = 100, Enabled = true })
            {
                // Polls every 100 ms for open password dialogs, because CheckLogin(true) shows one
                // and does not return until it closes; each tick types the configured password and
                // presses OK.
                answer.Tick += (sender, args) =>
                {
                    foreach (var frm in Application.OpenForms.OfType<FrmPwdConfirm>().ToList())
                    {
                        Get<TextBox>(frm, "txtPassword").Text = AppConfig.Instance.Admin.AdminPassword;
                        Get<Button>(frm, "btnOk").PerformClick();
                    }
                };
                Assert.True(FrmPwdConfirm.CheckLogin(true));
            }
            Assert.True(FrmPwdConfirm.CheckLogin(false));
            // Moving the last login one minute past LoginTimeoutMinutes makes the held login
            // expire.
            lastLogin.SetValue(null, DateTime.Now.AddMinutes(-AppConfig.Instance.Admin.LoginTimeoutMinutes - 1));
            Assert.False(FrmPwdConfirm.CheckLogin(false));
        }

        [Fact]
        public void SwitchUser_SavesTheTrimmedOperatorNumberForTheTopBarAndShopFloor()
        {
            using (var frm = new FrmSwitchUser())
            {
                frm.Show();
                // The surrounding spaces are expected to be trimmed before saving.
                Get<TextBox>(frm, "txtUserName").Text = "  E1001 ";
                Get<Button>(frm, "btnOk").PerformClick();
                Assert.Equal(DialogResult.OK, frm.DialogResult);
            }

            var saved = Saved("AppConfig");
            Assert.Equal("E1001", (string)saved["Admin"]["LastLoginUserNumber"]);
            Assert.Equal("E1001", (string)saved["ShopFloor"]["UserNumber"]);
        }

        [Fact]
        public void GlobalSettings_SaveToAppConfigJsonWithTheAdminPasswordEncryptedAndTheIOPanelReloads()
        {
            using (var panel = new IOMonitor())
            using (var frm = new FrmAppConfig())
            {
                frm.Show();
                // The value 85 in the dialog is saved as the fraction 0.85.
                Get<NumericUpDown>(frm, "txtDiskUsagePercent").Value = 85;
                Get<TextBox>(frm, "txtAdminPwd").Text = "p4-secret";
                // The leading dot is expected to be stripped, so "txt" is saved.
                Get<TextBox>(frm, "txtFileExtension").Text = ".txt";
                // Row 0 of the input grid is the first entry of IoSetting.Ports, which is checked
                // below after saving.
                Get<DataGridView>(frm, "gridInputView").Rows[0].Cells["colPort"].Value = 20;
                Get<Button>(frm, "btnSave").PerformClick();
                Assert.Equal(DialogResult.OK, frm.DialogResult);

                // The panel was created before saving; InitData rebuilds it from the new ports,
                // and its label for port 20 shows 21, one more than the port number.
                panel.InitData();
                Assert.Equal("21", Get<Label>(panel, "labInputIO_20").Text);
            }

            var saved = Saved("AppConfig");
            Assert.Equal(0.85, (double)saved["DiskUsagePercent"], 4);
            Assert.Equal("txt", (string)saved["ShopFloor"]["FileExtension"]);
            Assert.Equal(20, (int)saved["IoSetting"]["Ports"][0]["Port"]);
            Assert.NotEqual("p4-secret", (string)saved["Admin"]["AdminPassword"]);
            // When the config is read back through the storage class, the saved password decrypts
            // to the typed text, while the singleton holds it as plain text.
            var admin = new JsonFileStorage().Fetch<AppConfig>("AppConfig").Admin;
            admin.DecryptPwd();
            Assert.Equal("p4-secret", admin.AdminPassword);
            Assert.Equal("p4-secret", AppConfig.Instance.Admin.AdminPassword);
        }

        [Fact]
        public void Users_AreAddedEditedAndDeletedWithEncryptedPasswordsAndPermissions()
        {
            // Starting from no users makes the grid rows and saved keys depend on this test alone.
            UserConfig.Instance.Permissions = new Dictionary<string, UserPermission>();
            using (var frm = new FrmUser())
            {
                frm.Show();
                var grid = Get<DataGridView>(frm, "gridUserView");
                // The add appends row 1, which is made current before its cells are filled, so the
                // edits and the permission tick go to that user.
                Click(Get<Label>(frm, "labPermissionAdd"));
                grid.CurrentCell = grid.Rows[1].Cells["colName"];
                grid.CurrentCell.Value = "Op1";
                grid.Rows[1].Cells["colAccount"].Value = "op1";
                grid.Rows[1].Cells["colPwd"].Value = "pw111";
                Get<ListView>(frm, "listViewPermission").Items[1].Checked = true;
                // Making row 0 current before clicking delete removes that row, leaving only the
                // added user.
                grid.CurrentCell = grid.Rows[0].Cells["colName"];
                Click(Get<Label>(frm, "labPermissionDelete"));
                Get<Button>(frm, "btnSave").PerformClick();
                Assert.Equal(DialogResult.OK, frm.DialogResult);
            }

            var saved = (JObject)Saved("UserConfig")["Permissions"];
            // Users are keyed by account, not by display name.
            Assert.Equal(new[] { "op1" }, new List<string>(((IDictionary<string, JToken>)saved).Keys));
            Assert.NotEqual("pw111", (string)saved["op1"]["Password"]);
            var op1 = new JsonFileStorage().Fetch<UserConfig>("UserConfig").Permissions["op1"];
            Assert.Equal("Op1", op1.UserName);
            Assert.Equal("pw111", op1.GetPassword());
            // Permission item 1, ticked above, is saved as the global-setting permission.
            Assert.Equal(new[] { UserPermissionConst.GlobalSetting }, op1.PermissionStrings);
        }

        [Fact]
        public void AUsersFileThatCannotBeReadIsReportedNotLoadedAsNoUsers()
        {
            var storage = new JsonFileStorage { FolderPath = Path.Combine(Path.GetTempPath(), "SettingsTests-" + Guid.NewGuid().ToString("N")) };
            Directory.CreateDirectory(storage.FolderPath);
            // The truncated JSON goes in its own temporary folder, so the Storage files stay
            // untouched.
            File.WriteAllText(Path.Combine(storage.FolderPath, "UserConfig.json"), "{\"Permissions\":{\"op1\":{\"UserName\":");
            try
            {
                // ThrowsAny accepts JsonException subclasses, such as the reader's error for
                // truncated input, so the test fails if an empty user list is returned instead.
                Assert.ThrowsAny<JsonException>(() => storage.Fetch<UserConfig>("UserConfig"));
            }
            finally
            {
                Directory.Delete(storage.FolderPath, true);
            }
        }
    }
}
