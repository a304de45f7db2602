using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// The workbook's shared string table, one element per distinct string, in the order the save writes them (the sst
	// part of ECMA-376 Part 1, 18.4.9; a cell refers to a string by its index in that order).

	/// <summary>
	/// The shared string table of a workbook.
	/// </summary>
	internal sealed class SharedStringTable : GenericCachedCollection<StringElement>
	{
		#region Member Variables

		// The index of each element in the order of the table, made when first asked for; a change of the table drops it.
		private Dictionary<StringElement, int> indexes;

		#endregion // Member Variables

		#region Constructor

		internal SharedStringTable( Workbook workbook )
			: base( null, workbook, 0 )
		{
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Gets the element of the table with the same string (and formatting) as the element; null when there is none.
		/// </summary>
		internal StringElement Find( StringElement element )
		{
			StringElement existing;
			return this.cache.TryGetValue( element, out existing ) ? existing : null;
		}

		/// <summary>
		/// Gets the index of the element of the table in the order the table enumerates (and the save writes) its
		/// elements; -1 when it is not in the table.
		/// </summary>
		internal int FindStringIndex( StringElement element )
		{
			if ( this.indexes == null )
			{
				this.indexes = new Dictionary<StringElement, int>();

				int index = 0;
				foreach ( StringElement item in this )
					this.indexes[ item ] = index++;
			}

			int result;
			return this.indexes.TryGetValue( element, out result ) ? result : -1;
		}

		internal override void OnElementAdded( StringElement element )
		{
			this.indexes = null;
			base.OnElementAdded( element );
		}

		internal override void OnElementRemoved( StringElement element )
		{
			this.indexes = null;
			base.OnElementRemoved( element );
		}

		#endregion // Methods
	}
}
