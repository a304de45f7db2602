using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Where text is placed relative to an image.
	/// </summary>
	public enum TextPlacement
	{
		Default,
		RightOfImage,
		LeftOfImage,
		BelowImage,
		AboveImage
	}
}
