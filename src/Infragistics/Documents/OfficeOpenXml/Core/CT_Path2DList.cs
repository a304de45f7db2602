using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The paths of a custom geometry (ECMA-376 CT_Path2DList, the pathLst element), in document order.
	/// </summary>
	internal class CT_Path2DList
	{
		private readonly List<CT_Path2D> path = new List<CT_Path2D>();

		public List<CT_Path2D> Path
		{
			get { return this.path; }
		}
	}
}
