/*
 * Stores user accounts and their permission lists in a JSON file under the key "UserConfig",
 * loaded once on the first read of Instance. The Lazy wrapper runs Load and raises ConfigLoaded a
 * single time even if several threads ask at once, and a missing stored entry yields an empty
 * configuration. Each UserPermission keeps its password only in encrypted form, converting through
 * CryptTool on every GetPassword and SetPassword call.
 */
using SeldeVan.Storage;
using System;
using System.Collections.Generic;
using Keyboard.Core;

namespace SeldeVan
{
    /// <summary>
    /// 记录用户信息
    /// </summary>
    public class UserConfig
    {
        public static event EventHandler ConfigLoaded;

        static readonly IObjectStorage Storage = new JsonFileStorage();

        /// <summary>
        /// Starts empty, so a run with no stored entry has no accounts.
        /// </summary>
        public Dictionary<string, UserPermission> Permissions { get; set; } = new Dictionary<string, UserPermission>();

        public int LoginTimeoutMinutes { get; set; } = 10;

        public void Save()
        {
            Storage.Save("UserConfig", this);
        }

        private static readonly Lazy<UserConfig> _lazyInstance = new Lazy<UserConfig>(() =>
        {
            var data = Load();
            OnConfigLoaded();
            return data;
        });

        public static UserConfig Instance => _lazyInstance.Value;

        private static UserConfig Load()
        {
            var data = Storage.Fetch<UserConfig>("UserConfig") ?? new UserConfig();

            return data;
        }

        private static void OnConfigLoaded()
        {
            ConfigLoaded?.Invoke(null, EventArgs.Empty);
        }
    }

    public class UserPermission
    {
        public string UserName { get; set; }

        public string UserAccount { get; set; }

        public string Password { get; set; }

        public bool IsDisable { get; set; }

        public string[] PermissionStrings { get; set; } 

        /// <summary>
        /// Decrypts on each call; no plain-text copy is kept on the object.
        /// </summary>
        public string GetPassword()
        {
            return CryptTool.Decrypt(Password, "ENCRYPTION_KEY_PLACEHOLDER");
        }

        public void SetPassword(string pwd)
        {
            Password = CryptTool.Encrypt(pwd, "ENCRYPTION_KEY_PLACEHOLDER");
        }
    }

    public class UserPermissionConst
    {
        public const string MaterialManager = "Permission_MaterialManager";

        public const string GlobalSetting = "Permission_GlobalSetting";

        public const string SystemUser = "Permission_SystemUser";

        public const string DetectOperation = "Permission_DetectOperation";

        public const string DetectLogOperation = "Permission_DetectLogOperation";
    }
}
