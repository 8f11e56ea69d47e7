/*
 * Stores objects as JSON files, one per key, so key "app" maps to Storage/app.json under the
 * application's base directory. The static constructor sets Json.NET's process-wide default
 * settings, which therefore also apply to every other JsonConvert call in the program. Fetch gives
 * the type's default when the file is missing, and Save creates the folder first and then
 * overwrites the whole file.
 */
using System;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;

namespace SeldeVan.Storage
{
    public class JsonFileStorage : IObjectStorage
    {
        public string FolderPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Storage");
        static JsonFileStorage()
        {
            // Replace makes lists from the file take the place of those the constructor fills in
            // rather than being appended to them; Ignore lets files carry properties the type no
            // longer has.
            JsonConvert.DefaultSettings = () =>
            {
                return new JsonSerializerSettings
                {
                    DateFormatHandling = DateFormatHandling.MicrosoftDateFormat,
                    DateFormatString = "yyyy-MM-dd HH:mm:ss fff",
                    ObjectCreationHandling = ObjectCreationHandling.Replace,
                    MissingMemberHandling = MissingMemberHandling.Ignore,
                    Formatting = Formatting.Indented
                };
            };
        }

        public T Fetch<T>(string key)
        {
            try
            {
                var path = Path.Combine(FolderPath, key + ".json");
                // A missing file is not an error: a reference type comes back null and a value
                // type comes back zeroed.
                if (!File.Exists(path)) return default(T);
                var fileString = File.ReadAllText(path);
                return JsonConvert.DeserializeObject<T>(fileString);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("读取配置文件(" + key + ")出错,Error:" + ex.Message);
                // Read and parse errors go on to the caller, so a config that exists but cannot be
                // read is never replaced by defaults and then saved over.
                throw;
            }
        }

        public void Save<T>(string key, T data)
        {
            var path = Path.Combine(FolderPath, key + ".json");
            if (!Directory.Exists(FolderPath)) Directory.CreateDirectory(FolderPath);
            var jsonString = JsonConvert.SerializeObject(data);
            File.WriteAllText(path, jsonString);
        }
    }
}
