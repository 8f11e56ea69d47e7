/*
 * Marks a method for the operation-log interceptor, carrying a title (empty by default) and a
 * LogDb flag (true by default).
 */
using System;

namespace Keyboard.Core.DynamicProxy
{
    /// <summary>
    /// 操作日志记录
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class OperationLogAttribute : Attribute
    {
        public string Title { get; }

        public bool LogDb { get; set; }

        public OperationLogAttribute(string title = "", bool lobDb=true)
        {
            this.Title = title;
            this.LogDb = lobDb;
        }
    }
}
