namespace Infragistics.Win
{
	/// <summary>
	/// Summary of CheckEditorCheckBoxUIElement.
	/// </summary>
	public class CheckEditorCheckBoxUIElement : CheckBoxWithImageUIElement
	{
		/// <summary>
		/// The glyph type is passed through to the base, so the same element can draw check boxes
		/// or other toggle glyphs.
		/// </summary>
		public CheckEditorCheckBoxUIElement( UIElement parentElement, GlyphType glyphType )
			: base( parentElement, glyphType )
		{
		}

		public CheckEditorCheckBoxUIElement( UIElement parentElement )
			: this( parentElement, GlyphType.CheckBox )
		{
		}
		#region CheckUIElement

		/// <summary>
		/// Null when this element is not hosted directly inside a toggle editor element, so callers
		/// that dereference it assume that nesting.
		/// </summary>
		private EmbeddableToggleUIElementBase CheckUIElement
		{
			get
			{
				return this.parentElement as EmbeddableToggleUIElementBase;
			}
		}
		#endregion CheckUIElement

		#region OnMouseDown

		/// <summary>
		/// Left clicks go to the hosting toggle element first, and mouse capture is kept only while
		/// the editor is in edit mode.
		/// </summary>
		protected internal override bool OnMouseDown(
			System.Windows.Forms.MouseEventArgs e,
			bool adjustableArea,
			ref UIElement captureMouseForElement )
		{
			bool onMouseDownReturnValue = false;

			try
			{
				// In design mode the editor is bypassed entirely so the designer gets the default
				// mouse handling.
				if ( this.CheckUIElement != null &&
					this.CheckUIElement.Owner != null &&
					this.CheckUIElement.Owner.DesignMode )
					return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

				if ( e.Button == System.Windows.Forms.MouseButtons.Left )
				{
					// When the toggle element accepts the mouse down, the click is treated as
					// handled whatever the edit state.
					if ( this.CheckUIElement.RaiseMouseDownEvent( this, e, false ) )
					{
						onMouseDownReturnValue = this.CheckUIElement.IsInEditMode;

						if ( onMouseDownReturnValue )
							// Call OnMouseDown on the base class,
							// so it can handle cursor setting if
							// the adjustable area is closer than
							// the previous one.
							//
							base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

						return true;
					}
					else
					{
						// Cache IsInEditMode flag so we don't have to
						// access it multiple times
						onMouseDownReturnValue = this.CheckUIElement.IsInEditMode;

						// Call the base class OnMouseDown so changing the cursor is handled
						if ( onMouseDownReturnValue )
							base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
					}
				}
				else
					return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
			}
			finally
			{
				// Capture is cleared unless the editor is in edit mode, so a click outside edit
				// mode does not leave this element holding the mouse; a middle click keeps
				// whatever capture was set.
				if ( onMouseDownReturnValue == false &&
					e.Button != System.Windows.Forms.MouseButtons.Middle )
					captureMouseForElement = null;
			}

			return false;
		}
		#endregion OnMouseDown

		#region OnCheckStateChange

		/// <summary>
		/// The check state advances only in edit mode, so a click on a cell that is merely
		/// displayed never changes the value.
		/// </summary>
		protected override void OnCheckStateChange()
		{
			if ( this.CheckUIElement.IsInEditMode )
				this.CheckUIElement.ToggleEditorBase.SetNextState();
		}
		#endregion OnCheckStateChange

		#region PositionChildElements

		protected override void PositionChildElements()
		{
			base.PositionChildElements();

			// make sure the text element is set to wrap text and can size to 
			// to multiple lines
			if ( textElement != null )
			{
				this.textElement.WrapText = true;
				
				// Added support for hot key processing
				if ( this.CheckUIElement != null )
				{
					// Both flags come from the owner per context, so the same editor can underline
					// mnemonics in one cell and not in another.
					bool showHotKeyPrefix = this.CheckUIElement.Owner.ShowHotkeyPrefix( this.CheckUIElement.OwnerContext );
					bool showKeyboardCues = this.CheckUIElement.Owner.ShowKeyboardCues( this.CheckUIElement.OwnerContext );

					// When prefixes are shown, the underline is hidden until keyboard cues are on;
					// otherwise the ampersand is drawn as plain text.
					if ( showHotKeyPrefix )
						this.textElement.HotkeyPrefix = !showKeyboardCues ? 
							System.Drawing.Text.HotkeyPrefix.Hide :
							System.Drawing.Text.HotkeyPrefix.Show;
					else
						this.textElement.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
				}
			}
		}
		#endregion PositionChildElements
	}
}
