/*
 * Declares an owner of worksheet shapes, which holds their collection and is told when they are
 * added, removed or moved.
 */
using Infragistics.Documents.Excel.Charts;
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Infragistics.Documents.Excel
{
	internal interface IWorksheetShapeOwner
	{
		/// <summary>
		/// Gets the shape's old corner cells, so the owner still has its previous bounds.
		/// </summary>
		void OnChildShapeBoundsChanged(WorksheetShape childShape,
			WorksheetCellAddress oldTopLeftCell,
			WorksheetCellAddress oldBottomRightCell,
			bool isNotifyOnly);
		void OnShapeAdded(WorksheetShape shape);
		void OnShapeRemoved(WorksheetShape shape);
		bool AreChildrenTopMost { get; }
		WorksheetShapeCollection Shapes { get; }
	}
}
