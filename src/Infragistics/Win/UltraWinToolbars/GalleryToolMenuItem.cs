using System;
using Infragistics.Shared;
using Infragistics.Win;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.UltraWinScrollBar;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Automation.Provider;
using System.Windows.Automation;

namespace Infragistics.Win.UltraWinToolbars
{
	#region Toolbars_Prototypes_GalleryToolMenuItem

	/// <summary>
	/// Menu item that hosts a popup gallery's item area inside a dropdown menu. Its size falls back
	/// to the gallery's preferred area size until one is set.
	/// </summary>
	internal class GalleryToolMenuItem : MenuItemBase
	{
		#region Member Variables

		private PopupGalleryTool	galleryTool		= null;

		/// <summary>
		/// Empty until SetSizeInternal stores a size. ResetCachedSize empties it again, and Size
		/// and GetRequiredHeight then fall back to values computed from the gallery.
		/// </summary>
		private Size size;

		private int scrollValue;
		#endregion //Member Variables

		#region CreateUIAutomationStub
		internal override MenuItemBase.MenuItemBaseUiaProviderStub CreateUIAutomationStub()
		{
			return new GalleryToolMenuItemUiaProviderStub(this);
		}
		#endregion //CreateUIAutomationStub

		#region GalleryToolMenuItem

		/// <summary>
		/// Every member reads the gallery through this field, so most of them assume it is not
		/// null.
		/// </summary>
		public GalleryToolMenuItem( PopupGalleryTool galleryTool )
		{
			this.galleryTool = galleryTool;
		}

		#endregion //GalleryToolMenuItem

		#region Activate

		/// <summary>
		/// Called when the menu item is activated.
		/// </summary>
		protected override internal void Activate( )
		{
			base.Activate();

			// Make sure we mark ourself as the active tool (so we use the specified UIRole).
			// However, we don't want to allow tool activation to result in the ActiveToolChanged 
			// event firing so we use the internal set method
			ToolbarsManager.InternalSetActiveTool(this.GalleryTool, true, true);

			// If the gallery doesn't have active item, then select the appropriate item
			// based on which direction we are navigating in.
			// 
			if ( null == galleryTool.ActiveItem )
				galleryTool.MenuAgent.TryNavigate( );
		}
		#endregion //Activate

		#region AllowResize

		protected override internal bool AllowResize
		{
			// Only allow resizing if the gallery has visible items.
			// 
			get
			{
				return this.GalleryTool.HasVisibleItems( );
			}
		}

		#endregion //AllowResize

		#region CreateAccessibilityInstance

		/// <summary>
		/// Retrieves the System.Windows.Forms.AccessibleObject for this MenuItem object.         
		/// </summary>
		/// <returns></returns>
		protected override internal AccessibleObject CreateAccessibilityInstance()
		{			
			return new GalleryToolMenuItemAccessibleObject( this ).AccessibleObject;
		}

		#endregion //CreateAccessibilityInstance

		#region Deactivate

		/// <summary>
		/// Called when the menu item is deactivated.
		/// </summary>
		protected override internal void Deactivate()
		{
			if ( this.GalleryTool.IsActiveTool )
				this.GalleryTool.IsActiveTool = false;

			// Clear the active preview item so that no highlighting remains
			// on the last item when browsing to a different item
			this.GalleryTool.ClearActiveItem(true, GalleryArea.DropDown);

			base.Deactivate();
		}
		#endregion //Deactivate

		#region DrawAsActive

		/// <summary>
		/// Override for menu items to allow them to 
		/// draw themselves as active under certain conditions.
		/// </summary>
		protected override internal bool DrawAsActive
		{
			// Don't rely on the tool being active.
			// 
			get { return this.MenuAgent.ActiveMenuItem == this; }
		}

		#endregion //DrawAsActive

		#region DropDown

