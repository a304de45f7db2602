namespace Infragistics.Win
{
	/// <summary>
	/// Summary of CheckEditorImageAndTextButtonUIElement.
	/// </summary>
	public class CheckEditorImageAndTextButtonUIElement : ImageAndTextButtonUIElement
	{
        /// <summary>
        /// Initializes a new <see cref="CheckEditorImageAndTextButtonUIElement"/>
        /// </summary>
        /// <param name="parent">The UI elements element</param>
        /// <param name="buttonType">One of the UIElementButtonType values.</param>
		public CheckEditorImageAndTextButtonUIElement( UIElement parent, UIElementButtonType buttonType )
			: base( parent, buttonType )
		{
		}

		#region CheckUIElement

		/// <summary>
		/// Null when the parent is not a toggle editor element; OnMouseDown and OnCheckStateChange
		/// dereference it without a check.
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
		/// Unlike the check box element, this does not clear mouse capture when the editor is not
		/// in edit mode.
		/// </summary>
		protected internal override bool OnMouseDown(
			System.Windows.Forms.MouseEventArgs e,
			bool adjustableArea,
			ref UIElement captureMouseForElement )
		{
			if ( e.Button == System.Windows.Forms.MouseButtons.Left )
			{
				if ( this.CheckUIElement.RaiseMouseDownEvent( this, e, false ) )
				{
					if( this.CheckUIElement.ToggleEditorBase.IsInEditMode )
						// Call OnMouseDown on the base class,
						// so it can handle cursor setting if
						// the adjustable area is closer than
						// the previous one.
						//
						base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
					
					// Consumed clicks return true even outside edit mode, which stops further
					// default processing.
					return true;
				}
				else
				{
					if( this.CheckUIElement.ToggleEditorBase.IsInEditMode )
						// Call OnMouseDown on the base class,
						// so it can handle cursor setting if
						// the adjustable area is closer than
						// the previous one.
						//
						base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
				}
			}

			// continue with default processing if the mousedown happened else where in 
			// the button , but not necessarily on the checkbox glyph.
			//
			return false;

		}

		#endregion OnMouseDown

		#region OnCheckStateChange

		/// <summary>
		/// The state advances only after OnClick has marked the button dirty, so a check state
		/// change without a click does not toggle the value.
		/// </summary>
		protected override void OnCheckStateChange()
		{
			if( this.CheckUIElement.ToggleEditorBase.buttonStateDirty )
				this.CheckUIElement.ToggleEditorBase.SetNextState();
		}

		#endregion OnCheckStateChange

		#region OnClick

		protected internal override void OnClick()
		{
			// The flag is set before the base click runs, because the base may raise the check
			// state change that reads it.
			this.CheckUIElement.ToggleEditorBase.buttonStateDirty = true;
			base.OnClick ();
		}
		#endregion OnClick

		#region InitAppearance

		/// <summary>
		/// The owner element's appearance is resolved first, so its values win over the button
		/// defaults resolved afterwards.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			EmbeddableToggleUIElementBase checkElem = this.CheckUIElement;

			// Check the owner's state first
			if ( checkElem != null )
			{
				checkElem.ResolveAppearance( ref appearance, ref requestedProps );
			}

			base.InitAppearance( ref appearance, ref requestedProps );	
		}
		#endregion InitAppearance 

		#region PositionChildElements

		protected override void PositionChildElements()
		{
			base.PositionChildElements();

			this.WrapText = true;
			
			// Added support for hot key processing
			if ( this.CheckUIElement != null )
			{
				bool showHotKeyPrefix = this.CheckUIElement.Owner.ShowHotkeyPrefix( this.CheckUIElement.OwnerContext );
					
				// As with the check box element, a shown prefix underlines the mnemonic,
				// and otherwise the ampersand is left as plain text.
				this.HotkeyPrefix = showHotKeyPrefix ? 
					System.Drawing.Text.HotkeyPrefix.Show :
					System.Drawing.Text.HotkeyPrefix.None;

			}

		}

		#endregion PositionChildElements 

		#region ButtonStyle

        /// <summary>
        /// Returns the element's button style.
        /// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				UIElementButtonStyle buttonStyle;

				// The owner may override the button style per context; when it declines, the base
				// style applies.
				if ( this.CheckUIElement != null &&
					this.CheckUIElement.Owner.GetButtonStyle( this.CheckUIElement.OwnerContext, out buttonStyle ) )
					return buttonStyle;

				return base.ButtonStyle;
			}
		}
		#endregion ButtonStyle

		#region CanClickButton

        /// <summary>
        /// Returns true if element can be clicked.
        /// </summary>
		protected internal override bool CanClickButton 
		{
			get
			{				
				// Always clickable, so OnClick runs and sets the dirty flag that the toggle
				// depends on.
				return true;
			} 
		}
		#endregion  CanClickButton
	}
}
