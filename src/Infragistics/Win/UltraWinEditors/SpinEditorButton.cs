/*
 * Defines an editor button that draws and drives a group of spin buttons (first/last, page, item)
 * for an editor, and keeps their timing, acceleration, orientation, style and per-direction enable
 * settings. Each property setter does nothing when the value is unchanged, checks the range, and
 * then calls NotifyPropChange. CreateUIElement and CalculatePreferredSize turn the settings into
 * an element and a size, and Clone, InitializeFrom and CreateInstanceDescriptor copy or serialize
 * them. Two nested accessible classes expose six child items in a fixed column order, reversed
 * when vertical. Default actions from UI automation or accessibility enter edit mode first and
 * then raise SpinButtonClick through OnSpinButtonClick.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UIAutomation.Stubs;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using Infragistics.Win.Touch;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// A spinner UI element that can be used with ultra editors.
	/// </summary>
	public class SpinEditorButton : EditorButtonBase
	{
		#region Constants

		/// <summary>
		/// Defaults shared by the field initializers and the DefaultValue attributes, so the
		/// designer treats these values as unchanged and does not serialize them.
		/// </summary>
		private const int InitialDelayDefault = 250;
		private const int IntervalDefault = 100;
		private const bool CanSpinDefault = true;
		private const Orientation OrientationDefault = Orientation.Vertical;
		private const SpinButtonTypes SpinButtonTypeDefault = SpinButtonTypes.NextOrPreviousItem;
		#endregion //Constants	
    
		#region Private Members	

		/// <summary>
		/// Timing fields are in milliseconds and are passed to the UI element on every
		/// CreateUIElement call; the setters below keep initialDelay at 0 or more and interval at
		/// -1 or more.
		/// </summary>
		private int initialDelay					= SpinEditorButton.InitialDelayDefault;
		private int interval						= SpinEditorButton.IntervalDefault;
		/// <summary>
		/// All six direction flags start true; the accessible State of each item reads them to
		/// decide whether that item is reported Unavailable.
		/// </summary>
		private bool canSpinNextItem				= SpinEditorButton.CanSpinDefault;
		private bool canSpinPreviousItem			= SpinEditorButton.CanSpinDefault;
		private bool canSpinNextPage				= SpinEditorButton.CanSpinDefault;
		private bool canSpinPreviousPage			= SpinEditorButton.CanSpinDefault;
		private bool canSpinFirst					= SpinEditorButton.CanSpinDefault;
		private bool canSpinLast					= SpinEditorButton.CanSpinDefault;
		private Orientation orientation				= SpinEditorButton.OrientationDefault;
		private SpinButtonTypes spinButtonType		= SpinEditorButton.SpinButtonTypeDefault;
        /// <summary>
        /// Backing delegate for the SpinButtonClick event, combined and removed by hand in the
        /// event accessors and null while no handler is attached.
        /// </summary>
        private SpinButtonClickEventHandler	spinButtonClickDelegate;
		private UIElementButtonStyle buttonStyle	= UIElementButtonStyle.Default;

		#endregion Private Members

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="SpinEditorButton"/> class.
		/// </summary>
		public SpinEditorButton() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SpinEditorButton"/> class.
		/// </summary>
		/// <param name="key">The custom Key for this editor button.</param>
		public SpinEditorButton(string key) : base( key )
		{
		}
		#endregion //Constructor

		#region ICloneable Methods

		/// <summary>
		/// Creates a copy of this object.
		/// </summary>
		/// <returns>A <see cref="SpinEditorButton"/> object.</returns>
		public override object Clone()
		{
            // The new button starts with its own field defaults, and InitializeFrom then
            // overwrites them with this button's values.
            SpinEditorButton newButtonDefinition = new SpinEditorButton();

            newButtonDefinition.InitializeFrom(this);

            return newButtonDefinition;
		}

		#endregion ICloneable Methods	
    
		#region Base Class Overrides

		#region AccessibleRole

		/// <summary>
		/// Gets the accessible role.
		/// </summary>
		protected override System.Windows.Forms.AccessibleRole AccessibleRole
		{
			get { return AccessibleRole.SpinButton; }
		}

		#endregion // AccessibleRole

		#region UIRoleName

		/// <summary>
		/// Gets the name of the UI role for this button.
		/// </summary>
		protected internal override string UIRoleName
		{
			get { return "SpinEditorButton"; }
		}

		#endregion // UIRoleName

		#region CreateUIElement

		/// <summary>
		/// Creates or reuses the UI element that displays this button.
		/// </summary>
		/// <param name="previousElement">The element created on a previous pass, if any.</param>
		/// <param name="parentElement">The parent element.</param>
		/// <returns>The element for this button.</returns>
		protected internal override UIElement CreateUIElement( UIElement previousElement, UIElement parentElement )
		{
			// An element from an earlier layout pass is reused only if it is of the spin element
			// type and still belongs to the same parent; otherwise a fresh element is built from
			// the current settings.
			EditorButtonSpinButtonUIElement element = previousElement as EditorButtonSpinButtonUIElement;

			if ( element == null || element.Parent != parentElement )
				element = new EditorButtonSpinButtonUIElement( this.orientation, parentElement, this.interval, this.initialDelay, this.spinButtonType, false, 5, 1 );

			// These assignments run for reused elements too, so a recycled element picks up any
			// property changed since it was created.
			element.Button = this;
			element.Enabled = this.Enabled;
			element.Orientation = this.orientation;
			element.AlwaysDrawHorizontalInTouchMode = true;
			element.SpinButtonTypes = this.SpinButtonType;
			// Both the spin-button timings, including acceleration, and the basic spin timings are
			// pushed again here; the constructor only received initial delay and interval.
			element.InitializeSpinButtonSettings( this.initialDelay, this.interval, this.AcceleratedInterval, this.AccelerationThreshold, this.AccelerationEnabled );
			element.InitializeSpinSettings( this.initialDelay, this.interval );

			return element;
		}

		#endregion // CreateUIElement

		#region CalculatePreferredSize

		/// <summary>
		/// Returns the preferred size of the editor button.
		/// </summary>
		/// <param name="buttonInfo">The buttonInfo to use to calculate the size into.</param>
		/// <returns>The estimated size of the editor button.</returns>
		protected override Size CalculatePreferredSize( EditorButtonInfo buttonInfo )
		{
			// When touch metrics are in effect, return size based on count of
			// buttons and the standard touch element size.
			// 
			bool useTouchMetrics = Editor.AreTouchMetricsEnabled( buttonInfo.Owner, buttonInfo.OwnerContext );
			// In touch mode orientation is ignored, and the width is one optimal touch-element
			// width per drawn button. For example, NextOrPreviousItem alone gives 2 buttons, so
			// the size is 2 touch widths by 1 touch height.
			if ( useTouchMetrics )
			{
				int buttonCount = 0;
				// Each flag group counts only when all of its bits are set (== test), and each
				// group adds a pair of buttons, so the count is 0, 2, 4 or 6.
				if ( ( this.spinButtonType & SpinButtonTypes.FirstOrLast ) == SpinButtonTypes.FirstOrLast )
					buttonCount += 2;
				if ( ( this.spinButtonType & SpinButtonTypes.NextOrPreviousItem ) == SpinButtonTypes.NextOrPreviousItem )
					buttonCount += 2;
				if ( ( this.spinButtonType & SpinButtonTypes.NextOrPreviousPage ) == SpinButtonTypes.NextOrPreviousPage )
					buttonCount += 2;

				System.Windows.Forms.Control ctl = buttonInfo.Owner.GetControl( buttonInfo.OwnerContext );
				int dim = Touch.TouchUtilities.GetTouchElementSize( ctl, TouchElementSizes.Optimal ).Width;
				int w = buttonCount * dim;
				int h = Touch.TouchUtilities.GetTouchElementSize( ctl, TouchElementSizes.Optimal ).Height;
				return new Size( w, h );
			}

			// Outside touch mode every button is sized as a square with the system vertical
			// scrollbar width, scaled for the control.
			int scrollbarWidth = ScaledSystemInformation.GetVerticalScrollBarWidth( buttonInfo.Control );

			Orientation orientation = this.orientation;
			switch ( orientation )
			{
				// Horizontal buttons sit side by side. For example, with FirstOrLast and
				// NextOrPreviousItem set and a 17-pixel scrollbar width, buttonCount is 4 and the
				// result is 68 x 17.
				case Orientation.Horizontal:
				{
					int buttonCount = 0;

					if ( ( this.spinButtonType & SpinButtonTypes.FirstOrLast ) == SpinButtonTypes.FirstOrLast )
						buttonCount += 2;
					if ( ( this.spinButtonType & SpinButtonTypes.NextOrPreviousItem ) == SpinButtonTypes.NextOrPreviousItem )
						buttonCount += 2;
					if ( ( this.spinButtonType & SpinButtonTypes.NextOrPreviousPage ) == SpinButtonTypes.NextOrPreviousPage )
						buttonCount += 2;

					return new Size( buttonCount * scrollbarWidth, scrollbarWidth );
				}
				// Vertical orientation always returns a single square, whatever the button type.
				default:
				{
					return new Size( scrollbarWidth, scrollbarWidth );
				}
			}// end of switch ( orientation )
		}

		#endregion CalculatePreferredSize

		#region InitializeFrom

		/// <summary>
		/// Initializes values of this object from another editor button object of the same type.
		/// </summary>
		/// <param name="button">Object that owns this element.</param>
		protected internal override void InitializeFrom(EditorButtonBase button)
		{
			// Base values are copied first; when the source is not a SpinEditorButton only those
			// base values are copied.
			base.InitializeFrom(button);
			
		    SpinEditorButton sourceButton = button as SpinEditorButton;
			if (sourceButton == null)
				return;

            
			// Fields are assigned directly, so these copies skip the setters' range checks and
			// change notifications.
			this.canSpinFirst					= sourceButton.canSpinFirst;
			this.canSpinLast					= sourceButton.canSpinLast;
			this.canSpinNextPage				= sourceButton.canSpinNextPage;
			this.canSpinPreviousPage			= sourceButton.canSpinPreviousPage;
			this.canSpinPreviousItem			= sourceButton.canSpinPreviousItem;
			this.canSpinNextItem				= sourceButton.canSpinNextItem;
			this.spinButtonType					= sourceButton.spinButtonType;
			this.orientation					= sourceButton.orientation;
			this.initialDelay					= sourceButton.initialDelay;
			this.interval						= sourceButton.interval;
			this.acceleratedInterval			= sourceButton.acceleratedInterval;
			this.accelerationThreshold			= sourceButton.accelerationThreshold;
			// This one goes through the property, so it raises a change notification when the
			// value differs.
			this.AccelerationEnabled			= sourceButton.AccelerationEnabled;
			this.buttonStyle					= sourceButton.buttonStyle;
			
		}
		#endregion // InitializeFrom

		#region CreateInstanceDescriptor
		/// <summary>
		/// Creates an instance descriptor for this object. This is used by the
		/// code serializing mechanism to create and initialize instances of
		/// EditorButtonBase objects.
		/// </summary>		
		/// <param name="context">Context object that contains information about the current serialization session.</param>
		/// <returns>Returns null if there is an error creating the instance descriptor.</returns>
		protected override InstanceDescriptor CreateInstanceDescriptor(ITypeDescriptorContext context)
		{
			Type type = typeof(SpinEditorButton);

			// With a non-empty Key the designer emits the string constructor; a null or empty key
			// uses the parameterless one. Passing false marks the descriptor as incomplete, so the
			// serializer also writes the remaining property values.
			if ( this.Key!=null && this.Key.Length > 0 )
				return new InstanceDescriptor( type.GetConstructor(new Type[] { typeof(string) }), new object[] { this.Key }, false );
			return new InstanceDescriptor( type.GetConstructor(new Type[0]), new object[0], false );
		}
		#endregion //CreateInstanceDescriptor

		#endregion // Base Class Overrides

		#region Properties

		#region CanSpinNextItem

        /// <summary>
        /// Returns/sets a value that determines whether or whether not the button behaves like a next item button.
        /// </summary>
        [LocalizedDescription("LD_SpinEditorButton_P_CanSpinNextItem")]
        [LocalizedCategory("LC_Behavior")]
		[DefaultValue(SpinEditorButton.CanSpinDefault)]
        public bool CanSpinNextItem
		{
			get { return this.canSpinNextItem; }
			set
			{
				// Assigning the current value returns early without a notification; the other
				// property setters follow the same pattern.
				if (this.canSpinNextItem == value)
					return;

				this.canSpinNextItem = value;

                this.NotifyPropChange(EditorButtonPropertyId.CanSpinNextItem);
			}
		}


		#endregion //CanSpinNextItem

		#region CanSpinPreviousItem

        /// <summary>
        /// Returns/sets a value that determines whether or whether not the button behaves like a previous item button.
        /// </summary>
        [LocalizedDescription("LD_SpinEditorButton_P_CanSpinPreviousItem")]
        [LocalizedCategory("LC_Behavior")]
		[DefaultValue(SpinEditorButton.CanSpinDefault)]
        public bool CanSpinPreviousItem
		{
			get { return this.canSpinPreviousItem; }
			set
			{
				if (this.canSpinPreviousItem == value)
					return;

				this.canSpinPreviousItem = value;

                this.NotifyPropChange(EditorButtonPropertyId.CanSpinPreviousItem);
			}
		}


		#endregion //CanSpinPreviousItem

		#region CanSpinNextPage

        /// <summary>
        /// Returns/sets a value that determines whether or whether not the button behaves like a next page button.
        /// </summary>
        [LocalizedDescription("LD_SpinEditorButton_P_CanSpinNextPage")]
        [LocalizedCategory("LC_Behavior")]
		[DefaultValue(SpinEditorButton.CanSpinDefault)]
        public bool CanSpinNextPage
		{
			get { return this.canSpinNextPage; }
			set
			{
				if (this.canSpinNextPage == value)
					return;

				this.canSpinNextPage = value;

                this.NotifyPropChange(EditorButtonPropertyId.CanSpinNextPage);
			}
		}


		#endregion //CanSpinNextPage

		#region CanSpinPreviousPage

        /// <summary>
        /// Returns/sets a value that determines whether or whether not the button behaves like a previous page button.
        /// </summary>
        [LocalizedDescription("LD_SpinEditorButton_P_CanSpinPreviousPage")]
        [LocalizedCategory("LC_Behavior")]
		[DefaultValue(SpinEditorButton.CanSpinDefault)]
        public bool CanSpinPreviousPage
		{
			get { return this.canSpinPreviousPage; }
			set
			{
				if (this.canSpinPreviousPage == value)
					return;

				this.canSpinPreviousPage = value;

                this.NotifyPropChange(EditorButtonPropertyId.CanSpinPreviousPage);				
			}
		}
		#endregion //CanSpinPreviousPage
		
		#region CanSpinFirst
        /// <summary>
        /// Returns/sets a value that determines whether or whether not the button behaves like a first button.
        /// </summary>
        [LocalizedDescription("LD_SpinEditorButton_P_CanSpinFirst")]
        [LocalizedCategory("LC_Behavior")]
		[DefaultValue(SpinEditorButton.CanSpinDefault)]
        public bool CanSpinFirst
		{
			get { return this.canSpinFirst; }
			set
			{
				if (this.canSpinFirst == value)
					return;

				this.canSpinFirst = value;

                this.NotifyPropChange(EditorButtonPropertyId.CanSpinFirst);				
			}
		}
		#endregion //CanSpinFirst

		#region CanSpinLast

        /// <summary>
        /// Returns/sets a value that determines whether or whether not the button behaves like a last button.
        /// </summary>
        [LocalizedDescription("LD_SpinEditorButton_P_CanSpinLast")]
        [LocalizedCategory("LC_Behavior")]
		[DefaultValue(SpinEditorButton.CanSpinDefault)]
        public bool CanSpinLast
		{
			get { return this.canSpinLast; }
			set
			{
				if (this.canSpinLast == value)
					return;

				this.canSpinLast = value;

                this.NotifyPropChange(EditorButtonPropertyId.CanSpinLast);				
			}
		}
		#endregion //CanSpinLast

		#region InitialDelay

        /// <summary>
        /// Gets/sets the delay, in milliseconds, between when a button is pressed and when automatic scrolling begins.
        /// </summary>
        [LocalizedDescription("LD_SpinEditorButton_P_InitialDelay")]
        [LocalizedCategory("LC_Behavior")]
		[DefaultValue(SpinEditorButton.InitialDelayDefault)]
        public int InitialDelay
		{
			get { return this.initialDelay; }
			set
			{
				if (this.initialDelay == value)
					return;
				
				// Zero is accepted, and any negative delay throws. The equality check runs first,
				// so assigning the current value never reaches this test.
				if (value < 0)
					throw new ArgumentOutOfRangeException("InitialDelay", SR.GetString("LE_ArgumentOutOfRangeException_SpinButtonIntervalSettings_InitialDelay"));

				this.initialDelay = value;
                this.NotifyPropChange(EditorButtonPropertyId.InitialDelay);				
			}
		}
		#endregion //InitialDelay

		#region Interval

        /// <summary>
        /// Gets/sets the interval, in milliseconds, between repeated spins while a button is held down.
        /// </summary>
        [LocalizedDescription("LD_SpinEditorButton_P_Interval")]
        [LocalizedCategory("LC_Behavior")]
		[DefaultValue(SpinEditorButton.IntervalDefault)]
        public int Interval
		{
			get { return this.interval; }
			set
			{
				if (this.interval == value)
					return;
				
				// The lower bound here is -1, not 0, so -1 is accepted and -2 or below throws.
				if (value < -1)
					throw new ArgumentOutOfRangeException("Interval", SR.GetString("LE_ArgumentOutOfRangeException_SpinButtonIntervalSettings_Interval"));

				this.interval = value;
                this.NotifyPropChange(EditorButtonPropertyId.Interval);				
			}
		}
		#endregion //Interval

		#region Orientation

        /// <summary>
		/// Determines whether the spin direction is horizontal or vertical.
		/// </summary>
        [LocalizedDescription("LD_SpinEditorButton_P_Orientation")]
        [LocalizedCategory("LC_Appearance")]
		[DefaultValue(SpinEditorButton.OrientationDefault)]
        public Orientation Orientation
		{
			get { return this.orientation; }
			set
			{
				if (this.orientation == value)
					return;

				// Rejects integers cast to Orientation that are not named members of the enum.
				if (!Enum.IsDefined(typeof(Orientation), value))
					throw new InvalidEnumArgumentException("value", (int)value, typeof(Orientation));

				this.orientation = value;
                this.NotifyPropChange(EditorButtonPropertyId.Orientation);				
			}
		}
		#endregion // Orientation

		#region SpinButtonType

        /// <summary>
        /// Identifies the type of behavior that is available for a multi-button structure.
        /// </summary>
        [LocalizedDescription("LD_SpinEditorButton_P_SpinButtonType")]
        [LocalizedCategory("LC_Appearance")]
		[DefaultValue(SpinEditorButton.SpinButtonTypeDefault)]
        public SpinButtonTypes SpinButtonType
		{
			get { return this.spinButtonType; }
			set
			{
                // No validation happens here, so any combination of SpinButtonTypes flags is
                // stored as given.
                if (this.spinButtonType == value)
					return;

                this.spinButtonType = value;
                this.NotifyPropChange(EditorButtonPropertyId.SpinButtonType);					
			}
		}
		#endregion //SpinButtonType

		#region UIElementType

		/// <summary>
		/// Gets the type for the spinner.
		/// </summary>
		protected internal override Type UIElementType
		{
			get { return typeof( EditorButtonSpinButtonUIElement ); }
		}

		#endregion //UIElementType

		#region Style

        /// <summary>
        /// Gets/sets the style to be used for the button.
        /// </summary>
        [LocalizedDescription("LD_SpinEditorButton_P_ButtonStyle")]
        [LocalizedCategory("LC_Appearance")]
		[DefaultValue(UIElementButtonStyle.Default)]
        public UIElementButtonStyle ButtonStyle
		{
			get { return this.buttonStyle; }
			set
			{
				if ( this.buttonStyle == value )
					return;

				// Undefined numeric values cast to UIElementButtonStyle are rejected before the
				// value is stored.
				if ( !Enum.IsDefined( typeof( UIElementButtonStyle ), value ) )
					throw new InvalidEnumArgumentException( "value", (int)value, typeof( UIElementButtonStyle ) );

				this.buttonStyle = value;

				this.NotifyPropChange( EditorButtonPropertyId.ButtonStyle );
			}
		}

		#endregion //Style

		#endregion // Properties

		#region Methods

		#region UIA Implementation

		#region CreateUIAutomationProvider

		/// <summary>
		/// Creates the UI automation provider for this button.
		/// </summary>
		/// <param name="parent">The parent provider.</param>
		/// <param name="fragmentRoot">The root provider of the fragment.</param>
		/// <returns>The provider for this button.</returns>
		public override EditorButtonBase.EditorButtonBaseUIAProviderStub CreateUIAutomationProvider( FragmentUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot )
		{
			return new EditorButtonBase.SpinEditorButtonUIAProviderStub( this, parent, fragmentRoot );
		}

		#endregion // CreateUIAutomationProvider

		#region DoDefaultAction

		/// <summary>
		/// Raises the click for a UI automation request. Nothing happens without a parent provider
		/// or when the editor cannot enter edit mode, so handlers only run while the editor is
		/// editing.
		/// </summary>
		internal virtual void DoDefaultAction( EmbeddableEditorBase.EmbeddableEditorUIAProviderStub parent, SpinButtonItem spinButtonItem )
		{
			if ( parent == null )
				return;

			if ( false == parent.EnterEditMode() )
				return;

			this.OnSpinButtonClick( new SpinButtonClickEventArgs( this, parent.EditorOwner, parent.EditorOwnerContext, spinButtonItem ) );
		}

		#endregion // DoDefaultAction

		#region CreateAccessibilityInstance

		/// <summary>
		/// Creates the accessible object for this button.
		/// </summary>
		/// <param name="parent"></param>
		/// <returns></returns>
		protected internal override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance( Infragistics.Win.EmbeddableEditorBase.EmbeddableEditorAccessibleObject parent )
		{
			return new SpinEditorButton.SpinEditorButtonAccessibleObject( parent, this ).AccessibleObject;
		}
		#endregion //CreateAccessibilityInstance

		#region DoDefaultAction

		/// <summary>
		/// Called whenever an action is to be performed on a button item.
		/// </summary>
		protected virtual void DoDefaultAction( AccessibleObject buttonAccessibleObject, SpinButtonItem item )
		{
			// The standard AccessibleObject is mapped back to its wrapper to reach the owning
			// editor's accessible object; if it is not an editor-button wrapper, the request is
			// ignored.
			EditorButtonBase.EditorButtonBaseAccessibleObject buttonAccObj
				= AccessibleObjectWrapper.FromAccessibleObject( buttonAccessibleObject ) as EditorButtonBase.EditorButtonBaseAccessibleObject;

			if ( buttonAccObj == null )
				return;

			EmbeddableEditorBase.EmbeddableEditorAccessibleObject parent = buttonAccObj.InternalParent;

			if ( parent == null )
				return;

			// The click is raised only after edit mode is entered, and it carries the editor owner
			// and context of the accessible parent.
			if ( false == parent.EnterEditMode() )
				return;

			this.OnSpinButtonClick( new SpinButtonClickEventArgs( this, parent.Owner, parent.OwnerContext, item ) );
		}

		#endregion // DoDefaultAction

		#region UI Role Methods

		/// <summary>
		/// Resolves the effective button style. A role style is looked up only when the element has
		/// a component role, and otherwise Default is used; CalculateResolvedValue then combines it
		/// with this button's ButtonStyle, falling back to Default.
		/// </summary>
		internal UIElementButtonStyle GetButtonStyleHelper( UIElement editorButtonElem )
		{
			// get style from the resolved role if there is one that has this property.
			ComponentRole componentRole = editorButtonElem.GetComponentRole();
			UIRole uiRole = editorButtonElem.UIRole;
			UIElementButtonStyle roleButtonStyle = null != componentRole
				? uiRole.GetButtonStyle( componentRole )
				: UIElementButtonStyle.Default;

			// return the resolved style
			return StyleUtilities.CalculateResolvedValue( componentRole, roleButtonStyle, this.ButtonStyle, UIElementButtonStyle.Default );
		}

		#endregion // UI Role Methods

		#endregion //UIA Implementation

		#region ResolveAppearance

		/// <summary>
		/// Resolves the appearance for the editor button.
		/// </summary>
		/// <param name="state">The current state for which to resolve.</param>
		/// <param name="appearance">The appearance data to merge into.</param>
		/// <param name="requestedPropFlags">The properties to include in the resolution.</param>
		/// <param name="role">UI Role</param>
		/// <param name="componentRole">Component Role</param>
		protected internal virtual void ResolveAppearance( UIElementButtonState state, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags
			, UIRole role, ComponentRole componentRole )
		{
			// State is a flags value, so each bit is tested on its own.
			bool mouseDown = ( UIElementButtonState.MouseDown == ( state & UIElementButtonState.MouseDown ) );
			bool mouseOver = ( UIElementButtonState.MouseOver == ( state & UIElementButtonState.MouseOver ) );

			Infragistics.Win.AppStyling.ResolutionOrderInfo roInfo = ComponentRole.GetResolutionOrderInfo( componentRole );
			// State-specific role appearances apply whenever the style takes part at all. Pressed
			// is merged before HotTracked when both bits are set, mouse over alone gets only
			// HotTracked, and mouse down without mouse over gets neither.
			if ( roInfo.UseStyleBefore || roInfo.UseStyleAfter )
			{
				if ( null != role )
				{
					// if we are touching both MouseDown and MouseOver bits
					if ( mouseDown && mouseOver )
						role.ResolveAppearance( ref appearance, ref requestedPropFlags, RoleState.Pressed );

					if ( mouseOver )
						role.ResolveAppearance( ref appearance, ref requestedPropFlags, RoleState.HotTracked );
				}	
			}

			// The normal role appearance is merged either before the button's own Appearance
			// (UseStyleBefore) or after it (UseStyleAfter), depending on the resolution order.
			if ( roInfo.UseStyleBefore
				&& null != role
				)
				role.ResolveAppearance( ref appearance, ref requestedPropFlags, RoleState.Normal );

			// Get the non-style appearances after the style. That way individual appearance
			// properties can be overriden by the style.
			//
			if ( this.HasAppearance && roInfo.UseControlInfo )
				this.Appearance.MergeData( ref appearance, ref requestedPropFlags );

			if ( roInfo.UseStyleAfter
				&& null != role
				)
				role.ResolveAppearance( ref appearance, ref requestedPropFlags, RoleState.Normal );
		}

		#endregion // ResolveAppearance

		#endregion // Methods


		#region SpinEditorButtonAccessibleObject class

		/// <summary>
		/// Accessibility helper.
		/// </summary>
		protected internal class SpinEditorButtonAccessibleObject : EditorButtonBase.EditorButtonBaseAccessibleObject
		{
			#region Private Members

			/// <summary>
			/// Lazily filled cache of the six item accessible objects, indexed by column position 0
			/// (First) through 5 (Last) regardless of orientation.
			/// </summary>
			private SpinEditorButton.SpinButtonItemAccessibleObject[] buttons;
			private const int ButtonCount = 6;

			#endregion // Private Members

			#region Constructor

			/// <summary>
			/// Initializes a new instance of <see cref="SpinEditorButtonAccessibleObject"/>
			/// </summary>
			/// <param name="parent">parent accessibility object</param>
			/// <param name="button">Button whose accessibility info is represented by the 
			/// current instance of the button item accessibility object.</param>
			public SpinEditorButtonAccessibleObject( EmbeddableEditorBase.EmbeddableEditorAccessibleObject parent, SpinEditorButton button ) : base( parent, button )
			{
			}

			#endregion // Constructor

			#region Base Class Overrides

			#region GetChild

			/// <summary>
			/// Gets the child clild <see cref="AccessibleObject"/> object based on the index.
			/// </summary>
			/// <param name="index">Index of the child accessbile obejct to retrieve.</param>
			/// <returns>Child accessible object.</returns>
			public override AccessibleObject GetChild( int index )
			{
				// Negative indexes and indexes above 6 return null here; index 6 passes this test,
				// and GetButton then returns null for it.
				if ( index < 0 || index > ButtonCount )
					return null;
                
				return this.GetButton( index );
			}

			#endregion //GetChild

			#region GetChildCount

			/// <summary>
			/// Gets the number of chidren accessible objects that this accessible element has.
			/// </summary>
			/// <returns>Count of children</returns>
			public override int GetChildCount()
			{
				// Reports the base class's children plus one for each of the six spin items.
				return base.GetChildCount() + ButtonCount;
			}

			#endregion //GetChildCount

			#endregion // Base Class Overrides

			#region Methods

			/// <summary>
			/// Maps a child index to a cached item object. Vertical order is reversed, so in a
			/// vertical button index 0 yields Last and index 5 yields First, while in a horizontal
			/// button index 0 yields First.
			/// </summary>
			private AccessibleObject GetButton( int index )
			{
				if ( null == this.buttons )
					buttons = new SpinButtonItemAccessibleObject[ButtonCount];

				// The array has exactly ButtonCount slots, so any index of 6 or more returns null
				// before the slot lookup.
				if ( index >= buttons.Length )
					return null;

				bool isVertical = ((SpinEditorButton)this.Button).Orientation == Orientation.Vertical;

				int idx = isVertical ? 5 - index : index;
				
				// Each item object is created once on first request and reused afterwards, so
				// accessibility clients see the same object on later calls.
				if ( null == buttons[idx] )
				{
					switch ( idx )
					{
						case 0:
							buttons[idx] = new SpinButtonItemAccessibleObject( this, SpinButtonItem.First );
							break;
						case 1:
							buttons[idx] = new SpinButtonItemAccessibleObject( this, SpinButtonItem.PreviousPage );
							break;
						case 2:
							buttons[idx] = new SpinButtonItemAccessibleObject( this, SpinButtonItem.PreviousItem );
							break;
						case 3:
							buttons[idx] = new SpinButtonItemAccessibleObject( this, SpinButtonItem.NextItem );
							break;
						case 4:
							buttons[idx] = new SpinButtonItemAccessibleObject( this, SpinButtonItem.NextPage );
							break;
						case 5:
							buttons[idx] = new SpinButtonItemAccessibleObject( this, SpinButtonItem.Last );
							break;

					}
				}

				return buttons[idx].AccessibleObject;
			}


			/// <summary>
			/// Finds the drawn scroll button for an item by scanning the spin element's children.
			/// It returns null when the button's element is not a SpinButtonUIElement or when no
			/// child matches.
			/// </summary>
			internal UIElement GetSpinItemElement( SpinButtonItem item )
			{
				SpinButtonUIElement spinButtonUIE = this.UIElement as SpinButtonUIElement;

				if ( null == spinButtonUIE )
					return null;

				foreach( UIElement elem in spinButtonUIE.ChildElements )
				{
					SpinScrollButtonUIElement spinScrollButtonUIE = elem as SpinScrollButtonUIElement;

					if ( null != spinScrollButtonUIE
						// The button type is needed because more than one button can
						// go in the same direction.
						// 
						&& item == GetSpinButtonItem( spinScrollButtonUIE.Direction, spinScrollButtonUIE.SpinButtonType )
						)
						return spinScrollButtonUIE;
				}
                
				return null;
			}

			/// <summary>
			/// Left or Down means the lower item of a pair and any other direction the upper one.
			/// Types other than FirstOrLast and NextOrPreviousPage fall to the item pair.
			/// </summary>
			private static SpinButtonItem GetSpinButtonItem( ScrollButton direction, SpinButtonTypes buttonType )
			{
				switch ( buttonType )
				{
					case SpinButtonTypes.FirstOrLast:
						return direction == ScrollButton.Left || direction == ScrollButton.Down ? SpinButtonItem.First : SpinButtonItem.Last;
					case SpinButtonTypes.NextOrPreviousPage:
						return direction == ScrollButton.Left || direction == ScrollButton.Down ? SpinButtonItem.PreviousPage : SpinButtonItem.NextPage;
					default:
						return direction == ScrollButton.Left || direction == ScrollButton.Down ? SpinButtonItem.PreviousItem : SpinButtonItem.NextItem;
				}				
			}

			/// <summary>
			/// Gives an item's child index for the current orientation. For example, NextItem is
			/// column 3, which becomes 5 - 3 = 2 when vertical.
			/// </summary>
			private static int IndexOf( SpinButtonItem item, bool isVertical )
			{
				int colIndex = IndexOf( item );

				return isVertical ? 5 - colIndex : colIndex;
			}

			/// <summary>
			/// Column order matches the case order in GetButton: First, PreviousPage, PreviousItem,
			/// NextItem, NextPage, Last.
			/// </summary>
			private static int IndexOf( SpinButtonItem item )
			{
				switch ( item )
				{
					case SpinButtonItem.PreviousItem:
						return 2;
					case SpinButtonItem.NextItem:
						return 3;
					case SpinButtonItem.PreviousPage:
						return 1;
					case SpinButtonItem.NextPage:
						return 4;
					case SpinButtonItem.First:
						return 0;
					case SpinButtonItem.Last:
						return 5;
				}

				// Values not listed in the switch fall back to the PreviousItem column.
				return 2; // previous item
			}

			#endregion //Methods			
    
			#region PerformChildNavigation

			/// <summary>
			/// Moves between sibling items. dirMatch true steps to the next lower child index and
			/// false to the next higher, and the up and down flags are used only to reject
			/// directions that do not fit the orientation.
			/// </summary>
			internal AccessibleObject PerformChildNavigation( SpinButtonItemAccessibleObject child, AccessibleNavigation direction )
			{
				bool up = false;
				bool down = false;
				bool dirMatch = false;

                switch (direction)
                {
                    case AccessibleNavigation.Up:
                    case AccessibleNavigation.Left:
                        {
                            // Up sets up, Left sets down, and both set dirMatch, so they move
                            // toward lower indexes.
                            up = direction == AccessibleNavigation.Up;
                            down = !up;
                            dirMatch = true;
                        }
                        break;

                    case AccessibleNavigation.Down:
                    case AccessibleNavigation.Right:
                        {
                            // Down sets up and Right sets down, both with dirMatch false. Together
                            // with the check below, vertical accepts only Up/Down and horizontal
                            // only Left/Right.
                            up = direction == AccessibleNavigation.Down;
                            down = !up;
                            dirMatch = false;
                        }
                        break;

                    // Next and Previous set neither flag, so they skip the orientation check and
                    // work in both layouts, with Previous moving to a lower index.
                    case AccessibleNavigation.Next:
                    case AccessibleNavigation.Previous:
                        {
                            up = false;
                            down = false;
                            dirMatch = direction == AccessibleNavigation.Previous;
                        }
                        break;

                    // FirstChild and LastChild ask the child item for its own children and return
                    // null when it has none.
                    case AccessibleNavigation.FirstChild:
                        {
                            int childCount = child.GetChildCount( );
                            return childCount > 0 ? child.GetChild( 0 ) : null;
                        }

                    case AccessibleNavigation.LastChild:
                        {
                            int childCount = child.GetChildCount( );
                            return childCount > 0 ? child.GetChild( childCount - 1 ) : null;
                        }
                } // end of switch ( direction )

				SpinEditorButton spinButton = this.Button as SpinEditorButton;

				if ( null == spinButton )
					return null;

				bool isVertical = spinButton.Orientation == System.Windows.Forms.Orientation.Vertical;

				// Rejects directions that do not fit the layout: Left/Right on a vertical button,
				// and Up/Down on a horizontal one.
				if ( isVertical && down || ! isVertical && up )
					return null;

				int itemIndex = IndexOf( child.Id, isVertical );
				// No move past either end. The upper bound compares against GetChildCount, which
				// includes the base class's children as well as the six items.
				if ( itemIndex == -1 || dirMatch && itemIndex == 0 || 
					( ! dirMatch && itemIndex == GetChildCount( ) - 1 ) )
					return null;

				// The target index is looked up again through GetChild, which applies the same
				// orientation reversal. For example, vertical with NextItem at index 2 and Up
				// gives GetChild(1), which maps to column 4, NextPage.
				return dirMatch ? GetChild( itemIndex - 1 ) : GetChild( itemIndex + 1 );
			}

			#endregion // PerformChildNavigation
		}

		#endregion // SpinEditorButtonAccessibleObject class

		#region SpinButtonItemAccessibleObject class

		/// <summary>
		/// Accessible object for one spin item. It holds only its parent and item kind, and reads
		/// every live value (bounds, state) from the parent button and its drawn element on demand.
		/// </summary>
		internal class SpinButtonItemAccessibleObject : AccessibleObjectWrapper
		{
			#region Private Vars

			private SpinEditorButton.SpinEditorButtonAccessibleObject parent;
			private SpinButtonItem item;

			#endregion // Private Vars

			#region Constructor

			internal SpinButtonItemAccessibleObject( SpinEditorButton.SpinEditorButtonAccessibleObject parent, 
				SpinButtonItem item )
			{
                this.parent = parent;
				this.item   = item;
			}

			#endregion // Constructor

			#region Base Class Overrides

			#region GetMarshallingControl

			protected override System.Windows.Forms.Control GetMarshallingControl()
			{
				return parent.MarshallingControl;
			}

			#endregion // GetMarshallingControl

			#region Role

			public override System.Windows.Forms.AccessibleRole Role
			{
				get
				{
					return System.Windows.Forms.AccessibleRole.PushButton;
				}
			}

			#endregion // Role

			#region Parent

			public override AccessibleObject Parent
			{
				get{ return parent.AccessibleObject; }
			}

			#endregion // Parent
            
			#region Bounds

			public override Rectangle Bounds
			{
				get
				{
					// Bounds come from the drawn scroll button converted to screen coordinates.
					// They are empty when the element is not found or its control is disposed or
					// being disposed.
					UIElement element = parent.GetSpinItemElement( item );

					if ( null != element )
					{
						System.Windows.Forms.Control ctrl = element.Control;

						if ( null != ctrl && false == ctrl.IsDisposed && false == ctrl.Disposing )
							return ctrl.RectangleToScreen( element.Rect );
					}

					return Rectangle.Empty;
				}
			}

			#endregion // Bounds

			#region State

			public override AccessibleStates State
			{
				get
				{
					// Flags are built in two independent passes: visibility and mouse state first,
					// then availability.
					AccessibleStates rtn = AccessibleStates.None;

					SpinEditorButton btn = parent.Button as SpinEditorButton;

					// A parent button that is not a SpinEditorButton yields only Unavailable.
					if ( null == btn )
						return rtn | AccessibleStates.Unavailable;
					
					// is invisible?
					if ( false == btn.Visible )
					{
						rtn |= AccessibleStates.Invisible;
					}
					else
					{
						bool valid = true;
                        
						switch ( this.item )
						{
							case SpinButtonItem.PreviousItem:
							case SpinButtonItem.NextItem:
                                // Here any overlapping bit counts (!= 0), which is looser than the
                                // all-bits test in CalculatePreferredSize.
                                valid = ( btn.SpinButtonType & SpinButtonTypes.NextOrPreviousItem ) != 0;
                                break;
							case SpinButtonItem.PreviousPage:
							case SpinButtonItem.NextPage:
								valid = ( btn.SpinButtonType & SpinButtonTypes.NextOrPreviousPage ) != 0;
								break;
							case SpinButtonItem.First:
							case SpinButtonItem.Last:
								valid = ( btn.SpinButtonType & SpinButtonTypes.FirstOrLast ) != 0;
								break;
						}

						if ( false == valid )
						{
							rtn |= AccessibleStates.Invisible;
						}
						else
						{
							// An item whose type is included but has no element, or an element
							// with an empty rectangle, is also reported Invisible.
							UIElement element = parent.GetSpinItemElement( item );
							if ( null == element ||  element.Rect.IsEmpty )
							{
								rtn |= AccessibleStates.Invisible;
							}
							else
							{
								if ( element is ButtonUIElementBase )
								{
									ButtonUIElementBase buttonUIElement = element as ButtonUIElementBase;

									// Pressed takes priority, and HotTracked is reported only when
									// the mouse is over the button without being down on it.
									if ( buttonUIElement.IsMouseDownAndOver )
									{
										rtn |= AccessibleStates.Pressed;
									}
									else if ( element is ButtonUIElementBase && ( element as ButtonUIElementBase ).IsMouseOver )
									{
										rtn |= AccessibleStates.HotTracked;
									}								
								}
							}
						}
					}
                    
					// Availability is checked even for invisible items. A disabled button makes
					// every item Unavailable, and otherwise the matching CanSpin flag decides.
					if ( !btn.Enabled )
					{
						rtn |= AccessibleStates.Unavailable;
					}
					else
					{
						bool valid = false;
                        
						switch ( this.item )
						{
							case SpinButtonItem.PreviousItem:
								valid = btn.CanSpinPreviousItem;
								break;
							case SpinButtonItem.NextItem:
								valid = btn.CanSpinNextItem;
								break;
							case SpinButtonItem.PreviousPage:
								valid = btn.CanSpinPreviousPage;
								break;
							case SpinButtonItem.NextPage:
								valid = btn.CanSpinNextPage;
								break;
							case SpinButtonItem.First:
								valid = btn.CanSpinFirst;
								break;
							case SpinButtonItem.Last:
								valid = btn.CanSpinLast;
								break;
						}

						if ( !valid )
						{
							rtn |= AccessibleStates.Unavailable;
						}
						else
						{
							// For an item that may spin, ReadOnly and Unavailable are inherited
							// from the parent button's accessible state. For example, an enabled
							// button whose parent reports ReadOnly makes every allowed item
							// ReadOnly as well.
							AccessibleStates obj = this.parent.State;

							if ( ( obj & AccessibleStates.ReadOnly ) != 0 )
							{
								rtn |= AccessibleStates.ReadOnly;
							}

							if ( ( obj & AccessibleStates.Unavailable ) != 0 )
							{
								rtn |= AccessibleStates.Unavailable;
							}
						}
					}

					return rtn;
				}
			}

			#endregion // State

			#region Name

			/// <summary>
			/// Gets/sets the name of the object
			/// </summary>
			public override String Name
			{
				get
				{
					// An explicitly set name wins; only when base.Name is null is a localized name
					// for the item kind returned.
					String name = base.Name;
					if ( name == null )
					{
						switch( this.item )
						{
							case SpinButtonItem.PreviousItem:
								return SR.GetString( "AccessibleActionSpinPreviousItem" );

							case SpinButtonItem.NextItem:
								return string.Concat( SR.GetString( "AccessibleActionSpinNextItem" ) );

							case SpinButtonItem.PreviousPage:
								return SR.GetString( "AccessibleActionSpinPreviousPage" );

							case SpinButtonItem.NextPage:
								return string.Concat( SR.GetString( "AccessibleActionSpinNextPage" ) );

							case SpinButtonItem.First:
								return SR.GetString( "AccessibleActionSpinFirst" );

							case SpinButtonItem.Last:
								return string.Concat( SR.GetString( "AccessibleActionSpinLast" ) );
						}
					}
					return name;
				}
				set 
				{
					base.Name = value;
				}
			}

			#endregion // Name

			#region DefaultAction

			public override String DefaultAction
			{
				get
				{
					// Returns the same localized text the Name getter uses for each item kind, and
					// an empty string for values not listed.
					switch( this.item )
					{
						case SpinButtonItem.PreviousItem:
							return SR.GetString( "AccessibleActionSpinPreviousItem" );

						case SpinButtonItem.NextItem:
							return SR.GetString( "AccessibleActionSpinNextItem" );

						case SpinButtonItem.PreviousPage:
							return SR.GetString( "AccessibleActionSpinPreviousPage" );

						case SpinButtonItem.NextPage:
							return SR.GetString( "AccessibleActionSpinNextPage" );

						case SpinButtonItem.First:
							return SR.GetString( "AccessibleActionSpinFirst" );

						case SpinButtonItem.Last:
							return SR.GetString( "AccessibleActionSpinLast" );

						default:
							return String.Empty;
					}
				}
			}

			#endregion // DefaultAction

			#region DoDefaultAction

			public override void DoDefaultAction()
			{
				// Hands the parent's standard AccessibleObject to the button's protected
				// DoDefaultAction, which unwraps it again and raises the click after entering edit
				// mode.
				SpinEditorButton btn = parent.Button as SpinEditorButton;

				if ( null == btn )
					return;

				btn.DoDefaultAction( this.parent.AccessibleObject, item );
			}

			#endregion // DoDefaultAction

			#region Navigate

			public override AccessibleObject Navigate(AccessibleNavigation direction)
			{
				// All navigation is resolved by the parent, which knows the item order and the
				// orientation.
				return parent.PerformChildNavigation( this, direction );
			}

			#endregion // Navigate

			#region CanPerformDefaultAction

			protected override bool CanPerformDefaultAction
			{
				get
				{
					// A disabled button blocks the default action before the base check is
					// consulted.
					if ( ! this.parent.Button.Enabled ) 
						return false;

					return base.CanPerformDefaultAction;
				}
			}

			#endregion // CanPerformDefaultAction

			#endregion // Base Class Overrides

			#region Internal Properties

			internal SpinButtonItem Id { get{ return this.item; } }

			#endregion // Internal Properties
		}

		#endregion // SpinButtonItemAccessibleObject class

		#region Public Events

		#region SpinButtonClick

		/// <summary>
		/// Triggered whenever a spin button is clicked
		/// </summary>
        /// <seealso cref="SpinButtonClickEventArgs"/>
        /// <seealso cref="EditorButtonEventArgs"/>
        public event SpinButtonClickEventHandler SpinButtonClick
		{
			// Delegate.Combine and Remove return new delegates, so the field is reassigned on each
			// subscription change; Remove of a handler that is not attached leaves the field
			// unchanged.
			add { spinButtonClickDelegate = (SpinButtonClickEventHandler)Delegate.Combine(spinButtonClickDelegate, value); }
            remove { spinButtonClickDelegate = (SpinButtonClickEventHandler)Delegate.Remove(spinButtonClickDelegate, value); }
		}

		#endregion

		#endregion // Public Events

		#region Event Related

		#region OnSpinButtonClick

        /// <summary>
        /// Invoked when the spin button is clicked
        /// </summary>
        /// <param name="e">Event Arguments</param>
        /// <seealso cref="SpinButtonClickEventArgs"/>
        protected internal virtual void OnSpinButtonClick(SpinButtonClickEventArgs e)
		{
			// Handlers run synchronously with this button as sender, and nothing happens when no
			// handler is attached.
			if (this.spinButtonClickDelegate != null)
                this.spinButtonClickDelegate(this, e);
		}

		#endregion //OnSpinButtonClick

		#endregion // Event Related

		#region SpinButtonIntervalSettings

		/// <summary>
		/// Gets/sets a value indicating whether acceleration is enabled.
		/// </summary>
        [LocalizedDescription("LD_SpinEditorButton_P_AccelerationEnabled")]
        [LocalizedCategory("LC_Behavior")]
		[DefaultValue(false)]
		public bool AccelerationEnabled
		{
			get { return this.accelerationEnabled; }
			set
			{
				// Like the other setters, an unchanged value returns early, so no notification is
				// sent.
				if ( value == this.accelerationEnabled )
					return;

				this.accelerationEnabled = value;

                this.NotifyPropChange(EditorButtonPropertyId.AccelerationEnabled);
			}
		}

		private bool accelerationEnabled = false;

		/// <summary>
		/// Gets/sets the number of auto repeats till acceleration kicks in.
		/// </summary>
        [LocalizedDescription("LD_SpinEditorButton_P_AccelerationThreshold")]
        [DefaultValue(5)]
        [LocalizedCategory("LC_Behavior")]
		public int AccelerationThreshold
		{
			get { return this.accelerationThreshold; }
			set 
			{
				if ( value == this.accelerationThreshold )
					return;

				// Zero is accepted as a threshold, and only negative counts throw.
				if ( value < 0 )
					throw new ArgumentOutOfRangeException( "AccelerationThreshold", SR.GetString( "LE_ArgumentOutOfRangeException_SpinButtonIntervalSettings_AccelerationThreshold" ) );

				this.accelerationThreshold = value;

                this.NotifyPropChange(EditorButtonPropertyId.AccelerationThreshold);
			}
		}

		private int accelerationThreshold = 5;

        /// <summary>
		/// Gets/sets the number of milliseconds after acceleration kicks in.
		/// </summary>
		/// <seealso cref="AccelerationEnabled"/>
		/// <seealso cref="AccelerationThreshold"/>
		[DefaultValue(1)]
        [LocalizedDescription("LD_SpinEditorButton_P_AcceleratedInterval")]
        [LocalizedCategory("LC_Behavior")]
		public int AcceleratedInterval
		{
			get { return this.acceleratedInterval; }
			set
			{
				if ( value == this.acceleratedInterval )
					return;

				// The accelerated interval must be at least 1, which is also the field's default.
				if ( value < 1 )
					throw new ArgumentOutOfRangeException( "AcceleratedInterval", SR.GetString( "LE_ArgumentOutOfRangeException_SpinButtonIntervalSettings_AcceleratedInterval" ) );

				this.acceleratedInterval = value;

                this.NotifyPropChange(EditorButtonPropertyId.AcceleratedInterval);
			}
		}

		private int acceleratedInterval = 1;

		#endregion // SpinButtonIntervalSettings

    }
}
