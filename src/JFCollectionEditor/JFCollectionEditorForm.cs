/*
 * Holds the child controls that InitializeComponent creates and assigns. The OK and Cancel
 * properties move their click handlers onto whatever button is assigned, so the designer's plain
 * assignments also wire up the dialog's result handling.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace JFCollectionEditor
{
    partial class JFCollectionEditorForm
    {
        internal virtual TableLayoutPanel TableLayoutPanel1 { get; set; }
        internal virtual Button OKButton
        {
            get
            {
                return _OKButton;
            }
            // Synchronized locks on the form instance while the setter swaps the button, so two
            // assignments cannot interleave the unhook and hook steps.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A fresh delegate for the same method and instance compares equal to the earlier
                // one, which is why the removal below detaches the handler added before.
                EventHandler eventHandler = OKButton_Click;
                if (_OKButton != null)
                {
                    _OKButton.Click -= eventHandler;
                }

                _OKButton = value;
                if (_OKButton != null)
                {
                    _OKButton.Click += eventHandler;
                }
            }
        }
        private Button _OKButton;
        /// <summary>
        /// The CancelButton control.
        /// </summary>
        /// <value></value>
        /// <returns>The CancelButton control.</returns>
        internal virtual Button Cancel_Button
        {
            get
            {
                return _Cancel_Button;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = CancelButton_Click;
                if (_Cancel_Button != null)
                {
                    _Cancel_Button.Click -= eventHandler;
                }

                _Cancel_Button = value;
                if (_Cancel_Button != null)
                {
                    _Cancel_Button.Click += eventHandler;
                }
            }
        }
        private Button _Cancel_Button;
        internal virtual JFCollectionEditorControl JfCollectionEditorControl1 { get; set; }
    }
}
