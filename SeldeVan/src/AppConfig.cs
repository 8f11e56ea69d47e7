/*
 * Holds the application's persisted settings and loads them once from a JSON file store under the
 * key "AppConfig". The first read of Instance calls Load, which fetches the stored object or falls
 * back to a default-constructed one, decrypts the admin password, and then raises ConfigLoaded.
 * Save encrypts the admin password only for the write and decrypts it straight after, so the
 * in-memory copy keeps plain text between saves. SNCheckConfig applies its own length rules to
 * serial numbers and reports why a number was rejected through LastError.
 */
using Keyboard.Core;
using SeldeVan.IO;
using SeldeVan.Storage;
using Newtonsoft.Json;
using System;

namespace SeldeVan
{
    public class AppConfig
    {
        public static event EventHandler ConfigLoaded;

        static readonly IObjectStorage Storage = new JsonFileStorage();

        public DetectMode DetectMode { get; set; } = DetectMode.Normal;

        public ShopFloorConfig ShopFloor { get; set; } = new ShopFloorConfig();

        public AdminConfig Admin { get; set; } = new AdminConfig();

        public ResultSummarySaveConfig SummarySave { get; set; } = new ResultSummarySaveConfig();

        public float XResolution { get; set; } = 0.05f;
        public float YResolution { get; set; } = 0.05f;

        public float KeySpaceMinWidth { get; set; } = 70;


        /// <summary>
        /// Derived from KeySpaceMinWidth and XResolution, so it is left out of the JSON; with the
        /// defaults, 70 / 0.05 gives 1400. A zero XResolution yields float infinity rather than an
        /// exception.
        /// </summary>
        [JsonIgnore]
        public float KeySpaceMinLength4Pixel => KeySpaceMinWidth / XResolution;

        public string KeySpaceMatchName { get; set; } = "Space,空格";

        public string LastProjectName { get; set; } = string.Empty;

        public int LmiListenPort { get; set; } 

        public string LmiListenIP { get; set; } = "192.168.1.100";

        public bool LmiGoAcceleratorEnable { get; set; }

        public string LmiGoAccelerator { get; set; }

        public int LmiStartSleepMilliseconds { get; set; }= 50;

        public int LmiInitSleepMilliseconds { get; set; } = 5000;

        /// <summary>
        /// Not serialized, so it is back to true after every load, whatever it was set to before
        /// the last Save.
        /// </summary>
        [JsonIgnore]
        public bool IsEnableDetect { get; set; } = true;

        public bool IsEnableSubScreen { get; set; } = false;

        public bool IsSaveRawImage { get; set; } = true;

        public bool IsSaveResultImage { get; set; } = false;

        public bool SaveSequenceLocal { get; set; }

        public int SavedResultKeepDays { get; set; } = 3;

        public int SavedResultMinNumber { get; set; } = 5;

        public float DiskUsagePercent { get; set; } = 0.9f;

        public int ShootTryTimes { get; set; } = 3;

        public int KeepHistoryResultCount { get; set; } = 3;

        public string DetectSerialNumberPrefix { get; set; } = "K-";

        public int DetectSerialNumberLength { get; set; } = 8;

        public int MaxShowRecord { get; set; } = 100;

        /// <summary>
        /// 操作模式, 0=手动,1=自动
        /// </summary>
        public int OperatingMode { get; set; }

        public string ReviewMaterialFolder { get; set; }

        public bool IsEnableThreeColorLight { get; set; }

        /// <summary>
        /// IO设置
        /// </summary>
        public IOControlSetting IoSetting { get; set; } = new IOControlSetting();

        public bool SaveRecheckResult { get; set; } = true;

        /// <summary>
        /// Encrypt, write, then decrypt: the file receives the encrypted password while
        /// Admin.AdminPassword stays plain text for the rest of the program.
        /// </summary>
        public void Save()
        {
            // 兼容以前的程序
            // 将密码加密
            Admin.EncryptPwd();
            Storage.Save("AppConfig", this);
            // 解密出来使用,后面不会使用到的 
            Admin.DecryptPwd();

        }

        private static AppConfig _instance = null;

