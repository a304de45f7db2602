namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The slicer of a graphic frame (the slicer element of the Office 2010 drawing slicer namespace,
	/// [MS-ODRAWXML] 2.3.3): the name of the slicer it shows.
	/// </summary>
	internal class CT_Slicer
	{
		public string Name { get; set; }
	}
}
