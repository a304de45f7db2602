using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.ActiveXCommon
{
	/// <summary>
	/// The attributes an embedded control's control element (ECMA-376 Part 1, 18.3.1.19) holds besides its shape id,
	/// name and relationship id, which the worksheet part manager writes itself.
	/// </summary>
	internal abstract class ControlCommonSerializerBase
	{
		/// <summary>
		/// Writes the further attributes of the open control element of the control. The control element has no other
		/// attributes in the main namespace, and the control properties (controlPr) are not kept when a file is
		/// loaded, so nothing more is written.
		/// </summary>
		internal static void SaveControlAttributes(UnknownShape control, XmlPartManagerBase partManager)
		{
		}
	}
}
