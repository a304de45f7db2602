namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Constants of the .xlsx serialization, as the DrawingML 3D and effect elements write with them.
	/// </summary>
	internal static class XLSXConstants
	{
		/// <summary>
		/// The default prefixes of the namespaces elements are written in.
		/// </summary>
		internal static class NameSpace
		{
			/// <summary>
			/// The prefix of the DrawingML main namespace.
			/// </summary>
			public const string DrawingML = "a";
		}
	}
}