        private static readonly object LockObject = new object();

        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once loaded, and the inner
        /// one stops two threads that both saw null from loading twice. _instance is assigned
        /// before ConfigLoaded fires, so a handler that reads Instance gets the loaded object
        /// instead of entering Load again.
        /// </summary>
        public static AppConfig Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (LockObject)
                    {
                        if (_instance == null)
                        {
                            _instance = Load();
                            OnConfigLoaded();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// When Fetch returns null, the result is an AppConfig with all the defaults above; in
        /// either case the admin password is decrypted before the object is handed out.
        /// </summary>
        private static AppConfig Load()
        {
            var data = Storage.Fetch<AppConfig>("AppConfig") ?? new AppConfig();
            // 兼容以前的程序
            // 将密码解密
            data.Admin.DecryptPwd();
            return data;
        }

        private static void OnConfigLoaded()
        {
            ConfigLoaded?.Invoke(null, EventArgs.Empty);
        }
    }

    public class AdminConfig
    {
        public const string DefaultPwd = "123456";

        /// <summary>
        /// 当界面点击“登录” 后 “退出”后 以此编号为默认登入用户
        /// </summary>
        public string LastLoginUserNumber { get; set; }

        /// <summary>
        /// 登入后，然后间隔多长时间，会自动退出登入
        /// 0= 不退出
        /// </summary>
        public int LoginTimeoutMinutes { get; set; } = 10;

        public string AdminPassword { get; set; } = DefaultPwd;

        /// <summary>
        /// Leaves a null or empty password unchanged; otherwise it replaces the plain text with
        /// CryptTool.Encrypt's output, so calling it twice encrypts twice.
        /// </summary>
        public void EncryptPwd()
        {
            if (string.IsNullOrEmpty(AdminPassword))
                return;

            AdminPassword = CryptTool.Encrypt(AdminPassword, "ENCRYPTION_KEY_PLACEHOLDER");
        }

        /// <summary>
        /// A password equal to DefaultPwd is left as it is, so a plain default, such as that of a
        /// freshly constructed config, is not passed to Decrypt.
        /// </summary>
        public void DecryptPwd()
        {
            if (string.IsNullOrEmpty(AdminPassword) || AdminPassword == DefaultPwd)
                return;

            AdminPassword = CryptTool.Decrypt(AdminPassword, "ENCRYPTION_KEY_PLACEHOLDER");
        }
    }

    public class ShopFloorConfig
    {
        public bool EnableShopFloor { get; set; }

        public string ShopFloorFolder { get; set; }

        public string FileExtension { get; set; }

        public string MachineModel { get; set; }

        public string UserNumber { get; set; }

        public string LineNumber { get; set; }

        /// <summary>
        /// 机器名
        /// </summary>
        public string MachineName { get; set; } = "Misadex";

        /// <summary>
        /// NG 的名字
        /// </summary>
        public string NGName { get; set; } = "FAIL";

        /// <summary>
        /// OK的名字
        /// </summary>
        public string OKName { get; set; } = "PASS";


        /// <summary>
        /// 触发NG的个数
        /// NG: 1发送NG, 2 连续2个发送NG 
        /// </summary>
        public int TriggerNgMinCount { get; set; } = 1;

    }

    public class ResultSummarySaveConfig
    {
        public bool Enabled { get; set; } = true;

        public string FolderPath { get; set; } = FileDirectory.SavedDetectResultFolder;

        public string FileExtension { get; set; } = ".csv";


    }

    public class SNCheckConfig
    {
        public bool EnableSNCheck { get; set; }

        public int SNLength { get; set; } = 10;
        /// <summary>
        /// 1 最大长度
        /// 2 固定长度
        /// </summary>
        public int SNCheckMode { get; set; } = 1;

        [JsonIgnore]
        public string LastError { get; private set; }

        /// <summary>
        /// Null or empty input fails in every mode; any SNCheckMode other than 1 or 2 accepts every
        /// non-empty string. With SNLength 10, a 12-character number fails both modes, and an
        /// 8-character one passes mode 1 but fails mode 2. LastError is written only on failure, so
        /// after a true result it still holds the last rejection message.
        /// </summary>
        public bool Validate(string number)
        {
            if (string.IsNullOrEmpty(number))
            {
                LastError = "SN码不能为空";
                return false;
            }
            if (SNCheckMode == 1)
            {
                if (number.Length > SNLength)
                {
                    LastError = $"SN码({number})长度为:{number.Length},超过最大长度({SNLength})限制";
                    return false;
                }
            }
            else if (SNCheckMode == 2)
            {
                if (number.Length != SNLength)
                {
                    LastError = $"SN码({number})长度必须为:{SNLength},当前不满足要求";
                    return false;
                }
            }

            return true;

        }
    }

}
