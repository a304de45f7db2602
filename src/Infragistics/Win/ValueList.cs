using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UIAutomation.Stubs;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation;
using System.Windows.Automation.Provider;

namespace Infragistics.Win
{
	/// <summary>
	/// A list of items, each a data value with the text and picture shown for it, that an editor or
	/// a grid column looks values up in and drops down for the user to pick from. The items, their
	/// matching and sorting live in <see cref="ValueListItemsCollection"/>; the list holds the
	/// settings they read (display and sort style, format, matching mode), the selection, the
	/// appearances and the drop down.
	/// </summary>
	[Serializable()]
	public class ValueList : KeyedSubObjectBase, IValueList, ISerializable, IDropDownResizeHandleOwner, ICheckedItemList
	{
		#region Private members

		protected internal ValueListItemsCollection valueListItems;
		private ValueListsCollection collection;
		private AppearancesCollection appearances;
		private AppearanceHolder appearanceHolder;
		private IValueListOwner owner;
		private ValueListDropDown dropDown;
		private ValueListItemMetrics itemMetrics;
		private ValueListDropDown.CheckBoxInfo checkBoxInfo;
		private IMRUListProvider mruListProvider;

		private ValueListDisplayStyle displayStyle = ValueListDisplayStyle.Default;
		private ValueListSortStyle sortStyle = ValueListSortStyle.None;
		private ValueListItemMatchingMode itemMatchingMode = ValueListItemMatchingMode.Default;
		private string formatString;
		private IFormatProvider formatProvider;
		private int selectedIndex = -1;
		private int maxDropDownItems = 8;
		private int dropDownListWidth = -1;
		private int dropDownListMinWidth;
		private int itemHeight;
		private DrawMode drawMode = DrawMode.Normal;
		private DropDownListAlignment dropDownListAlignment = DropDownListAlignment.Left;
		private DropDownResizeHandleStyle dropDownResizeHandleStyle = DropDownResizeHandleStyle.Default;
		private CheckStyle checkBoxStyle = CheckStyle.None;
		private ContentAlignment checkBoxAlignment = ContentAlignment.MiddleLeft;
		private ScaleImage scaleItemImage = ScaleImage.OnlyWhenNeeded;
		private int id;

		private int contentsVersion;
		private int itemImageSizeVersion;
		internal bool recalcItemHasImages = true;
		private bool itemHasImages;
		private int lastLookupIndex = -1;

		#endregion //Private members

		#region Constructors

		/// <summary>Creates an empty list.</summary>
		public ValueList()
		{
		}

		/// <summary>Creates an empty list with an id.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ValueList(int id)
		{
			this.id = id;
		}

		/// <summary>Creates a list with a key that takes its appearances from the collection.</summary>
		internal ValueList(AppearancesCollection appearances, string key) : base(key)
		{
			this.appearances = appearances;
		}

