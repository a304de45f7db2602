/*
 * Hooks for tracing mouse and selection-strategy steps during drag and drop. Each method carries
 * Conditional("DEBUG_OUTPUT_DRAGDROP"), so calls to it are left out, argument evaluation included,
 * unless the calling code is built with that symbol. Each method is void, as Conditional requires,
 * and the class keeps no state.
 */
#region Using directives

using System.Diagnostics;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;

#endregion // Using directives

namespace Infragistics.Win
{
	internal class DebugOutputDragDrop
	{
		/// <summary>
		/// Since calls vanish without the symbol, a caller must not depend on side effects in the
		/// arguments it passes here.
		/// </summary>
		[Conditional("DEBUG_OUTPUT_DRAGDROP")]
		private static void OutputMouseEventArgs(MouseEventArgs e)
		{
		}

		[Conditional("DEBUG_OUTPUT_DRAGDROP")]
		private static void OutputMouseMessageInfo(MouseMessageInfo msgInfo)
		{
		}

		[Conditional("DEBUG_OUTPUT_DRAGDROP")]
		internal static void OnMouseDown(UltraControlBase ultraControlBase, MouseEventArgs e)
		{
		}

		[Conditional("DEBUG_OUTPUT_DRAGDROP")]
		internal static void OnMouseMove(UltraControlBase ultraControlBase, MouseEventArgs e)
		{
		}

		[Conditional("DEBUG_OUTPUT_DRAGDROP")]
		internal static void OnMouseUp(UltraControlBase ultraControlBase, MouseEventArgs e)
		{
		}

		[Conditional("DEBUG_OUTPUT_DRAGDROP")]
		internal static void SelectionStrategy_OnMouseMessage(SelectionStrategyBase selectionStrategyBase,
			ISelectableItem item, MouseMessageInfo msgInfo)
		{
		}

		[Conditional("DEBUG_OUTPUT_DRAGDROP")]
		internal static void SelectionStrategy_DragMove(SelectionStrategyBase selectionStrategyBase,
			MouseMessageInfo msgInfo)
		{
		}

		[Conditional("DEBUG_OUTPUT_DRAGDROP")]
		internal static void SelectionStrategy_OnMouseMove(
			SelectionStrategyBase selectionStrategyBase,
			ISelectableItem item, MouseMessageInfo msgInfo, bool inDragMode)
		{
			string itemText;
			// A null item becomes "(Null)", so ToString is only called on a non-null item.
			if (item == null)
				itemText = "(Null)";
			else
				itemText = item.ToString();
		}

		/// <summary>
		/// mouseButtons is typed as object, so a boxed enum or any other value can be passed.
		/// </summary>
		[Conditional("DEBUG_OUTPUT_DRAGDROP")]
		internal static void SelectionStrategy_DragStart(object mouseButtons)
		{
		}

		[Conditional("DEBUG_OUTPUT_DRAGDROP")]
		internal static void SelectionStrategy_DragStart_After_SelectionManager_OnDragStart(bool okToDrag)
		{
		}

		[Conditional("DEBUG_OUTPUT_DRAGDROP")]
		internal static void ControlUIElementBase_ProcessMouseMoveHelper(object sender, MouseEventArgs e)
		{
		}
	}
}
