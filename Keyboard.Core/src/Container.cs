/*
 * Exposes one process-wide Windsor container, plus a shortcut that resolves every component
 * registered for a type.
 */
using Castle.Windsor;

namespace Keyboard.Core
{
    public class Container
    {
        private Container()
        {
        }

        public static IWindsorContainer Default { get; } = new WindsorContainer();

        public static T[] ResolveAll<T>()
        {
            return Default.ResolveAll<T>();
        }
    }
}
