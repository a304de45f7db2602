using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Infragistics.Documents.Excel.Sorting
{
	/// <summary>
	/// A sort condition on a list of texts: cells whose text is in the list come in the order of the list (without
	/// regard to case), the other cells after them in the order of their values.
	/// </summary>
	public class CustomListSortCondition : SortCondition
	{
		#region Member Variables

		private readonly ReadOnlyCollection<string> list;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Makes an ascending condition on the list.
		/// </summary>
		public CustomListSortCondition( params string[] list )
			: this( SortDirection.Ascending, list )
		{
		}

		/// <summary>
		/// Makes a condition on the list in the direction (descending: the reverse of the list).
		/// </summary>
		public CustomListSortCondition( SortDirection sortDirection, params string[] list )
			: base( sortDirection )
		{
			if ( list == null )
				throw new ArgumentNullException( "list" );

			if ( list.Length == 0 )
				throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_CustomListEmpty" ), "list" );

			this.list = new ReadOnlyCollection<string>( (string[])list.Clone() );
		}

		#endregion // Constructor

		#region Methods

		internal override int CompareValues( object x, object y, CultureInfo culture, bool caseSensitive )
		{
			int indexX = this.IndexInList( x, culture );
			int indexY = this.IndexInList( y, culture );

			if ( indexX >= 0 && indexY >= 0 )
				return indexX.CompareTo( indexY );

			if ( indexX >= 0 || indexY >= 0 )
				return indexX >= 0 ? -1 : 1;

			return SortCondition.CompareValuesDefault( x, y, culture, caseSensitive );
		}

		/// <summary>
		/// Gets the list as the file formats store it: the texts separated by commas.
		/// </summary>
		internal string GetListString()
		{
			return String.Join( ",", this.list );
		}

		private int IndexInList( object value, CultureInfo culture )
		{
			string text = value as string;
			if ( text == null )
				return -1;

			for ( int i = 0; i < this.list.Count; i++ )
			{
				if ( SortCondition.CompareText( text, this.list[ i ], culture, false ) == 0 )
					return i;
			}

			return -1;
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Gets the texts of the list, in their order.
		/// </summary>
		public ReadOnlyCollection<string> List
		{
			get { return this.list; }
		}

		#endregion // Properties
	}
}
