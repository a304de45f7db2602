using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridBand
	{
		#region Fields

		// The band's binding: the data member it is bound through and the lists it last saw.
		private string dataMember;
		private System.Collections.IList cachedList;
		private System.Collections.IList lastBoundList;

		// The row being added through the band's binding manager, and the row added last.
		internal UltraGridRow addedRow;
		private UltraGridRow lastAddedRow;
		internal bool lastAddedRowAddedThroughGrid;

		// The header check boxes' states per column, and whether each cached state still holds.
		private Dictionary<UltraGridColumn, CheckState> checkStateCache = new Dictionary<UltraGridColumn, CheckState>( );
		private Dictionary<UltraGridColumn, bool> checkStateCacheValidHashTable = new Dictionary<UltraGridColumn, bool>( );

		// The fixed headers on each side, as last verified.
		private HeaderBase[] leftFixedHeadersCached;
		private HeaderBase[] rightFixedHeadersCached;

		// Synchronized row heights: the extent change still to apply, and the guard against
		// synchronizing while synchronizing.
		private int synchronizationAdjustment;
		private bool isSynchronizingRowHeights;

		// Cached font heights and widths.
		private int cachedColHdrFontHeight;
		private int cachedGroupHdrFontHeight;
		private int cachedCardLabelAreaWidth;
		private int cachedCardLabelFontHeight;
		private int cachedCardCaptionFontHeight;

		private AccessibleObject colHeadersAccessibilityObject;
		private Image rowEditTemplateRowSelectorImageDefault;

		#endregion // Fields
	}
}
