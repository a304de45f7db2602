/*
 * Holds component role names as string constants in a class that cannot be instantiated, so each
 * name is read through the type, as in ComponentRoleNames.UltraScrollBar. The names fall into
 * plain control names, a standalone ColorBox name, and an Inbox group split into control-level and
 * component-level names.
 */
namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Private class for registering the names of the componenet roles created/provided by Infragistics.
	/// </summary>
	internal class ComponentRoleNames
	{
		#region Constant ComponentRole Names
		/// <summary>
		/// Each value here repeats its field's identifier exactly. Because these are const, the
		/// literal is copied into every referencing expression when that code is compiled, so a
		/// changed value only takes effect where the referencing code is rebuilt.
		/// </summary>
		public const string UltraProgressBar = "UltraProgressBar";
		public const string UltraScrollBar = "UltraScrollBar";
		public const string UltraToolTipManager = "UltraToolTipManager";
		public const string UltraMessageBoxManager = "UltraMessageBoxManager";

		public const string UltraActivityIndicator = "UltraActivityIndicator";
		#endregion //Constant ComponentRole Names

		public const string ColorBox = "ColorBox";

        #region ComponentRole's added by Inbox

        #region Control-Level Roles

        /// <summary>
        /// The value has a space after Inbox, while the identifier uses an underscore because
        /// identifiers cannot hold spaces. For example, Inbox_Button is the string "Inbox Button".
        /// </summary>
        public const string Inbox_Button            =	"Inbox Button";
        public const string Inbox_CheckBox          =	"Inbox CheckBox";
        public const string Inbox_ComboBox          =	"Inbox ComboBox";
        public const string Inbox_Control           =	"Inbox Control";
        public const string Inbox_DateTimePicker    =	"Inbox DateTimePicker";
        public const string Inbox_Form              =	"Inbox Form";
        public const string Inbox_GroupBox          =	"Inbox GroupBox";
        public const string Inbox_Label             =	"Inbox Label";
        public const string Inbox_LinkLabel         =	"Inbox LinkLabel";
        public const string Inbox_ListBox           =	"Inbox ListBox";
        public const string Inbox_ListView          =	"Inbox ListView";
        public const string Inbox_MonthCalendar     =	"Inbox MonthCalendar";
        public const string Inbox_Panel             =	"Inbox Panel";
        public const string Inbox_PictureBox        =	"Inbox PictureBox";
        public const string Inbox_PropertyGrid      =	"Inbox PropertyGrid";
        public const string Inbox_RadioButton       =	"Inbox RadioButton";
        public const string Inbox_RichTextBox       =	"Inbox RichTextBox";
        public const string Inbox_SplitContainer    =	"Inbox SplitContainer";
        public const string Inbox_Splitter          =	"Inbox Splitter";
        public const string Inbox_TabControl        =	"Inbox TabControl";
        public const string Inbox_TextBox           =	"Inbox TextBox";
        public const string Inbox_TrackBar          =	"Inbox TrackBar";
        public const string Inbox_TreeView          =	"Inbox TreeView";
        public const string Inbox_UserControl       =	"Inbox UserControl";

        #endregion	// Control-Level Roles

        #region Component-Level Roles

        /// <summary>
        /// Unlike the control-level entries, this name and PeekControl carry no Inbox prefix.
        /// </summary>
        public const string UltraColorPalette       =   "UltraColorPalette";

        #endregion	// Component-Level Roles

        public const string PeekControl             =   "PeekControl";

        #endregion	// ComponentRole's added by Inbox

		/// <summary>
		/// This private constructor is the only one, so no instance can be created outside this
		/// class and only the constants are usable.
		/// </summary>
		private ComponentRoleNames()
		{
		}
    }
}
