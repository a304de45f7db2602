namespace Infragistics.Win.Printing
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Security;
    using System.Security.Permissions;
    using System.Windows.Forms;

    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.UltraMessageBox;
    using Infragistics.Win.UltraWinScrollBar;

    #endregion

    /// <summary>
    /// Provides a print preview control based on an existing <see cref="PrintDocument"/>.
    /// </summary>
    /// <remarks>
    /// <para class="body"><see cref="UltraPrintPreviewControl"/> provides a convenient control for previewing a <see cref="PrintDocument"/> anywhere in an application. You can use <see cref="Document"/> to specify the document for preview and use zooming, anti aliasing, navigation, snapshot and other types of mouse interaction to analyze the current, or whole, document.</para>
    /// <para class="body">All necessary actions are mapped to keys by default for easy navigation in the preview. You can find detailed information about the default key mappings in the <see cref="KeyActionMappings"/> property description.</para>
    /// </remarks>
    [ToolboxBitmap(typeof(Infragistics.Win.Misc.ControlBase), "ToolboxBitmaps.CLR2.UltraPrintPreviewControl.png")]
    [DefaultProperty("Document")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    [LocalizedDescription("LD_UltraPrintPreviewControl")]
    public class UltraPrintPreviewControl : UltraPrintPreviewControlBase, IUltraLicensedComponent
    {
        #region Private Variables

        // Default values of the properties
        //
        private const bool UseAntiAliasDefault = false;
        private const bool DisplayPreviewStatusDefault = true;
        private const bool AutoGeneratePreviewDefault = true;
        private const int MaximumPreviewPagesDefault = 0;
        private const PreviewMouseAction MouseActionDefault = PreviewMouseAction.Hand;

        // True when the preview pages have to be generated again.
        private bool isPreviewDirty = true;

        // True if the DisplayPreviewStatus property is set to true (default). False if the user has
        // chosen to see the document preview with a dialog box not appearing to show the progress
        // of the preview generation. 
        private bool displayPreviewStatus = DisplayPreviewStatusDefault;

        // True if the AutoGeneratePreviewStatus property is set to true (default). False if the user has
        // chosen to programmatically call the GeneratePreview method in order to view the document preview.
        private bool autoGeneratePreview = AutoGeneratePreviewDefault;

        // This variable is used to hold the page info. It is not guaranteed to be created right away.
        private UltraPreviewPageInfoCollection pageInfo;

        // Holds a print exception message string.
        //
        private string printExceptionMsg;

        // The document we want to print.
        //
        private PrintDocument document;

        // Determines whether the preview is generated with anti-aliasing.
        private bool useAntiAlias = UseAntiAliasDefault;

        // Holds the maximum number of preview pages to generate.
        //
        private int maximumPreviewPages = MaximumPreviewPagesDefault;

        private UltraLicense license;

        // The mouse action set on the control.
        private PreviewMouseAction mouseAction = MouseActionDefault;

        // Used to indicate the current mouse action.
        private PreviewMouseAction currentMouseAction = MouseActionDefault;

        // The key mappings for this preview control
        //
        private PreviewControlKeyActionMappingsCollection keyActionMappings;

        // Determines whether there is a delayed preview request pending
        // This is set to true when we receive a request for preview through 
        // GeneratePreview(false) and handle is not yet created. In this case,
        // we need to delay onward generation until the control gets its handle
        // created.
        private bool isPreviewGenerationPending;

        // Set to true if we've hooked Application.Idle method
        private bool isIdleHooked;

        // Timer for delayed print
        private Timer previewTimer;

        // Event keys
        //
        private static readonly object EventPreviewGenerated = new object( );

        private static readonly object EventPreviewInvalidated = new object( );

        #region EventViewHistoryChanged

        /// <summary>
        /// Occurs after the view history has changed. 
        /// </summary>
        [LocalizedDescription("LD_UltraPrintPreviewControl_E_ViewHistoryChanged")]
        [LocalizedCategory("LC_Behavior")]
        public event System.EventHandler ViewHistoryChanged
        {
            add
            {
                this.Events.AddHandler(EventViewHistoryChanged, value);
            }
            remove
            {
                this.Events.RemoveHandler(EventViewHistoryChanged, value);
            }
        }

        private static readonly object EventViewHistoryChanged = new object();

        #endregion //EventViewHistoryChanged	

        #region EventSnapshotCreated

        /// <summary>
        /// Occurs after a Snapshot has been taken and the information has been copied to the clipboard. 
        /// </summary>
        /// <seealso cref="CurrentState"/>
        /// <seealso cref="KeyActionMappings"/>
        [LocalizedDescription("LD_UltraPrintPreviewControl_E_SnapshotCreated")]
        [LocalizedCategory("LC_Behavior")]
        public event System.EventHandler SnapshotCreated
        {
            add
            {
                this.Events.AddHandler(EventSnapshotCreated, value);
            }
            remove
            {
                this.Events.RemoveHandler(EventSnapshotCreated, value);
            }
        }

        private static readonly object EventSnapshotCreated = new object();

        #endregion //EventSnapshotCreated

        #endregion Private Variables

        #region Constructor
        /// <summary>
        /// Creates a new <see cref="UltraPrintPreviewControl"/>
        /// </summary>
        public UltraPrintPreviewControl( )
            : base( )
        {

            this.license = Infragistics.Win.Misc.Utilities.ValidateLicense(typeof(UltraPrintPreviewControl), this);
        }

        #endregion Constructor

        #region Public Properties

            #region Document

        /// <summary>
        /// Gets/Sets the document to be printed.
        /// </summary>
        /// <remarks>
        /// <para class="body">Set this property to the <see cref="PrintDocument"/> instance that you would like to preview in the control.</para>
        /// </remarks>
        /// <seealso cref="UseAntiAlias"/>
        /// <seealso cref="MouseAction"/>
        /// <seealso cref="MaximumPreviewPages"/>
        /// <seealso cref="DisplayPreviewStatus"/>
        /// <seealso cref="AutoGeneratePreview"/>
        [LocalizedDescription("LD_UltraPrintPreviewControl_P_Document")]
        [DefaultValue(null)]
        [LocalizedCategory("LC_Behavior")]
        public PrintDocument Document
        {
            get
            {
                return this.document;
            }
            set
            {
                // Reference equality: assigning the same document again keeps the cached preview.
                // Use InvalidatePreview or GeneratePreview(true) after the document's content
                // changes.
                if (value == this.document)
                    return;

                this.document = value;

                // Refresh the preview control
                this.InvalidatePreviewInfo();
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.Document);
            }
        }
        #endregion Document

            #region UseAntiAlias
        /// <summary>
        /// Determines whether the control's preview will use anti-aliasing.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Changing this property invalidates the preview so that the pages are generated again with the new setting.
        /// </para>
        /// </remarks>
        [LocalizedDescription("LD_UltraPrintPreviewControl_P_UseAntiAlias")]
        [DefaultValue(UseAntiAliasDefault)]
        [LocalizedCategory("LC_Behavior")]
        public bool UseAntiAlias
		{
			get 
			{ 
				return this.useAntiAlias; 
			}
            set
            {
                if (this.useAntiAlias == value)
                    return;

                this.useAntiAlias = value;

                // Invalid the preview preview If we change the anti aliasing mode
                // so that it reflects the new current setting.
                this.InvalidatePreviewInfo();
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.UseAntiAlias);

            }
		}
            #endregion UseAntiAlias

            #region DisplayPreviewStatus
        /// <summary>
        /// Specifies whether to display the preview status dialog when generating the preview pages.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// When this property is true, the preview pages are generated via a status dialog. For a time consuming document this helps the user understand something is progressing.
        /// </para>
        /// </remarks>
        [LocalizedDescription("LD_UltraPrintPreviewControl_P_DisplayPreviewStatus")]
        [DefaultValue(DisplayPreviewStatusDefault)]
        [LocalizedCategory("LC_Behavior")]
        public bool DisplayPreviewStatus
        {
            get
            {
                return this.displayPreviewStatus;
            }
            set
            {
                if (this.displayPreviewStatus == value)
                    return;

                this.displayPreviewStatus = value;

                // Simple property set. No need to invalidate the preview.
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.DisplayPreviewStatus);
            }
        }
            #endregion DisplayPreviewStatus

            #region AutoGeneratePreview
        /// <summary>
        /// Specifies whether the preview pages are generated automatically when they are needed.
        /// </summary>
        [LocalizedDescription("LD_UltraPrintPreviewControl_P_AutoGeneratePreview")]
        [DefaultValue(AutoGeneratePreviewDefault)]
        [LocalizedCategory("LC_Behavior")]
        public bool AutoGeneratePreview
        {
            get
            {
                return this.autoGeneratePreview;
            }
            set
            {
                if (this.autoGeneratePreview == value)
                    return;

                this.autoGeneratePreview = value;

                // Repaint the control so that the preview gets generated.
                if (this.autoGeneratePreview && this.IsHandleCreated)
                    this.Invalidate();

                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.AutoGeneratePreview);
            }
        }
            #endregion AutoGeneratePreview

            #region MaximumPreviewPages
        /// <summary>
        /// Gets/Sets the maximum number of preview pages to generate.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Set this property to an Int32 value corresponding to the maximum number of preview pages you want in the print preview of the document.
        /// </para>
        /// <para class="note"><b>Note:</b> A value of zero (0) means all the pages in the document will be eventually previewed. This is the default.</para>
        /// </remarks>
        /// <exception cref="ArgumentOutOfRangeException">
        /// value is less than 0.
        /// </exception>
        [LocalizedDescription("LD_UltraPrintPreviewControl_P_MaximumPreviewPages")]
        [DefaultValue(MaximumPreviewPagesDefault)]
        [LocalizedCategory("LC_Behavior")]
        public int MaximumPreviewPages
        {
            get
            {
                return this.maximumPreviewPages;
            }
            set
            {
                if (this.maximumPreviewPages == value)
                    return;

                // The equality check comes first, so assigning the current value never throws.
                // Zero means no limit and goes straight to the preview controller's
                // MaximumPageNumber.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value", value, string.Format("The '{0}' property must be at least '{1}'.", "MaximumPreviewPages", 0));

                this.maximumPreviewPages = value;

                // Invalidate the preview so that it reflects the new page limit.
                this.InvalidatePreviewInfo();
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.MaximumPreviewPages);
            }
        }
        #endregion MaximumPreviewPages

            #region MouseAction

        /// <summary>
        /// Specifies what happens to the mouse when using it in the preview.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The preview control can be put in several states that affect the action of mouse input in the control. This determines what the user is able to do by clicking with the left mouse button and dragging in various states.
        /// </para>
        /// </remarks>
        /// <exception cref="InvalidEnumArgumentException">
        /// The specified value is not a member of <see cref="PreviewMouseAction"/>.
        /// </exception>
        [LocalizedDescription("LD_UltraPrintPreviewControl_P_MouseAction")]
        [DefaultValue(MouseActionDefault)]
        [LocalizedCategory("LC_Behavior")]
        public PreviewMouseAction MouseAction
        {
            get
            {
                return this.mouseAction;
            }
            set
            {
                if (this.mouseAction == value)
                    return;

                // Validation follows the equality check, so an invalid value equal to the stored
                // one is never checked, though that cannot happen after a validated set.
                Infragistics.Win.Misc.Utilities.VerifyIsValidEnum(typeof(PreviewMouseAction), (int)value);

                this.mouseAction = value;

                //  Kill the capture
                //
                this.TerminateCapture();

                //  When changing the MouseAction, set the cursor position
                //  to the center of the client rect since the mouse cursor
                //  from the previous action may look odd in the new MouseAction
                //  (esp. when going from None to something else).
                //
                if (this.IsHandleCreated)
                    Infragistics.Win.Misc.Utilities.ResetCursorPosition();

                // Only raises a second MouseAction change notification if the resolved action
                // differs from the last one seen.
                this.VerifyCurrentMouseAction();

                // Simple property set. No need to invalidate the preview.
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.MouseAction);
            }
        }
        #endregion MouseAction
			#region MouseActionResolved
		/// <summary>
		/// Specifies what happens to the mouse when using it in the preview along with any control modifier keys unless otherwise specified. 
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The preview control can have a baseline state that comes from <see cref="MouseAction"/>. The resolved mouse action takes that state and evaluates the current keyboard state for more specific results. For example, in the baseline Zoom In state we would want an extra Control key modifier to invert this behavior and zoom out. Next, we want a Dynamic Zoom mode which is accomplished by adding the Shift key modifier.
		/// </para>
		/// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PreviewMouseAction MouseActionResolved
		{
			get
			{
				// If the control is not in focus, do not check modifier keys
				// Return the current mouse action
				if (!this.Focused)
					return this.mouseAction;

				// We want to return PreviewMouseAction.None if there are no pages.
				//
				if (this.PageCount == 0)
					return PreviewMouseAction.None;

				// While the page area has captured the mouse with the left button down, use its action
                	
				if ( Control.MouseButtons == MouseButtons.Left &&
					this.ControlUIElement != null &&
					this.ControlUIElement.ElementWithMouseCapture is PreviewPageAreaUIElement )
					return ((PreviewPageAreaUIElement)this.ControlUIElement.ElementWithMouseCapture).CurrentMouseAction;
                               
				// Resolve base mouse action
				switch ( this.mouseAction )
				{
					case PreviewMouseAction.ZoomIn :

						// Control key only returns ZoomOut
						if ( ( Control.ModifierKeys & ( Keys.Control ) ) != 0 )
							return PreviewMouseAction.ZoomOut;
						else if ( ( Control.ModifierKeys & ( Keys.Shift ) ) != 0 )
							return PreviewMouseAction.DynamicZoom;
						break;

					case PreviewMouseAction.ZoomOut :

						// Control key only returns ZoomIn
						if ( ( Control.ModifierKeys & ( Keys.Control ) ) != 0 )
							return PreviewMouseAction.ZoomIn;
						else if ( ( Control.ModifierKeys & ( Keys.Shift ) ) != 0  )
							return PreviewMouseAction.DynamicZoom;
						break;
				}	
                	
				return this.mouseAction;
			}
		}
			#endregion MouseActionResolved

            #region CurrentState
        /// <summary>
        /// Returns current state of the control.
        /// </summary>
        /// <remarks>
        /// <para class="body"> The current state changes with the user interaction or navigation in the control. As the current state changes, there will be a change in the possible actions when using the <see cref="KeyActionMappings"/>.</para>
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraPrintPreviewControlStates CurrentState
        {
            get
            {
                // Flags are combined. Exactly one mouse action flag is set per call because
                // MouseActionResolved returns a single value.
                UltraPrintPreviewControlStates state = 0;

                if (this.PageCount > 0)
                    state |= UltraPrintPreviewControlStates.Pages;

                switch (this.MouseActionResolved)
                {
                    case PreviewMouseAction.None:
                        state |= UltraPrintPreviewControlStates.MouseActionNone; break;

                    case PreviewMouseAction.Hand:
                        state |= UltraPrintPreviewControlStates.MouseActionHand; break;

                    case PreviewMouseAction.Snapshot:
                        state |= UltraPrintPreviewControlStates.MouseActionSnapshot; break;

                    case PreviewMouseAction.DynamicZoom:
                        state |= UltraPrintPreviewControlStates.MouseActionDynamicZoom; break;

                    case PreviewMouseAction.ZoomOut:
                        state |= UltraPrintPreviewControlStates.MouseActionZoomOut; break;

                    case PreviewMouseAction.ZoomIn:
                        state |= UltraPrintPreviewControlStates.MouseActionZoomIn; break;
                }
                if (this.HasPreviousView)
                    state |= UltraPrintPreviewControlStates.HasPreviousView;
                if (this.HasNextView)
                    state |= UltraPrintPreviewControlStates.HasNextView;
                if (this.HasPreviousPage)
                    state |= UltraPrintPreviewControlStates.HasPreviousPage;
                if (this.HasNextPage)
                    state |= UltraPrintPreviewControlStates.HasNextPage;

                return state;
            }
        }
        #endregion CurrentState

            #region KeyActionMappings

        /// <summary>
        /// Returns the key mappings of the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
                public PreviewControlKeyActionMappingsCollection KeyActionMappings
        {
            get
            {
                if ( this.keyActionMappings == null)
                    this.keyActionMappings = new PreviewControlKeyActionMappingsCollection();

                return this.keyActionMappings;
            }
        }
        #endregion KeyActionMappings

            #region HasPreviousView
        /// <summary>
        /// Returns False if you can't go back further in the view history
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasPreviousView
        {
            get
            {
                return this.Metrics.CanGoToPreviousView;
            }
        }
        #endregion HasPreviousView

            #region HasNextView
        /// <summary>
        /// Returns False if you can't go forward in the view history
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasNextView
        {
            get
            {
                return this.Metrics.CanGoToNextView;
            }
        }
            #endregion HasNextView
        #endregion Public Properties

        #region Internal Properties
        // Get the page info; generates the preview first when
        // auto-generate preview is on.
        private UltraPreviewPageInfoCollection PageInfo
        {
            // Reading PageInfo can print the whole document synchronously when AutoGeneratePreview
            // is true and the cache is dirty. PageCount, GetPreviewPage and CurrentState all go
            // through here.
            get
            {
                // Generate preview pages only if auto-generate preview is on
                if (this.AutoGeneratePreview)
                    this.GeneratePreviewHelper(false);

                return pageInfo;
            }
        }

        #region DefaultZoomIncrements
        /// <summary>
        /// A read-only array of doubles that defines the zoom percents in the ZoomIn and ZoomOut actions.
        /// </summary>
		protected internal override double[] DefaultZoomIncrements
        {
            get 
            { 
                // Zoom factors must stay in ascending order for stepping to the next or previous
                // value. A new array is returned on each read, so callers may change it freely.
                return new double[] {	.0833,	// 8.33%
										.12,	// 12%
										.25,	// 25%
										.3333,	// 33.33%
										.5,		// 50%
										.6667,	// 66.67%
										.75,	// 75%
										1,		// 100%
										1.25,	// 125%
										1.5,	// 150%
										2,		// 200%
										3,		// 300%
										4,		// 400%
										6,		// 600%
										8,		// 800%
										12,		// 1200%
										16};	// 1600%
            }
        }
        #endregion //DefaultZoomIncrements

        #endregion //Internal Properties

        #region Public Methods

        #region GeneratePreview
        /// <summary>
        /// Generates the preview, optionally replacing the previous preview.
        /// </summary>
        /// <param name="recreate">
        /// Set this param to true to force the creation of preview pages from the document or false to for the control to cache the previous preview if no key properties have been modified.
        /// </param>
        /// <remarks>
        /// <para class="body">Set the <paramref name="recreate"/> parameter to <b>True</b> to regenerate the preview.</para>
        /// <para class="body">Set the <paramref name="recreate"/> parameter to <b>False</b> to enable the control to cache the previous preview for efficiency in displaying the same preview.</para>
        /// </remarks>
        /// <seealso cref="InvalidatePreview"/>
        /// <seealso cref="Document"/>
        public void GeneratePreview(bool recreate)
        {
            // Exception if no document set.
            //
            if (this.document == null)
                throw new InvalidOperationException(SR.GetString("LE_DocumentNotSet"));

            // Clean up the cache to force the recreation of the pages if Recreate is true.
            //
            if (recreate)
                this.InvalidatePreviewInfo();

            // Regenerate the preview while using helper function.
            this.GeneratePreviewHelper(true);
        }
        #endregion //GeneratePreview

        #region InvalidatePreview
        /// <summary>
        /// Invalidates the preview so that it will be next generated when needed either via the <see cref="GeneratePreview"/> or when <see cref="AutoGeneratePreview"/> is set to true.
        /// </summary>
        /// <seealso cref="GeneratePreview"/>
        /// <seealso cref="Document"/>
        public void InvalidatePreview()
        {
            this.InvalidatePreviewInfo();
        }
        #endregion // InvalidatePreview

        #region PerformAction
        /// <summary>
        /// Performs the action represented by the specified action code, if support for it exists.
        /// </summary>
        /// <param name="actionCode">
        /// An <see cref="UltraPrintPreviewControlAction"/> representing the action to perform.
        /// </param>
        /// <returns>
        /// <b>True</b> if the action is performed successfully, <b>False</b> otherwise
        /// </returns>
        /// <remarks> 
        /// <para  class="body"> By using this method, various actions can be taken on a <see cref="UltraPrintPreviewControl"/>. This method allows applications with different control key mappings to do what they want via the <see cref="KeyActionMappings"/> while not changing the actions the control is supposed to fire off.</para>
        /// </remarks>
        /// <seealso cref="CurrentState"/>
        /// <seealso cref="KeyActionMappings"/>
        public bool PerformAction(UltraPrintPreviewControlAction actionCode)
        {
            // Execute the action only if it is allowed.
            if (!this.KeyActionMappings.IsActionAllowed(actionCode, this.CurrentState))
                return false;

            // Get the current scroll setting before calling the action
            // so that we can tell if the action succeeds.
            int oldVertical = this.Metrics.VerticalScrollInfo.Value;
            int oldHorizontal = this.Metrics.HorizontalScrollInfo.Value;

            switch (actionCode)
            {
                case UltraPrintPreviewControlAction.PageDown:

                    this.Metrics.VerticalScrollInfo.PerformAction(ScrollBarAction.LargeIncrement);
                    return oldVertical != this.Metrics.VerticalScrollInfo.Value;

                case UltraPrintPreviewControlAction.PageUp:

                    this.Metrics.VerticalScrollInfo.PerformAction(ScrollBarAction.LargeDecrement);
                    return oldVertical != this.Metrics.VerticalScrollInfo.Value;

                case UltraPrintPreviewControlAction.PageFirst:

                    this.Metrics.VerticalScrollInfo.PerformAction(ScrollBarAction.First);
                    return oldVertical != this.Metrics.VerticalScrollInfo.Value;

                case UltraPrintPreviewControlAction.PageLast:

                    this.Metrics.VerticalScrollInfo.PerformAction(ScrollBarAction.Last);
                    return oldVertical != this.Metrics.VerticalScrollInfo.Value;

                case UltraPrintPreviewControlAction.LineDown:

                    this.Metrics.VerticalScrollInfo.PerformAction(ScrollBarAction.SmallIncrement);
                    return oldVertical != this.Metrics.VerticalScrollInfo.Value;

                case UltraPrintPreviewControlAction.LineUp:

                    this.Metrics.VerticalScrollInfo.PerformAction(ScrollBarAction.SmallDecrement);
                    return oldVertical != this.Metrics.VerticalScrollInfo.Value;

                case UltraPrintPreviewControlAction.ColumnLeft:

                    this.Metrics.HorizontalScrollInfo.PerformAction(ScrollBarAction.LargeDecrement);
                    return oldHorizontal != this.Metrics.HorizontalScrollInfo.Value;

                case UltraPrintPreviewControlAction.ColumnRight:

                    this.Metrics.HorizontalScrollInfo.PerformAction(ScrollBarAction.LargeIncrement);
                    return oldHorizontal != this.Metrics.HorizontalScrollInfo.Value;

                case UltraPrintPreviewControlAction.ColumnFirst:

                    this.Metrics.HorizontalScrollInfo.PerformAction(ScrollBarAction.First);
                    return oldHorizontal != this.Metrics.HorizontalScrollInfo.Value;

                case UltraPrintPreviewControlAction.ColumnLast:

                    this.Metrics.HorizontalScrollInfo.PerformAction(ScrollBarAction.Last);
                    return oldHorizontal != this.Metrics.HorizontalScrollInfo.Value;

                case UltraPrintPreviewControlAction.PositionLeft:

                    this.Metrics.HorizontalScrollInfo.PerformAction(ScrollBarAction.SmallDecrement);
                    return oldHorizontal != this.Metrics.HorizontalScrollInfo.Value;

                case UltraPrintPreviewControlAction.PositionRight:

                    this.Metrics.HorizontalScrollInfo.PerformAction(ScrollBarAction.SmallIncrement);
                    return oldHorizontal != this.Metrics.HorizontalScrollInfo.Value;

                case UltraPrintPreviewControlAction.ZoomOut:
                case UltraPrintPreviewControlAction.ZoomIn:

                    return ChangeZoomUsingIncrements(actionCode == UltraPrintPreviewControlAction.ZoomOut);

                case UltraPrintPreviewControlAction.ViewPrevious:

                    // View history actions always report true; whether a previous or next view
                    // existed was already checked by IsActionAllowed above.
                    this.Metrics.GoToPreviousView();
                    return true;

                case UltraPrintPreviewControlAction.ViewNext:

                    this.Metrics.GoToNextView();
                    return true;

                case UltraPrintPreviewControlAction.ViewReset:

                    this.Metrics.ResetViewHistory(true);
                    return true;

                case UltraPrintPreviewControlAction.PageGoTo:

                    // PageGoTo moves to the first page and PageGoFrom to the last, whatever their
                    // names suggest.
                    this.CurrentPage = 1;
                    return true;

                case UltraPrintPreviewControlAction.PageGoFrom:

                    this.CurrentPage = this.PageCount;
                    return true;

                case UltraPrintPreviewControlAction.ScrollToPreviousPage:

                    return this.Metrics.ScrollToPreviousPage();

                case UltraPrintPreviewControlAction.ScrollToNextPage:

                    return this.Metrics.ScrollToNextPage();

            }

            return false;
        }
        #endregion PerformAction

        #region Print
        /// <summary>
        /// Prints the document.
        /// </summary>
        /// <param name="showStatusDialog">
        /// <b>True</b> if you would like to display the standard print progress dialog, <b>False</b> otherwise.
        /// </param>
        /// <remarks>
        /// <para class="body">Use this method to print the preview document.</para>
        /// </remarks>
        public void Print(bool showStatusDialog)
        {
            PrintDocument doc = this.Document;

            if (null == doc)
                return;

            // Obtain the current controller for restoration later. Sets a controller for printing.
            //
            PrintController oldController = doc.PrintController;

            // Pops up the standard dialog or uses a standard print controller
            //
            if (showStatusDialog)
            {
                // Printing wraps a StandardPrintController, so the output goes to the printer
                // while the status dialog shows progress, unlike preview generation, which wraps
                // the preview controller.
                UltraStatusPrintController statusPrintController = new UltraStatusPrintController(new StandardPrintController(), SR.GetString("UltraStatusPrintDialog_PrintingTitle"));
                statusPrintController.StyleLibraryName = this.StyleLibraryName;
				statusPrintController.StyleSetName = this.StyleSetName;

                statusPrintController.UseAppStyling = this.UseAppStyling;
                doc.PrintController = statusPrintController;

                // Configure the print controller to be used.
                //
                ((UltraStatusPrintController)doc.PrintController).DialogCenter = this.CalculateStatusDialogCenter();
            }
            else
                doc.PrintController = new ExtendedPrintController();

            try
            {
                // Print the document.
                //
                doc.Print();

                // Check for any exceptions.
                //
                ExtendedPrintController epc = doc.PrintController as ExtendedPrintController;
                UltraStatusPrintController uspc = doc.PrintController as UltraStatusPrintController;
                if (   (epc != null && epc.PrintException != null)
                    || (uspc != null && uspc.PrintException != null) )
                {
                    string detail;
                    if (epc != null)
                        detail = epc.PrintException.Message;
                    else
                        detail = uspc.PrintException.Message;

                    // Display error message.
                    //
                    string messageBoxText = SR.GetString("PrintErrorMessage", detail);
                    UltraMessageBoxManager.Show(this, messageBoxText, SR.GetString("PrintErrorCaption"), 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                
                }
            }
            catch(Win32Exception e)
            {
                // Display error message.
                //
                string messageBoxText = SR.GetString("PrintErrorMessage", e.Message);
                UltraMessageBoxManager.Show(this, messageBoxText, SR.GetString("PrintErrorCaption"), 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            finally
            {
                // Restore the controller.
                doc.PrintController = oldController;
            }
        }
        #endregion Print

        #endregion Public Methods

        #region Internal Methods

		#region ResolvePageAreaAppearance
		/// <summary>
		/// Resolves the appearance of the page area.
		/// </summary>
		/// <param name="appearance">Initialized with the windows default color for the element.</param>
		/// <param name="requestedProps">Properties that should be retrieved from the resolved style</param>
		internal override void ResolvePageAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{

			//	The mouse cursor of the page area depends on the
			//	current mouse action.
			//
			if (Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, AppearancePropFlags.Cursor))
			{
				appearance.Cursor = this.GetPageAreaCursor();

				// A cursor was resolved here, so the flag is cleared and the base call and styles
				// cannot override it; a null cursor leaves the request open.
				if (appearance.Cursor != null)
                    requestedProps = requestedProps & ~AppearancePropFlags.Cursor;
			}

			base.ResolvePageAreaAppearance(ref appearance, ref requestedProps);

			
			
		}
		#endregion // ResolvePageAreaAppearance

		#region CanPerformMouseAction
		internal bool CanPerformMouseAction( PreviewMouseAction action )
		{


			// Test based on current MouseActionResolved
			// This brings up modifier keys
			switch ( this.MouseActionResolved )
			{
				case PreviewMouseAction.None :

					break;
					
				case PreviewMouseAction.Hand :

					// Hand dragging is possible only when the visible area can scroll on at least
					// one axis; a page that fits entirely yields false.
					ScrollRange scrollRange = this.Metrics.CalculateVisibleAreaScrollRange();
					return scrollRange.MaximumHorizontalValue > 0 || scrollRange.MaximumVerticalValue > 0;

				case PreviewMouseAction.Snapshot :
					
					return Infragistics.Win.Misc.Utilities.IsClipboardUsagePossible;

				case PreviewMouseAction.DynamicZoom :
					
					return true;

				case PreviewMouseAction.ZoomIn :

					// Strict comparisons: at exactly the resolved limit, zooming further in that
					// direction is refused.
					return this.Metrics.VisibleZoom < this.MaximumZoomResolved;

				case PreviewMouseAction.ZoomOut :
					
					return this.Metrics.VisibleZoom > this.MinimumZoomResolved;

				default:

					return true;

			}

			// Reached only for None, because every other case returns.
			return true;
		}
		#endregion CanPerformMouseAction

		#region ResolveRulerAppearance
		internal void ResolveRulerAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Get the role.
			//
			ResolutionOrderInfo orderInfo;
			Infragistics.Win.AppStyling.UIRole role = Infragistics.Win.Misc.StyleUtils.GetRole(this, Infragistics.Win.Misc.StyleUtils.Role.PrintPreviewRuler, out orderInfo);

			//	Resolve the style
			if (orderInfo.UseStyleBefore || orderInfo.UseStyleAfter)
			{
				// Get the AppStyling role for the UltraPrintPreviewControl.
				//
				if (null != role)
					role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
			}

			// If the color hasn't been set by the style, use the default preview ruler background color.
			if (Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, AppearancePropFlags.BackColor))
			{
				appearance.BackColor = Color.White;

				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, AppearancePropFlags.ForeColor) )
			{
				appearance.ForeColor = Color.Black;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

            if (Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, AppearancePropFlags.FontSize) )
            {
                // Ruler text is drawn at 7 points unless a style or caller supplies a size.
                appearance.FontData.SizeInPoints = 7.0f;
                requestedProps &= ~AppearancePropFlags.FontSize;
            }
			
		}
		#endregion ResolveRulerAppearance

		#region ResolveRulerAreaAppearance
		internal void ResolveRulerAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isIntersectionArea )
		{
			// Get the role.
			//
			ResolutionOrderInfo orderInfo;
			Infragistics.Win.AppStyling.UIRole role = Infragistics.Win.Misc.StyleUtils.GetRole(this, isIntersectionArea ?
				Infragistics.Win.Misc.StyleUtils.Role.PrintPreviewRulerAreaIntersection :
				Infragistics.Win.Misc.StyleUtils.Role.PrintPreviewRulerArea,
				out orderInfo);

			//	Resolve the style
			if (orderInfo.UseStyleBefore || orderInfo.UseStyleAfter)
			{
				// Get the AppStyling role for the UltraPrintPreviewControl.
				//
				if (null != role)
					role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);
			}

			if (Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, AppearancePropFlags.BackColor))
			{
				appearance.BackColor = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			// The BorderColor3DBase is used for the Ruler 
			if (Infragistics.Win.Misc.Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, AppearancePropFlags.BorderColor3DBase))
			{
				// The ruler border colors are derived from BorderColor3DBase, so it defaults to
				// the same system color as the background.
				appearance.BorderColor3DBase = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
			}
		}
		#endregion ResolveRulerAreaAppearance

        #endregion Internal Methods

        #region Private Methods

        #region CalculateStatusDialogCenter
        // Calculating the center for the status dialog
        // 
        private Point CalculateStatusDialogCenter()
        {
            Control topLevelControl = this.GetTopLevelControlHelper();
            if (topLevelControl == null)
                return Point.Empty;

            // Screen coordinates of the top-level window's center; for example Left 100, Width
            // 800, Top 50, Height 600 gives (500, 350). Point.Empty when no top-level control can
            // be read.
            return new Point(topLevelControl.Left + (topLevelControl.Width / 2), topLevelControl.Top + (topLevelControl.Height / 2));
        }

        #endregion //CalculateStatusDialogCenter

        #region InvalidatePreviewInfo
        /// <summary>
        /// Clears the cached page information.
        /// </summary>
        private void InvalidatePreviewInfo()
        {
            // Don't invalidate the preview while we are initializing. This is to
            // prevent the preview from being unnecessarily generated
            if (this.IsInitializing)
                return;

            // Clear any existing Page info
            if (pageInfo != null)
            {
                // The old collection is disposed here, while GeneratePreviewHelper only sets it to
                // null. Callers must not hold a page collection across an invalidation.
                pageInfo.Dispose();
                pageInfo = null;
            }

            // Mark the preview as dirty.
            isPreviewDirty = true;

            // Clear the print exception
            this.printExceptionMsg = null;

            // Fire off the preview invalidated notification
            this.Metrics.OnPreviewPagesReset();
            this.OnPreviewInvalidated(EventArgs.Empty);
        }

        #endregion //InvalidatePreviewInfo

        #region GetTopLevelControlHelper
        private Control GetTopLevelControlHelper()
        {
            UIPermission uip;

            // 'null'-return value means that the outcome value is unknown.
            //
            Control control;

            try
            {
                // The TopLevelControl property may cause a security exception.
                // To remedy this, we first assert the permission to call it if possible.
                uip = new UIPermission(UIPermissionWindow.AllWindows);
                // The assert is made only where the runtime allows it. A SecurityException is
                // still caught and treated as having no top-level control.
                if (Utilities.CanAssert)
                    uip.Assert();

                control = this.TopLevelControl;
            }
            catch (SecurityException)
            {
                // The control appears standalone.
                //
                control = null;
            }

            return control;
        }
        #endregion //GetTopLevelControlHelper	

        #region StartDelayedPrint, StopDelayedPrint
        /// <summary>
        /// Idempotent: a second request while one is pending adds no second handler or timer.
        /// </summary>
        private void StartDelayedPrint()
        {
            // Do nothing if print has already been scheduled
            if (this.isPreviewGenerationPending)
                return;

            // Schedule a print operation later
            this.isPreviewGenerationPending = true;

            // The idle hook and the timer are both armed; the first to fire clears the other
            // through StopDelayedPrint.
            this.HookAppIdle();
            this.StartPreviewTimer();
        }

        private void StopDelayedPrint()
        {
            this.isPreviewGenerationPending = false;

            this.UnhookAppIdle();
            this.StopPreviewTimer();
        }
        #endregion //StartDelayedPrint, StopDelayedPrint

        #region HookAppIdle, UnhookAppIdle
        private void HookAppIdle()
        {
            if (this.isIdleHooked)
                return;

            // A disposing control must not subscribe to the static Application.Idle event, which
            // would keep it reachable after disposal.
            if (this.IsDisposed || this.Disposing)
                return;

            Application.Idle += new EventHandler(this.OnApplicationIdle);
            this.isIdleHooked = true;
        }

        private void UnhookAppIdle()
        {
            // Removal is harmless when no handler is attached, so this runs unconditionally from
            // StopDelayedPrint and Dispose.
            Application.Idle -= new EventHandler(this.OnApplicationIdle);
            this.isIdleHooked = false;
        }
        #endregion //HookAppIdle, UnhookAppIdle

        #region StartPreviewTimer, StopPreviewTimer
        private void StartPreviewTimer()
        {
            // Any running timer is disposed and recreated, so each start gives a full one-second
            // delay.
            this.StopPreviewTimer();

            if (this.IsDisposed || this.Disposing)
                return;

            if (null == this.previewTimer)
            {
                this.previewTimer = Utilities.CreateTimer();
                this.previewTimer.Tick += new EventHandler(this.OnPreviewTimerTick);
                this.previewTimer.Interval = 1000;
            }

            this.previewTimer.Start();
        }

        private void StopPreviewTimer()
        {
            if (null != this.previewTimer)
            {
                Timer tempTimer = this.previewTimer;
                // The field is cleared before the timer is stopped and disposed, so a Tick raised
                // in the meantime sees no timer to reuse.
                this.previewTimer = null;

                tempTimer.Tick -= new EventHandler(this.OnPreviewTimerTick);
                tempTimer.Stop();
                tempTimer.Dispose();
            }
        }
        #endregion //StopPreviewTimer

        #region OnApplicationIdle, OnPreviewTimerTick
        private void OnApplicationIdle(object sender, EventArgs e)
        {
            // The pending flag is read before StopDelayedPrint clears it. Idle and the timer both
            // call this path, and whichever fires first generates the preview while the other
            // finds nothing pending.
            bool delay = this.isPreviewGenerationPending;
            this.StopDelayedPrint();

            if (delay)
                this.GeneratePreviewHelper(true);
        }

        private void OnPreviewTimerTick(object sender, EventArgs e)
        {
            // Same pattern as the idle handler: the one-second timer is a fallback in case
            // Application.Idle does not fire, and it stops the idle hook so generation happens
            // only once.
            bool delay = this.isPreviewGenerationPending;
            this.StopDelayedPrint();

            if (delay)
                this.GeneratePreviewHelper(true);
        }
        #endregion //OnApplicationIdle, OnPreviewTimerTick

        #region GeneratePreviewHelper
        private delegate void GeneratePreviewCallback( bool synchronous );

        // Helper function for GeneratePreview()
        private void GeneratePreviewHelper(bool synchronous)
        {
            // If the preview isn't dirty. Return
            if (!isPreviewDirty)
                return;

            // Clear the flag
            this.isPreviewDirty = false;

            // Return if control is being disposed (Disposing handler could kick in asynchronously)
            if (this.IsDisposed || this.Disposing)
                return;


            // If we don't have any device document to print just return.
            // We should also clear the cached preview first
            if (this.document == null || this.IsInitializing)
            {
                // With no document, or while initializing, the cache is dropped without Dispose
                // and any pending idle or timer request is cancelled, so a later assignment starts
                // from a clean state.
                this.pageInfo = null;
                this.StopDelayedPrint();
                return;
            }


            // If we've been signaled for delayed preview then mark as dirty again
            // so that we can process preview once handle is created
            if (!synchronous)
            {
                // Asynchronous requests only schedule work, so the dirty flag cleared above is set
                // back; otherwise the idle or timer callback would find nothing to do and the
                // preview would never be built. Without a handle nothing is scheduled here, and
                // OnHandleCreated starts the delayed generation later.
                this.isPreviewDirty = true;

                // Wait for the Idle event to kick in once the handle exists
                if (this.IsHandleCreated)
                    this.StartDelayedPrint();

                return;
            }

            // Stop if this wasn't already done
            StopDelayedPrint();

            PrintDocument doc = this.document;

            // Obtain the current controller for restoration later. Sets a controller for printing.
            //
            PrintController oldController = doc.PrintController;

            // Create and initialize our controller
            //
            UltraPrintPreviewController previewController = new UltraPrintPreviewController();
            previewController.UseAntiAlias = this.useAntiAlias;

            
            previewController.MaximumPageNumber = this.MaximumPreviewPages;

            if (this.displayPreviewStatus)
            {
                // Wrap the controller into UltraStatusPrintController so
                // it can default to displaying the print status
                UltraStatusPrintController ultraStatusPrintController = new UltraStatusPrintController(previewController);
                ultraStatusPrintController.DialogCenter = this.CalculateStatusDialogCenter();
                ultraStatusPrintController.StyleLibraryName = this.StyleLibraryName;
				ultraStatusPrintController.StyleSetName = this.StyleSetName;

                ultraStatusPrintController.UseAppStyling = this.UseAppStyling;
                doc.PrintController = ultraStatusPrintController;

            }
            else
            {
                // If preview status is not required, simply use our own controller directly here
                doc.PrintController = previewController;
            }


            // Trigger preview on the document
			// We want to catch any argument exceptions as well.
            try
            {
                // InvalidPrinterException and ArgumentException are kept as a message that
                // PageAreaMessage shows in the page area; any other exception leaves this method
                // before the controller is restored.
                doc.Print();
            }
			catch (InvalidPrinterException ipe)
            {
                this.printExceptionMsg = ipe.Message;
            }
			catch (ArgumentException ae)
			{
				this.printExceptionMsg = ae.Message;
			}

            // Grab the output
            this.pageInfo = previewController.PreviewPages;

            // Update the ruler info from the resolution of the preview output
            this.Metrics.RulerInfo.RulerUnitDpi = previewController.Dpi;

            // Restore the controller.
            doc.PrintController = oldController;


            // Send notifications that we regenerated the preview pages
            this.OnPreviewPagesGenerated();

            // Fire off the preview generated event.
            this.OnPreviewGenerated(EventArgs.Empty);
        }
        #endregion //GeneratePreviewHelper

        #region GetPageAreaCursor
        private Cursor GetPageAreaCursor()
        {
            // If the control is disable or there are no pages - return null
            if (!this.Enabled || this.PageCount == 0)
                return null;

            switch (this.MouseActionResolved)
            {
                case PreviewMouseAction.Hand:

                    // If the button is down and mouse is captured, we are definitely dragging
                    // when hand action is on
                    if (Control.MouseButtons == MouseButtons.Left && this.ControlUIElement.ElementWithMouseCapture is PreviewPageAreaUIElement)
                        return GetCursor(CursorType.HandClosed);
                    else
                        return GetCursor(CursorType.HandOpen);


                case PreviewMouseAction.Snapshot:

                    return Infragistics.Win.Misc.Utilities.IsClipboardUsagePossible ? GetCursor(CursorType.SnapShot) : null;

                case PreviewMouseAction.DynamicZoom:

                    return GetCursor(CursorType.DynamicZoom);

                case PreviewMouseAction.ZoomIn:

                    // Exact equality with the zoom limit selects the not-allowed cursor; a zoom
                    // just below the limit still shows the zoom cursor.
                    return this.Settings.Zoom == this.MaximumZoomResolved ? GetCursor(CursorType.ZoomNotAllowed) : GetCursor(CursorType.ZoomIn);

                case PreviewMouseAction.ZoomOut:

                    return this.Settings.Zoom == this.MinimumZoomResolved ? GetCursor(CursorType.ZoomNotAllowed) : GetCursor(CursorType.ZoomOut);

            }

            return null;
        }
        #endregion GetPageAreaCursor

        #region VerifyCurrentMouseAction
        private void VerifyCurrentMouseAction()
        {
            // During initialization the base action is stored with no notification and no modifier
            // resolution.
            if (this.IsInitializing)
            {
                this.currentMouseAction = this.mouseAction;
                return;
            }

            PreviewMouseAction tempAction = this.MouseActionResolved;

            // If current mouse action is different then generate PropChange for
            // state notfiication
            if (this.currentMouseAction != tempAction)
            {
                this.currentMouseAction = tempAction;
                this.NotifyPropChange(UltraPrintPreviewControlPropertyIds.MouseAction);
            }
        }
        #endregion //VerifyCurrentMouseAction

        internal event EventHandler PreviewInvalidated
        {
            add { this.Events.AddHandler(EventPreviewInvalidated, value); }
            remove { this.Events.RemoveHandler(EventPreviewInvalidated, value); }
        }

        #endregion //Private Methods

        #region Protected Methods

        #region OnPreviewGenerated
        /// <summary>
        /// Occurs when the preview pages have been generated.
        /// </summary>
        [LocalizedDescription("LD_UltraPrintPreviewControl_E_PreviewGenerated")]
        [LocalizedCategory("LC_Behavior")]
        public event System.EventHandler PreviewGenerated
        {
            add
            {
                this.Events.AddHandler(EventPreviewGenerated, value);
            }
            remove
            {
                this.Events.RemoveHandler(EventPreviewGenerated, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="PreviewGenerated"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        /// <seealso cref="PreviewGenerated"/>
        protected virtual void OnPreviewGenerated(EventArgs e)
        {
            EventHandler handler = (EventHandler)this.Events[EventPreviewGenerated];
            if (handler != null)
            {
                handler(this, e);
            }

        }
        #endregion //OnPreviewGenerated

        #region OnPreviewInvalidated

        /// <summary>
        /// Internal event raised from InvalidatePreviewInfo after the metrics have been reset.
        /// </summary>
        internal void OnPreviewInvalidated(EventArgs e)
        {
            EventHandler handler = (EventHandler)this.Events[EventPreviewInvalidated];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion //OnPreviewInvalidated
		
        #region OnViewHistoryChanged

        /// <summary>
        /// Raises the <see cref="ViewHistoryChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        /// <seealso cref="UltraPrintPreviewControl.ViewHistoryChanged"/>
        protected internal virtual void OnViewHistoryChanged(EventArgs e)
        {
            EventHandler handler = (EventHandler)this.Events[EventViewHistoryChanged];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion //OnViewHistoryChanged	

        #region OnSnapshotCreated

        /// <summary>
        /// Raises the <see cref="SnapshotCreated"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        /// <seealso cref="UltraPrintPreviewControl.SnapshotCreated"/>
        protected internal virtual void OnSnapshotCreated(EventArgs e)
        {
            EventHandler handler = (EventHandler)this.Events[EventSnapshotCreated];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion //OnSnapshotCreated			
        #endregion //Protected Methods
        #region UltraPrintPreviewControlBase
        #region Overrides
        #region PageCount

        /// <summary>
        /// Returns the total count of the document pages.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int PageCount
        {
            get
            {
                // PageInfo is read twice; the second read finds the preview no longer dirty, so it
                // does not generate again.
                if (this.PageInfo == null)
                    return 0;

                return this.PageInfo.Count;
            }
        }
        #endregion //PageCount

            #region OnEndInit

        /// <summary>
        /// Invoked at the end of the initialization.
        /// </summary>
        protected override void OnEndInit()
        {
            this.InvalidatePreviewInfo();

            base.OnEndInit();
        }
        #endregion //OnEndInit

            #region GetPreviewPage

        /// <summary>
        /// Used to retrieve information about a preview page.
        /// </summary>
        /// <param name="pageIndex">Zero-based index in the generated preview.</param>
        /// <returns>The preview page, or null if there is no preview.</returns>
        protected internal override UltraPreviewPageInfo GetPreviewPage(int pageIndex)
        {
            // pageIndex is zero-based and is passed straight to the collection indexer without a
            // range check.
            if (this.PageInfo != null)
                return this.PageInfo[pageIndex];

            return null;
        }

        #endregion //GetPreviewPage
		
        #region MinimumZoom

        /// <summary>
        /// Minimum zoom that can be used
        /// </summary>
        protected internal override double MinimumZoom
        {
            // The zoom range is 5% to 7500%; the 8.33% to 1600% increments in
            // DefaultZoomIncrements lie within it.
            get { return .05; }
        }
        #endregion //MinimumZoom
		
        #region MaximumZoom

        /// <summary>
        /// Maximum zoom that can be used
        /// </summary>
        protected internal override double MaximumZoom
        {
            get { return 75; }
        }
        #endregion //MaximumZoom
		
        #region DefaultZoom

        /// <summary>
        /// Default zoom that can be used
        /// </summary>
        protected internal override double DefaultZoom
        {
            get { return 1; }
        }
        #endregion //DefaultZoom

            #region DefaultZoomMode

        /// <summary>
        /// Default zoom mode that can be used
        /// </summary>
		protected internal override ZoomMode DefaultZoomMode
        {
            get { return ZoomMode.Standard; }
        }
        #endregion //DefaultZoomMode
		
        #region DefaultAcceptsFocus

        /// <summary>
        /// Returns true because this control receives input focus
        /// </summary>
        protected internal override bool DefaultAcceptsFocus
        {
            get { return true; }
        }
        #endregion //DefaultAcceptsFocus

    		#region DefaultPageNumberDisplayStyle

        /// <summary>
        /// The style used to display the current page number
        /// </summary>
        protected internal override PageNumberDisplayStyle DefaultPageNumberDisplayStyle
		{
			get { return PageNumberDisplayStyle.None; }
		}
		#endregion //DefaultPageNumberDisplayStyle	
        #endregion //Overrides

		#region IsPointDesignTimeActive

		protected internal override bool IsPointDesignTimeActive(Point pt)
		{
			switch (this.MouseActionResolved)
			{
				case PreviewMouseAction.DynamicZoom:
				case PreviewMouseAction.ZoomOut:
				case PreviewMouseAction.ZoomIn:
					UIElement element = this.ControlUIElement.ElementFromPoint(pt);
					if (element != null &&  element.GetAncestor(typeof(PreviewPageAreaUIElement)) != null)
						return true;
					break;
			}

			return base.IsPointDesignTimeActive(pt);
		}
		#endregion //IsPointDesignTimeActive

        #region Dispose

        /// <summary>
        /// Releases unmanaged resources.
        /// </summary>
        /// <param name="disposing">When true, release managed resources as well.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Pending idle and timer callbacks are cancelled first so none can generate a
                // preview on a disposed control; clearing Document then disposes the cached pages
                // through InvalidatePreviewInfo.
                this.StopDelayedPrint();

                this.Document = null;
            }
            base.Dispose(disposing);
        }
        #endregion //Dispose

            #region OnHandleCreated

        /// <summary>
        /// Called when the control handle is created
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            // Base handling runs first so the handle exists before generation is scheduled.
            // Scheduling, rather than generating here, lets the handle creation finish first.
            base.OnHandleCreated(e);

            // Check if we need to generate preview
            // Start only if "auto-generate" mode is turned on
            if (this.isPreviewDirty && this.autoGeneratePreview)
                this.StartDelayedPrint();
        }
        #endregion //OnHandleCreated

            #region OnLostFocus
        /// <summary>
        /// Raises the LostFocus event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> containing the event data.</param>
        protected override void OnLostFocus(EventArgs e)
        {
            // Update the current mouse action.
            this.VerifyCurrentMouseAction();
            base.OnLostFocus(e);
        }
        #endregion //OnLostFocus

            #region OnKeyDown
        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.Control.KeyDown"/> event.
        /// </summary>
        /// <param name="e">A <see cref="System.Windows.Forms.KeyEventArgs"/> that contains the event data.</param>
	override protected void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
	{
		base.OnKeyDown(e);

        if (e.Handled)
            return;

		// Check if the modifier keys were pressed
		if ( e.KeyData == (System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.ShiftKey | System.Windows.Forms.Keys.Control)  ||
			e.KeyData == (System.Windows.Forms.Keys.ShiftKey | System.Windows.Forms.Keys.Shift))
		{
			switch (this.mouseAction)
			{
				case PreviewMouseAction.ZoomOut:
				case PreviewMouseAction.ZoomIn:

					//	When modifying the MouseAction, set the cursor position
					//	to the center of the client rect since the mouse cursor
					//	from the previous action may look odd in the new MouseAction
					//	(esp. when going from None to something else).
					//
					Infragistics.Win.Misc.Utilities.ResetCursorPosition();
	
					// Verify the state
					this.VerifyCurrentMouseAction();          
					break;
				}           
			}
		}
        #endregion //OnKeyDown
		#region OnKeyUp
        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.Control.KeyUp"/> event.
        /// </summary>
        /// <param name="e">A <see cref="System.Windows.Forms.KeyEventArgs"/> that contains the event data.</param>
	override protected void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
	{
		base.OnKeyUp(e);

        if (e.Handled)
            return;

        // If one of the modifier keys is up while
		// the mouse is in one of the ZoomIn/ZoomOut modes
		// reset to the original mode
		if ( e.KeyData == Keys.ControlKey || e.KeyData == Keys.ShiftKey)
		{
			switch (this.mouseAction)
			{
				case PreviewMouseAction.ZoomOut:
				case PreviewMouseAction.ZoomIn:

					//	When modifying the MouseAction, set the cursor position
					//	to the center of the client rect since the mouse cursor
					//	from the previous action may look odd in the new MouseAction
					//	(esp. when going from None to something else).
					//
					Infragistics.Win.Misc.Utilities.ResetCursorPosition();
	
					// Verify the state
					this.VerifyCurrentMouseAction();              
					break;
			}
		}           
	}
        #endregion //OnKeyUp
        
            #region IsInputKey
        /// <summary>
        /// Determines whether the specified key is a regular input key or a special key that requires preprocessing.
        /// </summary>
        /// <param name="keyData">One of the <see cref="System.Windows.Forms.Keys"/> values.</param>
        /// <returns><b>True</b> if the specified key is a regular input key; otherwise, <b>false</b>.</returns>
        protected override bool IsInputKey(Keys keyData)
        {
			// Explictly check for just the modifer keys.
	        if (keyData == System.Windows.Forms.Keys.ControlKey || keyData == System.Windows.Forms.Keys.ShiftKey)
	        {
				switch (this.mouseAction)
				{
					case PreviewMouseAction.ZoomOut:
					case PreviewMouseAction.ZoomIn:
					case PreviewMouseAction.DynamicZoom:
						return true;
				}

				return false;
	        }
			else
			{
				// Otherwise treat this key as input if it is mapped for this state
				if ( this.KeyActionMappings.IsKeyMapped( keyData, (int)this.CurrentState ) )
					return true;
			}
	        
            return base.IsInputKey(keyData);
        }
        #endregion //IsInputKey

        #region PageAreaMessage
        /// <summary>
        /// The message that appears in the page area of the control.
        /// </summary>
        protected internal override string PageAreaMessage
        {
            get
            {
                if (this.DesignMode && this.Document == null)
                    return SR.GetString("PrintPreview_Document_NotSet");

                // A print error from preview generation takes priority over the base message until
                // the preview is invalidated.
                if (this.printExceptionMsg != null && this.printExceptionMsg.Length > 0)
                    return this.printExceptionMsg;

                return base.PageAreaMessage;
            }
        }
        #endregion //PageAreaMessage
        #region CreateComponentRole

        /// <summary>
        /// Creates the component role of the <see cref="UltraPrintPreviewControl"/>.
        /// </summary>
        /// <returns>A new instance of a ComponentRole class used for the application styling of the control.</returns>
        /// <remarks>This method does not need to be called directly. It is called internally in the first attempt by the control to access its role.</remarks>
        protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
        {
            return new Infragistics.Win.Misc.MiscControlRole(this, Infragistics.Win.Misc.StyleUtils.ComponentType.UltraPrintPreviewControl);
        }
        #endregion //CreateComponentRole

        #region Behaviours
        #region About
		/// <summary>
		/// About box for the control. This property is not used at runtime.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>About</b> property is used to display the About dialog box at design time. Click the ellipsis button next to the property value in the Properties window to show the <b>About</b> dialog box.</p>
		/// </remarks>
        [LocalizedCategory("LC_Design")]
        [LocalizedDescription("LD_UltraPrintPreviewControl_P_About")]
        [DesignOnly(true)]
        [Editor(typeof(Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [MergableProperty(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ParenthesizePropertyName(true)]
        public object About
        {
            get { return null; }
        }
        #endregion //About
        #endregion //Behaviours

        #endregion //UltraPrintPreviewControlBase

        #region IUltraLicensedComponent Members

        UltraLicense IUltraLicensedComponent.License
        {
            get { return this.license; }
        }

        #endregion //IUltraLicensedComponent Members

    }
}
