using System;
using System.ComponentModel;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A row that groups the rows of its band that share a value of a group-by column: the group's rows are the rows of
	/// its one child band, of its own band.
	/// </summary>
	public partial class UltraGridGroupByRow : UltraGridRow
	{
		private UltraGridColumn column;
		private object commonValue;
		private object editorContext;
		private UltraGridSummaryRow inGroupByRowSummaryRow;

		/// <summary>
		/// Creates the group-by row of the column's value in the first row of the group.
		/// </summary>
		internal UltraGridGroupByRow( UltraGridBand band, RowsCollection parentCollection, UltraGridColumn column, UltraGridRow firstRow )
			: base( band, parentCollection )
		{
			this.column = column;
			this.commonValue = null != firstRow ? firstRow.GetCellValue( column ) : null;
		}

		/// <summary>
		/// The column the rows are grouped by.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraGridColumn Column
		{
			get { return this.column; }
		}

		/// <summary>
		/// The value the rows of the group share.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public object Value
		{
			get { return this.commonValue; }
		}

		/// <summary>
		/// Sets the shared value, as a group-by evaluator gave it.
		/// </summary>
		internal void InitializeCommonValue( object value )
		{
			this.commonValue = value;
		}

		/// <summary>
		/// The rows of the group.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public RowsCollection Rows
		{
			get { return this.ChildBands[0].Rows; }
		}

		/// <summary>
		/// The one child band of the group, of the row's own band.
		/// </summary>
		public override ChildBandsCollection ChildBands
		{
			get
			{
				if ( null == this.childBands )
					this.childBands = new ChildBandsCollection( this );

				return this.childBands;
			}
		}

		/// <summary>
		/// The depth of the row among the group-by rows: 0 for a row grouping the band's rows directly.
		/// </summary>
		internal int GroupByRowLevel
		{
			get
			{
				int level = 0;
				for ( UltraGridGroupByRow parent = this.ParentRow as UltraGridGroupByRow; null != parent; parent = parent.ParentRow as UltraGridGroupByRow )
					level++;

				return level;
			}
		}

		/// <summary>
		/// The value the row is grouped by: the group-by evaluator's, else the row's value of the column.
		/// </summary>
		private object GetGroupByValue( UltraGridRow row )
		{
			IGroupByEvaluator evaluator = this.column.GroupByEvaluatorResolved;
			return null != evaluator ? evaluator.GetGroupByValue( this, row ) : row.GetCellValue( this.column );
		}

		/// <summary>
		/// Whether the row belongs to the group: its value equals the group's, and, when asked, it belongs to the groups
		/// of the group-by rows above too.
		/// </summary>
		internal bool DoesRowMatchGroup( UltraGridRow row, bool includeParentGroups = false )
		{
			object value = this.GetGroupByValue( row );
			bool valueIsNull = null == value || value is DBNull;
			bool commonIsNull = null == this.commonValue || this.commonValue is DBNull;

			if ( valueIsNull || commonIsNull )
			{
				if ( valueIsNull != commonIsNull )
					return false;
			}
			else if ( !object.Equals( value, this.commonValue ) )
				return false;

			if ( includeParentGroups )
			{
				UltraGridGroupByRow parent = this.ParentRow as UltraGridGroupByRow;
				if ( null != parent )
					return parent.DoesRowMatchGroup( row, true );
			}

			return true;
		}

		/// <summary>
		/// Whether the group still has rows, so the row is still shown.
		/// </summary>
		internal bool IsStillValid
		{
			get { return !this.IsDeleted && null != this.childBands && this.Rows.Count > 0; }
		}

		/// <summary>
		/// The editor context of the row's description while it is drawn by an editor.
		/// </summary>
		internal object EditorContext
		{
			get { return this.editorContext; }
			set { this.editorContext = value; }
		}

		/// <summary>
		/// The first data row of the group, looked for under the nested group-by rows; null when the
		/// group has none.
		/// </summary>
		internal UltraGridRow FindFirstRegularRow( )
		{
			RowsCollection rows = this.Rows;
			for ( int i = 0; null != rows && i < rows.Count; i++ )
			{
				UltraGridRow row = rows[ i ];
				UltraGridGroupByRow groupByRow = row as UltraGridGroupByRow;
				UltraGridRow regularRow = null != groupByRow ? groupByRow.FindFirstRegularRow( ) : row;
				if ( null != regularRow )
					return regularRow;
			}

			return null;
		}

		/// <summary>
		/// The text of the group's value: the column's text of it in the group's first row when
		/// the rows are grouped by their values, else the value itself.
		/// </summary>
		internal string GetDisplayText( )
		{
			if ( null == this.column.GroupByEvaluatorResolved )
			{
				UltraGridRow firstRow = this.FindFirstRegularRow( );
				if ( null != firstRow )
					return firstRow.GetCellText( this.column ) ?? string.Empty;
			}

			object value = this.Value;
			return null == value || value is DBNull ? string.Empty : value.ToString( );
		}

		/// <summary>
		/// Resolves the appearance of the connector drawn from the row to its parent group-by row.
		/// </summary>
		internal void ResolveGroupByConnectorAppearance( ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			this.BandInternal.MergeBLOverrideAppearances( ref appData, ref flags,
				UltraGridOverride.OverrideAppearanceIndex.GroupByRowConnectorAppearance, StyleUtils.Role.GroupByRowConnector, RoleState.Normal );
		}

		/// <summary>
		/// A right click on the row makes it the active row, so what the click shows applies to it.
		/// </summary>
		internal void ClickRight( )
		{
			if ( ! this.IsActiveRow )
				this.Activate( );
		}

		/// <summary>
		/// The summary row that shows the group's summaries in the group-by row, made when first
		/// asked for.
		/// </summary>
		internal UltraGridSummaryRow InGroupByRowSummaryRow
		{
			get
			{
				if ( null == this.inGroupByRowSummaryRow )
					this.inGroupByRowSummaryRow = new UltraGridSummaryRow( this.Rows, SummaryDisplayAreaContext.GetInGroupByRowsSummariesContext( this ) );

				return this.inGroupByRowSummaryRow;
			}
		}

		/// <summary>
		/// Set as the image of a description appearance to show the group's value as its image.
		/// </summary>
		internal class UseCellDataAsImage
		{
		}
	}
}
