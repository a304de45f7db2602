namespace Infragistics.Win
{
	/// <summary>
	/// How the custom colour box draws itself and which buckets it shows.
	/// </summary>
	public enum CustomColorBoxDisplayStyle
	{
		/// <summary>The 48 basic colours and 16 custom colours in sunken buckets, as in the Windows colour dialog.</summary>
		Window,
		/// <summary>The 40 standard colours in flat buckets, with the automatic, transparent and "more colours" buttons.</summary>
		Standard,
		/// <summary>As Standard, in the Office 2007 look.</summary>
		Office2007
	}
}
