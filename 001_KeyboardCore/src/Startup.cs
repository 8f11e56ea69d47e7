using Castle.MicroKernel.Registration;
using System.Reflection;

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
    }
}
