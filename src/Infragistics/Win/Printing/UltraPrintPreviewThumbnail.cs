using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using System.Windows.Forms;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Misc;

namespace Infragistics.Win.Printing
{
    /// <summary>
    /// Control providing a thumbnail of pages that have already been generated for print preview.
    /// </summary>
    /// <seealso cref="UltraPrintPreviewControl"/>
	[System.Drawing.ToolboxBitmap(typeof(Infragistics.Win.Misc.ControlBase), "ToolboxBitmaps.CLR2.UltraPrintPreviewThumbnail.png")]
    [DefaultProperty("PreviewControl")]
    [Infragistics.Shared.DesignerFilter("UltraPrintPreviewThumbnail")]
	[LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
    [Infragistics.Shared.LocalizedDescription("LD_UltraPrintPreviewThumbnail")]
	public class UltraPrintPreviewThumbnail : UltraPrintPreviewControlBase, Infragistics.Shared.IUltraLicensedComponent
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="UltraPrintPreviewThumbnail"/> class.
		/// </summary>
		public UltraPrintPreviewThumbnail()
		{
			// The license is validated before anything else so that the instance carries it for
			// the IUltraLicensedComponent.License property.
			this.license = Infragistics.Win.Misc.Utilities.ValidateLicense(typeof(UltraPrintPreviewThumbnail), this);

            // Selectability follows DefaultAcceptsFocus, which this class overrides to false, so
            // by default the thumbnail is not a tab stop or focus target.
            this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, this.DefaultAcceptsFocus);
        }
		#endregion //Constructor

        #region Private\Internal Variables
        private UltraPrintPreviewControl previewControl;
		private Infragistics.Shared.UltraLicense license;
		private AppearanceHolder viewBoxAppearanceHolder;
        private PreviewThumbnailKeyActionMappingsCollection keyActionMappings;
        private AppearanceHolder currentPreviewPageNumberAppearanceHolder;
        private AppearanceHolder currentPreviewPageAppearanceHolder;
        private const ViewBoxDisplayStyle ViewBoxDisplayStyleDefault = ViewBoxDisplayStyle.AllVisiblePreviewPages;
        private ViewBoxDisplayStyle viewBoxDisplayStyle;
        private ViewBoxDragMode viewBoxDragMode;
        #endregion //Private\Internal Variables

        #region Public Properties

