/*
 * Logs the outcome of proxied calls marked with OperationLogAttribute, keeping the base class's
 * BeforeProceed and start time. An exception thrown by the target is logged in OnNextProceed and
 * rethrown, so AfterProceed never runs for that call. A returned OperationResult is logged
 * afterwards as info or error, according to its Success flag. The base StartTicks field gives the
 * elapsed milliseconds.
 */
using Castle.DynamicProxy;
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Keyboard.Core.Message;

namespace Keyboard.Core.DynamicProxy
{
    /// <summary>
    /// 这次拦截器是因为关键业务变动，需要进行额外的记录
    /// </summary>
    [Serializable]
    public class OperationLogInterceptor : BaseProxyInterceptor
    {
        protected override void OnNextProceed(IInvocation invocation)
        {
            try
            {
                invocation.Proceed();
            }
            catch (Exception ex)
            {
                // A failure is logged with the attribute's title, to the database only when LogDb
                // is set, and rethrown to the caller.
                var attr = GetMethodAttribute<OperationLogAttribute>(invocation);
                // attr may be null here, so an unmarked method logs only the proxy details, with
                // an empty title.
                string message =
                    $"{attr?.Title}" +
                    $" DynamicProxy Interceptor OnNextProceed {invocation.InvocationTarget.GetType().Name},Method:{invocation.Method?.Name}  Error:{ex.Message}";
                LoggerHelper.Error(message, ex);
                if (attr != null && attr.LogDb)
                {
                    DbLogger.Error(attr.Title+ " 出错:"+ex.Message,ex);
                }
                throw;
            }
        }

        protected override void AfterProceed(IInvocation invocation)
        {
            var res = invocation.ReturnValue;
            var attr = GetMethodAttribute<OperationLogAttribute>(invocation);
            // Only methods that return an OperationResult are logged after the call; other return
            // values are ignored.
            if (attr == null) return;
            var result = res as OperationResult;
            
            if (result != null)
            {
                // A non-empty result message replaces the generic proxy text; for example, Message
                // "Saved" after 40 ms gives "Saved 耗时:40ms".
                string logText = string.IsNullOrEmpty(result.Message)
                    ? $"{attr.Title}" +
                      $"DynamicProxy Interceptor AfterProceed {invocation.InvocationTarget.GetType().Name},Method:{invocation.Method?.Name},ReturnValue:{res} Times: {Environment.TickCount - StartTicks}ms"
                    : $"{result.Message} 耗时:{Environment.TickCount - StartTicks}ms";
                if (result.Success)
                {
                    LoggerHelper.Info(logText);
                    if (attr.LogDb) DbLogger.Info(logText);
                }
                else
                {
                    // A failed result is logged as an error with result.Error passed along with
                    // the same text.
                    LoggerHelper.Error(logText, result.Error);
                    if (attr.LogDb) DbLogger.Error(logText, result.Error);
                }
            }
        }
    }
}
