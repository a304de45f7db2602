#region Using directives
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
#endregion // Using directives

namespace Infragistics.Win
{
	/// <summary>
    /// Used as the parent element of display text portion of an EditorWithTextElement when in non-edit mode. 
	/// </summary>
	public class EditorWithTextDisplayTextUIElement : TextUIElement
	{
        #region Private Vars

        /// <summary>
        /// Stays null when the parent is not an EditorWithTextUIElement. The members below
        /// dereference it without a check, so this element assumes that parent type.
        /// </summary>
        EditorWithTextUIElement editorWithTextUIElement;
        #endregion //Private Vars

        #region EditorWithTextDisplayTextUIElement

        /// <summary>
        /// Initializes a new instance of the <see cref="EditorWithTextDisplayTextUIElement"/> class.
        /// </summary>
        /// <param name="parentElement">The EmbeddableUIElementBase derived element that will be the immediate parent element of this element.</param>
        /// <param name="text">The text to be displayed in the element.</param>
        public EditorWithTextDisplayTextUIElement(UIElement parentElement, string text)
            : base(parentElement, text)
        {
            // The "as" cast only runs after the "is" test, so the field is set only for the
            // expected parent type.
            if (parentElement is EditorWithTextUIElement) editorWithTextUIElement = parentElement as EditorWithTextUIElement;
        }
        #endregion //EditorWithTextDisplayTextUIElement

        #region OnMouseDown
        /// <summary>
        /// Handles the MouseDown event. This method will get called for all UIElements under the mouse cursor starting from the leaf and going up the hierarchy.
        /// </summary>
        /// <param name="e">The MouseEventArgs.</param>
        /// <param name="adjustableArea">False if the element is under the mouse but its not adjustable by the m_OnMouseUp() method. True if it is adjustable. For example an element could be part of the chrome around the grid's scrolling region so may not be affected by the Adjuste() method of the mouse event args. In this case it would be false. Even if its not adjustable it can do certain things like start drag/drop.</param>
        /// <param name="captureMouseForElement">If an element wants to keep receiving subsequent MouseUp and MouseMove events even if the mouse is not over it, it can set this to a reference to itself.</param>
        /// <returns>True if the message was handled and further processing is not necessary</returns>
        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // Throws if the parent was not an EditorWithTextUIElement, since the field is used
            // without a null check.
            EditorWithText editorWithText = editorWithTextUIElement.Editor as EditorWithText;

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
        #endregion //OnMouseDown

        #region OnMouseUp
        /// <summary>
        /// Handles the MouseUp event.
        /// </summary>
        /// <param name="e">The MouseEventArgs.</param>
        /// <returns>Returns true if the message was handled and further processing is not necessary.</returns>
        protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            // The editor may not be an EditorWithText, so the flag below is only reset when the
            // cast succeeds.
            EditorWithText editorWithText = editorWithTextUIElement.Editor as EditorWithText;

            if (editorWithText != null)
            {
                // Reset the selection mouse clicked flag.
                //
                editorWithText.EnteringEditFromMouseClick = false;

            }
            // The base handler runs whether or not the flag was reset.
            return base.OnMouseUp(e);
        }
        #endregion //OnMouseUp

        #region InitAppearance

        /// <summary>
        /// Initializes the <see cref="AppearanceData"/> structure with the attributes of this element.
        /// </summary>
        /// <param name="appearance">A structure representing the drawing attributes.</param>
        /// <param name="requestedPropFlags">The properties that we are requesting from this element.</param>
        /// <remarks>
        /// <p class="body">When initializing the appearance for this element, this proc will start off with the requestedPropFlags and remove the prop settings that are non-default in the AppearanceData before calling the AppearanceData's ResolveAppearance() method.</p>
        /// </remarks>
        protected override void InitAppearance(ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedPropFlags)
        {
            // Use an appearance of a tool-tip if this element is being used for the tool-tip.
            //
            if (this.editorWithTextUIElement.HighestLevelEmbeddableElement.IsToolTip)
                EmbeddableEditorBase.ApplyToolTipAppearance(ref appearance, ref requestedPropFlags, this.editorWithTextUIElement);

            // Read once and passed to the owner, so the hot-tracked look is resolved in the same
            // way the parent element sees it.
            bool isHotTracking = this.editorWithTextUIElement.IsHotTracking;

            // The null-text appearance is applied before the owner's "SelectedText" resolve, so
            // properties it sets are no longer requested when the later resolvers run.
            this.editorWithTextUIElement.Editor.ResolveOwnerNullTextAppearance(ref appearance, ref requestedPropFlags,
                                                                               this.editorWithTextUIElement.Owner,
                                                                               this.editorWithTextUIElement.OwnerContext);

            // The base appearance fills in values only when the owner does not resolve the
            // "SelectedText" area.
            if (!this.editorWithTextUIElement.Owner.ResolveAppearance(
                    this.editorWithTextUIElement.OwnerContext, ref appearance, ref requestedPropFlags, Infragistics.Win.EmbeddableEditorArea.Custom, isHotTracking, "SelectedText"))
                base.InitAppearance(ref appearance, ref requestedPropFlags);

            // In edit mode if the text box is transparent then we need to set text to opaque so 
            // it doesn't overlap with the text.
            //
            if (null != this.editorWithTextUIElement && this.editorWithTextUIElement.IsInEditMode)
            {
                // The opaque override applies only in edit mode and only when the editor shows a
                // text box, so plain display mode keeps any transparent back colour.
                EditorWithText ewt = this.editorWithTextUIElement.Editor as EditorWithText;
                // A null cast skips the override, which leaves the resolved appearance as it is.
                if (null != ewt && ewt.DisplaysTextBoxWhenInEditMode(this.editorWithTextUIElement))
                {
                    // Make the appearance opaque.
                    //
                    EditorWithText.MakeAppearanceOpaque(ref appearance);
                    // Clearing the gradient keeps a gradient from showing through the now opaque
                    // background.
                    appearance.BackGradientStyle = Infragistics.Win.GradientStyle.None;
                }
            }
        }

