/*
 * Internal and a few public properties of the explorer bar control, which derive settings and
 * cached resources from its current state. Most of them follow one lazy pattern: a backing field
 * is created or loaded on the first read and reused afterward. This covers the helper managers
 * (visible groups, metrics, pane expansion, context menus, editor owner) and the images and
 * cursors read from embedded resources. Resolved properties combine Style and ViewStyleResolved
 * with user settings, as in the scrollbar decision and the flyout size. ActivateableGroupsAndItems
 * rebuilds its navigation list only when its dirty flag is set. The quick customize menu swaps the
 * control's ContextMenu for a moment while OnContextMenuChanged holds back the change event.
 */
namespace Infragistics.Win.UltraWinExplorerBar
{
	#region Using directives

	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Windows.Forms;
	using Infragistics.Shared;
	using Infragistics.Win.AppStyling;

	#endregion // Using directives

	public partial class UltraExplorerBar
	{
		#region Navigation Pane

		/// <summary>
		/// Returns the size of the navigation pane flyout after the minimum and maximum sizes have been applied.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Size NavigationPaneFlyoutSizeResolved
		{
			get
			{
				System.Drawing.Size size = this.NavigationPaneFlyoutSize;
				// Size.IsEmpty is true only when both dimensions are zero, so a partial size such
				// as 0x50 skips the fallback and goes straight to clamping. The fallback uses the
				// expanded pane width and the current group area height, so a width of 200 and a
				// height of 300 give 200x300 before clamping.
				if (size.IsEmpty)
				{
					int height = this.Metrics.NavigationPane.CurrentGroupAreaHeight;
					size = new System.Drawing.Size(this.NavigationPaneExpansionManager.ExpandedWidth, height);
				}

				// Clamping applies to both the explicit size and the fallback size; the size is
				// passed by ref and adjusted in place.
				this.NavigationPaneExpansionManager.ApplyMinMaxFlyoutSize(ref size, this.NavigationPaneFlyoutMinimumSizeResolved, this.NavigationPaneFlyoutMaximumSizeResolved);
				return size;
			}
		}

		/// <summary>
		/// Indicates whether the flyout of the collapsed navigation pane is currently displayed.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsNavigationPaneFlyoutVisible
		{
			get
			{
				// An expanded pane always reports false, whatever the expansion manager's own
				// flyout flag says.
				if (this.IsNavigationPaneCollapsed)
					return this.NavigationPaneExpansionManager.IsFlyoutVisible;

				return false;
			}
		}

		internal NavigationPaneExpansionManager NavigationPaneExpansionManager
		{
			get
			{
				// The manager is created on the first read and shared by every later caller,
				// including the flyout size and activation logic in this class.
				if (this.navigationPaneExpansionManager == null)
					this.navigationPaneExpansionManager = new NavigationPaneExpansionManager(this);

				return this.navigationPaneExpansionManager;
			}
		}

