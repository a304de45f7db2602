using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;
namespace Infragistics.Win.Misc
{
    /// <summary>
    /// A component that has a default click operation, and a drop-down popup operation.
    /// </summary>
    [ LicenseProvider( typeof( Infragistics.Shared.UltraLicenseProvider ) )]	
	[DefaultProperty("PopupItem")]
	[DefaultEvent("Click")]
	[ToolboxBitmap(typeof(ControlBase), "ToolboxBitmaps.CLR2.UltraDropDownButton.png")]
	[Designer("Infragistics.Win.Misc.Design.UltraDropDownButtonDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
	[LocalizedDescription("LD_UltraDropDownButton")]
    public class UltraDropDownButton : UltraButtonBase, IUltraLicensedComponent
	{
		#region Private Members

		// the width of the split button
		internal const int SplitButtonWidthDefault = 13;


		/// <summary>
		/// A provider that can return popup items.
		/// </summary>
		private IPopupItemProvider	popupProvider;

		/// <summary>
		/// A key provided to the provider to return a popup item.
		/// </summary>
		private string				popupItemKey;

		/// <summary>
		/// The desired popupitem.
		/// </summary>
		private IPopupItem			popupItem;

		/// <summary>
		/// The currently shown popup item.
		/// </summary>
		private IPopupItem			currentPopupItem;

		// UltraLicense instance for this instance of the button
		private UltraLicense license;

		/// <summary>
		/// Created lazily by the PopupInfo property on the first drop-down and then reused for
		/// every later one.
		/// </summary>
		private PopupInfo popupInfo;

		// DropDownButtonControlUIElement is the perma UIElement of the button.
		// It is created in the ControlUIElement getter.
		//
		DropDownButtonControlUIElement controlElement = null;

		/// <summary>
		/// Used both as the designer default attribute value; the field itself starts at the enum's
		/// zero value, so the two agree only if SplitButton is that zero value.
		/// </summary>
		private const SplitButtonDisplayStyle StyleDefault = SplitButtonDisplayStyle.SplitButton;

		private SplitButtonDisplayStyle style;

		/// <summary>
		/// Default defers to the system menu alignment; see RightAlignPopupResolved.
		/// </summary>
		private DefaultableBoolean rightAlignPopup;

		#endregion

		#region Constructors / Destructors

		/// <summary>
		/// Initializes a new <see cref="UltraDropDownButton"/>.
		/// </summary>
		public UltraDropDownButton( ) : base( )
		{
			// Runs before any other member is touched so the license is held for the whole life of
			// the button.
			this.license = Utilities.ValidateLicense( typeof( UltraDropDownButton ), this );
		}

		#endregion Constructors / Destructors

		#region Overrides

		#region OnMnemonicPressed

		internal override void OnMnemonicPressed()
		{
			// With no split part there is no default click action to run, so a mnemonic opens the
			// popup directly instead of clicking.
			if (this.Style == SplitButtonDisplayStyle.DropDownButtonOnly)
			{
				// If the style is drop down then do the drop down button's drop down, otherwise
				// the split button will do the drop down during the PerformClick
				this.DropDown();
			}
			else{
				PerformClick();
			}
		}

		#endregion OnMnemonicPressed

		#region ControlUIElement

		/// <summary>
		/// Returns the instance of a <see cref="ControlUIElement"/> used to display the component.
		/// </summary>
        /// <value>Returns the instance of a <see cref="ControlUIElement"/> used to display the component.</value>
		/// <remarks>
		/// <para class="body">This property used internally by the component to maintain the <see cref="ControlUIElement"/>.</para>
		/// </remarks>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				// Create a DropDownButtonControlUIElement as the perma control UI element
				// associated with this button.
				//
				if ( null == this.controlElement || this.controlElement.Disposed )
				{
					// Rebuilt whenever the previous element was disposed, so callers never receive
					// a disposed element and a new one replaces it after disposal.
					this.controlElement = new DropDownButtonControlUIElement( this );
				}
	
				return this.controlElement;
			}
		}

		#endregion ControlUIElement

		#region Style

		/// <summary>
		/// Style of the <see cref="UltraDropDownButton"/>.
		/// </summary>
		[ DefaultValue( StyleDefault ) ]
		[ LocalizedCategory( "LC_Appearance" ) ]
		[ LocalizedDescription("LD_UltraDropDownButton_P_Style")]
		public SplitButtonDisplayStyle Style
		{
			get
			{
				return this.style;
			}
			set 
			{
				if ( value != this.style )
				{
					// The check sits inside the change test, so setting an undefined value equal
					// to the current one is silently ignored instead of throwing.
					if ( ! Enum.IsDefined( typeof(SplitButtonDisplayStyle), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( SR.GetString("LE__Exception_2"), (int)value, typeof( SplitButtonDisplayStyle )  );

					this.style = value;

					// The split and drop-down parts differ by style, so the child elements must be
					// rebuilt before the next paint.
					this.ControlUIElement.DirtyChildElements( );
					
					this.NotifyPropChange( DropDownButtonPropertyIds.Style );
					
					// Reorder tells screen readers the child list changed, since GetChildCount
					// returns 1 or 2 depending on the style.
					this.AccessibilityNotifyClientsInternal( AccessibleEvents.Reorder, -1 );
				}
			}
		}

		internal bool IsDesignMode
		{
			get 
			{
				return this.DesignMode;
			}
		}

		#endregion Style

		#region PopupItemProvider

		/// <summary>
		/// A provider that will return popupitems.
		/// </summary>
		/// <seealso cref="PopupItemKey"/>
		[ DefaultValue( null ) ]
		[ Browsable( false ) ]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public IPopupItemProvider PopupItemProvider
		{
			get { return this.popupProvider; }
			set { this.popupProvider = value; }
		}

		#endregion PopupItemProvider

		#region PopupItemKey

		/// <summary>
		/// A key given to the provider to return the correct popup item.
		/// </summary>
		/// <seealso cref="PopupItemProvider"/>
		[ DefaultValue( null ) ]
		[ Browsable( false ) ]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string PopupItemKey
		{
			get { return this.popupItemKey; }
			set { this.popupItemKey = value; }
		}

		#endregion PopupItemKey

		#region PopupItem

		/// <summary>
		/// Returns or sets the <see cref="IPopupItem"/> that is displayed when the button drop-down operation executes.
		/// </summary>
		[LocalizedDescription("LD_UltraDropDownButton_P_PopupItem")]
		[LocalizedCategory("LC_Behavior")]
		public IPopupItem PopupItem
		{
			get { return this.popupItem; }
			set {
				if ( this.popupItem == value )
					return;

				this.popupItem = value;

				this.NotifyPropChange( DropDownButtonPropertyIds.PopupItem );
			}
		}

		#endregion PopupItem

		#region IsDroppedDown

		/// <summary>
		/// Returns true if a <see cref="PopupItem"/> is displayed.
		/// </summary>
		[Browsable( false ) ]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool IsDroppedDown
		{
			get {
				// Only a shown popup sets currentPopupItem; it is cleared on close or when Show
				// leaves it undisplayed, so this tracks what is on screen, not whether PopupItem
				// is set.
				return null != this.currentPopupItem;
			}
		}

		#endregion IsDroppedDown

		#region PopupInfo

		private PopupInfo PopupInfo
		{
			get
			{
				if ( null == this.popupInfo )
					this.popupInfo = new PopupInfo( this );

				return this.popupInfo;
			}
		}

		#endregion PopupInfo

		#region DefaultSize

		#region HasSplitDropDownButton

		internal bool HasSplitDropDownButton
		{
			get
			{
				// Only SplitButton has a separate clickable part; the spacebar press and release
				// logic depends on this.
				return SplitButtonDisplayStyle.SplitButton == this.style;
			}
		}

		#endregion // HasSplitDropDownButton

		/// <summary>
		/// Overrides the parent's implementation. Returns the size of the control as created by the UI delegate.
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				return new Size( 144, 28 );
			}
		}

		#endregion DefaultSize

		#region RightAlignPopup

		#region RightAlignPopupResolved

		/// <summary>
		/// Gets the resolved value of the <see cref="RightAlignPopup"/> property.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool RightAlignPopupResolved
		{
			get
			{
				switch (this.rightAlignPopup)
				{
					case DefaultableBoolean.Default:
						// Default follows the user's Windows menu-alignment setting.
						return SystemInformation.RightAlignedMenus;
					case DefaultableBoolean.True:
						return true;
					case DefaultableBoolean.False: 
						return false;
						
				}
				// Reached only for values outside the enum, which the setter rejects; treated like
				// Default.
				return SystemInformation.RightAlignedMenus;
			}
		}
	
		#endregion // RightAlignPopupResolved

		/// <summary>
		/// Gets or sets the value indicating whether the popup will be right-aligned with the ultraDropDownButton.
		/// </summary>
		[DefaultValue(DefaultableBoolean.Default)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraDropDownButton_P_RightAlignPopup")]
		public DefaultableBoolean RightAlignPopup
		{
			get
			{
				return this.rightAlignPopup;
			}
			set
			{
				if (value != this.rightAlignPopup)
				{
					if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
						throw new System.ComponentModel.InvalidEnumArgumentException(SR.GetString("LE__Exception_2"), (int)value, typeof(DefaultableBoolean));

					this.rightAlignPopup = value;

					this.NotifyPropChange(DropDownButtonPropertyIds.RightAlignPopup);

				}
			}
		}

		#endregion RightAlignPopup

		#region CalculatePreferredSize

		/// <summary>
		/// Calculates the preferred size based on the proposed size.
		/// </summary>
		/// <param name="proposedSize">The total size that is available for the element to occupy including any margins. If we return a size
		/// that is larger than the proposed size, then the actual element that's being measured will become clipped.</param>
		protected override Size CalculatePreferredSize(Size proposedSize)
		{
			// The split button strip is removed before the base measures content and added back
			// after, so a proposed width of 144 measures content in 131 and the result gains 13
			// again.
			proposedSize.Width -= UltraDropDownButton.SplitButtonWidthDefault;

			Size size = base.CalculatePreferredSize(proposedSize);

			size.Width += UltraDropDownButton.SplitButtonWidthDefault;

			return size;
		}

		#endregion // CalculatePreferredSize

		#region CalculateWidthAvailable

		/// <summary>
		/// Calculates the width available for the text element.
		/// </summary>
		protected override int CalculateWidthAvailable(int width)
		{
			width = base.CalculateWidthAvailable(width);

			// Text may not run under the split button strip, so its width comes off whatever the
			// base allows.
			width -= UltraDropDownButton.SplitButtonWidthDefault;

			return width;
		}
		#endregion // CalculateWidthAvailable

		#region ButtonKeyDown

		/// <summary>
		/// Provides keyboard support e.g. the down arrow drops down the popup, the spacebar presses
		/// the split button and escape closes the popup.
		/// </summary>
		/// <param name="e">Fully configured <see cref="KeyEventArgs"/></param>
		protected override void ButtonKeyDown( KeyEventArgs e )
		{
			if ( ! e.Handled )
			{
				// A second Down while the popup is open does nothing, so it never reopens or
				// toggles.
				if ( e.KeyData == Keys.Down && ! this.IsDroppedDown )
				{
					this.DropDown();				
				}
				else if ( e.KeyData == Keys.Space && this.HasSplitDropDownButton )
				{
					SplitButtonUIElement splitButtonUIElement = this.ControlUIElement.GetDescendant( typeof( SplitButtonUIElement )) as SplitButtonUIElement;
					// When the mouse already holds capture on the split button, the mouse drives
					// its state and the key must not override it.
					if ( null != splitButtonUIElement && this.ControlUIElement.ElementWithMouseCapture != splitButtonUIElement )
					{
						if ( ! splitButtonUIElement.IsMouseDown )
							splitButtonUIElement.DirtyChildElements( true );
						splitButtonUIElement.ButtonState = UIElementButtonState.MouseDownAndOver;
					}
				}
				else if ( e.KeyData == Keys.Escape && this.IsDroppedDown )
				{
					this.CloseUp( );
				}
			}

			// send it to the base class's ButtonKeyDown
			base.ButtonKeyDown( e );
		}

		#endregion ButtonKeyDown

		#region ButtonKeyUp

		/// <summary>
		/// Provides keyboard support e.g. releasing the spacebar on the split button.
		/// </summary>
		/// <param name="e">Fully configured <see cref="KeyEventArgs"/></param>
		protected override void ButtonKeyUp( KeyEventArgs e )
		{
			if ( e.KeyData == Keys.Space )
			{
				SplitButtonUIElement splitButtonUIElement = this.ControlUIElement.GetDescendant( typeof( SplitButtonUIElement )) as SplitButtonUIElement;
				if ( null != splitButtonUIElement && this.ControlUIElement.ElementWithMouseCapture != splitButtonUIElement )
				{
					if ( ! splitButtonUIElement.IsMouseDown )
						splitButtonUIElement.DirtyChildElements( true );

					// Undoes the pressed look set on Space key down.
					splitButtonUIElement.Reset( );
				}

				// The click fires on key release, not key press, matching standard button
				// behaviour; a handled key or a drop-down-only style skips it.
				if ( ! e.Handled && this.HasSplitDropDownButton )
					this.PerformClick();

				this.ControlUIElement.DirtyChildElements( true );
			}
			
			// send it to the base class's ButtonKeyUp
			base.ButtonKeyUp( e );
		}

		#endregion ButtonKeyUp

		#endregion // Overrides

		#region Operations

		#region OnPopupProviderClosed

		/// <summary>
		/// Responds to popup resource being closed.
		/// </summary>
		/// <param name="sender">Object that would have called OnClosed</param>
		/// <param name="e">Should be <see cref="EventArgs.Empty"/></param>
		private void OnPopupProviderClosed( object sender, EventArgs e )
		{
			// Unhooks first so a popup item reused later does not call this handler twice.
			if (this.currentPopupItem != null)
			currentPopupItem.Closed -= new EventHandler( OnPopupProviderClosed );
			
			this.currentPopupItem = null;

			// The AppStyling will render 3d borders differently based
			// on whether the drop down is popped up.
			//
			this.ControlUIElement.DirtyChildElements( true );

			// Raised only after currentPopupItem is cleared, so handlers already see IsDroppedDown
			// as false.
			this.OnClosedUp( EventArgs.Empty );
		}

		#endregion OnPopupProviderClosed

		#region DropDown

		/// <summary>
		/// Opens the <see cref="PopupItem"/> of the button.
		/// </summary>
		/// <seealso cref="PopupItem"/>
		public virtual void DropDown( )
		{
			// Drops down only once; a repeated call while open is ignored.
			if ( this.IsDroppedDown )
				return;

			if ( IsDisposed || Disposing )
				return;


			System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
			// Handlers may cancel through e.Cancel before any popup item is looked up or shown.
			this.OnDroppingDown( e );

			if ( e.Cancel )
				return;

			IPopupItem popupItem = this.PopupItem;

			// An explicit PopupItem wins; the provider is asked only when none is set.
			if (popupItem == null && null != this.PopupItemProvider )
				popupItem = this.PopupItemProvider.GetPopupItem( this.PopupItemKey );
				

			if (popupItem == null)
				return;


			this.currentPopupItem = popupItem;
			// Hooked before Show so a popup that closes during Show still clears the state.
			currentPopupItem.Closed += new EventHandler( OnPopupProviderClosed );

			this.PopupInfo.AlignRight = this.RightAlignPopupResolved;
			// Right alignment anchors the popup at the bottom-right corner, otherwise at the
			// bottom-left, both in screen coordinates.
			if ( this.PopupInfo.AlignRight )
				this.PopupInfo.PreferredLocation = this.PointToScreen( new Point( this.Width, this.Height ) );
			else
				this.PopupInfo.PreferredLocation = this.PointToScreen( new Point( 0, this.Height ) ); 

			// The button's own area is handed over as the region the popup should keep clear of.
			this.PopupInfo.ExclusionRect = this.RectangleToScreen( this.DisplayRectangle );
			this.PopupInfo.SourceControl = this;
			this.currentPopupItem.Show( this.PopupInfo );

			// Show may not display the item, or the Closed handler may already have cleared it
			// during Show; either way the button must not stay marked as dropped down.
			if ( null != this.currentPopupItem && ! this.currentPopupItem.IsDisplayed )
			{
				this.currentPopupItem.Closed -= new EventHandler( OnPopupProviderClosed );

				this.currentPopupItem = null;
			}

			// The AppStyling will render 3d borders differently based
			// on whether the drop down is popped up.
			//
			this.ControlUIElement.DirtyChildElements( true );
		}

		#endregion DropDown

		#region CloseUp

		/// <summary>
		/// Closes the <see cref="PopupItem"/> if it is displayed.
		/// </summary>
		public virtual void CloseUp( )
		{
			if ( ! this.IsDroppedDown )
				return;

			// Clearing state happens in OnPopupProviderClosed when the item raises Closed, not
			// here.
			if ( null != this.currentPopupItem )
				this.currentPopupItem.Close( );
		}

		#endregion CloseUp

		#region InvokeClick(internal)

		internal void InvokeClick( )
		{
			this.OnClick( EventArgs.Empty );
		}

		#endregion InvokeClick

		#region IsInputKey

		/// <summary>
		/// Treats the down arrow as an input key so that it can drop down the popup.
		/// </summary>
		/// <param name="keyData">The key to check.</param>
		/// <returns>True if the key is an input key.</returns>
		protected override bool IsInputKey( Keys keyData )
		{
			// A bit test, so Down with modifier keys also counts as an input key.
			if ( ( keyData & Keys.Down ) == Keys.Down )
				return true;

			return base.IsInputKey( keyData );
		}

		#endregion IsInputKey

		#region OnLeave

		/// <summary>
		/// Closes the popup when the control loses focus.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnLeave( EventArgs e )
		{
			// Prevents the popup from staying open after focus moves to another control.
			if ( this.IsDroppedDown )
				this.CloseUp( );

			base.OnLeave( e );
		}

		#endregion OnLeave

		#region CreateComponentRole

		/// <summary>
		/// Creates the component role used for application styling.
		/// </summary>
		/// <returns>The component role of the button.</returns>
		protected override ComponentRole CreateComponentRole( )
		{
			return new MiscControlRole( this, StyleUtils.ComponentType.UltraDropDownButton );
		}

		#endregion CreateComponentRole

		#endregion

		#region Events

		#region DroppingDown

		private static readonly object EventDroppingDown = new object();

		/// <summary>
		/// Occurs just before a <see cref="PopupItem"/> is displayed.
		/// </summary>
		[LocalizedDescription("LD_UltraDropDownButton_E_DroppingDown")]
		[LocalizedCategory("LC_Action")]
		public event CancelEventHandler DroppingDown
		{
			add{
				this.Events.AddHandler( EventDroppingDown, value );
			}
			remove{
				this.Events.RemoveHandler( EventDroppingDown, value );
			}
		}

		#endregion DroppingDown

		#region ClosedUp

		private static readonly object EventClosedUp = new object();

		/// <summary>
		/// Occurs after a <see cref="PopupItem"/> has been closed.
		/// </summary>
		[LocalizedDescription("LD_UltraDropDownButton_E_ClosedUp")]
		[LocalizedCategory("LC_Action")]
		public event EventHandler ClosedUp
		{
			add{
				this.Events.AddHandler( EventClosedUp, value );
			}
			remove{
				this.Events.RemoveHandler( EventClosedUp, value );
			}
		}

		#endregion ClosedUp

		#region Raise

		/// <summary>
		/// Raises the <see cref="DroppingDown"/> event.
		/// </summary>
		/// <param name="e">A <see cref="System.ComponentModel.CancelEventArgs"/> that contains the event data.</param>
		protected virtual void OnDroppingDown( System.ComponentModel.CancelEventArgs e )
		{
			System.ComponentModel.CancelEventHandler eDroppingDown = (System.ComponentModel.CancelEventHandler)this.Events[EventDroppingDown];
			
			if (eDroppingDown != null)
				eDroppingDown(this, e );
		}

		/// <summary>
		/// Raises the <see cref="ClosedUp"/> event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnClosedUp( EventArgs e )
		{
			EventHandler eClosedUp = (EventHandler)this.Events[EventClosedUp];
		
			if (eClosedUp != null)
				eClosedUp(this, e);
		}

		#endregion Raise

		#endregion Events

		#region IUltraLicensedComponent

		/// <summary>
		/// About dialog box
		/// </summary>
		[DesignOnly( true )]
        [Infragistics.Shared.LocalizedDescription("LD_UltraDropDownButton_P_About")]
        [Infragistics.Shared.LocalizedCategory("LC_Design")]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[ParenthesizePropertyName( true )]
		[Editor(typeof( AboutDialogEditor ), typeof(System.Drawing.Design.UITypeEditor))]
		[MergableProperty(false)]
		public object About
		{
			get { return null; }
		}

		// The UltraLicenseProvider will update this reference when the designer
		// requests the component's license. No other code should ever change
		// this License.
		/// <summary>
		/// UltraLicense instance
		/// </summary>
		Infragistics.Shared.UltraLicense IUltraLicensedComponent.License 
		{
			get
			{
				return this.license;
			}
		}

		#endregion

		#region AccessibilityNotifyClientsInternal

		// made this method for internal usage. the AccessibilityNotifyClients(with the non-overloaded signature)
		// method calls GenerateChildCollectionIfNeeded and we don't want that for all events.
		//
		/// <summary>
		/// Provided for internal infragistics uses, allows you to raise the AccessibilityNotifyClients event which is used to notify accessibility clients of changes
		/// </summary>
		internal void AccessibilityNotifyClientsInternal(AccessibleEvents accEvent, int childID)
		{
			// Notifications need a live window handle; before creation or during disposal they are
			// dropped.
			if ( IsDisposed || Disposing || !IsHandleCreated )
				return;

			// we don't need to notify the clients of a Focused event if this
			// object doesn't have the focus.
			if (accEvent == AccessibleEvents.Focus && !this.Focused)
				return;

			// call the accessibilitynotifyclients so that we can return the
			// proper accessibility object
			this.AccessibilityNotifyClients(accEvent, childID);
		}
		#endregion //AccessibilityNotifyClientsInternal

		#region CreateAccessibilityInstance
		// Since the UltraDropDownButton contains two parts - a SplitButton
		// and a DropDownButton, we needed to define special logic for getting the child
		// counts and child items:
		/// <summary>
		/// Override for create accessibility object
		/// </summary>
		/// <returns>this object's accessibility object</returns>
		//
		protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance()
		{
			return new UltraDropDownButtonAccessibleObject( this );
		}

		/// <summary>
		/// Instantiates the accessibility objects of this button's child elements.
		/// </summary>
		/// <param name="relatedObject">Related Object</param>
		/// <returns>Appropriate AccessibleObject</returns>
		protected internal virtual System.Windows.Forms.AccessibleObject CreateAccessibilityInstance (Object relatedObject)
		{
			System.Windows.Forms.AccessibleObject theInstance	= null;
		
			// Depending on which UIElement is being passed in, instantiate the appropriate
			// handler by matching to an AccessibleObject class contained in the UIElement
			if ( relatedObject is SplitButtonDropDownUIElement )
			{
				// The drop-down element is tested before the split element; the order matters if
				// one type derives from the other.
				theInstance = new SplitButtonDropDownUIElement.SplitButtonDropDownUIElementAccessibleObject(
					relatedObject as SplitButtonDropDownUIElement ).AccessibleObject;
			}
			else if ( relatedObject is SplitButtonUIElement )
			{
				theInstance = new SplitButtonUIElement.SplitButtonUIElementAccessibleObject(
					relatedObject as SplitButtonUIElement ).AccessibleObject;
			}
			
			// Null for any other element type.
			return theInstance;
		}
		#endregion CreateAccessibilityInstance

		#region UltraDropDownButtonAccessibleObject Class

		/// <summary>
		/// UltraDropDownButtonAccessibleObject
		/// </summary>
		protected class UltraDropDownButtonAccessibleObject : UltraControlBase.UltraControlAccessibleObject
		{
			#region Declarations
			private UltraDropDownButton		dropDownButton			= null;
			#endregion //Declarations

			#region Constructors
			/// <summary>
			/// Initalizes a new instance of the UltraDropDownButtonAccessibleObject
			/// </summary>
			/// <param name="dropDownButton">UltraDropDownButton with which this AccessibleObject is associated.</param>
			public UltraDropDownButtonAccessibleObject( UltraDropDownButton dropDownButton ) : base( dropDownButton )
			{
				this.dropDownButton		= dropDownButton;
			}
			#endregion //Constructors	

			#region GetChild
			/// <summary>
			/// Returns the split button and drop down button
			/// </summary>
			public override AccessibleObject GetChild (int index)
			{
				// Index 0 is the split button and index 1 the drop-down part; any other index
				// returns null.
				if (index == 0)
				{
					SplitButtonUIElement splitButton = this.dropDownButton.ControlUIElement.GetDescendant(typeof(SplitButtonUIElement)) as SplitButtonUIElement;
					return ( null == splitButton ? null : splitButton.AccessibilityInstance );
				}
				else 
				{   
					index--;
					if (index == 0 )
					{
						SplitButtonDropDownUIElement dropDownButton = this.dropDownButton.ControlUIElement.GetDescendant(typeof(SplitButtonDropDownUIElement)) as SplitButtonDropDownUIElement;
						return ( null == dropDownButton ? null : dropDownButton.AccessibilityInstance);
					}						
				}
				return null;
			}
            #endregion //GetChild

            #region GetChildCount
            /// <summary>
            /// Returns a count of the split button and drop down button
            /// </summary>
            public override int GetChildCount ()
            {
                // Must agree with GetChild and Navigate: drop-down-only style exposes a single
                // child.
                if (this.dropDownButton.Style == SplitButtonDisplayStyle.DropDownButtonOnly)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            #endregion //GetChildCount

            #region HitTest
            /// <summary>
            /// Retrieves the child object at the specified screen coordinates.
            /// </summary>
            /// <param name="x">Screen-relative horizontal coordinate</param>
            /// <param name="y">Screen-relative vertical coordinate</param>
            /// <returns>The AccessibleObject that encapsulates the child window.</returns>
            public override AccessibleObject HitTest (int x, int y)
            {
                // Child controls are checked first, then the base result, and only when the base
                // returns this object does the UI element hit test decide.
                AccessibleObject child = this.GetChildControlAccessibleObject(x, y);

                if (child != null)
                    return child;

                AccessibleObject obj = base.HitTest(x, y);

                if (obj != this)
                    return obj;

                UIElement ele = dropDownButton.ControlUIElement;
                return ele == null ? null : ele.HitTest(x, y);

            }
            #endregion //HitTest

			#region Navigate
			/// <summary>
			/// Navigates to and retrieves an AccessibleObject referenced by the 
			/// AccessibleNavigation navdir
			/// </summary>
			public override AccessibleObject Navigate (AccessibleNavigation navdir)
			{
				switch(navdir)
				{
					case AccessibleNavigation.FirstChild:				
						return GetChild(0);
						
					case AccessibleNavigation.LastChild:
						if (this.dropDownButton.Style == SplitButtonDisplayStyle.DropDownButtonOnly)
						{
							return GetChild(0);
						}
						else
						{
							return GetChild(1);
						}
			
					default:
					{
						return base.Navigate (navdir);
					}
				}
			}
			#endregion //Navigate

            #region Role
            /// <summary>
            /// A property that gets a kind of interface or default role of this object.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    // An explicitly set AccessibleRole overrides the push button default.
                    if (this.dropDownButton.AccessibleRole != AccessibleRole.Default)
                        return base.Role;

                    return AccessibleRole.PushButton;
                }
            }
            #endregion //Role

            #region State

			/// <summary>
			/// Gets the state of some UIElement.
			/// </summary>
            public override AccessibleStates State
            {
                get
                {
                    // we're static, so no focus, selectable, etc.
                    AccessibleStates states = AccessibleStates.ReadOnly;

                    // Invisible and Offscreen are added to ReadOnly; focus and selection states
                    // are never reported here.
                    if (this.dropDownButton.Visible == false)
                        states |= AccessibleStates.Invisible;

                    Rectangle rect = this.dropDownButton.Bounds;

                    if (rect.IsEmpty == true)
                    {
                        states |= AccessibleStates.Offscreen;
                    }

                    return states;
                }
            }
			#endregion // State

		}
		#endregion // UltraDropDownButtonAccessibleObject Class
	}
}
