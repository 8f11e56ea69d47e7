/*
 * WinForms helpers for marshalling work onto a control's UI thread and for moving or checking
 * focus through nested container controls.
 */
using System;
using System.Windows.Forms;

namespace Keyboard.Core.Extensions
{
    public static class ControlExtensions
    {
        public static void InvokeOnUiThreadIfRequired(this Control control, Action action)
        {
            if (control == null || action == null) return;
            // Without a created handle, the action runs at once on the calling thread. Otherwise
            // BeginInvoke queues it and returns without waiting for it to finish.
            if (control.IsHandleCreated && control.InvokeRequired)
            {
                control.BeginInvoke(action);
            }
            else
            {
                action.Invoke();
            }
        }


        /// <summary>
        /// 激活Control
        /// </summary>
        public static bool Activate(this Control control)
        {
            var ctlContainer = (IContainerControl)control.GetContainerControl();
            if (ctlContainer != null)
            {
                return ctlContainer.ActivateControl(control);
            }

            return false;
        }

        public static bool IsActiveControl(this Control control)
        {
            var parent = control.FindForm();
            if (parent == null)
            {
                return false;
            }

            var c = parent.ActiveControl;
            // Walks down the chain of nested containers' ActiveControl, for example form to user
            // control to text box, until it reaches the control or a non-container.
            while (c is ContainerControl && control != c)
            {
                var cc = (ContainerControl)c;
                c = cc.ActiveControl;
            }

            return control == c;
        }

        public static void SelectNextControl(this Control control, bool next)
        {
            var ctlContainer = (IContainerControl)control.GetContainerControl();
            while (ctlContainer != null)
            {
                if (!(ctlContainer is Control ctl))
                {
                    return;
                }

                Control nextCtl = ctlContainer.ActiveControl;
                // The wrap argument is false, so when the container has no further control in that
                // direction, the search moves out to the parent's container and tries again.
                if (ctl.SelectNextControl(nextCtl, next, true, true, false))
                {
                    return;
                }

                if (ctl.Parent == null)
                {
                    return;
                }

                ctlContainer = (IContainerControl)ctl.Parent.GetContainerControl();
            }
        }
    }
}