		/// <summary>
		/// Determines whether the navigation overflow button area is displayed.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBar_P_NavigationOverflowButtonAreaVisible")]
		[LocalizedCategory("LC_Appearance")]
		public bool NavigationOverflowButtonAreaVisible
		{
			get { return this.navigationOverflowButtonAreaVisible; }
			set
			{
				// Assigning the current value does nothing, so no invalidation or property change
				// notification occurs.
				if (value != this.navigationOverflowButtonAreaVisible)
				{
					this.navigationOverflowButtonAreaVisible = value;
					// The visible groups list, the cached navigation pane metrics and the child UI
					// elements are all marked dirty so they are recomputed on next use, and only
					// then are listeners notified.
					this.VisibleGroupsManager.VisibleGroupsDirty = true;
					this.Metrics.NavigationPane.ResetCachedMetrics();
					this.DirtyChildElements();
					this.NotifyPropChange(PropertyIds.NavigationOverflowButtonAreaVisible);
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="NavigationOverflowButtonAreaVisible"/> property is set to a non-default value.
		/// </summary>
		/// <returns>True if the property needs to be serialized.</returns>
		protected bool ShouldSerializeNavigationOverflowButtonAreaVisible()
		{
			// The default is true, so only a false value is serialized.
			return !this.navigationOverflowButtonAreaVisible;
		}

		/// <summary>
		/// Resets the <see cref="NavigationOverflowButtonAreaVisible"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNavigationOverflowButtonAreaVisible()
		{
			// This goes through the setter, so when the value was false the dirtying and the
			// change notification run as well.
			this.NavigationOverflowButtonAreaVisible = true;
		}

		internal System.Drawing.Color NavigationSplitterBarGrabHandleLightShadingColor
		{
			get
			{
				System.Drawing.Color color;
				// Office2003 and Office2007 take their own palette colors; every other view style
				// uses the system ControlLightLight color.
				switch (this.ViewStyleResolved)
				{
					case UltraExplorerBarViewStyle.Office2003:
						color = Office2003Colors.OutlookNavPaneSplitterLightSquare;
						break;
					case UltraExplorerBarViewStyle.Office2007:
						color = Office2007ColorTable.Colors.OutlookNavPaneSplitterLightSquare;
						break;
					default:
						color = System.Drawing.SystemColors.ControlLightLight;
						break;
				}

				return color;
			}
		}

		#endregion // Navigation Pane

		#region Activation

		internal GroupArrayList ActivateableGroups
		{
			get { return this.VisibleGroupsManager.ActivateableGroupsArray; }
		}

		internal ActivateableGroupsAndItemsArrayList ActivateableGroupsAndItems
		{
			get
			{
				// The initial capacity is ten slots per group, so 4 groups give 40; the list still
				// grows if more entries are added.
				if (this.activateableGroupsAndItems == null)
					this.activateableGroupsAndItems = new ActivateableGroupsAndItemsArrayList(this, this.Groups.Count * 10);

				// The list is rebuilt only while the dirty flag is set; otherwise the list from
				// the last build is returned as it is, so any change that affects activation has
				// to set ActivateableGroupsAndItemsDirty.
				if (this.ActivateableGroupsAndItemsDirty)
				{
					// The flag is cleared first and the list emptied, so a rebuild always starts
					// from nothing.
					this.ActivateableGroupsAndItemsDirty = false;
					this.activateableGroupsAndItems.Clear();

					// In the navigation pane the order is the selected group's items, then the
					// activateable groups, then the quick customize button; with no selected group
					// the list stays empty.
					if (this.IsOutlookNavigationPaneStyle)
					{
						UltraExplorerBarGroup selectedGroup = this.SelectedGroup;
						if (selectedGroup != null)
						{
							bool isCollapsed = this.IsNavigationPaneCollapsed;
							// This can be true only when the pane is collapsed.
							bool isFlyoutVisible = isCollapsed && this.NavigationPaneExpansionManager.IsFlyoutVisible;

							// The items of the selected group are only reachable when they are displayed.
							if (!isCollapsed || isFlyoutVisible)
							{
								for (int i = 0; i < selectedGroup.ActivateableItems.Count; i++)
									this.activateableGroupsAndItems.Add(selectedGroup.ActivateableItems[i]);
							}

							// Traced cases: an expanded pane lists items, groups and the button; a
							// collapsed pane with its flyout open lists only items; a collapsed
							// pane without a flyout lists only groups and the button.
							if (!isFlyoutVisible)
							{
								GroupArrayList activateableGroups = this.ActivateableGroups;
								for (int i = 0; i < activateableGroups.Count; i++)
									this.activateableGroupsAndItems.Add(activateableGroups[i]);

								NavigationOverflowQuickCustomizeButtonUIElement quickCustomizeButton = this.NavigationOverflowQuickCustomizeButtonUIElement;
								if (quickCustomizeButton != null)
									this.activateableGroupsAndItems.Add(quickCustomizeButton);
							}
						}
					}
					else
					{
						// Other styles list each visible group followed by its items; a group that
						// is not itself activateable still adds its items.
						GroupArrayList visibleGroups = this.VisibleGroups;
						for (int i = 0; i < visibleGroups.Count; i++)
						{
							if (visibleGroups[i].IsActivateable)
								this.activateableGroupsAndItems.Add(visibleGroups[i]);

							for (int j = 0; j < visibleGroups[i].ActivateableItems.Count; j++)
								this.activateableGroupsAndItems.Add(visibleGroups[i].ActivateableItems[j]);
						}
					}
				}

				return this.activateableGroupsAndItems;
			}
		}

		internal bool ActivateableGroupsAndItemsDirty
		{
			get { return this.activateableGroupsAndItemsDirty; }
			set { this.activateableGroupsAndItemsDirty = value; }
		}

		internal int ActivateableItemsVersion
		{
			get { return this.activateableItemsVersion; }
			set { this.activateableItemsVersion = value; }
		}

		internal ActiveControlInfo ActiveControlInfo
		{
			get
			{
				if (this.activeControlInfo == null)
					this.activeControlInfo = new ActiveControlInfo();

				return this.activeControlInfo;
			}
		}

		#endregion // Activation

		#region Internal Properties

		internal bool AllContainerControlsNeedRefresh
		{
			get { return this.allContainerControlsNeedRefresh; }
			set { this.allContainerControlsNeedRefresh = value; }
		}

		internal AnimationStage AnimationStageBefore
		{
			get { return this.animationStageBefore; }
		}

		internal AnimationStage AnimationStageAfter
		{
			get { return this.animationStageAfter; }
		}

		/// <summary>
		/// Only the explorer bar style uses ColumnCount; every other style is laid out in a single
		/// column.
		/// </summary>
		internal int ColumnCountResolved
		{
			get
			{
				if (this.IsExplorerBarStyle)
					return this.ColumnCount;

				return 1;
			}
		}

		internal ContextMenuManager ContextMenuManager
		{
			get
			{
				if (this.contextMenuManager == null)
					this.contextMenuManager = new ContextMenuManager(this);

				return this.contextMenuManager;
			}
		}

		/// <summary>
		/// Only the explorer bar and Visual Studio 2005 toolbox styles return true.
		/// </summary>
		internal bool CurrentStyleSupportsExpandableGroups
		{
			get { return this.IsExplorerBarStyle || this.IsVisualStudio2005ToolboxStyle; }
		}

		internal bool CurrentStyleSupportsScrollableGroups
		{
			get { return this.IsExplorerBarStyle || this.IsVisualStudio2005ToolboxStyle; }
		}

		internal EmbeddableEditorBase DefaultEditor
		{
			get
			{
				// A text editor is created on first use and serves as the fallback editor.
				if (this.defaultEmbeddableEditor == null)
					this.defaultEmbeddableEditor = new EditorWithText();

				return this.defaultEmbeddableEditor;
			}
		}

		internal System.Drawing.Image DefaultNavigationOverflowButtonImage
		{
			get
			{
				// If the resource is missing, LoadResourceImage returns null, so the field stays
				// null and the load is attempted again on the next read.
				if (this.defaultNavigationOverflowButtonImage == null)
					this.defaultNavigationOverflowButtonImage = LoadResourceImage("DefaultNavigationOverflowButtonImage.ico");

				return this.defaultNavigationOverflowButtonImage;
			}
		}

		internal bool DesignModeBeginInitCalled
		{
			get { return this.designModeBeginInitCalled; }
			set
			{
				// The assigned value is ignored: the first assignment, even of false, sets the
				// flag to true, and every later assignment returns at once.
				if (this.designModeBeginInitCalled)
					return;

				this.designModeBeginInitCalled = true;

				// The backing field is checked so that, with no group collection yet, nothing is
				// marked; otherwise every existing group is flagged Inherited.
				if (this.groups != null)
				{
					foreach (UltraExplorerBarGroup group in this.Groups)
						group.Inherited = true;
				}
			}
		}

		internal IDesignerHost DesignerHost
		{
			// Component.GetService returns null when the control has no site, so callers must
			// handle a null host.
			get { return this.GetService(typeof(IDesignerHost)) as IDesignerHost; }
		}

		internal bool DraggingSplitterBar
		{
			get { return this.draggingSplitterBar; }
		}

		#endregion // Internal Properties

		#region Images

		internal System.Drawing.Image ExpansionButtonImage
		{
			get
			{
				// The indicator is drawn once for this control and cached until the field is
				// cleared.
				if (this.expansionButtonImage == null)
					this.expansionButtonImage = ExplorerBarDrawingHelper.DrawExplorerBarExpandionIndicator(this);

				return this.expansionButtonImage;
			}
		}

		internal System.Drawing.Image ExpansionButtonImageResolved
		{
			// The application style's collapsed image wins only when ResolveStyledImage allows it;
			// otherwise the drawn indicator is used.
			get { return this.ResolveStyledImage("ExpansionButtonCollapsedImage", this.ExpansionButtonImage); }
		}

		internal System.Drawing.Image ExpansionButtonImageRotated
		{
			get
			{
				// The rotated copy is a new bitmap of the drawn indicator turned 180 degrees. If
				// the base image is null, the field stays null and is retried on the next read.
				if (this.expansionButtonImageRotated == null)
				{
					System.Drawing.Image image = this.ExpansionButtonImage;
					if (image != null)
					{
						System.Drawing.Bitmap rotated = new System.Drawing.Bitmap(image);
						rotated.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
						this.expansionButtonImageRotated = rotated;
					}
				}

				return this.expansionButtonImageRotated;
			}
		}

		internal System.Drawing.Image ExpansionButtonImageRotatedResolved
		{
			get { return this.ResolveStyledImage("ExpansionButtonExpandedImage", this.ExpansionButtonImageRotated); }
		}

		// Returns the image of the application style's role property when the style takes
		// precedence over the control's settings; otherwise the supplied default image.
		private System.Drawing.Image ResolveStyledImage(string rolePropertyName, System.Drawing.Image defaultImage)
		{
			// The checks run in order: a role without the property, a resolution order that uses
			// the style neither before nor after, or a style value that is not an Image all give
			// the default.
			if (!this.ComponentRole.HasProperty(rolePropertyName))
				return defaultImage;

			ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this);
			if (!order.UseStyleAfter && !order.UseStyleBefore)
				return defaultImage;

			System.Drawing.Image styleImage = this.ComponentRole.GetProperty(rolePropertyName) as System.Drawing.Image;
			if (styleImage == null)
				return defaultImage;

			// The style image wins only when the style resolves before the control's settings;
			// with only UseStyleAfter set, the control's default image is returned even though the
			// style supplies one.
			if (order.UseStyleBefore)
				return styleImage;

			return defaultImage;
		}

		internal System.Drawing.Image ExpansionIndicatorCollapsedImage
		{
			get
			{
				if (this.expansionIndicatorCollapsedImage == null)
					this.expansionIndicatorCollapsedImage = LoadResourceImage("ExpansionIndicator_Collapsed.bmp");

				return this.expansionIndicatorCollapsedImage;
			}
		}

		internal System.Drawing.Image ExpansionIndicatorExpandedImage
		{
			get
			{
				if (this.expansionIndicatorExpandedImage == null)
					this.expansionIndicatorExpandedImage = LoadResourceImage("ExpansionIndicator_Expanded.bmp");

				return this.expansionIndicatorExpandedImage;
			}
		}

		// Loads an image embedded next to this type; null if the resource is missing.
		private static System.Drawing.Image LoadResourceImage(string resourceName)
		{
			// The resource name is resolved relative to the namespace of UltraExplorerBar. The
			// stream is not closed here, since Image.FromStream needs its stream to stay open for
			// the image's lifetime.
			System.IO.Stream stream = typeof(UltraExplorerBar).Module.Assembly.GetManifestResourceStream(typeof(UltraExplorerBar), resourceName);
			if (stream != null)
				return System.Drawing.Image.FromStream(stream);

			return null;
		}

		#endregion // Images

		#region Layout

		internal System.Drawing.Rectangle GroupAreaRect
		{
			get
			{
				// The area inside the borders loses the scroll bar width on its right when a bar
				// is needed, then the margins; a width of 200 with a 17-pixel bar leaves 183
				// before the margins are removed.
				System.Drawing.Rectangle rect = this.ControlUIElement.RectInsideBorders;
				if (this.NeedScrollBar)
					rect.Width -= this.ScrollBarWidth;

				return UltraExplorerBarUtility.RectMinusMargins(rect, this.MarginsResolved);
			}
		}

		internal System.Drawing.Size GroupHeaderImageSize
		{
			get
			{
				// The cache is recomputed when dirty or when it holds an empty size, so a
				// genuinely empty image size would be recomputed on every read.
				if (this.cachedGroupHeaderImageSize == System.Drawing.Size.Empty || this.cachedGroupHeaderImageSizeDirty)
				{
					System.Drawing.Size imageSize = this.UseLargeGroupHeaderImagesResolved ? this.ImageSizeLarge : this.ImageSizeSmall;
					this.cachedGroupHeaderImageSize = new System.Drawing.Size(imageSize.Width, imageSize.Height);
					this.cachedGroupHeaderImageSizeDirty = false;
				}

				return this.cachedGroupHeaderImageSize;
			}
		}

		internal static System.Drawing.Point HiddenContainerControlLocation
		{
			// A fixed point far outside any normal client area; a new Point is returned on each
			// read.
			get { return new System.Drawing.Point(-10000, -10000); }
		}

		internal bool IgnoreContainerControlRemoval
		{
			get { return this.ignoreContainerControlRemoval; }
			set { this.ignoreContainerControlRemoval = value; }
		}

		#endregion // Layout

		#region State

		internal bool IsActiveItemInCollapsedGroup
		{
			get
			{
				// An active item with no group, or no active item at all, counts as not being in a
				// collapsed group.
				if (this.ActiveItem != null && this.ActiveItem.Group != null)
					return !this.ActiveItem.Group.ExpandedResolved;

				return false;
			}
		}

		internal bool IsInitializing
		{
			get { return this.isInitializing; }
		}

		internal bool IsDeserializing
		{
			get { return this.isDeserializing; }
		}

		internal bool IsDesignMode
		{
			get { return this.DesignMode; }
		}

		internal bool IsDisplayingDesignerDialog
		{
			get { return this.isDisplayingDesignerDialog; }
		}

		internal bool IsExplorerBarStyle
		{
			get { return this.Style == UltraExplorerBarStyle.ExplorerBar; }
		}

		internal bool IsGroupScrollingRequired
		{
			get
			{
				// The scroll bar width is not subtracted, because GroupAreaRect reads
				// NeedScrollBar, which reads this property; using GroupAreaRect here would call
				// back into it.
				if (this.CurrentStyleSupportsScrollableGroups)
				{
					System.Drawing.Rectangle rect = UltraExplorerBarUtility.RectMinusMargins(this.ControlUIElement.RectInsideBorders, this.MarginsResolved);
					// Scrolling is needed once the total scroll height of the visible groups
					// exceeds the height inside the borders and margins.
					return this.VisibleGroupsManager.ScrollHeight > rect.Height;
				}

				return false;
			}
		}

		internal bool IsInEditMode
		{
			get
			{
				// Edit mode is true when either the active group or the active item is editing;
				// the group is checked first.
				if (this.ActiveGroup != null && this.ActiveGroup.IsInEditMode)
					return true;

				if (this.ActiveItem != null && this.ActiveItem.IsInEditMode)
					return true;

				return false;
			}
		}

		internal bool IsActiveItemInEditMode
		{
			get
			{
				if (this.ActiveItem != null)
					return this.ActiveItem.IsInEditMode;

				return false;
			}
		}

		internal bool IsActiveGroupInEditMode
		{
			get
			{
				if (this.ActiveGroup != null)
					return this.ActiveGroup.IsInEditMode;

				return false;
			}
		}

		internal EmbeddableUIElementBase ElementBeingEdited
		{
			get
			{
				EmbeddableUIElementBase element = null;

				// The active item takes precedence over the active group, and each is used only
				// when it currently has a UI element; otherwise the result is null.
				if (this.IsActiveItemInEditMode)
				{
					if (this.ActiveItem.UIElement != null)
						element = this.ActiveItem.SettingsResolved.Editor.ElementBeingEdited;
				}
				else if (this.IsActiveGroupInEditMode && UltraExplorerBarUtility.GetGroupUIElement(this.ActiveGroup) != null)
				{
					element = this.ActiveGroup.SettingsResolved.Editor.ElementBeingEdited;
				}

				return element;
			}
		}

		internal bool IsToolboxStyle
		{
			get { return this.Style == UltraExplorerBarStyle.Toolbox; }
		}

		internal bool IsListbarStyle
		{
			get { return this.Style == UltraExplorerBarStyle.Listbar; }
		}

		internal bool IsVisualStudio2005ToolboxStyle
		{
			get { return this.Style == UltraExplorerBarStyle.VisualStudio2005Toolbox; }
		}

		internal bool IsMultiColumn
		{
			get
			{
				// The backing field is read directly, so only the explorer bar style with more
				// than one column counts as multi-column.
				if (this.IsExplorerBarStyle)
					return this.columnCount > 1;

				return false;
			}
		}

		internal bool IsQuickCustomizeButtonActive
		{
			get { return this.isQuickCustomizeButtonActive; }
			set
			{
				// Unlike most setters here, this one runs even when the value is unchanged.
				this.isQuickCustomizeButtonActive = value;

				// Activating the button clears the active group and item fields directly rather
				// than through their properties, so the button is the only active element.
				if (value)
				{
					this.activeGroup = null;
					this.activeItem = null;
				}

				this.DirtyChildElements();
				// The accessibility Focus notification is raised for both true and false.
				this.AccessibilityNotifyClientsInternal(AccessibleEvents.Focus, this.GetQuickCustomizeAccessibleIndex());
			}
		}

		internal bool IsOutlookNavigationPaneStyle
		{
			get { return this.Style == UltraExplorerBarStyle.OutlookNavigationPane; }
		}

		internal bool IsViewStyleExplorerBar
		{
			get { return this.ViewStyleResolved == UltraExplorerBarViewStyle.XPExplorerBar; }
		}

		internal bool IsViewStyleOffice2000
		{
			get { return this.ViewStyleResolved == UltraExplorerBarViewStyle.Office2000; }
		}

		internal bool IsViewStyleOffice2003
		{
			get { return this.ViewStyleResolved == UltraExplorerBarViewStyle.Office2003; }
		}

		internal bool IsViewStyleOffice2007
		{
			get { return this.ViewStyleResolved == UltraExplorerBarViewStyle.Office2007; }
		}

		internal bool IsViewStyleVisualStudio2005
		{
			get { return this.ViewStyleResolved == UltraExplorerBarViewStyle.VisualStudio2005; }
		}

		internal bool IsViewStyleXP
		{
			get { return this.ViewStyleResolved == UltraExplorerBarViewStyle.XP; }
		}

		internal uint ItemHeightVersion
		{
			get { return this.itemHeightVersion; }
		}

		internal int ItemPositionsVersion
		{
			get { return this.itemPositionsVersion; }
			set { this.itemPositionsVersion = value; }
		}

		internal int ItemSortVersion
		{
			get { return this.itemSortVersion; }
		}

		internal UltraExplorerBarGroup LastGroupToReceiveMouseDown
		{
			// The result is null when the last mouse-down target was an item rather than a group.
			get { return this.lastGroupOrItemToReceiveMouseDown as UltraExplorerBarGroup; }
		}

		internal Metrics Metrics
		{
			get
			{
				if (this.metrics == null)
					this.metrics = new Metrics(this);

				return this.metrics;
			}
		}

		#endregion // State

		#region Navigation Area

		internal NavigationAreaUIElement NavigationAreaUIElement
		{
			get
			{
				// Both lookups walk the current UI element tree; the result is null if either the
				// group area or the navigation area is not present.
				GroupAreaUIElement groupArea = this.ControlUIElement.GetDescendant(typeof(GroupAreaUIElement)) as GroupAreaUIElement;
				if (groupArea != null)
					return groupArea.GetDescendant(typeof(NavigationAreaUIElement)) as NavigationAreaUIElement;

				return null;
			}
		}

		private System.Drawing.Image NavigationOverflowQuickCustomizeImage
		{
			get
			{
				if (this.navigationOverflowQuickCustomizeImage == null)
					this.navigationOverflowQuickCustomizeImage = ExplorerBarDrawingHelper.DrawNavigationOverflowQuickCustomizeButton(this);

				return this.navigationOverflowQuickCustomizeImage;
			}
		}

		internal NavigationSplitterBarUIElement NavigationSplitterBarUIElement
		{
			get
			{
				GroupAreaUIElement groupArea = this.ControlUIElement.GetDescendant(typeof(GroupAreaUIElement)) as GroupAreaUIElement;
				if (groupArea != null)
					return groupArea.GetDescendant(typeof(NavigationSplitterBarUIElement)) as NavigationSplitterBarUIElement;

				return null;
			}
		}

		internal System.Drawing.Size NavigationOverflowButtonImageSize
		{
			get
			{
				// The size follows UseLargeNavigationOverflowButtonImages and is cached until
				// dirtied.
				if (this.cachedNavigationOverflowButtonImageSize == System.Drawing.Size.Empty || this.cachedNavigationOverflowButtonImageSizeDirty)
				{
					System.Drawing.Size imageSize = this.UseLargeNavigationOverflowButtonImages ? this.ImageSizeLarge : this.ImageSizeSmall;
					this.cachedNavigationOverflowButtonImageSize = new System.Drawing.Size(imageSize.Width, imageSize.Height);
					this.cachedNavigationOverflowButtonImageSizeDirty = false;
				}

				return this.cachedNavigationOverflowButtonImageSize;
			}
		}

		internal System.Drawing.Size NavigationQuickCustomizeButtonImageSize
		{
			get
			{
				if (this.cachedNavigationQuickCustomizeButtonImageSize == System.Drawing.Size.Empty || this.cachedNavigationQuickCustomizeButtonImageSizeDirty)
				{
					System.Drawing.Size imageSize = this.UseLargeNavigationOverflowButtonImages ? this.ImageSizeLarge : this.ImageSizeSmall;
					this.cachedNavigationQuickCustomizeButtonImageSize = new System.Drawing.Size(imageSize.Width, imageSize.Height);
					// Unlike the overflow button size, this one is also scaled for the control's
					// DPI before it is cached.
					this.cachedNavigationQuickCustomizeButtonImageSize = DpiUtilities.ConvertToScaledDpi(this, this.cachedNavigationQuickCustomizeButtonImageSize);
					this.cachedNavigationQuickCustomizeButtonImageSizeDirty = false;
				}

				return this.cachedNavigationQuickCustomizeButtonImageSize;
			}
		}

		internal System.Drawing.Size MaxNavigationOverflowButtonImageSizeResolved
		{
			get
			{
				System.Drawing.Size overflowSize = this.NavigationOverflowButtonImageSize;
				System.Drawing.Size quickCustomizeSize = this.NavigationQuickCustomizeButtonImageSize;
				// Each dimension takes the larger value on its own: 24x16 and 20x20 give 24x20.
				return new System.Drawing.Size(Math.Max(overflowSize.Width, quickCustomizeSize.Width), Math.Max(overflowSize.Height, quickCustomizeSize.Height));
			}
		}

		#endregion // Navigation Area

		#region Scrolling

		internal bool NeedScrollBar
		{
			get
			{
				// Each read recomputes the value and stores it in needScrollBar, which
				// ScrollBarWidth reads after calling ConfigureScrollBar.
				if (!this.CurrentStyleSupportsScrollableGroups)
				{
					this.needScrollBar = false;
				}
				else
				{
					switch (this.Scrollbars)
					{
						// Automatic shows the bar only when the group content is taller than the
						// available height.
						case ScrollbarStyle.Automatic:
							this.needScrollBar = this.IsGroupScrollingRequired;
							break;
						case ScrollbarStyle.Always:
							// While an animation is pending, honour the setting that was in effect before it.
							if (this.IsAnimationPending && this.animationScrollbarsValueOriginal != ScrollbarStyle.Always)
								this.needScrollBar = this.IsGroupScrollingRequired;
							else
								this.needScrollBar = true;
							break;
						// Any other setting hides the bar.
						default:
							this.needScrollBar = false;
							break;
					}
				}

				return this.needScrollBar;
			}
		}

		#endregion // Scrolling

		#region Quick Customize Menu

		internal System.Drawing.Image QuickCustomizeMenuShowFewerButtonsImage
		{
			get
			{
				if (this.showFewerButtonsImage == null)
					this.showFewerButtonsImage = LoadResourceImage("ShowFewerButtons.ico");

				return this.showFewerButtonsImage;
			}
		}

		internal System.Drawing.Image QuickCustomizeMenuShowMoreButtonsImage
		{
			get
			{
				if (this.showMoreButtonsImage == null)
					this.showMoreButtonsImage = LoadResourceImage("ShowMoreButtons.ico");

				return this.showMoreButtonsImage;
			}
		}

		#endregion // Quick Customize Menu

		#region ScrollBar

		internal Infragistics.Win.UltraWinScrollBar.ScrollBarInfo ScrollBar
		{
			get
			{
				// ConfigureScrollBar runs on every read, before the field is returned.
				this.ConfigureScrollBar();
				return this.scrollBar;
			}
		}

		internal int ScrollBarWidth
		{
			get
			{
				this.ConfigureScrollBar();

				if (this.needScrollBar)
					return this.GetScrollBarWidth();

				return 0;
			}
		}

		internal int ScrollPosition
		{
			get { return this.scrollPosition; }
			set
			{
				// The assignment is ignored when the value is unchanged or when the style cannot
				// scroll.
				if (value != this.scrollPosition && this.CurrentStyleSupportsScrollableGroups)
				{
					// VerifyScrollPosition adjusts the requested value; if the result equals the
					// current position, nothing is refreshed.
					int verifiedPosition = this.VerifyScrollPosition(value);
					if (this.scrollPosition == verifiedPosition)
						return;

					this.scrollPosition = verifiedPosition;

					// The scroll bar is updated only when its value differs from the new position.
					if (this.ScrollBar != null && this.ScrollBar.Value != this.scrollPosition)
						this.ScrollBar.Value = this.scrollPosition;

					// The child elements are dirtied and re-verified before both the window and
					// the control element are invalidated; the window is invalidated only once its
					// handle exists.
					this.DirtyChildElements(false);
					this.ControlUIElement.VerifyChildElements(true);

					if (this.IsHandleCreated)
						this.Invalidate(true);

					this.ControlUIElement.Invalidate(true);
				}
			}
		}

		#endregion // ScrollBar

		#region ShowNavigationOverflowButtonAreaQuickCustomizeMenu

		internal void ShowNavigationOverflowButtonAreaQuickCustomizeMenu()
		{
			// The menu is shown only in the Outlook navigation pane style.
			if (!this.IsOutlookNavigationPaneStyle)
				return;

			// The menu appears at the mouse position, in client coordinates, unless the quick
			// customize button is found.
			System.Drawing.Point location = this.PointToClient(Control.MousePosition);

			// Show the menu next to the quick customize button when it is displayed.
			NavigationOverflowButtonAreaUIElement buttonArea = this.NavigationOverflowButtonAreaUIElement;
			if (buttonArea != null)
			{
				NavigationOverflowQuickCustomizeButtonUIElement button = buttonArea.GetDescendant(typeof(NavigationOverflowQuickCustomizeButtonUIElement)) as NavigationOverflowQuickCustomizeButtonUIElement;
				if (button != null)
				{
					System.Drawing.Rectangle rect = button.DrawingRect;
					// The menu anchors at the button's right edge and vertical middle: a rectangle
					// at x 10, width 20, top 100, height 24 gives (30, 112).
					location = new System.Drawing.Point(rect.Right, rect.Top + rect.Height / 2);
				}
			}

			// The previous ContextMenu is restored and the flag cleared in finally, so both happen
			// even if Show throws.
			ContextMenu previousContextMenu = this.ContextMenu;
			try
			{
				// The flag makes OnContextMenuChanged skip the event for both the swap and the
				// restore.
				this.freezeContextMenuChanged = true;
				this.ContextMenu = this.NavigationOverflowAreaQuickCustomizeMenu;
				this.VerifyDefaultContextMenusStyle();
				this.NavigationOverflowAreaQuickCustomizeMenu.Show(this, location);
			}
			finally
			{
				this.ContextMenu = previousContextMenu;
				this.freezeContextMenuChanged = false;
			}
		}

		#endregion // ShowNavigationOverflowButtonAreaQuickCustomizeMenu

		#region OnContextMenuChanged

		/// <summary>
		/// Raises the ContextMenuChanged event unless the context menu is being swapped temporarily.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnContextMenuChanged(EventArgs e)
		{
			// The ContextMenuChanged event is skipped only while the quick customize menu is being
			// swapped in and out.
			if (this.freezeContextMenuChanged)
				return;

			base.OnContextMenuChanged(e);
		}

		#endregion // OnContextMenuChanged

		#region Misc

		internal bool ThemesActive
		{
			get
			{
				// Themes count as active only when OS themes are enabled for the control,
				// supported and active, and application controls are themed.
				if (this.UseOsThemesResolved && XPThemes.ThemesSupported && XPThemes.IsThemeActive)
					return XPThemes.AppControlsThemeThemed;

				return false;
			}
		}

		internal GroupArrayList VisibleGroups
		{
			get { return this.VisibleGroupsManager.VisibleGroupsArray; }
		}

		internal VisibleGroupsManager VisibleGroupsManager
		{
			get
			{
				if (this.visibleGroupsManager == null)
					this.visibleGroupsManager = new VisibleGroupsManager(this);

				return this.visibleGroupsManager;
			}
		}

		internal int VisibleItemsVersion
		{
			get { return this.visibleItemsVersion; }
			set { this.visibleItemsVersion = value; }
		}

		internal Infragistics.Win.UltraWinExplorerBar.StateButtonCheckStyle StateButtonCheckStyleResolved
		{
			get
			{
				// An explicit style wins; Default resolves to exclusive within the group for the
				// Toolbox style and exclusive within the control for every other style.
				if (this.StateButtonCheckStyle != Infragistics.Win.UltraWinExplorerBar.StateButtonCheckStyle.Default)
					return this.StateButtonCheckStyle;

				if (this.IsToolboxStyle)
					return Infragistics.Win.UltraWinExplorerBar.StateButtonCheckStyle.ExclusiveWithinGroup;

				return Infragistics.Win.UltraWinExplorerBar.StateButtonCheckStyle.ExclusiveWithinControl;
			}
		}

		internal EmbeddableEditorOwnerBase EditorOwner
		{
			get
			{
				// The owner is created on first use and bound to this control.
				if (this.editorOwner == null)
					this.editorOwner = new UltraExplorerBarEmbeddableEditorOwner(this);

				return this.editorOwner;
			}
		}

		/// <summary>
		/// Gives the same result as IsActiveGroupInEditMode.
		/// </summary>
		internal bool IsGroupInEditMode
		{
			get
			{
				if (this.ActiveGroup != null)
					return this.ActiveGroup.IsInEditMode;

				return false;
			}
		}

		internal bool IsItemInEditMode
		{
			get
			{
				if (this.ActiveItem != null)
					return this.ActiveItem.IsInEditMode;

				return false;
			}
		}

		#endregion // Misc

		#region Drag and Drop

		internal Cursor DragCursor
		{
			get
			{
				// The cursor is loaded once and reused.
				if (this.dragCursor == null)
					this.dragCursor = LoadResourceCursor("DRAGMOVE.CUR");

				return this.dragCursor;
			}
		}

		internal Cursor DragPlusCursor
		{
			get
			{
				if (this.dragPlusCursor == null)
					this.dragPlusCursor = LoadResourceCursor("DragMovePlus.cur");

				return this.dragPlusCursor;
			}
		}

		// Loads a cursor embedded next to this type.
		private static Cursor LoadResourceCursor(string resourceName)
		{
			Type type = typeof(UltraExplorerBar);
			System.IO.Stream stream = type.Module.Assembly.GetManifestResourceStream(type, resourceName);
			// Unlike the image loader, this closes the stream once the Cursor has been constructed
			// from it.
			Cursor cursor = new Cursor(stream);
			stream.Close();
			return cursor;
		}

		internal SelectionStrategySingle SelectionStrategySingle
		{
			get
			{
				// The single-selection strategy is created on first use and bound to this control.
				if (this.selectionStrategySingle == null)
					this.selectionStrategySingle = new SelectionStrategySingle(this);

				return this.selectionStrategySingle;
			}
		}

		internal ItemDragDropInfo ItemDragDropInfo
		{
			get
			{
				// The item drag state is created empty on first use and kept for the life of the
				// control.
				if (this.itemDragDropInfo == null)
					this.itemDragDropInfo = new ItemDragDropInfo();

				return this.itemDragDropInfo;
			}
		}

		internal GroupDragDropInfo GroupDragDropInfo
		{
			get
			{
				// The group drag state is created empty on first use and kept for the life of the
				// control.
				if (this.groupDragDropInfo == null)
					this.groupDragDropInfo = new GroupDragDropInfo();

				return this.groupDragDropInfo;
			}
		}

		#endregion // Drag and Drop
	}
}
