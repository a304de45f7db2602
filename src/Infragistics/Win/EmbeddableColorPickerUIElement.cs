namespace Infragistics.Win
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Infragistics.Win.Layout;

    /// <summary>
    /// Drop-down editor element that draws a colour box in front of, or in place of, the text.
    /// </summary>
    public class EmbeddableColorPickerUIElement : EditorWithTextAndDropDownUIElementBase
    {
        private ColorBoxUIElement colorBoxUIElement;

        private bool hasAttemptedEditMode;

        /// <summary>
        /// Initializes a new <see cref="EmbeddableColorPickerUIElement"/>.
        /// </summary>
        /// <param name="parentElement">The parent of <see cref="EmbeddableColorPickerUIElement"/></param>
        /// <param name="owner">The owner (<see cref="EmbeddableEditorOwnerBase"/>, e.g. Grid, DataSource)</param>
        /// <param name="editor">The editor to associate with this element.</param>
        /// <param name="ownerContext">The context in which this element is being created.</param>
        /// <param name="includeEditElements">Whether the element should add any child text elements to itself.
        /// If false, the caller must set the Text property appropriately since this element will not provide
        /// the text otherwise.</param>
        /// <param name="reserveSpaceForEditElements">Whether to position this element with the intent to
        /// reserve space for child text elements or other child elements.  If false the text elements won't
        /// fit within this elements rectangle.</param>
        /// <param name="drawOuterBorders">Whether the element should draw any borders.  If false, the element
        /// will not draw any borders and will not reserve space for them in the layout.</param>
        /// <param name="isToolTip">Whether this element is being used as a tooltip.  This helps determine
        /// the border style of the element.</param>
        public EmbeddableColorPickerUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext,
            bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
            : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
        {
        }

        /// <summary>
        /// Called before the associated editor enters edit mode. Records that an attempt
        /// to enter edit mode has been made.
        /// </summary>
        internal override void OnBeforeEnterEditMode( )
        {
            // Lets OnMouseDown tell whether its mouse handling tried to enter edit mode.
            this.hasAttemptedEditMode = true;
        }

        /// <summary>
        /// Called when a mouse button is clicked.
        /// </summary>
        /// <param name="e">Provides data for the MouseDown event.</param>
        /// <param name="adjustableArea">Whether the position is in the adjustable area of the UI elements.</param>
        /// <param name="captureMouseForElement">Out parameter to capture the mouse for an element.
        /// In mouse down processing the element can set this to itself to capture the mouse. The framework
        /// will verify if the element really did capture the mouse and will call ExitEditMode on the
        /// current element if necessary.
        /// </param>
        /// <returns>True if no further processing of mouse down message is needed.</returns>
        protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
        {
            EmbeddableUIElementBase embeddableElement = this.HighestLevelEmbeddableElement;

            EmbeddableMouseDownEventArgs e2 = new EmbeddableMouseDownEventArgs( embeddableElement, false, e, false, false );

            EditorWithText editorWithText = this.EditorWithText;

            // Set before the base mouse handling so that edit mode entered from it knows it came
            // from a click.
            if ( editorWithText.DisplaysTextBoxWhenInEditMode( this ) )
                editorWithText.EnteringEditFromMouseClick = true;
            else
                editorWithText.EnteringEditFromMouseClick = false;
            
            // Reset before handling so only an attempt made during this click counts.
            this.hasAttemptedEditMode = false;

            bool ret = this.OnMouseDown( e2,  adjustableArea, ref captureMouseForElement );

            // Edit mode was attempted but cancelled, so the click is treated as handled.
            if ( this.hasAttemptedEditMode && ! this.IsInEditMode )
                return true;

            // We should eat up the message so that the left mouse down selects a cell
            // instead of focusing the grid. If we are in ToolTip mode, we have to focus
            // the control so that user can use keyboard to select different colors.
            if ( e.Button == MouseButtons.Left )
            {
                EditorWithText ewt = this.Editor as EditorWithText;

                Control ownerCtrl;
                // Entered here because handling the click on this element keeps the editor's own
                // mouse down from running.
                if ( ! this.IsInEditMode && this.Owner.EnterEditModeOnClick( this.OwnerContext ) )
                {
                    ewt.EnterEditMode( this.HighestLevelEmbeddableElement );

                    // NOTE: The following code is coped from EmbeddableEditorBase class'
                    // OnMouseDown. The reason being that when we subclass the mouse down
                    // event on the color picker element, the mouse down doesn't get
                    // propagated down to the editor so the code always gets executed.
                    if ( ewt.IsInEditMode && ewt.ElementBeingEdited == this.HighestLevelEmbeddableElement
                        // Make sure the text box insn't focused before calling Focus or 
                        // else it toggle the focus state. We can get in the state where
                        // the text box has default focus during the enter edit mode
                        // and it got focus before ew focus the control.
                        && !editorWithText.TextBox.Focused )
                    {
                        // Set the focus to the control so that the focus event is fired on that so that
                        // it has the chance to set the focus on it's children as necessary.
                        ownerCtrl = this.HighestLevelEmbeddableElement.Owner.GetControl( this.HighestLevelEmbeddableElement.OwnerContext );
                        // If focus cannot be moved to the owner, edit mode is exited rather than
                        // left active without focus.
                        if ( null != ownerCtrl )
                        {
                            // If the control doesn't get focus, then exit edit mode.
                            // This should prevent us from staying in the edit mode in limbo.
                            //
                            if ( !ownerCtrl.Focus( ) )
                                ewt.ExitEditMode( true, true );
                        }
                    }
                }

                // If the element is not in edit mode then let the event go thru
                // This can happen if an Enter/Exit event handler called cancelled the 
                // enter edit mode event
                // FIRST: exit this function and return the EatMessage setting
                if ( ! e2.EmbeddableElement.IsInEditMode )
                    return e2.EatMessage;

                bool success = false;
                // Only a drop-down list opens its list on mouse down; an editable one keeps the
                // click for the text box.
                if ( this.IsInEditMode 
                    && editorWithText.IsDropDownList( this.Owner, this.OwnerContext ) )
                {
                    // only one embeddable willl be focused at a time so
                    // call dropdown on the editor passing the current elem
                    if ( editorWithText.DisplayDropDownListOnMouseDown( this.Owner, this.OwnerContext ) )
                        success = this.Editor.DropDown( );
                }

                // A successful drop-down always eats the click so the owner does not act on it
                // too.
                if ( success )
                    e2.EatMessage = true;

                return e2.EatMessage;
            }

            // Non-left buttons keep the result of the base handling.
            return ret;
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        protected override void OnDispose()
        {
            if ( null != this.colorBoxUIElement )
            {
                this.colorBoxUIElement.Dispose( );
                this.colorBoxUIElement = null;
            }
        }

        // Return the cached colorboxui element
        protected ColorBoxUIElement ColorBoxUIElement
        {
            get
            {
                if ( null == this.colorBoxUIElement )
                {
                    // Created once and reused across layouts; disposed in OnDispose.
                    this.colorBoxUIElement = new ColorBoxUIElement( this );
                }
                return this.colorBoxUIElement;
            }
        }

        protected override Rectangle PositionElements(
            Rectangle                                           workRect, 
            EditorWithTextAndDropDownUIElementBase.ChildElementPhase phase, 
            UIElementsCollection                                oldElements)
        {

            if ( phase == ChildElementPhase.BeforeTextElement )
            {
                ColorBoxUIElement colorBoxUI = this.ColorBoxUIElement;

                // Refreshed on every layout so the box shows the current value.
                colorBoxUI.Color = ((ColorPickerEditor)this.Editor).GetElementDisplayColor( this );

                Rectangle colorBoxRect = workRect;

                ColorPickerEditor colorEditor = this.Editor as ColorPickerEditor;

                if ( colorEditor != null && colorEditor.IsDropDownList( this.Owner, this.OwnerContext ) )
                {
                    // In a drop-down list the box fills the width less 2 pixels and no text is
                    // added.
                    colorBoxRect.Width-=2;
                    colorBoxUI.Rect = colorBoxRect;
                    this.ChildElements.Add( colorBoxUI );

                    // return null rect so no further child elements (i.e. text) are created
                    workRect = Rectangle.Empty;
                }
                else
                {
                    // Otherwise a 20-pixel box is inset one pixel on top, bottom and left, e.g. X
                    // 0 to box at X 1, width 20.
                    colorBoxRect.Inflate( 0, -1 );
                    colorBoxRect.Width = 20;
                    colorBoxRect.X++;
                    colorBoxUI.Rect = colorBoxRect;
                    this.ChildElements.Add( colorBoxUI );

                    // manually position text elements
                    workRect.Width -= 22;
                    // Text starts 22 pixels in: 1 pixel offset, 20 box, 1 gap.
                    workRect.X += 22;
                }
            }
            return workRect;
        }

        protected override bool InvokePositionElements
        {
            get 
            { 
                return true; 
            }
        }

        private EditorWithTextUIElement GetEditorWithTextChildUIElement()
        {
			int count = this.ChildElements.Count;

            for ( int i = 0; i < count; i ++ )
            {
                // Exact type match, so subclasses of EditorWithTextUIElement are not returned.
                if ( typeof( EditorWithTextUIElement ) == this.ChildElements[i].GetType() )
                    return this.ChildElements[i] as EditorWithTextUIElement;
            }
            return null;
        }

        /// <summary>
        /// Returns an name representation of a color
        /// </summary>
        public static string GetColorName( Color color )
        {
            // Named colours use their name; others fall back to the Color type converter's string.
            if ( color.IsKnownColor || color.IsNamedColor || color.IsSystemColor )
                return color.Name;

            // Checked after named colours; an empty colour gives an empty string rather than
            // converter output.
            if ( color.IsEmpty )
                return String.Empty;

            TypeConverter colorConv = TypeDescriptor.GetConverter(typeof(Color));

            return colorConv.ConvertToString( color );
        }

        /// <summary>
        /// Returns true if the data is fully visible. Always true when the value must be selected from the list.
        /// </summary>
        public override bool IsDataFullyVisible
        {
            get
            {
                // In a must-select list the colour box shows the whole value, so it always counts
                // as fully visible.
                if ( this.Owner.MustSelectFromList( this.OwnerContext ) )
                    return true;

                return base.IsDataFullyVisible;
            }
        }

    }
}
