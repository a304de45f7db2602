/*
 * Carries one mouse-down on a tree node cell to the code that handles it. The constructors fix the
 * mouse arguments, the cell element and the edit-area and button-area flags. EatMessage and
 * NotifyParentElement stay writable, so a handler that receives the object can change them.
 */
#region Using directives

using Infragistics.Win.UltraWinTree;

#endregion	// Using directives

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// This support class is used to pass information through to the MouseDown
	/// actions. It is intended to prevent the need for constantly recalculating
	/// element properties.
	/// </summary>
	internal class CellMouseDownInfo
	{		
		private System.Windows.Forms.MouseEventArgs		mouseEventArgs;
		private UltraTreeNodeCellUIElement	cellElement = null;
		private bool					pointInEditArea = false;
		private bool					pointInButtonArea = false;
		private bool					eatMessage = false;
		private bool					notifyParentElement = false;
		
		internal CellMouseDownInfo(
			EmbeddableMouseDownEventArgs		e,
			bool								pointInEditArea)
		{
			// GetAncestor walks up from the embeddable element, and the as-cast leaves cellElement
			// null when no UltraTreeNodeCellUIElement encloses it, so users of CellElement must
			// allow for null.
			this.cellElement	= e.EmbeddableElement.GetAncestor( typeof( UltraTreeNodeCellUIElement ) ) as UltraTreeNodeCellUIElement;
			this.mouseEventArgs	= e.MouseArgs;
			this.pointInButtonArea = e.IsButton;
			this.pointInEditArea = pointInEditArea;
			this.eatMessage = e.EatMessage;
		}

		internal CellMouseDownInfo(
			System.Windows.Forms.MouseEventArgs	e,
			UltraTreeNodeCellUIElement	cellElement,
			bool							pointInEditArea)
		{
			this.cellElement			= cellElement;
			this.mouseEventArgs			= e;
			// This overload has no embeddable event to read from, so the button flag is forced to
			// false and eatMessage keeps its false default.
			this.pointInButtonArea		= false;
			this.pointInEditArea		= pointInEditArea;
		}

		internal System.Windows.Forms.MouseEventArgs MouseEventArgs
		{
			get
			{
				return this.mouseEventArgs;
			}
		}

		internal UltraTreeNodeCellUIElement CellElement
		{
			get
			{
				return this.cellElement;
			}
		}

		internal bool PointInEditArea
		{
			get
			{
				return this.pointInEditArea;
			}
		}

		internal bool PointInButtonArea
		{
			get
			{
				return this.pointInButtonArea;
			}
		}

		internal bool EatMessage
		{
			get
			{
				return this.eatMessage;
			}
			set
			{
				this.eatMessage = value;
			}
		}

		/// <summary>
		/// Starts false under both constructors and changes only through this setter.
		/// </summary>
		internal bool NotifyParentElement
		{
			get
			{
				return this.notifyParentElement;
			}
			set
			{
				this.notifyParentElement = value;
			}
		}
	}
}
