using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A tool element the user can resize.
	/// </summary>
	public interface IProvideToolElementResizeInfo
	{
		/// <summary>Whether the element's height can be changed.</summary>
		bool CanResizeHeight { get; }

		/// <summary>Whether the element's width can be changed.</summary>
		bool CanResizeWidth { get; }
	}
}
