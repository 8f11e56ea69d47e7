/*
 * Starts the main window on a freshly saved material set as the last project, posts an info
 * message once the window shows, and polls until the message reaches the record list and the 3D
 * sensor manager reports initialised, or about ten seconds pass. The material menu's text is read
 * before closing, and the project is removed after the message loop ends.
 */
using System.Linq;
using System.Windows.Forms;
using Keyboard.Core;
using Keyboard.Core.Message;
using SeldeVan;
using SeldeVan._3D;
using SeldeVan.Forms;
using SeldeVan.Material;
using Xunit;

namespace Keyboard.Tests
{
    /// <summary>
    /// P1: the main window as Program.Main runs it.
    /// </summary>
    public class ProgramTests
    {
        [Fact]
        public void MainWindowOpensOnTheLastMaterialAndItsLogPanelShowsMessages()
        {
            MaterialManager.Instance.NewProject("P1-Start").Save();
            AppConfig.Instance.LastProjectName = "P1-Start";
            FileDirectory.Init();
            Startup.Init();
            var frmMain = new FrmMain();
            frmMain.FormClosed += (sender, e) => Bootstrapper.UnInit();
            ListView log = null;
            string materialText = null;
            var timer = new Timer { Interval = 50 };
            var ticks = 0;
            timer.Tick += (sender, e) =>
            {
                log = log ?? frmMain.Controls.Find("listRecord", true).OfType<ListView>().FirstOrDefault();
                // && binds tighter than ||, so the timeout alone stops the poll; on timeout ticks
                // reaches 201 and the first assertion fails.
                if (++ticks > 200 || log?.Items.Cast<ListViewItem>().Any(x => x.Text.Contains("P1 message")) == true && LMI3DManager.Instance.Initialized)
                {
                    timer.Stop();
                    materialText = ((ToolStrip)frmMain.Controls.Find("toolStripTopBar", true)[0]).Items["menuMaterial"].Text;
                    frmMain.Close();
                }
            };
            frmMain.Shown += (sender, e) =>
            {
                MessageCenter.Instance.Info("P1 message");
                timer.Start();
            };
            Application.Run(frmMain);
            MaterialManager.Instance.DeleteProject("P1-Start");

            Assert.True(ticks <= 200, "the message never reached the log panel");
            Assert.Equal("P1-Start", materialText);
        }
    }
}
