using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A preset dash of a line (ECMA-376 CT_PresetLineDashProperties, the prstDash element).
	/// </summary>
	internal class CT_PresetLineDashProperties : IEG_LineDashProperties
	{
		TResult IEG_LineDashProperties.Accept<TArg, TResult>(IEG_LineDashPropertiesVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_PresetLineDashProperties(this, argument);
		}

		public ST_PresetLineDashVal? Val { get; set; }
	}
}
