/*
 * Keeps the settings of one override, each in a field whose initializer marks it as unset, plus up
 * to sixty appearance slots. Each public setter stores a changed value and calls NotifyPropChange
 * with the matching PropertyIds member. The ShouldSerialize methods compare a field with its unset
 * marker, and empty text also counts as unset. GetObjectData writes only the fields that pass,
 * under names the deserialization constructor's switch reads back. InitializeFrom copies another
 * override's fields and appearances, Reset clears them, and each sends one Override notification.
 * A deserialized override has no layout until InitLayout supplies one, and both appearance slots
 * and selection strategies need it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The settings of a band or of the whole layout that a band takes when it does not set them itself, with their
	/// appearances. A setting left at its default is taken from the layout's override, then from the layout.
	/// </summary>
	[Serializable]
	public class UltraGridOverride : SubObjectBase, ISerializable, ISelectionStrategyProvider
	{
		#region OverrideAppearanceIndex

		/// <summary>
		/// The appearances of an override: each is a slot of the appearance holders.
		/// </summary>
		internal enum OverrideAppearanceIndex
		{
			/// <summary>
			/// Members take the values 0, 1, 2 and on in the order written, and each value is the
			/// index of a slot in appearanceHolders. ActiveCardCaption is 0, Cell is 9, Header is
			/// 37 and Row is 46. The saved AppearanceHolders array and InitializeFrom both address
			/// slots by this number. Inserting or reordering members therefore changes which slot a
			/// saved appearance lands in.
			/// </summary>
			ActiveCardCaption,
			ActiveCell,
			ActiveCellColumnHeaderAppearance,
			ActiveRow,
			ActiveRowCellAppearance,
			AddRowAppearance,
			AddRowCellAppearance,
			CardArea,
			CardCaption,
			Cell,
			CellButton,
			ChildBandExpansionIndicatorHeaderAppearance,
			DataErrorCellAppearance,
			DataErrorRowAppearance,
			EditCell,
			FilterCellAppearance,
			FilterCellAppearanceActive,
			FilterClearButtonAppearance,
			FilterOperatorAppearance,
			FilterRowAppearance,
			FilterRowAppearanceActive,
			FilterRowAppearanceFilteredOut,
			FilterRowAppearanceHasFilters,
			FilteredInCellAppearance,
			FilteredInRowAppearance,
			FilteredOutCellAppearance,
			FilteredOutRowAppearance,
			FixedCellAppearance,
			FixedHeaderAppearance,
			FixedRowAppearance,
			FixedRowCellAppearance,
			FormulaErrorAppearance,
			GroupByColumn,
			GroupByColumnHeader,
			GroupByRow,
			GroupByRowConnectorAppearance,
			GroupBySummaryValueAppearance,
			Header,
			HotTrackCellAppearance,
			HotTrackHeaderAppearance,
			HotTrackRowAppearance,
			HotTrackRowCellAppearance,
			MergedCellAppearance,
			NoRowsInDataSourceMessageAppearance,
			NoVisibleRowsMessageAppearance,
			ReadOnlyCellAppearance,
			Row,
			RowAlternate,
			RowPreview,
			RowSelector,
			RowSelectorHeaderAppearance,
			SelectedCardCaption,
			SelectedCell,
			SelectedRow,
			SpecialRowSeparatorAppearance,
			SummaryFooterAppearance,
			SummaryFooterCaptionAppearance,
			SummaryValueAppearance,
			TemplateAddRowAppearance,
			/// <summary>
			/// As the last positional member, with value 59, this sizes the holder array:
			/// GetAppearance allocates TemplateAddRowCellAppearance + 1, that is 60 slots. A
			/// positional member placed after it would get an index outside the array.
			/// </summary>
			TemplateAddRowCellAppearance,
			/// <summary>
			/// These aliases take the values of Cell, Header and Row. CellAppearance and Cell name
			/// the same slot, no slot is added, and the array size is unchanged.
			/// </summary>
			CellAppearance = Cell,
			HeaderAppearance = Header,
			RowAppearance = Row
		}

		#endregion // OverrideAppearanceIndex

		/// <summary>
		/// The owning layout. The public constructor sets it, and the deserialization constructor
		/// leaves it null until InitLayout runs. GetAppearance binds holders to the layout's
		/// Appearances only while it is set, and GetSelectionStrategy returns null without it.
		/// </summary>
		private UltraGridLayout layout;
		/// <summary>
		/// Appearance slots indexed by OverrideAppearanceIndex. The array stays null until the
		/// first GetAppearance call or until deserialization fills it. Each slot stays null until
		/// that index is asked for, so HasAppearance checks the array and the slot before touching
		/// a holder.
		/// </summary>
		private AppearanceHolder[] appearanceHolders;
		/// <summary>
		/// Created on the first read of DragDropIndicatorSettings. HasDragDropIndicatorSettings
		/// tests this field without creating it.
		/// </summary>
		private DragDropIndicatorSettings dragDropIndicatorSettings;
		/// <summary>
		/// Cached selection strategies, one for each kind of item: cell, row, group-by row and
		/// column. Each is paired with the SelectType it was built for in the fields below.
		/// GetSelectionStrategy builds a new one when that pair no longer matches the current
		/// select type setting.
		/// </summary>
		private SelectionStrategyBase selectionStrategyCell;
		private SelectionStrategyBase selectionStrategyRow;
		private SelectionStrategyBase selectionStrategyGroupByRow;
		private SelectionStrategyBase selectionStrategyColumn;
		/// <summary>
		/// The SelectType each cached strategy was built for; comparing it with the current setting
		/// decides whether the cache is reused. It starts at the enum's zero value, but a null
		/// cache forces a build whatever this holds.
		/// </summary>
		private SelectType selectionStrategyCellType;
		private SelectType selectionStrategyRowType;
		private SelectType selectionStrategyGroupByRowType;
		private SelectType selectionStrategyColumnType;

		/// <summary>
		/// From here on, each field's initializer is its unset marker: the Default member of its
		/// enum, -1 or 0 for numbers, null for text and objects, and Color.Empty for the colour.
		/// The ShouldSerialize and Reset methods compare with or write these exact values. Changing
		/// an initializer means changing both of them as well, or a fresh override will report a
		/// setting it never had.
		/// </summary>
		private DefaultableBoolean activeAppearancesEnabled = DefaultableBoolean.Default;
		/// <summary>
		/// -1 means unset for ActiveCellBorderThickness. A value of 0 is a real setting and is
		/// serialized, while -1 is never written.
		/// </summary>
		private int activeCellBorderThickness = -1;
		private AddRowEditNotificationInterface addRowEditNotificationInterface = AddRowEditNotificationInterface.Default;
		private AllowAddNew allowAddNew = AllowAddNew.Default;
		private AllowColMoving allowColMoving = AllowColMoving.Default;
		private AllowColSizing allowColSizing = AllowColSizing.Default;
		private AllowColSwapping allowColSwapping = AllowColSwapping.Default;
		private DefaultableBoolean allowDelete = DefaultableBoolean.Default;
		private AllowHeaderEditing allowEditingBandHeaders = AllowHeaderEditing.Default;
		private AllowHeaderEditing allowEditingColumnHeaders = AllowHeaderEditing.Default;
		private AllowHeaderEditing allowEditingGroupHeaders = AllowHeaderEditing.Default;
		private DefaultableBoolean allowGroupBy = DefaultableBoolean.Default;
		private DefaultableBoolean allowGroupCollapsing = DefaultableBoolean.Default;
		private AllowGroupMoving allowGroupMoving = AllowGroupMoving.Default;
		private AllowGroupSwapping allowGroupSwapping = AllowGroupSwapping.Default;
		private AllowMultiCellOperation allowMultiCellOperations = AllowMultiCellOperation.Default;
		private DefaultableBoolean allowRowFiltering = DefaultableBoolean.Default;
		/// <summary>
		/// Unlike most settings here, the unset marker is RowLayoutSizing.Both rather than a
		/// Default member. An override explicitly set to Both cannot be told apart from one never
		/// set, and neither is serialized.
		/// </summary>
		private RowLayoutSizing allowRowLayoutCellSizing = RowLayoutSizing.Both;
		private GridBagLayoutAllowSpanSizing allowRowLayoutCellSpanSizing = GridBagLayoutAllowSpanSizing.Default;
		private GridBagLayoutAllowMoving allowRowLayoutColMoving = GridBagLayoutAllowMoving.Default;
		private RowLayoutSizing allowRowLayoutLabelSizing = RowLayoutSizing.Both;
		private GridBagLayoutAllowSpanSizing allowRowLayoutLabelSpanSizing = GridBagLayoutAllowSpanSizing.Default;
		private AllowRowSummaries allowRowSummaries = AllowRowSummaries.Default;
		private DefaultableBoolean allowUpdate = DefaultableBoolean.Default;
		private DefaultableBoolean autoEditMode = DefaultableBoolean.Default;
		private AutoResizeColumnWidthOptions autoResizeColumnWidthOptions = AutoResizeColumnWidthOptions.Default;
		private UIElementBorderStyle borderStyleCardArea = UIElementBorderStyle.Default;
		private UIElementBorderStyle borderStyleCell = UIElementBorderStyle.Default;
		private UIElementBorderStyle borderStyleEmptyMessageRow = UIElementBorderStyle.Default;
		private UIElementBorderStyle borderStyleFilterCell = UIElementBorderStyle.Default;
		private UIElementBorderStyle borderStyleFilterOperator = UIElementBorderStyle.Default;
		private UIElementBorderStyle borderStyleFilterRow = UIElementBorderStyle.Default;
		private UIElementBorderStyle borderStyleHeader = UIElementBorderStyle.Default;
		private UIElementBorderStyle borderStyleRow = UIElementBorderStyle.Default;
		private UIElementBorderStyle borderStyleRowSelector = UIElementBorderStyle.Default;
		private UIElementBorderStyle borderStyleSpecialRowSeparator = UIElementBorderStyle.Default;
		private UIElementBorderStyle borderStyleSummaryFooter = UIElementBorderStyle.Default;
		private UIElementBorderStyle borderStyleSummaryFooterCaption = UIElementBorderStyle.Default;
		private UIElementBorderStyle borderStyleSummaryValue = UIElementBorderStyle.Default;
		private UIElementBorderStyle borderStyleTemplateAddRow = UIElementBorderStyle.Default;
		private UIElementButtonStyle buttonStyle = UIElementButtonStyle.Default;
		/// <summary>
		/// CardSpacing, CellPadding and CellSpacing use -1 as unset. A value of 0 is therefore a
		/// legal setting that is saved and restored.
		/// </summary>
		private int cardSpacing = -1;
		private CellClickAction cellClickAction = CellClickAction.Default;
		private DefaultableBoolean cellMultiLine = DefaultableBoolean.Default;
		private int cellPadding = -1;
		private int cellSpacing = -1;
		private ColumnAutoSizeMode columnAutoSizeMode = ColumnAutoSizeMode.Default;
		private TextOrientationInfo columnHeaderTextOrientation = null;
		private ColumnSizingArea columnSizingArea = ColumnSizingArea.Default;
		/// <summary>
		/// DefaultColWidth, DefaultRowHeight and DefaultSummaryRowHeight use 0 as unset, unlike the
		/// spacing fields that use -1. A width or height of 0 cannot be stored as a real setting.
		/// </summary>
		private int defaultColWidth = 0;
		private int defaultRowHeight = 0;
		private int defaultSummaryRowHeight = 0;
		/// <summary>
		/// Object-valued settings such as this editor component hold a reference, and null means
		/// unset. InitializeFrom makes the copy refer to the same instance as the source.
		/// </summary>
		private Component editorComponent = null;
		private ShowExpansionIndicator expansionIndicator = ShowExpansionIndicator.Default;
		private FilterClearButtonLocation filterClearButtonLocation = FilterClearButtonLocation.Default;
		private DefaultableBoolean filterIgnoreDiacritics = DefaultableBoolean.Default;
		private FilterOperandDropDownItems filterOperandDropDownItems = FilterOperandDropDownItems.Default;
		/// <summary>
		/// Text settings are unset when null. An empty string is stored as given, but
		/// ShouldSerializeFilterRowPrompt also treats it as unset because it requires a length
		/// above zero.
		/// </summary>
		private string filterRowPrompt = null;
		private int filterRowSpacingAfter = -1;
		private int filterRowSpacingBefore = -1;
		private IFilterUIProvider filterUIProvider = null;
		private FilterUIType filterUIType = FilterUIType.Default;
		private FilterEvaluationTrigger filterEvaluationTrigger = FilterEvaluationTrigger.Default;
		private FilterOperatorDefaultValue filterOperatorDefaultValue = FilterOperatorDefaultValue.Default;
		private FilterOperatorLocation filterOperatorLocation = FilterOperatorLocation.Default;
		private DefaultableBoolean fixHeadersOnRight = DefaultableBoolean.Default;
		/// <summary>
		/// Color.Empty marks the separator colour as unset. ShouldSerializeFixedCellSeparatorColor
		/// tests IsEmpty rather than comparing with a particular colour.
		/// </summary>
		private Color fixedCellSeparatorColor = Color.Empty;
		private FixedHeaderIndicator fixedHeaderIndicator = FixedHeaderIndicator.Default;
		private FixedRowIndicator fixedRowIndicator = FixedRowIndicator.Default;
		private FixedRowSortOrder fixedRowSortOrder = FixedRowSortOrder.Default;
		private FixedRowStyle fixedRowStyle = FixedRowStyle.Default;
		/// <summary>
		/// -1 means FixedRowsLimit is not set, so 0 is a real limit that gets saved.
		/// </summary>
		private int fixedRowsLimit = -1;
		private FormulaRowIndexSource formulaRowIndexSource = FormulaRowIndexSource.Default;
		private string groupByRowDescriptionMask = null;
		private GroupByRowExpansionStyle groupByRowExpansionStyle = GroupByRowExpansionStyle.Default;
		private GroupByRowInitialExpansionState groupByRowInitialExpansionState = GroupByRowInitialExpansionState.Default;
		private int groupByRowPadding = -1;
		private int groupByRowSpacingAfter = -1;
		private int groupByRowSpacingBefore = -1;
		private GroupBySummaryDisplayStyle groupBySummaryDisplayStyle = GroupBySummaryDisplayStyle.Default;
		private TextOrientationInfo groupHeaderTextOrientation = null;
		private HeaderCheckBoxAlignment headerCheckBoxAlignment = HeaderCheckBoxAlignment.Default;
		private HeaderCheckBoxSynchronization headerCheckBoxSynchronization = HeaderCheckBoxSynchronization.Default;
		private HeaderCheckBoxVisibility headerCheckBoxVisibility = HeaderCheckBoxVisibility.Default;
		private HeaderClickAction headerClickAction = HeaderClickAction.Default;
		private HeaderPlacement headerPlacement = HeaderPlacement.Default;
		private HeaderStyle headerStyle = HeaderStyle.Default;
		private SortDirection initialSortDirection = SortDirection.Default;
		/// <summary>
		/// MaxSelectedCells and MaxSelectedRows use -1 as unset, so 0 is a distinct value that is
		/// serialized.
		/// </summary>
		private int maxSelectedCells = -1;
		private int maxSelectedRows = -1;
		/// <summary>
		/// MinRowHeight and MinSummaryRowHeight use 0 as unset.
		/// </summary>
		private int minRowHeight = 0;
		private int minSummaryRowHeight = 0;
		private MultiCellSelectionMode multiCellSelectionMode = MultiCellSelectionMode.Default;
		private DefaultableBoolean noRowsInDataSourceMessageEnabled = DefaultableBoolean.Default;
		private string noRowsInDataSourceMessageText = null;
		private DefaultableBoolean noVisibleRowsMessageEnabled = DefaultableBoolean.Default;
		private string noVisibleRowsMessageText = null;
		private Image rowEditTemplateRowSelectorImage = null;
		private RowEditTemplateUIType rowEditTemplateUIType = RowEditTemplateUIType.Default;
		private RowFilterAction rowFilterAction = RowFilterAction.Default;
		private RowFilterMode rowFilterMode = RowFilterMode.Default;
		private RowLayoutCellNavigation rowLayoutCellNavigationVertical = RowLayoutCellNavigation.Default;
		private RowSelectorHeaderStyle rowSelectorHeaderStyle = RowSelectorHeaderStyle.Default;
		private RowSelectorNumberStyle rowSelectorNumberStyle = RowSelectorNumberStyle.Default;
		private HeaderStyle rowSelectorStyle = HeaderStyle.Default;
		/// <summary>
		/// RowSelectorWidth uses 0 as unset, so a zero width cannot be stored as a setting.
		/// </summary>
		private int rowSelectorWidth = 0;
		private DefaultableBoolean rowSelectors = DefaultableBoolean.Default;
		private RowSizing rowSizing = RowSizing.Default;
		private RowSizingArea rowSizingArea = RowSizingArea.Default;
		/// <summary>
		/// RowSizingAutoMaxLines uses -1 as unset; 0 is kept as a real setting.
		/// </summary>
		private int rowSizingAutoMaxLines = -1;
		private int rowSpacingAfter = -1;
		private int rowSpacingBefore = -1;
		private SelectType selectTypeCell = SelectType.Default;
		private SelectType selectTypeCol = SelectType.Default;
		private SelectType selectTypeGroupByRow = SelectType.Default;
		private SelectType selectTypeRow = SelectType.Default;
		private DefaultableBoolean selectedAppearancesEnabled = DefaultableBoolean.Default;
		/// <summary>
		/// The four Sequence settings use -1 as unset, so 0 is a real sequence value that is
		/// written out.
		/// </summary>
		private int sequenceEmptyMessageRow = -1;
		private int sequenceFilterRow = -1;
		private int sequenceFixedAddRow = -1;
		private int sequenceSummaryRow = -1;
		private SpecialRowSeparator specialRowSeparator = SpecialRowSeparator.Default;
		private int specialRowSeparatorHeight = -1;
		private DefaultableBoolean summaryFooterCaptionVisible = DefaultableBoolean.Default;
		private SupportDataErrorInfo supportDataErrorInfo = SupportDataErrorInfo.Default;
		private string templateAddRowPrompt = null;
		private int templateAddRowSpacingAfter = -1;
		private int templateAddRowSpacingBefore = -1;
		private TipStyle tipStyleCell = TipStyle.Default;
		private TipStyle tipStyleHeader = TipStyle.Default;
		private TipStyle tipStyleRowConnector = TipStyle.Default;
		private TipStyle tipStyleScroll = TipStyle.Default;
		private DefaultableBoolean useExternalSummaryCalculator = DefaultableBoolean.Default;
		private DefaultableBoolean wrapHeaderText = DefaultableBoolean.Default;

		/// <summary>
		/// Creates an override of the layout.
		/// </summary>
		public UltraGridOverride( UltraGridLayout layout )
		{
			// Only the layout is stored, and every other field keeps its initializer. Every
			// ShouldSerialize test of this class's own settings is therefore false until something
			// is changed.
			this.layout = layout;
		}

		/// <summary>
		/// Creates an override from its serialized settings.
		/// </summary>
		protected UltraGridOverride( SerializationInfo info, StreamingContext context )
		{
			// Walks every entry the stream holds, in whatever order they come, and matches each
			// name to one field. The order GetObjectData wrote them in does not matter. A field
			// whose name is absent keeps its initializer and so stays unset. No layout is known
			// here, so InitLayout must run afterwards before appearances can resolve through the
			// layout's collection.
			foreach ( SerializationEntry entry in info )
			{
				// The case labels must match the names GetObjectData writes, character for
				// character. Renaming only one side makes that setting drop without error on the
				// next load, because unknown names fall to the default case.
				switch ( entry.Name )
				{
					case "ActiveAppearancesEnabled":
						// Each case converts the entry to the field's type through
						// Utils.DeserializeProperty. It passes the field's current value, still
						// its initializer at this point, as the third argument.
						this.activeAppearancesEnabled = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.activeAppearancesEnabled );
						break;
					case "ActiveCellBorderThickness":
						// Integer settings come back as written. GetObjectData never writes -1
						// here, so a loaded value is always a real setting.
						this.activeCellBorderThickness = (int)Utils.DeserializeProperty( entry, typeof( int ), this.activeCellBorderThickness );
						break;
					case "AddRowEditNotificationInterface":
						this.addRowEditNotificationInterface = (AddRowEditNotificationInterface)Utils.DeserializeProperty( entry, typeof( AddRowEditNotificationInterface ), this.addRowEditNotificationInterface );
						break;
					case "AllowAddNew":
						this.allowAddNew = (AllowAddNew)Utils.DeserializeProperty( entry, typeof( AllowAddNew ), this.allowAddNew );
						break;
					case "AllowColMoving":
						this.allowColMoving = (AllowColMoving)Utils.DeserializeProperty( entry, typeof( AllowColMoving ), this.allowColMoving );
						break;
					case "AllowColSizing":
						this.allowColSizing = (AllowColSizing)Utils.DeserializeProperty( entry, typeof( AllowColSizing ), this.allowColSizing );
						break;
					case "AllowColSwapping":
						this.allowColSwapping = (AllowColSwapping)Utils.DeserializeProperty( entry, typeof( AllowColSwapping ), this.allowColSwapping );
						break;
					case "AllowDelete":
						this.allowDelete = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.allowDelete );
						break;
					case "AllowEditingBandHeaders":
						this.allowEditingBandHeaders = (AllowHeaderEditing)Utils.DeserializeProperty( entry, typeof( AllowHeaderEditing ), this.allowEditingBandHeaders );
						break;
					case "AllowEditingColumnHeaders":
						this.allowEditingColumnHeaders = (AllowHeaderEditing)Utils.DeserializeProperty( entry, typeof( AllowHeaderEditing ), this.allowEditingColumnHeaders );
						break;
					case "AllowEditingGroupHeaders":
						this.allowEditingGroupHeaders = (AllowHeaderEditing)Utils.DeserializeProperty( entry, typeof( AllowHeaderEditing ), this.allowEditingGroupHeaders );
						break;
					case "AllowGroupBy":
						this.allowGroupBy = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.allowGroupBy );
						break;
					case "AllowGroupCollapsing":
						this.allowGroupCollapsing = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.allowGroupCollapsing );
						break;
					case "AllowGroupMoving":
						this.allowGroupMoving = (AllowGroupMoving)Utils.DeserializeProperty( entry, typeof( AllowGroupMoving ), this.allowGroupMoving );
						break;
					case "AllowGroupSwapping":
						this.allowGroupSwapping = (AllowGroupSwapping)Utils.DeserializeProperty( entry, typeof( AllowGroupSwapping ), this.allowGroupSwapping );
						break;
					case "AllowMultiCellOperations":
						this.allowMultiCellOperations = (AllowMultiCellOperation)Utils.DeserializeProperty( entry, typeof( AllowMultiCellOperation ), this.allowMultiCellOperations );
						break;
					case "AllowRowFiltering":
						this.allowRowFiltering = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.allowRowFiltering );
						break;
					case "AllowRowLayoutCellSizing":
						// This field's initializer is RowLayoutSizing.Both, not a Default member.
						// A stream without this entry therefore leaves it at Both, the value
						// ShouldSerializeAllowRowLayoutCellSizing treats as unset.
						this.allowRowLayoutCellSizing = (RowLayoutSizing)Utils.DeserializeProperty( entry, typeof( RowLayoutSizing ), this.allowRowLayoutCellSizing );
						break;
					case "AllowRowLayoutCellSpanSizing":
						this.allowRowLayoutCellSpanSizing = (GridBagLayoutAllowSpanSizing)Utils.DeserializeProperty( entry, typeof( GridBagLayoutAllowSpanSizing ), this.allowRowLayoutCellSpanSizing );
						break;
					case "AllowRowLayoutColMoving":
						this.allowRowLayoutColMoving = (GridBagLayoutAllowMoving)Utils.DeserializeProperty( entry, typeof( GridBagLayoutAllowMoving ), this.allowRowLayoutColMoving );
						break;
					case "AllowRowLayoutLabelSizing":
						this.allowRowLayoutLabelSizing = (RowLayoutSizing)Utils.DeserializeProperty( entry, typeof( RowLayoutSizing ), this.allowRowLayoutLabelSizing );
						break;
					case "AllowRowLayoutLabelSpanSizing":
						this.allowRowLayoutLabelSpanSizing = (GridBagLayoutAllowSpanSizing)Utils.DeserializeProperty( entry, typeof( GridBagLayoutAllowSpanSizing ), this.allowRowLayoutLabelSpanSizing );
						break;
					case "AllowRowSummaries":
						this.allowRowSummaries = (AllowRowSummaries)Utils.DeserializeProperty( entry, typeof( AllowRowSummaries ), this.allowRowSummaries );
						break;
					case "AllowUpdate":
						this.allowUpdate = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.allowUpdate );
						break;
					case "AutoEditMode":
						this.autoEditMode = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.autoEditMode );
						break;
					case "AutoResizeColumnWidthOptions":
						this.autoResizeColumnWidthOptions = (AutoResizeColumnWidthOptions)Utils.DeserializeProperty( entry, typeof( AutoResizeColumnWidthOptions ), this.autoResizeColumnWidthOptions );
						break;
					case "BorderStyleCardArea":
						this.borderStyleCardArea = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.borderStyleCardArea );
						break;
					case "BorderStyleCell":
						this.borderStyleCell = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.borderStyleCell );
						break;
					case "BorderStyleEmptyMessageRow":
						this.borderStyleEmptyMessageRow = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.borderStyleEmptyMessageRow );
						break;
					case "BorderStyleFilterCell":
						this.borderStyleFilterCell = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.borderStyleFilterCell );
						break;
					case "BorderStyleFilterOperator":
						this.borderStyleFilterOperator = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.borderStyleFilterOperator );
						break;
					case "BorderStyleFilterRow":
						this.borderStyleFilterRow = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.borderStyleFilterRow );
						break;
					case "BorderStyleHeader":
						this.borderStyleHeader = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.borderStyleHeader );
						break;
					case "BorderStyleRow":
						this.borderStyleRow = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.borderStyleRow );
						break;
					case "BorderStyleRowSelector":
						this.borderStyleRowSelector = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.borderStyleRowSelector );
						break;
					case "BorderStyleSpecialRowSeparator":
						this.borderStyleSpecialRowSeparator = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.borderStyleSpecialRowSeparator );
						break;
					case "BorderStyleSummaryFooter":
						this.borderStyleSummaryFooter = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.borderStyleSummaryFooter );
						break;
					case "BorderStyleSummaryFooterCaption":
						this.borderStyleSummaryFooterCaption = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.borderStyleSummaryFooterCaption );
						break;
					case "BorderStyleSummaryValue":
						this.borderStyleSummaryValue = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.borderStyleSummaryValue );
						break;
					case "BorderStyleTemplateAddRow":
						this.borderStyleTemplateAddRow = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof( UIElementBorderStyle ), this.borderStyleTemplateAddRow );
						break;
					case "ButtonStyle":
						this.buttonStyle = (UIElementButtonStyle)Utils.DeserializeProperty( entry, typeof( UIElementButtonStyle ), this.buttonStyle );
						break;
					case "CardSpacing":
						this.cardSpacing = (int)Utils.DeserializeProperty( entry, typeof( int ), this.cardSpacing );
						break;
					case "CellClickAction":
						this.cellClickAction = (CellClickAction)Utils.DeserializeProperty( entry, typeof( CellClickAction ), this.cellClickAction );
						break;
					case "CellMultiLine":
						this.cellMultiLine = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.cellMultiLine );
						break;
					case "CellPadding":
						this.cellPadding = (int)Utils.DeserializeProperty( entry, typeof( int ), this.cellPadding );
						break;
					case "CellSpacing":
						this.cellSpacing = (int)Utils.DeserializeProperty( entry, typeof( int ), this.cellSpacing );
						break;
					case "ColumnAutoSizeMode":
						this.columnAutoSizeMode = (ColumnAutoSizeMode)Utils.DeserializeProperty( entry, typeof( ColumnAutoSizeMode ), this.columnAutoSizeMode );
						break;
					case "ColumnSizingArea":
						this.columnSizingArea = (ColumnSizingArea)Utils.DeserializeProperty( entry, typeof( ColumnSizingArea ), this.columnSizingArea );
						break;
					case "DefaultColWidth":
						// Read as an int. GetObjectData writes DefaultColWidth only when nonzero,
						// so a loaded width is never 0.
						this.defaultColWidth = (int)Utils.DeserializeProperty( entry, typeof( int ), this.defaultColWidth );
						break;
					case "DefaultRowHeight":
						this.defaultRowHeight = (int)Utils.DeserializeProperty( entry, typeof( int ), this.defaultRowHeight );
						break;
					case "DefaultSummaryRowHeight":
						this.defaultSummaryRowHeight = (int)Utils.DeserializeProperty( entry, typeof( int ), this.defaultSummaryRowHeight );
						break;
					case "ExpansionIndicator":
						this.expansionIndicator = (ShowExpansionIndicator)Utils.DeserializeProperty( entry, typeof( ShowExpansionIndicator ), this.expansionIndicator );
						break;
					case "FilterClearButtonLocation":
						this.filterClearButtonLocation = (FilterClearButtonLocation)Utils.DeserializeProperty( entry, typeof( FilterClearButtonLocation ), this.filterClearButtonLocation );
						break;
					case "FilterIgnoreDiacritics":
						this.filterIgnoreDiacritics = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.filterIgnoreDiacritics );
						break;
					case "FilterOperandDropDownItems":
						this.filterOperandDropDownItems = (FilterOperandDropDownItems)Utils.DeserializeProperty( entry, typeof( FilterOperandDropDownItems ), this.filterOperandDropDownItems );
						break;
					case "FilterRowPrompt":
						// String settings come back as the saved text. GetObjectData writes only
						// non-empty text, so a loaded prompt is never an empty string.
						this.filterRowPrompt = (string)Utils.DeserializeProperty( entry, typeof( string ), this.filterRowPrompt );
						break;
					case "FilterRowSpacingAfter":
						this.filterRowSpacingAfter = (int)Utils.DeserializeProperty( entry, typeof( int ), this.filterRowSpacingAfter );
						break;
					case "FilterRowSpacingBefore":
						this.filterRowSpacingBefore = (int)Utils.DeserializeProperty( entry, typeof( int ), this.filterRowSpacingBefore );
						break;
					case "FilterUIType":
						this.filterUIType = (FilterUIType)Utils.DeserializeProperty( entry, typeof( FilterUIType ), this.filterUIType );
						break;
					case "FixHeadersOnRight":
						this.fixHeadersOnRight = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.fixHeadersOnRight );
						break;
					case "FixedCellSeparatorColor":
						// The colour is read as a Color value. An empty colour is never written,
						// so after loading this field is either its Color.Empty initializer or a
						// colour that was set.
						this.fixedCellSeparatorColor = (Color)Utils.DeserializeProperty( entry, typeof( Color ), this.fixedCellSeparatorColor );
						break;
					case "FixedHeaderIndicator":
						this.fixedHeaderIndicator = (FixedHeaderIndicator)Utils.DeserializeProperty( entry, typeof( FixedHeaderIndicator ), this.fixedHeaderIndicator );
						break;
					case "FixedRowIndicator":
						this.fixedRowIndicator = (FixedRowIndicator)Utils.DeserializeProperty( entry, typeof( FixedRowIndicator ), this.fixedRowIndicator );
						break;
					case "FixedRowSortOrder":
						this.fixedRowSortOrder = (FixedRowSortOrder)Utils.DeserializeProperty( entry, typeof( FixedRowSortOrder ), this.fixedRowSortOrder );
						break;
					case "FixedRowStyle":
						this.fixedRowStyle = (FixedRowStyle)Utils.DeserializeProperty( entry, typeof( FixedRowStyle ), this.fixedRowStyle );
						break;
					case "FixedRowsLimit":
						this.fixedRowsLimit = (int)Utils.DeserializeProperty( entry, typeof( int ), this.fixedRowsLimit );
						break;
					case "FormulaRowIndexSource":
						this.formulaRowIndexSource = (FormulaRowIndexSource)Utils.DeserializeProperty( entry, typeof( FormulaRowIndexSource ), this.formulaRowIndexSource );
						break;
					case "GroupByRowDescriptionMask":
						this.groupByRowDescriptionMask = (string)Utils.DeserializeProperty( entry, typeof( string ), this.groupByRowDescriptionMask );
						break;
					case "GroupByRowExpansionStyle":
						this.groupByRowExpansionStyle = (GroupByRowExpansionStyle)Utils.DeserializeProperty( entry, typeof( GroupByRowExpansionStyle ), this.groupByRowExpansionStyle );
						break;
					case "GroupByRowInitialExpansionState":
						this.groupByRowInitialExpansionState = (GroupByRowInitialExpansionState)Utils.DeserializeProperty( entry, typeof( GroupByRowInitialExpansionState ), this.groupByRowInitialExpansionState );
						break;
					case "GroupByRowPadding":
						this.groupByRowPadding = (int)Utils.DeserializeProperty( entry, typeof( int ), this.groupByRowPadding );
						break;
					case "GroupByRowSpacingAfter":
						this.groupByRowSpacingAfter = (int)Utils.DeserializeProperty( entry, typeof( int ), this.groupByRowSpacingAfter );
						break;
					case "GroupByRowSpacingBefore":
						this.groupByRowSpacingBefore = (int)Utils.DeserializeProperty( entry, typeof( int ), this.groupByRowSpacingBefore );
						break;
					case "GroupBySummaryDisplayStyle":
						this.groupBySummaryDisplayStyle = (GroupBySummaryDisplayStyle)Utils.DeserializeProperty( entry, typeof( GroupBySummaryDisplayStyle ), this.groupBySummaryDisplayStyle );
						break;
					case "HeaderCheckBoxAlignment":
						this.headerCheckBoxAlignment = (HeaderCheckBoxAlignment)Utils.DeserializeProperty( entry, typeof( HeaderCheckBoxAlignment ), this.headerCheckBoxAlignment );
						break;
					case "HeaderCheckBoxSynchronization":
						this.headerCheckBoxSynchronization = (HeaderCheckBoxSynchronization)Utils.DeserializeProperty( entry, typeof( HeaderCheckBoxSynchronization ), this.headerCheckBoxSynchronization );
						break;
					case "HeaderCheckBoxVisibility":
						this.headerCheckBoxVisibility = (HeaderCheckBoxVisibility)Utils.DeserializeProperty( entry, typeof( HeaderCheckBoxVisibility ), this.headerCheckBoxVisibility );
						break;
					case "HeaderClickAction":
						this.headerClickAction = (HeaderClickAction)Utils.DeserializeProperty( entry, typeof( HeaderClickAction ), this.headerClickAction );
						break;
					case "HeaderPlacement":
						this.headerPlacement = (HeaderPlacement)Utils.DeserializeProperty( entry, typeof( HeaderPlacement ), this.headerPlacement );
						break;
					case "HeaderStyle":
						this.headerStyle = (HeaderStyle)Utils.DeserializeProperty( entry, typeof( HeaderStyle ), this.headerStyle );
						break;
					case "InitialSortDirection":
						this.initialSortDirection = (SortDirection)Utils.DeserializeProperty( entry, typeof( SortDirection ), this.initialSortDirection );
						break;
					case "MaxSelectedCells":
						this.maxSelectedCells = (int)Utils.DeserializeProperty( entry, typeof( int ), this.maxSelectedCells );
						break;
					case "MaxSelectedRows":
						this.maxSelectedRows = (int)Utils.DeserializeProperty( entry, typeof( int ), this.maxSelectedRows );
						break;
					case "MinRowHeight":
						this.minRowHeight = (int)Utils.DeserializeProperty( entry, typeof( int ), this.minRowHeight );
						break;
					case "MinSummaryRowHeight":
						this.minSummaryRowHeight = (int)Utils.DeserializeProperty( entry, typeof( int ), this.minSummaryRowHeight );
						break;
					case "MultiCellSelectionMode":
						this.multiCellSelectionMode = (MultiCellSelectionMode)Utils.DeserializeProperty( entry, typeof( MultiCellSelectionMode ), this.multiCellSelectionMode );
						break;
					case "NoRowsInDataSourceMessageEnabled":
						this.noRowsInDataSourceMessageEnabled = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.noRowsInDataSourceMessageEnabled );
						break;
					case "NoRowsInDataSourceMessageText":
						this.noRowsInDataSourceMessageText = (string)Utils.DeserializeProperty( entry, typeof( string ), this.noRowsInDataSourceMessageText );
						break;
					case "NoVisibleRowsMessageEnabled":
						this.noVisibleRowsMessageEnabled = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.noVisibleRowsMessageEnabled );
						break;
					case "NoVisibleRowsMessageText":
						this.noVisibleRowsMessageText = (string)Utils.DeserializeProperty( entry, typeof( string ), this.noVisibleRowsMessageText );
						break;
					case "RowEditTemplateUIType":
						this.rowEditTemplateUIType = (RowEditTemplateUIType)Utils.DeserializeProperty( entry, typeof( RowEditTemplateUIType ), this.rowEditTemplateUIType );
						break;
					case "RowFilterAction":
						this.rowFilterAction = (RowFilterAction)Utils.DeserializeProperty( entry, typeof( RowFilterAction ), this.rowFilterAction );
						break;
					case "RowFilterMode":
						this.rowFilterMode = (RowFilterMode)Utils.DeserializeProperty( entry, typeof( RowFilterMode ), this.rowFilterMode );
						break;
					case "RowLayoutCellNavigationVertical":
						this.rowLayoutCellNavigationVertical = (RowLayoutCellNavigation)Utils.DeserializeProperty( entry, typeof( RowLayoutCellNavigation ), this.rowLayoutCellNavigationVertical );
						break;
					case "RowSelectorHeaderStyle":
						this.rowSelectorHeaderStyle = (RowSelectorHeaderStyle)Utils.DeserializeProperty( entry, typeof( RowSelectorHeaderStyle ), this.rowSelectorHeaderStyle );
						break;
					case "RowSelectorNumberStyle":
						this.rowSelectorNumberStyle = (RowSelectorNumberStyle)Utils.DeserializeProperty( entry, typeof( RowSelectorNumberStyle ), this.rowSelectorNumberStyle );
						break;
					case "RowSelectorStyle":
						// RowSelectorStyle has its own entry name but uses the HeaderStyle enum,
						// the same type as HeaderStyle. The two entries land in separate fields.
						this.rowSelectorStyle = (HeaderStyle)Utils.DeserializeProperty( entry, typeof( HeaderStyle ), this.rowSelectorStyle );
						break;
					case "RowSelectorWidth":
						this.rowSelectorWidth = (int)Utils.DeserializeProperty( entry, typeof( int ), this.rowSelectorWidth );
						break;
					case "RowSelectors":
						this.rowSelectors = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.rowSelectors );
						break;
					case "RowSizing":
						this.rowSizing = (RowSizing)Utils.DeserializeProperty( entry, typeof( RowSizing ), this.rowSizing );
						break;
					case "RowSizingArea":
						this.rowSizingArea = (RowSizingArea)Utils.DeserializeProperty( entry, typeof( RowSizingArea ), this.rowSizingArea );
						break;
					case "RowSizingAutoMaxLines":
						this.rowSizingAutoMaxLines = (int)Utils.DeserializeProperty( entry, typeof( int ), this.rowSizingAutoMaxLines );
						break;
					case "RowSpacingAfter":
						this.rowSpacingAfter = (int)Utils.DeserializeProperty( entry, typeof( int ), this.rowSpacingAfter );
						break;
					case "RowSpacingBefore":
						this.rowSpacingBefore = (int)Utils.DeserializeProperty( entry, typeof( int ), this.rowSpacingBefore );
						break;
					case "SelectTypeCell":
						// The four select type entries fill only the settings. The cached
						// strategies are built later, on first use, once a layout with an
						// UltraGrid is attached.
						this.selectTypeCell = (SelectType)Utils.DeserializeProperty( entry, typeof( SelectType ), this.selectTypeCell );
						break;
					case "SelectTypeCol":
						this.selectTypeCol = (SelectType)Utils.DeserializeProperty( entry, typeof( SelectType ), this.selectTypeCol );
						break;
					case "SelectTypeGroupByRow":
						this.selectTypeGroupByRow = (SelectType)Utils.DeserializeProperty( entry, typeof( SelectType ), this.selectTypeGroupByRow );
						break;
					case "SelectTypeRow":
						this.selectTypeRow = (SelectType)Utils.DeserializeProperty( entry, typeof( SelectType ), this.selectTypeRow );
						break;
					case "SelectedAppearancesEnabled":
						this.selectedAppearancesEnabled = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.selectedAppearancesEnabled );
						break;
					case "SequenceEmptyMessageRow":
						this.sequenceEmptyMessageRow = (int)Utils.DeserializeProperty( entry, typeof( int ), this.sequenceEmptyMessageRow );
						break;
					case "SequenceFilterRow":
						this.sequenceFilterRow = (int)Utils.DeserializeProperty( entry, typeof( int ), this.sequenceFilterRow );
						break;
					case "SequenceFixedAddRow":
						this.sequenceFixedAddRow = (int)Utils.DeserializeProperty( entry, typeof( int ), this.sequenceFixedAddRow );
						break;
					case "SequenceSummaryRow":
						this.sequenceSummaryRow = (int)Utils.DeserializeProperty( entry, typeof( int ), this.sequenceSummaryRow );
						break;
					case "SpecialRowSeparator":
						this.specialRowSeparator = (SpecialRowSeparator)Utils.DeserializeProperty( entry, typeof( SpecialRowSeparator ), this.specialRowSeparator );
						break;
					case "SpecialRowSeparatorHeight":
						this.specialRowSeparatorHeight = (int)Utils.DeserializeProperty( entry, typeof( int ), this.specialRowSeparatorHeight );
						break;
					case "SummaryFooterCaptionVisible":
						this.summaryFooterCaptionVisible = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.summaryFooterCaptionVisible );
						break;
					case "SupportDataErrorInfo":
						this.supportDataErrorInfo = (SupportDataErrorInfo)Utils.DeserializeProperty( entry, typeof( SupportDataErrorInfo ), this.supportDataErrorInfo );
						break;
					case "TemplateAddRowPrompt":
						this.templateAddRowPrompt = (string)Utils.DeserializeProperty( entry, typeof( string ), this.templateAddRowPrompt );
						break;
					case "TemplateAddRowSpacingAfter":
						this.templateAddRowSpacingAfter = (int)Utils.DeserializeProperty( entry, typeof( int ), this.templateAddRowSpacingAfter );
						break;
					case "TemplateAddRowSpacingBefore":
						this.templateAddRowSpacingBefore = (int)Utils.DeserializeProperty( entry, typeof( int ), this.templateAddRowSpacingBefore );
						break;
					case "TipStyleCell":
						this.tipStyleCell = (TipStyle)Utils.DeserializeProperty( entry, typeof( TipStyle ), this.tipStyleCell );
						break;
					case "TipStyleHeader":
						this.tipStyleHeader = (TipStyle)Utils.DeserializeProperty( entry, typeof( TipStyle ), this.tipStyleHeader );
						break;
					case "TipStyleRowConnector":
						this.tipStyleRowConnector = (TipStyle)Utils.DeserializeProperty( entry, typeof( TipStyle ), this.tipStyleRowConnector );
						break;
					case "TipStyleScroll":
						this.tipStyleScroll = (TipStyle)Utils.DeserializeProperty( entry, typeof( TipStyle ), this.tipStyleScroll );
						break;
					case "UseExternalSummaryCalculator":
						this.useExternalSummaryCalculator = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.useExternalSummaryCalculator );
						break;
					case "WrapHeaderText":
						this.wrapHeaderText = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.wrapHeaderText );
						break;
					case "AppearanceHolders":
						// The whole holder array is read at once, with null as the third argument.
						// Its holders have no appearance collection yet; InitLayout later points
						// each one at the layout's Appearances. The array keeps whatever length
						// was saved, and later code indexes into it as it stands.
						this.appearanceHolders = (AppearanceHolder[])Utils.DeserializeProperty( entry, typeof( AppearanceHolder[] ), null );
						break;
					default:
						// Any other name is ignored unless it is the tag entry, which goes to
						// DeserializeTag. A stream carrying extra names therefore still loads.
						if ( entry.Name == TagSerializationName )
							this.DeserializeTag( entry );
						break;
				}
			}
		}

		/// <summary>
		/// Writes the settings that differ from their defaults.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Each setting is written only when its ShouldSerialize method says it differs from
			// its unset marker. A default override produces only what SerializeTag adds, and
			// loading such a stream leaves every field at its initializer. The names written here
			// are the case labels the deserialization constructor reads.
			if ( this.ShouldSerializeActiveAppearancesEnabled( ) )
				Utils.SerializeProperty( info, "ActiveAppearancesEnabled", this.activeAppearancesEnabled );
			if ( this.ShouldSerializeActiveCellBorderThickness( ) )
				Utils.SerializeProperty( info, "ActiveCellBorderThickness", this.activeCellBorderThickness );
			if ( this.ShouldSerializeAddRowEditNotificationInterface( ) )
				Utils.SerializeProperty( info, "AddRowEditNotificationInterface", this.addRowEditNotificationInterface );
			if ( this.ShouldSerializeAllowAddNew( ) )
				Utils.SerializeProperty( info, "AllowAddNew", this.allowAddNew );
			if ( this.ShouldSerializeAllowColMoving( ) )
				Utils.SerializeProperty( info, "AllowColMoving", this.allowColMoving );
			if ( this.ShouldSerializeAllowColSizing( ) )
				Utils.SerializeProperty( info, "AllowColSizing", this.allowColSizing );
			if ( this.ShouldSerializeAllowColSwapping( ) )
				Utils.SerializeProperty( info, "AllowColSwapping", this.allowColSwapping );
			if ( this.ShouldSerializeAllowDelete( ) )
				Utils.SerializeProperty( info, "AllowDelete", this.allowDelete );
			if ( this.ShouldSerializeAllowEditingBandHeaders( ) )
				Utils.SerializeProperty( info, "AllowEditingBandHeaders", this.allowEditingBandHeaders );
			if ( this.ShouldSerializeAllowEditingColumnHeaders( ) )
				Utils.SerializeProperty( info, "AllowEditingColumnHeaders", this.allowEditingColumnHeaders );
			if ( this.ShouldSerializeAllowEditingGroupHeaders( ) )
				Utils.SerializeProperty( info, "AllowEditingGroupHeaders", this.allowEditingGroupHeaders );
			if ( this.ShouldSerializeAllowGroupBy( ) )
				Utils.SerializeProperty( info, "AllowGroupBy", this.allowGroupBy );
			if ( this.ShouldSerializeAllowGroupCollapsing( ) )
				Utils.SerializeProperty( info, "AllowGroupCollapsing", this.allowGroupCollapsing );
			if ( this.ShouldSerializeAllowGroupMoving( ) )
				Utils.SerializeProperty( info, "AllowGroupMoving", this.allowGroupMoving );
			if ( this.ShouldSerializeAllowGroupSwapping( ) )
				Utils.SerializeProperty( info, "AllowGroupSwapping", this.allowGroupSwapping );
			if ( this.ShouldSerializeAllowMultiCellOperations( ) )
				Utils.SerializeProperty( info, "AllowMultiCellOperations", this.allowMultiCellOperations );
			if ( this.ShouldSerializeAllowRowFiltering( ) )
				Utils.SerializeProperty( info, "AllowRowFiltering", this.allowRowFiltering );
			// Written only when it differs from RowLayoutSizing.Both. Setting it to any other
			// member saves an entry, while Both saves none.
			if ( this.ShouldSerializeAllowRowLayoutCellSizing( ) )
				Utils.SerializeProperty( info, "AllowRowLayoutCellSizing", this.allowRowLayoutCellSizing );
			if ( this.ShouldSerializeAllowRowLayoutCellSpanSizing( ) )
				Utils.SerializeProperty( info, "AllowRowLayoutCellSpanSizing", this.allowRowLayoutCellSpanSizing );
			if ( this.ShouldSerializeAllowRowLayoutColMoving( ) )
				Utils.SerializeProperty( info, "AllowRowLayoutColMoving", this.allowRowLayoutColMoving );
			if ( this.ShouldSerializeAllowRowLayoutLabelSizing( ) )
				Utils.SerializeProperty( info, "AllowRowLayoutLabelSizing", this.allowRowLayoutLabelSizing );
			if ( this.ShouldSerializeAllowRowLayoutLabelSpanSizing( ) )
				Utils.SerializeProperty( info, "AllowRowLayoutLabelSpanSizing", this.allowRowLayoutLabelSpanSizing );
			if ( this.ShouldSerializeAllowRowSummaries( ) )
				Utils.SerializeProperty( info, "AllowRowSummaries", this.allowRowSummaries );
			if ( this.ShouldSerializeAllowUpdate( ) )
				Utils.SerializeProperty( info, "AllowUpdate", this.allowUpdate );
			if ( this.ShouldSerializeAutoEditMode( ) )
				Utils.SerializeProperty( info, "AutoEditMode", this.autoEditMode );
			if ( this.ShouldSerializeAutoResizeColumnWidthOptions( ) )
				Utils.SerializeProperty( info, "AutoResizeColumnWidthOptions", this.autoResizeColumnWidthOptions );
			if ( this.ShouldSerializeBorderStyleCardArea( ) )
				Utils.SerializeProperty( info, "BorderStyleCardArea", this.borderStyleCardArea );
			if ( this.ShouldSerializeBorderStyleCell( ) )
				Utils.SerializeProperty( info, "BorderStyleCell", this.borderStyleCell );
			if ( this.ShouldSerializeBorderStyleEmptyMessageRow( ) )
				Utils.SerializeProperty( info, "BorderStyleEmptyMessageRow", this.borderStyleEmptyMessageRow );
			if ( this.ShouldSerializeBorderStyleFilterCell( ) )
				Utils.SerializeProperty( info, "BorderStyleFilterCell", this.borderStyleFilterCell );
			if ( this.ShouldSerializeBorderStyleFilterOperator( ) )
				Utils.SerializeProperty( info, "BorderStyleFilterOperator", this.borderStyleFilterOperator );
			if ( this.ShouldSerializeBorderStyleFilterRow( ) )
				Utils.SerializeProperty( info, "BorderStyleFilterRow", this.borderStyleFilterRow );
			if ( this.ShouldSerializeBorderStyleHeader( ) )
				Utils.SerializeProperty( info, "BorderStyleHeader", this.borderStyleHeader );
			if ( this.ShouldSerializeBorderStyleRow( ) )
				Utils.SerializeProperty( info, "BorderStyleRow", this.borderStyleRow );
			if ( this.ShouldSerializeBorderStyleRowSelector( ) )
				Utils.SerializeProperty( info, "BorderStyleRowSelector", this.borderStyleRowSelector );
			if ( this.ShouldSerializeBorderStyleSpecialRowSeparator( ) )
				Utils.SerializeProperty( info, "BorderStyleSpecialRowSeparator", this.borderStyleSpecialRowSeparator );
			if ( this.ShouldSerializeBorderStyleSummaryFooter( ) )
				Utils.SerializeProperty( info, "BorderStyleSummaryFooter", this.borderStyleSummaryFooter );
			if ( this.ShouldSerializeBorderStyleSummaryFooterCaption( ) )
				Utils.SerializeProperty( info, "BorderStyleSummaryFooterCaption", this.borderStyleSummaryFooterCaption );
			if ( this.ShouldSerializeBorderStyleSummaryValue( ) )
				Utils.SerializeProperty( info, "BorderStyleSummaryValue", this.borderStyleSummaryValue );
			if ( this.ShouldSerializeBorderStyleTemplateAddRow( ) )
				Utils.SerializeProperty( info, "BorderStyleTemplateAddRow", this.borderStyleTemplateAddRow );
			if ( this.ShouldSerializeButtonStyle( ) )
				Utils.SerializeProperty( info, "ButtonStyle", this.buttonStyle );
			// CardSpacing is written when it is not -1. A spacing of 0 produces an entry, so an
			// override that removes the space between cards keeps that after a round trip.
			if ( this.ShouldSerializeCardSpacing( ) )
				Utils.SerializeProperty( info, "CardSpacing", this.cardSpacing );
			if ( this.ShouldSerializeCellClickAction( ) )
				Utils.SerializeProperty( info, "CellClickAction", this.cellClickAction );
			if ( this.ShouldSerializeCellMultiLine( ) )
				Utils.SerializeProperty( info, "CellMultiLine", this.cellMultiLine );
			if ( this.ShouldSerializeCellPadding( ) )
				Utils.SerializeProperty( info, "CellPadding", this.cellPadding );
			if ( this.ShouldSerializeCellSpacing( ) )
				Utils.SerializeProperty( info, "CellSpacing", this.cellSpacing );
			if ( this.ShouldSerializeColumnAutoSizeMode( ) )
				Utils.SerializeProperty( info, "ColumnAutoSizeMode", this.columnAutoSizeMode );
			if ( this.ShouldSerializeColumnSizingArea( ) )
				Utils.SerializeProperty( info, "ColumnSizingArea", this.columnSizingArea );
			// DefaultColWidth is written when nonzero. A width of 120 saves the entry
			// DefaultColWidth with 120, while 0 saves nothing and reloads as unset.
			if ( this.ShouldSerializeDefaultColWidth( ) )
				Utils.SerializeProperty( info, "DefaultColWidth", this.defaultColWidth );
			if ( this.ShouldSerializeDefaultRowHeight( ) )
				Utils.SerializeProperty( info, "DefaultRowHeight", this.defaultRowHeight );
			if ( this.ShouldSerializeDefaultSummaryRowHeight( ) )
				Utils.SerializeProperty( info, "DefaultSummaryRowHeight", this.defaultSummaryRowHeight );
			if ( this.ShouldSerializeExpansionIndicator( ) )
				Utils.SerializeProperty( info, "ExpansionIndicator", this.expansionIndicator );
			if ( this.ShouldSerializeFilterClearButtonLocation( ) )
				Utils.SerializeProperty( info, "FilterClearButtonLocation", this.filterClearButtonLocation );
			if ( this.ShouldSerializeFilterIgnoreDiacritics( ) )
				Utils.SerializeProperty( info, "FilterIgnoreDiacritics", this.filterIgnoreDiacritics );
			if ( this.ShouldSerializeFilterOperandDropDownItems( ) )
				Utils.SerializeProperty( info, "FilterOperandDropDownItems", this.filterOperandDropDownItems );
			// Text settings are written only when neither null nor empty. Setting FilterRowPrompt
			// to an empty string saves nothing, and the reloaded override holds null instead.
			if ( this.ShouldSerializeFilterRowPrompt( ) )
				Utils.SerializeProperty( info, "FilterRowPrompt", this.filterRowPrompt );
			if ( this.ShouldSerializeFilterRowSpacingAfter( ) )
				Utils.SerializeProperty( info, "FilterRowSpacingAfter", this.filterRowSpacingAfter );
			if ( this.ShouldSerializeFilterRowSpacingBefore( ) )
				Utils.SerializeProperty( info, "FilterRowSpacingBefore", this.filterRowSpacingBefore );
			if ( this.ShouldSerializeFilterUIType( ) )
				Utils.SerializeProperty( info, "FilterUIType", this.filterUIType );
			if ( this.ShouldSerializeFixHeadersOnRight( ) )
				Utils.SerializeProperty( info, "FixHeadersOnRight", this.fixHeadersOnRight );
			// The separator colour is written only when it is not Color.Empty.
			if ( this.ShouldSerializeFixedCellSeparatorColor( ) )
				Utils.SerializeProperty( info, "FixedCellSeparatorColor", this.fixedCellSeparatorColor );
			if ( this.ShouldSerializeFixedHeaderIndicator( ) )
				Utils.SerializeProperty( info, "FixedHeaderIndicator", this.fixedHeaderIndicator );
			if ( this.ShouldSerializeFixedRowIndicator( ) )
				Utils.SerializeProperty( info, "FixedRowIndicator", this.fixedRowIndicator );
			if ( this.ShouldSerializeFixedRowSortOrder( ) )
				Utils.SerializeProperty( info, "FixedRowSortOrder", this.fixedRowSortOrder );
			if ( this.ShouldSerializeFixedRowStyle( ) )
				Utils.SerializeProperty( info, "FixedRowStyle", this.fixedRowStyle );
			if ( this.ShouldSerializeFixedRowsLimit( ) )
				Utils.SerializeProperty( info, "FixedRowsLimit", this.fixedRowsLimit );
			if ( this.ShouldSerializeFormulaRowIndexSource( ) )
				Utils.SerializeProperty( info, "FormulaRowIndexSource", this.formulaRowIndexSource );
			if ( this.ShouldSerializeGroupByRowDescriptionMask( ) )
				Utils.SerializeProperty( info, "GroupByRowDescriptionMask", this.groupByRowDescriptionMask );
			if ( this.ShouldSerializeGroupByRowExpansionStyle( ) )
				Utils.SerializeProperty( info, "GroupByRowExpansionStyle", this.groupByRowExpansionStyle );
			if ( this.ShouldSerializeGroupByRowInitialExpansionState( ) )
				Utils.SerializeProperty( info, "GroupByRowInitialExpansionState", this.groupByRowInitialExpansionState );
			if ( this.ShouldSerializeGroupByRowPadding( ) )
				Utils.SerializeProperty( info, "GroupByRowPadding", this.groupByRowPadding );
			if ( this.ShouldSerializeGroupByRowSpacingAfter( ) )
				Utils.SerializeProperty( info, "GroupByRowSpacingAfter", this.groupByRowSpacingAfter );
			if ( this.ShouldSerializeGroupByRowSpacingBefore( ) )
				Utils.SerializeProperty( info, "GroupByRowSpacingBefore", this.groupByRowSpacingBefore );
			if ( this.ShouldSerializeGroupBySummaryDisplayStyle( ) )
				Utils.SerializeProperty( info, "GroupBySummaryDisplayStyle", this.groupBySummaryDisplayStyle );
			if ( this.ShouldSerializeHeaderCheckBoxAlignment( ) )
				Utils.SerializeProperty( info, "HeaderCheckBoxAlignment", this.headerCheckBoxAlignment );
			if ( this.ShouldSerializeHeaderCheckBoxSynchronization( ) )
				Utils.SerializeProperty( info, "HeaderCheckBoxSynchronization", this.headerCheckBoxSynchronization );
			if ( this.ShouldSerializeHeaderCheckBoxVisibility( ) )
				Utils.SerializeProperty( info, "HeaderCheckBoxVisibility", this.headerCheckBoxVisibility );
			if ( this.ShouldSerializeHeaderClickAction( ) )
				Utils.SerializeProperty( info, "HeaderClickAction", this.headerClickAction );
			if ( this.ShouldSerializeHeaderPlacement( ) )
				Utils.SerializeProperty( info, "HeaderPlacement", this.headerPlacement );
			if ( this.ShouldSerializeHeaderStyle( ) )
				Utils.SerializeProperty( info, "HeaderStyle", this.headerStyle );
			if ( this.ShouldSerializeInitialSortDirection( ) )
				Utils.SerializeProperty( info, "InitialSortDirection", this.initialSortDirection );
			if ( this.ShouldSerializeMaxSelectedCells( ) )
				Utils.SerializeProperty( info, "MaxSelectedCells", this.maxSelectedCells );
			if ( this.ShouldSerializeMaxSelectedRows( ) )
				Utils.SerializeProperty( info, "MaxSelectedRows", this.maxSelectedRows );
			if ( this.ShouldSerializeMinRowHeight( ) )
				Utils.SerializeProperty( info, "MinRowHeight", this.minRowHeight );
			if ( this.ShouldSerializeMinSummaryRowHeight( ) )
				Utils.SerializeProperty( info, "MinSummaryRowHeight", this.minSummaryRowHeight );
			if ( this.ShouldSerializeMultiCellSelectionMode( ) )
				Utils.SerializeProperty( info, "MultiCellSelectionMode", this.multiCellSelectionMode );
			if ( this.ShouldSerializeNoRowsInDataSourceMessageEnabled( ) )
				Utils.SerializeProperty( info, "NoRowsInDataSourceMessageEnabled", this.noRowsInDataSourceMessageEnabled );
			if ( this.ShouldSerializeNoRowsInDataSourceMessageText( ) )
				Utils.SerializeProperty( info, "NoRowsInDataSourceMessageText", this.noRowsInDataSourceMessageText );
			if ( this.ShouldSerializeNoVisibleRowsMessageEnabled( ) )
				Utils.SerializeProperty( info, "NoVisibleRowsMessageEnabled", this.noVisibleRowsMessageEnabled );
			if ( this.ShouldSerializeNoVisibleRowsMessageText( ) )
				Utils.SerializeProperty( info, "NoVisibleRowsMessageText", this.noVisibleRowsMessageText );
			if ( this.ShouldSerializeRowEditTemplateUIType( ) )
				Utils.SerializeProperty( info, "RowEditTemplateUIType", this.rowEditTemplateUIType );
			if ( this.ShouldSerializeRowFilterAction( ) )
				Utils.SerializeProperty( info, "RowFilterAction", this.rowFilterAction );
			if ( this.ShouldSerializeRowFilterMode( ) )
				Utils.SerializeProperty( info, "RowFilterMode", this.rowFilterMode );
			if ( this.ShouldSerializeRowLayoutCellNavigationVertical( ) )
				Utils.SerializeProperty( info, "RowLayoutCellNavigationVertical", this.rowLayoutCellNavigationVertical );
			if ( this.ShouldSerializeRowSelectorHeaderStyle( ) )
				Utils.SerializeProperty( info, "RowSelectorHeaderStyle", this.rowSelectorHeaderStyle );
			if ( this.ShouldSerializeRowSelectorNumberStyle( ) )
				Utils.SerializeProperty( info, "RowSelectorNumberStyle", this.rowSelectorNumberStyle );
			if ( this.ShouldSerializeRowSelectorStyle( ) )
				Utils.SerializeProperty( info, "RowSelectorStyle", this.rowSelectorStyle );
			if ( this.ShouldSerializeRowSelectorWidth( ) )
				Utils.SerializeProperty( info, "RowSelectorWidth", this.rowSelectorWidth );
			if ( this.ShouldSerializeRowSelectors( ) )
				Utils.SerializeProperty( info, "RowSelectors", this.rowSelectors );
			if ( this.ShouldSerializeRowSizing( ) )
				Utils.SerializeProperty( info, "RowSizing", this.rowSizing );
			if ( this.ShouldSerializeRowSizingArea( ) )
				Utils.SerializeProperty( info, "RowSizingArea", this.rowSizingArea );
			if ( this.ShouldSerializeRowSizingAutoMaxLines( ) )
				Utils.SerializeProperty( info, "RowSizingAutoMaxLines", this.rowSizingAutoMaxLines );
			if ( this.ShouldSerializeRowSpacingAfter( ) )
				Utils.SerializeProperty( info, "RowSpacingAfter", this.rowSpacingAfter );
			if ( this.ShouldSerializeRowSpacingBefore( ) )
				Utils.SerializeProperty( info, "RowSpacingBefore", this.rowSpacingBefore );
			// Only the select type values are written. The cached strategies are rebuilt from them
			// on demand after loading.
			if ( this.ShouldSerializeSelectTypeCell( ) )
				Utils.SerializeProperty( info, "SelectTypeCell", this.selectTypeCell );
			if ( this.ShouldSerializeSelectTypeCol( ) )
				Utils.SerializeProperty( info, "SelectTypeCol", this.selectTypeCol );
			if ( this.ShouldSerializeSelectTypeGroupByRow( ) )
				Utils.SerializeProperty( info, "SelectTypeGroupByRow", this.selectTypeGroupByRow );
			if ( this.ShouldSerializeSelectTypeRow( ) )
				Utils.SerializeProperty( info, "SelectTypeRow", this.selectTypeRow );
			if ( this.ShouldSerializeSelectedAppearancesEnabled( ) )
				Utils.SerializeProperty( info, "SelectedAppearancesEnabled", this.selectedAppearancesEnabled );
			if ( this.ShouldSerializeSequenceEmptyMessageRow( ) )
				Utils.SerializeProperty( info, "SequenceEmptyMessageRow", this.sequenceEmptyMessageRow );
			if ( this.ShouldSerializeSequenceFilterRow( ) )
				Utils.SerializeProperty( info, "SequenceFilterRow", this.sequenceFilterRow );
			if ( this.ShouldSerializeSequenceFixedAddRow( ) )
				Utils.SerializeProperty( info, "SequenceFixedAddRow", this.sequenceFixedAddRow );
			if ( this.ShouldSerializeSequenceSummaryRow( ) )
				Utils.SerializeProperty( info, "SequenceSummaryRow", this.sequenceSummaryRow );
			if ( this.ShouldSerializeSpecialRowSeparator( ) )
				Utils.SerializeProperty( info, "SpecialRowSeparator", this.specialRowSeparator );
			if ( this.ShouldSerializeSpecialRowSeparatorHeight( ) )
				Utils.SerializeProperty( info, "SpecialRowSeparatorHeight", this.specialRowSeparatorHeight );
			if ( this.ShouldSerializeSummaryFooterCaptionVisible( ) )
				Utils.SerializeProperty( info, "SummaryFooterCaptionVisible", this.summaryFooterCaptionVisible );
			if ( this.ShouldSerializeSupportDataErrorInfo( ) )
				Utils.SerializeProperty( info, "SupportDataErrorInfo", this.supportDataErrorInfo );
			if ( this.ShouldSerializeTemplateAddRowPrompt( ) )
				Utils.SerializeProperty( info, "TemplateAddRowPrompt", this.templateAddRowPrompt );
			if ( this.ShouldSerializeTemplateAddRowSpacingAfter( ) )
				Utils.SerializeProperty( info, "TemplateAddRowSpacingAfter", this.templateAddRowSpacingAfter );
			if ( this.ShouldSerializeTemplateAddRowSpacingBefore( ) )
				Utils.SerializeProperty( info, "TemplateAddRowSpacingBefore", this.templateAddRowSpacingBefore );
			if ( this.ShouldSerializeTipStyleCell( ) )
				Utils.SerializeProperty( info, "TipStyleCell", this.tipStyleCell );
			if ( this.ShouldSerializeTipStyleHeader( ) )
				Utils.SerializeProperty( info, "TipStyleHeader", this.tipStyleHeader );
			if ( this.ShouldSerializeTipStyleRowConnector( ) )
				Utils.SerializeProperty( info, "TipStyleRowConnector", this.tipStyleRowConnector );
			if ( this.ShouldSerializeTipStyleScroll( ) )
				Utils.SerializeProperty( info, "TipStyleScroll", this.tipStyleScroll );
			if ( this.ShouldSerializeUseExternalSummaryCalculator( ) )
				Utils.SerializeProperty( info, "UseExternalSummaryCalculator", this.useExternalSummaryCalculator );
			if ( this.ShouldSerializeWrapHeaderText( ) )
				Utils.SerializeProperty( info, "WrapHeaderText", this.wrapHeaderText );
			// The appearance array is written as a single entry, holding the whole array with its
			// null slots and empty holders. That happens as soon as any one holder has something
			// to save.
			if ( this.ShouldSerializeAppearanceHolders( ) )
				Utils.SerializeProperty( info, "AppearanceHolders", this.appearanceHolders );
			// The tag is written last through SerializeTag. The constructor's default case reads
			// it back by TagSerializationName.
			this.SerializeTag( info );
		}

		/// <summary>
		/// Takes the settings and appearances of the other override.
		/// </summary>
		internal void InitializeFrom( UltraGridOverride source, PropertyCategories propertyCategories )
		{
			// Copies each field straight from the source, bypassing the property setters, so no
			// per-setting change notifications fire. The single Override notification at the end
			// stands for all of them. Value-type settings are copied by value. For object settings
			// such as the editor component, filter UI provider, text orientations and row selector
			// image, the copy refers to the same instances the source holds.
			this.activeAppearancesEnabled = source.activeAppearancesEnabled;
			this.activeCellBorderThickness = source.activeCellBorderThickness;
			this.addRowEditNotificationInterface = source.addRowEditNotificationInterface;
			this.allowAddNew = source.allowAddNew;
			this.allowColMoving = source.allowColMoving;
			this.allowColSizing = source.allowColSizing;
			this.allowColSwapping = source.allowColSwapping;
			this.allowDelete = source.allowDelete;
			this.allowEditingBandHeaders = source.allowEditingBandHeaders;
			this.allowEditingColumnHeaders = source.allowEditingColumnHeaders;
			this.allowEditingGroupHeaders = source.allowEditingGroupHeaders;
			this.allowGroupBy = source.allowGroupBy;
			this.allowGroupCollapsing = source.allowGroupCollapsing;
			this.allowGroupMoving = source.allowGroupMoving;
			this.allowGroupSwapping = source.allowGroupSwapping;
			this.allowMultiCellOperations = source.allowMultiCellOperations;
			this.allowRowFiltering = source.allowRowFiltering;
			// Copied as is, including the Both marker, so an unset source leaves this setting
			// unset too.
			this.allowRowLayoutCellSizing = source.allowRowLayoutCellSizing;
			this.allowRowLayoutCellSpanSizing = source.allowRowLayoutCellSpanSizing;
			this.allowRowLayoutColMoving = source.allowRowLayoutColMoving;
			this.allowRowLayoutLabelSizing = source.allowRowLayoutLabelSizing;
			this.allowRowLayoutLabelSpanSizing = source.allowRowLayoutLabelSpanSizing;
			this.allowRowSummaries = source.allowRowSummaries;
			this.allowUpdate = source.allowUpdate;
			this.autoEditMode = source.autoEditMode;
			this.autoResizeColumnWidthOptions = source.autoResizeColumnWidthOptions;
			this.borderStyleCardArea = source.borderStyleCardArea;
			this.borderStyleCell = source.borderStyleCell;
			this.borderStyleEmptyMessageRow = source.borderStyleEmptyMessageRow;
			this.borderStyleFilterCell = source.borderStyleFilterCell;
			this.borderStyleFilterOperator = source.borderStyleFilterOperator;
			this.borderStyleFilterRow = source.borderStyleFilterRow;
			this.borderStyleHeader = source.borderStyleHeader;
			this.borderStyleRow = source.borderStyleRow;
			this.borderStyleRowSelector = source.borderStyleRowSelector;
			this.borderStyleSpecialRowSeparator = source.borderStyleSpecialRowSeparator;
			this.borderStyleSummaryFooter = source.borderStyleSummaryFooter;
			this.borderStyleSummaryFooterCaption = source.borderStyleSummaryFooterCaption;
			this.borderStyleSummaryValue = source.borderStyleSummaryValue;
			this.borderStyleTemplateAddRow = source.borderStyleTemplateAddRow;
			this.buttonStyle = source.buttonStyle;
			this.cardSpacing = source.cardSpacing;
			this.cellClickAction = source.cellClickAction;
			this.cellMultiLine = source.cellMultiLine;
			this.cellPadding = source.cellPadding;
			this.cellSpacing = source.cellSpacing;
			this.columnAutoSizeMode = source.columnAutoSizeMode;
			// TextOrientationInfo is a reference, so both overrides now refer to the same
			// instance.
			this.columnHeaderTextOrientation = source.columnHeaderTextOrientation;
			this.columnSizingArea = source.columnSizingArea;
			this.defaultColWidth = source.defaultColWidth;
			this.defaultRowHeight = source.defaultRowHeight;
			this.defaultSummaryRowHeight = source.defaultSummaryRowHeight;
			// The editor component reference is shared with the source.
			this.editorComponent = source.editorComponent;
			this.expansionIndicator = source.expansionIndicator;
			this.filterClearButtonLocation = source.filterClearButtonLocation;
			this.filterIgnoreDiacritics = source.filterIgnoreDiacritics;
			this.filterOperandDropDownItems = source.filterOperandDropDownItems;
			this.filterRowPrompt = source.filterRowPrompt;
			this.filterRowSpacingAfter = source.filterRowSpacingAfter;
			this.filterRowSpacingBefore = source.filterRowSpacingBefore;
			// The filter UI provider is shared with the source.
			this.filterUIProvider = source.filterUIProvider;
			this.filterUIType = source.filterUIType;
			this.fixHeadersOnRight = source.fixHeadersOnRight;
			this.fixedCellSeparatorColor = source.fixedCellSeparatorColor;
			this.fixedHeaderIndicator = source.fixedHeaderIndicator;
			this.fixedRowIndicator = source.fixedRowIndicator;
			this.fixedRowSortOrder = source.fixedRowSortOrder;
			this.fixedRowStyle = source.fixedRowStyle;
			this.fixedRowsLimit = source.fixedRowsLimit;
			this.formulaRowIndexSource = source.formulaRowIndexSource;
			this.groupByRowDescriptionMask = source.groupByRowDescriptionMask;
			this.groupByRowExpansionStyle = source.groupByRowExpansionStyle;
			this.groupByRowInitialExpansionState = source.groupByRowInitialExpansionState;
			this.groupByRowPadding = source.groupByRowPadding;
			this.groupByRowSpacingAfter = source.groupByRowSpacingAfter;
			this.groupByRowSpacingBefore = source.groupByRowSpacingBefore;
			this.groupBySummaryDisplayStyle = source.groupBySummaryDisplayStyle;
			this.groupHeaderTextOrientation = source.groupHeaderTextOrientation;
			this.headerCheckBoxAlignment = source.headerCheckBoxAlignment;
			this.headerCheckBoxSynchronization = source.headerCheckBoxSynchronization;
			this.headerCheckBoxVisibility = source.headerCheckBoxVisibility;
			this.headerClickAction = source.headerClickAction;
			this.headerPlacement = source.headerPlacement;
			this.headerStyle = source.headerStyle;
			this.initialSortDirection = source.initialSortDirection;
			this.maxSelectedCells = source.maxSelectedCells;
			this.maxSelectedRows = source.maxSelectedRows;
			this.minRowHeight = source.minRowHeight;
			this.minSummaryRowHeight = source.minSummaryRowHeight;
			this.multiCellSelectionMode = source.multiCellSelectionMode;
			this.noRowsInDataSourceMessageEnabled = source.noRowsInDataSourceMessageEnabled;
			this.noRowsInDataSourceMessageText = source.noRowsInDataSourceMessageText;
			this.noVisibleRowsMessageEnabled = source.noVisibleRowsMessageEnabled;
			this.noVisibleRowsMessageText = source.noVisibleRowsMessageText;
			// The image reference is shared with the source; neither override gets a separate
			// image.
			this.rowEditTemplateRowSelectorImage = source.rowEditTemplateRowSelectorImage;
			this.rowEditTemplateUIType = source.rowEditTemplateUIType;
			this.rowFilterAction = source.rowFilterAction;
			this.rowFilterMode = source.rowFilterMode;
			this.rowLayoutCellNavigationVertical = source.rowLayoutCellNavigationVertical;
			this.rowSelectorHeaderStyle = source.rowSelectorHeaderStyle;
			this.rowSelectorNumberStyle = source.rowSelectorNumberStyle;
			this.rowSelectorStyle = source.rowSelectorStyle;
			this.rowSelectorWidth = source.rowSelectorWidth;
			this.rowSelectors = source.rowSelectors;
			this.rowSizing = source.rowSizing;
			this.rowSizingArea = source.rowSizingArea;
			this.rowSizingAutoMaxLines = source.rowSizingAutoMaxLines;
			this.rowSpacingAfter = source.rowSpacingAfter;
			this.rowSpacingBefore = source.rowSpacingBefore;
			// Select types are copied, but the cached strategies are not. On its next read, each
			// cache here compares its recorded type with the new setting and rebuilds when they
			// differ.
			this.selectTypeCell = source.selectTypeCell;
			this.selectTypeCol = source.selectTypeCol;
			this.selectTypeGroupByRow = source.selectTypeGroupByRow;
			this.selectTypeRow = source.selectTypeRow;
			this.selectedAppearancesEnabled = source.selectedAppearancesEnabled;
			this.sequenceEmptyMessageRow = source.sequenceEmptyMessageRow;
			this.sequenceFilterRow = source.sequenceFilterRow;
			this.sequenceFixedAddRow = source.sequenceFixedAddRow;
			this.sequenceSummaryRow = source.sequenceSummaryRow;
			this.specialRowSeparator = source.specialRowSeparator;
			this.specialRowSeparatorHeight = source.specialRowSeparatorHeight;
			this.summaryFooterCaptionVisible = source.summaryFooterCaptionVisible;
			this.supportDataErrorInfo = source.supportDataErrorInfo;
			this.templateAddRowPrompt = source.templateAddRowPrompt;
			this.templateAddRowSpacingAfter = source.templateAddRowSpacingAfter;
			this.templateAddRowSpacingBefore = source.templateAddRowSpacingBefore;
			this.tipStyleCell = source.tipStyleCell;
			this.tipStyleHeader = source.tipStyleHeader;
			this.tipStyleRowConnector = source.tipStyleRowConnector;
			this.tipStyleScroll = source.tipStyleScroll;
			this.useExternalSummaryCalculator = source.useExternalSummaryCalculator;
			this.wrapHeaderText = source.wrapHeaderText;

			// Appearances are taken slot by slot. When the source has no holder array at all, the
			// else branch below clears every appearance this override has.
			if ( null != source.appearanceHolders )
			{
				// Runs over the source's slots by position and casts each index back to
				// OverrideAppearanceIndex. Slot 9 in the source therefore fills slot 9 (Cell)
				// here.
				for ( int i = 0; i < source.appearanceHolders.Length; i++ )
				{
					AppearanceHolder sourceHolder = source.appearanceHolders[i];

					// An appearance is copied only where the source has one, so unset appearances
					// keep resolving from the layout.
					if ( null != sourceHolder && sourceHolder.HasAppearance )
					{
						// Called for its side effect: it makes sure this override has a holder in
						// slot i, creating the array and the holder when needed and binding the
						// holder to the layout's appearances. Only then is there a holder to copy
						// into.
						this.GetAppearance( (OverrideAppearanceIndex)i );
						// This override's own holder takes its state from the source holder, so
						// the two overrides keep separate holder objects.
						this.appearanceHolders[i].InitializeFrom( sourceHolder );
					}
					else if ( null != this.appearanceHolders && null != this.appearanceHolders[i] )
						this.appearanceHolders[i].Reset( );
				}
			}
			else if ( null != this.appearanceHolders )
			{
				// The source has no appearances at all, so every holder this override has is
				// reset. The holders themselves stay in the array, subscribed as before.
				foreach ( AppearanceHolder holder in this.appearanceHolders )
				{
					if ( null != holder )
						holder.Reset( );
				}
			}

			// Raised once, after all fields and appearances are copied, whatever actually changed.
			this.NotifyPropChange( PropertyIds.Override );
		}

		/// <summary>
		/// Attaches the override to the layout after it was deserialized: its appearances take the layout's collection.
		/// </summary>
		internal void InitLayout( UltraGridLayout layout )
		{
			// Attaches the override to its layout. The deserialization constructor cannot do this
			// because no layout is available to it.
			this.layout = layout;

			// Holders that came from the stream have no appearance collection, so each is pointed
			// at the layout's Appearances. Null slots are skipped and left for GetAppearance to
			// create. With a null layout the field is cleared and the holders keep whatever
			// collection they had.
			if ( null != this.appearanceHolders && null != layout )
			{
				foreach ( AppearanceHolder holder in this.appearanceHolders )
				{
					if ( null != holder )
						holder.Collection = layout.Appearances;
				}
			}
		}

		/// <summary>
		/// The override's ActiveAppearancesEnabled setting; DefaultableBoolean.Default when it is not set.
		/// </summary>
		public DefaultableBoolean ActiveAppearancesEnabled
		{
			get { return this.activeAppearancesEnabled; }
			set
			{
				// Static object.Equals boxes both enum values and compares them, so assigning the
				// value already held returns without a notification. A new value is stored and
				// NotifyPropChange raised, and assigning DefaultableBoolean.Default makes the
				// setting unset again. Each setter below follows the same order: compare, then
				// store, then notify. The field is written before the notification, so listeners
				// read the new value.
				if ( !Equals( value, this.activeAppearancesEnabled ) )
				{
					this.activeAppearancesEnabled = value;
					this.NotifyPropChange( PropertyIds.ActiveAppearancesEnabled );
				}
			}
		}

		/// <summary>Whether the ActiveAppearancesEnabled setting is set.</summary>
		public bool ShouldSerializeActiveAppearancesEnabled( ) { return DefaultableBoolean.Default != this.activeAppearancesEnabled; }

		/// <summary>Clears the ActiveAppearancesEnabled setting.</summary>
		public void ResetActiveAppearancesEnabled( ) { this.activeAppearancesEnabled = DefaultableBoolean.Default; }

		/// <summary>
		/// The override's ActiveCellBorderThickness setting; -1 when it is not set.
		/// </summary>
		public int ActiveCellBorderThickness
		{
			get { return this.activeCellBorderThickness; }
			set
			{
				// No range check is made, so any int is stored. For example, 2 is stored and
				// notified, and -1 restores the unset marker that
				// ShouldSerializeActiveCellBorderThickness ignores. Other negative values are
				// stored and serialized as given.
				if ( !Equals( value, this.activeCellBorderThickness ) )
				{
					this.activeCellBorderThickness = value;
					this.NotifyPropChange( PropertyIds.ActiveCellBorderThickness );
				}
			}
		}

		/// <summary>Whether the ActiveCellBorderThickness setting is set.</summary>
		public bool ShouldSerializeActiveCellBorderThickness( ) { return -1 != this.activeCellBorderThickness; }

		/// <summary>Clears the ActiveCellBorderThickness setting.</summary>
		public void ResetActiveCellBorderThickness( ) { this.activeCellBorderThickness = -1; }

		/// <summary>
		/// The override's AddRowEditNotificationInterface setting; AddRowEditNotificationInterface.Default when it is not set.
		/// </summary>
		public AddRowEditNotificationInterface AddRowEditNotificationInterface
		{
			get { return this.addRowEditNotificationInterface; }
			set
			{
				// No Enum.IsDefined check is made here. Any value of the enum type is stored and
				// notified, defined member or not.
				if ( !Equals( value, this.addRowEditNotificationInterface ) )
				{
					this.addRowEditNotificationInterface = value;
					this.NotifyPropChange( PropertyIds.AddRowEditNotificationInterface );
				}
			}
		}

		/// <summary>Whether the AddRowEditNotificationInterface setting is set.</summary>
		public bool ShouldSerializeAddRowEditNotificationInterface( ) { return AddRowEditNotificationInterface.Default != this.addRowEditNotificationInterface; }

		/// <summary>Clears the AddRowEditNotificationInterface setting.</summary>
		public void ResetAddRowEditNotificationInterface( ) { this.addRowEditNotificationInterface = AddRowEditNotificationInterface.Default; }

		/// <summary>
		/// The override's AllowAddNew setting; AllowAddNew.Default when it is not set.
		/// </summary>
		public AllowAddNew AllowAddNew
		{
			get { return this.allowAddNew; }
			set
			{
				// Changing AllowAddNew from Default to another member stores it and raises
				// AllowAddNew. ShouldSerializeAllowAddNew then returns true, and GetObjectData
				// writes the entry.
				if ( !Equals( value, this.allowAddNew ) )
				{
					this.allowAddNew = value;
					this.NotifyPropChange( PropertyIds.AllowAddNew );
				}
			}
		}

		/// <summary>Whether the AllowAddNew setting is set.</summary>
		public bool ShouldSerializeAllowAddNew( ) { return AllowAddNew.Default != this.allowAddNew; }

		/// <summary>Clears the AllowAddNew setting.</summary>
		public void ResetAllowAddNew( ) { this.allowAddNew = AllowAddNew.Default; }

		/// <summary>
		/// The override's AllowColMoving setting; AllowColMoving.Default when it is not set.
		/// </summary>
		public AllowColMoving AllowColMoving
		{
			get { return this.allowColMoving; }
			set
			{
				// Assigning Default through this setter raises AllowColMoving when the value
				// differed. ResetAllowColMoving writes the same field directly and raises nothing.
				if ( !Equals( value, this.allowColMoving ) )
				{
					this.allowColMoving = value;
					this.NotifyPropChange( PropertyIds.AllowColMoving );
				}
			}
		}

		/// <summary>Whether the AllowColMoving setting is set.</summary>
		public bool ShouldSerializeAllowColMoving( ) { return AllowColMoving.Default != this.allowColMoving; }

		/// <summary>Clears the AllowColMoving setting.</summary>
		public void ResetAllowColMoving( ) { this.allowColMoving = AllowColMoving.Default; }

		/// <summary>
		/// The override's AllowColSizing setting; AllowColSizing.Default when it is not set.
		/// </summary>
		public AllowColSizing AllowColSizing
		{
			get { return this.allowColSizing; }
			set
			{
				// A value set here is copied to another override by InitializeFrom and cleared by
				// Reset together with all the other settings.
				if ( !Equals( value, this.allowColSizing ) )
				{
					this.allowColSizing = value;
					this.NotifyPropChange( PropertyIds.AllowColSizing );
				}
			}
		}

		/// <summary>Whether the AllowColSizing setting is set.</summary>
		public bool ShouldSerializeAllowColSizing( ) { return AllowColSizing.Default != this.allowColSizing; }

		/// <summary>Clears the AllowColSizing setting.</summary>
		public void ResetAllowColSizing( ) { this.allowColSizing = AllowColSizing.Default; }

		/// <summary>
		/// The override's AllowColSwapping setting; AllowColSwapping.Default when it is not set.
		/// </summary>
		public AllowColSwapping AllowColSwapping
		{
			get { return this.allowColSwapping; }
			set
			{
				// Reassigning the current member is a no-op, because the boxed values compare
				// equal.
				if ( !Equals( value, this.allowColSwapping ) )
				{
					this.allowColSwapping = value;
					this.NotifyPropChange( PropertyIds.AllowColSwapping );
				}
			}
		}

		/// <summary>Whether the AllowColSwapping setting is set.</summary>
		public bool ShouldSerializeAllowColSwapping( ) { return AllowColSwapping.Default != this.allowColSwapping; }

		/// <summary>Clears the AllowColSwapping setting.</summary>
		public void ResetAllowColSwapping( ) { this.allowColSwapping = AllowColSwapping.Default; }

		/// <summary>
		/// The override's AllowDelete setting; DefaultableBoolean.Default when it is not set.
		/// </summary>
		public DefaultableBoolean AllowDelete
		{
			get { return this.allowDelete; }
			set
			{
				// DefaultableBoolean has a Default member that means unset. Setting True or False
				// stores a real choice that is saved, and setting Default clears it.
				if ( !Equals( value, this.allowDelete ) )
				{
					this.allowDelete = value;
					this.NotifyPropChange( PropertyIds.AllowDelete );
				}
			}
		}

		/// <summary>Whether the AllowDelete setting is set.</summary>
		public bool ShouldSerializeAllowDelete( ) { return DefaultableBoolean.Default != this.allowDelete; }

		/// <summary>Clears the AllowDelete setting.</summary>
		public void ResetAllowDelete( ) { this.allowDelete = DefaultableBoolean.Default; }

		/// <summary>
		/// The override's AllowEditingBandHeaders setting; AllowHeaderEditing.Default when it is not set.
		/// </summary>
		public AllowHeaderEditing AllowEditingBandHeaders
		{
			get { return this.allowEditingBandHeaders; }
			set
			{
				// The three AllowEditing settings share the AllowHeaderEditing enum but keep
				// separate fields, entry names and notification ids. Band headers are stored here.
				if ( !Equals( value, this.allowEditingBandHeaders ) )
				{
					this.allowEditingBandHeaders = value;
					this.NotifyPropChange( PropertyIds.AllowEditingBandHeaders );
				}
			}
		}

		/// <summary>Whether the AllowEditingBandHeaders setting is set.</summary>
		public bool ShouldSerializeAllowEditingBandHeaders( ) { return AllowHeaderEditing.Default != this.allowEditingBandHeaders; }

		/// <summary>Clears the AllowEditingBandHeaders setting.</summary>
		public void ResetAllowEditingBandHeaders( ) { this.allowEditingBandHeaders = AllowHeaderEditing.Default; }

		/// <summary>
		/// The override's AllowEditingColumnHeaders setting; AllowHeaderEditing.Default when it is not set.
		/// </summary>
		public AllowHeaderEditing AllowEditingColumnHeaders
		{
			get { return this.allowEditingColumnHeaders; }
			set
			{
				// Column header editing, with its own field and
				// PropertyIds.AllowEditingColumnHeaders notification.
				if ( !Equals( value, this.allowEditingColumnHeaders ) )
				{
					this.allowEditingColumnHeaders = value;
					this.NotifyPropChange( PropertyIds.AllowEditingColumnHeaders );
				}
			}
		}

		/// <summary>Whether the AllowEditingColumnHeaders setting is set.</summary>
		public bool ShouldSerializeAllowEditingColumnHeaders( ) { return AllowHeaderEditing.Default != this.allowEditingColumnHeaders; }

		/// <summary>Clears the AllowEditingColumnHeaders setting.</summary>
		public void ResetAllowEditingColumnHeaders( ) { this.allowEditingColumnHeaders = AllowHeaderEditing.Default; }

		/// <summary>
		/// The override's AllowEditingGroupHeaders setting; AllowHeaderEditing.Default when it is not set.
		/// </summary>
		public AllowHeaderEditing AllowEditingGroupHeaders
		{
			get { return this.allowEditingGroupHeaders; }
			set
			{
				// Group header editing, with its own field and
				// PropertyIds.AllowEditingGroupHeaders notification.
				if ( !Equals( value, this.allowEditingGroupHeaders ) )
				{
					this.allowEditingGroupHeaders = value;
					this.NotifyPropChange( PropertyIds.AllowEditingGroupHeaders );
				}
			}
		}

		/// <summary>Whether the AllowEditingGroupHeaders setting is set.</summary>
		public bool ShouldSerializeAllowEditingGroupHeaders( ) { return AllowHeaderEditing.Default != this.allowEditingGroupHeaders; }

		/// <summary>Clears the AllowEditingGroupHeaders setting.</summary>
		public void ResetAllowEditingGroupHeaders( ) { this.allowEditingGroupHeaders = AllowHeaderEditing.Default; }

		/// <summary>
		/// The override's AllowGroupBy setting; DefaultableBoolean.Default when it is not set.
		/// </summary>
		public DefaultableBoolean AllowGroupBy
		{
			get { return this.allowGroupBy; }
			set
			{
				// Moving between True and False raises a notification on each change. Moving to
				// Default also notifies and removes the entry from the next GetObjectData.
				if ( !Equals( value, this.allowGroupBy ) )
				{
					this.allowGroupBy = value;
					this.NotifyPropChange( PropertyIds.AllowGroupBy );
				}
			}
		}

		/// <summary>Whether the AllowGroupBy setting is set.</summary>
		public bool ShouldSerializeAllowGroupBy( ) { return DefaultableBoolean.Default != this.allowGroupBy; }

		/// <summary>Clears the AllowGroupBy setting.</summary>
		public void ResetAllowGroupBy( ) { this.allowGroupBy = DefaultableBoolean.Default; }

		/// <summary>
		/// The override's AllowGroupCollapsing setting; DefaultableBoolean.Default when it is not set.
		/// </summary>
		public DefaultableBoolean AllowGroupCollapsing
		{
			get { return this.allowGroupCollapsing; }
			set
			{
				// Stored and notified only when the value differs from the current one.
				if ( !Equals( value, this.allowGroupCollapsing ) )
				{
					this.allowGroupCollapsing = value;
					this.NotifyPropChange( PropertyIds.AllowGroupCollapsing );
				}
			}
		}

		/// <summary>Whether the AllowGroupCollapsing setting is set.</summary>
		public bool ShouldSerializeAllowGroupCollapsing( ) { return DefaultableBoolean.Default != this.allowGroupCollapsing; }

		/// <summary>Clears the AllowGroupCollapsing setting.</summary>
		public void ResetAllowGroupCollapsing( ) { this.allowGroupCollapsing = DefaultableBoolean.Default; }

		/// <summary>
		/// The override's AllowGroupMoving setting; AllowGroupMoving.Default when it is not set.
		/// </summary>
		public AllowGroupMoving AllowGroupMoving
		{
			get { return this.allowGroupMoving; }
			set
			{
				// AllowGroupMoving.Default is the unset marker, and any other member is written
				// when serialized.
				if ( !Equals( value, this.allowGroupMoving ) )
				{
					this.allowGroupMoving = value;
					this.NotifyPropChange( PropertyIds.AllowGroupMoving );
				}
			}
		}

		/// <summary>Whether the AllowGroupMoving setting is set.</summary>
		public bool ShouldSerializeAllowGroupMoving( ) { return AllowGroupMoving.Default != this.allowGroupMoving; }

		/// <summary>Clears the AllowGroupMoving setting.</summary>
		public void ResetAllowGroupMoving( ) { this.allowGroupMoving = AllowGroupMoving.Default; }

		/// <summary>
		/// The override's AllowGroupSwapping setting; AllowGroupSwapping.Default when it is not set.
		/// </summary>
		public AllowGroupSwapping AllowGroupSwapping
		{
			get { return this.allowGroupSwapping; }
			set
			{
				// AllowGroupSwapping.Default is the unset marker, and any other member is written
				// when serialized.
				if ( !Equals( value, this.allowGroupSwapping ) )
				{
					this.allowGroupSwapping = value;
					this.NotifyPropChange( PropertyIds.AllowGroupSwapping );
				}
			}
		}

		/// <summary>Whether the AllowGroupSwapping setting is set.</summary>
		public bool ShouldSerializeAllowGroupSwapping( ) { return AllowGroupSwapping.Default != this.allowGroupSwapping; }

		/// <summary>Clears the AllowGroupSwapping setting.</summary>
		public void ResetAllowGroupSwapping( ) { this.allowGroupSwapping = AllowGroupSwapping.Default; }

		/// <summary>
		/// The override's AllowMultiCellOperations setting; AllowMultiCellOperation.Default when it is not set.
		/// </summary>
		public AllowMultiCellOperation AllowMultiCellOperations
		{
			get { return this.allowMultiCellOperations; }
			set
			{
				// The property name is plural while its enum type, AllowMultiCellOperation, is
				// singular. Serialization uses the property name AllowMultiCellOperations.
				if ( !Equals( value, this.allowMultiCellOperations ) )
				{
					this.allowMultiCellOperations = value;
					this.NotifyPropChange( PropertyIds.AllowMultiCellOperations );
				}
			}
		}

		/// <summary>Whether the AllowMultiCellOperations setting is set.</summary>
		public bool ShouldSerializeAllowMultiCellOperations( ) { return AllowMultiCellOperation.Default != this.allowMultiCellOperations; }

		/// <summary>Clears the AllowMultiCellOperations setting.</summary>
		public void ResetAllowMultiCellOperations( ) { this.allowMultiCellOperations = AllowMultiCellOperation.Default; }

		/// <summary>
		/// The override's AllowRowFiltering setting; DefaultableBoolean.Default when it is not set.
		/// </summary>
		public DefaultableBoolean AllowRowFiltering
		{
			get { return this.allowRowFiltering; }
			set
			{
				// A DefaultableBoolean setting like AllowDelete, serialized under
				// AllowRowFiltering.
				if ( !Equals( value, this.allowRowFiltering ) )
				{
					this.allowRowFiltering = value;
					this.NotifyPropChange( PropertyIds.AllowRowFiltering );
				}
			}
		}

		/// <summary>Whether the AllowRowFiltering setting is set.</summary>
		public bool ShouldSerializeAllowRowFiltering( ) { return DefaultableBoolean.Default != this.allowRowFiltering; }

		/// <summary>Clears the AllowRowFiltering setting.</summary>
		public void ResetAllowRowFiltering( ) { this.allowRowFiltering = DefaultableBoolean.Default; }

		/// <summary>
		/// The override's AllowRowLayoutCellSizing setting; RowLayoutSizing.Both when it is not set.
		/// </summary>
		public RowLayoutSizing AllowRowLayoutCellSizing
		{
			get { return this.allowRowLayoutCellSizing; }
			set
			{
				// The unset marker here is RowLayoutSizing.Both. Assigning Both to a new override
				// raises nothing, because the field already holds Both.
				if ( !Equals( value, this.allowRowLayoutCellSizing ) )
				{
					this.allowRowLayoutCellSizing = value;
					this.NotifyPropChange( PropertyIds.AllowRowLayoutCellSizing );
				}
			}
		}

		/// <summary>Whether the AllowRowLayoutCellSizing setting is set.</summary>
		public bool ShouldSerializeAllowRowLayoutCellSizing( ) { return RowLayoutSizing.Both != this.allowRowLayoutCellSizing; }

		/// <summary>Clears the AllowRowLayoutCellSizing setting.</summary>
		public void ResetAllowRowLayoutCellSizing( ) { this.allowRowLayoutCellSizing = RowLayoutSizing.Both; }

		/// <summary>
		/// The override's AllowRowLayoutCellSpanSizing setting; GridBagLayoutAllowSpanSizing.Default when it is not set.
		/// </summary>
		public GridBagLayoutAllowSpanSizing AllowRowLayoutCellSpanSizing
		{
			get { return this.allowRowLayoutCellSpanSizing; }
			set
			{
				// GridBagLayoutAllowSpanSizing comes from the Infragistics.Win.Layout namespace
				// imported above. Its Default member is this setting's unset marker.
				if ( !Equals( value, this.allowRowLayoutCellSpanSizing ) )
				{
					this.allowRowLayoutCellSpanSizing = value;
					this.NotifyPropChange( PropertyIds.AllowRowLayoutCellSpanSizing );
				}
			}
		}

		/// <summary>Whether the AllowRowLayoutCellSpanSizing setting is set.</summary>
		public bool ShouldSerializeAllowRowLayoutCellSpanSizing( ) { return GridBagLayoutAllowSpanSizing.Default != this.allowRowLayoutCellSpanSizing; }

		/// <summary>Clears the AllowRowLayoutCellSpanSizing setting.</summary>
		public void ResetAllowRowLayoutCellSpanSizing( ) { this.allowRowLayoutCellSpanSizing = GridBagLayoutAllowSpanSizing.Default; }

		/// <summary>
		/// The override's AllowRowLayoutColMoving setting; GridBagLayoutAllowMoving.Default when it is not set.
		/// </summary>
		public GridBagLayoutAllowMoving AllowRowLayoutColMoving
		{
			get { return this.allowRowLayoutColMoving; }
			set
			{
				// Uses the GridBagLayoutAllowMoving enum, whose Default member means unset.
				if ( !Equals( value, this.allowRowLayoutColMoving ) )
				{
					this.allowRowLayoutColMoving = value;
					this.NotifyPropChange( PropertyIds.AllowRowLayoutColMoving );
				}
			}
		}

		/// <summary>Whether the AllowRowLayoutColMoving setting is set.</summary>
		public bool ShouldSerializeAllowRowLayoutColMoving( ) { return GridBagLayoutAllowMoving.Default != this.allowRowLayoutColMoving; }

		/// <summary>Clears the AllowRowLayoutColMoving setting.</summary>
		public void ResetAllowRowLayoutColMoving( ) { this.allowRowLayoutColMoving = GridBagLayoutAllowMoving.Default; }

		/// <summary>
		/// The override's AllowRowLayoutLabelSizing setting; RowLayoutSizing.Both when it is not set.
		/// </summary>
		public RowLayoutSizing AllowRowLayoutLabelSizing
		{
			get { return this.allowRowLayoutLabelSizing; }
			set
			{
				// Like AllowRowLayoutCellSizing, this treats RowLayoutSizing.Both as unset, so
				// assigning Both saves nothing.
				if ( !Equals( value, this.allowRowLayoutLabelSizing ) )
				{
					this.allowRowLayoutLabelSizing = value;
					this.NotifyPropChange( PropertyIds.AllowRowLayoutLabelSizing );
				}
			}
		}

		/// <summary>Whether the AllowRowLayoutLabelSizing setting is set.</summary>
		public bool ShouldSerializeAllowRowLayoutLabelSizing( ) { return RowLayoutSizing.Both != this.allowRowLayoutLabelSizing; }

		/// <summary>Clears the AllowRowLayoutLabelSizing setting.</summary>
		public void ResetAllowRowLayoutLabelSizing( ) { this.allowRowLayoutLabelSizing = RowLayoutSizing.Both; }

		/// <summary>
		/// The override's AllowRowLayoutLabelSpanSizing setting; GridBagLayoutAllowSpanSizing.Default when it is not set.
		/// </summary>
		public GridBagLayoutAllowSpanSizing AllowRowLayoutLabelSpanSizing
		{
			get { return this.allowRowLayoutLabelSpanSizing; }
			set
			{
				// Label span sizing is kept apart from cell span sizing, though both use
				// GridBagLayoutAllowSpanSizing.
				if ( !Equals( value, this.allowRowLayoutLabelSpanSizing ) )
				{
					this.allowRowLayoutLabelSpanSizing = value;
					this.NotifyPropChange( PropertyIds.AllowRowLayoutLabelSpanSizing );
				}
			}
		}

		/// <summary>Whether the AllowRowLayoutLabelSpanSizing setting is set.</summary>
		public bool ShouldSerializeAllowRowLayoutLabelSpanSizing( ) { return GridBagLayoutAllowSpanSizing.Default != this.allowRowLayoutLabelSpanSizing; }

		/// <summary>Clears the AllowRowLayoutLabelSpanSizing setting.</summary>
		public void ResetAllowRowLayoutLabelSpanSizing( ) { this.allowRowLayoutLabelSpanSizing = GridBagLayoutAllowSpanSizing.Default; }

		/// <summary>
		/// The override's AllowRowSummaries setting; AllowRowSummaries.Default when it is not set.
		/// </summary>
		public AllowRowSummaries AllowRowSummaries
		{
			get { return this.allowRowSummaries; }
			set
			{
				// AllowRowSummaries.Default is the unset marker.
				if ( !Equals( value, this.allowRowSummaries ) )
				{
					this.allowRowSummaries = value;
					this.NotifyPropChange( PropertyIds.AllowRowSummaries );
				}
			}
		}

		/// <summary>Whether the AllowRowSummaries setting is set.</summary>
		public bool ShouldSerializeAllowRowSummaries( ) { return AllowRowSummaries.Default != this.allowRowSummaries; }

		/// <summary>Clears the AllowRowSummaries setting.</summary>
		public void ResetAllowRowSummaries( ) { this.allowRowSummaries = AllowRowSummaries.Default; }

		/// <summary>
		/// The override's AllowUpdate setting; DefaultableBoolean.Default when it is not set.
		/// </summary>
		public DefaultableBoolean AllowUpdate
		{
			get { return this.allowUpdate; }
			set
			{
				// Stored and notified only on a real change; DefaultableBoolean.Default clears it.
				if ( !Equals( value, this.allowUpdate ) )
				{
					this.allowUpdate = value;
					this.NotifyPropChange( PropertyIds.AllowUpdate );
				}
			}
		}

		/// <summary>Whether the AllowUpdate setting is set.</summary>
		public bool ShouldSerializeAllowUpdate( ) { return DefaultableBoolean.Default != this.allowUpdate; }

		/// <summary>Clears the AllowUpdate setting.</summary>
		public void ResetAllowUpdate( ) { this.allowUpdate = DefaultableBoolean.Default; }

		/// <summary>
		/// The override's AutoEditMode setting; DefaultableBoolean.Default when it is not set.
		/// </summary>
		public DefaultableBoolean AutoEditMode
		{
			get { return this.autoEditMode; }
			set
			{
				// A DefaultableBoolean; setting Default after True raises AutoEditMode once and
				// leaves nothing to serialize.
				if ( !Equals( value, this.autoEditMode ) )
				{
					this.autoEditMode = value;
					this.NotifyPropChange( PropertyIds.AutoEditMode );
				}
			}
		}

		/// <summary>Whether the AutoEditMode setting is set.</summary>
		public bool ShouldSerializeAutoEditMode( ) { return DefaultableBoolean.Default != this.autoEditMode; }

		/// <summary>Clears the AutoEditMode setting.</summary>
		public void ResetAutoEditMode( ) { this.autoEditMode = DefaultableBoolean.Default; }

		/// <summary>
		/// The override's AutoResizeColumnWidthOptions setting; AutoResizeColumnWidthOptions.Default when it is not set.
		/// </summary>
		public AutoResizeColumnWidthOptions AutoResizeColumnWidthOptions
		{
			get { return this.autoResizeColumnWidthOptions; }
			set
			{
				// AutoResizeColumnWidthOptions.Default is the unset marker. The enum value is
				// compared as a whole, so assigning an equal combination raises nothing.
				if ( !Equals( value, this.autoResizeColumnWidthOptions ) )
				{
					this.autoResizeColumnWidthOptions = value;
					this.NotifyPropChange( PropertyIds.AutoResizeColumnWidthOptions );
				}
			}
		}

		/// <summary>Whether the AutoResizeColumnWidthOptions setting is set.</summary>
		public bool ShouldSerializeAutoResizeColumnWidthOptions( ) { return AutoResizeColumnWidthOptions.Default != this.autoResizeColumnWidthOptions; }

		/// <summary>Clears the AutoResizeColumnWidthOptions setting.</summary>
		public void ResetAutoResizeColumnWidthOptions( ) { this.autoResizeColumnWidthOptions = AutoResizeColumnWidthOptions.Default; }

		/// <summary>
		/// The override's BorderStyleCardArea setting; UIElementBorderStyle.Default when it is not set.
		/// </summary>
		public UIElementBorderStyle BorderStyleCardArea
		{
			get { return this.borderStyleCardArea; }
			set
			{
				// The fourteen BorderStyle settings each hold a UIElementBorderStyle with Default
				// as the unset marker. Each keeps its own field, entry name and notification id.
				// This one is for the card area.
				if ( !Equals( value, this.borderStyleCardArea ) )
				{
					this.borderStyleCardArea = value;
					this.NotifyPropChange( PropertyIds.BorderStyleCardArea );
				}
			}
		}

		/// <summary>Whether the BorderStyleCardArea setting is set.</summary>
		public bool ShouldSerializeBorderStyleCardArea( ) { return UIElementBorderStyle.Default != this.borderStyleCardArea; }

		/// <summary>Clears the BorderStyleCardArea setting.</summary>
		public void ResetBorderStyleCardArea( ) { this.borderStyleCardArea = UIElementBorderStyle.Default; }

		/// <summary>
		/// The override's BorderStyleCell setting; UIElementBorderStyle.Default when it is not set.
		/// </summary>
		public UIElementBorderStyle BorderStyleCell
		{
			get { return this.borderStyleCell; }
			set
			{
				// Border style for cells; any member other than Default is serialized.
				if ( !Equals( value, this.borderStyleCell ) )
				{
					this.borderStyleCell = value;
					this.NotifyPropChange( PropertyIds.BorderStyleCell );
				}
			}
		}

		/// <summary>Whether the BorderStyleCell setting is set.</summary>
		public bool ShouldSerializeBorderStyleCell( ) { return UIElementBorderStyle.Default != this.borderStyleCell; }

		/// <summary>Clears the BorderStyleCell setting.</summary>
		public void ResetBorderStyleCell( ) { this.borderStyleCell = UIElementBorderStyle.Default; }

		/// <summary>
		/// The override's BorderStyleEmptyMessageRow setting; UIElementBorderStyle.Default when it is not set.
		/// </summary>
		public UIElementBorderStyle BorderStyleEmptyMessageRow
		{
			get { return this.borderStyleEmptyMessageRow; }
			set
			{
				// Border style for the empty message row; stored and notified only on a change.
				if ( !Equals( value, this.borderStyleEmptyMessageRow ) )
				{
					this.borderStyleEmptyMessageRow = value;
					this.NotifyPropChange( PropertyIds.BorderStyleEmptyMessageRow );
				}
			}
		}

		/// <summary>Whether the BorderStyleEmptyMessageRow setting is set.</summary>
		public bool ShouldSerializeBorderStyleEmptyMessageRow( ) { return UIElementBorderStyle.Default != this.borderStyleEmptyMessageRow; }

		/// <summary>Clears the BorderStyleEmptyMessageRow setting.</summary>
		public void ResetBorderStyleEmptyMessageRow( ) { this.borderStyleEmptyMessageRow = UIElementBorderStyle.Default; }

		/// <summary>
		/// The override's BorderStyleFilterCell setting; UIElementBorderStyle.Default when it is not set.
		/// </summary>
		public UIElementBorderStyle BorderStyleFilterCell
		{
			get { return this.borderStyleFilterCell; }
			set
			{
				// Border style for filter cells.
				if ( !Equals( value, this.borderStyleFilterCell ) )
				{
					this.borderStyleFilterCell = value;
					this.NotifyPropChange( PropertyIds.BorderStyleFilterCell );
				}
			}
		}

		/// <summary>Whether the BorderStyleFilterCell setting is set.</summary>
		public bool ShouldSerializeBorderStyleFilterCell( ) { return UIElementBorderStyle.Default != this.borderStyleFilterCell; }

		/// <summary>Clears the BorderStyleFilterCell setting.</summary>
		public void ResetBorderStyleFilterCell( ) { this.borderStyleFilterCell = UIElementBorderStyle.Default; }

		/// <summary>
		/// The override's BorderStyleFilterOperator setting; UIElementBorderStyle.Default when it is not set.
		/// </summary>
		public UIElementBorderStyle BorderStyleFilterOperator
		{
			get { return this.borderStyleFilterOperator; }
			set
			{
				// Border style for the filter operator.
				if ( !Equals( value, this.borderStyleFilterOperator ) )
				{
					this.borderStyleFilterOperator = value;
					this.NotifyPropChange( PropertyIds.BorderStyleFilterOperator );
				}
			}
		}

		/// <summary>Whether the BorderStyleFilterOperator setting is set.</summary>
		public bool ShouldSerializeBorderStyleFilterOperator( ) { return UIElementBorderStyle.Default != this.borderStyleFilterOperator; }

		/// <summary>Clears the BorderStyleFilterOperator setting.</summary>
		public void ResetBorderStyleFilterOperator( ) { this.borderStyleFilterOperator = UIElementBorderStyle.Default; }

		/// <summary>
		/// The override's BorderStyleFilterRow setting; UIElementBorderStyle.Default when it is not set.
		/// </summary>
		public UIElementBorderStyle BorderStyleFilterRow
		{
			get { return this.borderStyleFilterRow; }
			set
			{
				// Border style for the filter row.
				if ( !Equals( value, this.borderStyleFilterRow ) )
				{
					this.borderStyleFilterRow = value;
					this.NotifyPropChange( PropertyIds.BorderStyleFilterRow );
				}
			}
		}

		/// <summary>Whether the BorderStyleFilterRow setting is set.</summary>
		public bool ShouldSerializeBorderStyleFilterRow( ) { return UIElementBorderStyle.Default != this.borderStyleFilterRow; }

		/// <summary>Clears the BorderStyleFilterRow setting.</summary>
		public void ResetBorderStyleFilterRow( ) { this.borderStyleFilterRow = UIElementBorderStyle.Default; }

		/// <summary>
		/// The override's BorderStyleHeader setting; UIElementBorderStyle.Default when it is not set.
		/// </summary>
		public UIElementBorderStyle BorderStyleHeader
		{
			get { return this.borderStyleHeader; }
			set
			{
				// Border style for headers.
				if ( !Equals( value, this.borderStyleHeader ) )
				{
					this.borderStyleHeader = value;
					this.NotifyPropChange( PropertyIds.BorderStyleHeader );
				}
			}
		}

		/// <summary>Whether the BorderStyleHeader setting is set.</summary>
		public bool ShouldSerializeBorderStyleHeader( ) { return UIElementBorderStyle.Default != this.borderStyleHeader; }

		/// <summary>Clears the BorderStyleHeader setting.</summary>
		public void ResetBorderStyleHeader( ) { this.borderStyleHeader = UIElementBorderStyle.Default; }

		/// <summary>
		/// The override's BorderStyleRow setting; UIElementBorderStyle.Default when it is not set.
		/// </summary>
		public UIElementBorderStyle BorderStyleRow
		{
			get { return this.borderStyleRow; }
			set
			{
				// Border style for rows.
				if ( !Equals( value, this.borderStyleRow ) )
				{
					this.borderStyleRow = value;
					this.NotifyPropChange( PropertyIds.BorderStyleRow );
				}
			}
		}

		/// <summary>Whether the BorderStyleRow setting is set.</summary>
		public bool ShouldSerializeBorderStyleRow( ) { return UIElementBorderStyle.Default != this.borderStyleRow; }

		/// <summary>Clears the BorderStyleRow setting.</summary>
		public void ResetBorderStyleRow( ) { this.borderStyleRow = UIElementBorderStyle.Default; }

		/// <summary>
		/// The override's BorderStyleRowSelector setting; UIElementBorderStyle.Default when it is not set.
		/// </summary>
		public UIElementBorderStyle BorderStyleRowSelector
		{
			get { return this.borderStyleRowSelector; }
			set
			{
				// Border style for row selectors.
				if ( !Equals( value, this.borderStyleRowSelector ) )
				{
					this.borderStyleRowSelector = value;
					this.NotifyPropChange( PropertyIds.BorderStyleRowSelector );
				}
			}
		}

		/// <summary>Whether the BorderStyleRowSelector setting is set.</summary>
		public bool ShouldSerializeBorderStyleRowSelector( ) { return UIElementBorderStyle.Default != this.borderStyleRowSelector; }

		/// <summary>Clears the BorderStyleRowSelector setting.</summary>
		public void ResetBorderStyleRowSelector( ) { this.borderStyleRowSelector = UIElementBorderStyle.Default; }

		/// <summary>
		/// The override's BorderStyleSpecialRowSeparator setting; UIElementBorderStyle.Default when it is not set.
		/// </summary>
		public UIElementBorderStyle BorderStyleSpecialRowSeparator
		{
			get { return this.borderStyleSpecialRowSeparator; }
			set
			{
				// Border style for the special row separator.
				if ( !Equals( value, this.borderStyleSpecialRowSeparator ) )
				{
					this.borderStyleSpecialRowSeparator = value;
					this.NotifyPropChange( PropertyIds.BorderStyleSpecialRowSeparator );
				}
			}
		}

		/// <summary>Whether the BorderStyleSpecialRowSeparator setting is set.</summary>
		public bool ShouldSerializeBorderStyleSpecialRowSeparator( ) { return UIElementBorderStyle.Default != this.borderStyleSpecialRowSeparator; }

		/// <summary>Clears the BorderStyleSpecialRowSeparator setting.</summary>
		public void ResetBorderStyleSpecialRowSeparator( ) { this.borderStyleSpecialRowSeparator = UIElementBorderStyle.Default; }

		/// <summary>
		/// The override's BorderStyleSummaryFooter setting; UIElementBorderStyle.Default when it is not set.
		/// </summary>
		public UIElementBorderStyle BorderStyleSummaryFooter
		{
			get { return this.borderStyleSummaryFooter; }
			set
			{
				// Border style for the summary footer.
				if ( !Equals( value, this.borderStyleSummaryFooter ) )
				{
					this.borderStyleSummaryFooter = value;
					this.NotifyPropChange( PropertyIds.BorderStyleSummaryFooter );
				}
			}
		}

		/// <summary>Whether the BorderStyleSummaryFooter setting is set.</summary>
		public bool ShouldSerializeBorderStyleSummaryFooter( ) { return UIElementBorderStyle.Default != this.borderStyleSummaryFooter; }

		/// <summary>Clears the BorderStyleSummaryFooter setting.</summary>
		public void ResetBorderStyleSummaryFooter( ) { this.borderStyleSummaryFooter = UIElementBorderStyle.Default; }

		/// <summary>
		/// The override's BorderStyleSummaryFooterCaption setting; UIElementBorderStyle.Default when it is not set.
		/// </summary>
		public UIElementBorderStyle BorderStyleSummaryFooterCaption
		{
			get { return this.borderStyleSummaryFooterCaption; }
			set
			{
				// Border style for the summary footer caption.
				if ( !Equals( value, this.borderStyleSummaryFooterCaption ) )
				{
					this.borderStyleSummaryFooterCaption = value;
					this.NotifyPropChange( PropertyIds.BorderStyleSummaryFooterCaption );
				}
			}
		}

		/// <summary>Whether the BorderStyleSummaryFooterCaption setting is set.</summary>
		public bool ShouldSerializeBorderStyleSummaryFooterCaption( ) { return UIElementBorderStyle.Default != this.borderStyleSummaryFooterCaption; }

		/// <summary>Clears the BorderStyleSummaryFooterCaption setting.</summary>
		public void ResetBorderStyleSummaryFooterCaption( ) { this.borderStyleSummaryFooterCaption = UIElementBorderStyle.Default; }

		/// <summary>
		/// The override's BorderStyleSummaryValue setting; UIElementBorderStyle.Default when it is not set.
		/// </summary>
		public UIElementBorderStyle BorderStyleSummaryValue
		{
			get { return this.borderStyleSummaryValue; }
			set
			{
				// Border style for summary values.
				if ( !Equals( value, this.borderStyleSummaryValue ) )
				{
					this.borderStyleSummaryValue = value;
					this.NotifyPropChange( PropertyIds.BorderStyleSummaryValue );
				}
			}
		}

		/// <summary>Whether the BorderStyleSummaryValue setting is set.</summary>
		public bool ShouldSerializeBorderStyleSummaryValue( ) { return UIElementBorderStyle.Default != this.borderStyleSummaryValue; }

		/// <summary>Clears the BorderStyleSummaryValue setting.</summary>
		public void ResetBorderStyleSummaryValue( ) { this.borderStyleSummaryValue = UIElementBorderStyle.Default; }

		/// <summary>
		/// The override's BorderStyleTemplateAddRow setting; UIElementBorderStyle.Default when it is not set.
		/// </summary>
		public UIElementBorderStyle BorderStyleTemplateAddRow
		{
			get { return this.borderStyleTemplateAddRow; }
			set
			{
				// Border style for the template add row; the last of the border style group.
				if ( !Equals( value, this.borderStyleTemplateAddRow ) )
				{
					this.borderStyleTemplateAddRow = value;
					this.NotifyPropChange( PropertyIds.BorderStyleTemplateAddRow );
				}
			}
		}

		/// <summary>Whether the BorderStyleTemplateAddRow setting is set.</summary>
		public bool ShouldSerializeBorderStyleTemplateAddRow( ) { return UIElementBorderStyle.Default != this.borderStyleTemplateAddRow; }

		/// <summary>Clears the BorderStyleTemplateAddRow setting.</summary>
		public void ResetBorderStyleTemplateAddRow( ) { this.borderStyleTemplateAddRow = UIElementBorderStyle.Default; }

		/// <summary>
		/// The override's ButtonStyle setting; UIElementButtonStyle.Default when it is not set.
		/// </summary>
		public UIElementButtonStyle ButtonStyle
		{
			get { return this.buttonStyle; }
			set
			{
				// UIElementButtonStyle.Default is the unset marker; any other member is saved.
				if ( !Equals( value, this.buttonStyle ) )
				{
					this.buttonStyle = value;
					this.NotifyPropChange( PropertyIds.ButtonStyle );
				}
			}
		}

		/// <summary>Whether the ButtonStyle setting is set.</summary>
		public bool ShouldSerializeButtonStyle( ) { return UIElementButtonStyle.Default != this.buttonStyle; }

		/// <summary>Clears the ButtonStyle setting.</summary>
		public void ResetButtonStyle( ) { this.buttonStyle = UIElementButtonStyle.Default; }

		/// <summary>
		/// The override's CardSpacing setting; -1 when it is not set.
		/// </summary>
		public int CardSpacing
		{
			get { return this.cardSpacing; }
			set
			{
				// -1 means unset. Setting 0 stores a real spacing of zero that is serialized, and
				// setting -1 again clears it.
				if ( !Equals( value, this.cardSpacing ) )
				{
					this.cardSpacing = value;
					this.NotifyPropChange( PropertyIds.CardSpacing );
				}
			}
		}

		/// <summary>Whether the CardSpacing setting is set.</summary>
		public bool ShouldSerializeCardSpacing( ) { return -1 != this.cardSpacing; }

		/// <summary>Clears the CardSpacing setting.</summary>
		public void ResetCardSpacing( ) { this.cardSpacing = -1; }

		/// <summary>
		/// The override's CellClickAction setting; CellClickAction.Default when it is not set.
		/// </summary>
		public CellClickAction CellClickAction
		{
			get { return this.cellClickAction; }
			set
			{
				// CellClickAction.Default is the unset marker.
				if ( !Equals( value, this.cellClickAction ) )
				{
					this.cellClickAction = value;
					this.NotifyPropChange( PropertyIds.CellClickAction );
				}
			}
		}

		/// <summary>Whether the CellClickAction setting is set.</summary>
		public bool ShouldSerializeCellClickAction( ) { return CellClickAction.Default != this.cellClickAction; }

		/// <summary>Clears the CellClickAction setting.</summary>
		public void ResetCellClickAction( ) { this.cellClickAction = CellClickAction.Default; }

		/// <summary>
		/// The override's CellMultiLine setting; DefaultableBoolean.Default when it is not set.
		/// </summary>
		public DefaultableBoolean CellMultiLine
		{
			get { return this.cellMultiLine; }
			set
			{
				// A DefaultableBoolean; True and False are saved, and Default is not.
				if ( !Equals( value, this.cellMultiLine ) )
				{
					this.cellMultiLine = value;
					this.NotifyPropChange( PropertyIds.CellMultiLine );
				}
			}
		}

		/// <summary>Whether the CellMultiLine setting is set.</summary>
		public bool ShouldSerializeCellMultiLine( ) { return DefaultableBoolean.Default != this.cellMultiLine; }

		/// <summary>Clears the CellMultiLine setting.</summary>
		public void ResetCellMultiLine( ) { this.cellMultiLine = DefaultableBoolean.Default; }

		/// <summary>
		/// The override's CellPadding setting; -1 when it is not set.
		/// </summary>
		public int CellPadding
		{
			get { return this.cellPadding; }
			set
			{
				// -1 means unset. Setting 3 stores 3 and raises CellPadding, and setting 3 again
				// raises nothing.
				if ( !Equals( value, this.cellPadding ) )
				{
					this.cellPadding = value;
					this.NotifyPropChange( PropertyIds.CellPadding );
				}
			}
		}

		/// <summary>Whether the CellPadding setting is set.</summary>
		public bool ShouldSerializeCellPadding( ) { return -1 != this.cellPadding; }

		/// <summary>Clears the CellPadding setting.</summary>
		public void ResetCellPadding( ) { this.cellPadding = -1; }

		/// <summary>
		/// The override's CellSpacing setting; -1 when it is not set.
		/// </summary>
		public int CellSpacing
		{
			get { return this.cellSpacing; }
			set
			{
				// -1 means unset, so 0 is a real spacing. No range check is made.
				if ( !Equals( value, this.cellSpacing ) )
				{
					this.cellSpacing = value;
					this.NotifyPropChange( PropertyIds.CellSpacing );
				}
			}
		}

		/// <summary>Whether the CellSpacing setting is set.</summary>
		public bool ShouldSerializeCellSpacing( ) { return -1 != this.cellSpacing; }

		/// <summary>Clears the CellSpacing setting.</summary>
		public void ResetCellSpacing( ) { this.cellSpacing = -1; }

		/// <summary>
		/// The override's ColumnAutoSizeMode setting; ColumnAutoSizeMode.Default when it is not set.
		/// </summary>
		public ColumnAutoSizeMode ColumnAutoSizeMode
		{
			get { return this.columnAutoSizeMode; }
			set
			{
				// ColumnAutoSizeMode.Default is the unset marker.
				if ( !Equals( value, this.columnAutoSizeMode ) )
				{
					this.columnAutoSizeMode = value;
					this.NotifyPropChange( PropertyIds.ColumnAutoSizeMode );
				}
			}
		}

		/// <summary>Whether the ColumnAutoSizeMode setting is set.</summary>
		public bool ShouldSerializeColumnAutoSizeMode( ) { return ColumnAutoSizeMode.Default != this.columnAutoSizeMode; }

		/// <summary>Clears the ColumnAutoSizeMode setting.</summary>
		public void ResetColumnAutoSizeMode( ) { this.columnAutoSizeMode = ColumnAutoSizeMode.Default; }

		/// <summary>
		/// The override's ColumnHeaderTextOrientation setting; null when it is not set.
		/// </summary>
		public TextOrientationInfo ColumnHeaderTextOrientation
		{
			get { return this.columnHeaderTextOrientation; }
			set
			{
				// Static object.Equals returns true for two nulls and false when only one side is
				// null. Otherwise it calls the new value's own Equals, so an equal but distinct
				// instance raises no notification and is not stored.
				if ( !Equals( value, this.columnHeaderTextOrientation ) )
				{
					this.columnHeaderTextOrientation = value;
					this.NotifyPropChange( PropertyIds.ColumnHeaderTextOrientation );
				}
			}
		}

		/// <summary>Whether the ColumnHeaderTextOrientation setting is set.</summary>
		public bool ShouldSerializeColumnHeaderTextOrientation( ) { return null != this.columnHeaderTextOrientation; }

		/// <summary>Clears the ColumnHeaderTextOrientation setting.</summary>
		public void ResetColumnHeaderTextOrientation( ) { this.columnHeaderTextOrientation = null; }

		/// <summary>
		/// The override's ColumnSizingArea setting; ColumnSizingArea.Default when it is not set.
		/// </summary>
		public ColumnSizingArea ColumnSizingArea
		{
			get { return this.columnSizingArea; }
			set
			{
				// ColumnSizingArea.Default is the unset marker.
				if ( !Equals( value, this.columnSizingArea ) )
				{
					this.columnSizingArea = value;
					this.NotifyPropChange( PropertyIds.ColumnSizingArea );
				}
			}
		}

		/// <summary>Whether the ColumnSizingArea setting is set.</summary>
		public bool ShouldSerializeColumnSizingArea( ) { return ColumnSizingArea.Default != this.columnSizingArea; }

		/// <summary>Clears the ColumnSizingArea setting.</summary>
		public void ResetColumnSizingArea( ) { this.columnSizingArea = ColumnSizingArea.Default; }

		/// <summary>
		/// The override's DefaultColWidth setting; 0 when it is not set.
		/// </summary>
		public int DefaultColWidth
		{
			get { return this.defaultColWidth; }
			set
			{
				// 0 means unset, so any nonzero width, negative ones included, is stored and
				// serialized. Setting 0 clears it.
				if ( !Equals( value, this.defaultColWidth ) )
				{
					this.defaultColWidth = value;
					this.NotifyPropChange( PropertyIds.DefaultColWidth );
				}
			}
		}

		/// <summary>Whether the DefaultColWidth setting is set.</summary>
		public bool ShouldSerializeDefaultColWidth( ) { return 0 != this.defaultColWidth; }

		/// <summary>Clears the DefaultColWidth setting.</summary>
		public void ResetDefaultColWidth( ) { this.defaultColWidth = 0; }

		/// <summary>
		/// The override's DefaultRowHeight setting; 0 when it is not set.
		/// </summary>
		public int DefaultRowHeight
		{
			get { return this.defaultRowHeight; }
			set
			{
				// 0 means unset. Setting 20 stores 20 and raises DefaultRowHeight, and
				// GetObjectData then writes it.
				if ( !Equals( value, this.defaultRowHeight ) )
				{
					this.defaultRowHeight = value;
					this.NotifyPropChange( PropertyIds.DefaultRowHeight );
				}
			}
		}

		/// <summary>Whether the DefaultRowHeight setting is set.</summary>
		public bool ShouldSerializeDefaultRowHeight( ) { return 0 != this.defaultRowHeight; }

		/// <summary>Clears the DefaultRowHeight setting.</summary>
		public void ResetDefaultRowHeight( ) { this.defaultRowHeight = 0; }

		/// <summary>
		/// The override's DefaultSummaryRowHeight setting; 0 when it is not set.
		/// </summary>
		public int DefaultSummaryRowHeight
		{
			get { return this.defaultSummaryRowHeight; }
			set
			{
				// 0 means unset for the summary row height.
				if ( !Equals( value, this.defaultSummaryRowHeight ) )
				{
					this.defaultSummaryRowHeight = value;
					this.NotifyPropChange( PropertyIds.DefaultSummaryRowHeight );
				}
			}
		}

		/// <summary>Whether the DefaultSummaryRowHeight setting is set.</summary>
		public bool ShouldSerializeDefaultSummaryRowHeight( ) { return 0 != this.defaultSummaryRowHeight; }

		/// <summary>Clears the DefaultSummaryRowHeight setting.</summary>
		public void ResetDefaultSummaryRowHeight( ) { this.defaultSummaryRowHeight = 0; }

		/// <summary>
		/// The override's EditorComponent setting; null when it is not set.
		/// </summary>
		public Component EditorComponent
		{
			get { return this.editorComponent; }
			set
			{
				// A reference setting. object.Equals uses the component's own Equals, so assigning
				// the same component again raises nothing. Null clears it.
				if ( !Equals( value, this.editorComponent ) )
				{
					this.editorComponent = value;
					this.NotifyPropChange( PropertyIds.EditorComponent );
				}
			}
		}

		/// <summary>Whether the EditorComponent setting is set.</summary>
		public bool ShouldSerializeEditorComponent( ) { return null != this.editorComponent; }

		/// <summary>Clears the EditorComponent setting.</summary>
		public void ResetEditorComponent( ) { this.editorComponent = null; }

		/// <summary>
		/// The override's ExpansionIndicator setting; ShowExpansionIndicator.Default when it is not set.
		/// </summary>
		public ShowExpansionIndicator ExpansionIndicator
		{
			get { return this.expansionIndicator; }
			set
			{
				// ShowExpansionIndicator.Default is the unset marker.
				if ( !Equals( value, this.expansionIndicator ) )
				{
					this.expansionIndicator = value;
					this.NotifyPropChange( PropertyIds.ExpansionIndicator );
				}
			}
		}

		/// <summary>Whether the ExpansionIndicator setting is set.</summary>
		public bool ShouldSerializeExpansionIndicator( ) { return ShowExpansionIndicator.Default != this.expansionIndicator; }

		/// <summary>Clears the ExpansionIndicator setting.</summary>
		public void ResetExpansionIndicator( ) { this.expansionIndicator = ShowExpansionIndicator.Default; }

		/// <summary>
		/// The override's FilterClearButtonLocation setting; FilterClearButtonLocation.Default when it is not set.
		/// </summary>
		public FilterClearButtonLocation FilterClearButtonLocation
		{
			get { return this.filterClearButtonLocation; }
			set
			{
				// FilterClearButtonLocation.Default is the unset marker.
				if ( !Equals( value, this.filterClearButtonLocation ) )
				{
					this.filterClearButtonLocation = value;
					this.NotifyPropChange( PropertyIds.FilterClearButtonLocation );
				}
			}
		}

		/// <summary>Whether the FilterClearButtonLocation setting is set.</summary>
		public bool ShouldSerializeFilterClearButtonLocation( ) { return FilterClearButtonLocation.Default != this.filterClearButtonLocation; }

		/// <summary>Clears the FilterClearButtonLocation setting.</summary>
		public void ResetFilterClearButtonLocation( ) { this.filterClearButtonLocation = FilterClearButtonLocation.Default; }

		/// <summary>
		/// Whether filtering compares text without its diacritics (accents); DefaultableBoolean.Default when it is not set.
		/// </summary>
		public DefaultableBoolean FilterIgnoreDiacritics
		{
			get { return this.filterIgnoreDiacritics; }
			set
			{
				// A DefaultableBoolean; Default means unset.
				if ( !Equals( value, this.filterIgnoreDiacritics ) )
				{
					this.filterIgnoreDiacritics = value;
					this.NotifyPropChange( PropertyIds.FilterIgnoreDiacritics );
				}
			}
		}

		/// <summary>Whether the FilterIgnoreDiacritics setting is set.</summary>
		public bool ShouldSerializeFilterIgnoreDiacritics( ) { return DefaultableBoolean.Default != this.filterIgnoreDiacritics; }

		/// <summary>Clears the FilterIgnoreDiacritics setting.</summary>
		public void ResetFilterIgnoreDiacritics( ) { this.filterIgnoreDiacritics = DefaultableBoolean.Default; }

		/// <summary>
		/// The override's FilterOperandDropDownItems setting; FilterOperandDropDownItems.Default when it is not set.
		/// </summary>
		public FilterOperandDropDownItems FilterOperandDropDownItems
		{
			get { return this.filterOperandDropDownItems; }
			set
			{
				// FilterOperandDropDownItems.Default is the unset marker.
				if ( !Equals( value, this.filterOperandDropDownItems ) )
				{
					this.filterOperandDropDownItems = value;
					this.NotifyPropChange( PropertyIds.FilterOperandDropDownItems );
				}
			}
		}

		/// <summary>Whether the FilterOperandDropDownItems setting is set.</summary>
		public bool ShouldSerializeFilterOperandDropDownItems( ) { return FilterOperandDropDownItems.Default != this.filterOperandDropDownItems; }

		/// <summary>Clears the FilterOperandDropDownItems setting.</summary>
		public void ResetFilterOperandDropDownItems( ) { this.filterOperandDropDownItems = FilterOperandDropDownItems.Default; }

		/// <summary>
		/// The override's FilterRowPrompt setting; null when it is not set.
		/// </summary>
		public string FilterRowPrompt
		{
			get { return this.filterRowPrompt; }
			set
			{
				// For strings, object.Equals compares content, so assigning equal text raises
				// nothing. Null and the empty string differ: going from null to an empty string
				// raises FilterRowPrompt, yet ShouldSerializeFilterRowPrompt still returns false
				// for it.
				if ( !Equals( value, this.filterRowPrompt ) )
				{
					this.filterRowPrompt = value;
					this.NotifyPropChange( PropertyIds.FilterRowPrompt );
				}
			}
		}

		/// <summary>Whether the FilterRowPrompt setting is set.</summary>
		public bool ShouldSerializeFilterRowPrompt( ) { return null != this.filterRowPrompt && this.filterRowPrompt.Length > 0; }

		/// <summary>Clears the FilterRowPrompt setting.</summary>
		public void ResetFilterRowPrompt( ) { this.filterRowPrompt = null; }

		/// <summary>
		/// The override's FilterRowSpacingAfter setting; -1 when it is not set.
		/// </summary>
		public int FilterRowSpacingAfter
		{
			get { return this.filterRowSpacingAfter; }
			set
			{
				// -1 means unset, so a spacing of 0 after the filter row is a real, saved setting.
				if ( !Equals( value, this.filterRowSpacingAfter ) )
				{
					this.filterRowSpacingAfter = value;
					this.NotifyPropChange( PropertyIds.FilterRowSpacingAfter );
				}
			}
		}

		/// <summary>Whether the FilterRowSpacingAfter setting is set.</summary>
		public bool ShouldSerializeFilterRowSpacingAfter( ) { return -1 != this.filterRowSpacingAfter; }

		/// <summary>Clears the FilterRowSpacingAfter setting.</summary>
		public void ResetFilterRowSpacingAfter( ) { this.filterRowSpacingAfter = -1; }

		/// <summary>
		/// The override's FilterRowSpacingBefore setting; -1 when it is not set.
		/// </summary>
		public int FilterRowSpacingBefore
		{
			get { return this.filterRowSpacingBefore; }
			set
			{
				// -1 means unset for the spacing before the filter row.
				if ( !Equals( value, this.filterRowSpacingBefore ) )
				{
					this.filterRowSpacingBefore = value;
					this.NotifyPropChange( PropertyIds.FilterRowSpacingBefore );
				}
			}
		}

		/// <summary>Whether the FilterRowSpacingBefore setting is set.</summary>
		public bool ShouldSerializeFilterRowSpacingBefore( ) { return -1 != this.filterRowSpacingBefore; }

		/// <summary>Clears the FilterRowSpacingBefore setting.</summary>
		public void ResetFilterRowSpacingBefore( ) { this.filterRowSpacingBefore = -1; }

		/// <summary>
		/// The override's FilterUIProvider setting; null when it is not set.
		/// </summary>
		public IFilterUIProvider FilterUIProvider
		{
			get { return this.filterUIProvider; }
			set
			{
				// A reference setting compared through object.Equals. Null means unset, and
				// InitializeFrom shares the instance with the copy.
				if ( !Equals( value, this.filterUIProvider ) )
				{
					this.filterUIProvider = value;
					this.NotifyPropChange( PropertyIds.FilterUIProvider );
				}
			}
		}

		/// <summary>Whether the FilterUIProvider setting is set.</summary>
		public bool ShouldSerializeFilterUIProvider( ) { return null != this.filterUIProvider; }

		/// <summary>Clears the FilterUIProvider setting.</summary>
		public void ResetFilterUIProvider( ) { this.filterUIProvider = null; }

		/// <summary>
		/// The override's FilterEvaluationTrigger setting.
		/// </summary>
		public FilterEvaluationTrigger FilterEvaluationTrigger
		{
			get { return this.filterEvaluationTrigger; }
			set
			{
				// Its field starts at FilterEvaluationTrigger.Default. The setter compares, stores
				// and notifies like the other settings.
				if ( !Equals( value, this.filterEvaluationTrigger ) )
				{
					this.filterEvaluationTrigger = value;
					this.NotifyPropChange( PropertyIds.FilterEvaluationTrigger );
				}
			}
		}

		/// <summary>
		/// The override's FilterOperatorDefaultValue setting.
		/// </summary>
		public FilterOperatorDefaultValue FilterOperatorDefaultValue
		{
			get { return this.filterOperatorDefaultValue; }
			set
			{
				// Its field starts at FilterOperatorDefaultValue.Default. The setter stores a new
				// value and raises FilterOperatorDefaultValue.
				if ( !Equals( value, this.filterOperatorDefaultValue ) )
				{
					this.filterOperatorDefaultValue = value;
					this.NotifyPropChange( PropertyIds.FilterOperatorDefaultValue );
				}
			}
		}

		/// <summary>
		/// The override's FilterOperatorLocation setting.
		/// </summary>
		public FilterOperatorLocation FilterOperatorLocation
		{
			get { return this.filterOperatorLocation; }
			set
			{
				// Its field starts at FilterOperatorLocation.Default. The setter stores a new
				// value and raises FilterOperatorLocation.
				if ( !Equals( value, this.filterOperatorLocation ) )
				{
					this.filterOperatorLocation = value;
					this.NotifyPropChange( PropertyIds.FilterOperatorLocation );
				}
			}
		}

		/// <summary>
		/// The override's FilterUIType setting; FilterUIType.Default when it is not set.
		/// </summary>
		public FilterUIType FilterUIType
		{
			get { return this.filterUIType; }
			set
			{
				// FilterUIType.Default is the unset marker.
				if ( !Equals( value, this.filterUIType ) )
				{
					this.filterUIType = value;
					this.NotifyPropChange( PropertyIds.FilterUIType );
				}
			}
		}

		/// <summary>Whether the FilterUIType setting is set.</summary>
		public bool ShouldSerializeFilterUIType( ) { return FilterUIType.Default != this.filterUIType; }

		/// <summary>Clears the FilterUIType setting.</summary>
		public void ResetFilterUIType( ) { this.filterUIType = FilterUIType.Default; }

		/// <summary>
		/// The override's FixHeadersOnRight setting; DefaultableBoolean.Default when it is not set.
		/// </summary>
		public DefaultableBoolean FixHeadersOnRight
		{
			get { return this.fixHeadersOnRight; }
			set
			{
				// A DefaultableBoolean; Default means unset.
				if ( !Equals( value, this.fixHeadersOnRight ) )
				{
					this.fixHeadersOnRight = value;
					this.NotifyPropChange( PropertyIds.FixHeadersOnRight );
				}
			}
		}

		/// <summary>Whether the FixHeadersOnRight setting is set.</summary>
		public bool ShouldSerializeFixHeadersOnRight( ) { return DefaultableBoolean.Default != this.fixHeadersOnRight; }

		/// <summary>Clears the FixHeadersOnRight setting.</summary>
		public void ResetFixHeadersOnRight( ) { this.fixHeadersOnRight = DefaultableBoolean.Default; }

		/// <summary>
		/// The override's FixedCellSeparatorColor setting; Color.Empty when it is not set.
		/// </summary>
		public Color FixedCellSeparatorColor
		{
			get { return this.fixedCellSeparatorColor; }
			set
			{
				// Color is a struct, so it is boxed and compared by value. Assigning Color.Empty
				// clears the setting, since ShouldSerializeFixedCellSeparatorColor tests IsEmpty.
				if ( !Equals( value, this.fixedCellSeparatorColor ) )
				{
					this.fixedCellSeparatorColor = value;
					this.NotifyPropChange( PropertyIds.FixedCellSeparatorColor );
				}
			}
		}

		/// <summary>Whether the FixedCellSeparatorColor setting is set.</summary>
		public bool ShouldSerializeFixedCellSeparatorColor( ) { return !this.fixedCellSeparatorColor.IsEmpty; }

		/// <summary>Clears the FixedCellSeparatorColor setting.</summary>
		public void ResetFixedCellSeparatorColor( ) { this.fixedCellSeparatorColor = Color.Empty; }

		/// <summary>
		/// The override's FixedHeaderIndicator setting; FixedHeaderIndicator.Default when it is not set.
		/// </summary>
		public FixedHeaderIndicator FixedHeaderIndicator
		{
			get { return this.fixedHeaderIndicator; }
			set
			{
				// FixedHeaderIndicator.Default is the unset marker.
				if ( !Equals( value, this.fixedHeaderIndicator ) )
				{
					this.fixedHeaderIndicator = value;
					this.NotifyPropChange( PropertyIds.FixedHeaderIndicator );
				}
			}
		}

		/// <summary>Whether the FixedHeaderIndicator setting is set.</summary>
		public bool ShouldSerializeFixedHeaderIndicator( ) { return FixedHeaderIndicator.Default != this.fixedHeaderIndicator; }

		/// <summary>Clears the FixedHeaderIndicator setting.</summary>
		public void ResetFixedHeaderIndicator( ) { this.fixedHeaderIndicator = FixedHeaderIndicator.Default; }

		/// <summary>
		/// The override's FixedRowIndicator setting; FixedRowIndicator.Default when it is not set.
		/// </summary>
		public FixedRowIndicator FixedRowIndicator
		{
			get { return this.fixedRowIndicator; }
			set
			{
				// FixedRowIndicator.Default is the unset marker.
				if ( !Equals( value, this.fixedRowIndicator ) )
				{
					this.fixedRowIndicator = value;
					this.NotifyPropChange( PropertyIds.FixedRowIndicator );
				}
			}
		}

		/// <summary>Whether the FixedRowIndicator setting is set.</summary>
		public bool ShouldSerializeFixedRowIndicator( ) { return FixedRowIndicator.Default != this.fixedRowIndicator; }

		/// <summary>Clears the FixedRowIndicator setting.</summary>
		public void ResetFixedRowIndicator( ) { this.fixedRowIndicator = FixedRowIndicator.Default; }

		/// <summary>
		/// The override's FixedRowSortOrder setting; FixedRowSortOrder.Default when it is not set.
		/// </summary>
		public FixedRowSortOrder FixedRowSortOrder
		{
			get { return this.fixedRowSortOrder; }
			set
			{
				// FixedRowSortOrder.Default is the unset marker.
				if ( !Equals( value, this.fixedRowSortOrder ) )
				{
					this.fixedRowSortOrder = value;
					this.NotifyPropChange( PropertyIds.FixedRowSortOrder );
				}
			}
		}

		/// <summary>Whether the FixedRowSortOrder setting is set.</summary>
		public bool ShouldSerializeFixedRowSortOrder( ) { return FixedRowSortOrder.Default != this.fixedRowSortOrder; }

		/// <summary>Clears the FixedRowSortOrder setting.</summary>
		public void ResetFixedRowSortOrder( ) { this.fixedRowSortOrder = FixedRowSortOrder.Default; }

		/// <summary>
		/// The override's FixedRowStyle setting; FixedRowStyle.Default when it is not set.
		/// </summary>
		public FixedRowStyle FixedRowStyle
		{
			get { return this.fixedRowStyle; }
			set
			{
				// FixedRowStyle.Default is the unset marker.
				if ( !Equals( value, this.fixedRowStyle ) )
				{
					this.fixedRowStyle = value;
					this.NotifyPropChange( PropertyIds.FixedRowStyle );
				}
			}
		}

		/// <summary>Whether the FixedRowStyle setting is set.</summary>
		public bool ShouldSerializeFixedRowStyle( ) { return FixedRowStyle.Default != this.fixedRowStyle; }

		/// <summary>Clears the FixedRowStyle setting.</summary>
		public void ResetFixedRowStyle( ) { this.fixedRowStyle = FixedRowStyle.Default; }

		/// <summary>
		/// The override's FixedRowsLimit setting; -1 when it is not set.
		/// </summary>
		public int FixedRowsLimit
		{
			get { return this.fixedRowsLimit; }
			set
			{
				// -1 means unset, and 0 is stored as a real limit. No range check is made.
				if ( !Equals( value, this.fixedRowsLimit ) )
				{
					this.fixedRowsLimit = value;
					this.NotifyPropChange( PropertyIds.FixedRowsLimit );
				}
			}
		}

		/// <summary>Whether the FixedRowsLimit setting is set.</summary>
		public bool ShouldSerializeFixedRowsLimit( ) { return -1 != this.fixedRowsLimit; }

		/// <summary>Clears the FixedRowsLimit setting.</summary>
		public void ResetFixedRowsLimit( ) { this.fixedRowsLimit = -1; }

		/// <summary>
		/// The override's FormulaRowIndexSource setting; FormulaRowIndexSource.Default when it is not set.
		/// </summary>
		public FormulaRowIndexSource FormulaRowIndexSource
		{
			get { return this.formulaRowIndexSource; }
			set
			{
				// FormulaRowIndexSource.Default is the unset marker.
				if ( !Equals( value, this.formulaRowIndexSource ) )
				{
					this.formulaRowIndexSource = value;
					this.NotifyPropChange( PropertyIds.FormulaRowIndexSource );
				}
			}
		}

		/// <summary>Whether the FormulaRowIndexSource setting is set.</summary>
		public bool ShouldSerializeFormulaRowIndexSource( ) { return FormulaRowIndexSource.Default != this.formulaRowIndexSource; }

		/// <summary>Clears the FormulaRowIndexSource setting.</summary>
		public void ResetFormulaRowIndexSource( ) { this.formulaRowIndexSource = FormulaRowIndexSource.Default; }

		/// <summary>
		/// The override's GroupByRowDescriptionMask setting; null when it is not set.
		/// </summary>
		public string GroupByRowDescriptionMask
		{
			get { return this.groupByRowDescriptionMask; }
			set
			{
				// Content comparison as with FilterRowPrompt. An empty mask is stored and notified
				// but not serialized, so it reloads as null.
				if ( !Equals( value, this.groupByRowDescriptionMask ) )
				{
					this.groupByRowDescriptionMask = value;
					this.NotifyPropChange( PropertyIds.GroupByRowDescriptionMask );
				}
			}
		}

		/// <summary>Whether the GroupByRowDescriptionMask setting is set.</summary>
		public bool ShouldSerializeGroupByRowDescriptionMask( ) { return null != this.groupByRowDescriptionMask && this.groupByRowDescriptionMask.Length > 0; }

		/// <summary>Clears the GroupByRowDescriptionMask setting.</summary>
		public void ResetGroupByRowDescriptionMask( ) { this.groupByRowDescriptionMask = null; }

		/// <summary>
		/// The override's GroupByRowExpansionStyle setting; GroupByRowExpansionStyle.Default when it is not set.
		/// </summary>
		public GroupByRowExpansionStyle GroupByRowExpansionStyle
		{
			get { return this.groupByRowExpansionStyle; }
			set
			{
				// GroupByRowExpansionStyle.Default is the unset marker.
				if ( !Equals( value, this.groupByRowExpansionStyle ) )
				{
					this.groupByRowExpansionStyle = value;
					this.NotifyPropChange( PropertyIds.GroupByRowExpansionStyle );
				}
			}
		}

		/// <summary>Whether the GroupByRowExpansionStyle setting is set.</summary>
		public bool ShouldSerializeGroupByRowExpansionStyle( ) { return GroupByRowExpansionStyle.Default != this.groupByRowExpansionStyle; }

		/// <summary>Clears the GroupByRowExpansionStyle setting.</summary>
		public void ResetGroupByRowExpansionStyle( ) { this.groupByRowExpansionStyle = GroupByRowExpansionStyle.Default; }

		/// <summary>
		/// The override's GroupByRowInitialExpansionState setting; GroupByRowInitialExpansionState.Default when it is not set.
		/// </summary>
		public GroupByRowInitialExpansionState GroupByRowInitialExpansionState
		{
			get { return this.groupByRowInitialExpansionState; }
			set
			{
				// GroupByRowInitialExpansionState.Default is the unset marker.
				if ( !Equals( value, this.groupByRowInitialExpansionState ) )
				{
					this.groupByRowInitialExpansionState = value;
					this.NotifyPropChange( PropertyIds.GroupByRowInitialExpansionState );
				}
			}
		}

		/// <summary>Whether the GroupByRowInitialExpansionState setting is set.</summary>
		public bool ShouldSerializeGroupByRowInitialExpansionState( ) { return GroupByRowInitialExpansionState.Default != this.groupByRowInitialExpansionState; }

		/// <summary>Clears the GroupByRowInitialExpansionState setting.</summary>
		public void ResetGroupByRowInitialExpansionState( ) { this.groupByRowInitialExpansionState = GroupByRowInitialExpansionState.Default; }

		/// <summary>
		/// The override's GroupByRowPadding setting; -1 when it is not set.
		/// </summary>
		public int GroupByRowPadding
		{
			get { return this.groupByRowPadding; }
			set
			{
				// -1 means unset, so a padding of 0 is saved.
				if ( !Equals( value, this.groupByRowPadding ) )
				{
					this.groupByRowPadding = value;
					this.NotifyPropChange( PropertyIds.GroupByRowPadding );
				}
			}
		}

		/// <summary>Whether the GroupByRowPadding setting is set.</summary>
		public bool ShouldSerializeGroupByRowPadding( ) { return -1 != this.groupByRowPadding; }

		/// <summary>Clears the GroupByRowPadding setting.</summary>
		public void ResetGroupByRowPadding( ) { this.groupByRowPadding = -1; }

		/// <summary>
		/// The override's GroupByRowSpacingAfter setting; -1 when it is not set.
		/// </summary>
		public int GroupByRowSpacingAfter
		{
			get { return this.groupByRowSpacingAfter; }
			set
			{
				// -1 means unset for the spacing after group-by rows.
				if ( !Equals( value, this.groupByRowSpacingAfter ) )
				{
					this.groupByRowSpacingAfter = value;
					this.NotifyPropChange( PropertyIds.GroupByRowSpacingAfter );
				}
			}
		}

		/// <summary>Whether the GroupByRowSpacingAfter setting is set.</summary>
		public bool ShouldSerializeGroupByRowSpacingAfter( ) { return -1 != this.groupByRowSpacingAfter; }

		/// <summary>Clears the GroupByRowSpacingAfter setting.</summary>
		public void ResetGroupByRowSpacingAfter( ) { this.groupByRowSpacingAfter = -1; }

		/// <summary>
		/// The override's GroupByRowSpacingBefore setting; -1 when it is not set.
		/// </summary>
		public int GroupByRowSpacingBefore
		{
			get { return this.groupByRowSpacingBefore; }
			set
			{
				// -1 means unset for the spacing before group-by rows.
				if ( !Equals( value, this.groupByRowSpacingBefore ) )
				{
					this.groupByRowSpacingBefore = value;
					this.NotifyPropChange( PropertyIds.GroupByRowSpacingBefore );
				}
			}
		}

		/// <summary>Whether the GroupByRowSpacingBefore setting is set.</summary>
		public bool ShouldSerializeGroupByRowSpacingBefore( ) { return -1 != this.groupByRowSpacingBefore; }

		/// <summary>Clears the GroupByRowSpacingBefore setting.</summary>
		public void ResetGroupByRowSpacingBefore( ) { this.groupByRowSpacingBefore = -1; }

		/// <summary>
		/// The override's GroupBySummaryDisplayStyle setting; GroupBySummaryDisplayStyle.Default when it is not set.
		/// </summary>
		public GroupBySummaryDisplayStyle GroupBySummaryDisplayStyle
		{
			get { return this.groupBySummaryDisplayStyle; }
			set
			{
				// GroupBySummaryDisplayStyle.Default is the unset marker.
				if ( !Equals( value, this.groupBySummaryDisplayStyle ) )
				{
					this.groupBySummaryDisplayStyle = value;
					this.NotifyPropChange( PropertyIds.GroupBySummaryDisplayStyle );
				}
			}
		}

		/// <summary>Whether the GroupBySummaryDisplayStyle setting is set.</summary>
		public bool ShouldSerializeGroupBySummaryDisplayStyle( ) { return GroupBySummaryDisplayStyle.Default != this.groupBySummaryDisplayStyle; }

		/// <summary>Clears the GroupBySummaryDisplayStyle setting.</summary>
		public void ResetGroupBySummaryDisplayStyle( ) { this.groupBySummaryDisplayStyle = GroupBySummaryDisplayStyle.Default; }

		/// <summary>
		/// The override's GroupHeaderTextOrientation setting; null when it is not set.
		/// </summary>
		public TextOrientationInfo GroupHeaderTextOrientation
		{
			get { return this.groupHeaderTextOrientation; }
			set
			{
				// Compared like ColumnHeaderTextOrientation: null means unset, and an equal
				// instance raises nothing.
				if ( !Equals( value, this.groupHeaderTextOrientation ) )
				{
					this.groupHeaderTextOrientation = value;
					this.NotifyPropChange( PropertyIds.GroupHeaderTextOrientation );
				}
			}
		}

		/// <summary>Whether the GroupHeaderTextOrientation setting is set.</summary>
		public bool ShouldSerializeGroupHeaderTextOrientation( ) { return null != this.groupHeaderTextOrientation; }

		/// <summary>Clears the GroupHeaderTextOrientation setting.</summary>
		public void ResetGroupHeaderTextOrientation( ) { this.groupHeaderTextOrientation = null; }

		/// <summary>
		/// The override's HeaderCheckBoxAlignment setting; HeaderCheckBoxAlignment.Default when it is not set.
		/// </summary>
		public HeaderCheckBoxAlignment HeaderCheckBoxAlignment
		{
			get { return this.headerCheckBoxAlignment; }
			set
			{
				// HeaderCheckBoxAlignment.Default is the unset marker.
				if ( !Equals( value, this.headerCheckBoxAlignment ) )
				{
					this.headerCheckBoxAlignment = value;
					this.NotifyPropChange( PropertyIds.HeaderCheckBoxAlignment );
				}
			}
		}

		/// <summary>Whether the HeaderCheckBoxAlignment setting is set.</summary>
		public bool ShouldSerializeHeaderCheckBoxAlignment( ) { return HeaderCheckBoxAlignment.Default != this.headerCheckBoxAlignment; }

		/// <summary>Clears the HeaderCheckBoxAlignment setting.</summary>
		public void ResetHeaderCheckBoxAlignment( ) { this.headerCheckBoxAlignment = HeaderCheckBoxAlignment.Default; }

		/// <summary>
		/// The override's HeaderCheckBoxSynchronization setting; HeaderCheckBoxSynchronization.Default when it is not set.
		/// </summary>
		public HeaderCheckBoxSynchronization HeaderCheckBoxSynchronization
		{
			get { return this.headerCheckBoxSynchronization; }
			set
			{
				// HeaderCheckBoxSynchronization.Default is the unset marker.
				if ( !Equals( value, this.headerCheckBoxSynchronization ) )
				{
					this.headerCheckBoxSynchronization = value;
					this.NotifyPropChange( PropertyIds.HeaderCheckBoxSynchronization );
				}
			}
		}

		/// <summary>Whether the HeaderCheckBoxSynchronization setting is set.</summary>
		public bool ShouldSerializeHeaderCheckBoxSynchronization( ) { return HeaderCheckBoxSynchronization.Default != this.headerCheckBoxSynchronization; }

		/// <summary>Clears the HeaderCheckBoxSynchronization setting.</summary>
		public void ResetHeaderCheckBoxSynchronization( ) { this.headerCheckBoxSynchronization = HeaderCheckBoxSynchronization.Default; }

		/// <summary>
		/// The override's HeaderCheckBoxVisibility setting; HeaderCheckBoxVisibility.Default when it is not set.
		/// </summary>
		public HeaderCheckBoxVisibility HeaderCheckBoxVisibility
		{
			get { return this.headerCheckBoxVisibility; }
			set
			{
				// HeaderCheckBoxVisibility.Default is the unset marker.
				if ( !Equals( value, this.headerCheckBoxVisibility ) )
				{
					this.headerCheckBoxVisibility = value;
					this.NotifyPropChange( PropertyIds.HeaderCheckBoxVisibility );
				}
			}
		}

		/// <summary>Whether the HeaderCheckBoxVisibility setting is set.</summary>
		public bool ShouldSerializeHeaderCheckBoxVisibility( ) { return HeaderCheckBoxVisibility.Default != this.headerCheckBoxVisibility; }

		/// <summary>Clears the HeaderCheckBoxVisibility setting.</summary>
		public void ResetHeaderCheckBoxVisibility( ) { this.headerCheckBoxVisibility = HeaderCheckBoxVisibility.Default; }

		/// <summary>
		/// The override's HeaderClickAction setting; HeaderClickAction.Default when it is not set.
		/// </summary>
		public HeaderClickAction HeaderClickAction
		{
			get { return this.headerClickAction; }
			set
			{
				// HeaderClickAction.Default is the unset marker.
				if ( !Equals( value, this.headerClickAction ) )
				{
					this.headerClickAction = value;
					this.NotifyPropChange( PropertyIds.HeaderClickAction );
				}
			}
		}

		/// <summary>Whether the HeaderClickAction setting is set.</summary>
		public bool ShouldSerializeHeaderClickAction( ) { return HeaderClickAction.Default != this.headerClickAction; }

		/// <summary>Clears the HeaderClickAction setting.</summary>
		public void ResetHeaderClickAction( ) { this.headerClickAction = HeaderClickAction.Default; }

		/// <summary>
		/// The override's HeaderPlacement setting; HeaderPlacement.Default when it is not set.
		/// </summary>
		public HeaderPlacement HeaderPlacement
		{
			get { return this.headerPlacement; }
			set
			{
				// HeaderPlacement.Default is the unset marker.
				if ( !Equals( value, this.headerPlacement ) )
				{
					this.headerPlacement = value;
					this.NotifyPropChange( PropertyIds.HeaderPlacement );
				}
			}
		}

		/// <summary>Whether the HeaderPlacement setting is set.</summary>
		public bool ShouldSerializeHeaderPlacement( ) { return HeaderPlacement.Default != this.headerPlacement; }

		/// <summary>Clears the HeaderPlacement setting.</summary>
		public void ResetHeaderPlacement( ) { this.headerPlacement = HeaderPlacement.Default; }

		/// <summary>
		/// The override's HeaderStyle setting; HeaderStyle.Default when it is not set.
		/// </summary>
		public HeaderStyle HeaderStyle
		{
			get { return this.headerStyle; }
			set
			{
				// HeaderStyle.Default is the unset marker. RowSelectorStyle uses the same enum in
				// a separate field.
				if ( !Equals( value, this.headerStyle ) )
				{
					this.headerStyle = value;
					this.NotifyPropChange( PropertyIds.HeaderStyle );
				}
			}
		}

		/// <summary>Whether the HeaderStyle setting is set.</summary>
		public bool ShouldSerializeHeaderStyle( ) { return HeaderStyle.Default != this.headerStyle; }

		/// <summary>Clears the HeaderStyle setting.</summary>
		public void ResetHeaderStyle( ) { this.headerStyle = HeaderStyle.Default; }

		/// <summary>
		/// The override's InitialSortDirection setting; SortDirection.Default when it is not set.
		/// </summary>
		public SortDirection InitialSortDirection
		{
			get { return this.initialSortDirection; }
			set
			{
				// SortDirection.Default is the unset marker.
				if ( !Equals( value, this.initialSortDirection ) )
				{
					this.initialSortDirection = value;
					this.NotifyPropChange( PropertyIds.InitialSortDirection );
				}
			}
		}

		/// <summary>Whether the InitialSortDirection setting is set.</summary>
		public bool ShouldSerializeInitialSortDirection( ) { return SortDirection.Default != this.initialSortDirection; }

		/// <summary>Clears the InitialSortDirection setting.</summary>
		public void ResetInitialSortDirection( ) { this.initialSortDirection = SortDirection.Default; }

		/// <summary>
		/// The override's MaxSelectedCells setting; -1 when it is not set.
		/// </summary>
		public int MaxSelectedCells
		{
			get { return this.maxSelectedCells; }
			set
			{
				// -1 means unset. Setting 0 stores and saves a limit of zero selected cells, and
				// no range check is made.
				if ( !Equals( value, this.maxSelectedCells ) )
				{
					this.maxSelectedCells = value;
					this.NotifyPropChange( PropertyIds.MaxSelectedCells );
				}
			}
		}

		/// <summary>Whether the MaxSelectedCells setting is set.</summary>
		public bool ShouldSerializeMaxSelectedCells( ) { return -1 != this.maxSelectedCells; }

		/// <summary>Clears the MaxSelectedCells setting.</summary>
		public void ResetMaxSelectedCells( ) { this.maxSelectedCells = -1; }

		/// <summary>
		/// The override's MaxSelectedRows setting; -1 when it is not set.
		/// </summary>
		public int MaxSelectedRows
		{
			get { return this.maxSelectedRows; }
			set
			{
				// -1 means unset; any other value, 0 included, is saved.
				if ( !Equals( value, this.maxSelectedRows ) )
				{
					this.maxSelectedRows = value;
					this.NotifyPropChange( PropertyIds.MaxSelectedRows );
				}
			}
		}

		/// <summary>Whether the MaxSelectedRows setting is set.</summary>
		public bool ShouldSerializeMaxSelectedRows( ) { return -1 != this.maxSelectedRows; }

		/// <summary>Clears the MaxSelectedRows setting.</summary>
		public void ResetMaxSelectedRows( ) { this.maxSelectedRows = -1; }

		/// <summary>
		/// The override's MinRowHeight setting; 0 when it is not set.
		/// </summary>
		public int MinRowHeight
		{
			get { return this.minRowHeight; }
			set
			{
				// 0 means unset for the minimum row height.
				if ( !Equals( value, this.minRowHeight ) )
				{
					this.minRowHeight = value;
					this.NotifyPropChange( PropertyIds.MinRowHeight );
				}
			}
		}

		/// <summary>Whether the MinRowHeight setting is set.</summary>
		public bool ShouldSerializeMinRowHeight( ) { return 0 != this.minRowHeight; }

		/// <summary>Clears the MinRowHeight setting.</summary>
		public void ResetMinRowHeight( ) { this.minRowHeight = 0; }

		/// <summary>
		/// The override's MinSummaryRowHeight setting; 0 when it is not set.
		/// </summary>
		public int MinSummaryRowHeight
		{
			get { return this.minSummaryRowHeight; }
			set
			{
				// 0 means unset for the minimum summary row height.
				if ( !Equals( value, this.minSummaryRowHeight ) )
				{
					this.minSummaryRowHeight = value;
					this.NotifyPropChange( PropertyIds.MinSummaryRowHeight );
				}
			}
		}

		/// <summary>Whether the MinSummaryRowHeight setting is set.</summary>
		public bool ShouldSerializeMinSummaryRowHeight( ) { return 0 != this.minSummaryRowHeight; }

		/// <summary>Clears the MinSummaryRowHeight setting.</summary>
		public void ResetMinSummaryRowHeight( ) { this.minSummaryRowHeight = 0; }

		/// <summary>
		/// The override's MultiCellSelectionMode setting; MultiCellSelectionMode.Default when it is not set.
		/// </summary>
		public MultiCellSelectionMode MultiCellSelectionMode
		{
			get { return this.multiCellSelectionMode; }
			set
			{
				// MultiCellSelectionMode.Default is the unset marker.
				if ( !Equals( value, this.multiCellSelectionMode ) )
				{
					this.multiCellSelectionMode = value;
					this.NotifyPropChange( PropertyIds.MultiCellSelectionMode );
				}
			}
		}

		/// <summary>Whether the MultiCellSelectionMode setting is set.</summary>
		public bool ShouldSerializeMultiCellSelectionMode( ) { return MultiCellSelectionMode.Default != this.multiCellSelectionMode; }

		/// <summary>Clears the MultiCellSelectionMode setting.</summary>
		public void ResetMultiCellSelectionMode( ) { this.multiCellSelectionMode = MultiCellSelectionMode.Default; }

		/// <summary>
		/// The override's NoRowsInDataSourceMessageEnabled setting; DefaultableBoolean.Default when it is not set.
		/// </summary>
		public DefaultableBoolean NoRowsInDataSourceMessageEnabled
		{
			get { return this.noRowsInDataSourceMessageEnabled; }
			set
			{
				// A DefaultableBoolean that is separate from the message text. Either can be set
				// without the other.
				if ( !Equals( value, this.noRowsInDataSourceMessageEnabled ) )
				{
					this.noRowsInDataSourceMessageEnabled = value;
					this.NotifyPropChange( PropertyIds.NoRowsInDataSourceMessageEnabled );
				}
			}
		}

		/// <summary>Whether the NoRowsInDataSourceMessageEnabled setting is set.</summary>
		public bool ShouldSerializeNoRowsInDataSourceMessageEnabled( ) { return DefaultableBoolean.Default != this.noRowsInDataSourceMessageEnabled; }

		/// <summary>Clears the NoRowsInDataSourceMessageEnabled setting.</summary>
		public void ResetNoRowsInDataSourceMessageEnabled( ) { this.noRowsInDataSourceMessageEnabled = DefaultableBoolean.Default; }

		/// <summary>
		/// The override's NoRowsInDataSourceMessageText setting; null when it is not set.
		/// </summary>
		public string NoRowsInDataSourceMessageText
		{
			get { return this.noRowsInDataSourceMessageText; }
			set
			{
				// Content comparison. An empty text is stored and notified but not serialized, so
				// it reloads as null.
				if ( !Equals( value, this.noRowsInDataSourceMessageText ) )
				{
					this.noRowsInDataSourceMessageText = value;
					this.NotifyPropChange( PropertyIds.NoRowsInDataSourceMessageText );
				}
			}
		}

		/// <summary>Whether the NoRowsInDataSourceMessageText setting is set.</summary>
		public bool ShouldSerializeNoRowsInDataSourceMessageText( ) { return null != this.noRowsInDataSourceMessageText && this.noRowsInDataSourceMessageText.Length > 0; }

		/// <summary>Clears the NoRowsInDataSourceMessageText setting.</summary>
		public void ResetNoRowsInDataSourceMessageText( ) { this.noRowsInDataSourceMessageText = null; }

		/// <summary>
		/// The override's NoVisibleRowsMessageEnabled setting; DefaultableBoolean.Default when it is not set.
		/// </summary>
		public DefaultableBoolean NoVisibleRowsMessageEnabled
		{
			get { return this.noVisibleRowsMessageEnabled; }
			set
			{
				// A DefaultableBoolean; Default means unset.
				if ( !Equals( value, this.noVisibleRowsMessageEnabled ) )
				{
					this.noVisibleRowsMessageEnabled = value;
					this.NotifyPropChange( PropertyIds.NoVisibleRowsMessageEnabled );
				}
			}
		}

		/// <summary>Whether the NoVisibleRowsMessageEnabled setting is set.</summary>
		public bool ShouldSerializeNoVisibleRowsMessageEnabled( ) { return DefaultableBoolean.Default != this.noVisibleRowsMessageEnabled; }

		/// <summary>Clears the NoVisibleRowsMessageEnabled setting.</summary>
		public void ResetNoVisibleRowsMessageEnabled( ) { this.noVisibleRowsMessageEnabled = DefaultableBoolean.Default; }

		/// <summary>
		/// The override's NoVisibleRowsMessageText setting; null when it is not set.
		/// </summary>
		public string NoVisibleRowsMessageText
		{
			get { return this.noVisibleRowsMessageText; }
			set
			{
				// Like the other texts, it is serialized only when non-null and non-empty.
				if ( !Equals( value, this.noVisibleRowsMessageText ) )
				{
					this.noVisibleRowsMessageText = value;
					this.NotifyPropChange( PropertyIds.NoVisibleRowsMessageText );
				}
			}
		}

		/// <summary>Whether the NoVisibleRowsMessageText setting is set.</summary>
		public bool ShouldSerializeNoVisibleRowsMessageText( ) { return null != this.noVisibleRowsMessageText && this.noVisibleRowsMessageText.Length > 0; }

		/// <summary>Clears the NoVisibleRowsMessageText setting.</summary>
		public void ResetNoVisibleRowsMessageText( ) { this.noVisibleRowsMessageText = null; }

		/// <summary>
		/// The override's RowEditTemplateRowSelectorImage setting; null when it is not set.
		/// </summary>
		public Image RowEditTemplateRowSelectorImage
		{
			get { return this.rowEditTemplateRowSelectorImage; }
			set
			{
				// An Image reference compared through object.Equals. Null means unset, and
				// InitializeFrom shares the same image object with the copy.
				if ( !Equals( value, this.rowEditTemplateRowSelectorImage ) )
				{
					this.rowEditTemplateRowSelectorImage = value;
					this.NotifyPropChange( PropertyIds.RowEditTemplateRowSelectorImage );
				}
			}
		}

		/// <summary>Whether the RowEditTemplateRowSelectorImage setting is set.</summary>
		public bool ShouldSerializeRowEditTemplateRowSelectorImage( ) { return null != this.rowEditTemplateRowSelectorImage; }

		/// <summary>Clears the RowEditTemplateRowSelectorImage setting.</summary>
		public void ResetRowEditTemplateRowSelectorImage( ) { this.rowEditTemplateRowSelectorImage = null; }

		/// <summary>
		/// The override's RowEditTemplateUIType setting; RowEditTemplateUIType.Default when it is not set.
		/// </summary>
		public RowEditTemplateUIType RowEditTemplateUIType
		{
			get { return this.rowEditTemplateUIType; }
			set
			{
				// RowEditTemplateUIType.Default is the unset marker.
				if ( !Equals( value, this.rowEditTemplateUIType ) )
				{
					this.rowEditTemplateUIType = value;
					this.NotifyPropChange( PropertyIds.RowEditTemplateUIType );
				}
			}
		}

		/// <summary>Whether the RowEditTemplateUIType setting is set.</summary>
		public bool ShouldSerializeRowEditTemplateUIType( ) { return RowEditTemplateUIType.Default != this.rowEditTemplateUIType; }

		/// <summary>Clears the RowEditTemplateUIType setting.</summary>
		public void ResetRowEditTemplateUIType( ) { this.rowEditTemplateUIType = RowEditTemplateUIType.Default; }

		/// <summary>
		/// The override's RowFilterAction setting; RowFilterAction.Default when it is not set.
		/// </summary>
		public RowFilterAction RowFilterAction
		{
			get { return this.rowFilterAction; }
			set
			{
				// RowFilterAction.Default is the unset marker.
				if ( !Equals( value, this.rowFilterAction ) )
				{
					this.rowFilterAction = value;
					this.NotifyPropChange( PropertyIds.RowFilterAction );
				}
			}
		}

		/// <summary>Whether the RowFilterAction setting is set.</summary>
		public bool ShouldSerializeRowFilterAction( ) { return RowFilterAction.Default != this.rowFilterAction; }

		/// <summary>Clears the RowFilterAction setting.</summary>
		public void ResetRowFilterAction( ) { this.rowFilterAction = RowFilterAction.Default; }

		/// <summary>
		/// The override's RowFilterMode setting; RowFilterMode.Default when it is not set.
		/// </summary>
		public RowFilterMode RowFilterMode
		{
			get { return this.rowFilterMode; }
			set
			{
				// RowFilterMode.Default is the unset marker.
				if ( !Equals( value, this.rowFilterMode ) )
				{
					this.rowFilterMode = value;
					this.NotifyPropChange( PropertyIds.RowFilterMode );
				}
			}
		}

		/// <summary>Whether the RowFilterMode setting is set.</summary>
		public bool ShouldSerializeRowFilterMode( ) { return RowFilterMode.Default != this.rowFilterMode; }

		/// <summary>Clears the RowFilterMode setting.</summary>
		public void ResetRowFilterMode( ) { this.rowFilterMode = RowFilterMode.Default; }

		/// <summary>
		/// The override's RowLayoutCellNavigationVertical setting; RowLayoutCellNavigation.Default when it is not set.
		/// </summary>
		public RowLayoutCellNavigation RowLayoutCellNavigationVertical
		{
			get { return this.rowLayoutCellNavigationVertical; }
			set
			{
				// Uses the RowLayoutCellNavigation enum, whose Default member is the unset marker.
				if ( !Equals( value, this.rowLayoutCellNavigationVertical ) )
				{
					this.rowLayoutCellNavigationVertical = value;
					this.NotifyPropChange( PropertyIds.RowLayoutCellNavigationVertical );
				}
			}
		}

		/// <summary>Whether the RowLayoutCellNavigationVertical setting is set.</summary>
		public bool ShouldSerializeRowLayoutCellNavigationVertical( ) { return RowLayoutCellNavigation.Default != this.rowLayoutCellNavigationVertical; }

		/// <summary>Clears the RowLayoutCellNavigationVertical setting.</summary>
		public void ResetRowLayoutCellNavigationVertical( ) { this.rowLayoutCellNavigationVertical = RowLayoutCellNavigation.Default; }

		/// <summary>
		/// The override's RowSelectorHeaderStyle setting; RowSelectorHeaderStyle.Default when it is not set.
		/// </summary>
		public RowSelectorHeaderStyle RowSelectorHeaderStyle
		{
			get { return this.rowSelectorHeaderStyle; }
			set
			{
				// RowSelectorHeaderStyle.Default is the unset marker.
				if ( !Equals( value, this.rowSelectorHeaderStyle ) )
				{
					this.rowSelectorHeaderStyle = value;
					this.NotifyPropChange( PropertyIds.RowSelectorHeaderStyle );
				}
			}
		}

		/// <summary>Whether the RowSelectorHeaderStyle setting is set.</summary>
		public bool ShouldSerializeRowSelectorHeaderStyle( ) { return RowSelectorHeaderStyle.Default != this.rowSelectorHeaderStyle; }

		/// <summary>Clears the RowSelectorHeaderStyle setting.</summary>
		public void ResetRowSelectorHeaderStyle( ) { this.rowSelectorHeaderStyle = RowSelectorHeaderStyle.Default; }

		/// <summary>
		/// The override's RowSelectorNumberStyle setting; RowSelectorNumberStyle.Default when it is not set.
		/// </summary>
		public RowSelectorNumberStyle RowSelectorNumberStyle
		{
			get { return this.rowSelectorNumberStyle; }
			set
			{
				// RowSelectorNumberStyle.Default is the unset marker.
				if ( !Equals( value, this.rowSelectorNumberStyle ) )
				{
					this.rowSelectorNumberStyle = value;
					this.NotifyPropChange( PropertyIds.RowSelectorNumberStyle );
				}
			}
		}

		/// <summary>Whether the RowSelectorNumberStyle setting is set.</summary>
		public bool ShouldSerializeRowSelectorNumberStyle( ) { return RowSelectorNumberStyle.Default != this.rowSelectorNumberStyle; }

		/// <summary>Clears the RowSelectorNumberStyle setting.</summary>
		public void ResetRowSelectorNumberStyle( ) { this.rowSelectorNumberStyle = RowSelectorNumberStyle.Default; }

		/// <summary>
		/// The override's RowSelectorStyle setting; HeaderStyle.Default when it is not set.
		/// </summary>
		public HeaderStyle RowSelectorStyle
		{
			get { return this.rowSelectorStyle; }
			set
			{
				// Holds a HeaderStyle value under its own name and notification id, separate from
				// the HeaderStyle setting.
				if ( !Equals( value, this.rowSelectorStyle ) )
				{
					this.rowSelectorStyle = value;
					this.NotifyPropChange( PropertyIds.RowSelectorStyle );
				}
			}
		}

		/// <summary>Whether the RowSelectorStyle setting is set.</summary>
		public bool ShouldSerializeRowSelectorStyle( ) { return HeaderStyle.Default != this.rowSelectorStyle; }

		/// <summary>Clears the RowSelectorStyle setting.</summary>
		public void ResetRowSelectorStyle( ) { this.rowSelectorStyle = HeaderStyle.Default; }

		/// <summary>
		/// The override's RowSelectorWidth setting; 0 when it is not set.
		/// </summary>
		public int RowSelectorWidth
		{
			get { return this.rowSelectorWidth; }
			set
			{
				// 0 means unset, so a zero width cannot be kept as a setting.
				if ( !Equals( value, this.rowSelectorWidth ) )
				{
					this.rowSelectorWidth = value;
					this.NotifyPropChange( PropertyIds.RowSelectorWidth );
				}
			}
		}

		/// <summary>Whether the RowSelectorWidth setting is set.</summary>
		public bool ShouldSerializeRowSelectorWidth( ) { return 0 != this.rowSelectorWidth; }

		/// <summary>Clears the RowSelectorWidth setting.</summary>
		public void ResetRowSelectorWidth( ) { this.rowSelectorWidth = 0; }

		/// <summary>
		/// The override's RowSelectors setting; DefaultableBoolean.Default when it is not set.
		/// </summary>
		public DefaultableBoolean RowSelectors
		{
			get { return this.rowSelectors; }
			set
			{
				// A DefaultableBoolean; Default means unset.
				if ( !Equals( value, this.rowSelectors ) )
				{
					this.rowSelectors = value;
					this.NotifyPropChange( PropertyIds.RowSelectors );
				}
			}
		}

		/// <summary>Whether the RowSelectors setting is set.</summary>
		public bool ShouldSerializeRowSelectors( ) { return DefaultableBoolean.Default != this.rowSelectors; }

		/// <summary>Clears the RowSelectors setting.</summary>
		public void ResetRowSelectors( ) { this.rowSelectors = DefaultableBoolean.Default; }

		/// <summary>
		/// The override's RowSizing setting; RowSizing.Default when it is not set.
		/// </summary>
		public RowSizing RowSizing
		{
			get { return this.rowSizing; }
			set
			{
				// RowSizing.Default is the unset marker.
				if ( !Equals( value, this.rowSizing ) )
				{
					this.rowSizing = value;
					this.NotifyPropChange( PropertyIds.RowSizing );
				}
			}
		}

		/// <summary>Whether the RowSizing setting is set.</summary>
		public bool ShouldSerializeRowSizing( ) { return RowSizing.Default != this.rowSizing; }

		/// <summary>Clears the RowSizing setting.</summary>
		public void ResetRowSizing( ) { this.rowSizing = RowSizing.Default; }

		/// <summary>
		/// The override's RowSizingArea setting; RowSizingArea.Default when it is not set.
		/// </summary>
		public RowSizingArea RowSizingArea
		{
			get { return this.rowSizingArea; }
			set
			{
				// RowSizingArea.Default is the unset marker.
				if ( !Equals( value, this.rowSizingArea ) )
				{
					this.rowSizingArea = value;
					this.NotifyPropChange( PropertyIds.RowSizingArea );
				}
			}
		}

		/// <summary>Whether the RowSizingArea setting is set.</summary>
		public bool ShouldSerializeRowSizingArea( ) { return RowSizingArea.Default != this.rowSizingArea; }

		/// <summary>Clears the RowSizingArea setting.</summary>
		public void ResetRowSizingArea( ) { this.rowSizingArea = RowSizingArea.Default; }

		/// <summary>
		/// The override's RowSizingAutoMaxLines setting; -1 when it is not set.
		/// </summary>
		public int RowSizingAutoMaxLines
		{
			get { return this.rowSizingAutoMaxLines; }
			set
			{
				// -1 means unset, so 0 is a real, saved value.
				if ( !Equals( value, this.rowSizingAutoMaxLines ) )
				{
					this.rowSizingAutoMaxLines = value;
					this.NotifyPropChange( PropertyIds.RowSizingAutoMaxLines );
				}
			}
		}

		/// <summary>Whether the RowSizingAutoMaxLines setting is set.</summary>
		public bool ShouldSerializeRowSizingAutoMaxLines( ) { return -1 != this.rowSizingAutoMaxLines; }

		/// <summary>Clears the RowSizingAutoMaxLines setting.</summary>
		public void ResetRowSizingAutoMaxLines( ) { this.rowSizingAutoMaxLines = -1; }

		/// <summary>
		/// The override's RowSpacingAfter setting; -1 when it is not set.
		/// </summary>
		public int RowSpacingAfter
		{
			get { return this.rowSpacingAfter; }
			set
			{
				// -1 means unset for the spacing after rows.
				if ( !Equals( value, this.rowSpacingAfter ) )
				{
					this.rowSpacingAfter = value;
					this.NotifyPropChange( PropertyIds.RowSpacingAfter );
				}
			}
		}

		/// <summary>Whether the RowSpacingAfter setting is set.</summary>
		public bool ShouldSerializeRowSpacingAfter( ) { return -1 != this.rowSpacingAfter; }

		/// <summary>Clears the RowSpacingAfter setting.</summary>
		public void ResetRowSpacingAfter( ) { this.rowSpacingAfter = -1; }

		/// <summary>
		/// The override's RowSpacingBefore setting; -1 when it is not set.
		/// </summary>
		public int RowSpacingBefore
		{
			get { return this.rowSpacingBefore; }
			set
			{
				// -1 means unset for the spacing before rows.
				if ( !Equals( value, this.rowSpacingBefore ) )
				{
					this.rowSpacingBefore = value;
					this.NotifyPropChange( PropertyIds.RowSpacingBefore );
				}
			}
		}

		/// <summary>Whether the RowSpacingBefore setting is set.</summary>
		public bool ShouldSerializeRowSpacingBefore( ) { return -1 != this.rowSpacingBefore; }

		/// <summary>Clears the RowSpacingBefore setting.</summary>
		public void ResetRowSpacingBefore( ) { this.rowSpacingBefore = -1; }

		/// <summary>
		/// The override's SelectTypeCell setting; SelectType.Default when it is not set.
		/// </summary>
		public SelectType SelectTypeCell
		{
			get { return this.selectTypeCell; }
			set
			{
				// Changing SelectTypeCell does not touch the cached cell strategy. The next read
				// of SelectionStrategyCell finds the recorded type differs and builds a new
				// strategy. Setting Default makes that read return null.
				if ( !Equals( value, this.selectTypeCell ) )
				{
					this.selectTypeCell = value;
					this.NotifyPropChange( PropertyIds.SelectTypeCell );
				}
			}
		}

		/// <summary>Whether the SelectTypeCell setting is set.</summary>
		public bool ShouldSerializeSelectTypeCell( ) { return SelectType.Default != this.selectTypeCell; }

		/// <summary>Clears the SelectTypeCell setting.</summary>
		public void ResetSelectTypeCell( ) { this.selectTypeCell = SelectType.Default; }

		/// <summary>
		/// The override's SelectTypeCol setting; SelectType.Default when it is not set.
		/// </summary>
		public SelectType SelectTypeCol
		{
			get { return this.selectTypeCol; }
			set
			{
				// Drives ISelectionStrategyProvider.SelectionStrategyColumn. Changing the type
				// rebuilds the column strategy on its next read, and Default makes that read
				// return null.
				if ( !Equals( value, this.selectTypeCol ) )
				{
					this.selectTypeCol = value;
					this.NotifyPropChange( PropertyIds.SelectTypeCol );
				}
			}
		}

		/// <summary>Whether the SelectTypeCol setting is set.</summary>
		public bool ShouldSerializeSelectTypeCol( ) { return SelectType.Default != this.selectTypeCol; }

		/// <summary>Clears the SelectTypeCol setting.</summary>
		public void ResetSelectTypeCol( ) { this.selectTypeCol = SelectType.Default; }

		/// <summary>
		/// The override's SelectTypeGroupByRow setting; SelectType.Default when it is not set.
		/// </summary>
		public SelectType SelectTypeGroupByRow
		{
			get { return this.selectTypeGroupByRow; }
			set
			{
				// Drives the group-by row strategy, rebuilt on its next read after a change.
				if ( !Equals( value, this.selectTypeGroupByRow ) )
				{
					this.selectTypeGroupByRow = value;
					this.NotifyPropChange( PropertyIds.SelectTypeGroupByRow );
				}
			}
		}

		/// <summary>Whether the SelectTypeGroupByRow setting is set.</summary>
		public bool ShouldSerializeSelectTypeGroupByRow( ) { return SelectType.Default != this.selectTypeGroupByRow; }

		/// <summary>Clears the SelectTypeGroupByRow setting.</summary>
		public void ResetSelectTypeGroupByRow( ) { this.selectTypeGroupByRow = SelectType.Default; }

		/// <summary>
		/// The override's SelectTypeRow setting; SelectType.Default when it is not set.
		/// </summary>
		public SelectType SelectTypeRow
		{
			get { return this.selectTypeRow; }
			set
			{
				// Drives the row strategy. For example, after Single then Extended, the next read
				// builds a SelectionStrategyExtended.
				if ( !Equals( value, this.selectTypeRow ) )
				{
					this.selectTypeRow = value;
					this.NotifyPropChange( PropertyIds.SelectTypeRow );
				}
			}
		}

		/// <summary>Whether the SelectTypeRow setting is set.</summary>
		public bool ShouldSerializeSelectTypeRow( ) { return SelectType.Default != this.selectTypeRow; }

		/// <summary>Clears the SelectTypeRow setting.</summary>
		public void ResetSelectTypeRow( ) { this.selectTypeRow = SelectType.Default; }

		/// <summary>
		/// The override's SelectedAppearancesEnabled setting; DefaultableBoolean.Default when it is not set.
		/// </summary>
		public DefaultableBoolean SelectedAppearancesEnabled
		{
			get { return this.selectedAppearancesEnabled; }
			set
			{
				// A DefaultableBoolean; Default means unset.
				if ( !Equals( value, this.selectedAppearancesEnabled ) )
				{
					this.selectedAppearancesEnabled = value;
					this.NotifyPropChange( PropertyIds.SelectedAppearancesEnabled );
				}
			}
		}

		/// <summary>Whether the SelectedAppearancesEnabled setting is set.</summary>
		public bool ShouldSerializeSelectedAppearancesEnabled( ) { return DefaultableBoolean.Default != this.selectedAppearancesEnabled; }

		/// <summary>Clears the SelectedAppearancesEnabled setting.</summary>
		public void ResetSelectedAppearancesEnabled( ) { this.selectedAppearancesEnabled = DefaultableBoolean.Default; }

		/// <summary>
		/// The override's SequenceEmptyMessageRow setting; -1 when it is not set.
		/// </summary>
		public int SequenceEmptyMessageRow
		{
			get { return this.sequenceEmptyMessageRow; }
			set
			{
				// -1 means unset, so sequence 0 is a real, saved value.
				if ( !Equals( value, this.sequenceEmptyMessageRow ) )
				{
					this.sequenceEmptyMessageRow = value;
					this.NotifyPropChange( PropertyIds.SequenceEmptyMessageRow );
				}
			}
		}

		/// <summary>Whether the SequenceEmptyMessageRow setting is set.</summary>
		public bool ShouldSerializeSequenceEmptyMessageRow( ) { return -1 != this.sequenceEmptyMessageRow; }

		/// <summary>Clears the SequenceEmptyMessageRow setting.</summary>
		public void ResetSequenceEmptyMessageRow( ) { this.sequenceEmptyMessageRow = -1; }

		/// <summary>
		/// The override's SequenceFilterRow setting; -1 when it is not set.
		/// </summary>
		public int SequenceFilterRow
		{
			get { return this.sequenceFilterRow; }
			set
			{
				// -1 means unset for the filter row sequence.
				if ( !Equals( value, this.sequenceFilterRow ) )
				{
					this.sequenceFilterRow = value;
					this.NotifyPropChange( PropertyIds.SequenceFilterRow );
				}
			}
		}

		/// <summary>Whether the SequenceFilterRow setting is set.</summary>
		public bool ShouldSerializeSequenceFilterRow( ) { return -1 != this.sequenceFilterRow; }

		/// <summary>Clears the SequenceFilterRow setting.</summary>
		public void ResetSequenceFilterRow( ) { this.sequenceFilterRow = -1; }

		/// <summary>
		/// The override's SequenceFixedAddRow setting; -1 when it is not set.
		/// </summary>
		public int SequenceFixedAddRow
		{
			get { return this.sequenceFixedAddRow; }
			set
			{
				// -1 means unset for the fixed add row sequence.
				if ( !Equals( value, this.sequenceFixedAddRow ) )
				{
					this.sequenceFixedAddRow = value;
					this.NotifyPropChange( PropertyIds.SequenceFixedAddRow );
				}
			}
		}

		/// <summary>Whether the SequenceFixedAddRow setting is set.</summary>
		public bool ShouldSerializeSequenceFixedAddRow( ) { return -1 != this.sequenceFixedAddRow; }

		/// <summary>Clears the SequenceFixedAddRow setting.</summary>
		public void ResetSequenceFixedAddRow( ) { this.sequenceFixedAddRow = -1; }

		/// <summary>
		/// The override's SequenceSummaryRow setting; -1 when it is not set.
		/// </summary>
		public int SequenceSummaryRow
		{
			get { return this.sequenceSummaryRow; }
			set
			{
				// -1 means unset for the summary row sequence.
				if ( !Equals( value, this.sequenceSummaryRow ) )
				{
					this.sequenceSummaryRow = value;
					this.NotifyPropChange( PropertyIds.SequenceSummaryRow );
				}
			}
		}

		/// <summary>Whether the SequenceSummaryRow setting is set.</summary>
		public bool ShouldSerializeSequenceSummaryRow( ) { return -1 != this.sequenceSummaryRow; }

		/// <summary>Clears the SequenceSummaryRow setting.</summary>
		public void ResetSequenceSummaryRow( ) { this.sequenceSummaryRow = -1; }

		/// <summary>
		/// The override's SpecialRowSeparator setting; SpecialRowSeparator.Default when it is not set.
		/// </summary>
		public SpecialRowSeparator SpecialRowSeparator
		{
			get { return this.specialRowSeparator; }
			set
			{
				// SpecialRowSeparator.Default is the unset marker.
				if ( !Equals( value, this.specialRowSeparator ) )
				{
					this.specialRowSeparator = value;
					this.NotifyPropChange( PropertyIds.SpecialRowSeparator );
				}
			}
		}

		/// <summary>Whether the SpecialRowSeparator setting is set.</summary>
		public bool ShouldSerializeSpecialRowSeparator( ) { return SpecialRowSeparator.Default != this.specialRowSeparator; }

		/// <summary>Clears the SpecialRowSeparator setting.</summary>
		public void ResetSpecialRowSeparator( ) { this.specialRowSeparator = SpecialRowSeparator.Default; }

		/// <summary>
		/// The override's SpecialRowSeparatorHeight setting; -1 when it is not set.
		/// </summary>
		public int SpecialRowSeparatorHeight
		{
			get { return this.specialRowSeparatorHeight; }
			set
			{
				// -1 means unset, so a separator height of 0 is saved.
				if ( !Equals( value, this.specialRowSeparatorHeight ) )
				{
					this.specialRowSeparatorHeight = value;
					this.NotifyPropChange( PropertyIds.SpecialRowSeparatorHeight );
				}
			}
		}

		/// <summary>Whether the SpecialRowSeparatorHeight setting is set.</summary>
		public bool ShouldSerializeSpecialRowSeparatorHeight( ) { return -1 != this.specialRowSeparatorHeight; }

		/// <summary>Clears the SpecialRowSeparatorHeight setting.</summary>
		public void ResetSpecialRowSeparatorHeight( ) { this.specialRowSeparatorHeight = -1; }

		/// <summary>
		/// The override's SummaryFooterCaptionVisible setting; DefaultableBoolean.Default when it is not set.
		/// </summary>
		public DefaultableBoolean SummaryFooterCaptionVisible
		{
			get { return this.summaryFooterCaptionVisible; }
			set
			{
				// A DefaultableBoolean; Default means unset.
				if ( !Equals( value, this.summaryFooterCaptionVisible ) )
				{
					this.summaryFooterCaptionVisible = value;
					this.NotifyPropChange( PropertyIds.SummaryFooterCaptionVisible );
				}
			}
		}

		/// <summary>Whether the SummaryFooterCaptionVisible setting is set.</summary>
		public bool ShouldSerializeSummaryFooterCaptionVisible( ) { return DefaultableBoolean.Default != this.summaryFooterCaptionVisible; }

		/// <summary>Clears the SummaryFooterCaptionVisible setting.</summary>
		public void ResetSummaryFooterCaptionVisible( ) { this.summaryFooterCaptionVisible = DefaultableBoolean.Default; }

		/// <summary>
		/// The override's SupportDataErrorInfo setting; SupportDataErrorInfo.Default when it is not set.
		/// </summary>
		public SupportDataErrorInfo SupportDataErrorInfo
		{
			get { return this.supportDataErrorInfo; }
			set
			{
				// SupportDataErrorInfo.Default is the unset marker.
				if ( !Equals( value, this.supportDataErrorInfo ) )
				{
					this.supportDataErrorInfo = value;
					this.NotifyPropChange( PropertyIds.SupportDataErrorInfo );
				}
			}
		}

		/// <summary>Whether the SupportDataErrorInfo setting is set.</summary>
		public bool ShouldSerializeSupportDataErrorInfo( ) { return SupportDataErrorInfo.Default != this.supportDataErrorInfo; }

		/// <summary>Clears the SupportDataErrorInfo setting.</summary>
		public void ResetSupportDataErrorInfo( ) { this.supportDataErrorInfo = SupportDataErrorInfo.Default; }

		/// <summary>
		/// The override's TemplateAddRowPrompt setting; null when it is not set.
		/// </summary>
		public string TemplateAddRowPrompt
		{
			get { return this.templateAddRowPrompt; }
			set
			{
				// Content comparison. An empty prompt is stored and notified but not serialized,
				// so it reloads as null.
				if ( !Equals( value, this.templateAddRowPrompt ) )
				{
					this.templateAddRowPrompt = value;
					this.NotifyPropChange( PropertyIds.TemplateAddRowPrompt );
				}
			}
		}

		/// <summary>Whether the TemplateAddRowPrompt setting is set.</summary>
		public bool ShouldSerializeTemplateAddRowPrompt( ) { return null != this.templateAddRowPrompt && this.templateAddRowPrompt.Length > 0; }

		/// <summary>Clears the TemplateAddRowPrompt setting.</summary>
		public void ResetTemplateAddRowPrompt( ) { this.templateAddRowPrompt = null; }

		/// <summary>
		/// The override's TemplateAddRowSpacingAfter setting; -1 when it is not set.
		/// </summary>
		public int TemplateAddRowSpacingAfter
		{
			get { return this.templateAddRowSpacingAfter; }
			set
			{
				// -1 means unset for the spacing after the template add row.
				if ( !Equals( value, this.templateAddRowSpacingAfter ) )
				{
					this.templateAddRowSpacingAfter = value;
					this.NotifyPropChange( PropertyIds.TemplateAddRowSpacingAfter );
				}
			}
		}

		/// <summary>Whether the TemplateAddRowSpacingAfter setting is set.</summary>
		public bool ShouldSerializeTemplateAddRowSpacingAfter( ) { return -1 != this.templateAddRowSpacingAfter; }

		/// <summary>Clears the TemplateAddRowSpacingAfter setting.</summary>
		public void ResetTemplateAddRowSpacingAfter( ) { this.templateAddRowSpacingAfter = -1; }

		/// <summary>
		/// The override's TemplateAddRowSpacingBefore setting; -1 when it is not set.
		/// </summary>
		public int TemplateAddRowSpacingBefore
		{
			get { return this.templateAddRowSpacingBefore; }
			set
			{
				// -1 means unset for the spacing before the template add row.
				if ( !Equals( value, this.templateAddRowSpacingBefore ) )
				{
					this.templateAddRowSpacingBefore = value;
					this.NotifyPropChange( PropertyIds.TemplateAddRowSpacingBefore );
				}
			}
		}

		/// <summary>Whether the TemplateAddRowSpacingBefore setting is set.</summary>
		public bool ShouldSerializeTemplateAddRowSpacingBefore( ) { return -1 != this.templateAddRowSpacingBefore; }

		/// <summary>Clears the TemplateAddRowSpacingBefore setting.</summary>
		public void ResetTemplateAddRowSpacingBefore( ) { this.templateAddRowSpacingBefore = -1; }

		/// <summary>
		/// The override's TipStyleCell setting; TipStyle.Default when it is not set.
		/// </summary>
		public TipStyle TipStyleCell
		{
			get { return this.tipStyleCell; }
			set
			{
				// The four tip style settings share TipStyle, with Default as the unset marker.
				// This one covers cells.
				if ( !Equals( value, this.tipStyleCell ) )
				{
					this.tipStyleCell = value;
					this.NotifyPropChange( PropertyIds.TipStyleCell );
				}
			}
		}

		/// <summary>Whether the TipStyleCell setting is set.</summary>
		public bool ShouldSerializeTipStyleCell( ) { return TipStyle.Default != this.tipStyleCell; }

		/// <summary>Clears the TipStyleCell setting.</summary>
		public void ResetTipStyleCell( ) { this.tipStyleCell = TipStyle.Default; }

		/// <summary>
		/// The override's TipStyleHeader setting; TipStyle.Default when it is not set.
		/// </summary>
		public TipStyle TipStyleHeader
		{
			get { return this.tipStyleHeader; }
			set
			{
				// Tip style for headers.
				if ( !Equals( value, this.tipStyleHeader ) )
				{
					this.tipStyleHeader = value;
					this.NotifyPropChange( PropertyIds.TipStyleHeader );
				}
			}
		}

		/// <summary>Whether the TipStyleHeader setting is set.</summary>
		public bool ShouldSerializeTipStyleHeader( ) { return TipStyle.Default != this.tipStyleHeader; }

		/// <summary>Clears the TipStyleHeader setting.</summary>
		public void ResetTipStyleHeader( ) { this.tipStyleHeader = TipStyle.Default; }

		/// <summary>
		/// The override's TipStyleRowConnector setting; TipStyle.Default when it is not set.
		/// </summary>
		public TipStyle TipStyleRowConnector
		{
			get { return this.tipStyleRowConnector; }
			set
			{
				// Tip style for row connectors.
				if ( !Equals( value, this.tipStyleRowConnector ) )
				{
					this.tipStyleRowConnector = value;
					this.NotifyPropChange( PropertyIds.TipStyleRowConnector );
				}
			}
		}

		/// <summary>Whether the TipStyleRowConnector setting is set.</summary>
		public bool ShouldSerializeTipStyleRowConnector( ) { return TipStyle.Default != this.tipStyleRowConnector; }

		/// <summary>Clears the TipStyleRowConnector setting.</summary>
		public void ResetTipStyleRowConnector( ) { this.tipStyleRowConnector = TipStyle.Default; }

		/// <summary>
		/// The override's TipStyleScroll setting; TipStyle.Default when it is not set.
		/// </summary>
		public TipStyle TipStyleScroll
		{
			get { return this.tipStyleScroll; }
			set
			{
				// Tip style for scrolling.
				if ( !Equals( value, this.tipStyleScroll ) )
				{
					this.tipStyleScroll = value;
					this.NotifyPropChange( PropertyIds.TipStyleScroll );
				}
			}
		}

		/// <summary>Whether the TipStyleScroll setting is set.</summary>
		public bool ShouldSerializeTipStyleScroll( ) { return TipStyle.Default != this.tipStyleScroll; }

		/// <summary>Clears the TipStyleScroll setting.</summary>
		public void ResetTipStyleScroll( ) { this.tipStyleScroll = TipStyle.Default; }

		/// <summary>
		/// The override's UseExternalSummaryCalculator setting; DefaultableBoolean.Default when it is not set.
		/// </summary>
		public DefaultableBoolean UseExternalSummaryCalculator
		{
			get { return this.useExternalSummaryCalculator; }
			set
			{
				// A DefaultableBoolean; Default means unset.
				if ( !Equals( value, this.useExternalSummaryCalculator ) )
				{
					this.useExternalSummaryCalculator = value;
					this.NotifyPropChange( PropertyIds.UseExternalSummaryCalculator );
				}
			}
		}

		/// <summary>Whether the UseExternalSummaryCalculator setting is set.</summary>
		public bool ShouldSerializeUseExternalSummaryCalculator( ) { return DefaultableBoolean.Default != this.useExternalSummaryCalculator; }

		/// <summary>Clears the UseExternalSummaryCalculator setting.</summary>
		public void ResetUseExternalSummaryCalculator( ) { this.useExternalSummaryCalculator = DefaultableBoolean.Default; }

		/// <summary>
		/// The override's WrapHeaderText setting; DefaultableBoolean.Default when it is not set.
		/// </summary>
		public DefaultableBoolean WrapHeaderText
		{
			get { return this.wrapHeaderText; }
			set
			{
				// A DefaultableBoolean; Default means unset. This is the last scalar setting in
				// the ShouldSerialize and Reset chains.
				if ( !Equals( value, this.wrapHeaderText ) )
				{
					this.wrapHeaderText = value;
					this.NotifyPropChange( PropertyIds.WrapHeaderText );
				}
			}
		}

		/// <summary>Whether the WrapHeaderText setting is set.</summary>
		public bool ShouldSerializeWrapHeaderText( ) { return DefaultableBoolean.Default != this.wrapHeaderText; }

		/// <summary>Clears the WrapHeaderText setting.</summary>
		public void ResetWrapHeaderText( ) { this.wrapHeaderText = DefaultableBoolean.Default; }

		/// <summary>
		/// The override's CellAppearance.
		/// </summary>
		public AppearanceBase CellAppearance
		{
			// Reading creates the holder for the slot if it is missing, so even a read marks the
			// slot as allocated. To test without creating it, use HasAppearance or
			// GetAppearanceIfAllocated.
			get { return this.GetAppearance( OverrideAppearanceIndex.Cell ); }
			// Goes through SetAppearance, which makes sure the holder exists and skips when the
			// holder already has this appearance. Otherwise it stores the value and raises
			// CellAppearance.
			set { this.SetAppearance( OverrideAppearanceIndex.Cell, value, PropertyIds.CellAppearance ); }
		}

		/// <summary>
		/// The override's CardAreaAppearance.
		/// </summary>
		public AppearanceBase CardAreaAppearance
		{
			// Same read-allocates, set-through-SetAppearance pattern, on the CardArea slot (7).
			get { return this.GetAppearance( OverrideAppearanceIndex.CardArea ); }
			set { this.SetAppearance( OverrideAppearanceIndex.CardArea, value, PropertyIds.CardAreaAppearance ); }
		}

		/// <summary>
		/// The override's GroupByRowAppearance.
		/// </summary>
		public AppearanceBase GroupByRowAppearance
		{
			// Works on the GroupByRow slot; a read creates its holder.
			get { return this.GetAppearance( OverrideAppearanceIndex.GroupByRow ); }
			set { this.SetAppearance( OverrideAppearanceIndex.GroupByRow, value, PropertyIds.GroupByRowAppearance ); }
		}

		/// <summary>
		/// The override's HeaderAppearance.
		/// </summary>
		public AppearanceBase HeaderAppearance
		{
			// Works on the Header slot (37), which HeaderAppearance in the enum also names.
			get { return this.GetAppearance( OverrideAppearanceIndex.Header ); }
			set { this.SetAppearance( OverrideAppearanceIndex.Header, value, PropertyIds.HeaderAppearance ); }
		}

		/// <summary>
		/// The override's RowAppearance.
		/// </summary>
		public AppearanceBase RowAppearance
		{
			// Works on the Row slot (46), which RowAppearance in the enum also names.
			get { return this.GetAppearance( OverrideAppearanceIndex.Row ); }
			set { this.SetAppearance( OverrideAppearanceIndex.Row, value, PropertyIds.RowAppearance ); }
		}

		/// <summary>
		/// The override's TemplateAddRowAppearance.
		/// </summary>
		public AppearanceBase TemplateAddRowAppearance
		{
			// Works on the TemplateAddRowAppearance slot (58).
			get { return this.GetAppearance( OverrideAppearanceIndex.TemplateAddRowAppearance ); }
			set { this.SetAppearance( OverrideAppearanceIndex.TemplateAddRowAppearance, value, PropertyIds.TemplateAddRowAppearance ); }
		}

		/// <summary>
		/// The override's GroupByRowConnectorAppearance.
		/// </summary>
		public AppearanceBase GroupByRowConnectorAppearance
		{
			// No setter: callers work with the appearance this returns, and reading it creates the
			// slot's holder.
			get { return this.GetAppearance( OverrideAppearanceIndex.GroupByRowConnectorAppearance ); }
		}

		/// <summary>
		/// The override's ActiveRowAppearance.
		/// </summary>
		public AppearanceBase ActiveRowAppearance
		{
			// Reading creates the ActiveRow holder when missing; there is no setter.
			get { return this.GetAppearance( OverrideAppearanceIndex.ActiveRow ); }
		}

		/// <summary>
		/// The override's FilterCellAppearance.
		/// </summary>
		public AppearanceBase FilterCellAppearance
		{
			// Read-only and allocating, for the FilterCellAppearance slot.
			get { return this.GetAppearance( OverrideAppearanceIndex.FilterCellAppearance ); }
		}

		/// <summary>
		/// The override's FilterCellAppearanceActive.
		/// </summary>
		public AppearanceBase FilterCellAppearanceActive
		{
			// Read-only and allocating, for the FilterCellAppearanceActive slot.
			get { return this.GetAppearance( OverrideAppearanceIndex.FilterCellAppearanceActive ); }
		}

		/// <summary>
		/// The override's FilterClearButtonAppearance.
		/// </summary>
		public AppearanceBase FilterClearButtonAppearance
		{
			// Read-only and allocating, for the FilterClearButtonAppearance slot.
			get { return this.GetAppearance( OverrideAppearanceIndex.FilterClearButtonAppearance ); }
		}

		/// <summary>
		/// The override's FilterOperatorAppearance.
		/// </summary>
		public AppearanceBase FilterOperatorAppearance
		{
			// Read-only and allocating, for the FilterOperatorAppearance slot.
			get { return this.GetAppearance( OverrideAppearanceIndex.FilterOperatorAppearance ); }
		}

		/// <summary>
		/// The override's FixedRowAppearance.
		/// </summary>
		public AppearanceBase FixedRowAppearance
		{
			// Read-only and allocating, for the FixedRowAppearance slot.
			get { return this.GetAppearance( OverrideAppearanceIndex.FixedRowAppearance ); }
		}

		/// <summary>
		/// The override's RowSelectorAppearance.
		/// </summary>
		public AppearanceBase RowSelectorAppearance
		{
			// Read-only and allocating, for the RowSelector slot.
			get { return this.GetAppearance( OverrideAppearanceIndex.RowSelector ); }
		}

		/// <summary>
		/// The override's SelectedRowAppearance.
		/// </summary>
		public AppearanceBase SelectedRowAppearance
		{
			// Reading creates the SelectedRow holder. HasSelectedRowAppearance tests the same slot
			// without doing so.
			get { return this.GetAppearance( OverrideAppearanceIndex.SelectedRow ); }
		}

		/// <summary>
		/// The override's SpecialRowSeparatorAppearance.
		/// </summary>
		public AppearanceBase SpecialRowSeparatorAppearance
		{
			// Read-only and allocating, for the SpecialRowSeparatorAppearance slot.
			get { return this.GetAppearance( OverrideAppearanceIndex.SpecialRowSeparatorAppearance ); }
		}

		/// <summary>
		/// The override's SummaryFooterAppearance.
		/// </summary>
		public AppearanceBase SummaryFooterAppearance
		{
			// Read-only and allocating, for the SummaryFooterAppearance slot.
			get { return this.GetAppearance( OverrideAppearanceIndex.SummaryFooterAppearance ); }
		}

		/// <summary>
		/// The override's SummaryFooterCaptionAppearance.
		/// </summary>
		public AppearanceBase SummaryFooterCaptionAppearance
		{
			// Read-only and allocating, for the SummaryFooterCaptionAppearance slot.
			get { return this.GetAppearance( OverrideAppearanceIndex.SummaryFooterCaptionAppearance ); }
		}

		/// <summary>
		/// The override's SummaryValueAppearance.
		/// </summary>
		public AppearanceBase SummaryValueAppearance
		{
			// Read-only and allocating, for the SummaryValueAppearance slot.
			get { return this.GetAppearance( OverrideAppearanceIndex.SummaryValueAppearance ); }
		}

		/// <summary>
		/// Whether the override has the appearance allocated.
		/// </summary>
		public bool HasRowAlternateAppearance
		{
			// Tests the RowAlternate slot without creating it. It is false when the array or slot
			// is null, or when the holder has no appearance.
			get { return this.HasAppearance( OverrideAppearanceIndex.RowAlternate ); }
		}

		/// <summary>
		/// Whether the override has the appearance allocated.
		/// </summary>
		public bool HasSelectedRowAppearance
		{
			// Unlike SelectedRowAppearance, this read creates no holder.
			get { return this.HasAppearance( OverrideAppearanceIndex.SelectedRow ); }
		}

		/// <summary>
		/// The override's drag and drop indicator settings, created when first asked for.
		/// </summary>
		public DragDropIndicatorSettings DragDropIndicatorSettings
		{
			get
			{
				// Created on the first read and hooked to SubObjectPropChangeHandler once, so
				// later reads return the same instance.
				if ( null == this.dragDropIndicatorSettings )
				{
					this.dragDropIndicatorSettings = new DragDropIndicatorSettings( );
					// The subscription is made only when the instance is created, so the handler
					// is never attached twice.
					this.dragDropIndicatorSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.dragDropIndicatorSettings;
			}
		}

		/// <summary>
		/// Whether the drag and drop indicator settings were created.
		/// </summary>
		public bool HasDragDropIndicatorSettings
		{
			// Tests the field without creating the settings.
			get { return null != this.dragDropIndicatorSettings; }
		}

		#region ISelectionStrategyProvider

		/// <summary>
		/// The strategy of the select type of the override, null when the type is not set or the layout's grid is not
		/// an UltraGrid. The strategy of a type is created once.
		/// </summary>
		private SelectionStrategyBase GetSelectionStrategy( SelectType selectType, ref SelectionStrategyBase cached, ref SelectType cachedType )
		{
			// The grid comes from the layout and must be an UltraGrid. With no layout or another
			// kind of grid, null is returned and the cache is left as it was.
			UltraGrid grid = null != this.layout ? this.layout.Grid as UltraGrid : null;
			// Default means the override does not set this select type, so no strategy is returned
			// and the cache is not touched.
			if ( null == grid || SelectType.Default == selectType )
				return null;

			// The cache is rebuilt when it is empty or was built for another type. For example,
			// when SelectTypeRow goes from Single to Extended, the cached row strategy was built
			// for Single, so a SelectionStrategyExtended replaces it. Going back to Single builds
			// a new SelectionStrategySingle rather than restoring the old one.
			if ( null == cached || cachedType != selectType )
			{
				// The type is recorded through the ref parameter before building, so the next call
				// with the same type reuses the result.
				cachedType = selectType;
				switch ( selectType )
				{
					case SelectType.None:
						cached = new SelectionStrategyNone( grid );
						break;
					case SelectType.Single:
						cached = new SelectionStrategySingle( grid );
						break;
					case SelectType.SingleAutoDrag:
						cached = new SelectionStrategySingleAutoDrag( grid );
						break;
					case SelectType.Extended:
						cached = new SelectionStrategyExtended( grid );
						break;
					// Each value not named above, ExtendedAutoDrag included, gets a
					// SelectionStrategyExtendedAutoDrag.
					default:
						cached = new SelectionStrategyExtendedAutoDrag( grid );
						break;
				}
			}

			// A strategy built earlier is returned as it is, with the grid it was built with.
			return cached;
		}

		/// <summary>
		/// Each interface property pairs one select type setting with its own cache fields, passed
		/// by ref so GetSelectionStrategy can replace them. This one serves cells.
		/// </summary>
		SelectionStrategyBase ISelectionStrategyProvider.SelectionStrategyCell
		{
			get { return this.GetSelectionStrategy( this.selectTypeCell, ref this.selectionStrategyCell, ref this.selectionStrategyCellType ); }
		}

		/// <summary>
		/// Serves rows from SelectTypeRow and the row cache pair.
		/// </summary>
		SelectionStrategyBase ISelectionStrategyProvider.SelectionStrategyRow
		{
			get { return this.GetSelectionStrategy( this.selectTypeRow, ref this.selectionStrategyRow, ref this.selectionStrategyRowType ); }
		}

		/// <summary>
		/// Serves group-by rows from SelectTypeGroupByRow.
		/// </summary>
		SelectionStrategyBase ISelectionStrategyProvider.SelectionStrategyGroupByRow
		{
			get { return this.GetSelectionStrategy( this.selectTypeGroupByRow, ref this.selectionStrategyGroupByRow, ref this.selectionStrategyGroupByRowType ); }
		}

		/// <summary>
		/// Serves columns. The setting it reads is named SelectTypeCol.
		/// </summary>
		SelectionStrategyBase ISelectionStrategyProvider.SelectionStrategyColumn
		{
			get { return this.GetSelectionStrategy( this.selectTypeCol, ref this.selectionStrategyColumn, ref this.selectionStrategyColumnType ); }
		}

		#endregion // ISelectionStrategyProvider

		#region Appearances

		internal bool HasAppearance( OverrideAppearanceIndex index )
		{
			// Reads without allocating: a null array, a null slot and a holder without an
			// appearance all give false.
			return null != this.appearanceHolders && null != this.appearanceHolders[(int)index] && this.appearanceHolders[(int)index].HasAppearance;
		}

		internal AppearanceBase GetAppearanceIfAllocated( OverrideAppearanceIndex index )
		{
			// Returns null instead of creating a holder. GetAppearance runs only after
			// HasAppearance found the slot filled, so it allocates nothing new.
			return this.HasAppearance( index ) ? this.GetAppearance( index ) : null;
		}

		internal void SetAppearance( OverrideAppearanceIndex index, AppearanceBase value, PropertyIds id )
		{
			// Called for its side effect: it makes sure the array and the holder at index exist
			// and are bound to the layout's appearances. The next line can then index without a
			// null check.
			this.GetAppearance( index );
			AppearanceHolder holder = this.appearanceHolders[(int)index];
			// The assignment and the notification are skipped when the holder already has an
			// appearance equal to value. A holder without one always takes the value, even null.
			if ( holder.HasAppearance && holder.Appearance == value )
				return;

			// The notification follows the store, so listeners see the new appearance.
			holder.Appearance = value;
			this.NotifyPropChange( id );
		}

		internal AppearanceBase GetAppearance( OverrideAppearanceIndex index )
		{
			// The array is allocated for every slot at once, 60 entries from 0 to
			// TemplateAddRowCellAppearance (59). The holders inside it are created one at a time.
			if ( null == this.appearanceHolders )
				this.appearanceHolders = new AppearanceHolder[(int)OverrideAppearanceIndex.TemplateAddRowCellAppearance + 1];

			AppearanceHolder holder = this.appearanceHolders[(int)index];
			// A missing holder is created and subscribed once to SubObjectPropChangeHandler, so
			// changes inside it reach this override. The same holder is never subscribed twice.
			if ( null == holder )
			{
				holder = new AppearanceHolder( );
				holder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				this.appearanceHolders[(int)index] = holder;
			}

			// Rebound on each call while a layout is known, which also covers holders created or
			// deserialized before InitLayout ran.
			if ( null != this.layout )
				holder.Collection = this.layout.Appearances;

			// Returns the holder's appearance, which is what the public appearance properties hand
			// out.
			return holder.Appearance;
		}

		private bool ShouldSerializeAppearanceHolders( )
		{
			// True as soon as one holder has something to save; null slots are skipped.
			// GetObjectData and ShouldSerialize both rely on this to decide whether the whole
			// array is written.
			if ( null != this.appearanceHolders )
			{
				foreach ( AppearanceHolder holder in this.appearanceHolders )
				{
					if ( null != holder && holder.ShouldSerialize( ) )
						return true;
				}
			}

			return false;
		}

		#endregion // Appearances

		/// <summary>
		/// Whether any setting or appearance of the override is set.
		/// </summary>
		public override bool ShouldSerialize( )
		{
			// Short-circuits: the first setting that differs from its marker ends the check. The
			// appearance holders and then the base class are asked only when no scalar setting is
			// set.
			return
				this.ShouldSerializeActiveAppearancesEnabled( ) ||
				this.ShouldSerializeActiveCellBorderThickness( ) ||
				this.ShouldSerializeAddRowEditNotificationInterface( ) ||
				this.ShouldSerializeAllowAddNew( ) ||
				this.ShouldSerializeAllowColMoving( ) ||
				this.ShouldSerializeAllowColSizing( ) ||
				this.ShouldSerializeAllowColSwapping( ) ||
				this.ShouldSerializeAllowDelete( ) ||
				this.ShouldSerializeAllowEditingBandHeaders( ) ||
				this.ShouldSerializeAllowEditingColumnHeaders( ) ||
				this.ShouldSerializeAllowEditingGroupHeaders( ) ||
				this.ShouldSerializeAllowGroupBy( ) ||
				this.ShouldSerializeAllowGroupCollapsing( ) ||
				this.ShouldSerializeAllowGroupMoving( ) ||
				this.ShouldSerializeAllowGroupSwapping( ) ||
				this.ShouldSerializeAllowMultiCellOperations( ) ||
				this.ShouldSerializeAllowRowFiltering( ) ||
				this.ShouldSerializeAllowRowLayoutCellSizing( ) ||
				this.ShouldSerializeAllowRowLayoutCellSpanSizing( ) ||
				this.ShouldSerializeAllowRowLayoutColMoving( ) ||
				this.ShouldSerializeAllowRowLayoutLabelSizing( ) ||
				this.ShouldSerializeAllowRowLayoutLabelSpanSizing( ) ||
				this.ShouldSerializeAllowRowSummaries( ) ||
				this.ShouldSerializeAllowUpdate( ) ||
				this.ShouldSerializeAutoEditMode( ) ||
				this.ShouldSerializeAutoResizeColumnWidthOptions( ) ||
				this.ShouldSerializeBorderStyleCardArea( ) ||
				this.ShouldSerializeBorderStyleCell( ) ||
				this.ShouldSerializeBorderStyleEmptyMessageRow( ) ||
				this.ShouldSerializeBorderStyleFilterCell( ) ||
				this.ShouldSerializeBorderStyleFilterOperator( ) ||
				this.ShouldSerializeBorderStyleFilterRow( ) ||
				this.ShouldSerializeBorderStyleHeader( ) ||
				this.ShouldSerializeBorderStyleRow( ) ||
				this.ShouldSerializeBorderStyleRowSelector( ) ||
				this.ShouldSerializeBorderStyleSpecialRowSeparator( ) ||
				this.ShouldSerializeBorderStyleSummaryFooter( ) ||
				this.ShouldSerializeBorderStyleSummaryFooterCaption( ) ||
				this.ShouldSerializeBorderStyleSummaryValue( ) ||
				this.ShouldSerializeBorderStyleTemplateAddRow( ) ||
				this.ShouldSerializeButtonStyle( ) ||
				this.ShouldSerializeCardSpacing( ) ||
				this.ShouldSerializeCellClickAction( ) ||
				this.ShouldSerializeCellMultiLine( ) ||
				this.ShouldSerializeCellPadding( ) ||
				this.ShouldSerializeCellSpacing( ) ||
				this.ShouldSerializeColumnAutoSizeMode( ) ||
				this.ShouldSerializeColumnHeaderTextOrientation( ) ||
				this.ShouldSerializeColumnSizingArea( ) ||
				this.ShouldSerializeDefaultColWidth( ) ||
				this.ShouldSerializeDefaultRowHeight( ) ||
				this.ShouldSerializeDefaultSummaryRowHeight( ) ||
				this.ShouldSerializeEditorComponent( ) ||
				this.ShouldSerializeExpansionIndicator( ) ||
				this.ShouldSerializeFilterClearButtonLocation( ) ||
				this.ShouldSerializeFilterIgnoreDiacritics( ) ||
				this.ShouldSerializeFilterOperandDropDownItems( ) ||
				this.ShouldSerializeFilterRowPrompt( ) ||
				this.ShouldSerializeFilterRowSpacingAfter( ) ||
				this.ShouldSerializeFilterRowSpacingBefore( ) ||
				this.ShouldSerializeFilterUIProvider( ) ||
				this.ShouldSerializeFilterUIType( ) ||
				this.ShouldSerializeFixHeadersOnRight( ) ||
				this.ShouldSerializeFixedCellSeparatorColor( ) ||
				this.ShouldSerializeFixedHeaderIndicator( ) ||
				this.ShouldSerializeFixedRowIndicator( ) ||
				this.ShouldSerializeFixedRowSortOrder( ) ||
				this.ShouldSerializeFixedRowStyle( ) ||
				this.ShouldSerializeFixedRowsLimit( ) ||
				this.ShouldSerializeFormulaRowIndexSource( ) ||
				this.ShouldSerializeGroupByRowDescriptionMask( ) ||
				this.ShouldSerializeGroupByRowExpansionStyle( ) ||
				this.ShouldSerializeGroupByRowInitialExpansionState( ) ||
				this.ShouldSerializeGroupByRowPadding( ) ||
				this.ShouldSerializeGroupByRowSpacingAfter( ) ||
				this.ShouldSerializeGroupByRowSpacingBefore( ) ||
				this.ShouldSerializeGroupBySummaryDisplayStyle( ) ||
				this.ShouldSerializeGroupHeaderTextOrientation( ) ||
				this.ShouldSerializeHeaderCheckBoxAlignment( ) ||
				this.ShouldSerializeHeaderCheckBoxSynchronization( ) ||
				this.ShouldSerializeHeaderCheckBoxVisibility( ) ||
				this.ShouldSerializeHeaderClickAction( ) ||
				this.ShouldSerializeHeaderPlacement( ) ||
				this.ShouldSerializeHeaderStyle( ) ||
				this.ShouldSerializeInitialSortDirection( ) ||
				this.ShouldSerializeMaxSelectedCells( ) ||
				this.ShouldSerializeMaxSelectedRows( ) ||
				this.ShouldSerializeMinRowHeight( ) ||
				this.ShouldSerializeMinSummaryRowHeight( ) ||
				this.ShouldSerializeMultiCellSelectionMode( ) ||
				this.ShouldSerializeNoRowsInDataSourceMessageEnabled( ) ||
				this.ShouldSerializeNoRowsInDataSourceMessageText( ) ||
				this.ShouldSerializeNoVisibleRowsMessageEnabled( ) ||
				this.ShouldSerializeNoVisibleRowsMessageText( ) ||
				this.ShouldSerializeRowEditTemplateRowSelectorImage( ) ||
				this.ShouldSerializeRowEditTemplateUIType( ) ||
				this.ShouldSerializeRowFilterAction( ) ||
				this.ShouldSerializeRowFilterMode( ) ||
				this.ShouldSerializeRowLayoutCellNavigationVertical( ) ||
				this.ShouldSerializeRowSelectorHeaderStyle( ) ||
				this.ShouldSerializeRowSelectorNumberStyle( ) ||
				this.ShouldSerializeRowSelectorStyle( ) ||
				this.ShouldSerializeRowSelectorWidth( ) ||
				this.ShouldSerializeRowSelectors( ) ||
				this.ShouldSerializeRowSizing( ) ||
				this.ShouldSerializeRowSizingArea( ) ||
				this.ShouldSerializeRowSizingAutoMaxLines( ) ||
				this.ShouldSerializeRowSpacingAfter( ) ||
				this.ShouldSerializeRowSpacingBefore( ) ||
				this.ShouldSerializeSelectTypeCell( ) ||
				this.ShouldSerializeSelectTypeCol( ) ||
				this.ShouldSerializeSelectTypeGroupByRow( ) ||
				this.ShouldSerializeSelectTypeRow( ) ||
				this.ShouldSerializeSelectedAppearancesEnabled( ) ||
				this.ShouldSerializeSequenceEmptyMessageRow( ) ||
				this.ShouldSerializeSequenceFilterRow( ) ||
				this.ShouldSerializeSequenceFixedAddRow( ) ||
				this.ShouldSerializeSequenceSummaryRow( ) ||
				this.ShouldSerializeSpecialRowSeparator( ) ||
				this.ShouldSerializeSpecialRowSeparatorHeight( ) ||
				this.ShouldSerializeSummaryFooterCaptionVisible( ) ||
				this.ShouldSerializeSupportDataErrorInfo( ) ||
				this.ShouldSerializeTemplateAddRowPrompt( ) ||
				this.ShouldSerializeTemplateAddRowSpacingAfter( ) ||
				this.ShouldSerializeTemplateAddRowSpacingBefore( ) ||
				this.ShouldSerializeTipStyleCell( ) ||
				this.ShouldSerializeTipStyleHeader( ) ||
				this.ShouldSerializeTipStyleRowConnector( ) ||
				this.ShouldSerializeTipStyleScroll( ) ||
				this.ShouldSerializeUseExternalSummaryCalculator( ) ||
				this.ShouldSerializeWrapHeaderText( ) ||
				this.ShouldSerializeAppearanceHolders( ) ||
				base.ShouldSerialize( );
		}

		/// <summary>
		/// Clears every setting and appearance of the override.
		/// </summary>
		public override void Reset( )
		{
			// Each Reset method writes its field without notifying, so the single Override
			// notification at the end stands for the whole reset. The order of the calls does not
			// matter, since no reset reads another field.
			this.ResetActiveAppearancesEnabled( );
			this.ResetActiveCellBorderThickness( );
			this.ResetAddRowEditNotificationInterface( );
			this.ResetAllowAddNew( );
			this.ResetAllowColMoving( );
			this.ResetAllowColSizing( );
			this.ResetAllowColSwapping( );
			this.ResetAllowDelete( );
			this.ResetAllowEditingBandHeaders( );
			this.ResetAllowEditingColumnHeaders( );
			this.ResetAllowEditingGroupHeaders( );
			this.ResetAllowGroupBy( );
			this.ResetAllowGroupCollapsing( );
			this.ResetAllowGroupMoving( );
			this.ResetAllowGroupSwapping( );
			this.ResetAllowMultiCellOperations( );
			this.ResetAllowRowFiltering( );
			this.ResetAllowRowLayoutCellSizing( );
			this.ResetAllowRowLayoutCellSpanSizing( );
			this.ResetAllowRowLayoutColMoving( );
			this.ResetAllowRowLayoutLabelSizing( );
			this.ResetAllowRowLayoutLabelSpanSizing( );
			this.ResetAllowRowSummaries( );
			this.ResetAllowUpdate( );
			this.ResetAutoEditMode( );
			this.ResetAutoResizeColumnWidthOptions( );
			this.ResetBorderStyleCardArea( );
			this.ResetBorderStyleCell( );
			this.ResetBorderStyleEmptyMessageRow( );
			this.ResetBorderStyleFilterCell( );
			this.ResetBorderStyleFilterOperator( );
			this.ResetBorderStyleFilterRow( );
			this.ResetBorderStyleHeader( );
			this.ResetBorderStyleRow( );
			this.ResetBorderStyleRowSelector( );
			this.ResetBorderStyleSpecialRowSeparator( );
			this.ResetBorderStyleSummaryFooter( );
			this.ResetBorderStyleSummaryFooterCaption( );
			this.ResetBorderStyleSummaryValue( );
			this.ResetBorderStyleTemplateAddRow( );
			this.ResetButtonStyle( );
			this.ResetCardSpacing( );
			this.ResetCellClickAction( );
			this.ResetCellMultiLine( );
			this.ResetCellPadding( );
			this.ResetCellSpacing( );
			this.ResetColumnAutoSizeMode( );
			this.ResetColumnHeaderTextOrientation( );
			this.ResetColumnSizingArea( );
			this.ResetDefaultColWidth( );
			this.ResetDefaultRowHeight( );
			this.ResetDefaultSummaryRowHeight( );
			this.ResetEditorComponent( );
			this.ResetExpansionIndicator( );
			this.ResetFilterClearButtonLocation( );
			this.ResetFilterIgnoreDiacritics( );
			this.ResetFilterOperandDropDownItems( );
			this.ResetFilterRowPrompt( );
			this.ResetFilterRowSpacingAfter( );
			this.ResetFilterRowSpacingBefore( );
			this.ResetFilterUIProvider( );
			this.ResetFilterUIType( );
			this.ResetFixHeadersOnRight( );
			this.ResetFixedCellSeparatorColor( );
			this.ResetFixedHeaderIndicator( );
			this.ResetFixedRowIndicator( );
			this.ResetFixedRowSortOrder( );
			this.ResetFixedRowStyle( );
			this.ResetFixedRowsLimit( );
			this.ResetFormulaRowIndexSource( );
			this.ResetGroupByRowDescriptionMask( );
			this.ResetGroupByRowExpansionStyle( );
			this.ResetGroupByRowInitialExpansionState( );
			this.ResetGroupByRowPadding( );
			this.ResetGroupByRowSpacingAfter( );
			this.ResetGroupByRowSpacingBefore( );
			this.ResetGroupBySummaryDisplayStyle( );
			this.ResetGroupHeaderTextOrientation( );
			this.ResetHeaderCheckBoxAlignment( );
			this.ResetHeaderCheckBoxSynchronization( );
			this.ResetHeaderCheckBoxVisibility( );
			this.ResetHeaderClickAction( );
			this.ResetHeaderPlacement( );
			this.ResetHeaderStyle( );
			this.ResetInitialSortDirection( );
			this.ResetMaxSelectedCells( );
			this.ResetMaxSelectedRows( );
			this.ResetMinRowHeight( );
			this.ResetMinSummaryRowHeight( );
			this.ResetMultiCellSelectionMode( );
			this.ResetNoRowsInDataSourceMessageEnabled( );
			this.ResetNoRowsInDataSourceMessageText( );
			this.ResetNoVisibleRowsMessageEnabled( );
			this.ResetNoVisibleRowsMessageText( );
			this.ResetRowEditTemplateRowSelectorImage( );
			this.ResetRowEditTemplateUIType( );
			this.ResetRowFilterAction( );
			this.ResetRowFilterMode( );
			this.ResetRowLayoutCellNavigationVertical( );
			this.ResetRowSelectorHeaderStyle( );
			this.ResetRowSelectorNumberStyle( );
			this.ResetRowSelectorStyle( );
			this.ResetRowSelectorWidth( );
			this.ResetRowSelectors( );
			this.ResetRowSizing( );
			this.ResetRowSizingArea( );
			this.ResetRowSizingAutoMaxLines( );
			this.ResetRowSpacingAfter( );
			this.ResetRowSpacingBefore( );
			// Resetting the select types leaves the cached strategies in place. Their next reads
			// see Default and return null.
			this.ResetSelectTypeCell( );
			this.ResetSelectTypeCol( );
			this.ResetSelectTypeGroupByRow( );
			this.ResetSelectTypeRow( );
			this.ResetSelectedAppearancesEnabled( );
			this.ResetSequenceEmptyMessageRow( );
			this.ResetSequenceFilterRow( );
			this.ResetSequenceFixedAddRow( );
			this.ResetSequenceSummaryRow( );
			this.ResetSpecialRowSeparator( );
			this.ResetSpecialRowSeparatorHeight( );
			this.ResetSummaryFooterCaptionVisible( );
			this.ResetSupportDataErrorInfo( );
			this.ResetTemplateAddRowPrompt( );
			this.ResetTemplateAddRowSpacingAfter( );
			this.ResetTemplateAddRowSpacingBefore( );
			this.ResetTipStyleCell( );
			this.ResetTipStyleHeader( );
			this.ResetTipStyleRowConnector( );
			this.ResetTipStyleScroll( );
			this.ResetUseExternalSummaryCalculator( );
			this.ResetWrapHeaderText( );

			// Holders are reset in place and stay in the array, still subscribed, so a later read
			// of an appearance reuses them.
			if ( null != this.appearanceHolders )
			{
				foreach ( AppearanceHolder holder in this.appearanceHolders )
				{
					if ( null != holder )
						holder.Reset( );
				}
			}

			// The tag is cleared as well, so a reset override also drops what SerializeTag would
			// have written.
			this.ResetTag( );
			// Raised exactly once, even when nothing was set before the call.
			this.NotifyPropChange( PropertyIds.Override );
		}
	}
}
