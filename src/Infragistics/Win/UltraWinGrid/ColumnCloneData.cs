/*
 * Holds a source column, a width and a visible position as plain internal fields, with no logic of
 * its own.
 */
namespace Infragistics.Win.UltraWinGrid
{
	internal class ColumnCloneData
	{
		#region Private Members
		internal UltraGridColumn clonedFromCol;
		internal int width;
		internal int visiblePosition;
		#endregion	//	Private Members

		#region Methods

		#region ColumnCloneData constructor
		/// <summary>
		/// Starts with no source column and zero width and position.
		/// </summary>
		internal ColumnCloneData()
		{
			this.clonedFromCol = null;
			this.width = 0;
			this.visiblePosition = 0;
		}
		#endregion	//	ColumnCloneData default constructor

		#endregion	//	Methods
	}
}
