using System.Collections;
using System.Collections.Generic;

using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	/// <summary>
	/// The base of the calc references to a region of one worksheet: it stands for the cells of the region,
	/// which it enumerates as their own calc references.
	/// </summary>
	internal abstract class RegionCalcReferenceBase : RefBase
	{
		#region RegionReferencesCollection

		// The calc references of the cells of the region, row by row.
		private sealed class RegionReferencesCollection : IExcelCalcReferenceCollectionEx
		{
			private readonly RegionCalcReferenceBase owner;

			public RegionReferencesCollection( RegionCalcReferenceBase owner )
			{
				this.owner = owner;
			}

			public IEnumerator<IExcelCalcReference> GetEnumerator()
			{
				WorksheetRegion region = this.owner.Region;
				WorksheetRegionAddress address = region.Address;
				for ( int rowIndex = address.FirstRowIndex; rowIndex <= address.LastRowIndex; rowIndex++ )
				{
					WorksheetRow row = region.Worksheet.Rows[ rowIndex ];
					for ( short columnIndex = address.FirstColumnIndex; columnIndex <= address.LastColumnIndex; columnIndex++ )
						yield return row.GetCellCalcReference( columnIndex );
				}
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
		}

		#endregion // RegionReferencesCollection

		#region Properties

		/// <summary>
		/// Gets the region the reference stands for.
		/// </summary>
		public abstract WorksheetRegion Region { get; }

		/// <summary>
		/// Gets the region the reference stands for (what the callers of a reference's context read: the worksheet's
		/// look-up of regions by text, the static references of array formulas and their implicit intersection).
		/// </summary>
		public override object Context
		{
			get { return this.Region; }
		}

		public sealed override short ColumnIndex
		{
			get { return this.Region.Address.FirstColumnIndex; }
		}

		public sealed override bool IsEnumerable
		{
			get { return true; }
		}

		public sealed override IExcelCalcReferenceCollectionEx References
		{
			get { return new RegionReferencesCollection( this ); }
		}

		/// <summary>
		/// Gets the first row of the region.
		/// </summary>
		public sealed override WorksheetRow Row
		{
			get { return this.Region.Worksheet.Rows[ this.Region.Address.FirstRowIndex ]; }
		}

		public override Worksheet Worksheet
		{
			get { return this.Region.Worksheet; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Gets whether the region holds part of the reference: one of its regions on the same worksheet
		/// intersects it.
		/// </summary>
		public sealed override bool ContainsReference( IExcelCalcReference inReference )
		{
			WorksheetRegion region = this.Region;
			IList<WorksheetRegion> regionGroup = CalcUtilities.GetRegionGroup( inReference );
			for ( int i = 0; i < regionGroup.Count; i++ )
			{
				if ( regionGroup[ i ].Worksheet == region.Worksheet && regionGroup[ i ].Address.IntersectsWith( region.Address ) )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Gets whether the region lies within the reference: each of its regions is on the same worksheet
		/// and holds the whole region.
		/// </summary>
		public sealed override bool IsSubsetReference( IExcelCalcReference inReference )
		{
			WorksheetRegion region = this.Region;
			IList<WorksheetRegion> regionGroup = CalcUtilities.GetRegionGroup( inReference );
			for ( int i = 0; i < regionGroup.Count; i++ )
			{
				if ( regionGroup[ i ].Worksheet != region.Worksheet || regionGroup[ i ].Address.Contains( region.Address ) == false )
					return false;
			}

			return true;
		}

		public sealed override IList<WorksheetRegion> GetRegionGroup()
		{
			return new WorksheetRegion[] { this.Region };
		}

		public override bool IntersectsWith( Worksheet targetWorksheet, WorksheetRegionAddress targetRegionAddress )
		{
			WorksheetRegion region = this.Region;
			return region.Worksheet == targetWorksheet && region.Address.IntersectsWith( targetRegionAddress );
		}

		/// <summary>
		/// Gets whether the region spans all of the columns.
		/// </summary>
		internal abstract bool ContainsColumnsOverride( short firstColumn, short lastColumn );

		/// <summary>
		/// Gets whether the region shares a column with the columns.
		/// </summary>
		internal abstract bool IntersectsWithColumnsOverride( short firstColumn, short lastColumn );

		#endregion // Methods
	}
}
