/*
 * Keeps the translation resources for one assembly name, keyed by language code, along with the
 * language currently applied. Forms are translated through a pluggable ILanguageFormProvider that
 * calls back into UpdateText and UpdateTextWithPropertyName. These read a key property by
 * reflection, look the key up in a resource and write the found text into a target property.
 * ChangeLanguageResource switches the thread's UI culture and can reapply text to every open form,
 * while GetValue and GetValueOrDefault format strings from the current language.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Keyboard.Core.MultiLanguage
{
    public class LanguageManager
    {
        private readonly Dictionary<string, LanguageResource> _lanResources = new Dictionary<string, LanguageResource>();

        public LanguageManager(string assembly)
        {
            Assembly = assembly;
            LanguageFormProvider = new DefaultLanguageFormProvider();
        }

        /// <summary>
        /// Indexes the dictionary directly, so it throws when the current language is null or has
        /// no loaded resource; GetLanguageResource returns null instead.
        /// </summary>
        public LanguageResource CurrentLanguageResource => _lanResources[CurrentLanguage];
        public LanguageResource[] LanguageResources => _lanResources.Values.ToArray();
        public string CurrentLanguage { get; private set; }

        public string Assembly { get; private set; }

        public ILanguageFormProvider LanguageFormProvider { get; set; }

        public virtual bool SaveLanguageResource(LanguageResource resource)
        {
            // Resources from another assembly are refused, and a second resource with the same
            // Code replaces the first.
            if (!this.Assembly.Equals(resource.Assembly)) return false;
            _lanResources[resource.Code] = resource;
            return true;
        }

        protected void SetDefaultLanguage(string lang)
        {
            if (string.IsNullOrEmpty(lang))
            {
                return;
            }

            // CultureInfo's constructor throws for an unknown culture name, in which case
            // CurrentLanguage stays unchanged.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
            this.CurrentLanguage = lang;
        }

        public LanguageResource GetLanguageResource()
        {
            return GetLanguageResource(CurrentLanguage);
        }

        public LanguageResource GetLanguageResource(string lang)
        {
            if (string.IsNullOrEmpty(lang) || !_lanResources.ContainsKey(lang))
            {
                return null;
            }

            return _lanResources[lang];
        }

        public virtual bool LoadFormResource(Control form)
        {
            if (this.CurrentLanguage == null)
            {
                // Falls back to the thread's UI culture name, for example zh-CN, the first time no
                // language has been chosen.
                this.CurrentLanguage = Thread.CurrentThread.CurrentUICulture.Name;
            }

            return LoadFormResource(form, this.CurrentLanguage);
        }

        public virtual bool LoadFormResource(Control form, string lang)
        {
            return this.LanguageFormProvider?.LoadResource(this, form, lang) ?? false;
        }

        public virtual bool ChangeLanguageResource(string lang, bool autoReloadForms = true)
        {
            if (string.IsNullOrEmpty(lang) || !_lanResources.ContainsKey(lang)) return false;
            // Returns true without reloading forms when the language is already current.
            if (CurrentLanguage == lang) return true;
            SetDefaultLanguage(lang);
            if (autoReloadForms)
            {
                // Forms are reloaded on the calling thread, and WinForms controls are updated on
                // their UI thread, so this is expected to run there.
                foreach (Form form in Application.OpenForms)
                {
                    LoadFormResource(form, lang);
                }
            }

            return true;
        }

        public virtual bool UpdateText(LanguageResource resource, string keyPrefix, object item)
        {
            return UpdateTextWithPropertyName(resource, keyPrefix, item, "Text");
        }

        public virtual bool UpdateTextWithPropertyName(LanguageResource resource, string keyPrefix, object item,
            string propertyName)
        {
            return UpdateTextWithPropertyName(resource, keyPrefix, item, "Name", propertyName);
        }

        public virtual bool UpdateTextWithPropertyName(LanguageResource resource, string keyPrefix, object item,
            string keyProperty, string propertyName)
        {
            var keyProp = item.GetType().GetProperty(keyProperty);
            if (keyProp == null)
            {
                return false;
            }

            // The key is prefix.name; for example, prefix MainForm and Name btnOk give
            // MainForm.btnOk, while an empty prefix leaves just btnOk.
            var keyName = keyProp.GetValue(item)?.ToString() ?? string.Empty;
            var key = string.IsNullOrEmpty(keyPrefix) ? keyName : $"{keyPrefix}.{keyName}";
            if (string.IsNullOrEmpty(key) || !resource.ContainsKey(key))
            {
                return false;
            }

            var value = resource.GetValue(key);
            // An empty translation leaves the current text in place.
            if (string.IsNullOrEmpty(value)) return false;
            var textProp = item.GetType().GetProperty(propertyName);
            if (textProp == null) return false;
            textProp.SetValue(item, value);
            return true;
        }

        public string GetValue(string key, params object[] @params)
        {
            return GetValueOrDefault(key, string.Empty, @params);
        }

        public string GetValueOrDefault(string key, string defaultValue, params object[] @params)
        {
            LanguageResource resource = GetLanguageResource();
            // Falls back to defaultValue when no resource is loaded for the current language.
            return resource?.GetValueOrDefault(key, defaultValue, @params) ?? defaultValue;
        }
    }
}
