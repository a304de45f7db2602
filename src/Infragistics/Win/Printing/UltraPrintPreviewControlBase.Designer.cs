using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;
using Microsoft.Win32;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.Printing {
    
    
    #region UltraPrintPreviewControlBase class

    /// <summary>
    /// Base class for the UltraPrintPreviewControl and UltraPrintPreviewDialog
    /// </summary>
    [Designer("Infragistics.Win.Printing.Design.UltraPrintPreviewControlBaseDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner))]
    public abstract partial class UltraPrintPreviewControlBase : UltraControlBase, ISupportInitialize
	{
		#region Constants
			 
        internal const int RowCountContinuous = 0;

        internal const bool DrawShadow = true;
        internal const int ShadowOffsetX = 2;
        internal const int ShadowOffsetY = 2;
        internal const int InterPageSpacingX = 6;
        internal const int InterPageSpacingY = 6;
        internal const int PageAreaPaddingBase = 2;
        internal const int PageAreaPaddingLeft = PageAreaPaddingBase + 2;
        internal const int PageAreaPaddingRight = PageAreaPaddingBase;
        internal const int PageAreaPaddingTop = PageAreaPaddingBase + 2;
        internal const int PageAreaPaddingBottom = PageAreaPaddingBase;
        internal const UIElementBorderStyle PageBorderStyle = UIElementBorderStyle.Solid;
        internal const UIElementBorderStyle ZoomBorderStyle = UIElementBorderStyle.Solid;
        internal const int PostPageNumberSpaceX = 8;
        internal const int PostPageNumberSpaceY = 8;
        internal const int PrePageNumberSpaceY = 2;

		#endregion // Constants

		#region Member Variables
		
		// SSP 8/16/01
		// The ControlUIElement is the summary  preview metrics etc.. UI element.
		// This is used by all of the element getter methods in this class 
		//
        private UltraPrintPreviewControlUIElement controlElement;
		private bool			isInitializing;

		// SSP 2/23/04 
		// ---------------------------------------------------------------------
		// Added PreviewMetrics class.
		//
        private PreviewMetrics metrics;
		// ---------------------------------------------------------------------

		// SSP 4/16/04
		// ---------------------------------------------------------------------
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		// ---------------------------------------------------------------------
		
		private ToolTip toolTip;

        private PreviewSettings settings;

        // The print preview control should load the cursors lazily.
        private System.Windows.Forms.Cursor[] cursors;

        // Since we are caching the cursors that we load, we have to cache the streams too, because cursors that have
        // been set to a control are using the streams.
        private Stream[] cursorStreams;

        private System.Drawing.Color backColorInternal = System.Drawing.Color.Empty;
		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Constructor. By default, the ImeMode is set to 'ImeMode.Disable'.
		/// </summary>
        protected UltraPrintPreviewControlBase( ) : base( )
		{
            this.SetStyle( ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true );

            this.ResetForeColor();
            this.ResetBackColor();

            try
            {
                this.HookUserPreferenceChanged( true );
            }
            catch ( Exception )
            {
                // Ignore any exceptions while trying to hook into ThemeChanged event.
            }
		}

		#endregion // Constructor

		#region Abstract members

		/// <summary>
		/// Returns the minimum zoom supported by the control.
		/// </summary>
		protected internal abstract double MinimumZoom { get; }

		/// <summary>
		/// Returns the maximum zoom supported by the control.
		/// </summary>
		protected internal abstract double MaximumZoom { get; }

		/// <summary>
		/// Returns the default zoom.
		/// </summary>
		protected internal abstract double DefaultZoom { get; }

		/// <summary>
		/// Returns the default zoom mode.
		/// </summary>
		protected internal abstract ZoomMode DefaultZoomMode { get; }

		/// <summary>
		/// Returns whether the control accepts focus by default.
		/// </summary>
		protected internal abstract bool DefaultAcceptsFocus { get; }

		/// <summary>
		/// Returns the default page number display style.
		/// </summary>
		protected internal abstract PageNumberDisplayStyle DefaultPageNumberDisplayStyle { get; }

		/// <summary>
		/// Returns the zoom levels used when zooming in and out.
		/// </summary>
		protected internal abstract double[] DefaultZoomIncrements { get; }

		/// <summary>
		/// Returns the preview page at the specified index.
		/// </summary>
		protected internal abstract UltraPreviewPageInfo GetPreviewPage( int pageIndex );

		#endregion // Abstract members
		
		#region Base class overrides

		#region DefaultSize

		/// <summary>
		/// Returns the default size of the control that is used when one 
		/// is added from the toolbox with a visual designer.
		/// </summary>
		protected override System.Drawing.Size DefaultSize 
		{
			get 
			{ 
				return new System.Drawing.Size(100, 100);
			}
		}

		#endregion // DefaultSize

		#region DefaultImeMode

		/// <summary>
		/// Returns the default ImeMode of the control.
		/// </summary>
		protected override System.Windows.Forms.ImeMode DefaultImeMode
		{
			get
			{
				return System.Windows.Forms.ImeMode.Disable;
			}
		}

		#endregion // DefaultImeMode

		#region SyncBackColor

		/// <summary>
		/// Syncronizes the 'BackColor' property with the value in 
		/// the backColorInternal member.  
		/// Need to do this because this is an override and the generated
		/// property method doesn't call the base class implementation.
		/// </summary>
        internal void SyncBackColor()
        {
            base.BackColor = Utilities.ResolveControlBackColor(StyleUtils.GetMainRole(this),
                StyleUtils.GetResolutionOrder(this), null != this.settings && this.Settings.HasAppearance ? this.Settings.Appearance : null,
                this.backColorInternal);
        }

		#endregion // SyncBackColor 

		#region BackColor

		/// <summary>
		/// Hide the base class property from the designer
		/// </summary>
        [Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;

                // Sync the backcolor internal member
                //
                this.BackColorInternal = value;
            }
        }
		#endregion // BackColor

		#region ControlUIElement

		/// <summary>
		/// Returns the ControlUIElement that represents the entire control.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get 
			{
				if ( null == this.controlElement &&
					! this.IsDisposed && ! this.Disposing )
					this.controlElement = new UltraPrintPreviewControlUIElement( this );

				return this.controlElement;
			}
		}

		#endregion // ControlUIElement

		#region OnPropertyChanged

		/// <summary>
		/// Notifies the UltraControlBase-derived control that a
        /// property has changed, so that it can update itself appropriately.
		/// </summary>
		/// <param name="e">An PropertyChangedEventArgs value containing the
		/// original source of the property change, as well as an old and
        /// new value corresponding to the property that changed.</param>
		protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			// SSP 2/23/04 
			// ---------------------------------------------------------------------
			// Added PreviewMetrics class.
			//			
			Metrics.OnPropertyChanged( e.ChangeInfo );
			// ---------------------------------------------------------------------
			
			PropChangeInfo triggerChange = e.ChangeInfo.FindTrigger(null);
			if(triggerChange.PropId is UltraPrintPreviewControlPropertyIds)
			{
				Enum propId = (Enum)triggerChange.PropId;

				switch ((UltraPrintPreviewControlPropertyIds)propId)
				{
					case UltraPrintPreviewControlPropertyIds.PageNumberDisplayStyle:
					case UltraPrintPreviewControlPropertyIds.BorderStyle:
                        // Instead of xxxResolved properties, implemented appearance and style architecture.
                        //
                        Infragistics.Win.Misc.StyleUtils.DirtyCachedPropertyVals( this );
                        break;

					case UltraPrintPreviewControlPropertyIds.AcceptsFocus:
					case UltraPrintPreviewControlPropertyIds.Settings:
						this.SetStyle( ControlStyles.Selectable, this.Settings.AcceptsFocus );
                        break;
				}
			}

			
			base.OnPropertyChanged( e );
		}

		#endregion // OnPropertyChanged
		
		#region OnResize

		/// <summary>
		/// Called when the control is resized.
		/// </summary>
		protected  override void OnResize(System.EventArgs e)
		{
			// SSP 2/23/04
			// Added PreviewMetrics class.
			//			
			if ( ! this.IsInitializing )
				this.Metrics.OnClientAreaChanged( );

			base.OnResize (e);
		}

		#endregion // OnResize

		#region Dispose

		/// <summary>
		/// Disposes of the control. Overriden to release the scrolltip tool tip component.
		/// </summary>
		/// <param name="disposing">True if user called the dispose method.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// SSP 4/16/04
				// ---------------------------------------------------------------------
				// Even though we aren't using the toolTip component anymore, we are using
				// the ToolTip class. We need to dispose of that class.
				//				
				this.DisposeToolTip( );
				// ---------------------------------------------------------------------
				
				// SSP 4/16/04
				// ---------------------------------------------------------------------
				// 
				if ( null != this.settings )
				{
					this.settings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    ((IDisposable)(this.settings)).Dispose();
                    this.settings = null;
				}
				// ---------------------------------------------------------------------
				
				// SSP 2/23/04 
				// ---------------------------------------------------------------------
				// Added PreviewMetrics class.
				//
				if ( null != this.metrics )
				{
					((IDisposable)this.metrics).Dispose( );
					this.metrics = null;
				}
				// ---------------------------------------------------------------------

                // The print preview control should load the cursors lazily.
                // Dispose and null out the cursors and the streams.
                if (this.cursors != null)
                {
                    for (int i = 0; i < this.cursors.Length; i++)
                    {
                        if (this.cursors[i] != null)
                            this.cursors[i].Dispose();
                    }

                    this.cursors = null;
                }

                if (this.cursorStreams != null)
                {
                    for (int i = 0; i < this.cursorStreams.Length; i++)
                    {
                        if (this.cursorStreams[i] != null)
                            this.cursorStreams[i].Close();
                    }

                    this.cursorStreams = null;
                }

                try
				{
					this.HookUserPreferenceChanged( false );
				}
				catch ( Exception )
				{
					// Ignore any exceptions while trying to hook into ThemeChanged event.
				}
			}
			base.Dispose (disposing);
		}
		#endregion // Dispose

		#region OnMouseWheel

		/// <summary>
		/// Scrolls up or down based the delta.
		/// </summary>
		protected override void OnMouseWheel( MouseEventArgs e )
		{
			base.OnMouseWheel( e );

			// Check to see if the mouse wheel has been handled
			// if so, return to exit the function
			HandledMouseEventArgs hme = e as HandledMouseEventArgs;
			if ( hme != null )
			{
				if ( hme.Handled )
					return;
				else
					hme.Handled = true;
			}

			this.Metrics.ProcessMouseWheelMessage( e );
		}
		#endregion // OnMouseWheel

		#region OnFontChanged

		/// <summary>
		/// Called when the font on the control changed.
		/// </summary>
		protected override void OnFontChanged(EventArgs e)
		{
			// SSP 2/23/04
			// ---------------------------------------------------------------------
			// Added PreviewMetrics class.
			//			
			this.Metrics.OnFontChanged( );
			// ---------------------------------------------------------------------

			base.OnFontChanged (e);
		}
		#endregion // OnFontChanged

		#endregion // Base class overrides

		#region Methods

        #region ShouldSerializeForeColor
		/// <summary>
		/// Returns true if the property value is not equal to the default value.
		///  Called when the designer serializes the property. This needs to be
		/// included when we need to override the base.
		/// </summary>
        protected virtual bool ShouldSerializeForeColor()
        {
			return ! this.ForeColor.Equals( System.Drawing.SystemColors.ControlLightLight );
        }
        #endregion

        #region ResetForeColor
		/// <summary>
		/// Resets property to its default value.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void ResetForeColor()
        {
			this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
        }
        #endregion

        #region ShouldSerializeBackColor
		/// <summary>
		/// Returns true if the property value is not equal to the default value.
		///  Called when the designer serializes the property. This needs to be
		/// included when we need to override the base.
		/// </summary>
        protected virtual bool ShouldSerializeBackColor()
        {
			return ! this.BackColor.Equals( System.Drawing.SystemColors.ControlDark );
        }
        #endregion

        #region ResetBackColor
		/// <summary>
		/// Resets property to its default value.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void ResetBackColor()
        {
			this.BackColor = System.Drawing.SystemColors.ControlDark;
        }
        #endregion

        #region Hide ImeMode, BackgroundImage, and Text
		
		#region ImeModeprops
		/// <summary>
		/// Hide the imeMode property from the designer.
		/// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        [Browsable( false )]
        public new ImeMode ImeMode
        {
            get
            {
                return base.ImeMode;
            }
            set
            {
                base.ImeMode = value;
            }
        }

		/// <summary>
		/// This is an overridden base class property that has been
        /// hidden from the designer.  It is not supported on 
        /// UltraControlBase-derived controls, but it still appears in the property list
		/// when adding this control from the toolbox because it is 
		/// not prefixed with a new version attribute.
		/// </summary>
        [Browsable( false )]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler ImeModeChanged
		{
			add
			{
				base.ImeModeChanged += value;
			}
			remove 
			{
				base.ImeModeChanged -= value;
			}
		}
		#endregion // ImeModeprops

		#region BackGroundImageProps
		/// <summary>
		/// Hide the base class property from the designer
		/// </summary>
        [Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

		/// <summary>
		/// This is an overridden base class property that has been
        /// hidden from the designer.  It is not supported on 
        /// UltraControlBase-derived controls, but it still appears in the property list
		/// when adding this control from the toolbox because it is 
		/// not prefixed with a new version attribute.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler BackgroundImageChanged
		{
			add
			{
				base.BackgroundImageChanged += value;
			}
			remove 
			{
				base.BackgroundImageChanged -= value;
			}
		}
		#endregion // BackGroundImageProps

		#region TextProps

		/// <summary>
		/// Hide the base class property from the designer
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}

		/// <summary>
		/// This is an overridden base class property that has been
        /// hidden from the designer.  It is not supported on 
        /// UltraControlBase-derived controls, but it still appears in the property list
		/// when adding this control from the toolbox because it is 
		/// not prefixed with a new version attribute.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler TextChanged
		{
			add
			{
				base.TextChanged += value;
			}
			remove 
			{
				base.TextChanged -= value;
			}
		}
		#endregion // TextProps

		#endregion // Hide ImeMode, BackgroundImage, and Text

		#region CreateAccessibilityInstance
		/// <summary>
		/// Create an accessibilty object.  Overridden to create a accessibility object that derives from AccessibleObjectWrapper
		/// </summary>
		protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance()
		{
			return new PrintPreviewAccessibleObject( this );
		}
		#endregion

		#region CreatePageAccessibilityInstance
		/// <summary>
		/// Creates the accessibility object for the page at the specified index.
		/// </summary>
		protected internal virtual System.Windows.Forms.AccessibleObject CreatePageAccessibilityInstance( int pageNumber )
		{
			return new PreviewPageAccessibleObject( pageNumber, this ).AccessibleObject;
		}
		#endregion // CreatePageAccessibilityInstance

		#region OnBeginInit / OnEndInit

		/// <summary>
		/// Called when initialization begins.
		/// </summary>
		protected virtual void OnBeginInit( )
		{
		}

		/// <summary>
		/// Called when initialization ends.
		/// </summary>
		protected virtual void OnEndInit( )
		{
		}

		#endregion // OnBeginInit / OnEndInit

		#region OnPreviewPagesGenerated

		/// <summary>
		/// Notifies the metrics that the preview pages have been generated.
		/// </summary>
		protected void OnPreviewPagesGenerated( )
		{
			this.Metrics.OnPreviewPagesGenerated( );
		}

		#endregion // OnPreviewPagesGenerated

        #region ISupportInitialize interface methods

        #region BeginInit

		// SSP 12/15/05 .NET 2.0 Designer Support - Outlook Bar
		//
		/// <summary>
		/// Beings initializing by setting the internal isInitializing flag.
		/// </summary>
		/// <seealso cref="EndInit"/>
        void ISupportInitialize.BeginInit()
        {
			this.isInitializing	= true;
            this.OnBeginInit();
        }

        #endregion // BeginInit	

        #region EndInit

		// SSP 12/15/05 .NET 2.0 Designer Support - Outlook Bar
		//
		/// <summary>
		/// Ends initialization by resetting the internal isInitializing flag.
		/// </summary>
		/// <seealso cref="BeginInit"/>
        void ISupportInitialize.EndInit()
        {
			this.isInitializing	= false;

			// Re-sync the back color.
			//
            this.SyncBackColor();

            // Calls to Initialize band style objects will be made after this call 
            // so those objects can properly initialize themselves
            //
            this.OnEndInit();			
        }	

        #endregion // EndInit	

        #endregion // ISupportInitialize interface methods

        #endregion // Methods
        
		#region Properties

		#region Settings

		/// <summary>
		/// Returns the object holding the settings of the control.
		/// </summary>
		[LocalizedDescription("LD_UltraPrintPreviewControlBase_P_Settings")]
		[LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PreviewSettings Settings
		{
			get
			{
				if ( null == this.settings )
				{
					this.settings = new PreviewSettings( this );
					this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.settings;
			}
		}

		/// <summary>
		/// Returns true if the settings need to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeSettings( )
		{
			return null != this.settings && this.settings.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the settings to their default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSettings( )
		{
			if ( null != this.settings )
			{
				this.settings.Reset( );
				this.NotifyPropChange( UltraPrintPreviewControlPropertyIds.Settings );
			}
		}

		#endregion // Settings

		#region SubObjectPropChangeHandler

		/// <summary>
		/// Returns the handler hooked into the sub objects of the control.
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}

		#endregion // SubObjectPropChangeHandler

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when the property of a subobject has changed: a change of the settings lays the preview out and
		/// draws it again, and is passed on as a change of the Settings property.
		/// </summary>
		/// <param name="propChangeInfo">Provides information about the property change.</param>
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			if ( this.settings != null && propChangeInfo.Source == this.settings )
			{
				this.InvalidateElements();
				this.NotifyPropChange( UltraPrintPreviewControlPropertyIds.Settings, propChangeInfo );
			}
		}

		#endregion // OnSubObjectPropChanged

		#region BackColorInternal
		/// <summary>
		/// This is a hidden property used for setting code serialization.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(false)]
		[DefaultValue(typeof(System.Drawing.Color),"")]
		public System.Drawing.Color BackColorInternal
		{
			get
			{
				return this.backColorInternal;
			}
			set
			{
				if ( value != this.backColorInternal )
				{					
					this.backColorInternal = value;

					// Resync base class backcolor
					this.SyncBackColor();
				}
			}
		}
		#endregion //BackColorInternal

        #region IsInitializing

		// SSP 12/15/05 .NET 2.0 Designer Support - Outlook Bar
		//
		/// <summary>
		/// Determines if the control is in the process of being initialized
		/// </summary>
        internal bool IsInitializing
        {
            get
            {
                return this.isInitializing;
            }
        }

        #endregion // IsInitializing

		#region PageBorderSize

		internal System.Drawing.Size PageBorderSize
		{
			get
			{
				return new Size( PageAreaPaddingBase, PageAreaPaddingBase );
			}
		}   
		#endregion // PageBorderSize

        #region VerticalScrollBarWidth
        internal int VerticalScrollBarWidth
        {
			get
			{
				// 
				if ( null != this.metrics )
				{
					Infragistics.Win.UltraWinScrollBar.ScrollBarLook verticalScrollBarLook = 
						this.metrics.HasVerticalScrollInfo 
						? this.metrics.VerticalScrollInfo.GetScrollBarLookIfAllocated( ) : null;

                    return Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetVerticalScrollBarWidthResolved(
                        this, verticalScrollBarLook, this.ComponentRole);
				}

				// If metrics haven't been allocated yet just return the system default.
				//
				return ScaledSystemInformation.GetVerticalScrollBarWidth( this );
			}
        }
		#endregion // VerticalScrollBarWidth

		#region HorizontalScrollBarHeight
		internal int HorizontalScrollBarHeight
        {
			get
			{
				// 
				if ( null != this.metrics )
				{
					Infragistics.Win.UltraWinScrollBar.ScrollBarLook verticalScrollBarLook = 
						this.metrics.HasVerticalScrollInfo 
						? this.metrics.VerticalScrollInfo.GetScrollBarLookIfAllocated( ) : null;

                    return Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetHorizontalScrollBarHeightResolved(
                        this, verticalScrollBarLook, this.ComponentRole);
				}

				// If metrics haven't been allocated yet just return the system default.
				//
				return ScaledSystemInformation.GetHorizontalScrollBarHeight( this );
			}
        }
		#endregion // HorizontalScrollBarHeight

		#region IsVerticalScrollBarVisible

		internal bool IsVerticalScrollBarVisible
		{
			get
			{
			    switch ( this.Settings.ShowVerticalScrollBar )
                {
                    case Infragistics.Win.UltraWinScrollBar.ScrollBarDisplayStyle.Always:
				    {
					    return true;
				    }
				    case Infragistics.Win.UltraWinScrollBar.ScrollBarDisplayStyle.Never:
				    {
					    return false;
				    }
				}

				return this.Metrics.IsVerticalScrollBarRequired;
			}
		}
		#endregion // IsVerticalScrollBarVisible
	
        #region ScrollModeResolved
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Infragistics.Win.UltraWinScrollBar.ScrollMode ScrollModeResolved
        {
            get
            {
                if (ScrollMode.Default != this.Settings.ScrollMode)
                    return this.Settings.ScrollMode;

                if (this.IsFixedLayout)
                    return ScrollMode.Deferred;

                return ScrollMode.Immediate;
            }
        }
        #endregion 	// ScrollModeResolved
		
        #region ScrollTipStyleResolved
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Infragistics.Win.UltraWinScrollBar.ScrollTipStyle ScrollTipStyleResolved
        {
            get
            {
                if (ScrollTipStyle.Default != this.Settings.ScrollTipStyle)
                    return this.Settings.ScrollTipStyle;

                if (ScrollModeResolved == ScrollMode.Deferred)
					return ScrollTipStyle.Show;

				return ScrollTipStyle.Hide;
            }
        }
        #endregion 	// ScrollTipStyleResolved

        #region MousePanningResolved
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MousePanning MousePanningResolved
        {
            get
            {
                if (MousePanning.Default == this.Settings.MousePanning && ScrollModeResolved == ScrollMode.Deferred)
                    return MousePanning.Horizontal;

                return this.Settings.MousePanning;
            }
        }
        #endregion 	// MousePanningResolved
        
        #region CurrentZoom
		/// <summary>
		/// Returns the current zoom level of the control.
		/// </summary>
		/// <remarks>
        /// <para class="body">The zoom level roughly indicates the percentage size of the preview area with respect to the actual size.</para>
		/// </remarks>
		[Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double CurrentZoom
        {
            get
            {
				// SSP 2/23/04
				// Added PreviewMetrics class.
				//
                if (this.PageCount == 0)
                    return this.Settings.Zoom;
                return this.Metrics.CurrentZoom;
            }
        }
		#endregion //CurrentZoom

		#region CurrentPage
		/// <summary>
		/// Returns the current page being displayed.
		/// </summary>
		[Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CurrentPage
        {
			// SSP 2/23/04
			// Added PreviewMetrics class.
			//
            get
            {
			    if (this.PageCount == 0)
				    return -1;

				return this.Metrics.GetCurrentPage( ) + 1;
			}
			set
			{
				this.Metrics.SetCurrentPage( value - 1, true );
			}
		}
		#endregion // CurrentPage

		#region PageCount
		/// <summary>
		/// Returns the number of pages being displayed by the control.
		/// </summary>
		[Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public abstract int PageCount 
        {
            get;
		}
		#endregion //PageCount

		#region HasPreviousPage
		/// <summary>
		/// Returns true if there is a previous page to display.
		/// </summary>
		[Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasPreviousPage 
        {
			// SSP 2/23/04
			// Added PreviewMetrics class.
			//
			get
			{
				return this.Metrics.HasPreviousPage;
            }
		}
		#endregion //HasPreviousPage

		#region HasNextPage
		/// <summary>
		/// Returns true if there is a next page to display.
		/// </summary>
		[Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasNextPage 
        {
			// SSP 2/23/04
			// Added PreviewMetrics class.
			//
            get
            {
				return this.Metrics.HasNextPage;
            }
		}
		#endregion // HasNextPage

		#region CanZoomIn
		/// <summary>
		/// Returns true if the control has the ability to zoom in.
		/// </summary>
		[Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanZoomIn
        {
            get
            {
				// Use the CanZoom method now.
				// 
				if ( this.PageCount == 0 )
					return false;

				double zoom;
				return this.CanZoom( false, out zoom );
			}
		}
		#endregion // CanZoomIn

		#region CanZoomOut
		/// <summary>
		/// Returns true if the control has the ability to zoom out.
		/// </summary>
		[Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanZoomOut
        {
			get
			{
				// Use the CanZoom method now.
				// 
				if ( this.PageCount == 0 )
					return false;

				double zoom;
				return this.CanZoom( true, out zoom );
			}
		}
		#endregion // CanZoomOut
		
		#region EnsureZoomIsInRange
		internal double EnsureZoomIsInRange( double potentialZoom )
		{
			return Math.Min( Math.Max( MinimumZoomResolved, potentialZoom ),
				MaximumZoomResolved );
		}
		#endregion // EnsureZoomIsInRange
		
        #region ShowScrollTip
        internal void ShowScrollTip( int previewPageNumber )
        {
            if (ScrollTipStyleResolved != UltraWinScrollBar.ScrollTipStyle.Show)
                return;

			bool isToolTipReused = null != this.toolTip;

			this.ToolTip.ToolTipText = this.GetScrollTip( this.GetPreviewPage( previewPageNumber ).PageNumber );

			if ( ! isToolTipReused )
			{                
				// Look for vertical scrollbar.
				//
				UIElement vscrollElem = null;
				foreach ( UIElement child in this.ControlUIElement.ChildElements )
				{
					UltraWinScrollBar.ScrollBarUIElement sbui = child as UltraWinScrollBar.ScrollBarUIElement;
					if ( null != sbui && System.Windows.Forms.Orientation.Horizontal != sbui.Orientation )
					{
						vscrollElem = sbui;
						break;
					}
				}

                if (null == vscrollElem)
                {
                    this.ToolTip.Show(Control.MousePosition, false);
                    return;
                }
                else
                {
					string origToolTipStr = this.ToolTip.ToolTipText;

					// Use a string which represents the largest page number and set it as the
					// scroll tip and get its preferred size. Need to do this because tooltip
					// will appear horizontally center-ally aligned to the mouse pointer.
					// 
					string scrollTipStr = this.GetScrollTip( this.PageCount * 10 );
					this.ToolTip.ToolTipText = scrollTipStr;
					this.ToolTip.SetMargin( 3, 3, 3, 3 );
					Size toolTipSize = this.ToolTip.CalcRequiredSize( );
					this.ToolTip.ToolTipText = origToolTipStr;

					Rectangle toolTipBounds = new Rectangle( Control.MousePosition, toolTipSize );
					Rectangle vscrollBarBounds = this.RectangleToScreen( vscrollElem.Rect );

					// Make sure the tooltip window doesn't overlap with the scrollbar so to prevent 
					// unnecessary hidding and showing. This will be possible if the scrollbar or
					// the toolbar is maximized.
					//
					if ( toolTipBounds.IntersectsWith( vscrollBarBounds ) )
						toolTipBounds.X -= toolTipBounds.Right - vscrollBarBounds.Left + 10;

					// Pass false to reshow so the previous one gets overriden.
					// 
                    this.ToolTip.Show( toolTipBounds, 0, true, false, false, vscrollBarBounds, true, false );
                }
			}
		}

        private string GetScrollTip( int pageNumber )
        {
            return SR.GetString("PrintPreview_Page_Number_ScrollTip", pageNumber, this.PageCount);          
        }
        #endregion  ShowScrollTip

        #region HideScrollTip
		/// <summary>
		/// Hides the scroll tip.
		/// </summary>
        internal void HideScrollTip()
        {
			this.DisposeToolTip( );
        }
        #endregion // HideScrollTip

        #region DisposeToolTip
        private void DisposeToolTip()
        {
            if (null == this.toolTip)
                return;

            this.toolTip.Hide();
            this.toolTip.Dispose();
            this.toolTip = null;
        }
        #endregion // DisposeToolTip

        #region HookUserPreferenceChanged
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        private void HookUserPreferenceChanged(bool hook)
        {
            if (hook)
            {
                SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(this.OnUserPreferenceChanged);
                return;
            }

            SystemEvents.UserPreferenceChanged -= new UserPreferenceChangedEventHandler(this.OnUserPreferenceChanged);
        }

        private void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            if (e.Category == UserPreferenceCategory.Window && null != this.metrics)
                this.metrics.OnClientAreaChanged();
        }
        #endregion // HookUserPreferenceChanged
		
		#region GetCursor
		internal System.Windows.Forms.Cursor GetCursor( CursorType cursorType )
		{
            // The cursors are now loaded lazily.
            int cursorTypeIndex = (int)cursorType;

            if (this.cursors == null)
            {
                int cursorCount = Enum.GetValues(typeof(CursorType)).Length;
                this.cursors = new System.Windows.Forms.Cursor[cursorCount];
                this.cursorStreams = new Stream[cursorCount];
            }

            if (this.cursors[ cursorTypeIndex ] == null)
			{
                string cursorName = null;
                switch (cursorType)
                {
                    case CursorType.DynamicZoom:
                        cursorName = "Infragistics.Win.Misc.Printing.Cursors.DynamicZoom.cur";
                        break;

                    case CursorType.HandOpen:
                        cursorName = "Infragistics.Win.Misc.Printing.Cursors.HandOpen.cur";
                        break;

                    case CursorType.HandClosed:
                        cursorName = "Infragistics.Win.Misc.Printing.Cursors.HandClosed.cur";
                        break;

                    case CursorType.SnapShot:
                        cursorName = "Infragistics.Win.Misc.Printing.Cursors.SnapShot.cur";
                        break;

                    case CursorType.ZoomIn:
                        cursorName = "Infragistics.Win.Misc.Printing.Cursors.ZoomIn.cur";
                        break;

                    case CursorType.ZoomOut:
                        cursorName = "Infragistics.Win.Misc.Printing.Cursors.ZoomOut.cur";
                        break;

                    case CursorType.ZoomNotAllowed:
                        cursorName = "Infragistics.Win.Misc.Printing.Cursors.NoZoom.cur";
                        break;
                }

                // The stream is cached along with the cursor. The cursor should not be disposed until
                // this cursor type is no longer needed.
                Stream stream = typeof(UltraPrintPreviewControlBase).Module.Assembly.GetManifestResourceStream(cursorName);

                if (stream == null)
                    return null;

                System.Windows.Forms.Cursor cursor = new System.Windows.Forms.Cursor(stream);
                this.cursors[cursorTypeIndex] = cursor;
                this.cursorStreams[cursorTypeIndex] = stream;

                // The cursor should not be disposed here. It will be disposed when the UltraPrintPreviewControlBase is disposed.
			}

			return this.cursors[ cursorTypeIndex ];
		}
		#endregion // GetCursor
		
        #region MinimumZoomResolved

        protected double MinimumZoomResolved
        {
			get
			{
				return Math.Max( 0.02, Math.Min( this.MinimumZoom, this.MaximumZoom ) );
			}
        }
		#endregion // MinimumZoomResolved

		#region MaximumZoomResolved

		protected double MaximumZoomResolved
        {
			get
			{
				return Math.Min( 100d, Math.Max( this.MinimumZoom, this.MaximumZoom ) );
			}
        }
		#endregion // MaximumZoomResolved

		#region PageAreaMessage

		/// <summary>
        /// Implementors can use this to display a message at the beginning 
        /// displaying the pages.
		/// </summary>
		protected internal virtual string PageAreaMessage
		{
			get
			{
				return null;
			}
		}
		#endregion // PageAreaMessage

        #region IsHorizontalScrollBarVisible

        internal bool IsHorizontalScrollBarVisible
        {
            get
            {
                switch (this.Settings.ShowHorizontalScrollBar)
                {
                    case Infragistics.Win.UltraWinScrollBar.ScrollBarDisplayStyle.Always:
                        {
                            return true;
                        }
                    case Infragistics.Win.UltraWinScrollBar.ScrollBarDisplayStyle.Never:
                        {
                            return false;
                        }
                }

                return this.Metrics.IsHorizontalScrollBarRequired;
            }
        }

        // Added SupportsHorizontalMousePanning and SupportsVerticalMousePanning methods
        // so enable/disable the mouse panning arrow when the cursor is over the control.
        //
        // Made it internal instead of public so if desired we can add the capabilities to
        // the UI system.
        //        
        internal bool SupportsHorizontalMousePanning
        {
            get
            {
                if (this.IsDisposed || this.Disposing)
                    return false;

                if (MousePanning.Vertical == this.MousePanningResolved || MousePanning.None == this.MousePanningResolved)
                    return false;

                return this.Metrics.HorizontalScrollInfo.EnabledResolved;
            }
        }

        internal bool SupportsVerticalMousePanning
        {
            get
            {
                if (this.IsDisposed || this.Disposing)
                    return false;

                if (MousePanning.Horizontal == this.MousePanningResolved || MousePanning.None == this.MousePanningResolved)
                    return false;

                // Added the ability to zoom to whole page or page width if IsFixedLayout is true.
                // Also while zooming to whole page mode, the whole page has to be contained in the
                // whole page row area which wasn't happening in the fixed row layout.
                // 
                if (this.IsFixedLayout && this.PageCount > 0)
                {
                    // No vertical panning if the pages can fit. The top and bottom padding of the
                    // page area are added to the total row height when calculating if there is room.
                    // 
                    if (this.Metrics.ActualClientSize.Height > 
                            this.Metrics.VisibleRowAreaSize.Height + 
                            PageAreaPaddingTop + PageAreaPaddingBottom)
                        return false;
                }

                return this.Metrics.VerticalScrollInfo.EnabledResolved;
            }
        }
        #endregion // IsHorizontalScrollBarVisible

        #region PageBorderStyleResolved

        internal UIElementBorderStyle PageBorderStyleResolved
        {
            get
            {
                // Instead of xxxResolved properties, implemented appearance and style architecture.
                //
                object val;
                if ( !Infragistics.Win.Misc.StyleUtils.GetCachedPropertyVal( this,
                        Infragistics.Win.Misc.StyleUtils.CachedProperty.PageBorderStyle, out val ) )
                {
                    val = Infragistics.Win.Misc.StyleUtils.CacheBorderStylePropertyValue( this,
                        Infragistics.Win.Misc.StyleUtils.CachedProperty.PageBorderStyle,
                        Infragistics.Win.Misc.StyleUtils.Role.PrintPreviewPage, 
                        UIElementBorderStyle.Default, UIElementBorderStyle.Solid );
                }

                return (UIElementBorderStyle)val;
            }
        }

        #endregion // PageBorderStyleResolved

        #region PageNumberBorderStyleResolved

        internal UIElementBorderStyle PageNumberBorderStyleResolved
        {
            get
            {
                // Instead of xxxResolved properties, implemented appearance and style architecture.
                //
                object val;
                if ( !Infragistics.Win.Misc.StyleUtils.GetCachedPropertyVal( this,
                        Infragistics.Win.Misc.StyleUtils.CachedProperty.PageNumberBorderStyle, out val ) )
                {
                    val = Infragistics.Win.Misc.StyleUtils.CacheBorderStylePropertyValue( this,
                        Infragistics.Win.Misc.StyleUtils.CachedProperty.PageNumberBorderStyle,
                        Infragistics.Win.Misc.StyleUtils.Role.PrintPreviewPageNumber,
                        UIElementBorderStyle.Default, UIElementBorderStyle.Solid );
                }

                return (UIElementBorderStyle)val;
            }
        }

        #endregion // PageNumberBorderStyleResolved

        #region PageViewBoxBorderStyleResolved

        internal UIElementBorderStyle PageViewBoxBorderStyleResolved
        {
            get
            {
                // Instead of xxxResolved properties, implemented appearance and style architecture.
                //
                object val;
                if ( !Infragistics.Win.Misc.StyleUtils.GetCachedPropertyVal( this,
                        Infragistics.Win.Misc.StyleUtils.CachedProperty.PageViewBoxBorderStyle, out val ) )
                {
                    val = Infragistics.Win.Misc.StyleUtils.CacheBorderStylePropertyValue( this,
                        Infragistics.Win.Misc.StyleUtils.CachedProperty.PageViewBoxBorderStyle,
                        Infragistics.Win.Misc.StyleUtils.Role.PrintPreviewPageViewBox,
                        UIElementBorderStyle.Default, UIElementBorderStyle.Solid );
                }

                return (UIElementBorderStyle)val;
            }
        }

        #endregion // PageViewBoxBorderStyleResolved
        
        #region Metrics

        internal PreviewMetrics Metrics
        {
            get
            {
                if (null == this.metrics)
                    this.metrics = new PreviewMetrics(this);

                return this.metrics;
            }
        }
        #endregion // Metrics

        #region IsDesignMode

        internal bool IsDesignMode
        {
            get
            {
                return this.DesignMode;
            }
        }
        #endregion // IsDesignMode

        #region ColumnsResolved

        internal int ColumnsResolved
        {
            get
            {
                bool columnsIsEmpty = this.Settings.Columns == 0;
                switch (this.Settings.ZoomMode)
                {
                    case ZoomMode.AutoFlow:
                        {
                            return 1;
                        }
                    default:
                        {
                            return columnsIsEmpty ? 1 : this.Settings.Columns;
                        }
                }
            }
        }
        #endregion // ColumnsResolved

		#region IsFixedLayout
		private bool IsFixedLayout
		{
			get
			{
				return this.Settings.Rows > 0;
			}
		}
		#endregion // IsFixedLayout

		#region TerminateCapture
		internal void TerminateCapture( )
		{
			if ( this.IsHandleCreated && null != this.ControlUIElement )
				this.ControlUIElement.TerminateCapture( );
		}
		#endregion // TerminateCapture

        #region DirtyChildElements

        internal void DirtyChildElements(bool invalidate)
        {
            if (null != this.ControlUIElement)
                this.ControlUIElement.DirtyChildElements(invalidate && !this.IsUpdating && this.IsHandleCreated);
        }
        #endregion // DirtyChildElements

        #region InvalidateElements

        internal void InvalidateElements()
        {
            if (this.IsUpdating || !this.IsHandleCreated)
                return;

            this.Invalidate();
        }
        #endregion InvalidateElements

        #region ProcessHorizontalMousePan

        internal void ProcessHorizontalMousePan(int delta)
        {
            UltraWinScrollBar.ScrollBarInfo info = this.Metrics.HorizontalScrollInfo;

            const int divisor = 3;
            int value = info.Value + delta / divisor;
            value = Math.Max(info.Minimum, Math.Min(info.MaximumDragValue, value));
            this.Metrics.ScrollHorizontal(value, false);
        }

        #endregion
		
        #region ProcessVerticalMousePan

        internal void ProcessVerticalMousePan(int delta)
        {
            UltraWinScrollBar.ScrollBarInfo info = this.Metrics.VerticalScrollInfo;

            const int divisor = 3;
            int value = info.Value + delta / divisor;

            value = Math.Min(this.Metrics.VisibleFixedRowScrollBottom,
                Math.Max(this.Metrics.VisibleFixedRowScrollTop, value));

            value = Math.Max(info.Minimum, Math.Min(info.MaximumDragValue, value));
            this.Metrics.ScrollVertical(value, false);
        }

        #endregion
        
        #region PageNumberPreMargin

        internal int PageNumberPreMargin
        {
            get { return PrePageNumberSpaceY; }
        }
		#endregion

        #region PageNumberPostMargin

        internal int PageNumberPostMargin
        {
            get { return PostPageNumberSpaceY; }
        }
		#endregion

        #region PageNumberCenterMargin

        internal int PageNumberCenterMargin
        {
            get { return PostPageNumberSpaceX; }
        }
        #endregion

        #region ToolTip

        //
		private ToolTip  ToolTip
        {
            get
            {
                if (null == this.toolTip)
                {
                    this.toolTip = new ToolTip(this);
                    this.toolTip.AutoPopDelay = 0;
                }

                return this.toolTip;
            }
        }
		#endregion // ToolTip

        #region OnAppStyleChanged

        protected internal virtual void OnAppStyleChanged()
        {
            if (this.Disposing || this.IsDisposed)
                return;

            UIElement controlElem = this.ControlUIElement;
            if (null != controlElem && !controlElem.Disposed)
            {
                this.SyncBackColor();
                controlElem.DirtyChildElements();
            }
        }

        #endregion // OnAppStyleChanged

        #region ResolveMainElemAppearance

        internal void ResolveMainElemAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Instead of xxxResolved properties, implemented appearance and style architecture.
            //
            // ------------------------------------------------------------------------------------------
            ResolutionOrderInfo roInfo = StyleUtils.GetResolutionOrder(this);
            UIRole role = StyleUtils.GetMainRole(this);

            if ( roInfo.UseStyleBefore && null != role )
                role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            if ( null != this.Settings && this.Settings.HasAppearance && roInfo.UseControlInfo )
                this.Settings.Appearance.MergeData( ref appearance, ref requestedProps );

            if (roInfo.UseStyleAfter && null != role)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            if (0 != (AppearancePropFlags.BackColor & requestedProps))
            {
                appearance.BackColor = System.Drawing.SystemColors.ControlDark;
                requestedProps = requestedProps ^ AppearancePropFlags.BackColor;
            }

            // Hack to make sure BorderColor3DBase gets set if BackColor is System.Drawing.SystemColors.ControlDark
            if ( Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BorderColor3DBase ) 
                && appearance.BackColor == System.Drawing.SystemColors.ControlDark )
            {
                appearance.BorderColor3DBase = System.Drawing.SystemColors.Control;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }
            
			// ------------------------------------------------------------------------------------------
        }

        #endregion // ResolveMainElemAppearance

        #region ResolvePageAreaAppearance

        internal virtual void ResolvePageAreaAppearance(
            ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {
            // Instead of xxxResolved properties, implemented appearance and style architecture.
            //
            // ------------------------------------------------------------------------------------------
            ResolutionOrderInfo roInfo;
            UIRole role = StyleUtils.GetRole(this, StyleUtils.Role.PrintPreviewPageArea, out roInfo);

            if (roInfo.UseStyleBefore && null != role)
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            if (null != this.Settings && this.Settings.HasAppearance && roInfo.UseControlInfo)
                this.Settings.Appearance.MergeData(ref appearance, ref requestedProps);

            if (roInfo.UseStyleAfter && null != role)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            // ------------------------------------------------------------------------------------------
        }

        #endregion // ResolvePageAreaAppearance
        
        #region ResolvePageAppearance
        internal virtual void ResolvePageAppearance(UltraPreviewPageInfo page,
            ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {
            // Instead of xxxResolved properties, implemented appearance and style architecture.
            //
            // ------------------------------------------------------------------------------------------
            ResolutionOrderInfo roInfo;
            UIRole role = StyleUtils.GetRole(this, StyleUtils.Role.PrintPreviewPage, out roInfo);

            if (null != page && page.PageNumber == this.CurrentPage)
            {
                if (roInfo.UseStyleBefore && null != role)
                    role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);

                if (this.Settings.HasCurrentPageAppearance && roInfo.UseControlInfo)
                    this.Settings.CurrentPageAppearance.MergeData(ref appearance, ref requestedProps);

                if (roInfo.UseStyleAfter && null != role)
					role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);
            }

            if (roInfo.UseStyleBefore && null != role)
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            if (this.Settings.HasPageAppearance && roInfo.UseControlInfo)
                this.Settings.PageAppearance.MergeData(ref appearance, ref requestedProps);

            if (roInfo.UseStyleAfter && null != role)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            if (Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, AppearancePropFlags.BackColor))
            {
                appearance.BackColor = System.Drawing.Color.White;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if (Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, AppearancePropFlags.BorderColor))
            {
                appearance.BorderColor = System.Drawing.Color.Black;
                requestedProps &= ~AppearancePropFlags.BorderColor;
            }
        }
        #endregion // ResolvePageAppearance

        #region ResolvePageNumberAppearance
        internal virtual void ResolvePageNumberAppearance(int pageNumber, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ResolvePageNumberAppearance(pageNumber == this.CurrentPage, ref appearance, ref requestedProps);
        }
        #endregion // ResolvePageNumberAppearance

        #region ResolvePageNumberAppearance
        internal void ResolvePageNumberAppearance(bool isCurrentPage, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Instead of xxxResolved properties, implemented appearance and style architecture.
            //
            // ------------------------------------------------------------------------------------------
            ResolutionOrderInfo roInfo;
            UIRole role = StyleUtils.GetRole(this, StyleUtils.Role.PrintPreviewPageNumber, out roInfo);

            if (isCurrentPage)
            {
                if (roInfo.UseStyleBefore && null != role)
                    role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);

                if (this.Settings.HasCurrentPageNumberAppearance && roInfo.UseControlInfo)
                    this.Settings.CurrentPageNumberAppearance.MergeData(ref appearance, ref requestedProps);

                if (roInfo.UseStyleAfter && null != role)
					role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);
            }

            if (roInfo.UseStyleBefore && null != role)
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            if (this.Settings.HasPageNumberAppearance && roInfo.UseControlInfo)
                this.Settings.PageNumberAppearance.MergeData(ref appearance, ref requestedProps);

            if (roInfo.UseStyleAfter && null != role)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            this.ResolveDefaultPageNumberAppearance(ref appearance, ref requestedProps);
            // ------------------------------------------------------------------------------------------
        }
        #endregion // ResolvePageNumberAppearance

        #region ResolveDefaultPageNumberAppearance
        internal virtual void ResolveDefaultPageNumberAppearance(ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
            // Instead of xxxResolved properties, implemented appearance and style architecture.
            //
            if (Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, AppearancePropFlags.BackColor))
            {
                appearance.BackColor = System.Drawing.Color.White;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }
            
            if (Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, AppearancePropFlags.BorderColor))
            {
                appearance.BorderColor = System.Drawing.Color.Black;
                requestedProps &= ~AppearancePropFlags.BorderColor;
            }
            
            if (Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, AppearancePropFlags.ForeColor))
            {
                appearance.ForeColor = System.Drawing.Color.Black;
                requestedProps &= ~AppearancePropFlags.ForeColor;
            }
            
            if (Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, AppearancePropFlags.TextHAlign))
            {
                appearance.TextHAlign = Infragistics.Win.HAlign.Center;
                requestedProps &= ~AppearancePropFlags.TextHAlign;
            }
            
            if (Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, AppearancePropFlags.TextVAlign))
            {
                appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.TextVAlign;
            }
		}
        #endregion // ResolveDefaultPageNumberAppearance
	
        #region CanZoom
        internal bool CanZoom(bool zoomOut, out double newZoom)
        {
            newZoom = this.Metrics.VisibleZoom;

            double[] roList = this.DefaultZoomIncrements;

            if (roList == null)
                return false;

            Array.Sort<double>(roList);

            double visibleZoom = this.Metrics.VisibleZoom;
            if (visibleZoom < roList[0])
            {
                // smaller than the minium allowed zoom
                if (zoomOut)
                    return false;

                newZoom = roList[0];
            }
            else if (visibleZoom > roList[roList.Length - 1])
            {
                // greater than the maximum allowed zoom
                if (! zoomOut)
                    return false;

                newZoom = roList[roList.Length - 1];
            }
            else
            {
                // locate in the list where the current visible zoom is.
                //
                int locatedPosition = 0;
                while (roList[locatedPosition] < visibleZoom) locatedPosition++;

                if (visibleZoom != roList[locatedPosition])
                {
                    // not an exact match, calculate the index accordingly
                    //
                    locatedPosition = zoomOut ? locatedPosition - 1 : locatedPosition;
                }
                else
                {
                    // previous zoom level for zoom out and next for zoom in (exact match)
                    //
                    // cannot zoom out if is the first zoom level in the list
                    if (zoomOut && locatedPosition == 0)
                        return false;

                    // cannot zoom in if is the last zoom level in the list
                    if (!zoomOut && locatedPosition == roList.Length - 1)
                        return false;

                    locatedPosition = zoomOut ? locatedPosition - 1 : locatedPosition + 1;
                }

                newZoom = roList[locatedPosition];
            }

            return newZoom != visibleZoom;
        }
        #endregion // CanZoom

        #region ChangeZoomUsingIncrements
        internal bool ChangeZoomUsingIncrements(bool zoomOut)
        {
            double newZoom;
            if (!CanZoom(zoomOut, out newZoom))
                return false;

            double currentZoom = this.Metrics.VisibleZoom;
            if (currentZoom != newZoom)
            {
                PageOffsetInfo pageOffsetInfo = this.Metrics.CreatePageOffsetInfo();
                this.Metrics.SetZoom(newZoom);
                this.Metrics.ScrollUsingPageOffsetInfo(pageOffsetInfo);
                return true;
            }

            return false;
        }
        #endregion // ChangeZoomUsingIncrements

        #region BorderStyleResolved

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIElementBorderStyle BorderStyleResolved
        {
            get
            {
                // Instead of xxxResolved properties, implemented appearance and style architecture.
                //
                if (!Infragistics.Win.Misc.StyleUtils.GetCachedPropertyVal(this,
                        Infragistics.Win.Misc.StyleUtils.CachedProperty.BorderStyle, out object val))
                {
                    val = Infragistics.Win.Misc.StyleUtils.CacheBorderStylePropertyValue(this,
                        Infragistics.Win.Misc.StyleUtils.CachedProperty.BorderStyle,
                        Infragistics.Win.Misc.StyleUtils.GetMainRole(this),
                        this.Settings.BorderStyle, UIElementBorderStyle.Inset);
                }

                return (UIElementBorderStyle)val;
            }
        }
        #endregion // BorderStyleResolved

        #endregion // Properties

        #region Events

		#region VisiblePreviewPagesChanged

		private static readonly object EventVisiblePreviewPagesChanged = new object();

		internal event EventHandler VisiblePreviewPagesChanged
		{
			add
			{
				this.Events.AddHandler( EventVisiblePreviewPagesChanged, value);
			}

			remove
			{
				this.Events.RemoveHandler( EventVisiblePreviewPagesChanged, value);
			}
		}

		internal void OnVisiblePreviewPagesChanged( EventArgs e )
		{
			EventHandler eDelegate = (EventHandler)this.Events[UltraPrintPreviewControlBase.EventVisiblePreviewPagesChanged];
			
			// Check if there is attached event handlers
			if ( eDelegate != null )
				eDelegate(this, e);   // Notify Listeners
		}
		#endregion // VisiblePreviewPagesChanged

		#region CurrentZoomChanged
        
		private static readonly object EventCurrentZoomChanged = new object();

		/// <summary>
		/// Raised when the CurrentZoom property changes.
		/// </summary>
        [LocalizedDescription("LD_UltraPrintPreviewControlBase_E_CurrentZoomChanged")]
		[LocalizedCategory("LC_Appearance")]
		public event EventHandler CurrentZoomChanged
		{
			add
			{
				this.Events.AddHandler( EventCurrentZoomChanged, value);
			}

			remove
			{
				this.Events.RemoveHandler( EventCurrentZoomChanged, value);
			}
		}

		/// <summary>
		/// Raises the CurrentZoomChanged event.
		/// </summary>
		/// <param name="e">An EventArgs representing event parameters</param>
        protected internal virtual void OnCurrentZoomChanged(EventArgs e)
		{
			if ( e == null )
				throw new ArgumentNullException( "e", SR.GetString( "LE_InvalidObjectInstance", typeof( EventArgs ).Name ) );
			
			EventHandler eDelegate = (EventHandler)this.Events[UltraPrintPreviewControlBase.EventCurrentZoomChanged];
			
			// Check if there is attached event handlers
			if ( eDelegate != null )
				eDelegate(this, e);   // Notify Listeners
		}

		#endregion // CurrentZoomChanged

		#region CurrentPageChanged
        
		private static readonly object EventCurrentPageChanged = new object();

		/// <summary>
		/// Raised when the CurrentPage property changes.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraPrintPreviewControlBase_E_CurrentPageChanged")]
		public event EventHandler CurrentPageChanged
		{
			add
			{
				this.Events.AddHandler( EventCurrentPageChanged, value);
			}

			remove
			{
                this.Events.RemoveHandler(EventCurrentPageChanged, value);
			}
		}

		/// <summary>
		/// Raises the CurrentPageChanged event.
		/// </summary>
		/// <param name="e">An EventArgs representing event parameters</param>
		protected internal virtual void OnCurrentPageChanged( EventArgs e )
		{
			if ( e == null )
				throw new ArgumentNullException( "e", SR.GetString( "LE_InvalidObjectInstance", typeof( EventArgs ).Name ) );
			
			EventHandler eDelegate = (EventHandler)this.Events[UltraPrintPreviewControlBase.EventCurrentPageChanged];
			
			// Check if there is attached event handlers
			if ( eDelegate != null )
				eDelegate(this, e);   // Notify Listeners
		}

		#endregion // CurrentPageChanged

        #endregion // Events

		#region PrintPreviewAccessibleObject

		/// <summary>
		/// Accessibility class for the print preview control.
		/// </summary>
		protected class PrintPreviewAccessibleObject : UltraControlBase.UltraControlAccessibleObject	
		{
			UltraPrintPreviewControlBase control;

			/// <summary>
			/// Constructor.
			/// </summary>
			public PrintPreviewAccessibleObject( UltraPrintPreviewControlBase control ) : base( control )
			{
				this.control = control;
			}

			/// <summary>
			/// Returns the page, base or scroll bar accessible object at the specified index.
			/// </summary>
			/// <param name="index"></param>
			/// <returns></returns>
			public override AccessibleObject GetChild( int index ) 
			{
				int childCount = this.GetChildCount();
				if ( index < 0 || index >= childCount )
					return null;

				UltraPrintPreviewControlUIElement controlUI;

				if (index < this.control.PageCount)
				{
					return this.control.Metrics.GetPageAccessibleObject(index);
				}

				index -= this.control.PageCount;
				if (index < base.GetChildCount())
					return base.GetChild(index);

				index -= base.GetChildCount();
				if (this.control.IsHorizontalScrollBarVisible)
				{
					if (index == 0)
					{
						controlUI = this.control.ControlUIElement as UltraPrintPreviewControlUIElement;
						if (controlUI == null)
							return null;

						return controlUI.HorizontalScrollBar.AccessibilityInstance;
					}

					index--;
				}

				if (this.control.IsVerticalScrollBarVisible)
				{
					if (index == 0)
					{
						controlUI = this.control.ControlUIElement as UltraPrintPreviewControlUIElement;
						if (controlUI == null)
							return null;

						return controlUI.VerticalScrollBar.AccessibilityInstance;
					}

					index--;
				}

				// Should not happen
				return null;
			}

			/// <summary>
			/// Returns the number of pages, base children and visible scroll bars.
			/// </summary>
			/// <returns></returns>
			public override int GetChildCount()
			{
				int totalCount = this.control.PageCount;
				if (this.control.IsHorizontalScrollBarVisible)
					totalCount++;

				if (this.control.IsVerticalScrollBarVisible)
					totalCount++;

				totalCount += base.GetChildCount();

				return totalCount;
			}

			/// <summary>
			/// Hit test
			/// </summary>
			public override AccessibleObject HitTest(
				int x,
				int y) 
			{
				// first try hittesting of base class. It handles hittesting for
				// child accessibility objects
				//
				AccessibleObject accessibilityObj = base.HitTest(x,y);
						
				// if base class succeeds, then this control contained the point. Since this is the top level
				// accessiblity object, let ui element try to find deepest child ui element contianing this point
				//
				if (accessibilityObj != this) 
					return accessibilityObj;

				UIElement control = this.control.ControlUIElement;
				return control != null ? control.HitTest(x, y) : null;
			}

			/// <summary>
			/// Returns the accessibility role
			/// </summary>
			public override AccessibleRole Role 
			{
				get 
				{
					if ( this.control.AccessibleRole != AccessibleRole.Default ) 
						return base.Role;

					return System.Windows.Forms.AccessibleRole.Grouping;
				}
			}
		}
		#endregion // PrintPreviewAccessibleObject

		#region PreviewPageAccessibleObject

		// Accessibility
		//
		/// <summary>
		/// Accessibility class for a preview page.
		/// </summary>
		protected class PreviewPageAccessibleObject : AccessibleObjectWrapper
		{
			UltraPrintPreviewControlBase control;
			int pageIndex;

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="pageIndex"></param>
			/// <param name="control"></param>
			public PreviewPageAccessibleObject( int pageIndex, UltraPrintPreviewControlBase control )
			{
				this.pageIndex = pageIndex;
				this.control = control;
			}

			/// <summary>
			/// Return the control
			/// </summary>
			protected override Control GetMarshallingControl( )
			{
				return control;
			}

			PreviewPageUIElement Element
			{
				get
				{
					if ( this.pageIndex < this.control.Metrics.FirstPossiblePageInView
						|| this.pageIndex > this.control.Metrics.LastPossiblePageInView )
						return null;

					UltraPreviewPageInfo page = this.control.GetPreviewPage( this.pageIndex );
					return this.control.ControlUIElement.GetDescendant( typeof( PreviewPageUIElement ), 
						page ) as PreviewPageUIElement;
				}
			}

			/// <summary>
			/// Overridden. Returns the bounding rectangle of the page, in screen coordinates.
			/// </summary>
			public override System.Drawing.Rectangle Bounds 
			{
				get 
				{ 
					if ( ! this.control.IsHandleCreated )
						return Rectangle.Empty;

					PreviewPageUIElement ele = this.Element;
					return ele != null ? this.control.RectangleToScreen( ele.Rect ) : Rectangle.Empty;
				}
			}

			/// <summary>
			/// Default action - snapshot.
			/// </summary>
			public override string DefaultAction
			{
				get
				{
					return SR.GetString( "DefaultAction_PreviewPage" );
				}
			}

			/// <summary>
			/// Returns the description of the page. Used by accessibility clients.
			/// </summary>
			public override string Description
			{
				get
				{
					return SR.GetString( "AccessibleDesc_PreviewPage", new object[]{ this.pageIndex + 1 } );
				}
			}			

			/// <summary>
			/// Gets or sets the name of the accessible object.
			/// </summary>
			public override string Name
			{
				get
				{
					string str = base.Name;
					return str == null ? SR.GetString( "AccessibleName_PreviewPage", new object[] { this.pageIndex + 1 } ) : str;
				}
				set
				{
					base.Name = value;
				}
			}

			/// <summary>
			/// Item containing this page.
			/// </summary>
			/// <returns></returns>
			public override AccessibleObject Parent 
			{
				get 
				{
					return this.control.AccessibilityObject;
				}
			}

			/// <summary>
			/// Returns the current state as defined by AccessibilityStates.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates states = AccessibleStates.None;

					PreviewPageUIElement ele = this.Element;
					if ( null == ele )
						states |= AccessibleStates.Offscreen;
                    								
					return states;                                            
				}
			}

			/// <summary>
			/// Returns the accessibility role.
			/// </summary>
			public override AccessibleRole Role
			{
				get 
				{
					return AccessibleRole.Graphic;
				}
			}

			/// <summary>
			/// Returns the accessible object at the specified point.
			/// </summary>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <returns></returns>
			public override AccessibleObject HitTest(int x, int y)
			{
				PreviewPageUIElement ele = this.Element;
				return null != ele ? ele.HitTest( x, y ) : null;
			}

			/// <summary>
			/// Returns the number of children belonging to an accessible object.
			/// </summary>
			public override int GetChildCount()
			{
				return 0;
			}

			/// <summary>
			/// Makes this page the current page.
			/// </summary>
			public override void DoDefaultAction()
			{
				this.control.Metrics.SetCurrentPage( pageIndex, false );
			}

			/// <summary>
			/// Navigates to another object.
			/// </summary>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				return this.control.Metrics.Navigate( this.pageIndex, navdir );
			}
        }

		#endregion // PreviewPageAccessibleObject
	}

	#endregion // UltraPrintPreviewControlBase class

}
