/*
 * Holds one language's key-to-text table for one assembly, loaded from a key=value text file and
 * read back with optional string.Format arguments.
 */
using System.Collections.Generic;
using System.IO;

namespace Keyboard.Core.MultiLanguage
{
    public class LanguageResource
    {
        private Dictionary<string, string> _items = new Dictionary<string, string>();

        public string Assembly { get; set; } = string.Empty;
        public string Code { get; set; }
        public string LocaleName { get; set; }

        public string Id => $"{Assembly}.{Code}";

        public bool ContainsKey(string key)
        {
            return _items.ContainsKey(key);
        }

        public string GetValue(string key, params object[] @params) => GetValueOrDefault(key, string.Empty, @params);

        public string GetValueOrDefault(string key, string defaultValue, params object[] @params)
        {
            if (!_items.TryGetValue(key, out var text))
            {
                return defaultValue ?? string.Empty;
            }

            // Stored text is a format string, so placeholders like {0} are filled from params and
            // literal braces must be doubled; the default above is returned without formatting.
            return string.Format(text, @params);
        }

        public void LoadFromFile(string filename)
        {
            var lines = File.ReadAllLines(filename);
            _items.Clear();
            foreach (var line in lines)
            {
                if (line.StartsWith("//") || string.IsNullOrEmpty(line))
                {
                    continue;
                }

                // Splits at the first '=', so values may contain '='. Lines with no '=' or
                // starting with it are skipped, and a repeated key keeps its last value; for
                // example, 'MainForm.btnOk = OK' stores OK under MainForm.btnOk.
                var pos = line.IndexOf("=");
                if (pos > 0)
                {
                    var key = line.Substring(0, pos).Trim();
                    var value = line.Substring(pos + 1).Trim();
                    _items[key] = value;
                }
            }
        }

        public override string ToString()
        {
            return $"{LocaleName}({Code})";
        }
    }
}
