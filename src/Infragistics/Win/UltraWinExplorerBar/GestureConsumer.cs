using System;
using Infragistics.Win.Touch;
using Infragistics.Win.UltraWinScrollBar;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinExplorerBar
{
	#region GestureConsumer Class

	/// <summary>
	/// Provides the gesture support helpers for the explorer bar.
	/// </summary>
	internal static class GestureConsumer
	{
		#region ConvertItemsToScrollUnits

		/// <summary>
		/// Converts the number of items to the equivalent number of scroll units.
		/// </summary>
		/// <param name="containerElement">The UIElement which contains the item unit of measurement</param>
		/// <param name="orientation">The orientation of the panning action for which this conversion applies.</param>
		/// <param name="items">The number of items to convert.</param>
		/// <returns></returns>
		public static int ConvertItemsToScrollUnits( UIElement containerElement, Orientation orientation, int items )
		{
			// One item equals one small scroll change; containerElement and orientation are
			// ignored.
			return items * UltraExplorerBar.SCROLLBAR_SMALL_CHANGE;
		}

		#endregion //ConvertItemsToScrollUnits

		#region ConvertPixelsToScrollUnits

		/// <summary>
		/// Converts a number of pixels to the equivalent number of scroll units.
		/// </summary>
		/// <param name="containerElement">The UIElement which contains the pixel unit of measurement</param>
		/// <param name="orientation">The orientation of the panning action for which this conversion applies.</param>
		/// <param name="pixels">The number of pixels to convert.</param>
		/// <returns></returns>
		public static int ConvertPixelsToScrollUnits( UIElement containerElement, Orientation orientation, int pixels )
		{
			// Pixels map one to one onto scroll units, so the scroll bar works in pixels.
			return pixels;
		}

		#endregion //ConvertPixelsToScrollUnits

		#region GetGestureInfo

		/// <summary>
		/// Returns the <see cref="GestureInfo"/> the given viewport element.
		/// </summary>
		/// <param name="explorerBar">Explorer bar whose gesture support is being considered.</param>
		/// <param name="clientPos">Location in the control's client coordinates</param>
		/// <returns>
		/// If gesture support is indicated, the GestureInfo will contain the appropriate values.
		/// If gesture support is not indicated, the GestureInfo will contain default values to indicate
		/// that there is no gesture support.
		/// </returns>
		public static GestureInfo GetGestureInfo( UltraExplorerBar explorerBar, Point clientPos )
		{
			UIElement rootUIElement = explorerBar.UIElement;
			// With no root element, elem is null, the loop is skipped and all gesture modes
			// remain.
			UIElement elem = rootUIElement == null ? null : rootUIElement.ElementFromPoint( clientPos );
			GestureModes gestureModes = GestureModes.All;

			// Also check if the element has IsPartOfGestureFramework bit turned off.
			// 
			for ( ; elem != null; elem = elem.Parent )
			{
				if ( ! GestureInfo.CanStartGesture( elem ) )
				{
					gestureModes = GestureModes.None;
					break;
				}

				if ( null != elem as NavigationSplitterBarUIElement )
				{
					gestureModes = GestureModes.None;
					break;
				}
			}

			ScrollBarInfo scrollBar = null; 

			UIElement controlContainerElement = explorerBar.UIElement;
			
			scrollBar = explorerBar.ScrollBar;

			// Ignore a disabled scrollbar.
			// 
			if ( null != scrollBar && ! scrollBar.EnabledResolved )
				scrollBar = null;

			GestureInfo gestureInfo = new GestureInfo( null, scrollBar, gestureModes, controlContainerElement );
			return gestureInfo;
		}

		#endregion //GetGestureInfo

		#region StartDragSelection

		/// <summary>
		/// Returns whether we should start a drag selection with modifier keys passed in, i.e. whether 
		/// any selectable item can be selected with those modifier keys or not.
		/// </summary>
		/// <param name="containerElement">UIElement of the container object containing selectable items.</param>
		/// <param name="modifierKeys">Modifier keys</param>
		/// <param name="initialSelection">Currently selected items</param>
		/// <param name="selectableItemType">Type of selectable items</param>
		/// <returns>Whether we should start a drag selection with the specified modifier keys or not.</returns>
		public static bool StartDragSelection( UIElement containerElement, Keys modifierKeys, out IEnumerable<ISelectableItem> initialSelection, out Type selectableItemType )
		{
			initialSelection = null;
			selectableItemType = null;
			// Drag selection is never started here, and both outputs are always null.
			return false;
		}

		#endregion //StartDragSelection

		#region SupportsPressAndHold

		public static bool SupportsPressAndHold( UltraExplorerBar explorerBar, Point clientPos )
		{
			// Press and hold is turned off during editing so it does not compete with the editor.
			if ( explorerBar.IsInEditMode )
				return false;

			return true;
		}
		#endregion //SupportsPressAndHold

		#region GetSupportedPanningActions

		/// <summary>
		/// Gets the <see cref="SupportedPanningActions"/> corresponding to the element passed in.
		/// </summary>
		/// <param name="containerElement">The element whose panning action capabilities are being queried</param>
		/// <param name="clientPos">Location in the control's client coordinates</param>
		/// <returns>The supported panning actions</returns>
		public static SupportedPanningActions GetSupportedPanningActions( UIElement containerElement, Point clientPos )
		{
			SupportedPanningActions supportedPanningActions = SupportedPanningActions.None;

			if ( null == containerElement )
				return supportedPanningActions;

			UltraExplorerBar explorerBar = containerElement.Control as UltraExplorerBar;

			if ( null == explorerBar )
				return supportedPanningActions;

			ScrollBarInfo scrollBar  = null;

			scrollBar = explorerBar.ScrollBar;

			// Only vertical scrolling is reported, and only while the scroll bar exists and is
			// enabled.
			if ( null != scrollBar && scrollBar.EnabledResolved )
				supportedPanningActions |= SupportedPanningActions.VerticalScrolling;
            
			return supportedPanningActions;
		}

		#endregion //GetSupportedPanningActions

		#region PerformDefaultAction

		/// <summary>
		/// Performs the default action for when a gesture was performed on the element.
		/// </summary>
		/// <param name="eventArgs">The <see cref="GestureEventArgs"/> containing the gesture event information.</param>
		/// <returns>True to consider a generic default action to be performed.</returns>
		public static bool PerformDefaultAction( GestureEventArgs eventArgs )
		{
			// Always false, so no generic default action is done for gestures.
			return false;
		}

		#endregion //PerformDefaultAction

		#region StartGesture

		/// <summary>
		/// Takes special action whenever a gesture started (i.e. cancel an edit currently in progress).
		/// </summary>
		/// <param name="explorerBar">The element for which the gesture is starting</param>
		/// <param name="gesture"></param>
		public static void StartGesture( UltraExplorerBar explorerBar, Gesture gesture )
		{
			// Editing ends before the gesture goes on, so panning does not leave an editor
			// floating over moved content.
			if ( explorerBar.IsInEditMode )
                explorerBar.ExitEditMode();

			Control dropDownControl = DropDownManager.GetCurrentDropDownControl( explorerBar );
			// Only a drop-down owned by another control is closed; when the bar itself is the
			// current drop-down, it is left open.
			if ( dropDownControl != null && dropDownControl != explorerBar )
				DropDownManager.CloseDropDown( explorerBar );
		}

		#endregion //StartGesture

		#region ToExplorerBarEventId

		internal static UltraExplorerBarEventIds ToExplorerBarEventId( GestureEventIds gestureEventId )
		{
			// Any unlisted gesture id falls back to MouseEnterElement.
			UltraExplorerBarEventIds eventId = UltraExplorerBarEventIds.MouseEnterElement;

			switch ( gestureEventId )
			{
				case GestureEventIds.GestureQueryStatus: eventId = UltraExplorerBarEventIds.GestureQueryStatus; break;
				case GestureEventIds.GestureStarting:	eventId = UltraExplorerBarEventIds.GestureStarting; break;
				case GestureEventIds.PanGesture:				eventId = UltraExplorerBarEventIds.PanGesture; break;
				case GestureEventIds.ZoomGesture:				eventId = UltraExplorerBarEventIds.ZoomGesture; break;
				case GestureEventIds.RotateGesture:			eventId = UltraExplorerBarEventIds.RotateGesture; break;
				case GestureEventIds.PressAndTapGesture:		eventId = UltraExplorerBarEventIds.PressAndTapGesture; break;
				case GestureEventIds.TwoFingerTapGesture:		eventId = UltraExplorerBarEventIds.TwoFingerTapGesture; break;
				case GestureEventIds.PressAndHoldGesture:		eventId = UltraExplorerBarEventIds.PressAndHoldGesture; break;
				case GestureEventIds.GestureCompleted: eventId = UltraExplorerBarEventIds.GestureCompleted; break;
			}

			return eventId;
		}

		#endregion //ToExplorerBarEventId

		#region ConvertGestureEventId

		/// <summary>
		/// Handles special conversion when an enum value is convertible to another enum type and is defined
		/// in that enum type but doesn't have the same numeric value
		/// </summary>
		/// <param name="value"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		internal static Enum ConvertGestureEventId( Enum value, Type destinationType )
		{
			// Maps by member name, not number, so a member whose numeric value differs between the
			// two enums still converts; a non-enum type or an unknown name returns the input
			// unchanged.
			if ( destinationType.IsEnum && Enum.IsDefined( destinationType, value.ToString() ) )
			{
				string name = value.ToString();
				return (Enum)Enum.Parse( destinationType, name );
			}

			return value;
		}

		#endregion //ConvertGestureEventId
	}

	#endregion //GestureConsumer Class
}