		/// <summary>
		/// Causes the item to activate itself and display it's tool.
		/// </summary>
		/// <param name="owningControl">The control which owns the tool.</param>
		/// <param name="point">The device coordinates of where to show the tool.</param>
		/// <param name="exclusionRect">The device coordinates of the rect which should not be bordered by the tool</param>
		/// <param name="dropDownPosition">The desired position of the tool's parent rectangle in relation to the exclusion rect</param>
		/// <param name="delay">Indicates whether to respect the dropdown delay</param>
		/// <param name="closeIfAlreadyOpen">Indicates whether to close an tool that is already open if the DisplayPopup method has been called on it again</param>
		/// <param name="alignRight">Indicates whether to align the right edge of the popup tool with then ToolRect when the popup tool is wider than the ToolRect</param>
		/// <param name="autocloseDropdown">Indicates whether the dropdown will automatically close.</param>
		protected override internal void DropDown( Control owningControl, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown )
		{
		}

		#endregion //DropDown

		#region GetMenuUIElement

		/// <summary>
		/// Creates and/or updates UIElement used to cut/paste/display information about the menu item.
		/// </summary>
		/// <param name="parentElement">The parent UIElement.</param>
		/// <param name="previousElement">The previous element for the menu item (null if not created yet).</param>
		/// <returns></returns>
		protected override UIElement GetMenuUIElement( UIElement parentElement, UIElement previousElement )
		{
			// Create/update the UIElement used to display the menu item
			PopupGalleryMenuItemUIElement galleryMenuItemUI = previousElement as PopupGalleryMenuItemUIElement;
			// The exact type is checked so that a derived element left from an earlier layout is
			// replaced, not reused.
			if ( null == galleryMenuItemUI || galleryMenuItemUI.GetType() != typeof( PopupGalleryMenuItemUIElement ) )
				return new PopupGalleryMenuItemUIElement( parentElement, this ); 
			else
			{
				galleryMenuItemUI.InitializeElement( this, parentElement );
				return galleryMenuItemUI;
			}
		}
		#endregion //GetMenuUIElement

		#region GetMenuUIElementType

		/// <summary>
		/// Returns the type which will be used to create the UIElement to represent this item.
		/// </summary>
		/// <returns></returns>
		protected override internal Type GetMenuUIElementType()
		{
			// Default implementation - use contained popup tool UIElement type
			return typeof( PopupGalleryMenuItemUIElement );
		}

		#endregion //GetMenuUIElementType

		#region GetRequiredHeight
		/// <summary>
		/// A stored size takes priority. Otherwise the height comes from the gallery's minimum for
		/// the usable width.
		/// </summary>
		internal override int GetRequiredHeight(int itemWidth)
		{
			// Return the stored size when one has been set.
			if (!this.size.IsEmpty)
				return this.size.Height;

			// Use ToolbarsManager.DockWithinContainer when resolving the properties.
			// We also need to substract the scroll bar width that might appear on the right
			// to get the actual width of the gallery items area.
			//
			int galleryItemWidth = itemWidth;
			// A resizable dropdown can show a vertical scroll bar, so its width is removed first.
			// For example, an item width of 200 with a 17-pixel scroll bar leaves 183 for items.
			if ( this.GalleryTool.AllowResizeDropDown )
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				
				// Use a null-safe call pattern
				AppStyling.ComponentRole role = manager != null ? manager.ComponentRole : null;

				Control dockWithinContainer = manager != null ? manager.DockWithinContainer : null;

				// The manager can be null here, in which case the scroll bar width is resolved
				// without a container or role.
				int scrollBarWidth = UltraWinScrollBar.ScrollBarLook.GetVerticalScrollBarWidthResolved(dockWithinContainer, null, role);
				galleryItemWidth -= scrollBarWidth;
			}

			return this.GalleryTool.GetMinimumHeight( galleryItemWidth );
		}
		#endregion //GetRequiredHeight	
    
		#region IsBeingCustomized

		protected override internal bool IsBeingCustomized
		{
			get
			{
				if ( this.ToolbarsManager == null )
					return false;

				return this.ToolbarsManager.CustomizingTool(this.Tool);
			}
			set
			{
				// Assigning false does nothing, so customizing cannot be turned off through this
				// setter.
				if ( value 
					&& this.ToolbarsManager != null )
				{
					this.ToolbarsManager.ToolBeingCustomized = this.Tool;
				}
			}
		}
		#endregion //IsBeingCustomized
		#region IsSameMenuItem

