using System;
using System.Collections.Generic;
using Infragistics.Shared;
using Infragistics.Win.IGControls;
using Infragistics.Win.UltraWinSpellChecker;
using System.Collections;

namespace Infragistics.Win.FormattedLinkLabel
{
	///<summary>
	/// A control that displays a list of menu items selectable by the user.
	///</summary>
	internal class EditContextMenu : IGContextMenu
	{
		internal EditContextMenu(FormattedLinkEditor editor)
		{
			if (null == editor)
				throw new ArgumentNullException();

			// The editor supplies both the allowed item flags and the live edit info; items are
			// built here from its ContextMenuItems, so later changes to that setting are not
			// reflected.
			this.editor = editor;

			CreateMenuItems();
		}

		internal static System.Drawing.Point NULL_POINT
		{
			get
			{
				return FormattedTextUtils.NullPoint;
			}
		}

		internal enum MenuItemTags
		{
			ChangeFont,
			ImageSettings,
			InsertImage,
			InsertLink,
			CreateLink,
			LinkSettings,
			ParagraphSettings,
			LineAlignment,
			LineAlignment_Left,
			LineAlignment_Center,
			LineAlignment_Right,
			LineAlignment_Justify,
			LineAlignment_Distributed
		}

		// The table's elements index is based on the '_'(underscore) as follows:
		//
		//		TABLE_RESOURCE_PREFX		- Prefix for menu items resource name. Prefix and Name are concatenated together
		//									  to form the resource name to use to retrieve the menu item's caption.
		//
		//		TABLE_RESOURCE_NAME			- Name suffix for menu items resource name. Prefix and Name are concatenated together
		//									  to form the resource name to use to retrieve the menu item's caption.
		//
		//		TABLE_HIDE_IF_NOT_APPLICABLE- Hint to decide whether to remove IGMenuItems when they are not applicable, or
		//									  whether to grey them. (true==remove it)
		//
		//		TABLE_TAG					- Tag to assign to menu item.
		//
		//		TABLE_MENU_ITEM_FLAG		- Flag used to decide whether to add a menu item based on what items were
		//									  specified by the user in the EmbeddableEditorBase::ContextMenuItems property.
		//
		//		TABLE_SUB_MENU_ITEMS		- Used to specify sub-menu items. If its null, it means that the menu item does not
		//									  have sub-menu items. If it contains tags of its sub-menu items, then they're
		//									  are added as children of this menu item.
		//
		//		TABLE_STEP					- These tables are scanned in steps of 6.
		//
		#pragma warning disable 414
		private const int TABLE_RESOURCE_PREFX = 0;
		#pragma warning restore 414
		private const int TABLE_RESOURCE_NAME = 1;
		private const int TABLE_HIDE_IF_NOT_APPLICABLE = 2;
		private const int TABLE_TAG = 3;
		#pragma warning disable 414
		private const int TABLE_MENU_ITEM_FLAG = 4;
		#pragma warning restore 414
		private const int TABLE_SUB_MENU_ITEMS = 5;
		/// <summary>
		/// Each table row is six slots wide, so every index read is the row start plus one of the
		/// offsets above; adding a column means raising this step and widening every row.
		/// </summary>
		private const int TABLE_STEP = 6;

		// The last entry is the TABLE_SUBMENUS_SEPARATOR_TAG. This is a guard for the scanning methods to break out of
		// scanning at this point in the table. We don't scan for our primary menu items since these don't contain sub-menu
		// items.
		private object TABLE_SUBMENUS_SEPARATOR_TAG = new object();

		private const string SEPARATOR = "-";
		private FormattedLinkEditor editor;

		/// <summary>
		/// Contains menu item information that is used when displaying the EditContextMenu.
		/// The index for iterating through this list is incremented using the TABLE_STEP constant.
		/// The following list describes what each index value means.
		///		TABLE_RESOURCE_PREFX:			(string) Prefix for name of resource to retrieve menu caption from in the Reources Manager.
		///		TABLE_RESOURCE_NAME:			(string) Suffix for name of resource to retrieve menu caption from in the Reources Manager (concatenated together with prefix)
		///		TABLE_HIDE_IF_NOT_APPLICABLE:	(bool) Flag used to decide to hide a menu item if it is not applicable in the current circumstances.
		///		TABLE_TAG:						(object) Value to assign to the Tag property of the menu Item (used later when doing actions associated with a menu item click).
		///		TABLE_MENU_ITEM_FLAG:			(FormattedTextMenuItems) Used when deciding which items to display (based on the 'ContextMenuItems' property).
		///		TABLE_SUB_MENU_ITEMS:			(MenuItemTags[]) These menu items are sub menu items of this menu item.
		///		TABLE_STEP:						Index incremented to go through list elements.
		///</summary>
		private object[] menuItemsTable = null;

        /// <summary>
        /// The point used for the last menu drop location.
        /// </summary>
        private System.Drawing.Point lastMenuDropLocation = System.Drawing.Point.Empty;

