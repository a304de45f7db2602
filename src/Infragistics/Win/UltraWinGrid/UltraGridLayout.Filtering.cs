using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		#region AutoCompleteFilterCondition

		/// <summary>
		/// The condition the rows of every band meet while the grid filters them by the text typed
		/// for auto complete, null when it does not.
		/// </summary>
		internal FilterCondition AutoCompleteFilterCondition
		{
			get
			{
				return null != this.grid && this.grid.HasAutoCompleteFilterCondition
					? this.grid.GetAutoCompleteFilterCondition( AutoSuggestFilterMode.Default )
					: null;
			}
		}

		#endregion // AutoCompleteFilterCondition

		#region Filter operators

		/// <summary>
		/// A value list of every filter operator, each item's data value the operator and its text
		/// the operator's name.
		/// </summary>
		internal ValueList FilterOperatorValueListAll
		{
			get
			{
				if ( null == this.filterOperatorValueListAll )
				{
					this.filterOperatorValueListAll = new ValueList( );
					this.LoadFilterOperatorValueList( this.filterOperatorValueListAll, FilterOperatorDropDownItems.All );
					this.filterOperatorValueListAll.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.filterOperatorValueListAll;
			}
		}

		/// <summary>
		/// The comparison operator a filter operator default value (a FilterOperatorDefaultValue)
		/// stands for: the operator of the same name, Equals for the default.
		/// </summary>
		internal FilterComparisionOperator GetAssociatedFilterComparisionOperator( Enum defaultValue )
		{
			string name = defaultValue.ToString( );

			if ( Enum.IsDefined( typeof( FilterComparisionOperator ), name ) )
				return (FilterComparisionOperator)Enum.Parse( typeof( FilterComparisionOperator ), name );

			return FilterComparisionOperator.Equals;
		}

		/// <summary>
		/// The name of the filter operator from the grid's strings; the operator's member name when
		/// the strings have none.
		/// </summary>
		internal string GetFilterComparisonOperatorName( FilterComparisionOperator filterOperator )
		{
			string name = SR.GetString( "RowFilterDropDown_Operator_" + filterOperator.ToString( ) );

			return !string.IsNullOrEmpty( name ) ? name : filterOperator.ToString( );
		}

		#endregion // Filter operators
	}
}
