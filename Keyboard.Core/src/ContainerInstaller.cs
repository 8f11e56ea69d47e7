/*
 * Installer class for the Windsor container. Its assembly-resolve handler answers a request by
 * loading the named assembly into the reflection-only context, where the assembly's code cannot
 * execute.
 */
using System;
using System.Reflection;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Keyboard.Core
{
    internal class ContainerInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
        }

        private Assembly AssemblyResolve(object sender, ResolveEventArgs args)
        {
            return Assembly.ReflectionOnlyLoad(args.Name);
        }

        private static void RegisterFromAssembly(IWindsorContainer container, Assembly assembly)
        {
        }
    }
}
