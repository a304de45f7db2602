/*
 * Sorts list view items by the control's sort column, using that column's own comparer when it has
 * one. Otherwise it compares each item's value, or its sub-item value for a sub-item column, as
 * editor text when needed, and negates the result for a descending sort.
 */
using System;
using System.Collections;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Default comparer for sorting items in an UltraListViewItemsCollection.
	/// </summary>
	internal class DefaultItemsCollectionSortComparer : System.Collections.IComparer
	{
		private UltraListView listView;
		private UltraListViewColumnBase sortColumn;

		internal DefaultItemsCollectionSortComparer( UltraListView listView )
		{
			this.listView = listView;
			// Read once here, so a comparer built before the sort column changes keeps sorting by
			// the old column.
			this.sortColumn = listView.SortColumn;
		}

		#region IComparer Members

		int IComparer.Compare( object x, object y )
		{
			int comp = 0;

			IComparer comparer = this.sortColumn.SortComparer;

			// A custom comparer gets the raw objects, and its result is still negated for a
			// descending sort.
			if ( null != comparer )
				comp = comparer.Compare( x, y );
			else
			{
				UltraListViewItem item1 = x as UltraListViewItem;
				UltraListViewItem item2 = y as UltraListViewItem;

				// These early returns skip the descending flip, so entries that are not items
				// always sort first.
				if ( item1 == item2 )
					return 0; // equal

				if ( item1 == null )
					return -1;

				if ( item2 == null )
					return 1;

				UltraListViewSubItemColumn subItemColumn = this.sortColumn as UltraListViewSubItemColumn;

				EmbeddableEditorBase editor = this.sortColumn.SettingsResolved.Editor;

				EmbeddableEditorOwnerBase editorOwner = null;

				if (subItemColumn == null)
					editorOwner = this.listView.ItemSettings.EditorOwner;
				else
					editorOwner = subItemColumn.EditorOwner;

				object value1 = subItemColumn == null ? item1.Value : item1.GetSubItemValue( subItemColumn );
				object value2 = subItemColumn == null ? item2.Value : item2.GetSubItemValue( subItemColumn );

				bool comparesByValue = editor.ComparesByValue( editorOwner, item1 );
				// Values of different types, such as an int 5 against a string "5", are both
				// turned into text so that CompareTo gets operands of one type.
				if ( false == comparesByValue || ( value1 != null && value2 != null && value1.GetType() != value2.GetType() ) )
				{
					value1 = editor.DataValueToText( value1, editorOwner, item1 );
					value2 = editor.DataValueToText( value2, editorOwner, item2 );
				}
				
				if ( value1 is IComparable )
					comp = ((IComparable)value1).CompareTo( value2 );
				else
					comp = UltraListViewItemsCollection.DefaultCompare( value1, value2 );
			}

			// Swap if descending
			comp *= this.sortColumn.Sorting == Sorting.Descending ? -1 : 1;

			return comp;
		}

		#endregion // IComparer
	}
}
