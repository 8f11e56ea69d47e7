/*
 * Default administrator account name, role name and password constants.
 */
namespace Keyboard.Core
{
    public class SystemConst
    {
        public const string DefaultUserAccount = "o-admin";

        public const string DefaultRoleName = "adminRole";

        public const string DefaultPassword = "CHANGE_ME";
    }
}
