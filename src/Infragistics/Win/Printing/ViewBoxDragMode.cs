using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// How the view box of a thumbnail page can be dragged.
	/// </summary>
	public enum ViewBoxDragMode
	{
		Default,
		None,
		RestrictWithinPage,
		Free
	}
}
