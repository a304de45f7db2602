using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;
using il = Infragistics.Shared.SR;

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
    /// This class implements the EditorButtonOwnerInfo interface for UltraNumericEditor
    /// </summary>
    public class NumericEditorOwnerBase : EditorButtonControlBase.EditorButtonOwnerInfo
    {
        /// <summary>
        /// The owner control
        /// </summary>
        protected UltraNumericEditorBase control;

        /// <summary>
        /// The editor used by the owner control
        /// </summary>
        protected EditorWithMask embeddableEditor;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="control">reference to owner control</param>
        public NumericEditorOwnerBase( UltraNumericEditorBase control ) : base( control )
        {
            // Every other member reads from the control, so a null owner is rejected up front.
            if ( control == null )
                throw new ArgumentException(il.GetString(@"LE_V2_Exception_3")); //"Owner must be specified."

            this.control = control;
            // Keeps the control's masked editor; its members are read through the control, not
            // through this field.
            this.embeddableEditor = control.EditorWithMask;
        }

        #region GetDataType

        /// <summary>
        /// Returns the data type of the editor value
        /// </summary>
        /// <param name="ownerContext">Context sensitive info</param>
        /// <returns></returns>
        public override Type GetDataType( object ownerContext )
        {
            // Values are always reported as int to the editor, regardless of the ownerContext
            // passed.
            return typeof( int );
        }

        #endregion GetDataType

        #region GetFormatInfo

        /// <summary>
        /// Returns the format string and provider to use with this editor
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        public override void GetFormatInfo( object ownerContext, out string format, out IFormatProvider provider )
        {
            format = this.control.FormatString;
            provider = this.control.FormatProvider;
        }

        #endregion GetFormatInfo

        #region GetPadding

        /// <summary>
        /// Returns the padding to use when drawing an editor
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public override bool GetPadding( object ownerContext, out Size size )
        {
            size = new Size(0, 0);
            // False means no padding is supplied and the editor keeps its own spacing; the zero
            // size only satisfies the out parameter.
            return false;
        }

        #endregion GetPadding

        #region GetValue

        /// <summary>
        /// Returns the value from the owner
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <returns></returns>
        public override object GetValue( object ownerContext )
        {
			// InternalValue is returned unchanged; since IsNullable always returns true, the
			// editor can see and store null.
			return this.control.InternalValue;
        }

        #endregion GetValue

        #region IsEditorAlwaysInEditMode

        /// <summary>
        /// Determines if the editor should always be put into edit mode
        /// </summary>
        /// <param name="editor"></param>
        /// <returns></returns>
        public override bool IsEditorAlwaysInEditMode( EmbeddableEditorBase editor )
        {
            // Only the control's own editor is forced into edit mode; any other editor passed in
            // gets false even when AlwaysInEditMode is set.
            if ( editor == this.control.Editor && this.control.AlwaysInEditMode )
                return true;

            return false;
        }

        #endregion IsEditorAlwaysInEditMode

        #region IsNullable

        /// <summary>
        /// Called to determine if the value provided by the user is nullable
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <returns></returns>
        public override bool IsNullable( object ownerContext )
        {
            // Always nullable, so clearing the box is accepted as a null value rather than
            // rejected.
            return true;
        }

        #endregion IsNullable

        #region ResolveAppearance

        /// <summary>
        /// Resolves the appearance for a given element
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <param name="appearance"></param>
        /// <param name="requestedProps"></param>
        /// <param name="area"></param>
        /// <param name="hotTracking"></param>
        /// <param name="customArea"></param>
        /// <returns></returns>
        public override bool ResolveAppearance( object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea )
        {
			// Tells the caller whether this owner supplied any appearance; areas other than
			// Button, Default and Text return false and keep their defaults.
			bool bFlag = false;

            if ( area == EmbeddableEditorArea.Button )
            {
                // Buttons resolve through their own appearance chain, separate from the text area.
                this.control.ResolveButtonAppearance( ref appearance, ref requestedProps );
				bFlag = true;
            }
            else
                if ( area == EmbeddableEditorArea.Default ||
                     area == EmbeddableEditorArea.Text )
                {
                    this.control.ResolveAppearance( ref appearance, ref requestedProps );
					bFlag = true;
                }

            return bFlag;
        }

        #endregion ResolveAppearance

        #region ShouldDrawFocus

        /// <summary>
        /// Determines if the focus rect should be drawn on the control
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <returns></returns>
        public override bool ShouldDrawFocus( object ownerContext )
        {
            // The focus rectangle is never drawn; focus is shown through DrawAsActive instead.
            return false;
        }

        #endregion // ShouldDrawFocus

        #region GetMaxValue

        /// <summary>
        /// Returns the maximum value accepted by the editor
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <returns></returns>
        public override object GetMaxValue( object ownerContext )
        {
            // The maximum is always returned, unlike the minimum, which is returned only once set
            // explicitly.
            return this.control.InternalMaxValue;
        }

        #endregion GetMaxValue

        #region GetMinValue

        /// <summary>
        /// Returns the minimum value accepted by the editor
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <returns></returns>
        public override object GetMinValue( object ownerContext )
        {
            // We don't want to return anything as minimum value when it's the default.
            // Only after the user has explicitly set the property do we return the
            // value.
            // 
            if ( !this.control.isMinValueExplicitlySet )
                return null;

            // Reached only after the minimum was explicitly set; a default minimum yields null,
            // meaning no lower limit for the editor.
            return this.control.InternalMinValue;
        }

        #endregion GetMinValue

        #region IsReadOnly

        /// <summary>
        /// Called to determine if the value for this field is read only
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <returns></returns>
        public override bool IsReadOnly( object ownerContext )
        {
            return this.control.ReadOnly;
        }

        #endregion IsReadOnly

        #region GetPromptChar

        /// <summary>
        /// Returns the prompt char to use
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <param name="promptChar"></param>
        /// <returns></returns>
        public override bool GetPromptChar( object ownerContext, out char promptChar )
        {
            promptChar = this.control.PromptChar;

            // Returning true makes the editor use the control's prompt character rather than its
            // own default.
            return true;
        }

        #endregion GetPromptChar

        #region GetDisplayStyle

        /// <summary>
        /// Returns the display style of the editor owner
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <returns></returns>
        public override EmbeddableElementDisplayStyle GetDisplayStyle( object ownerContext )
        {
            return this.control.DisplayStyleResolved;
        }

        #endregion GetDisplayStyle

        #region GetButtonStyle

        /// <summary>
        /// Returns the UIElementButtonStyle for the button
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <param name="buttonStyle"></param>
        /// <returns></returns>
        public override bool GetButtonStyle( object ownerContext, out UIElementButtonStyle buttonStyle )
        {
            buttonStyle = this.control.ButtonStyleResolved;
            // Always true, so the control's resolved button style overrides the editor's default.
            return true;
        }

        #endregion GetButtonStyle

        #region GetBorderStyle

        /// <summary>
        /// Returns the UIElementBorderStyle to use with the editor
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <param name="borderStyle"></param>
        /// <returns></returns>
        public override bool GetBorderStyle( object ownerContext, out UIElementBorderStyle borderStyle )
        {
            borderStyle = this.control.BorderStyleResolved;
            // Always true, so the control's resolved border style overrides the editor's default.
            return true;
        }

        #endregion GetBorderStyle

        #region DrawAsActive

        /// <summary>
        /// Returns wether the editor should be drawn as active or not
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <returns></returns>
        public override DefaultableBoolean DrawAsActive( object ownerContext )
        {
            // Draw the editor as active when control has focus or is being designed. 
            // 
            if ( this.DesignMode || this.control.Focused )
                return DefaultableBoolean.True;

            // Similar to control.Focused property, don't draw an editor as active if it's disabled.
            // 
            if ( !this.control.Enabled )
                return DefaultableBoolean.False;

            // Only in always-in-edit-mode with a non-standard display style does activity follow
            // focus within the control or the mouse; if the UI element is null, the later
            // active-form check decides instead.
            if ( this.control.AlwaysInEditMode && EmbeddableElementDisplayStyle.Standard != this.control.DisplayStyleResolved )
            {
                // ContainsFocus is true when a child control, such as the embedded edit box, holds
                // focus, even though Focused on the control itself was false above.
                if ( this.control.ContainsFocus )
                    return DefaultableBoolean.True;

                UltraNumericEditorUIElement controlElement = this.control.UIElement;
				if ( controlElement != null )
				{
					// Returns an explicit True or False here rather than Default, so hover state
					// is settled from this element alone.
					if (controlElement.IsMouseOverElement)
						return DefaultableBoolean.True;
					else
						return DefaultableBoolean.False;
				}
            }

            // If the display style is not standard and the control is not on the active form then never draw as active.
            //
            Form parentForm = TextEditorControlBase.GetParentForm( this.control );
            // A non-standard display style is drawn inactive on a form that is not active, even
            // when the mouse is over it; a standard style falls through to Default.
            if ( EmbeddableElementDisplayStyle.Standard != this.control.DisplayStyleResolved &&
                    ! Utilities.IsControlOnActiveForm( this.control ) )
                return DefaultableBoolean.False;

            // Return Default to let Win.Utilities figure out whether this is being hovered over
            //
            return DefaultableBoolean.Default;
        }

        #endregion DrawAsActive

        #region GetMaskInfo

        /// <summary>
        /// Returns the information about the mask
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <param name="mask"></param>
        /// <param name="dataMode"></param>
        /// <param name="displayMode"></param>
        /// <param name="clipMode"></param>
        /// <returns></returns>
        public override bool GetMaskInfo( object ownerContext, out string mask, out UltraWinMaskedEdit.MaskMode dataMode, 
            out UltraWinMaskedEdit.MaskMode displayMode, out UltraWinMaskedEdit.MaskMode clipMode )
        {
            mask = this.control.MaskInput;
            dataMode = this.control.MaskDataMode;
            displayMode = this.control.MaskDisplayMode;
            clipMode = this.control.MaskClipMode;

            // Always true, so the control's mask and all three modes are applied, even when
            // MaskInput is empty.
            return true;
        }

        #endregion GetMaskInfo

        /// <summary>
        /// Called when the editor is about to enter edit mode
        /// </summary>
        /// <param name="editor"></param>
        public override void OnEnterEditor( EmbeddableEditorBase editor )
        {
            // Guard so a repeated enter notification does not restart edit mode and reset the text
            // being typed.
            if ( ! this.control.Editor.IsInEditMode )
            {
                // Edit mode must be entered on the masked input element itself; if it is not found
                // yet, edit mode is skipped but the element is still dirtied.
                EditorWithMaskEmbeddableUIElement maskedInputElement =
					this.control.UIElement.GetDescendant( typeof( EditorWithMaskEmbeddableUIElement ) ) as EditorWithMaskEmbeddableUIElement;
                if ( maskedInputElement != null )
                    this.control.Editor.EnterEditMode( maskedInputElement );

                // Dirtying the children forces the element tree to rebuild and repaint in its
                // editing or non-editing form.
                this.control.UIElement.DirtyChildElements( true );
            }
        }

        /// <summary>
        /// Called when the editor is about to leave edit mode
        /// </summary>
        /// <param name="editor"></param>
        public override void OnLeaveEditor( EmbeddableEditorBase editor )
        {
			// An always-in-edit-mode control stays in edit mode when the editor is left, so
			// leaving is ignored for it.
			if ( this.control.Editor.IsInEditMode && this.control.AlwaysInEditMode == false )
			{
				// Exits edit mode without forcing exit, applying the edited value back to the
				// owner.
				this.control.Editor.ExitEditMode( false, true );

				// No need to refresh the control, dirtying the controls ui element will do this for us.
				this.control.UIElement.DirtyChildElements( true );
			}
        }

        /// <summary>
        /// Returns true is the key passed in should be processed by the owner.
        /// </summary>
        /// <param name="keyData"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        public override bool IsKeyMapped( Keys keyData, EmbeddableUIElementBase element )
        {
            // Should not be intercepted by the editor using key mapping.
            return false;
        }

        #region GetImageList

        /// <summary>
        /// Returns the ImageList to use
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <returns></returns>
        public override System.Windows.Forms.ImageList GetImageList( object ownerContext )
        {
            return this.control.ImageList;
        }

        #endregion GetImageList

        #region GetImageTransparentColor

        /// <summary>
        /// Returns the transparent color to use when drawing imags
        /// </summary>
        /// <param name="ownerContext"></param>
        /// <returns></returns>
        public override Color GetImageTransparentColor( object ownerContext )
        {
            // Uses the resolved colour, so a value inherited from the control's appearance
            // settings still applies.
            return this.control.ImageTransparentColorResolved;
        }

        #endregion GetImageTransparentColor
    }
}
