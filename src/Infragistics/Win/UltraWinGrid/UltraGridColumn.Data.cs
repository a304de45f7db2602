using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		private Type dataType;
		private PropertyDescriptor propertyDescriptor;
		private IValueList valueList;
		private int width;
		private bool hidden;
		private ColumnHeader header;
		private bool isGroupByColumn;
		private bool hiddenWhenParentGroupCollapsed;
		private UltraGridGroup group;
		private DefaultableBoolean autoEditMode;
		internal int synchronizedWidth;
		private Component editorComponent;

		/// <summary>
		/// The comparer the band's rows are sorted by on this column; null compares the cells' values.
		/// </summary>
		public System.Collections.IComparer SortComparer
		{
			get { return this.comparer; }
			set { this.comparer = value; }
		}

		/// <summary>
		/// The comparer the group-by rows of this column are sorted by.
		/// </summary>
		public System.Collections.IComparer GroupByComparer
		{
			get { return this.groupByComparer; }
			set { this.groupByComparer = value; }
		}

		/// <summary>
		/// The comparer a row filter on this column compares values with.
		/// </summary>
		public System.Collections.IComparer RowFilterComparer
		{
			get { return this.rowFilterComparer; }
			set { this.rowFilterComparer = value; }
		}

		/// <summary>
		/// The type of the column's values: the type set for it, else the type of its data source
		/// field, else object.
		/// </summary>
		public Type DataType
		{
			get
			{
				if ( null != this.dataType )
					return this.dataType;

				return null != this.propertyDescriptor ? this.propertyDescriptor.PropertyType : typeof( object );
			}
			set { this.dataType = value; }
		}

		/// <summary>
		/// The list whose items give the text of the column's values and the values a cell can be
		/// set to.
		/// </summary>
		public IValueList ValueList
		{
			get { return this.valueList; }
			set
			{
				if ( value != this.valueList )
				{
					this.valueList = value;
					this.NotifyPropChange( PropertyIds.ValueList );
				}
			}
		}

		/// <summary>
		/// How the column's header shows its sort direction.
		/// </summary>
		public SortIndicator SortIndicator
		{
			get { return this.sortIndicator; }
			set
			{
				if ( value != this.sortIndicator )
				{
					this.sortIndicator = value;
					this.NotifyPropChange( PropertyIds.SortIndicator );
				}
			}
		}

		/// <summary>
		/// Whether the column is hidden: itself, or in a group layout with a hidden parent group or
		/// a collapsed one that hides it.
		/// </summary>
		internal bool HiddenResolved
		{
			get
			{
				if ( this.Hidden )
					return true;

				if ( null != this.band && RowLayoutStyle.GroupLayout == this.band.RowLayoutStyle )
				{
					UltraGridGroup parentGroup = this.RowLayoutColumnInfo.ParentGroup;
					if ( null != parentGroup && ( parentGroup.HiddenResolved || ( this.HiddenWhenParentGroupCollapsed && ! parentGroup.Expanded ) ) )
						return true;
				}

				return false;
			}
		}
	}
}
