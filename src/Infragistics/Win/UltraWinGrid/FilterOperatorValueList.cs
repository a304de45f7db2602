using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The list of the comparison operators a filter cell's operator drop down offers; the layout fills it with
	/// the operators the column allows.
	/// </summary>
	internal class FilterOperatorValueList : ValueList
	{
		internal FilterOperatorValueList( )
		{
		}
	}
}
