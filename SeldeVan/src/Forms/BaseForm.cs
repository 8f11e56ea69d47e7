/*
 * Localizes a form on load: OnLoad applies the shared language manager's resources before base
 * Load handlers run, and GetControlLocalize fetches extra strings.
 */
using System;
using System.Windows.Forms;
using Keyboard.Core;
using Keyboard.Core.MultiLanguage;

namespace SeldeVan.Forms;

public class BaseForm:Form
{
    protected LanguageManager LanguageManger = MultiLanguageManager.EntryInstance;
    protected bool IsInitLanguage = false;
    protected override void OnLoad(EventArgs e)
    {
        InitFormLanguage();
        base.OnLoad(e);
    }

    protected virtual void InitFormLanguage()
    {
        if (IsInitLanguage || LanguageManger == null) return;

        // Stays false if loading fails, so a later call retries.
        IsInitLanguage = LanguageManger?.LoadFormResource(this) ?? false;
    }

    protected string GetControlLocalize(string name,string defaultStr="")
    {
         return LanguageManger?.GetValueOrDefault(this.Name + "." + name, defaultStr) ?? defaultStr;
    }
}
