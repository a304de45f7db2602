using System;

namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// The accessible children of a form manager's form area, by index.
	/// </summary>
	public enum UltraformAccessibleChildItem
	{
		/// <summary>The caption area.</summary>
		CaptionArea,
		/// <summary>The minimize button.</summary>
		MinimizeButton,
		/// <summary>The maximize button.</summary>
		MaximizeButton,
		/// <summary>The close button.</summary>
		CloseButton
	}
}
