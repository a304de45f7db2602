namespace Infragistics.Win.FormattedLinkLabel
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Class used for storing an action which is invoked by a key.
    /// </summary>
    public class KeyActionMapping : KeyActionMappingBase
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="keyCode">The key code which will cause the action</param>
        /// <param name="actionCode">The action which will be invoked</param>
        /// <param name="stateDisallowed">A flag that controls which edit states will disallow the invocation of this action. See <see cref="Infragistics.Win.FormattedLinkLabel.FormattedLinkEditorState"/>.</param>
        /// <param name="stateRequired">A flag that controls which edit states are required before allowing the invocation of this action. See <see cref="Infragistics.Win.FormattedLinkLabel.FormattedLinkEditorState"/>.</param>
        /// <param name="specialKeysDisallowed">Shift, Ctrl and Alt key constraints for the keyboard mapping</param>
        /// <param name="specialKeysRequired">Shift, Ctrl and Alt key constraints for the keyboard mapping</param>
        public KeyActionMapping( Keys keyCode, FormattedLinkEditorAction actionCode, FormattedLinkEditorState stateDisallowed, FormattedLinkEditorState stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired )
            : base( keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired )
        {
        }

        #endregion //Constructor

        /// <summary>
        /// The action which will be invoked
        /// </summary>
        /// <remarks>
        /// See <see cref="Infragistics.Win.FormattedLinkLabel.FormattedLinkEditorAction"/> for more information.
        /// </remarks>
        public FormattedLinkEditorAction ActionCode
        {
            // Casts between the base's integer codes and this editor's enums; ActionCode is passed
            // through, which relies on an implicit conversion from the enum.
            get { return (FormattedLinkEditorAction)base.ActionCode; }
            set { base.ActionCode = value; }
        }
		
		///<summary>
		/// A flag that controls which edit states will disallow the invocation of this action
		/// </summary>
		///<remarks><para><seealso cref="Infragistics.Win.FormattedLinkLabel.FormattedLinkEditorState"/></para></remarks>
		public FormattedLinkEditorState StateDisallowed
		{
			get
			{
				return (FormattedLinkEditorState)base.StateDisallowed;
			}
			set
			{
				// The value is narrowed to Int32 even though the constructor passes the state as
				// long, so only flags that fit in 32 bits survive.
				base.StateDisallowed = (Int32)value;
			}
		}

		///<summary>
		/// A flag that controls which edit states are required before allowing the invocation of this action
		/// </summary>
		///<remarks><para><seealso cref="Infragistics.Win.FormattedLinkLabel.FormattedLinkEditorState"/></para></remarks>
		public FormattedLinkEditorState StateRequired
		{
			get
			{
				return (FormattedLinkEditorState)base.StateRequired;
			}
			set
			{
				// Narrowed to Int32 like StateDisallowed; flags that only fit in a long would be
				// lost.
				base.StateRequired = (Int32)value;
			}
		}

    }
}
