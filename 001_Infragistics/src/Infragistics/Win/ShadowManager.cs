using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The drop shadow of the drop down windows: the room it takes right of and below a window.
	/// </summary>
	internal static class ShadowManager
	{
		/// <summary>
		/// How far the shadow reaches beyond the window, in pixels.
		/// </summary>
		internal const int ShadowDepth = 4;
	}
}
