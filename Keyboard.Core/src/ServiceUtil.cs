/*
 * Windows service helpers: a name lookup, install and uninstall of a service assembly by file path
 * through AssemblyInstaller, and start, stop and status by service name. Each call opens and
 * disposes its own ServiceController or installer, so no state is kept between calls.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Keyboard.Core
{
    public static class ServiceUtil
    {
        /// <summary>
        /// 检查服务是否安装
        /// </summary>
        /// <param name="serviceName"></param>
        /// <returns></returns>
        public static bool ServiceExisted(string serviceName)
        {
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController service in services)
            {
                // Compares ServiceName, not the display name, ignoring case through ToLower. A
                // null serviceName throws NullReferenceException.
                if (service.ServiceName.ToLower() == serviceName.ToLower())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 安装服务
        /// </summary>
        /// <param name="serviceFilePath"></param>
        public static void InstallService(string serviceFilePath)
        {
            using (AssemblyInstaller installer = new AssemblyInstaller())
            {
                installer.UseNewContext = true;
                installer.Path = serviceFilePath;
                // The state dictionary filled by Install is passed to Commit. If Install throws,
                // Commit is never reached.
                IDictionary savedState = new Hashtable();
                installer.Install(savedState);
                installer.Commit(savedState);
            }
        }
        /// <summary>
        /// 卸载服务
        /// </summary>
        /// <param name="serviceFilePath"></param>
        public static void UninstallService(string serviceFilePath)
        {
            using (AssemblyInstaller installer = new AssemblyInstaller())
            {
                installer.UseNewContext = true;
                installer.Path = serviceFilePath;
                installer.Uninstall(null);
            }
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        /// <param name="serviceName"></param>
        public static void StartService(string serviceName)
        {
            using (ServiceController service = new ServiceController(serviceName))
            {
                // A service that is starting, stopping or paused is left alone. Start returns once
                // the request is sent, so the status may still be StartPending afterwards.
                if (service.Status == ServiceControllerStatus.Stopped)
                {
                    service.Start();
                }
            }
        }

        /// <summary>
        /// 停止服务
        /// </summary>
        /// <param name="serviceName"></param>
        public static void StopService(string serviceName)
        {
            using (ServiceController service = new ServiceController(serviceName))
            {
                // Only a Running service is asked to stop; a paused one is left as it is. Stop
                // does not wait for the Stopped status.
                if (service.Status == ServiceControllerStatus.Running)
                {
                    service.Stop();
                }
            }
        }

        public static ServiceControllerStatus GetServiceStatus(string serviceName)
        {
            // Reading Status for a name with no installed service throws
            // InvalidOperationException.
            using (ServiceController service = new ServiceController(serviceName))
                return service.Status;
        }
    }

}
