using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars.Design;


namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Enumerates the non-inherited tools in a <see cref="ToolsCollectionBase"/> instance.
	/// </summary>
	[ EditorBrowsable( EditorBrowsableState.Never ) ]
	public class NonInheritedTools : ICollection
	{
		/// <summary>
		/// ToolCollection containing the tools.
		/// </summary>
		private ToolsCollectionBase tools;

		/// <summary>
		/// Cached count of the non-inherited tools.
		/// </summary>
		private int cachedCount = 0;

		/// <summary>
		/// The collection version compared against the version of the underlying tools collection.
		/// </summary>
		private int cachedCountVersion = -1;

		#region Constructor

		/// <summary>
		/// Initializes a new NonInheritedTools.
		/// </summary>
		/// <param name="tools">ToolCollection containing the non-inherited tools.</param>
		public NonInheritedTools( ToolsCollectionBase tools ) 
		{
			this.tools = tools;
		}

		#endregion Constructor

		#region CopyTo
	
		/// <summary>
		/// Copies the elements of this collection to an <see cref="Array"/>, starting at a particular index; the number of elements is determined by the current <see cref="NonInheritedTools.Count"/> of the collection.
		/// </summary>
		/// <param name="array">An <see cref="Array"/> to which the non-inherited tools are to be copied to.</param>
		/// <param name="index">Index in the <see cref="Array"/> at which the copying begins.</param>
		public void CopyTo( Array array, int index )
		{
			// When traversing the collection, skip over the inherited tools
			//
			for ( int i = 0, count = this.tools.Count;
				  i < count; i++ )
			{
				ToolBase tool = this.tools[i];
				// The array must have room for Count items starting at index.
				if ( false == tool.IsInstanceInherited )
					array.SetValue( tool, index++ );
			}
		}

		#endregion CopyTo

		#region Count
		
		/// <summary>
		/// Gets the number of non-inherited elements contained in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				// The count is rebuilt only when the underlying collection's version has changed
				// since it was last taken.
				if ( this.cachedCountVersion != this.tools.Version )
				{
					this.cachedCount		= 0;

					// When traversing the collection, skip over the inherited tools
					//
					for ( int i = 0, count = this.tools.Count;
						  i < count; i++ )
					{
						ToolBase tool = this.tools[i];
						if ( false == tool.IsInstanceInherited )
							this.cachedCount++;
					}
				}

				return this.cachedCount;
			}
		}
		
		#endregion Count

        #region IsSynchronized
		
        /// <summary>
        /// Gets a value indicating whether access to the <see cref="NonInheritedTools"/> is synchronized (thread-safe).
        /// </summary>
        public bool IsSynchronized
        {
            get { return this.tools.IsSynchronized; }
        }

		#endregion IsSynchronized
	
		#region SyncRoot

		/// <summary>
		/// Gets an object that can be used to synchronize access to the <see cref="NonInheritedTools"/>.
		/// </summary>
        public object SyncRoot
        {
            get { return this.tools.SyncRoot; }
        }
		
		#endregion SyncRoot
	
		#region GetEnumerator
		
		/// <summary>
		/// Returns an enumerator that can iterate through the collection.
		/// </summary>
		/// <returns>An <see cref="NonInheritedToolEnumerator"/> that can be used to iterate the collection.</returns>
		public IEnumerator GetEnumerator()
		{
			return new NonInheritedToolEnumerator(this);
		}

		#endregion GetEnumerator

		#region AddRange

		/// <summary>
		/// Adds the specified tools to the underlying tools collection.
		/// </summary>
		/// <seealso cref="ToolsCollectionBase.AddRange"/>
		public void AddRange( ToolBase[] tools )
		{
			this.tools.AddRange(tools);
		}

		#endregion AddRange

		#region Clear

		/// <summary>
		/// Removes all the non-inherited tools from the underlying tools collection.
		/// </summary>
		/// <seealso cref="ToolsCollection.Clear"/>
		public void Clear()
		{
			// When traversing the collection, skip over the inherited tools
			//
			for ( int i = this.tools.Count-1 ; i >= 0 ;	i-- )
			{
				// Removing from the end keeps the indexes of the tools not yet visited correct.
				ToolBase tool = this.tools[i];
				if ( false == tool.IsInstanceInherited )
					this.tools.RemoveAt(i);
			}
		}

		#endregion Clear


		#region this[int index]

		/// <summary>
		/// Gets the non-inherited tool at the specified index.
		/// </summary>
		public ToolBase this[int index] 
		{ 
			get 
			{
				// When traversing the collection, skip over the inherited tools

				for( int i = 0, count = this.tools.Count;
					 i < count; i++ )
				{
					ToolBase tool = this.tools[i];
			
					if ( false == tool.IsInstanceInherited )
					{
						// The index counts non-inherited tools only; inherited tools in between
						// are skipped without using it up.
						if ( index == 0 )
							return tool;

						index--;
					}
				}

				// The specified index is out of range.
				//
				return null;

			} 
		}


		#endregion this[int index]

		#region NonInheritedToolEnumerator

		private class NonInheritedToolEnumerator : IEnumerator
		{
			#region Private Members

			NonInheritedTools collection;

			int collectionVersion;

			int currentIndex = -1;
			#endregion //Private Members

			#region Constructor

			public NonInheritedToolEnumerator( NonInheritedTools collection)
			{
				this.collection = collection;
				// The version is recorded but not checked when moving, so changes made during
				// enumeration do not throw.
				this.collectionVersion = collection.tools.Version;
			}

			#endregion //Constructor

			#region Base Overrides

			#region Current
			
			object IEnumerator.Current
			{
				get
				{
					// Return the current object.
					if (this.currentIndex == -1)
						return null;
					else
						return this.collection[this.currentIndex];
				}
			}
			#endregion //Current
			
			#region MoveNext

			bool IEnumerator.MoveNext()
			{
				// Advance the enumerator to the next element of the collection.
				if (this.currentIndex < this.collection.Count -1)
				{
					this.currentIndex++;
					return true;
				}
				else
					return false;
			}
			#endregion //MoveNext

			#region Reset
	
			void IEnumerator.Reset()
			{
				// Sets the enumerator to its initial position, which is before 
				// the first element in the collection.
				this.currentIndex = -1;
				this.collectionVersion = this.collection.tools.Version;
			}
	#endregion //Reset

			#endregion //Base Overrides
		}
		#endregion NonInheritedToolEnumerator

	}
}
