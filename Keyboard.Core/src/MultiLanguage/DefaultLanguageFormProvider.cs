/*
 * Applies a LanguageResource to a form by walking its control tree and setting text from keys
 * built as the form's name, a dot, and the item's identifying property. Every nested control uses
 * the form's name as prefix, not its parent's, so a button btnOk anywhere on MainForm looks up
 * MainForm.btnOk. Besides ordinary controls, it handles tool strip items, menu items with their
 * drop-downs, grid columns and list view column headers. Any exception is logged and turned into
 * false.
 */
using System;
using System.Windows.Forms;

namespace Keyboard.Core.MultiLanguage
{
    public class DefaultLanguageFormProvider : ILanguageFormProvider
    {
        public bool LoadResource(LanguageManager manager, Control form, string language)
        {
            try
            {
                var resource = manager?.GetLanguageResource(language);
                // An unknown language or a null form returns false without touching any text.
                if (form == null || resource == null) return false;
                LoadControlResource(manager, resource, form.Name, form);
                return true;
            }
            catch (Exception e)
            {
                LoggerHelper.Error("加载Form(" + form?.GetType()?.FullName + ")本地化资源出错:" + e.Message, e);
                return false;
            }
        }

        protected void LoadControlResource(LanguageManager languageManger, LanguageResource resource,
            string keyPrefix, Control control)
        {
            if (control == null) return;
            LoadControlResourceInternal(languageManger, resource, keyPrefix, control);
            foreach (Control childControl in control.Controls)
            {
                LoadControlResource(languageManger, resource, keyPrefix, childControl);
            }
        }

        protected virtual void LoadControlResourceInternal(LanguageManager languageManger, LanguageResource resource,
            string keyPrefix, Control control)
        {
            languageManger.UpdateText(resource, keyPrefix, control);
            // MenuStrip derives from ToolStrip, so this branch and the next do the same walk.
            if (control is MenuStrip menuStrip)
            {
                // Separators, text boxes and combo boxes are walked along with the menu items.
                foreach (ToolStripItem item in menuStrip.Items)
                {
                    LoadToolStripItemResource(languageManger, resource, keyPrefix, item);
                }
            }
            else if (control is ToolStrip toolStrip)
            {
                foreach (ToolStripItem item in toolStrip.Items)
                {
                    LoadToolStripItemResource(languageManger, resource, keyPrefix, item);
                }
            }
            else if (control is DataGridView dataGridView)
            {
                foreach (DataGridViewColumn gridColumn in dataGridView.Columns)
                {
                    // Grid columns are keyed by DataPropertyName rather than Name, and the value
                    // goes into HeaderText; for example, a column bound to Price on MainForm reads
                    // MainForm.Price.
                    languageManger.UpdateTextWithPropertyName(resource, keyPrefix, gridColumn, "DataPropertyName",
                        "HeaderText");
                }
            }
            else if (control is ListView listView)
            {
                foreach (ColumnHeader columnHeader in listView.Columns)
                {
                    languageManger.UpdateText(resource, keyPrefix, columnHeader);
                }
            }
        }

        protected void LoadToolStripItemResource(LanguageManager languageManger, LanguageResource resource,
            string keyPrefix, ToolStripItem item)
        {
            languageManger.UpdateText(resource, keyPrefix, item);
            // Recurses into drop-down children, so nested submenus at any depth are translated
            // with the same form prefix.
            if (item is ToolStripDropDownItem toolStripDropDownItem && toolStripDropDownItem.DropDownItems.Count > 0)
            {
                foreach (ToolStripItem childItem in toolStripDropDownItem.DropDownItems)
                {
                    LoadToolStripItemResource(languageManger, resource, keyPrefix, childItem);
                }
            }
        }
    }
}
