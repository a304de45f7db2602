using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		#region Fields

		private CellDisplayStyle cellDisplayStyle;
		private FilterComparisonStyle filterComparisonStyle;
		private FilterComparisonType filterComparisonType;
		private FilterEvaluationTrigger filterEvaluationTrigger;
		private FilterOperandStyle filterOperandStyle;
		private FilterOperatorLocation filterOperatorLocation;
		private GroupByMode groupByMode;
		private InvalidValueBehavior invalidValueBehavior;
		private MergedCellContentArea mergedCellContentArea;
		private MergedCellEvaluationType mergedCellEvaluationType;
		private MergedCellStyle mergedCellStyle;
		private SortComparisonType sortComparisonType;
		private ReserveSortIndicatorSpaceWhenAutoSizing reserveSortIndicatorSpaceWhenAutoSizing;

		#endregion // Fields

		#region CellDisplayStyle

		/// <summary>
		/// How the column's cells draw their value when not in edit mode.
		/// </summary>
		public CellDisplayStyle CellDisplayStyle
		{
			get { return this.cellDisplayStyle; }
			set
			{
				if ( this.cellDisplayStyle != value )
				{
					if ( !Enum.IsDefined( typeof( CellDisplayStyle ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "CellDisplayStyle", (int)value, typeof( CellDisplayStyle ) );

					this.cellDisplayStyle = value;
					this.NotifyPropChange( PropertyIds.CellDisplayStyle );
				}
			}
		}

		/// <summary>
		/// Resets CellDisplayStyle to its default value.
		/// </summary>
		public void ResetCellDisplayStyle( )
		{
			this.CellDisplayStyle = CellDisplayStyle.Default;
		}

		/// <summary>
		/// Used by property browser to determine if CellDisplayStyle should be persisted.
		/// </summary>
		protected bool ShouldSerializeCellDisplayStyle( )
		{
			return CellDisplayStyle.Default != this.cellDisplayStyle;
		}

		#endregion // CellDisplayStyle

		#region FilterComparisonStyle

		/// <summary>
		/// Whether the column's filter conditions compare the cell's value, its text or either.
		/// </summary>
		public FilterComparisonStyle FilterComparisonStyle
		{
			get { return this.filterComparisonStyle; }
			set
			{
				if ( this.filterComparisonStyle != value )
				{
					if ( !Enum.IsDefined( typeof( FilterComparisonStyle ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "FilterComparisonStyle", (int)value, typeof( FilterComparisonStyle ) );

					this.filterComparisonStyle = value;
					this.NotifyPropChange( PropertyIds.FilterComparisonStyle );
				}
			}
		}

		/// <summary>
		/// Resets FilterComparisonStyle to its default value.
		/// </summary>
		public void ResetFilterComparisonStyle( )
		{
			this.FilterComparisonStyle = FilterComparisonStyle.Default;
		}

		/// <summary>
		/// Used by property browser to determine if FilterComparisonStyle should be persisted.
		/// </summary>
		protected bool ShouldSerializeFilterComparisonStyle( )
		{
			return FilterComparisonStyle.Default != this.filterComparisonStyle;
		}

		#endregion // FilterComparisonStyle

		#region FilterComparisonType

		/// <summary>
		/// Whether the column's filter conditions compare strings with case.
		/// </summary>
		public FilterComparisonType FilterComparisonType
		{
			get { return this.filterComparisonType; }
			set
			{
				if ( this.filterComparisonType != value )
				{
					if ( !Enum.IsDefined( typeof( FilterComparisonType ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "FilterComparisonType", (int)value, typeof( FilterComparisonType ) );

					this.filterComparisonType = value;
					this.NotifyPropChange( PropertyIds.FilterComparisonType );
				}
			}
		}

		/// <summary>
		/// Resets FilterComparisonType to its default value.
		/// </summary>
		public void ResetFilterComparisonType( )
		{
			this.FilterComparisonType = FilterComparisonType.Default;
		}

		/// <summary>
		/// Used by property browser to determine if FilterComparisonType should be persisted.
		/// </summary>
		protected bool ShouldSerializeFilterComparisonType( )
		{
			return FilterComparisonType.Default != this.filterComparisonType;
		}

		#endregion // FilterComparisonType

		#region FilterEvaluationTrigger

		/// <summary>
		/// When a value entered in the column's filter row cell is applied to the rows.
		/// </summary>
		public FilterEvaluationTrigger FilterEvaluationTrigger
		{
			get { return this.filterEvaluationTrigger; }
			set
			{
				if ( this.filterEvaluationTrigger != value )
				{
					if ( !Enum.IsDefined( typeof( FilterEvaluationTrigger ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "FilterEvaluationTrigger", (int)value, typeof( FilterEvaluationTrigger ) );

					this.filterEvaluationTrigger = value;
					this.NotifyPropChange( PropertyIds.FilterEvaluationTrigger );
				}
			}
		}

		/// <summary>
		/// Resets FilterEvaluationTrigger to its default value.
		/// </summary>
		public void ResetFilterEvaluationTrigger( )
		{
			this.FilterEvaluationTrigger = FilterEvaluationTrigger.Default;
		}

		/// <summary>
		/// Used by property browser to determine if FilterEvaluationTrigger should be persisted.
		/// </summary>
		protected bool ShouldSerializeFilterEvaluationTrigger( )
		{
			return FilterEvaluationTrigger.Default != this.filterEvaluationTrigger;
		}

		#endregion // FilterEvaluationTrigger

		#region FilterOperandStyle

		/// <summary>
		/// The editor of the column's operand cell in the filter row.
		/// </summary>
		public FilterOperandStyle FilterOperandStyle
		{
			get { return this.filterOperandStyle; }
			set
			{
				if ( this.filterOperandStyle != value )
				{
					if ( !Enum.IsDefined( typeof( FilterOperandStyle ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "FilterOperandStyle", (int)value, typeof( FilterOperandStyle ) );

					this.filterOperandStyle = value;
					this.NotifyPropChange( PropertyIds.FilterOperandStyle );
				}
			}
		}

		/// <summary>
		/// Resets FilterOperandStyle to its default value.
		/// </summary>
		public void ResetFilterOperandStyle( )
		{
			this.FilterOperandStyle = FilterOperandStyle.Default;
		}

		/// <summary>
		/// Used by property browser to determine if FilterOperandStyle should be persisted.
		/// </summary>
		protected bool ShouldSerializeFilterOperandStyle( )
		{
			return FilterOperandStyle.Default != this.filterOperandStyle;
		}

		#endregion // FilterOperandStyle

		#region FilterOperatorLocation

		/// <summary>
		/// Where the filter row shows the column's operator.
		/// </summary>
		public FilterOperatorLocation FilterOperatorLocation
		{
			get { return this.filterOperatorLocation; }
			set
			{
				if ( this.filterOperatorLocation != value )
				{
					if ( !Enum.IsDefined( typeof( FilterOperatorLocation ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "FilterOperatorLocation", (int)value, typeof( FilterOperatorLocation ) );

					this.filterOperatorLocation = value;
					this.NotifyPropChange( PropertyIds.FilterOperatorLocation );
				}
			}
		}

		/// <summary>
		/// Resets FilterOperatorLocation to its default value.
		/// </summary>
		public void ResetFilterOperatorLocation( )
		{
			this.FilterOperatorLocation = FilterOperatorLocation.Default;
		}

		/// <summary>
		/// Used by property browser to determine if FilterOperatorLocation should be persisted.
		/// </summary>
		protected bool ShouldSerializeFilterOperatorLocation( )
		{
			return FilterOperatorLocation.Default != this.filterOperatorLocation;
		}

		#endregion // FilterOperatorLocation

		#region GroupByMode

		/// <summary>
		/// How rows grouped by the column are put together.
		/// </summary>
		public GroupByMode GroupByMode
		{
			get { return this.groupByMode; }
			set
			{
				if ( this.groupByMode != value )
				{
					if ( !Enum.IsDefined( typeof( GroupByMode ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "GroupByMode", (int)value, typeof( GroupByMode ) );

					this.groupByMode = value;
					this.NotifyPropChange( PropertyIds.GroupByMode );
				}
			}
		}

		/// <summary>
		/// Resets GroupByMode to its default value.
		/// </summary>
		public void ResetGroupByMode( )
		{
			this.GroupByMode = GroupByMode.Default;
		}

		/// <summary>
		/// Used by property browser to determine if GroupByMode should be persisted.
		/// </summary>
		protected bool ShouldSerializeGroupByMode( )
		{
			return GroupByMode.Default != this.groupByMode;
		}

		#endregion // GroupByMode

		#region InvalidValueBehavior

		/// <summary>
		/// What the grid does when a cell of the column is left with a value the column refuses.
		/// </summary>
		public InvalidValueBehavior InvalidValueBehavior
		{
			get { return this.invalidValueBehavior; }
			set
			{
				if ( this.invalidValueBehavior != value )
				{
					if ( !Enum.IsDefined( typeof( InvalidValueBehavior ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "InvalidValueBehavior", (int)value, typeof( InvalidValueBehavior ) );

					this.invalidValueBehavior = value;
					this.NotifyPropChange( PropertyIds.InvalidValueBehavior );
				}
			}
		}

		/// <summary>
		/// Resets InvalidValueBehavior to its default value.
		/// </summary>
		public void ResetInvalidValueBehavior( )
		{
			this.InvalidValueBehavior = InvalidValueBehavior.Default;
		}

		/// <summary>
		/// Used by property browser to determine if InvalidValueBehavior should be persisted.
		/// </summary>
		protected bool ShouldSerializeInvalidValueBehavior( )
		{
			return InvalidValueBehavior.Default != this.invalidValueBehavior;
		}

		#endregion // InvalidValueBehavior

		#region MergedCellContentArea

		/// <summary>
		/// The part of a merged cell of the column that its content is drawn in.
		/// </summary>
		public MergedCellContentArea MergedCellContentArea
		{
			get { return this.mergedCellContentArea; }
			set
			{
				if ( this.mergedCellContentArea != value )
				{
					if ( !Enum.IsDefined( typeof( MergedCellContentArea ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "MergedCellContentArea", (int)value, typeof( MergedCellContentArea ) );

					this.mergedCellContentArea = value;
					this.NotifyPropChange( PropertyIds.MergedCellContentArea );
				}
			}
		}

		/// <summary>
		/// Resets MergedCellContentArea to its default value.
		/// </summary>
		public void ResetMergedCellContentArea( )
		{
			this.MergedCellContentArea = MergedCellContentArea.Default;
		}

		/// <summary>
		/// Used by property browser to determine if MergedCellContentArea should be persisted.
		/// </summary>
		protected bool ShouldSerializeMergedCellContentArea( )
		{
			return MergedCellContentArea.Default != this.mergedCellContentArea;
		}

		#endregion // MergedCellContentArea

		#region MergedCellEvaluationType

		/// <summary>
		/// What of two cells of the column is compared to merge them.
		/// </summary>
		public MergedCellEvaluationType MergedCellEvaluationType
		{
			get { return this.mergedCellEvaluationType; }
			set
			{
				if ( this.mergedCellEvaluationType != value )
				{
					if ( !Enum.IsDefined( typeof( MergedCellEvaluationType ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "MergedCellEvaluationType", (int)value, typeof( MergedCellEvaluationType ) );

					this.mergedCellEvaluationType = value;
					this.NotifyPropChange( PropertyIds.MergedCellEvaluationType );
				}
			}
		}

		/// <summary>
		/// Resets MergedCellEvaluationType to its default value.
		/// </summary>
		public void ResetMergedCellEvaluationType( )
		{
			this.MergedCellEvaluationType = MergedCellEvaluationType.Default;
		}

		/// <summary>
		/// Used by property browser to determine if MergedCellEvaluationType should be persisted.
		/// </summary>
		protected bool ShouldSerializeMergedCellEvaluationType( )
		{
			return MergedCellEvaluationType.Default != this.mergedCellEvaluationType;
		}

		#endregion // MergedCellEvaluationType

		#region MergedCellStyle

		/// <summary>
		/// Whether cells of the column with equal values are merged.
		/// </summary>
		public MergedCellStyle MergedCellStyle
		{
			get { return this.mergedCellStyle; }
			set
			{
				if ( this.mergedCellStyle != value )
				{
					if ( !Enum.IsDefined( typeof( MergedCellStyle ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "MergedCellStyle", (int)value, typeof( MergedCellStyle ) );

					this.mergedCellStyle = value;
					this.NotifyPropChange( PropertyIds.MergedCellStyle );
				}
			}
		}

		/// <summary>
		/// Resets MergedCellStyle to its default value.
		/// </summary>
		public void ResetMergedCellStyle( )
		{
			this.MergedCellStyle = MergedCellStyle.Default;
		}

		/// <summary>
		/// Used by property browser to determine if MergedCellStyle should be persisted.
		/// </summary>
		protected bool ShouldSerializeMergedCellStyle( )
		{
			return MergedCellStyle.Default != this.mergedCellStyle;
		}

		#endregion // MergedCellStyle

		#region SortComparisonType

		/// <summary>
		/// Whether sorting by the column compares strings with case.
		/// </summary>
		public SortComparisonType SortComparisonType
		{
			get { return this.sortComparisonType; }
			set
			{
				if ( this.sortComparisonType != value )
				{
					if ( !Enum.IsDefined( typeof( SortComparisonType ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "SortComparisonType", (int)value, typeof( SortComparisonType ) );

					this.sortComparisonType = value;
					this.NotifyPropChange( PropertyIds.SortComparisonType );
				}
			}
		}

		/// <summary>
		/// Resets SortComparisonType to its default value.
		/// </summary>
		public void ResetSortComparisonType( )
		{
			this.SortComparisonType = SortComparisonType.Default;
		}

		/// <summary>
		/// Used by property browser to determine if SortComparisonType should be persisted.
		/// </summary>
		protected bool ShouldSerializeSortComparisonType( )
		{
			return SortComparisonType.Default != this.sortComparisonType;
		}

		#endregion // SortComparisonType

		#region Resolved settings

		/// <summary>
		/// The column's FilterComparisonStyle; Default compares the value or the display text.
		/// </summary>
		internal FilterComparisonStyle FilterComparisonStyleResolved
		{
			get { return this.filterComparisonStyle; }
		}

		/// <summary>
		/// The column's FilterComparisonType; filter conditions compare strings without case
		/// unless the column asks for case.
		/// </summary>
		internal FilterComparisonType FilterComparisonTypeResolved
		{
			get
			{
				return FilterComparisonType.Default == this.filterComparisonType
					? FilterComparisonType.CaseInsensitive
					: this.filterComparisonType;
			}
		}

		/// <summary>
		/// The column's SortComparisonType; sorting compares strings with case unless the column
		/// asks otherwise.
		/// </summary>
		internal SortComparisonType SortComparisonTypeResolved
		{
			get
			{
				return SortComparisonType.Default == this.sortComparisonType
					? SortComparisonType.CaseSensitive
					: this.sortComparisonType;
			}
		}

		/// <summary>
		/// The column's FilterOperandStyle; by default the operand cell is an editable combo of
		/// the column's values.
		/// </summary>
		internal FilterOperandStyle FilterOperandStyleResolved
		{
			get
			{
				return FilterOperandStyle.Default == this.filterOperandStyle
					? FilterOperandStyle.Combo
					: this.filterOperandStyle;
			}
		}

		/// <summary>
		/// The column's FilterOperatorLocation; by default the operator is shown with the operand.
		/// </summary>
		internal FilterOperatorLocation FilterOperatorLocationResolved
		{
			get
			{
				return FilterOperatorLocation.Default == this.filterOperatorLocation
					? FilterOperatorLocation.WithOperand
					: this.filterOperatorLocation;
			}
		}

		/// <summary>
		/// The column's FilterEvaluationTrigger; by default a filter row value is applied as soon
		/// as the cell's value changes.
		/// </summary>
		internal FilterEvaluationTrigger FilterEvaluationTriggerResolved
		{
			get
			{
				return FilterEvaluationTrigger.Default == this.filterEvaluationTrigger
					? FilterEvaluationTrigger.OnCellValueChange
					: this.filterEvaluationTrigger;
			}
		}

		/// <summary>
		/// The column's MergedCellContentArea; Default draws the content in the whole merged cell.
		/// </summary>
		internal MergedCellContentArea MergedCellContentAreaResolved
		{
			get { return this.mergedCellContentArea; }
		}

		#endregion // Resolved settings
	}
}
