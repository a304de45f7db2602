/*
 * Adapts touch-gesture handling to toolbar dock areas and popup controls. GetGestureInfo finds the
 * gesture container element under a client point and picks which gesture modes are allowed there.
 * GetSupportedPanningActions allows vertical panning only over a popup gallery group area whose
 * scroll bar is enabled. The event-id helpers map gesture event ids onto toolbar event ids. While
 * the toolbars manager is in edit mode, press-and-hold is refused, and starting any gesture first
 * ends edit mode. No state is kept between calls; each method works only on its arguments.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Touch;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinToolbars
{
	internal static class GestureConsumer
	{
		/// <summary>
		/// Items map one to one onto scroll units, so 3 items give 3 units.
		/// </summary>
		public static int ConvertItemsToScrollUnits( UIElement containerElement, System.Windows.Forms.Orientation orientation, int items )
		{
			return items;
		}

		/// <summary>
		/// Pixels also map one to one, so 40 pixels give 40 scroll units.
		/// </summary>
		public static int ConvertPixelsToScrollUnits( UIElement containerElement, System.Windows.Forms.Orientation orientation, int pixels )
		{
			return pixels;
		}

		#region GetGestureInfo


		public static GestureInfo GetGestureInfo( UltraToolbarsDockArea control, Point clientPos )
		{
			UIElement rootElement = control.ControlElement;

			// Dock areas only allow panning, and allow no gesture at all when no container element
			// lies under the point.
			GestureModes gestureModes = GestureModes.Pan;            

			UIElement containerElement = control.GetGestureContainerUIElement( clientPos, false );
			gestureModes = containerElement != null ? gestureModes : GestureModes.None;
			
			return new GestureInfo( null, null, gestureModes, containerElement );
		}

		public static GestureInfo GetGestureInfo( PopupControlBase control, Point clientPos )
		{
			UIElement rootElement = control.ControlElement;

			// Popups allow every gesture mode, but again none when no container is found under the
			// point.
			GestureModes gestureModes = GestureModes.All;            

			UIElement containerElement = control.GetGestureContainerUIElement( clientPos, false );
			gestureModes = containerElement != null ? gestureModes : GestureModes.None;
			

			ScrollBarInfo scrollBarInfo = null;

			// Only a gallery group area supplies scroll bar info, so a gesture can drive that
			// gallery's scroll bar; any other container passes a null scroll bar.
			PopupGalleryGroupAreaUIElement groupArea = containerElement as PopupGalleryGroupAreaUIElement;
			if ( null != groupArea )
				scrollBarInfo = groupArea.ScrollBarInfo;
			
			return new GestureInfo( null, scrollBarInfo, gestureModes, containerElement );
		}

		#endregion // GetGestureInfo

		#region StartDragSelection

		public static bool StartDragSelection( UIElement containerElement, Keys modifierKeys,
			out IEnumerable<Infragistics.Shared.ISelectableItem> initialSelection, out Type selectableItemType )
		{
			// Drag selection is always declined, with both out values null.
			initialSelection = null;
			selectableItemType = null;
			return false;
		}

		#endregion // StartDragSelection

		#region SupportsPressAndHold

		public static bool SupportsPressAndHold( UltraToolbarsManager manager, Point clientPos )
		{
			// A null manager does not block press-and-hold; only a manager that exists and is in
			// edit mode does.
			if ( manager != null && manager.IsInEditMode )
				return false;

			return true;
		}

		#endregion // SupportsPressAndHold

		#region GetSupportedPanningActions

		public static SupportedPanningActions GetSupportedPanningActions( UIElement containerElement,
			Point clientPos )
		{
			SupportedPanningActions panningActions = SupportedPanningActions.None;

			// A null container yields None.
			if ( containerElement == null )
				return panningActions;

			PopupGalleryGroupAreaUIElement groupArea = containerElement as PopupGalleryGroupAreaUIElement;
			if ( null != groupArea )
			{
				ScrollBarInfo scrollBarInfo = groupArea.ScrollBarInfo;
				// A missing or disabled scroll bar leaves the result at None, so vertical
				// scrolling is offered only over an enabled gallery scroll bar.
				if ( null != scrollBarInfo && scrollBarInfo.EnabledResolved )
					panningActions |= SupportedPanningActions.VerticalScrolling;
			}

			return panningActions;
		}

		#endregion // GetSupportedPanningActions

		#region PerformDefaultAction

		public static bool PerformDefaultAction( GestureEventArgs eventArgs )
		{
			return false;
		}		

		#endregion // PerformDefaultAction

		#region StartGesture

		public static void StartGesture( UltraToolbarsManager manager, Gesture gesture )
		{
			// Any gesture start ends edit mode on a non-null manager.
			if ( null != manager && manager.IsInEditMode )
				manager.ExitEditMode( );
		}

		#endregion // StartGesture

		#region ToToolbarEventId

		internal static ToolbarEventIds ToToolbarEventId( GestureEventIds gestureEventId )
		{
			// Any gesture id not matched below keeps this MouseEnterElement fallback.
			ToolbarEventIds eventId = ToolbarEventIds.MouseEnterElement;

			#region Switch

			switch ( gestureEventId )
			{
				case GestureEventIds.GestureQueryStatus:
					eventId = ToolbarEventIds.GestureQueryStatus;
					break;
				case GestureEventIds.GestureStarting:
					eventId = ToolbarEventIds.GestureStarting;
					break;
				case GestureEventIds.PanGesture:
					eventId = ToolbarEventIds.PanGesture;
					break;
				case GestureEventIds.ZoomGesture:
					eventId = ToolbarEventIds.ZoomGesture;
					break;
				case GestureEventIds.RotateGesture:
					eventId = ToolbarEventIds.RotateGesture;
					break;
				case GestureEventIds.PressAndTapGesture:
					eventId = ToolbarEventIds.PressAndTapGesture;
					break;
				case GestureEventIds.TwoFingerTapGesture:
					eventId = ToolbarEventIds.TwoFingerTapGesture;
					break;
				case GestureEventIds.PressAndHoldGesture:
					eventId = ToolbarEventIds.PressAndHoldGesture;
					break;
				case GestureEventIds.GestureCompleted:
					eventId = ToolbarEventIds.GestureCompleted;
					break;
			}

			#endregion // Switch

			return eventId;
		}

		#endregion // ToToolbarEventId

		#region ConvertGestureEventId

		internal static Enum ConvertGestureEventId( Enum value, Type destinationType )
		{
			// Even though GestureEventIds is a public enum (used in the public GestureEventArgs 
			// class), it does not have exactly the same members as the ToolbarEventIds. To
			// facilitate the code in the ValueConverter.TryConvert method, we have this static
			// method to convert the GestureEventIds to ToolbarEventIds. 
			// 
			if ( value != null && destinationType != null && destinationType.IsEnum && Enum.IsDefined( destinationType, value.ToString() ) )
			{
				// Conversion goes by member name. A value such as PanGesture, whose name is
				// defined in the destination enum, is parsed into that enum's member of the same
				// name. Any other value, or a null or non-enum destination type, returns the input
				// unchanged.
				string valueString = value.ToString();
				return (Enum)Enum.Parse( destinationType, valueString );
			}
			return value;
		}

		#endregion // ConvertGestureEventId
	}
}