        #endregion // InitAppearance

        #region DrawsFocusRect

        /// <summary>
        /// Indicates if the element should draw focus rect when in read only mode.
        /// </summary>
        protected override bool DrawsFocusRect
        {
            get
            {
                // The owner decides whether a focus rectangle is drawn, based on its context.
                return editorWithTextUIElement.Owner.ShouldDrawFocus(editorWithTextUIElement.OwnerContext);
            }
        }
        #endregion //DrawsFocusRect

        #region DrawBackColor

        /// <summary>
        /// Draws element background.
        /// </summary>
        /// <param name="drawParams">The params to be used for the operation including a reference to the Graphics object used to access all drawing routines.</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // A fresh appearance with only the four background properties requested, so the back
            // colour here is resolved apart from InitAppearance.
            AppearanceData appearance = new AppearanceData();
            AppearancePropFlags requestedProps = AppearancePropFlags.BackColor | AppearancePropFlags.BackColor2
                | AppearancePropFlags.BackGradientStyle | AppearancePropFlags.BackHatchStyle;

            // If the owner does not resolve "SelectedText", nothing is painted and the parent's
            // background shows through.
            if (!this.editorWithTextUIElement.Owner.ResolveAppearance(
                this.editorWithTextUIElement.OwnerContext, ref appearance, ref requestedProps, Infragistics.Win.EmbeddableEditorArea.Custom, false, "SelectedText"))
            {
                return;
            }

            // An unset back colour falls back to SystemColors.Window, so a resolved but empty
            // colour still paints an opaque fill.
            if (appearance.BackColor.IsEmpty)
                appearance.BackColor = SystemColors.Window;

            // Painting stays inside the borders, and the same rectangle serves as both the fill
            // and the clip area.
            Rectangle clipRect = drawParams.ElementDrawingRectInsideBorders;

            // A null control element passes a null control rather than throwing.
            DrawUtility.DrawBackColor(drawParams.ControlElement == null ? null : drawParams.ControlElement.Control,
                drawParams.Graphics, ref appearance, clipRect, clipRect, true, drawParams.AlphaBlendMode,
                false
                );
        }
        #endregion // DrawBackColor

        #region Enabled
        /// <summary>
        /// Gets or sets a value indicating if the UIElement is enabled.
        /// </summary>
        /// <remarks>
        /// <p class="body">If an element is not enabled it will not respond to mouse clicks, mouse hovers etc. Default is true.</p>
        /// </remarks>
        public override bool Enabled
        {
            get
            {
                // Reads the owner's enabled state each time, so a value given to the setter is
                // never what the getter returns.
                return this.editorWithTextUIElement.Owner.IsEnabled(this.editorWithTextUIElement.OwnerContext);
            }
            set
            {
                // The value is passed to the base class only, and the getter above ignores it.
                base.Enabled = value;
            }
        }
        #endregion // Enabled

        #region NoPadding

        /// <summary>
        /// Gets a value indiciating whether some space should be left for the value so it doesn't get clipped.
        /// When the editor element is being drawn as part of a grid cell, it adds some padding so the text doesn't
        /// touch the boundaries.
        /// </summary>
        protected internal override bool NoPadding
        {
            get
            {
                // Padding is kept only for a combo editor whose owner requires selection from the
                // list. Any other case, including a null parent or owner, returns true and removes
                // the padding.
                if (null != this.editorWithTextUIElement && null != this.editorWithTextUIElement.Owner
                    && this.editorWithTextUIElement.Editor is EditorWithCombo
                    && this.editorWithTextUIElement.Owner.MustSelectFromList(this.editorWithTextUIElement.OwnerContext))
                    return false;

                return true;
            }
        }
        #endregion // NoPadding
	}
}
