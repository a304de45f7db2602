using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// What the grid asks of its designer in the designer host.
	/// </summary>
	public interface IUltraGridDesigner
	{
		/// <summary>
		/// Points the sub-objects the designer keeps (columns it shows as selected, for example) from the columns
		/// loaded with the form to the columns that replaced them when the data source was bound.
		/// </summary>
		void FixUpCachhedSubObjects( Dictionary<UltraGridColumn, UltraGridColumn> deserializedColumnsToActualColumnsMap );
	}
}
