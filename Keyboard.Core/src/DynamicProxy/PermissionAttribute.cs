/*
 * Marks a method for the permission interceptor with the required codes and whether all of them
 * must match. The params-only constructor sets IsAllMatch to true, and both values are handed to
 * AuthorPermission.
 */
using System;

namespace Keyboard.Core.DynamicProxy
{
    /// <summary>
    /// 权限验证标记
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class PermissionAttribute : Attribute
    {
        /// <summary>
        /// 权限Code
        /// </summary>
        public string[] PermissionCode { get; }

        /// <summary>
        /// 所有匹配
        /// </summary>
        public bool IsAllMatch { get; set; }

        public PermissionAttribute(params string[] codes) : this(true, codes)
        {
        }

        public PermissionAttribute(bool isAllMatch, params string[] codes)
        {
            this.IsAllMatch = isAllMatch;
            this.PermissionCode = codes;
        }
    }
}
