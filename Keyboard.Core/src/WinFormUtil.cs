/*
 * Single-instance and window helpers for WinForms. The static constructor registers the WM_SHOWME
 * message and creates a named mutex keyed by the entry assembly's Guid attribute.
 * ApplicationAlreadyRunning waits on that mutex and, when another process holds it, broadcasts
 * WM_SHOWME. Dispose closes the mutex handle. The other members restore and raise forms, check run
 * rights, start window drags and create proxies through ProxyContainer.
 */
using Keyboard.Core.DynamicProxy;
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

namespace Keyboard.Core
{
    public class WinFormUtil
    {
        private static readonly Mutex mutex;
        public static readonly int WM_SHOWME;

        static WinFormUtil()
        {
            // user32 is missing where the program runs on mono outside Windows.
            try { WM_SHOWME = NativeMethods.RegisterWindowMessage("WM_SHOWME"); } catch (DllNotFoundException) { } catch (EntryPointNotFoundException) { }

            var att = Assembly.GetEntryAssembly().GetCustomAttribute(typeof(GuidAttribute));

            GuidAttribute guidAttribute = (GuidAttribute)att;

            // Without a Guid attribute the key is just "FFUCS-", so every such program shares one
            // mutex.
            string mutexKey = "FFUCS-" + guidAttribute?.Value;

            LoggerHelper.Info("WinFormUtil Init mutexKey:" + mutexKey);
            // Requests initial ownership. If another process already holds the name, this thread
            // does not become owner.
            mutex = new Mutex(true, mutexKey);
        }

        public static bool ApplicationAlreadyRunning()
        {
            bool ret = false;
            try
            {
                // The owning thread gets the mutex back at once, because a mutex is re-entrant.
                // Any other holder makes the wait time out after 1 second, which is reported as
                // already running.
                ret = !mutex.WaitOne(TimeSpan.FromSeconds(1), true);
                return ret;
            }
            catch (AbandonedMutexException ex)
            {
                // The previous owner ended without releasing the mutex; this wait acquired it, the
                // result counts as not running, and the mutex is released.
                ret = false;
                ex.Mutex?.ReleaseMutex();
                return ret;
            }
            finally
            {
                if (ret)
                {
                    // 0xffff is HWND_BROADCAST, so every top-level window receives WM_SHOWME.
                    NativeMethods.PostMessage((IntPtr)0xffff, WM_SHOWME, IntPtr.Zero, IntPtr.Zero);
                }
            }
        }

        public static void ShowForm(Form form, FormWindowState formSate = FormWindowState.Normal)
        {
            // Restores a minimized form to formSate first, then shows it if it is hidden.
            if (form.WindowState == FormWindowState.Minimized)
            {
                form.WindowState = formSate;
            }

            if (!form.Visible)
            {
                form.Show();
            }

            bool topMost = form.TopMost;
            // Setting TopMost and then setting back the saved value raises the form to the top of
            // the Z-order without changing its TopMost setting.
            form.TopMost = true;
            form.TopMost = topMost;
        }

        public static bool UserHasPrivilegeToRunApplication()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            string systemDrive = Environment.GetEnvironmentVariable("SystemDrive");
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // True for members of the Administrator role, which under UAC usually means elevated,
            // or when the install directory is not on the system drive. "D:\App\" gives "D:",
            // which differs from "C:". The comparison is case-sensitive.
            return principal.IsInRole(WindowsBuiltInRole.Administrator) || baseDirectory.Substring(0, 2) != systemDrive;
        }

        public static Action<IntPtr, MouseEventArgs> DragMoveEventHandler => DragWindowEvent;

        private static void DragWindowEvent(IntPtr handle, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Releasing capture and then sending WM_NCLBUTTONDOWN with HTCAPTION makes Windows
                // treat the left press as a title-bar drag. Missing user32 is ignored.
                try { NativeMethods.ReleaseCapture(); NativeMethods.SendMessage(handle, 0xA1, (IntPtr)2, IntPtr.Zero); }
                catch (DllNotFoundException) { } catch (EntryPointNotFoundException) { }
            }
        }

        public static TClass CreateProxyForm<TClass>(TClass classInstance) where TClass : class
        {
            return ProxyContainer.Instance.CreateClassProxyWithTarget<TClass>(classInstance);
        }

        public static TClass CreateProxyForm<TClass>(BaseProxyInterceptor[] interceptors, params object[] constructorArguments) where TClass : Form
        {
            return ProxyContainer.Instance.CreateClassProxy<TClass>(interceptors, constructorArguments);
        }

        public static TClass CreateProxyUserControl<TClass>(params object[] constructorArguments) where TClass : UserControl
        {
            // No property action and no interceptors are passed.
            return CreateProxyUserControl<TClass>(null, null, constructorArguments);
        }

        public static TClass CreateProxyUserControl<TClass>(Action<TClass> propertyAction, BaseProxyInterceptor[] interceptors, params object[] constructorArguments) where TClass : UserControl
        {
            var userControl = ProxyContainer.Instance.CreateClassProxy<TClass>(interceptors, constructorArguments);
            // The action runs on the proxy after construction, before the proxy is returned.
            propertyAction?.Invoke(userControl);
            return userControl;
        }
        public static void Dispose()
        {
            // Closes the mutex handle. After this, ApplicationAlreadyRunning throws
            // ObjectDisposedException.
            mutex?.Dispose();
        }
    }
}
