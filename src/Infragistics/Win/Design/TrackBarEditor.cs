namespace Infragistics.Win.Design
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    /// <summary>
    /// Type editor of an integer value, picked on a track bar dropped down below the property: 0 to 100, unless a derived
    /// editor sets up the track bar otherwise in <see cref="InitializeTrackBar"/>.
    /// </summary>
    [ComVisible(false)]
    public class TrackBarEditor : UITypeEditor
    {
        private ITypeDescriptorContext context;

        /// <summary>The context of the value being edited; null while no value is.</summary>
        protected ITypeDescriptorContext Context
        {
            get { return this.context; }
        }

        /// <summary>Whether the editor paints a preview of the value in the properties window; this one paints none.</summary>
        protected virtual bool PaintPreviewSupported
        {
            get { return false; }
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return this.PaintPreviewSupported;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>Sets up the track bar before it shows the value: 0 to 100, a tick every 10.</summary>
        protected virtual void InitializeTrackBar(TrackBar trackBar)
        {
            trackBar.SetRange(0, 100);
            trackBar.TickFrequency = 10;
            trackBar.LargeChange = 10;
        }

        /// <summary>Drops the track bar down at the value (kept in its range); the value becomes where the track bar is moved to.</summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService service = null == provider ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            if (null == service || !(value is int))
                return value;

            this.context = context;

            try
            {
                using (TrackBar trackBar = new TrackBar())
                {
                    this.InitializeTrackBar(trackBar);
                    trackBar.Value = Math.Max(trackBar.Minimum, Math.Min(trackBar.Maximum, (int)value));
                    bool moved = false;
                    trackBar.ValueChanged += delegate { moved = true; };
                    service.DropDownControl(trackBar);
                    return moved ? trackBar.Value : value;
                }
            }
            finally
            {
                this.context = null;
            }
        }
    }
}
