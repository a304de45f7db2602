/*
 * Draws and drives the drop-down button inside a text editor's embeddable element, picking its
 * width, borders, arrow and colors from the editor's display style, and turning left-button
 * presses into opening or closing the editor's list. The button keeps the parent editor element
 * passed to its constructor and reads the owner, owner context and editor through it in most
 * members, so that element and its owner must be available whenever the button is measured,
 * painted or clicked. A mouse-down first raises the editor element's event, may put the editor
 * into edit mode and focus the owner's control, and only then drops the list down or closes it.
 * Painting runs InitAppearance to fill the requested appearance properties style by style,
 * clearing the request flags it satisfies, and DrawBorders and DrawForeground then use that
 * appearance together with the pushed flag and the left or right alignment.
 */
#region Using directives

using System.Drawing;
using System.Windows.Forms;
using System;

using Infragistics.Win.Touch;
#endregion


namespace Infragistics.Win
{
	#region EditorWithTextBaseDropDownButtonUIElement Class

	/// <summary>
	/// Used to display the drop-down button in a BaseEdit.
	/// </summary>
	public class EditorWithTextBaseDropDownButtonUIElement : DropDownButtonUIElement
	{
        /// <summary>
        /// Parent editor element captured in the constructor; the owner, owner context, editor and
        /// edit-mode state are all read through it. Most members use it without a null check, so
        /// the constructor's argument is expected to be non-null. A few members look up an ancestor
        /// with GetAncestor instead and use that result in place of this field.
        /// </summary>
        private EmbeddableUIElementBase editorElement;
        
		/// <summary>
		/// Backing value for Pushed. When true, the Office 2000 border and arrow are drawn sunken,
		/// IsPressed reports true, and the styled InitAppearance branches treat the button as
		/// dropped down even when the list is closed.
		/// </summary>
		private bool	pushed;
        
		/// <summary>
		/// Default width of the drop-down button.
		/// </summary>
		public const int defaultDropDownButtonWidth = 14;

		/// <summary>
		/// Initalize a new instance of the EditorWithTextBaseDropDownButtonUIElement class.
		/// </summary>
		/// <param name="parentElement">Parent element of the new element.</param>
        public EditorWithTextBaseDropDownButtonUIElement(EmbeddableUIElementBase parentElement)
            : base(parentElement)
        {
            // Stored as given; the same object was also passed to the base constructor as the
            // parent element.
            this.editorElement = parentElement;
        }

        /// <summary>
        /// If true, the editor has its button alignment set to left and this button shows up on the left side of the editor.
        /// </summary>
        protected virtual bool AlignedLeft
        {
            // Looks for the nearest EditorWithTextAndDropDownUIElementBase ancestor and reports
            // whether its ButtonAlignment is Left. With no such ancestor the button is treated as
            // right-aligned. DrawBorders inverts this value in right-to-left layouts before
            // choosing which side gets the separator line.
            get 
            { 
                EditorWithTextAndDropDownUIElementBase editorElement = this.GetAncestor(typeof(EditorWithTextAndDropDownUIElementBase)) as EditorWithTextAndDropDownUIElementBase;

                if ( editorElement != null )
                    return editorElement.ButtonAlignment == ButtonAlignment.Left;

                return false;
            }
        }

		
        /// <summary>
        /// Returns the button style used by the drop-down button element, based on the display style of the editor element.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            // Maps the editor element's display style to a button style: WindowsVista, Office2010
            // and Office2013 each get their matching button style, Standard defers to the owner
            // and then to app styling, and every other display style, such as Office2000, OfficeXP
            // or Office2007, ends at Flat. The editor element is expected to implement
            // ISupportsActiveBorders, because DisplayStyle is read straight from the cast result.
            // This reads DisplayStyle from the element, whereas ButtonWidth and DrawForeground ask
            // the owner's GetDisplayStyle.
            get
            {
                ISupportsActiveBorders activeBorderSupport = this.editorElement as ISupportsActiveBorders;
                EmbeddableElementDisplayStyle displayStyle = activeBorderSupport.DisplayStyle;

                if (displayStyle == EmbeddableElementDisplayStyle.WindowsVista)
                {
                    return UIElementButtonStyle.WindowsVistaButton;
                }

                if (displayStyle == EmbeddableElementDisplayStyle.Office2010)
                {
                    return UIElementButtonStyle.Office2010Button;
                }

                if (displayStyle == EmbeddableElementDisplayStyle.Office2013)
                {
                    return UIElementButtonStyle.Office2013Button;
                }

                if (displayStyle == EmbeddableElementDisplayStyle.Standard)
                {
                    UIElementButtonStyle value = UIElementButtonStyle.Button3D;

                    // The owner gets the first say: when GetButtonStyle returns true its out value
                    // is returned as-is. When it returns false, the style is resolved through app
                    // styling, passing Default as the requested style and Button3D as the
                    // last-resort value.
                    if (this.editorElement.Owner.GetButtonStyle(this.editorElement.OwnerContext, out value) == false)

                    {
                        return AppStyling.StyleUtilities.GetResolvedButtonStyle(this, UIElementButtonStyle.Default, UIElementButtonStyle.Button3D);
                    }
                    return value;
                }

                return UIElementButtonStyle.Flat;
            }
        }

