using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Security.Permissions;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using Infragistics.Win;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Win.Design;

namespace Infragistics.Win.UltraWinListView
{
	#region UltraListViewColumnBase Class
	/// <summary>
	/// The base class for column objects in the UltraListView.
	/// </summary>
	[Serializable]
	public abstract partial class UltraListViewColumnBase : KeyedSubObjectBase, ISelectableItem, IValueListsCollectionProvider
	{
		#region Private Members

		// Default constants for our Properties
		internal const Sorting defaultSorting = Sorting.None;
		private const int                   defaultWidth = -1;
		internal const int defaultVisiblePosition = -1;
		private static readonly Type        defaultDataType = typeof(object);

		// Private Instance Members
		private Type                                dataType = defaultDataType;			// type of objects this column works with
		private DefaultableBoolean                  allowMoving;							// allow moving the columns at runtime
		private DefaultableBoolean                  allowSizing;							// allow sizing the columns at runtime
		private DefaultableBoolean                  allowSorting;							// allow sorting by this column
		private EmbeddableEditorBase                editor;									// used for editting this column
		private System.Windows.Forms.Control        editorControl;							// used for editting this column
		private string                              editorControlName;						// used for deserialization
		private string                              format = String.Empty;					// for formatting cell content
		private IFormatProvider                     formatProvider;							// for formatting cell content
		private AppearanceHolder                    headerAppearanceHolder;					// header appearance for this column
		private string                              nullText = String.Empty;				// text to display when no data assoc with cell
		private DefaultableBoolean                  showSortIndicators;						// show sort indicators in header for this column
		private IComparer                           sortComparer;							// comparer for sorting
		private Sorting                             sorting;								// how this column is sorted
		private string                              text = String.Empty;					// text to display in the header
		private IValueList                          valueList;								// dropdown for editting this column
		private int                                 visiblePositionInDetailsView = UltraListViewColumnBase.defaultVisiblePosition;	// where this column appears(-1 indicates not visible)
		private int                                 width = UltraListViewColumnBase.defaultWidth;														// width of this column
		private ColumnSettingsResolved              settingsResolved;						// resolved settings
		private ColumnAutoSizeMode                  autoSizeMode;
		private Component							editorComponent;
		private string								editorComponentName;
		private System.Windows.Forms.AccessibleObject
										accessibilityObject;
		#endregion  //Private Members

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public UltraListViewColumnBase() { }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="key">The key for the column.</param>
		internal UltraListViewColumnBase(string key)
			: base(key)
		{
		}

		#endregion Constructors

		#region Control

		/// <summary>
		/// Returns the UltraListView control that owns this column.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public abstract UltraListView Control
		{
			get;
		}

		#endregion //Control

		#region Public Methods

		#region HeaderAppearance