		/// <summary>Creates a list from its serialized settings.</summary>
		protected ValueList(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "Key":
						this.Key = (string)Utils.DeserializeProperty(entry, typeof(string), this.Key);
						break;
					case "Tag":
						this.Tag = Utils.DeserializeProperty(entry, typeof(object), null);
						break;
					case "Items":
					case "ValueListItems":
						this.valueListItems = (ValueListItemsCollection)Utils.DeserializeProperty(entry, typeof(ValueListItemsCollection), null);
						if (this.valueListItems != null)
							this.valueListItems.InitValueList(this);
						break;
					case "DisplayStyle":
						this.displayStyle = (ValueListDisplayStyle)Utils.DeserializeProperty(entry, typeof(ValueListDisplayStyle), this.displayStyle);
						break;
					case "SortStyle":
						this.sortStyle = (ValueListSortStyle)Utils.DeserializeProperty(entry, typeof(ValueListSortStyle), this.sortStyle);
						break;
					case "FormatString":
						this.formatString = (string)Utils.DeserializeProperty(entry, typeof(string), null);
						break;
					case "MaxDropDownItems":
						this.maxDropDownItems = (int)Utils.DeserializeProperty(entry, typeof(int), this.maxDropDownItems);
						break;
				}
			}
		}

		/// <summary>Saves the list's settings.</summary>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, SerializationFormatter = true)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		/// <summary>Saves the list's settings.</summary>
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (this.ShouldSerializeKey())
				Utils.SerializeProperty(info, "Key", this.Key);
			if (this.ShouldSerializeTag())
				Utils.SerializeProperty(info, "Tag", this.Tag);
			if (this.valueListItems != null && this.valueListItems.Count > 0)
				Utils.SerializeProperty(info, "ValueListItems", this.valueListItems);
			if (this.displayStyle != ValueListDisplayStyle.Default)
				Utils.SerializeProperty(info, "DisplayStyle", this.displayStyle);
			if (this.sortStyle != ValueListSortStyle.None)
				Utils.SerializeProperty(info, "SortStyle", this.sortStyle);
			if (!string.IsNullOrEmpty(this.formatString))
				Utils.SerializeProperty(info, "FormatString", this.formatString);
			if (this.maxDropDownItems != 8)
				Utils.SerializeProperty(info, "MaxDropDownItems", this.maxDropDownItems);
		}

		#endregion //Constructors

		#region Events

		/// <summary>Fired when items are added, removed or the list is cleared or bound.</summary>
		public event ValueListChangedEventHandler ListChanged;

		/// <summary>Fired to let the owner of the list draw an item.</summary>
		public event DrawValueListItemEventHandler DrawValueListItem;

		/// <summary>Fired when the check state of an item changes (the item is the event's, null when several changed).</summary>
		public event EditorCheckedListSettings.CheckStateChangedHandler CheckStateChanged;

		/// <summary>
		/// Says whether a control's value lists may be bound to a data source (the value list editor
		/// offers binding only for controls that allow it).
		/// </summary>
		[AttributeUsage(AttributeTargets.Class, Inherited = true)]
		public sealed class ValueListBindableAttribute : Attribute
		{
			private bool bindable;

			public ValueListBindableAttribute(bool bindable)
			{
				this.bindable = bindable;
			}

			public bool Bindable
			{
				get { return this.bindable; }
			}
		}

		#region IDropDownResizeHandleOwner

		/// <summary>Raised when the user starts resizing the drop down.</summary>
		public event EventHandler BeforeDropDownResizeStart;

		/// <summary>Raised after the user resized the drop down.</summary>
		public event EventHandler AfterDropDownResize;

		private Size preferredDropDownSize = Size.Empty;

		/// <summary>The size the drop down opens with (empty: as its items need).</summary>
		public Size PreferredDropDownSize
		{
			get { return this.preferredDropDownSize; }
			set { this.preferredDropDownSize = value; }
		}

		// A value list has no appearance of its own for the resize handle: the handle keeps its defaults.
		void IDropDownResizeHandleOwner.ResolveDropDownResizeHandleAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags appearancePropFlags)
		{
		}

		EmbeddableElementDisplayStyle IDropDownResizeHandleOwner.DisplayStyle
		{
			get { return EmbeddableElementDisplayStyle.Default; }
		}

		void IDropDownResizeHandleOwner.FireBeforeDropDownResizeStart()
		{
			EventHandler handler = this.BeforeDropDownResizeStart;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		void IDropDownResizeHandleOwner.FireAfterDropDownResize()
		{
			EventHandler handler = this.AfterDropDownResize;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		Size IDropDownResizeHandleOwner.GetScaledSize(Size originalSize, bool scaleDown)
		{
			return originalSize;
		}

		#endregion // IDropDownResizeHandleOwner

		/// <summary>Raised before the items are first needed, so a list filled on demand can load them.</summary>
		public event EventHandler InitializeValueListItems;

		/// <summary>Raised to let the item sizes be measured by the application.</summary>
		public event MeasureValueListItemEventHandler MeasureValueListItem;

		/// <summary>
		/// True makes the next load fill the drop down again (a bound list sets it when its source changes).
		/// </summary>
		internal bool forceLoadCombo;

		private static int nextInternalID;
		private readonly int internalID = System.Threading.Interlocked.Increment(ref nextInternalID);

		/// <summary>The list's id, unique in the process (the lists collection finds a list by it).</summary>
		internal int InternalID
		{
			get { return this.internalID; }
		}

		/// <summary>Raises <see cref="MeasureValueListItem"/>.</summary>
		internal void FireMeasureValueListItem(MeasureValueListItemEventArgs e)
		{
			MeasureValueListItemEventHandler handler = this.MeasureValueListItem;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>Raises <see cref="InitializeValueListItems"/>.</summary>
		protected virtual void OnInitializeValueListItems(EventArgs e)
		{
			EventHandler handler = this.InitializeValueListItems;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>The checked items (of a list with check boxes).</summary>
		internal CheckedValueListItemsCollection CheckedItems
		{
			get { return this.ValueListItems.CheckedItems; }
		}

		/// <summary>True once the checked items collection was made.</summary>
		internal bool CheckedItemsCreated
		{
			get { return this.valueListItems != null && this.valueListItems.CheckedItemsCreated; }
		}

		/// <summary>Ties the items' appearances to the list's appearances collection.</summary>
		internal void InitAppearanceHolders()
		{
			if (this.valueListItems != null)
				this.valueListItems.InitAppearanceHolders();
		}

		/// <summary>
		/// The drop down's resize handle: the list's setting, none for its default.
		/// </summary>
		public DropDownResizeHandleStyle DropDownResizeHandleStyleResolved
		{
			get { return this.dropDownResizeHandleStyle == DropDownResizeHandleStyle.Default ? DropDownResizeHandleStyle.None : this.dropDownResizeHandleStyle; }
		}

		/// <summary>True while the drop down (or a control in it) has the focus.</summary>
		internal bool IsDropDownComboFocused
		{
			get { return this.dropDown != null && this.dropDown.ContainsFocus; }
		}

		/// <summary>
		/// The text of the item selected before the drop down opened, null when there was none.
		/// </summary>
		internal string GetPreviouslySelectedText()
		{
			int index = this.previouslySelectedIndex;

			return index >= 0 && index < this.ItemCount ? this.GetText(index) : null;
		}

		private int previouslySelectedIndex = -1;

		/// <summary>
		/// Scrolls the dropped down list by the wheel: three items a notch, as the system's wheel setting.
		/// </summary>
		internal void ProcessOnMouseWheel(System.Windows.Forms.MouseEventArgs e)
		{
			if (!this.IsDroppedDown || e.Delta == 0)
				return;

			bool up = e.Delta > 0;
			int lines = Math.Max(1, System.Windows.Forms.SystemInformation.MouseWheelScrollLines) * Math.Abs(e.Delta / 120 == 0 ? 1 : e.Delta / 120);

			for (int i = 0; i < lines; i++)
				this.MoveNextItemPreviousItem(up);
		}

		/// <summary>
		/// True when the filtered items show the matched part of their text (a filter that matches
		/// anywhere in the text).
		/// </summary>
		internal bool ShouldFormatFilteredItems(AutoSuggestFilterMode filterMode)
		{
			return filterMode == AutoSuggestFilterMode.Contains || filterMode == AutoSuggestFilterMode.StartsWith;
		}

		/// <summary>
		/// The index of the first visible item whose text equals the text (ignoring case); -1 for none.
		/// </summary>
		internal static int GetIndexOfExactMatch(IFilterableValueList list, string text)
		{
			IValueList valueList = list;

			if (valueList == null || text == null)
				return -1;

			for (int i = 0; i < valueList.ItemCount; i++)
			{
				if (list.IsItemVisible(i) && string.Compare(valueList.GetText(i), text, StringComparison.CurrentCultureIgnoreCase) == 0)
					return i;
			}

			return -1;
		}

		/// <summary>
		/// The appearance the matched part of a filtered item is drawn with: bold, in the highlight
		/// colours when the item is drawn selected, else the list's colours.
		/// </summary>
		internal static AppearanceData GetResolvedAutoSuggestHighlightAppearance(ValueList valueList, bool drawAsSelected, ref AppearancePropFlags flags)
		{
			AppearanceData appearance = new AppearanceData();

			if (valueList != null && valueList.HasAppearance)
				valueList.Appearance.MergeData(ref appearance, ref flags);

			if ((flags & AppearancePropFlags.FontBold) != 0)
			{
				appearance.FontData.Bold = DefaultableBoolean.True;
				flags &= ~AppearancePropFlags.FontBold;
			}

			if (drawAsSelected)
			{
				if ((flags & AppearancePropFlags.BackColor) != 0)
				{
					appearance.BackColor = System.Drawing.SystemColors.Highlight;
					flags &= ~AppearancePropFlags.BackColor;
				}

				if ((flags & AppearancePropFlags.ForeColor) != 0)
				{
					appearance.ForeColor = System.Drawing.SystemColors.HighlightText;
					flags &= ~AppearancePropFlags.ForeColor;
				}
			}

			return appearance;
		}

		#endregion //Events

		#region Items

		/// <summary>The items of the list.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ValueListItemsCollection ValueListItems
		{
			get
			{
				if (this.valueListItems == null)
				{
					this.valueListItems = new ValueListItemsCollection(this);
					this.valueListItems.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.valueListItems;
			}
		}

		/// <summary>The number of items.</summary>
		public int ItemCount
		{
			get { return this.valueListItems == null ? 0 : this.valueListItems.Count; }
		}

		/// <summary>True if the list is bound to a data source (a bindable list).</summary>
		public virtual bool IsBound
		{
			get { return false; }
		}

		/// <summary>Brings the items up to date with their source; a plain list holds them itself.</summary>
		protected virtual void VerifyItems()
		{
		}

		/// <summary>The collection the list stands in.</summary>
		internal ValueListsCollection Collection
		{
			get { return this.collection; }
			set { this.collection = value; }
		}

		/// <summary>The id given at creation.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int ID
		{
			get { return this.id; }
		}

		/// <summary>Changes whenever the items or their order change.</summary>
		internal int ContentsVersion
		{
			get { return this.contentsVersion; }
		}

		internal void BumpContentsVersion()
		{
			this.contentsVersion++;
			this.lastLookupIndex = -1;
		}

		internal int ItemImageSizeVersion
		{
			get { return this.itemImageSizeVersion; }
		}

		internal void BumpItemImageSizeVersion()
		{
			this.itemImageSizeVersion++;
		}

		/// <summary>True if an item of the list shows a picture.</summary>
		internal bool ItemHasImages
		{
			get
			{
				if (this.recalcItemHasImages)
				{
					this.itemHasImages = this.valueListItems != null && this.valueListItems.FindFirstPicture() != null;
					this.recalcItemHasImages = false;
				}
				return this.itemHasImages;
			}
		}

		#endregion //Items

		#region Settings

		/// <summary>What an item shows: its text, its data value and/or its picture.</summary>
		public ValueListDisplayStyle DisplayStyle
		{
			get { return this.displayStyle; }
			set
			{
				if (value != this.displayStyle)
				{
					if (!Enum.IsDefined(typeof(ValueListDisplayStyle), value))
						throw new InvalidEnumArgumentException("value", (int)value, typeof(ValueListDisplayStyle));
					this.displayStyle = value;
					this.OnSortChanged();
					this.NotifyPropChange(ValueListPropIds.DisplayStyle);
				}
			}
		}

		internal void SetDisplayStyle(ValueListDisplayStyle style)
		{
			this.displayStyle = style;
		}

		/// <summary>True if the items show pictures.</summary>
		internal bool DisplayPicture
		{
			get
			{
				switch (this.displayStyle)
				{
					case ValueListDisplayStyle.Picture:
					case ValueListDisplayStyle.DisplayTextAndPicture:
					case ValueListDisplayStyle.DataValueAndPicture:
						return true;
				}
				return false;
			}
		}

		/// <summary>How the items are sorted.</summary>
		public ValueListSortStyle SortStyle
		{
			get { return this.sortStyle; }
			set
			{
				if (value != this.sortStyle)
				{
					if (!Enum.IsDefined(typeof(ValueListSortStyle), value))
						throw new InvalidEnumArgumentException("value", (int)value, typeof(ValueListSortStyle));
					this.sortStyle = value;
					this.OnSortChanged();
					this.NotifyPropChange(ValueListPropIds.SortStyle);
				}
			}
		}

		/// <summary>True if the list sorts its items.</summary>
		internal bool IsSorted
		{
			get { return this.sortStyle != ValueListSortStyle.None; }
		}

		/// <summary>True if the list sorts by the data values rather than the text.</summary>
		public bool SortByValue
		{
			get { return this.sortStyle == ValueListSortStyle.AscendingByValue || this.sortStyle == ValueListSortStyle.DescendingByValue; }
		}

		private void OnSortChanged()
		{
			if (this.valueListItems != null)
			{
				this.valueListItems.DirtySortFlag();
				this.valueListItems.SortItems();
			}
			this.BumpContentsVersion();
		}

		/// <summary>The format the data values are shown with.</summary>
		public string FormatString
		{
			get { return this.formatString; }
			set
			{
				if (value != this.formatString)
				{
					this.formatString = value;
					this.BumpContentsVersion();
					this.NotifyPropChange(ValueListPropIds.FormatString);
				}
			}
		}

		/// <summary>The provider the data values are formatted with.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IFormatProvider FormatProvider
		{
			get { return this.formatProvider; }
			set
			{
				if (value != this.formatProvider)
				{
					this.formatProvider = value;
					this.BumpContentsVersion();
					this.NotifyPropChange(ValueListPropIds.FormatProvider);
				}
			}
		}

		/// <summary>How text is matched against the items' data values.</summary>
		public ValueListItemMatchingMode ItemMatchingMode
		{
			get { return this.itemMatchingMode; }
			set
			{
				if (value != this.itemMatchingMode)
				{
					this.itemMatchingMode = value;
					this.BumpContentsVersion();
				}
			}
		}

		/// <summary>The matching mode a caller sets for one operation over every list's own, or null.</summary>
		internal static ValueListItemMatchingMode? ItemMatchingModeOverride;

		/// <summary>The matching mode in force: the override when set, else the list's.</summary>
		internal ValueListItemMatchingMode ItemMatchingModeResolved
		{
			get { return ItemMatchingModeOverride ?? this.itemMatchingMode; }
		}

		/// <summary>The number of items the drop down shows at once.</summary>
		public int MaxDropDownItems
		{
			get { return this.maxDropDownItems; }
			set
			{
				if (value < 1)
					throw new ArgumentOutOfRangeException("value");
				this.maxDropDownItems = value;
				this.NotifyPropChange(ValueListPropIds.MaxDropDownItems);
			}
		}

		/// <summary>The width of the drop down, -1 for the width of the edit area, 0 for the items' width.</summary>
		public int DropDownListWidth
		{
			get { return this.dropDownListWidth; }
			set
			{
				if (value < -1)
					throw new ArgumentOutOfRangeException("value");
				this.dropDownListWidth = value;
				this.NotifyPropChange(ValueListPropIds.DropDownListWidth);
			}
		}

		/// <summary>The least width of the drop down.</summary>
		public int DropDownListMinWidth
		{
			get { return this.dropDownListMinWidth; }
			set { this.dropDownListMinWidth = Math.Max(0, value); }
		}

		/// <summary>Where the drop down stands against the edit area.</summary>
		public DropDownListAlignment DropDownListAlignment
		{
			get { return this.dropDownListAlignment; }
			set { this.dropDownListAlignment = value; }
		}

		/// <summary>The handle the user resizes the drop down with.</summary>
		public DropDownResizeHandleStyle DropDownResizeHandleStyle
		{
			get { return this.dropDownResizeHandleStyle; }
			set { this.dropDownResizeHandleStyle = value; }
		}

		/// <summary>The height of an item, 0 to measure the items.</summary>
		public int ItemHeight
		{
			get { return this.itemHeight; }
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException("value");
				this.itemHeight = value;
				this.BumpContentsVersion();
			}
		}

		/// <summary>Whether the owner draws the items.</summary>
		public DrawMode DrawMode
		{
			get { return this.drawMode; }
			set { this.drawMode = value; }
		}

		/// <summary>The check box each item shows, None for none.</summary>
		public CheckStyle CheckBoxStyle
		{
			get { return this.checkBoxStyle; }
			set
			{
				if (value != this.checkBoxStyle)
				{
					this.checkBoxStyle = value;
					this.checkBoxInfo = null;
					this.BumpContentsVersion();
				}
			}
		}

		/// <summary>Where the check box of an item stands.</summary>
		public ContentAlignment CheckBoxAlignment
		{
			get { return this.checkBoxAlignment; }
			set
			{
				this.checkBoxAlignment = value;
				this.checkBoxInfo = null;
			}
		}

		/// <summary>The check box settings of the drop down, or null when the items show none.</summary>
		internal ValueListDropDown.CheckBoxInfo CheckBoxInfo
		{
			get
			{
				if (this.checkBoxStyle == CheckStyle.None)
					return null;
				if (this.checkBoxInfo == null)
				{
					this.checkBoxInfo = new ValueListDropDown.CheckBoxInfo(Size.Empty, this, ItemCheckArea.CheckBox);
					this.checkBoxInfo.Style = this.checkBoxStyle;
					this.checkBoxInfo.Alignment = this.checkBoxAlignment;
				}
				return this.checkBoxInfo;
			}
		}

		/// <summary>Whether item pictures are scaled to the item height.</summary>
		public ScaleImage ScaleItemImage
		{
			get { return this.scaleItemImage; }
			set { this.scaleItemImage = value; }
		}

		/// <summary>The provider of the most recently used items shown at the top of the drop down.</summary>
		[Browsable(false)]
		public IMRUListProvider MRUListProvider
		{
			get { return this.mruListProvider; }
			set { this.mruListProvider = value; }
		}

		/// <summary>The measures of the items in the drop down.</summary>
		internal ValueListItemMetrics ItemMetrics
		{
			get
			{
				if (this.itemMetrics == null)
					this.itemMetrics = new ValueListItemMetrics(this);
				return this.itemMetrics;
			}
		}

		#endregion //Settings

		#region Appearances

		/// <summary>The appearances the list's and its items' appearances are taken from.</summary>
		internal AppearancesCollection Appearances
		{
			get { return this.appearances; }
		}

		internal void InitAppearances(AppearancesCollection appearances)
		{
			this.appearances = appearances;
			if (this.appearanceHolder != null)
				this.appearanceHolder.Collection = appearances;
			if (this.valueListItems != null)
				this.valueListItems.InitAppearanceHolders();
		}

		/// <summary>The appearance of the list's items.</summary>
		public AppearanceBase Appearance
		{
			get
			{
				if (this.appearanceHolder == null)
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				if (this.appearances != null)
					this.appearanceHolder.Collection = this.appearances;
				return this.appearanceHolder.Appearance;
			}
			set
			{
				if (this.appearanceHolder == null)
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				if (this.appearances != null)
					this.appearanceHolder.Collection = this.appearances;
				this.appearanceHolder.Appearance = value;
				this.NotifyPropChange(ValueListPropIds.Appearance);
			}
		}

		/// <summary>True if the list has an appearance of its own.</summary>
		public bool HasAppearance
		{
			get { return this.appearanceHolder != null && this.appearanceHolder.HasAppearance; }
		}

		/// <summary>Drops the list's appearance.</summary>
		public void ResetAppearance()
		{
			if (this.appearanceHolder != null)
			{
				this.appearanceHolder.Reset();
				this.NotifyPropChange(ValueListPropIds.Appearance);
			}
		}

		/// <summary>
		/// Merges into the appearance the requested properties of the item, then of the list, then
		/// what the owner resolves for the list.
		/// </summary>
		public void ResolveItemAppearance(int itemIndex, ref AppearanceData appData, ref AppearancePropFlags flags, ComponentRole componentRole)
		{
			if (itemIndex >= 0 && itemIndex < this.ItemCount)
			{
				ValueListItem item = this.ValueListItems[itemIndex];
				if (item.HasAppearance)
					item.Appearance.MergeData(ref appData, ref flags);
			}
			if (flags != 0 && this.HasAppearance)
				this.Appearance.MergeData(ref appData, ref flags);
			if (flags != 0 && this.owner != null)
				this.owner.ResolveValueListAppearance(ref appData, flags);
		}

		/// <summary>The appearance of an item as its list resolves it.</summary>
		internal static AppearanceData GetResolvedAppearance(ValueListItem item, ValueList valueList, AppearancePropFlags requestedProps)
		{
			AppearanceData appData = new AppearanceData();
			if (valueList == null)
				return appData;
			int index = item != null ? valueList.ValueListItems.IndexOf(item) : -1;
			valueList.ResolveItemAppearance(index, ref appData, ref requestedProps, null);
			return appData;
		}

		#endregion //Appearances

		#region Lookup

		/// <summary>
		/// True if the text matches the item: its display text, or, without one and when the
		/// matching mode lets it, its data value as formatted text. Case is ignored.
		/// </summary>
		internal static bool DoesTextMatch(string text, string formatString, IFormatProvider formatProvider, ValueListItem item, ValueListItemMatchingMode matchingMode)
		{
			if (item == null || text == null)
				return false;
			string itemText = item.DisplayText;
			if (itemText == null)
			{
				if (matchingMode == ValueListItemMatchingMode.DoNotConvertDataValueToString)
					return false;
				if (matchingMode == ValueListItemMatchingMode.DataValueMustMatchDataType && item.DataValue != null && !(item.DataValue is string))
					return false;
				itemText = item.DataValue == null ? null : Infragistics.Shared.Serialization.Utils.ConvertToString(item.DataValue, formatString, formatProvider);
			}
			return itemText != null && string.Compare(text, itemText, true, CultureInfo.CurrentCulture) == 0;
		}

		/// <summary>The text of the item at the index, or an empty string.</summary>
		public string GetText(int index)
		{
			if (index < 0 || index >= this.ItemCount)
				return string.Empty;
			return this.ValueListItems[index].DisplayString;
		}

		/// <summary>The text shown for the data value; index is the item's index, or -1 when no item has it.</summary>
		public string GetText(object dataValue, ref int index)
		{
			int lookupIndex = index >= 0 ? index : this.lastLookupIndex;
			ValueListItem item = this.valueListItems == null ? null : this.valueListItems.GetItemFromDataValue(ref lookupIndex, dataValue);
			index = lookupIndex;
			if (item == null)
				return null;
			this.lastLookupIndex = lookupIndex;
			return item.DisplayString;
		}

		/// <summary>The data value of the item at the index, or null.</summary>
		public object GetValue(int index)
		{
			if (index < 0 || index >= this.ItemCount)
				return null;
			return this.ValueListItems[index].DataValue;
		}

		/// <summary>The data value of the item whose text is the text; index is its index or -1.</summary>
		public object GetValue(string text, ref int index)
		{
			int lookupIndex = index >= 0 ? index : this.lastLookupIndex;
			ValueListItem item = this.valueListItems == null || text == null ? null : this.valueListItems.GetItemFromDisplayTextOnly(ref lookupIndex, text);
			index = item == null ? -1 : lookupIndex;
			return item == null ? null : item.DataValue;
		}

		/// <summary>
		/// The data value of the first item from beginAtIndex whose text is the text, or, when
		/// partial, starts with it; index is its index or -1.
		/// </summary>
		public object GetValue(string text, ref int index, int beginAtIndex, bool partial)
		{
			if (!partial)
				return this.GetValue(text, ref index);
			int lookupIndex = index;
			ValueListItem item = this.valueListItems == null || text == null ? null : this.valueListItems.GetItemFromDisplayText(ref lookupIndex, text, beginAtIndex, true);
			index = item == null ? -1 : lookupIndex;
			return item == null ? null : item.DataValue;
		}

		/// <summary>The index of the first item whose text starts with the text, or -1.</summary>
		public int FindString(string text)
		{
			return this.FindString(text, -1);
		}

		/// <summary>The index of the first item after startIndex whose text starts with the text, or -1.</summary>
		public int FindString(string text, int startIndex)
		{
			int index = -1;
			this.GetValue(text, ref index, startIndex + 1, true);
			return index;
		}

		/// <summary>The index of the first item whose text is the text, or -1.</summary>
		public int FindStringExact(string text)
		{
			return this.FindStringExact(text, -1);
		}

		/// <summary>The index of the first item after startIndex whose text is the text, or -1.</summary>
		public int FindStringExact(string text, int startIndex)
		{
			for (int i = Math.Max(0, startIndex + 1); i < this.ItemCount; i++)
			{
				if (DoesTextMatch(text, this.formatString, this.formatProvider, this.ValueListItems[i], this.ItemMatchingModeResolved))
					return i;
			}
			return -1;
		}

		/// <summary>The text of the item at the index.</summary>
		internal string GetItemText(int index)
		{
			return this.GetText(index);
		}

		/// <summary>The text of the item (a ValueListItem), or of the item whose data value it is; empty for none.</summary>
		public string GetItemText(object item)
		{
			ValueListItem valueListItem = item as ValueListItem;
			if (valueListItem != null)
				return valueListItem.DisplayString;

			int index = -1;
			return this.GetText(item, ref index) ?? string.Empty;
		}

		#endregion //Lookup

		#region Selection

		/// <summary>The index of the selected item, -1 for none.</summary>
		public int SelectedIndex
		{
			get { return this.selectedIndex; }
			set
			{
				if (value < -1 || value >= this.ItemCount)
					throw new ArgumentOutOfRangeException("value");
				this.ProcessSelectedIndexChanged(value, false, true);
			}
		}

		/// <summary>The index of the selected item, -1 for none (the list interface's name for it).</summary>
		public int SelectedItemIndex
		{
			get { return this.selectedIndex; }
			set { this.SelectedIndex = value; }
		}

		/// <summary>The selected item, or null.</summary>
		public ValueListItem SelectedItem
		{
			get { return this.selectedIndex >= 0 && this.selectedIndex < this.ItemCount ? this.ValueListItems[this.selectedIndex] : null; }
			set { this.SelectedIndex = value == null ? -1 : this.ValueListItems.IndexOf(value); }
		}

		internal void SetSelectedIndex(int index)
		{
			this.selectedIndex = index;
		}

		/// <summary>
		/// Sets the selected index and, when it changed, lets the owner know; when committed, tells
		/// it the selection was committed too.
		/// </summary>
		internal void ProcessSelectedIndexChanged(int newIndex, bool committed, bool notifyOwner)
		{
			if (newIndex == this.selectedIndex)
				return;
			this.selectedIndex = newIndex;
			if (notifyOwner && this.owner != null)
				this.owner.OnSelectedItemChanged();
			if (committed)
				this.ProcessSelectionChangeCommitted();
		}

		internal void ProcessSelectionChangeCommitted()
		{
			if (this.owner != null)
				this.owner.OnSelectionChangeCommitted();
		}

		/// <summary>Moves the selection to the next or the previous item.</summary>
		public void MoveNextItemPreviousItem(bool previous)
		{
			int count = this.ItemCount;
			if (count == 0)
				return;
			int index = this.selectedIndex < 0 ? (previous ? count - 1 : 0) : this.selectedIndex + (previous ? -1 : 1);
			if (index >= 0 && index < count)
				this.ProcessSelectedIndexChanged(index, false, true);
		}

		/// <summary>Moves the selection to the first or the last item.</summary>
		public void MoveFirstItemLastItem(bool last)
		{
			int count = this.ItemCount;
			if (count > 0)
				this.ProcessSelectedIndexChanged(last ? count - 1 : 0, false, true);
		}

		/// <summary>Moves the selection a page (the drop down's height in items) up or down.</summary>
		public void ScrollPageUpPageDown(bool pageUp)
		{
			int count = this.ItemCount;
			if (count == 0)
				return;
			int page = Math.Max(1, this.maxDropDownItems - 1);
			int index = this.selectedIndex < 0 ? 0 : this.selectedIndex + (pageUp ? -page : page);
			this.ProcessSelectedIndexChanged(Math.Max(0, Math.Min(count - 1, index)), false, true);
		}

		#endregion //Selection

		#region Owner and drop down

		/// <summary>The owner that has the list active, or null.</summary>
		public IValueListOwner Owner
		{
			get { return this.owner; }
		}

		/// <summary>Makes the owner the one the list serves.</summary>
		public void Activate(IValueListOwner owner)
		{
			this.owner = owner;
		}

		/// <summary>Releases the list from the owner, closing its drop down.</summary>
		public void DeActivate(IValueListOwner owner)
		{
			if (this.owner == owner)
			{
				this.CloseUp();
				this.owner = null;
			}
		}

		/// <summary>True once the drop down control has been made.</summary>
		internal bool HasDropDownControlBeenCreated
		{
			get { return this.dropDown != null; }
		}

		internal bool HasDropDown
		{
			get { return this.dropDown != null; }
		}

		/// <summary>The drop down control, made on first use.</summary>
		internal ValueListDropDown DropDown
		{
			get
			{
				if (this.dropDown == null)
					this.dropDown = new ValueListDropDown(this);
				return this.dropDown;
			}
		}

		/// <summary>True while the drop down is shown.</summary>
		public bool IsDroppedDown
		{
			get { return this.dropDown != null && this.dropDown.IsDroppedDown; }
		}

		bool IValueList.DropDown(Rectangle editAreaInScreenCoords, int index, string text)
		{
			if (this.ItemCount == 0 && this.mruListProvider == null)
				return false;
			this.previouslySelectedIndex = index;
			return this.DropDown.DoDropDown(editAreaInScreenCoords, index);
		}

		/// <summary>Closes the drop down.</summary>
		public void CloseUp()
		{
			if (this.dropDown != null && this.dropDown.IsDroppedDown)
				this.dropDown.DoCloseUp();
		}

		/// <summary>Lets the drop down take the items again.</summary>
		internal void ReSyncContents()
		{
			this.BumpContentsVersion();
			if (this.itemMetrics != null)
				this.itemMetrics = null;
		}

		/// <summary>True if the items show their text.</summary>
		public bool ShouldDisplayText
		{
			get { return this.displayStyle != ValueListDisplayStyle.Picture; }
		}

		/// <summary>True if the items show their pictures.</summary>
		public bool ShouldDisplayImage
		{
			get { return this.DisplayPicture; }
		}

		#endregion //Owner and drop down

		#region Notifications

		/// <summary>Fires ListChanged.</summary>
		protected internal virtual void OnListChanged(ValueListChangedEventArgs e)
		{
			this.BumpContentsVersion();
			this.recalcItemHasImages = true;
			this.FireListChanged(e);
		}

		internal void FireListChanged(ValueListChangedEventArgs e)
		{
			if (this.ListChanged != null)
				this.ListChanged(this, e);
		}

		/// <summary>Fires CheckStateChanged for an item (null for all).</summary>
		internal void FireCheckStateChanged(ValueListItem item, bool notifyOwner)
		{
			if (this.CheckStateChanged != null)
				this.CheckStateChanged(this, new EditorCheckedListSettings.CheckStateChangedEventArgs(item));
		}

		#region Checked items

		/// <summary>
		/// The data values of the checked items, in the items' order (null when none is checked); set,
		/// it checks the items whose data values the list (or the single value) holds and unchecks the others.
		/// </summary>
		public object Value
		{
			get
			{
				List<object> values = new List<object>();
				foreach (ValueListItem item in this.ValueListItems)
				{
					if (item.CheckState == CheckState.Checked)
						values.Add(item.DataValue);
				}
				return values.Count == 0 ? null : new System.Collections.ArrayList(values);
			}
			set
			{
				System.Collections.IList values = value as System.Collections.IList ?? (value == null || value is DBNull ? new object[0] : new object[] { value });
				List<ValueListItem> checkedItems = new List<ValueListItem>();
				List<ValueListItem> uncheckedItems = new List<ValueListItem>();

				foreach (ValueListItem item in this.ValueListItems)
				{
					bool isChecked = false;
					foreach (object dataValue in values)
					{
						if (Equals(item.DataValue, dataValue))
						{
							isChecked = true;
							break;
						}
					}
					(isChecked ? checkedItems : uncheckedItems).Add(item);
				}

				bool changed = this.ValueListItems.SetCheckStateHelper(uncheckedItems, CheckState.Unchecked, false, false);
				changed = this.ValueListItems.SetCheckStateHelper(checkedItems, CheckState.Checked, false, false) || changed;

				if (changed)
				{
					this.FireCheckStateChanged(null, true);
					this.NotifyPropChange(ValueListPropIds.CheckState);
				}
			}
		}

		/// <summary>The texts of the items of the data values (a list or a single value), joined by the separator.</summary>
		public string GetText(object value, string listSeparator)
		{
			System.Collections.IList values = value as System.Collections.IList;
			if (values != null)
				return this.GetText(values, listSeparator);

			int index = -1;
			return value == null ? string.Empty : (this.GetText(value, ref index) ?? string.Empty);
		}

		/// <summary>The texts of the items of the data values, joined by the separator.</summary>
		public string GetText(System.Collections.IList values, string listSeparator)
		{
			if (values == null)
				return string.Empty;

			List<string> texts = new List<string>();
			foreach (object dataValue in values)
			{
				int index = -1;
				string text = this.GetText(dataValue, ref index);
				if (text != null)
					texts.Add(text);
			}
			return string.Join(listSeparator, texts.ToArray());
		}

		/// <summary>True when the items show check boxes, so their check states can change.</summary>
		bool ICheckedItemList.Enabled
		{
			get { return this.CheckBoxStyle != CheckStyle.None; }
		}

		/// <summary>The check state of the item at the index.</summary>
		public CheckState GetCheckState(int index)
		{
			return this.ValueListItems[index].CheckState;
		}

		/// <summary>Sets the check state of the item at the index.</summary>
		public void SetCheckState(int index, CheckState checkState)
		{
			this.ValueListItems.SetCheckStateHelper(new ValueListItem[] { this.ValueListItems[index] }, checkState, true, true);
		}

		/// <summary>Sets the check state of every item.</summary>
		public void SetCheckState(CheckState checkState)
		{
			this.ValueListItems.SetCheckStateHelper(new List<ValueListItem>(this.ValueListItems.Cast<ValueListItem>()), checkState, true, true);
		}

		/// <summary>Sets the check state of the items.</summary>
		public void SetCheckState(List<ValueListItem> items, CheckState checkState)
		{
			this.ValueListItems.SetCheckStateHelper(items, checkState, true, true);
		}

		/// <summary>Sets the check state of the items.</summary>
		public void SetCheckState(ValueListItem[] items, CheckState checkState)
		{
			this.ValueListItems.SetCheckStateHelper(items, checkState, true, true);
		}

		/// <summary>The height of the item at the index, as the list measures it.</summary>
		public int GetItemHeight(int index)
		{
			return this.ItemMetrics.GetItemSize(this.ValueListItems[index], index).Height;
		}

		#endregion // Checked items

		internal void FireDrawValueListItem(DrawValueListItemEventArgs e)
		{
			if (this.DrawValueListItem != null)
				this.DrawValueListItem(this, e);
		}

		/// <summary>Passes a change of an item or the appearance on.</summary>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			if (this.valueListItems != null && propChange.Source == this.valueListItems)
				this.NotifyPropChange(ValueListPropIds.ValueListItems, propChange);
			else
				this.NotifyPropChange(ValueListPropIds.Appearance, propChange);
		}

		#endregion //Notifications

		#region Clone, InitializeFrom, Dispose

		/// <summary>A copy of the list with its items and settings.</summary>
		public virtual ValueList Clone()
		{
			ValueList clone = (ValueList)Activator.CreateInstance(this.GetType(), true);
			clone.InitializeFrom(this);
			return clone;
		}

		/// <summary>Takes over the items and settings of another list.</summary>
		internal void InitializeFrom(ValueList source)
		{
			this.displayStyle = source.displayStyle;
			this.sortStyle = source.sortStyle;
			this.itemMatchingMode = source.itemMatchingMode;
			this.formatString = source.formatString;
			this.formatProvider = source.formatProvider;
			this.maxDropDownItems = source.maxDropDownItems;
			this.dropDownListWidth = source.dropDownListWidth;
			this.dropDownListMinWidth = source.dropDownListMinWidth;
			this.dropDownListAlignment = source.dropDownListAlignment;
			this.dropDownResizeHandleStyle = source.dropDownResizeHandleStyle;
			this.itemHeight = source.itemHeight;
			this.drawMode = source.drawMode;
			this.checkBoxStyle = source.checkBoxStyle;
			this.checkBoxAlignment = source.checkBoxAlignment;
			this.scaleItemImage = source.scaleItemImage;
			this.Tag = source.Tag;
			if (source.valueListItems != null)
				this.ValueListItems.InitializeFrom(source.valueListItems);
			this.BumpContentsVersion();
		}

		/// <summary>Closes the drop down and releases its window; the list keeps its items.</summary>
		internal void ReleaseResources()
		{
			if (this.dropDown != null)
			{
				this.dropDown.Dispose();
				this.dropDown = null;
			}
		}

		/// <summary>Closes the drop down and releases the items.</summary>
		protected override void OnDispose()
		{
			if (this.dropDown != null)
			{
				this.dropDown.Dispose();
				this.dropDown = null;
			}
			if (this.valueListItems != null)
			{
				this.valueListItems.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.valueListItems.Clear();
			}
			if (this.appearanceHolder != null)
			{
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearanceHolder.Reset();
			}
			this.owner = null;
		}

		/// <summary>Returns the key, or the text of the type.</summary>
		public override string ToString()
		{
			return string.IsNullOrEmpty(this.Key) ? base.ToString() : this.Key;
		}

		#endregion //Clone, InitializeFrom, Dispose
		#region ValueListBaseUIAProviderStub

		/// <summary>
		/// The UI automation provider of a value list shown in an editor or a drop down: a list whose
		/// children are the providers of its items, made on first use.
		/// </summary>
		public abstract class ValueListBaseUIAProviderStub : FragmentUIAProviderStub
		{
			private IValueList valueList;
			private FragmentUIAProviderStub parent;
			private List<ValueListItemUIAProviderStub> itemStubs;

			/// <summary>Creates the provider of the list under the parent provider.</summary>
			protected ValueListBaseUIAProviderStub(IValueList valueList, FragmentUIAProviderStub parent)
				: base((object)valueList ?? parent)
			{
				this.valueList = valueList;
				this.parent = parent;
			}

			/// <summary>The list.</summary>
			public IValueList ValueList { get { return this.valueList; } }

			/// <summary>The index of the selected item, -1 for none.</summary>
			public int SelectedIndex { get { return this.valueList != null ? this.valueList.SelectedItemIndex : -1; } }

			/// <summary>The provider of an item.</summary>
			protected virtual ValueListItemUIAProviderStub CreateValueListItemStub(int index)
			{
				return new ValueListItemUIAProviderStub(this, index);
			}

			/// <summary>The provider of the item at the index, or null.</summary>
			protected internal IRawElementProviderFragment GetItem(int index)
			{
				List<FragmentUIAProviderStub> stubs = this.GetOrderedChildStubList();
				if (index < 0 || index >= stubs.Count)
					return null;
				return stubs[index].Provider;
			}

			/// <summary>The providers of the items, one per item.</summary>
			protected override List<FragmentUIAProviderStub> GetOrderedChildStubList()
			{
				int count = this.valueList != null ? this.valueList.ItemCount : 0;
				if (this.itemStubs == null)
					this.itemStubs = new List<ValueListItemUIAProviderStub>();
				while (this.itemStubs.Count > count)
					this.itemStubs.RemoveAt(this.itemStubs.Count - 1);
				while (this.itemStubs.Count < count)
					this.itemStubs.Add(this.CreateValueListItemStub(this.itemStubs.Count));
				return this.itemStubs.ConvertAll<FragmentUIAProviderStub>(delegate(ValueListItemUIAProviderStub s) { return s; });
			}

			/// <summary>The first item's provider.</summary>
			public override IRawElementProviderFragment GetFirstChild() { return this.GetItem(0); }
			/// <summary>The last item's provider.</summary>
			public override IRawElementProviderFragment GetLastChild() { return this.GetItem((this.valueList != null ? this.valueList.ItemCount : 0) - 1); }

			/// <summary>A list.</summary>
			public override ControlType GetControlType() { return ControlType.List; }
			/// <summary>The parent provider.</summary>
			public override IRawElementProviderFragment GetParent() { return this.parent != null ? this.parent.Provider : null; }
			/// <summary>The parent's root.</summary>
			public override IRawElementProviderFragmentRoot GetFragmentRoot() { return this.parent != null ? this.parent.GetFragmentRoot() : null; }
			/// <summary>Enabled.</summary>
			protected override bool GetIsEnabled() { return true; }
			/// <summary>The list takes no focus of its own.</summary>
			protected override bool GetIsKeyboardFocusable() { return false; }
			/// <summary>The parent's control.</summary>
			protected override Control GetMarshallingControl() { return this.parent != null ? this.parent.MarshallingControl : null; }
			/// <summary>The parent's bounds.</summary>
			public override Rectangle GetBoundingRectangle() { return this.parent != null ? this.parent.GetBoundingRectangle() : Rectangle.Empty; }

			/// <summary>The provider of an item of a value list.</summary>
			public class ValueListItemUIAProviderStub : FragmentUIAProviderStub
			{
				private ValueListBaseUIAProviderStub parent;
				private int index;

				/// <summary>Creates the provider of the item at the index.</summary>
				public ValueListItemUIAProviderStub(ValueListBaseUIAProviderStub parent, int index)
					: base(parent)
				{
					this.parent = parent;
					this.index = index;
				}

				/// <summary>The index of the item.</summary>
				public int Index { get { return this.index; } }

				/// <summary>The list.</summary>
				public IValueList ValueList { get { return this.parent.ValueList; } }

				/// <summary>The item's text.</summary>
				protected internal override string GetDefaultName() { return this.ValueList != null ? this.ValueList.GetText(this.index) : null; }

				/// <summary>A list item.</summary>
				public override ControlType GetControlType() { return ControlType.ListItem; }
				/// <summary>The list's provider.</summary>
				public override IRawElementProviderFragment GetParent() { return this.parent.Provider; }
				/// <summary>The list's root.</summary>
				public override IRawElementProviderFragmentRoot GetFragmentRoot() { return this.parent.GetFragmentRoot(); }
				/// <summary>Enabled.</summary>
				protected override bool GetIsEnabled() { return true; }
				/// <summary>Items take no focus of their own.</summary>
				protected override bool GetIsKeyboardFocusable() { return false; }
				/// <summary>The list's control.</summary>
				protected override Control GetMarshallingControl() { return this.parent.MarshallingControl; }
				/// <summary>No bounds of its own unless a subclass finds its element.</summary>
				public override Rectangle GetBoundingRectangle() { return Rectangle.Empty; }
			}
		}

		#endregion //ValueListBaseUIAProviderStub
	}
}
