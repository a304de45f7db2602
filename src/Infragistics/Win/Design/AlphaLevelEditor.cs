/*
 * Lets a designer pick a short alpha level from a drop-down. EditValue hosts an
 * AlphaLevelEditorForm in the editor service's drop-down and listens for its alpha-level event,
 * which stores the pick in selectedAlphaLevel. The value changes only if the event fired before
 * the drop-down closed.
 */
namespace Infragistics.Win.Design
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Runtime.InteropServices;
    using System.Windows.Forms.Design;

    [ComVisible(false)]
    public class AlphaLevelEditor : UITypeEditor
    {
        private IWindowsFormsEditorService edSvc;
        private AlphaLevelEditorForm alphaLevelEditorForm;
        /// <summary>
        /// A value of -1 means no level was picked in the current drop-down session.
        /// </summary>
        private short selectedAlphaLevel = -1;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null && context.Instance != null && provider != null)
            {
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (edSvc == null)
                {
                    return value;
                }

                // Only short values are edited; any other value is returned unchanged.
                if (value.GetType() == typeof(short))
                {
                    // Resetting here keeps a pick from an earlier session from being applied
                    // again.
                    selectedAlphaLevel = -1;
                    alphaLevelEditorForm = new AlphaLevelEditorForm((short)value);
                    // A Form must not be top-level to be hosted as a control inside the drop-down.
                    alphaLevelEditorForm.TopLevel = false;
                    alphaLevelEditorForm.OnAlphaLevelChanged += new AlphaLevelEditorForm.OnAlphaLevelChangedEventHandler(OnAlphaLevelChanged);
                    // This call blocks until the drop-down closes, so selectedAlphaLevel holds the
                    // last level the form reported.
                    edSvc.DropDownControl(alphaLevelEditorForm);
                    if (selectedAlphaLevel > -1)
                    {
                        value = selectedAlphaLevel;
                    }
                }
            }
            return value;
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return false;
        }

        private void OnAlphaLevelChanged(object sender, AlphaLevelEditorForm.AlphaLevelChangedEventArgs e)
        {
            selectedAlphaLevel = e.AlphaLevel;
        }
    }
}
