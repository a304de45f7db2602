using System.Collections.Generic;

namespace Infragistics.Documents.Core
{
	// A stable sort of a list.
	internal static partial class Utilities
	{
		#region SortMergeGeneric

		/// <summary>
		/// Sorts the list in place by a merge sort: items the comparer finds equal keep their order (List.Sort does
		/// not promise that). A null list is left as it is.
		/// </summary>
		public static void SortMergeGeneric<T>( List<T> list, IComparer<T> comparer )
		{
			if ( list == null || list.Count < 2 )
				return;

			T[] items = list.ToArray();
			T[] buffer = new T[ items.Length ];
			Utilities.SortMergeGeneric( items, buffer, 0, items.Length, comparer );

			for ( int i = 0; i < items.Length; i++ )
				list[ i ] = items[ i ];
		}

		// Sorts items[start, end) with the buffer as the room of the merge.
		private static void SortMergeGeneric<T>( T[] items, T[] buffer, int start, int end, IComparer<T> comparer )
		{
			if ( end - start < 2 )
				return;

			int middle = start + ( end - start ) / 2;
			Utilities.SortMergeGeneric( items, buffer, start, middle, comparer );
			Utilities.SortMergeGeneric( items, buffer, middle, end, comparer );

			// The left item goes first unless the right one is smaller, which keeps equal items in their order.
			int left = start;
			int right = middle;
			int target = start;
			while ( left < middle && right < end )
			{
				if ( comparer.Compare( items[ right ], items[ left ] ) < 0 )
					buffer[ target++ ] = items[ right++ ];
				else
					buffer[ target++ ] = items[ left++ ];
			}

			while ( left < middle )
				buffer[ target++ ] = items[ left++ ];

			while ( right < end )
				buffer[ target++ ] = items[ right++ ];

			System.Array.Copy( buffer, start, items, start, end - start );
		}

		#endregion // SortMergeGeneric
	}
}
