/*
 * Owns one LanguageManager per assembly name and drives them together. Init runs once: it records
 * the entry assembly name and takes the language from the Language app setting, or else from the
 * thread's current culture. It then loads every Lang .properties file into the manager of the
 * assembly named in the file, and switches all managers to that language without reloading forms.
 * Managers are created on first request by name, so assemblies with no resource files still get an
 * empty one.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Keyboard.Core.MultiLanguage
{
    public static class MultiLanguageManager
    {
        public static readonly string LANGUAGE_DIR = "Lang";
        public const string LanguageAppConfigKey = "Language";
        private static Dictionary<string, LanguageManager> _instances = new Dictionary<string, LanguageManager>();
        public static string CurrentLanguage;

        public static string EntryAssemblyName { get; set; }

        private static bool _isInited = false;

        public static void Init()
        {
            if (_isInited) return;
            var entryAssembly = Assembly.GetEntryAssembly();
            EntryAssemblyName = entryAssembly?.GetName().Name;
            // 读取配置文件的多语言设置
            // 如果未进行设置，那么获取当前CUrrentCulture属性，并设置
            CurrentLanguage = ConfigurationManager.AppSettings[LanguageAppConfigKey];
            if (string.IsNullOrEmpty(CurrentLanguage))
            {
                // Uses CurrentCulture rather than CurrentUICulture, and saves the choice so later
                // starts read it from configuration.
                CurrentLanguage = Thread.CurrentThread.CurrentCulture.Name;
                Utils.SaveAppConfig(LanguageAppConfigKey, CurrentLanguage);
            }

            // 加载各模块多语言资源文件
            LoadResources();
            // 加载当前语言资源
            ChangeLanguageResource(CurrentLanguage, false);
            _isInited = true;
        }

        /// <summary>
        /// Before Init sets EntryAssemblyName, the entry assembly is looked up directly.
        /// </summary>
        public static LanguageManager EntryInstance => string.IsNullOrEmpty(EntryAssemblyName)
            ? GetInstance(Assembly.GetEntryAssembly())
            : GetInstance(EntryAssemblyName);

        /// <summary>
        /// Resolves to the assembly whose code calls this method.
        /// </summary>
        public static LanguageManager GetInstance() => GetInstance(Assembly.GetCallingAssembly());

        public static LanguageManager GetInstance(Assembly assembly) => GetInstance(assembly?.GetName()?.Name);

        public static LanguageManager GetInstance(string assemblyName)
        {
            if (string.IsNullOrEmpty(assemblyName))
            {
                // Null or empty names are logged and give null, so callers must check the result.
                LoggerHelper.Error("LanguageManager 未找到,无效的参数:assemblyName=" + assemblyName);
                return null;
            }

            if (!_instances.ContainsKey(assemblyName))
            {
                _instances[assemblyName] = new LanguageManager(assemblyName);
            }

            return _instances[assemblyName];
        }


        /// <summary>
        /// 注册Form语言回调
        /// </summary>
        public static bool RegisterLanguageFormProvider(Assembly assembly, ILanguageFormProvider provider)
        {
            var assemblyName = assembly?.GetName()?.Name;
            var lanMgr = GetInstance(assemblyName);
            if (lanMgr == null || provider == null) return false;
            lanMgr.LanguageFormProvider = provider;
            return true;
        }

        private static void LoadResources()
        {
            // 遍历当前程序集路径下Lang文件夹下的*.properties文件，解析并添加到对应语言字典文件里
            // 文件名称：[程序集名称].[语言代码].[语言名称].properties

            var langDir = AppDomain.CurrentDomain.BaseDirectory + LANGUAGE_DIR;
            var dir = new DirectoryInfo(langDir);
            if (!dir.Exists)
            {
                return;
            }

            foreach (var file in dir.GetFiles())
            {
                if (!file.Name.EndsWith(".properties"))
                {
                    continue;
                }

                //文件名称：[程序集名称].[语言代码].[语言名称].properties
                var parts = file.Name.Split('.');
                // Fewer than four parts cannot hold an assembly name, code, locale name and
                // extension.
                if (parts.Length < 4)
                {
                    continue;
                }

                // For example, Keyboard.Core.zh-CN.Chinese.properties splits into five parts,
                // giving code zh-CN and locale name Chinese. The suffix zh-CN.Chinese.properties
                // is 24 of the 38 characters, so the assembly name is the first 13, Keyboard.Core.
                var code = parts[parts.Length - 3];
                var localeName = parts[parts.Length - 2];
                // The code's position is counted from the end, so code text inside the assembly
                // name does not move the split point.
                var indexCode = file.Name.Length - (code + "." + localeName + ".properties").Length;
                var asemblyName = file.Name.Substring(0, indexCode - 1);

                var lanRes = new LanguageResource()
                {
                    Assembly = asemblyName, Code = code, LocaleName = localeName
                };
                lanRes.LoadFromFile(file.FullName);
                // A file whose assembly has no manager yet creates one here.
                GetInstance(asemblyName).SaveLanguageResource(lanRes);
            }
        }

        public static bool ChangeLanguageResource(string lang, bool autoReloadForms = true)
        {
            var result = true;
            MultiLanguageManager.CurrentLanguage = lang;
            foreach (var instance in _instances.Values)
            {
                // Any manager lacking the language returns false and makes the overall result
                // false, yet the other managers still switch.
                result &= instance.ChangeLanguageResource(lang, autoReloadForms);
            }

            // The language is saved to configuration even when some managers did not switch.
            Utils.SaveAppConfig(LanguageAppConfigKey, lang);
            return result;
        }
    }
}
