using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The base of the shapes of a worksheet (images, comments, charts, drawn shapes, groups), held by a
	/// <see cref="WorksheetShapeCollection"/>. The shape classes join the build with the drawing stage.
	/// </summary>
	public abstract partial class WorksheetShape
	{
		internal WorksheetShape()
		{
		}
	}
}
