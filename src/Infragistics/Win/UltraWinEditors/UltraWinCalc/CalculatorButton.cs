using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
	/// <summary>
	/// A button of the calculator: its key (the value or operator it pushes), the text it shows, its
	/// place on the keypad, its type, the keys that push it and its appearances.
	/// </summary>
	public class CalculatorButton : KeyedSubObjectBase
	{
		#region Private variables

		private bool visible = true;
		private string text;
		private int index = -1;
		private CalculatorButtonType type;
		private Keys keyCode;
		private Keys keyCodeAlternate;
		private Keys defaultKeyCode;
		private Keys defaultKeyCodeAlternate;
		private Appearance appearance;
		private Appearance hotTrackingAppearance;

		#endregion Private variables

		#region Constructors

		/// <summary>
		/// A button that holds a value or an operator for the calculator's engine.
		/// </summary>
		/// <param name="key">The value or operator.</param>
		/// <param name="type">The type of the button.</param>
		public CalculatorButton( string key, CalculatorButtonType type ) : base( key )
		{
			this.text = key;
			this.type = type;
		}

		/// <summary>
		/// A button of the keypad at the index, pushed by the key codes given (its defaults).
		/// </summary>
		internal CalculatorButton( bool visible, string text, int index, CalculatorButtonType type, Keys keyCode, Keys keyCodeAlternate )
		{
			this.visible = visible;
			this.text = text;
			this.index = index;
			this.type = type;
			this.keyCode = this.defaultKeyCode = keyCode;
			this.keyCodeAlternate = this.defaultKeyCodeAlternate = keyCodeAlternate;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// The position of the button on the keypad; -1 for a button of no keypad.
		/// </summary>
		[Browsable( false )]
		public int Index
		{
			get { return this.index; }
		}

		/// <summary>
		/// The type of the button.
		/// </summary>
		[Browsable( false )]
		public CalculatorButtonType Type
		{
			get { return this.type; }
		}

		/// <summary>
		/// The text the button shows.
		/// </summary>
		public string Text
		{
			get { return this.text; }
		}

		/// <summary>
		/// True if the button is shown (and takes clicks).
		/// </summary>
		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if ( value == this.visible )
					return;

				this.visible = value;
				this.NotifyPropChange( PropertyID.Visible );
			}
		}

		/// <summary>
		/// The key that pushes the button.
		/// </summary>
		public Keys KeyCode
		{
			get { return this.keyCode; }
			set
			{
				if ( value == this.keyCode )
					return;

				this.keyCode = value;
				this.NotifyPropChange( PropertyID.KeyCode );
			}
		}

		/// <summary>
		/// A second key that pushes the button.
		/// </summary>
		public Keys KeyCodeAlternate
		{
			get { return this.keyCodeAlternate; }
			set
			{
				if ( value == this.keyCodeAlternate )
					return;

				this.keyCodeAlternate = value;
				this.NotifyPropChange( PropertyID.KeyCodeAlternate );
			}
		}

		/// <summary>
		/// The appearance of the button.
		/// </summary>
		public Appearance Appearance
		{
			get
			{
				if ( null == this.appearance )
					this.appearance = new Appearance( );

				return this.appearance;
			}
		}

		/// <summary>
		/// The appearance of the button while the mouse is over it.
		/// </summary>
		public Appearance HotTrackingAppearance
		{
			get
			{
				if ( null == this.hotTrackingAppearance )
					this.hotTrackingAppearance = new Appearance( );

				return this.hotTrackingAppearance;
			}
		}

		/// <summary>
		/// True if a property of the button differs from its default, so the button is serialized.
		/// </summary>
		[Browsable( false )]
		public bool ButtonShouldSerialize
		{
			get
			{
				return !this.visible
					|| this.keyCode != this.defaultKeyCode
					|| this.keyCodeAlternate != this.defaultKeyCodeAlternate
					|| ( null != this.appearance && this.appearance.ShouldSerialize( ) )
					|| ( null != this.hotTrackingAppearance && this.hotTrackingAppearance.ShouldSerialize( ) );
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Resets the button's visibility, keys and appearances to their defaults.
		/// </summary>
		public void ResetAll( )
		{
			this.Visible = true;
			this.KeyCode = this.defaultKeyCode;
			this.KeyCodeAlternate = this.defaultKeyCodeAlternate;

			if ( null != this.appearance )
				this.appearance.Reset( );

			if ( null != this.hotTrackingAppearance )
				this.hotTrackingAppearance.Reset( );
		}

		/// <summary>
		/// Merges the button's appearance into the appearance the element resolves.
		/// </summary>
		internal void ResolveAppearance( UIElement element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( null != this.appearance )
				this.appearance.MergeData( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Merges the button's hot tracking appearance into the appearance the element resolves.
		/// </summary>
		internal void ResolveHotTrackingAppearance( UIElement element, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( null != this.hotTrackingAppearance )
				this.hotTrackingAppearance.MergeData( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// The basic keypad's button at the index (see UltraCalculator's Basic* constants): the memory
		/// buttons, the digits, sign, decimal point, operators, square root, percent, inverse and equals,
		/// the custom buttons (no key text and no keys: the owner's calculation events give them their
		/// work) and backspace, clear entry and clear.
		/// </summary>
		internal static CalculatorButtonInitializationInfo GetBasicInitInfoFromIndex( int index )
		{
			if ( index >= UltraCalculator.BasicCustomButtonFirst && index <= UltraCalculator.BasicCustomButtonLast )
				return new CalculatorButtonInitializationInfo( string.Empty, CalculatorButtonType.OperatorImmediateAction, Keys.None, Keys.None );

			return BasicButtons[ index ];
		}

		private static readonly CalculatorButtonInitializationInfo[] BasicButtons = new CalculatorButtonInitializationInfo[]
		{
			new CalculatorButtonInitializationInfo( "MC", CalculatorButtonType.ActionButton, Keys.Control | Keys.L, Keys.None ),
			new CalculatorButtonInitializationInfo( "MR", CalculatorButtonType.ActionButton, Keys.Control | Keys.R, Keys.None ),
			new CalculatorButtonInitializationInfo( "MS", CalculatorButtonType.ActionButton, Keys.Control | Keys.M, Keys.None ),
			new CalculatorButtonInitializationInfo( "M+", CalculatorButtonType.ActionButton, Keys.Control | Keys.P, Keys.None ),
			new CalculatorButtonInitializationInfo( "7", CalculatorButtonType.Numeric, Keys.D7, Keys.NumPad7 ),
			new CalculatorButtonInitializationInfo( "4", CalculatorButtonType.Numeric, Keys.D4, Keys.NumPad4 ),
			new CalculatorButtonInitializationInfo( "1", CalculatorButtonType.Numeric, Keys.D1, Keys.NumPad1 ),
			new CalculatorButtonInitializationInfo( "0", CalculatorButtonType.Numeric, Keys.D0, Keys.NumPad0 ),
			new CalculatorButtonInitializationInfo( "8", CalculatorButtonType.Numeric, Keys.D8, Keys.NumPad8 ),
			new CalculatorButtonInitializationInfo( "5", CalculatorButtonType.Numeric, Keys.D5, Keys.NumPad5 ),
			new CalculatorButtonInitializationInfo( "2", CalculatorButtonType.Numeric, Keys.D2, Keys.NumPad2 ),
			new CalculatorButtonInitializationInfo( "+/-", CalculatorButtonType.OperatorImmediateAction, Keys.F9, Keys.None ),
			new CalculatorButtonInitializationInfo( "9", CalculatorButtonType.Numeric, Keys.D9, Keys.NumPad9 ),
			new CalculatorButtonInitializationInfo( "6", CalculatorButtonType.Numeric, Keys.D6, Keys.NumPad6 ),
			new CalculatorButtonInitializationInfo( "3", CalculatorButtonType.Numeric, Keys.D3, Keys.NumPad3 ),
			new CalculatorButtonInitializationInfo( ".", CalculatorButtonType.Numeric, Keys.Decimal, Keys.OemPeriod ),
			new CalculatorButtonInitializationInfo( "/", CalculatorButtonType.Operator, Keys.Divide, Keys.OemQuestion ),
			new CalculatorButtonInitializationInfo( "*", CalculatorButtonType.Operator, Keys.Multiply, Keys.Shift | Keys.D8 ),
			new CalculatorButtonInitializationInfo( "-", CalculatorButtonType.Operator, Keys.Subtract, Keys.OemMinus ),
			new CalculatorButtonInitializationInfo( "+", CalculatorButtonType.Operator, Keys.Add, Keys.Shift | Keys.Oemplus ),
			new CalculatorButtonInitializationInfo( "sqrt", CalculatorButtonType.OperatorImmediateAction, Keys.Shift | Keys.D2, Keys.None ),
			new CalculatorButtonInitializationInfo( "%", CalculatorButtonType.OperatorImmediateAction, Keys.Shift | Keys.D5, Keys.None ),
			new CalculatorButtonInitializationInfo( "1/x", CalculatorButtonType.OperatorImmediateAction, Keys.R, Keys.None ),
			new CalculatorButtonInitializationInfo( "=", CalculatorButtonType.OperatorPerformPendingCalculations, Keys.Enter, Keys.Oemplus ),
			new CalculatorButtonInitializationInfo(),
			new CalculatorButtonInitializationInfo(),
			new CalculatorButtonInitializationInfo(),
			new CalculatorButtonInitializationInfo(),
			new CalculatorButtonInitializationInfo(),
			new CalculatorButtonInitializationInfo(),
			new CalculatorButtonInitializationInfo(),
			new CalculatorButtonInitializationInfo(),
			new CalculatorButtonInitializationInfo( "Backspace", CalculatorButtonType.ActionButton, Keys.Back, Keys.None ),
			new CalculatorButtonInitializationInfo( "CE", CalculatorButtonType.ActionButton, Keys.Delete, Keys.None ),
			new CalculatorButtonInitializationInfo( "C", CalculatorButtonType.ActionButton, Keys.Escape, Keys.None ),
		};

		/// <summary>
		/// The button's accessible object, made when first asked for.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public AccessibleObject AccessibilityObject
		{
			get
			{
				if ( null == this.accessibilityObject )
					this.accessibilityObject = new CalculatorButtonAccessibleObject( this );

				return this.accessibilityObject;
			}
		}

		private CalculatorButtonAccessibleObject accessibilityObject;

		/// <summary>
		/// The calculator whose keypad the button is on, or null.
		/// </summary>
		internal UltraCalculator Calculator
		{
			get
			{
				CalculatorButtonCollection buttons = this.PrimaryCollection as CalculatorButtonCollection;
				return null != buttons ? buttons.Control : null;
			}
		}

		/// <summary>
		/// The accessible object of a calculator button: a push button named by its text whose default
		/// action pushes it.
		/// </summary>
		public class CalculatorButtonAccessibleObject : AccessibleObjectWrapper
		{
			private readonly CalculatorButton button;

			/// <summary>
			/// Creates the accessible object of the button.
			/// </summary>
			public CalculatorButtonAccessibleObject( CalculatorButton button )
			{
				this.button = button;
			}

			/// <summary>The button.</summary>
			public CalculatorButton Button
			{
				get { return this.button; }
			}

			/// <summary>The calculator.</summary>
			protected override Control GetMarshallingControl( )
			{
				return this.button.Calculator;
			}

			/// <summary>The name set, else the button's text.</summary>
			public override string Name
			{
				get { return base.Name ?? this.button.Text; }
				set { base.Name = value; }
			}

			/// <summary>A push button.</summary>
			public override AccessibleRole Role
			{
				get { return AccessibleRole.PushButton; }
			}

			/// <summary>Pressing the button.</summary>
			public override string DefaultAction
			{
				get { return SR.GetString( "DefaultAction_Press" ); }
			}

			/// <summary>Pushes the button on its calculator.</summary>
			public override void DoDefaultAction( )
			{
				UltraCalculator calculator = this.button.Calculator;
				if ( null != calculator )
					calculator.PushButton( this.button );
			}

			/// <summary>The calculator's accessible object.</summary>
			public override AccessibleObject Parent
			{
				get
				{
					UltraCalculator calculator = this.button.Calculator;
					return null != calculator ? calculator.AccessibilityObject : null;
				}
			}

			/// <summary>Unavailable and invisible while the calculator hides the button.</summary>
			public override AccessibleStates State
			{
				get
				{
					UltraCalculator calculator = this.button.Calculator;
					return null != calculator && calculator.IsButtonVisible( this.button ) ? AccessibleStates.None : AccessibleStates.Invisible;
				}
			}

			/// <summary>The neighbour on the keypad in the direction.</summary>
			public override AccessibleObject Navigate( AccessibleNavigation navdir )
			{
				UltraCalculator calculator = this.button.Calculator;
				return null != calculator ? calculator.NavigateChildren( navdir, this ) : null;
			}

			/// <summary>The screen bounds of the button's element, empty when it has none.</summary>
			public override Rectangle Bounds
			{
				get
				{
					UltraCalculator calculator = this.button.Calculator;
					UIElement element = null != calculator && null != calculator.UIElement
						? calculator.UIElement.GetDescendant( typeof( CalculatorButtonUIElement ), this.button ) : null;

					if ( null == element || calculator.IsDisposed || calculator.Disposing )
						return Rectangle.Empty;

					return calculator.RectangleToScreen( element.Rect );
				}
			}
		}

		/// <summary>
		/// The button's text.
		/// </summary>
		public override string ToString( )
		{
			return this.text;
		}

		#endregion Methods
	}
}
