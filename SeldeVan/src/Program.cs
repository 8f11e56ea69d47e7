using Keyboard.Core;
using SeldeVan.Forms;
using System;
using System.Windows.Forms;

namespace SeldeVan
{
    internal static class Program
    {
        /// <summary>
        /// The message providers are registered by FrmMain on the UI thread
        /// (Startup.InitMainUiThreadEnvironment), which also starts the Bootstrapper.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            if (WinFormUtil.ApplicationAlreadyRunning())
                return;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FileDirectory.Init();
            Startup.Init();
            var frmMain = new FrmMain();
            frmMain.FormClosed += (sender, e) => Bootstrapper.UnInit();
            Application.Run(frmMain);
        }
    }
}
