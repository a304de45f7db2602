using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The transform of a group shape (ECMA-376 CT_GroupTransform2D): that of a shape plus the extent and offset of its children.
	/// </summary>
	internal class CT_GroupTransform2D : CT_Transform2D
	{
		public CT_PositiveSize2D ChildExtents { get; set; }
		public CT_Point2D ChildOffset { get; set; }
	}
}
