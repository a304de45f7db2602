namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// Specifies Behavior When Anchored Shape Is With Sheet Operations (Row/Column Operations).
	/// </summary>
	internal class CT_AnchorClientData
	{
		/// <summary>
		/// Gets or sets a flag indicating whether to lock or unlock the anchor
		/// </summary>
		public bool FLocksWithSheet
		{
			// Stored as given; this type applies no rule to it.
			get; set;
		}

		/// <summary>
		/// Gets or sets a flag indicating print-ability of drawing
		/// </summary>
		public bool FPrintsWithSheet
		{
			// Stored as given; no default beyond false is set here.
			get; set;
		}
	}
}