		/// <summary>
		/// Two items match when their gallery tools are logically the same tool or the same
		/// instance. A non-gallery item never matches.
		/// </summary>
		internal override bool IsSameMenuItem(MenuItemBase menuItem)
		{
			GalleryToolMenuItem itemToCompare;

			itemToCompare = menuItem as GalleryToolMenuItem;

			if ( itemToCompare != null 
				&& this.galleryTool != null 
				&& itemToCompare.galleryTool != null )
			{
				// If both tools are logical customizations of the same underlying
				// tool then return true. Otherwise continue to check if they are
				// the same instance.
				//
				if ( itemToCompare.galleryTool.IsSameLogicalTool( this.galleryTool ) )
					return true;
			}

			if (itemToCompare != null)
				return galleryTool == itemToCompare.galleryTool;

			return false;
		}

		#endregion //IsSameMenuItem

		#region MaximumSize
		protected override internal Size MaximumSize
		{
			get { return this.GalleryTool.MaximumItemAreaSize; }
		}
		#endregion //MaximumSize

		#region MinimumSize
		protected override internal Size MinimumSize
		{
			get { return this.GalleryTool.MinimumItemAreaSize; }
		}
		#endregion //MinimumSize

		#region PreferredMinimumSize

		protected internal override Size PreferredMinimumSize
		{
			get
			{
				return this.GalleryTool.PreferredMinimumItemAreaSize;
			}
		}
		#endregion //PreferredMinimumSize

		#region PreferredSize
		protected override internal Size PreferredSize
		{
			// Cache the preferred size. Use the CachedSize method.
			//
			get { return this.CachedSize; }			
		}
		#endregion //PreferredSize

		#region ResetCachedSize
		internal override void ResetCachedSize( )
		{
			this.size = Size.Empty;

			base.ResetCachedSize( );
		}
		#endregion //ResetCachedSize

		#region ResizeWhenPartial

		/// <summary>
		/// Both ResizeWhenPartial and ShowPartially return true, so the menu may show this item cut
		/// off and resize it.
		/// </summary>
		internal override bool ResizeWhenPartial
		{
			get { return true; }
		}

		#endregion //ResizeWhenPartial

