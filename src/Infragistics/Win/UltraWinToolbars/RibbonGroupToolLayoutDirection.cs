namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The direction in which the tools of a <see cref="RibbonGroup"/> are laid out.
	/// </summary>
	public enum RibbonGroupToolLayoutDirection
	{
		/// <summary>The tools are placed in columns, top to bottom, then left to right.</summary>
		Vertical,

		/// <summary>The tools are placed in rows, left to right, then top to bottom.</summary>
		Horizontal,
	}
}
