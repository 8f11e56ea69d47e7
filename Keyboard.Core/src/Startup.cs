using Castle.MicroKernel.Registration;
using Keyboard.Core.Message;
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Keyboard.Core
{
    public static class Startup
    {
        /// <summary>
        /// The startAssembly parameter is not used.
        /// </summary>
        public static void Init(Assembly startAssembly = null)
        {
            Container.Default.Install(new ContainerInstaller());
        }

        /// <summary>
        /// Called on the UI thread once its first control exists: registers with MessageCenter the
        /// message providers of the calling program's assembly (unless one is given), so that those
        /// that capture the UI thread's SynchronizationContext capture it here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitMainUiThreadEnvironment(Assembly assembly = null)
        {
            assembly = assembly ?? Assembly.GetCallingAssembly();
            foreach (var type in assembly.GetTypes().Where(t => typeof(IMessageProvider).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
            {
                MessageCenter.Instance.Register(type);
            }
        }
    }
}
