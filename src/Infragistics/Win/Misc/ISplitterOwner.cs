using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The owner of a splitter element: the control it resizes, its limits, its look and its collapse button.
	/// </summary>
	public interface ISplitterOwner
	{
		/// <summary>The side of the container the splitter is docked to.</summary>
		DockStyle SplitterDock { get; }

		/// <summary>Whether the control the splitter resizes is collapsed.</summary>
		bool Collapsed { get; }

		/// <summary>Whether a drag may start.</summary>
		bool CanStartDrag { get; }

		/// <summary>How the splitter shows that it can collapse.</summary>
		CollapseUIType CollapseUIType { get; }

		/// <summary>The length of the collapse button.</summary>
		int ButtonExtent { get; }

		/// <summary>The smallest extent the resized control may take.</summary>
		int MinExtent { get; }

		/// <summary>The largest extent the resized control may take.</summary>
		int MaxExtent { get; }

		/// <summary>The colour of the indicator shown while dragging.</summary>
		Color DragIndicatorColor { get; }

		/// <summary>The opacity of the indicator shown while dragging.</summary>
		double DragIndicatorOpacity { get; }

		/// <summary>The border style of the splitter element.</summary>
		UIElementBorderStyle SplitterBorderStyle { get; }

		/// <summary>The button style of the collapse button.</summary>
		UIElementButtonStyle SplitterButtonStyle { get; }

		/// <summary>The application styling role of the splitter element.</summary>
		UIRole SplitterElementUIRole { get; }

		/// <summary>The application styling role of the collapse button.</summary>
		UIRole SplitterButtonElementUIRole { get; }

		/// <summary>Returns the extent of the control the splitter resizes.</summary>
		int GetTargetExtent();

		/// <summary>Sets the extent of the control the splitter resizes.</summary>
		void SetTargetExtent( int extent );

		/// <summary>Collapses or restores the control the splitter resizes.</summary>
		void Toggle();

		/// <summary>Resolves the appearance of the splitter element.</summary>
		void ResolveSplitterAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps );

		/// <summary>Resolves the appearance of the collapse button in the given state.</summary>
		void ResolveButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIElementButtonState buttonState );

		/// <summary>Called when a drag starts.</summary>
		void OnSplitterDragStart( UltraSplitterUIElement.UltraSplitterUIElementDragStartInfo info );

		/// <summary>Called while the splitter is dragged.</summary>
		void OnSplitterDragging( UltraSplitterUIElement.UltraSplitterUIElementDraggingInfo info );

		/// <summary>Called when a drag completes.</summary>
		void OnSplitterDragCompleted( UltraSplitterUIElement.UltraSplitterUIElementDragCompletedInfo info );

		/// <summary>Called when a drag is cancelled.</summary>
		void OnSplitterDragCancelled( UltraSplitterUIElement.UltraSplitterUIElementDragCancelledInfo info );
	}
}