        /// <summary>
        /// Returns or sets whether the button is pushed (by clicking on it for example).
        /// </summary>
        public bool Pushed
        {
            get { return this.pushed; }
            // Invalidates only when the value actually changes, so setting the same value again
            // causes no repaint; a new value affects border, arrow and color painting on the next
            // paint.
            set 
            { 
                if (this.pushed != value)
                {
                    this.pushed = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Returns true if we should draw the borders of the element as active (either hottracking or active because the editor is in edit mode)
        /// </summary>
        /// <remarks>
        /// <p class="body">This property will return false if the owner has said that the element shouldn't be drawn as active if the
        /// editor element is a <see cref="ISupportsActiveBorders"/> with a non <see cref="EmbeddableElementDisplayStyle.Standard"/>
        /// <see cref="ISupportsActiveBorders.DisplayStyle"/>.</p>
        /// </remarks>
        internal bool ShouldDrawActiveBorders
        {
            // Decides whether the button paints its active look. For non-Standard display styles
            // the owner's DrawAsActive setting wins when it is explicitly True or False, and only
            // its default value falls through; Standard ignores it. Otherwise the button is active
            // when the mouse is over the editor element and the owner enables hot tracking, or
            // whenever the editor element is in edit mode. Example: Office2003, DrawAsActive
            // default, mouse over, hot tracking disabled, not editing: false.
            get
            {
                ISupportsActiveBorders supportingElement = this.editorElement as ISupportsActiveBorders;

                EmbeddableElementDisplayStyle displayStyle = supportingElement.DisplayStyle;
                if (displayStyle != EmbeddableElementDisplayStyle.Standard)
                {
                    // if there is a setting for drawasactive in the owner, use that...
                    if (DefaultableBoolean.False == this.editorElement.Owner.DrawAsActive(this.editorElement.OwnerContext))
                        return false;
                    else if (DefaultableBoolean.True == this.editorElement.Owner.DrawAsActive(this.editorElement.OwnerContext))
                        return true;
                }

                bool isHotTrackingSupported = this.editorElement.Owner.IsHotTrackingEnabled(this.editorElement.OwnerContext);

                // IsMouseOver is read from the editor element through ISupportsActiveBorders, not
                // from this button, while edit mode alone is enough regardless of hot tracking.
                if ((supportingElement.IsMouseOver && isHotTrackingSupported) || this.editorElement.IsInEditMode)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// The width of the drop-down button.
        /// </summary>
        internal int ButtonWidth
        {
            // Uses the owner's display style for this owner context, the same lookup
            // DrawForeground and PositionChildElements use, and leaves the sizing to
            // GetButtonWidth.
            get
            {
                EmbeddableElementDisplayStyle displayStyle = this.editorElement.Owner.GetDisplayStyle(this.editorElement.OwnerContext);

                return GetButtonWidth(displayStyle, this);
            }
        }

        /// <summary>
        /// Returns the width for the object.
        /// </summary>
        /// <param name="displayStyle">The <see cref="EmbeddableElementDisplayStyle"/> that the object is using</param>
        /// <param name="element">The <see cref="UIElement"/> for the corresponding button</param>
        /// <returns>The width of the button.</returns>
        public static int GetButtonWidth(EmbeddableElementDisplayStyle displayStyle, UIElement element)
        {
            // Standard editors match the system's vertical scroll bar width for the element's
            // control; other styles scale the 14-pixel default by the DPI factor and round up.
            // Touch metrics can then only widen the result, never narrow it. The zero start value
            // is always replaced by one of the two style branches.
            int width = 0;

            // the width depends on the style
            if (displayStyle == EmbeddableElementDisplayStyle.Standard)
                width = ScaledSystemInformation.GetVerticalScrollBarWidth(element.Control);
            else
            {
                width = EditorWithTextBaseDropDownButtonUIElement.defaultDropDownButtonWidth;
                // Math.Ceiling rounds any fractional width up. Example: at a scaling factor of
                // 1.25 the width is 14 * 1.25 = 17.5, which becomes 18; at 1.5 it is exactly 21.
                width = (int)Math.Ceiling(width * DrawUtility.DpiAwareScalingFactor);
            }

            // Touch sizing applies only when an element is given and reports touch metrics
            // enabled; the touch size is taken from the element's control at the Optimal size
            // level.
            if (null != element && element.AreTouchMetricsEnabled)
            {
                int originalWidth = width;
                Size touchSize = TouchUtilities.GetTouchElementSize(element.Control, Touch.TouchElementSizes.Optimal);
                // Only the width is compared. Example: an 18-pixel button with a 30-pixel optimal
                // touch width becomes Math.Max(18, 30) = 30, while a 40-pixel Standard button with
                // the same touch width stays 40.
                width = Math.Max(originalWidth, touchSize.Width);
            }

            return width;
        }

		/// <summary>
		/// Returns the associated <see cref="UIElement">element</see>.
		/// </summary>
        public EmbeddableUIElementBase EditorElement
		{
			get
			{
                return this.editorElement;
			}
		}

		/// <summary>
		/// Called when a mouse button is pressed on the element.
		/// </summary>
		/// <param name="e">Mouse event arguments</param>
		/// <param name="adjustableArea">True if the mouse event occurred in an adjustable area</param>
		/// <param name="captureMouseForElement">An output parameter that allows the method to indicate whether the UIElement it is returning should automatically capture the mouse</param>
		/// <returns>True if processing should continue</returns>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
			// Raises the editor element's mouse-down event first, with this button as the source,
			// so listeners see every press even when the owner is disabled or a non-left button
			// was used; that event result is what the method returns on most left-button paths.
			// Disabled owners fall straight to the base handling. For the left button the press
			// toggles the list: a closed list may enter edit mode, take focus and then drop down,
			// while an open list is closed.
			bool retVal = false;

			retVal = this.editorElement.RaiseMouseDownEvent(this, e, true);

            if (this.editorElement.Owner.IsEnabled(this.editorElement.OwnerContext) == false)
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);

			if ( e.Button == MouseButtons.Left )
			{
                // The editor is expected to be an EditorWithText, since the as-cast result is used
                // directly; its IsDroppedDown decides whether this press opens or closes the list.
                EditorWithText edit = this.editorElement.Editor as EditorWithText;

                if (edit.IsDroppedDown == false)
                {
                    // Edit mode is entered only when this element is not already the one being
                    // edited and the owner asks for edit mode on click. Example: editor already
                    // editing this element, so enterEditMode is false and the code goes straight
                    // to the drop-down; editor editing some other element with
                    // EnterEditModeOnClick true, so EnterEditMode moves editing to this element.
                    bool enterEditMode = false == (edit.IsInEditMode && edit.ElementBeingEdited == editorElement)
                        && editorElement.Owner.EnterEditModeOnClick(editorElement.OwnerContext);

                    if ( enterEditMode )
                    {
                        edit.EnterEditMode(this.editorElement);

                        // EnterEditMode may not start editing this element or may leave focus
                        // elsewhere, so focus is taken only when editing really began on this
                        // element and the editor's text box is not already focused.
                        bool needsToTakeFocus = edit.IsInEditMode && edit.ElementBeingEdited == editorElement && edit.TextBox.Focused == false;

                        if (needsToTakeFocus)
                        {
                            // The owner's control is focused, not the text box directly; a null
                            // control skips focusing and leaves edit mode as it is.
                            Control control = editorElement.Owner.GetControl(this.editorElement.OwnerContext);

                            if ( null != control )
                            {
                                // If control wouldn't focus, just exit edit mode because it may not always
                                // be possible to focus the control (for example, if all the controls on a
                                // form are disabled, then none of them can ever get focus).
                                //
                                if ( !control.Focus( ) )
                                    edit.ExitEditMode(true, true);
                            }
                        }

                        // If still not in edit mode or editor element is not this editor element, then exit...
                        //
                        if ( !edit.IsInEditMode || edit.ElementBeingEdited != this.editorElement )
                            return retVal;
                    }

                    // Reached either because edit mode was just entered above or because this
                    // element was already being edited; only then is the list dropped down, and
                    // true is returned instead of the event result. If another element is being
                    // edited and the owner does not enter edit mode on click, nothing drops down
                    // and the event result is returned.
                    if ( edit.IsInEditMode && edit.ElementBeingEdited == this.editorElement )
                    {
                        if (edit.IsInEditMode)
                                edit.DropDown();
                        
                        return true;
                    }

                    return retVal;
                }
                else
                {
                    // With the list already open, a press closes it only when the editor is in
                    // edit mode on this element; a list open for another element is left alone.
                    // Either way the event result is returned and the base handler is not called.
                    if ( edit.IsInEditMode && edit.IsDroppedDown && edit.ElementBeingEdited == editorElement )
                    {
                        edit.CloseUp( );                    
                    }

                    return retVal;
                }
            }

            // Non-left buttons get the base class behavior, after the editor element's event has
            // already been raised.
            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

		/// <summary>
		/// Called when the left mouse button goes up on the element.
		/// </summary>
		/// <param name="e">Mouse event arguments</param>
		/// <returns>True if processing should continue</returns>
        protected internal override bool OnMouseUp(MouseEventArgs e)
        {
			// Tests the Left bit with a mask, so a release reporting Left together with other
			// buttons is still handled here. Left releases are forwarded as the editor element's
			// mouse-up event and return false without calling the base handler; other buttons go
			// to the base.
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				this.editorElement.RaiseMouseUpEvent(this, e, true);

				return false;
			}

			return base.OnMouseUp(e);
        }

		/// <summary>
		/// Called when the mouse has been double clicked.
		/// </summary>
		/// <param name="adjustableArea">If true object exists in an adjustable area.</param>
        protected internal override void OnDoubleClick(bool adjustableArea)
        {
			// The editor element's double-click event is raised before the base handling, with
			// this button as the source.
			this.editorElement.RaiseDoubleClickEvent(this, true);
			base.OnDoubleClick(adjustableArea);
        }

		/// <summary>
		/// Draws the border(s) for the element
		/// </summary>
		/// <param name="drawParams">Parameters used in drawing</param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
            // Border painting is chosen first by button style, then by display style: a
            // Windows8Button draws only a one-pixel rectangle, Standard and must-select-from-list
            // WindowsVista editors use the base borders, and the remaining styles reach the common
            // block, which draws lines with cached pens or calls the draw params border helpers.
            ISupportsActiveBorders supportingElement = this.editorElement as ISupportsActiveBorders;

            UIElementButtonStyle determiningButtonStyle = this.ButtonStyle;

            // The display style used here is derived from the editor element and the resolved
            // ButtonStyle through the editors utility, rather than from the owner's
            // GetDisplayStyle that ButtonWidth and DrawForeground call.
            EmbeddableElementDisplayStyle displayStyle = UltraWinEditors.Utilities.GetButtonDisplayStyle(this.editorElement, determiningButtonStyle);
            
            Rectangle rect = drawParams.ElementDrawingRect;

            #region Added ButtonStyle if-block

            // A Windows8Button returns here whether or not it drew anything; with a fully
            // transparent border color (alpha 0) the button has no border at all.
            if (determiningButtonStyle == UIElementButtonStyle.Windows8Button)
            {
                Color borderColor = drawParams.AppearanceData.BorderColor;
                if (borderColor.A > 0)
                {
                    Pen borderPen = drawParams.GetPen(DrawCache.PenType.Solid, borderColor);
                    // Graphics.DrawRectangle outlines a rectangle one pixel wider and taller than
                    // its size, so shrinking both by one keeps the outline inside the element.
                    // Example: a 16 by 20 rect drawn as 15 by 19 at origin touches pixels 0 to 15
                    // across and 0 to 19 down, the last column and row of the element.
                    rect.Width--;
                    rect.Height--;

                    drawParams.Graphics.DrawRectangle(borderPen, rect);
                }

                return;
            }
            #endregion // Added ButtonStyle if-block

            #region Standard
            if (displayStyle == EmbeddableElementDisplayStyle.Standard)
            {
				// Use the base class' DrawBorders as that may need to render XPButton borders.
                base.DrawBorders(ref drawParams);
            }
            #endregion // Standard

            #region Windows Vista
            else if (displayStyle == EmbeddableElementDisplayStyle.WindowsVista)
            {
                // This local looks up the nearest EmbeddableUIElementBase ancestor and hides the
                // field of the same name in this block. When that element's owner requires
                // selecting from the list, the base borders are drawn and the common block is
                // skipped. Otherwise WindowsVista continues into the common block, where it shares
                // the Office2007 branch.
                EmbeddableUIElementBase editorElement = this.GetAncestor(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
                if (editorElement != null && editorElement.Owner.MustSelectFromList(editorElement.OwnerContext))
                {
                    // we use the drop-down button for the left shading when the list must be selected
                    base.DrawBorders(ref drawParams);
                    return;
                }
            }
            #endregion // Windows Vista

            #region Common
			{
				// Pens come from the draw params cache, so this method neither creates nor
				// disposes them; pen88 carries the ControlLightLight system color, pen87 Control,
				// and pen8687 ControlDark.
				Pen pen88	 = drawParams.GetPen(DrawCache.PenType.ControlLightLight, SystemColors.ControlLightLight);
				Pen pen87	 = drawParams.GetPen(DrawCache.PenType.Control, SystemColors.Control);
				Pen pen8687 = drawParams.GetPen(DrawCache.PenType.ControlDark, SystemColors.ControlDark);

				Graphics g	= drawParams.Graphics;

                // isLeft true puts the separator lines on the button's right edge, otherwise on
                // its left edge. In right-to-left layouts the flag is inverted, so a right-aligned
                // button in RTL draws its separator on the right edge as a left-aligned one would.
                bool isLeft = this.AlignedLeft;

                if (drawParams.RightToLeft)
                    isLeft = !isLeft;

                #region Office 2000

                if (displayStyle == EmbeddableElementDisplayStyle.Office2000)
                {

                    // Pushed Office 2000 buttons draw a sunken frame: ControlDark along the top,
                    // ControlLightLight along the bottom, and a two-line separator whose outer
                    // line is Control and inner line ControlDark. The right edge is then redrawn
                    // in ControlLightLight, which for a left-aligned button paints over the
                    // Control separator line drawn at the same x.
                    if ( this.pushed )
                    {
                        g.DrawLine(pen8687, rect.Left, 
							rect.Top, rect.Right - 1,
							rect.Top);
                        g.DrawLine(pen88, rect.Left, rect.Bottom - 1,
							rect.Right - 1, rect.Bottom - 1);

                        if ( isLeft )
                        {
							g.DrawLine(pen87, rect.Right - 1, rect.Top,
								rect.Right - 1, rect.Bottom - 1);
							g.DrawLine(pen8687, rect.Right - 2, rect.Top,
								rect.Right - 2, rect.Bottom - 2);

                        }
                        else
                        {
							g.DrawLine(pen87, rect.Left, rect.Top,
								rect.Left, rect.Bottom - 1);
							g.DrawLine(pen8687, rect.Left + 1, rect.Top,
								rect.Left + 1, rect.Bottom - 2);
                        }

						g.DrawLine(pen88, rect.Right - 1, rect.Top,
							rect.Right - 1, rect.Bottom - 1);
                    }
                    else
                    {
						// Active unpushed buttons get the raised version of the frame: light top,
						// dark bottom, a Control and ControlLightLight separator, and a
						// ControlDark right edge that again covers the separator's outer line for
						// left-aligned buttons.
						if ( this.ShouldDrawActiveBorders )
						{
							g.DrawLine(pen88, rect.Left, rect.Top, rect.Right - 1,
								rect.Top);
							g.DrawLine(pen8687, rect.Left, rect.Bottom - 1,
								rect.Right - 1, rect.Bottom - 1);

							if ( isLeft )
							{
								g.DrawLine(pen87, rect.Right - 1, rect.Top,
									rect.Right - 1, rect.Bottom - 1);
								g.DrawLine(pen88, rect.Right - 2, rect.Top,
									rect.Right - 2, rect.Bottom - 2);
							}
							else
							{
								g.DrawLine(pen87, rect.Left, rect.Top, rect.Left,
									rect.Bottom - 1);
								g.DrawLine(pen88, rect.Left + 1, rect.Top,
									rect.Left + 1, rect.Bottom - 2);
							}

							g.DrawLine(pen8687, rect.Right - 1, rect.Top,
								rect.Right - 1, rect.Bottom - 1);
						}
						else
						{
							// Inactive Office 2000 buttons outline all four edges in the
							// appearance back color, so the border area matches the button's
							// background. The -1 offsets keep each line on the last pixel inside
							// the rect, since DrawLine includes both end points.
							Pen pen = drawParams.GetPen(DrawCache.PenType.Solid, drawParams.AppearanceData.BackColor);

							g.DrawLine(pen, rect.Left, rect.Top, rect.Right - 1, rect.Top);
							g.DrawLine(pen, rect.Left, rect.Top, rect.Left, rect.Bottom - 1);
							g.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
							g.DrawLine(pen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);

						}
                    }
                }
                    #endregion // Office 2000
                #region Office XP, Office2003
                else if (displayStyle == EmbeddableElementDisplayStyle.OfficeXP ||
                        displayStyle == EmbeddableElementDisplayStyle.Office2003 ||
                        displayStyle == EmbeddableElementDisplayStyle.VisualStudio2005)
                {
					// Active OfficeXP, Office2003 and VisualStudio2005 buttons draw a single
					// separator line, in the style's tool border color; OfficeXP keeps the XP
					// highlight border color because neither override applies to it.
					if ( this.ShouldDrawActiveBorders )
                    {
                        Color penColor = Infragistics.Shared.XPItemColor.HighlightBorder;
                        if (displayStyle == EmbeddableElementDisplayStyle.Office2003)
                            penColor = Office2003Colors.ToolBorder;
                        if (displayStyle == EmbeddableElementDisplayStyle.VisualStudio2005)
                            penColor = VisualStudio2005ColorTable.Colors.ToolBorder;

						Pen pen = drawParams.GetPen(DrawCache.PenType.Solid, penColor);
						
						if ( isLeft )
							g.DrawLine(pen, rect.Right - 1, rect.Top,
								rect.Right - 1, rect.Bottom - 1);
						else
							g.DrawLine(pen, rect.Left, rect.Top, rect.Left,
								rect.Bottom - 1);
                    }
					else
					{
						// Inactive buttons of these three styles paint all four edges in the back
						// color, the same as the inactive Office 2000 case.
						Pen pen = drawParams.GetPen(DrawCache.PenType.Solid, drawParams.AppearanceData.BackColor);

						g.DrawLine(pen, rect.Left, rect.Top, rect.Right - 1, rect.Top);
						g.DrawLine(pen, rect.Left, rect.Top, rect.Left, rect.Bottom - 1);
						g.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
						g.DrawLine(pen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
					}

				}
				#endregion // OfficeXP, Office2003,  VisualStudio2005

                #region Office 2007, VistaDateNavigator
                else if (displayStyle == EmbeddableElementDisplayStyle.Office2007 || displayStyle == EmbeddableElementDisplayStyle.WindowsVista)
                {
                    // Office2007, and WindowsVista when not must-select-from-list, draw an outer
                    // separator plus an inner light line, both colored by InitAppearance. An empty
                    // or transparent BorderColor, which the Office2007 branch there sets when the
                    // button is neither dropped down, active nor drawn as active, returns before
                    // either line is drawn.
                    Color borderColor = drawParams.AppearanceData.BorderColor;

                    if (borderColor.IsEmpty || borderColor == Color.Transparent)
                        return;

                    // Only one side gets the outer border: Right for a left-aligned button, Left
                    // otherwise. MirrorBorderSidesIfNeeded may then swap that side according to
                    // the draw params.
                    Border3DSide borderEdges = isLeft ? Border3DSide.Right : Border3DSide.Left;

                    drawParams.MirrorBorderSidesIfNeeded(ref borderEdges);

                    drawParams.DrawBorders(
                        UIElementBorderStyle.Solid,
                        borderEdges
                        );


                    // draw a lightline inside the border
                    Color lightLineColor = drawParams.AppearanceData.BorderColor2;

                    // In the Office2007 branch BorderColor2 is Transparent unless the button is
                    // dropped down or active, so the inner light line appears only in those
                    // states.
                    if (lightLineColor.IsEmpty || lightLineColor == Color.Transparent)
                        return;

                    // inset the rect by one pixel...
                    Rectangle rectClip = drawParams.Element.Rect;
                    // Moves the left and top edges in by one pixel while the right and bottom
                    // edges stay put. Example: an element rect of (10, 5, 20, 16) becomes (11, 6,
                    // 19, 15), still ending at x 30 and y 21; the all-sides border drawn there is
                    // clipped to the element's clip rect.
                    rectClip = new Rectangle(
                        rectClip.X + 1,
                        rectClip.Y + 1,
                        rectClip.Width - 1,
                        rectClip.Height - 1);

                    drawParams.DrawBorders(
                        UIElementBorderStyle.Solid,
                        Border3DSide.All,
                        lightLineColor,
                        rectClip,
                        drawParams.Element.ClipRect
                        );
                }
                #endregion // Office 2007, VistaDateNavigator

                #region ScenicRibbon, Office2010, Office2013
                else if (displayStyle == EmbeddableElementDisplayStyle.ScenicRibbon ||
                         displayStyle == EmbeddableElementDisplayStyle.Office2010 ||
                         displayStyle == EmbeddableElementDisplayStyle.Office2013)
                {
                    // ScenicRibbon, Office2010 and Office2013 draw a solid border on all four
                    // sides in the appearance border color, which their InitAppearance branches
                    // set to Transparent when the button is neither dropped down, active nor drawn
                    // as active.
                    drawParams.DrawBorders(UIElementBorderStyle.Solid, Border3DSide.All);
                }
                #endregion // ScenicRibbon, Office2010

            }
                #endregion Common
		}

		/// <summary>
		/// Draws the arrow on the button.
		/// </summary>
		/// <param name="drawParams">Parameters used in drawing</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
            // Uses the owner's display style directly. Office 2000 paints a button-style arrow in
            // a mouse-over state, or mouse-down-and-over while pushed, whatever the actual mouse
            // position. Other styles use the base arrow, except WindowsVista editors that must
            // select from the list.
            EmbeddableElementDisplayStyle displayStyle = this.editorElement.Owner.GetDisplayStyle( this.editorElement.OwnerContext );

            if ( EmbeddableElementDisplayStyle.Office2000 == displayStyle )
            {
                Rectangle rect = this.Rect;

                if ( this.pushed )
                    drawParams.DrawArrowIndicator( ScrollButton.Down, rect, rect.Size, UIElementButtonState.MouseDownAndOver, UIElementButtonStyle.Button, this.ButtonType, true, false );
                else
                    drawParams.DrawArrowIndicator( ScrollButton.Down, rect, rect.Size, UIElementButtonState.MouseOver, UIElementButtonStyle.Button, this.ButtonType, true, false );
            }
            else if ( displayStyle == EmbeddableElementDisplayStyle.WindowsVista )
            {
                // For must-select-from-list Vista editors the arrow is drawn as pressed in a strip
                // of standard button width at the trailing edge of the inner rect. Example:
                // RectInsideBorders X 0, width 100, button width 18 gives rect.X = 100 - (18 + 2)
                // = 80 with width 18, covering x 80 to 97. In right-to-left layouts the strip
                // starts one pixel left of the inner rect instead.
                EmbeddableUIElementBase editorElement = this.GetAncestor(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
                if (editorElement != null && editorElement.Owner.MustSelectFromList(editorElement.OwnerContext))
                {
                    // we use the drop-down button for the left shading when the list must be selected
                    Rectangle rect = this.RectInsideBorders;
                    int buttonWidth = GetButtonWidth(displayStyle, this);

                    // left shading is on the right side of the item in rtl
                    if (false == drawParams.RightToLeft)
                        rect.X = rect.Right - (buttonWidth + 2); // 2 for the border width
                    else
                        rect.X = rect.Left - 1;

                    rect.Width = buttonWidth;

                    drawParams.DrawArrowIndicator(ScrollButton.Down, rect, rect.Size, UIElementButtonState.MouseDownAndOver, UIElementButtonStyle.Button, this.ButtonType, true, false);
                }
                else
                    base.DrawForeground(ref drawParams);
            }
            else
                base.DrawForeground(ref drawParams);
            
		}

		/// <summary>
		/// Sets the parameters for drawing the object based on its states.
		/// </summary>
		/// <param name="appearance">Appearance to set</param>
		/// <param name="requestedPropFlags">Specifies which properties are requested</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags)
		{
			// Fills only appearance properties whose flags are still set in requestedPropFlags and
			// generally clears the flag of each one it supplies, so later steps leave it alone; a
			// property the caller did not request is never touched. The steps run in order:
			// Windows8Button, the alpha tweak for non-Standard styles, the switch for OfficeXP,
			// Office2003, VisualStudio2005 and Office2007, separate blocks for WindowsVista,
			// ScenicRibbon, Office2010 and Office2013, and finally the edit-mode opacity and image
			// request adjustments.
			UIElementButtonStyle determiningButtonStyle = this.ButtonStyle;

            #region Added ButtonStyle if-block

            if (determiningButtonStyle == UIElementButtonStyle.Windows8Button)
            {
                // Only an EditorWithCombo editor can make the Windows 8 button look dropped down;
                // other editor types pass false. This style returns right after resolving its
                // defaults, skipping every later step including the edit-mode opacity adjustment.
                bool isDropDown = this.editorElement != null && this.editorElement.Editor is EditorWithCombo ? ((EditorWithCombo)editorElement.Editor).IsDroppedDown : false;

                ButtonUIElementBase.ResolveWindow8ButtonAppearanceUltimateDefaults(ref appearance, ref requestedPropFlags, this.ButtonState, true, isDropDown);

                return;
            }
            #endregion // Added ButtonStyle if-block

			EmbeddableElementDisplayStyle displayStyle = UltraWinEditors.Utilities.GetButtonDisplayStyle(this.editorElement, determiningButtonStyle);

			#region Added Alpha Backcolors

			// For any non-Standard style, a ThemedElementAlpha that is still requested and not yet
			// set is forced to Transparent and its flag cleared, so no later step can make the
			// button opaque.
			if ( displayStyle != EmbeddableElementDisplayStyle.Standard )
			{
                // Don't make the dropdown button opaque because the alpha color will
                // get specified with the style.
                //
				if ( 0 != (requestedPropFlags & AppearancePropFlags.ThemedElementAlpha) && !appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha) )
				{
					appearance.ThemedElementAlpha = Alpha.Transparent;
					requestedPropFlags &= ~AppearancePropFlags.ThemedElementAlpha;
				}
			}

			#endregion // Added Alpha Backcolors

			// The switch covers only OfficeXP, Office2003, VisualStudio2005 and Office2007;
			// WindowsVista, ScenicRibbon, Office2010 and Office2013 are handled by the if-blocks
			// after it, and styles such as Standard or Office2000 reach the final else.
			switch ( displayStyle )
			{
                #region Office XP / Office 2003 / Vista Date Navigator
				case EmbeddableElementDisplayStyle.OfficeXP:
				case EmbeddableElementDisplayStyle.Office2003:
                case EmbeddableElementDisplayStyle.VisualStudio2005:
                {
					// Style and control appearance are resolved before the defaults below, which
					// are written only while their flags are still set in requestedPropFlags.
					this.ResolveStyleAndControlAppearance( ref appearance, ref requestedPropFlags );

					// The active colors are used when ShouldDrawActiveBorders is true or the
					// editors utility reports the element should draw as active; otherwise the
					// idle colors below apply.
					if ( this.ShouldDrawActiveBorders ||
						UltraWinEditors.Utilities.DrawAsActive( this.editorElement ) )
					{
                        #region OfficeXP
						// OfficeXP changes only BackColor here: the mouse-over highlight normally
						// and the darker mouse-down highlight while pushed.
						if ( displayStyle == EmbeddableElementDisplayStyle.OfficeXP )
						{
							// set the background color only if it is requested
							if ( 0 != ( AppearancePropFlags.BackColor & requestedPropFlags ) )
							{
								// if the item is pushed then draw it in a darker color
								if ( !this.pushed )
                                    appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseOver;
								else
                                    appearance.BackColor = Infragistics.Shared.XPItemColor.HighlightMouseDown;

								requestedPropFlags &= ~AppearancePropFlags.BackColor;
							}
						}
							#endregion //OfficeXP
						else if ( displayStyle == EmbeddableElementDisplayStyle.Office2003 )
						{
							// Office2003 uses the not-pressed highlight gradient unless the button
							// is pushed or the editor's list is dropped down; the pressed case
							// uses the mouse-down gradient with its dark stop first and light stop
							// second, the reverse of the not-pressed order. All three gradient
							// flags are cleared together afterwards.
							if ( !this.pushed && this.editorElement.Editor.IsDroppedDown == false )
							{
								if ( 0 != (AppearancePropFlags.BackColor & requestedPropFlags) )
									appearance.BackColor = Office2003Colors.HighlightNotPressedGradientLight;

								if ( 0 != ( AppearancePropFlags.BackColor2 & requestedPropFlags ) )
									appearance.BackColor2 = Office2003Colors.HighlightNotPressedGradientDark;
							}
							else
							{
								if ( 0 != (AppearancePropFlags.BackColor & requestedPropFlags) )
									appearance.BackColor = Office2003Colors.HighlightMouseDownGradientDark;

								if ( 0 != ( AppearancePropFlags.BackColor2 & requestedPropFlags ) )
									appearance.BackColor2 = Office2003Colors.HighlightMouseDownGradientLight;
							}

							if ( 0 != ( AppearancePropFlags.BackGradientStyle & requestedPropFlags ) )
							{
								appearance.BackGradientStyle = GradientStyle.Vertical;
							}

							requestedPropFlags &= ~AppearancePropFlags.BackColor;
							requestedPropFlags &= ~AppearancePropFlags.BackColor2;
							requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
						}
                        else if (displayStyle == EmbeddableElementDisplayStyle.VisualStudio2005)
                        {
                            // VisualStudio2005 uses a flat fill: one highlight color chosen by the
                            // same pushed or dropped-down test, with gradient style None, and
                            // BackColor2 is left requested.
                            if (0 != (AppearancePropFlags.BackColor & requestedPropFlags))
                            {
                                if (!this.pushed && this.editorElement.Editor.IsDroppedDown == false)
                                    appearance.BackColor = VisualStudio2005ColorTable.Colors.HighlightNotPressedGradientLight;
                                else
                                    appearance.BackColor = VisualStudio2005ColorTable.Colors.HighlightMouseDownGradientLight;
                            }

                            if (0 != (AppearancePropFlags.BackGradientStyle & requestedPropFlags))
                            {
                                appearance.BackGradientStyle = GradientStyle.None;
                            }

                            requestedPropFlags &= ~AppearancePropFlags.BackColor;
                            requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
                        }

						// While pushed, ForeColor may be forced to HighlightText. The test groups
						// as ((Office2003 or no UltraControlBase or OS themes resolved) and XP
						// themes supported) or ForeColor not requested; a true result breaks out
						// of the switch, leaving ForeColor alone. Example: OfficeXP on an
						// UltraControlBase with UseOsThemesResolved false and ForeColor requested
						// gives false, so ForeColor becomes HighlightText.
						if ( this.pushed )
						{
							UltraControlBase ctl = this.Control as UltraControlBase;

							if ( ( displayStyle == EmbeddableElementDisplayStyle.Office2003	|| 
								ctl == null || ctl.UseOsThemesResolved ) &&
								XPThemes.ThemesSupported ||
								0 == ( AppearancePropFlags.ForeColor & requestedPropFlags ) )
								break;

							appearance.ForeColor = SystemColors.HighlightText;
							requestedPropFlags &= ~AppearancePropFlags.ForeColor;
						}
					}
					else
					{
						// When not active, Office2003 and VisualStudio2005 use their idle vertical
						// gradients, and OfficeXP gets the base class appearance.
						if ( displayStyle == EmbeddableElementDisplayStyle.Office2003 )
						{
                            if (0 != (AppearancePropFlags.BackColor & requestedPropFlags))
                                appearance.BackColor = Office2003Colors.ToolbarGradientLight;

							if ( 0 != ( AppearancePropFlags.BackColor2 & requestedPropFlags ) )
								appearance.BackColor2 = Office2003Colors.ToolbarGradientDark;

							if ( 0 != ( AppearancePropFlags.BackGradientStyle & requestedPropFlags ) )
							{
								appearance.BackGradientStyle = GradientStyle.Vertical;
							}

							requestedPropFlags &= ~AppearancePropFlags.BackColor;
							requestedPropFlags &= ~AppearancePropFlags.BackColor2;
							requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
						}
                        else if (displayStyle == EmbeddableElementDisplayStyle.VisualStudio2005)
                        {
                            if (0 != (AppearancePropFlags.BackColor & requestedPropFlags))
                                appearance.BackColor = VisualStudio2005ColorTable.Colors.DropDownButtonGradientLight;

                            if (0 != (AppearancePropFlags.BackColor2 & requestedPropFlags))
                                appearance.BackColor2 = VisualStudio2005ColorTable.Colors.DropDownButtonGradientDark;

							if ( 0 != ( AppearancePropFlags.BackGradientStyle & requestedPropFlags ) )
							{
								appearance.BackGradientStyle = GradientStyle.Vertical;
							}

							requestedPropFlags &= ~AppearancePropFlags.BackColor;
							requestedPropFlags &= ~AppearancePropFlags.BackColor2;
							requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;

						}
						else
							base.InitAppearance(ref appearance, ref requestedPropFlags);
					}
					break;
				}
				#endregion // Office XP / Office 2003 / Vista Date Navigator

                #region Office 2007

                // Colors are picked in priority order: dropped down, then active, then
                // draw-as-active, then the idle default. Active here means the owner's control
                // holds focus in edit mode or the mouse is over this button itself.
                case EmbeddableElementDisplayStyle.Office2007:
                {
					this.ResolveStyleAndControlAppearance( ref appearance, ref requestedPropFlags );

					bool isEditMode = this.editorElement.IsInEditMode;
					// isDroppedDown is true when pushed, otherwise the editor's dropped-down state
					// but only in edit mode. Example: not pushed, not editing: false even if the
					// editor reports an open list; not pushed, editing with the list open: true.
					bool isDroppedDown = this.pushed ? true : isEditMode ? this.editorElement.Editor.IsDroppedDown : false;

					bool drawAsActive = UltraWinEditors.Utilities.DrawAsActive( this.editorElement, this.ButtonStyle );

                    bool hasFocus;

                    // Focus counts only in edit mode and only through the owner's control;
                    // ContainsFocus is also true when a child of that control has focus.
                    if (isEditMode)
                    {
                        // If we are in edit mode, check to see if the control have the focus.
                        Control control = this.editorElement.Owner.GetControl(this.editorElement.OwnerContext);

                        hasFocus = null != control ? control.ContainsFocus : false;
                    }
                    else
                    {
                        hasFocus = false;
                    }

                    // If not in edit mode or mouse is over this sub element, then draw the default appearance with the specialty colors
                    bool isMouseOver = this.IsMouseOver;
                    bool isActive = hasFocus || isMouseOver;

                    // Set the Backcolor
                    if ((AppearancePropFlags.BackColor & requestedPropFlags) != 0)
                    {
                        if (isDroppedDown)
                            appearance.BackColor = Office2007ColorTable.Colors.EditorButtonPressedGradientDark;
                        else if (isActive)
                            appearance.BackColor = Office2007ColorTable.Colors.EditorButtonActiveGradientDark;
                        else if (drawAsActive)
                            appearance.BackColor = Office2007ColorTable.Colors.EditorButtonGradientDark;
                        else
                            appearance.BackColor = Office2007ColorTable.Colors.EditorBackColor;

                        requestedPropFlags &= ~AppearancePropFlags.BackColor;
                    }

                    // Set the BackColor2
                    if ((AppearancePropFlags.BackColor2 & requestedPropFlags) != 0)
                    {
                        // The BackColor2 flag is cleared only when a color was chosen; in the idle
                        // state backColor2 stays Color.Empty and the flag remains set for the
                        // later steps of this method.
                        Color backColor2 = Color.Empty;

                        if (isDroppedDown)
                            backColor2 = Office2007ColorTable.Colors.EditorButtonPressedGradientLight;
                        else if (isActive)
                            backColor2 = Office2007ColorTable.Colors.EditorButtonActiveGradientLight;
                        else if (drawAsActive)
                            backColor2 = Office2007ColorTable.Colors.EditorButtonGradientLight;

                        if (!backColor2.IsEmpty)
                        {
                            appearance.BackColor2 = backColor2;
                            requestedPropFlags &= ~AppearancePropFlags.BackColor2;
                        }
                    }

                    // Set the BackGradientStyle
                    if ((AppearancePropFlags.BackGradientStyle & requestedPropFlags) != 0 && (isDroppedDown || isActive || drawAsActive))
                    {
                        // GlassTop50Bright is applied only in the dropped-down, active or
                        // draw-as-active states; idle buttons leave the gradient style request
                        // open.
                        appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;
                        requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    // Set the BackColorDisabled
                    //
                    if ((AppearancePropFlags.BackColorDisabled & requestedPropFlags) != 0)
                    {
                        appearance.BackColorDisabled = Office2007ColorTable.Colors.EditorBackColorDisabled;
                        requestedPropFlags &= ~AppearancePropFlags.BackColorDisabled;
                    }

                    // Set the ForeColor
                    //
                    if ((AppearancePropFlags.ForeColor & requestedPropFlags) != 0)
                    {
                        // In high contrast, a hovered, active or hot-tracking button uses
                        // HighlightText for the arrow; otherwise the Office 2007 arrow color is
                        // used.
                        if (Utilities.IsHighContrast && (isMouseOver || isActive || this.editorElement.IsHotTracking)) 
                            appearance.ForeColor = SystemColors.HighlightText;
                        else
                            appearance.ForeColor = Office2007ColorTable.Colors.EditorDropDownButtonArrow;

                        requestedPropFlags &= ~AppearancePropFlags.ForeColor;
                    }


                    // Set the ForeColorDisabled
                    //
                    if ((AppearancePropFlags.ForeColorDisabled & requestedPropFlags) != 0)
                    {
                        appearance.ForeColorDisabled = Office2007ColorTable.Colors.EditorForeColorDisabled;
                        requestedPropFlags &= ~AppearancePropFlags.ForeColorDisabled;
                    }

                    // Set the border
                    //
                    if ((AppearancePropFlags.BorderColor & requestedPropFlags) != 0)
                    {
                        // The outer border follows the same priority and falls back to
                        // Transparent, which makes DrawBorders skip all borders when idle.
                        // Example: not dropped down, no focus, mouse elsewhere, drawAsActive true:
                        // EditorBorder.
                        Color borderColor = Color.Empty;
                        if (isDroppedDown)
                            borderColor = Office2007ColorTable.Colors.EditorButtonPressedBorder;
                        else if (isActive)
                            borderColor = Office2007ColorTable.Colors.EditorButtonActiveBorder;
                        else if (drawAsActive)
                            borderColor = Office2007ColorTable.Colors.EditorBorder;
                        else
                            borderColor = Color.Transparent;

                        appearance.BorderColor = borderColor;

                        requestedPropFlags &= ~AppearancePropFlags.BorderColor;
                    }

                    // Set the border
                    //
                    if ((AppearancePropFlags.BorderColor2 & requestedPropFlags) != 0)
                    {
                        // The inner border has no draw-as-active case: it is Transparent unless
                        // dropped down or active, which stops DrawBorders before its inset light
                        // line.
                        Color borderColorInner = Color.Empty;

                        if (isDroppedDown)
                            borderColorInner = Office2007ColorTable.Colors.EditorButtonPressedBorderInner;
                        else if (isActive)
                            borderColorInner = Office2007ColorTable.Colors.EditorButtonActiveBorderInner;
                        else
                            borderColorInner = Color.Transparent;

                        appearance.BorderColor2 = borderColorInner;

                        requestedPropFlags &= ~AppearancePropFlags.BorderColor2;
                    }
                    break;
                }
                #endregion //Office2007
			}
                
            #region Vista
            // WindowsVista resolves style and control appearance and then hands the remaining
            // colors to the shared Vista button resolver, passing this button's own enabled,
            // mouse-down and mouse-over states plus the same pushed-or-dropped-down test used
            // above.
            if (displayStyle == EmbeddableElementDisplayStyle.WindowsVista)
            {
                ResolveStyleAndControlAppearance(ref appearance, ref requestedPropFlags);

                bool isEditMode = this.editorElement.IsInEditMode;
                bool isDroppedDown = this.pushed ? true : isEditMode ? this.editorElement.Editor.IsDroppedDown : false;
                bool isMouseOver = this.IsMouseOver;
                bool buttonEnabled = this.Enabled;

                ButtonUIElementBase.ResolveWindowsVistaButtonAppearance(ref appearance, ref requestedPropFlags, buttonEnabled, this.IsMouseDown, true, isDroppedDown, isMouseOver);
            }
            #endregion // Vista

            #region ScenicRibbon
            // ScenicRibbon repeats the Office2007 rules with its own color table, except that the
            // idle back color and the disabled back color are Transparent and no inner border
            // color is set, so BorderColor2 is left to later steps.
            if (displayStyle == EmbeddableElementDisplayStyle.ScenicRibbon)
            {
                ResolveStyleAndControlAppearance(ref appearance, ref requestedPropFlags);

                bool isEditMode = this.editorElement.IsInEditMode;
                bool isDroppedDown = this.pushed ? true : isEditMode ? this.editorElement.Editor.IsDroppedDown : false;
                bool drawAsActive = UltraWinEditors.Utilities.DrawAsActive(this.editorElement, determiningButtonStyle);
                bool hasFocus;

                if (isEditMode)
                {
                    // If we are in edit mode, check to see if the control have the focus.
                    Control control = this.editorElement.Owner.GetControl(this.editorElement.OwnerContext);

                    hasFocus = null != control ? control.ContainsFocus : false;
                }
                else
                {
                    hasFocus = false;
                }

                // If not in edit mode or mouse is over this sub element, then draw the default appearance with the specialty colors
                bool isMouseOver = IsMouseOver;
                bool isActive = hasFocus || isMouseOver;

                // Set the Backcolor
                if ((AppearancePropFlags.BackColor & requestedPropFlags) != 0)
                {
                    if (isDroppedDown)
                        appearance.BackColor = ScenicRibbonColorTable.Colors.EditorButtonPressedGradientDark;
                    else if (isActive)
                        appearance.BackColor = ScenicRibbonColorTable.Colors.EditorButtonActiveGradientDark;
                    else if (drawAsActive)
                        appearance.BackColor = ScenicRibbonColorTable.Colors.EditorButtonHotTrackEditorGradientDark;
                    else
                        appearance.BackColor = Color.Transparent;

                    requestedPropFlags &= ~AppearancePropFlags.BackColor;
                }

                // Set the BackColor2
                if ((AppearancePropFlags.BackColor2 & requestedPropFlags) != 0)
                {
                    Color backColor2 = Color.Empty;

                    if (isDroppedDown)
                        backColor2 = ScenicRibbonColorTable.Colors.EditorButtonPressedGradientLight;
                    else if (isActive)
                        backColor2 = ScenicRibbonColorTable.Colors.EditorButtonActiveGradientLight;
                    else if (drawAsActive)
                        backColor2 = ScenicRibbonColorTable.Colors.EditorButtonHotTrackEditorGradientLight;

                    if (false == backColor2.IsEmpty)
                    {
                        appearance.BackColor2 = backColor2;
                        requestedPropFlags &= ~AppearancePropFlags.BackColor2;
                    }
                }

                // Set the BackGradientStyle
                if ((AppearancePropFlags.BackGradientStyle & requestedPropFlags) != 0 && (isDroppedDown || isActive || drawAsActive))
                {
                    appearance.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop50Bright;
                    requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
                }

                // Set the BackColorDisabled
                //
                if ((AppearancePropFlags.BackColorDisabled & requestedPropFlags) != 0)
                {
                    appearance.BackColorDisabled = Color.Transparent;
                    requestedPropFlags &= ~AppearancePropFlags.BackColorDisabled;
                }

                // Set the ForeColor
                //
                if ((AppearancePropFlags.ForeColor & requestedPropFlags) != 0)
                {
                    if (Utilities.IsHighContrast && (isMouseOver || isActive || this.editorElement.IsHotTracking))
                        appearance.ForeColor = SystemColors.HighlightText;
                    else
                        appearance.ForeColor = ScenicRibbonColorTable.Colors.EditorDropDownButtonArrow;

                    requestedPropFlags &= ~AppearancePropFlags.ForeColor;
                }


                // Set the ForeColorDisabled
                //
                if ((AppearancePropFlags.ForeColorDisabled & requestedPropFlags) != 0)
                {
                    appearance.ForeColorDisabled = ScenicRibbonColorTable.Colors.EditorForeColorDisabled;
                    requestedPropFlags &= ~AppearancePropFlags.ForeColorDisabled;
                }

                // Set the border
                //
                if ((AppearancePropFlags.BorderColor & requestedPropFlags) != 0)
                {
                    Color borderColor = Color.Empty;
                    if (isDroppedDown)
                        borderColor = ScenicRibbonColorTable.Colors.EditorButtonPressedBorder;
                    else if (isActive)
                        borderColor = ScenicRibbonColorTable.Colors.EditorButtonActiveBorder;
                    else if (drawAsActive)
                        borderColor = ScenicRibbonColorTable.Colors.EditorButtonHotTrackEditorBorder;
                    else
                        borderColor = Color.Transparent;

                    appearance.BorderColor = borderColor;
                    requestedPropFlags &= ~AppearancePropFlags.BorderColor;
                }
            }
            #endregion // ScenicRibbon

            #region Office2010
            // Office2010 follows the ScenicRibbon pattern with its own color table and adds one
            // rule for editors shown as drop-down lists.
            if (displayStyle == EmbeddableElementDisplayStyle.Office2010)
            {
                ResolveStyleAndControlAppearance(ref appearance, ref requestedPropFlags);

                bool isEditMode = this.editorElement.IsInEditMode;
                bool isDroppedDown = this.pushed ? true : isEditMode ? this.editorElement.Editor.IsDroppedDown : false;
                bool drawAsActive = UltraWinEditors.Utilities.DrawAsActive(this.editorElement, determiningButtonStyle);
                bool hasFocus;

                if (isEditMode)
                {
                    // If we are in edit mode, check to see if the control have the focus.
                    Control control = this.editorElement.Owner.GetControl(this.editorElement.OwnerContext);

                    hasFocus = null != control ? control.ContainsFocus : false;
                }
                else
                {
                    hasFocus = false;
                }

                // If not in edit mode or mouse is over this sub element, then draw the default appearance with the specialty colors
                bool isMouseOver = IsMouseOver;
                bool isActive = hasFocus || isMouseOver;


                // Determine if the editor is a dropdownlist style element
                //
                bool dropDownListStyle = false;
                // dropDownListStyle is true only when a combo or masked editor reports
                // drop-down-list mode for this owner and context. The line after the checks groups
                // as isActive || (drawAsActive && dropDownListStyle), since && binds tighter.
                // Example: no focus, mouse elsewhere, drawAsActive true and a drop-down list:
                // isActive becomes true, so the active colors replace the hot-track-editor colors.
                EditorWithCombo combo = editorElement.Editor as EditorWithCombo;
                if (combo != null)
                {
                    dropDownListStyle = combo.IsDropDownList(this.editorElement.Owner, this.editorElement.OwnerContext);
                }
                // When the editor is an EditorWithMask, its IsDropDownList result replaces
                // whatever the combo check set.
                EditorWithMask maskedEdit = editorElement.Editor as EditorWithMask;
                if (maskedEdit != null)
                {

                    dropDownListStyle = maskedEdit.IsDropDownList(this.editorElement.Owner, this.editorElement.OwnerContext);
                }

                // For drop down list styles we can always consider them active.
                //
                isActive = isActive || drawAsActive && dropDownListStyle;

                // Set the Backcolor
                if ((AppearancePropFlags.BackColor & requestedPropFlags) != 0)
                {
                    if (isDroppedDown)
                        appearance.BackColor = Office2010ColorTable.Colors.EditorButtonPressedGradientDark;
                    else if (isActive)
                        appearance.BackColor = Office2010ColorTable.Colors.EditorButtonActiveGradientDark;
                    else if (drawAsActive)
                        appearance.BackColor = Office2010ColorTable.Colors.EditorButtonHotTrackEditorGradientDark;
                    else
                        appearance.BackColor = Color.Transparent;

                    requestedPropFlags &= ~AppearancePropFlags.BackColor;
                }

                // Set the BackColor2
                if ((AppearancePropFlags.BackColor2 & requestedPropFlags) != 0)
                {
                    Color backColor2 = Color.Empty;

                    if (isDroppedDown)
                        backColor2 = Office2010ColorTable.Colors.EditorButtonPressedGradientLight;
                    else if (isActive)
                        backColor2 = Office2010ColorTable.Colors.EditorButtonActiveGradientLight;
                    else if (drawAsActive)
                        backColor2 = Office2010ColorTable.Colors.EditorButtonHotTrackEditorGradientLight;

                    if (false == backColor2.IsEmpty)
                    {
                        appearance.BackColor2 = backColor2;
                        requestedPropFlags &= ~AppearancePropFlags.BackColor2;
                    }
                }

                // Set the BackGradientStyle
                if ((AppearancePropFlags.BackGradientStyle & requestedPropFlags) != 0 && (isDroppedDown || isActive || drawAsActive))
                {
                    appearance.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop50Bright;
                    requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
                }

                // Set the BackColorDisabled
                //
                if ((AppearancePropFlags.BackColorDisabled & requestedPropFlags) != 0)
                {
                    appearance.BackColorDisabled = Color.Transparent;
                    requestedPropFlags &= ~AppearancePropFlags.BackColorDisabled;
                }

                // Set the ForeColor
                //
                if ((AppearancePropFlags.ForeColor & requestedPropFlags) != 0)
                {
                    if (Utilities.IsHighContrast && (isMouseOver || isActive || this.editorElement.IsHotTracking))
                        appearance.ForeColor = SystemColors.HighlightText;
                    else
                        appearance.ForeColor = Office2010ColorTable.Colors.EditorDropDownButtonArrow;

                    requestedPropFlags &= ~AppearancePropFlags.ForeColor;
                }


                // Set the ForeColorDisabled
                //
                if ((AppearancePropFlags.ForeColorDisabled & requestedPropFlags) != 0)
                {
                    appearance.ForeColorDisabled = Office2010ColorTable.Colors.EditorForeColorDisabled;
                    requestedPropFlags &= ~AppearancePropFlags.ForeColorDisabled;
                }

                // Set the border
                //
                if ((AppearancePropFlags.BorderColor & requestedPropFlags) != 0)
                {
                    Color borderColor = Color.Empty;
                    if (isDroppedDown)
                        borderColor = Office2010ColorTable.Colors.EditorButtonPressedBorder;
                    else if (isActive)
                        borderColor = Office2010ColorTable.Colors.EditorButtonActiveBorder;
                    else if (drawAsActive)
                        borderColor = Office2010ColorTable.Colors.EditorButtonHotTrackEditorBorder;
                    else
                        borderColor = Color.Transparent;

                    appearance.BorderColor = borderColor;
                    requestedPropFlags &= ~AppearancePropFlags.BorderColor;
                }
            }
            #endregion // Office2010

            #region Office2013
            // Office2013 uses the same rules as Office2010 with the Office2013 color table. The
            // else attached to this if runs for every display style other than Office2013,
            // including styles handled above, and fills whatever flags are still requested.
            if (displayStyle == EmbeddableElementDisplayStyle.Office2013)
            {
                ResolveStyleAndControlAppearance(ref appearance, ref requestedPropFlags);

                bool isEditMode = this.editorElement.IsInEditMode;
                bool isDroppedDown = this.pushed ? true : isEditMode ? this.editorElement.Editor.IsDroppedDown : false;
                bool drawAsActive = UltraWinEditors.Utilities.DrawAsActive(this.editorElement, determiningButtonStyle);
                bool hasFocus;

                if (isEditMode)
                {
                    // If we are in edit mode, check to see if the control have the focus.
                    Control control = this.editorElement.Owner.GetControl(this.editorElement.OwnerContext);

                    hasFocus = null != control ? control.ContainsFocus : false;
                }
                else
                {
                    hasFocus = false;
                }

                // If not in edit mode or mouse is over this sub element, then draw the default appearance with the specialty colors
                bool isMouseOver = IsMouseOver;
                bool isActive = hasFocus || isMouseOver;


                // Determine if the editor is a dropdownlist style element
                //
                bool dropDownListStyle = false;
                EditorWithCombo combo = editorElement.Editor as EditorWithCombo;
                if (combo != null)
                {
                    dropDownListStyle = combo.IsDropDownList(this.editorElement.Owner, this.editorElement.OwnerContext);
                }
                EditorWithMask maskedEdit = editorElement.Editor as EditorWithMask;
                if (maskedEdit != null)
                {

                    dropDownListStyle = maskedEdit.IsDropDownList(this.editorElement.Owner, this.editorElement.OwnerContext);
                }

                // For drop down list styles we can always consider them active.
                //
                isActive = isActive || drawAsActive && dropDownListStyle;

                // Set the Backcolor
                if ((AppearancePropFlags.BackColor & requestedPropFlags) != 0)
                {
                    if (isDroppedDown)
                        appearance.BackColor = Office2013ColorTable.Colors.EditorButtonPressedGradientDark;
                    else if (isActive)
                        appearance.BackColor = Office2013ColorTable.Colors.EditorButtonActiveGradientDark;
                    else if (drawAsActive)
                        appearance.BackColor = Office2013ColorTable.Colors.EditorButtonHotTrackEditorGradientDark;
                    else
                        appearance.BackColor = Color.Transparent;

                    requestedPropFlags &= ~AppearancePropFlags.BackColor;
                }

                // Set the BackColor2
                if ((AppearancePropFlags.BackColor2 & requestedPropFlags) != 0)
                {
                    Color backColor2 = Color.Empty;

                    if (isDroppedDown)
                        backColor2 = Office2013ColorTable.Colors.EditorButtonPressedGradientLight;
                    else if (isActive)
                        backColor2 = Office2013ColorTable.Colors.EditorButtonActiveGradientLight;
                    else if (drawAsActive)
                        backColor2 = Office2013ColorTable.Colors.EditorButtonHotTrackEditorGradientLight;

                    if (false == backColor2.IsEmpty)
                    {
                        appearance.BackColor2 = backColor2;
                        requestedPropFlags &= ~AppearancePropFlags.BackColor2;
                    }
                }

                // Set the BackGradientStyle
                if ((AppearancePropFlags.BackGradientStyle & requestedPropFlags) != 0 && (isDroppedDown || isActive || drawAsActive))
                {
                    appearance.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop50Bright;
                    requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
                }

                // Set the BackColorDisabled
                //
                if ((AppearancePropFlags.BackColorDisabled & requestedPropFlags) != 0)
                {
                    appearance.BackColorDisabled = Color.Transparent;
                    requestedPropFlags &= ~AppearancePropFlags.BackColorDisabled;
                }

                // Set the ForeColor
                //
                if ((AppearancePropFlags.ForeColor & requestedPropFlags) != 0)
                {
                    if (Utilities.IsHighContrast && (isMouseOver || isActive || this.editorElement.IsHotTracking))
                        appearance.ForeColor = SystemColors.HighlightText;
                    else
                        appearance.ForeColor = Office2013ColorTable.Colors.EditorDropDownButtonArrow;

                    requestedPropFlags &= ~AppearancePropFlags.ForeColor;
                }


                // Set the ForeColorDisabled
                //
                if ((AppearancePropFlags.ForeColorDisabled & requestedPropFlags) != 0)
                {
                    appearance.ForeColorDisabled = Office2013ColorTable.Colors.EditorForeColorDisabled;
                    requestedPropFlags &= ~AppearancePropFlags.ForeColorDisabled;
                }

                // Set the border
                //
                if ((AppearancePropFlags.BorderColor & requestedPropFlags) != 0)
                {
                    Color borderColor = Color.Empty;
                    if (isDroppedDown)
                        borderColor = Office2013ColorTable.Colors.EditorButtonPressedBorder;
                    else if (isActive)
                        borderColor = Office2013ColorTable.Colors.EditorButtonActiveBorder;
                    else if (drawAsActive)
                        borderColor = Office2013ColorTable.Colors.EditorButtonHotTrackEditorBorder;
                    else
                        borderColor = Color.Transparent;

                    appearance.BorderColor = borderColor;
                    requestedPropFlags &= ~AppearancePropFlags.BorderColor;
                }
            }
            else
            {
                // Here the parent element, not the stored editor element field, must implement
                // ISupportsActiveBorders; if it does not, the base class resolves the appearance.
                ISupportsActiveBorders supportingElement = this.Parent as ISupportsActiveBorders;

                if (supportingElement == null)
                {
                    base.InitAppearance(ref appearance, ref requestedPropFlags);
                }
                else
                {
                    AppStyling.UIRole uiRole = this.UIRole;
                    // When the owner's resolution order uses app styling before or after the
                    // control settings, the button's role contributes its Pressed state when
                    // IsPressed is true and then its HotTracked state when active borders are
                    // drawn; both run before the Normal state is resolved through the parent.
                    AppStyling.ResolutionOrderInfo orderInfo = AppStyling.StyleUtilities.GetResolutionOrder(this.editorElement.Owner, this.editorElement.OwnerContext);

                    if (uiRole != null)
                    {
                        if (orderInfo.UseStyleBefore || orderInfo.UseStyleAfter)
                        {
                            if (this.IsPressed)
                                uiRole.ResolveAppearance(ref appearance, ref requestedPropFlags, AppStyling.RoleState.Pressed);

                            if (this.ShouldDrawActiveBorders)
                                uiRole.ResolveAppearance(ref appearance, ref requestedPropFlags, AppStyling.RoleState.HotTracked);
                        }
                    }

                    supportingElement.ResolveButtonAppearance(ref appearance, ref requestedPropFlags, uiRole, AppStyling.RoleState.Normal);

                    // Fallbacks for anything still requested and unset: Control for BackColor, and
                    // for ForeColor ControlDark when the owner is disabled or read-only,
                    // ControlText otherwise.
                    if ((requestedPropFlags & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = SystemColors.Control;
                        requestedPropFlags &= ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedPropFlags & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    {
                        bool disabled = !this.editorElement.Owner.IsEnabled(this.editorElement.OwnerContext);
                        bool readOnly = this.editorElement.Owner.IsReadOnly(this.editorElement.OwnerContext);

                        if (disabled || readOnly)
                            appearance.ForeColor = SystemColors.ControlDark;
                        else
                            appearance.ForeColor = SystemColors.ControlText;

                        requestedPropFlags &= ~AppearancePropFlags.ForeColor;
                    }
                }
            }
            #endregion // Office2013

			// Adjust the colors
			if ( this.editorElement.IsInEditMode && 
                this.ButtonStyle != UIElementButtonStyle.Office2013Button)
            {
                // In edit mode, unless the button style is Office2013Button, an
                // EditorWithTextAndDropDownBase that shows its text box while editing has this
                // appearance made opaque.
                if ( this.editorElement.Editor is EditorWithTextAndDropDownBase
                        && ((EditorWithTextAndDropDownBase)this.editorElement.Editor).DisplaysTextBoxWhenInEditMode( this.editorElement ) )
					EditorWithText.MakeAppearanceOpaque( ref appearance );
			}

			// Clear imageBackground requests...
			if ( ( requestedPropFlags & AppearancePropFlags.Image ) != 0
				&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.Image ) )
				requestedPropFlags &= ~AppearancePropFlags.ImageBackground;

		}

		/// <summary>
		/// Returns true if the current state of the button is pressed (typically this returns the value of the object's IsPressed property, but for the EditorWithTextDropDownButton UIElement this has been overridden to return true if the sub object in the editor element was clicked or if the editor element it is in edit mode and dropped down)
		/// </summary>
		public override bool IsPressed
		{
			// Pressed when the base says so, when Pushed is set, or when the editor element is in
			// edit mode and its editor's list is dropped down. Example: not pushed and not in edit
			// mode: false no matter what the editor reports.
			get
			{
				if ( base.IsPressed )
					return true;

                if (!this.pushed)
                {
                    if (this.editorElement.IsInEditMode)
                        return this.editorElement.Editor.IsDroppedDown;
                    else
                        return false;
                }

                return true;
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether this button's ButtonStyle supports mouse/hot tracking.
		/// </summary>
		protected override bool IsButtonStyleMouseActive
		{
			get
			{
                // Reports mouse activity for Office2007, WindowsVista, ScenicRibbon, Office2010
                // and Office2013, the display styles whose InitAppearance blocks read this
                // button's IsMouseOver; other styles defer to the base.
                UIElementButtonStyle buttonStyle = this.ButtonStyle;

                EmbeddableElementDisplayStyle displayStyle = UltraWinEditors.Utilities.GetButtonDisplayStyle(this.editorElement, buttonStyle);
                switch (displayStyle)
                {
                    case EmbeddableElementDisplayStyle.Office2007:
                    case EmbeddableElementDisplayStyle.WindowsVista:
                    case EmbeddableElementDisplayStyle.ScenicRibbon:
                    case EmbeddableElementDisplayStyle.Office2010:
                    case EmbeddableElementDisplayStyle.Office2013:
                        return true;
                }
				return base.IsButtonStyleMouseActive;
			}
		}

		/// <summary>
		/// Positions any child UIElements.
		/// </summary>
		protected override void PositionChildElements()
		{
            // Only WindowsVista editors whose owner requires selecting from the list get a child
            // here: an EditorWithTextUIElement placed inside the button, left of the arrow strip
            // DrawForeground paints. All other cases go straight to the base positioning.
            EmbeddableElementDisplayStyle displayStyle = this.editorElement.Owner.GetDisplayStyle(this.editorElement.OwnerContext);

            if (displayStyle == EmbeddableElementDisplayStyle.WindowsVista)
            {
                EmbeddableUIElementBase editorElement = this.GetAncestor(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;

                if (editorElement != null && editorElement.Owner.MustSelectFromList(editorElement.OwnerContext))
                {
                    
                    // Existing children are held in a local and the collection field is cleared,
                    // so a text element from an earlier layout pass can be pulled out and reused
                    // below instead of creating a new one each time.
                    UIElementsCollection childElements = this.childElementsCollection;
                    if (this.childElementsCollection != null)
                        this.childElementsCollection = null;


                    // we want to leave room for the shading on the right edge of the item
                    Rectangle rect = this.RectInsideBorders;
                    int buttonWidth = GetButtonWidth(displayStyle, this);
                    // Example: RectInsideBorders width 100 with an 18-pixel button leaves 100 -
                    // (18 + 2) = 80 pixels for the text element, matching the strip DrawForeground
                    // reserves for the arrow.
                    rect.Width -= (buttonWidth + 2); // 2 for the border width

                    // don't overwrite shading with the image and text
                    EditorWithTextUIElement er = (EditorWithTextUIElement)UIElement.ExtractExistingElement(childElements, typeof(EditorWithTextUIElement), true);

                    // A new element is parented to this button and takes the ancestor editor
                    // element's settings; a reused one is re-initialized with the same values, so
                    // changes to owner, editor or context carry over.
                    if (null == er)
                    {
                        er = new EditorWithTextUIElement(
                            this, 
                            editorElement.Owner,
                            editorElement.Editor,
                            editorElement.OwnerContext,
                            editorElement.IncludeEditElements,
                            editorElement.ReserveSpaceForEditElements,
                            editorElement.DrawOuterBorders,
                            editorElement.IsToolTip);
                    }
                    else
                    {
                        er.Initialize(
                            editorElement.Owner,
                            editorElement.Editor,
                            editorElement.OwnerContext,
                            editorElement.IncludeEditElements,
                            editorElement.ReserveSpaceForEditElements,
                            editorElement.DrawOuterBorders,
                            editorElement.IsToolTip);
                    }

                    // Shifting right by one and narrowing by one keeps the text element's right
                    // edge fixed while leaving the button's first pixel column uncovered. Example:
                    // (0, 0, 80, h) becomes (1, 0, 79, h).
                    if (displayStyle != EmbeddableElementDisplayStyle.Standard)
                    {
                        // Now inset the inner editor element so that the 3D lines which draw on
                        // the item are not covered up...
                        rect.X += 1;
                        rect.Width -= 1;
                    }

                    er.Rect = rect;

                    this.ChildElements.Add(er);
                }
            }

			// The base positioning runs for every display style, after any text element has been
			// added.
			base.PositionChildElements();
		}
	}

    #endregion // EditorWithTextBaseDropDownButtonUIElement Class

}// namespace Infragistics.Win
