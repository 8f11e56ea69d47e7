/*
 * Restricts proxy interception to methods that directly carry PermissionAttribute or
 * OperationLogAttribute, and logs members that Castle cannot proxy.
 */
using Castle.DynamicProxy;
using System;
using System.Linq;
using System.Reflection;
using Keyboard.Core.Message;

namespace Keyboard.Core.DynamicProxy
{
    [System.Serializable]
    public class ProxyGenerationHook : IProxyGenerationHook
    {
        public void MethodsInspected()
        {
        }

        public void NonProxyableMemberNotification(Type type, MemberInfo memberInfo)
        {
            LoggerHelper.Debug("ProxyGenerationHook " + type.FullName + " " + memberInfo.Name + " Not Visual!");
        }

        public bool ShouldInterceptMethod(Type type, MethodInfo methodInfo)
        {
            var attributes = methodInfo.GetCustomAttributes(false);
            // Inherited attributes are not read, so an override loses the base method's markers
            // unless it repeats them.
            if (attributes.Length == 0) return false;
            return attributes.Any(x => x is PermissionAttribute || x is OperationLogAttribute);
        }
    }
}
