using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    #region EditorWithTextOwner Class

    /// <summary>
    /// Owner class for <see cref="UltraTextEditor"/>
    /// </summary>
    public class EditorWithTextOwner : TextEditorControlOwnerBase
    {
        private UltraTextEditor control;
        private EditorWithText editor;

        #region Constructor

        /// <summary>
        /// Creates an instance of EditorWithTextOwner
        /// </summary>
        /// <param name="control">
        /// The control to create the EditorWithTextOwner for.
        /// </param>
        public EditorWithTextOwner(UltraTextEditor control)
            : base(control)
        {
            // A null control is rejected here, although base(control) has already run with that
            // value.
            if (control == null)
                throw new System.ArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_3"));

            this.control = control;
            this.editor = control.ControlEditor;

        }
        #endregion

        #region Override GetPasswordChar

        /// <summary>
        /// Returns the PasswordChar value to use for editing.
        /// </summary>
        /// <param name="ownerContext">The owner context</param>
        /// <param name="passwordChar">Receives the control's password character</param>
        /// <returns>Always true</returns>
        public override bool GetPasswordChar(object ownerContext, out char passwordChar)
        {
            passwordChar = this.control.PasswordChar;
            // Always returns true, so the control's PasswordChar is always used, including the
            // null character for no masking.
            return true;
        }
        #endregion

        #region Override GetSpellChecker

        /// <summary>
        /// Reference to the UltraSpellChecker component that will provide SpellChecking functionality
        /// for the control.
        /// </summary>
        /// <param name="ownerContext">The owner context</param>
        /// <returns>The control's spell checker</returns>
        /// <seealso cref="Infragistics.Win.UltraWinSpellChecker.UltraSpellChecker"/>
        public override Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker GetSpellChecker( object ownerContext )
        {
            return this.control.SpellChecker;
        }
        #endregion

        #region Override WrapText

        /// <summary>
        /// Determines if the text should be wrapped
        /// </summary>
        /// <param name="ownerContext">The owner context</param>
        /// <returns>The control's WordWrap value</returns>
        public override bool WrapText(object ownerContext)
		{
			return this.control.WordWrap;
		}
        #endregion

        #region Override DrawAsActive

        /// <summary>
        /// Indicates whether the element should be drawn as active (i.e. has focus)
        /// </summary>
        /// <param name="ownerContext">The owner context</param>
        /// <returns>Whether the element is drawn as active</returns>
        public override DefaultableBoolean DrawAsActive(object ownerContext)
        {
            // At design time the control is always drawn as active.
            if (DesignMode)
                return DefaultableBoolean.True;

            if (!control.Enabled)
                return DefaultableBoolean.False;

            // In a non-standard display style with AlwaysInEditMode on, focus or the mouse being
            // over the element decides whether it is drawn as active.
            if (control.AlwaysInEditMode && control.DisplayStyleResolved != EmbeddableElementDisplayStyle.Standard)
            {
                if (control.ContainsFocus)
                    return DefaultableBoolean.True;
                else
                {
                    UltraTextEditorUIElement uiElement = control.UIElement;
                    if (uiElement != null)
                    {
                        if (uiElement.IsMouseOverElement)
                            return DefaultableBoolean.True;
                        else
                            return DefaultableBoolean.False;
                    }
                }
            }

            // parentForm is never read below.
            System.Windows.Forms.Form parentForm = TextEditorControlBase.GetParentForm(control);

            // Outside the active form, a non-standard display style is drawn as inactive;
            // everything else is left to the default.
            if (control.DisplayStyleResolved != EmbeddableElementDisplayStyle.Standard && !Utilities.IsControlOnActiveForm(control))
            {
                return DefaultableBoolean.False;
            }

            return DefaultableBoolean.Default;
        }
        #endregion

        #region Override GetTextBoxScrollBars

        /// <summary>
        /// Returns the ScrollBars value to use for editing.
        /// </summary>
        /// <param name="ownerContext">The owner context</param>
        /// <returns>The control's Scrollbars value</returns>
        public override System.Windows.Forms.ScrollBars GetTextBoxScrollBars( object ownerContext )
        {
			System.Windows.Forms.ScrollBars ret = control.Scrollbars;
			return ret;
        }
        #endregion

        #region Override IsKeyMapped

        /// <summary>
        /// Indicates whether the element and not the edit should process
        /// the specified key.
        /// </summary>
        /// <param name="keyData">The key pressed</param>
        /// <param name="element">Element the event occured on</param>
        /// <returns>True if the element processes the key</returns>
        public override bool IsKeyMapped(Keys keyData, EmbeddableUIElementBase element)
        {
            // If the accepts tab has been enabled, we won't map the tab so that it can be entered
            // 
            if (keyData == Keys.Tab && this.control.AcceptsTab && this.control.Multiline)
                return false;

            if (keyData == Keys.Tab || keyData == (Keys.Tab | Keys.Shift) )
                return true;
            // Enter is left to the text box only when multiline and AcceptsReturn are both on.
            if (keyData == Keys.Return && this.control.Multiline && this.control.AcceptsReturn)
				return false;
			// This is a bit test, not an equality test: any key code whose bits include those of
			// Space matches here, not only Space itself.
			if ((keyData & Keys.Space) == Keys.Space)
				return false;

			return control.InternalIsInputKey(keyData);
        }
        #endregion
    }
    #endregion // EditorWithTextOwner Class
}
