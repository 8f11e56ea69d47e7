/*
 * Picks which of the proxy's interceptors apply to each proxied method. Methods marked
 * PermissionAttribute get the permission interceptors first, and methods marked
 * OperationLogAttribute then get the operation-log interceptors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Castle.Core;
using Castle.DynamicProxy;

namespace Keyboard.Core.DynamicProxy
{
    [Serializable]
    public class  InterceptorSelector : IInterceptorSelector
    {
        public IInterceptor[] SelectInterceptors(Type type, MethodInfo methodInfo, IInterceptor[] interceptors)
        {
            if (!methodInfo.IsPublic) return null;
            List<IInterceptor> result = new List<IInterceptor>();
            var attributes = methodInfo.GetCustomAttributes(false);
            if (attributes.OfType<PermissionAttribute>().Any())
            {
                // Added first so that a denied permission check returns before the logging
                // interceptor is reached.
                result.AddRange(interceptors.Where(x => x is BasePermissionInterceptor));
            }
            if (attributes.OfType<OperationLogAttribute>().Any())
            {
                result.AddRange(interceptors.Where(x => x is OperationLogInterceptor));
            }
            return result.ToArray();
        }
    }
}
