using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// The formats of the areas of a table, a table column or a table style. An area has a format once it is asked for
	// with a workbook (the load) or through the indexer; the formats are differential formats, kept in the workbook's
	// differential format cache while the owner belongs to a workbook (a preset table style has none).

	/// <summary>
	/// The formats of the areas of a table, table column or table style.
	/// </summary>
	public sealed class WorksheetTableAreaFormatsCollection<TArea>
	{
		#region Member Variables

		private readonly Func<Workbook> getWorkbook;
		private readonly Func<Worksheet> getWorksheet;
		private readonly SortedDictionary<TArea, WorksheetTableAreaFormatProxy<TArea>> formats = new SortedDictionary<TArea, WorksheetTableAreaFormatProxy<TArea>>();

		#endregion // Member Variables

		#region Constructor

		internal WorksheetTableAreaFormatsCollection( Func<Workbook> getWorkbook, Func<Worksheet> getWorksheet )
		{
			this.getWorkbook = getWorkbook;
			this.getWorksheet = getWorksheet;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The format of the area (made when first asked for).
		/// </summary>
		public IWorksheetCellFormat this[ TArea area ]
		{
			get { return this.GetFormatProxy( this.getWorkbook(), area ); }
		}

		/// <summary>
		/// The number of areas with a format.
		/// </summary>
		internal int Count
		{
			get { return this.formats.Count; }
		}

		internal Worksheet Worksheet
		{
			get { return this.getWorksheet == null ? null : this.getWorksheet(); }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The formats of the areas that have one, in the order of the areas.
		/// </summary>
		internal IEnumerable<WorksheetTableAreaFormatProxy<TArea>> GetFormatProxies()
		{
			return this.formats.Values;
		}

		/// <summary>
		/// The format of the area, made (empty, in the workbook's differential format cache when there is a workbook)
		/// when the area has none yet.
		/// </summary>
		internal WorksheetTableAreaFormatProxy<TArea> GetFormatProxy( Workbook workbook, TArea area )
		{
			WorksheetTableAreaFormatProxy<TArea> proxy;
			if ( this.formats.TryGetValue( area, out proxy ) )
				return proxy;

			GenericCachedCollectionEx<WorksheetCellFormatData> collection = workbook == null ? null : workbook.DifferentialCellFormats;

			WorksheetCellFormatData element = collection != null
				? collection.FindExistingOrAdd( collection.DefaultElement )
				: new WorksheetCellFormatData( workbook, WorksheetCellFormatType.DifferentialFormat );

			proxy = new WorksheetTableAreaFormatProxy<TArea>( this, area, element, collection );
			this.formats.Add( area, proxy );
			return proxy;
		}

		/// <summary>
		/// Whether the area has a format that sets a value.
		/// </summary>
		internal bool HasFormat( TArea area )
		{
			WorksheetTableAreaFormatProxy<TArea> proxy;
			return this.formats.TryGetValue( area, out proxy ) && proxy.Element.IsEmpty == false;
		}

		/// <summary>
		/// The format of the area, or null when it has none.
		/// </summary>
		internal WorksheetTableAreaFormatProxy<TArea> TryGetFormatProxy( TArea area )
		{
			WorksheetTableAreaFormatProxy<TArea> proxy;
			return this.formats.TryGetValue( area, out proxy ) ? proxy : null;
		}

		/// <summary>
		/// Copies the formats of the other collection (for another workbook or none).
		/// </summary>
		internal void InitializeFrom( WorksheetTableAreaFormatsCollection<TArea> source, Workbook workbook, bool keepSourceFormatting )
		{
			foreach ( KeyValuePair<TArea, WorksheetTableAreaFormatProxy<TArea>> pair in source.formats )
			{
				WorksheetTableAreaFormatProxy<TArea> proxy = this.GetFormatProxy( workbook, pair.Key );
				proxy.SetFormatting( pair.Value.Element.CloneInternal( workbook, keepSourceFormatting ) );
			}
		}

		#endregion // Methods
	}
}