		/// <summary>
		/// Returns a list of menu items used for creating the context menu. See definition
		/// of 'menuItemsTable' for a description of the contents.
		///</summary>
		private object[] MenuItemsTable
		{
			get
			{
						if (null != this.menuItemsTable)
								return this.menuItemsTable;

						// The table is built once and cached. Rows before the guard row are the
						// top-level items in display order; rows after it are reachable only as
						// sub-menu children listed in a parent's last column.
						this.menuItemsTable = new object[] 
						  { 
								null, "Cut", false, FormattedLinkEditorAction.Cut, FormattedTextMenuItems.Cut, null,
								null, "Copy", false, FormattedLinkEditorAction.Copy, FormattedTextMenuItems.Copy, null,
								null, "Paste", false, FormattedLinkEditorAction.Paste, FormattedTextMenuItems.Paste, null,
								null, "Delete", true,  FormattedLinkEditorAction.Delete, FormattedTextMenuItems.Delete, null,
								null, "-", true, "-", FormattedTextMenuItems.None, null,
								null, "SelectAll", true, FormattedLinkEditorAction.SelectAll, FormattedTextMenuItems.SelectAll, null,
								null, "-", true, "-", FormattedTextMenuItems.None, null,
								null, "Undo", false, FormattedLinkEditorAction.Undo, FormattedTextMenuItems.Undo, null,
								null, "Redo", false, FormattedLinkEditorAction.Redo, FormattedTextMenuItems.Redo, null,
								null, "-", true, "-", FormattedTextMenuItems.None, null,
								null, "Bold", true, FormattedLinkEditorAction.ToggleBold, FormattedTextMenuItems.Bold, null,
								null, "Italics", true, FormattedLinkEditorAction.ToggleItalics, FormattedTextMenuItems.Italics, null,
								null, "Underline", true, FormattedLinkEditorAction.ToggleUnderline, FormattedTextMenuItems.Underline, null,
								null, "Strikeout", true, FormattedLinkEditorAction.ToggleStrikeout, FormattedTextMenuItems.Strikeout, null,
								null, "Subscript", true, FormattedLinkEditorAction.ToggleSubscript, FormattedTextMenuItems.Subscript, null,
								null, "Superscript", true, FormattedLinkEditorAction.ToggleSuperscript, FormattedTextMenuItems.Superscript, null,
								null, "-", true, "-", FormattedTextMenuItems.None, null,
								null, "ChangeFont", true, MenuItemTags.ChangeFont, FormattedTextMenuItems.Font, null,
								null, "InsertImage", true, MenuItemTags.InsertImage, FormattedTextMenuItems.Image, null,
								null, "ImageSettings", true, MenuItemTags.ImageSettings, FormattedTextMenuItems.Image, null,
								null, "InsertLink", true, MenuItemTags.InsertLink, FormattedTextMenuItems.Link, null,
								null, "LinkSettings", true, MenuItemTags.LinkSettings, FormattedTextMenuItems.Link, null,
								null, "CreateLink", true, MenuItemTags.CreateLink, FormattedTextMenuItems.Link, null,
								null, "LineAlignment", true, MenuItemTags.LineAlignment, FormattedTextMenuItems.LineAlignment,	new object[] {
																																MenuItemTags.LineAlignment_Left, 
																																MenuItemTags.LineAlignment_Center, 
																																MenuItemTags.LineAlignment_Right, 
																																MenuItemTags.LineAlignment_Justify,
																								                                MenuItemTags.LineAlignment_Distributed }, 
								null, "ParagraphSettings", true, MenuItemTags.ParagraphSettings, FormattedTextMenuItems.Paragraph, null,
								
								null, null, null, TABLE_SUBMENUS_SEPARATOR_TAG, null, null,

								"LineAlignment_", "Left", true, MenuItemTags.LineAlignment_Left, FormattedTextMenuItems.None, null,
								"LineAlignment_", "Center", true, MenuItemTags.LineAlignment_Center, FormattedTextMenuItems.None, null,
								"LineAlignment_", "Right", true, MenuItemTags.LineAlignment_Right, FormattedTextMenuItems.None, null,
								"LineAlignment_", "Justify", true, MenuItemTags.LineAlignment_Justify, FormattedTextMenuItems.None, null,
								"LineAlignment_", "Distributed", true, MenuItemTags.LineAlignment_Distributed, FormattedTextMenuItems.None, null
						  };

						  return this.menuItemsTable;
			} // Getter
		} // MenuItemsTable

		/// <summary>
		/// Create the menu Items (context menu assumed empty of children)
		///</summary>
		private void CreateMenuItems()
		{
			this.MenuItems.Clear();

			// Passing null builds only the top-level rows; the alignment entries are built through
			// the LineAlignment row's sub-menu list.
			IGMenuItem[] menusItems = this.CreateMenuItems(null);
			if (null != menusItems)
				this.MenuItems.AddRange(menusItems);
		}

		/// <summary>
		/// Create the menu items in the passed in list of tags. The menu tags are specified in the table below.
		/// Passing null in as the "matchTags" parameter will create all of the top level (menu items that do not
		/// have sub menu items) menu items.
		///</summary>
		/// <param name="matchTags">List of menu item tags to iterate through in table. This list can contain sub menu item tags.</param>
		/// <returns>An array of IGMenuItems objects extracted from the specified tags.</returns>
		private IGMenuItem[] CreateMenuItems(object[] matchTags)
		{
			List<IGMenuItem> menuItems = new List<IGMenuItem>();
			bool addSeparatorIfNecessary = false;

			FormattedTextMenuItems allowedMenuItems = this.editor.ContextMenuItems;
			// Default expands to the clipboard, undo and select-all items only; text-style, dialog
			// and spell checker items must be requested explicitly through ContextMenuItems.
			if (FormattedTextMenuItems.Default == allowedMenuItems)
				allowedMenuItems = FormattedTextMenuItems.Cut | FormattedTextMenuItems.Copy | FormattedTextMenuItems.Paste
								   | FormattedTextMenuItems.Undo | FormattedTextMenuItems.Redo | FormattedTextMenuItems.SelectAll;

			object[] allMenuItems = this.MenuItemsTable;

			for (int i = 0; i < allMenuItems.Length; i += TABLE_STEP)
			{
				object tag = allMenuItems[i + TABLE_TAG];

				// When matching sub-menu tags, every row is still visited, including those after
				// the guard row, because sub-menu rows live only after it.
				if (null != matchTags && -1 == Array.IndexOf(matchTags, tag))
					continue;

				// The guard row's tag is a private object instance, so it is matched by reference
				// and can never equal any menu tag passed in.
				if (this.TABLE_SUBMENUS_SEPARATOR_TAG == tag)
				{
					// When we find TABLE_SUBMENUS_SEPARATOR_TAG, finish adding menu items. The menu items defined after this
					// are just for sub-menu items and we need to break out of the loop so they are not added as primary menu 
					// items.
					//
					if (null != matchTags)
						continue;
					else
						break;
				}


				// Get resource prefix from table
				//
				string menuItemNamePrefx = Parser.ToString(allMenuItems[i + TABLE_RESOURCE_PREFX]);

				// Get resource name from table
				//
				string menuItemName = Parser.ToString(allMenuItems[i + TABLE_RESOURCE_NAME]);

				// Get the formattedtext menu item setting
				//
				FormattedTextMenuItems menuItemFlag = (FormattedTextMenuItems)allMenuItems[i + TABLE_MENU_ITEM_FLAG];

				// Get sub menu items (if specified)
				//
				object[] subMenuItems = (object[])allMenuItems[i + TABLE_SUB_MENU_ITEMS];

				// If item is specified in the 'EmbeddableEditorBase.ContextMenuItems' property from the user, then add it
				//
				if (menuItemFlag != (allowedMenuItems & menuItemFlag))
					continue;

				// A separator is never added directly. It is remembered and only emitted in front
				// of the next real item, so the top and bottom of the list never start or end with
				// one, and several in a row collapse into one.
				if ("-" == menuItemName)
				{
					addSeparatorIfNecessary = true;
					continue;
				}

				menuItemName = "FormattedTextEditor_EditContextMenu_" + menuItemNamePrefx + menuItemName;
				string menuItemCaption = SR.GetString(menuItemName);
				// A missing or empty caption resource drops the item silently rather than showing
				// a blank entry, and a separator waiting in front of it stays pending for the next
				// item.
				if (null == menuItemCaption || 0 == menuItemCaption.Length)
					continue;

				IGMenuItem itemToAdd = new IGMenuItem(menuItemCaption, ContextMenuItemClickHandler);
				itemToAdd.Tag = tag;

				bool addItem = true;

				// Add child menu items if the array of children menu items specified
				//
				if (null != subMenuItems && subMenuItems.Length > 0)
				{
					IGMenuItem[] tempChildMenuItems = this.CreateMenuItems(subMenuItems);
					// If the parent menu item has child menu items specified, but the actual child menu item(s) do not
					// get created, then there is a problem, and we don't add the parent menu item in.
					//
					if (null != tempChildMenuItems && tempChildMenuItems.Length > 0)
					{
						itemToAdd.MenuItems.AddRange(tempChildMenuItems);
					}
					else
					{
						addItem = false;
					}
				}


				if (addItem)
				{
					if (addSeparatorIfNecessary)
					{
						menuItems.Add(CreateSeparatorMenuItem());
						addSeparatorIfNecessary = false;
					}
							
					menuItems.Add(itemToAdd);
				}
			}
			return menuItems.ToArray();
		} //CreateMenuItems

