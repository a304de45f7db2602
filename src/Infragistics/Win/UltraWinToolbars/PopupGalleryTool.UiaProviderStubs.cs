using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.Misc;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.AppStyling;




namespace Infragistics.Win.UltraWinToolbars
{
    #region PopupGalleryTool

    /// <summary>
    /// <p class="body">Represents a tool that show a gallery of items for selection.</p>
    /// <p class="body"> 
    /// <see cref="PopupGalleryTool"/> is tool type that is used to show a gallery of items for selection.
    /// It can show selection options in both a preview region and a dropdown.  The <see cref="UltraToolbar"/> and <see cref="FloatingToolbarWindow"/>
    /// will only show a preview of the items in the gallery when the <see cref="UltraToolbarsManager.Style"/> is <see cref="ToolbarStyle.Office2007"/>.
    /// The overflow area will always show the gallery items in a <see cref="UltraPopupControlContainer"/>.  When the tool is dropped down the same type of
    /// presentation will be used to show the gallery items.</p>
    /// <p class="body">The menu can contain a list of items that can show an image, text or both.  The items can be specified directly on the <see cref="PopupGalleryTool.Items"/>
    /// collection or organized into groups with <see cref="GalleryToolItemGroup"/> objects.  Additionally, these groups can be associated with acategory.  When added to a <see cref="CommonFilter"/>
    /// and assigned to the
    /// <see cref="PopupGalleryTool.SelectedGroupFilter"/> these groups can be filtered when displayed in the dropdown.</p>
    /// <p class="body">When a group is selected in the filter bar the items that are displayed can be controlled by
    /// setting the <see cref="PopupGalleryTool.RowsPreferred"/>, <see cref="PopupGalleryTool.ColumnsPreferred"/>, <see cref="PopupGalleryTool.ColumnsMaximum"/>, 
    /// <see cref="PopupGalleryTool.ColumnsSyncWithPreview"/>, <see cref="PopupGalleryTool.DropDownAppearance"/> and <see cref="PopupGalleryTool.ItemAreaAppearance"/> properties.</p>
    /// <p class="body">The <see cref="GalleryToolItem"/> provides several events that can be used to control what happens during activation and click of an item.  Also a property provides 
    /// the ability to defer the activation of an item until either the gallery is closed or the item recieves a click.  This can be useful if a preview event is being show and you do not want
    /// every item that is activate to be shown.  The user can just scroll through the items in the dropdown and only the item that is clicked will be activated where the events are fired for that
    /// item.  If you want to show a preview of all items a property is provided to supress the requirement for a click event.</p>
    /// <p class="body">When the size of the items is neede an event provides the ability to provide the size of an item.  The tool can also be configured with a standard item size for each item when
    /// shown in the dropdown or preview.</p>
    /// </summary> 
    public partial class PopupGalleryTool : PopupMenuTool, System.Runtime.Serialization.ISerializable
    {
        #region Variables

        // cached default sizes
        //
        private static readonly Size DEFAULT_ITEMSIZEINDROPDOWN = Size.Empty;
        /// <summary>
        /// Both default item sizes are Size.Empty, so a tool with no explicit item size starts from
        /// an empty size in both the drop-down and the preview.
        /// </summary>
        private static readonly Size DEFAULT_ITEMSIZEINPREVIEW = Size.Empty;

		// Since static vars and instance vars are initialized at the same time,
		// the instance vars being initialized before the static ones was getting the object's
		// event table initialized.
		//
		internal static readonly object GALLERYTOOLEVENT_GALLERYTOOLACTIVEITEMCHANGE	= new object();
		/// <summary>
		/// These keys are compared by reference in the shared event table, so each must stay a
		/// distinct object instance for as long as the process runs. Reusing one object for two
		/// events would merge their handler lists.
		/// </summary>
		internal static readonly object GALLERYTOOLEVENT_GALLERYTOOLFILTERCHANGE = new object();
		internal static readonly object GALLERYTOOLEVENT_GALLERYTOOLITEMCLICK		= new object();

        #endregion // Variables

        #region ResolveHotTrackFilterBarAppearance

        /// <summary>
        /// Resolves the hot-tracked filter bar appearance in three layers. Style settings that come
        /// before control settings are applied first, then this tool's HotTrackFilterBarAppearance,
        /// then style settings that come after. The theme colors below fill in only the properties
        /// still requested. Each layer clears the flags it sets, so the earliest layer to supply a
        /// property wins.
        /// </summary>
        private void ResolveHotTrackFilterBarAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
            UIRole filterBarUIRole, ref ResolutionOrderInfo roi)
        {
            // The role is resolved in the Active state because a hot-tracked filter bar uses the
            // active look of the filter bar role. A null role skips both style passes, leaving the
            // control appearance and the theme defaults.
            if (roi.UseStyleBefore && filterBarUIRole != null)
                filterBarUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);

            // The Has check comes before reading HotTrackFilterBarAppearance, so merely resolving
            // an appearance never creates the appearance object.
            if (roi.UseControlInfo && this.HasHotTrackFilterBarAppearance)
                this.HotTrackFilterBarAppearance.MergeData(ref appearance, ref requestedProps);

