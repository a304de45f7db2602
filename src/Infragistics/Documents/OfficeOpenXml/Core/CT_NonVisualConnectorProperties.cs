using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The non-visual connector properties (ECMA-376 CT_NonVisualConnectorProperties, cNvCxnSpPr).
	/// </summary>
	internal class CT_NonVisualConnectorProperties
	{
		public CT_ConnectorLocking CxnSpLocks { get; set; }
		public CT_Connection StCxn { get; set; }
		public CT_Connection EndCxn { get; set; }
	}
}
