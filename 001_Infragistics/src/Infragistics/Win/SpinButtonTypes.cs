using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Which spin buttons an editor shows.
	/// </summary>
	public enum SpinButtonTypes
	{
		None,
		NextPreviousItem,
		NextOrPreviousItem,
		NextOrPreviousPage,
		NextPreviousPage,
		FirstOrLast,
		FirstLast,
		Dual,
		Loop,
		Spin,
		Numeric
	}
}
