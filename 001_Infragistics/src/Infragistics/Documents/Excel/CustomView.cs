using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A custom view of the workbook: a saved set of window, display and print options. Sheets make the display and
	/// print options a view keeps for them (<see cref="Sheet.CreateCustomViewDisplayOptions"/>); the custom views
	/// themselves (their collection on the workbook, applying a view) join the build with the workbook's custom view
	/// collection.
	/// </summary>
	public class CustomView
	{
		private CustomView()
		{
		}
	}
}
