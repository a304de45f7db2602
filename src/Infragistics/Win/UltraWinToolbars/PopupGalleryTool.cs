using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	#region PopupGalleryTool class
	/// <summary>
	/// Represents a set of <see cref="System.Drawing.Image"/>s from which a user can select.
	/// </summary>
	/// <remarks>
	/// <para class="body">There are many scenarios in which users need to select an image to denote the value of some 
	/// non-image-based data. Some examples are colors, fonts, or images denoting sizes, shapes, and typefaces. The 
	/// can each take a moment to find. With the gallery, users can preview the images in place rather than having to 
	/// make a selection from a list and then evaluate the image. When a user hovers over an image in a gallery, 
	/// data that the image denotes is displayed where the document content will be changed. A user gains confidence 
	/// that a change will or will not have a desired effect. When changes happen instantly, users make fewer attempts.
	/// </para>
	/// </remarks>
	/// <seealso cref="PopupGalleryTool.ItemStyle"/>
	/// <seealso cref="PopupGalleryTool.PreferredDropDownColumns"/>
	/// <seealso cref="PopupGalleryTool.ShowPreviewInRibbon"/>
	/// <seealso cref="PopupGalleryTool.MinDropDownColumns"/>
	/// <seealso cref="PopupGalleryTool.MaxDropDownColumns"/>
	/// <seealso cref="PopupGalleryTool.ItemSizeInDropDown"/>
	/// <seealso cref="PopupGalleryTool.MinPreviewColumns"/>
	/// <seealso cref="PopupGalleryTool.MaxPreviewColumns"/>
	/// <seealso cref="PopupGalleryTool.ItemSizeInPreview"/>
	/// <seealso cref="PopupGalleryTool.ItemPadding"/>
	/// <seealso cref="PopupGalleryTool.Items"/>
	/// <seealso cref="PopupGalleryTool.ItemSettings"/>
	/// <seealso cref="PopupGalleryTool.GroupItemAreaPadding"/>
	/// <seealso cref="PopupGalleryTool.Groups"/>
	/// <seealso cref="PopupGalleryTool.GroupSettings"/>
	/// <seealso cref="PopupGalleryTool.ShowFilterBar"/>
	/// <seealso cref="PopupGalleryTool.GroupFilters"/>
	/// <seealso cref="PopupGalleryTool.FilterBarAppearance"/>
	/// <seealso cref="PopupGalleryTool.HotTrackFilterBarAppearance"/>
	/// <seealso cref="PopupGalleryTool.PreviewItemAreaAppearance"/>
	/// <seealso cref="PopupGalleryTool.HotTrackPreviewItemAreaAppearance"/>
	[Serializable]
	[TypeConverter(typeof(PopupGalleryTool.PopupGalleryToolConverter))]
	public partial class PopupGalleryTool : PopupMenuTool, ISerializable
	{
		#region Private Vars

        private PopupGalleryFilterBarUIElement filterBarUIElement;
		private GalleryToolFilterListMenuAgent filterListMenuAgent;
		private bool filterListDropedDown = false;
		private PopupGalleryMenuItemUIElement dropDownItemAreaUIElement;
		private GalleryPreviewUIElement previewUIElement;
		private GalleryPreviewInfo previewInfo;
		private PopupGalleryTool.GalleryToolExtraSharedProps serializedProps;
		private GalleryToolMenuItem itemAreaMenuItem;
		private System.Windows.Forms.AccessibleObject filterBarAccessibleObject;

		private bool delayItemDeactivation;
		private bool itemDeactivationPending;

		#endregion //Private Vars	

		#region Constants

		/// <summary>
		/// Defines the height, in pixels, of the resizable area in the popup's drop area.
		/// </summary>
		internal const int DROPDOWNRESIZEHANDLE_HEIGHT = 11;

		/// <summary>
		/// Represents an item group that serves as a placeholder for ungrouped items.
		/// </summary>
		/// <seealso cref="GroupedItemsPosition"/>
		/// <seealso cref="GroupedItemsPosition.GroupsAlphabetically"/>
		/// <seealso cref="GroupedItemsPosition.GroupsFirstAlphabetically"/>
		internal const string DEFAULTGROUP_KEY = "<DefaultGroup>";

		// Extra shared properties
		private const int DEFAULT_ACTIVATIONACTIONDELAY						=		0;
		private const int DEFAULT_ACTIVATIONINITIALACTIONDELAY				=		-1;
		private const bool DEFAULT_ALLOWRESIZEDROPDOWN						=		true;
		private const ItemStyle DEFAULT_ITEMSTYLE							=		ItemStyle.Button;
		private const int DEFAULT_MAXDROPDOWNCOLUMNS						=		0;	// Autosize
		private const int DEFAULT_MAXPREVIEWCOLUMNS							=		255;
		private const int DEFAULT_MINDROPDOWNCOLUMNS						=		1;
		private const int DEFAULT_MINPREVIEWCOLUMNS							=       1;
		private const int DEFAULT_PREFERREDDROPDOWNCOLUMNS					=		0;	// Autosize
		private const bool DEFAULT_SHOWFILTERBAR							=		true;
		private const ShowGalleryItemText DEFAULT_SHOWITEMTEXT				=		ShowGalleryItemText.Default;
		private const bool DEFAULT_SHOWPREVIEWINRIBBON						=		true;
		private const bool DEFAULT_USELARGEIMAGESINITEMS					=		true;
		#endregion //Constants	
    
		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="PopupMenuTool"/> instance. If a key is not specified, then the value of the 
		/// <see cref="InstanceProps.DefaultableStringValue"/> property of <see cref="ToolBase.InstanceProps"/> 
		/// will be used when the tool is added to a collection.
		/// </summary>
		/// <param name="key">A unique key that will be assigned to the new <see cref="ToolBase"/> instance.</param>
		public PopupGalleryTool (string key) : base(key) { }

		/// <summary>
		/// Called during deserialization to initialize the PopupGalleryTool.
		/// </summary>
		/// <param name="info">Data necessary to initialize the object</param>
		/// <param name="context">Contextual information</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		protected PopupGalleryTool(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
			// Entries are matched by name, so their order in the stream does not matter and
			// unknown names are ignored. A property missing from the stream keeps whatever
			// SerializedProps holds, so it is never reset to its default here.
			foreach (SerializationEntry serEntry in info)
			{
				switch (serEntry.Name)
				{
					case "ActivationActionDelay":
						// Each read falls back to the same DEFAULT_ constant that the matching
						// ShouldSerialize check compares against, so a value written out and read
						// back round-trips, and a value equal to its default is not written at
						// all.
						this.SerializedProps.activationActionDelay = (int)Utils.DeserializeProperty(serEntry, typeof(int), DEFAULT_ACTIVATIONACTIONDELAY);
						break;

					case "ActivationInitialActionDelay":
						this.SerializedProps.activationInitialActionDelay = (int)Utils.DeserializeProperty(serEntry, typeof(int), DEFAULT_ACTIVATIONINITIALACTIONDELAY);
						break;

					case "AllowResizeDropDown":
						this.SerializedProps.allowResizeDropDown = (bool)Utils.DeserializeProperty(serEntry, typeof(bool), DEFAULT_ALLOWRESIZEDROPDOWN);
						break;

					case "FilterBarAppearance":
						// Appearance holders, collections, settings and margins fall back to null
						// instead of a default instance, so readers of SerializedProps must handle
						// null for any of these.
						this.SerializedProps.filterBarAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(serEntry, typeof(AppearanceHolder), null);
						break;

					case "GroupFilters":
						this.SerializedProps.groupFilters = (GalleryToolItemGroupFilterCollection)Utils.DeserializeProperty(serEntry, typeof(GalleryToolItemGroupFilterCollection), null);
						break;

					case "GroupItemAreaPadding":
						this.SerializedProps.groupItemAreaPadding = (Margins)Utils.DeserializeProperty(serEntry, typeof(Margins), null);
						break;

					case "Groups":
						this.SerializedProps.groups = (GalleryToolItemGroupCollection)Utils.DeserializeProperty(serEntry, typeof(GalleryToolItemGroupCollection), null);
						break;

					case "GroupSettings":
						this.SerializedProps.groupSettings = (GalleryToolItemGroupSettings)Utils.DeserializeProperty(serEntry, typeof(GalleryToolItemGroupSettings), null);
						break;

					case "HotTrackFilterBarAppearance":
						this.SerializedProps.hotTrackFilterBarAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(serEntry, typeof(AppearanceHolder), null);
						break;
					
					case "HotTrackPreviewItemAreaAppearance":
						this.SerializedProps.hotTrackPreviewItemAreaAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(serEntry, typeof(AppearanceHolder), null);
						break;

					case "ItemPadding":
						this.SerializedProps.itemPadding = (Margins)Utils.DeserializeProperty(serEntry, typeof(Margins), null);
						break;

					case "Items":
						this.SerializedProps.items = (GalleryToolItemCollection)Utils.DeserializeProperty(serEntry, typeof(GalleryToolItemCollection), null);
						break;

					case "ItemSettings":
						this.SerializedProps.itemSettings = (GalleryToolItemSettings)Utils.DeserializeProperty(serEntry, typeof(GalleryToolItemSettings), null);
						break;

					case "ItemSizeInDropDown":
						this.SerializedProps.itemSizeInDropDown = (Size)Utils.DeserializeProperty(serEntry, typeof(Size), DEFAULT_ITEMSIZEINDROPDOWN);
						break;

					case "ItemSizeInPreview":
                        this.SerializedProps.itemSizeInPreview = (Size)Utils.DeserializeProperty(serEntry, typeof(Size), DEFAULT_ITEMSIZEINPREVIEW);
						break;

					case "ItemStyle":
						this.SerializedProps.itemStyle = (ItemStyle)Utils.DeserializeProperty(serEntry, typeof(ItemStyle), DEFAULT_ITEMSTYLE);
						break;

					case "MaxDropDownColumns":
						this.SerializedProps.maxDropDownColumns = (int)Utils.DeserializeProperty(serEntry, typeof(int), DEFAULT_MAXDROPDOWNCOLUMNS);
						break;

					case "MaxPreviewColumns":
						this.SerializedProps.maxPreviewColumns = (int)Utils.DeserializeProperty(serEntry, typeof(int), DEFAULT_MAXPREVIEWCOLUMNS);
						break;

					case "MinDropDownColumns":
						this.SerializedProps.minDropDownColumns = (int)Utils.DeserializeProperty(serEntry, typeof(int), DEFAULT_MINDROPDOWNCOLUMNS);
						break;

					case "MinPreviewColumns":
						this.SerializedProps.minPreviewColumns = (int)Utils.DeserializeProperty(serEntry, typeof(int), DEFAULT_MINPREVIEWCOLUMNS);
						break;

					case "PreferredDropDownColumns":
						this.SerializedProps.preferredDropDownColumns = (int)Utils.DeserializeProperty(serEntry, typeof(int), DEFAULT_PREFERREDDROPDOWNCOLUMNS);
						break;

					case "PreviewItemAreaAppearance":
                        this.SerializedProps.previewItemAreaAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(serEntry, typeof(AppearanceHolder), null);
						break;

					case "SelectedGroupFilterKey":
                        // The selected group filter and selected item are stored by key rather
                        // than by reference, so they are resolved against Groups, GroupFilters and
                        // Items after the whole stream is read; a key that matches nothing leaves
                        // no selection behind.
                        this.SerializedProps.selectedGroupFilterKey = (string)Utils.DeserializeProperty(serEntry, typeof(string), null);
						break;

					case "SelectedItemKey":
                        this.SerializedProps.selectedItemKey = (string)Utils.DeserializeProperty(serEntry, typeof(string), null);
						break;

					case "ShowFilterBar":
						this.SerializedProps.showFilterBar = (bool)Utils.DeserializeProperty(serEntry, typeof(bool), DEFAULT_SHOWFILTERBAR);
						break;

					case "ShowItemText":
						this.SerializedProps.showItemText = (ShowGalleryItemText)Utils.DeserializeProperty(serEntry, typeof(ShowGalleryItemText), DEFAULT_SHOWITEMTEXT);
						break;

					case "ShowPreviewInRibbon":
						this.SerializedProps.showPreviewInRibbon = (bool)Utils.DeserializeProperty(serEntry, typeof(bool), DEFAULT_SHOWPREVIEWINRIBBON);
						break;

					case "UseLargeImagesInItems":
						this.SerializedProps.useLargeImagesInItems = (bool)Utils.DeserializeProperty(serEntry, typeof(bool), DEFAULT_USELARGEIMAGESINITEMS);
						break;
				}
			}
		}

		#endregion //Constructors

        #region ISerializable Members

        /// <summary>
        /// The explicit interface implementation carries the same link demand as the protected
        /// override, so callers through ISerializable need the serialization formatter permission
        /// too; it only forwards so that subclasses can extend the protected method.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        #endregion

		#region AccessibleChildCount

		/// <summary>
		/// Gets the Accessible Child Count.
		/// </summary>
		protected internal override int AccessibleChildCount
		{
			get
			{
				int accessibleChildCount = base.AccessibleChildCount;

				// One extra accessible child stands for the item area, which also holds the filter
				// bar. The same condition is used in GetAccessibleChild, so the two must change
				// together or the indexes shift.
				if ( this.ShowFilterBarResolved || this.HasVisibleItems() )
					++accessibleChildCount;

				return accessibleChildCount;
			}
		}

		#endregion // AccessibleChildCount

		#region AccessibleValue

		/// <summary>
		/// Gets the accessible value, which is the accessible name of the selected item when items are state buttons.
		/// </summary>
		protected internal override string AccessibleValue
		{
			get
			{
				string accessibleValue = base.AccessibleValue;

				// Only state buttons have a lasting selection, so only then does the selected
				// item's name become the value; otherwise the base value is kept.
				if ( ItemStyle.StateButton == this.ItemStyle && null != this.SelectedItem )
					accessibleValue = this.SelectedItem.AccessibleNameResolved;

				return accessibleValue;
			}
		}

		#endregion // AccessibleValue

		#region AllowPopupStyle

		/// <summary>
		/// Determines whether the specified popup style is allowed. 
		/// </summary>
		/// <param name="popupStyle">Popup style whose validity needs to be determined.</param>
		/// <returns>True if the popup style is allowed, false otherwise.</returns>
		protected internal override bool AllowPopupStyle(PopupStyle popupStyle)
		{
			// The gallery needs a drop-down area for its item grid, so toolbar popups are refused.
			return popupStyle != PopupStyle.Toolbar;
		}

		#endregion //AllowPopupStyle

		#region AllowTearaway

		/// <summary>
		/// Determines whether the <see cref="UltraToolbarsManager"/> displays a tearaway bitmap for this tool.
		/// </summary>
		[Browsable(false)]
		public new bool AllowTearaway
		{
			get
			{
				return base.AllowTearaway;
			}
			set
			{
				base.AllowTearaway = value;
			}
		}

		#endregion //AllowTearaway

		#region CalculateDropDownInfo

		/// <summary>
		/// While the preview is shown in the ribbon, the drop-down opens from the preview element
		/// instead of the tool button, so it covers the preview.
		/// </summary>
		internal override bool CalculateDropDownInfo(out Control dropDownOwner, out Point dropDownPoint, out Rectangle rectInScreenCoordinates, out DropDownPosition dropDownPosition, out bool rightAligned)
		{
			if (this.IsPreviewVisible && this.previewUIElement != null)
			{
				Rectangle previewRect = this.previewUIElement.Control.RectangleToScreen(this.previewUIElement.Rect);
				// A zero-height exclusion rectangle at the top of the preview makes
				// BelowExclusionRect place the drop-down starting at the preview's top edge
				// instead of below it.
				Rectangle exclusionRect = previewRect;
				exclusionRect.Height = 0;

				dropDownOwner = this.previewUIElement.Control;
				dropDownPoint = previewRect.Location;
				rectInScreenCoordinates = exclusionRect;
				dropDownPosition = DropDownPosition.BelowExclusionRect;

				// Without a toolbars manager the system-wide right-aligned menu setting is used,
				// so the alignment is always assigned before the method returns.
				UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
				if (toolbarsManager != null)
					rightAligned = toolbarsManager.RightAlignedMenusResolved;
				else
					rightAligned = SystemInformation.RightAlignedMenus;

				return true;
			}

			return base.CalculateDropDownInfo(out dropDownOwner, out dropDownPoint, out rectInScreenCoordinates, out dropDownPosition, out rightAligned);
		}

		#endregion //CalculateDropDownInfo

		#region CalculateLogicalSizeOfToolInstance

		/// <summary>
		/// Calculates the preferred size of the tool in logical units (96 logical pixels/inch).
		/// </summary>
		/// <returns>A <see cref="Size"/> that represents the size of the tool in logical units (96dpi).</returns>
		protected internal override Size CalculateLogicalSizeOfToolInstance()
		{
			// The base height is kept; only the width grows with the number of preview columns.
			Size logicalSize = base.CalculateLogicalSizeOfToolInstance();

			if (this.ShowPreviewInRibbon && this.OwnerIsRibbonGroup)
			{
				GalleryPreviewToolSizeInfo previewToolSizeInfo = this.CurrentToolSizeInfo as GalleryPreviewToolSizeInfo;
				if (previewToolSizeInfo != null)
				{
					// The preview gets two pixels less than the tool height, leaving room for the
					// frame.
					this.PreviewInfo.AvailableHeight = logicalSize.Height - 2;

					UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
					// Office2007 is used when no toolbars manager is available so the border width
					// can still be measured.
					ToolbarStyle toolbarStyle = toolbarsManager != null  ?
						toolbarsManager.StyleResolved : ToolbarStyle.Office2007;

					int borderWidth = GalleryPreviewUIElement.GetTotalBorderWidth(toolbarStyle);	
					// Example: with a border width of 4, a button area of 15, items 40 wide with
					// padding 2 and 3 preview columns, the width is 4 + 15 + (40 + 2) * 3 = 145
					// logical pixels.
					int desiredWidth = borderWidth + this.ButtonAreaWidth;

					Size itemSize = this.ItemSizeInPreviewResolved;
					return new Size(
						desiredWidth + (itemSize.Width + this.ItemPadding.Width) * previewToolSizeInfo.PreviewColumns,
						logicalSize.Height);
				}
			}

			return logicalSize;
		}

		#endregion //CalculateLogicalSizeOfToolInstance

		#region Clone

		/// <summary>
		/// Creates a new copy of the tool using the current infragistics.win.ultrawintoolbars.toolbase.instanceprops settings
		/// </summary>
		/// <param name="cloneNewInstance">True to copy instance property settings</param>
		/// <returns>New menu instance of the this ToolBase</returns>
		protected internal override ToolBase Clone(bool cloneNewInstance)
		{
			// The clone is created with the same key and then copies its settings from this tool
			// through InitializeFrom.
			PopupGalleryTool newTool = new PopupGalleryTool(this.Key);
			newTool.InitializeFrom(this, cloneNewInstance);
			return newTool;
		}

		#endregion //Clone

		#region ContainsAllDisabledItems

		internal override bool ContainsAllDisabledItems
		{
			get
			{
				// if there are items in the gallery, the gallery always has an
				// item area so it is never considered to contain all disabled
				// items
				if (this.Items.Count > 0)
					return false;

				return base.ContainsAllDisabledItems;
			}
		}

		#endregion //ContainsAllDisabledItems

		#region CreateMenuAgent
        
        [StrongNameIdentityPermission(SecurityAction.InheritanceDemand, PublicKey = "002400000480000094000000060200000024000052534131000400000100010001AFA6285B0AF5CDD03AA2B6FDAF33FC4759CF9CD9BCF8B778AE60B9FCF71FC8126B78DBF930519614013B7999297907DD9C00BCC487A14F4C6733FE9ADB96C053F005D7148F1666FCB882A0F9BA4307C85694B3322889DAB357AD5CEFD72CCC45E1B6973BDD2F15B2A300077B8D9DE30739200887C5407C8A68C90345CBC4F1")]
		internal override MenuAgentBase CreateMenuAgent()
		{
			PopupGalleryAgent menuAgent = new PopupGalleryAgent(this);
			this.InitializeMenuAgent(menuAgent);
			return menuAgent;
		}
		#endregion // CreateMenuAgent

		#region CreateUIAutomationStub

		/// <summary>
		/// Returns an instance of a <see cref="ToolBase.ToolBaseUiaProviderStub"/> that is responsible for exposing the 
		/// custom accessibility information about this tool.
		/// </summary>
		/// <returns></returns>
		protected override ToolBase.ToolBaseUiaProviderStub CreateUIAutomationStub()
		{
			return new PopupGalleryToolUiaProviderStub(this);
		}

		#endregion //CreateUIAutomationStub

		#region CreateMenuForMdiMerge

		/// <summary>
		/// Creates a new <see cref="PopupMenuTool"/> instance that can be re-created in another instance of a 
		/// <see cref="UltraToolbarsManager"/>, i.e. during an MDI merge operation and keeps the properties 
		/// that may need to be synchornized after the initial clone is created.
		/// </summary>
		/// <returns>A <see cref="PopupMenuTool"/> instance.</returns>
		protected internal override PopupMenuTool CreateMenuForMdiMerge()
		{
			// Only the key is carried over; the other properties are synchronized after the clone
			// is created.
			PopupGalleryTool menu = new PopupGalleryTool(this.Key);

			return menu;
		}

		#endregion // CreateMenuForMdiMerge

		#region DefaultPreferredSizeOnRibbon

		/// <summary>
		/// Gets the default preferred size of the tool when used on a ribbon.
		/// </summary>
		protected internal override RibbonToolSize DefaultPreferredSizeOnRibbon
		{
			get
			{
				// A tool placed in a button group is shown image-only even if a preview is
				// requested, since a button group has no room for the preview strip.
				if (this.HasInstanceProps && this.InstanceProps.ShouldSerializeButtonGroup())
					return RibbonToolSize.ImageOnly;

				if (this.ShowPreviewInRibbon)
					return RibbonToolSize.Large;

				return base.DefaultPreferredSizeOnRibbon;
			}
		}

		#endregion //DefaultPreferredSizeOnRibbon

		#region DefaultSplitMonitorAction

		/// <summary>
		/// Gets the action for the tool to take when splitting the popup window across monitors.
		/// </summary>
		internal override SplitMonitorAction DefaultSplitMonitorAction
		{
			get
			{
				// With the preview visible the drop-down is anchored to the wider preview
				// rectangle, so the monitor holding most of that rectangle is chosen.
				if (this.IsPreviewVisible)
					return SplitMonitorAction.UseMonitorWithLargerDropRectPortion;
				return base.DefaultSplitMonitorAction;
			}
		}

		#endregion //DefaultSplitMonitorAction

		#region GetAccessibleChild
		/// <summary>
		/// Returns the accessible child at the specified index.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		protected internal override AccessibleObject GetAccessibleChild(int index)
		{
			if ( this.ShowFilterBarResolved || this.HasVisibleItems( ) )
			{
				// Index 0 is the item area; the base children are shifted down by one to make room
				// for it.
				if ( index == 0 )
					return this.ItemAreaMenuItem.AccessibilityObject;

				index--;
			}

			return base.GetAccessibleChild( index );
		}
		#endregion // GetAccessibleChild
		
		#region GetKeyTipLocationInfo

		internal override void GetKeyTipLocationInfo(out Point location, out ContentAlignment alignment)
		{
			// The out parameters are assigned before the base call so they always have a value,
			// even though the base then overwrites them.
			location = Point.Empty;
			alignment = ContentAlignment.TopLeft;

			base.GetKeyTipLocationInfo(out location, out alignment);

			if (!this.IsPreviewVisible)
				return;

			UIElement previewElement = this.PreviewUIElement;
			if (previewElement == null)
				return;

			// If it is a part of the preview then use the preview drop down 
			// button for the location.
			UIElement childElement = previewElement.GetDescendant(typeof(GalleryPreviewDropDownButtonUIElement));
			if (childElement != null)
				previewElement = childElement;

			Rectangle rect = previewElement.Control.RectangleToScreen(previewElement.Rect);

			RibbonGroup ribbonGroup = this.OwningRibbonGroup;

			if (ribbonGroup == null)
				return;

			// The screen top of the element is used for the vertical position only when the ribbon
			// group has no current layout; otherwise the key tip is placed on the center line of
			// the row the tool occupies, so it lines up with the other key tips in that row.
			int locationY = rect.Y;
			RibbonGroupLayoutItem currentToolLayout = ribbonGroup.GetCurrentToolLayout(false);

			if (currentToolLayout != null)
				locationY = ribbonGroup.GetKeyTipCenterLine(currentToolLayout.GetKeyTipToolRowNumber(this));

			// The key tip is centered horizontally on the element, for example between left 100
			// and right 160 it is placed at x = 130.
			int locationX = (rect.Left + rect.Right) / 2;

			location = new Point(locationX, locationY);
		}
		
		#endregion //GetKeyTipLocationInfo

		#region GetLargerToolSizeInfo

		/// <summary>
		/// Returns a ToolSizeInfo that represents a larger size.
		/// </summary>
		/// <param name="toolSizeInfo">ToolSizeInfo that will be resized to provide larger size measurements.</param>
		/// <returns>A ToolSizeInfo instance representing a larger size possibility.</returns>
		protected internal override ToolBase.ToolSizeInfo GetLargerToolSizeInfo(ToolBase.ToolSizeInfo toolSizeInfo)
		{
			if (this.ShowPreviewInRibbon)
			{
				GalleryPreviewToolSizeInfo previewToolSizeInfo = toolSizeInfo as GalleryPreviewToolSizeInfo;

				// Set us to the smallest size.
				if (previewToolSizeInfo == null)
				{
					if (ToolBase.RibbonToolSizeInfo.Large.Equals(toolSizeInfo))
						return new GalleryPreviewToolSizeInfo(this.MinPreviewColumns);
					else
						return new GalleryPreviewToolSizeInfo(this.MaxPreviewColumns);
				}

				Size itemSize = this.ItemSizeInPreviewResolved;
				// Without a positive item width the preview width cannot grow, so no larger size
				// is offered.
				if (itemSize.Width <= 0)
					return null;

				// Growth stops at MaxPreviewColumns or at the number of columns the preview can
				// actually use, whichever is reached first; returning null ends the search for a
				// larger size.
				if (previewToolSizeInfo.PreviewColumns >= this.MaxPreviewColumns ||
					previewToolSizeInfo.PreviewColumns >= this.PreviewInfo.GetMaxColumnsInPreview())
					return null;

				// if we were the size of the menu then change us to
				// our min
				if (previewToolSizeInfo.PreviewColumns < this.MinPreviewColumns)
					return new GalleryPreviewToolSizeInfo(this.MinPreviewColumns);
				
				// otherwise, increase our size by 1
				return new GalleryPreviewToolSizeInfo(previewToolSizeInfo.PreviewColumns + 1);
			}

			return base.GetLargerToolSizeInfo(toolSizeInfo);
		}

		#endregion //GetLargerToolSizeInfo

		#region GetObjectData

		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is written first so that the base deserialization constructor sees all
            // of its own entries; the entries added here use names it does not handle.
            base.GetObjectData( info, context );

			// Every property is written only when its ShouldSerialize method reports a non-default
			// value, which keeps the stream small and lets the deserialization defaults fill in
			// the rest. A new property needs a matching case in the deserialization constructor
			// under the same name, or its saved value is lost.
			if (this.ShouldSerializeActivationActionDelay())
				Utils.SerializeProperty(info, "ActivationActionDelay", this.ExtraSharedProps.activationActionDelay);

			if (this.ShouldSerializeActivationInitialActionDelay())
				Utils.SerializeProperty(info, "ActivationInitialActionDelay", this.ExtraSharedProps.activationInitialActionDelay);

			if (this.ShouldSerializeAllowResizeDropDown())
				Utils.SerializeProperty(info, "AllowResizeDropDown", this.ExtraSharedProps.allowResizeDropDown);

			if (this.ShouldSerializeFilterBarAppearance())
				Utils.SerializeProperty(info, "FilterBarAppearance", this.ExtraSharedProps.filterBarAppearanceHolder);

			// The collections use the Internal variants of their ShouldSerialize checks, so an
			// empty collection is not written and comes back as null.
			if (this.ShouldSerializeGroupFiltersInternal())
				Utils.SerializeProperty(info, "GroupFilters", this.ExtraSharedProps.groupFilters);

			if (this.ShouldSerializeGroupItemAreaPadding())
				Utils.SerializeProperty(info, "GroupItemAreaPadding", this.ExtraSharedProps.groupItemAreaPadding);

			if (this.ShouldSerializeGroupsInternal())
				Utils.SerializeProperty(info, "Groups", this.ExtraSharedProps.groups);

			if (this.ShouldSerializeGroupSettings())
				Utils.SerializeProperty(info, "GroupSettings", this.ExtraSharedProps.groupSettings);

			if (this.ShouldSerializeHotTrackFilterBarAppearance())
				Utils.SerializeProperty(info, "HotTrackFilterBarAppearance", this.ExtraSharedProps.hotTrackFilterBarAppearanceHolder);

			if (this.ShouldSerializeHotTrackPreviewItemAreaAppearance())
				Utils.SerializeProperty(info, "HotTrackPreviewItemAreaAppearance", this.ExtraSharedProps.hotTrackPreviewItemAreaAppearanceHolder);

			if (this.ShouldSerializeItemPadding())
				Utils.SerializeProperty(info, "ItemPadding", this.ExtraSharedProps.itemPadding);

			if (this.ShouldSerializeItemsInternal())
				Utils.SerializeProperty(info, "Items", this.ExtraSharedProps.items);

			if (this.ShouldSerializeItemSettings())
				Utils.SerializeProperty(info, "ItemSettings", this.ExtraSharedProps.itemSettings);

			if (this.ShouldSerializeItemSizeInDropDown())
				Utils.SerializeProperty(info, "ItemSizeInDropDown", this.ExtraSharedProps.itemSizeInDropDown);

			if (this.ShouldSerializeItemSizeInPreview())
				Utils.SerializeProperty(info, "ItemSizeInPreview", this.ExtraSharedProps.itemSizeInPreview);

			if (this.ShouldSerializeItemStyle())
				Utils.SerializeProperty(info, "ItemStyle", this.ExtraSharedProps.itemStyle);

			if (this.ShouldSerializeMaxDropDownColumns())
				Utils.SerializeProperty(info, "MaxDropDownColumns", this.ExtraSharedProps.maxDropDownColumns);

			if (this.ShouldSerializeMaxPreviewColumns())
				Utils.SerializeProperty(info, "MaxPreviewColumns", this.ExtraSharedProps.maxPreviewColumns);

			if (this.ShouldSerializeMinDropDownColumns())
				Utils.SerializeProperty(info, "MinDropDownColumns", this.ExtraSharedProps.minDropDownColumns);

			if (this.ShouldSerializeMinPreviewColumns())
				Utils.SerializeProperty(info, "MinPreviewColumns", this.ExtraSharedProps.minPreviewColumns);

			if (this.ShouldSerializePreferredDropDownColumns())
				Utils.SerializeProperty(info, "PreferredDropDownColumns", this.ExtraSharedProps.preferredDropDownColumns);

			if (this.ShouldSerializePreviewItemAreaAppearance())
                Utils.SerializeProperty(info, "PreviewItemAreaAppearance", this.ExtraSharedProps.previewItemAreaAppearanceHolder);
            
			if (this.ShouldSerializeSelectedGroupFilterKey())
                Utils.SerializeProperty(info, "SelectedGroupFilterKey", this.ExtraSharedProps.selectedGroupFilterKey);
            
			if (this.ShouldSerializeSelectedItemKey())
                Utils.SerializeProperty(info, "SelectedItemKey", this.ExtraSharedProps.selectedItemKey);

			if (this.ShouldSerializeShowFilterBar())
				Utils.SerializeProperty(info, "ShowFilterBar", this.ExtraSharedProps.showFilterBar);

			if (this.ShouldSerializeShowItemText())
				Utils.SerializeProperty(info, "ShowItemText", this.ExtraSharedProps.showItemText);

			if (this.ShouldSerializeShowPreviewInRibbon())
				Utils.SerializeProperty(info, "ShowPreviewInRibbon", this.ExtraSharedProps.showPreviewInRibbon);

			if (this.ShouldSerializeUseLargeImagesInItems())
				Utils.SerializeProperty(info, "UseLargeImagesInItems", this.ExtraSharedProps.useLargeImagesInItems);
        }

        #endregion //GetObjectData
        
		#region GetRibbonToolUIElement

		/// <summary>
		/// Creates the ui element for the popup gallery
		/// </summary>
		/// <param name="tool">Tool associated with UI element</param>
		/// <param name="parentElement">UIElement the new element will be constructed in</param>
		/// <param name="previousElement">UIElement constructed for the previous tool or null if this is the first tool</param>
		/// <param name="drawAsActive">Indicates the tool should be rendered as if it is active</param>
		/// <param name="drawAsPressed">Indicates the tool should be rendered as if it is pressed</param>
		/// <returns>UIElement created for tool in specified parent</returns>
		protected internal override UIElement GetRibbonToolUIElement( ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed )
		{
			// The preview element is used only while the current size is a preview size; at other
			// sizes the tool draws as an ordinary ribbon button. GetRibbonToolUIElementType tests
			// the same condition and must stay in step with it.
			if ( this.ShowPreviewInRibbon )
			{
				GalleryPreviewToolSizeInfo previewToolSizeInfo = this.CurrentToolSizeInfo as GalleryPreviewToolSizeInfo;
				if ( previewToolSizeInfo != null )
					return this.GetPreviewUIElement( tool, parentElement, previousElement, drawAsActive, drawAsPressed );
			} 

			return base.GetRibbonToolUIElement( tool, parentElement, previousElement, drawAsActive, drawAsPressed );
		}

		#endregion // GetRibbonToolUIElement

		#region GetRibbonToolUIElementType

		/// <summary>
		/// Type of element used to display the tool on the ribbon
		/// </summary>
		protected internal override Type GetRibbonToolUIElementType()
		{
			if (this.ShowPreviewInRibbon)
			{
				GalleryPreviewToolSizeInfo previewToolSizeInfo = this.CurrentToolSizeInfo as GalleryPreviewToolSizeInfo;
				if (previewToolSizeInfo != null)
					return typeof(GalleryPreviewUIElement);
			}

			return base.GetRibbonToolUIElementType();
		}

		#endregion //GetRibbonToolUIElementType

        #region GetSmallerToolSizeInfo

        /// <summary>
        /// Returns a ToolSizeInfo that represents a smaller size.
        /// </summary>
        /// <param name="toolSizeInfo">ToolSizeInfo that will be resized to provide smaller size measurements.</param>
        /// <returns>A ToolSizeInfo instance representing a smaller size possibility.</returns>
        protected internal override ToolBase.ToolSizeInfo GetSmallerToolSizeInfo(ToolBase.ToolSizeInfo toolSizeInfo)
        {
            // Sizes that are not preview sizes are handled by the base class, so shrinking below
            // Large follows the normal ribbon rules.
            if (this.ShowPreviewInRibbon && toolSizeInfo is GalleryPreviewToolSizeInfo)
            {
                GalleryPreviewToolSizeInfo previewToolSizeInfo = toolSizeInfo as GalleryPreviewToolSizeInfo;

                if (previewToolSizeInfo == null)
                    return ToolBase.RibbonToolSizeInfo.Large;

                // If this is the minimum size then return large (which may
                // actually force this to be smaller).
                //
                if (previewToolSizeInfo.PreviewColumns <= this.MinPreviewColumns)
                    return ToolBase.RibbonToolSizeInfo.Large;

                // Otherwise the preview shrinks by one column at a time, mirroring the one-column
                // steps in GetLargerToolSizeInfo.
                return new PopupGalleryTool.GalleryPreviewToolSizeInfo(
                    previewToolSizeInfo.PreviewColumns - 1);
            }

            return base.GetSmallerToolSizeInfo(toolSizeInfo);
        }

        #endregion //GetSmallerToolSizeInfo
	}
	#endregion //PopupGalleryTool
}
