using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A preset shape geometry (ECMA-376 CT_PresetGeometry2D, the prstGeom element).
	/// </summary>
	internal class CT_PresetGeometry2D : IEG_Geometry
	{
		TResult IEG_Geometry.Accept<TArg, TResult>(IEG_GeometryVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_PresetGeometry2D(this, argument);
		}

		public ST_ShapeType Prst { get; set; }
		public CT_GeomGuideList AvLst { get; set; }
	}
}
