using System;
using System.ComponentModel;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		#region AutoSizeMode

		/// <summary>
		/// How a double click on the right edge of the column's header sizes the column; Default
		/// takes the band's setting.
		/// </summary>
		public ColumnAutoSizeMode AutoSizeMode
		{
			get { return this.autoSizeMode; }
			set
			{
				if ( this.autoSizeMode != value )
				{
					GridUtils.ValidateEnum( "AutoSizeMode", typeof( ColumnAutoSizeMode ), value );

					this.autoSizeMode = value;
					this.NotifyPropChange( PropertyIds.ColumnAutoSizeMode );
				}
			}
		}

		/// <summary>
		/// Resets AutoSizeMode to its default value.
		/// </summary>
		public void ResetAutoSizeMode( )
		{
			this.AutoSizeMode = ColumnAutoSizeMode.Default;
		}

		/// <summary>
		/// The column's AutoSizeMode, else the band's override, else the layout's.
		/// </summary>
		internal ColumnAutoSizeMode AutoSizeModeResolved
		{
			get
			{
				if ( ColumnAutoSizeMode.Default != this.autoSizeMode )
					return this.autoSizeMode;

				return null != this.band ? this.band.ColumnAutoSizeModeResolved : ColumnAutoSizeMode.VisibleRows;
			}
		}

		#endregion // AutoSizeMode

		#region AutoSuggestFilterMode

		/// <summary>
		/// Which items of the value list the drop down suggests for the typed text: those that
		/// start with it or those that contain it.
		/// </summary>
		public AutoSuggestFilterMode AutoSuggestFilterMode
		{
			get { return this.autoCompleteFilterMode; }
			set
			{
				if ( this.autoCompleteFilterMode != value )
				{
					GridUtils.ValidateEnum( "AutoSuggestFilterMode", typeof( AutoSuggestFilterMode ), value );

					this.autoCompleteFilterMode = value;
				}
			}
		}

		/// <summary>
		/// The column's AutoSuggestFilterMode; by default the items that start with the text.
		/// </summary>
		internal AutoSuggestFilterMode AutoSuggestFilterModeResolved
		{
			get
			{
				return AutoSuggestFilterMode.Default == this.autoCompleteFilterMode
					? AutoSuggestFilterMode.StartsWith
					: this.autoCompleteFilterMode;
			}
		}

		#endregion // AutoSuggestFilterMode

		#region AutoCompleteModeResolved, AutoEdit_Legacy

		/// <summary>
		/// The column's AutoCompleteMode; by default the typed text is completed with the first
		/// matching item of the value list.
		/// </summary>
		internal AutoCompleteMode AutoCompleteModeResolved
		{
			get
			{
				return AutoCompleteMode.Default == this.autoCompleteMode
					? AutoCompleteMode.Append
					: this.autoCompleteMode;
			}
		}

		/// <summary>
		/// The older form of AutoCompleteMode: whether the cells complete the typed text at all.
		/// </summary>
		internal bool AutoEdit_Legacy
		{
			get { return AutoCompleteMode.None != this.autoCompleteMode; }
		}

		#endregion // AutoCompleteModeResolved, AutoEdit_Legacy

		#region ActivationResolved

		/// <summary>
		/// The activation of the column's cells: the column's CellActivation, at least NoEdit when
		/// the band's override allows no updates, Disabled for the cells of a chaptered column.
		/// </summary>
		internal Activation ActivationResolved
		{
			get
			{
				if ( this.IsChaptered )
					return Activation.Disabled;

				if ( Activation.AllowEdit == this.activation && null != this.band
					&& DefaultableBoolean.False == this.band.AllowUpdateResolved )
					return Activation.NoEdit;

				return this.activation;
			}
		}

		#endregion // ActivationResolved

		#region Column chooser

		/// <summary>
		/// The text the column chooser shows for the column: its ColumnChooserCaption, else its
		/// header's caption.
		/// </summary>
		internal string ColumnChooserCaptionResolved
		{
			get
			{
				if ( !string.IsNullOrEmpty( this.columnChooserCaption ) )
					return this.columnChooserCaption;

				return this.Header.Caption;
			}
		}

		/// <summary>
		/// Whether the column chooser leaves the column out: the column's setting, else its band's;
		/// never Default.
		/// </summary>
		internal ExcludeFromColumnChooser ExcludeFromColumnChooserResolved
		{
			get
			{
				if ( ExcludeFromColumnChooser.Default != this.excludeFromColumnChooser )
					return this.excludeFromColumnChooser;

				if ( null != this.band && ExcludeFromColumnChooser.Default != this.band.ExcludeFromColumnChooser )
					return this.band.ExcludeFromColumnChooser;

				return ExcludeFromColumnChooser.False;
			}
		}

		/// <summary>
		/// Whether the column can be hidden and shown again through the column chooser: the
		/// chooser is not turned off on the layout and the column is not excluded from it.
		/// </summary>
		internal bool ColumnChooserEnabledResolved
		{
			get
			{
				if ( ExcludeFromColumnChooser.True == this.ExcludeFromColumnChooserResolved )
					return false;

				UltraGridLayout layout = this.Layout;
				return null == layout || DefaultableBoolean.False != layout.ColumnChooserEnabled;
			}
		}

		#endregion // Column chooser

		#region Filter row settings

		/// <summary>
		/// Whether the column's filter cell shows a clear button: the column's setting, else
		/// whether the band puts clear buttons in the filter cells.
		/// </summary>
		internal bool FilterClearButtonVisibleResolved
		{
			get
			{
				if ( DefaultableBoolean.Default != this.filterClearButtonVisible )
					return DefaultableBoolean.True == this.filterClearButtonVisible;

				return null != this.band
					&& FilterClearButtonLocation.RowAndCell == this.band.FilterClearButtonLocationResolved;
			}
		}

		/// <summary>
		/// The operators the column's filter operator drop down lists.
		/// </summary>
		public FilterOperatorDropDownItems FilterOperatorDropDownItems
		{
			get { return this.filterOperatorDropDownItems; }
			set
			{
				if ( this.filterOperatorDropDownItems != value )
				{
					this.filterOperatorDropDownItems = value;
					this.NotifyPropChange( PropertyIds.FilterOperatorDropDownItems );
				}
			}
		}

		/// <summary>
		/// The column's FilterOperatorDropDownItems; by default all the operators.
		/// </summary>
		internal FilterOperatorDropDownItems FilterOperatorDropDownItemsResolved
		{
			get
			{
				return FilterOperatorDropDownItems.Default == this.filterOperatorDropDownItems
					? FilterOperatorDropDownItems.All
					: this.filterOperatorDropDownItems;
			}
		}

		#endregion // Filter row settings

		#region GroupByEvaluator

		/// <summary>
		/// Decides which rows share a group-by row when the rows are grouped by the column; null
		/// groups rows of equal cell values.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public IGroupByEvaluator GroupByEvaluator
		{
			get { return this.groupByEvaluator; }
			set
			{
				if ( this.groupByEvaluator != value )
				{
					this.groupByEvaluator = value;

					// The group-by rows of the column are built again with the new evaluator.
					this.BumpGroupByHierarchyVersion( );
				}
			}
		}

		/// <summary>
		/// The evaluator that groups the rows by the column: the column's GroupByEvaluator.
		/// </summary>
		internal IGroupByEvaluator GroupByEvaluatorResolved
		{
			get { return this.groupByEvaluator; }
		}

		#endregion // GroupByEvaluator

		#region HiddenInternal, HiddenWhenGroupByOverride, HiddenWhenGroupByResolved

		/// <summary>
		/// Whether the column itself is hidden, leaving out its hiding as a group-by column.
		/// </summary>
		internal bool HiddenInternal
		{
			get { return this.hidden || this.IsChaptered; }
		}

		/// <summary>
		/// Overrides HiddenWhenGroupBy when the user shows or hides the grouped column through
		/// the column chooser.
		/// </summary>
		internal DefaultableBoolean HiddenWhenGroupByOverride
		{
			get { return this.hiddenWhenGroupByOverride; }
			set
			{
				if ( this.hiddenWhenGroupByOverride != value )
				{
					this.hiddenWhenGroupByOverride = value;

					if ( null != this.band )
					{
						this.band.BumpFixedHeadersVerifyVersion( );
						this.band.BumpColumnsVersion( );
					}

					this.NotifyPropChange( PropertyIds.HiddenWhenGroupBy );
				}
			}
		}

		/// <summary>
		/// Whether the column is hidden while the rows are grouped by it: the column chooser's
		/// override, else HiddenWhenGroupBy; by default a grouped column is hidden.
		/// </summary>
		internal bool HiddenWhenGroupByResolved
		{
			get
			{
				if ( DefaultableBoolean.Default != this.hiddenWhenGroupByOverride )
					return DefaultableBoolean.True == this.hiddenWhenGroupByOverride;

				if ( DefaultableBoolean.Default != this.hiddenWhenGroupBy )
					return DefaultableBoolean.True == this.hiddenWhenGroupBy;

				return true;
			}
		}

		#endregion // HiddenInternal, HiddenWhenGroupByOverride, HiddenWhenGroupByResolved

		#region IgnoreMultiCellOperation

		/// <summary>
		/// Whether pasting, clearing and undoing over several cells leave the column's cells as
		/// they are.
		/// </summary>
		public DefaultableBoolean IgnoreMultiCellOperation
		{
			get { return this.ignoreMultiCellOperation; }
			set
			{
				if ( this.ignoreMultiCellOperation != value )
				{
					GridUtils.ValidateEnum( "IgnoreMultiCellOperation", typeof( DefaultableBoolean ), value );

					this.ignoreMultiCellOperation = value;
				}
			}
		}

		/// <summary>
		/// The column's IgnoreMultiCellOperation; by default the multi-cell operations change the
		/// column's cells.
		/// </summary>
		internal bool IgnoreMultiCellOperationResolved
		{
			get { return DefaultableBoolean.True == this.ignoreMultiCellOperation; }
		}

		#endregion // IgnoreMultiCellOperation

		#region HeaderCheckBoxAlignmentResolved

		/// <summary>
		/// Where the column's header shows its check box.
		/// </summary>
		internal HeaderCheckBoxAlignment HeaderCheckBoxAlignmentResolved
		{
			get { return this.Header.CheckBoxAlignmentResolved; }
		}

		#endregion // HeaderCheckBoxAlignmentResolved

		#region CellSizeResolved

		/// <summary>
		/// The size of the column's cells: the cell rect the row layout gave the column, else the
		/// column's width by the band's row height.
		/// </summary>
		internal Size CellSizeResolved
		{
			get
			{
				if ( null == this.band )
					return Size.Empty;

				if ( this.band.UseRowLayoutResolved )
					return this.RowLayoutColumnInfo.CachedItemRectCell.Size;

				return new Size( this.Width, this.band.RowHeightResolved );
			}
		}

		#endregion // CellSizeResolved

		#region DefaultCellValue

		/// <summary>
		/// The value the column's cell takes in a new row, and when a multi-cell operation clears
		/// the cell.
		/// </summary>
		[ Browsable( false ) ]
		public object DefaultCellValue
		{
			get { return this.defaultAddRowCellValue; }
			set { this.defaultAddRowCellValue = value; }
		}

		#endregion // DefaultCellValue

		#region ForceApplyResources

		/// <summary>
		/// Makes the designer write the column's localizable properties through the form's
		/// resources; it holds no value.
		/// </summary>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), Localizable( true ) ]
		public string ForceApplyResources
		{
			get { return string.Empty; }
			set { }
		}

		#endregion // ForceApplyResources
	}
}
