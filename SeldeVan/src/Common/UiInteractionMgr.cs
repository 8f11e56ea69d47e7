using System;

namespace SeldeVan.Common
{
    /// <summary>
    /// 交互作用管理类
    /// </summary>
    class UiInteractionMgr
    {

        /// <summary>
        /// 全局AppSetting系统参数发生变化事件处理
        /// </summary>
        public static event EventHandler AppSettingChangeHandler;

        /// <summary>
        /// Raised with a null sender, so handlers must not rely on the sender argument.
        /// </summary>
        static void OnAppSettingChangeHandler()
        {
            AppSettingChangeHandler?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// 是否运行模式
        /// </summary>
        public static bool IsRunMode => Bootstrapper.IsStarted;

        /// <summary>
        /// 分析主界面显示
        /// </summary>
        public static bool IsRenderCanvas { get; set; }

        /// <summary>
        /// 分析主界面显示
        /// </summary>
        public static object RenderCanvasLocker { get; } = new object();

        /// <summary>
        /// 界面显示检测步骤
        /// </summary>
        public static int RenderDetectStepIndex { get; set; }

    }
}
