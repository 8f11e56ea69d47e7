/*
 * Blocks a proxied call when IsLoginExpired reports Success. The warning is shown in both
 * message-box and list-view modes, and the target method is skipped.
 */
using Castle.DynamicProxy;
using Keyboard.Core.Message;

namespace Keyboard.Core.DynamicProxy
{
    /// <summary>
    /// 如果没有登录便进行警告消息提示
    /// </summary>
    [System.Serializable]
    public class BaseLoginExpiredInterceptor : BaseProxyInterceptor
    {
        protected override bool BeforeProceed(IInvocation invocation)
        {
            var result = IsLoginExpired();
            if (result.Success)
            {
                MessageCenter.Instance.Warn(result.Message, MessageMode.MessageBox | MessageMode.ListView);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 判断是否已经登录
        /// </summary>
        protected virtual OperationResult IsLoginExpired()
        {
            // Success here means the login has expired, so this default stops every intercepted
            // call until a subclass overrides it.
            OperationResult result = new OperationResult()
            {
                Success = true,
                Message = ""
            };
            return result;
        }
    }
}