		/// <summary>
		/// Create a separator menu item.
		/// </summary>
		/// <returns>Reference to newly created IGMenuItem.</returns>
		private static IGMenuItem CreateSeparatorMenuItem()
		{
			IGMenuItem itemSep = new IGMenuItem(SEPARATOR);
			itemSep.Tag = SEPARATOR;
			return itemSep;
		}

		/// <summary>
		/// The click handler for the menu Items
		///</summary>
		private EventHandler ContextMenuItemClickHandler
		{
			get
			{
				if (this.contextMenuItemClickHandler == null)
					this.contextMenuItemClickHandler = new EventHandler(this.OnContextMenuItemClicked);

				return this.contextMenuItemClickHandler;
			}
		} //ContextMenuItemClickHandler
		private EventHandler contextMenuItemClickHandler;

		/// <summary>
		/// Performs the action of the specified menu item.
		/// </summary>
		/// <seealso cref="ProcessMenuItemClickHelper(object, bool, System.Drawing.Point)"/>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event arguments.</param>
		private void OnContextMenuItemClicked(object sender, EventArgs e)
		{
			object tag = (sender as IGMenuItem)?.Tag;
			// Separators share the click handler, so their "-" tag is ignored here.
			if (null != tag && !tag.Equals(SEPARATOR))
			{
				try
				{
					// pass in the last menu drop location
					//
					this.ProcessMenuItemClickHelper(tag, false, this.lastMenuDropLocation);
				}
				catch (Exception)
				{
				}
			}
		} // OnContextMenuItemClicked

