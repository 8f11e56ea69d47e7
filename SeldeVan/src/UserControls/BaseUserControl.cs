/*
 * Base WinForms user control that applies the shared language manager's resources to itself on
 * load and looks up localized strings keyed by the control's name. Subclasses can override
 * SetLanguage to localize more text.
 */
using System;
using System.ComponentModel;
using Keyboard.Core.MultiLanguage;
using System.Windows.Forms;

namespace SeldeVan.UserControls
{
    /// <inheritdoc />
    /// <summary>
    /// UserControl类的基类--提供了多语言加载的相识方法
    /// </summary>
    public class BaseUserControl : UserControl
    {
        /// <summary>
        /// Read from MultiLanguageManager.EntryInstance for each instance. Calls below use ?., so a
        /// null manager just skips localization.
        /// </summary>
        protected LanguageManager LanguageManger = MultiLanguageManager.EntryInstance;

        public BaseUserControl()
        {
            InitializeComponent();
        }

        /// <inheritdoc />
        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad so the text is already localized when Load event handlers
            // run.
            SetLanguage();

            base.OnLoad(e);
        }
        /// <summary>
        /// 加载语言
        /// </summary>
        protected virtual void SetLanguage()
        {
            LanguageManger?.LoadFormResource(this);
        }

        /// <summary>
        /// 获取控件的本地化字符串
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defaultStr"></param>
        /// <returns></returns>
        protected string GetControlLocalize(string name, string defaultStr = "")
        {
            // A control named "panelA" asking for "title" looks up "panelA.title". A null manager
            // or null result yields defaultStr.
            return LanguageManger?.GetValueOrDefault($"{this.Name}.{name}", defaultStr) ?? defaultStr;
        }


        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