	    #region PreviewControl
		/// <summary>
		/// Returns or sets the <see cref="UltraPrintPreviewControl"/> instance that provides the 
		/// pages to be displayed in the thumbnail.
		/// </summary>
		/// <value>
		/// <see cref="UltraPrintPreviewControl"/> instance that provides the pages to be displayed in the thumbnail.
		/// </value>
		/// <seealso cref="UltraPrintPreviewControl"/>
		[DefaultValue(null)]
		[Infragistics.Shared.LocalizedCategory("LC_Data")]
		[Infragistics.Shared.LocalizedDescription("LD_UltraPrintPreviewThumbnail_P_PreviewControl")]
		public UltraPrintPreviewControl PreviewControl
		{
			get
			{
				return this.previewControl;
			}

			set
			{
				// Assigning the same control again is a no-op, so handlers are never hooked twice
				// on one control.
				if ( this.previewControl == value )
					return;

				// unhook previous preview control events
				if ( this.previewControl != null )
				{
					// Every handler hooked below must be unhooked here with the same delegate
					// target; otherwise the old preview control keeps this thumbnail alive and
					// keeps driving its metrics.
					this.previewControl.Disposed -= new EventHandler(OnPreviewControlDisposed);
					this.previewControl.PreviewGenerated -= new EventHandler(OnPreviewGenerated);
					this.previewControl.PreviewInvalidated -= new EventHandler(OnPreviewInvalidated);
					this.previewControl.VisiblePreviewPagesChanged -= new EventHandler(OnVisiblePreviewPagesChanged);
					this.previewControl.Paint -= new PaintEventHandler(OnPreviewPaint);
					this.previewControl.CurrentPageChanged -= new EventHandler(OnPreviewCurrentPageChanged);
				}
				// The field is switched between unhook and hook so that handlers fired during the
				// change see the new control.
				this.previewControl = value;
				// hook new preview control events
				if ( this.previewControl != null )
				{
					this.previewControl.Disposed += new EventHandler(OnPreviewControlDisposed);
					this.previewControl.PreviewGenerated += new EventHandler(OnPreviewGenerated);
					this.previewControl.PreviewInvalidated += new EventHandler(OnPreviewInvalidated);
					this.previewControl.VisiblePreviewPagesChanged += new EventHandler(OnVisiblePreviewPagesChanged);
					this.previewControl.Paint += new PaintEventHandler(OnPreviewPaint);
					this.previewControl.CurrentPageChanged += new EventHandler(OnPreviewCurrentPageChanged);
				}

				// While initializing, the page metrics are left alone; pages are reset and, when a
				// control is set, regenerated only once initialization allows it.
				if ( false == this.IsInitializing )
				{
					this.Metrics.OnPreviewPagesReset();
					// Setting null only clears the pages; reading from a missing control would
					// have nothing to supply.
					if ( value != null )
						this.Metrics.OnPreviewPagesGenerated();
				}

				this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.PreviewControl);
			}
		}
	    #endregion //PreviewControl

        #region ViewBox

	    #region ViewBoxAppearance
        /// <summary>
        /// Returns or sets the appearance to be used for rendering the 'view box' which indicates the area of the 
        /// source preview page that is currently visible in the thumbnail.
        /// </summary>
		/// <value>
		/// The <see cref="Infragistics.Win.AppearanceBase"/> object that controls the formatting of the
		/// 'view box' which indicates the area of the source preview page that is 
		/// currently visible in the thumbnail.
		/// </value>
        /// <remarks>
        /// <p class="body">The background/border color are ignored. The transparency of the appearance is calculated from the appearance's <see cref="AppearanceBase.BackColor"/> alpha value (<see cref="System.Drawing.Color.A"/> which is 150 by default).<br />
        /// The opacity value can can also be specified with the ImageBackgroundOpacity property.
        /// <br />
        /// <br />
        /// Note: you must specify an appearance with a non-transparent background color to see 
        /// the view box in the thumbnail.
        /// </p>
        /// </remarks>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		[Infragistics.Shared.LocalizedDescription("LD_UltraPrintPreviewThumbnail_P_ViewBoxAppearance")]
        public AppearanceBase ViewBoxAppearance
        {
            get
            {
				// The holder is created lazily, so merely reading the property makes
				// HasViewBoxAppearance depend on the holder's own state rather than on a null
				// field.
				if ( this.viewBoxAppearanceHolder == null )
					this.CreateAppearanceHolder( ref this.viewBoxAppearanceHolder );

				return this.viewBoxAppearanceHolder.Appearance;
            }
            set
            {
				this.SetAppearanceHolder( ref this.viewBoxAppearanceHolder, value );

				this.NotifyPropChange( UltraPrintPreviewControlPropertyIds.ViewBoxAppearance );
            }
        }

		///<summary>
		/// Returns true if there has been an <see cref="UltraPrintPreviewThumbnail.ViewBoxAppearance">ViewBoxAppearance</see> created or has a non-default value for one of its properties.
		///</summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasViewBoxAppearance
		{
			get
			{
				// Reports false without creating a holder, unlike the ViewBoxAppearance getter.
				return
					this.viewBoxAppearanceHolder != null &&
					this.viewBoxAppearanceHolder.HasAppearance;
			}
		}
		///<summary>
		/// Indicates whether the <see cref="UltraPrintPreviewThumbnail.ViewBoxAppearance">ViewBoxAppearance</see> property should be persisted. This method is invoked by the Windows Forms designer at runtime to determine if the properties of the <see cref="UltraPrintPreviewThumbnail.ViewBoxAppearance">ViewBoxAppearance</see> property should be persisted.
		///</summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeViewBoxAppearance()
		{
			return
				this.viewBoxAppearanceHolder != null &&
				this.viewBoxAppearanceHolder.ShouldSerialize();
		}

		///<summary>
		/// Removes the custom value currently set for the <see cref="UltraPrintPreviewThumbnail.ViewBoxAppearance">ViewBoxAppearance</see> property causing it to revert back to its default value. This method is invoked by the Windows Forms designer if the user selects 'Reset' from the property's context popup menu.
		///</summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetViewBoxAppearance()
		{
			if ( this.HasViewBoxAppearance )
			{
				// Elements are invalidated before the reset so the next paint resolves the view
				// box without the custom appearance.
				this.InvalidateElements();

				this.viewBoxAppearanceHolder.Reset();

				this.NotifyPropChange( UltraPrintPreviewControlPropertyIds.ViewBoxAppearance );
			}
		}
	    #endregion //ViewBoxAppearance

	    #region CurrentState

        /// <summary>
        /// The current state of the control. Can be used to access 
        /// information about the control that indicates if 
        /// <see cref="PerformAction"/> might return true for certain <see cref="UltraPrintPreviewThumbnailAction"/> values.
        /// </summary>
        /// <seealso cref="PerformAction"/>
        /// <seealso cref="UltraPrintPreviewThumbnailStates"/>
        /// <seealso cref="UltraPrintPreviewThumbnailAction"/>
        /// <seealso cref="KeyActionMappings"/>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
        public UltraPrintPreviewThumbnailStates CurrentState
        {
            get
            {                
                // Flags are combined independently; with no preview control PageCount is 0, so
                // only the page-navigation flags can be set and Pages stays clear.
                UltraPrintPreviewThumbnailStates states = UltraPrintPreviewThumbnailStates.None;

                if ( this.PageCount > 0 )
                    states |= UltraPrintPreviewThumbnailStates.Pages;

                if ( this.HasPreviousPage )
                    states |= UltraPrintPreviewThumbnailStates.HasPreviousPage;

                if ( this.HasNextPage )
                    states |= UltraPrintPreviewThumbnailStates.HasNextPage;

                return states;
            }
        }

        #endregion // CurrentState

        #region KeyActionMappings

        /// <summary>
        /// Returns the collection of <see cref="PreviewThumbnailKeyActionMapping"/> instances. These instances indicate the 
        /// key combinations that are mapped to a specific thumbnail action.
        /// </summary>
        /// <seealso cref="UltraPrintPreviewThumbnail.IsInputKey(Keys)"/>
        /// <seealso cref="PreviewThumbnailKeyActionMapping"/>
        /// <seealso cref="UltraPrintPreviewThumbnailStates"/>
        /// <seealso cref="UltraPrintPreviewThumbnailAction"/>
        /// <seealso cref="PerformAction"/>
        /// <seealso cref="CurrentState"/>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
        public PreviewThumbnailKeyActionMappingsCollection KeyActionMappings
        {
            get
            {
                // Created on first access; the collection is never replaced, so references
                // obtained by callers stay valid.
                if ( null == this.keyActionMappings )
                    this.keyActionMappings = new PreviewThumbnailKeyActionMappingsCollection();

                return this.keyActionMappings;
            }
        }

        #endregion //KeyActionMappings

	    #endregion //ViewBox

        #region CurrentPreviewPage

	    #region CurrentPreviewPageNumberAppearance
        /// <summary>
        /// Returns or sets the appearance to be used to render the page number for the thumbnail page that is 
        /// currently visible in the preview control.
        /// </summary>
		/// <value>
		/// The <see cref="Infragistics.Win.AppearanceBase"/> object that controls the formatting of the
        /// page number for the thumbnail page that is currently visible in the preview control.
		/// </value>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		[Infragistics.Shared.LocalizedDescription("LD_UltraPrintPreviewThumbnail_P_CurrentPreviewPageNumberAppearance")]
        public AppearanceBase CurrentPreviewPageNumberAppearance
        {
            get
            {
				if ( this.currentPreviewPageNumberAppearanceHolder == null )
					this.CreateAppearanceHolder( ref this.currentPreviewPageNumberAppearanceHolder );

				return this.currentPreviewPageNumberAppearanceHolder.Appearance;
            }
            set
            {
				this.SetAppearanceHolder( ref this.currentPreviewPageNumberAppearanceHolder, value );

				this.NotifyPropChange( UltraPrintPreviewControlPropertyIds.CurrentPreviewPageNumberAppearance );
            }
        }

		///<summary>
		/// Returns true if there has been an <see cref="UltraPrintPreviewThumbnail.CurrentPreviewPageNumberAppearance">CurrentPreviewPageNumberAppearance</see> created or has a non-default value for one of its properties.
		///</summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasCurrentPreviewPageNumberAppearance
		{
			get
			{
				return
					this.currentPreviewPageNumberAppearanceHolder != null &&
					this.currentPreviewPageNumberAppearanceHolder.HasAppearance;
			}
		}
		///<summary>
		/// Indicates whether the <see cref="UltraPrintPreviewThumbnail.CurrentPreviewPageNumberAppearance">CurrentPreviewPageNumberAppearance</see> property should be persisted. This method is invoked by the Windows Forms designer at runtime to determine if the properties of the <see cref="UltraPrintPreviewThumbnail.CurrentPreviewPageNumberAppearance">CurrentPreviewPageNumberAppearance</see> property should be persisted.
		///</summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeCurrentPreviewPageNumberAppearance()
		{
			return
				this.currentPreviewPageNumberAppearanceHolder != null &&
				this.currentPreviewPageNumberAppearanceHolder.ShouldSerialize();
		}

		///<summary>
		/// Removes the custom value currently set for the <see cref="UltraPrintPreviewThumbnail.CurrentPreviewPageNumberAppearance">CurrentPreviewPageNumberAppearance</see> property causing it to revert back to its default value. This method is invoked by the Windows Forms designer if the user selects 'Reset' from the property's context popup menu.
		///</summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetCurrentPreviewPageNumberAppearance()
		{
			if ( this.HasCurrentPreviewPageNumberAppearance )
			{
				this.InvalidateElements();

				this.currentPreviewPageNumberAppearanceHolder.Reset();

				this.NotifyPropChange( UltraPrintPreviewControlPropertyIds.CurrentPreviewPageNumberAppearance );
			}
		}
	    #endregion //CurrentPreviewPageNumberAppearance
	    #region CurrentPreviewPageAppearance
        /// <summary>
        /// Returns or sets the appearance to be used to render the thumbnail page that is currently visible
        /// in the preview control.
        /// </summary>
		/// <value>
		/// The <see cref="Infragistics.Win.AppearanceBase"/> object that controls the formatting of the
        /// thumbnail page that's currently visible in the preview control.
		/// </value>
        /// <remarks>
        /// The background color of the appearance will be used as the color to fill the rectangle that make 
        /// up the thumbnail page. The color can be further altered via the <see cref="UltraPrintPreviewThumbnail.ImageBackgroundOpacity"/> property.
        /// </remarks>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		[Infragistics.Shared.LocalizedDescription("LD_UltraPrintPreviewThumbnail_P_CurrentPreviewPageAppearance")]
        public AppearanceBase CurrentPreviewPageAppearance
        {
            get
            {
				if ( this.currentPreviewPageAppearanceHolder == null )
					this.CreateAppearanceHolder( ref this.currentPreviewPageAppearanceHolder );

				return this.currentPreviewPageAppearanceHolder.Appearance;
            }
            set
            {
				this.SetAppearanceHolder( ref this.currentPreviewPageAppearanceHolder, value );

				this.NotifyPropChange( UltraPrintPreviewControlPropertyIds.CurrentPreviewPageAppearance );
            }
        }

		///<summary>
		/// Returns true if there has been an <see cref="UltraPrintPreviewThumbnail.CurrentPreviewPageAppearance">CurrentPreviewPageAppearance</see> created or has a non-default value for one of its properties.
		///</summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasCurrentPreviewPageAppearance
		{
			get
			{
				return
					this.currentPreviewPageAppearanceHolder != null &&
					this.currentPreviewPageAppearanceHolder.HasAppearance;
			}
		}
		///<summary>
		/// Indicates whether the <see cref="UltraPrintPreviewThumbnail.CurrentPreviewPageAppearance">CurrentPreviewPageAppearance</see> property should be persisted. This method is invoked by the Windows Forms designer at runtime to determine if the properties of the <see cref="UltraPrintPreviewThumbnail.CurrentPreviewPageAppearance">CurrentPreviewPageAppearance</see> property should be persisted.
		///</summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public bool ShouldSerializeCurrentPreviewPageAppearance()
		{
			return
				this.currentPreviewPageAppearanceHolder != null &&
				this.currentPreviewPageAppearanceHolder.ShouldSerialize();
		}

		///<summary>
		/// Removes the custom value currently set for the <see cref="UltraPrintPreviewThumbnail.CurrentPreviewPageAppearance">CurrentPreviewPageAppearance</see> property causing it to revert back to its default value. This method is invoked by the Windows Forms designer if the user selects 'Reset' from the property's context popup menu.
		///</summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetCurrentPreviewPageAppearance()
		{
			if ( this.HasCurrentPreviewPageAppearance )
			{
				this.InvalidateElements();

				this.currentPreviewPageAppearanceHolder.Reset();

				this.NotifyPropChange( UltraPrintPreviewControlPropertyIds.CurrentPreviewPageAppearance );
			}
		}
	    #endregion //CurrentPreviewPageAppearance

        #endregion //CurrentPreviewPage

        #region ViewBoxDisplayStyle 
        /// <summary>
        /// Returns or sets a value indicating which sections of the source page the thumbnail viewbox 
        /// should visually indicate is within view. 
        /// </summary>
        /// <value>
        /// A <see cref="ViewBoxDisplayStyle"/> value indicating which sections of the source page the thumbnail viewbox 
        /// should visually indicate is within view. 
        /// </value>
        /// <remarks>
        /// <p class="body">The actual size of the thumbnail viewbox is determined by the <see cref="UltraPrintPreviewControl.Zoom"/> property 
        /// of the <see cref="PreviewControl"/>.</p>
        /// </remarks>
		[DefaultValue( ViewBoxDisplayStyle.AllVisiblePreviewPages )]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		[Infragistics.Shared.LocalizedDescription("LD_UltraPrintPreviewThumbnail_P_ViewBoxDisplayStyle")]
        public ViewBoxDisplayStyle ViewBoxDisplayStyle
        {
            get
            {
                return this.viewBoxDisplayStyle;
            }
            set
            {
                if ( value == this.viewBoxDisplayStyle )
                    return;

                // Validated only after the equality check, so re-assigning the current value never
                // throws even if it were out of range.
                Infragistics.Win.Misc.Utilities.VerifyIsValidEnum( typeof( ViewBoxDisplayStyle ), (int)value );

                this.viewBoxDisplayStyle = value;

                this.NotifyPropChange( UltraPrintPreviewControlPropertyIds.ViewBoxDisplayStyle );
            }
        } 
        #endregion //ViewBoxDisplayStyle
        #region ViewBoxDragMode
        /// <summary>
        /// Returns or sets a value indicating if/how a user can move the viewbox with the mouse.
        /// </summary>
        /// <value>
        /// One of the <see cref="ViewBoxDragMode"/> values indicating if/how a user can move the viewbox with the mouse.
        /// </value>
        /// <remarks>
        /// <p class="body">See the help topic for <see cref="ViewBoxDragMode"/> for descriptions of the possible values.</p>
        /// </remarks>
		[DefaultValue( ViewBoxDragMode.Default )]
		[Infragistics.Shared.LocalizedCategory("LC_Behavior")]
		[Infragistics.Shared.LocalizedDescription("LD_UltraPrintPreviewThumbnail_P_ViewBoxDragMode")]
        public ViewBoxDragMode ViewBoxDragMode
        {
            get
            {
                return this.viewBoxDragMode;
            }
            set
            {
                if ( value == this.viewBoxDragMode )
                    return;

                // Same order as ViewBoxDisplayStyle: equal values return early before validation.
                Infragistics.Win.Misc.Utilities.VerifyIsValidEnum( typeof( ViewBoxDragMode ), (int)value );

                this.viewBoxDragMode = value;

                this.NotifyPropChange( UltraPrintPreviewControlPropertyIds.ViewBoxDragMode );
            }
        } 

        /// <summary>
        /// Returns the current <see cref="ViewBoxDragMode"/> based on the current keyboard modifier state if the <see cref="ViewBoxDragMode"/> 
        /// property is currently set to <see cref="Printing.ViewBoxDragMode.Default"/>.
        /// </summary>
        /// <seealso cref="ViewBoxDragMode"/>
        /// <seealso cref="ViewBoxDragMode.Default"/>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
        public ViewBoxDragMode ViewBoxDragModeResolved
        {
            get
            {
                // An explicit mode always wins; only Default consults the keyboard.
                if ( this.viewBoxDragMode != ViewBoxDragMode.Default )
                    return this.viewBoxDragMode;

                // Read at call time, so the resolved mode can change mid-drag if Ctrl is pressed
                // or released. Ctrl held gives RestrictWithinPage, otherwise Free.
                if ( ( Control.ModifierKeys & Keys.Control ) != 0 )
                    return ViewBoxDragMode.RestrictWithinPage;
                else
                    return ViewBoxDragMode.Free;
            }
        } 
        #endregion //ViewBoxDragMode

        #endregion //Public Properties

        #region Public Methods
        /// <summary>
        /// Executes the action specified.
        /// </summary>
        /// <param name="actionCode">Identifies the action that will be attempted.</param>
        /// <returns>True if the action was performed and had an effect.</returns>
        /// <exception cref="OverflowException"><paramref name="actionCode"/> does not represent a valid action.</exception>		
        /// <seealso cref="PerformAction"/>
        /// <seealso cref="UltraPrintPreviewThumbnailAction"/>
        /// <seealso cref="UltraPrintPreviewThumbnailStates"/>
        /// <seealso cref="KeyActionMappings"/>
        /// <seealso cref="CurrentState"/>
        public bool PerformAction(UltraPrintPreviewThumbnailAction actionCode)
        {
            // Actions the mappings disallow for the current state return false before any scroll
            // position is read or changed.
            if ( this.KeyActionMappings.IsActionAllowed(actionCode, this.CurrentState) == false )
                return false;

            // Both scroll positions are captured so each scroll case can report whether it
            // actually moved; scrolling at an end returns false.
            int oldVertical = this.Metrics.VerticalScrollInfo.Value;
            int oldHorizontal = this.Metrics.HorizontalScrollInfo.Value;

            switch ( actionCode )
            {
                case UltraPrintPreviewThumbnailAction.ScrollDown:
                    this.Metrics.VerticalScrollInfo.PerformAction(Infragistics.Win.UltraWinScrollBar.ScrollBarAction.LargeIncrement);
                    return oldVertical != this.Metrics.VerticalScrollInfo.Value;

                case UltraPrintPreviewThumbnailAction.ScrollUp:
                    this.Metrics.VerticalScrollInfo.PerformAction(Infragistics.Win.UltraWinScrollBar.ScrollBarAction.LargeDecrement);
                    return oldVertical != this.Metrics.VerticalScrollInfo.Value;

                case UltraPrintPreviewThumbnailAction.ScrollToFirstRow:
                    this.Metrics.VerticalScrollInfo.PerformAction(Infragistics.Win.UltraWinScrollBar.ScrollBarAction.First);
                    return oldVertical != this.Metrics.VerticalScrollInfo.Value;

                case UltraPrintPreviewThumbnailAction.ScrollToLastRow:
                    this.Metrics.VerticalScrollInfo.PerformAction(Infragistics.Win.UltraWinScrollBar.ScrollBarAction.Last);
                    return oldVertical != this.Metrics.VerticalScrollInfo.Value;

                case UltraPrintPreviewThumbnailAction.ScrollDownAmount:
                    this.Metrics.VerticalScrollInfo.PerformAction(Infragistics.Win.UltraWinScrollBar.ScrollBarAction.SmallIncrement);
                    return oldVertical != this.Metrics.VerticalScrollInfo.Value;

                case UltraPrintPreviewThumbnailAction.ScrollUpAmount:
                    this.Metrics.VerticalScrollInfo.PerformAction(Infragistics.Win.UltraWinScrollBar.ScrollBarAction.SmallDecrement);
                    return oldVertical != this.Metrics.VerticalScrollInfo.Value;

                case UltraPrintPreviewThumbnailAction.ScrollLeft:
                    this.Metrics.HorizontalScrollInfo.PerformAction(UltraWinScrollBar.ScrollBarAction.LargeDecrement);
                    return oldHorizontal != this.Metrics.HorizontalScrollInfo.Value;

                case UltraPrintPreviewThumbnailAction.ScrollRight:
                    this.Metrics.HorizontalScrollInfo.PerformAction(UltraWinScrollBar.ScrollBarAction.LargeIncrement);
                    return oldHorizontal != this.Metrics.HorizontalScrollInfo.Value;

                case UltraPrintPreviewThumbnailAction.ScrollToFirstColumn:
                    this.Metrics.HorizontalScrollInfo.PerformAction(UltraWinScrollBar.ScrollBarAction.First);
                    return oldHorizontal != this.Metrics.HorizontalScrollInfo.Value;

                case UltraPrintPreviewThumbnailAction.ScrollToLastColumn:
                    this.Metrics.HorizontalScrollInfo.PerformAction(UltraWinScrollBar.ScrollBarAction.Last);
                    return oldHorizontal != this.Metrics.HorizontalScrollInfo.Value;

                case UltraPrintPreviewThumbnailAction.ScrollLeftAmount:
                    this.Metrics.HorizontalScrollInfo.PerformAction(UltraWinScrollBar.ScrollBarAction.SmallDecrement);
                    return oldHorizontal != this.Metrics.HorizontalScrollInfo.Value;

                case UltraPrintPreviewThumbnailAction.ScrollRightAmount:
                    this.Metrics.HorizontalScrollInfo.PerformAction(UltraWinScrollBar.ScrollBarAction.SmallIncrement);
                    return oldHorizontal != this.Metrics.HorizontalScrollInfo.Value;

                case UltraPrintPreviewThumbnailAction.GoToFirstPage:
                    // Page navigation reports true unconditionally, even when the current page was
                    // already first or last.
                    this.CurrentPage = 1;
                    return true;

                case UltraPrintPreviewThumbnailAction.GoToLastPage:
                    this.CurrentPage = this.PageCount;
                    return true;

                case UltraPrintPreviewThumbnailAction.GoToPreviousPage:
                    return this.Metrics.ScrollToPreviousPage();

                case UltraPrintPreviewThumbnailAction.GoToNextPage:
                    return this.Metrics.ScrollToNextPage();

                case UltraPrintPreviewThumbnailAction.ZoomIn:
                case UltraPrintPreviewThumbnailAction.ZoomOut:
                    // One handler serves both directions; the argument is true only for ZoomOut.
                    return this.ChangeZoomUsingIncrements( actionCode == UltraPrintPreviewThumbnailAction.ZoomOut );

                default:
                    return false;
            }
        }

        #endregion // Public Methods

        #region Private\Internal Methods

        #region Event Handlers
        // handle PreviewControl disposed
        private void OnPreviewControlDisposed( object sender, EventArgs e )
        {
            // Clearing the property unhooks all handlers from the disposed control and resets the
            // page metrics.
            this.PreviewControl = null;
        }

        private void OnPreviewGenerated( object sender, EventArgs e )
        {
            this.Metrics.OnPreviewPagesGenerated();
        }

        private void OnPreviewInvalidated( object sender, EventArgs e )
        {
            this.Metrics.OnPreviewPagesReset();
        }

        private void OnPreviewPaint( object sender, PaintEventArgs e )
        {
            // The thumbnail repaints synchronously with the preview so the view box tracks it, but
            // not while hidden, without a handle, or during a batched update.
            if ( this.IsHandleCreated && this.Visible && false == this.IsUpdating )
                this.Update();
        }

        private void OnVisiblePreviewPagesChanged( object sender, EventArgs e )
        {	
            // Metrics verification can itself raise this event; dirtying elements then would
            // re-enter layout.
            if ( this.Metrics.IsVerifyingMetrics )
				return;

			// simply mark our child elements dirty so we can redraw our view box
            this.DirtyChildElements( true );
        }
        #endregion // Event Handlers

        private void CreateAppearanceHolder( ref AppearanceHolder appearanceHolder )
        {
            if ( appearanceHolder == null )
            {
                appearanceHolder = new AppearanceHolder();
                // Every holder created here subscribes to prop changes; DisposeAppearanceHolder is
                // the matching unsubscribe and must be used when a holder is discarded.
                appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }
        }

        private void SetAppearanceHolder( ref AppearanceHolder appearanceHolder, AppearanceBase value )
        {
            // The appearance is assigned when there is no holder, the holder is empty, or the
            // value differs; re-setting the same appearance is skipped.
            if ( appearanceHolder == null || appearanceHolder.HasAppearance == false || value != appearanceHolder.Appearance)
            {
                if ( appearanceHolder == null )
                    this.CreateAppearanceHolder( ref appearanceHolder );

                appearanceHolder.Appearance = value;
            }
        }

        private void DisposeAppearanceHolder( ref AppearanceHolder appearanceHolder )
        {
            if ( appearanceHolder != null )
            {
                // Unsubscribed before Reset so resetting raises no change notifications into this
                // control.
                appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                appearanceHolder.Reset();
                appearanceHolder = null;
            }
        }

        #region UltraPrintPreviewControlBase Overrides
        private void OnPreviewCurrentPageChanged( object sender, EventArgs e )
        {
            this.EnsureCurrentPreviewPageIsInView();
        }

        /// <summary>
        /// Scrolls the thumbnail so the page shown in the preview is visible.
        /// </summary>
        internal void EnsureCurrentPreviewPageIsInView()
        {
            // Early out if the view has not been initialized
            if (this.PreviewControl == null)
                return;

            if (this.PageCount == 0)
                return;

            // If the viewbox has mouse capture let it fly around by itself
            if (this.ControlUIElement != null &&
                this.ControlUIElement.ElementWithMouseCapture is PreviewPageViewBoxUIElement)
                return;

            // The preview's CurrentPage is 1-based while the metrics take a 0-based index; page 3
            // becomes index 2.
            int page = this.PreviewControl.CurrentPage;
            
            this.Metrics.EnsurePageIsInView(page - 1);
        }

        internal void ResolveViewBoxAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            ResolutionOrderInfo orderInfo;
            UIRole role = StyleUtils.GetRole(this, StyleUtils.Role.PrintPreviewPageViewBox, out orderInfo);

            // Resolution order is style-before, then control appearance, then style-after;
            // whichever supplies a property first keeps it, because resolved props are removed
            // from requestedProps.
            if (orderInfo.UseStyleBefore && null != role)
                role.ResolveAppearance(ref appearance, ref requestedProps, Win.AppStyling.RoleState.Normal);

            if (this.HasViewBoxAppearance && orderInfo.UseControlInfo)
                this.ViewBoxAppearance.MergeData(ref appearance, ref requestedProps);

            if (orderInfo.UseStyleAfter && null != role)
                role.ResolveAppearance(ref appearance, ref requestedProps, Win.AppStyling.RoleState.Normal);

            // Any background still unresolved defaults to Transparent, and the flag is cleared so
            // later resolution leaves it alone.
            if (Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, Infragistics.Win.AppearancePropFlags.BackColor))
            {
                appearance.BackColor = Color.Transparent;
                requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
            }

            // An unresolved border color falls back to red.
            if (Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, Infragistics.Win.AppearancePropFlags.BorderColor))
            {
                appearance.BorderColor = Color.Red;
                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
            }
        }

        /// <summary>
        /// Overridden. Resolves the appearance to be used for a preview page.
        /// </summary>
        /// <param name="page">Desired page info.</param>
        /// <param name="appearance">Appearance to be modified</param>
        /// <param name="requestedProps">A combination of appearance property flags indicating which properies to resolve.</param>
        internal override void ResolvePageAppearance( UltraPreviewPageInfo page, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // merge in our CurrentPageAppearance (if this is the active page in the thumbnail).
            if ( null != page && page.PageNumber == this.CurrentPage && this.Settings.HasCurrentPageAppearance )
                this.Settings.CurrentPageAppearance.MergeData( ref appearance, ref requestedProps );

            // merge in our CurrentPreviewPageAppearance (if this is the active page in the preview area).
            if (null != page && null != this.previewControl && page.PageNumber == this.previewControl.CurrentPage && this.HasCurrentPreviewPageAppearance)
                this.CurrentPreviewPageAppearance.MergeData(ref appearance, ref requestedProps);

            // The base resolution runs last and fills only what the merges above left unresolved.
            base.ResolvePageAppearance(page, ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Overridden. Resolves the appearance to be used to draw the page number. 
        /// </summary>
        /// <param name="pageNumber">The page number</param>
        /// <param name="appearance">The appearance object to be modified</param>
        /// <param name="requestedProps">A combination of appearance property flags indicating which properies to resolve.</param>
        internal override void ResolvePageNumberAppearance( int pageNumber, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // With no preview control no page counts as the preview's current page.
            this.ResolvePageNumberAppearance(pageNumber == this.CurrentPage, null != this.previewControl ? pageNumber == this.previewControl.CurrentPage : false, ref appearance, ref requestedProps);
        }

        #endregion // UltraPrintPreviewControlBase Overrides
        /// <summary>
        /// Layers are merged from most to least specific: thumbnail current page (Active), preview
        /// current page (ActivePreviewPage), then normal; earlier layers win for each property.
        /// </summary>
        internal void ResolvePageNumberAppearance(bool currentThumbnailPage, bool currentPrintPreviewPage, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            ResolutionOrderInfo orderInfo;
            UIRole role = StyleUtils.GetRole(this, StyleUtils.Role.PrintPreviewPageNumber, out orderInfo);

            // merge in our CurrentPageNumberAppearance (if this is the active page in the thumbnail).
            if (currentThumbnailPage)
            {
                if (orderInfo.UseStyleBefore && null != role)
                    role.ResolveAppearance(ref appearance, ref requestedProps, Win.AppStyling.RoleState.Active);

                if (this.Settings.HasCurrentPageNumberAppearance && orderInfo.UseControlInfo)
                    this.Settings.CurrentPageNumberAppearance.MergeData(ref appearance, ref requestedProps);

                if (orderInfo.UseStyleAfter && null != role)
                    role.ResolveAppearance(ref appearance, ref requestedProps, Win.AppStyling.RoleState.Active);
            }

            // merge in our CurrentPreviewPageNumberAppearance (if this is the active page in the preview area).
            if (currentPrintPreviewPage)
            {
                if (orderInfo.UseStyleBefore && null != role)
                    role.ResolveAppearance(ref appearance, ref requestedProps, Win.AppStyling.RoleState.ActivePreviewPage);

                if (this.HasCurrentPreviewPageNumberAppearance && orderInfo.UseControlInfo)
                    this.CurrentPreviewPageNumberAppearance.MergeData(ref appearance, ref requestedProps);

                if (orderInfo.UseStyleAfter && null != role)
                    role.ResolveAppearance(ref appearance, ref requestedProps, Win.AppStyling.RoleState.ActivePreviewPage);


                // A page current in the preview falls back to system highlight colors before the
                // normal layers can supply a color.
                if (Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, Infragistics.Win.AppearancePropFlags.BackColor))
                {
                    appearance.BackColor = SystemColors.Highlight;
                    requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
                }
                if (Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, Infragistics.Win.AppearancePropFlags.ForeColor))
                {
                    appearance.ForeColor = SystemColors.HighlightText;
                    requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
                }
            }

            if (orderInfo.UseStyleBefore && null != role)
                role.ResolveAppearance(ref appearance, ref requestedProps, Win.AppStyling.RoleState.Normal);

            // merge in our regular PageNumberAppearance
            if (this.Settings.HasPageNumberAppearance && orderInfo.UseControlInfo)
                this.Settings.PageNumberAppearance.MergeData(ref appearance, ref requestedProps);

            if (orderInfo.UseStyleAfter && null != role)
                role.ResolveAppearance(ref appearance, ref requestedProps, Win.AppStyling.RoleState.Normal);

            // Runs last so defaults fill only properties no layer resolved.
            this.ResolveDefaultPageNumberAppearance(ref appearance, ref requestedProps);
        }

        #region Base Class Overrides  
        /// <summary>
        /// Releases the unmanaged resources allocated for the object and optionally releases the memory
        /// allocated to the managed objects.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; 
        /// false to release only unmanaged resources.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                // Setting null unhooks every handler from the preview control, so it no longer
                // references this disposed control.
                this.PreviewControl = null;

                // Holders are disposed rather than nulled so their prop-change subscriptions are
                // removed first.
                this.DisposeAppearanceHolder( ref this.viewBoxAppearanceHolder );
                this.DisposeAppearanceHolder( ref this.currentPreviewPageAppearanceHolder );
                this.DisposeAppearanceHolder( ref this.currentPreviewPageNumberAppearanceHolder );
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Overridden - Returns the page count of the <see cref="PreviewControl"/>, or 0 if none is set.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public override int PageCount
        {
            get
            {
                if ( this.PreviewControl == null )
                    return 0;

                return this.PreviewControl.PageCount;
            }
        }

        /// <summary>
        /// Overridden - Returns a PreviewPageInfo for the specified index into the document's PreviewCollection.
        /// </summary>
        /// <param name="pageIndex">index into the document's PreviewCollection</param>
        /// <returns>A PreviewPageInfo for the specified index into the document's PreviewCollection.</returns>
        protected internal override UltraPreviewPageInfo GetPreviewPage(int pageIndex)
        {
            if (null == this.PreviewControl)
                return null;

            return this.PreviewControl.GetPreviewPage(pageIndex);
        }

        /// <summary>
        /// Gets the minimum zoom value allowed. Zoom is a value from 0.0 to 1.0. Defaults to 0.02 (2%).
        /// </summary>
        protected internal override double MinimumZoom
        {
            get { return 0.02; }
        }

        /// <summary>
        /// Gets the maximum zoom value allowed. Zoom is a value from 0.0 to 1.0. Defaults to 0.75 (75%).
        /// </summary>
        protected internal override double MaximumZoom
        {
            get { return 0.75; }
        }

        /// <summary>
        /// Gets the default zoom value (from 0.0 - 1.0). Default is 0.1. 
        /// </summary>
        protected internal override double DefaultZoom
        {
            get { return 0.1; }
        }

        /// <summary>
        /// Gets the default <see cref="UltraPrintPreviewControlBase.Zoom"/> mode. Default is <see cref="ZoomMode.AutoFlow"/>. 
        /// </summary>
        protected internal override ZoomMode DefaultZoomMode
        {
            get { return ZoomMode.AutoFlow; }
        }

        /// <summary>
        /// Defaults the AcceptsFocus property to false.
        /// </summary>
        protected internal override bool DefaultAcceptsFocus
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the default <see cref="PageNumberDisplayStyle"/>. The default is <see cref="PageNumberDisplayStyle.LeftOfRow"/>.
        /// </summary>
        protected internal override PageNumberDisplayStyle DefaultPageNumberDisplayStyle
        {
            get { return PageNumberDisplayStyle.LeftOfRow; }
        }

        /// <summary>
        /// Overridden - Returns a message at design time when no preview control is set; otherwise the base message.
        /// </summary>
        protected internal override string PageAreaMessage
        {
            get
            {
                // The hint is shown only in the designer; at runtime the base message is used even
                // when no preview control is set.
                if ( this.DesignMode && this.PreviewControl == null )
                    return SR.GetString("PrintPreview_PreviewControl_NotSet");

                return base.PageAreaMessage;
            }
        }

        /// <summary>
        /// Called when the property of a subobject has changed.
        /// </summary>
        /// <param name="propChangeInfo">Provides information about the property change.</param>
        protected override void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo propChangeInfo )
        {
			// Each holder is matched by its root appearance; the first match raises its own
			// property id and returns, so the base never sees that change.
			if ( this.HasViewBoxAppearance && this.viewBoxAppearanceHolder.RootAppearance == propChangeInfo.Source )
			{
				this.InvalidateElements();

				this.NotifyPropChange( UltraPrintPreviewControlPropertyIds.ViewBoxAppearance, propChangeInfo );
				return;
			}

            if ( this.HasCurrentPreviewPageAppearance && this.currentPreviewPageAppearanceHolder.RootAppearance == propChangeInfo.Source )
            {
                this.InvalidateElements();

                this.NotifyPropChange( UltraPrintPreviewControlPropertyIds.CurrentPreviewPageAppearance, propChangeInfo );
                return;
            }

            if ( this.HasCurrentPreviewPageNumberAppearance && this.currentPreviewPageNumberAppearanceHolder.RootAppearance == propChangeInfo.Source)
            {
                this.InvalidateElements();

                this.NotifyPropChange( UltraPrintPreviewControlPropertyIds.CurrentPreviewPageNumberAppearance, propChangeInfo );
                return;
            }

            base.OnSubObjectPropChanged( propChangeInfo );
        }

        /// <summary>
        /// Determines whether the specified key is a regular input key or a special key that requires 
        /// preprocessing.
        /// </summary>
        /// <param name="keyData">One of the <see cref="Keys"/> values.</param>
        /// <returns>true if the specified key is a regular input key; otherwise, false.</returns>
        protected override bool IsInputKey(Keys keyData)
        {
            // Keys mapped for the current state are treated as input keys so they reach the key
            // handling instead of being used for dialog navigation.
            if ( this.KeyActionMappings.IsKeyMapped(keyData, (int)this.CurrentState))
                return true;

            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Overridden. Returns an array of default zoom increments.
        /// </summary>
        protected internal override double[] DefaultZoomIncrements
        {
            // A new array is returned on each read, so callers can change it without affecting
            // later reads. The values run ascending from MinimumZoom 0.02 to MaximumZoom 0.75.
            get { return new double[10] { 0.02, 0.04, 0.06, 0.0833, 0.12, 0.25, 0.3333, 0.5, 0.6667, 0.75 }; }
        }

        /// <summary>
        /// Used to create a new instance of the ComponentRole class. 
        /// </summary>
        /// <returns>An instance of the ComponentRole class.</returns>
        protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
        {
            return new MiscControlRole(this, StyleUtils.ComponentType.UltraPrintPreviewThumbnail);
        }
        #endregion //Base Class Overrides  
        #endregion //Private\Internal Methods

        #region About
        /// <summary>
    	/// Used to invoke the 'About' dialog, which displays assembly and licensing information for the component.
    	/// </summary>
    	/// <remarks>
    	/// <br/><br/>
    	/// Note that the About dialog will only be displayed if this component has been licensed in the development environment.<br/>
    	/// Without a proper license, this component will not function correctly at runtime.
    	/// </remarks>
    	[DesignOnly(true)]
    	[Infragistics.Shared.LocalizedCategory("LC_Design")]
    	[Infragistics.Shared.LocalizedDescription("LD_UltraPrintPreviewThumbnail_P_About")]
    	[Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[ParenthesizePropertyName( true )]
        [MergableProperty(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
        public object About
        {
    		// Returns null because the property exists only to host the designer's About editor.
    		get { return null; }
    	}
        #endregion //About

        #region IUltraLicensedComponent Members
        Infragistics.Shared.UltraLicense IUltraLicensedComponent.License
        {
            get
            {
                return this.license;
            }
        }
        #endregion
    }
}