		/// <summary>
		/// Adds menu items required for spell checker if necessary.
		/// </summary>
		/// <param name="location">The 'location' is a parameter passed in and retrieved from the UltraSpellChecker
		/// when checking for spelling errors on the editor.</param>
		private void AddSpellCheckerMenuItems(System.Drawing.Point location)
		{
			FormattedTextEditInfo editInfo = this.EditInfo;
			if (editInfo != null && editInfo.HasSpellCheckerTarget)
			{
				// All of the SpellCheckerItems bits must be allowed; allowing only some of them
				// adds none.
				if (FormattedTextMenuItems.SpellCheckerItems == (FormattedTextMenuItems.SpellCheckerItems & this.editor.ContextMenuItems))
				{
					// Add spell checking related context menu items.
					//
					IUltraSpellChecker spellChecker = editInfo.Owner.GetSpellChecker(editInfo.OwnerContext);
					if (null != spellChecker)
					{
						MenuItemDefinition[] spellMenuItems = spellChecker.GetContextMenuItemsAt(
									  FormattedTextUtils.GetSpellCheckerTarget(editInfo)
									, location);

						IGMenuItem[] menuItems = spellMenuItems != null ? MenuItemDefinition.CreateMenuItems(
										  spellMenuItems
										, this.ContextMenuItemClickHandler
										) : null;

						if (null != menuItems && menuItems.Length > 0)
						{
							// Spell checker suggestions are inserted at the top of the menu, ahead
							// of the built-in items, followed by one separator.
							int index = 0;

							foreach (IGMenuItem item in menuItems)
								this.MenuItems.Add(index++, item);

							this.MenuItems.Add(index++, CreateSeparatorMenuItem());
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes any menu items that were added by <see cref="AddSpellCheckerMenuItems"/> and disposes them.
		/// </summary>
		private void RemoveSpellcheckerMenuItems()
		{
			// The list is walked backwards so that removing an item does not shift the indices of
			// items still to be visited.
			for (int i = this.MenuItems.Count - 1; i >= 0; --i)
			{
				IGMenuItem item = (IGMenuItem)this.MenuItems[i];
				if (item.Tag is MenuItemDefinition)
				{
					this.MenuItems.RemoveAt(i);
					item.Dispose();
				}
			}

			// The separator that the spell checker items put after themselves is removed from the
			// top. So is any other leading separator, which is harmless because OnPopup would hide
			// it anyway.
			while (this.MenuItems.Count > 0)
			{
				IGMenuItem item = (IGMenuItem)this.MenuItems[0];
				if (false == IsSeparator(item.Tag))
					break;

				this.MenuItems.RemoveAt(0);
			}
		}

		/// <summary>
		/// Initializes the style of the menu.
		/// </summary>
		internal void InitializeStyle()
		{
			FormattedTextEditInfo editInfo = this.EditInfo;
			if (editInfo != null)
			{
				EmbeddableElementDisplayStyle displayStyle = editInfo.Owner.GetDisplayStyle(editInfo.OwnerContext);
				MenuStyle menuStyle = IGContextMenu.DisplayStyleToMenuStyle(displayStyle);
				this.Style = menuStyle;
			}
		}

		/// <summary>
		/// Called when the menu is about to be displayed.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected override void OnPopup(EventArgs e)
		{
			FormattedTextEditInfo editInfo = this.EditInfo;
			if (null == editInfo)
				return;

			// Initialize style each time in case appearance was changed.
			//
			InitializeStyle();

			// The mouse position is kept so that a later click acts on the node under the point
			// where the menu was dropped, not on where the mouse has since moved.
			System.Drawing.Point location = editInfo.FormattedTextElem.UIStateInfo.GetCurrMousePos();
			this.lastMenuDropLocation = location;

			// Add and remove the spell checker items as necessary.
			//
			this.RemoveSpellcheckerMenuItems();
			this.AddSpellCheckerMenuItems(location);

			System.Windows.Forms.MenuItem lastVisible = null;
			// Iterate thru the list of IGMenuItems and enable/disable as appropriate, or
			// alternatively remove them from list if they are not applicable.
			//
			foreach (object i in this.MenuItems)
			{
				IGMenuItem item = i as IGMenuItem;
				if (null != item)
				{
					bool showMenuItem = true;
					bool enableMenuItem = true;
					if (false == IsSeparator(item))
					{
						enableMenuItem = IsActionApplicable(item.Tag, location);
						if (false == enableMenuItem)
							showMenuItem = false == HideIfNotApplicable(item.Tag);
					}
					else
					{
						// A separator is shown only if a visible non-separator item comes before
						// it, which hides leading separators and collapses runs left by hidden
						// items.
						showMenuItem = null != lastVisible && false == IsSeparator(lastVisible);
					}

					item.Enabled = enableMenuItem;
					item.Visible = showMenuItem;

					if (showMenuItem)
						lastVisible = item;
				} // Menu Item
			} // Enum Menu Items

			// If we've found that we only have a separator as the last item, then hide it.
			//
			if (null != lastVisible && IsSeparator(lastVisible))
				lastVisible.Visible = false;

			base.OnPopup(e);
		} // OnPopup

		/// <summary>
		/// Returns a value indicating whether or not the specified value
		/// is the separator menu item. This could either be an IGMenuItem
		/// whose 'Tag' equals "-"; or the tag should equal "-"
		/// </summary>
		/// <param name="menuItemTag">The pass in value. This could be an IGMenuItem or the item's Tag property.</param>
		/// <returns>true if the pass in value is separator.</returns>
		private static bool IsSeparator(object menuItemTag)
		{
			object tag = menuItemTag;
			if (tag is IGMenuItem)
				tag = ((IGMenuItem)tag).Tag;

			return object.Equals(SEPARATOR, tag);
		}

		/// <summary>
		/// Returns the fully qualified name for a class in the Infragistics.Win.SupportDialogs.FormattedTextEditor
		/// namespace. This is used to dynamically retrieve the class definitions at runtime so that it is only
		/// loaded at runtime if one or more dialogs are used.
		///</summary>
		///<param name="className">The name of the class for which we are retrieving the fully qualified name.</param>
		///<returns>The fully qualified name.</returns>
		private static string FullyQualifiedClassName(string className)
		{
			const string COMPANY_NAMESPACE = "Infragistics.Win.SupportDialogs.FormattedTextEditor";
			// Dialog types are resolved by their assembly-qualified name at runtime, so the dialog
			// assembly is loaded only when a dialog is actually used, and it must match this
			// identity.
			const string SUPPORT_DIALOGS_ASSEMBLY = "Infragistics4.Win.SupportDialogs.v19.1, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

			// Format namespace of the specified class name to the following namespace format: "Infragistics.Win.SupportDialogs.FormattedTextEditor.<class_name>"
			// For example, a name like: "Infragistics.Win.SupportDialogs.FormattedTextEditor.FontDialog"
			string namespacedClassName = COMPANY_NAMESPACE + "." + className;

			// Combine the namespaced class name with the support dialogs assembly name.
			return System.Reflection.Assembly.CreateQualifiedName(SUPPORT_DIALOGS_ASSEMBLY, namespacedClassName);
		} // FullyQualifiedClassName (Utility fcn.)

		///<summary>Creates the specified dialog if it is indeed a dialog class.</summary>
		///<param name="dialogClassName">The name of the dialog class to instantiate.</param>
		///<param name="onlyCheckForExistence">Flag specifying whether the dialog class is just checked for existence.</param>
		///<param name="dlg">The dialog class instance. If onlyCheckForExistence is true, this will always be null.</param>
		///<returns>Returns true if the dialog class was created successfully or if onlyCheckForExistence was true and the dialog class exists.</returns>
		private static bool CreateDialogHelper(string dialogClassName, bool onlyCheckForExistence, out ISupportDialog dlg)
		{
			dlg = null;

			if (null == dialogClassName || 0 == dialogClassName.Length)
				return false;

			// Create class type based on specified name
			//
			Type dlgType = Type.GetType(FullyQualifiedClassName(dialogClassName));

			// Create dialog instance
			//
			if (null == dlgType || false == FormattedTextUtils.IsObjectOfType(dlgType, typeof(ISupportDialog)))
				return false;

			if (onlyCheckForExistence)
				return true;

			dlg = Activator.CreateInstance(dlgType) as ISupportDialog;

			return null != dlg;
		} // CreateDialogHelper (Utility function.)

		/// <summary>
		/// Used to perform the action associated with the specified menuItemTag.
		/// </summary>
		/// <param name="menuItemTag">The menu item's tag used to determine what action to perform.</param>
		/// <param name="justCheckIfActionCanBePerformed">Indicates whether to just check if action can be performed.
		/// Setting this to true will just return whether the action is applicable in the current situation.</param>
		/// <param name="menuDropLocation">The last location of the menu drop.</param>
		/// <returns>Returns true it action was performed successfully (if justCheckIfActionCanBePerformed is true, then it just returns true if the action is applicable).</returns>
#pragma warning disable 618
		internal bool ProcessMenuItemClickHelper(object menuItemTag, bool justCheckIfActionCanBePerformed, System.Drawing.Point menuDropLocation)
		{
			FormattedTextEditInfo editInfo = this.EditInfo;
			if (null == editInfo)
				return false;

			bool ret = false;
			// Only a real action opens an undo group; a pure applicability check must not record
			// anything.
			bool isOperationAtomic = false == justCheckIfActionCanBePerformed;
			editInfo.BeginAtomicOperation(isOperationAtomic);
			try
			{
				ret = ProcessMenuItemClickHelperHelper(editInfo, menuItemTag, justCheckIfActionCanBePerformed, menuDropLocation);
			}
			finally
			{
				// The group is committed only when the action was really performed and succeeded;
				// otherwise it is ended without committing, including when an exception escapes.
				editInfo.EndAtomicOperation(isOperationAtomic && ret);
			}

			return ret;
		}
#pragma warning restore 618

		/// <summary>
		/// Does the actual work of <see cref="ProcessMenuItemClickHelper"/>, which brackets
		/// this call in an atomic group.
		/// </summary>
		private bool ProcessMenuItemClickHelperHelper(FormattedTextEditInfo editInfo, object menuItemTag, bool justCheckIfActionCanBePerformed, System.Drawing.Point menuDropLocation)
		{
			// We can perform spell checker actions whether or not the editor is readonly.
			//
			if (menuItemTag is MenuItemDefinition)
			{
				// Spell checker items are refused in read-only mode; with a read-only editor they
				// are greyed or hidden.
				if (editInfo.ReadOnly)
					return false;

				if (!justCheckIfActionCanBePerformed)
					((MenuItemDefinition)menuItemTag).OnClick();

				return true;
			}

			// The formatted link editor action can be handled without specialized code.
			// For this reason the actions were made internally public so we treat them
			// like we do our own MenuItemTags enums.
			//
			if (menuItemTag is FormattedLinkEditorAction)
			{
				FormattedLinkEditorAction action = (FormattedLinkEditorAction)menuItemTag;

				// Clipboard, undo and style toggles are delegated wholly to the edit info, which
				// decides whether they apply.
				if (!editInfo.CanPerformAction(action, false, false, true))
					return false;

				return justCheckIfActionCanBePerformed ? true : editInfo.PerformAction(action);
			}

			// Make sure that the value we got was an object of type MenuItemTags.
			//
			if (false == (menuItemTag is MenuItemTags))
				return false;

			// The rest of the items do not work reliably when the editor is in read-only mode,
			// so we short-circuit processing if the editor is readonly.
			//
			if (editInfo.ReadOnly)
				return false;

			// Get information about the context of the menu item click
			//
			MenuItemTags menuItemTagEnum = (MenuItemTags)menuItemTag;

			NodeBlock blockNodeToMatch = null;
			NodeImage imageNodeToUpdate = null;
			NodeAnchor anchorNodeToMatch = null;
			NodeHR hrNodeToMatch = null;
			// With a real drop point the target nodes are taken from what lies under that point;
			// without one, as when invoked from outside the menu, they are derived from the
			// current selection.
			if (NULL_POINT != menuDropLocation)
			{
				// Check against block elem where menu drop took place.
				//
				blockNodeToMatch = editInfo.GetNodeFromPoint(menuDropLocation, typeof(NodeBlock)) as NodeBlock;

				// Only get the image from the location that the menu was dropped, since even if
				// the user has multiple IMG nodes selected, we still operate on the node where the menu
				// was dropped.
				//
				imageNodeToUpdate = editInfo.GetNodeFromPoint(menuDropLocation, typeof(NodeImage)) as NodeImage;

				// Only get the anchor from the location that the menu was dropped, since they could have
				// a selection that spans multiple nodes.
				//
				anchorNodeToMatch = editInfo.GetNodeFromPoint(menuDropLocation, typeof(NodeAnchor)) as NodeAnchor;

				// Only get the HR from the location that the menu was dropped, since they could have
				// a selection that spans multiple nodes.
				//
				hrNodeToMatch = editInfo.GetNodeFromPoint(menuDropLocation, typeof(NodeHR)) as NodeHR;
			}
			else
			{
				// Without a drop point nothing is processed unless values can be inserted, even
				// for items such as LinkSettings that only modify an existing node.
				if (false == editInfo.CanInsertValues)
					return false;

				// Get any selected nodes and find common ancestor
				//
				IEnumerable<NodeBase> selectedNodes = editInfo.GetSelectedNodes(true);
				if (null != selectedNodes)
				{
					// Formatting-only nodes are skipped so that the common ancestor reflects the
					// content that is really selected.
					selectedNodes = System.Linq.Enumerable.Where(selectedNodes, t => t.IsFormattingNode == false);
				}

				NodeBase ancestorNode = null != selectedNodes ? NodeBase.GetCommonAncestor(selectedNodes) : null;

				if (null != ancestorNode)
				{
					blockNodeToMatch = ancestorNode.BlockNode;
					anchorNodeToMatch = ancestorNode.GetAncestor(typeof(NodeAnchor)) as NodeAnchor;
					// An image or rule node is picked only when it is the one and only selected
					// node; otherwise these stay null.
					imageNodeToUpdate = FormattedTextUtils.GetFirstAndOnlyFirstItem(selectedNodes) as NodeImage;
					hrNodeToMatch = FormattedTextUtils.GetFirstAndOnlyFirstItem(selectedNodes) as NodeHR;
				}
			}


			bool hasSelection = editInfo.HasSelection;
			bool selectionHasTextContent = editInfo.DoesSelectionHaveContentOfType(FormattedTextEditInfo.ContentType.Text);

			StyleInfo currentStyle = editInfo.GetCurrentStyle();

			// Create dialog only if menu item was clicked (to prevent show of dialog when just
			// checking if the menu item should be displayed).
			//
			System.Windows.Forms.Form dialogZParent = null;
			// The owner form is looked up only for a real click, since a check never shows a
			// dialog.
			if (false == justCheckIfActionCanBePerformed && null != this.SourceControl)
				dialogZParent = this.SourceControl.FindForm();


			switch (menuItemTagEnum)
			{
				case MenuItemTags.ChangeFont :
				{
					if (false == selectionHasTextContent)
						return false;

					// Create font dialog
					//
					ISupportDialog dlg;
					// In check mode this only confirms that the dialog type can be loaded; no
					// instance is created.
					bool result = CreateDialogHelper("FontDialog"
						, justCheckIfActionCanBePerformed
						, out dlg);

					if (justCheckIfActionCanBePerformed)
						return result;

					if (result && null != dlg)
					{
						// Init dialog
						//
						System.Collections.Hashtable dialogParams = new System.Collections.Hashtable();
						dialogParams.Add(ISupportDialog.ParameterNames.SourceEditor, this.editor);
						dialogParams.Add(ISupportDialog.ParameterNames.Style, currentStyle);
						dialogParams.Add(ISupportDialog.ParameterNames.PreviewVisible, false);
						dlg.Initialize(dialogParams, null);

						// Display dialog, and apply changes if user 'ok's' it.
						//
						System.Windows.Forms.DialogResult dr = dlg.ShowDialog(dialogZParent);
						if (System.Windows.Forms.DialogResult.OK == dr)
						{
							dialogParams = dlg.Result;
							dlg.Dispose();
							// A result without a boolean Modified entry is treated as modified, so
							// the changes are applied.
							if (false == (dialogParams[ISupportDialog.ParameterNames.Modified] is bool) 
								|| (bool)dialogParams[ISupportDialog.ParameterNames.Modified])
							{
								// The font action reports success only when a style was applied or
								// attributes were cleared.
								result = false;
								if (null != dialogParams[ISupportDialog.ParameterNames.Style])
								{
									StyleInfo info = StyleInfo.Parse(dialogParams[ISupportDialog.ParameterNames.Style].ToString());
									editInfo.ApplyStyle(info.ToString(), false);
									result = true;
								}

								string[] styleAttributesToClear = dialogParams[ISupportDialog.ParameterNames.ClearStyleAttributes] as string[];
								if (null != styleAttributesToClear && styleAttributesToClear.Length > 0)
								{
									editInfo.ClearStyleAttributes(styleAttributesToClear);
									result = true;
								}

								return result;
							}
						} // if (DialogResult.OK == dlg.ShowDialog(dialogZParent)) // Display dialog

					} // Result && Dlg
				}
				break;
				case MenuItemTags.ImageSettings :
				{
					// We should know which image to modify.
					//
					if (null == imageNodeToUpdate)
						return false;

					// Create image dialog
					//
					ISupportDialog dlg;
					bool result = CreateDialogHelper("ImageDialog"
						, justCheckIfActionCanBePerformed
						, out dlg);

					if (justCheckIfActionCanBePerformed)
						return result;

					if (result && null != dlg)
					{
						// Init dialog
						//
						System.Collections.Hashtable dialogParams = new System.Collections.Hashtable();
						dialogParams.Add(ISupportDialog.ParameterNames.SourceEditor, this.editor);
						dialogParams.Add(ISupportDialog.ParameterNames.URL, imageNodeToUpdate.ImageURI);
						dialogParams.Add(ISupportDialog.ParameterNames.Image, imageNodeToUpdate.Image);
						dialogParams.Add(ISupportDialog.ParameterNames.Embedded, imageNodeToUpdate.ImageEmbedded);
						dialogParams.Add(ISupportDialog.ParameterNames.Style, imageNodeToUpdate.Style.Clone());
						dialogParams.Add(ISupportDialog.ParameterNames.PreviewVisible, true);
						dialogParams.Add(ISupportDialog.ParameterNames.AdvancedSettingsVisible, true);
						dialogParams.Add(ISupportDialog.ParameterNames.ToolTipText, imageNodeToUpdate.Title);
						dlg.Initialize(dialogParams, null);

						// Display dialog, and apply changes if user 'ok's' it.
						//
						System.Windows.Forms.DialogResult dr = dlg.ShowDialog(dialogZParent);
						if (System.Windows.Forms.DialogResult.OK == dr)
						{
							dialogParams = dlg.Result;
							dlg.Dispose();
							if (false == (dialogParams[ISupportDialog.ParameterNames.Modified] is bool) 
								|| (bool)dialogParams[ISupportDialog.ParameterNames.Modified])
							{
								imageNodeToUpdate.ImageURI = dialogParams[ISupportDialog.ParameterNames.URL] as string;
								imageNodeToUpdate.Title = dialogParams[ISupportDialog.ParameterNames.ToolTipText] as string;
								// A missing or non-boolean Embedded entry counts as not embedded,
								// and the image object is then left unchanged.
								imageNodeToUpdate.ImageEmbedded = dialogParams[ISupportDialog.ParameterNames.Embedded] is bool ? (bool)dialogParams[ISupportDialog.ParameterNames.Embedded] : false;
								if (imageNodeToUpdate.ImageEmbedded)
								{
									imageNodeToUpdate.Image = dialogParams[ISupportDialog.ParameterNames.Image] as System.Drawing.Image;
								}

								if (null != dialogParams[ISupportDialog.ParameterNames.Style])
									imageNodeToUpdate.Style = StyleInfo.Parse(dialogParams[ISupportDialog.ParameterNames.Style].ToString());

								editInfo.DirtyElem(false, true);

								editInfo.ScrollNodeIntoView(imageNodeToUpdate, false);

								return true;
							}
						} // if (DialogResult.OK == dlg.ShowDialog(dialogZParent)) // Display dialog

					} // Result && Dlg
				}
				break;
				case MenuItemTags.InsertImage :
				{
					if (justCheckIfActionCanBePerformed)
					{
						// If we are over an existing image, anchor, or hr,
						// then don't allow the insertion of a new image.
						//
						if (null != imageNodeToUpdate || null != anchorNodeToMatch || null != hrNodeToMatch || hasSelection)
							return false;
					}

					// Create image dialog
					//
					ISupportDialog dlg;
					bool result = CreateDialogHelper("ImageDialog"
						, justCheckIfActionCanBePerformed
						, out dlg);

					if (justCheckIfActionCanBePerformed)
						return result;

					if (result && null != dlg)
					{
						// Init dialog
						//
						System.Collections.Hashtable dialogParams = new System.Collections.Hashtable();
						dialogParams.Add(ISupportDialog.ParameterNames.SourceEditor, this.editor);
						dialogParams.Add(ISupportDialog.ParameterNames.PreviewVisible, true);
						dialogParams.Add(ISupportDialog.ParameterNames.AdvancedSettingsVisible, true);
						dlg.Initialize(dialogParams, null);

						// Display dialog, and apply changes if user 'ok's' it.
						//
						System.Windows.Forms.DialogResult dr = dlg.ShowDialog(dialogZParent);
						if (System.Windows.Forms.DialogResult.OK == dr)
						{
							dialogParams = dlg.Result;
							dlg.Dispose();
							if (false == (dialogParams[ISupportDialog.ParameterNames.Modified] is bool) 
								|| (bool)dialogParams[ISupportDialog.ParameterNames.Modified])
							{
								string newImageToInsert = dialogParams[ISupportDialog.ParameterNames.ImageTag] as string;
								if (null != newImageToInsert && newImageToInsert.Length > 0)
								{
									// The dialog returns markup for the image tag, which is parsed
									// into a node before insertion; markup that does not parse to
									// an image inserts nothing.
									imageNodeToUpdate = FormattedTextUtils.ParseToNode(newImageToInsert) as NodeImage;
									if (null != imageNodeToUpdate)
									{
										if (dialogParams[ISupportDialog.ParameterNames.Embedded] is bool 
											&& (bool)dialogParams[ISupportDialog.ParameterNames.Embedded])
										{
											imageNodeToUpdate.ImageEmbedded = true;
										}

										editInfo.InsertValue(imageNodeToUpdate, true);

										return true;
									}
								} // if (null != newImageToInsert && 0 != newImageToInsert.Length) // Caller updated 'ImageTag'
							} // if (DialogResult.OK == dlg.ShowDialog(dialogZParent)) // Display dialog
						} // Result && Dlg
					} // if (result && null != dlg)
				}
				break;
				case MenuItemTags.InsertLink :
				{
					if (justCheckIfActionCanBePerformed)
					{
						// If we are over an existing image, anchor, or hr,
						// then don't allow the insertion of a new anchor.
						//
						if (null != imageNodeToUpdate || null != anchorNodeToMatch || null != hrNodeToMatch || hasSelection)
							return false;
					}

					// Create hyperlink dialog
					//
					ISupportDialog dlg;
					bool result = CreateDialogHelper("HyperLinkDialog"
						, justCheckIfActionCanBePerformed
						, out dlg);

					if (justCheckIfActionCanBePerformed)
						return result;

					if (result && null != dlg)
					{
						// Init dialog
						//
						System.Collections.Hashtable dialogParams = new System.Collections.Hashtable();
						dialogParams.Add(ISupportDialog.ParameterNames.SourceEditor, this.editor);
						dialogParams.Add(ISupportDialog.ParameterNames.PreviewVisible, false);
						dlg.Initialize(dialogParams, null);

						// Display dialog, and apply changes if user 'ok's' it.
						//
						System.Windows.Forms.DialogResult dr = dlg.ShowDialog(dialogZParent);
						if (System.Windows.Forms.DialogResult.OK == dr)
						{
							dialogParams = dlg.Result;
							dlg.Dispose();
							if (false == (dialogParams[ISupportDialog.ParameterNames.Modified] is bool) 
								|| (bool)dialogParams[ISupportDialog.ParameterNames.Modified])
							{
								string newLinkToInsert = dialogParams[ISupportDialog.ParameterNames.AnchorTag] as string;
								if (null != newLinkToInsert && newLinkToInsert.Length > 0)
								{
									// Unlike the image case, the link markup is inserted as a
									// string and parsed by the edit info.
									editInfo.InsertValue(newLinkToInsert);
									return true;
								} // if Caller updated 'anchorTag'
							} // if (DialogResult.OK == dlg.ShowDialog(dialogZParent)) // Display dialog
						} // Result && Dlg
					} // if (result && null != dlg)
				}
				break;

				case MenuItemTags.CreateLink:
				{
					// Make sure there is a selection
					//
					if (false == hasSelection || false == editInfo.CanMakeSelectionIntoLink())
						return false;

					// Create hyperlink dialog
					//
					ISupportDialog dlg;
					bool result = CreateDialogHelper("HyperLinkDialog"
						, justCheckIfActionCanBePerformed
						, out dlg);

					if (justCheckIfActionCanBePerformed)
						return result;

					if (result && null != dlg)
					{
						// Init dialog
						//
						System.Collections.Hashtable dialogParams = new System.Collections.Hashtable();
						dialogParams.Add(ISupportDialog.ParameterNames.SourceEditor, this.editor);
						dialogParams.Add(ISupportDialog.ParameterNames.DisplayTextVisible, false);
						dialogParams.Add(ISupportDialog.ParameterNames.PreviewVisible, false);
						dlg.Initialize(dialogParams, null);

						// Display dialog, and apply changes if user 'ok's' it.
						//
						System.Windows.Forms.DialogResult dr = dlg.ShowDialog(dialogZParent);
						if (System.Windows.Forms.DialogResult.OK == dr)
						{
							dialogParams = dlg.Result;
							dlg.Dispose();
							if (false == (dialogParams[ISupportDialog.ParameterNames.Modified] is bool) 
								|| (bool)dialogParams[ISupportDialog.ParameterNames.Modified])
							{
								string newLinkTag = dialogParams[ISupportDialog.ParameterNames.AnchorTag] as string;
								if (null != newLinkTag && newLinkTag.Length > 0)
								{
									return editInfo.MakeSelectionIntoLink(newLinkTag);
								} // if Caller updated 'anchorTag'
							} // if (DialogResult.OK == dlg.ShowDialog(dialogZParent)) // Display dialog
						} // Result && Dlg
					} // if (result && null != dlg)
				}
				break;

				case MenuItemTags.LinkSettings:
				{
					// We should know which anchor to modify.
					//
					if (null == anchorNodeToMatch)
						return false;

					// Create hyperlink dialog
					//
					ISupportDialog dlg;
					bool result = CreateDialogHelper("HyperLinkDialog"
						, justCheckIfActionCanBePerformed
						, out dlg);

					if (justCheckIfActionCanBePerformed)
						return result;

					if (result && null != dlg)
					{
						// Init dialog
						//
						System.Collections.Hashtable dialogParams = new System.Collections.Hashtable();
						dialogParams.Add(ISupportDialog.ParameterNames.SourceEditor, this.editor);
						dialogParams.Add(ISupportDialog.ParameterNames.PreviewVisible, false);

                        // Use strongly typed NodeAnchor properties instead of retrieving 
                        // properties from the generic table.
                        // 
                        dialogParams.Add(ISupportDialog.ParameterNames.URL, anchorNodeToMatch.HRef);

                        dialogParams.Add(ISupportDialog.ParameterNames.ToolTipText, anchorNodeToMatch.Title);

                        // The original text is kept so the link's children are rebuilt only when
                        // the user actually changed the display text.
                        string propertyValue = anchorNodeToMatch.GetText(true);
                        dialogParams.Add(ISupportDialog.ParameterNames.DisplayText, propertyValue);
						dlg.Initialize(dialogParams, null);

						// Display dialog, and apply changes if user 'ok's' it.
						//
						System.Windows.Forms.DialogResult dr = dlg.ShowDialog(dialogZParent);
						if (System.Windows.Forms.DialogResult.OK == dr)
						{
							dialogParams = dlg.Result;
							dlg.Dispose();
							if (false == (dialogParams[ISupportDialog.ParameterNames.Modified] is bool) 
								|| (bool)dialogParams[ISupportDialog.ParameterNames.Modified])
							{
                                // Use strongly typed NodeAnchor properties instead of setting the 
                                // properties in the generic table.
                                // 
								anchorNodeToMatch.HRef = dialogParams[ISupportDialog.ParameterNames.URL] as string;
								anchorNodeToMatch.Title = dialogParams[ISupportDialog.ParameterNames.ToolTipText] as string;

								object displayText = dialogParams[ISupportDialog.ParameterNames.DisplayText];
								if (!object.Equals(displayText, propertyValue))
								{
									string newDisplayText = displayText as string;
									if (null != newDisplayText)
										newDisplayText = newDisplayText.Trim();

									// A blank display text falls back to the URL, so the link
									// never ends up with no visible text.
									if (null == newDisplayText || 0 == newDisplayText.Length)
										newDisplayText = anchorNodeToMatch.HRef;

									anchorNodeToMatch.ClearChildNodes();
									anchorNodeToMatch.AddChildNode(new NodeText(newDisplayText));

									editInfo.DirtyElem(true);
								}

								return true;
							}
						} // if (DialogResult.OK == dlg.ShowDialog(dialogZParent))
					} // Result && Dlg
				}
				break;

				case MenuItemTags.ParagraphSettings :
				{
					// We should know which block to modify.
					//
					if (null == blockNodeToMatch)
						return false;

					// Create paragraph dialog
					//
					ISupportDialog dlg;
					bool result = CreateDialogHelper("ParagraphDialog"
						, justCheckIfActionCanBePerformed
						, out dlg);

					if (justCheckIfActionCanBePerformed)
						return result;

					if (result && null != dlg)
					{
						// Init dialog
						//
						System.Collections.Hashtable dialogParams = new System.Collections.Hashtable();
						dialogParams.Add(ISupportDialog.ParameterNames.SourceEditor, this.editor);
						dialogParams.Add(ISupportDialog.ParameterNames.Style, blockNodeToMatch.Style.Clone());
						dialogParams.Add(ISupportDialog.ParameterNames.WrapText, blockNodeToMatch.WrapText);
						dialogParams.Add(ISupportDialog.ParameterNames.AdvancedSettingsVisible, true);
						dlg.Initialize(dialogParams, null);

						// Display dialog, and apply changes if user 'ok's' it.
						//
						System.Windows.Forms.DialogResult dr = dlg.ShowDialog(dialogZParent);
						if (System.Windows.Forms.DialogResult.OK == dr)
						{
							dialogParams = dlg.Result;
							dlg.Dispose();
							if (false == (dialogParams[ISupportDialog.ParameterNames.Modified] is bool) 
								|| (bool)dialogParams[ISupportDialog.ParameterNames.Modified])
							{
								if (null != dialogParams[ISupportDialog.ParameterNames.Style])
									blockNodeToMatch.Style = StyleInfo.Parse(dialogParams[ISupportDialog.ParameterNames.Style].ToString());

								// This cast throws when the dialog returns no WrapText value; a
								// real click then fails quietly because the click handler swallows
								// the exception.
								blockNodeToMatch.WrapText = (Infragistics.Win.DefaultableBoolean)dialogParams[ISupportDialog.ParameterNames.WrapText];

								editInfo.DirtyElem(false, true);

								return true;
							}
						} // if (DialogResult.OK == dlg.ShowDialog(dialogZParent)) // Display dialog
					} // Result && Dlg
				}
				break;
				case MenuItemTags.LineAlignment :
				case MenuItemTags.LineAlignment_Left :
				case MenuItemTags.LineAlignment_Center :
				case MenuItemTags.LineAlignment_Right :
				case MenuItemTags.LineAlignment_Justify :
				case MenuItemTags.LineAlignment_Distributed :
				{
					if (justCheckIfActionCanBePerformed)
					{
						// 'LineAlignment' are for text lines only. So, Images, Anchor, and other elements
						// This assumes that selection encompasses all alphanumeric text.
						//
						if (null != imageNodeToUpdate || null != anchorNodeToMatch || null != hrNodeToMatch)
							return false;
					}

					// Return true if just checking is action can be performed
					//
					if (justCheckIfActionCanBePerformed)
						return true;

					string newTextAlignSetting;
					switch (menuItemTagEnum)
					{
						case MenuItemTags.LineAlignment_Left:			newTextAlignSetting = "left"; break;
						case MenuItemTags.LineAlignment_Center:			newTextAlignSetting = "center"; break;
						case MenuItemTags.LineAlignment_Right:			newTextAlignSetting = "right"; break;
						case MenuItemTags.LineAlignment_Justify:		newTextAlignSetting = "justify"; break;
						case MenuItemTags.LineAlignment_Distributed:	newTextAlignSetting = "distributed"; break;
						// The LineAlignment parent itself falls through to left, though it
						// normally acts only as a sub-menu holder.
						default:										newTextAlignSetting = "left"; break;
					}

					// If nothing is selected, then text-align will be applied to the current parameter
					//
					// Apply as document (instead of in-line) style mods because the user obviously is trying to set something
					// for the whole line (and particularly because in-line styles are removed when an empty node is created).
					//
					editInfo.ApplyStyle("text-align:" + newTextAlignSetting, true);

					return true;
				}
				
				default:
				break;
			} // switch

			// Assume nothing was done
			//
			return false;
		} // ProcessMenuItemClickHelperHelper

		/// <summary>
		/// Returns a value indicating whether the action specified by the menu item 
		/// can be performed in the current situation.
		/// </summary>
		/// <param name="menuItemTag">The current menu item's tag.</param>
		/// <param name="menuDropLocation">The last location of the menu drop.</param>
		/// <returns>Returns true if the action can be performed.</returns>
		private bool IsActionApplicable(object menuItemTag, System.Drawing.Point menuDropLocation)
		{
			try
			{
				// An exception during the check counts as not applicable rather than breaking the
				// popup.
				return this.ProcessMenuItemClickHelper(menuItemTag, true, menuDropLocation);
			}
			catch (Exception)
			{
				return false;
			}
		} // IsActionApplicable

		/// <summary>
		/// Returns the current FormattedTextEditInfo instance, or null if no edit operation is
		/// in progress.
		/// </summary>
		private FormattedTextEditInfo EditInfo { get { return this.editor.EditInfo; } }

		/// <summary>
		/// Returns a flag that indicates whether a menu item should be displayed based on whether it is applicable in
		/// the current situation.
		/// </summary>
		/// <param name="menuItemTag">The menu item's tag used to determine what action to perform.</param>
		/// <returns>Returns true if menu item should be hidden if it is not applicable.</returns>
		private bool HideIfNotApplicable(object menuItemTag)
		{
			// This linear scan stops at the first row whose tag matches, so a tag used in two rows
			// takes its hide flag from the earlier row.
			object[] allMenuItems = this.MenuItemsTable;
			for (int i = 0; i < allMenuItems.Length; i += TABLE_STEP)
			{
				if (object.Equals(menuItemTag, allMenuItems[i + TABLE_TAG]))
					return (bool)allMenuItems[i + TABLE_HIDE_IF_NOT_APPLICABLE];
			}

			// A tag that is not in the table, such as a spell checker item, is hidden rather than
			// greyed when it does not apply.
			return true;
		}
	}
}
