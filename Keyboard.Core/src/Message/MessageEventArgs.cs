using System;
using System.Drawing;

namespace Keyboard.Core.Message
{
    /// <summary>
    /// MessageEventArgs
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        /// <summary>
        /// 通知标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 详细信息
        /// </summary>
        public string Details { get; set; }       

        /// <summary>
        /// 消息时间
        /// </summary>
        public DateTime MessageTime { get; set; } = DateTime.Now;

        /// <summary>
        /// 消息类型
        /// </summary>
        public MessageType Type { get; set; }

         /// <summary>
        /// 显示模式
        /// </summary>
        public MessageMode Mode { get; set; } = MessageMode.Default;

        /// <summary>
        /// 消息位置
        /// </summary>
        public Point Location { get; set; }

        /// <summary>
        /// 异常对象
        /// </summary>
        public Exception Error { get; set; }
    }
}