            if (roi.UseStyleAfter && filterBarUIRole != null)
                filterBarUIRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);

            // Theme fallbacks run last, and only for flags nothing earlier supplied. Any style not
            // listed here leaves the remaining flags requested for the caller to resolve.
            switch (this.ToolbarsManager.StyleResolved)
            {
                case ToolbarStyle.OfficeXP:
                case ToolbarStyle.Office2003:
                    // Under OfficeXP and Office2003, only the fore color falls back, to the tool
                    // highlight fore color from MSColors. The back color is left to the caller.
                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                    {
                        appearance.ForeColor = this.MSColors.ToolHighlightForecolor;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }
                    break;

                case ToolbarStyle.Office2007:
                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                    {
                        appearance.ForeColor = Office2007ColorTable.Colors.PopupGalleryFilterBarHotTrackedForeColor;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }
                    break;

                // ScenicRibbon is the only style here that supplies a background. It gives a
                // vertical gradient from the dark color to the light one, plus a fore color. Each
                // of these four properties is checked on its own, so one set earlier keeps its
                // value and the rest still fall back.
                case ToolbarStyle.ScenicRibbon:
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                    {
                        appearance.BackColor = ScenicRibbonColorTable.Colors.PopupGalleryFilterBarHotTrackedGradientDark;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
                    {
                        appearance.BackColor2 = ScenicRibbonColorTable.Colors.PopupGalleryFilterBarHotTrackedGradientLight;
                        requestedProps &= ~AppearancePropFlags.BackColor2;
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                    {
                        appearance.ForeColor = ScenicRibbonColorTable.Colors.PopupGalleryFilterBarHotTrackedForeColor;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }
                    break;

                case ToolbarStyle.Office2010:
                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                    {
                        appearance.ForeColor = Office2010ColorTable.Colors.PopupGalleryFilterBarHotTrackedForeColor;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }
                    break;

                case ToolbarStyle.Office2013:
                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                    {
                        appearance.ForeColor = Office2013ColorTable.Colors.PopupGalleryFilterBarHotTrackedForeColor;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }
                    break;
            }
        }

        #endregion // ResolveHotTrackFilterBarAppearance

        #region IsItemVisible

        /// <summary>
        /// Returns whether the specified item belongs to one of the visible groups of this tool.
        /// </summary>
        /// <param name="galleryToolItem">The item to check</param>
        public bool IsItemVisible(GalleryToolItem galleryToolItem)
        {
            // An item counts as visible if any visible group contains it, so an item that sits
            // only in hidden groups, or in no group, returns false. The scan is linear in groups
            // times items per group.
            foreach (GalleryToolItemGroup group in this.GetAllVisibleGroups())
            {
                if (group.Items.Contains(galleryToolItem))
                    return true;
            }

            return false;
        }

        #endregion // IsItemVisible

        #region OnGalleryToolFilterChange

        /// <summary>
        /// Causes a GalleryToolFilterChange event to occur for this tool.  
        /// <seealso cref="PopupGalleryTool.GalleryToolFilterChange"/>
        /// </summary>
        /// <param name="e">Event data for this event</param>
        protected internal virtual void OnGalleryToolFilterChange(GalleryToolFilterChangeEventArgs e)
        {

            // A null argument throws ArgumentException rather than ArgumentNullException. Callers
            // that catch by exception type must match this.
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            // Handlers live on SharedProps, so every instance that shares these props raises to
            // the same subscribers. If there are no SharedProps or no events, this is a silent
            // no-op.
            if ((this.SharedProps != null) && (this.SharedProps.HasEvents))
            {
				GalleryToolFilterChangeEventHandler handler = (GalleryToolFilterChangeEventHandler)this.SharedProps.Events[GALLERYTOOLEVENT_GALLERYTOOLFILTERCHANGE];
                if (handler != null)
                    handler(this, e);
            }

        }

        /// <summary>
        /// <p class="body">Provides the ability to notify the user that the filter changed and enables the
        /// user to modify the data that as returned with the event itself.</p>
        /// <seealso cref="OnGalleryToolFilterChange"/>
        /// </summary>
        [LocalizedDescription("LD_PopupGalleryTool_E_GalleryToolFilterChange")]
        public event GalleryToolFilterChangeEventHandler GalleryToolFilterChange
        {

            // Subscribing while SharedProps is null is silently dropped, and the handler is never
            // called later even after SharedProps exists.
            add
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.AddHandler(GALLERYTOOLEVENT_GALLERYTOOLFILTERCHANGE, value);
            }
            remove
            {
                if (this.SharedProps != null)
                    this.SharedProps.Events.RemoveHandler(GALLERYTOOLEVENT_GALLERYTOOLFILTERCHANGE, value);
            }
        }
        #endregion // OnGalleryToolFilterChange

        #region OnGalleryToolItemClick
        /// <summary>
        /// Causes a GalleryToolItemClick event to occur for this tool.  
        /// <seealso cref="PopupGalleryTool.GalleryToolItemClick"/>
        /// </summary>
        /// <param name="e">Event data for this event</param>
        protected internal virtual void OnGalleryToolItemClick(GalleryToolItemEventArgs e)
		{
			// Same contract as the filter change raise: a null argument throws ArgumentException,
			// and a missing SharedProps or event table means no event.
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			if ((this.SharedProps != null) && (this.SharedProps.HasEvents))
            {
				// The handler is looked up under the item click key. Swapping keys between the
				// click and active item change events would send each event to the other's
				// subscribers.
				GalleryToolItemEventHandler handler = (GalleryToolItemEventHandler)this.SharedProps.Events[GALLERYTOOLEVENT_GALLERYTOOLITEMCLICK];
				if (handler != null)
					handler(this, e);
			}
		}
        /// <summary>
		/// <p class="body">Provides the ability to notify the user that the item has been selected and enables the
		/// user to modify the data that as returned with the event itself.</p>
        /// <seealso cref="OnGalleryToolItemClick"/>
        /// </summary>
		[LocalizedDescription("LD_PopupGalleryTool_E_GalleryToolItemClick")]
		public event GalleryToolItemEventHandler GalleryToolItemClick
		{

			// Handlers added while SharedProps is null are lost, not queued.
			add
			{
				if (this.SharedProps != null)
					this.SharedProps.Events.AddHandler(GALLERYTOOLEVENT_GALLERYTOOLITEMCLICK, value);
			}
			remove
			{
				if (this.SharedProps != null)
					this.SharedProps.Events.RemoveHandler(GALLERYTOOLEVENT_GALLERYTOOLITEMCLICK, value);
			}
		}
        #endregion // OnGalleryToolItemClick

        #region OnGalleryToolActiveItemChange

        /// <summary>
        /// Causes a GalleryToolActiveItemChange event to occur for this tool.  
        /// <seealso cref="PopupGalleryTool.GalleryToolActiveItemChange"/>
        /// </summary>
        /// <param name="e">Event data for this event</param>
		protected internal virtual void OnGalleryToolActiveItemChange( GalleryToolItemEventArgs e )
		{
            // Same contract as the other raise methods: a null argument throws, and no SharedProps
            // means no event.
            if ( e == null )
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if ( this.SharedProps != null && this.SharedProps.HasEvents )
			{
				GalleryToolItemEventHandler handler = (GalleryToolItemEventHandler)this.SharedProps.Events[ GALLERYTOOLEVENT_GALLERYTOOLACTIVEITEMCHANGE ];
				if ( handler != null )
					handler( this, e );
			}
		}

        /// <summary>
		/// <p class="body">Provides the ability to notify the user that the active item has changed and enables the
		/// user to modify the data that as returned with the event itself.</p>
        /// <seealso cref="OnGalleryToolActiveItemChange"/>
        /// </summary>
		[LocalizedDescription("LD_PopupGalleryTool_E_GalleryToolActiveItemChange")]
		public event GalleryToolItemEventHandler GalleryToolActiveItemChange
		{

			// As with the other events, adding or removing a handler has no effect when
			// SharedProps is null.
			add
			{
				if (this.SharedProps != null)
					this.SharedProps.Events.AddHandler(GALLERYTOOLEVENT_GALLERYTOOLACTIVEITEMCHANGE, value);
			}
			remove
			{
				if (this.SharedProps != null)
					this.SharedProps.Events.RemoveHandler(GALLERYTOOLEVENT_GALLERYTOOLACTIVEITEMCHANGE, value);
			}
		}
        #endregion // OnGalleryToolActiveItemChange

        #region Helper Classes

        private partial class GalleryToolExtraSharedProps : SubObjectBase
		{
			#region Private Variables

			/// <summary>
			/// Refers to the root tool when there is one, so every instance that shares these props
			/// sees one owner.
			/// </summary>
			private PopupGalleryTool owningTool;

			private bool isInitializing;

			internal int activationActionDelay;
			internal AppearanceHolder filterBarAppearanceHolder;
			internal GalleryToolItemGroupFilterCollection groupFilters;
			internal Margins groupItemAreaPadding;
			internal GalleryToolItemGroupCollection groups;
			internal GalleryToolItemGroupSettings groupSettings;
			internal AppearanceHolder hotTrackFilterBarAppearanceHolder;
			internal AppearanceHolder hotTrackPreviewItemAreaAppearanceHolder;
			internal Margins itemPadding;
			internal GalleryToolItemCollection items;
			internal GalleryToolItemSettings itemSettings;
			internal ItemStyle itemStyle;

			/// <summary>
			/// The drop-down column limits. maxDropDownColumns is the upper bound and
			/// preferredDropDownColumns the wish within it.
			/// </summary>
			internal int maxDropDownColumns;
			internal int preferredDropDownColumns;
			internal AppearanceHolder previewItemAreaAppearanceHolder;

			/// <summary>
			/// The filter and the selected item are each held twice, as a key string and as an
			/// object reference. The key string can hold a selection whose object is not yet
			/// resolved.
			/// </summary>
			internal string selectedGroupFilterKey;
			private GalleryToolItemGroupFilter selectedGroupFilter;
			private GalleryToolItem selectedItem;
			internal string selectedItemKey;
		    
			internal ShowGalleryItemText showItemText;

			private bool isFilterBarActive;
			
			private GalleryToolItem activeItem;
			/// <summary>
			/// Records which gallery instance holds the active item, since several instances share
			/// these props but only one can show the active item at a time.
			/// </summary>
			private PopupGalleryTool galleryInstanceWithActiveItem;
			private GalleryToolItemGroup groupWithActiveItem;
			private GalleryArea activeItemLocation;
			internal GalleryToolItemGroup defaultGroup;

			// cache sizes to avoid rentrancy of item
			//
			System.Drawing.Size cachedItemSizeInDropDown;
			/// <summary>
			/// The cached sizes let a size request made while computing an item's size return the
			/// cached value instead of recursing into the item again.
			/// </summary>
			System.Drawing.Size cachedItemSizeInPreview;
			private bool initialItemActivationFired;

			// used to track the last activated item
			GalleryToolItem lastActivatedItem = null;

			// The timer used to process the activation delay
			System.Windows.Forms.Timer activationTimer = null;
			#endregion // Private Variables
		}
        #endregion //Helper Classes

        #region Properties

        #region ExtraSharedProps

        /// <summary>
        /// Lazily creates the gallery-specific slot that follows the base class's extra props. The
        /// slot index is base.ExtraSharedPropsCount, which is one below this class's own
        /// ExtraSharedPropsCount.
        /// </summary>
        private GalleryToolExtraSharedProps ExtraSharedProps
        {

            get
            {

                GalleryToolExtraSharedProps extraProps = null;

                // Because the slot lives in shared props, every instance of the same tool reads
                // and writes one GalleryToolExtraSharedProps.
                extraProps = this.GetExtraSharedProps(base.ExtraSharedPropsCount) as GalleryToolExtraSharedProps;

                if (extraProps == null)
                {
                    // When there is a root tool, the props are owned by it rather than by this
                    // instance, so the owner stays stable whichever instance creates them first.
                    // The as cast gives a null owner if the root is not a PopupGalleryTool.
                    if (this.SharedProps.RootTool != null)
                        extraProps = new GalleryToolExtraSharedProps(this.SharedProps.RootTool as PopupGalleryTool);
                    else
                        extraProps = new GalleryToolExtraSharedProps(this);

                    // The new object is stored before it is returned, so later reads, from this
                    // instance or one sharing the props, reuse it instead of making another.
                    this.SetExtraSharedProps(extraProps, base.ExtraSharedPropsCount);
                }

                return extraProps;
            }
        }

        #endregion ExtraSharedProps

        #region ExtraSharedPropsCount

        [ Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ] 
		protected override int ExtraSharedPropsCount
		{
			// Reserves one more extra-props slot than the base class. A subclass that adds its own
			// must build on this value so that the slots stay distinct.
			get { return base.ExtraSharedPropsCount + 1; }
		}

        #endregion ExtraSharedPropsCount

        #endregion // Properties

        #region PopupGalleryToolUiaProviderStub

        /// <summary>
        /// UI Automation provider stub for a popup gallery tool, exposing its
        /// preview area and preview area buttons.
        /// </summary>
        public class PopupGalleryToolUiaProviderStub : PopupToolBase.PopupToolBaseUiaProviderStub
        {
            #region GalleryToolSubItemType

            /// <summary>
            /// Identifies which sub-element a button stub stands for. Item exists in the enum, but
            /// the button stub gives it no special case.
            /// </summary>
            internal enum GalleryToolSubItemType
            {
                ScrollUp,
                ScrollDown,
                DropDown,
                Item,
            }

            #endregion //GalleryToolSubItemType

            #region RibbonGalleryPreviewAreaUiaProviderStub

            /// <summary>
            /// Exposes the preview item area as an automation pane whose children are one stub per
            /// item in the preview.
            /// </summary>
            internal class RibbonGalleryPreviewAreaUiaProviderStub : FragmentUIAProviderStubWithParent
            {
                #region Constructor

                internal RibbonGalleryPreviewAreaUiaProviderStub(GalleryPreviewInfo previewInfo, FragmentUIAProviderStub parent)
                    : base(previewInfo, parent)
                {
                }

                #endregion // Constructor

                #region Base Class Overrides

                #region CreateAutomationId

                /// <summary>
                /// Derived from the parent's id. For example, a parent id of "Gallery1" gives
                /// "Gallery1 Items". A parent with no id gives " Items".
                /// </summary>
                protected override string CreateAutomationId()
                {
                    string parentAutomationId = this.GetParent().GetPropertyValue(System.Windows.Automation.AutomationElementIdentifiers.AutomationIdProperty.Id) as string;
                    return string.Format("{0} Items", parentAutomationId);
                }

                #endregion //CreateAutomationId

                #region GetBoundingRectangle

                /// <summary>
                /// Gets the bounding rectangle in screen coordinates.
                /// </summary>
                public override Rectangle GetBoundingRectangle()
                {
                    // The element may not exist while the preview is not laid out. In that case an
                    // empty rectangle is reported rather than throwing.
                    UIElement uiElement = this.UIElement;
                    if (null != uiElement)
                    {
                        Control control = uiElement.Control;
                        if (null != control)
                            return control.RectangleToScreen(uiElement.Rect);
                    }

                    return Rectangle.Empty;
                }

                #endregion //GetBoundingRectangle

                #region GetControlType

                /// <summary>
                /// Gets the ControlType indicating that this is a Pane
                /// </summary>
                public override System.Windows.Automation.ControlType GetControlType()
                {
                    return System.Windows.Automation.ControlType.Pane;
                }

                #endregion //GetControlType

                #region GetFragmentRoot

                /// <summary>
                /// Returns the valid root provider
                /// </summary>
                /// <returns></returns>
                public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
                {
                    IRawElementProviderFragment parent = GetParent();
                    if (null == parent)
                        return null;

                    return parent.FragmentRoot;
                }

                #endregion //GetFragmentRoot

                #region GetIsEnabled

                /// <summary>
                /// Gets a value indicating if the element is enabled.
                /// </summary>
                protected override bool GetIsEnabled()
                {
                    IRawElementProviderFragment parent = GetParent();
                    if (null == parent)
                        return false;

                    // Mirrors the parent's enabled state. This assumes the parent returns a bool
                    // for IsEnabled, since the unboxing cast throws otherwise.
                    return (bool)parent.GetPropertyValue(System.Windows.Automation.AutomationElementIdentifiers.IsEnabledProperty.Id);
                }
                #endregion //GetIsEnabled

                #region GetIsKeyboardFocusable

                /// <summary>
                /// The pane itself never takes focus. Its individual item stubs are the interactive
                /// children.
                /// </summary>
                protected override bool GetIsKeyboardFocusable()
                {
                    return false;
                }
                #endregion //GetIsKeyboardFocusable

                #region GetMarshallingControl

                protected override Control GetMarshallingControl()
			    {
				    return Infragistics.Win.UIAutomation.Utilities.GetMarshallingControl( this.GetParent() );
                }
                #endregion //GetMarshallingControl

                #endregion // Base Class Overrides

			    #region Child/Parent Navigation

                #region GetFirstChild

                /// <summary>
                /// Gets the first child of the specified provider
                /// </summary>
			    public override IRawElementProviderFragment GetFirstChild()
			    {
                    // Reading ItemStubList first resynchronizes the list, so the field read right
                    // after it is current.
                    if (this.ItemStubList.Count > 0)
                        return this.itemStubList[0].Provider;

                    return null;
			    }
                #endregion //GetFirstChild

                #region GetLastChild

                /// <summary>
                /// Gets the last child of the specified provider
                /// </summary>
			    public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
			    {
                    // Counts through the property so the list is resynchronized before the last
                    // index is computed.
                    int count = this.ItemStubList.Count;
                    if (count > 0)
                        return this.itemStubList[count-1].Provider;

                    return null;
			    }
                #endregion //GetLastChild

                #region NavigateChildren
                /// <summary>
                /// Navigates between a child stub.
                /// </summary>
                public override IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
                {
                    // Attempt to get the next/previous item stub from the previewInfo
                    GalleryToolItem.GalleryToolItemUiaProviderStub itemStub = childStub as GalleryToolItem.GalleryToolItemUiaProviderStub;
                    if (itemStub != null)
                    {
                        // The neighbour is found by the item's position in PreviewInfo.Items. That
                        // position is the same as its index in itemStubList only because
                        // SynchronizeList builds the list in the same order. An item not found
                        // gives -1, so forward navigation lands on index 0.
                        int currentIndex = this.PreviewInfo.Items.IndexOf( itemStub.Item );
                        int nextIndex = currentIndex + ((forward) ? 1 : -1);

                        // Stepping past either end falls back to the base navigation instead of
                        // wrapping around.
                        if (nextIndex >= 0 && nextIndex < this.ItemStubList.Count)
                            return this.itemStubList[nextIndex].Provider;
                    }

                    return base.NavigateChildren(childStub, forward);
                }
                #endregion //NavigateChildren

                #endregion // Child/Parent Navigation

                #region Private Properties

                /// <summary>
                /// Property that returns the Gallery Tool Item Collection so that my the providers that it creates can
                /// NavigateChildren
                /// </summary>
                internal Infragistics.Win.UltraWinToolbars.GalleryToolItemKeysCollection GalleryToolItemCollection
                {
                    get { return this.PreviewInfo.Items; }
                }
                /// <summary>
                /// Returns a generic list of stubs
                /// </summary>
                private List<GalleryToolItem.GalleryToolItemUiaProviderStub> ItemStubList
                {
                    get
                    {
                        // Every read resynchronizes first, so callers never see stubs for items
                        // that are no longer previewed.
                        this.SynchronizeList();
                        return this.itemStubList;
                    }
                }
                /// <summary>
                /// Cast the context to the Preview Info
                /// </summary>
                private GalleryPreviewInfo PreviewInfo
                {
                    get { return this.Context as GalleryPreviewInfo; }
                }
                /// <summary>
                /// Gets the corresponding element.
                /// </summary>
                internal UIElement UIElement
                {
                    get
                    {
                        PopupGalleryToolUiaProviderStub previewStub = this.GetParentStub() as PopupGalleryToolUiaProviderStub;
                        // Unlike the other lookups, this does not check previewStub for null, so a
                        // parent of any other type throws here.
                        return previewStub.GetChildUIElement(this.UIElementType, null);
                    }
                }
                /// <summary>
                /// Returns the Preview Area UI Element Type
                /// </summary>
                internal Type UIElementType
                {
                    get { return typeof(GalleryPreviewItemAreaUIElement); }
                }
                #endregion //Private Properties   
                #region Private Methods
                private List<GalleryToolItem.GalleryToolItemUiaProviderStub> itemStubList;
                private string filterKey;
                /// <summary>
                /// The versions start at Int32.MinValue, a value meant to differ from any real
                /// version, so the first synchronization is expected to build the list.
                /// </summary>
                private int itemsVersion = Int32.MinValue;
                private int groupsVersion = Int32.MinValue;
                private int filterVersion = Int32.MinValue;

                /// <summary>
                /// Gets the corresponding UIElement
                /// </summary>
                /// <param name="item"></param>
                /// <returns></returns>
                internal UIElement GetItemUIElement(GalleryToolItem item)
                {
                    PopupGalleryToolUiaProviderStub previewStub = this.GetParentStub() as PopupGalleryToolUiaProviderStub;
                    if (previewStub != null)
                        return item.GetUIElement(previewStub.PopupGalleryTool, null, GalleryArea.Preview);

                    return null;
                }

                /// <summary>
                /// Gets the UIA Provdier whose corresponding UI Element is at the highest z-order at the point.
                /// </summary>
                internal IRawElementProviderFragment GetProviderFromUIElement(UIElement elementAtPoint)
                {
                    // The hit element may be a part inside an item. Walking up to the item element
                    // maps the whole area of the item to its provider.
                    GalleryPreviewItemUIElement element = elementAtPoint.GetAncestor(typeof(GalleryPreviewItemUIElement)) as GalleryPreviewItemUIElement;
                    if (element != null)
                    {
                        GalleryToolItem item = element.Item;
                        foreach (GalleryToolItem.GalleryToolItemUiaProviderStub itemStub in this.ItemStubList)
                        {
                            if (itemStub.Item == item)
                                return itemStub.Provider;
                        }
                    }

                    return null;
                }
                /// <summary>
                /// Refresh our item provider stubs so that they reflect the same information.
                /// </summary>
                private void SynchronizeList()
                {
                    GalleryPreviewInfo previewInfo = this.PreviewInfo;
                    GalleryToolItemKeysCollection galleryItems = previewInfo.Items;

                    // Rebuilds only when the items, groups or filter have changed. The ref
                    // arguments presumably receive the current versions, so an unchanged preview
                    // does no work.
                    if (previewInfo.HasPreviewInfoChanged(ref this.itemsVersion, ref this.groupsVersion,
                                                      ref this.filterVersion, ref this.filterKey))
                    {
                        // Allocated once, sized to the current item count. Later rebuilds reuse
                        // the same list.
                        if (this.itemStubList == null)
                            this.itemStubList = new List<GalleryToolItem.GalleryToolItemUiaProviderStub>(galleryItems.Count);

                        // clear all items, we will want to re-cache whatever exists
                        this.itemStubList.Clear();

                        // Every stub is recreated rather than reused, so providers handed out
                        // before a change no longer appear in the list.
                        foreach (GalleryToolItem item in galleryItems)
                            this.itemStubList.Add(new GalleryToolItem.GalleryToolItemUiaProviderStub(item, true, this));
                    }
                }
                #endregion //Private Methods
            }
            #endregion // RibbonGalleryPreviewAreaUiaProviderStub
            #region GalleryToolButtonUiaProviderStub
            /// <summary>
            /// A fragment provider which represents a gallery tool sub item (such as a scroll up button, scroll down button, etc)
            /// in preview area.
            /// </summary>
            internal class GalleryToolButtonUiaProviderStub : FragmentUIAProviderStubWithParent, IInvokeProvider
            {
                #region Constructor

                internal GalleryToolButtonUiaProviderStub(GalleryToolSubItemType itemType,
                    FragmentUIAProviderStub parent)
                    : base(itemType, parent)
                {
                }
                #endregion //Constructor

                #region Base Class Overrides

                #region CreateAutomationId

                /// <summary>
                /// Each button type has a fixed automation id. Any other type falls back to the
                /// base id.
                /// </summary>
                protected override string CreateAutomationId()
                {
                    GalleryToolSubItemType itemType = this.SubItemType;

                    switch (itemType)
                    {
                        case GalleryToolSubItemType.ScrollUp:
                            return "Scroll Up";

                        case GalleryToolSubItemType.ScrollDown:
                            return "Scroll Down";

                        case GalleryToolSubItemType.DropDown:
                            return "DropDown";
                    }

                    return base.CreateAutomationId();
                }
                #endregion //CreateAutomationId

                #region GetBoundingRectangle

                /// <summary>
                /// Returns the bounding rectangle.
                /// </summary>
                public override System.Drawing.Rectangle GetBoundingRectangle()
                {
                    // A non-null element is assumed to have a control. A missing element gives an
                    // empty rectangle.
                    UIElement uiElement = this.UIElement;
                    if (null != uiElement)
                        return uiElement.Control.RectangleToScreen(uiElement.Rect);

                    return Rectangle.Empty;
                }

                #endregion //GetBoundingRectangle

                #region GetControlType

                /// <summary>
                /// Returns the ControlType indicating that we are a Button
                /// </summary>
                public override System.Windows.Automation.ControlType GetControlType()
                {
                    return System.Windows.Automation.ControlType.Button;
                }

                #endregion //GetControlType

                #region GetDefaultName

                /// <summary>
                /// The names "Row Up" and "Row Down" state that each scroll button moves the
                /// preview by one row, which matches the ± 1 change in Invoke.
                /// </summary>
                protected internal override string GetDefaultName()
                {
                    GalleryToolSubItemType itemType = this.SubItemType;

                    switch (itemType)
                    {
                        case GalleryToolSubItemType.ScrollUp:
                            return "Row Up";

                        case GalleryToolSubItemType.ScrollDown:
                            return "Row Down";

                        case GalleryToolSubItemType.DropDown:
                            return "Drop Down";
                    }
                    return base.GetDefaultName();
                }

                #endregion //GetDefaultName

                #region GetFragmentRoot

                public override IRawElementProviderFragmentRoot GetFragmentRoot()
                {
                    return this.PopupGalleryToolStub.GetFragmentRoot();
                }
                #endregion //GetFragmentRoot

                #region GetIsEnabled

                /// <summary>
                /// Only the scroll buttons can be disabled, at the scroll limits. The drop-down
                /// button is always reported as enabled.
                /// </summary>
                protected override bool GetIsEnabled()
                {
                    GalleryToolSubItemType itemType = this.SubItemType;

                    switch (itemType)
                    {
                        case GalleryToolSubItemType.ScrollUp:
                            return this.PopupGalleryToolStub.PopupGalleryTool.PreviewInfo.CanScrollUp;

                        case GalleryToolSubItemType.ScrollDown:
                            return this.PopupGalleryToolStub.PopupGalleryTool.PreviewInfo.CanScrollDown;
                    }

                    return true;
                }
                #endregion //GetIsEnabled

                #region GetIsKeyboardFocusable

                protected override bool GetIsKeyboardFocusable()
                {
                    return false;
                }
                #endregion //GetIsKeyboardFocusable

                #region GetMarshallingControl

                protected override Control GetMarshallingControl()
			    {
				    return Infragistics.Win.UIAutomation.Utilities.GetMarshallingControl( this.GetParent() );
                }
                #endregion //GetMarshallingControl

                #endregion // Base Class Overrides

                #region Properties

                private PopupGalleryToolUiaProviderStub PopupGalleryToolStub
                {
                    get { return this.GetParentStub() as PopupGalleryToolUiaProviderStub; }
                }
                private GalleryToolSubItemType SubItemType
                {
                    get { return (GalleryToolSubItemType)this.Context; }
                }
                private UIElement UIElement
                {
                    get { return this.PopupGalleryToolStub.GetChildUIElement(this.UIElementType, null); }
                }

                /// <summary>
                /// Maps each button type to the element type it finds. Item, or any unknown type,
                /// gives null, and the hit test then never matches that stub.
                /// </summary>
                internal Type UIElementType
                {
                    get
                    {
                        GalleryToolSubItemType itemType = this.SubItemType;

                        switch (itemType)
                        {
                            case GalleryToolSubItemType.ScrollUp:
                                return typeof(GalleryPreviewScrollUpButtonUIElement);

                            case GalleryToolSubItemType.ScrollDown:
                                return typeof(GalleryPreviewScrollDownButtonUIElement);

                            case GalleryToolSubItemType.DropDown:
                                return typeof(GalleryPreviewDropDownButtonUIElement);
                        }

                        return null;
                    }
                }
                #endregion //Properties

                #region IInvokeProvider Members

                /// <summary>
                /// The scroll checks mirror GetIsEnabled, so invoking a disabled scroll button does
                /// nothing instead of moving CurrentRow past the range.
                /// </summary>
                void IInvokeProvider.Invoke()
                {
                    PopupGalleryTool galleryTool = this.PopupGalleryToolStub.PopupGalleryTool;
                    GalleryToolSubItemType itemType = this.SubItemType;
                
                    switch (itemType)
                    {
                        case GalleryToolSubItemType.ScrollUp:
                            if (galleryTool.PreviewInfo.CanScrollUp)
                                galleryTool.PreviewInfo.CurrentRow--;
                            break;

                        case GalleryToolSubItemType.ScrollDown:
                            if (galleryTool.PreviewInfo.CanScrollDown)
                                galleryTool.PreviewInfo.CurrentRow++;
                            break;

                        case GalleryToolSubItemType.DropDown:
                            galleryTool.DropDown();
                            break;

                        default:
                            return;
                    }
                }
                #endregion // IInvokeProvider Members
            }
            #endregion // GalleryToolButtonUiaProviderStub

            #region Constructor

            internal PopupGalleryToolUiaProviderStub(PopupGalleryTool tool) : base(tool)
            {
            }

            #endregion // Constructor

            #region Base Class Overrides
            #region GetOrderedChildStubList
            /// <summary>
            /// When the preview is visible, the children are exactly the preview area followed by
            /// the up, down and drop-down buttons. This order is the automation navigation order.
            /// Otherwise the base children are used.
            /// </summary>
            protected override List<FragmentUIAProviderStub> GetOrderedChildStubList()
            {
                if (this.PopupGalleryTool.IsPreviewVisible)
                {
                    List<FragmentUIAProviderStub> stubs = new List<FragmentUIAProviderStub>(4);
                    stubs.Add(this.PreviewAreaStub);
                    stubs.Add(this.PreviewAreaScrollUpStub);
                    stubs.Add(this.PreviewAreaScrollDownStub);
                    stubs.Add(this.PreviewAreaDropDownStub);
                    return stubs;
                }

                return base.GetOrderedChildStubList();
            }

            #endregion GetOrderedChildStubList
        
            #region GetProviderFromUIElement

            /// <summary>
            /// Buttons are tested before the preview area, so a point over a scroll or drop-down
            /// button resolves to that button even when the button is inside the area.
            /// </summary>
            internal override IRawElementProviderFragment GetProviderFromUIElement(UIElement elementUnderPoint)
            {
                if (this.PopupGalleryTool.IsPreviewVisible)
                {
                    foreach (FragmentUIAProviderStub childStub in this.GetOrderedChildStubList())
                    {
                        GalleryToolButtonUiaProviderStub itemStub = childStub as GalleryToolButtonUiaProviderStub;
                        if (itemStub != null)
                        {
                            if (null != elementUnderPoint.GetAncestor(itemStub.UIElementType))
                            {
                                return (itemStub).Provider;
                            }
                        }
                    }

                    // Inside the preview area, a point that is not over any item resolves to the
                    // pane itself instead of null.
                    if (null != elementUnderPoint.GetAncestor(this.PreviewAreaStub.UIElementType))
                    {
                        IRawElementProviderFragment provider = this.PreviewAreaStub.GetProviderFromUIElement(elementUnderPoint);
                        if (null == provider)
                            return this.PreviewAreaStub.Provider;

                        return provider;
                    }
                }

                // A hidden preview, or a point outside all of these children, gives null.
                return null;
            }

            #endregion //GetProviderFromUIElement
            #endregion // Base Class Overrides

		    #region Functions

		    #region GetChildUIElement

		    /// <summary>
		    /// Finds the descendant through the tool's current element. If the tool has no element,
		    /// for example while it is not displayed, the result is null.
		    /// </summary>
		    internal UIElement GetChildUIElement(Type uiElementType, object context)
		    {
			    UIElement uiElement = this.Tool.UIElement;
			    if (null != uiElement)
			    {
				    return uiElement.GetDescendant(uiElementType, context);
			    }

			    return null;
		    }
		    #endregion // GetChildUIElement

		    #endregion // Functions

		    #region Properties

		    #region PopupGalleryTool

		    internal PopupGalleryTool PopupGalleryTool
		    {
			    get { return this.Tool as PopupGalleryTool; }
		    }
		    #endregion // PopupGalleryTool

            #region PreviewAreaDropDownStub

            /// <summary>
            /// The button stubs are created lazily and kept, so automation clients see the same
            /// provider object for a button across calls.
            /// </summary>
            private FragmentUIAProviderStub PreviewAreaDropDownStub
            {
                get
                {
                    if (null == this.dropDownButtonStub)
                        this.dropDownButtonStub = new GalleryToolButtonUiaProviderStub(GalleryToolSubItemType.DropDown, this);

                    return this.dropDownButtonStub;
                }
            }
            #endregion //PreviewAreaDropDownStub

            #region PreviewAreaStub

            /// <summary>
            /// Bound to the PreviewInfo that existed when this stub was first created. A later
            /// PreviewInfo on the tool is not picked up.
            /// </summary>
            private RibbonGalleryPreviewAreaUiaProviderStub PreviewAreaStub
            {
                get
                {
                    if (this.previewAreaStub == null)
                        this.previewAreaStub = new RibbonGalleryPreviewAreaUiaProviderStub(this.PopupGalleryTool.PreviewInfo, this);
                    return this.previewAreaStub;
                }
            }
            #endregion // PreviewAreaStub

            #region PreviewAreaScrollDownStub

            private FragmentUIAProviderStub PreviewAreaScrollDownStub
            {
                get
                {
                    if (this.scrollDownButtonStub == null)
                        this.scrollDownButtonStub = new GalleryToolButtonUiaProviderStub(GalleryToolSubItemType.ScrollDown, this);

                    return this.scrollDownButtonStub;
                }
            }
            #endregion //PreviewAreaScrollDownStub

            #region PreviewAreaScrollUpStub

            private FragmentUIAProviderStub PreviewAreaScrollUpStub
            {
                get
                {
                    if (this.scrollUpButtonStub == null)
                        this.scrollUpButtonStub = new GalleryToolButtonUiaProviderStub(GalleryToolSubItemType.ScrollUp, this);

                    return this.scrollUpButtonStub;
                }
            }
            #endregion //PreviewAreaScrollUpStub

            #endregion // Properties

            #region Member Variables
        
            // ribbon gallery tool preview area provider stub
            private RibbonGalleryPreviewAreaUiaProviderStub previewAreaStub;

            // ribbon gallery tool preview area gallery tool button provider stubs
            private GalleryToolButtonUiaProviderStub dropDownButtonStub;
            private GalleryToolButtonUiaProviderStub scrollDownButtonStub;
            private GalleryToolButtonUiaProviderStub scrollUpButtonStub;

            #endregion // Member Variables
        }
        #endregion // PopupGalleryToolUiaProviderStub

        #region PopupGalleryToolConverter

        /// <summary>
        /// <p class="body">Type converter used to serialize a PopupGalleryTool</p>
        /// </summary>
        public class PopupGalleryToolConverter : System.ComponentModel.ExpandableObjectConverter
        {
            /// <summary>
            /// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
            /// </summary>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // Reporting InstanceDescriptor support lets designer code generation emit a
                // constructor call for the tool.
                if (destinationType == typeof(InstanceDescriptor))
                    return true;
                return base.CanConvertTo (context, destinationType);
            }

            /// <summary>
            /// Converts the given value object to the specified type, using the specified context and culture information.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                {
                    // The tool is rebuilt from its Key alone, through the constructor that takes
                    // one string. The false argument marks the description as incomplete, so the
                    // designer also serializes the remaining properties.
                    ConstructorInfo ctor = typeof(PopupGalleryTool).GetConstructor(new Type[] {typeof(String)});
                    PopupGalleryTool tool = (PopupGalleryTool)value;
                    return new InstanceDescriptor(ctor, new object[] { tool.Key}, false);
                }

                return base.ConvertTo (context, culture, value, destinationType);
            }
        }
        #endregion // PopupGalleryToolConverter
	}

	#endregion
}
