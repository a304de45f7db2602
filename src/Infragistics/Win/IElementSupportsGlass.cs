using System;

namespace Infragistics.Win
{
	/// <summary>
	/// An element that can be drawn on a glass (extended frame) area of its form.
	/// </summary>
	public interface IElementSupportsGlass
	{
		/// <summary>Whether the element's text is drawn with a glow.</summary>
		bool ShouldDrawTextWithGlow { get; }

		/// <summary>Whether the element is drawn on glass.</summary>
		bool SupportsGlass { get; }
	}
}
