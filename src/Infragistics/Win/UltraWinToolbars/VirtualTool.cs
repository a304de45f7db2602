/*
 * Gives either a ToolBase or an IProvideToolCustomizeInfo placeholder one shared set of owner and
 * layout queries. The constructor tries both casts on the object it gets, and isTool is true
 * whenever the object is a ToolBase. Each property answers from the tool when isTool is set;
 * otherwise it uses the placeholder, usually by testing the runtime type of the placeholder's
 * Owner. If the object is both a ToolBase and a placeholder, the tool side always takes
 * precedence.
 */
namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// This is used when dragging and dropping tools or when checking for
	/// IMergableUIElementProvider support. This allows us to treat PlaceHolderTool
	/// objects as Tools.
	/// </summary>
	internal class VirtualTool
	{
		#region Private Variables

		private ToolBase						tool;
		private IProvideToolCustomizeInfo		placeholderTool;
		private bool							isTool;

		#endregion Private Variables

		#region Constructor

		internal VirtualTool( object obj )
		{
			this.tool				= obj as ToolBase;
			this.placeholderTool	= obj as IProvideToolCustomizeInfo;

			this.isTool = null != this.tool;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// A tool in a horizontally laid-out ribbon group, or on a toolbar that is not vertical,
		/// gets a vertical mark; a tool with any other owner gets false. Placeholders always get
		/// true.
		/// </summary>
		internal bool DrawInsertionPointVertically
		{
			get
			{
				if ( this.isTool )
				{
					if ( this.OwnerIsRibbonGroup )
						return this.OwningRibbonGroup.LayoutDirection == RibbonGroupToolLayoutDirection.Horizontal;

					if ( this.OwnerIsToolbar )
						return !this.OwningToolbar.IsVertical;

					return false;
				}
				else
					return true;
			}
		}

		internal bool IsTool
		{
			get { return this.isTool; }
		}

		internal bool OwnerIsApplicationMenuArea
		{
			get
			{
				if ( this.isTool )
					return this.tool.OwnerIsApplicationMenuArea;

                // For placeholders, ownership is decided by testing Owner's runtime type.
                return this.placeholderTool.Owner is ApplicationMenuArea;
			}
		}

		internal bool OwnerIsMenu
		{
			get
			{
				if ( this.isTool )
					return this.tool.OwnerIsMenuInternal;
				else
					return this.placeholderTool.OwnerIsMenu;
			}
		}

		internal bool OwnerIsToolbar
		{
			get
			{
				if ( this.isTool )
					return this.tool.OwnerIsToolbarInternal;
                
                // For placeholders, an Owner of type UltraToolbarBase counts first; otherwise the
                // placeholder's own OwnerIsToolbar answers.
                if (this.placeholderTool.Owner is UltraToolbarBase)
                    return true;

                return this.placeholderTool.OwnerIsToolbar;
			}
		}

		internal bool OwnerIsRibbonGroup
		{
			get
			{
				if ( this.isTool )
					return this.tool.OwnerIsRibbonGroup;

                return this.placeholderTool.Owner is RibbonGroup;
			}
		}

		internal bool OwnerIsApplicationMenu2010NavigationMenu
		{
			get
			{
				if ( this.isTool )
					return this.tool.OwnerIsApplicationMenu2010NavigationMenu;

                return this.placeholderTool.Owner is NavigationMenu;
			}
		}

		internal NavigationMenu OwningApplicationMenu2010NavigationMenu
		{
			get
			{
				if ( this.isTool )
					return this.tool.OwningApplicationMenu2010NavigationMenu;

                return this.placeholderTool.Owner as NavigationMenu;
			}
		}

		internal ApplicationMenuArea OwningApplicationMenuArea
		{
			get
			{
				if ( this.isTool )
					return this.tool.OwningApplicationMenuArea;

                return this.placeholderTool.Owner as ApplicationMenuArea;
			}
		}

		internal PopupMenuTool OwningMenu
		{
			get
			{
				if ( this.isTool )
					return this.tool.OwningMenuInternal;
				else
					return this.placeholderTool.OwningMenu;
			}
		}

		internal UltraToolbarBase OwningToolbar
		{
			get
			{
				if ( this.isTool )
					return this.tool.OwningToolbarInternal;

				// Same order as OwnerIsToolbar: the Owner's type is tried before the placeholder's
				// OwningToolbar.
				if ( this.placeholderTool.Owner is UltraToolbarBase )
					return this.placeholderTool.Owner as UltraToolbarBase;

				return this.placeholderTool.OwningToolbar;
			}
		}

		internal RibbonGroup OwningRibbonGroup
		{
			get
			{
				if ( this.isTool )
					return this.tool.OwningRibbonGroup;

				return this.placeholderTool.Owner as RibbonGroup;
			}
		}

		internal object Owner
		{
			get
			{
				if ( this.isTool )
					return this.tool.OwnerInternal;

				return this.placeholderTool.Owner;
			}
		}

		/// <summary>
		/// For placeholders, the checks run in this order and the first match wins: menu, ribbon
		/// group, toolbar owner, application menu area, navigation menu. If none matches, the
		/// result falls back to OwningToolbar.Tools.
		/// </summary>
		internal ToolsCollectionBase ParentCollection
		{
			get
			{
				if ( this.isTool )
					return this.tool.ParentCollection;

				if ( this.placeholderTool.OwnerIsMenu )
					return this.placeholderTool.OwningMenu.Tools;

				if ( this.OwnerIsRibbonGroup )
					return this.OwningRibbonGroup.Tools;

				if ( this.Owner is UltraToolbarBase )
					return ((UltraToolbarBase)this.Owner).Tools;

				if ( this.OwnerIsApplicationMenuArea )
					return this.OwningApplicationMenuArea.Tools;

                if ( this.OwnerIsApplicationMenu2010NavigationMenu )
					return this.OwningApplicationMenu2010NavigationMenu.Tools;

				return this.placeholderTool.OwningToolbar.Tools;
			}
		}

		internal ToolBase Tool
		{
			get { return this.tool; }
		}

		internal Infragistics.Win.UIElement UIElement
		{
			get
			{
				if ( this.isTool )
					return this.tool.UIElement;
				else
					return this.placeholderTool.UIElement;
			}
		}

		#endregion Properties

		#region Methods

		#region Public Overrides

		/// <summary>
		/// For example, a wrapped tool gives "VirtualTool - Tool='…'" and a placeholder gives
		/// "VirtualTool - PlaceHolder='…'".
		/// </summary>
		public override string ToString()
		{
			if ( this.tool != null )
				return string.Format( "VirtualTool - Tool='{0}'", this.tool );
			else if ( this.placeholderTool != null )
				return string.Format( "VirtualTool - PlaceHolder='{0}'", this.placeholderTool );
			else
				return "VirtualTool";
		}
		#endregion Public Overrides
		
		#endregion Methods
	}
}