		/// <summary>
		/// The Appearance object which controls the display settings of the header objects.
		/// </summary>
		/// <remarks>
		/// <para class="body">The ResolveAppearanceContext used in the resolution of the HeaderPrimary appearance is the UltraListView.</para>
		/// <seealso cref="ResetHeaderAppearance"/>
		/// <seealso cref="HasHeaderAppearance"/>
		/// </remarks>
		[LocalizedDescription("UltraListViewColumnBase_P_HeaderAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase HeaderAppearance
		{
			get
			{
				// The holder is created when first read, so reading HeaderAppearance is enough to
				// make HasHeaderAppearance able to become true.
				if (this.headerAppearanceHolder == null)
				{
					this.headerAppearanceHolder = new AppearanceHolder();
					this.headerAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				// Links to the control's shared Appearances once the column has an owner; before
				// that the holder has no collection.
				if (this.headerAppearanceHolder.Collection == null && this.Control != null)
					this.headerAppearanceHolder.Collection = this.Control.Appearances;

				return this.headerAppearanceHolder.Appearance;
			}
			set
			{
				if (this.headerAppearanceHolder == null)
				{
					this.headerAppearanceHolder = new AppearanceHolder();
					this.headerAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				if (this.headerAppearanceHolder.Collection == null && this.Control != null)
					this.headerAppearanceHolder.Collection = this.Control.Appearances;

				if (value != this.headerAppearanceHolder.Appearance)
				{
					this.headerAppearanceHolder.Appearance = value;
					this.NotifyPropChange(PropertyIds.HeaderAppearance);
				}
			}
		}

		/// <summary>
		/// Indicates whether an 'HeaderAppearance' has been allocated for this object.
		/// </summary>
		/// <remarks>
		/// <para class="body">If this property is true, then the <see cref="HeaderAppearance"/> property on this object will contain a reference to an instance of an Appearance object (that may or may not have any properties set). If this property is false then the <see cref="HeaderAppearance"/> property will return a reference to a default, unmodifiable Appearance object.</para>
		/// </remarks>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasHeaderAppearance
		{
			get
			{ 
				// Checks the field rather than the property, so asking about the appearance never
				// creates one.
				if ( null != this.headerAppearanceHolder )
					return this.headerAppearanceHolder.HasAppearance;
			
				return false;
			}
		}

		/// <summary>
		/// This method returns whether the assigned appearance has any properties actually set.
		/// </summary>
		/// <returns>Returns true if any properties are set.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeHeaderAppearance()
		{
			if ( this.HasHeaderAppearance )
				return this.headerAppearanceHolder.ShouldSerialize();

			return false;
		}

		/// <summary>
		/// Resets the HeaderAppearance to its default state. 
		/// </summary>
		/// <remarks>
		/// <para class="body">A call to this method is equivalent to setting the value of the <see cref="HasHeaderAppearance"/> property to false.</para>
		/// <seealso cref="Infragistics.Win.AppearanceBase.Reset"/>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHeaderAppearance() 
		{ 
			if ( this.HasHeaderAppearance )
			{
				this.headerAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.HeaderAppearance );
			}
		}

		#endregion HeaderAppearance

		/// <summary>
		/// Gets the <see cref="UltraListViewColumnHeaderUIElement"/> that displays this instance.
		/// </summary>
		/// <value>The <see cref="UltraListViewColumnHeaderUIElement"/> object that displays this instance.</value>
		public UltraListViewColumnHeaderUIElement HeaderUIElement
		{
			get
			{
				UltraListView control = this.Control;

				if (control == null)
					return null;

				UIElement mainUIElement = control.UIElement;

				if (mainUIElement == null)
					return null;

				return mainUIElement.GetDescendant(typeof(UltraListViewColumnHeaderUIElement), this) as UltraListViewColumnHeaderUIElement;
			}
		}

		#endregion  //Public Methods

        #region Protected Methods
        #region AutoSizeMode
        /// <summary>
        /// Returns or sets the mode used when this column is sized automatically.
        /// </summary>
        [LocalizedDescription("UltraListViewColumnBase_P_AutoSizeMode")]
        [LocalizedCategory("LC_Behavior")]
        public ColumnAutoSizeMode AutoSizeMode
        {
            get
            {
                return this.autoSizeMode;
            }
            set
            {
                if (value != this.autoSizeMode)
                {
                    if (!Enum.IsDefined(typeof(ColumnAutoSizeMode), value))
                        throw new ArgumentOutOfRangeException();

                    this.autoSizeMode = value;
                    this.NotifyPropChange(PropertyIds.AutoSizeMode);
                }
            }
        }
        #endregion	//AutoSizeMode

        #region ShouldSerializeAutoSizeMode
        /// <summary>
        /// Returns true if the <see cref="AutoSizeMode"/> property has been set to some value other than its default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeAutoSizeMode()
        {
            bool result;

            result = this.autoSizeMode != ColumnAutoSizeMode.Default;
            return result;
        }
        #endregion	//ShouldSerializeAutoSizeMode

        #region ResetAutoSizeMode
        /// <summary>
        /// Resets the <see cref="AutoSizeMode"/> property to its default value, which is <b>ColumnAutoSizeMode.Default</b>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAutoSizeMode()
        {
            this.AutoSizeMode = ColumnAutoSizeMode.Default;
        }
        #endregion	//ResetAutoSizeMode		

		#region Reset

		/// <summary>
		/// Resets all the properties on the column to their default values.
		/// <seealso cref="ShouldSerialize"/>
		/// </summary>
		public virtual void Reset()
		{
			ResetAllowMoving();
			ResetAllowSizing();
			ResetAllowSorting();
			ResetDataType();
			ResetEditor();
			ResetEditorControl();
            ResetEditorComponent();
			ResetFormat();
			ResetFormatProvider();
			ResetHeaderAppearance();
			ResetKey();
			ResetNullText();
			ResetShowSortIndicators();
			ResetSortComparer();
			ResetSorting();
			ResetTag();
			ResetText();
			ResetValueList();
			ResetVisiblePositionInDetailsView();
			ResetWidth();

            ResetAutoSizeMode();
		}
		#endregion

		#region ShouldSerialize

		/// <summary>
		/// Indicates whether any properties have been set to non-default values.
		/// <seealso cref="Reset"/>
		/// </summary>
		/// <returns>True if any properties have been changed from their original values.</returns>
		public virtual bool ShouldSerialize()
		{
			return
				ShouldSerializeAllowMoving() ||
				ShouldSerializeAllowSizing() ||
				ShouldSerializeAllowSorting() ||
				ShouldSerializeDataType() ||
				ShouldSerializeEditor() ||
				ShouldSerializeEditorControl() ||
                ShouldSerializeEditorComponent() ||
				ShouldSerializeFormat() ||
				ShouldSerializeFormatProvider() ||
				ShouldSerializeHeaderAppearance() ||
				ShouldSerializeKey() ||
				ShouldSerializeNullText() ||
				ShouldSerializeShowSortIndicators() ||
				ShouldSerializeSortComparer() ||
				ShouldSerializeSorting() ||
				ShouldSerializeTag() ||
				ShouldSerializeText() ||
				ShouldSerializeValueList() ||
				ShouldSerializeVisiblePositionInDetailsView() ||
				ShouldSerializeWidth()
                || ShouldSerializeAutoSizeMode()
			;
		}

		#endregion

		#region OnSubObjectPropChanged
		/// <summary>
		/// This method raises the SubObjectPropChanged event.
		/// This method is virtual and can be overridden 
		/// by derived classes. When overriding this
		/// method, the base class method must be invoked
		/// so that the event raises properly.
		/// </summary>
		/// <param name="propChange">Contains information about the change.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			PropertyIds propId = PropertyIds.Unused;

			// if a subobject's subobject was modified, then generate
			// a change notification indicating that they were.
			//
			if ( propChange.Source is AppearanceBase &&
				this.HasHeaderAppearance && 
				propChange.Source == this.headerAppearanceHolder.RootAppearance )
			{
				propId = PropertyIds.HeaderAppearance;
			}
			else if ( propChange.PropId is PropertyIds )
				propId = (PropertyIds)propChange.PropId;

			// Changes whose id is not a PropertyIds value are not forwarded again, but the base
			// class still gets them.
			if ( propId != PropertyIds.Unused )
				this.NotifyPropChange( propId, propChange );

			// Invoke the base class functionality
			//
			base.OnSubObjectPropChanged (propChange);
		}
		#endregion //OnSubObjectPropChanged

		#region ToString

		/// <summary>
		/// Returns a string representation of this object.
		/// </summary>
		/// <returns>A string representation of this object.</returns>
		/// <remarks>
		/// <para class="body">Information about the: Key[{Key}], Text[{Text}]</para>
		/// </remarks>
		[SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object)")]
		public override string ToString( )
		{
			StringBuilder builder = new StringBuilder();

			builder.Append( "SubItemColumn: {" );
			builder.AppendFormat( "Key[{0}], Text[{1}]", this.Key, this.Text );
			builder.Append( "}" );

			return builder.ToString( );
		}

		#endregion //ToString

		#endregion  // Protected Methods

		#region Private Methods

		#region NextSortValue

		private Sorting NextSortValue
		{
			get
			{
				Sorting currentSort = this.Sorting;
				Sorting nextSort = currentSort;

				// Each click cycles the direction: None or Descending go to Ascending, and
				// Ascending goes to Descending.
				switch (currentSort)
				{
					case Sorting.None:
					case Sorting.Descending:
						nextSort = Sorting.Ascending;
						break;
					case Sorting.Ascending:
						nextSort = Sorting.Descending;
						break;
				}
				return nextSort;
			}
		}
		#endregion //NextSortValue

		#region SortHelper

		// This is separated out like this so that interface methods can call 
		// it simply and easily
		//
		internal void SortHelper()
		{
			this.SortHelper(this.NextSortValue);
		}

		// This is separated out like this so that interface methods can call 
		// it simply and easily
		//
		internal void SortHelper(Sorting newValue)
		{
			// only process if there is a change
			//
			if (this.sorting != newValue)
			{
				// get the owning control
				//
				UltraListView ultraListView = this.Control;

				if (ultraListView != null)
				{
					ColumnSortingEventArgs args;
					args = new ColumnSortingEventArgs( this, newValue );

					// notify the appropriate notification event
					//
					ultraListView.EventManager.FireEvent(UltraListViewEventIds.ColumnSorting, args);

					// stop if the event was cancelled
					//
					if (args.Cancel)
						return;

					//	no point in getting set twice - reuse the new eventArgs.Sorting value
					newValue = args.NewValue;

					// clear any sorting that might currently exist on any of the columns
					//
					this.ClearAllSorting();
				}

				// Compared after the Sorting event, because the handler may have set NewValue back
				// to the current value.
				bool shouldNotifyPropChange = !(newValue == this.sorting);

				// Set and notify the property
				//
				this.sorting = newValue;

				// The control re-sorts before ColumnSorted is raised, so handlers of that event
				// see items in their new order.
				if (ultraListView != null)
					ultraListView.OnColumnSorted(this);


				if (ultraListView != null)
				{
					ColumnSortedEventArgs e;

					e = new ColumnSortedEventArgs(this);

					ultraListView.EventManager.FireEvent(UltraListViewEventIds.ColumnSorted, e);
				}

				if (shouldNotifyPropChange)
				NotifyPropChange(PropertyIds.Sorting);
			}
		}
		#endregion //SortHelper

		#region ClearAllSorting
		private void ClearAllSorting()
		{
			// cache our owner control
			//
			UltraListView ultraListView = this.Control;

			if (ultraListView == null)
				return;

			// When clearing the sorting value on other columns, bypass the Sorting
			// property in the SubItemColumn and set it directly, otherwise we end up 
			// in an infinite loop because we raise the ColumnSortChanging event inside 
			// the Sorting property and this method is called as a result of having raised 
			// that event. Therefore goingh around the sorting property and the event it
			// raises solves this issue.
			//
			if (ultraListView.MainColumn != this)
				ultraListView.MainColumn.sorting = Sorting.None;

			int count = ultraListView.SubItemColumns.Count;
			for (int index = 0; index < count; ++index)
			{
				UltraListViewSubItemColumn currentColumn = ultraListView.SubItemColumns[index];

				if (currentColumn != this)
				{
					// When clearing the sorting value on other columns, bypass the Sorting
					// property in the SubItemColumn and set it directly, otherwise we end up 
					// in an infinite loop because we raise the ColumnSortChanging event inside 
					// the Sorting property and this method is called as a result of having raised 
					// that event. Therefore goingh around the sorting property and the event it
					// raises solves this issue.
					//
					currentColumn.sorting = Sorting.None;
				}
			}
		}
		#endregion //ClearAllSorting

		#region PerformAutoResize

		/// <summary>
		/// Resizes the column so that the visible items fit.
		/// </summary>
		public void PerformAutoResize()
		{
			this.PerformAutoResize(ColumnAutoSizeMode.VisibleItems);
		}

		/// <summary>
		/// Resizes the column according to the specified mode.
		/// </summary>
		/// <param name="autoSizeMode">Determines which content is considered when computing the width.</param>
		public void PerformAutoResize(ColumnAutoSizeMode autoSizeMode)
		{
			this.PerformAutoResize(autoSizeMode, true);
		}

		internal void PerformAutoResize(ColumnAutoSizeMode autoSizeMode, bool calledViaPublicInterface)
		{
			// None asks for no resizing, so it returns before the enum range is checked.
			if (autoSizeMode == ColumnAutoSizeMode.None)
				return;

			if (!Enum.IsDefined(typeof(ColumnAutoSizeMode), autoSizeMode))
				throw new ArgumentOutOfRangeException();

			UltraListView listView = this.Control;

			if (listView == null)
				return;

			VisibleColumnsCollection visibleColumns = listView.VisibleColumns;

			// make sure the visible items are current while painting is suspended
			//
			if (listView.IsUpdating)
			{
				listView.VisibleItems.IsDirty = true;
				listView.VisibleGroups.IsDirty = true;
				listView.versionNumberManager.DirtyVersionNumber(ref listView.versionNumberManager.GroupItemsCollectionVersion);
			}

			VisibleItemsCollection visibleItems = listView.VisibleItems;
			ColumnSettingsResolved settings = this.SettingsResolved;

			// Default is treated as visible items plus the header.
			if (autoSizeMode == ColumnAutoSizeMode.Default)
				autoSizeMode = ColumnAutoSizeMode.VisibleItemsAndHeader;

			// AutoSizeMode is tested as bit flags, so a single value can include items and the
			// header together.
			bool includeVisibleItems = (autoSizeMode & ColumnAutoSizeMode.VisibleItems) == ColumnAutoSizeMode.VisibleItems;
			bool includeAllItems = (autoSizeMode & ColumnAutoSizeMode.AllItems) == ColumnAutoSizeMode.AllItems;
			bool includeHeader = (autoSizeMode & ColumnAutoSizeMode.Header) == ColumnAutoSizeMode.Header;
			bool includeItems = includeVisibleItems | includeAllItems;

			// When only the header counts, no items are measured and the item width stays 0.
			int itemCount = includeItems ? visibleItems.Count : 0;
			int firstIndex = 0;
			int lastIndex = includeItems ? itemCount - 1 : 0;
			int itemsWidth = 0;
			int maxTextWidth = 0;
			bool isMainColumn = this is UltraListViewMainColumn;
			EmbeddableEditorBase columnEditor = settings.Editor;
			// Only sub-item columns have an editor owner; the main column measures its item text
			// directly.
			EmbeddableEditorOwnerBase editorOwner = isMainColumn ? null : ((UltraListViewSubItemColumn)this).EditorOwner;

			if (includeVisibleItems && itemCount > 0)
			{
				Size viewableAreaSize = listView.Metrics.ItemViewableAreaSize;
				int scrollPositionY = listView.ScrollManager.ScrollPosition.Y;
				int itemHeight = listView.ItemMetrics.ItemHeightList;
				int totalHeight = 0;
				// Rounds up so a partly shown bottom row still counts; e.g. a 100-pixel area with
				// 18-pixel rows gives ceil(5.56) = 6 rows.
				int visibleItemCount = (int)Math.Ceiling(viewableAreaSize.Height / (double)itemHeight);
				int offset = 0;
				// The returned offset is how far the first visible group or item is scrolled past
				// the top; it is made positive below before use.
				object firstVisible = listView.Metrics.GetFirstVisibleGroupOrItem(scrollPositionY, out offset);
				UltraListViewGroup group = firstVisible as UltraListViewGroup;

				if (group != null)
				{
					GroupMetrics groupMetrics = listView.GroupMetrics;
					int headerHeight = groupMetrics.GetGroupHeaderHeight(group);
					int availableHeight = viewableAreaSize.Height;
					GroupVisibleItemsCollection groupItems = group.VisibleItems;

					// From here on offset is the number of pixels of the first group already
					// scrolled out of view.
					offset = Math.Abs(offset);

					// Once the group header is fully scrolled off, measuring starts at the first
					// item that is still partly shown instead of at the group's first item.
					if (offset > headerHeight)
					{
						offset -= headerHeight;
						// Clamped to the last item so a large offset can never index past the
						// group; e.g. offset 40 with 18-pixel rows gives startItem 2.
						int startItem = offset >= itemHeight ? Math.Min(offset / itemHeight, groupItems.Count - 1) : 0;
						offset -= startItem * itemHeight;
						// The leftover part of the first item that is hidden above the top is
						// added to the height budget, because that item is still measured in full.
						availableHeight += offset;
						firstIndex = group.VisibleItems[startItem].VisibleIndexInGroup;
					}
					else
						availableHeight -= (headerHeight - offset);

					VisibleGroupsCollection visibleGroups = listView.VisibleGroups;
					int firstGroupIndex = visibleGroups.IndexOf(group);
					bool done = false;

					for (int groupIndex = firstGroupIndex; groupIndex < visibleGroups.Count; groupIndex++)
					{
						group = visibleGroups[groupIndex];

						// Only groups after the first one add their full header height and start
						// at their first item.
						if (groupIndex > firstGroupIndex)
						{
							firstIndex = 0;
							headerHeight = groupMetrics.GetGroupHeaderHeight(group);
							totalHeight += headerHeight;
						}

						groupItems = group.VisibleItems;

						for (int itemIndex = firstIndex; itemIndex < groupItems.Count; itemIndex++)
						{
							bool pastEnd = false;
							UltraListViewItem item = groupItems[itemIndex];

							totalHeight += itemHeight;

							if (totalHeight > availableHeight)
								pastEnd = true;

							// An item that sticks past the bottom is still measured as long as
							// some part of it is shown, that is when the overshoot is less than
							// one row.
							if (totalHeight < availableHeight || totalHeight - availableHeight < itemHeight)
							{
								if (isMainColumn)
									maxTextWidth = Math.Max(maxTextWidth, item.TextSizeList.Width);
								else
									maxTextWidth = Math.Max(maxTextWidth, columnEditor.GetSize(editorOwner, item, false, true, false).Width);
							}

							// Stops at the first row that reaches past the visible area, so rows
							// further down never affect the width.
							if (pastEnd)
							{
								done = true;
								break;
							}
						}

						if (done)
							break;
					}
				}
				else
				{
					// Without groups, the first row is found from the scroll position alone; e.g.
					// scroll 45 with 18-pixel rows gives row 2.
					firstIndex = scrollPositionY / itemHeight;

					// A partial scroll leaves one more row partly visible at the bottom, so one is
					// added to the count.
					if (scrollPositionY % itemHeight != 0)
						visibleItemCount++;

					lastIndex = Math.Min(firstIndex + visibleItemCount - 1, lastIndex);
					// Left at zero so the loop below measures the rows between firstIndex and
					// lastIndex.
					maxTextWidth = 0;
				}
			}

			if (includeItems && itemCount > 0)
			{
				// Zero here means nothing has been measured yet: the mode covers all items, there
				// are no groups, or no grouped row had any width.
				if (maxTextWidth == 0)
				{
					// lastIndex is never above itemCount - 1 from the start, so this clamp does
					// not change it.
					lastIndex = Math.Min(lastIndex, itemCount);

					for (int index = firstIndex; index <= lastIndex; index++)
					{
						UltraListViewItem item = visibleItems[index];

						if (isMainColumn)
							maxTextWidth = Math.Max(maxTextWidth, item.TextSizeList.Width);
						else
							maxTextWidth = Math.Max(maxTextWidth, columnEditor.GetSize(editorOwner, item, false, true, false).Width);
					}
				}

				itemsWidth = maxTextWidth;

				Size imageSize = listView.ItemSettingsResolved.ImageSize;

				if (isMainColumn && !imageSize.IsEmpty)
					itemsWidth += imageSize.Width;

				// leave room for the check box in the first visible column
				//
				if (visibleColumns[0] == this && listView.ViewSettingsDetails.CheckBoxStyle != CheckBoxStyle.None)
				{
					IUltraControlElement controlElement = this.Control;
					ControlUIElementBase mainElement = controlElement == null ? null : controlElement.MainUIElement;
					Size checkBoxSize = UIElementDrawParams.GetGlyphSize(GlyphType.CheckBox, null, null, mainElement);
					checkBoxSize = listView.AdjustForTouchMode(checkBoxSize);
					itemsWidth += checkBoxSize.Width + ItemMetrics.checkBoxPadding.Width * 2;
				}
			}

			int headerWidth = includeHeader ? settings.IdealHeaderWidth : 0;
			// A call through the public overloads reports no UI action; internal callers report it
			// as a double-click resize.
			ColumnResizingUIAction action = calledViaPublicInterface ? ColumnResizingUIAction.None : ColumnResizingUIAction.DoubleClick;

			// The larger of the item width and the header width wins; with neither included the
			// width becomes 0.
			this.SetWidth(Math.Max(itemsWidth, headerWidth), action);
			// Marks this column as the last one resized and makes the header elements lay out
			// again.
			listView.VisibleColumns.LastResizedColumn = this;
			listView.UIElement.DirtyChildElements(true);
		}

		#endregion //PerformAutoResize

		#region VerifyEditorAndDataType

		/// <summary>
		/// the editor must support editting objects
		/// of the specified type
		/// </summary>
		internal void VerifyEditorAndDataType()
		{
			this.VerifyEditorAndDataType(this.SettingsResolved.Editor, this.DataType, PropertyIds.Unused);
		}

		/// <summary>
		/// the editor must support editting objects
		/// of the specified type
		/// </summary>
		private void VerifyEditorAndDataType(EmbeddableEditorBase editor, Type dataType, PropertyIds propId)
		{
			// This method can be called from an inner property setter during deserialization before the owning UltraListView
			// is set, and we don't want to throw an exception there
			UltraListView listView = this.Control;
			// During deserialization the editor and data type may be restored in any order, so the
			// check is skipped until loading is done.
			if (null == listView || listView.IsDeserializing)
				return;

			// EditorControl is checked with the same rules as Editor.
			if (propId == PropertyIds.EditorControl)
				propId = PropertyIds.Editor;

			switch (propId)
			{
				case PropertyIds.Editor:
				case PropertyIds.DataType:
				case PropertyIds.Unused:
					if (editor != null)
					{
						if (editor.CanRenderType(dataType) == false)
						{
							string message;

							switch (propId)
							{
								case PropertyIds.Editor:
								case PropertyIds.DataType:
									// The resource key is built from the property name, so it
									// names either the Editor or the DataType message.
									message = SR.GetString("UltraListViewColumnBase_Exception_" + propId + "NotValid");
									break;
								default:
									// Reached only for Unused, which means the combination as a
									// whole is being checked; the message names both the editor
									// and the type.
									message = SR.GetString("UltraListViewColumnBase_Exception_EditorAndDataTypeCombination", editor.GetType().Name, dataType.ToString());
									break;
							}
							throw new Exception(message);
						}
					}
					break;
			}
		}
 
		#endregion //VerifyEditorAndDataType

		#endregion //Private Methods

		#region Properties

		#region Public Properties

		#region AllowMoving

		/// <summary>
		/// Gets/sets whether this column can be moved.  This overrides the control level setting.
		/// </summary>
		[LocalizedDescription("UltraListViewColumnBase_P_AllowMoving")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AllowMoving
		{
			get
			{
				return this.allowMoving;
			}
			set
			{
				if (value != this.allowMoving)
				{
					this.allowMoving = value;
					this.NotifyPropChange(PropertyIds.AllowMoving);
				}
			}
		}

		/// <summary>
		/// Determines whether the <see cref="AllowMoving"/> property should be persisted.
		/// </summary>
		/// <seealso cref="AllowMoving"/>
		/// <returns>True if the <see cref="AllowMoving"/> property should be persisted, false otherwise.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAllowMoving()
		{
			return (this.allowMoving != DefaultableBoolean.Default);
		}

		/// <summary>
		/// Resets the <see cref="AllowMoving"/> property to its default state.
		/// </summary>
		/// <seealso cref="AllowMoving"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllowMoving()
		{
			this.AllowMoving = DefaultableBoolean.Default;
		}
		#endregion //AllowMoving

		#region AllowSizing

		/// <summary>
		/// Gets or sets whether this column can be resized.  This overrides the control level setting.
		/// </summary>
		[LocalizedDescription("UltraListViewColumnBase_P_AllowSizing")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AllowSizing
		{
			get
			{
				return this.allowSizing;
			}
			set
			{
				if (value != this.allowSizing)
				{
					this.allowSizing = value;
					this.NotifyPropChange(PropertyIds.AllowSizing);
				}
			}
		}

		/// <summary>
		/// Determines whether the <see cref="AllowSizing"/> property should be persisted.
		/// </summary>
		/// <seealso cref="AllowSizing"/>
		/// <returns>True if the <see cref="AllowSizing"/> property should be persisted, false otherwise.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAllowSizing()
		{
			return (this.allowSizing != DefaultableBoolean.Default);
		}

		/// <summary>
		/// Resets the <see cref="AllowSizing"/> property to its default state.
		/// </summary>
		/// <seealso cref="AllowSizing"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllowSizing()
		{
			this.AllowSizing = DefaultableBoolean.Default;
		}
		#endregion //AllowSizing

		#region AllowSorting

		/// <summary>
		/// <p class="body">Returns or sets a value that determines whether the objects associated
		/// with this item should be sortable by the end user.</p>
		/// </summary>
		[LocalizedDescription("UltraListViewColumnBase_P_AllowSorting")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean AllowSorting
		{
			get
			{
				return this.allowSorting;
			}

			set
			{
				if (value != this.allowSorting)
				{
					this.allowSorting = value;
					this.NotifyPropChange(PropertyIds.AllowSorting);
				}
			}
		}

		/// <summary>
		/// Determines whether the <see cref="AllowSorting"/> property should be persisted.
		/// </summary>
		/// <seealso cref="AllowSorting"/>
		/// <returns>True if the <see cref="AllowSorting"/> property should be persisted, false otherwise.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAllowSorting()
		{
			return (this.allowSorting != DefaultableBoolean.Default);
		}

		/// <summary>
		/// Resets the <see cref="AllowSorting"/> property to its default state.
		/// </summary>
		/// <seealso cref="AllowSorting"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllowSorting()
		{
			this.AllowSorting = DefaultableBoolean.Default;
		}
		#endregion //AllowSorting

		#region DataType

		/// <summary>
		/// The type of objects that are associated with this column.
		/// </summary>
		[LocalizedDescription("UltraListViewColumnBase_P_DataType")]
		[LocalizedCategory("LC_Behavior")]
		[Editor(typeof(Infragistics.Win.Design.DataTypeUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Type DataType
		{
			get
			{
				return this.dataType;
			}
			set
			{
				if (value != this.dataType)
				{
					// the type must be non-null
					//
					if (value == null)
						throw new ArgumentNullException("value");

					// the editor (if set) must support objects of the specified type
					//
					EmbeddableEditorBase editor = (this.Editor != null || this.EditorComponent != null ? this.SettingsResolved.Editor : null);
					this.VerifyEditorAndDataType(editor, value, PropertyIds.DataType);

					// set the dataType to be used later
					//
					this.dataType = value;

					// notify the property
					//
					this.NotifyPropChange(PropertyIds.DataType);
				}
			}
		}

		/// <summary>
		/// Determines whether the <see cref="DataType"/> property should be persisted.
		/// </summary>
		/// <seealso cref="DataType"/>
		/// <returns>True if the <see cref="DataType"/> property should be persisted, false otherwise.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeDataType()
		{
			return (this.dataType != defaultDataType);
		}

		/// <summary>
		/// Resets the <see cref="DataType"/> property to its default state.
		/// </summary>
		/// <seealso cref="DataType"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDataType()
		{
			this.DataType = defaultDataType;
		}

		#endregion //DataType

		#region Editor

		/// <summary>
		/// Returns or sets the embeddable editor used to display and edit the values of this column.
		/// <seealso cref="EditorComponent"/>
		/// </summary>
		[LocalizedDescription("LD_P_UltraListViewColumnBase_Editor"), Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedCategory("LC_Behavior")]
		public EmbeddableEditorBase Editor
		{
			get
			{
				return this.editor;
			}
			set
			{
				if (value != this.editor)
				{
					this.VerifyEditorAndDataType(value, this.DataType, PropertyIds.Editor);
					this.editor = value;
					this.NotifyPropChange(PropertyIds.Editor);
				}
			}
		}


		/// <summary>
		/// Determines whether the <see cref="Editor"/> property should be persisted.
		/// </summary>
		/// <seealso cref="Editor"/>
		/// <returns>True if the <see cref="Editor"/> property should be persisted, false otherwise.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeEditor()
		{
			return (this.editor != null);
		}

		/// <summary>
		/// Resets the <see cref="Editor"/> property to its default state.
		/// </summary>
		/// <seealso cref="Editor"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetEditor()
		{
			this.Editor = null;
		}
		#endregion //Editor

		#region EditorControl

		/// <summary>
		/// Returns or sets the control that provides the editor for this column.
		/// </summary>
		/// <remarks>
		/// This property is deprecated.
		/// </remarks>
		[LocalizedDescription("UltraListViewColumnBase_P_EditorControl"), Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedCategory("LC_Behavior")]
		[TypeConverter(typeof(EmbeddableEditorBase.EmbeddableEditorControlConverter))]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1506:AvoidExcessiveClassCoupling")]
		[Obsolete("This property has been deprecated; use the EditorComponent property instead.", false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public System.Windows.Forms.Control EditorControl
		{
			get
			{
                return this.EditorComponent as Control;
			}
			set
			{
				this.EditorComponent = value;
			}
		}

		/// <summary>
		/// Returns a value indicating whether the property value should be persisted
		/// </summary>
		/// <seealso cref="EditorControl"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeEditorControl()
		{
			return this.editorControl != null;
		}

		/// <summary>
		/// Resets the property to its default state
		/// </summary>
		/// <seealso cref="EditorControl"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetEditorControl()
		{
			this.EditorControl = null;
		}
		#endregion //EditorControl

		#region Format

		/// <summary>
		/// Returns or sets the format string used when displaying the object as text.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <b>Format</b> property controls the format of the display value, as in "{0:format}" in .NET,
		/// where "format" can be any .NET format string and "{0}" is a placeholder for the actual value.
		/// For more information on .NET formats, see .NET SDK documentation (search for "Formatting").
		/// Common formats include
		/// </para>
		/// <table>
		///    <tr><td>     D - Integer with minimum # digits  </td></tr>
		///    <tr><td>     P - Number as a percent</td></tr>
		///    <tr><td>    P4 - Number as a percent with up to 4 decimal places</td></tr>
		///    <tr><td>     N - Number with thousands separators</td></tr>
		///    <tr><td>    N4 - Number with thousands separators and up to 4 decimal places</td></tr>
		///    <tr><td>     F - Number with each group of three digits separated by the group separator</td></tr>
		///    <tr><td>     C - Number formatted as currency value according to current culture info</td></tr>
		///    <tr><td>     G - Number formatted in the default format. </td></tr>
		/// </table>
		/// </remarks>
		[LocalizedDescription("UltraListViewColumnBase_P_Format")]
		[LocalizedCategory("LC_Behavior")]
		[Localizable(true)]
		public string Format 
		{ 
			get 
			{
				// The getter never returns null; a null set by ResetFormat is turned back into an
				// empty string here.
				if (null == this.format)
					this.format = String.Empty;

				return this.format; 
			}
			set
			{
				if (value != this.format)
				{
					this.format = value;
					this.NotifyPropChange( PropertyIds.Format );
				}
			}
		}

		/// <summary>
		/// Returns whether setting has been altered.
		/// </summary>
		/// <seealso cref="Format"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeFormat()
		{
			// An empty format string counts as the default and is not saved.
			return null != this.format && 0 < this.format.Length;
		}

		/// <summary>
		/// Resets the setting to its default state.
		/// </summary>
		/// <seealso cref="Format"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetFormat()
		{
			this.Format = null;
		}
		#endregion //Format

		#region FormatProvider

		/// <summary>
		/// Returns or sets the <see cref="System.IFormatProvider"/>
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The IFormatProvider is used when converting the actual object to a display string. The IFormatProvider
		/// can be used to customize the formats. When the IFormatProvider is not specified the editing control
		/// uses the formats based on the users current culture.
		/// </para>
		/// </remarks>
		[LocalizedDescription("UltraListViewColumnBase_P_FormatProvider")]
		[LocalizedCategory("LC_Behavior")]
		[Editor( typeof(FormatProviderEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(FormatProviderTypeConverter))]
		public System.IFormatProvider FormatProvider
		{
			get
			{
				return this.formatProvider;
			}
			set
			{
				if (value != this.formatProvider)
				{
					this.formatProvider = value;
					this.NotifyPropChange( PropertyIds.FormatProvider );
				}
			}
		}

		/// <summary>
		/// Returns whether the setting has been altered.
		/// </summary>
		/// <seealso cref="FormatProvider"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeFormatProvider()
		{
			return null != this.formatProvider;
		}

		/// <summary>
		/// Resets the setting to its default state.
		/// </summary>
		/// <seealso cref="FormatProvider"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetFormatProvider()
		{
			this.FormatProvider = null;
		}
		#endregion 

		#region NullText

		/// <summary>
		/// <p class="body">Returns or sets a string that will be displayed when the actual value associated with the cell is null.
		/// This property only applies when the DataType is set to String.</p>
		/// </summary>
		[LocalizedDescription("UltraListViewColumnBase_P_NullText")]
		[LocalizedCategory("LC_Behavior")]
		[Localizable(true)]
		public string NullText 
		{ 
			get 
			{
				if (null == this.nullText)
					this.nullText = String.Empty;

				return this.nullText; 
			}
			set
			{
				if (value != this.nullText)
				{
					this.nullText = value;
					this.NotifyPropChange( PropertyIds.NullText );
				}
			}
		}

		/// <summary>
		/// Returns whether setting has been altered.
		/// </summary>
		/// <seealso cref="NullText"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeNullText()
		{
			return null != this.nullText && 0 < this.nullText.Length;
		}

		/// <summary>
		/// Resets the setting to its default state.
		/// </summary>
		/// <seealso cref="NullText"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNullText()
		{
			this.NullText = string.Empty;
		}
		#endregion //NullText

		#region ShowSortIndicators

		/// <summary>
		/// <p class="body">Returns or sets a value that determines whether to
		/// show the sort indicators.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Show sort indicators indicates to show the sort indicator in the column headers.</p>
		/// </remarks>
		[LocalizedDescription("UltraListViewColumnBase_P_ShowSortIndicators")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean ShowSortIndicators
		{
			get
			{
				return this.showSortIndicators;
			}

			set
			{
				if (value != this.showSortIndicators)
				{
					this.showSortIndicators = value;
					this.NotifyPropChange(PropertyIds.ShowSortIndicators);
				}
			}
		}

		/// <summary>
		/// Determines whether the <see cref="ShowSortIndicators"/> property should be persisted.
		/// </summary>
		/// <seealso cref="ShowSortIndicators"/>
		/// <returns>True if the <see cref="ShowSortIndicators"/> property should be persisted, false otherwise.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeShowSortIndicators()
		{
			return (this.showSortIndicators != DefaultableBoolean.Default);
		}

		/// <summary>
		/// Resets the <see cref="ShowSortIndicators"/> property to its default state.
		/// </summary>
		/// <seealso cref="ShowSortIndicators"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetShowSortIndicators()
		{
			this.ShowSortIndicators = DefaultableBoolean.Default;
		}
		#endregion //ShowSortIndicators

		#region SortComparer

		/// <summary>
		/// Returns or sets the IComparer instance used to sort items.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>SortComparer</b> property gets or sets the <b>IComparer</b> instance used to sort the 
		/// items within the UltraListView.</p>
		/// <p class="body">If an instance of <b>IComparer</b> is assigned to this property, the UltraListView will use 
		/// the assigned <b>IComparer</b> instance to compare items.  If <b>null</b> is assigned to this property, the 
		/// control will use Utilities.ObjectCompare to perform comparisons.</p>
		/// <p class="body">The default value assigned to this property is <b>null</b>.</p>
		/// </remarks>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IComparer SortComparer
		{
			get
			{
				return this.sortComparer;
			}

			set
			{
				if ( this.sortComparer != value)
				{
					this.sortComparer = value;
					this.NotifyPropChange( PropertyIds.SortComparer, null );
				}
			}
		}


		/// <summary>
		/// Reinitializes the <see cref="SortComparer"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSortComparer()
		{
			this.SortComparer = null;
		}


		/// <summary>
		/// Indicates whether the <see cref="SortComparer"/> property is different from its default value.
		/// </summary>
		/// <returns>True if the property has been set; otherwise false.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeSortComparer()
		{
			return this.sortComparer != null;
		}
		#endregion //SortComparer

		#region Sorting

		/// <summary>
		/// Returns or sets a value indicating the sorting for the column and its associated items.
		/// </summary>
		/// <seealso cref="SortComparer"/>
		[LocalizedDescription("UltraListViewColumnBase_P_Sorting")]
		[LocalizedCategory("LC_Behavior")]
		public Sorting Sorting
		{
			get
			{
				return this.sorting;
			}
			set
			{
				if (value != this.sorting)
				{
					this.SortHelper(value);
				}
			}
		}


		/// <summary>
		/// Returns whether the property value should be persisted.
		/// </summary>
		/// <seealso cref="Sorting"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeSorting()
		{
			return this.sorting != Sorting.None;
		}

		/// <summary>
		/// Resets the property to its default setting.
		/// </summary>
		/// <seealso cref="Sorting"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSorting()
		{
			this.Sorting = Sorting.None;
		}
		#endregion //Sorting

		#region Text

		/// <summary>
		/// Returns or sets the column header text.
		/// </summary>
		[LocalizedDescription("UltraListViewColumnBase_P_Text")]
		[LocalizedCategory("LC_Behavior")]
		[Localizable(true)]
		public string Text 
		{ 
			get 
			{
				if (null == this.text)
					this.text = String.Empty;

				return this.text; 
			}
			set
			{
				if (value != this.text)
				{
					this.text = value;
					this.NotifyPropChange( PropertyIds.Text );
				}
			}
		}

		/// <summary>
		/// Returns whether setting has been altered.
		/// </summary>
		/// <seealso cref="Text"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeText()
		{
			return null != this.text && 0 < this.text.Length;
		}

		/// <summary>
		/// Resets the setting to its default state.
		/// </summary>
		/// <seealso cref="Text"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetText()
		{
			this.Text = string.Empty;
		}
		#endregion //Header Text

		#region TextResolved

		/// <summary>
		/// Returns the resolved text displayed in the column header.
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string TextResolved
		{
			get
			{
				return this.SettingsResolved.Text;
			}
		}
		#endregion //TextResolved

		#region ValueList

		/// <summary>
		/// Returns or sets the IValueList object associated with the column
		/// </summary>
		[LocalizedDescription("UltraListViewColumnBase_P_ValueList")]
		[LocalizedCategory("LC_Behavior")]
		[Editor(typeof(Infragistics.Win.ValueListEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter( typeof(IValueListTypeConverter))]
		public IValueList ValueList
		{
			get
			{
				return this.valueList;
			}
			set
			{
				if ( value != this.valueList )
				{
					// The old list is unhooked before the new one is hooked, so the column never
					// listens to a list it no longer uses.
					this.HookValueListEvents( this.valueList, false );
					this.valueList = value;
					this.HookValueListEvents( this.valueList, true );

					this.NotifyPropChange( PropertyIds.ValueList );
				}
			}
		}

		/// <summary>
		/// Returns whether the property value should be persisted.
		/// </summary>
		/// <seealso cref="ValueList"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeValueList()
		{
			return this.valueList != null;
		}

		/// <summary>
		/// Resets the property to its default setting.
		/// </summary>
		/// <seealso cref="ValueList"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetValueList()
		{
			this.ValueList = null;
		}

		internal void InitializeValueList()
		{
			UltraListView ultraListView = this.Control;

			if ( null != this.valueList && ultraListView != null)
			{
				ValueList dropDown = this.valueList as ValueList;

				if ( null != dropDown)
				{
					dropDown.InitAppearances( ultraListView.Appearances );

					// Hooks the handler without unhooking first; the ValueList setter already
					// hooked it, so calling this after the setter hooks it twice.
					this.HookValueListEvents( dropDown, true );
				}
			}
		}

		private void HookValueListEvents( IValueList valueList, bool hook )
		{
			ValueList vl = valueList as ValueList;
			
			// add/remove the SubObjectPropChanged handler as appropriate
			//
			if ( null != vl )
			{
				if ( hook )
					vl.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnValueListChanged );
				else
					vl.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.OnValueListChanged );
			}
		}

		private void OnValueListChanged( PropChangeInfo pci )
		{
			// Forwards the list's change as a ValueList change on this column.
			PropChangeInfo pc = new PropChangeInfo( this, PropertyIds.ValueList, pci);
			this.OnSubObjectPropChanged( pc );
		}
		#endregion //ValueList

		#region VisiblePositionInDetailsView

		/// <summary>
		/// Returns or sets a value which determines the position in Details View this column is to be displayed at.  -1 indicates not visible.
		/// </summary>
		[LocalizedDescription("UltraListViewColumnBase_P_VisiblePositionInDetailsView")]
		[LocalizedCategory("LC_Behavior")]
		public int VisiblePositionInDetailsView
		{
			get
			{
				return this.visiblePositionInDetailsView;
			}
			set
			{
				this.SetVisiblePositionInDetailsView(value, true);
			}
		}

		internal void SetVisiblePositionInDetailsView(int value, bool notify)
		{
			// Compared before clamping, so setting -5 when the value is already -1 still writes -1
			// and raises the change.
			if ( value != this.visiblePositionInDetailsView)
			{
				// Values below -1 are stored as -1, so any negative value means not visible.
				this.visiblePositionInDetailsView = Math.Max(-1, value);

				if (notify)
					this.NotifyPropChange(PropertyIds.VisiblePositionInDetailsView);
			}
		}

		/// <summary>
		/// Returns whether the property value should be persisted.
		/// </summary>
		/// <seealso cref="VisiblePositionInDetailsView"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeVisiblePositionInDetailsView()
		{
			return this.visiblePositionInDetailsView != UltraListViewColumnBase.defaultVisiblePosition;
		}

		/// <summary>
		/// Resets the property to its default setting.
		/// </summary>
		/// <seealso cref="VisiblePositionInDetailsView"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetVisiblePositionInDetailsView()
		{
			this.VisiblePositionInDetailsView = UltraListViewColumnBase.defaultVisiblePosition;
		}
		#endregion //VisiblePositionInDetailsView

		#region Width

		/// <summary>
		/// Returns or sets the width of the column.
		/// </summary>
		[LocalizedDescription("UltraListViewColumnBase_P_Width")]
		[LocalizedCategory("LC_Behavior")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		public int Width
		{
			get
			{
				return this.width;
			}
			set
			{
				this.SetWidth(value, ColumnResizingUIAction.None);
			}
		}

		/// <summary>
		/// Returns whether the property value should be persisted.
		/// </summary>
		/// <seealso cref="Width"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeWidth()
		{
			return (this.width != UltraListViewColumnBase.defaultWidth);
		}

		/// <summary>
		/// Resets the property to its default setting.
		/// </summary>
		/// <seealso cref="Width"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetWidth()
		{
			this.Width = UltraListViewColumnBase.defaultWidth;
		}

		internal void SetWidth(int value, ColumnResizingUIAction action)
		{
			if (value != this.width)
			{
				// The width is stored before ColumnResized is raised, so handlers read the new
				// value.
				this.width = value;

				// get the owning control
				//
				UltraListView ultraListView = this.Control;

				// initialize the event args
				//
				if (ultraListView != null)
				{
					ColumnResizedEventArgs args = new ColumnResizedEventArgs(this, action);

					// notify the appropriate event
					//
					ultraListView.EventManager.FireEvent(UltraListViewEventIds.ColumnResized, args);
				}

				// notify about the property change
				//
				this.NotifyPropChange(PropertyIds.Width);
			}
		}
		#endregion //Width

		#endregion//Public Properties

		#region Internal Properties

		internal ColumnSettingsResolved SettingsResolved
		{
			get
			{
				// if no settings exists then create one
				//
				if ( null == this.settingsResolved )
					this.settingsResolved = new ColumnSettingsResolved(this);

				// return the resolved settings object
				//
				return this.settingsResolved;
			}
		}
		#endregion //Internal Properties

		#endregion

        #region Other Overrides

            #region ISelectableItem
        bool ISelectableItem.IsSelected
		{
			get
			{
				return true;
			}
		}

		bool ISelectableItem.IsSelectable
		{
			get
			{
				// A header can be selected or dragged when the column can be moved or sorted.
				return this.SettingsResolved.AllowMoving || this.SettingsResolved.AllowSorting;
			}
		}

		bool ISelectableItem.IsDraggable
		{
			get
			{
				return this.SettingsResolved.AllowMoving || this.SettingsResolved.AllowSorting;
			}
		}

		bool ISelectableItem.IsTabStop
		{
			get
			{
				return false;
			}
		}
        #endregion	//ISelectableItem

            #region IValueListsCollectionProvider Members

        Control IValueListsCollectionProvider.Control
        {
            get { return this.Control; }
        }

        ValueListsCollection IValueListsCollectionProvider.ValueLists
        {
            // UltraListViewColumnBase doesn't have a ValueLists collection of its own
            //
            get { return null; }
        }
        #endregion

        #region ISerializable implementation

        #region GetObjectData
        /// <summary>
        /// Used for serialization
        /// </summary>
        /// <param name="info">The SerializationInfo to write to</param>
        /// <param name="context">The StreamingContext for the current serialization</param>
        [SecurityPermissionAttribute(SecurityAction.Demand,SerializationFormatter=true)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (this.ShouldSerializeAllowMoving())
                Utils.SerializeProperty(info, "AllowMoving", this.AllowMoving);

            if (this.ShouldSerializeAllowSizing())
                Utils.SerializeProperty(info, "AllowSizing", this.AllowSizing);

            if (this.ShouldSerializeAllowSorting())
                Utils.SerializeProperty(info, "AllowSorting", this.AllowSorting);

            if (this.ShouldSerializeDataType())
                Utils.SerializeProperty(info, "DataType", this.DataType);

            // A live control is saved by its name; failing that, a name not yet resolved from an
            // earlier load is saved again.
            if ( this.ShouldSerializeEditorControl( ) )
			    Utils.SerializeProperty( info, "EditorControlName", this.EditorControl.Name );
			else if ( null != this.editorControlName && this.editorControlName.Length > 0 )
				Utils.SerializeProperty( info, "EditorControlName", this.editorControlName );

            Component ec = this.EditorComponent;
            INamedComponent ecInamedComponent = ec as INamedComponent;
            Control ecCtl = ec as Control;
            // A Control's own name is tried first, then an INamedComponent name, then a name still
            // waiting to be resolved.
            if ( null != ecCtl )
                Utils.SerializeProperty( info, "EditorComponentName", ecCtl.Name );
            else if ( null != ecInamedComponent )
                Utils.SerializeProperty( info, "EditorComponentName", ecInamedComponent.Name );
            else if ( null != this.editorComponentName )
                Utils.SerializeProperty( info, "EditorComponentName", this.editorComponentName );

            if (this.ShouldSerializeFormat())
                Utils.SerializeProperty(info, "Format", this.Format);

            if (this.ShouldSerializeFormatProvider())
            {
                // A format provider that is not serializable is left out, so it comes back as null
                // when loaded.
                if (this.FormatProvider.GetType().IsSerializable)
                    Utils.SerializeProperty(info, "FormatProvider", this.FormatProvider);
            }

            if (this.ShouldSerializeHeaderAppearance())
                Utils.SerializeProperty(info, "HeaderAppearance", this.headerAppearanceHolder);

            if (this.ShouldSerializeKey())
                Utils.SerializeProperty(info, "Key", this.Key);

            if (this.ShouldSerializeNullText())
                Utils.SerializeProperty(info, "NullText", this.NullText);

            if (this.ShouldSerializeShowSortIndicators())
                Utils.SerializeProperty(info, "ShowSortIndicators", this.ShowSortIndicators);

            if (this.ShouldSerializeSortComparer())
                Utils.SerializeProperty(info, "SortComparer", this.SortComparer);

            if (this.ShouldSerializeSorting())
                Utils.SerializeProperty(info, "Sorting", this.Sorting);
			
			if (this.ShouldSerializeTag())
				this.SerializeTag(info, TagSerializationName);

            if (this.ShouldSerializeText())
                Utils.SerializeProperty(info, "Text", this.Text);

            if (this.ShouldSerializeValueList())
                Utils.SerializeProperty(info, "ValueList", this.ValueList);

            if (this.ShouldSerializeVisiblePositionInDetailsView())
                Utils.SerializeProperty(info, "VisiblePositionInDetailsView", this.VisiblePositionInDetailsView);

            if (this.ShouldSerializeWidth())
                Utils.SerializeProperty(info, "Width", this.Width);

            if (this.ShouldSerializeAutoSizeMode())
                Utils.SerializeProperty(info, "AutoSizeMode", this.AutoSizeMode);

        }
        #endregion //GetObjectData

        #region SR Constructor
        /// <summary>
        /// Serialization ctor. (For internal use only).
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
		protected UltraListViewColumnBase(SerializationInfo info, StreamingContext context)
		{
			// first reset all of the values
			//
			this.Reset();

			SerializationInfoEnumerator e = info.GetEnumerator();

			while (e.MoveNext())
			{
				// cache the SerializationEntry
				//
				SerializationEntry entry = e.Current;

				// grab the entry's name as we use it a lot
				//
				System.String serName = entry.Name;

				switch (serName)
				{
					case ("AllowMoving"):
						// Fields are assigned directly so that no change notifications, checks or
						// sort events run while loading.
						this.allowMoving = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.allowMoving);
						break;

					case ("AllowSizing"):
						this.allowSizing = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.allowSizing);
						break;

					case ("AllowSorting"):
						this.allowSorting = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.allowSorting);
						break;

					case ("DataType"):
						this.dataType = (Type)Utils.DeserializeProperty(entry, typeof(Type), this.dataType);
						break;

                    	case ("EditorControlName"):
						this.editorControlName = (System.String)Utils.DeserializeProperty( entry, typeof( System.String ), this.editorControlName );
						break;

                    	case "EditorComponentName":
						this.editorComponentName = (System.String)Utils.DeserializeProperty( entry, typeof( System.String ), this.editorComponentName );
                        break;

					case ("Format"):
						this.format = (System.String)Utils.DeserializeProperty( entry, typeof(System.String), this.format );
						break;

					case ("FormatProvider"):
						this.formatProvider = (IFormatProvider)Utils.DeserializeProperty( entry, typeof(IFormatProvider), this.formatProvider );
						break;

					case "HeaderAppearance":
						// The holder is loaded without its change handler; OnDeserialization
						// attaches it afterwards.
						this.headerAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
						break;

					case ("Key"):
						this.Key = (System.String)Utils.DeserializeProperty(entry, typeof(System.String), this.Key);
						break;

					case ("NullText"):
						this.nullText = (System.String)Utils.DeserializeProperty(entry, typeof(System.String), this.nullText);
						break;

					case ("ShowSortIndicators"):
						this.showSortIndicators = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.showSortIndicators);
						break;

					case ("SortComparer"):
						this.sortComparer = (IComparer)Utils.DeserializeProperty( entry, typeof(IComparer), this.sortComparer );
						break;

					case ("Sorting"):
						this.sorting = (Sorting)Utils.DeserializeProperty( entry, typeof(Sorting), this.sorting );
						break;
						
					case (TagSerializationName):
						this.DeserializeTag(info, TagSerializationName);					
						break;

					case ("Text"):
						this.text = (System.String)Utils.DeserializeProperty( entry, typeof(System.String), this.text );
						break;

					case ("ValueList"):
						this.valueList = (IValueList)Utils.DeserializeProperty( entry, typeof(IValueList), this.valueList );
						break;

					case ("VisiblePositionInDetailsView"):
						this.visiblePositionInDetailsView = (System.Int32)Utils.DeserializeProperty( entry, typeof(System.Int32), this.visiblePositionInDetailsView );
						break;

					case ("Width"):
						this.width = (System.Int32)Utils.DeserializeProperty( entry, typeof(System.Int32), this.width );
						break;

                    	// don't do anything with visible property(s)
                    	//
                    	case "VisibleInDetailsView":
                    	case "VisibleInTilesView":
                    	case "VisibleInToolTip":
                    		break;

					case ("AutoSizeMode"):
						this.autoSizeMode = (ColumnAutoSizeMode)Utils.DeserializeProperty(entry, typeof(ColumnAutoSizeMode), this.autoSizeMode);
						break;
				}
			}

            // Older data holds only an editor control name; it is moved to the component name so
            // one lookup path handles both.
            if ( null == this.editorComponentName || 0 == this.editorComponentName.Length )
            {
				this.editorComponentName = this.editorControlName;
                this.editorControlName = null;
            }
		}
		#endregion SR Constructor

		#region OnDeserialization
		/// <summary>
		/// Used for deserialization
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		protected virtual void OnDeserialization(object sender)
		{
			// The handler is attached here because the deserializing constructor only assigns the
			// holder.
			if ( this.headerAppearanceHolder != null )
				this.headerAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
		}
		#endregion // OnDeserialization

        #endregion	// ISerializable implementation

		#region OnDispose
		/// <summary>
		/// Called when the object is being disposed.
		/// </summary>
        protected override void OnDispose()
		{
			if ( null != this.headerAppearanceHolder )
			{
				// Unhooked so the holder no longer calls back into a disposed column.
				this.headerAppearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				this.headerAppearanceHolder = null;
			}

			this.HookValueListEvents( this.ValueList, false );

			base.OnDispose ();
		}
		#endregion //OnDispose  

		#endregion //Other Overrides

		#region AccessibilityObject

		/// <summary>
		/// Gets the accessibility object for the column.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AccessibleObject AccessibilityObject
		{
			get
			{
				if (null == this.accessibilityObject)
				{
					UltraListView ctl = this.Control;
					// Without an owning control no accessible object is created and null is
					// returned; the next call tries again.
					if (ctl != null)
						this.accessibilityObject = ctl.CreateAccessibilityInstance(this);
				}

				return this.accessibilityObject;
			}
		}

		#endregion // AccessibilityObject

		#region EditorComponent

		/// <summary>
		/// Returns or sets the component that provides the editor for this column.
		/// </summary>
		[LocalizedDescription("UltraListViewColumnBase_P_EditorComponent"), Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedCategory("LC_Behavior")]
		[TypeConverter(typeof(EmbeddableEditorBase.EmbeddableEditorComponentConverter))]
		public Component EditorComponent
		{
			get
			{
				UltraListView ultraListView = this.Control;

				// A component saved by name is looked up only once the control is fully
				// initialized and not being disposed.
				if ( null == this.editorComponent && null != this.editorComponentName && null != ultraListView && !ultraListView.Initializing && !ultraListView.Disposing && !ultraListView.IsDisposed )
				{
					try
					{
						Control container = ultraListView.EditorControlContainer;
						Component component = null;
						if ( null != container )
							component = Utilities.FindContainedComponentByName( container, this.editorComponentName );

						// A component found under the saved name that gives no editor is ignored,
						// yet the name is still cleared, so the lookup is not tried again.
						if ( component is IProvidesEmbeddableEditor )
							this.editorComponent = component;

						// The name is cleared after the lookup so the search runs only once.
						this.editorComponentName = null;
					}
					catch ( System.Security.SecurityException )
					{
						// Ignore security exceptions which can be emitted in Partial Trust situations.
					}
				}
				
				return this.editorComponent;
			}
			set
			{
				if ( value != this.editorComponent )
				{
					// Only components that provide an embeddable editor are accepted; null clears
					// the editor.
					if ( null != value && ! ( value is IProvidesEmbeddableEditor ) )
						throw new ArgumentException( SR.GetString("LER_Exception_ComponentMustImplementIProvidesEmbeddableEditor"));

					if ( null != value )
					{
						IProvidesEmbeddableEditor providesEmbeddableEditor = value as IProvidesEmbeddableEditor;
						this.VerifyEditorAndDataType( providesEmbeddableEditor.Editor, this.DataType, PropertyIds.Editor );
					}

					this.editorComponent = value;
					// A newly set component replaces any name still waiting from deserialization.
					this.editorComponentName = null;
					this.NotifyPropChange( PropertyIds.EditorComponent );
				}
			}
		}

		/// <summary>
		/// Returns a value indicating whether the property value should be persisted
		/// </summary>
		/// <seealso cref="EditorComponent"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeEditorComponent()
		{
			return this.editorComponent != null;
		}

		/// <summary>
		/// Resets the property to its default state
		/// </summary>
		/// <seealso cref="EditorComponent"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetEditorComponent()
		{
			this.EditorComponent = null;
		}

		#endregion // EditorComponent
	}
	#endregion //UltraListViewColumnBase Class
}
