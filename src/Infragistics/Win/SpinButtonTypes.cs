using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Which spin buttons an editor shows. The spin button element combines the three kinds of
	/// button (item, page, first/last) and tests each bit; the two-word names of a kind are the
	/// same value as its "Or" name.
	/// </summary>
	[Flags]
	public enum SpinButtonTypes
	{
		None = 0,
		NextOrPreviousItem = 1,
		NextOrPreviousPage = 2,
		FirstOrLast = 4,
		NextPreviousItem = NextOrPreviousItem,
		NextPreviousPage = NextOrPreviousPage,
		FirstLast = FirstOrLast,
		Dual = 8,
		Loop = 16,
		Spin = 32,
		Numeric = 64
	}
}
