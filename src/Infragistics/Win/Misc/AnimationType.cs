using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The animation types of a common animation control.
	/// </summary>
	public enum AnimationType
	{
		TileStateChange,
		ModeChange,
		TileReposition,
		TileDropped,
		AviFile
	}
}
