/*
 * Checks a proxied call in two steps. First, AuthorPermission gets the codes and match mode from
 * the method's PermissionAttribute. Then IsLoginExpired is consulted. A failed permission check
 * warns through a message box, and an expired login warns in login-expire mode. Either one returns
 * false, so the target method does not run.
 */
using Castle.Core.Internal;
using Castle.DynamicProxy;
using Keyboard.Core.Message;

namespace Keyboard.Core.DynamicProxy
{
    /// <summary>
    /// 权限认证拦截器，AOP
    /// </summary>
    [System.Serializable]
    public class BasePermissionInterceptor : BaseProxyInterceptor
    {
        protected override bool BeforeProceed(IInvocation invocation)
        {
            var attr = GetMethodAttribute<PermissionAttribute>(invocation);
            var result = AuthorPermission(attr.PermissionCode, attr.IsAllMatch);
            if (!result.Success)
            {
                MessageCenter.Instance.Warn(result.Message, MessageMode.MessageBox);
                return false;
            }

            var loginExpired = IsLoginExpired();
            if (loginExpired.Success)
            {
                MessageCenter.Instance.Warn(loginExpired.Message, MessageMode.LoginExpire);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 验证权限
        /// </summary>
        protected virtual OperationResult AuthorPermission(string[] permissionCodes, bool isAllMatch)
        {
            // Reports failure, so unless a subclass overrides this, every call carrying
            // PermissionAttribute is denied.
            OperationResult result = new OperationResult()
            {
                Success = false,
                Message = ""
            };
            return result;
        }

        /// <summary>
        /// 判断是否已经登录
        /// </summary>
        protected virtual OperationResult IsLoginExpired()
        {
            // Success false means not expired, so by default this step lets the call through.
            OperationResult result = new OperationResult()
            {
                Success = false,
                Message = ""
            };
            return result;
        }
    }
}
