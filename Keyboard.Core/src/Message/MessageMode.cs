namespace Keyboard.Core.Message
{
    public enum MessageType
    {
        Success,
        Error,
        Warn,
        Info,
        Warning = Warn,
    }
    public enum ScreenLocationType
    {
        TopLeft,
        TopRight,
        TopCenter,
        MiddleCenter,
        BottomLeft,
        BottomRight,
        BottomCenter,
    }

    /// <summary>
    /// Marked as flags, but the values overlap: ToolTip (3) equals Default | MessageBox, so test
    /// for them with equality rather than bit checks.
    /// </summary>
    [System.Flags]
    public enum MessageMode
    {
        /// <summary>
        /// 默认任务栏提示默认
        /// </summary>
        Default = 1,

        /// <summary>
        /// 弹框对话
        /// </summary>
        MessageBox = 2,

        /// <summary>
        /// 界面上的气泡提示
        /// </summary>
        ToolTip = 3,

        ListView = 4,
        /// <summary>
        /// 存储到数据库
        /// </summary>
        DataBase = 5,

        /// <summary>
        /// Bitwise this is 128 | 16 | 8 | 1, so it also includes the Default bit.
        /// </summary>
        LoginExpire = 153,

        Database = DataBase,

        /// <summary>
        /// The program's messages: Global, Form and Local ones also reach the ListView (log panel).
        /// </summary>
        Global = ListView | 32,

        Status = 64,

        Volatile = 256,

        Form = ListView | 512,

        Local = ListView | 1024,

    }
}
