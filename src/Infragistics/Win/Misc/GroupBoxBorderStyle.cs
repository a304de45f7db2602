using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The border styles of a group box.
	/// </summary>
	public enum GroupBoxBorderStyle
	{
		Default,
		None,
		Rounded,
		RectangularInset,
		RectangularRaised,
		Header3D,
		HeaderDoubleSolid,
		HeaderSolid,
		Parallel3D,
		Rectangular3D,
		ParallelDoubleSolid,
		RectangularDoubleSolid,
		ParallelSolid,
		RectangularSolid
	}
}
