/*
 * Combines several rectangular regions of one worksheet into one calc reference, which is how the
 * union, intersection and range operators build their results. FromReference turns any operand
 * into a group, either returning one that already is a group or wrapping its region list.
 * Intersect, Range and Union build a new region list from two groups, and Create collapses a
 * one-region result back to that region's own calc reference. The value is an array of region
 * array proxies in list order. References yields every cell's calc reference, region by region and
 * row by row. Containment, subset, equality and hashing all work over the same list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	/// <summary>
	/// A calc reference to several regions of one worksheet, as the reference operators give them: the union
	/// (A1:B2,D4), the intersection (A1:C3 B2:D4) and the range between (A1:B2:D4). Its value is the group of
	/// the regions' arrays; it enumerates the cells of all of them.
	/// </summary>
	internal sealed class RegionGroupCalcReference : RefBase
	{
		#region RegionGroupReferencesCollection

		/// <summary>
		/// Enumerates lazily over the owner's list. A cell covered by several overlapping regions
		/// is yielded once for each region that covers it.
		/// </summary>
		private sealed class RegionGroupReferencesCollection : IExcelCalcReferenceCollectionEx
		{
			private readonly RegionGroupCalcReference owner;

			public RegionGroupReferencesCollection( RegionGroupCalcReference owner )
			{
				this.owner = owner;
			}

			public IEnumerator<IExcelCalcReference> GetEnumerator()
			{
				foreach ( WorksheetRegion region in this.owner.regions )
				{
					for ( int rowIndex = region.FirstRow; rowIndex <= region.LastRow; rowIndex++ )
					{
						WorksheetRow row = region.Worksheet.Rows[ rowIndex ];
						for ( int columnIndex = region.FirstColumn; columnIndex <= region.LastColumn; columnIndex++ )
							yield return row.GetCellCalcReference( (short)columnIndex );
					}
				}
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}

		#endregion // RegionGroupReferencesCollection

		#region Member Variables

		private readonly Worksheet worksheet;
		/// <summary>
		/// Regions are kept in the order they were combined. Regions, Context and GetRegionGroup
		/// hand out this same list, not a copy.
		/// </summary>
		private readonly List<WorksheetRegion> regions;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Instances are built only by FromReference and Create. Each keeps the list it is given.
		/// </summary>
		private RegionGroupCalcReference( Worksheet worksheet, List<WorksheetRegion> regions )
		{
			this.worksheet = worksheet;
			this.regions = regions;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets the regions of the group.
		/// </summary>
		public IList<WorksheetRegion> Regions
		{
			get { return this.regions; }
		}

		public override Worksheet Worksheet
		{
			get { return this.worksheet; }
		}

		public override Workbook Workbook
		{
			get { return this.worksheet != null ? this.worksheet.Workbook : null; }
		}

		public override short ColumnIndex
		{
			// ColumnIndex and Row read the first region. FromReference and Intersect return null
			// rather than build an empty group.
			get { return (short)this.regions[ 0 ].FirstColumn; }
		}

		public override WorksheetRow Row
		{
			get { return this.worksheet.Rows[ this.regions[ 0 ].FirstRow ]; }
		}

		public override object Context
		{
			get { return this.regions; }
		}

		public override bool IsEnumerable
		{
			get { return true; }
		}

		public override IExcelCalcReferenceCollectionEx References
		{
			get { return new RegionGroupReferencesCollection( this ); }
		}

		public override string ElementName
		{
			get
			{
				// Regions are joined with commas in list order, and no sheet prefix is added here.
				StringBuilder name = new StringBuilder();
				foreach ( WorksheetRegion region in this.regions )
				{
					if ( name.Length > 0 )
						name.Append( ',' );

					name.Append( region.ToString() );
				}

				return name.ToString();
			}
		}

		protected override ExcelCalcValue ValueInternal
		{
			get
			{
				// There is one proxy per region, in the same order as Regions.
				ArrayProxy[] arrays = new ArrayProxy[ this.regions.Count ];
				for ( int i = 0; i < arrays.Length; i++ )
					arrays[ i ] = new RegionCalcReference.RegionArrayProxy( this.regions[ i ] );

				return new ExcelCalcValue( arrays );
			}
		}

		#endregion // Properties

		#region Methods

		#region FromReference

		/// <summary>
		/// Gets the group of the regions the reference (resolved) stands for; null when it stands for none or
		/// for regions of several worksheets.
		/// </summary>
		public static RegionGroupCalcReference FromReference( IExcelCalcReference reference )
		{
			// An operand that already resolves to a group is returned as it is.
			RegionGroupCalcReference group = ExcelCalcEngine.GetResolvedReference( reference ) as RegionGroupCalcReference;
			if ( group != null )
				return group;

			IList<WorksheetRegion> regionGroup = CalcUtilities.GetRegionGroup( reference );
			if ( regionGroup.Count == 0 )
				return null;

			Worksheet worksheet = regionGroup[ 0 ].Worksheet;
			// Every region must be on the first region's worksheet. A single region on another
			// sheet makes the result null.
			for ( int i = 1; i < regionGroup.Count; i++ )
			{
				if ( regionGroup[ i ].Worksheet != worksheet )
					return null;
			}

			return new RegionGroupCalcReference( worksheet, new List<WorksheetRegion>( regionGroup ) );
		}

		#endregion // FromReference

		#region Intersect, Range, Union

		/// <summary>
		/// Gets the cells the two groups share (the intersection operator); null when they share none.
		/// </summary>
		public static IExcelCalcReference Intersect( RegionGroupCalcReference first, RegionGroupCalcReference second )
		{
			List<WorksheetRegion> regions = new List<WorksheetRegion>();
			foreach ( WorksheetRegion a in first.regions )
			{
				foreach ( WorksheetRegion b in second.regions )
				{
					// Each pair is clipped to the overlap of its row and column spans. For
					// example, A1:C3 (rows 0-2, columns 0-2) and B2:D4 (rows 1-3, columns 1-3)
					// give rows 1-2 and columns 1-2, which is B2:C3.
					int firstRow = Math.Max( a.FirstRow, b.FirstRow );
					int lastRow = Math.Min( a.LastRow, b.LastRow );
					int firstColumn = Math.Max( a.FirstColumn, b.FirstColumn );
					int lastColumn = Math.Min( a.LastColumn, b.LastColumn );
					// An empty span in either direction means the pair does not overlap, and the
					// pair adds nothing.
					if ( firstRow <= lastRow && firstColumn <= lastColumn )
						regions.Add( new WorksheetRegion( first.worksheet, firstRow, firstColumn, lastRow, lastColumn, false ) );
				}
			}

			// When no pair shares a cell, the result is null, not an empty group.
			if ( regions.Count == 0 )
				return null;

			return RegionGroupCalcReference.Create( first.worksheet, regions );
		}

		/// <summary>
		/// Gets the smallest region that holds both groups (the range operator).
		/// </summary>
		public static IExcelCalcReference Range( RegionGroupCalcReference first, RegionGroupCalcReference second )
		{
			// The bounds are seeded at the int extremes so that the first region sets all four of
			// them.
			int firstRow = int.MaxValue, firstColumn = int.MaxValue, lastRow = int.MinValue, lastColumn = int.MinValue;
			// Both groups are scanned alike. For example, A1:B2 and D4 give rows 0-3 and columns
			// 0-3, which is the single region A1:D4 that Create returns as its own calc reference.
			foreach ( RegionGroupCalcReference group in new RegionGroupCalcReference[] { first, second } )
			{
				foreach ( WorksheetRegion region in group.regions )
				{
					firstRow = Math.Min( firstRow, region.FirstRow );
					firstColumn = Math.Min( firstColumn, region.FirstColumn );
					lastRow = Math.Max( lastRow, region.LastRow );
					lastColumn = Math.Max( lastColumn, region.LastColumn );
				}
			}

			List<WorksheetRegion> regions = new List<WorksheetRegion>();
			regions.Add( new WorksheetRegion( first.worksheet, firstRow, firstColumn, lastRow, lastColumn, false ) );
			return RegionGroupCalcReference.Create( first.worksheet, regions );
		}

		/// <summary>
		/// Gets the regions of both groups (the union operator).
		/// </summary>
		public static IExcelCalcReference Union( RegionGroupCalcReference first, RegionGroupCalcReference second )
		{
			// Regions are concatenated without merging or removing duplicates. A group united with
			// itself therefore holds each region twice and enumerates those cells twice.
			List<WorksheetRegion> regions = new List<WorksheetRegion>( first.regions );
			regions.AddRange( second.regions );
			return RegionGroupCalcReference.Create( first.worksheet, regions );
		}

		// One region is given as its own calc reference, several as a group.
		private static IExcelCalcReference Create( Worksheet worksheet, List<WorksheetRegion> regions )
		{
			if ( regions.Count == 1 )
				return regions[ 0 ].CalcReference;

			return new RegionGroupCalcReference( worksheet, regions );
		}

		#endregion // Intersect, Range, Union

		#region RefBase Members

		/// <summary>
		/// This is true when any region of the other reference overlaps any region here on the same
		/// worksheet. Overlap is tested with closed intervals on both rows and columns. An empty
		/// other group gives false.
		/// </summary>
		public override bool ContainsReference( IExcelCalcReference inReference )
		{
			IList<WorksheetRegion> other = CalcUtilities.GetRegionGroup( inReference );
			foreach ( WorksheetRegion b in other )
			{
				foreach ( WorksheetRegion a in this.regions )
				{
					if ( a.Worksheet == b.Worksheet &&
						a.FirstRow <= b.LastRow && b.FirstRow <= a.LastRow &&
						a.FirstColumn <= b.LastColumn && b.FirstColumn <= a.LastColumn )
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Each region here must lie wholly inside a single region of the other reference. A region
		/// covered only by two of the other's regions together does not count.
		/// </summary>
		public override bool IsSubsetReference( IExcelCalcReference inReference )
		{
			IList<WorksheetRegion> other = CalcUtilities.GetRegionGroup( inReference );
			foreach ( WorksheetRegion a in this.regions )
			{
				bool isContained = false;
				foreach ( WorksheetRegion b in other )
				{
					if ( a.Worksheet == b.Worksheet &&
						b.FirstRow <= a.FirstRow && a.LastRow <= b.LastRow &&
						b.FirstColumn <= a.FirstColumn && a.LastColumn <= b.LastColumn )
					{
						isContained = true;
						break;
					}
				}

				if ( isContained == false )
					return false;
			}

			return true;
		}

		public override IList<WorksheetRegion> GetRegionGroup()
		{
			return this.regions;
		}

		/// <summary>
		/// Order matters: the same regions in another order are not equal. Only the bounds are
		/// compared per region, because the worksheet is checked above.
		/// </summary>
		protected override bool EqualsReferenceHelper( IExcelCalcReference resolvedReference )
		{
			RegionGroupCalcReference other = resolvedReference as RegionGroupCalcReference;
			if ( other == null || other.worksheet != this.worksheet || other.regions.Count != this.regions.Count )
				return false;

			for ( int i = 0; i < this.regions.Count; i++ )
			{
				WorksheetRegion a = this.regions[ i ];
				WorksheetRegion b = other.regions[ i ];
				if ( a.FirstRow != b.FirstRow || a.LastRow != b.LastRow || a.FirstColumn != b.FirstColumn || a.LastColumn != b.LastColumn )
					return false;
			}

			return true;
		}

		public override int GetHashCode()
		{
			// Each region's four bounds are shifted into different bit positions and folded in
			// list order, which matches the order-sensitive equality. Overflow wraps in the
			// default unchecked context.
			int hash = this.worksheet != null ? this.worksheet.GetHashCode() : 0;
			foreach ( WorksheetRegion region in this.regions )
				hash = hash * 31 + ( region.FirstRow ^ ( region.FirstColumn << 20 ) ^ ( region.LastRow << 7 ) ^ ( region.LastColumn << 14 ) );

			return hash;
		}

		#endregion // RefBase Members

		#endregion // Methods
	}
}
