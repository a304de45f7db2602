using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// A control that shows the glass of the form through part of itself (a dock area on the glass
	/// frame): that part is not drawn over.
	/// </summary>
	public interface ISupportGlass
	{
		bool HasTransparentRegion { get; }
		Region TransparentRegion { get; }
		void UpdateTransparentRegion();
	}
}
