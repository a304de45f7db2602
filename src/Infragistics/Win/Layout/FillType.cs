using System;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// In which directions an item fills its cell.
	/// </summary>
	public enum FillType
	{
		None,
		Horizontal,
		Vertical,
		Both
	}
}
