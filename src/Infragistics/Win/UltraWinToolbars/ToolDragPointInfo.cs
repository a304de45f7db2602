/*
 * Holds mutable state about the current tool drag position: the point itself, the tool under it,
 * and the tool holding the insertion point. It also records whether the insertion mark goes at the
 * far end, whether the point is over the dragged tool or a no-drop zone, and whether the drag was
 * cancelled. It has no logic; until set, every flag is false, both tools are null and the point is
 * Point.Empty.
 */
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Class which contains miscellaneous position-related information about the tool under the drag point.
	/// </summary>
	internal class ToolDragPointInfo
	{
		#region Private Variables

		/// <summary>
		/// Held as VirtualTool so that placeholders can be handled like real tools.
		/// </summary>
		VirtualTool		vtoolUnderDragPoint;
		VirtualTool		vtoolContainingInsertionPoint;
		/// <summary>
		/// When true, the insertion mark is drawn at the far end of the containing tool rather than
		/// the near end.
		/// </summary>
		bool			drawInsertionPointAtFarEnd;
		bool			isOverToolBeingDragged;
		bool			isOverNoDropZone;
		Point			dragPoint = Point.Empty;
		bool			dragCancelled;

		#endregion Private Variables

		#region Constructor
		
		internal ToolDragPointInfo()
		{
		}

		#endregion Constructor

		#region Internal Properties
		
		internal bool DragCancelled
		{
			get { return this.dragCancelled; }
			set { this.dragCancelled = value; }
		}

		internal Point DragPoint
		{
			get { return this.dragPoint; }
			set { this.dragPoint = value; }
		}

		internal bool DrawInsertionPointAtFarEnd
		{
			get { return this.drawInsertionPointAtFarEnd; }
			set { this.drawInsertionPointAtFarEnd = value; }
		}

		internal bool IsOverNoDropZone
		{
			get { return this.isOverNoDropZone; }
			set { this.isOverNoDropZone = value; }
		}

		internal bool IsOverToolBeingDragged
		{
			get { return this.isOverToolBeingDragged; }
			set { this.isOverToolBeingDragged = value; }
		}

		internal VirtualTool VToolUnderDragPoint
		{
			get { return this.vtoolUnderDragPoint; }
			set { this.vtoolUnderDragPoint = value; }
		}

		internal VirtualTool VToolContainingInsertionPoint
		{
			get { return this.vtoolContainingInsertionPoint; }
			set { this.vtoolContainingInsertionPoint = value; }
		}

		#endregion Internal Properties
	}
}
