using System;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ToolbarListWrapper

	/// <summary>
	/// Wrapper for <see cref="Infragistics.Win.UltraWinToolbars.UltraToolbar"/> used by list in Customize Dialog
	/// </summary>
	internal class ToolbarListWrapper
	{
		#region Instance Variables

		/// <summary>
		/// Instance variable that stores the wrapped UltraToolbar
		/// </summary>
		UltraToolbar toolbar = null;
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor for new instance of <see cref="Infragistics.Win.UltraWinToolbars.ToolbarListWrapper"/> class
		/// </summary>
		/// <param name="toolbar"></param>
		internal ToolbarListWrapper(UltraToolbar toolbar)
		{
			this.toolbar = toolbar;
		}

		#endregion

		#region Internal Properties

		/// <summary>
		/// Property that returns the wrapped UltraToolbar instance
		/// </summary>
		internal UltraToolbar Toolbar
		{
			get
			{
				return this.toolbar;
			}
		}

		#endregion

		#region ToString

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.UltraWinToolbars.UltraToolbar.Text"/> of the wrapped
		/// <see cref="Infragistics.Win.UltraWinToolbars.UltraToolbar"/> instance or the <see cref="Infragistics.Win.UltraWinToolbars.UltraToolbar.Key"/> if
		/// the <see cref="Infragistics.Win.UltraWinToolbars.UltraToolbar.Text"/> is <b>null</b> or <see cref="System.String.Empty"/>
		/// </summary>
		/// <returns><see cref="System.String"/></returns>
		/// <remarks>This supports the design time listbox of tools and is what gets displayed in the list</remarks>
		public override string ToString()
		{
			int index = 0;
			string text = this.toolbar.Text;

			// A null or empty text falls back to the Key. If the Key is also null, the loop below
			// would throw.
			if ( text == null || text.Length < 1 )
				text = this.toolbar.Key;


			// An ampersand is removed only when a non-space character follows it. For example,
			// "&File & Edit" becomes "File & Edit". After a removal the scan restarts at the same
			// index, so "&&x" becomes "x".
			while (index < text.Length)
			{
				int accIndex = text.IndexOf("&", index);
				if (accIndex >= 0)
				{

					if (accIndex < text.Length - 1 && text.Substring(accIndex +1 , 1) != " " )
					{
						text = text.Remove(accIndex, 1);
						index = accIndex;
					}
					else
					{
						index = accIndex + 1;
					}
				}
				else
					break;
			}

			return text;

		}

		#endregion

	}

	#endregion //ToolbarListWrapper

	#region CategoryWrapper

	/// <summary>
	/// Wapper class that encapsulates a text string and a <see cref="Infragistics.Win.UltraWinToolbars.CategoryType"/> instance
	/// </summary>
	/// <remarks>
	/// <para>Wraps the string value of a <see cref="Infragistics.Win.UltraWinToolbars.ToolBase"/> type that is displayed in the Categories portion of the Customize
	/// property of the <see cref="Infragistics.Win.UltraWinToolbars.UltraToolbarsManager"/>. The <see cref="Infragistics.Win.UltraWinToolbars.CategoryType"/> is used
	/// to filter the types of <see cref="Infragistics.Win.UltraWinToolbars.ToolBase"/>
	/// (<see cref="Infragistics.Win.UltraWinToolbars.ToolCategory"/>) that are displayed for a particular category</para>
	/// </remarks>
	internal class CategoryWrapper : System.IComparable
	{
		#region Instance Variables
		/// <summary>
		/// Used to hold the text that is displayed for a category
		/// </summary>
		private string categoryText = String.Empty;

		/// <summary>
		/// Used to hold the CategoryType for a particular string
		/// </summary>
		private CategoryType categoryType;
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor initializes a new instance of the <see cref="Infragistics.Win.UltraWinToolbars.CategoryWrapper"/> class.
		/// </summary>
		/// <param name="categoryText"></param>
		/// <param name="categoryType"></param>
		internal CategoryWrapper(string categoryText, CategoryType categoryType)
		{
			this.categoryText = categoryText;
			this.categoryType = categoryType;
		}

		#endregion

		#region Internal Properties

		/// <summary>
		/// Returns the Text that was provided in the constructor for this wrapper
		/// </summary>
		internal string Text
		{
			get
			{
				return categoryText;
			}
		}

		/// <summary>
		/// Returns the CategoryType that was provided in the constructor for this wrapper
		/// </summary>
		internal CategoryType Type
		{
			get
			{
				return this.categoryType;
			}
		}

		#endregion

		#region ToString

		/// <summary>
		/// Returns the string for this object which is the <see cref="Infragistics.Win.UltraWinToolbars.CategoryWrapper.Text"/> property
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return categoryText ;
		}

		#endregion

		#region IComparable Members

		/// <summary>
		/// Performs a comparison between to <see cref="Infragistics.Win.UltraWinToolbars.CategoryWrapper"/> objects
		/// </summary>
		/// <param name="obj">Instance of a <see cref="Infragistics.Win.UltraWinToolbars.CategoryWrapper"/> object</param>
		/// <returns>Integer value that represents comparison</returns>
		int IComparable.CompareTo(object obj)
		{
			// The comparison is by display string, culture-sensitive and case-sensitive; obj must
			// be non-null, or the call throws.
			return String.Compare(this.ToString(), obj.ToString(), false, System.Globalization.CultureInfo.CurrentCulture);
		}

		#endregion
	}

	#endregion //CategoryWrapper

	#region ToolWrapper

	/// <summary>
	/// Wrapper object that encapsulates a <see cref="Infragistics.Win.UltraWinToolbars.ToolBase"/> derived instance used
	/// to present a design-time item in the listbox when displaying tools in the Customize dialog
	/// </summary>
	/// <remarks>
	/// <para>Can be used to represent a listing of <see cref="Infragistics.Win.UltraWinToolbars.ToolBase"/> instances. The class does
	/// have a <see cref="Infragistics.Win.UltraWinToolbars.ToolWrapper.IncludeKeyInToString"/> property that can be set that
	/// will indicate whether to naming of the tool (i.e., the <see cref="Infragistics.Win.UltraWinToolbars.ToolBase.Key"/> value)
	/// should be included in the display string</para>
	/// </remarks>
	internal class ToolWrapper : System.IComparable
	{
		#region Instance Variables

        private ToolBase    tool;
        private bool        includeKeyInToString;
        private bool        isSeparator;
		#endregion

		#region Constructors

		/// <summary>
		/// Constructor for <see cref="Infragistics.Win.UltraWinToolbars.ToolWrapper"/>
		/// </summary>
		/// <param name="tool"></param>
		internal ToolWrapper(ToolBase tool)
		{
			this.tool = tool;
		}

        internal ToolWrapper( ToolBase tool, bool isSeparator )
        {
            this.tool = tool;
            this.isSeparator = isSeparator;
        }
        
        #endregion // Constructors

        #region Internal Properties
        internal bool IsSeparator
        {
            get { return this.isSeparator; }
        }

        /// <summary>
		/// Property to indicate whether to have naming of <see cref="Infragistics.Win.UltraWinToolbars.ToolBase"/>
		/// instance in wrapper included in display name
		/// </summary>
		internal bool IncludeKeyInToString
		{
			get
			{
				return this.includeKeyInToString;
			}

			set
			{
				this.includeKeyInToString = value;
			}
		}
		#endregion //Internal Properties

		#region Internal Properties

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.UltraWinToolbars.ToolBase"/> instance that is wrapped
		/// </summary>
		internal ToolBase Tool
		{
			get
			{
				return this.tool;
			}
		}

		#endregion

		#region ToString

		/// <summary>
		/// Used to produce the display value for the item (used in listing of tools on Tools tab of Customize dialog
		/// </summary>
		/// <returns></returns>
		/// <remarks>
		/// <para>This method removes '&amp;' characters from the caption and if this wrapper
		/// has <see cref="Infragistics.Win.UltraWinToolbars.ToolWrapper.IncludeKeyInToString"/> set to <b>true</b>,
		/// the resultant return string will be the <see cref="Infragistics.Win.UltraWinToolbars.ToolBase"/> key of
		/// the tool appended in brackets to the string</para>
		/// </remarks>
		public override string ToString()
		{
			// Every ampersand is removed here, unlike ToolbarListWrapper, which keeps an ampersand
			// that is followed by a space or ends the text.
			string returnVal = this.tool.CustomizerCaptionResolved.Replace("&", String.Empty);
			if (this.IncludeKeyInToString)
				returnVal += "  [" + this.Tool.Key + "]";
			return returnVal;
		}

		#endregion // ToString

		#region IComparable Members

		/// <summary>
		/// Used to facilitate comparison between two <see cref="Infragistics.Win.UltraWinToolbars.ToolWrapper"/> instances
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		int IComparable.CompareTo(object obj)
		{
			// The sort order follows ToString, so switching IncludeKeyInToString can change the
			// order of tools that share a caption.
			return String.Compare(this.ToString(), obj.ToString(), false, System.Globalization.CultureInfo.CurrentCulture);
		}

		#endregion
	}
	#endregion //ToolWrapper

	#region ShortcutWrapper

	/// <summary>
	/// Wrapper class for <see cref="System.Windows.Forms.Shortcut"/> enum. 
	/// </summary>
	internal class ShortcutWrapper
	{
		#region Instance Variables

		private System.Windows.Forms.Shortcut shortcut;

		#endregion //Instance Variables

		#region Constructor

		/// <summary>
		/// Constructor for <see cref="Infragistics.Win.UltraWinToolbars.ShortcutWrapper"/>
		/// </summary>
		/// <param name="shortcut"></param>
		internal ShortcutWrapper(System.Windows.Forms.Shortcut shortcut)
		{
			this.shortcut = shortcut;
		}

		#endregion //Constructor

		#region Internal Properties

		/// <summary>
		/// Gets the <see cref="System.Windows.Forms.Shortcut"/> value that was supplied to the constructor of this class
		/// </summary>
		internal System.Windows.Forms.Shortcut Shortcut
		{
			get
			{
				return this.shortcut;
			}
		}

		#endregion //Internal Properties

		#region ToString

		/// <summary>
		/// Overridden. For the <see cref="Infragistics.Win.UltraWinToolbars.ShortcutWrapper.Shortcut"/> value, returns the localized string that
		/// corresponds to that value
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// None is given its own localized literal and is not passed to the shortcut formatter.
			if ( this.shortcut == Shortcut.None )
				return SR.GetString("CustomizeShortcutNoneLiteral");
			else
				return ToolbarsManagerUtilities.GetLocalizedShortcutString( shortcut );
		}

		#endregion //ToString
	}

	#endregion //ShortcutWrapper

	#region ToolTypeWrapper

	/// <summary>
	/// Wrapper class that is used to wrap a type of <see cref="Infragistics.Win.UltraWinToolbars.ToolBase"/>
	/// </summary>
	/// <remarks>
	/// <para>This class is designed to wrap a type that extends from the 
	/// <see cref="Infragistics.Win.UltraWinToolbars.ToolBase"/> class. This wrapper class is used to provide a 
	/// display name of the tool type to a any one interested in the name of the tool type defined.</para>
	/// </remarks>
	internal class ToolTypeWrapper
	{
		#region Instance Variables

		private string	displayName;
		private System.Type type;

		#endregion //Instance Variables

		#region Construcor

		/// <summary>
		/// Constructor for <see cref="Infragistics.Win.UltraWinToolbars.ToolTypeWrapper"/>
		/// </summary>
		/// <param name="displayName"></param>
		/// <param name="toolType"></param>
		internal ToolTypeWrapper(string displayName, System.Type toolType)
		{
			this.displayName = displayName;
			this.type = toolType;
		}

		#endregion //Constructor

		#region Internal Properties

		/// <summary>
		/// Returns the type that this class wraps. This value is set in the constructor
		/// </summary>
		internal System.Type ToolType
		{
			get
			{
				return this.type;
			}
		}

		#endregion //Internal Properties

		#region ToString

		/// <summary>
		/// Overridden. Returns the display name that was supplied to the constructor
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return this.displayName;
		}

		#endregion //ToString
	}

	#endregion //ToolTypeWrapper

	#region ToolPlacementInfo

	internal class ToolPlacementInfo
	{
		#region Private Members

		/// <summary>
		/// Each flag takes its own bit, so all six visibility options fit into visibleState. For
		/// example, menus plus toolbars gives 0x0003.
		/// </summary>
		private const int IsVisibleOnMenusFlag = 0x0001;
		private const int IsVisibleOnToolbarsFlag = 0x0002;
		private const int IsVisibleOnVerticalToolbarsFlag = 0x0004;
		private const int IsVisibleOnRibbonGroupFlag = 0x0008;
		private const int RequiresOffice2007SupportFlag = 0x0010;
		private const int IsVisibleOnQatFlag = 0x0020;

		private int visibleState = 0;

		private Guid toolId;
		private Type toolType;

		#endregion Private Members

		#region Private Constructor

		private ToolPlacementInfo( Guid toolId, bool isVisibleOnMenus, bool isVisibleOnToolbars, bool isVisibleOnVerticalToolbars, bool isVisibleOnRibbonGroup, bool isVisibleOnQat, Type toolType, bool requiresOffice2007Support ) 
		{ 
			this.toolId = toolId;
			this.toolType = toolType;

			if ( isVisibleOnMenus )
				visibleState |= IsVisibleOnMenusFlag;

			if ( isVisibleOnToolbars )
				visibleState |= IsVisibleOnToolbarsFlag;

			if ( isVisibleOnVerticalToolbars )
				visibleState |= IsVisibleOnVerticalToolbarsFlag;

			if ( isVisibleOnRibbonGroup )
				visibleState |= IsVisibleOnRibbonGroupFlag;

			if ( requiresOffice2007Support )
				visibleState |= RequiresOffice2007SupportFlag;

			if ( isVisibleOnQat )
				visibleState |= IsVisibleOnQatFlag;
		}

		#endregion Private Constructor

		#region Internal Properties
		
		internal Guid ToolId
		{
			get
			{
				return this.toolId;
			}
		}

		internal Type ToolType
		{
			get
			{
				return this.toolType;
			}
		}

		internal bool IsVisibleOnMenus
		{
			get
			{
				return( visibleState & IsVisibleOnMenusFlag ) != 0;
			}
		}

		internal bool IsVisibleOnToolbars
		{
			get
			{
				return( visibleState & IsVisibleOnToolbarsFlag ) != 0;
			}
		}

		internal bool IsVisibleOnVerticalToolbars
		{
			get
			{
				return( visibleState & IsVisibleOnVerticalToolbarsFlag ) != 0;
			}
		}

		internal bool IsVisibleOnRibbonGroup
		{
			get
			{
				return( visibleState & IsVisibleOnRibbonGroupFlag ) != 0;
			}
		}

		internal bool RequiresOffice2007Support
		{
			get
			{
				return( visibleState & RequiresOffice2007SupportFlag ) != 0;
			}
		}

		internal bool IsVisibleOnQat
		{
			get
			{
				return( visibleState & IsVisibleOnQatFlag ) != 0;
			}
		}
				
		#endregion Internal Properties
		
		#region Private Methods

		internal static ToolPlacementInfo CreatePlacementInfo( ToolDefinition toolDefinition )
		{
			if ( toolDefinition == null )
				throw new ArgumentNullException();

			// A temporary tool instance is created only to read its capabilities; if the provider
			// returns null, every flag is false and ToolType is null.
			ToolBase tool = toolDefinition.ToolProvider.CreateToolInstance( toolDefinition.ToolID, toolDefinition.InstanceNameBase );

			return new ToolPlacementInfo(
				toolDefinition.ToolID,
				tool != null ? tool.IsVisibleOnMenus : false,
				tool != null ? tool.IsVisibleOnToolbars : false, 
				tool != null ? tool.IsVisibleOnVerticalToolbars : false, 
				tool != null ? tool.IsVisibleOnRibbonGroup : false,
				tool != null ? tool.CanAddToQuickAccessToolbar : false,
				tool != null ? tool.GetType() : null,
				tool != null ? tool.RequiresOffice2007Support : false );
		}
		#endregion Private Methods
	}

	#endregion
}
