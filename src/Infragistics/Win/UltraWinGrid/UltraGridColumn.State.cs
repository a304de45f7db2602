using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		#region Fields

		// The settings the column copies, serializes and resolves through its properties.
		private Activation activation;
		private CellClickAction cellClickAction;
		private DefaultableBoolean hiddenWhenGroupBy;
		private DefaultableBoolean ignoreMultiCellOperation;
		private DefaultableBoolean showCalculatingText;
		private IFormatProvider formatInfo;
		private object defaultAddRowCellValue;
		private object formulaErrorValue;
		private bool hasWidthSet;

		// The column's place in its band's columns collection; -1 until it is looked up.
		private int index = -1;

		// The column's editors and the owner info they are handed.
		private EmbeddableEditorBase embeddableEditor;
		private EmbeddableEditorBase lastEmbeddableEditor;
		private EmbeddableEditorBase lastCachedStyleEditor;
		private ColumnStyle lastCachedStyle;
		private EditorWithCombo defaultEditorWithCombo;
		private EmbeddableEditorOwnerInfo editorOwnerInfo;
		private bool defaultEditorDirtyFlag = true;
		private int verifyEditorVersionNumber;

		// Cached metrics and states, with the versions they were verified against.
		private Size cachedCardLabelSize;
		private Size cachedCardLabelSize_Prev;
		private Size cachedCellSizeDefault;
		private bool cachedIsChaptered;
		private int verifiedColumnHeaderHeightVersionNumber = -1;
		private WeakReference lastCheckedRadioButtonCellRef;
		private bool shouldCheckForImageCellValue = true;
		internal bool isSynchronized;

		// The data column behind the column's property descriptor, found once for the descriptor it was found for;
		// both are cleared when the column gets another descriptor.
		private System.Data.DataColumn cachedDataColumn;
		private System.ComponentModel.PropertyDescriptor cachedDataColumn_lastPropDesc;

		// The internal id of the column's group, read when the column is loaded and resolved to the group when the
		// band's initialization ends; 0 for none.
		internal int groupId;

		// The sort indicator and group-by state a clone proposes to event handlers.
		private SortIndicator tempSortIndicator;
		private bool tempIsGroupByColumn;

		#endregion // Fields
	}
}
