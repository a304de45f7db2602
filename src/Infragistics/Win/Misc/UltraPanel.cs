using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.Misc.CommonControls;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.AppStyling;

#region UltraPanel Class

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The UltraPanel.
	/// </summary>
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[DefaultEvent( "PaintClient" )]
	[Designer("Infragistics.Win.Misc.Design.UltraPanelDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
	[LocalizedDescription("LD_UltraPanel")]
	[ToolboxBitmap(typeof(ControlBase), "ToolboxBitmaps.CLR2.UltraPanel.png")]
	public class UltraPanel : UltraControlBase, 
		IUltraLicensedComponent,
		IAutoScrollControl,
        Infragistics.Win.Touch.IGestureConsumer
  {
        #region Constants

		internal const String ClientAreaPanelName = "ClientArea";
		
		#endregion

        #region IGestureConsumer Implementation

        private DefaultableBoolean gesturesEnabled = DefaultableBoolean.Default;

        /// <summary>
        /// Indicates whether users can take advantage of the touch interface gestures.
        /// </summary>
        [LocalizedDescription("LD_UltraPanel_P_GesturesEnabled")]
        [LocalizedCategory("LC_Touch")]
        public DefaultableBoolean GesturesEnabled
        {
            get
            {
                return this.gesturesEnabled;
            }
            set
            {
                if (this.gesturesEnabled != value)
                {
                    // An undefined enum value throws only when it differs from the current value.
                    if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
                        throw new InvalidEnumArgumentException("value", (int)value, typeof(DefaultableBoolean));

                    this.gesturesEnabled = value;

                    this.NotifyPropChange(PanelPropertyIds.GesturesEnabled);
                }
            }
        }

        /// <summary>
        /// Indicates whether the GesturesEnabled property needs to be serialized.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeGesturesEnabled()
        {
            return this.gesturesEnabled != DefaultableBoolean.Default;
        }

        /// <summary>
        /// Resets the GesturesEnabled property to its default value.
        /// </summary>
        public void ResetGesturesEnabled()
        {
            this.GesturesEnabled = DefaultableBoolean.Default;
        }

        /// <summary>
        /// Returns whether gestures are enabled, taking the default into account.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool GesturesEnabledResolved
        {
            get
            {
                // Default defers to the shared UltraControlBase.GesturesEnabled setting. Only an
                // explicit True or False overrides it.
                return this.gesturesEnabled == DefaultableBoolean.Default ?
                    UltraControlBase.GesturesEnabled :
                    this.gesturesEnabled == DefaultableBoolean.True;
            }
        }

        #region IGestureConsumer Protected Methods

        #region ConvertItemsToScrollUnitsHelper
        /// <summary>
        /// 
        /// </summary>
        /// <param name="containerElement"></param>
        /// <param name="orientation"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        protected virtual int ConvertItemsToScrollUnitsHelper(
            UIElement containerElement,
            System.Windows.Forms.Orientation orientation,
            int items)
        {
            return items;
        }
        #endregion //ConvertItemsToScrollUnitsHelper

        #region ConvertPixelsToScrollUnitsHelper
        /// <summary>
        /// 
        /// </summary>
        /// <param name="containerElement"></param>
        /// <param name="orientation"></param>
        /// <param name="pixels"></param>
        /// <returns></returns>
        protected virtual int ConvertPixelsToScrollUnitsHelper(
            UIElement containerElement,
            System.Windows.Forms.Orientation orientation,
            int pixels)
        {
            return pixels;
        }
        #endregion //ConvertPixelsToScrollUnitsHelper

        #region GetGestureInfoHelper
        /// <summary>
        /// 
        /// </summary>
        /// <param name="clientPos"></param>
        /// <returns></returns>
        protected virtual Infragistics.Win.Touch.GestureInfo GetGestureInfoHelper(Point clientPos)
        {
            // By default the panel reports no gesture modes. Derived classes override this to take
            // part.
            return new Infragistics.Win.Touch.GestureInfo(
                null,
                null,
                Infragistics.Win.Touch.GestureModes.None,
                null);
        }
        #endregion //GetGestureInfoHelper

        #region GesturesEnabledHelper
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected virtual bool GesturesEnabledHelper()
        {
            // A disabled panel never takes gestures, whatever the setting.
            return this.Enabled && this.GesturesEnabledResolved;
        }
        #endregion //GesturesEnabledHelper

        #region StartDragSelectionHelper
        /// <summary>
        /// 
        /// </summary>
        /// <param name="containerElement"></param>
        /// <param name="modifierKeys"></param>
        /// <param name="initialSelection"></param>
        /// <param name="selectableItemType"></param>
        /// <returns></returns>
        protected virtual bool StartDragSelectionHelper(
            UIElement containerElement,
            System.Windows.Forms.Keys modifierKeys,
            out System.Collections.Generic.IEnumerable<ISelectableItem> initialSelection,
            out Type selectableItemType)
        {
            initialSelection = null;
            selectableItemType = null;

            return false;
        }
        #endregion //StartDragSelectionHelper

        #region RaiseEventHelper
        /// <summary>
        /// 
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="eventArgs"></param>
        protected virtual void RaiseEventHelper(
            Infragistics.Win.Touch.GestureEventIds eventId,
            EventArgs eventArgs)
        {
            UltraControlBase.RaiseGestureEvent(this, eventId, eventArgs);
        }
        #endregion //RaiseEventHelper

        #region StartGestureHelper
        /// <summary>
        /// 
        /// </summary>
        /// <param name="gesture"></param>
        protected virtual void StartGestureHelper(Infragistics.Win.Touch.Gesture gesture)
        {
        }
        #endregion //StartGestureHelper

        #region PerformDefaultActionHelper
        /// <summary>
        /// 
        /// </summary>
        /// <param name="eventArgs"></param>
        /// <returns></returns>
        protected virtual bool PerformDefaultActionHelper(Infragistics.Win.Touch.GestureEventArgs eventArgs)
        {
            return false;
        }
        #endregion //PerformDefaultActionHelper

        #region GetSupportedPanningActionsHelper
        /// <summary>
        /// 
        /// </summary>
        /// <param name="containerElement"></param>
        /// <param name="clientPos"></param>
        /// <returns></returns>
        protected virtual Infragistics.Win.Touch.SupportedPanningActions GetSupportedPanningActionsHelper(
            UIElement containerElement,
            Point clientPos)
        {
            // No panning is supported by default.
            Infragistics.Win.Touch.SupportedPanningActions supportedActions = Infragistics.Win.Touch.SupportedPanningActions.None;

            return supportedActions;
        }
        #endregion //GetSupportedPanningActionsHelper

        #region SupportsPressAndHoldHelper
        /// <summary>
        /// 
        /// </summary>
        /// <param name="clientPos"></param>
        /// <returns></returns>
        protected virtual bool SupportsPressAndHoldHelper(Point clientPos)
        {
            return true;
        }
        #endregion //SupportsPressAndHoldHelper

        #endregion //IGestureConsumer Protected Methods

        #region IGestureConsumer Members

        /// <summary>
        /// The explicit interface members only forward to the virtual helpers, so subclasses change
        /// behaviour by overriding the helpers.
        /// </summary>
        int Infragistics.Win.Touch.IGestureConsumer.ConvertItemsToScrollUnits(
            UIElement containerElement,
            System.Windows.Forms.Orientation orientation,
            int items)
        {
            return this.ConvertItemsToScrollUnitsHelper(containerElement, orientation, items);
        }

        int Infragistics.Win.Touch.IGestureConsumer.ConvertPixelsToScrollUnits(
            UIElement containerElement,
            System.Windows.Forms.Orientation orientation,
            int pixels)
        {
            return this.ConvertPixelsToScrollUnitsHelper(containerElement, orientation, pixels);
        }

        Infragistics.Win.Touch.GestureInfo Infragistics.Win.Touch.IGestureConsumer.GetGestureInfo(Point clientPos)
        {
            return this.GetGestureInfoHelper(clientPos);
        }

        bool Infragistics.Win.Touch.IGestureConsumer.GesturesEnabled
        {
            get
            {
                return this.GesturesEnabledHelper();
            }
        }

        bool Infragistics.Win.Touch.IGestureConsumer.StartDragSelection(
            UIElement containerElement,
            Keys modifierKeys,
            out System.Collections.Generic.IEnumerable<ISelectableItem> initialSelection,
            out Type selectableItemType)
        {
            return this.StartDragSelectionHelper(containerElement, modifierKeys, out initialSelection, out selectableItemType);
        }

        bool Infragistics.Win.Touch.IGestureConsumer.SupportsPressAndHold(Point clientPos)
        {
            return this.SupportsPressAndHoldHelper(clientPos);
        }

        Infragistics.Win.Touch.SupportedPanningActions Infragistics.Win.Touch.IGestureConsumer.GetSupportedPanningActions(
            UIElement containerElement,
            Point clientPos)
        {
            return this.GetSupportedPanningActionsHelper(containerElement, clientPos);
        }

        bool Infragistics.Win.Touch.IGestureConsumer.PerformDefaultAction(Infragistics.Win.Touch.GestureEventArgs eventArgs)
        {
            return this.PerformDefaultActionHelper(eventArgs);
        }

        void Infragistics.Win.Touch.IGestureConsumer.StartGesture(Infragistics.Win.Touch.Gesture gesture)
        {
            this.StartGestureHelper(gesture);
        }

        void Infragistics.Win.Touch.IGestureConsumer.RaiseEvent(
            Infragistics.Win.Touch.GestureEventIds eventId,
            EventArgs eventArgs)
        {
            this.RaiseEventHelper(eventId, eventArgs);
        }
        #endregion // IGestureConsumer Members

        #endregion // IGestureConsumer Implementation

        #region Private Vars

		private AppearanceHolder							appearanceHolder				=	null;
		private UIElementBorderStyle						borderStyle						=	UIElementBorderStyle.Default;
		private UltraPanelClientArea						clientArea						=	null;
		private Color										backColorInternal				=	Color.Empty;
		private Infragistics.Win.IGControls.IGContextMenu	contextMenu						=	null;
		private UltraPanelControlUIElement					controlElement					=	null;
		private ScrollProperties							horizontalScrollProperties		=	null;
		private System.Drawing.Point						lastMouseUpLocation				=	Point.Empty;
		private Infragistics.Shared.UltraLicense			license							=	null;
		private bool										preventDirtyOfControlElement	=	false;
		private ScrollBarLook								scrollBarLook					=	null;
		private Infragistics.Shared.SubObjectPropChangeEventHandler	subObjectPropChangeHandler		=	null;
		private ScrollProperties							verticalScrollProperties		=	null;

		private bool isInScaleControl;
		
		#endregion
		
        #region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraPanel"/> class.
		/// </summary>
		public UltraPanel()
		{
			// Get the license from the UltraLicenseProvider.
			//
			this.license = Infragistics.Win.Misc.Utilities.ValidateLicense(typeof(UltraPanel), this);

			// The panel itself is not selectable. Focus is expected to go to controls inside the
			// client area.
			this.SetStyle(ControlStyles.Selectable			, false);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer	, true);
            this.SetStyle(ControlStyles.ContainerControl, true);

			// The client area may already exist, because GetGestureMessageControl also creates it
			// on demand. Creating it a second time would orphan the first one.
			if( this.clientArea == null )
				this.clientArea = this.CreateClientArea();

			// We're adding the ClientArea Panel using our method, so our validation logic doesn't
			// throw an InvalidOperation exception.
			//
            ((UltraPanelControlCollection)this.Controls).InternalAdd(this.clientArea);

			// The control element needs its rectangle before RectInsideBorders is read. Otherwise
			// the client area would be sized against a stale rectangle.
			this.ControlUIElement.Rect = this.ClientRectangle;
			this.clientArea.InternalSetBounds( this.ControlUIElement.RectInsideBorders );
		}

        #endregion Constructor

        #region GetGestureMessageControl

        /// <summary>
		/// Returns the control that receives the gesture messages.
		/// </summary>
		/// <returns></returns>
        protected override Control GetGestureMessageControl()
        {
            // The client area is created on demand here as well, because gesture setup can ask for
            // the message control before the constructor has created it.
            if (this.clientArea == null)
                this.clientArea = this.CreateClientArea();

            return this.ClientArea;
        }

        #endregion // GetGestureMessageControl

        #region AutoSize
		
		/// <summary>
		/// Returns/Sets a value that indicates whether to automatically size the panel based on the given content.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override bool AutoSize
		{
			get 
			{
				return base.AutoSize;
			}
			set
			{
				// Setting the current value again neither touches the client area nor raises a
				// notification.
				if ( this.AutoSize != value )
				{
					base.AutoSize = value;
					// The client area mirrors the panel's AutoSize.
					this.ClientArea.InternalSetAutoSize( value );

					this.NotifyPropChange( PanelPropertyIds.AutoSize );
				}
			}
		}
        
        #endregion // AutoSize	
		
		#region BackColor

		/// <summary>
		/// Gets or sets the background color of the control.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Obsolete( "The BackColor is obsolete for the UltraPanel. Please use the UltraPanel.Appearance's BackColor property instead." )]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				// The value is stored both on the base control and in BackColorInternal.
				// SyncBackColor then resolves the color actually shown.
				base.BackColor = value;
				this.BackColorInternal = value;
			}
		}
		
		#endregion // BackColor

        #region BackColorInternal

        /// <summary>
        /// Returns/sets the backcolor of the panel.
        /// </summary>
        [ Browsable( false ) ]
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
        [ DefaultValue( typeof( Color ), "" ) ]
        public Color BackColorInternal
        {
            get
            {
                return this.backColorInternal;
            }
            set
            {
                // SyncBackColor runs only when the value really changes.
                if ( this.backColorInternal != value )
                {
                    this.backColorInternal = value;
                    this.SyncBackColor( );
                }
            }
        }

        #endregion // BackColorInternal

		#region BackgroundImage

		/// <summary>
		/// Gets or sets the image that is displayed on the panel.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Obsolete( "The BackColor is obsolete for the UltraPanel. Please use the UltraPanel.Appearance's ImageBackground property instead." )]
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
		#endregion // BackgroundImage

		#region ContextMenu

		/// <summary>
		/// Gets or sets the shortcut menu for the control.
		/// </summary>
		public override System.Windows.Forms.ContextMenu ContextMenu
		{
			get
			{
				// The menu belongs to the client area, so it shows over the content rather than
				// over the border.
				return this.ClientArea.ContextMenu;
			}
			set
			{
				this.ClientArea.ContextMenu = value;
			}
		}
		#endregion // ContextMenu

		#region ContextMenuStrip

		/// <summary>
		/// Gets or sets the shortcut menu associated with the control.
		/// </summary>
		public override System.Windows.Forms.ContextMenuStrip ContextMenuStrip
		{
			get
			{
				return this.ClientArea.ContextMenuStrip;
			}
			set
			{
				this.ClientArea.ContextMenuStrip = value;
			}
		}
		#endregion // ContextMenuStrip

        #region ControlUIElement

        /// <summary>
		/// Gets the <see cref="UIElement"/> that is the control element for the control.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				// The element is rebuilt if it was disposed, so callers never receive a disposed
				// element.
				if ( null == this.controlElement ||
					this.controlElement.Disposed )
					this.controlElement = new UltraPanelControlUIElement(this);

				return this.controlElement;
			}
		}

		/// <summary>
		/// This gives code in the same assembly access to the protected element.
		/// </summary>
		internal ControlUIElementBase ControlUIElementInternal
		{
			get { return this.ControlUIElement; }
		}

        #endregion //ControlUIElement

		#region CreateAccessibilityInstance

		/// <summary>
		/// Create accessibility object for this instance of UltraPanel.
		/// </summary>
		/// <returns></returns>
		protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance()
		{
			return new PanelAccessibleObject( this );
		}

		#endregion // CreateAccessibilityInstance

        #region CreateComponentRole

        /// <summary>
        /// Provides applications the ability to provide a custom component role for the Infragistics component.
        /// </summary>
        /// <returns>A ComponentRole that, when overriden, inherits from the AppStyling ComponentRole class, which corresponds to the 'UIRole' of a specific 'ControlUIElementBase' element.</returns>
        /// <seealso cref="UIRole"/>
        protected override ComponentRole CreateComponentRole()
        {
            return new UltraPanelRole(this);
        }
        #endregion //CreateComponentRole

        #region CreateControlsInstance

        /// <summary>
        /// Creates the controls collection for the UltraPanel.
        /// </summary>
        protected sealed override System.Windows.Forms.Control.ControlCollection CreateControlsInstance()
        {
            return new UltraPanelControlCollection(this);
        }

        #endregion // CreateControlsInstance

        #region DefaultSize

        /// <summary>
		/// Returns the default size of the control when it is dropped onto a container.
		/// </summary>
		protected override System.Drawing.Size DefaultSize
		{
            get { return new Size( 200, 100 ); }
		}
		
		#endregion // DefaultSize
		
		#region Dispose
		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="UltraPanel"/>.
		/// </summary>
		/// <param name="disposing">
		/// True to reclaim both managed and unmanaged resources, 
		/// False to reclaim unmanaged resources only.
		/// </param>
		protected override void Dispose(bool disposing) 
		{
			// Only managed resources are released here. Each sub-object is unhooked from the
			// change handler before it is disposed.
			if (disposing) 
			{
				// disposed our group of private vars
				this.DisposeContextMenu( );			
				// Setting the field to null makes HasAppearance report false after disposal.
				this.appearanceHolder = null;

				// release our control element
				if( this.controlElement != null) 
				{
					this.controlElement.Dispose();
					this.controlElement = null;
				}

				if ( null != this.horizontalScrollProperties )
				{
					this.horizontalScrollProperties.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.horizontalScrollProperties.Dispose();
					this.horizontalScrollProperties = null;
				}

				if( this.scrollBarLook != null )
				{
					this.scrollBarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					scrollBarLook.Dispose();
					this.scrollBarLook = null;
				}

				if ( null != this.verticalScrollProperties )
				{
					this.verticalScrollProperties.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.verticalScrollProperties.Dispose();
					this.verticalScrollProperties = null;
				}
			}

			base.Dispose( disposing );
		}
		#endregion // Dispose

		#region GetPreferredSize

		/// <summary>
		/// When overridden in a derived class, retrieves a custom measure of the size of a rectangular area into which a control can be fitted.
		/// </summary>
		/// <param name="proposedSize">The custom-sized area for a control.</param>
		/// <returns>An ordered pair of type <see cref="T:System.Drawing.Size"></see> representing the width and height of a rectangle.</returns>
		public override Size GetPreferredSize( Size proposedSize )
		{
			// Preferred size is decided by the client area, which measures the content.
			return this.ClientArea.InternalGetPreferredSize( proposedSize );
		}
		#endregion // GetPreferredSize
		
		#region OnCausesValidationChanged

		/// <summary>
		/// Raises the CausesvalidationChanged event
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnCausesValidationChanged( EventArgs e )
		{
			// The client area mirrors CausesValidation, so validation behaves the same for the
			// content.
			this.ClientArea.CausesValidation = this.CausesValidation;

			base.OnCausesValidationChanged( e );
		}
		#endregion // OnCausesValidationChanged

		#region OnClick
		
		/// <summary>
		/// Fires the Click event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event args</param>
		protected override void OnClick( System.EventArgs e )
		{
			base.OnClick( e );
		}
		#endregion // OnClick

		#region OnCreateControl

		/// <summary>
		/// Raises the CreateControl event and synchronizes the control element with the client rectangle.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			// The element rectangle is refreshed once the control is created, because the client
			// rectangle can change between construction and creation.
			this.ControlUIElement.Rect = this.ClientRectangle;
		}

		#endregion // OnCreateControl

		#region OnMouseClick
		
		/// <summary>
		/// Raises the MouseClick event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseClick( MouseEventArgs e )
		{
			base.OnMouseClick( e );
		}
		
		#endregion // OnMouseClick

		#region OnMouseDown
		
		/// <summary>
		/// Raises the MouseDown event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// On a right-button press over a scroll bar, a scroll menu is built before the base
			// handler runs, so it is in place when the menu is shown.
			if ( e.Button == System.Windows.Forms.MouseButtons.Right )
				this.InitializeContextMenu( e.Location );

			base.OnMouseDown(e);
		}
		#endregion // OnMouseDown

		#region OnPropertyChanged

		/// <summary>
		/// Called when a property has been changed.
		/// </summary>
		/// <param name="e">A <see cref="PropertyChangedEventArgs"/> that contains the event data.</param>
		protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if ( e.ChangeInfo.PropId is PanelPropertyIds )
			{
				PanelPropertyIds propId = (PanelPropertyIds)e.ChangeInfo.PropId;

				switch( propId )
				{
					// The back color resolution depends on the appearance and the app style, so
					// both the panel and the client area are resynced.
					case PanelPropertyIds.BackColor:
						// sync the backcolors
						this.SyncBackColor();

						// repaint
						this.Invalidate( true );
						break;
					default:
						break;
				}
			}

			// Every property change, not only panel property ids, marks the element tree for
			// re-creation.
			this.DirtyControlElement();

			base.OnPropertyChanged( e );
		}
		#endregion // OnPropertyChanged

		#region OnRightToLeftChanged

		/// <summary>
		/// Raises the RightToLeftChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnRightToLeftChanged(System.EventArgs e)
		{
			this.DirtyControlElement();

			base.OnRightToLeftChanged(e);
		}
		#endregion // OnRightToLeftChanged

		#region ScaleControl
		/// <summary>
		/// Scales the control and all child controls by the specified scaling factor.
		/// </summary>
		/// <param name="factor">The factor by which the height and width of the control will be scaled.</param>
		/// <param name="specified">A bitwise combination of the <see cref="T:System.Windows.Forms.BoundsSpecified"/> values.</param>
		protected override void ScaleControl(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			bool originalIsInScaleControl = this.isInScaleControl;
			this.isInScaleControl = true;

			try
			{
				// The flag is restored in finally, so nested or failed scaling leaves it as it was
				// before.
				base.ScaleControl (factor, specified);
			}
			finally
			{
				this.isInScaleControl = originalIsInScaleControl; 
			}
		}
		#endregion // ScaleControl

		#region SetBoundsCore

		/// <summary>
		/// Performs the work of setting the specified bounds of this control.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <param name="specified"></param>
		protected override void SetBoundsCore( int x, int y, int width, int height, BoundsSpecified specified )
		{	
			// Both deltas are taken before the base call, because afterwards Width and Height
			// already hold the applied size. Going from a width of 200 to a request of 260 gives
			// deltaWidth 60.
			int deltaWidth  = width  - this.Width;
			int deltaHeight = height - this.Height;
            
			base.SetBoundsCore(x, y, width, height, specified);
			// During ScaleControl the base scaling resizes the children itself, so the client area
			// and control element are left alone here. Adjusting them as well would apply the
			// scale change twice.
			if (this.isInScaleControl)
				return;

			// The control element's rectangle follows the new client rectangle even when the size
			// is unchanged, for example when only the location moved.
			if ( null != this.controlElement && ! this.controlElement.Disposed )
				this.controlElement.Rect = this.ClientRectangle;

			// A pure move needs no client area adjustment.
			if ( 0 == deltaWidth && 0 == deltaHeight )
				return;

			// Only adjust the client area by the change in size
			// that was actually applied.
			//
			int clientWidth = this.Width;
			// This runs only when the applied width differs from the request, for instance when a
			// size limit clamped it. Example: width 200, request 260, applied 240. Then width -
			// clientWidth is 20, which differs from deltaWidth 60, so deltaWidth becomes 40. When
			// the two are equal, deltaWidth becomes 0.
			if ( 0 != deltaWidth && width != clientWidth )
				deltaWidth -= width - clientWidth;

			int clientHeight = this.Height;
			// The same rule as for the width, applied to the height.
			if ( 0 != deltaHeight && height != clientHeight )
				deltaHeight -= height - clientHeight;

			// If both deltas were cancelled, the client area keeps its current bounds.
			if ( 0 == deltaWidth && 0 == deltaHeight )
				return;

				// The client area keeps its location and grows or shrinks by the deltas. Bounds of
				// 2,2,196,96 with deltaWidth 60 become 2,2,256,96.
				Rectangle rect = this.ClientArea.Bounds;

				rect.Width  += deltaWidth;
				rect.Height += deltaHeight;

				this.ClientArea.InternalSetBounds( rect, specified );

			// BeginInvoke needs a window handle, so the check on IsHandleCreated comes first. The
			// call defers the child element check until the current layout pass has finished.
			if ( null != this.controlElement && ! this.controlElement.Disposed &&
				this.IsHandleCreated )
			{
				this.BeginInvoke( new MethodInvoker( this.controlElement.VerifyChildElements ) );
			}
        }

		#endregion // SetBoundsCore

		#region Text

		/// <summary>
		/// Gets or sets the text associated with this control.
		/// </summary>
		/// <value>The text.</value>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ Bindable( false ) ]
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

		#endregion // Text

        #region IAutoScrollControl Members

		bool Infragistics.Win.Misc.CommonControls.IAutoScrollControl.AutoScroll
		{
			get
			{
				return this.AutoScroll;
			}
			set
			{
				this.AutoScroll = value;
			}
		}

		AutoSizeMode Infragistics.Win.Misc.CommonControls.IAutoScrollControl.AutoSizeMode
		{
			get
			{
				return this.AutoSizeMode;
			}
			set
			{
				this.AutoSizeMode = value;
			}
		}

		void IAutoScrollControl.DirtyControlElement()
		{
			this.DirtyControlElement();
		}

		Control IAutoScrollControl.Control
		{
			get { return this; }
		}

		ControlUIElementBase IAutoScrollControl.ControlElement
		{
			get { return this.ControlUIElement; }
		}

		bool IAutoScrollControl.HasMultipleScrollRegions
		{
			get { return false; }
		}

		bool IAutoScrollControl.HasScrollBarLook
		{
			get { return this.HasScrollBarLook; }
		}

		string IAutoScrollControl.Name
		{
			get { return this.Name; }
		}

		RightToLeft IAutoScrollControl.RightToLeft
		{
			get { return this.RightToLeft; }
		}

        #endregion //IAutoScrollControl Members
		
		#region IUltraLicensedComponent Members

		// Expose the license as a readonly property so we can test the
		// versioning access of the component.
		//
		Infragistics.Shared.UltraLicense IUltraLicensedComponent.License 
		{
			get
			{
				return this.license;
			}
		}

		#endregion IUltraLicensedComponent Members

        #region IAppearanceResolver Members

        /// <summary>
        /// Resolves the object's appearance taking all the levels of style resolution 
        /// into account.
        /// </summary>
        /// <param name="appearanceData">AppearanceData structure to initialize.</param>
        /// <param name="requestedProps">Bit field specifying the properties we want to retrieve values for.</param>
        public void ResolveAppearance(
            ref AppearanceData appearanceData, 
            ref AppearancePropFlags requestedProps)
        {
            // The resolution order decides whether the app style role is applied before the
            // control's own appearance, after it, or both.
            ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder( this );
            UIRole role = this.MainRole;

            // role may be null. The style steps are then skipped and only the control appearance
            // and the defaults apply.
            if (resolutionOrder.UseStyleBefore  && role != null)
                role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.Normal);

            if (resolutionOrder.UseControlInfo && this.HasAppearance)
                this.Appearance.MergeData(ref appearanceData, ref requestedProps);

            if (resolutionOrder.UseStyleAfter  && role != null)
                role.ResolveAppearance(ref appearanceData, ref requestedProps, RoleState.Normal);			

            // Resolve the default values for still unresolved properties.
            //
            ResolveAppearanceDefaults(ref appearanceData, ref requestedProps);
        }

        #endregion // IAppearanceResolver Members

		#region Events

		#region ClickClient

		/// <summary>
		/// Occurs when a panel is clicked.
		/// </summary>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_UltraPanel_E_ClickClient")]
		public event System.EventHandler ClickClient
		{
			add { this.EventsOptimized.AddHandler(EVENT_CLICKCLIENT, value);}
			remove {this.EventsOptimized.RemoveHandler(EVENT_CLICKCLIENT, value);}
		}

		/// <summary>
		/// Raises the ClickClient event for this instance.
		/// </summary>
		/// <param name="e">an EventArgs object the method.</param>
		protected internal virtual void OnClickClient ( System.EventArgs e )
		{
			EventHandler eventHandler = (EventHandler)this.EventsOptimized[EVENT_CLICKCLIENT];
			if ( eventHandler != null )
			{
				eventHandler(this, e);	
			}
		}

		#endregion //ClickClient

		#region DoubleClickClient

		/// <summary>
		/// Occurs when a panel is double-clicked.
		/// </summary>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_UltraPanel_E_DoubleClickClient")]
		public event System.EventHandler DoubleClickClient
		{
			add { this.EventsOptimized.AddHandler(EVENT_DOUBLECLICKCLIENT, value);}
			remove {this.EventsOptimized.RemoveHandler(EVENT_DOUBLECLICKCLIENT, value);}
		}

		/// <summary>
		/// Raises the DoubleClickClient event for this instance.
		/// </summary>
		/// <param name="e">an EventArgs object the method.</param>
		protected internal virtual void OnDoubleClickClient ( System.EventArgs e )
		{
			EventHandler eventHandler = (EventHandler)this.EventsOptimized[EVENT_DOUBLECLICKCLIENT];
			if ( eventHandler != null )
			{
				eventHandler(this, e);	
			}
		}

		#endregion //DoubleClickClient

		#region MouseClickClient

		/// <summary>
        /// Occurs when the panel is clicked with the mouse.
		/// </summary>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_UltraPanel_E_MouseClickClient")]
		public event System.Windows.Forms.MouseEventHandler MouseClickClient
		{
			add { this.EventsOptimized.AddHandler(EVENT_MOUSECLICKCLIENT, value);}
			remove {this.EventsOptimized.RemoveHandler(EVENT_MOUSECLICKCLIENT, value);}
		}

		/// <summary>
		/// Raises the MouseClickClient event for this instance.
		/// </summary>
		/// <param name="e">a MouseEventArgs object the method.</param>
		protected internal virtual void OnMouseClickClient ( System.Windows.Forms.MouseEventArgs e )
		{
			MouseEventHandler eventHandler = (MouseEventHandler)this.EventsOptimized[EVENT_MOUSECLICKCLIENT];
			if ( eventHandler != null )
			{
				eventHandler(this, e);	
			}
		}

		#endregion //MouseClickClient

		#region MouseDoubleClickClient

		/// <summary>
		/// Occurs when the panel is double-clicked with the mouse.
		/// </summary>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_UltraPanel_E_MouseDoubleClickClient")]	
		public event System.Windows.Forms.MouseEventHandler MouseDoubleClickClient
		{
			add { this.EventsOptimized.AddHandler(EVENT_MOUSEDOUBLECLICKCLIENT, value);}
			remove {this.EventsOptimized.RemoveHandler(EVENT_MOUSEDOUBLECLICKCLIENT, value);}
		}

		/// <summary>
		/// Raises the MouseDoubleClickClient event for this instance.
		/// </summary>
		/// <param name="e">a MouseEventArgs object the method.</param>
		protected internal virtual void OnMouseDoubleClickClient ( System.Windows.Forms.MouseEventArgs e )
		{
			MouseEventHandler eventHandler = (MouseEventHandler)this.EventsOptimized[EVENT_MOUSEDOUBLECLICKCLIENT];
			if ( eventHandler != null )
			{
				eventHandler(this, e);	
			}
		}

		#endregion //MouseDoubleClickClient

		#region MouseDownClient

		/// <summary>
		/// Occurs when the pointer is on the panel and a mouse button is pressed.
		/// </summary>
		[LocalizedCategory("LC_Mouse")]
		[LocalizedDescription("LD_UltraPanel_E_MouseDownClient")]
		public event System.Windows.Forms.MouseEventHandler MouseDownClient
		{
			add { this.EventsOptimized.AddHandler(EVENT_MOUSEDOWNCLIENT, value);}
			remove {this.EventsOptimized.RemoveHandler(EVENT_MOUSEDOWNCLIENT, value);}
		}

		/// <summary>
		/// Raises the MouseDownClient event for this instance.
		/// </summary>
		/// <param name="e">a MouseEventArgs object the method.</param>
		protected internal virtual void OnMouseDownClient ( System.Windows.Forms.MouseEventArgs e )
		{
			MouseEventHandler eventHandler = (MouseEventHandler)this.EventsOptimized[EVENT_MOUSEDOWNCLIENT];
			if ( eventHandler != null )
			{
				eventHandler(this, e);	
			}
		}

		#endregion //MouseDownClient

		#region MouseEnterClient

		/// <summary>
		/// Occurs when the pointer enters the panel.
		/// </summary>
		[LocalizedCategory("LC_Mouse")]
		[LocalizedDescription("LD_UltraPanel_E_MouseEnterClient")]
		public event System.EventHandler MouseEnterClient
		{
			add { this.EventsOptimized.AddHandler(EVENT_MOUSEENTERCLIENT, value);}
			remove {this.EventsOptimized.RemoveHandler(EVENT_MOUSEENTERCLIENT, value);}
		}

		/// <summary>
		/// Raises the MouseEnterClient event for this instance.
		/// </summary>
		/// <param name="e">an EventArgs object the method.</param>
		protected internal virtual void OnMouseEnterClient ( System.EventArgs e )
		{
			EventHandler eventHandler = (EventHandler)this.EventsOptimized[EVENT_MOUSEENTERCLIENT];
			if ( eventHandler != null )
			{
				eventHandler(this, e);	
			}
		}

		#endregion //MouseEnterClient

		#region MouseHoverClient

		/// <summary>
        /// Occurs when the pointer hovers over the panel.
		/// </summary>
		[LocalizedCategory("LC_Mouse")]
		[LocalizedDescription("LD_UltraPanel_E_MouseHoverClient")]
		public event System.EventHandler MouseHoverClient
		{
			add { this.EventsOptimized.AddHandler(EVENT_MOUSEHOVERCLIENT, value);}
			remove {this.EventsOptimized.RemoveHandler(EVENT_MOUSEHOVERCLIENT, value);}
		}

		/// <summary>
		/// Raises the MouseHoverClient event for this instance.
		/// </summary>
		/// <param name="e">an EventArgs object the method.</param>
		protected internal virtual void OnMouseHoverClient ( System.EventArgs e )
		{
			EventHandler eventHandler = (EventHandler)this.EventsOptimized[EVENT_MOUSEHOVERCLIENT];
			if ( eventHandler != null )
			{
				eventHandler(this, e);	
			}
		}

		#endregion //MouseHoverClient

		#region MouseLeaveClient

		/// <summary>
		/// Occurs when the pointer leaves the panel.
		/// </summary>
		[LocalizedCategory("LC_Mouse")]
		[LocalizedDescription("LD_UltraPanel_E_MouseLeaveClient")]
		public event System.EventHandler MouseLeaveClient
		{
			add { this.EventsOptimized.AddHandler(EVENT_MOUSELEAVECLIENT, value);}
			remove {this.EventsOptimized.RemoveHandler(EVENT_MOUSELEAVECLIENT, value);}
		}

		/// <summary>
		/// Raises the MouseLeaveClient event for this instance.
		/// </summary>
		/// <param name="e">an EventArgs object the method.</param>
		protected internal virtual void OnMouseLeaveClient ( System.EventArgs e )
		{
			EventHandler eventHandler = (EventHandler)this.EventsOptimized[EVENT_MOUSELEAVECLIENT];
			if ( eventHandler != null )
			{
				eventHandler(this, e);	
			}
		}

		#endregion //MouseLeaveClient

		#region MouseMoveClient

		/// <summary>
        /// Occurs when the mouse pointer moves over the panel.
		/// </summary>
		[LocalizedCategory("LC_Mouse")]
		[LocalizedDescription("LD_UltraPanel_E_MouseMoveClient")]
		public event System.Windows.Forms.MouseEventHandler MouseMoveClient
		{
			add { this.EventsOptimized.AddHandler(EVENT_MOUSEMOVECLIENT, value);}
			remove {this.EventsOptimized.RemoveHandler(EVENT_MOUSEMOVECLIENT, value);}
		}

		/// <summary>
		/// Raises the MouseMoveClient event for this instance.
		/// </summary>
		/// <param name="e">a MouseEventArgs object the method.</param>
		protected internal virtual void OnMouseMoveClient ( System.Windows.Forms.MouseEventArgs e )
		{
			MouseEventHandler eventHandler = (MouseEventHandler)this.EventsOptimized[EVENT_MOUSEMOVECLIENT];
			if ( eventHandler != null )
			{
				eventHandler(this, e);	
			}
		}

		#endregion //MouseMoveClient
		
		#region MouseUpClient

        /// <summary>
        /// Occurs when the mouse pointer is over the panel and a mouse button is released.
        /// </summary>
        [LocalizedCategory("LC_Mouse")]
		[LocalizedDescription("LD_UltraPanel_E_MouseUpClient")]
		public event System.Windows.Forms.MouseEventHandler MouseUpClient
		{
			add { this.EventsOptimized.AddHandler(EVENT_MOUSEUPCLIENT, value);}
			remove {this.EventsOptimized.RemoveHandler(EVENT_MOUSEUPCLIENT, value);}
		}

		/// <summary>
		/// Raises the MouseUpClient event for this instance.
		/// </summary>
		/// <param name="e">a MouseEventArgs object the method.</param>
		protected internal virtual void OnMouseUpClient ( System.Windows.Forms.MouseEventArgs e )
		{
			MouseEventHandler eventHandler = (MouseEventHandler)this.EventsOptimized[EVENT_MOUSEUPCLIENT];
			if ( eventHandler != null )
			{
				eventHandler(this, e);	
			}
		}

		#endregion //MouseUpClient	

		#region PaintClient

		/// <summary>
		/// Occurs when the panel is redrawn.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraPanel_E_PaintClient")]
		public event System.Windows.Forms.PaintEventHandler PaintClient
		{
			add { this.EventsOptimized.AddHandler(EVENT_PAINTCLIENT, value);}
			remove {this.EventsOptimized.RemoveHandler(EVENT_PAINTCLIENT, value);}
		}

		/// <summary>
		/// Raises the PaintClient event for this instance.
		/// </summary>
		/// <param name="e">a PaintEventArgs object the method.</param>
		protected internal virtual void OnPaintClient ( System.Windows.Forms.PaintEventArgs e )
		{
			PaintEventHandler eventHandler = (PaintEventHandler)this.EventsOptimized[EVENT_PAINTCLIENT];
			if ( eventHandler != null )
			{
				eventHandler(this, e);	
			}
		}

		#endregion //PaintClient

		#region Scroll

		/// <summary>
		/// Occurs as the position of the scroll box contained by the scroll bar control moves.
		/// </summary>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_UltraPanel_E_Scroll")]
		public event System.Windows.Forms.ScrollEventHandler Scroll
		{
			add { this.EventsOptimized.AddHandler(EVENT_SCROLL, value);}
			remove {this.EventsOptimized.RemoveHandler(EVENT_SCROLL, value);}
		}

		/// <summary>
		/// Raises the Scroll event for this instance.
		/// </summary>
		/// <param name="e">a ScrollEventArgs object the method.</param>
		protected internal virtual void OnScroll ( System.Windows.Forms.ScrollEventArgs e )
		{
			ScrollEventHandler eventHandler = (ScrollEventHandler)this.EventsOptimized[EVENT_SCROLL];
			if ( eventHandler != null )
			{
				eventHandler(this, e);	
			}
		}

		#endregion //Scroll

		#region MouseWheelClient

		/// <summary>
		/// Occurs when the panel scrolls using the mouse wheel.
		/// </summary>
		[LocalizedCategory("LC_Mouse")]
		[LocalizedDescription("LD_UltraPanel_E_MouseWheelClient")]
		public event System.Windows.Forms.MouseEventHandler MouseWheelClient
		{
			add { this.EventsOptimized.AddHandler(EVENT_MOUSEWHEELCLIENT, value);}
			remove {this.EventsOptimized.RemoveHandler(EVENT_MOUSEWHEELCLIENT, value);}
		}

		/// <summary>
		/// Raises the MouseWheelClient event for this instance.
		/// </summary>
		/// <param name="e">a MouseEventArgs object the method.</param>
		protected internal virtual void OnMouseWheelClient ( System.Windows.Forms.MouseEventArgs e )
		{
			MouseEventHandler eventHandler = (MouseEventHandler)this.EventsOptimized[EVENT_MOUSEWHEELCLIENT];
			if ( eventHandler != null )
			{
				eventHandler(this, e);	
			}
		}

		#endregion //MouseWheelClient	
	
		/// <summary>
		/// Event keys.
		/// </summary>
		private static readonly object EVENT_CLICKCLIENT = new object();
		private static readonly object EVENT_DOUBLECLICKCLIENT = new object();
		private static readonly object EVENT_MOUSECLICKCLIENT = new object();
		private static readonly object EVENT_MOUSEDOUBLECLICKCLIENT = new object();
		private static readonly object EVENT_MOUSEDOWNCLIENT = new object();
		private static readonly object EVENT_MOUSEENTERCLIENT = new object();
		private static readonly object EVENT_MOUSEHOVERCLIENT = new object();
		private static readonly object EVENT_MOUSELEAVECLIENT = new object();
		private static readonly object EVENT_MOUSEMOVECLIENT = new object();
		private static readonly object EVENT_MOUSEUPCLIENT = new object();
		private static readonly object EVENT_PAINTCLIENT = new object();
		private static readonly object EVENT_SCROLL = new object();
		private static readonly object EVENT_MOUSEWHEELCLIENT = new object();

		#endregion Events

        #region PanelAccessibleObject

        /// <summary>
		/// UltraPanel Accessible Object
		/// </summary>
		protected class PanelAccessibleObject : UltraControlBase.UltraControlAccessibleObject
		{
			private UltraPanel panel;

			/// <summary>
			/// Accessible Object constructor.
			/// </summary>
			/// <param name="panel"></param>
			public PanelAccessibleObject( UltraPanel panel ) : base( panel )
			{
				this.panel = panel;
			}

            #region GetChild
            /// <summary>
            /// Returns object given an index.
            /// </summary>
            /// <param name="index"></param>
            /// <returns></returns>
            public override System.Windows.Forms.AccessibleObject GetChild ( int index )
			{
                // Protect against lower and upper bounds of index
                if (index < 0 || index >= this.GetChildCount())
                    return null;

				// If index is Zero, then return the client area.
				//
				if ( index == 0 )
                    return this.panel.ClientArea.AccessibilityObject;

				// Otherwise, substract 1 from the index - we're working with an offset
				// now because of the ClientArea.
				//
				index--;

				// If index is 0, there has to be a horz scroll bar on the client area.
				//
				if ( index == 0 && 
                    this.panel.ClientArea.IsHorizontalScrollbarVisible )
				{
                    // This may return null if the scroll bar element has not been created yet.
                    UIElement elem = this.panel.ControlUIElement.GetDescendant(typeof(HorizontalScrollBarUIElement));
					return elem == null ? null : elem.AccessibilityInstance;
				}

				// We're done with the horz scroll bar - index is now 1
				//
				index--;

				// If the index is 0, then the client area has a vert scroll bar.
				//
				if ( index == 0 && 
                    this.panel.ClientArea.IsVerticalScrollbarVisible )
				{
					UIElement elem = this.panel.ControlUIElement.GetDescendant(typeof(VeritcalScrollBarUIElement));
					return elem == null ? null : elem.AccessibilityInstance;
				}

				// We're done with the vert scroll bar - index is now 1
				//
				index--;

				return null;
			}
			#endregion // GetChild

			#region GetChildCount
			/// <summary>
			/// Returns count of children.
			/// </summary>
			/// <returns></returns>
			public override int GetChildCount()
			{
				// We always have the ClientArea.
				//
                int childCount = 1;

				// The scroll bars are only counted when the client area runs with full trust.
				//
                if (this.panel.ClientArea.IsFullTrust)
				{
					// If the ClientAreaUIElement has a horizontal scroll bar visible.
					//
					if ( this.panel.ClientArea.IsHorizontalScrollbarVisible )
					{
						childCount++;
					}

					// if the ClientAreaUIElement has a vertical scroll bar visible.
					//
					if ( this.panel.ClientArea.IsVerticalScrollbarVisible )
					{
						childCount++;
					}
				}
				
				// Return the number of children.
				//
				return childCount;
			}
			#endregion // GetChildCount

			#region GetFocused
			/// <summary>
			/// Returns object that currently has focus.
			/// </summary>
			/// <returns></returns>
			public override System.Windows.Forms.AccessibleObject GetFocused()
			{
				return this.panel.ClientArea.AccessibilityObject.GetFocused();
			}
			#endregion // GetFocused

			#region GetSelected
			/// <summary>
			/// Returns object that is currently selected.
			/// </summary>
			/// <returns></returns>
			public override System.Windows.Forms.AccessibleObject GetSelected()
			{
				return this.panel.ClientArea.AccessibilityObject.GetSelected();
			}
			#endregion // GetSelected

			#region HitTest
			/// <summary>
			/// Returns the accessible object at the specified screen coordinates.
			/// </summary>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <returns></returns>
			public override System.Windows.Forms.AccessibleObject HitTest( int x, int y )
			{
				// ClientArea.Bounds is in panel coordinates and is converted to screen coordinates
				// to match x and y.
				Rectangle clientRect = this.panel.ClientArea.Bounds;
				Rectangle ra = this.panel.RectangleToScreen( clientRect );

				if ( ra.Contains( x, y ) )
                    return this.panel.ClientArea.AccessibilityObject;

				UIElement element = this.panel.ControlUIElement;
				if ( element == null )
					return null;

				// Points outside the client area, such as on the borders or scroll bars, are
				// resolved through the element tree.
				return element.HitTest( x, y );
			}
			#endregion // HitTest

			#region Role
			/// <summary>
			/// Returns the role of the accessible object.
			/// </summary>
			public override System.Windows.Forms.AccessibleRole Role 
			{
				get 
				{
					// An explicitly set AccessibleRole wins. Otherwise the panel reports itself as
					// a client area.
					if ( this.panel.AccessibleRole != AccessibleRole.Default )
						return base.Role;
					else
						return System.Windows.Forms.AccessibleRole.Client;
				}
			}
			#endregion // Role

			#region State
			/// <summary>
			/// Returns the state of the accessible object.
			/// </summary>
			public override System.Windows.Forms.AccessibleStates State 
			{
				get
				{
					AccessibleStates states = System.Windows.Forms.AccessibleStates.None;

					// A disabled panel is reported as unavailable only, even if it is visible.
					if ( !this.panel.Enabled )
						states = states | System.Windows.Forms.AccessibleStates.Unavailable;
					else if ( this.panel.Visible )
					{
						states = states | System.Windows.Forms.AccessibleStates.Focusable;
						if ( this.panel.ContainsFocus )
							states = states | System.Windows.Forms.AccessibleStates.Focused;
					}
					else
						states = states | System.Windows.Forms.AccessibleStates.Invisible;

					Rectangle bounds = this.Bounds;
					// An empty bounds rectangle is reported as offscreen.
					if (bounds.IsEmpty)
						states = states | System.Windows.Forms.AccessibleStates.Offscreen;

					return states;
				}
			}
			#endregion // State

			#region Panel

			/// <summary>
			/// Returns instance of UltraPanel that the Accessible Object represents.
			/// </summary>
			public UltraPanel Panel {
				get { return this.panel; }
			}

			#endregion // Panel
		}

        #endregion // PanelAccessibleObject

        #region OnSubObjectPropChange

        /// <summary>
        /// Called when a property of a sub object has changed.
        /// </summary>
        /// <param name="propChangeInfo">Information about the property change.</param>
        protected virtual void OnSubObjectPropChange( Infragistics.Shared.PropChangeInfo propChangeInfo )
        {
            // Appearance changes are reported without forwarding propChangeInfo. The other
            // sub-objects forward it.
            if ( this.HasAppearance && propChangeInfo.Source == this.appearanceHolder.RootAppearance )
            {
                this.NotifyPropChange( PanelPropertyIds.Appearance );
                return;
            }

            // The checks compare references to find which owned sub-object raised the change. An
            // object that isn't owned matches none of them and is ignored.
            if ( propChangeInfo.Source == this.horizontalScrollProperties )
            {
                this.NotifyPropChange( PanelPropertyIds.HorizontalScrollProperties, propChangeInfo );
                return;
            }

            if ( propChangeInfo.Source == this.scrollBarLook )
            {
                this.NotifyPropChange( PanelPropertyIds.ScrollBarLook, propChangeInfo );
                return;
            }

            if ( propChangeInfo.Source == this.verticalScrollProperties )
                this.NotifyPropChange( PanelPropertyIds.VerticalScrollProperties, propChangeInfo );
        }

        #endregion // OnSubObjectPropChange

        #region ScrollToControl

        /// <summary>
		/// Scrolls the specified child control into view and returns the original location the content div was scrolled to in order to bring the control into view.
		/// </summary>
		/// <param name="activeControl"></param>
		/// <returns></returns>
		protected internal virtual System.Drawing.Point ScrollToControl( System.Windows.Forms.Control activeControl )
		{
			return this.ClientArea.InternalScrollToControl( activeControl );
		}
		#endregion // ScrollToControl

		#region About

		/// <summary>
		/// Displays the About dialog at design time.
		/// </summary>
		[ DesignOnly( true ) ]
		[ LocalizedDescription("LD_UltraPanel_P_About") ]
		[ LocalizedCategory("LC_Design") ]
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ ParenthesizePropertyName( true ) ]
		[ Editor( typeof( Infragistics.Shared.AboutDialogEditor ), typeof( UITypeEditor ) ) ]
		[ MergableProperty( false ) ]
		public object About
		{
			get { return null; }
		}

		#endregion // About

		#region AppearanceHolder

		/// <summary>
		/// Property: the object that controls the appearance of the control.
		/// </summary>
		/// <value>The appearance of the control.</value>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_UltraPanel_P_Appearance") ]
		public AppearanceBase Appearance
		{
			get
			{
				this.VerifyAppearanceHolder();

				return this.appearanceHolder.Appearance;
			}
			set
			{
				// Assigning the appearance that is already set does nothing and raises no
				// notification.
				if ( null != this.appearanceHolder &&
					this.appearanceHolder.HasAppearance && 
					this.appearanceHolder.Appearance == value )
					return;

				this.VerifyAppearanceHolder();

				this.appearanceHolder.Appearance = value;
				this.NotifyPropChange( PanelPropertyIds.Appearance );
			}
		}

		/// <summary>
		/// The holder is created lazily. Its change handler is hooked only once, at creation.
		/// </summary>
		private void VerifyAppearanceHolder()
		{
			if ( null != this.appearanceHolder )
				return;

			this.appearanceHolder = new AppearanceHolder();
			this.appearanceHolder.SubObjectPropChanged +=this.SubObjectPropChangeHandler;
		}
		
		/// <summary>
		/// Reset the appearance to its default (unset) value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAppearance()
		{
			// Without an appearance there is nothing to reset, and no change is raised.
			if ( !this.HasAppearance )
				return;

			this.appearanceHolder.Reset();
			this.NotifyPropChange( PanelPropertyIds.Appearance );
		}

		/// <summary>
		/// Indicates whether the object needs to be serialized. This method is called by
		/// the VS.NET code generator if the property is not marked as hidden.
		/// </summary>
		/// <returns>A boolean indicating whether the object needs to be serialized.</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeAppearance()
		{
			if ( !this.HasAppearance )
				return false;

			return this.appearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Determines whether appearance settings are available.
		/// </summary>
		/// <value>True if appearance settings are available, otherwise false.</value>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool HasAppearance
		{
			get
			{
				// This is false until an appearance is actually set, even if the holder already
				// exists.
				return ( null != this.appearanceHolder &&
						   this.appearanceHolder.HasAppearance );
			}
		}

		#endregion // AppearanceHolder

		#region AutoScroll

		/// <summary>
		/// Indicates whether the control client area automatically scrolls to the active control when tabbed to.
		/// </summary>
		[ LocalizedCategory("LC_Behavior") ]
		[ LocalizedDescription("LD_UltraPanel_P_AutoScroll") ]
		[ DefaultValue( false ) ]
		public bool AutoScroll
		{
			get
			{
				return this.ClientArea.AutoScroll;
			}

			set
			{
				// AutoScroll is stored only on the client area. The panel reads it back from
				// there.
				if ( this.AutoScroll != value )
				{
					this.ClientArea.InternalSetAutoScroll( value );
					this.NotifyPropChange( PanelPropertyIds.AutoScroll );
				}
			}
		}
		#endregion // AutoScroll
		
		#region AutoScrollMargin

		/// <summary>
		/// Indicates the size of the margin around an inner control that is to remain visible.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraPanel_P_AutoScrollMargin")]
        [DefaultValue(typeof(System.Drawing.Size), "0,0")]
		public Size AutoScrollMargin
		{
			get 
			{
				return this.ClientArea.AutoScrollMargin;
			}
			set
			{
				if (this.AutoScrollMargin != value)
				{
					// This setter goes through the clientArea field directly, while the getter
					// uses the ClientArea property.
					this.clientArea.InternalSetAutoScrollMargin( value );
					this.NotifyPropChange( PanelPropertyIds.AutoScrollMargin );
				}
			}
		}
		#endregion // AutoScrollMargin

		#region AutoScrollMinSize
		
        /// <summary>
		/// Indicates the minimum logical size of the control
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraPanel_P_AutoScrollMinSize")]
        [DefaultValue(typeof(System.Drawing.Size), "0,0")]
		public Size AutoScrollMinSize
		{
			get 
			{
				return this.ClientArea.AutoScrollMinSize;
			}
			set
			{
				if (this.AutoScrollMinSize != value)
				{
					this.clientArea.InternalSetAutoScrollMinSize( value );
					this.NotifyPropChange( PanelPropertyIds.AutoScrollMinSize );
				}
			}
		}
		#endregion // AutoScrollMinSize

		#region AutoSizeMode

		/// <summary>
        /// Specifies whether the bounds of the control change as its content changes or when the content exceeds the control's display area.
		/// </summary>
		[LocalizedCategory("LC_Behavior") ]
		[LocalizedDescription("LD_UltraPanel_P_AutoSizeMode") ]
		[DefaultValue(AutoSizeMode.GrowOnly)]
		public AutoSizeMode AutoSizeMode
		{
			get 
			{
				return this.GetAutoSizeMode();
			}
			set
			{
				if (this.AutoSizeMode != value)
				{
					// The panel and its client area keep the same mode. The parent is laid out
					// again so the new sizing rule takes effect at once.
					this.SetAutoSizeMode(value);

					this.ClientArea.InternalSetAutoSizeMode( value );

					// A panel without a parent has no layout to redo.
					Control parent = Utilities.GetParent( this );
					if ( null != parent )
						parent.PerformLayout();
					
					this.NotifyPropChange( PanelPropertyIds.AutoSizeMode );			
				}
			}
		}
        #endregion // AutoSizeMode
		
		#region BorderStyle

		/// <summary>
		/// Returns/sets the border style for the control.
		/// </summary>
		[ LocalizedCategory("LC_Appearance") ]
		[ LocalizedDescription("LD_UltraPanel_P_BorderStyle") ]
		[ DefaultValue( UIElementBorderStyle.Default ) ]
		public UIElementBorderStyle BorderStyle
		{
			get 
			{
				return this.borderStyle;
			}

			set
			{
				if ( this.borderStyle != value )
				{
					// The check sits inside the changed-value test, so assigning the current value
					// never throws.
					if ( !Enum.IsDefined( typeof( UIElementBorderStyle ), value ) )
					{
						throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof( UIElementBorderStyle ) );
					}

					// The cached resolved style is cleared before RectInsideBorders is read.
					// Otherwise the client area would be laid out against the old border width.
					this.borderStyle = value;
                    
					// Clear the resolved border style cached value
                    StyleUtils.DirtyCachedPropertyVals( this );

					this.ClientArea.InternalSetBounds( this.ControlUIElement.RectInsideBorders );

					this.NotifyPropChange( PanelPropertyIds.BorderStyle );
				}
			}
		}

		/// <summary>
		/// BorderStyleResolved (read only)
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public UIElementBorderStyle BorderStyleResolved
		{
			get 
			{
				// When no cached value is found, the resolved style is computed from the role and
				// the BorderStyle property, with None as the fallback, and then cached.
				object borderStyle;

                // Cached value is cleared when the border style or the app style changes
                if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.BorderStyle, out borderStyle ) )
                {
                    borderStyle = StyleUtils.CacheBorderStylePropertyValue( 
						this, 
						StyleUtils.CachedProperty.BorderStyle, 
						this.MainRole, 
						BorderStyle, 
						UIElementBorderStyle.None );
                }

                return (UIElementBorderStyle)borderStyle;
			}
		}
        #endregion // BorderStyle

		#region ClientArea

		/// <summary>
		/// Retrieves the embeddable UltraPanelClientArea object for the control.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ Localizable( false ) ]
		public UltraPanelClientArea ClientArea
		{
			get { return this.clientArea; }
		}

		#endregion // ClientArea

		#region HorizontalScrollProperties

		/// <summary>
		/// Object for managing the horizontal scroll proeprties.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public ScrollProperties HorizontalScrollProperties
		{
			get
			{
				// Created on first access around the client area's horizontal scroll object, and
				// hooked for change notifications at the same time.
				if ( null == this.horizontalScrollProperties )
				{
					this.horizontalScrollProperties = new ScrollProperties( this, this.ClientArea.HorizontalScroll );
					this.horizontalScrollProperties.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.horizontalScrollProperties;
			}
		}

		#endregion // HorizontalScrollProperties

		#region PreventDirtyOfControlElement

		/// <summary>
		/// Indicates whether to prevent the dirtying of the control element.
		/// </summary>
		internal bool PreventDirtyOfControlElement 
		{
			get
			{
				return this.preventDirtyOfControlElement;
			}
			set
			{
				this.preventDirtyOfControlElement = value;
			}
		}
		#endregion PreventDirtyOfControlElement

		#region ScrollBarLook

		/// <summary>
		/// Scrollbar Appearance Object
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraPanel_P_ScrollBarLook")]
		public ScrollBarLook ScrollBarLook
		{
			set
			{
				// Assigning the same instance does nothing. Assigning null drops the look, and the
				// next get allocates a new default one.
				if ( this.scrollBarLook == value )
					return;

				if ( this.scrollBarLook != null )
				{
					// HasScrollBarLook only tests the field for null, so inside this block it is
					// always true.
					if ( this.HasScrollBarLook )
						this.scrollBarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				}

				this.scrollBarLook = value;

				if ( this.scrollBarLook != null )
				{
					if ( this.HasScrollBarLook )
						this.scrollBarLook.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				
				// The client area is told about every change of look object so it can refresh its
				// scroll bars.
				this.ClientArea.OnScrollBarLookChanged();
				this.NotifyPropChange( PanelPropertyIds.ScrollBarLook );
			}
			get
			{
				if ( this.scrollBarLook == null )
				{
					// Reading the property allocates a look. Code that must not allocate uses
					// GetScrollBarLookIfAllocated or HasScrollBarLook instead.
					this.scrollBarLook = new ScrollBarLook( );
					
					//	Add listener for collection level changes
					if ( this.HasScrollBarLook )
						this.scrollBarLook.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					
					this.ClientArea.OnScrollBarLookChanged();
				}

				return this.scrollBarLook;
			}
		}

		internal bool HasScrollBarLook
		{
			get
			{
				return null != this.scrollBarLook;
			}
		}

		/// <summary>
		/// Indicates whether the scrollbar look shoudl be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeScrollBarLook()
		{
			// A look that was never allocated is not serialized.
			if ( null == this.scrollBarLook )
				return false;

			return this.scrollBarLook.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the scrollbar look to its default value.
		/// </summary>
		public void ResetScrollBarLook()
		{
			// This goes through the setter, which unhooks the old look and notifies the client
			// area.
			this.ScrollBarLook = null;
		}
        #endregion // ScrollBarLook
		
		#region VerticalScrollProperties

		/// <summary>
		/// Object for managing the vertical scroll proeprties.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public ScrollProperties VerticalScrollProperties
		{
			get
			{
				// Created on first access around the client area's vertical scroll object, and
				// hooked for change notifications at the same time.
				if ( null == this.verticalScrollProperties )
				{
					this.verticalScrollProperties = new ScrollProperties( this, this.ClientArea.VerticalScroll );
					this.verticalScrollProperties.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.verticalScrollProperties;
			}
		}

		#endregion // VerticalScrollProperties

        #region Internal/Private Properties/Methods

        #region AlwaysCreateHiddenControl

        /// <summary>
        /// Returns a value indicating whether a hidden control needs to be 
        /// provided even if the control is just loaded (can't be focused).
        /// </summary>
        protected internal virtual bool ShouldProvideHiddenControl
        {
            get { return false; }
        }

        #endregion // AlwaysCreateHiddenControl

        #region DirtyControlElement

        internal void DirtyControlElement()
        {
            // While PreventDirtyOfControlElement is set, dirty requests are dropped rather than
            // queued. The caller has to dirty the element again after clearing the flag.
            if ( this.preventDirtyOfControlElement )
                return;

            // There is nothing to dirty before the element exists. The getter creates a fresh one
            // later anyway.
            if ( null == this.controlElement || this.controlElement.Disposed )
                return;

            this.controlElement.DirtyChildElements();
            // The client area keeps its own element, so it is dirtied together with the panel's.
            this.ClientArea.DirtyControlElement();
        }

        #endregion // DirtyControlElement

        #region GetScrollBarLookIfAllocated

        internal ScrollBarLook GetScrollBarLookIfAllocated()
        {
            return this.scrollBarLook;
        }

        #endregion // GetScrollBarLookIfAllocated

        #region MainRole

        internal UIRole MainRole
        {
            get { return StyleUtils.GetRole( this, StyleUtils.Role.UltraPanel ); }
        }

        #endregion // MainRole

        #region ShouldDisplayCustomScrollbars

        internal bool ShouldDisplayCustomScrollbars
        {
            // Custom scroll bars are drawn only when the client area runs with full trust.
            get { return this.ClientArea.IsFullTrust; }
        }

        #endregion // ShouldDisplayCustomScrollbars

        #region SubObjectPropChangeHandler

        /// <summary>
        /// Returns the handler that is hooked into the sub objects' SubObjectPropChanged events.
        /// </summary>
        protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
        {
            get
            {
                // The delegate is cached, so the instance removed with -= is the one that was
                // added with +=.
                if ( null == this.subObjectPropChangeHandler )
                    this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler( this.OnSubObjectPropChange );

                return this.subObjectPropChangeHandler;
            }
        }

        #endregion // SubObjectPropChangeHandler

        #region PreventScrollingWithMouseWheel

        /// <summary>
		/// Returns whether to suppress mouse wheel scrolling for the control. Default implementation
		/// returns false.
		/// </summary>
		protected internal virtual bool PreventScrollingWithMouseWheel 
		{
			get { return false; }
		}

		#endregion // PreventScrollingWithMouseWheel
        
		#region SyncBackColor

		private void SyncBackColor()
		{
			// Determine the backcolor of this panel.
			// Refrain from using this.BackColor because it syncs the appearance
			// BackColor based on base.BackColor.
			//
            Color backColor = Infragistics.Win.Utilities.ResolveControlBackColor( 
				this.MainRole,
                StyleUtils.GetResolutionOrder( this ), 
				this.HasAppearance ? this.Appearance : null, 
				this.backColorInternal );

			// base.BackColor must also be kept in sync.
			//
			base.BackColor = backColor;
			
			this.ClientArea.InternalSetBackColor( backColor );
		}

		#endregion // SyncBackColor

		#endregion  // Internal/Private Properties/Metohods

        #region Private Methods

        #region AddContextMenuItem

		private static void AddContextMenuItem( Infragistics.Win.IGControls.IGContextMenu contextMenu,
			string caption, 
			EventHandler clickHandler )
		{
			Infragistics.Win.IGControls.IGMenuItem menuItem = new Infragistics.Win.IGControls.IGMenuItem( caption, clickHandler );
			// Separators are added directly as "-" items between groups.
			contextMenu.MenuItems.Add( menuItem );
		}

		#endregion // AddContextMenuItem

		#region ChangeScrollValue

		private static void ChangeScrollValue( ScrollProperties scrollProperties, int change )
		{
			// Line and page steps rely on SetScrollValue's clamp, so stepping past either end
			// stops at the limit.
			SetScrollValue( scrollProperties, scrollProperties.Value + change );
		}
		#endregion // ChangeScrollValue
		
		#region CreateClientArea

		private UltraPanelClientArea CreateClientArea( )
		{
			UltraPanelClientArea clientArea;

			try
			{
				// UnmanagedCode permission is asserted only where Utilities.CanAssert allows it.
				// If creating the unsafe client area raises SecurityException, a plain
				// UltraPanelClientArea is used instead.
				SecurityPermission unmanagedCodeSP = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
				if ( Utilities.CanAssert )
					unmanagedCodeSP.Assert( );

				clientArea = this.CreateClientAreaÚnsafe( );
			}
			catch ( SecurityException )
			{
				clientArea = new UltraPanelClientArea( this );
			}

			return clientArea;
		}

        /// <summary>
        /// NoInlining keeps the reference to UltraPanelClientAreaUnsafe in its own method. A
        /// security failure raised when that method is compiled or called therefore surfaces inside
        /// the try block of CreateClientArea.
        /// </summary>
        [ MethodImpl( MethodImplOptions.NoInlining ) ]
        private UltraPanelClientArea CreateClientAreaÚnsafe( )
		{
            return new UltraPanelClientAreaUnsafe( this );
		}

		#endregion // CreateClientArea

		#region DisposeContextMenu

		private void  DisposeContextMenu()
		{
			if ( this.contextMenu != null )
			{
				// Handlers are unhooked before Dispose so the disposed menu no longer references
				// this panel.
				this.contextMenu.Collapse -= new System.EventHandler(this.OnContextMenuCollapse);
				this.contextMenu.Popup    -= new System.EventHandler(this.OnContextMenuPopup);

				this.contextMenu.Dispose();
				this.contextMenu = null;
			}
		}
		#endregion // DisposeContextMenu

		#region InitializeContextMenu

		private void  InitializeContextMenu(Point location)
		{
			// Any earlier menu is released first, so at most one scroll menu exists at a time.
			this.DisposeContextMenu();

			Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement uie = this.ScrollBarElementFromPoint(location);
			// Outside a scroll bar no menu is built, and the client area's own context menu
			// applies.
			if (uie == null)
				return;

			this.contextMenu = new Infragistics.Win.IGControls.IGContextMenu();
			
			this.contextMenu.Collapse += new System.EventHandler(this.OnContextMenuCollapse);
			this.contextMenu.Popup    += new System.EventHandler(this.OnContextMenuPopup);

			this.contextMenu.Style    = Infragistics.Win.IGControls.MenuStyle.System;

			// base.ContextMenu is set because this class's ContextMenu property redirects to the
			// client area.
			base.ContextMenu = this.contextMenu;

			// Any scroll bar that isn't vertical is treated as horizontal.
			if ( uie is VeritcalScrollBarUIElement )
			{
				AddContextMenuItem( this.contextMenu, Shared.SR.GetString("UltraPanel_ContextMenuItem_V_ScrollHere"), new System.EventHandler( this.OnContextMenuItemScrollHereVClick ) );

				this.contextMenu.MenuItems.Add("-");

				AddContextMenuItem( this.contextMenu, Shared.SR.GetString("UltraPanel_ContextMenuItem_V_Top"), new System.EventHandler( this.OnContextMenuItemTopClick ) );
				AddContextMenuItem( this.contextMenu, Shared.SR.GetString("UltraPanel_ContextMenuItem_V_Bottom"), new System.EventHandler( this.OnContextMenuItemBottomClick ) );
				
				this.contextMenu.MenuItems.Add("-");

				AddContextMenuItem( this.contextMenu, Shared.SR.GetString("UltraPanel_ContextMenuItem_V_PageUp"), new System.EventHandler( this.OnContextMenuItemPageUpClick ) );
				AddContextMenuItem( this.contextMenu, Shared.SR.GetString("UltraPanel_ContextMenuItem_V_PageDown"), new System.EventHandler( this.OnContextMenuItemPageDownClick ) );
				
				this.contextMenu.MenuItems.Add("-");

				AddContextMenuItem( this.contextMenu, Shared.SR.GetString("UltraPanel_ContextMenuItem_V_ScrollUp"), new System.EventHandler( this.OnContextMenuItemScrollUpClick ) );
				AddContextMenuItem( this.contextMenu, Shared.SR.GetString("UltraPanel_ContextMenuItem_V_ScrollDown"), new System.EventHandler( this.OnContextMenuItemScrollDownClick ) );
			}
			else
			{
				AddContextMenuItem( this.contextMenu, Shared.SR.GetString("UltraPanel_ContextMenuItem_H_ScrollHere"), new System.EventHandler( this.OnContextMenuItemScrollHereHClick ) );
				
				this.contextMenu.MenuItems.Add("-");

				AddContextMenuItem( this.contextMenu, Shared.SR.GetString("UltraPanel_ContextMenuItem_H_LeftEdge"), new System.EventHandler( this.OnContextMenuItemLeftEdgeClick ) );
				AddContextMenuItem( this.contextMenu, Shared.SR.GetString("UltraPanel_ContextMenuItem_H_RightEdge"), new System.EventHandler( this.OnContextMenuItemRightEdgeClick ) );
				
				this.contextMenu.MenuItems.Add("-");

				AddContextMenuItem( this.contextMenu, Shared.SR.GetString("UltraPanel_ContextMenuItem_H_PageLeft"), new System.EventHandler( this.OnContextMenuItemPageLeftClick ) );
				AddContextMenuItem( this.contextMenu, Shared.SR.GetString("UltraPanel_ContextMenuItem_H_PageRight"), new System.EventHandler( this.OnContextMenuItemPageRightClick ) );
				
				this.contextMenu.MenuItems.Add("-");

				AddContextMenuItem( this.contextMenu, Shared.SR.GetString("UltraPanel_ContextMenuItem_H_ScrollLeft"), new System.EventHandler( this.OnContextMenuItemScrollLeftClick ) );
				AddContextMenuItem( this.contextMenu, Shared.SR.GetString("UltraPanel_ContextMenuItem_H_ScrollRight"), new System.EventHandler( this.OnContextMenuItemScrollRightClick ) );
			}
		}

		#endregion // InitializeContextMenu

        #region OnAppStyleChanged
		
        internal void OnAppStyleChanged()
		{
			// The cached resolved values are cleared first, so the back color and element rebuild
			// see the new style.
			StyleUtils.DirtyCachedPropertyVals( this );
			this.SyncBackColor();
			this.DirtyControlElement();
		}

        #endregion //OnAppStyleChanged

		#region OnContextMenuCollapse

		private void  OnContextMenuCollapse(object sender, System.EventArgs e)
		{
			// The scroll menu is detached after it closes, so a later right click elsewhere does
			// not show it.
			base.ContextMenu = null;
		}
		#endregion // OnContextMenuCollapse

		#region OnContextMenuPopup

		private void  OnContextMenuPopup(object sender, System.EventArgs e)
		{
			Point mousePosition = this.PointToClient(System.Windows.Forms.Control.MousePosition);

			// The position is recorded here for the Scroll Here commands to use.
			this.lastMouseUpLocation	  = mousePosition;

			Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement uie = this.ScrollBarElementFromPoint( mousePosition );
			// If the pointer is no longer over a scroll bar when the menu pops up, the menu is
			// detached and disposed.
			if (uie == null)
			{
				base.ContextMenu = null;
				this.DisposeContextMenu();
			}
		}
		#endregion // OnContextMenuPopup

		#region OnContextMenuItemBottomClick

		private void  OnContextMenuItemBottomClick(object sender, System.EventArgs e)
		{
			this.VerticalScrollProperties.Value = this.VerticalScrollProperties.Maximum;
		}
		#endregion // OnContextMenuItemBottomClick

		#region OnContextMenuItemLeftEdgeClick

		private void  OnContextMenuItemLeftEdgeClick(object sender, System.EventArgs e)
		{
			this.HorizontalScrollProperties.Value = this.HorizontalScrollProperties.Minimum;
		}
		#endregion // OnContextMenuItemLeftEdgeClick

		#region OnContextMenuItemPageDownClick

		private void  OnContextMenuItemPageDownClick(object sender, System.EventArgs e)
		{
			ChangeScrollValue( this.VerticalScrollProperties, this.VerticalScrollProperties.LargeChange );
		}
		#endregion // OnContextMenuItemPageDownClick

		#region OnContextMenuItemPageLeftClick

		private void  OnContextMenuItemPageLeftClick(object sender, System.EventArgs e)
		{
			ChangeScrollValue( this.HorizontalScrollProperties, -this.HorizontalScrollProperties.LargeChange );
		}
		#endregion // OnContextMenuItemPageLeftClick

		#region OnContextMenuItemPageRightClick

		private void  OnContextMenuItemPageRightClick(object sender, System.EventArgs e)
		{
			ChangeScrollValue( this.HorizontalScrollProperties, this.HorizontalScrollProperties.LargeChange );
		}
		#endregion // OnContextMenuItemPageRightClick

		#region OnContextMenuItemPageUpClick

		private void  OnContextMenuItemPageUpClick(object sender, System.EventArgs e)
		{
			ChangeScrollValue( this.VerticalScrollProperties, -this.VerticalScrollProperties.LargeChange );
		}
		#endregion // OnContextMenuItemPageUpClick

		#region OnContextMenuItemRightEdgeClick

		private void  OnContextMenuItemRightEdgeClick(object sender, System.EventArgs e)
		{
			this.HorizontalScrollProperties.Value = this.HorizontalScrollProperties.Maximum;
		}
		#endregion // OnContextMenuItemRightEdgeClick

		#region OnContextMenuItemScrollDownClick

		private void  OnContextMenuItemScrollDownClick(object sender, System.EventArgs e)
		{
			ChangeScrollValue( this.VerticalScrollProperties, this.VerticalScrollProperties.SmallChange );
		}
		#endregion // OnContextMenuItemScrollDownClick

		#region OnContextMenuItemScrollLeftClick

		private void  OnContextMenuItemScrollLeftClick(object sender, System.EventArgs e)
		{
			ChangeScrollValue( this.HorizontalScrollProperties, -this.HorizontalScrollProperties.SmallChange );
		}
		#endregion // OnContextMenuItemScrollLeftClick

		#region OnContextMenuItemScrollHereHClick

		private void  OnContextMenuItemScrollHereHClick(object sender, System.EventArgs e)
		{
            // The scroll bar, track or thumb may not exist at click time, for example after a
            // layout change. In that case the command does nothing.
            UIElement elem = this.ControlUIElement.GetDescendant(typeof(HorizontalScrollBarUIElement));
			if ( elem == null )
				return;

			UIElement trackElem = elem.GetDescendant( typeof( ScrollTrackUIElement ) );
			UIElement thumbElem = elem.GetDescendant( typeof( ScrollThumbUIElement ) );

			if ( trackElem == null || thumbElem == null )
				return;

			Rectangle bounds = trackElem.Rect;

			// lastMouseUpLocation was recorded when the menu popped up. The offset is measured
			// from the left edge of the track.
			int newRelativePosition = this.lastMouseUpLocation.X - bounds.X;

			ScrollToRelativePosition( this.HorizontalScrollProperties, newRelativePosition
				, bounds.Width, thumbElem.Rect.Width );
		}
		#endregion // OnContextMenuItemScrollHereHClick

		#region OnContextMenuItemScrollHereVClick

		private void  OnContextMenuItemScrollHereVClick(object sender, System.EventArgs e)
		{
			UIElement elem = this.ControlUIElement.GetDescendant(typeof(VeritcalScrollBarUIElement));

			if (elem == null)
				return;

			UIElement trackElem = elem.GetDescendant( typeof( ScrollTrackUIElement ) );
			UIElement thumbElem = elem.GetDescendant( typeof( ScrollThumbUIElement ) );

			if ( trackElem == null || thumbElem == null )
				return;

			Rectangle bounds = trackElem.Rect;

			// The vertical offset is measured from the top edge of the track, using the position
			// recorded at popup.
			int newRelativePosition = this.lastMouseUpLocation.Y - bounds.Y;

			ScrollToRelativePosition( this.VerticalScrollProperties, newRelativePosition
				, bounds.Height, thumbElem.Rect.Height );
		}
		#endregion // OnContextMenuItemScrollHereVClick

		#region OnContextMenuItemScrollRightClick

		private void  OnContextMenuItemScrollRightClick(object sender, System.EventArgs e)
		{
			ChangeScrollValue( this.HorizontalScrollProperties, this.HorizontalScrollProperties.SmallChange );
		}
		#endregion // OnContextMenuItemScrollRightClick

		#region OnContextMenuItemScrollUpClick

		private void  OnContextMenuItemScrollUpClick(object sender, System.EventArgs e)
		{
			ChangeScrollValue( this.VerticalScrollProperties, -this.VerticalScrollProperties.SmallChange );
		}
		#endregion // OnContextMenuItemScrollUpClick

		#region OnContextMenuItemTopClick

		private void  OnContextMenuItemTopClick(object sender, System.EventArgs e)
		{
			this.VerticalScrollProperties.Value = this.VerticalScrollProperties.Minimum;
		}
		#endregion // OnContextMenuItemTopClick

		#region ResolveApperance

		/// <summary>
        /// Resolves the defaults of the UltraPanel's appearance properties that
        /// are still unresolved.
		/// </summary>
		/// <param name="appearanceData">appearanceData structure to initialize.</param>
		/// <param name="requestedProps">Bit field specifying the properties we want to retrieve values for.</param>
		private void ResolveAppearanceDefaults(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps )
		{
			// Each default fills a property only while it is still requested, then clears its flag
			// so later resolution leaves it alone.
			if ( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor )
			{
				// Resolve to the BackColor of the control.
				//
				appearanceData.BackColor = this.BackColor;
                requestedProps &= ~AppearancePropFlags.BackColor;
			}

            if ( ( requestedProps & AppearancePropFlags.BackGradientAlignment ) == AppearancePropFlags.BackGradientAlignment )
			{
				appearanceData.BackGradientAlignment = GradientAlignment.Element;

                requestedProps &= ~AppearancePropFlags.BackGradientAlignment;
			}

			if ( ( requestedProps & AppearancePropFlags.ImageBackgroundOrigin ) == AppearancePropFlags.ImageBackgroundOrigin )
			{
                appearanceData.ImageBackgroundOrigin = ImageBackgroundOrigin.Relative;
                requestedProps &= ~AppearancePropFlags.ImageBackgroundOrigin;
            }
		}
		#endregion // ResolveApperance

		#region ScrollBarElementFromPoint

		private Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement ScrollBarElementFromPoint( Point location )
		{
			UIElement uie = this.ControlUIElement.ElementFromPoint( location );

			if ( null == uie )
				return null;

			// A hit on a thumb, arrow or track is resolved to its owning scroll bar element.
			// Anything else gives null.
			return uie.GetAncestor(typeof(Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement)) as Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement;
		}
		#endregion // ScrollBarElementFromPoint

		#region ScrollToRelativePosition

		private void ScrollToRelativePosition( 
			ScrollProperties scrollProperties,
			int newRelativePosition, 
			int trackRelativeExtent,
			int thumbRelativeExtent )
		{
			// This maps a pixel offset in the track to a scroll value. Example: Minimum 0, Maximum
			// 1000, track 200 px, thumb 40 px, click 120 px into the track. That gives 5 per pixel
			// and an adjusted position of 120 - 20 = 100, so the new value is 500.
			int scrollRange = scrollProperties.Maximum - scrollProperties.Minimum;

			float amountPerPixel = (float) scrollRange / trackRelativeExtent;

			// Half the thumb extent is subtracted so the thumb ends up centred on the clicked
			// point rather than starting at it.
			int adjustedpos = newRelativePosition - thumbRelativeExtent / 2;

			// The float product is truncated toward zero. SetScrollValue then clamps it into
			// range.
			int newValue = (int)( amountPerPixel * adjustedpos );

			SetScrollValue( scrollProperties, newValue );
		}
		#endregion // ScrollToRelativePosition

		#region SetScrollValue

		private static void SetScrollValue( ScrollProperties scrollProperties, int value )
		{
			// The value is clamped to [Minimum, Maximum] before it is assigned. With a range of
			// 0..1000, 1200 becomes 1000 and -30 becomes 0.
			value = Math.Max( scrollProperties.Minimum, Math.Min( value, scrollProperties.Maximum  ) );

			scrollProperties.Value = value;
		}

		#endregion // SetScrollValue
        
		#endregion  // Private Methods

		#region Nested UltraPanelControlCollection class

		/// <summary>
		/// This collection holds only the client area. Every public change throws
		/// InvalidOperationException, so child controls must be added to ClientArea.Controls
		/// instead.
		/// </summary>
		private class UltraPanelControlCollection : ControlCollection
		{
			private UltraPanel owner;

			public UltraPanelControlCollection( UltraPanel owner ) : base( owner )
			{
				this.owner = owner;
			}

			/// <summary>
			/// This is the only way to add a control. It is used for the client area in the
			/// constructor.
			/// </summary>
			internal void InternalAdd( Control control )
			{
				base.Add ( control );
			}

			public override void Add(Control value)
			{
				throw new InvalidOperationException( Shared.SR.GetString("UltraPanel_InvalidOperationException_CannotModifyControls") );
			}

			public override void AddRange(Control[] controls)
			{
				throw new InvalidOperationException( Shared.SR.GetString("UltraPanel_InvalidOperationException_CannotModifyControls") );
			}

			public override void Clear()
			{
				throw new InvalidOperationException( Shared.SR.GetString("UltraPanel_InvalidOperationException_CannotModifyControls") );
			}

			public override void Remove(Control value)
			{
				throw new InvalidOperationException( Shared.SR.GetString("UltraPanel_InvalidOperationException_CannotModifyControls") );
			}

			public override void RemoveByKey(string key)
			{
				throw new InvalidOperationException( Shared.SR.GetString("UltraPanel_InvalidOperationException_CannotModifyControls") );
			}

			public override void SetChildIndex(Control child, int newIndex)
			{
				throw new InvalidOperationException( Shared.SR.GetString("UltraPanel_InvalidOperationException_CannotModifyControls") );
			}

			/// <summary>
			/// Designers and callers treat the collection as read-only, matching the throwing
			/// members.
			/// </summary>
			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
			}
		}

		#endregion

        #region UltraPanelRole

        /// <summary>
        /// AppearanceRole object for UltraPanel
        /// </summary>
        protected internal class UltraPanelRole : UltraControlRole
        {
            private string[] cachedRoleNames;

            /// <summary>
            /// Initializes a new <b>UltraPanelRole</b>.
            /// </summary>
            /// <param name="control">The panel associated with this role.</param>
            public UltraPanelRole(UltraPanel control)
                : base(control, StyleUtils.GetComponentName(StyleUtils.ComponentType.UltraPanel))
            {
                this.PropertiesCacheCount = 26;
            }

            /// <summary>
            /// Returns the sorted role names used for caching.
            /// </summary>
            /// <returns></returns>
            protected override string[] GetRoleNames()
            {
                // The sorted names are fetched once per role and then reused.
                if (null == this.cachedRoleNames)
                    this.cachedRoleNames = StyleUtils.GetSortedRoleNamesForCaching();

                return this.cachedRoleNames;
            }

			/// <summary>
			/// Called when the application style has changed.
			/// </summary>
			protected override void OnStyleChanged()
			{
				// The role may be attached to a component that isn't an UltraPanel. Style changes
				// are then ignored.
				UltraPanel panel = this.Component as UltraPanel;

				if (panel == null)
					return;

				panel.OnAppStyleChanged();
			}
		}
        #endregion //UltraPanelRole

    }
}

#endregion UltraPanel Class
