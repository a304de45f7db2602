/*
 * Holds a grid column's state, meaning its owning band and the settings it serializes, and builds
 * a column for a band. The keyless constructor passes an empty key to the keyed one. The keyed
 * constructor calls Reset first and stores the band only afterwards. Layout is read through the
 * band, so it is null for a column without a band.
 */
using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		#region Fields

		/// <summary>
		/// The column's owner, assigned once in the constructor and read by Band and Layout; Layout
		/// checks it for null before using it.
		/// </summary>
		private UltraGridBand band;

		// The settings the column serializes.
		private DefaultableBoolean allowGroupBy;
		private DefaultableBoolean allowRowFiltering;
		private AllowRowSummaries allowRowSummaries;
		private AutoSuggestFilterMode autoCompleteFilterMode;
		private ColumnAutoSizeMode autoSizeMode;
		private bool bound;
		private AppearanceHolder cellAppearanceHolder;
		private AppearanceHolder cellButtonAppearanceHolder;
		private System.Windows.Forms.CharacterCasing characterCasing;
		private string columnChooserCaption;
		private System.Collections.IComparer comparer;
		private string customFilterDialogCaption;
		private string editorComponentName;
		private string editorControlName;
		private ExcludeFromColumnChooser excludeFromColumnChooser;
		private AppearanceHolder filterCellAppearanceHolder;
		private DefaultableBoolean filterClearButtonVisible;
		private FilterOperandDropDownItems filterOperandDropDownItems;
		private AppearanceHolder filterOperatorAppearanceHolder;
		private FilterOperatorDropDownItems filterOperatorDropDownItems;
		private string format;
		private AppearanceHolder formulaErrorAppearanceHolder;
		private System.Collections.IComparer groupByComparer;
		private IGroupByEvaluator groupByEvaluator;
		private AppearanceHolder groupByRowAppearanceHolder;
		private AppearanceHolder groupByRowConnectorAppearanceHolder;
		private DefaultableBoolean hiddenWhenGroupByOverride;
		private System.Windows.Forms.ImeMode imeMode;
		private SortDirection initialSortDirection;
		private int level;
		private AppearanceHolder maskLiteralsAppearanceHolder;
		private AppearanceHolder mergedCellAppearanceHolder;
		private string nullText;
		private System.Collections.IComparer rowFilterComparer;
		private SortIndicator sortIndicator;
		private DefaultableBoolean supportDataErrorInfo;
		/// <summary>
		/// Starts at -1 from its initializer, which runs before the constructor body and its call
		/// to Reset.
		/// </summary>
		private int tabIndex = -1;
		private bool tabStop;
		private TipStyle tipStyleCell;
		private int unboundRelativePosition;
		private bool useEditorMaskSettings;
		private string valueListControlName;
		private int valueListId;

		#endregion // Fields

		#region Constructors

		/// <summary>
		/// Creates a column of the band, without a key.
		/// </summary>
		internal UltraGridColumn( UltraGridBand band ) : this( band, string.Empty )
		{
		}

		/// <summary>
		/// Creates the column of the key (the name of its data source field) of the band.
		/// </summary>
		internal UltraGridColumn( UltraGridBand band, string key ) : base( key )
		{
			// Runs while band still holds its default null, so anything reached through Layout
			// during Reset sees no layout; the band is stored only after Reset returns.
			this.Reset( );
			this.band = band;
		}

		#endregion // Constructors

		#region Band and layout

		/// <summary>
		/// The band the column belongs to.
		/// </summary>
		public UltraGridBand Band
		{
			get { return this.band; }
		}

		/// <summary>
		/// The layout of the column's band.
		/// </summary>
		internal UltraGridLayout Layout
		{
			// Yields null instead of throwing when the column has no band, so callers such as the
			// resolved-property getters must check the result for null.
			get { return null != this.band ? this.band.Layout : null; }
		}

		#endregion // Band and layout
	}
}
