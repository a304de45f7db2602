using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win
{
	/// <summary>
	/// The editor of a Color value: it shows the colour in a swatch beside its text (its name, or its components) and
	/// takes it back from such text; its drop down picks the colour in an <see cref="UltraColorPalette.UltraColorPalette"/>
	/// (the ColorPalette style) or in a <see cref="CustomColorBox"/> (the VisualStudio style). The tree and the list view
	/// give it to Color columns.
	/// </summary>
	public class ColorPickerEditor : EditorWithText
	{
		private static readonly TypeConverter colorConverter = TypeDescriptor.GetConverter( typeof( Color ) );
		private static ColorPickerEditorStyle defaultStyle = ColorPickerEditorStyle.Default;

		private ColorPickerEditorStyle style = ColorPickerEditorStyle.Default;
		private Color defaultColor = Color.Empty;
		private bool allowEmpty = true;
		private CustomColor[] customColors;
		private UltraColorPalette.UltraColorPalette colorPalette;
		private CustomColorBox customColorBox;
		private Control droppedDownControl;

		/// <summary>
		/// Creates the editor.
		/// </summary>
		public ColorPickerEditor( ) : base( )
		{
		}

		/// <summary>
		/// Creates the editor with the owner it uses when none is given.
		/// </summary>
		public ColorPickerEditor( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
		{
		}

		/// <summary>
		/// Colours, and the text of a colour, can be edited.
		/// </summary>
		public override bool CanEditType( Type type )
		{
			return typeof( Color ) == type || typeof( string ) == type;
		}

		/// <summary>
		/// Colours, and the text of a colour, can be shown.
		/// </summary>
		public override bool CanRenderType( Type type )
		{
			return this.CanEditType( type );
		}

		/// <summary>
		/// Converts a colour to its text and the text back to a colour.
		/// </summary>
		protected override object GetAutoConvertedDestinationValue( ConversionDirection direction, object sourceVal, Type destinationType, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			if ( sourceVal is Color && typeof( string ) == destinationType )
			{
				isValidConversion = true;
				Color color = (Color)sourceVal;
				return color.IsEmpty ? string.Empty : colorConverter.ConvertToInvariantString( color );
			}

			if ( sourceVal is string && typeof( Color ) == ( Nullable.GetUnderlyingType( destinationType ) ?? destinationType ) )
			{
				string text = ( (string)sourceVal ).Trim( );
				if ( text.Length == 0 )
				{
					isValidConversion = true;
					return Color.Empty;
				}

				try
				{
					isValidConversion = true;
					return colorConverter.ConvertFromInvariantString( text );
				}
				catch ( Exception )
				{
					isValidConversion = false;
					return null;
				}
			}

			return base.GetAutoConvertedDestinationValue( direction, sourceVal, destinationType, out isValidConversion, owner, ownerContext );
		}

		#region Settings

		/// <summary>The style of the editors whose own <see cref="Style"/> is Default.</summary>
		public static ColorPickerEditorStyle DefaultStyle
		{
			get { return defaultStyle; }
			set { defaultStyle = value; }
		}

		/// <summary>The drop down: the colour palette or the VisualStudio colour box.</summary>
		public ColorPickerEditorStyle Style
		{
			get { return this.style; }
			set { this.style = value; }
		}

		/// <summary>The style that applies: <see cref="Style"/>, else <see cref="DefaultStyle"/>, else ColorPalette.</summary>
		internal ColorPickerEditorStyle StyleResolved
		{
			get
			{
				if ( this.style != ColorPickerEditorStyle.Default )
					return this.style;

				return defaultStyle != ColorPickerEditorStyle.Default ? defaultStyle : ColorPickerEditorStyle.ColorPalette;
			}
		}

		/// <summary>The colour that stands for a value that is not a colour (and for an empty one when empty is not allowed).</summary>
		public Color DefaultColor
		{
			get { return this.defaultColor; }
			set { this.defaultColor = value; }
		}

		/// <summary>True if the default colour is not empty.</summary>
		public bool ShouldSerializeDefaultColor()
		{
			return !this.defaultColor.IsEmpty;
		}

		/// <summary>Sets the default colour back to empty.</summary>
		public void ResetDefaultColor()
		{
			this.defaultColor = Color.Empty;
		}

		/// <summary>True if an empty colour is a value of its own; false makes it the default colour.</summary>
		public bool AllowEmpty
		{
			get { return this.allowEmpty; }
			set { this.allowEmpty = value; }
		}

		/// <summary>True if the value is a colour other than the default colour.</summary>
		public bool ShouldSerializeColor()
		{
			object value = this.IsInEditMode ? this.Value : null;
			return value is Color && (Color)value != this.defaultColor;
		}

		/// <summary>Sets the value (in edit mode) back to the default colour.</summary>
		public void ResetColor()
		{
			if ( this.IsInEditMode )
				this.Value = this.defaultColor;
		}

		/// <summary>The colours of the custom buckets of the VisualStudio drop down.</summary>
		public CustomColor[] CustomColors
		{
			get
			{
				if ( null == this.customColors )
				{
					Color[] colors = this.CustomColorBox.CustomColors;
					this.customColors = new CustomColor[colors.Length];

					for ( int i = 0; i < colors.Length; i++ )
						this.customColors[i] = new CustomColor( colors[i] );
				}

				return this.customColors;
			}
			set
			{
				this.customColors = value;

				if ( null == value )
					return;

				Color[] colors = new Color[value.Length];

				for ( int i = 0; i < value.Length; i++ )
					colors[i] = null != value[i] ? value[i].Color : Color.White;

				this.CustomColorBox.CustomColors = colors;
			}
		}

		/// <summary>The palette the ColorPalette style drops down; its palette info gives its settings.</summary>
		public UltraColorPalette.UltraColorPalette ColorPalette
		{
			get
			{
				if ( null == this.colorPalette )
				{
					this.colorPalette = new UltraColorPalette.UltraColorPalette();
					this.colorPalette.ColorWellDoubleClick += new EventHandler<UltraColorPalette.ColorWellEventArgs>( this.OnPaletteColorWellDoubleClick );
				}

				return this.colorPalette;
			}
		}

		/// <summary>The colour box the VisualStudio style drops down.</summary>
		internal CustomColorBox CustomColorBox
		{
			get
			{
				if ( null == this.customColorBox )
				{
					this.customColorBox = new CustomColorBox();
					this.customColorBox.DisplayStyle = CustomColorBoxDisplayStyle.Window;
					( (IColorPickerChildControl)this.customColorBox ).SelectionCommittedDelegate = new ColorPickerControlSelectionCommittedDelegate( this.OnSelectionCommitted );
				}

				return this.customColorBox;
			}
		}

		#endregion // Settings

		#region ColorFromString

		/// <summary>
		/// The colour a text names: a colour name, "#RRGGBB" or its components ("R, G, B" or "A, R, G, B"). An empty text gives
		/// Color.Empty when <paramref name="allowEmpty"/>, else <paramref name="defaultColor"/>, as does a text that is not a colour.
		/// </summary>
		public static Color ColorFromString( string value, Color defaultColor, bool allowEmpty )
		{
			string text = null == value ? string.Empty : value.Trim( );

			if ( text.Length == 0 )
				return allowEmpty ? Color.Empty : defaultColor;

			try
			{
				return (Color)colorConverter.ConvertFromInvariantString( text );
			}
			catch ( Exception )
			{
				return defaultColor;
			}
		}

		#endregion // ColorFromString

		#region Element

		/// <summary>The element shows a swatch of the colour before the text.</summary>
		public override Type GetEmbeddableElementType( )
		{
			return typeof( EmbeddableColorPickerUIElement );
		}

		/// <summary>The element shows a swatch of the colour before the text.</summary>
		public override EmbeddableUIElementBase GetEmbeddableElement( UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement )
		{
			EmbeddableColorPickerUIElement element = previousElement as EmbeddableColorPickerUIElement;

			if ( null != element && ( element == this.ElementBeingEdited || element.Parent == parentElement ) )
			{
				element.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
				return element;
			}

			return new EmbeddableColorPickerUIElement( parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
		}

		/// <summary>
		/// The colour the element's swatch shows: the colour of the edit text while the element is edited, else the owner's
		/// value; the default colour when that is no colour (or empty and empty is not allowed).
		/// </summary>
		public Color GetElementDisplayColor( EmbeddableUIElementBase element )
		{
			object value;

			if ( this.IsInEditMode && this.ElementBeingEdited == element )
				value = ColorFromString( this.CurrentEditText, this.defaultColor, this.allowEmpty );
			else
				value = null != element && null != element.Owner ? element.Owner.GetValue( element.OwnerContext ) : null;

			if ( value is string )
				value = ColorFromString( (string)value, this.defaultColor, this.allowEmpty );

			if ( !( value is Color ) )
				return this.defaultColor;

			Color color = (Color)value;

			return color.IsEmpty && !this.allowEmpty ? this.defaultColor : color;
		}

		#endregion // Element

		#region Drop down

		/// <summary>The editor drops a palette or a colour box down.</summary>
		public override bool SupportsDropDown
		{
			get { return true; }
		}

		/// <summary>True while the palette or the colour box is dropped down.</summary>
		public override bool IsDroppedDown
		{
			get { return null != this.droppedDownControl; }
		}

		/// <summary>Drops the palette (ColorPalette style) or the colour box (VisualStudio style) down under the element being edited.</summary>
		protected override bool DoDropDown( )
		{
			EmbeddableUIElementBase element = this.ElementBeingEdited;

			if ( null == element || null != this.droppedDownControl )
				return false;

			EmbeddableEditorOwnerBase owner = element.Owner;
			object ownerContext = element.OwnerContext;

			if ( !owner.IsEnabled( ownerContext ) || owner.IsReadOnly( ownerContext ) )
				return false;

			Control ownerControl = owner.GetControl( ownerContext );

			if ( null == ownerControl )
				return false;

			Color color = this.GetElementDisplayColor( element );
			Control dropDown;

			if ( this.StyleResolved == ColorPickerEditorStyle.VisualStudio )
			{
				this.CustomColorBox.Color = color;
				dropDown = this.CustomColorBox;
			}
			else
			{
				if ( !color.IsSystemColor )
					this.ColorPalette.Color = color;

				dropDown = this.ColorPalette;
			}

			Size size = dropDown.GetPreferredSize( Size.Empty );

			Rectangle exclusion = element.Control.RectangleToScreen( element.Rect );
			this.droppedDownControl = dropDown;
			DropDownManager.DropDown( ownerControl, dropDown, null, new EventHandler( this.OnDropDownManagerCloseUp ), exclusion, size, new Point( exclusion.Left, exclusion.Bottom ), false );

			return true;
		}

		/// <summary>Closes the drop down.</summary>
		protected override void DoCloseUp( )
		{
			Control dropDown = this.droppedDownControl;
			EmbeddableUIElementBase element = this.ElementBeingEdited;

			if ( null == dropDown )
				return;

			this.droppedDownControl = null;

			Control ownerControl = null != element ? element.Owner.GetControl( element.OwnerContext ) : null;

			if ( null != ownerControl )
				DropDownManager.CloseDropDown( ownerControl );
		}

		private void OnDropDownManagerCloseUp( object sender, EventArgs e )
		{
			Control dropDown = this.droppedDownControl;

			// A palette closed by a click elsewhere keeps the colour picked in it.
			if ( dropDown == this.colorPalette && null != dropDown )
				this.CommitColor( this.colorPalette.Color );

			this.droppedDownControl = null;
			this.OnAfterCloseUp( );
		}

		private void OnPaletteColorWellDoubleClick( object sender, UltraColorPalette.ColorWellEventArgs e )
		{
			this.CommitColor( e.Color );
			this.CloseUp( );
		}

		private void OnSelectionCommitted( Color color, bool isCanceled )
		{
			if ( !isCanceled )
				this.CommitColor( color );

			this.CloseUp( );
		}

		/// <summary>Makes the colour the editor's value (in edit mode).</summary>
		private void CommitColor( Color color )
		{
			if ( this.IsInEditMode && !color.IsEmpty )
				this.Value = color;
		}

		#endregion // Drop down

		/// <summary>Releases the drop downs.</summary>
		protected override void OnDispose( )
		{
			if ( null != this.colorPalette )
				this.colorPalette.Dispose( );

			if ( null != this.customColorBox )
				this.customColorBox.Dispose( );

			base.OnDispose( );
		}
	}
}
