#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SysaLix.EasyCanvas;

#endregion

namespace Keyboard.Material.Component
{
    /// <summary>
    /// Ties ToolStripButtons to canvas tools by name; one button may map to several tools and vice
    /// versa.
    /// </summary>
    public class ToolButtonBinder : IDisposable
    {
        #region Public Constructors

        public ToolButtonBinder(Canvas canvas)
        {
            _canvas = canvas;
            // Click handlers are attached and detached through the collection events, so Bind,
            // Unbind and Clear keep subscriptions in step.
            _mappings.ItemAdded +=
                (sender, args) => { args.Data.Button.Click += CheckBoxClick; };
            _mappings.ItemRemoved +=
                (sender, args) => { args.Data.Button.Click -= CheckBoxClick; };
            _canvas.SelectedToolChanged += SelectedToolChanged;
        }

        #endregion

        #region Public Methods

        public void Bind(ToolStripButton button, string toolName)
        {
            _mappings.Add(new BindItem
            {
                Button = button,
                ToolName = toolName
            });
        }

        public void Dispose()
        {
            // Detaching from the canvas first stops SelectedToolChanged touching buttons while the
            // mappings are cleared.
            _canvas.SelectedToolChanged -= SelectedToolChanged;
            _mappings.Clear();
        }

        public void Unbind(ToolStripButton button)
        {
            // ToArray copies the matches so removing them does not alter the sequence being
            // enumerated.
            foreach (var mapping in
                _mappings.Where(d => d.Button.Equals(button)).ToArray())
                _mappings.Remove(mapping);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Assumes the button does not toggle itself (CheckOnClick off), so Checked here is the state
        /// before the press, which SelectedToolChanged keeps equal to whether its tool is active.
        /// </summary>
        private void CheckBoxClick(object sender, EventArgs e)
        {
            var button = sender as ToolStripButton;
            if (button is null) return;
            // A press on a checked button restores the tool remembered in _previousToolName and forgets it,
            // so that tool's own button then turns it off.
            if (button.Checked)
            {
                _canvas.SelectTool(_previousToolName);
                _previousToolName = null;
            }
            else
            {
                var bindItem =
                    _mappings.FirstOrDefault(d => d.Button.Equals(button));
                // If the remembered tool is already active, the remembered name is kept and the
                // bound tool is not selected.
                if (_previousToolName != null &&
                    _previousToolName.Equals(_canvas.SelectedTool?.Name)) return;
                // Remembers the current tool before switching so a second press can return to it.
                _previousToolName = _canvas.SelectedTool?.Name;
                _canvas.SelectTool(bindItem?.ToolName);
            }
        }

        private void SelectedToolChanged(object sender, EventArgs e)
        {
            // Keeps every bound button's Checked equal to whether its tool is active; a null
            // ToolName throws here.
            foreach (var mapping in _mappings)
                mapping.Button.Checked =
                    mapping.ToolName.Equals(_canvas.SelectedTool?.Name);
        }

        #endregion

        #region Private Fields

        private readonly Canvas _canvas;
        private readonly ObservableCollection<BindItem> _mappings =
            new ObservableCollection<BindItem>();

        #endregion

        #region Private Classes

        private class BindItem
        {
            #region Public Fields

            public ToolStripButton Button;
            public string ToolName;

            #endregion
        }

        #endregion

        /// <summary>
        /// Tool active before the last switch; null until a bound button is first pressed and again
        /// once it has been restored.
        /// </summary>
        private string _previousToolName;
    }
}
