/*
 * Builds a Windows Forms editor that shows one appearance through segment controls held in a chunk
 * container, plus a base class for segments that edit an appearance. Construction creates the
 * container, asks the virtual CreateChunkControls for the segments, and docks the container to
 * fill the editor. Each segment is created lazily by its property, which also hooks the segment's
 * RolePropertyChanged event. Assigning AppearanceSettings or calling SetAppearance stores the
 * settings and pushes them to the segments through UpdateChunkControls. Appearance segments
 * receive the Appearance, and state segments receive the settings as StateSettings. Each segment's
 * RolePropertyChanged is raised again by the editor, with the editor as sender.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// Infragistics internal type.
    /// </summary>
    [ToolboxItem(false)]
    class AppearanceEditor : AppStylerDialogDependentControlBase
    {
        /// <summary>
        /// Instantiates a new <see cref="AppearanceEditor"/>
        /// </summary>
        public AppearanceEditor()
        {
            InitializeComponent();
            // InitializeUI calls the virtual CreateChunkControls, so an override runs before a
            // derived class's constructor body and cannot rely on fields set there.
            InitializeUI();
        }

        #region Methods

        
        
        
        
        
        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on explicit disposal and only if it
            // exists; the base class then releases the rest.
            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }

        #endregion // Dispose


        private void InitializeComponent()
        {
            this.Name = "AppearanceEditorBase";
            this.Size = new Size(336, 248);
        }


        #region InitializeUI

        private void InitializeUI()
        {
            // ChunkContainer is evaluated before ChunkControls, so the container exists before the
            // segments are built and added in CreateChunkControls order.
            this.ChunkContainer.AddChunks(this.ChunkControls);
            // Reads the field rather than the property; it is non-null only because the
            // ChunkContainer getter call above already created it.
            this.chunkContainer.Dock = DockStyle.Fill;
            this.Controls.Add(this.ChunkContainer);
        }

        #endregion // InitializeUI


        #region GetPreferredSize

        public Size GetPreferredSize()
        {
            // The editor adds nothing to the size; it is whatever the chunk container computes for
            // its chunks.
            return this.ChunkContainer.GetPreferredSize();
        }

        #endregion // GetPreferredSize


        #region SetAppearance

        internal void SetAppearance(AppearanceSettings appearanceSettings)
        {
            // Not forced, so passing the instance already shown changes nothing and the segments
            // are not refreshed.
            SetAppearance(appearanceSettings, false);
        }

        internal void SetAppearance(AppearanceSettings appearanceSettings, bool force)
        {
            // Forcing clears the settings through the property and refreshes the segments with
            // null before the new value is applied. Example: with settings S shown,
            // SetAppearance(S, true) clears the field, the segments get null, and then S differs
            // from the cleared field, so S is stored again and its Appearance is pushed. Segment
            // Appearance setters ignore the same reference, so the null step is what makes the
            // re-push reach them.
            if (force)
            {
                this.AppearanceSettings = null;
                this.UpdateChunkControls();
            }

            // This is a reference comparison; with force, the field is already null here, so only
            // a null argument returns early.
            if (this.appearanceSettings == appearanceSettings)
                return;

            this.appearanceSettings = appearanceSettings;

            this.UpdateChunkControls();
        }


        #endregion // SetAppearance


        #region UpdateChunkControls

        /// <summary>
        /// Each control in ChunkControls is matched by type: appearance segments get the
        /// Appearance, or null when there are no settings, and state segments get the settings.
        /// Controls of any other type are left untouched.
        /// </summary>
        protected void UpdateChunkControls()
        {
            foreach (Control control in this.ChunkControls)
            {
                AppearanceBase appearance = this.AppearanceSettings == null
                    ? null
                    : this.AppearanceSettings.Appearance;

                AppearanceEditorSegmentBase seg = control as AppearanceEditorSegmentBase;
                if (seg != null)
                    seg.Appearance = appearance;
                else
                {
                    StateEditorSegmentBase stateSeg = control as StateEditorSegmentBase;
                    if (stateSeg != null) 
                    {
                        // as yields null when the settings are not StateSettings, so the state
                        // segment is cleared rather than left holding earlier state.
                        StateSettings settings = this.AppearanceSettings as StateSettings;
                        stateSeg.State = settings;
                    }
                }
            }
        }

        #endregion // UpdateChunkControls

        #region CreateChunkControls

        /// <summary>
        /// The order of this list is the order in which the chunks are added to the container. An
        /// override can supply a different set, but every item must be a Control for the typed
        /// ToArray to succeed.
        /// </summary>
        protected virtual Control[] CreateChunkControls()
        {
            ArrayList values = new ArrayList( 6 );
            values.Add( this.SegmentBackground );
            values.Add( this.SegmentBorder );
            values.Add( this.SegmentFont );
            values.Add( this.SegmentImage );
            values.Add( this.SegmentOther );
            values.Add( this.SegmentPreview );
            return (Control[])values.ToArray( typeof( Control ) );
        }

        #endregion // CreateChunkControls

        #endregion // Methods

        #region Properties


        #region AppearanceSettings

        internal AppearanceSettings AppearanceSettings
        {
            get { return this.appearanceSettings; }
            // The setter goes through the non-forced SetAppearance, so assigning the current
            // instance again is a no-op.
            set { this.SetAppearance(value); }
        }

        #endregion // AppearanceSettings

        #region ChunkContainer

        internal ChunkContainer ChunkContainer
        {
            get
            {
                // The container is created on first access and reused afterwards.
                if (this.chunkContainer == null)
                    this.chunkContainer = new ChunkContainer();

                return this.chunkContainer;
            }
        }

        #endregion // ChunkContainer


        #region PreviewChunkVisible

        internal bool PreviewChunkVisible
        {
            get { return this.previewChunkVisible; }
            set
            {
                // Defaults to true, so the preview chunk is shown unless this is set to false.
                if (this.previewChunkVisible == value)
                    return;

                this.previewChunkVisible = value;

                // Reading SegmentPreview creates the preview segment if needed. If the container
                // holds no chunk for it, as when an override of CreateChunkControls leaves it out,
                // only the flag is stored.
                Chunk chunk = this.ChunkContainer.GetChunkFromControl(this.SegmentPreview);
                if (chunk != null) 
                    chunk.Hidden = !value;
            }
        }

        #endregion // PreviewChunkVisible


        #region SegmentBackground

        internal AppearanceSegmentBackground SegmentBackground
        {
            get
            {
                // Because the handler is attached only when the segment is created, it is attached
                // once per segment.
                if (this.segmentBackground == null)
                {
                    this.segmentBackground = new AppearanceSegmentBackground();
                    // Goes through the property, which now returns the field just assigned, so
                    // creation does not recurse.
                    this.SegmentBackground.RolePropertyChanged += new RolePropertyChangedEventHandler(segment_RolePropertyChanged);
                }

                return this.segmentBackground;
            }
        }

        #endregion // SegmentBackground

        #region SegmentBorder

        internal AppearanceSegmentBorder SegmentBorder
        {
            get
            {
                if (this.segmentBorder == null)
                {
                    this.segmentBorder = new AppearanceSegmentBorder();
                    this.segmentBorder.RolePropertyChanged += new RolePropertyChangedEventHandler(segment_RolePropertyChanged);
                }

                return this.segmentBorder;
            }
        }

        #endregion // SegmentBorder

        #region SegmentFont

        internal AppearanceSegmentFont SegmentFont
        {
            get
            {
                if (this.segmentFont == null)
                {
                    this.segmentFont = new AppearanceSegmentFont();
                    this.segmentFont.RolePropertyChanged += new RolePropertyChangedEventHandler(segment_RolePropertyChanged);
                }

                return this.segmentFont;
            }
        }

        #endregion // SegmentFont

        #region SegmentImage

        internal AppearanceSegmentImage SegmentImage
        {
            get
            {
                if (this.segmentImage == null)
                {
                    this.segmentImage = new AppearanceSegmentImage();
                    this.segmentImage.RolePropertyChanged += new RolePropertyChangedEventHandler(segment_RolePropertyChanged);
                }

                return this.segmentImage;
            }
        }

        #endregion // SegmentImage

        #region SegmentOther

        internal AppearanceSegmentOther SegmentOther
        {
            get
            {
                if (this.segmentOther == null)
                {
                    this.segmentOther = new AppearanceSegmentOther();
                    this.SegmentOther.RolePropertyChanged += new RolePropertyChangedEventHandler(segment_RolePropertyChanged);
                }

                return this.segmentOther;
            }
        }

        #endregion // SegmentOther


        #region SegmentPreview

        internal AppearanceSegmentPreview SegmentPreview
        {
            get
            {
                if (this.segmentPreview == null)
                {
                    this.segmentPreview = new AppearanceSegmentPreview();
                    this.SegmentPreview.RolePropertyChanged += new RolePropertyChangedEventHandler(segment_RolePropertyChanged);
                }

                return this.segmentPreview;
            }
        }

        #endregion // SegmentPreview

        #region ChunkControls

        internal Control[] ChunkControls
        {
            get
            {
                // CreateChunkControls runs once per editor, and later reads return the same cached
                // array.
                if (this.chunkControls == null)
                    this.chunkControls = this.CreateChunkControls();

                return this.chunkControls;
            }
        }

        #endregion // ChunkControls

        #region HasData

        internal bool HasData
        {
            get
            {
                // False when there are no settings or no appearance; otherwise it is whatever the
                // appearance's ShouldSerialize reports.
                if (this.AppearanceSettings == null)
                    return false;
                if (this.AppearanceSettings.Appearance == null)
                    return false;
                return this.AppearanceSettings.Appearance.ShouldSerialize();
            }
        }

        #endregion // HasData


        #endregion // Properties

        #region Events

        
        #region RolePropertyChanged

        internal event RolePropertyChangedEventHandler RolePropertyChanged;

        /// <summary>
        /// Raises the <see cref="RolePropertyChanged"/> event.
        /// </summary>
        protected virtual void OnRolePropertyChanged( object target, string propertyName )
        {
            // The sender passed on is always this editor, not the segment that raised the original
            // change.
            if ( this.RolePropertyChanged != null )
                this.RolePropertyChanged( this, new RolePropertyChangedEventArgs( target, propertyName ) );
        }

        #endregion // RolePropertyChanged

        #endregion // Events


        #region Event Handlers

        
        #region segment_RolePropertyChanged

        internal void segment_RolePropertyChanged(object sender, RolePropertyChangedEventArgs e)
        {
            // Relays a segment change, keeping its target and property name so listeners can tell
            // what changed without knowing the segment.
            this.OnRolePropertyChanged(e.Target, e.PropertyName);
        }

        #endregion // segment_RolePropertyChanged

        
        #endregion // Event Handlers

        #region Fields

        private System.ComponentModel.Container components;
        /// <summary>
        /// Holds the settings last applied; SetAppearance compares against this field, not against
        /// the segments' state.
        /// </summary>
        private AppearanceSettings appearanceSettings;
        private System.Windows.Forms.Control[] chunkControls;
        private ChunkContainer chunkContainer;
        /// <summary>
        /// Mirrors whether the preview chunk should be shown.
        /// </summary>
        private bool previewChunkVisible = true;
        private AppearanceSegmentBackground segmentBackground;
        private AppearanceSegmentBorder segmentBorder;
        private AppearanceSegmentFont segmentFont;
        private AppearanceSegmentImage segmentImage;
        private AppearanceSegmentOther segmentOther;
        private AppearanceSegmentPreview segmentPreview;

        #endregion // Fields
    }

    /// <summary>
    /// Infragistics internal type.
    /// </summary>
    [ToolboxItem(false)]
    class AppearanceEditorSegmentBase : EditorSegmentBase
    {
        #region Methods

        
        
        
        #region Constructor

        public AppearanceEditorSegmentBase()
        {
            this.InitializeComponent();
        }

        #endregion // Constructor


        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }

        #endregion // Dispose


        #region Auto Generated Code

        private void InitializeComponent()
        {
            this.Name = "AppearanceEditorSegmentBase";
            this.Size = new Size(336, 248);
        }



        #endregion // Auto Generated Code

        #endregion // Methods
        #region Properties

        
        #region Appearance

        internal AppearanceBase Appearance
        {
            get { return this.appearance; }
            set
            {
                // The same reference is ignored, so EditObject is only reassigned when the
                // appearance actually changes.
                if (this.appearance == value)
                    return;

                this.appearance = value;

                // Hands the appearance to the inherited EditObject, including null when the editor
                // has no settings.
                this.EditObject = this.appearance;
            }
        }

        #endregion // Appearance

        
        #endregion // Properties
        #region Fields

        private System.ComponentModel.Container components;
        private AppearanceBase appearance;

        #endregion // Fields
    }
}
