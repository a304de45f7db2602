using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Win.UltraWinEditors.UltraWinCalc;

namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
	#region CalcDropDownHostButtonUIElement

	public class CalcDropDownHostButtonUIElement : ButtonUIElement
	{
			#region Private Vars

		private CalcDropDownHostButtonType dropDownHostButtonType;

			#endregion // Private Vars
			#region Constructor

		public CalcDropDownHostButtonUIElement( CalcDropDownHostUIElement element, CalcDropDownHostButtonType type ) 
			: base( element )
		{
			this.dropDownHostButtonType = type;
		}

			#endregion // Constructor
			#region Base Class Overrides

				#region InitControlAppearance

		/// <summary>
		/// Initializes the control level appearance of the element.
		/// </summary>
		/// <param name="appData">Receives the resolved appearance.</param>
		/// <param name="flags">Specifies which properties are required.</param>
		protected override void InitControlAppearance( ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			// The element's own OK or Cancel appearance merges before the base, so it takes
			// priority over the control-level appearance.
			CalcDropDownHost dropDownHost = this.CalcDropDownHostUIElement.CalcDropDownHost;

			if ( CalcDropDownHostButtonType.OK == this.dropDownHostButtonType )
			{
				if ( dropDownHost.HasOkButtonAppearance )
					dropDownHost.OKButtonAppearance.MergeData( ref appData, ref flags );
			}
			else if ( CalcDropDownHostButtonType.Cancel == this.dropDownHostButtonType )
			{
				if ( dropDownHost.HasCancelButtonAppearance )
					dropDownHost.CancelButtonAppearance.MergeData( ref appData, ref flags );
			}

			base.InitControlAppearance( ref appData, ref flags );
		}

				#endregion // InitControlAppearance

				#region InitializeDefaultAppearance

		/// <summary>
		/// Called to initialize the default appearance for the element.
		/// </summary>
		/// <param name="appData">Receives the resolved appearance.</param>
		/// <param name="flags">Specifies which properties are required.</param>
		protected override void InitializeDefaultAppearance( ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			// Both button types receive the centred text defaults, unless an appearance merged
			// earlier has already set them.
			if ( CalcDropDownHostButtonType.OK == this.dropDownHostButtonType
				||
				CalcDropDownHostButtonType.Cancel == this.dropDownHostButtonType )
			{
				this.CalcDropDownHostUIElement.CalcDropDownHost.ResolveOkCancelAppearanceDefaults( ref appData, ref flags );
			}
 
			base.InitializeDefaultAppearance( ref appData, ref flags );
		}

				#endregion // InitializeDefaultAppearance

				#region CalcDropDownHostUIElement

		/// <summary>
		/// Returns the CalcDropDownHostUIElement containing this element.
		/// </summary>
		private CalcDropDownHostUIElement CalcDropDownHostUIElement
		{
			get
			{
				// This returns null if the parent is not a CalcDropDownHostUIElement, and the
				// overrides above would then throw.
				return this.parentElement as CalcDropDownHostUIElement;
			}
		}

				#endregion // CalcDropDownHostUIElement

				#region UIRole

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.AppStyling.UIRole"/> associated with the element
		/// used to resolve the appearance and provide other appearance-related metrics. This value can be null.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				Infragistics.Win.AppStyling.ComponentRole role = this.GetComponentRole();
				// Every type other than OK, Cancel included, resolves the Cancel button role.
				return StyleUtils.GetRole( role, this.dropDownHostButtonType == CalcDropDownHostButtonType.OK ? StyleUtils.Role.UltraCalculatorDropDownHostOkButton : StyleUtils.Role.UltraCalculatorDropDownHostCancelButton );
			}
		}

				#endregion // UIRole

			#endregion // Base Class Overrides
	}

		#endregion CalcDropDownHostButtonUIElement


	#region CalcDropDownHost
	[ToolboxItem( false )]
	public class CalcDropDownHost: UltraControlBase
	{
			#region Private Vars

		private CalcDropDownEditor

			calcDropDownEditor;

		private UIElementBorderStyle

			dropDownBorderStyle;

		private UltraCalculatorDropDown

			ultraCalculatorDropDown;

		private Infragistics.Shared.SubObjectPropChangeEventHandler

			subObjectPropChangeHandler = null;

		private AppearanceHolder

			okButtonAppearanceHolder = null;

		private AppearanceHolder

			cancelButtonAppearanceHolder = null;
			
		private UltraCalculator

			ultraCalculator;

		private CalcDropDownHostUIElement

			mainElement = null;

		// determines whether the calculation should be committed or not
		private bool

			shouldCommitValue = true;

		private readonly int

			defaultButtonSpace = 30,

			defaultButtonHPad = 5,

			defaultButtonVPad = 5;

		private readonly System.Drawing.Size

			defaultButtonSize = new System.Drawing.Size( 80, 25 );

		private System.ComponentModel.Container

			components;

		private bool

			showOKCancel = true;

			#endregion // Private Vars
			#region Constructor

		/// <summary>
		/// UseOsThemes is copied once, after the calculator is built, so later changes on the
		/// drop-down are not picked up here.
		/// </summary>
		public CalcDropDownHost( UltraCalculatorDropDown ultraCalculatorDropDown )
		{
			this.ultraCalculatorDropDown = ultraCalculatorDropDown;

			InitializeComponent( ultraCalculatorDropDown );

			this.UseOsThemes = this.ultraCalculatorDropDown.UseOsThemes;
		}

			#endregion // Constructor
			#region Initialize Component

		/// <summary>
		/// Every calculator event is forwarded to the owning drop-down. Each handler added here has
		/// a matching removal in Dispose.
		/// </summary>
		private void InitializeComponent( UltraCalculatorDropDown ultraCalculatorDropDown )
		{
			this.ultraCalculator = new UltraCalculator( ultraCalculatorDropDown );

			// get some events
			this.ultraCalculator.BeforeCalculateImmediate += new BeforeCalculateImmediateEventHandler(Calculator_BeforeCalculateImmediate);
			this.ultraCalculator.BeforeCalculatePending += new BeforeCalculatePendingEventHandler(Calculator_BeforeCalculatePending);
			this.ultraCalculator.DefaultCalculationFail += new BeforeDefaultCalculationFailEventHandler(Calculator_DefaultCalculationFail);
			this.ultraCalculator.AfterCalculateImmediate += new EventHandler(Calculator_AfterCalculateImmediate);
			this.ultraCalculator.BeforeActionButtonPressed += new BeforeCalculateImmediateEventHandler(Calculator_BeforeActionButtonPressed);
			this.ultraCalculator.AfterCalculatePending += new EventHandler(Calculator_AfterCalculatePending);
			this.ultraCalculator.AfterActionButtonPressed += new EventHandler(Calculator_AfterActionButtonPressed);
			this.ultraCalculator.AfterCalculationComplete += new EventHandler(Calculator_AfterCalculationComplete);
			this.ultraCalculator.BeforeButtonClicked += new BeforeButtonClickedEventHandler(Calculator_BeforeButtonClicked);
			this.ultraCalculator.AfterButtonClicked += new CalculatorButtonEventHandler(Calculator_AfterButtonClicked);

			this.Controls.AddRange( new System.Windows.Forms.Control[] { ultraCalculator } );

			this.SizeChanged += new EventHandler( Control_SizeChanged );
		}

			#endregion // Initialize Component
			
			#region ControlUIElement

		/// <summary>
		/// <see cref="UltraControlBase.ControlUIElement"/>
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				// The main element is created lazily and then reused, so layout and button state
				// live in one instance.
				if ( null == this.mainElement )
					this.mainElement = new CalcDropDownHostUIElement( this );

				return this.mainElement;
			}
		}

		/// <summary>
		/// Returns the CalcDropDownHostUIElement.
		/// </summary>
		private CalcDropDownHostUIElement CalcDropDownHostUIElement
		{
			get
			{
				return this.ControlUIElement as CalcDropDownHostUIElement;
			}
		}
		#endregion // ControlUIElement

		#region CreateComponentRole
		/// <summary>
		/// Creates a new instance of the appropriate <see cref="Infragistics.Win.AppStyling.ComponentRole"/> derived class.
		/// </summary>
		/// <returns>
		/// Returns a new instance of <see cref="WinEditorsControlRole"/>.
		/// </returns>
		protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
		{
			return new WinEditorsControlRole( this, StyleUtils.ComponentType.UltraCalculatorDropDownHost );
		}

		#endregion // CreateComponentRole

			#region Sub Object PropChange Handlers

		#region OnSubObjectPropChanged

		/// <summary> 
		/// Called when a notification is received from the appearance holders indicating
		/// that there has been a property change. 
		/// </summary> 
		/// <param name="propChangeInfo">Object that contains the changes.</param> 
		protected void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChangeInfo)
		{
			// Changes are ignored until the window handle exists. Only changes coming from the two
			// button appearances dirty the child elements and are passed on; any other source
			// returns without notifying.
			if ( this.Created )
			{
				PropertyID propId;
				if ( this.HasCancelButtonAppearance && 
					propChangeInfo.Source == this.cancelButtonAppearanceHolder.RootAppearance )
				{
					propId = PropertyID.Appearance;
					this.CalcDropDownHostUIElement.DirtyChildElements( true );
				}
				else if ( this.HasOkButtonAppearance &&
					this.okButtonAppearanceHolder.RootAppearance == propChangeInfo.Source )
				{
					propId = PropertyID.Appearance;
					this.CalcDropDownHostUIElement.DirtyChildElements( true );
				}
				else
					return;

				this.NotifyPropChange( propId, propChangeInfo );
			}
		}
		#endregion // OnSubObjectPropChanged

		#region SubObjectPropChangeHandler

		/// <summary>
		/// Returns the SubObjectPropChangeHandler delegate.
		/// </summary>
		protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get 
			{
				// A single cached delegate is used so that the same instance is subscribed on each
				// appearance holder it is hooked to.
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

				return this.subObjectPropChangeHandler;
			}
		}
		#endregion // SubObjectPropChangeHandler

			#endregion Sub Object PropChange Handlers
			#region AppearanceHolders

		#region Appearance

		#region CancelButtonAppearance

		/// <summary>
		/// Returns or sets the appearance object that determines the attributes of the For the cancel buttons.
		/// </summary>
		/// <value>The CancelButtonAppearance properties will set the appearance for the dialog cancel buttons.</value>
		[ Infragistics.Shared.LocalizedDescription("LD_CalcDropDownHost_P_CancelButtonAppearance") ]
		[ Infragistics.Shared.LocalizedCategory("LC_OK Button Appearance") ]
		[DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Visible)]
		public AppearanceBase CancelButtonAppearance
		{
			get 
			{
				// Reading the property creates the holder and hooks its change notifications.
				// Reading alone does not make HasCancelButtonAppearance true; that depends on the
				// holder's HasAppearance.
				if ( null == this.cancelButtonAppearanceHolder )
				{
					this.cancelButtonAppearanceHolder = new AppearanceHolder();

					this.cancelButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.cancelButtonAppearanceHolder.Appearance;
			}
			set
			{
				// The appearance is assigned and a notification sent when there is no holder, when
				// the holder has no appearance yet, or when the value differs from the current
				// one. Setting the same appearance again does nothing.
				if ( null == this.cancelButtonAppearanceHolder || 
					this.cancelButtonAppearanceHolder.HasAppearance == false ||
					value != this.cancelButtonAppearanceHolder.Appearance )
				{
					if ( null == this.cancelButtonAppearanceHolder )
					{
						this.cancelButtonAppearanceHolder = new AppearanceHolder();

						this.cancelButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					// Set the appearance...
					//
					this.cancelButtonAppearanceHolder.Appearance = value;

					// And send notification
					//
					this.NotifyPropChange( PropertyID.Appearance );
				}
			}
		}

		#endregion // CancelButtonAppearance

		#region OKButtonAppearance

		/// <summary>
		/// Returns or sets the appearance object that determines the attributes of the For the OK buttons.
		/// </summary>
		/// <value>The OKButtonAppearance properties will set the appearance for the dialog OK buttons.</value>
		[ Infragistics.Shared.LocalizedDescription("LD_CalcDropDownHost_P_OKButtonAppearance") ]
		[ Infragistics.Shared.LocalizedCategory("LC_OK Button Appearance") ]
		[DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Visible)]
		public AppearanceBase OKButtonAppearance
		{
			get 
			{
				if ( null == this.okButtonAppearanceHolder )
				{
					this.okButtonAppearanceHolder = new AppearanceHolder();

					this.okButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.okButtonAppearanceHolder.Appearance;
			}
			set
			{
				// This follows the same rule as the cancel setter: the assignment and notification
				// are skipped only when an identical appearance is already held.
				if ( null == this.okButtonAppearanceHolder || 
					this.okButtonAppearanceHolder.HasAppearance == false ||
					value != this.okButtonAppearanceHolder.Appearance )
				{
					if ( null == this.okButtonAppearanceHolder )
					{
						this.okButtonAppearanceHolder = new AppearanceHolder();

						this.okButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					// Set the appearance...
					//
					this.okButtonAppearanceHolder.Appearance = value;

					// And send notification
					//
					this.NotifyPropChange( PropertyID.Appearance );
				}
			}
		}

		#endregion // OKButtonAppearance

		#endregion // Appearance

			#endregion // AppearanceHolders
			#region Public Properties

		#region BorderStyleResolved

		internal UIElementBorderStyle BorderStyleResolved
		{
			get
			{
				// When no explicit style applies, the border falls back to Solid under OS themes
				// and to Raised otherwise.
				return StyleUtils.GetResolvedBorderStyle( this, StyleUtils.Role.UltraCalculatorDropDownHost, this.dropDownBorderStyle, this.UseOsThemesResolved ? UIElementBorderStyle.Solid : UIElementBorderStyle.Raised );
			}
		}

		#endregion // BorderStyleResolved
		
		#region UltraCalculator 

		internal UltraCalculator UltraCalculator
		{
			get
			{
				return this.ultraCalculator;
			}
		}
		#endregion // UltraCalculator 

		#region UltraCalculatorDropDown

		internal UltraCalculatorDropDown UltraCalculatorDropDown
		{
			get
			{
				return this.ultraCalculatorDropDown;
			}
		}
		#endregion // UltraCalculatorDropDown

		#region DefaultButtonSize

		internal System.Drawing.Size DefaultButtonSize
		{
			get
			{
				return this.defaultButtonSize;
			}
		}
		#endregion // DefaultButtonSize

		#region DefaultButtonSpace

		internal int DefaultButtonSpace
		{
			get
			{
				return this.defaultButtonSpace;
			}
		}
		#endregion // DefaultButtonSpace

		#region DefaultButtonHPad

		internal int DefaultButtonHPad
		{
			get
			{
				return this.defaultButtonHPad;
			}
		}
		#endregion // DefaultButtonHPad

		#region DefaultButtonVPad

		internal int DefaultButtonVPad
		{
			get
			{
				return this.defaultButtonVPad;
			}
		}
		#endregion // DefaultButtonVPad
			#region Object Properties

				#region HasOkButtonAppearance

		/// <summary>
		/// Indicates whether the object has an OK button appearance.
		/// </summary>
		[ Browsable( false ) ]
		[DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool HasOkButtonAppearance
		{
			get 
			{
				return null != this.okButtonAppearanceHolder &&
					this.okButtonAppearanceHolder.HasAppearance;
			}
		}
				#endregion // HasOkButtonAppearance

				#region HasCancelButtonAppearance

		/// <summary>
		/// Indicates whether the object has an cancel button appearance.
		/// </summary>
		[ Browsable( false ) ]
		[DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool HasCancelButtonAppearance
		{
			get 
			{
				return null != this.cancelButtonAppearanceHolder &&
					this.cancelButtonAppearanceHolder.HasAppearance;
			}
		}
		#endregion // HasCancelButtonAppearance
			#endregion // Object Properties

		#region ShowOKCancel

		public bool ShowOKCancel
		{
			get
			{
				return this.showOKCancel;
			}

			set
			{
				this.showOKCancel = value;
			}
		}
		#endregion // ShowOKCancel
			#endregion // Public Properties
		#region Protected Overrides

		#region Dispose

		/// <summary>
		/// disposes of the resources used by the control : 
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}

				// The handlers are removed before the reference is cleared, so the calculator
				// holds no delegates pointing back at this host.
				if ( null != this.ultraCalculator )
				{
					// unhook from the ultra calculator
					this.ultraCalculator.BeforeCalculateImmediate -= new BeforeCalculateImmediateEventHandler(Calculator_BeforeCalculateImmediate);
					this.ultraCalculator.BeforeCalculatePending -= new BeforeCalculatePendingEventHandler(Calculator_BeforeCalculatePending);
					this.ultraCalculator.DefaultCalculationFail -= new BeforeDefaultCalculationFailEventHandler(Calculator_DefaultCalculationFail);
					this.ultraCalculator.AfterCalculateImmediate -= new EventHandler(Calculator_AfterCalculateImmediate);
					this.ultraCalculator.BeforeActionButtonPressed -= new BeforeCalculateImmediateEventHandler(Calculator_BeforeActionButtonPressed);
					this.ultraCalculator.AfterCalculatePending -= new EventHandler(Calculator_AfterCalculatePending);
					this.ultraCalculator.AfterActionButtonPressed -= new EventHandler(Calculator_AfterActionButtonPressed);
					this.ultraCalculator.AfterCalculationComplete -= new EventHandler(Calculator_AfterCalculationComplete);
					this.ultraCalculator.BeforeButtonClicked -= new BeforeButtonClickedEventHandler(Calculator_BeforeButtonClicked);
					this.ultraCalculator.AfterButtonClicked -= new CalculatorButtonEventHandler(Calculator_AfterButtonClicked);
					this.ultraCalculator = null;
				}
			}

			base.Dispose( disposing );
		}
		#endregion Dispose

			#endregion Protected Overrides
			#region event handling for the internal calculator

		private void Calculator_AfterCalculationComplete(object sender, EventArgs e)
		{
			this.UltraCalculatorDropDown.OnAfterCalculationComplete( this, e );
		}

		private void Calculator_BeforeButtonClicked(object sender, OnBeforeButtonClickedEventArgs e)
		{
			this.UltraCalculatorDropDown.OnBeforeButtonClicked( this, e );
		}

		private void Calculator_AfterActionButtonPressed(object sender, EventArgs e)
		{
			this.UltraCalculatorDropDown.OnAfterActionButtonPressed( this, e );
		}

		private void Calculator_AfterCalculateImmediate(object sender, EventArgs e)
		{
			this.UltraCalculatorDropDown.OnAfterCalculateImmediate( this, e );
		}

		private void Calculator_AfterCalculatePending(object sender, EventArgs e)
		{
			this.UltraCalculatorDropDown.OnAfterCalculatePending( this, e );
		}

		private void Calculator_DefaultCalculationFail(object sender, OnDefaultCalculationFailEventArgs e)
		{
			// Unlike the other forwarders, this one and Calculator_AfterButtonClicked pass only
			// the event args, with no sender.
			this.UltraCalculatorDropDown.OnDefaultCalculationFail( e );
		}

		private void Calculator_BeforeActionButtonPressed(object sender, OnCalculateImmediateEventArgs e)
		{
			this.UltraCalculatorDropDown.OnBeforeActionButtonPressed( this, e );
		}

		private void Calculator_BeforeCalculateImmediate(object sender, OnCalculateImmediateEventArgs e)
		{
			this.UltraCalculatorDropDown.OnBeforeCalculateImmediate( this, e );
		}

		private void Calculator_BeforeCalculatePending(object sender, OnCalculatePendingEventArgs e)
		{
			this.UltraCalculatorDropDown.OnBeforeCalculatePending( this, e );
		}

		private void Calculator_AfterButtonClicked(object sender, CalculatorButtonEventArgs e)
		{
			this.UltraCalculatorDropDown.OnAfterButtonClicked( e );
		}
		#endregion // event handling for the internal calculator

			#region Control Events


		/// <summary>
		/// This runs only on SizeChanged, so changing ShowOKCancel alone does not resize the
		/// calculator until the host is resized again.
		/// </summary>
		private void Control_SizeChanged(object sender, System.EventArgs e)
		{
			System.Drawing.Rectangle rect = new System.Drawing.Rectangle( new System.Drawing.Point(0,0), this.Size );

			// adjust bounds for borders
			rect.Inflate( -2, -2 );
			rect.Offset( 1, 0 );

			if ( this.showOKCancel )
			{
				this.ultraCalculator.Location = rect.Location;
				System.Drawing.Size size = rect.Size;
				
				// let's leave enough space at the bottom of the UltraCalc to let the 
				// OK and Cancel buttons to be "pinned" at the bottom
				//
				// Scale the spacing of the buttons since they are not scaled in the UI portion.
				//
				size.Height -= (int)Math.Round( (double)( this.defaultButtonSpace * this.UltraCalculatorDropDown.ZoomFactor ) );

				this.ultraCalculator.Size = size;
			}
			else
			{
				this.ultraCalculator.Location = rect.Location;
				this.ultraCalculator.Size = rect.Size;
			}
		}

			#endregion // Control Events
			#region Public Overrides

				#region ResolveCancelButtonAppearance

		/// <summary>
		/// The cancel appearance merges first. The shared defaults fill only the props that are
		/// still requested, and the method returns early once none are left.
		/// </summary>
		public void ResolveCancelButtonAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// let the cancel button appearance get first crack at settings
			// the appearance properties
			if ( this.HasCancelButtonAppearance )
			{
				this.cancelButtonAppearanceHolder.Appearance.MergeData( ref appData, ref requestedProps );

				// if we've resolved all of the requested props, exit now
				if ( 0 == requestedProps )
					return;
			}

			this.ResolveOkCancelAppearanceDefaults( ref appData, ref requestedProps );
		}
				#endregion // ResolveCancelButtonAppearance
				#region ResolveOkButtonAppearance

		/// <summary>
		/// This follows the same order as ResolveCancelButtonAppearance: the OK appearance merges
		/// first, then the shared defaults.
		/// </summary>
		public void ResolveOkButtonAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// let the okButtonAppearance get first crack at settings
			// the appearance properties
			if ( this.HasOkButtonAppearance )
			{
				this.okButtonAppearanceHolder.Appearance.MergeData( ref appData, ref requestedProps );

				// if we've resolved all of the requested props, exit now
				if ( 0 == requestedProps )
					return;
			}

			this.ResolveOkCancelAppearanceDefaults( ref appData, ref requestedProps );

		}
		#endregion // ResolveOkButtonAppearance

				#region ResolveOkCancelAppearanceDefaults

		// this method applies the defaults to the okbuttonappearance and cancelbutton
		// appearance in the case when the user chooses not to supply the appearance.
		// these are the same for the two channels.
		internal void ResolveOkCancelAppearanceDefaults( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 && 
				!appData.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appData.TextHAlign = HAlign.Center;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 && 
				!appData.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appData.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}
		}
				#endregion // ResolveOkCancelAppearanceDefaults
				#region ResolveAppearance

		/// <summary>
		/// The same role is resolved in both the before and after positions, depending on the order
		/// flags. Control-level properties are not applied here, because InitAppearance leaves them
		/// to the base class.
		/// </summary>
		internal void ResolveAppearance( ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			// the order of resolving is Style, ControlProperties
			AppStyling.ResolutionOrderInfo order;
			AppStyling.UIRole role = StyleUtils.GetRole( this, StyleUtils.Role.UltraCalculatorDropDownHost, out order );
			if ( order.UseStyleBefore && null != role )
				role.ResolveAppearance( ref appData, ref flags, AppStyling.RoleState.Normal );
			if ( order.UseStyleAfter && null != role )
				role.ResolveAppearance( ref appData, ref flags, AppStyling.RoleState.Normal );
		}

		#endregion // ResolveAppearance
			#endregion // Public Overrides
		#region Internal Methods
		#region AttachToCalcDropDownEditor

		internal void AttachToCalcDropDownEditor( CalcDropDownEditor editor )
		{
			this.calcDropDownEditor = editor;
		}

		#endregion // AttachToCalcDropDownEditor

		#region OK and Cancel Button Handlers

		// these methods handle the OK and Cancel button events so that the container ultra calculator
		// drop down can be notified at the appropriate time

		internal void OKButtonPressed( object sender, Infragistics.Win.UIElementEventArgs e )
		{
			// when the OK button is pressed, indicate that the user entered a value so that
			// it gets committed to the parent ultra calculator drop down
			this.shouldCommitValue = true;

			// and then close the drop down
			this.calcDropDownEditor.CloseUp();
		}

		/// <summary>
		/// A false flag stays in place until ResetControl sets it back to true, so that reset must
		/// run before the next drop-down opens, or an earlier cancel would discard the next result.
		/// </summary>
		internal void CancelButtonPressed( object sender, Infragistics.Win.UIElementEventArgs e )
		{
			// since the user cancelled the operation, don't commit 
			// the value to the parent container
			this.shouldCommitValue = false;

			// and close the drop down
			this.calcDropDownEditor.CloseUp();
		}
		#endregion // OK and Cancel Button Handlers

		/// <summary>
		/// This restores the default, in which a result is kept unless Cancel was pressed.
		/// </summary>
		internal void ResetControl()
		{
			this.shouldCommitValue = true;
		}

		/// <summary>
		/// This is true after construction, after ResetControl and after OK, and false only after
		/// Cancel.
		/// </summary>
		internal bool ShouldCommitControlValue()
		{
			return shouldCommitValue;
		}
		#endregion // Internal Methods
	}

		#endregion // CalcDropDownHost

		#region CalcDropDownHostUIElement

	public class CalcDropDownHostUIElement : ControlUIElementBase
	{
			#region Private Vars
		private CalcDropDownHostButtonUIElement cancelButtonElement = null;
		private CalcDropDownHostButtonUIElement okButtonElement = null;
			#endregion // Private Vars

			#region Constructor

		public CalcDropDownHostUIElement( CalcDropDownHost calcDropDownHost  )
			: base( calcDropDownHost, calcDropDownHost ){ }

			#endregion // Constructor

			#region Base Class Overrides
				#region PositionChildElements

		protected override void PositionChildElements()
		{
			// The children are rebuilt on every layout pass, so turning ShowOKCancel off removes
			// the buttons the next time positioning runs.
			this.ChildElements.Clear();

			// add the OK and Cancel Buttons at the bottom
			if ( this.CalcDropDownHost.ShowOKCancel )
			{
				// The calculator's bounds are in zoomed pixels while the button size and pads are
				// unzoomed, so the bounds are scaled back by 1 / ZoomFactor before the buttons are
				// placed against them. At a zoom of 2, a calculator 400 wide is treated as 200
				// wide.
				System.Drawing.Rectangle unzoomedCalcRect = Infragistics.Win.Utilities.GetRectangleForZoomFactor( this.CalcDropDownHost.UltraCalculator.Bounds, 1f / this.ZoomFactor, false );

				int right = unzoomedCalcRect.X + unzoomedCalcRect.Width;

				// Cancel is right-aligned with the calculator and sits DefaultButtonVPad below it.
				// With the 80x25 default size and a calculator right edge of 200, Cancel spans X
				// 120 to 200.
				System.Drawing.Rectangle rect = new System.Drawing.Rectangle( 
					new System.Drawing.Point( right - CalcDropDownHost.DefaultButtonSize.Width, unzoomedCalcRect.Y + unzoomedCalcRect.Height + CalcDropDownHost.DefaultButtonVPad ),
					CalcDropDownHost.DefaultButtonSize );

				this.CancelButtonElement.Rect = rect;

				// OK goes to the left of Cancel, one button width plus DefaultButtonHPad away. In
				// the example above, OK spans X 35 to 115.
				rect.Offset( -(rect.Width + CalcDropDownHost.DefaultButtonHPad), 0 );
				this.OKButtonElement.Rect = rect;

				// Check to see if it fits and if not then try to position side by
				// side.
				//
				if ( rect.Left < this.RectInsideBorders.Left )
				{
					rect.X = this.RectInsideBorders.Left + CalcDropDownHost.DefaultButtonHPad;
					rect.Width = this.RectInsideBorders.Width / 2 - CalcDropDownHost.DefaultButtonHPad * 2;
					this.OKButtonElement.Rect = rect;

					rect.Offset( rect.Width + CalcDropDownHost.DefaultButtonHPad, 0 );
					this.CancelButtonElement.Rect = rect;
				}

				// OK is added before Cancel, whichever of the two layouts was used.
				this.ChildElements.Add( this.OKButtonElement );
				this.ChildElements.Add( this.CancelButtonElement );
			}
		}

				#endregion // PositionChildElements

				#region UIRole

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.AppStyling.UIRole"/> associated with the element
		/// used to resolve the appearance and provide other appearance-related metrics. This value can be null.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				
				return StyleUtils.GetRole( this.GetComponentRole(), StyleUtils.Role.UltraCalculatorDropDownHost );
			}
		}

				#endregion // UIRole

			#endregion // Base Class Overrides



			#region Private Properties

		#region CalcDropDownHost

		internal CalcDropDownHost CalcDropDownHost
		{
			get
			{
				return this.Control as CalcDropDownHost;
			}
		}
		#endregion // CalcDropDownHost

		#region OKButtonElement

		private ButtonUIElement OKButtonElement
		{
			get
			{
				// The OK element is built once and its click is wired to the host only at that
				// point. Building it again would add a second handler.
				if ( this.okButtonElement == null )
				{
					this.okButtonElement = new CalcDropDownHostButtonUIElement( this, CalcDropDownHostButtonType.OK );
					this.okButtonElement.ElementClick += new UIElementEventHandler( this.CalcDropDownHost.OKButtonPressed );
					this.okButtonElement.Text = Infragistics.Shared.SR.GetString( "DropDownHostOK" );
				}

				return this.okButtonElement;
			}
		}

		#endregion // OKButtonElement

		#region CancelButtonElement

		private ButtonUIElement CancelButtonElement
		{
			get
			{
				// The Cancel element is built once and its click is wired to the host only at that
				// point, in the same way as OK.
				if ( this.cancelButtonElement == null )
				{
					this.cancelButtonElement = new CalcDropDownHostButtonUIElement( this, CalcDropDownHostButtonType.Cancel );
					this.cancelButtonElement.ElementClick += new UIElementEventHandler( this.CalcDropDownHost.CancelButtonPressed );
					this.cancelButtonElement.Text = Infragistics.Shared.SR.GetString( "DropDownHostCancel" );
				}

				return this.cancelButtonElement;
			}
		}

		#endregion // CancelButtonElement



			#endregion // Private Properties
			#region Overriden Properties

		#region BorderStyle

		/// <summary>
		/// Returns the border style of the element.
		/// </summary>
		/// <value>
		/// <para class="body">
		/// The value returned is one of the UIElementBorderStyle enumeration values. 
		/// Unlike the Border3DStyle enumeration which let you specify the appearance of 
		/// borders, the border style not only determines the appearance, but also the thickness 
		/// of the border. There are also additional border styles provided to allow you to 
		/// achieve the desired flat or dotted effects. In addition, the expanded range provides 
		/// support for Microsoft standard border schemes. To access the appearance, the 
		/// BorderStyle property must be exposed by the contained control.  
		/// </para>
		/// </value>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.CalcDropDownHost.BorderStyleResolved;
			}
		}
		#endregion // BorderStyle

		#region InitAppearance
		/// <summary>
		/// Initializes the resolved appearance for the element.
		/// </summary>
		/// <param name="appearance">Appearance which is to be updated with the resolved appearance</param>
		/// <param name="requestedProps">Bit-flags for all the required properties</param>
		/// <remarks>
		/// <b>Note:</b> This method initializes the appearance that is passed in by values from the element's control.
		/// </remarks>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The order is host style, then the calculator's appearance, then the base control
			// appearance. Each step fills only the props still requested, so an earlier step wins.
			CalcDropDownHost host = this.CalcDropDownHost;


			host.ResolveAppearance( ref appearance, ref requestedProps );


			host.UltraCalculator.ResolveAppearance( ref appearance, ref requestedProps );

			// call the base class implementation to init any props that
			// we're still looking for - it will basically resolve any remaining props from
			// the control appearance
			//
			base.InitAppearance( ref appearance, ref requestedProps );
		}
		#endregion InitAppearance

		#region RightToLeft
		public override System.Windows.Forms.RightToLeft RightToLeft
		{
			get 
			{
				return this.Control.RightToLeft;
			}
		}
		#endregion // RightToLeft
			#endregion // Overriden Properties
	}
	#endregion // CalcDropDownHostUIElement

	#region OnBeforeButtonClickedEventArgs
	public class OnBeforeButtonClickedEventArgs : CancelEventArgs
	{
		private CalculatorButton	button;

		public OnBeforeButtonClickedEventArgs(CalculatorButton button)
		{
			this.button = button;
		}

		/// <summary>
		/// The calculator button that is being clicked.
		/// </summary>
		public CalculatorButton Button 
		{
			get 
			{
				return this.button;
			}
			set 
			{
				this.button = value;
			}
		}
	}
	#endregion OnBeforeButtonClickedEventArgs

	#region OnCalculateImmediateEventArgs
	public class OnCalculateImmediateEventArgs : CancelEventArgs
	{
		private string	operation;
		private string	currentValue;


		public OnCalculateImmediateEventArgs( string currentValue, string operation )
		{
			this.currentValue = currentValue;
			this.operation = operation;
		}


		/// <summary>
		/// The current value shown in the display.  This will commonly be thought of 
		/// as the Value-2.
		/// </summary>
		public string CurrentValue 
		{
			get 
			{
				return this.currentValue;
			}
			set 
			{
				this.currentValue = value;
			}
		}

		/// <summary>
		/// The current value shown in the display parsed as a decimal value.  This will commonly be thought of 
		/// as the Value-2.
		/// </summary>
		public decimal CurrentValueDecimal 
		{
			// A text that cannot be parsed is reported as a general Exception carrying a localized
			// message rather than the parse error. decimal.Parse uses the current culture.
			get 
			{
				decimal val;

                try
                {
                    val = decimal.Parse(this.currentValue);
                }
                catch
                {
                    throw new Exception(Infragistics.Shared.SR.GetString("LE_V2_Exception_11"));
                }

                return val;
			}
			set 
			{
				this.currentValue = value.ToString();
			}
		}

		/// <summary>
		/// The operation that was selected by the user for this calculation.  This can be one of
		/// Equals, Plus, Minus, Multiply, Divide or GetSum.
		/// </summary>
		public string Operation 
		{
			get 
			{
				return this.operation;
			}
			set 
			{
				this.operation = value;
			}
		}
	}
	#endregion OnCalculateImmediateEventArgs

	#region OnCalculatePendingEventArgs
	public class OnCalculatePendingEventArgs : OnCalculateImmediateEventArgs
	{
		private string	previousValue;


		public OnCalculatePendingEventArgs( string currentValue, string previousValue, string operation ) 
			: base( currentValue, operation )
		{
			this.previousValue = previousValue;
		}


		/// <summary>
		/// The previous value entered that has not yet been calculated.  The value is commonly
		/// thought of as Value-1.
		/// </summary>
		public string PreviousValue 
		{
			get 
			{
				return this.previousValue;
			}
			set 
			{
				this.previousValue = value;
			}
		}

		/// <summary>
		/// The previous value entered that has not yet been calculated parsed as a decimal.  The value is commonly
		/// thought of as Value-1.
		/// </summary>
		public decimal PreviousValueDecimal 
		{
			// This follows the same parse rule as CurrentValueDecimal, and the setter writes back
			// with the current culture's ToString.
			get 
			{
				decimal val;

                try
                {
                    val = decimal.Parse(this.previousValue);
                }
                catch
                {
                    throw new Exception(Infragistics.Shared.SR.GetString("LE_V2_Exception_11"));
                }

                return val;
			}
			set 
			{
				this.previousValue = value.ToString();
			}
		}
	}
	#endregion OnCalculatePendingEventArgs

	#region OnDefaultCalculationFailEventArgs
	public class OnDefaultCalculationFailEventArgs : CancelEventArgs
	{
		string[]				values;
		string					errMsg = "";
		string					operation = "";


		public OnDefaultCalculationFailEventArgs( string errMsg, string[] values, string operation )
		{
			this.errMsg = errMsg;
			this.values = values;
			this.operation = operation;
		}

		/// <summary>
		/// The error message to tell the user.
		/// </summary>
		public string ErrMsg 
		{
			get 
			{
				return this.errMsg;
			}
			set 
			{
				this.errMsg = value;
			}
		}

		/// <summary>
		/// An array of the values that were about to be calculated.  These values will only represent
		/// the strings in the calculator, not their numeric equivalents.  For instance if the
		/// values are: Value-1=2, Value-2=2, Operation=+, then the values array will have a length of
		/// 2 and values[0]="2" and values[1]="2".  Therefore, if you would like to change this to do
		/// an operation such as concatenate the two values, you can do:
		/// e.ErrMsg = String.Empty;
		/// e.Values[0]="5";
		/// e.Values[1]="6";
		/// In this case the result in the calcualtor will be the string concatenation of the two values
		/// (i.e. 56).
		/// 
		/// Instead, if you would like to get the string literal numeric equivalents.  For instance if the
		/// values are: Value-1=2, Value-2=2, Operation=+, then the values array will have a length of
		/// 2 and values[0]="2" and values[1]="2".  If instead you would like to convert the values to
		/// be Value-1=4, Value-2=4, then
		/// e.ErrMsg = String.Empty;
		/// e.Values[0] = (Int32.Parse(e.Values[0]) * 2).ToString();
		/// e.Values[1] = (Int32.Parse(e.Values[1]) * 2).ToString();
		/// </summary>
		public string[] Values 
		{
			get 
			{
				return this.values;
			}
			set 
			{
				this.values = value;
			}
		}

		/// <summary>
		/// The operation that was being performed.  This is in string format and is one of
		/// the following: Equals, Plus, Minus, Multiply, Divide or GetSum
		/// </summary>
		public string Operation 
		{
			get 
			{
				return this.operation;
			}
			set
			{
				this.operation = value;
			}
		}

	}
	#endregion OnDefaultCalculationFailEventArgs

	#region CalculatorButtonEventArgs
	public class CalculatorButtonEventArgs : EventArgs
	{
		CalculatorButton	button;

		public CalculatorButtonEventArgs( CalculatorButton button )
		{
			this.button = button;
		}


		public CalculatorButton Button 
		{
			get 
			{
				return this.button;
			}
		}
	}
	#endregion CalculatorButtonEventArgs
}
