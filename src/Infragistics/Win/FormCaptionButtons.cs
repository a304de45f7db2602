using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The buttons a form's caption shows.
	/// </summary>
	[Flags]
	public enum FormCaptionButtons
	{
		/// <summary>No buttons.</summary>
		None = 0,
		/// <summary>The close button.</summary>
		Close = 1,
		/// <summary>The minimize button.</summary>
		Minimize = 2,
		/// <summary>The maximize button.</summary>
		Maximize = 4,
		/// <summary>The restore button.</summary>
		Restore = 8,
		/// <summary>The context help button.</summary>
		ContextHelp = 16,
		/// <summary>The ribbon's display options button.</summary>
		RibbonDisplayOptions = 32
	}
}
