namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	/// <summary>
	/// The kind of a shared feature of a sheet ([MS-XLS] SharedFeatureType), the isf field of the feature records.
	/// </summary>
	internal enum SharedFeatureType : ushort
	{
		/// <summary>ISFPROTECTION: ranges the protection of the sheet leaves editable.</summary>
		Protection = 0x0002,

		/// <summary>ISFFEC2: cells whose formula errors are not flagged.</summary>
		IgnoredErrors = 0x0003,

		/// <summary>ISFFACTOID: smart tags.</summary>
		SmartTags = 0x0004,

		/// <summary>ISFLIST: a table.</summary>
		Table = 0x0005,
	}
}
