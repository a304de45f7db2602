using System;
using System.ComponentModel;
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
		/// The button's text.
		/// </summary>
		public override string ToString( )
		{
			return this.text;
		}

		#endregion Methods
	}
}
