/*
 * Supplies the template for the proxy interceptors. Intercept records a start tick and asks
 * BeforeProceed whether to continue. OnNextProceed then runs the target, and AfterProceed writes
 * the elapsed time to debug output. Subclasses override BeforeProceed to veto a call, in which
 * case the target and any later interceptors are not reached. GetMethodAttribute lets them read
 * the attribute that marked the method.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Castle.DynamicProxy;

namespace Keyboard.Core.DynamicProxy
{
    [System.Serializable]
    public abstract class BaseProxyInterceptor : MarshalByRefObject, IInterceptor
    {
        public virtual void Intercept(IInvocation invocation)
        {
            // Environment.TickCount is in milliseconds, so AfterProceed's difference is the call
            // time; for example, 1500 minus 1200 is reported as 300ms.
            StartTicks = Environment.TickCount;
            if (!BeforeProceed(invocation))
                return;
            OnNextProceed(invocation);
            // Not reached when the target throws, since OnNextProceed rethrows.
            AfterProceed(invocation);
        }

        protected virtual bool BeforeProceed(IInvocation invocation)
        {
            Debug.WriteLine(
                $"DynamicProxy Interceptor BeforeProceed {invocation.InvocationTarget.GetType().Name}, Method:{invocation.Method?.Name}");
            return true;
        }

        protected virtual void OnNextProceed(IInvocation invocation)
        {
            try
            {
                // Exceptions from the target are written to the debug output and rethrown to the
                // caller.
                invocation.Proceed();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(
                    $"DynamicProxy Interceptor OnNextProceed {invocation.InvocationTarget.GetType().Name},Method:{invocation.Method?.Name}  Error:{ex.Message}");
                throw;
            }
        }

        protected virtual void AfterProceed(IInvocation invocation)
        {
            Debug.WriteLine(
                $"DynamicProxy Interceptor AfterProceed {invocation.InvocationTarget.GetType().Name},Method:{invocation.Method?.Name} Times: {Environment.TickCount - StartTicks}ms");
        }

        /// <summary>
        /// 获取指定方法标记
        /// </summary>
        protected T GetMethodAttribute<T>(IInvocation invocation) where T : Attribute
        {
            // MethodInvocationTarget is the implementing method on the target, so attributes
            // placed there are found; the proxied method is used when it is null.
            var methodInfo = invocation.MethodInvocationTarget != null
                ? invocation.MethodInvocationTarget
                : invocation.Method;
            var attributes = methodInfo.GetCustomAttributes(false);
            // Returns null when the method has no attribute of type T; inherited attributes are
            // not searched.
            return attributes.OfType<T>().FirstOrDefault();
        }

        protected int StartTicks = 0;
    }
}
