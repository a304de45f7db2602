using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A set of cells of one worksheet, kept as non-overlapping rectangular regions in the order they were added.
	/// </summary>
	public sealed class WorksheetReferenceCollection : IEnumerable<WorksheetRegion>
	{
		#region Member Variables

		private readonly Worksheet worksheet;
		private readonly List<WorksheetRegionAddress> regions = new List<WorksheetRegionAddress>();

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Makes an empty set of cells of the worksheet.
		/// </summary>
		public WorksheetReferenceCollection( Worksheet worksheet )
		{
			if ( worksheet == null )
				throw new ArgumentNullException( "worksheet" );

			this.worksheet = worksheet;
		}

		/// <summary>
		/// Makes the set of the cells of the region.
		/// </summary>
		public WorksheetReferenceCollection( WorksheetRegion region )
		{
			if ( region == null )
				throw new ArgumentNullException( "region" );

			this.worksheet = region.Worksheet;
			this.Add( region );
		}

		#endregion // Constructor

		#region Methods

		#region Public

		/// <summary>
		/// Adds the cells of the region (cells already in the set are not added again).
		/// </summary>
		public void Add( WorksheetRegion region )
		{
			if ( region == null )
				throw new ArgumentNullException( "region" );

			if ( region.Worksheet != this.worksheet )
				throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_RegionMustBeOnSameWorksheet" ), "region" );

			this.Add( region.Address );
		}

		/// <summary>
		/// Adds the cells of the cell.
		/// </summary>
		public void Add( WorksheetCell cell )
		{
			if ( cell == null )
				throw new ArgumentNullException( "cell" );

			if ( cell.Worksheet != this.worksheet )
				throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_CellMustBeOnSameWorksheet" ), "cell" );

			this.Add( new WorksheetRegionAddress( cell.RowIndex, cell.RowIndex, cell.ColumnIndexInternal, cell.ColumnIndexInternal ) );
		}

		/// <summary>
		/// Adds the cells of the references in the text (separated by spaces or by the list separator).
		/// </summary>
		public void Add( string references, CellReferenceMode cellReferenceMode )
		{
			foreach ( WorksheetRegion region in WorksheetReferenceCollection.GetRegions( this.worksheet, references, cellReferenceMode, this.worksheet.Culture ) )
				this.Add( region.Address );
		}

		/// <summary>
		/// Removes all cells.
		/// </summary>
		public void Clear()
		{
			this.regions.Clear();
		}

		/// <summary>
		/// Whether the cell is in the set.
		/// </summary>
		public bool Contains( WorksheetCell cell )
		{
			if ( cell == null || cell.Worksheet != this.worksheet )
				return false;

			foreach ( WorksheetRegionAddress address in this.regions )
			{
				if ( address.Contains( cell.RowIndex, cell.ColumnIndexInternal ) )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Gets an enumerator of the regions of the set.
		/// </summary>
		public IEnumerator<WorksheetRegion> GetEnumerator()
		{
			foreach ( WorksheetRegionAddress address in this.regions.ToArray() )
				yield return this.worksheet.GetCachedRegion( address );
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Removes the cells of the region from the set.
		/// </summary>
		public void Remove( WorksheetRegion region )
		{
			if ( region == null )
				throw new ArgumentNullException( "region" );

			if ( region.Worksheet == this.worksheet )
				this.Remove( region.Address );
		}

		/// <summary>
		/// Gets the references as text, separated by spaces (the form of an sqref list).
		/// </summary>
		public string ToString( CellReferenceMode cellReferenceMode )
		{
			return WorksheetReferenceCollection.ToStringHelper( cellReferenceMode, this.worksheet, this.regions, " " );
		}

		public override string ToString()
		{
			return this.ToString( this.worksheet.CellReferenceMode );
		}

		#endregion // Public

		#region Internal

		/// <summary>
		/// Adds the cells of the address: the parts of it not in the set yet become regions of their own.
		/// </summary>
		internal void Add( WorksheetRegionAddress address )
		{
			List<WorksheetRegionAddress> newParts = new List<WorksheetRegionAddress>();
			newParts.Add( address );

			foreach ( WorksheetRegionAddress existing in this.regions )
			{
				List<WorksheetRegionAddress> remaining = new List<WorksheetRegionAddress>();
				foreach ( WorksheetRegionAddress part in newParts )
					WorksheetReferenceCollection.Subtract( part, existing, remaining );

				newParts = remaining;
				if ( newParts.Count == 0 )
					return;
			}

			this.regions.AddRange( newParts );
		}

		/// <summary>
		/// Removes the cells of the address from the set: a region partly in it keeps the parts outside it.
		/// </summary>
		internal void Remove( WorksheetRegionAddress address )
		{
			List<WorksheetRegionAddress> result = new List<WorksheetRegionAddress>();
			foreach ( WorksheetRegionAddress existing in this.regions )
				WorksheetReferenceCollection.Subtract( existing, address, result );

			this.regions.Clear();
			this.regions.AddRange( result );
		}

		/// <summary>
		/// Before a shift: the cells the shift moves over (deletedAddress) leave the set. True when no cell is left.
		/// </summary>
		internal bool OnBeforeShift( CellShiftOperation shiftOperation, WorksheetRegionAddress deletedAddress )
		{
			this.Remove( deletedAddress );
			return this.regions.Count == 0;
		}

		/// <summary>
		/// After a shift: the cells of the set that were in the block moved with it. A region only partly across the
		/// block is split: the part across it moves, the rest stays. anyShifted tells whether a region moved.
		/// </summary>
		internal void OnCellsShifted( CellShiftOperation shiftOperation, out bool anyShifted )
		{
			anyShifted = false;

			WorksheetRegionAddress block = shiftOperation.RegionAddressBeforeShift;
			bool vertical = shiftOperation.IsVertical;

			List<WorksheetRegionAddress> result = new List<WorksheetRegionAddress>();
			foreach ( WorksheetRegionAddress existing in this.regions )
			{
				List<WorksheetRegionAddress> parts = new List<WorksheetRegionAddress>();
				WorksheetReferenceCollection.SplitAcross( existing, block, vertical, parts );

				foreach ( WorksheetRegionAddress part in parts )
				{
					WorksheetRegionAddress shifted = part;
					ShiftAddressResult shiftResult = shiftOperation.ShiftRegionAddress( ref shifted, false );

					if ( shiftResult.IsDeleted )
					{
						anyShifted = true;
						continue;
					}

					if ( shiftResult.DidShift )
						anyShifted = true;

					result.Add( shifted );
				}
			}

			this.regions.Clear();
			foreach ( WorksheetRegionAddress address in result )
				this.Add( address );
		}

		/// <summary>
		/// Reads the regions of the references in the text (separated by spaces, as in an sqref list, or by the
		/// union operator of the culture).
		/// </summary>
		internal static List<WorksheetRegion> GetRegions( Worksheet worksheet, string references, CellReferenceMode cellReferenceMode, CultureInfo culture )
		{
			List<WorksheetRegion> result = new List<WorksheetRegion>();
			if ( String.IsNullOrEmpty( references ) )
				return result;

			char unionOperator = FormulaUtilities.FormulaParser.GetUnionOperatorResolved( culture ?? CultureInfo.CurrentCulture );
			string[] parts = references.Split( new char[] { ' ', unionOperator }, StringSplitOptions.RemoveEmptyEntries );

			foreach ( string part in parts )
			{
				WorksheetRegion[] regions = worksheet.GetRegions( part, cellReferenceMode );
				if ( regions != null )
					result.AddRange( regions );
			}

			return result;
		}

		/// <summary>
		/// Writes the addresses as text with the separator between them.
		/// </summary>
		internal static string ToStringHelper( CellReferenceMode cellReferenceMode, Worksheet worksheet, IEnumerable<WorksheetRegionAddress> addresses, string separator )
		{
			WorkbookFormat format = worksheet.Workbook != null ? worksheet.Workbook.CurrentFormat : WorkbookFormat.Excel2007;

			StringBuilder sb = new StringBuilder();
			foreach ( WorksheetRegionAddress address in addresses )
			{
				if ( sb.Length > 0 )
					sb.Append( separator );

				if ( address.IsSingleCell )
				{
					sb.Append( FormulaUtilities.CellAddress.GetCellReferenceString( address.FirstRowIndex, address.FirstColumnIndex,
						format, true, true, 0, 0, false, cellReferenceMode ) );
				}
				else
				{
					sb.Append( address.ToString( false, false, format, cellReferenceMode ) );
				}
			}

			return sb.ToString();
		}

		#endregion // Internal

		#region Private

		// Adds to result the parts of region outside removed (up to four: above, below, left and right).
		private static void Subtract( WorksheetRegionAddress region, WorksheetRegionAddress removed, List<WorksheetRegionAddress> result )
		{
			WorksheetRegionAddress? intersection = WorksheetRegionAddress.Intersection( region, removed );
			if ( intersection == null )
			{
				result.Add( region );
				return;
			}

			WorksheetRegionAddress inner = intersection.Value;

			if ( region.FirstRowIndex < inner.FirstRowIndex )
				result.Add( new WorksheetRegionAddress( region.FirstRowIndex, inner.FirstRowIndex - 1, region.FirstColumnIndex, region.LastColumnIndex ) );

			if ( inner.LastRowIndex < region.LastRowIndex )
				result.Add( new WorksheetRegionAddress( inner.LastRowIndex + 1, region.LastRowIndex, region.FirstColumnIndex, region.LastColumnIndex ) );

			if ( region.FirstColumnIndex < inner.FirstColumnIndex )
				result.Add( new WorksheetRegionAddress( inner.FirstRowIndex, inner.LastRowIndex, region.FirstColumnIndex, (short)( inner.FirstColumnIndex - 1 ) ) );

			if ( inner.LastColumnIndex < region.LastColumnIndex )
				result.Add( new WorksheetRegionAddress( inner.FirstRowIndex, inner.LastRowIndex, (short)( inner.LastColumnIndex + 1 ), region.LastColumnIndex ) );
		}

		// Splits the region at the edges of the block in the direction across the shift (the columns of the block for
		// a vertical shift, its rows for a horizontal one).
		private static void SplitAcross( WorksheetRegionAddress region, WorksheetRegionAddress block, bool vertical, List<WorksheetRegionAddress> parts )
		{
			if ( vertical )
			{
				short first = Math.Max( region.FirstColumnIndex, block.FirstColumnIndex );
				short last = Math.Min( region.LastColumnIndex, block.LastColumnIndex );
				if ( last < first )
				{
					parts.Add( region );
					return;
				}

				if ( region.FirstColumnIndex < first )
					parts.Add( region.WithLastColumnIndex( (short)( first - 1 ) ) );

				parts.Add( new WorksheetRegionAddress( region.FirstRowIndex, region.LastRowIndex, first, last ) );

				if ( last < region.LastColumnIndex )
					parts.Add( region.WithFirstColumnIndex( (short)( last + 1 ) ) );
			}
			else
			{
				int first = Math.Max( region.FirstRowIndex, block.FirstRowIndex );
				int last = Math.Min( region.LastRowIndex, block.LastRowIndex );
				if ( last < first )
				{
					parts.Add( region );
					return;
				}

				if ( region.FirstRowIndex < first )
					parts.Add( region.WithLastRowIndex( first - 1 ) );

				parts.Add( new WorksheetRegionAddress( first, last, region.FirstColumnIndex, region.LastColumnIndex ) );

				if ( last < region.LastRowIndex )
					parts.Add( region.WithFirstRowIndex( last + 1 ) );
			}
		}

		#endregion // Private

		#endregion // Methods

		#region Properties

		/// <summary>
		/// The regions of the set (no two overlap).
		/// </summary>
		internal IList<WorksheetRegionAddress> Regions
		{
			get { return this.regions.AsReadOnly(); }
		}

		/// <summary>
		/// Gets the top left cell of the set: the cell of the smallest row, then the smallest column, of all its
		/// regions; null when the set is empty.
		/// </summary>
		public WorksheetCell TopLeftCell
		{
			get
			{
				if ( this.regions.Count == 0 )
					return null;

				int row = int.MaxValue;
				short column = short.MaxValue;
				foreach ( WorksheetRegionAddress address in this.regions )
				{
					row = Math.Min( row, address.FirstRowIndex );
					column = Math.Min( column, address.FirstColumnIndex );
				}

				return this.worksheet.Rows[ row ].Cells[ column ];
			}
		}

		/// <summary>
		/// Gets the worksheet of the cells.
		/// </summary>
		public Worksheet Worksheet
		{
			get { return this.worksheet; }
		}

		#endregion // Properties
	}
}
