using System;

namespace Infragistics.Win
{
	/// <summary>
	/// When an image is scaled to fit.
	/// </summary>
	public enum ScaleImage
	{
		Never,
		OnlyWhenNeeded,
		Always,
		UpOnly,
		Yes,
		No
	}
}