		#region ResolveAppearance
		protected override internal void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive)
		{
			galleryTool.ResolveAppearance( ref appearance, ref requestedProps, drawAsActive, this.DrawAsPressed );
		}

		#endregion //ResolveAppearance

		#region SetSizeInternal

		internal override void SetSizeInternal(Size newSize)
		{
			this.size = newSize;
			base.SetSizeInternal(newSize);
		}
		#endregion //SetSizeInternal	
    
		#region Size
		protected override internal System.Drawing.Size Size
		{
			get	
			{
				if ( this.size.IsEmpty )
					return this.GalleryTool.PreferredItemAreaSize;

				return this.size;
			}
		}
		#endregion //Size

		#region Tool
		protected override internal ToolBase Tool
		{
			get { return galleryTool; }
		}
		#endregion //Tool

		#region ToolbarsManager

		internal override UltraToolbarsManager ToolbarsManager
		{
			get { return this.GalleryTool.ToolbarsManagerInControl; }
		}

		#endregion //ToolbarsManager

		#region ShowPartially

		internal override bool ShowPartially
		{
			get
			{
				return true;
			}
		}

		#endregion //ShowPartially

		#region SupportsTrailingSeparators

		internal override bool SupportsTrailingSeparators
		{
			get
			{
				return false;
			}
		}

		#endregion //SupportsTrailingSeparators

		#region UIRole

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.AppStyling.UIRole"/> associated with the item.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole { get { return this.galleryTool != null ? this.galleryTool.UIRoleOnMenus : null; } }
		#endregion //UIRole	
    
		#region Internal Properties

		#region GalleryTool
		internal PopupGalleryTool GalleryTool { get { return this.galleryTool; } }
		#endregion //GalleryTool

		#region ScrollValue

		internal int ScrollValue
		{
			get
			{
				return this.scrollValue;
			}
			set
			{
				this.scrollValue = value;
			}
		}

		#endregion //ScrollValue

		#endregion //Internal Properties

		#region Page Navigation

		/// <summary>
		/// Returns null when the dropdown has no group area element, for example before one has
		/// been laid out.
		/// </summary>
		internal GalleryToolItem.ItemLocationInfo GetPageDownItem(GalleryToolItemGroup groupWithItem, int row)
		{
			PopupGalleryGroupAreaUIElement galleryArea = (PopupGalleryGroupAreaUIElement)this.UIElement.GetDescendant(typeof(PopupGalleryGroupAreaUIElement));

			if (galleryArea == null)
				return null;

			return galleryArea.GetPageDownItem(groupWithItem, row);
		}

		internal GalleryToolItem.ItemLocationInfo GetPageUpItem(GalleryToolItemGroup groupWithItem, int row)
		{
			PopupGalleryGroupAreaUIElement galleryArea = (PopupGalleryGroupAreaUIElement)this.UIElement.GetDescendant(typeof(PopupGalleryGroupAreaUIElement));

			if (galleryArea == null)
				return null;

			return galleryArea.GetPageUpItem(groupWithItem, row);
		}
		#endregion //Page Navigation

		#region GalleryToolMenuItemUiaProviderStub
		/// <summary>
		/// UI Automation provider for the gallery menu item. It exposes the filter bar and a
		/// preview area, and the group stubs sit under that preview area.
		/// </summary>
		internal class GalleryToolMenuItemUiaProviderStub : MenuItemBase.MenuItemBaseUiaProviderStub
		{
			#region Member Variables

			// List containing ordered stubs
			private List<GalleryToolItemGroup.GalleryToolItemGroupUiaProviderStub> groupStubList;

			// Area containing the preview area
			private GalleryToolMenuItemUiaProviderStub.PopupGalleryGroupAreaUiaProviderStub previewAreaStub;

			// Version of the collection of groups that our list was synchronized to
			private int groupsVersion = int.MinValue;
			#endregion //Member Variables
			
			#region Constructor
			internal GalleryToolMenuItemUiaProviderStub(GalleryToolMenuItem menuItem) :
				base(menuItem)
			{
			}
			#endregion //Constructor

			#region Base Class Overrides

			#region GetControlType
			public override ControlType GetControlType()
			{
				// This menu item is treated like a pane since we are 
				// rendering two different groups of information.
				return ControlType.Pane;
			}
			#endregion //GetControlType

			#region GetOrderedChildStubList
			protected override List<FragmentUIAProviderStub> GetOrderedChildStubList()
			{
				List<FragmentUIAProviderStub> childList = new List<FragmentUIAProviderStub>();
				
				// Add our filter as the first child
				childList.Add(this.FilterBar);

				// Add the preview area
				childList.Add(this.PreviewArea);

				return childList;
			}
			#endregion //GetOrderedChildStubList

			#endregion //Base Class Overrides

			#region Properties

			#region Private Properties

			#region FilterBar
			/// <summary>
			/// Null when the filter bar is hidden or its element has not been created.
			/// </summary>
			private FragmentUIAProviderStub FilterBar
			{
				get
				{
					// Only return the filter bar stub if the popup gallery tool
					// instance shows a filter bar
					if (!this.PopupGalleryToolInstance.ShowFilterBarResolved)
						return null;

					UIElement uiElement = this.UIElement;

					if (uiElement == null)
						return null;

					UIElement filterBarElement = uiElement.GetDescendant(typeof(PopupGalleryFilterBarUIElement));

					if (filterBarElement == null)
						return null;

					return UIAutomation.Utilities.GetStub(filterBarElement.UIAutomationProvider);
				}
			}
			#endregion //FilterBar

			#endregion //Private Properties

			#region Internal Properties

			#region GroupStubs
			internal List<GalleryToolItemGroup.GalleryToolItemGroupUiaProviderStub> GroupStubs
			{
				get
				{
					this.SynchronizeGroupStubs();
					return groupStubList;
				}
			}
			#endregion //GroupStubs

			#region PopupGalleryToolInstance
			/// <summary>
			/// The gallery tool is read through the menu agent's popup tool, which may differ from
			/// the item's galleryTool field.
			/// </summary>
			internal PopupGalleryTool PopupGalleryToolInstance
			{
				get
				{
					return ((GalleryToolMenuItem)this.MenuItem).MenuAgent.PopupTool as PopupGalleryTool;
				}
			}
			#endregion //PopupGalleryToolInstance

			#region PreviewArea
			internal FragmentUIAProviderStub PreviewArea
			{
				get
				{
					// Lazy create the preview area stub
					if (null == this.previewAreaStub)
						this.previewAreaStub = new GalleryToolMenuItemUiaProviderStub.PopupGalleryGroupAreaUiaProviderStub(this.PopupGalleryToolInstance.PreviewInfo, this);

					return this.previewAreaStub;
				}
			}
			#endregion //PreviewArea

			#endregion //Internal Properties

			#endregion //Properties

			#region Methods

			#region Internal Methods

			#region GetProviderForGroup
			/// <summary>
			/// Stubs are matched to groups by Index. Out-of-range indexes return null.
			/// </summary>
			internal GalleryToolItemGroup.GalleryToolItemGroupUiaProviderStub GetProviderForGroup(GalleryToolItemGroup group)
			{
				int groupInd = group.Index;

				if (groupInd >= 0 && groupInd < this.GroupStubs.Count)
					return this.groupStubList[groupInd];

				return null;
			}
			#endregion //GetProviderForGroup

			#region GetVisibleGroupStubs
			internal List<FragmentUIAProviderStub> GetVisibleGroupStubs()
			{
				List<GalleryToolItemGroup> visibleGroups = this.PopupGalleryToolInstance.GetAllVisibleGroups();
				List<FragmentUIAProviderStub> visibleStubs = new List<FragmentUIAProviderStub>(visibleGroups.Count);

				this.SynchronizeGroupStubs();
				foreach (GalleryToolItemGroup group in visibleGroups)
					visibleStubs.Add(this.groupStubList[group.Index]);

				return visibleStubs;
			}
			#endregion //GetVisibleGroupStubs
			
			#endregion //Internal Methods

			#region Private Methods

			#region SynchronizeGroupStubs
			/// <summary>
			/// The list is rebuilt only when the collection version changes. Existing group stubs
			/// are discarded at that point, not updated.
			/// </summary>
			private void SynchronizeGroupStubs()
			{
				GalleryToolItemGroupCollection groupsCollection = this.PopupGalleryToolInstance.Groups;

				if (groupsCollection.Version != this.groupsVersion)
				{
					// Lazy create/clear the list
					if (null == this.groupStubList)
						this.groupStubList = new List<GalleryToolItemGroup.GalleryToolItemGroupUiaProviderStub>(groupsCollection.Count);
					else
						this.groupStubList.Clear();

					FragmentUIAProviderStub previewAreaStub = this.PreviewArea;
					foreach (GalleryToolItemGroup group in groupsCollection)
						this.groupStubList.Add(new GalleryToolItemGroup.GalleryToolItemGroupUiaProviderStub(group, previewAreaStub));

					// If there are no groups then add the default group
					if (this.groupStubList.Count == 0)
						this.groupStubList.Add(new GalleryToolItemGroup.GalleryToolItemGroupUiaProviderStub(this.PopupGalleryToolInstance.DefaultGroup, previewAreaStub));

					// Store the version
					this.groupsVersion = groupsCollection.Version;
				}
			}
			#endregion //SynchronizeGroupStubs
			
			#endregion //Private Methods

			#endregion //Methods

			#region PopupGalleryGroupAreaUiaProviderStub
			/// <summary>
			/// Automation pane for the gallery's group area. Its children are the visible group
			/// stubs followed by the scroll bar, and hit testing through it only resolves the
			/// scroll bar.
			/// </summary>
			internal class PopupGalleryGroupAreaUiaProviderStub :
				FragmentUIAProviderStubWithParent,
				IAutomationProviderFromPoint
			{
				#region Member Variables

				private FragmentUIAProviderStub scrollBarStub = null;

				#endregion //Member Variables
				
				#region Constructor
				internal PopupGalleryGroupAreaUiaProviderStub(GalleryPreviewInfo previewInfo, FragmentUIAProviderStub parent) :
					base(previewInfo, parent)
				{
				}
				#endregion //Constructor
				
				#region Base Class Overrides

				#region CreateAutomationId
				protected override string CreateAutomationId()
				{
					string menuItemName = this.GetParent().GetPropertyValue(AutomationElementIdentifiers.AutomationIdProperty.Id) as string;

					// For example, a parent with the id "Gallery" gives the id "Gallery Items".
					return string.Format("{0} Items", menuItemName);
				}
				#endregion //CreateAutomationId				

				#region GetBoundingRectangle
				public override Rectangle GetBoundingRectangle()
				{
					UIElement uiElement = this.UIElement;
					Debug.Assert(null != uiElement);

					if (uiElement != null)
					{
						Control marshalingControl = uiElement.Control;

						if (null != marshalingControl)
							return marshalingControl.RectangleToScreen(uiElement.Rect);
					}

					return Rectangle.Empty;
				}
				#endregion //GetBoundingRectangle
				
				#region GetControlType
				public override ControlType GetControlType()
				{
					return ControlType.Pane;
				}
				#endregion //GetControlType

				#region GetFragmentRoot
				public override IRawElementProviderFragmentRoot GetFragmentRoot()
				{
					IRawElementProviderFragment parent = this.GetParent();

					if (null == parent)
						return null;

					return parent.FragmentRoot;
				}
				#endregion //GetFragmentRoot

				#region GetIsEnabled
				protected override bool GetIsEnabled()
				{
					IRawElementProviderFragment parent = this.GetParent();

					if (null == parent)
						return false;

					// This pane is enabled exactly when its parent menu item is enabled.
					return (bool)parent.GetPropertyValue(AutomationElementIdentifiers.IsEnabledProperty.Id);
				}
				#endregion //GetIsEnabled
				
				#region GetIsKeyboardFocusable
				protected override bool GetIsKeyboardFocusable()
				{
					// We need to keep this read-only
					return false;
				}
				#endregion //GetIsKeyboardFocusable

				#region GetMarshallingControl
				protected override Control GetMarshallingControl()
				{
					return UIAutomation.Utilities.GetMarshallingControl(this.GetParent());
				}
				#endregion //GetMarshallingControl

				#region GetOrderedChildStubList
				protected override List<FragmentUIAProviderStub> GetOrderedChildStubList()
				{
					GalleryToolMenuItemUiaProviderStub menuItemStub = this.MenuItemStub;

					if (null != menuItemStub)
					{
						List<FragmentUIAProviderStub> visibleGroupStubs = menuItemStub.GetVisibleGroupStubs();
						// ScrollBar is null when no scroll bar is shown, so the last child can be
						// null.
						visibleGroupStubs.Add(this.ScrollBar);
						return visibleGroupStubs;
					}

					return null;
				}
				#endregion //GetOrderedChildStubList

				#endregion //Base Class Overrides

				#region IAutomationProviderFromPoint implementation

				IRawElementProviderFragment IAutomationProviderFromPoint.AutomationProviderFromPoint(System.Drawing.Point clientPoint)
				{
					// Use the ScrollBar property since this goes through the check
					// of whether the scroll bar is shown.
					// 
					if (null != this.ScrollBar)
					{
						Rectangle scrollBarRect = scrollBarStub.GetBoundingRectangle();

						if (!scrollBarRect.IsEmpty)
						{
							// The bounding rectangle is in screen coordinates, so it is converted
							// to client coordinates before the client point is compared.
							Rectangle clientRectangle = this.GetMarshallingControl().RectangleToClient(scrollBarRect);

							if (clientRectangle.Contains(clientPoint))
								return this.scrollBarStub.Provider;
						}
					}

					return null;
				}
				#endregion //IAutomationProviderFromPoint implementation

				#region Private Properties

				#region MenuItemStub
				private GalleryToolMenuItemUiaProviderStub MenuItemStub
				{
					get
					{
						return this.GetParentStub() as GalleryToolMenuItemUiaProviderStub;
					}
				}
				#endregion //MenuItemStub
			
				#region PreviewInfo
				private GalleryPreviewInfo PreviewInfo
				{
					get
					{
						return this.Context as GalleryPreviewInfo;
					}
				}
				#endregion //PreviewInfo	

				#region ScrollBar
				/// <summary>
				/// Returns null whenever the dropdown hides its scroll bar. The stub is created the
				/// first time a group area element exists and is reused after that.
				/// </summary>
				private FragmentUIAProviderStub ScrollBar
				{
					get
					{
						if (!this.MenuItemStub.PopupGalleryToolInstance.ShowScrollBarInDropDown())
							return null;

						if (null == this.scrollBarStub)
						{
							UIElement uiElement = this.UIElement;

							if (null != uiElement)
							{
								PopupGalleryGroupAreaUIElement groupAreaElement = uiElement.GetDescendant(typeof(PopupGalleryGroupAreaUIElement)) as PopupGalleryGroupAreaUIElement;
								this.scrollBarStub = groupAreaElement != null ? groupAreaElement.ScrollBarInfo.CreateAutomationProvider(this) : null;
							}
						}

						return this.scrollBarStub;
					}
				}
				#endregion //ScrollBar

				#region UIElement
				internal UIElement UIElement
				{
					get
					{
						GalleryToolMenuItemUiaProviderStub menuItemStub = this.MenuItemStub;
						// There is no null check here on MenuItemStub or on its UIElement.
						return menuItemStub.UIElement.GetDescendant(typeof(PopupGalleryGroupAreaUIElement));
					}
				}
				#endregion //UIElement
				
				#endregion //Private Properties

				#region Methods

				#region Private Methods

				#region GetItemUIElement
				internal UIElement GetItemUIElement(GalleryToolItem item, GalleryToolItemGroup group)
				{
					GalleryToolMenuItemUiaProviderStub menuItemStub = this.MenuItemStub;

					if (null != menuItemStub)
						return item.GetUIElement(menuItemStub.PopupGalleryToolInstance, group, GalleryArea.DropDown);

					return null;
				}
				#endregion //GetItemUIElement

				#endregion //Private Methods

				#endregion //Methods
			}
			#endregion //PopupGalleryGroupAreaUiaProviderStub
		}
		#endregion //GalleryToolMenuItemUiaProviderStub

		#region GalleryToolMenuItemAccessibleObject
		/// <summary>
		/// MSAA object for the gallery menu item. Its children are the filter bar first, if shown,
		/// then every item of every visible group in order.
		/// </summary>
		internal class GalleryToolMenuItemAccessibleObject : MenuItemBase.MenuItemAccessibleObject
		{
			#region Member Variables
			
			private GalleryToolMenuItem menuItem;
			private PopupGalleryTool gallery;
			#endregion //Member Variables

			#region Constructor
			public GalleryToolMenuItemAccessibleObject( GalleryToolMenuItem menuItem ) : base( menuItem )
			{
				this.menuItem = menuItem;
				this.gallery = this.menuItem.GalleryTool;
			}			
			#endregion //Constructor

			#region Base Class Overrides

			#region GetChild
			public override AccessibleObject GetChild(int index)
			{
				if ( !this.gallery.IsOpen )
					return null;

				if ( this.gallery.ShowFilterBarResolved )
				{
					if ( 0 == index )
						return this.gallery.FilterBarAccessibleObject;

					// Item indexes start after the filter bar. For example, with a filter bar,
					// index 3 becomes item 2.
					index--;
				}

				GalleryToolItem item = null;
				GalleryToolItemGroup groupForItem = null;

				foreach ( GalleryToolItemGroup group in this.gallery.GetAllVisibleGroups( ) )
				{
					if ( index < group.Items.Count )
					{
						groupForItem = group;
						item = group.Items[ index ];
						break;
					}

					// Each group's item count is subtracted. For example, with groups of 4 and 5
					// items, index 6 gives item 1 of the second group.
					index -= group.Items.Count;
				}

				// An index past the last item returns null.
				return GetAccessibleObjectForItem(item, groupForItem);
			}
			#endregion //GetChild

			#region GetChildCount
			/// <summary>
			/// Must stay in step with GetChild: one for a shown filter bar, plus every item in
			/// every visible group. A closed gallery reports zero.
			/// </summary>
			public override int GetChildCount()
			{
				if ( !this.gallery.IsOpen )
					return 0;

				int count = 0;

				if ( this.gallery.ShowFilterBarResolved )
					count++;						

				foreach ( GalleryToolItemGroup group in this.gallery.GetAllVisibleGroups( ) )
				{					
					count += group.Items.Count;
				}

				return count;
			}
			#endregion //GetChildCount

			#region GetFocused
			public override AccessibleObject GetFocused()
			{
				if ( this.gallery.ShowFilterBarResolved && this.gallery.IsFilterBarActive )
					return this.gallery.FilterBarAccessibleObject;

				return this.GetAccessibleObjectForItem(this.gallery.ActiveItem, this.gallery.GroupWithActiveItem);
			}
			#endregion //GetFocused

			#region GetSelected
			/// <summary>
			/// Selection is reported as the same object as focus.
			/// </summary>
			public override AccessibleObject GetSelected()
			{
				return this.GetFocused();
			}
			#endregion //GetSelected

			#region HitTest
			public override AccessibleObject HitTest(int x, int y)
			{
				UIElement uiElement = this.menuItem.UIElement;

				if ( null == uiElement )
					return null;

				// The coordinates are in screen. Convert them to control client coordinates.
				// 
				Point clientPoint = uiElement.Control.PointToClient( new Point( x, y ) );
				UIElement childUIElement = uiElement.ElementFromPoint( clientPoint );

				if ( null == childUIElement )
					return null;

				if ( childUIElement.GetAncestor( typeof( Infragistics.Win.UltraWinToolbars.PopupGalleryFilterBarUIElement ) ) != null )
					return this.gallery.FilterBarAccessibleObject;

				// A hit outside the items goes to the base class. The group is taken from the same
				// element's context.
				GalleryToolItem item = (GalleryToolItem)childUIElement.GetContext( typeof( GalleryToolItem ) );
				GalleryToolItemGroup group = (GalleryToolItemGroup)childUIElement.GetContext( typeof( GalleryToolItemGroup ) );

				if ( null == item )
					return base.HitTest(x, y);

				return GetAccessibleObjectForItem( item, group );
			}
			#endregion //HitTest

			#region KeyboardShortcut
			public override string KeyboardShortcut
			{
				get{return null;}
			}
			#endregion //KeyboardShortcut

			#region Navigate

			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				switch (navdir)
				{
					// first child
					case AccessibleNavigation.FirstChild:
					{
						foreach ( GalleryToolItemGroup group in this.gallery.GetAllVisibleGroups( ) )
						{
							if ( group.Items.Count > 0 )
								return this.GetAccessibleObjectForItem( group.Items[ 0 ], group );
						}
						break;
					}

					// last child
					case AccessibleNavigation.LastChild:
					{
						List<GalleryToolItemGroup> groups = this.gallery.GetAllVisibleGroups( );
						for ( int i = groups.Count - 1; i >= 0; i-- )
						{
							GalleryToolItemGroup group = groups[i];

							if ( group.Items.Count > 0 )
								return this.GetAccessibleObjectForItem( group.Items[ group.Items.Count - 1 ], group );
						}

						break;
					}
					
					default:
						return base.Navigate(navdir);
				}

				// This is reached only when no visible group has items. The filter bar is returned
				// if shown, otherwise the base navigation.
				if ( this.gallery.ShowFilterBarResolved )
					return this.gallery.FilterBarAccessibleObject;
				else
					return base.Navigate(navdir);
			}

			#endregion //Navigate

			#region Role
			public override AccessibleRole Role
			{
				get{ return AccessibleRole.List;}
			}
			#endregion //Role

			#region Select
			public override void Select(System.Windows.Forms.AccessibleSelection flags)
			{
				// do nothing. we don't need to do anything here.                
			}
			#endregion //Select	
    
			#endregion //Base Class Overrides

			#region Methods

			#region Private Methods

			#region GetAccessibleObjectForItem
			private AccessibleObject GetAccessibleObjectForItem(GalleryToolItem item, GalleryToolItemGroup groupWithItem)
			{
				if (item == null)
					return null;

				return item.AccessibleObjects.GetAccessibleObject( this.gallery, groupWithItem, GalleryArea.DropDown );
			}
			#endregion //GetAccessibleObjectForItem
			
			#endregion //Private Methods

			#endregion //Methods
		}
		#endregion //GalleryToolMenuItemAccessibleObject
    
	}

	#endregion // Toolbars_Prototypes_GalleryToolMenuItem
}
