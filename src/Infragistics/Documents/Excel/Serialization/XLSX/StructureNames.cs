namespace Infragistics.Documents.Excel.Serialization.XLSX
{
	/// <summary>
	/// Names of the .xlsx structures, as the DrawingML 3D and effect elements read and write them.
	/// </summary>
	internal static class StructureNames
	{
		/// <summary>
		/// The (unqualified) attribute names of ECMA-376 Part 1, 20.1 (DrawingML main).
		/// </summary>
		internal static class AttributeName
		{
			public const string ContourW = "contourW";
			public const string Dir = "dir";
			public const string ExtrusionH = "extrusionH";
			public const string Fov = "fov";
			public const string H = "h";
			public const string Prst = "prst";
			public const string PrstMaterial = "prstMaterial";
			public const string Rig = "rig";
			public const string Thresh = "thresh";
			public const string W = "w";
			public const string Z = "z";
			public const string Zoom = "zoom";
		}
	}
}
