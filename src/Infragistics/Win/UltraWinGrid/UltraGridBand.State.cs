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

		// Settings copied with the band that have no property of their own here.
		private int groupHeaderLines;
		internal bool addedInBandsSerializer;

		// Versions: the counters the band bumps, and the versions its caches were verified
		// against (-1 before the first verification).
		private int fixedHeadersVerifyVersion;
		private int synchronizedRowHeightVersion;
		private int verifiedFixedHeadersVersion = -1;
		private int verifiedGrandVerifyVersion = -1;
		private int verifiedIsFilterUIEnabledVersionNumber = -1;
		private int currentHeaderCheckBoxSynchronizationVersion = -1;
		private int cachedRowSelectorNumberWidth_VerifiedVersion = -1;

		// Other cached values.
		private int cachedRowConnectorLineOffset;
		private bool cachedContainsCheckboxOnTopOrBottom;
		private bool allColumnsDisallowFiltering;
		private int bandExtent_BeforeAutoFitExtendLastColumn;

		#endregion // Fields
	}
}
