using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// The EmbeddableUIElementBase for EditorButton instances.
	/// </summary>
	public class EditorButtonUIElement : ScrollButtonUIElement, IButtonDrawStateSource
	{
		#region Fields

		private Infragistics.Win.AppStyling.UIRoleCache roleCache;

		private ImageAndTextUIElementEx imageAndTextElement;
		private CheckIndicatorUIElement checkElement;
		private OptionButtonIndicatorUIElement optionElement;
		private EditorButton button;

		#endregion //Fields

		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">A reference to the parent UIElement.</param>
		public EditorButtonUIElement( UIElement parent ) : base ( parent, ScrollButton.Down, 100, 250 ) { }
		#endregion Constructor

		#region Button
		/// <summary>
		/// Returns or sets a value determining the EditorButton which is associated with this element.
		/// </summary>
		public EditorButton Button
		{
			get
			{
				return this.button;
			}
			set
			{
				// Assigning the same button again is a no-op, so the role cache is not reset
				// needlessly.
				if (value == this.button)
					return;

				// The role depends on the button's UIRoleName. It has to be recomputed for the new
				// button the next time UIRole is read.
				this.roleCache.Reset();

				// unhook from the current button
				if (null != this.button)
					this.button.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.OnButtonPropChanged);

				this.button = value;

				// inform the element which context is associated with it
				this.PrimaryContext = this.button;

				// hook up to the new button
				if (null != this.button)
					this.button.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.OnButtonPropChanged);
			}
		}
		#endregion Button

		#region ButtonResolved
		private EditorButton ButtonResolved
		{
			get
			{
				return this.button;
			}
		}
		#endregion ButtonResolved

		#region ImageAndTextElement
		internal ImageAndTextUIElementEx ImageAndTextElement
		{
			get
			{
				if (this.imageAndTextElement == null)
					this.imageAndTextElement = new ImageAndTextUIElementEx( this );

				return imageAndTextElement;
			}
		}
		#endregion ImageAndTextElement
		
		#region CheckElement
		internal CheckIndicatorUIElement CheckElement
		{
			get 
			{
				if ( this.checkElement == null )
					this.checkElement = new CheckIndicatorUIElement( this, this );

				return this.checkElement; 
			}
		}
		#endregion CheckElement

		#region OptionElement
		internal OptionButtonIndicatorUIElement OptionElement
		{
			get 
			{
				if ( this.optionElement == null )
					this.optionElement = new OptionButtonIndicatorUIElement( this, this );

				return this.optionElement; 
			}
		}
		#endregion OptionElement

		#region HighestEditorElement
		/// <summary>
		/// Returns null when this element has no embeddable editor ancestor. Callers treat that
		/// case as "no owner".
		/// </summary>
		private EmbeddableUIElementBase HighestEditorElement
		{
			get
			{
				EmbeddableUIElementBase editorElement = this.GetAncestor( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;
				if ( editorElement != null )
					editorElement = editorElement.HighestLevelEmbeddableElement;

				return editorElement;
			}
		}
		#endregion HighestEditorElement

		#region DisplayStyle
		internal EmbeddableElementDisplayStyle DisplayStyle
		{
			get
			{
				EmbeddableUIElementBase editorElement = this.HighestEditorElement;

				// Without an owning editor element, the element is treated as the standard display
				// style.
				if ( editorElement == null )
					return EmbeddableElementDisplayStyle.Standard;

				return editorElement.Owner.GetDisplayStyle( editorElement.OwnerContext );
			}
		}
		#endregion DisplayStyle

		#region ShouldDrawActiveBorders
		internal bool ShouldDrawActiveBorders
		{
			get
			{
				return Utilities.DrawAsActive( this.HighestEditorElement );
			}
		}
		#endregion // ShouldDrawActiveBorders

		#region OnButtonPropChanged
		/// <summary>
		/// Called when a property on the button has changed
		/// </summary>
		/// <param name="propChangeInfo">Object which describes the changes made to the object</param>
		protected virtual void OnButtonPropChanged(PropChangeInfo propChangeInfo)
		{
			// Only the first change since the last layout dirties the parent. Later changes are
			// absorbed until children are positioned again.
			if ( !this.childElementsCollectionDirty )
			{
                this.childElementsCollectionDirty = true;

                if (null != this.Parent)
                    this.Parent.DirtyChildElements(true);
			}
		}
		#endregion OnButtonPropChanged

		#region IButtonDrawStateSource Members

		ButtonState IButtonDrawStateSource.ButtonDrawState
		{
			get
			{
				ButtonState state = System.Windows.Forms.ButtonState.Normal;

				if ( this.IsMouseDownAndOver )
					state |= System.Windows.Forms.ButtonState.Pushed;

				CheckState chState = this.CheckState;

				// An indeterminate state is drawn as checked as well.
				if ( chState == CheckState.Checked || chState == CheckState.Indeterminate )
					state |= System.Windows.Forms.ButtonState.Checked;

				if ( !this.Enabled )
					state |= System.Windows.Forms.ButtonState.Inactive;

				ControlUIElementBase controlElement = this.ControlElement;
				
				if  ( controlElement != null && controlElement.UltraControl.IsFlatMode )
					state |= System.Windows.Forms.ButtonState.Flat;

				return state;
			}
		}

		CheckState IButtonDrawStateSource.CheckState
		{
			get
			{
				return CheckState;
			}
		}

		UIElementButtonState IButtonDrawStateSource.ElementButtonState
		{
			get
			{
				return this.ButtonState;
			}
		}

		#endregion //IButtonDrawStateSource Members

		#region ButtonClick
		/// <summary>
		/// Called when the button is clicked.
		/// </summary>
		/// <returns>Returns true if the button was clicked.</returns>
		protected override bool ButtonClick()
		{
			if (this.Button == null)
				return false;
			
			EmbeddableUIElementBase highestEditor = this.HighestEditorElement;
			this.Button.InvokeClick( new EditorButtonEventArgs( this.Button, 
				highestEditor != null ? highestEditor.Owner: null,
				highestEditor != null ? highestEditor.OwnerContext : null) );
			return true;
		}
		#endregion // ButtonClick

		#region IsButtonStyleMouseActive
		/// <summary>
		/// Indicates if the button has different design time look and run time look.
		/// </summary>
		protected override bool IsButtonStyleMouseActive
		{
			get
			{
				return true;
			}
		}
		#endregion IsButtonStyleMouseActive

		#region ButtonStyleOffHot
		/// <summary>
		/// Returns the UIElementButtonStyle to apply when being drawn because the user is not interacting with it
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			// Precedence: a non-standard display style wins first (Vista becomes the Vista button,
			// others become borderless). Next comes the button's own style, then the borderless
			// rule for state buttons, then the owner's style, and finally the base default.
			get
			{
				EmbeddableUIElementBase editorElement = this.HighestEditorElement;

				EmbeddableElementDisplayStyle displayStyle;
				
				if ( null != editorElement )
				{
					displayStyle = editorElement.Owner.GetDisplayStyle( editorElement.OwnerContext );

					if ( displayStyle == EmbeddableElementDisplayStyle.WindowsVista )
						return UIElementButtonStyle.WindowsVistaButton;

					if ( displayStyle != EmbeddableElementDisplayStyle.Standard )
						return UIElementButtonStyle.Borderless;
				}

				// check the button
				EditorButton button = this.ButtonResolved;

				UIElementButtonStyle buttonStyle = button != null 
					? button.GetButtonStyleHelper( this ) 
					: UIElementButtonStyle.Default;

				if ( buttonStyle != UIElementButtonStyle.Default )
					return buttonStyle;

				// State buttons should have a look the same as the editor.
				//
				if (  button is StateEditorButton && !((StateEditorButton)button).IsStateButtonStyle )
					return UIElementButtonStyle.Borderless;

				// ask the editor for the style
				if ( editorElement != null )
				{
					UIElementButtonStyle result = UIElementButtonStyle.Button3D;

					// check for a dependency on the button style
					if ( editorElement.Owner.GetButtonStyle( editorElement.OwnerContext, out result ) )
						return result;
				}

				return base.ButtonStyle;
			}
		}
		#endregion ButtonStyleOffHot

		#region OnCheckStateChange
		/// <summary>
		/// Called when the CheckState has changed.
		/// </summary>
		protected override void OnCheckStateChange()
		{
			StateEditorButton button = this.Button as StateEditorButton;

			if ( button != null )
			{
				// The button may adjust the requested state. The element is then re-synchronised
				// from the state the button actually kept.
				button.InitCheckState( this.CheckState, this.HighestEditorElement );
				this.InitializeCheckState( button.CheckState );
			}
			
			base.OnCheckStateChange();
		}
		#endregion OnCheckStateChange

		#region DrawTheme
		/// <summary>
		/// Draws the element using themes.
		/// </summary>
		/// <param name="drawParams">The parameters that can passed in for rendering the element.</param>
		/// <returns>Returns true if the element successful draws itself using theme drawing</returns>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams )
		{
			// Only the standard display style is drawn with themes.
			//
			if ( this.DisplayStyle != EmbeddableElementDisplayStyle.Standard )
				return false;

			// If the button is not defined, then do not want to do anything.
			//
			EditorButton button = this.ButtonResolved;
			if ( button == null )
				return false;

			UIElementButtonState state = this.ButtonState;
			
			Rectangle buttonRect = this.Rect;

			if ( button is DropDownEditorButtonBase )
			{
				// if the dropdown button doesn't have any image or text, we want to just draw
				// it as combobox button
				if ( ! button .HasText && ! button.HasImage )
					return XPThemes.ComboBox.DrawComboButton( ref drawParams, 
						buttonRect, drawParams.InvalidRect, state );
				else
				{
					bool success = XPThemes.ToolBar.DrawToolbarButton( false, true, 
						state, ref drawParams, drawParams.InvalidRect, buttonRect );

					if ( success )
					{
						Rectangle innerRect = this.RectInsideButtonBorders;

						// since dropdown button always has the ComboBox dropdown glyph,
						// just like a combo box, draw that ourselves
						// do a simple inset to center the glyph
						//
						Rectangle dropdownButtonRect = new Rectangle( innerRect.Right - 10, 
							innerRect.Bottom - ( innerRect.Height / 2 + 5 ), 10, 10 );
						
						// In right-to-left layouts the arrow box is mirrored to the opposite side.
						drawParams.MirrorRectIfNeeded(ref dropdownButtonRect, false);

						drawParams.DrawArrowIndicator(
							System.Windows.Forms.ScrollButton.Down,
							dropdownButtonRect,
							state );
					}

					return success;
				}
			}
			else
			{
				// If an up-down button is defined, do regular pushbutton theme drawing
				//
				if ( button is StateEditorButton && ! ((StateEditorButton)button).IsStateButtonStyle )
					return false;

				return XPThemes.Button.DrawPushButton( ref drawParams, 
					buttonRect, drawParams.InvalidRect, state, false );
			}
		}
		#endregion // DrawTheme

		#region DrawBorders
		/// <summary>
		/// Draws the borders around the element.
		/// </summary>
		/// <param name="drawParams">The parameters that can passed in for rendering borders.</param>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
			// Buttons that belong to the editor's left-hand button list get borders drawn for that
			// side.
			bool hasLeftSiblnigButton = false;
			EditorButton editorButton = this.Button;
			if ( editorButton != null && editorButton.Editor is EmbeddableEditorButtonBase )
			{
				EmbeddableEditorButtonBase editor = (EmbeddableEditorButtonBase)editorButton.Editor;
				if ( editor.HasButtonsLeft && editor.ButtonsLeft.Contains( editorButton ) )
					hasLeftSiblnigButton = true;
			}

			Utilities.DrawButtonBorders( ref drawParams, this.HighestEditorElement, hasLeftSiblnigButton );
		}
		#endregion DrawBorders

		#region DrawForeground
		/// <summary>
		/// Draws anything that should appear over the button itself such as arrow.
		/// </summary>
		/// <param name="drawParams">The parameters that can be used to draw the element</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			if (this.ButtonResolved is DropDownEditorButtonBase )
			{
				// Without an image or text there is no reserved glyph area, so the base draws the
				// arrow over the whole button.
				if ( ! ( this.ButtonResolved.HasImage || this.ButtonResolved.HasText ) )
				{
					base.DrawForeground ( ref drawParams );
					return;
				}

				// since dropdown button always has the ComboBox dropdown glyph,
				// just like a combo box, draw that ourselves
				//
				Rectangle innerRect = this.RectInsideButtonBorders;

				// do a simple inset to center the glyph
				//
				Rectangle dropdownButtonRect = new Rectangle( innerRect.Right - 10, innerRect.Bottom - 
					( innerRect.Height / 2 + 5 ), 10, 10 );
				
				drawParams.MirrorRectIfNeeded(ref dropdownButtonRect, false);

				drawParams.DrawArrowIndicator(
					System.Windows.Forms.ScrollButton.Down,
					dropdownButtonRect,
					this.ButtonState );
			}
		}
		#endregion // DrawForeground

		#region InitAppearance

		/// <summary>
		/// Gets the property defaults as dictated by the context and/or actions associated with it (e.g. state of the button actions).
		/// </summary>
		/// <param name="appearance">The AppearanceData to be filled for the active context -- typically rendering.</param>
		/// <param name="requestedPropFlags">The current property being requested</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags )
		{
			// The finally block applies the alignment defaults even on the early returns of the
			// display-style branches.
			try
			{
				// The button resolves first, so its explicit settings take precedence. Every
				// property that a resolver sets is removed from requestedPropFlags, and later
				// resolvers only fill what is still requested.
				if ( this.ButtonResolved != null )
					this.ButtonResolved.ResolveAppearance( this.ButtonState, ref appearance, ref requestedPropFlags, 
						this.UIRole, this.GetComponentRole( ) );

				EmbeddableUIElementBase editorElement = this.HighestEditorElement;

				if ( null == editorElement )
				{
					base.InitAppearance( ref appearance, ref requestedPropFlags );
					return;
				}

				// allow the editor button a chance to provide its style which in turn
				// may determine the remaining appearance
				UIElementButtonStyle buttonStyle = this.Button != null ? this.Button.GetButtonStyleHelper( this ) : UIElementButtonStyle.Default;
				EmbeddableElementDisplayStyle displayStyle = Utilities.GetButtonDisplayStyle( editorElement, buttonStyle );

				// outside the standard style, we make it transparent so that the alignment technique
				// used on the primary element for alignment (i.e. parent is transparent w/ neutral 
				// background) is honored
				if ( displayStyle != EmbeddableElementDisplayStyle.Standard && 0 != ( requestedPropFlags & AppearancePropFlags.ThemedElementAlpha ) )
				{
					if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ThemedElementAlpha ) )
					{
						appearance.ThemedElementAlpha = Alpha.Transparent;
						requestedPropFlags &= ~AppearancePropFlags.ThemedElementAlpha;
					}
				}

				// display style has been restricted
				switch( displayStyle )
				{
					case EmbeddableElementDisplayStyle.OfficeXP:
						// State buttons should have a look the same as the editor.
						//
						if ( !(this.ButtonResolved is StateEditorButton) || ((StateEditorButton)this.ButtonResolved).IsStateButtonStyle )
						{
							appearance.BackGradientStyle = GradientStyle.None;
							requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;

							bool highlight = this.IsStateButtonDown || this.IsMouseDownAndOver;

							// We need to consider the drop down button's dropdown state.
							//
							if ( !highlight && this.Button is DropDownEditorButtonBase && ((DropDownEditorButtonBase)this.Button).IsDroppedDown )
								highlight = true;

							if ( Infragistics.Win.UltraWinEditors.Utilities.DrawAsActive( editorElement ) )
							{
								if ( !highlight )
									appearance.BackColor = XPItemColor.HighlightMouseOver;
								else
									appearance.BackColor = XPItemColor.HighlightMouseDown;

								requestedPropFlags &= ~AppearancePropFlags.BackColor;
							
								UltraControlBase ultraControl = this.Control as UltraControlBase;
								
								// The highlight text colour is used only for pressed buttons when
								// neither OS themes nor the control's theme usage are in effect.
								if ( highlight && !XPThemes.IsThemeActive 
									&& ultraControl != null && !ultraControl.UseOsThemesResolved )
								{
									appearance.ForeColor = SystemColors.HighlightText;
									requestedPropFlags &= ~AppearancePropFlags.ForeColor;
								}
							}

							// Fallback colours are applied only when nothing resolved earlier set
							// a value.
							if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) 
								&& 0 != ( requestedPropFlags & AppearancePropFlags.BackColor ) )
							{
								appearance.BackColor = SystemColors.Control;
								requestedPropFlags &= ~AppearancePropFlags.BackColor;
							}

							if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) 
								&& 0 != ( requestedPropFlags & AppearancePropFlags.ForeColor ) )
							{
								appearance.ForeColor = SystemColors.ControlText;
								requestedPropFlags &= ~AppearancePropFlags.ForeColor;
							}
							return;
						}
						break;

						// use the vertical gradient for pushbutton colors 
					case EmbeddableElementDisplayStyle.Office2003:
					case EmbeddableElementDisplayStyle.VisualStudio2005:
						// State buttons should have a look the same as the editor.
						//
						if ( !(this.ButtonResolved is StateEditorButton) || ((StateEditorButton)this.ButtonResolved).IsStateButtonStyle )
						{
							appearance.BackGradientStyle = GradientStyle.Vertical;
							requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;

							bool highlight = this.IsStateButtonDown || this.IsMouseDownAndOver;

							// We need to consider the drop down button's dropdown state.
							//
							if ( !highlight && this.Button is DropDownEditorButtonBase && ((DropDownEditorButtonBase)this.Button).IsDroppedDown )
								highlight = true;

							if ( Infragistics.Win.UltraWinEditors.Utilities.DrawAsActive( editorElement, buttonStyle ) )
							{
								if ( !highlight )
								{
									if ( displayStyle == EmbeddableElementDisplayStyle.Office2003 )
									{
										appearance.BackColor = Office2003Colors.HighlightNotPressedGradientLight;
										appearance.BackColor2 = Office2003Colors.HighlightNotPressedGradientDark;
									}
									else if ( displayStyle == EmbeddableElementDisplayStyle.VisualStudio2005 )
									{
										appearance.BackColor = VisualStudio2005ColorTable.Colors.HighlightNotPressedGradientLight;
										appearance.BackColor2 = VisualStudio2005ColorTable.Colors.HighlightNotPressedGradientDark;
									}
								}
								else
								{ 
									if ( displayStyle == EmbeddableElementDisplayStyle.Office2003 )
									{
										appearance.BackColor = Office2003Colors.HighlightMouseDownGradientDark;
										appearance.BackColor2 = Office2003Colors.HighlightMouseDownGradientLight;
									}
									else if ( displayStyle == EmbeddableElementDisplayStyle.VisualStudio2005 )
									{
										appearance.BackColor = VisualStudio2005ColorTable.Colors.HighlightMouseDownGradientDark;
										appearance.BackColor2 = VisualStudio2005ColorTable.Colors.HighlightMouseDownGradientLight;
									}
								}

								requestedPropFlags &= ~AppearancePropFlags.BackColor2;
								requestedPropFlags &= ~AppearancePropFlags.BackColor;
							}
							// Use the toolbar gradient colors if we are in a toolbar.
							else if ( EmbeddableElementDisplayStyle.Office2003 == displayStyle )
							{
								appearance.BackColor = Office2003Colors.ToolbarGradientLight;
								appearance.BackColor2 = Office2003Colors.ToolbarGradientDark;
							}
							else if ( EmbeddableElementDisplayStyle.VisualStudio2005 == displayStyle )
							{
								appearance.BackColor = VisualStudio2005ColorTable.Colors.DropDownButtonGradientLight;
								appearance.BackColor2 = VisualStudio2005ColorTable.Colors.DropDownButtonGradientDark;

							}

							requestedPropFlags &= ~AppearancePropFlags.BackColor2;
							requestedPropFlags &= ~AppearancePropFlags.BackColor;
							return;
						}
						break;

					case EmbeddableElementDisplayStyle.WindowsVista:
						// A non-push button type is passed as a state button, so the Vista look
						// can show it as latched.
						ButtonUIElementBase.ResolveWindowsVistaButtonAppearance(
							ref appearance, 
							ref requestedPropFlags, 
							this.Enabled, 
							this.IsMouseDown, 
							UIElementButtonType.PushButton != this.ButtonType,
							this.IsStateButtonDown,
							this.IsMouseOver );
						return;

					case EmbeddableElementDisplayStyle.Office2007:
					{
						bool isInEditMode = editorElement.IsInEditMode;
						// Highlight uses the raw edit-mode flag, before that flag is narrowed to
						// focus below.
						bool highlight = this.IsStateButtonDown || this.IsMouseDownAndOver || 
							isInEditMode && this.Button is DropDownEditorButtonBase && 
							((DropDownEditorButtonBase)this.Button).IsDroppedDown;
						bool drawAsActive = Infragistics.Win.UltraWinEditors.Utilities.DrawAsActive( editorElement, buttonStyle );

						if ( isInEditMode )
						{
							System.Windows.Forms.Control control = editorElement.Owner.GetControl( editorElement.OwnerContext );
							// Edit mode only counts as focused while the owning control actually
							// contains the keyboard focus.
							isInEditMode = null != control && control.ContainsFocus;
						}

						bool focused = isInEditMode || this.IsMouseOver;

						if ( 0 != ( AppearancePropFlags.BackColor & requestedPropFlags ) )
						{
							if ( highlight )
								appearance.BackColor = Office2007ColorTable.Colors.EditorButtonPressedGradientDark;
							else if ( focused )
								appearance.BackColor = Office2007ColorTable.Colors.EditorButtonActiveGradientDark;
							else if ( drawAsActive )
								appearance.BackColor = Office2007ColorTable.Colors.EditorButtonGradientDark;
							else
								appearance.BackColor = Office2007ColorTable.Colors.EditorBackColor;

							requestedPropFlags &= ~AppearancePropFlags.BackColor;
						}

						if ( 0 != ( AppearancePropFlags.BackColor2 & requestedPropFlags ) )
						{
							// When nothing matches, BackColor2 is left unset and stays requested,
							// so later resolvers or the base can still supply it.
							Color backColor2 = Color.Empty;

							if ( highlight )
								backColor2 = Office2007ColorTable.Colors.EditorButtonPressedGradientLight;
							else if ( focused )
								backColor2 = Office2007ColorTable.Colors.EditorButtonActiveGradientLight;
							else if ( drawAsActive )
								backColor2 = Office2007ColorTable.Colors.EditorButtonGradientLight;

							if ( ! backColor2.IsEmpty )
							{
								appearance.BackColor2 = backColor2;
								requestedPropFlags &= ~AppearancePropFlags.BackColor2;
							}
						}

						// The glass gradient is used only in highlighted, focused or active
						// states. The resting state uses a flat editor colour.
						if ( 0 != ( AppearancePropFlags.BackGradientStyle & requestedPropFlags ) 
							&& ( highlight || focused || drawAsActive ) )
						{
							appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
							requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
						}

						if ( 0 != ( AppearancePropFlags.BackColorDisabled & requestedPropFlags ) )
						{
							appearance.BackColorDisabled = Office2007ColorTable.Colors.EditorBackColorDisabled;
							requestedPropFlags &= ~AppearancePropFlags.BackColorDisabled;
						}

						if ( 0 != ( AppearancePropFlags.ForeColor & requestedPropFlags ) )
						{
							appearance.ForeColor = Office2007ColorTable.Colors.EditorDropDownButtonArrow;
							requestedPropFlags &= ~AppearancePropFlags.ForeColor;
						}

						if ( 0 != ( AppearancePropFlags.ForeColorDisabled & requestedPropFlags ) )
						{
							appearance.ForeColorDisabled = Office2007ColorTable.Colors.EditorForeColorDisabled;
							requestedPropFlags &= ~AppearancePropFlags.ForeColorDisabled;
						}

						if ( 0 != ( AppearancePropFlags.BorderColor & requestedPropFlags ) )
						{
							// An inactive button gets a transparent border, so it blends with the
							// editor.
							Color color = Color.Empty;

							if ( highlight )
								color = Office2007ColorTable.Colors.EditorButtonPressedBorder;
							else if ( focused )
								color = Office2007ColorTable.Colors.EditorButtonActiveBorder;
							else if ( drawAsActive )
								color = Office2007ColorTable.Colors.EditorBorder;
							else
								color = Color.Transparent;

							appearance.BorderColor = color;
							requestedPropFlags &= ~AppearancePropFlags.BorderColor;
						}

						if ( 0 != ( AppearancePropFlags.BorderColor2 & requestedPropFlags ) )
						{
							Color color = Color.Empty;

							if ( highlight )
								color = Office2007ColorTable.Colors.EditorButtonPressedBorderInner;
							else if ( focused )
								color = Office2007ColorTable.Colors.EditorButtonActiveBorderInner;
							else
								color = Color.Transparent;

							appearance.BorderColor2 = color;
							requestedPropFlags &= ~AppearancePropFlags.BorderColor2;
						}

						return;
					}

					case EmbeddableElementDisplayStyle.ScenicRibbon:
					{
						bool isInEditMode = editorElement.IsInEditMode;
						bool highlight = this.IsStateButtonDown || this.IsMouseDownAndOver || isInEditMode && this.Button is DropDownEditorButtonBase && ( (DropDownEditorButtonBase)this.Button).IsDroppedDown;
						bool drawAsActive = Infragistics.Win.UltraWinEditors.Utilities.DrawAsActive( editorElement, buttonStyle );

						if ( isInEditMode )
						{
							System.Windows.Forms.Control control = editorElement.Owner.GetControl( editorElement.OwnerContext );
							isInEditMode = null != control && control.ContainsFocus;
						}

						bool focused = isInEditMode || this.IsMouseOver;

						if ( 0 != ( AppearancePropFlags.BackColor & requestedPropFlags ) )
						{
							if ( highlight )
								appearance.BackColor = ScenicRibbonColorTable.Colors.EditorButtonPressedGradientDark;
							else if ( focused )
								appearance.BackColor = ScenicRibbonColorTable.Colors.EditorButtonActiveGradientDark;
							else if ( drawAsActive )
								appearance.BackColor = ScenicRibbonColorTable.Colors.EditorButtonHotTrackEditorGradientDark;
							else
								appearance.BackColor = ScenicRibbonColorTable.Colors.EditorBackColor;

							requestedPropFlags &= ~AppearancePropFlags.BackColor;
						}

						if ( 0 != ( AppearancePropFlags.BackColor2 & requestedPropFlags ) )
						{
							Color backColor2 = Color.Empty;

							if ( highlight )
								backColor2 = ScenicRibbonColorTable.Colors.EditorButtonPressedGradientLight;
							else if ( focused )
								backColor2 = ScenicRibbonColorTable.Colors.EditorButtonActiveGradientLight;
							else if ( drawAsActive )
								backColor2 = ScenicRibbonColorTable.Colors.EditorButtonHotTrackEditorGradientLight;

							if ( !backColor2.IsEmpty )
							{
								appearance.BackColor2 = backColor2;
								requestedPropFlags &= ~AppearancePropFlags.BackColor2;
							}
						}

						if ( 0 != ( AppearancePropFlags.BackGradientStyle & requestedPropFlags ) 
							&& ( highlight || focused || drawAsActive )  )
						{
							appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
							requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
						}

						if ( 0 != ( AppearancePropFlags.BackColorDisabled & requestedPropFlags ) )
						{
							appearance.BackColorDisabled = ScenicRibbonColorTable.Colors.EditorBackColorDisabled;
							requestedPropFlags &= ~AppearancePropFlags.BackColorDisabled;
						}

						if ( 0 != ( AppearancePropFlags.ForeColor & requestedPropFlags ) )
						{
							appearance.ForeColor = ScenicRibbonColorTable.Colors.EditorDropDownButtonArrow;
							requestedPropFlags &= ~AppearancePropFlags.ForeColor;
						}

						if ( 0 != ( AppearancePropFlags.ForeColorDisabled & requestedPropFlags ) )
						{
							appearance.ForeColorDisabled = ScenicRibbonColorTable.Colors.EditorForeColorDisabled;
							requestedPropFlags &= ~AppearancePropFlags.ForeColorDisabled;
						}

						if ( 0 != ( AppearancePropFlags.BorderColor & requestedPropFlags ) )
						{
							Color color = Color.Empty;

							if ( highlight )
								color = ScenicRibbonColorTable.Colors.EditorButtonPressedBorder;
							else if ( focused )
								color = ScenicRibbonColorTable.Colors.EditorButtonActiveBorder;
							else if ( drawAsActive )
								color = ScenicRibbonColorTable.Colors.EditorBorder;
							else
								color = Color.Transparent;

							appearance.BorderColor = color;
							requestedPropFlags &= ~AppearancePropFlags.BorderColor;
						}

						return;
					}

					case EmbeddableElementDisplayStyle.Office2010:
					{
						bool isInEditMode = editorElement.IsInEditMode;
						bool highlight = this.IsStateButtonDown || this.IsMouseDownAndOver || isInEditMode && this.Button is DropDownEditorButtonBase && ( (DropDownEditorButtonBase)this.Button).IsDroppedDown;
						bool drawAsActive = Infragistics.Win.UltraWinEditors.Utilities.DrawAsActive( editorElement, buttonStyle );

						if ( isInEditMode )
						{
							System.Windows.Forms.Control control = editorElement.Owner.GetControl( editorElement.OwnerContext );
							isInEditMode = null != control && control.ContainsFocus;
						}

						bool focused = isInEditMode || this.IsMouseOver;

						if ( 0 != ( AppearancePropFlags.BackColor & requestedPropFlags ) )
						{
							if ( highlight )
								appearance.BackColor = Office2010ColorTable.Colors.EditorButtonPressedGradientDark;
							else if ( focused )
								appearance.BackColor = Office2010ColorTable.Colors.EditorButtonActiveGradientDark;
							else if ( drawAsActive )
								appearance.BackColor = Office2010ColorTable.Colors.EditorButtonHotTrackEditorGradientDark;
							else
								appearance.BackColor = Office2010ColorTable.Colors.EditorBackColor;

							requestedPropFlags &= ~AppearancePropFlags.BackColor;
						}

						if ( 0 != ( AppearancePropFlags.BackColor2 & requestedPropFlags ) )
						{
							Color backColor2 = Color.Empty;

							if ( highlight )
								backColor2 = Office2010ColorTable.Colors.EditorButtonPressedGradientLight;
							else if ( focused )
								backColor2 = Office2010ColorTable.Colors.EditorButtonActiveGradientLight;
							else if ( drawAsActive )
								backColor2 = Office2010ColorTable.Colors.EditorButtonHotTrackEditorGradientLight;

							if ( ! backColor2.IsEmpty )
							{
								appearance.BackColor2 = backColor2;
								requestedPropFlags &= ~AppearancePropFlags.BackColor2;
							}
						}

						if ( 0 != ( AppearancePropFlags.BackGradientStyle & requestedPropFlags ) 
							&& ( highlight || focused || drawAsActive )  )
						{
							appearance.BackGradientStyle = GradientStyle.Vertical;
							requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
						}

						if ( 0 != ( AppearancePropFlags.BackColorDisabled & requestedPropFlags ) )
						{
							appearance.BackColorDisabled = Office2010ColorTable.Colors.EditorBackColorDisabled;
							requestedPropFlags &= ~AppearancePropFlags.BackColorDisabled;
						}

						if ( 0 != ( AppearancePropFlags.ForeColor & requestedPropFlags ) )
						{
							appearance.ForeColor = Office2010ColorTable.Colors.EditorDropDownButtonArrow;
							requestedPropFlags &= ~AppearancePropFlags.ForeColor;
						}

						if ( 0 != ( AppearancePropFlags.ForeColorDisabled & requestedPropFlags ) )
						{
							appearance.ForeColorDisabled = Office2010ColorTable.Colors.EditorForeColorDisabled;
							requestedPropFlags &= ~AppearancePropFlags.ForeColorDisabled;
						}

						if ( 0 != ( AppearancePropFlags.BorderColor & requestedPropFlags ) )
						{
							Color color = Color.Empty;

							if ( highlight )
								color = Office2010ColorTable.Colors.EditorButtonPressedBorder;
							else if ( focused )
								color = Office2010ColorTable.Colors.EditorButtonActiveBorder;
							else if ( drawAsActive )
								color = Office2010ColorTable.Colors.EditorBorder;
							else
								color = Color.Transparent;

							appearance.BorderColor = color;
							requestedPropFlags &= ~AppearancePropFlags.BorderColor;
						}

						return;
					}

					case EmbeddableElementDisplayStyle.Office2013:
						{
							bool isInEditMode = editorElement.IsInEditMode;
							bool highlight = this.IsStateButtonDown || this.IsMouseDownAndOver || isInEditMode && this.Button is DropDownEditorButtonBase && ( (DropDownEditorButtonBase)this.Button).IsDroppedDown;
							bool drawAsActive = Infragistics.Win.UltraWinEditors.Utilities.DrawAsActive( editorElement, buttonStyle );

							// This style ignores keyboard focus. Only hovering counts as focused.
							bool focused = this.IsMouseOver;

							if ( 0 != ( AppearancePropFlags.BackColor & requestedPropFlags ) )
							{
								if ( highlight )
									appearance.BackColor = Office2013ColorTable.Colors.EditorButtonPressedGradientDark;
								else if ( focused )
									appearance.BackColor = Office2013ColorTable.Colors.EditorButtonActiveGradientDark;
								else if ( drawAsActive )
									appearance.BackColor = Office2013ColorTable.Colors.EditorButtonHotTrackEditorGradientDark;
								else
									appearance.BackColor = Office2013ColorTable.Colors.EditorBackColor;

								requestedPropFlags &= ~AppearancePropFlags.BackColor;
							}

							if ( 0 != ( AppearancePropFlags.BackColor2 & requestedPropFlags ) )
							{
								Color backColor2 = Color.Empty;

								if ( highlight )
									backColor2 = Office2013ColorTable.Colors.EditorButtonPressedGradientLight;
								else if ( focused )
									backColor2 = Office2013ColorTable.Colors.EditorButtonActiveGradientLight;
								else if ( drawAsActive )
									backColor2 = Office2013ColorTable.Colors.EditorButtonHotTrackEditorGradientLight;

								if ( ! backColor2.IsEmpty )
								{
									appearance.BackColor2 = backColor2;
									requestedPropFlags &= ~AppearancePropFlags.BackColor2;
								}
							}

							if ( 0 != ( AppearancePropFlags.BackGradientStyle & requestedPropFlags ) 
								&& ( highlight || focused || drawAsActive )  )
							{
								appearance.BackGradientStyle = GradientStyle.Vertical;
								requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
							}

							if ( 0 != ( AppearancePropFlags.BackColorDisabled & requestedPropFlags ) )
							{
								appearance.BackColorDisabled = Office2013ColorTable.Colors.EditorBackColorDisabled;
								requestedPropFlags &= ~AppearancePropFlags.BackColorDisabled;
							}

							if ( 0 != ( AppearancePropFlags.ForeColor & requestedPropFlags ) )
							{
								appearance.ForeColor = Office2013ColorTable.Colors.EditorDropDownButtonArrow;
								requestedPropFlags &= ~AppearancePropFlags.ForeColor;
							}

							if ( 0 != ( AppearancePropFlags.ForeColorDisabled & requestedPropFlags ) )
							{
								appearance.ForeColorDisabled = Office2013ColorTable.Colors.EditorForeColorDisabled;
								requestedPropFlags &= ~AppearancePropFlags.ForeColorDisabled;
							}

							if ( 0 != ( AppearancePropFlags.BorderColor & requestedPropFlags ) )
							{
								Color color = Color.Empty;

								if ( highlight )
									color = Office2013ColorTable.Colors.EditorButtonPressedBorder;
								else if ( focused )
									color = Office2013ColorTable.Colors.EditorButtonActiveBorder;
								else
									color = Color.Transparent;

								appearance.BorderColor = color;
								requestedPropFlags &= ~AppearancePropFlags.BorderColor;
							}

							return;
						}
					
				}

				// do any remaining based on the parent editor element
				editorElement.Owner.ResolveAppearance( editorElement.OwnerContext,
					ref appearance, ref requestedPropFlags, EmbeddableEditorArea.Button,
					editorElement.IsHotTracking );
				
				// call the base
				base.InitAppearance( ref appearance, ref requestedPropFlags );

				// Images default to centred only if no resolver chose an alignment.
				if ( VAlign.Default == appearance.ImageVAlign )
					appearance.ImageVAlign = VAlign.Middle;

				if ( HAlign.Default == appearance.ImageHAlign )
					appearance.ImageHAlign = HAlign.Center;
			}
			finally
			{
				// reset the appropriate text - they may have change since we rendered last
				if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign )
					&& 0 != ( requestedPropFlags & AppearancePropFlags.TextHAlign ) )
				{
					appearance.TextHAlign = HAlign.Left;
					requestedPropFlags &= ~AppearancePropFlags.TextHAlign;
				}
				if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign )
					&& 0 != ( requestedPropFlags & AppearancePropFlags.TextVAlign ) )
				{
					appearance.TextVAlign = VAlign.Middle;
					requestedPropFlags &= ~AppearancePropFlags.TextVAlign;
				}

				// reset the images
				if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign )
					&& 0 != ( requestedPropFlags & AppearancePropFlags.ImageHAlign ) )
				{
					appearance.ImageHAlign = HAlign.Left;
					requestedPropFlags &= ~AppearancePropFlags.ImageHAlign;
				}
				if ( ! appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign )
					&& 0 != ( requestedPropFlags & AppearancePropFlags.ImageVAlign ) )
				{
					appearance.ImageVAlign = VAlign.Middle;
					requestedPropFlags &=  ~AppearancePropFlags.ImageVAlign;
				}

				// framework only props
				requestedPropFlags &= 
					~AppearancePropFlags.ButtonAppearance |
					~AppearancePropFlags.ButtonDisplayStyle;
			}
		}
		#endregion //InitAppearance

		#region PositionChildElements
		/// <summary>
		/// Calculates and sets the position of any child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Children are rebuilt from scratch on every layout. Each early return below therefore
			// leaves the button with no child elements.
			this.ChildElements.Clear();

			EditorButton button = this.ButtonResolved;

			if ( button == null )
				return;

			// privateRect represents the portion of the button after we remove
			// the borders around it
			Rectangle privateRect = this.RectInsideButtonBorders;
			Rectangle imageAndTextRect = privateRect;

			// If the width/height are less than or equal to zero, then there
			// is nothing to position.
			if ( privateRect.Width <= 0 || privateRect.Height <= 0 )
				return;

			bool hasText = button.HasText;
			bool hasImage = button.HasImage;
			
			EmbeddableUIElementBase editorElement = this.HighestEditorElement;

			// dropdown buttons leave 10 pixels on the right for the dropdown
			// glyph if we have any image/text to display
			if ( button is DropDownEditorButtonBase )
			{
				// This reserves the same 10 pixels that DrawTheme and DrawForeground use for the
				// 10-wide drop-down arrow box, so text and image never run under the arrow. A
				// button with neither text nor image keeps its full width and gets the plain arrow
				// from the base drawing.
				if ( hasText || hasImage )
					privateRect.Width -= 10;
			}
			
			// if there is no width, then there is nothing else to position
			if ( privateRect.Width <= 0 )
				return;

            
			// State buttons that are not drawn as state-button style get a check or radio glyph in
			// front of the text. State-button style shows the check state through the button's
			// pushed look only.
			if ( button is StateEditorButton )
			{
				StateEditorButton stateButton = this.Button as StateEditorButton;

				if ( !stateButton.IsStateButtonStyle )
				{
					// Added offset width 1 pixel to the left so the checkbox would
					// get somewhat better spacing
					GlyphType glyphType = stateButton.IsCheckBoxStyle ? GlyphType.CheckBox : GlyphType.Radio;
					Size glyphSize		= UIElementDrawParams.GetGlyphSize( glyphType, this );
					// The 1-pixel offset from the left edge gives the glyph a little spacing.
					Rectangle glyphRect = new Rectangle( privateRect.X + 1, privateRect.Y, glyphSize.Width, glyphSize.Height );

                    DrawUtility.AdjustVAlign( VAlign.Middle, ref glyphRect, privateRect );
                    
					// If we're only drawing the glyph, center it.
					if ( !hasText && !hasImage )
						DrawUtility.AdjustHAlign( HAlign.Center, ref glyphRect, privateRect );

					UIElement element;
                    
					if ( stateButton.IsRadioButtonStyle )
						element = this.OptionElement;
					else
						element = this.CheckElement;

					// set its rect
					element.Rect = glyphRect;

					CheckState checkState = stateButton.CheckState;

					// give the owner a chance to determine the check state.
					//
					if ( editorElement != null )
					{
						// The owner can override the button's stored check state for this
						// particular owner context before it is drawn.
						InitializeCheckStateEventArgs args = new InitializeCheckStateEventArgs(stateButton, 
							editorElement.Owner, editorElement.OwnerContext, checkState);

						stateButton.InvokeInitializeCheckState( args );

						checkState = args.CheckState;
					}


					// initialize its drawstate
					this.InitializeCheckState( checkState );
                    
					// put it on the stack
					this.ChildElements.Add( element );

					// we want to offset the Width of the check box from the Left
					// of the rect and decrease the width by the same amount

					int xOffset = glyphRect.Right - glyphRect.Left;

					// Worked example: privateRect at X 2 and Width 40 with a 13-pixel glyph placed
					// at X 3 gives xOffset 13. The text area then becomes X 15, Width 27, so it
					// starts right after the glyph. If the glyph was centred because there is no
					// text or image, the later early return means this shift is never used.
					privateRect.Width -= xOffset;
					privateRect.X += xOffset;
				}
				else
				{
					CheckState checkState = stateButton.CheckState;

					// give the owner a chance to determine the state
					if ( editorElement != null )
					{
						InitializeCheckStateEventArgs args = new InitializeCheckStateEventArgs(stateButton, 
							editorElement.Owner, editorElement.OwnerContext, checkState);
						stateButton.InvokeInitializeCheckState( args );

						checkState = args.CheckState;
					}

					// initialize its drawstate
					this.InitializeCheckState( checkState );
				}
			}

			if ( !hasText && !hasImage )
				return;
			
			ImageAndTextUIElementEx imageAndTextElement = this.ImageAndTextElement;

			// determine the text
			imageAndTextElement.Text = button.Text;

			// Auto-repeat timing is copied from the button on every layout, so changes to the
			// button take effect at the next positioning.
			AutoRepeatEditorButton buttonAR = this.Button as AutoRepeatEditorButton;
			if ( null != buttonAR )
			{
				this.AutoRepeatDelay = buttonAR.Interval;
				this.InitialAutoRepeatDelay = buttonAR.InitialDelay;
				this.InitializeAccelerationSettings( buttonAR.AcceleratedInterval, buttonAR.AccelerationThreshold, buttonAR.AccelerationEnabled );
			}

			// Hotkeys are not supported
			//
			imageAndTextElement.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			imageAndTextElement.WrapText	 = false;
			imageAndTextElement.MultiLine	 = false;
			imageAndTextElement.UseTextPlacement = false;
			
			//Set the Images for the UI Elements
			if ( editorElement != null )
			{
				// We want to use the biggest square for the scaled image rect and not
				// the privateRect as that could be a rectangle since the up-down button
				// in an up-down editor button can partially be hidden behind the arrow
				// for dropdown button part.
				//
				int dimension = Math.Min( imageAndTextRect.Width, imageAndTextRect.Height );
				Size scaledImageSize = new Size( dimension, dimension );

				// we want to let the control (for now the editor itself) get a shot at setting the scaled image size
				if ( editorElement.Owner.GetSizeOfImages( editorElement.OwnerContext, out scaledImageSize ) )
					imageAndTextElement.ScaledImageSize = scaledImageSize;
				else
					imageAndTextElement.ScaledImageSize = new Size( dimension, dimension );
			}

			imageAndTextElement.ScaleImage = ScaleImage.OnlyWhenNeeded;
			AppearanceData appearance = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.AllRender;

			// This resolves the complete render appearance through this element's own
			// InitAppearance. That way the image and alignment values below follow the same
			// precedence that is used for painting.
			this.InitAppearance( ref appearance, ref flags );

			// Always initialize color maps to null just in case there were no images initially
			//
			imageAndTextElement.ImageElement.ColorMaps = null;

			if ( editorElement != null )
			{
				Color imageTransparentColor = editorElement.Owner.GetImageTransparentColor( editorElement.OwnerContext );
				if ( imageTransparentColor != Color.Transparent )
				{
					// Pixels that match the owner's image transparent colour are drawn as
					// transparent. No map is built when the owner already reports
					// Color.Transparent.
					ColorMap[] colorMaps = new ColorMap[] { new ColorMap( ) };
					colorMaps[ 0 ].NewColor = Color.Transparent;
					colorMaps[ 0 ].OldColor = imageTransparentColor;
					imageAndTextElement.ImageElement.ColorMaps = colorMaps;
				}
			}

			imageAndTextElement.ImageHAlign	 = appearance.ImageHAlign;
			imageAndTextElement.ImageVAlign	 = appearance.ImageVAlign;
			imageAndTextElement.TextHAlign	 = appearance.TextHAlign;
			imageAndTextElement.TextVAlign	 = appearance.TextVAlign;

			// The image is only assigned when some resolver set one. Otherwise it is explicitly
			// cleared so that a previous image does not remain.
			if ( appearance.HasPropertyBeenSet( AppearancePropFlags.Image ) )
			{
				ImageList imageList = null;
				if ( editorElement != null )
					imageList = editorElement.Owner.GetImageList( editorElement.OwnerContext );
				imageAndTextElement.Image = appearance.GetImage( imageList );
			}
			else
				imageAndTextElement.Image = null;
			
			//Set the rect
			imageAndTextElement.Rect = privateRect;

			// add the element
			this.ChildElements.Add( imageAndTextElement );
		}

		#endregion //PositionChildElements

		#region UIRole Overrides

		/// <summary>
		/// Identifies the role for the element used in querying properties
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				// When there is no button, the base role is returned without filling the cache. A
				// button assigned later still gets its own role.
				if (this.roleCache.IsEmpty)
				{
					EditorButton button = this.ButtonResolved;

					if (button == null)
						return base.UIRole;

					this.roleCache = new AppStyling.UIRoleCache(this, button.UIRoleName);
				}

				return this.roleCache.Role;
			}
		}
		#endregion //UIRole Overrides

		#region OnMouseDown
		/// <summary>
		/// Called when the mouse is down on an element.
		/// </summary>
		/// <param name="e">Contains information about the MouseDown event.</param>
		/// <param name="adjustableArea">True if mouse down occurred in the adjustable area.</param>
		/// <param name="captureMouseForElement">Allows capturing the mouse for a (different) UIElement.</param>
		/// <returns>Returns True if further processing on the message should be stopped.</returns>
		protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			bool raiseEvent = false;

			EmbeddableUIElementBase editorElement = this.HighestEditorElement;

			if ( editorElement != null )
			{
				// The owner's mouse-down event is raised first, even for disabled buttons. Its
				// result is what gets returned when the button itself takes no action.
				raiseEvent = editorElement.RaiseMouseDownEvent( this, e, true );
				if ( !this.Enabled )
					return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

				if ( e.Button == MouseButtons.Left )
				{
					EmbeddableEditorBase editor = editorElement.Editor;
					bool editing = editor.IsInEditMode && editorElement == editor.ElementBeingEdited;

					// The editor needs to enter edit mode when this editor button element is clicked.
					//
					if ( ! editing && editorElement.Owner.EnterEditModeOnClick( editorElement.OwnerContext ) )
					{
						// Entering edit mode can be refused or cancelled. In that case the button
						// action is skipped.
						editor.EnterEditMode( editorElement );

						if ( ! editor.IsInEditMode )
							return raiseEvent;
					}

					// If editor is in edit mode and this editor button ui element belongs to the edit
					// mode element, then perform the button action.
					//
					if ( ( editor.IsInEditMode && editorElement == editor.ElementBeingEdited ) 
						|| editorElement != null && editorElement.Owner.AlwaysRaiseEditorButtonEvents( editorElement.OwnerContext ) 
					)
					{
						if ( this.Button is DropDownEditorButtonBase )
						{
							DropDownEditorButtonBase button = this.Button as DropDownEditorButtonBase;

							// A click toggles the drop-down: an open one closes, a closed one
							// opens.
							if ( button.IsDroppedDown )
								button.CloseUp();
							else
							{
								// allow the owner of the popup to be determined and set.
								if ( button is DropDownEditorButton )
									((DropDownEditorButton)button).InitEditorElement( editorElement );

								button.DropDown();
							}

							// we don't want to process mouse down .. since that clears all drag settings.
							leftButtonDown = true;

							return true;
						}

						// otherwise do regular button UIElementBase processing 
						return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
					}
					
					// return whether or not we raised the event and whether the user
					// program is expecting more events to process 
					// for example, the event might cause the edit mode to end, in which
					// case there is no need for further processing.
					return raiseEvent;
				}

				// return whether or not we raised the event and whether the user
				// program is expecting more events to process 
				// for example, the event might cause the edit mode to end, in which
				// case there is no need for further processing.
				return raiseEvent;
			}
			
			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}
		#endregion //OnMouseDown

		#region OnMouseUp
		/// <summary>
		/// Called when the mouse is up over the element.
		/// </summary>
		/// <param name="e">Contains information about the MouseUp event.</param>
		/// <returns>True if further processing on the message should be stopped.</returns>
		protected internal override bool OnMouseUp( System.Windows.Forms.MouseEventArgs e )
		{
			// Only left-button releases are reported to the owning editor. Base processing runs in
			// every case.
			if ( ( e.Button & MouseButtons.Left ) == MouseButtons.Left )
			{
				EmbeddableUIElementBase editorElement = this.HighestEditorElement;

				if ( editorElement != null )
				{
					editorElement.RaiseMouseUpEvent( this, e, true );
					return base.OnMouseUp( e );
				}
			}
			
			return base.OnMouseUp( e );
		}
		#endregion //OnMouseUp

		#region OnDoubleClick
		/// <summary>
		/// Called when the mouse is double clicked on the element. Note that the the MouseDown 
		/// message is generated before OnDoubleClick is called.
		/// </summary>
		/// <param name="adjustableArea">True if mouse down occurred in the adjustable area.</param>
		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			EmbeddableUIElementBase editorElement = this.HighestEditorElement;

			// The owner's double-click event is raised before base handling.
			if ( editorElement != null )
				editorElement.RaiseDoubleClickEvent( this, true );
	
			base.OnDoubleClick( adjustableArea );
		}
		#endregion //OnDoubleClick

		#region OnControlFocus
		// Do not make active when the focus is received.
		//
		protected override void OnControlFocus( ref ControlUIElementBase controlElement )
		{
		}
		#endregion // OnControlFocus

		#region InitializeAccelerationSettings

		private void InitializeAccelerationSettings( int acceleratedInterval,
			int accelerationThreshold, bool accelerationEnabled )
		{
			this.AccelerationEnabled = accelerationEnabled;
			this.AccelerationThreshold = accelerationThreshold;
			this.AcceleratedInterval = acceleratedInterval;
		}

		#endregion // InitializeAccelerationSettings

	}
}
