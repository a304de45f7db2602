using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// The value a string cell gives the save managers - the index of its string in the shared string table the file
	// gets (ECMA-376 Part 1, 18.3.1.4: a cell of type s holds that index). The instances are kept for reuse, as one is
	// made for each string cell saved.

	/// <summary>
	/// The index of a string in the shared string table of a saved file.
	/// </summary>
	internal sealed class StringElementIndex
	{
		#region Member Variables

		[System.ThreadStatic]
		private static Stack<StringElementIndex> freeInstances;

		private int indexInSharedStringTable;

		#endregion // Member Variables

		#region Constructor

		private StringElementIndex()
		{
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Gets an instance for the index (a freed one when there is one).
		/// </summary>
		internal static StringElementIndex FromIndex( int indexInSharedStringTable )
		{
			StringElementIndex instance = freeInstances != null && freeInstances.Count > 0
				? freeInstances.Pop()
				: new StringElementIndex();

			instance.indexInSharedStringTable = indexInSharedStringTable;
			return instance;
		}

		/// <summary>
		/// Gives the instance back for reuse; it must not be used after.
		/// </summary>
		public void Free()
		{
			if ( freeInstances == null )
				freeInstances = new Stack<StringElementIndex>();

			freeInstances.Push( this );
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Gets the index of the string in the shared string table of the file.
		/// </summary>
		public int IndexInSharedStringTable
		{
			get { return this.indexInSharedStringTable; }
		}

		#endregion // Properties
	}
}
