/*
 * Declares what a gesture-aware control must answer: whether gestures are on, what a client point
 * supports, how item and pixel amounts become scroll units for a container and orientation, and
 * hooks to start drag selection or a gesture, perform default actions and raise gesture events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// A control that consumes touch gestures.
	/// </summary>
	public interface IGestureConsumer
	{
		Infragistics.Win.Touch.GestureInfo GetGestureInfo(Point clientPos);
		int ConvertItemsToScrollUnits(UIElement containerElement, Orientation orientation, int items);
		int ConvertPixelsToScrollUnits(UIElement containerElement, Orientation orientation, int pixels);
		/// <summary>
		/// Besides the bool result, two out parameters hand back the selection present at the start
		/// and the type of item being selected.
		/// </summary>
		bool StartDragSelection(UIElement containerElement, Keys modifierKeys, out IEnumerable<ISelectableItem> initialSelection, out Type selectableItemType);
		bool GesturesEnabled { get; }
		bool SupportsPressAndHold(Point clientPos);
		Infragistics.Win.Touch.SupportedPanningActions GetSupportedPanningActions(UIElement containerElement, Point clientPos);
		bool PerformDefaultAction(Infragistics.Win.Touch.GestureEventArgs eventArgs);
		void StartGesture(Infragistics.Win.Touch.Gesture gesture);
		void RaiseEvent(Infragistics.Win.Touch.GestureEventIds eventId, System.EventArgs eventArgs);
	}
}
