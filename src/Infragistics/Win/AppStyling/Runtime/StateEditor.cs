/*
 * Extends the appearance editor with a resources segment for state settings. The segment is
 * created on first use and its role-property changes are routed to this editor's handler. The
 * segment is then placed in the chunk control list between the "other" and preview segments.
 * StateSettings is a typed view over the base AppearanceSettings.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling.Runtime
{
    internal class StateEditor
        : AppearanceEditor
    {
        #region CONSTRUCTORS

        public StateEditor()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #endregion Constructors

        #region DESTRUCTOR

        protected override void Dispose(bool disposing)
        {
            // Only a managed dispose releases the designer container. The base class is disposed
            // in either case.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion Destructor

        #region Private VARIABLES

        #region Control Designer

        private System.ComponentModel.Container components;

        #endregion Control Designer



	    private StateEditorSegmentResources segmentResources;

        #endregion Private VARIABLES

        #region METHODS

        #region Private METHODS

        #region Control Designer

        private void InitializeComponent()
        {
        }

        #endregion Control Designer

        #endregion Private METHODS

        #region Internal METHODS
        internal void RefreshResources()
        {
            // Goes through the property rather than the field, so the segment is created and wired
            // before its list is refreshed.
            this.SegmentResources.RefreshResourceList();
        }

        #endregion Internal METHODS

        #endregion Methods

        #region PROPERTIES

        internal StateEditorSegmentResources SegmentResources
        {
            get
            {
                if (this.segmentResources == null)
                {
                    this.segmentResources = new StateEditorSegmentResources();
                    // The handler is attached only here, inside the null check, so repeated
                    // property reads never subscribe it twice.
                    this.segmentResources.RolePropertyChanged +=
                        new RolePropertyChangedEventHandler(this.segment_RolePropertyChanged);
                }
                return this.segmentResources;
            }
        }


	    internal StateSettings StateSettings
        {
            get
            {
                // Yields null when the current settings are not a StateSettings, rather than
                // throwing.
                return this.AppearanceSettings as StateSettings;
            }
            set
            {
                this.AppearanceSettings = value;
            }
        }

        #endregion PROPERTIES

        #region PROTECTED METHODS

        protected override System.Windows.Forms.Control[] CreateChunkControls()
        {
            // The capacity of seven matches the seven segments added below, in the order they are
            // returned to the base class.
            ArrayList controls = new ArrayList(7);

            controls.Add(this.SegmentBackground);
            controls.Add(this.SegmentBorder);
            controls.Add(this.SegmentFont);
            controls.Add(this.SegmentImage);
            controls.Add(this.SegmentOther);
            controls.Add(this.SegmentResources);
            controls.Add(this.SegmentPreview);

            return (Control[])controls.ToArray(typeof(Control));
        }



	    protected override AppStylingControlBase[]
            GetAppStylingControls()
        {
            // Only the chunk container is reported, not the individual segments.
            return new AppStylingControlBase[] { this.ChunkContainer };
        }

        #endregion PROTECTED METHODS
    }
}
