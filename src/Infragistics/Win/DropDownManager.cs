namespace Infragistics.Win
{
    using System;
    using System.Collections;
	using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;
    using System.Text;
    using System.Windows.Forms;
    using System.Drawing.Design;

    /// <summary>
    /// Manages the active DropDown controls.
    /// </summary>
	[ComVisible(false)]
    public sealed class DropDownManager : IMessageFilter
    {
		#region Member variables & properties

		private Form form;
		private Control owner;
		private Control dropdownControl;
		private Control editControl;
		private Control originalParent;
		private bool droppedDown;
		private bool messageFilterActive;
		/// <summary>
		/// True unless the caller of DropDown passes false; the auto close-up handler can still
		/// override it per click.
		/// </summary>
		private bool eatMouseMessageOnAutoCloseup = true;
		private readonly DropDownManager previousManager;
		private Control ownerform;
		private Control parentform;
		/// <summary>
		/// In screen coordinates when there is a drop-down form; otherwise relative to parentform's
		/// client area.
		/// </summary>
		private Rectangle droprect;
		private Rectangle exclusionArea;
		private bool alignRight;
		private Rectangle requestedRect;
		private DropDownPosition dropDownPosition;
		/// <summary>
		/// May differ from dropDownPosition after a flip during fitting.
		/// </summary>
		private DropDownPosition actualDropDownPosition;
		private bool ignoreClicksInExclusionArea;
		private MessageFilterProxy msgFilterProxy;
		private bool ignoreMessageFilterMessages;
		private Corners roundedCorners;
		/// <summary>
		/// Not per thread, unlike the drop-down stack.
		/// </summary>
		private static bool isProcessingCloseDropDown;
		private IDropDownResizeHandleOwner dropDownResizeHandleOwner;
		private DropDownResizeControl dropDownResizeControl;
		private Image dropDownHandleThumbImage;
		private bool shouldFadeOnClose;
		private string dropDownFormIdentifier;

		/// <summary>
		/// Unscaled height of the drop-down resize handle.
		/// </summary>
		[Obsolete("This constant is obsolete and does not account for Dpi Scaling on multiple monitors. Use the GetDropdownResizeHandleHeight method that takes in a control, instead.")]
		public const int DROPDOWN_RESIZE_HANDLE_HEIGHT = 11;

		private const int SC_MINIMIZE = 0xF020;
		private const int GA_ROOT = 2;

        //Static property to keep track of the stack
        [ThreadStatic]
        private static DropDownManager currentManager = null;

		private static ActivationChangedEventHandler activationChangedDelegate = null;
		private static ActivationChangeHookManager activationChangeHookManager = null;
        
        //Generic auto close up property.  Indicates whether or not auto close up should occur by default 
        //when the mouse is clicked outside of the widget.  Stored in the Thread local storage so that 
        //each thread has its own AutoCloseUP setting
        [ThreadStatic]
        private static bool autoCloseUp = true;

        //Property to indicate whether or not auto closeup of the drop-down should be temporarily suspended.
        [ThreadStatic]
        private static bool autoCloseUpSuspended = false;
        
        //Property to contain the mouse position (in screen coordinates) when an autoCloseUp occurs
        //while the autoCloseUp is suspended
        [ThreadStatic]
        private static Point pendingCloseUpLocation = Point.Empty;

        [ThreadStatic]
        private static InvokeHelperForm beginInvokeHelperForm = null;

        //Property to indicate whether the code should be executed to guarantee removal of the
        //message filter when the application exits
        [ThreadStatic]
        private static bool applicationExitHooked = false;

        [ThreadStatic]
        private static bool suspendCloseOnDeactivate = false;

		private static DropDownResizeHandleStyle dropDownResizeHandleDefaultStyle = DropDownResizeHandleStyle.None;

		static WeakReferenceMulticastDelegate<EventArgs> dropDownDisplaying = new WeakReferenceMulticastDelegate<EventArgs>(typeof(EventHandler));

		/// <summary>
		/// Informs the underlying control that a drop down is being shown.
		/// </summary>
		internal static event EventHandler DropDownDisplaying
		{
			add { DropDownManager.dropDownDisplaying.AddHandler(value); }
			remove { DropDownManager.dropDownDisplaying.RemoveHandler(value); }
		}

		/// <summary>
		/// Raises the DropDownDisplaying event.
		/// </summary>
		/// <param name="sender">The DropDownManager that is displaying the dropdown window.</param>
		internal static void RaiseDropDownDisplaying(DropDownManager sender)
		{
			if (DropDownManager.dropDownDisplaying != null)
				DropDownManager.dropDownDisplaying.Invoke(sender, EventArgs.Empty);
		}

		/// <summary>
		/// Delegate that is called when an autoCloseup occurs.
		/// </summary>
		public delegate void AutoCloseUpDelegate(AutoCloseUpInfo info);

		/// <summary>
		/// Called when an autoCloseup occurs.  We use it to notify the applicable element
		/// that focus should be discarded.
		/// </summary>
		private AutoCloseUpDelegate autoCloseUpHandler;

	    // Reposition options to use when some part of the drop down would extend off the monitor of the owner control
	    private DropDownRepositionInfo repositionInfo;
    
		/// <summary>
		/// Determines whether IMessageFilter processing should appear before other IMessageFilter processing.
		/// </summary>
		private bool usePriorityMessageFilter;

		/// <summary>
		/// An indicator as to whether the owner is a managed form.
		/// </summary>
		private bool ownersFormIsUnmanaged = false;

		private EventHandler beforeCloseUpHandler = null;
        
		#endregion //Member variables

		#region Events
	    
		private EventHandler closeUpHandler = null;
		private event EventHandler CloseUp;

		private event EventHandler BeforeCloseUp;
				
		/// <summary>
		/// Occurs when a window of the current thread is activated or deactivated.
		/// </summary>
		public static event ActivationChangedEventHandler ActivationChanged
		{
			// The handler list and hook are static and shared by all threads, and the lock covers
			// both. The hook watches the thread that subscribes.
			add
			{
				// Since this is a publicly exposed event, it should demand the same permission
				// that it requires internally (UnmanagedCode).
				//
				SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
				permission.Demand();

				lock (typeof(DropDownManager))
				{
          
					if ( DropDownManager.activationChangedDelegate == null)
					{
						DropDownManager.activationChangedDelegate = value;
					}
					else
					{
						DropDownManager.activationChangedDelegate = (ActivationChangedEventHandler) System.Delegate.Combine( DropDownManager.activationChangedDelegate, value );
					}
					// Created once and kept; later subscriptions only reinstall the hook.
					if ( DropDownManager.activationChangeHookManager == null )
					{
						DropDownManager.activationChangeHookManager = new ActivationChangeHookManager( );
					}

					DropDownManager.activationChangeHookManager.SetHook();
				}			
			}
            
			remove
			{
				lock (typeof(DropDownManager))
				{
					if (activationChangedDelegate != null)
					{
						DropDownManager.activationChangedDelegate = (ActivationChangedEventHandler) System.Delegate.Remove( DropDownManager.activationChangedDelegate, value );
					}

					// The hook is released when the last handler is removed.
					if ( DropDownManager.activationChangedDelegate == null &&
						DropDownManager.activationChangeHookManager != null)
					{
						DropDownManager.activationChangeHookManager.ReleaseHook();
					}
				}
			}
		}

		internal static void RaiseActivationChangedEvent( ActivationChangedEventArgs e )
		{
			if (DropDownManager.activationChangedDelegate != null)
				DropDownManager.activationChangedDelegate(null, e);
		}

		#endregion

		#region Public and internal methods

		/// <summary>
		/// Calculates the rectangle of the DropDown based on the given parameters and the
		/// current screen.
		/// </summary>
		/// <param name="exclusionArea">Exclusion area specified in screen coordinates.</param>
		/// <param name="requestedRect">The initial location of the drop-down specified in screen coordinates.</param>
		/// <param name="owningControl">The control that's doing this.</param>
		/// <param name="alignRight">If true, the right-most edge of the drop-down will be aligned with the requestedRect.
		/// <br />If false, the left-most edge will be aligned.</param>
		/// <param name="dropDownPosition">Indicates how the drop-down should be positioned relative to the exclusion area.</param>
		/// <param name="repositionInfo">Contains information about how to reposition the drop-down if the monitor is split between owner control monitor and another.</param>
		/// <returns>Returns a rect that will define the location and size of the DropDown control.</returns>
		public static Rectangle CalculateDropRect( Rectangle exclusionArea, Rectangle requestedRect, Control owningControl, bool alignRight, DropDownPosition dropDownPosition, DropDownRepositionInfo repositionInfo )
		{
			Size adjustment = Size.Empty;
			DropDownPosition actualPosition;
			Rectangle restrictRect;
			return DropDownManager.CalculateDropRect( exclusionArea, requestedRect, owningControl, alignRight, dropDownPosition, repositionInfo, out actualPosition, out restrictRect, out adjustment );
		}

		/// <summary>
		/// Calculates the rectangle of the DropDown based on the given parameters and the
		/// current screen.
		/// </summary>
		/// <param name="exclusionArea">Exclusion area specified in screen coordinates.</param>
		/// <param name="requestedRect">The initial location of the drop-down specified in screen coordinates.</param>
		/// <param name="owningControl">The control that's doing this.</param>
		/// <param name="alignRight">If true, the right-most edge of the drop-down will be aligned with the requestedRect.
		/// <br />If false, the left-most edge will be aligned.</param>
		/// <param name="dropDownPosition">Indicates how the drop-down should be positioned relative to the exclusion area.</param>
		/// <param name="repositionInfo">Contains information about how to reposition the drop-down if the monitor is split between owner control monitor and another.</param>
		/// <param name="actualDropDownPosition">Indicates where the exclusion area is located relative to the calculated rectangle.</param>
		/// <returns>Returns a rect that will define the location and size of the DropDown control.</returns>
		public static Rectangle CalculateDropRect( Rectangle exclusionArea, Rectangle requestedRect, Control owningControl, bool alignRight, DropDownPosition dropDownPosition, DropDownRepositionInfo repositionInfo, out DropDownPosition actualDropDownPosition)
		{
			Rectangle restrictAreaMindingSplitMonitor;
			Size alignmentAdjustment;
			return DropDownManager.CalculateDropRect( exclusionArea, requestedRect, owningControl, alignRight, dropDownPosition, repositionInfo, out actualDropDownPosition, out restrictAreaMindingSplitMonitor, out alignmentAdjustment );
		}

		private static System.Drawing.Rectangle CalculateDropRect( Rectangle exclusionArea, Rectangle requestedRect, Control owningControl, bool alignRight, DropDownPosition dropDownPosition, DropDownRepositionInfo repositionInfo, out DropDownPosition actualDropDownPosition, out Rectangle restrictToRect, out Size alignmentAdjustment )
		{
			alignmentAdjustment = Size.Empty;

			Rectangle clientAreaRestrictToRect = Rectangle.Empty;
			Point clientAreaScreenOffset = Point.Empty;

			// With unmanaged-code or all-windows permission the whole screen is available. With
			// neither, the form's client rect and screen origin are passed on, so the drop-down
			// stays inside the form.
			SecurityPermission SecurityPermissionFlagUnmanagedCode = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);

			try
			{
				Utilities.VerifyPermission(SecurityPermissionFlagUnmanagedCode);
			}
			catch
			{
				UIPermission UIPermissionAllWindows = new UIPermission( UIPermissionWindow.AllWindows );
            
				try
				{
					Utilities.VerifyPermission(UIPermissionAllWindows);
				}

					// Untrusted code may not move the window outside of its form, so restrict
					// the drop-down to the client area of the form
				catch
				{
					Form form = Utilities.FindForm(owningControl);

					if (null != form)
					{
                        clientAreaRestrictToRect = form.ClientRectangle;
						clientAreaScreenOffset = form.PointToScreen(Point.Empty);
					}
				}
			}

			return DropDownManager.CalculateDropRect(owningControl, exclusionArea, requestedRect, clientAreaRestrictToRect, clientAreaScreenOffset, alignRight, 
					dropDownPosition, repositionInfo, false, out actualDropDownPosition, out restrictToRect, out alignmentAdjustment);
		}

		/// <summary>
		/// Core placement. Rects are in screen coordinates unless clientAreaRestrictToRect is
		/// non-empty. The order is: pick the restrict area from repositionInfo, trim it for
		/// shadows, apply right or above alignment, shift into screen space, push the rect off the
		/// exclusion area, then shrink, flip or slide it to fit. restrictToRect and
		/// alignmentAdjustment are also handed back, because grab-handle placement needs them.
		/// </summary>
		private static System.Drawing.Rectangle CalculateDropRect( Control owningControl, Rectangle exclusionArea, Rectangle requestedRect, Rectangle clientAreaRestrictToRect, Point clientAreaScreenOffset, bool alignRight, DropDownPosition dropDownPosition, DropDownRepositionInfo repositionInfo, bool preventLocationChangeIfDroppedDown, out DropDownPosition actualDropDownPosition, out Rectangle restrictToRect, out Size alignmentAdjustment )
		{
			alignmentAdjustment = Size.Empty;
			actualDropDownPosition = dropDownPosition;
			restrictToRect = Rectangle.Empty;

			Rectangle exclusionRect;

			// An empty exclusion area becomes a 2x2 box at the requested location, but only for
			// choosing a monitor. exclusionArea itself stays empty, so later the exclusion push is
			// skipped and the no-resize fit branch is taken.
			if (exclusionArea.IsEmpty) // Add empty exclusion rect
				exclusionRect = new Rectangle( requestedRect.Location, new Size(2,2) );
			else
				exclusionRect = exclusionArea;

			// Figure out restrict area
			bool useExclusionRectMonitor = false;
			bool useLargerPortionMonitor = false;

			switch ( repositionInfo.SplitMonitorAction )
			{
				case SplitMonitorAction.ShiftToMonitorWithCursor:
				{
					// Restricts to the cursor's monitor only when the requested rect already
					// overlaps it; otherwise the exclusion area's monitor is used. Unlike
					// UseMonitorWithCursor, the requested rect is not confined first.
					Screen targetScreen = Utilities.ScreenFromPoint(Cursor.Position);
					
					if ( requestedRect.IntersectsWith(targetScreen.WorkingArea) )
						restrictToRect = targetScreen.WorkingArea;
					else
						useExclusionRectMonitor = true;
					break;
				}

				case SplitMonitorAction.UseMonitorWithCursor:
				{
					Screen targetScreen = Utilities.ScreenFromPoint(Cursor.Position);
					// When the requested rect misses the cursor's monitor, the monitor holding the
					// larger part of the rect is used instead.
					if ( requestedRect.IntersectsWith(targetScreen.WorkingArea) )
					{
						// restrict to the working area
						restrictToRect = targetScreen.WorkingArea;

						DropDownManager.ConfineRequestedRect( ref requestedRect, restrictToRect, targetScreen, dropDownPosition, repositionInfo );
					}
					else
						useLargerPortionMonitor = true;
					break;
				}

				case SplitMonitorAction.UseMonitorWithLargerDropRectPortion:
				{
					useLargerPortionMonitor = true;
					break;
				}
				case SplitMonitorAction.None:
				{
					// With no split-monitor handling the requested rect comes back unchanged: no
					// alignment, no shadow trim, no fitting. The restrict area spans the whole
					// short range, so CalculateRestrictToRect still returns a non-empty rect.
					restrictToRect = Rectangle.FromLTRB(short.MinValue, short.MinValue, short.MaxValue, short.MaxValue);
					return requestedRect;
				}
				default:
				{
					useExclusionRectMonitor = true;
					break;
				}
			}

			if ( useExclusionRectMonitor )
			{
				// The working area is used only when the anchor lies wholly inside it. An anchor
				// over the taskbar area gets the full screen bounds instead.
				Screen targetScreen = Utilities.ScreenFromRectangle(exclusionRect);

				//anchor point in screen
				if ( exclusionArea.IsEmpty && targetScreen.WorkingArea.Contains(requestedRect.Location) ) 
					restrictToRect = targetScreen.WorkingArea;
				else if ( !exclusionArea.IsEmpty && targetScreen.WorkingArea.Contains(exclusionArea) )
					restrictToRect = targetScreen.WorkingArea;
				else
					restrictToRect = targetScreen.Bounds;
			}
			else if ( useLargerPortionMonitor )
			{
				Screen targetScreen = Utilities.ScreenFromRectangle( requestedRect, exclusionArea );
				restrictToRect = targetScreen.WorkingArea;
				DropDownManager.ConfineRequestedRect( ref requestedRect, restrictToRect, targetScreen, dropDownPosition, repositionInfo ); 
			}

			if (repositionInfo.LeaveRoomForShadows)
			{
				int shadowDepth = ShadowManager.ShadowDepth;
				// Trimming only width and height keeps the left and top edges and leaves
				// ShadowDepth pixels free at the right and bottom.
				restrictToRect.Width -= shadowDepth;
				restrictToRect.Height -= shadowDepth;
			}

			Rectangle retVal = requestedRect;

			// Right alignment moves the rect left by its own width, so its right edge sits at the
			// requested X. Example: X 500, width 200 gives X 300 and alignmentAdjustment.Width
			// 200. RightOfExclusionRect ignores alignRight; LeftOfExclusionRect always shifts.
			if (dropDownPosition == DropDownPosition.LeftOfExclusionRect ||
				(alignRight && dropDownPosition != DropDownPosition.RightOfExclusionRect) )
			{
				retVal.X -= requestedRect.Width;
				alignmentAdjustment.Width = requestedRect.Width;
			}	
			// Dropping above puts the bottom edge at the requested Y. Example: Y 400, height 150
			// gives Y 250.
			if (dropDownPosition == DropDownPosition.AboveExclusionRect)
			{
				retVal.Y -= requestedRect.Height;
				alignmentAdjustment.Height = requestedRect.Height;
			}

			Rectangle newExclusionRect = exclusionArea;

			// If clientAreaRestrictToRect is not empty the rects are in client area coordinates,
			// so offset them into screen coordinates and restrict to the client area.
			// 
			if ( ! clientAreaRestrictToRect.IsEmpty )
			{
				retVal.Offset( clientAreaScreenOffset );
				newExclusionRect.Offset( clientAreaScreenOffset );
				restrictToRect.Offset( clientAreaScreenOffset );
				restrictToRect.Intersect( clientAreaRestrictToRect );
			}

			// A rect overlapping the exclusion area is pushed until it just touches it on the
			// requested side. Example: below an exclusion whose bottom is 120, a rect at Y 100
			// moves to Y 120. Size is kept here; fitting comes later.
			if (!newExclusionRect.IsEmpty && newExclusionRect.IntersectsWith(retVal))
			{
				if ( dropDownPosition == DropDownPosition.AboveExclusionRect )
				{
					if ( newExclusionRect.Y < retVal.Bottom )
						retVal.Y -= retVal.Bottom - newExclusionRect.Y;
				}
				else if ( dropDownPosition == DropDownPosition.BelowExclusionRect )
				{
					if ( newExclusionRect.Bottom > retVal.Y )
						retVal.Y = newExclusionRect.Bottom;
				}
				else if ( dropDownPosition == DropDownPosition.LeftOfExclusionRect )
				{
					if ( newExclusionRect.X < retVal.Right )
						retVal.X -= retVal.Right - newExclusionRect.X;
				}
				else if ( dropDownPosition == DropDownPosition.RightOfExclusionRect )
				{
					if ( newExclusionRect.Right > retVal.X )
						retVal.X = newExclusionRect.Right;
				}
			}

			// preferTopLeft is true only when the caller asked to keep the location and this
			// owner's drop-down is already showing. The drop-down is then never flipped to the
			// other side, only shrunk, so a resized open drop-down stays in place.
			bool preferTopLeft = false;
			if ( null != owningControl )
			{
				DropDownManager manager = DropDownManager.GetManager(owningControl);
				preferTopLeft = preventLocationChangeIfDroppedDown && null != manager && manager.droppedDown;
			}

			bool preferTopLeftInCaseOfResize = ! preferTopLeft;
			GrabHandleLocation gh = repositionInfo.GrabHandleLocation;

			// Contains fails once any edge leaves the restrict area. Size is clamped first, so the
			// later moves can always bring the rect fully inside.
			if ( !restrictToRect.Contains(retVal) )
			{
				//It won't fit in the restricted area
				retVal.Height = Math.Min(retVal.Height, restrictToRect.Height);
				retVal.Width  = Math.Min(retVal.Width, restrictToRect.Width);

				//Adjust height/width based on DropDownPosition
				if ( newExclusionRect.IsEmpty )
				{
					// Do not resize
					if (retVal.Bottom > restrictToRect.Bottom)
						retVal.Y = restrictToRect.Bottom - retVal.Height;
					else if (retVal.Top < restrictToRect.Top)
						retVal.Y = restrictToRect.Top;
				}
				else if ( dropDownPosition == DropDownPosition.BelowExclusionRect )
				{
					// Dropped below and off the bottom. Drop it above instead
					// if it would fit better
					if (retVal.Bottom > restrictToRect.Bottom)
					{
						// Flips above only when there is more room above than below. Example:
						// restrict 0..800, exclusion 700..720 gives 700 above against 80 below, so
						// the drop-down moves above with height at most 700. Otherwise it stays
						// below and is cut to the room below.
						if ((newExclusionRect.Top - restrictToRect.Top) > (restrictToRect.Bottom - newExclusionRect.Bottom) && preferTopLeftInCaseOfResize)
						{
							// new drop location would be above.  Adjust height so that it fits above
							retVal.Height = Math.Min(retVal.Height, (newExclusionRect.Top - restrictToRect.Top));
							retVal.Y = newExclusionRect.Top - retVal.Height;
							actualDropDownPosition = DropDownPosition.AboveExclusionRect;
						}
						else
						{
							// Resize so that it fits below the edit control
							retVal.Height = restrictToRect.Bottom - newExclusionRect.Bottom;
						}
					}
				}
				else if (dropDownPosition == DropDownPosition.LeftOfExclusionRect)
				{
					//It is off left. check the right
					if (retVal.Left < restrictToRect.Left)
					{
						// The same rule horizontally: flip right only when more room lies right of
						// the exclusion than left of it. Otherwise the width is cut to the room on
						// the left.
						if ((restrictToRect.Right - newExclusionRect.Right) > (newExclusionRect.Left - restrictToRect.Left) && preferTopLeftInCaseOfResize)
						{
							// adjust x-value so that it fits right
							retVal.X = newExclusionRect.Right;
							actualDropDownPosition = DropDownPosition.RightOfExclusionRect;
						}
						else
						{
							retVal.Width = (newExclusionRect.Left - restrictToRect.Left);
						}
					}					  
				}
				else if (dropDownPosition == DropDownPosition.RightOfExclusionRect)
				{
					//It is off right: check the left
					if (retVal.Right > restrictToRect.Right)
					{
						// Mirror of the left case: flip left only when more room lies left of the
						// exclusion; otherwise the width is cut to the room on the right.
						if ((newExclusionRect.Left - restrictToRect.Left) > (restrictToRect.Right - newExclusionRect.Right) && preferTopLeftInCaseOfResize)
						{
							retVal.X = newExclusionRect.Left - retVal.Width;
							actualDropDownPosition = DropDownPosition.LeftOfExclusionRect;
						}
						else
						{
							retVal.Width = (restrictToRect.Right - newExclusionRect.Right);
						}
					}
				}
				else if (dropDownPosition == DropDownPosition.AboveExclusionRect)
				{
					// Flips below when there is more room below than above. Otherwise the top is
					// pinned to the restrict top and the height becomes the room above the
					// exclusion.
					if (retVal.Top < restrictToRect.Top)
					{
						// Flip to below
						if ((restrictToRect.Bottom - newExclusionRect.Bottom) > (newExclusionRect.Top - restrictToRect.Top))
						{
							// new drop location would be below.  Adjust height so that it fits below
							retVal.Height = Math.Min(retVal.Height,restrictToRect.Bottom - newExclusionRect.Bottom );
							retVal.Y = newExclusionRect.Bottom;
							actualDropDownPosition = DropDownPosition.BelowExclusionRect;
						}
						else
						{
							//We want to resize(and possibly move) it to fit above the edit control
							int dif = restrictToRect.Y - retVal.Y;
							// dif is how far the top overshoots. Example: restrict top 0 and Y -40
							// give dif 40 and a new Y of 0.
							retVal.Y = retVal.Y + dif;	//move it down
							retVal.Height = newExclusionRect.Top - restrictToRect.Top;	//reduce its height

						}

					}
				}

				// Dropped above or below and extends off the right or the left
				if ( dropDownPosition == DropDownPosition.BelowExclusionRect ||
					dropDownPosition == DropDownPosition.AboveExclusionRect)
				{
					// Extends off right
					if ( retVal.Right > restrictToRect.Right )
					{
						// With a right-side grab handle and the drop-down held in place, the right
						// edge is cut back, so the handle side gives way. Otherwise the whole rect
						// slides left until its right edge meets the restrict edge.
						if ( !preferTopLeftInCaseOfResize &&
							( gh == GrabHandleLocation.Right ||
							gh == GrabHandleLocation.TopRight ||
							gh == GrabHandleLocation.BottomRight ) )
						{
							// keep the location and reduce the width
							retVal.Width -= retVal.Right - restrictToRect.Right;
						}
						else
						{
							// move to the left
							retVal.X = restrictToRect.Right - retVal.Width;
						}
					}
					else if ( retVal.Left < restrictToRect.Left )
					{
						// Extends off left
						if ( retVal.Left != short.MinValue && !preferTopLeftInCaseOfResize )
						{
							if ( gh == GrabHandleLocation.Left ||
								gh == GrabHandleLocation.BottomLeft || 
								gh == GrabHandleLocation.TopLeft ) 
							{
								// size until left edge is at the left edge of the screen
								int extraSpace = retVal.Width - ( restrictToRect.Left - retVal.Left );
								// extraSpace is the width still on screen. Example: left -50,
								// restrict left 0 and width 300 give 250. A non-positive result
								// leaves the width alone, and the left edge is pinned either way.
								if ( extraSpace > 0 )
									retVal.Width =extraSpace;
							}
						}

						retVal.X = restrictToRect.Left;
					}

				}

				// Left or right with extension off bottom
				if ( dropDownPosition == DropDownPosition.LeftOfExclusionRect ||
					dropDownPosition == DropDownPosition.RightOfExclusionRect )
				{
					if ( retVal.Bottom > restrictToRect.Bottom)
					{						
						// Shift so it fits			
						int extension = retVal.Bottom - restrictToRect.Bottom;
						// Slides up by the overhang but never above the restrict top. Example:
						// restrict 0..768 and rect 700..800 move up 32, to 668.
						retVal.Y = Math.Max(restrictToRect.Y, retVal.Y - extension);
					}
				}
    
			}

            return retVal;
		}

		/// <summary>
		/// Calculates the restrict rect based on the given parameters and the
		/// current screen.
		/// </summary>
		/// <param name="exclusionArea">Exclusion area specified in screen coordinates.</param>
		/// <param name="requestedRect">The initial location of the drop-down specified in screen coordinates.</param>
		/// <param name="owningControl">The control that's doing this.</param>
		/// <param name="alignRight">If true, the right-most edge of the drop-down will be aligned with the requestedRect.
		/// <br />If false, the left-most edge will be aligned.</param>
		/// <param name="dropDownPosition">Indicates how the drop-down should be positioned relative to the exclusion area.</param>
		/// <param name="repositionInfo">Contains information about how to reposition the drop-down if the monitor is split between owner control monitor and another.</param>
		/// <returns>Returns the rect that the drop-down control should be restricted to.</returns>
		public static Rectangle CalculateRestrictToRect( Rectangle exclusionArea, Rectangle requestedRect, Control owningControl, bool alignRight, DropDownPosition dropDownPosition, DropDownRepositionInfo repositionInfo )
		{
			// The same restrict area CalculateDropRect fits against, after shadow trimming and any
			// client-area clipping.
			DropDownPosition actualPosition;
			Rectangle restrictToRect;
			Size alignmentAdjustment;
			DropDownManager.CalculateDropRect( exclusionArea, requestedRect, owningControl, alignRight, dropDownPosition, repositionInfo, out actualPosition, out restrictToRect, out alignmentAdjustment );
			return restrictToRect;
		}

		/// <summary>
		/// Clips the requested rect to the restrict area across the exclusion axis (horizontal for
		/// above/below, vertical for left/right) while keeping at least repositionInfo.MinimumSize.
		/// Example: restrict right 1920, shadow 5, minimum width 100, rect X 1850: only 65 fit, so
		/// X becomes 1815 and width 100.
		/// </summary>
		private static void ConfineRequestedRect( ref Rectangle requestedRect, Rectangle restrictToRect, 
			Screen screen, DropDownPosition dropDownPosition, DropDownRepositionInfo repositionInfo )
		{
			int adjustForShadowWidth, adjustForShadowHeight;

			if ( dropDownPosition == DropDownPosition.AboveExclusionRect || 
				dropDownPosition == DropDownPosition.BelowExclusionRect )
			{
				// Adjust the requested rect's left & width if it's too wide
				if ( requestedRect.X < restrictToRect.X )
				{
					// A left edge before the restrict area is cut off, and the width shrinks by
					// the same amount so the right edge stays.
					requestedRect.Width -= restrictToRect.X - requestedRect.X;
					requestedRect.X = restrictToRect.X;
				}

				// We need to account for whether or not we are leaving room for the shadow.
				//
				adjustForShadowWidth = restrictToRect.Right;

				if (repositionInfo.LeaveRoomForShadows)
					adjustForShadowWidth -= ShadowManager.ShadowDepth;

				// When less than the minimum fits, the rect moves left instead, so exactly the
				// minimum width ends at the usable right edge.
				if ( adjustForShadowWidth - requestedRect.X < repositionInfo.MinimumSize.Width )
				{
					requestedRect.X = adjustForShadowWidth - repositionInfo.MinimumSize.Width;
					requestedRect.Width = adjustForShadowWidth - requestedRect.X;
				}
				else
				{
					// Otherwise the right edge is clipped to the usable edge, but the width never
					// drops below the minimum.
					requestedRect.Width = Math.Max(Math.Min(requestedRect.Right, adjustForShadowWidth) - requestedRect.X, repositionInfo.MinimumSize.Width);
				}
			}
			else // DropDownPosition.LeftOfExclusionRect || DropDownPosition.RightOfExclusionRect
			{
				// Adjust the requested rect's top & height if it's too tall
				if ( requestedRect.Y < restrictToRect.Y )
				{
					requestedRect.Height -= restrictToRect.Y - requestedRect.Y;
					requestedRect.Y = restrictToRect.Y;
				}

				// We need to account for whether or not we are leaving room for the shadow.
				//
				adjustForShadowHeight = restrictToRect.Bottom;
				
				if (repositionInfo.LeaveRoomForShadows)
					adjustForShadowHeight -= ShadowManager.ShadowDepth;

				// Vertical counterpart: when less than the minimum height fits, the rect moves up
				// so the minimum height ends at the usable bottom edge.
				if ( adjustForShadowHeight - requestedRect.Y < repositionInfo.MinimumSize.Height )
				{
					requestedRect.Y = adjustForShadowHeight - repositionInfo.MinimumSize.Height;
					requestedRect.Height = adjustForShadowHeight - requestedRect.Y;
				}
				else
				{
					requestedRect.Height = Math.Max( Math.Min(requestedRect.Bottom, adjustForShadowHeight) - requestedRect.Y , repositionInfo.MinimumSize.Height );
				}
			}
		}

		/// <summary>
		/// Indicates whether the specified control is the current DropDown control.
		/// </summary>
		/// <param name="control">The <see cref="Control"/> that is to be checked.</param>
		/// <returns>True, if the specified control is the current DropDown control, false otherwise</returns>
		public static bool IsDropDownControl(Control control) 
		{
			// Checks every level of this thread's stack, not just the top.
			DropDownManager manager = DropDownManager.currentManager;

			while (null != manager)
			{
				if (control == manager.dropdownControl) 
					return true;

				manager = manager.previousManager;
			}

			return false;
		}

		/// <summary>
		/// Indicates whether the drop-down is dropped down for the specified <paramref name="owner"/> control.
		/// </summary>
		/// <param name="owner">Control in-question.</param>
		/// <returns>Returns true if the drop-down is dropped down for the specified <paramref name="owner"/> control.</returns>
		public static bool IsDroppedDown( Control owner ) 
		{
			DropDownManager manager = DropDownManager.GetManager( owner );
			return null != manager && manager.droppedDown;
		}

		/// <summary>
		/// Returns the actual position of the DropDown.
		/// </summary>
		/// <param name="owner">Returns the <see cref="DropDownPosition"/> of the active drop-down for the specified owner. If control is null then it returns the position for the top level drop-down.</param>
		/// <returns>Returns DropDownPosition</returns>
		public static DropDownPosition GetActualDropDownPosition( Control owner )
		{
			DropDownManager manager = DropDownManager.GetManager( owner );

			if (null != manager)
				return manager.actualDropDownPosition;

			// With no open drop-down for the owner, the answer is BelowExclusionRect, the same
			// default DropDown uses.
			return DropDownPosition.BelowExclusionRect;
		}

		/// <summary>
		/// Returns whether the drop-down is aligned right.
		/// </summary>
		/// <param name="owner"></param>
		/// <returns></returns>
		public static bool GetAlignRight( Control owner ) 
		{
			DropDownManager manager = DropDownManager.GetManager( owner );

			if ( null != manager )
				return manager.alignRight;

			return false;
		}

		/// <summary>
		/// Gets the current dropdown <see cref="Control"/> for the specified <paramref name="owner"/>.
		/// </summary>
		/// <param name="owner"></param>
		/// <returns></returns>
		public static Control GetCurrentDropDownControl( Control owner )
		{
			DropDownManager manager = DropDownManager.GetManager( owner );

			if ( null != manager )
				return manager.dropdownControl;

			return null;
		}

		/// <summary>
		/// Returns the desired position relative to exclusion rect.
		/// </summary>
		/// <param name="owner"></param>
		/// <returns></returns>
		public static DropDownPosition GetDropDownPosition( Control owner ) 
		{
			DropDownManager manager = DropDownManager.GetManager( owner );

			if ( null != manager )
				return manager.dropDownPosition;

			return DropDownPosition.BelowExclusionRect;
		}

		/// <summary>
		/// Returns the screen rect of the DropDown control.
		/// </summary>
		/// <param name="owner"></param>
		/// <returns></returns>
		public static Rectangle GetDropDownScreenRect( Control owner )
		{
			DropDownManager manager = DropDownManager.GetManager( owner );

			if ( null != manager )
				return manager.GetDropDownRect();

			return Rectangle.Empty;
		}

		/// <summary>
		/// Returns the screen rect of the exclusion area.
		/// </summary>
		/// <param name="owner"></param>
		/// <returns></returns>
		public static Rectangle GetExclusionScreenRect( Control owner )
		{
			DropDownManager manager = DropDownManager.GetManager( owner );

			if ( null != manager )
				return manager.GetExclusionRect();

			return Rectangle.Empty;
		}

		/// <summary>
		/// enumerate the dropdowns until we find the one associated with the specified control.
		/// </summary>
		/// <param name="owner">The control associated with a drop-down. If null, return the current drop-down</param>
		/// <returns></returns>
		private static DropDownManager GetManager( Control owner )
		{
			// Drop-downs form a per-thread stack: currentManager is the top and previousManager
			// links downward. A null owner means the top. Returns null when nothing is open or the
			// owner has no drop-down.
			DropDownManager manager = null;
			if ( null != DropDownManager.currentManager )
			{
				if ( null == owner || owner == DropDownManager.currentManager.owner )
					return DropDownManager.currentManager;

				DropDownManager managerStart = DropDownManager.currentManager;

				while (null != managerStart.previousManager)
				{
					managerStart = managerStart.previousManager;

					if (owner == managerStart.owner)
						return managerStart;
				} 
			}
			return manager;
		}

		/// <summary>
		/// Sets the screen rect of the exclusion area.
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="newExclusionRect">The new rect in Screen coordinates</param>
		public static void SetExclusionScreenRect( Control owner, Rectangle newExclusionRect )
		{
			DropDownManager manager = DropDownManager.GetManager( owner );

			if ( null != manager )
				manager.SetExclusionRect( newExclusionRect );
		}

		/// <summary>
		/// Returns the originally requested rect of the drop-down.
		/// </summary>
		/// <param name="owner"></param>
		/// <returns>The raw original dropdown rect</returns>
		public static Rectangle GetOriginalRequestedScreenRect( Control owner )
		{
			DropDownManager manager = DropDownManager.GetManager( owner );

			if ( null != manager )
				return manager.GetOriginalRequestedRect();

			return Rectangle.Empty;
		}

        /// <summary>
        /// Returns the repositioning information associated with the current <see cref="DropDownManager"/>
        /// </summary>
        /// <param name="owner">Control which determines the current <see cref="DropDownManager"/></param>
        /// <returns>Repositioning information associated with the current <see cref="DropDownManager"/>. If
        /// there is no current dropdown manager, then a default <see cref="DropDownRepositionInfo"/> is returned.</returns>
        public static DropDownRepositionInfo GetRepositionInfo(Control owner)
        {
            DropDownManager manager = DropDownManager.GetManager(owner);
            if ( null != manager )
			    return manager.repositionInfo;

			return new DropDownRepositionInfo();
       }

		/// <summary>
		/// Resets the drop-down size and position.
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="newDropDownRect"></param>
		/// <param name="newExclusionRect"></param>
		/// <returns></returns>
		public static Rectangle ResetDropDownPositionAndSize( Control owner, Rectangle newDropDownRect, Rectangle newExclusionRect )
		{
			return DropDownManager.ResetDropDownPositionAndSize( owner, newDropDownRect, newExclusionRect, false);
		}

		/// <summary>
		/// Reset the Drop-down Size and Position without calling CloseUp.
		/// If maintainActualDropDownPosition is true the actualPosition shall be used else the dropDownPosition shall be used.
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="newDropDownRect"></param>
		/// <param name="newExclusionRect"></param>
		/// <param name="maintainActualDropDownPosition"></param>
		/// <returns></returns>
		public static Rectangle ResetDropDownPositionAndSize( Control owner, Rectangle newDropDownRect, Rectangle newExclusionRect, bool maintainActualDropDownPosition)
		{
			if ( null == DropDownManager.currentManager)
				return Rectangle.Empty;

			DropDownManager manager = DropDownManager.GetManager( owner );

			if ( null == manager)
				return Rectangle.Empty;

			return DropDownManager.ResetDropDownPositionAndSize( manager, newDropDownRect, newExclusionRect, maintainActualDropDownPosition, false, manager.repositionInfo);
		}

		/// <summary>
		/// ResetDropDownPositionAndSize
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="newDropDownRect"></param>
		/// <param name="newExclusionRect"></param>
		/// <param name="maintainActualDropDownPosition"></param>
		/// <param name="repositionInfo"></param>
		/// <returns></returns>
		public static Rectangle ResetDropDownPositionAndSize( Control owner, Rectangle newDropDownRect, Rectangle newExclusionRect, bool maintainActualDropDownPosition, DropDownRepositionInfo repositionInfo)
		{
			return DropDownManager.ResetDropDownPositionAndSize( owner, newDropDownRect, newExclusionRect, maintainActualDropDownPosition, false, repositionInfo);
		}

		/// <summary>
		/// ResetDropDownPositionAndSize
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="newDropDownRect"></param>
		/// <param name="newExclusionRect"></param>
		/// <param name="maintainActualDropDownPosition"></param>
		/// <param name="preventLocationChangeIfDroppedDown"></param>
		/// <param name="repositionInfo"></param>
		/// <returns></returns>
		public static Rectangle ResetDropDownPositionAndSize( Control owner, Rectangle newDropDownRect, 
			Rectangle newExclusionRect, bool maintainActualDropDownPosition, bool preventLocationChangeIfDroppedDown,
			DropDownRepositionInfo repositionInfo)
		{
			if ( null == DropDownManager.currentManager)
				return Rectangle.Empty;

			return DropDownManager.ResetDropDownPositionAndSize( DropDownManager.GetManager ( owner ), newDropDownRect, newExclusionRect, maintainActualDropDownPosition, preventLocationChangeIfDroppedDown, repositionInfo);
		}

		/// <summary>
		/// repositionInfo is stored even when neither rect changes. Rectangle.Empty for either rect
		/// means keep the current one, and only a real change repositions. Returns the current
		/// screen rect.
		/// </summary>
		private static Rectangle ResetDropDownPositionAndSize( 
			DropDownManager managerToResize, 
			Rectangle newDropDownRect, 
			Rectangle newExclusionRect, 
			bool maintainActualDropDownPosition, 
			bool preventLocationChangeIfDroppedDown, 
			DropDownRepositionInfo repositionInfo )
		{
			if ( null == managerToResize )
				return Rectangle.Empty;

			managerToResize.repositionInfo = repositionInfo;

			bool shouldPositionAndResize = false;
			bool shouldRecalculateExclRect = false;

			if (newDropDownRect != Rectangle.Empty)
			{
				if ( !newDropDownRect.Equals( managerToResize.requestedRect ) && newDropDownRect != managerToResize.requestedRect )
				{
					// The requested rect should include the resize handle.
					//
					IDropDownResizeHandleOwner dropDownResizeHandleOwner = managerToResize.dropDownResizeHandleOwner;
					var newDropDownSize = newDropDownRect.Size;
					newDropDownSize = AdjustDropDownRectForResizeHandle(dropDownResizeHandleOwner, newDropDownSize, managerToResize.owner );

					newDropDownRect = new Rectangle(newDropDownRect.Location, newDropDownSize);

					managerToResize.requestedRect = newDropDownRect;
					shouldPositionAndResize = true;
				}
			}
			
			if (newExclusionRect != Rectangle.Empty)
			{
				if ( !newExclusionRect.Equals( managerToResize.exclusionArea ) && newExclusionRect != managerToResize.exclusionArea )
				{
					managerToResize.exclusionArea = newExclusionRect;
					shouldPositionAndResize = shouldRecalculateExclRect = true;
				}
			}

			if ( shouldPositionAndResize ) // If Rects have changed
				managerToResize.PositionAndSizeDropDown(maintainActualDropDownPosition, preventLocationChangeIfDroppedDown);

			return managerToResize.GetDropDownRect();
		}

		/// <summary>
		/// Closes the DropDown associated with the specified control and and closes all
		/// the open drop downs above that in the stack, all the way to the top.
		/// </summary>
		/// <param name="owner">The control associated with a drop-down</param>
		public static void CloseDropDown( Control owner )
		{
			// An owner not on the stack closes nothing; a null owner closes every drop-down on
			// this thread.
			if ( null == DropDownManager.currentManager)
				return;

			if ( null == owner )
			{
				DropDownManager.InternalCloseDropDown( null );
				return;
			}

			DropDownManager managerStart = DropDownManager.currentManager;

			while (null != managerStart)
			{
				if ( owner == managerStart.owner )
				{
					DropDownManager.InternalCloseDropDown( owner );
					break;
				}
                    
				managerStart = managerStart.previousManager;
			}
		}

		/// <summary>
		/// Closes the stack from the top down to and including the manager for owner. The
		/// constructor rejects null owners, so a null owner never matches and the whole stack
		/// closes. Two passes: the first raises BeforeCloseUp and pops each affected manager, the
		/// second closes them, top first.
		/// </summary>
		private static void InternalCloseDropDown( Control owner ) 
		{
			if ( null == DropDownManager.currentManager )
				return;

			// A queue keeps pop order, so Close runs from the topmost drop-down downward.
			Queue controlHistory = new Queue();

			// Keep track of the flag indicating when we are processing close drop down.
			//
			bool origProcessingCloseDropDown = DropDownManager.isProcessingCloseDropDown;
			try
			{
				// The flag is saved and restored rather than cleared, so nested calls keep the
				// outer value. While it is set, DropDown throws, so a BeforeCloseUp handler cannot
				// open a drop-down into a stack being torn down. Unlike currentManager, this flag
				// is shared by all threads.
				DropDownManager.isProcessingCloseDropDown = true;
        
				DropDownManager managerStart = DropDownManager.currentManager;

				while (null != managerStart)
				{
					if ( null != managerStart.BeforeCloseUp )
						managerStart.BeforeCloseUp( managerStart, EventArgs.Empty );

					controlHistory.Enqueue( managerStart );
					DropDownManager.currentManager = managerStart.previousManager; // Ensures that new Dropdowns are added to the correct parent

					// Don't go any further if we are closing just the current manager and not all the parents
					if ( owner == managerStart.owner )
						break;
                    
					managerStart = managerStart.previousManager;
				}
			}
			finally
			{
				DropDownManager.isProcessingCloseDropDown = origProcessingCloseDropDown;
			}

			// Cache off the currentManager so we can see if it is still current after closing up
			// all the controls. If so, we need to add its message filter back because it was
			// removed when the child drop-down was shown.
			//
			DropDownManager origCurrManager = DropDownManager.currentManager;

			while (controlHistory.Count > 0)
			{
				DropDownManager managerStart = (DropDownManager)controlHistory.Dequeue();
				managerStart.Close();
			}

			if ( null != origCurrManager
				&& DropDownManager.currentManager == origCurrManager )
				origCurrManager.AddMessageFilter();
        }

        
        /// <summary>
        /// Drops the DropDown by showing it in its correct position.
        /// </summary>
        /// <param name="owner">Owner Control</param>
        /// <param name="dropdownControl">Specifies Control that gets dropped within drop down window.</param>
        /// <param name="editControl">Edit Control that is receiving the typed text.</param>
        /// <param name="closeUpHandler">You can supply a CloseUp hander.</param>
        /// <param name="exclusionArea">Refers to an exclusion area on the screen.</param>
        /// <param name="dropDownSize">The size of the dropdown.</param>
        /// <param name="location">The initial location of the drop-down specified in screen coordinates.</param>
        /// <param name="alignRight">If true, the right-most edge of the drop-down will be aligned with the requestedRect.
        /// <br />If false, the left-most edge will be aligned.</param>
        public static void DropDown( Control owner, Control dropdownControl, Control editControl, EventHandler closeUpHandler, Rectangle exclusionArea, Size dropDownSize, Point location, bool alignRight )
        {
            DropDownManager.DropDown( owner, dropdownControl, editControl, closeUpHandler, exclusionArea, dropDownSize, location, alignRight, true, true, false, DropDownPosition.BelowExclusionRect );
        }

		/// <summary>
		/// Drops the DropDown by showing it in its correct position.
		/// </summary>
		/// <param name="owner">Owner Control</param>
		/// <param name="dropdownControl">Specifies Control that gets dropped within drop down window.</param>
		/// <param name="editControl">Edit Control that is receiving the typed text.</param>
		/// <param name="closeUpHandler">You can supply a CloseUp hander.</param>
		/// <param name="exclusionArea">Refers to an exclusion area on the screen.</param>
		/// <param name="dropDownSize">The size of the dropdown.</param>
		/// <param name="location">The initial location of the drop-down specified in screen coordinates.</param>
		/// <param name="alignRight">If true, the right-most edge of the drop-down will be aligned with the requestedRect.
		/// <br />If false, the left-most edge will be aligned.</param>
		/// <param name="clearExisting">If true, closes all other dropdown controls and then drops down the given control.</param>
		/// <param name="autoCloseUp">If true, auto close up drop down when you click outside of the dropdown.</param>
		/// <param name="ignoreClicksInExclusionArea">If true, disregards the clicks in the exclusion area.</param>
		/// <param name="dropDownPosition">Indicates how the drop-down should be positioned relative to the exclusion area.</param>
		public static void DropDown( Control owner, Control dropdownControl, Control editControl, EventHandler closeUpHandler, Rectangle exclusionArea, Size dropDownSize, Point location, bool alignRight, bool clearExisting, bool autoCloseUp, bool ignoreClicksInExclusionArea, DropDownPosition dropDownPosition )
		{
			DropDownManager.DropDown(owner, dropdownControl, editControl, closeUpHandler, exclusionArea, dropDownSize, location, alignRight, 
									clearExisting, autoCloseUp, ignoreClicksInExclusionArea, dropDownPosition,true);
		}

		/// <summary>
		/// Drops the DropDown by showing it in its correct position.
		/// </summary>
		/// <param name="owner">Owner Control</param>
		/// <param name="dropdownControl">Specifies Control that gets dropped within drop down window.</param>
		/// <param name="editControl">Edit Control that is receiving the typed text.</param>
		/// <param name="closeUpHandler">You can supply a CloseUp hander.</param>
		/// <param name="exclusionArea">Refers to an exclusion area on the screen.</param>
		/// <param name="dropDownSize">The size of the dropdown.</param>
		/// <param name="location">The initial location of the drop-down specified in screen coordinates.</param>
		/// <param name="alignRight">If true, the right-most edge of the drop-down will be aligned with the requestedRect.
		/// <br />If false, the left-most edge will be aligned.</param>
		/// <param name="clearExisting">If true, closes all other dropdown controls and then drops down the given control.</param>
		/// <param name="autoCloseUp">If true, auto close up drop down when you click outside of the dropdown.</param>
		/// <param name="ignoreClicksInExclusionArea">If true, disregards the clicks in the exclusion area.</param>
		/// <param name="dropDownPosition">Indicates how the drop-down should be positioned relative to the exclusion area.</param>
		/// <param name="eatMouseMessageOnAutoCloseup">Whether the mouse message that closes the drop-down is withheld from the control that was clicked.</param>
		public static void DropDown(Control owner, Control dropdownControl, Control editControl, EventHandler closeUpHandler,
			Rectangle exclusionArea, Size dropDownSize, Point location, bool alignRight, bool clearExisting, bool autoCloseUp, 
			bool ignoreClicksInExclusionArea, DropDownPosition dropDownPosition, bool eatMouseMessageOnAutoCloseup)
		{
            DropDownManagerParameters dropDownManagerParameters = new DropDownManagerParameters(owner, dropdownControl, editControl, closeUpHandler, exclusionArea, dropDownSize, location, alignRight);

            dropDownManagerParameters.ClearExisting = clearExisting;
            dropDownManagerParameters.AutoCloseUp = autoCloseUp;
            dropDownManagerParameters.IgnoreClicksInExclusionArea = ignoreClicksInExclusionArea;
            dropDownManagerParameters.DropDownPosition = dropDownPosition;
            dropDownManagerParameters.EatMouseMessageOnAutoCloseup = eatMouseMessageOnAutoCloseup;

            DropDown(dropDownManagerParameters);
		}

        /// <summary>
        /// Drops the DropDown by showing it in its correct position.
        /// </summary>
        /// <param name="dropDownManagerParameters">DropDownManagerParameters.</param>
        public static void DropDown( DropDownManagerParameters dropDownManagerParameters )
        {
			// It's really important to prevent re-entrant behavior when you are closing up
			// the dropdowns.
			//
			if ( DropDownManager.isProcessingCloseDropDown )
				throw new InvalidOperationException( Infragistics.Shared.SR.GetString("LE_InvalidOperationException_DropDownManager_OpenWhileClosing") );

            // ClearExisting closes the open stack only when the new owner is neither inside a
            // drop-down form nor owned by the current drop-down. A drop-down opened from within
            // another one therefore nests instead.
            if (null != DropDownManager.currentManager && dropDownManagerParameters.ClearExisting)
                DropDownManager.HandleClosingOfOpenDropDowns(dropDownManagerParameters.Owner);
                
            // autoCloseUp is per thread, not per manager, so each DropDown call changes it for
            // every drop-down already open on the thread.
            DropDownManager.autoCloseUp = dropDownManagerParameters.AutoCloseUp;

			Size dropDownSize = dropDownManagerParameters.DropDownSize;
			// The size given to the constructor already includes the resize handle, so
			// requestedRect and the form size cover both content and handle.
			dropDownSize = AdjustDropDownRectForResizeHandle(dropDownManagerParameters.DropDownResizeHandleOwner, dropDownSize, dropDownManagerParameters.Owner);
    
			// Passing the current top as previous pushes the new manager. Its constructor removes
			// the old top's message filter, so only the topmost drop-down watches clicks.
			DropDownManager.currentManager = new DropDownManager(dropDownManagerParameters.Owner, dropDownManagerParameters.DropDownControl, dropDownManagerParameters.EditControl, 
                dropDownManagerParameters.CloseUpHandler, DropDownManager.currentManager, dropDownManagerParameters.ExclusionArea, dropDownSize,
				dropDownManagerParameters.Location, dropDownManagerParameters.AlignRight, dropDownManagerParameters.IgnoreClicksInExclusionArea, 
                dropDownManagerParameters.DropDownPosition, dropDownManagerParameters.EatMouseMessageOnAutoCloseup, dropDownManagerParameters.RoundedCorners, dropDownManagerParameters.AutoCloseUpHandler, 
                dropDownManagerParameters.RepositionInfo, dropDownManagerParameters.UsePriorityMessageFilter, 
                dropDownManagerParameters.BeforeCloseUpHandler, dropDownManagerParameters.ShouldFadeOnClose, dropDownManagerParameters.DropDownFormIdentifier);

			DropDownManager.currentManager.dropDownResizeHandleOwner = dropDownManagerParameters.DropDownResizeHandleOwner;
			if (DropDownManager.currentManager.dropDownResizeHandleOwner != null && 
				DropDownManager.currentManager.dropDownResizeHandleOwner.DropDownResizeHandleStyleResolved != DropDownResizeHandleStyle.None)
			{
				int resizeHandleHeight = DropDownManager.currentManager.GetDropdownResizeHandleHeight();
				DropDownManager.currentManager.dropDownResizeControl = new DropDownResizeControl(resizeHandleHeight, DropDownManager.currentManager.dropDownResizeHandleOwner);
			}
			
			DropDownManager.RaiseDropDownDisplaying(DropDownManager.currentManager);

			DropDownManager.currentManager.ShowDropDown( );

			// Hooked once per thread, so that thread's helper form is disposed on exit.
			if ( ! DropDownManager.applicationExitHooked )
			{
				DropDownManager.applicationExitHooked = true;
				Application.ApplicationExit += new EventHandler(DropDownManager.OnApplicationExit);
			}
        }

		/// <summary>
		/// Returns the location of the grab handle that is required by the dropdown
		/// when it will be positioned using the specified parameters.
		/// </summary>
		/// <param name="exclusionArea"></param>
		/// <param name="requestedRect"></param>
		/// <param name="owningControl"></param>
		/// <param name="alignRight"></param>
		/// <param name="dropDownPosition"></param>
		/// <param name="repositionInfo"></param>
        /// <returns></returns>
		public static GrabHandleLocation GetRequiredGrabHandleLocation( Rectangle exclusionArea, Rectangle requestedRect, 
			Control owningControl, bool alignRight, DropDownPosition dropDownPosition, DropDownRepositionInfo repositionInfo )
		{
			Size adjustment = Size.Empty;
			DropDownPosition actualPosition;
			Rectangle restrictRect;
			Rectangle dropRect = DropDownManager.CalculateDropRect( exclusionArea, requestedRect, 
				owningControl, alignRight, dropDownPosition, repositionInfo, out actualPosition, out restrictRect, out adjustment );

			// The window is positioned by setting the location of the drop rect manually so
			// we can't use the exclusion area's location to determine which direction the drop rect
			// has moved.
			//
			bool movedHorizontally = Math.Abs( dropRect.X - requestedRect.X ) == adjustment.Width;
			
			// movedHorizontally is true when the only horizontal shift was the right-alignment
			// shift. The handle goes on the left only when the rect moved for another reason,
			// isn't pinned to the restrict left edge, and is right-aligned or pinned to the
			// restrict right edge.
			if ( dropRect.X != requestedRect.X 
				&& !movedHorizontally
				&& dropRect.Left != restrictRect.Left 
				&& (alignRight || dropRect.Right == restrictRect.Right) )
				return dropRect.Y != requestedRect.Y && dropRect.Bottom == exclusionArea.Top
					? GrabHandleLocation.TopLeft : GrabHandleLocation.BottomLeft;

			// Top corners are chosen only when the drop-down ended up directly above the exclusion
			// area.
			return dropRect.Y != requestedRect.Y && dropRect.Bottom == exclusionArea.Top
				? GrabHandleLocation.TopRight : GrabHandleLocation.BottomRight;
		}

		/// <summary>
		/// Returns the specified style, or the default style if the default is specified.
		/// </summary>
		/// <param name="currentDropDownHandleStyle"></param>
		/// <returns></returns>
		public static DropDownResizeHandleStyle GetResolvedDropDownHandleStyle( DropDownResizeHandleStyle currentDropDownHandleStyle )
		{
			if ( currentDropDownHandleStyle != DropDownResizeHandleStyle.Default )
				return currentDropDownHandleStyle;

			return DropDownManager.dropDownResizeHandleDefaultStyle;
		}

		/// <summary>
		/// Gets or sets the resize handle style that is used when the default style is specified.
		/// </summary>
		public static DropDownResizeHandleStyle DropDownResizeHandleDefaultStyle
		{
			get
			{
				return DropDownManager.dropDownResizeHandleDefaultStyle;
			}
			set
			{
				// Default is stored as None, so GetResolvedDropDownHandleStyle never returns
				// Default.
				DropDownManager.dropDownResizeHandleDefaultStyle = value == DropDownResizeHandleStyle.Default
					? DropDownResizeHandleStyle.None
					: value;
			}
		}

		/// <summary>
		/// Returns the scaled height of the resize handle for the owner of this drop-down.
		/// </summary>
		/// <returns></returns>
		public int GetDropdownResizeHandleHeight()
		{
			return DropDownManager.GetDropdownResizeHandleHeight( this.owner );
		}

		/// <summary>
		/// Returns the height of the resize handle scaled for the specified control.
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public static int GetDropdownResizeHandleHeight( Control control )
		{
#pragma warning disable 618
			// The base height of 11 is scaled to the control's DPI.
			return DpiUtilities.ConvertToScaledDpi( control, DROPDOWN_RESIZE_HANDLE_HEIGHT );
#pragma warning restore 618
		}

		#endregion

		#region Private and internal methods

		/// <summary>
		/// Closes every open drop-down unless the new owner is in a drop-down form or owned by the
		/// current top. If finding the form fails for lack of permission, only the ownership test
		/// is made.
		/// </summary>
		private static void HandleClosingOfOpenDropDowns(Control owner)
		{
			try 
			{
				UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);

				if (Utilities.CanAssert)
					permission.Assert();

				Form ownerForm = owner.FindForm();
				CodeAccessPermission.RevertAssert();

				if (!(ownerForm is DropDownForm) && !currentManager.OwnsControl(owner))
				{
					DropDownManager.InternalCloseDropDown(null);
				}
			}
			catch 
			{
				if (!currentManager.OwnsControl(owner))
				{
					DropDownManager.InternalCloseDropDown(null);
				}
			}
		}

		/// <summary>
		/// True when control's form, or a form up its Owner chain, is this drop-down's form.
		/// Failing that, native parent and then owner windows are searched for the drop-down
		/// control, the form, or a child of the drop-down control. Without a form, nothing is
		/// owned.
		/// </summary>
		private bool OwnsControl( Control control )
		{
			if ( null == this.form )
				return false;

			Form controlForm = Utilities.FindForm( control );

			while ( null != controlForm )
			{
				if ( controlForm == this.form )
					return true;

				controlForm = Utilities.GetOwner( controlForm );
			}

			try
			{
				// Walk the parent chain of the window, then the owner chain of the top window
				IntPtr topWindow = control.Handle;

				for ( IntPtr hwnd = control.Handle; hwnd != IntPtr.Zero; hwnd = NativeWindowMethods.GetWindowLong( hwnd, (int)GWL.HWNDPARENT ) )
				{
					if ( this.dropdownControl.Handle == hwnd || this.form.Handle == hwnd || DropDownManager.IsChildControl( this.dropdownControl, hwnd ) )
						return true;

					topWindow = hwnd;
				}

				for ( IntPtr hwnd = topWindow; hwnd != IntPtr.Zero; hwnd = NativeWindowMethods.GetWindowApi( hwnd, (int)NativeWindowMethods.GW.OWNER ) )
				{
					if ( this.dropdownControl.Handle == hwnd || this.form.Handle == hwnd || DropDownManager.IsChildControl( this.dropdownControl, hwnd ) )
						return true;
				}
			}
			catch ( SecurityException )
			{
			}
			catch ( EntryPointNotFoundException )
			{
				// Without user32's GetWindow (Mono) the owner chain of the window is not walked.
			}

			// Without permission for the native walk, the answer is false.
			return false;
		}

		/// <summary>
		/// Runs for every message on the thread, and returning true eats the message. Messages to
		/// the drop-down, its edit control or their descendants pass untouched. Mouse-downs
		/// elsewhere and minimizing the owner form trigger auto close-up.
		/// </summary>
		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode )]
		bool IMessageFilter.PreFilterMessage( ref Message msg )
		{
			// Set while the filter waits for asynchronous removal, so a closing drop-down, or one
			// with a child on top, ignores messages in the meantime.
			if ( this.ignoreMessageFilterMessages )
				return false;

			if ( null == this.form )
				return false;

			// An activation change of the application or of an mdi child closes the drop-down
			if ( msg.Msg == (int)WM.ACTIVATEAPP || msg.Msg == (int)WM.MDIACTIVATE )
			{
				// Activation changes close up even when auto close-up is off, and the message is
				// never eaten.
				DropDownManager.CloseDropDown( this.owner );
				return false;
			}

			if ( ! DropDownManager.autoCloseUp )
				return false;

			if ( this.dropdownControl.IsDisposed )
				return false;

			if ( msg.HWnd == this.dropdownControl.Handle )
				return false;

			if ( null != this.editControl && msg.HWnd == this.editControl.Handle )
				return false;

			if ( !this.dropdownControl.IsDisposed && DropDownManager.IsChildControl( this.dropdownControl, msg.HWnd ) )
				return false;

			bool eatMessage = false;
			bool closeUp = false;
			bool isMouseDown = false;

			switch ( (WM)msg.Msg )
			{
				case WM.NCLBUTTONDOWN:
				case WM.NCRBUTTONDOWN:
				case WM.NCMBUTTONDOWN:
				case WM.LBUTTONDOWN:
				case WM.RBUTTONDOWN:
				case WM.MBUTTONDOWN:
				{
					// The exclusion area is in screen coordinates, so it is compared with the
					// cursor position rather than the message's client coordinates.
					if ( this.ignoreClicksInExclusionArea && this.exclusionArea.Contains( Control.MousePosition ) )
						return false;

					if ( null != this.form && msg.HWnd == this.form.Handle )
						return false;

					try
					{
						SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
						permission.Assert();

						// Clicks in windows that are parented or owned by the drop-down don't close it
						IntPtr topWindow = msg.HWnd;

						// The parent chain is walked first, then the owner chain of the top window
						// reached. Windows parented or owned by the drop-down or its form
						// therefore keep it open.
						for ( IntPtr hwnd = msg.HWnd; hwnd != IntPtr.Zero; hwnd = NativeWindowMethods.GetWindowLong( hwnd, (int)GWL.HWNDPARENT ) )
						{
							if ( this.dropdownControl.Handle == hwnd || this.form.Handle == hwnd || DropDownManager.IsChildControl( this.dropdownControl, hwnd ) )
								return false;

							topWindow = hwnd;
						}

						for ( IntPtr hwnd = topWindow; hwnd != IntPtr.Zero; hwnd = NativeWindowMethods.GetWindowApi( hwnd, (int)NativeWindowMethods.GW.OWNER ) )
						{
							if ( this.dropdownControl.Handle == hwnd || this.form.Handle == hwnd || DropDownManager.IsChildControl( this.dropdownControl, hwnd ) )
								return false;
						}

						// The list of a combobox is a top level window of its own
						if ( topWindow == msg.HWnd )
						{
							StringBuilder className = new StringBuilder( 40 );
							NativeWindowMethods.GetClassName( msg.HWnd, className, className.Capacity );

							if ( className.ToString().Trim() == "ComboLBox" )
								return false;
						}

						CodeAccessPermission.RevertAssert();
					}
					catch ( SecurityException )
					{
					}
					catch ( EntryPointNotFoundException )
					{
						// Without user32's GetWindow and GetClassName (Mono) no owner is walked: the click closes up.
					}

					// A click that gets here closes up. Whether it also reaches the clicked window
					// depends on this manager's setting, and the auto close-up handler below may
					// change that.
					isMouseDown = true;
					closeUp = true;
					eatMessage = this.eatMouseMessageOnAutoCloseup;
					break;
				}
				case WM.SYSCOMMAND:
				{
					// Minimizing the form that owns the drop-down closes it
					if ( SC_MINIMIZE == msg.WParam.ToInt32() )
					{
						// ownerform may be a plain container, so FindForm gets its form. Walking
						// ParentForm means minimizing a form further up that chain also closes up.
						Form ownerForm = this.ownerform is Form
							? (Form)this.ownerform
							: ( null != this.ownerform ? this.ownerform.FindForm() : null );

						Control target = Control.FromHandle( msg.HWnd );

						for ( ; null != ownerForm && !closeUp; ownerForm = ownerForm.ParentForm )
						{
							if ( ownerForm == target )
								closeUp = true;
						}
					}
					break;
				}
			}

			if ( closeUp )
			{
				// While suspended nothing closes. The cursor position is kept for
				// ResumeAutoCloseUp and the click always passes through.
				if ( DropDownManager.autoCloseUpSuspended )
				{
					DropDownManager.pendingCloseUpLocation = Control.MousePosition;
					eatMessage = false;
				}
				else
				{
					// By default only this drop-down closes. The loop widens that to parents the
					// click also fell outside of.
					Control ownerToClose = this.owner;
					DropDownManager manager = this.previousManager;
					Point mousePosition = Control.MousePosition;
					bool eatMouseMessage = this.eatMouseMessageOnAutoCloseup;
					Control container = null == DropDownManager.currentManager
						? null
						: DropDownManager.FindContainer( DropDownManager.currentManager.owner );

					// Also close the parent drop-downs that the click was outside of
					for ( ; null != manager; manager = manager.previousManager )
					{
						// A parent closes along with this one only if the previous level's owner
						// lives inside that parent's drop-down form. The walk stops at the first
						// level that doesn't nest, that contains the cursor, or whose exclusion
						// area was clicked while set to be ignored.
						if ( null != container && container != manager.form )
							break;

						container = DropDownManager.FindContainer( manager.owner );

						if ( manager.GetDropDownRect().Contains( mousePosition ) )
							break;

						if ( manager.GetExclusionRect().Contains( mousePosition ) && manager.ignoreClicksInExclusionArea )
							break;

						// The outermost closing parent that has a handler supplies both the
						// handler and the eat setting. The handler is copied into this manager's
						// own field.
						if ( null != manager.autoCloseUpHandler )
						{
							this.autoCloseUpHandler = manager.autoCloseUpHandler;
							eatMouseMessage = manager.eatMouseMessageOnAutoCloseup;
						}

						ownerToClose = manager.owner;
					}

					// The handler runs only for mouse-downs, never for minimize. It may change
					// EatMouseMessage before the value is returned.
					if ( isMouseDown && null != this.autoCloseUpHandler )
					{
						Control clickedControl = Utilities.ControlFromHandle( msg.HWnd );
						// Falls back to a lookup through child handles when the window isn't a
						// managed control; clickedControl may still be null.
						if ( null == clickedControl )
							clickedControl = Utilities.ControlFromChildHandle( msg.HWnd );

						bool isNonClientAreaMessage = false;
						MouseButtons button = MouseButtons.None;

						switch ( (WM)msg.Msg )
						{
							case WM.NCLBUTTONDOWN:
								isNonClientAreaMessage = true;
								button = MouseButtons.Left;
								break;
							case WM.NCRBUTTONDOWN:
								isNonClientAreaMessage = true;
								button = MouseButtons.Right;
								break;
							case WM.NCMBUTTONDOWN:
								isNonClientAreaMessage = true;
								button = MouseButtons.Middle;
								break;
							case WM.LBUTTONDOWN:
								button = MouseButtons.Left;
								break;
							case WM.RBUTTONDOWN:
								button = MouseButtons.Right;
								break;
							case WM.MBUTTONDOWN:
								button = MouseButtons.Middle;
								break;
						}

						AutoCloseUpInfo info = new AutoCloseUpInfo( clickedControl, isNonClientAreaMessage, button );
						info.EatMouseMessage = eatMouseMessage;
						this.autoCloseUpHandler( info );
						eatMessage = info.EatMouseMessage;
					}

					// Closes from the top of the stack down to ownerToClose.
					DropDownManager.CloseDropDown( ownerToClose );
				}
			}

			return eatMessage;
		}

		/// <summary>
		/// A preferred size from the handle owner replaces the given size entirely, scaled and
		/// taken as already including the handle. Otherwise the scaled handle height is added
		/// unless the style resolves to None. Example: 200x150 at 100% scaling becomes 200x161.
		/// </summary>
		private static Size AdjustDropDownRectForResizeHandle( IDropDownResizeHandleOwner dropDownResizeHandleOwner, Size dropDownSizeWithoutResizeHandle, Control owningControl )
		{
			if ( null == dropDownResizeHandleOwner )
				return dropDownSizeWithoutResizeHandle;

			if ( dropDownResizeHandleOwner.PreferredDropDownSize.IsEmpty )
			{
				if ( dropDownResizeHandleOwner.DropDownResizeHandleStyleResolved == DropDownResizeHandleStyle.None )
					return dropDownSizeWithoutResizeHandle;

				Size sizeWithResizeHandle = dropDownSizeWithoutResizeHandle;
				sizeWithResizeHandle.Height += DropDownManager.GetDropdownResizeHandleHeight( owningControl );
				return sizeWithResizeHandle;
			}

			return dropDownResizeHandleOwner.GetScaledSize( dropDownResizeHandleOwner.PreferredDropDownSize, false );
		}

		/// <summary>
		/// True when control is the top drop-down's owner or one of its ancestors, following
		/// IOwnedForm owners across drop-down forms as well as parents.
		/// </summary>
		internal static bool ControlContainsCurrentOpenDropDownManager( Control control )
		{
			if ( null != DropDownManager.currentManager && DropDownManager.currentManager.droppedDown )
			{
				Control ancestor = DropDownManager.currentManager.owner;

				while ( null != ancestor )
				{
					if ( ancestor == control )
						return true;

					IOwnedForm ownedForm = ancestor as IOwnedForm;

					if ( null != ownedForm )
						ancestor = ownedForm.Owner;
					else
						ancestor = Utilities.GetParent( ancestor );
				}
			}

			return false;
		}

		/// <summary>
		/// Hides the last applied Drop-down.
		/// </summary>
		public static void HideDropDown(Control owner)
		{
			DropDownManager manager = DropDownManager.GetManager( owner );

			if ( null != manager)
				manager.HideDropDown();
		}

		/// <summary>
		/// UnHides the last applied Drop-down.
		/// </summary>
		public static void UnHideDropDown(Control owner)
		{
			DropDownManager manager = DropDownManager.GetManager( owner );

			if ( null != manager)
				manager.UnHideDropDown();
		}

		/// <summary>
		/// Returns where a suppressed close-up happened, or Point.Empty if none did; the caller
		/// decides whether to close. The stored point is cleared.
		/// </summary>
		public static Point ResumeAutoCloseUp()
		{
			autoCloseUpSuspended = false;

			//capture  the pending location information before clearing it
			Point point = pendingCloseUpLocation;
			pendingCloseUpLocation = Point.Empty;

			return point;
		}
    
		/// <summary>
		/// Each suspension starts with no pending point.
		/// </summary>
		public static void SuspendAutoCloseUp()
		{
			pendingCloseUpLocation = Point.Empty;
			autoCloseUpSuspended = true;
		}

		internal static void SuspendCloseOnDeactivate()
		{
			suspendCloseOnDeactivate = true;
		}

		internal static void ResumeCloseOnDeactivate()
		{
			suspendCloseOnDeactivate = false;
		}

		/// <summary>
		/// Indicates whether the autoCloseup of the drop-down is currently suspended.
		/// </summary>
		public static bool AutoCloseUpSuspended
		{
			get
			{
				return autoCloseUpSuspended;
			}
		}

		private static Form BeginInvokeHelperForm
		{
			get
			{
				if ( null == DropDownManager.beginInvokeHelperForm )
					DropDownManager.beginInvokeHelperForm = new InvokeHelperForm( );

				return DropDownManager.beginInvokeHelperForm;
			}
		}

		/// <summary>
		/// Disposes the helper form when the application exits.
		/// </summary>
		private static void OnApplicationExit( object sender, EventArgs e )
		{
			if ( null != DropDownManager.beginInvokeHelperForm )
			{
				DropDownManager.beginInvokeHelperForm.Dispose( );
				DropDownManager.beginInvokeHelperForm = null;
			}
		}

		#endregion

		#region DropDownManager constructors (private)

		/// <summary>
		/// owner and dropdownControl are required; everything else may be null or default.
		/// </summary>
		private DropDownManager(Control owner, Control dropdownControl, Control editControl, 
								EventHandler closeUpHandler, DropDownManager previousDropDownManager, 
								Rectangle exclusionArea, Size dropDownSize, Point location, bool alignRight,
								bool ignoreClicksInExclusionArea, DropDownPosition dropDownPosition, 
								bool eatMouseMessageOnAutoCloseup, Corners roundedCorners, AutoCloseUpDelegate autoCloseUpHandler, DropDownRepositionInfo repositionInfo,
						bool usePriorityMessageFilter, EventHandler beforeCloseUpHandler, bool shouldFadeOnClose, string dropDownFormIdentifier)
		{
			if (null == owner)
				throw new System.ArgumentNullException(Infragistics.Shared.SR.GetString("LE_ArgumentNullException_67"));

			if (null == dropdownControl)
				throw new System.ArgumentNullException(Infragistics.Shared.SR.GetString("LE_ArgumentNullException_12"));


			this.owner = owner;
			this.dropdownControl = dropdownControl;
			this.editControl = editControl;
			this.closeUpHandler = closeUpHandler;
			this.roundedCorners = roundedCorners;
			this.exclusionArea = exclusionArea;
			this.alignRight = alignRight;
			this.dropDownPosition = dropDownPosition;
			this.requestedRect = new Rectangle(location, dropDownSize);
			this.ignoreClicksInExclusionArea = ignoreClicksInExclusionArea;
			this.usePriorityMessageFilter = usePriorityMessageFilter;
			this.eatMouseMessageOnAutoCloseup =  eatMouseMessageOnAutoCloseup;
			this.autoCloseUpHandler = autoCloseUpHandler;
			this.repositionInfo = repositionInfo;
			this.beforeCloseUpHandler = beforeCloseUpHandler;
			if (null != this.beforeCloseUpHandler)
				this.BeforeCloseUp += this.beforeCloseUpHandler;
			this.previousManager = previousDropDownManager;

			// Only the top of the stack filters messages; InternalCloseDropDown re-adds this
			// filter once the child is gone.
			if (this.previousManager != null)
				this.previousManager.RemoveMessageFilter();

			// Hooked up after previousManager is set. Note that the handler is unhooked
			// again when the CloseUp event fires.
			if ( null != this.closeUpHandler )
				this.CloseUp += this.closeUpHandler;

			this.shouldFadeOnClose = shouldFadeOnClose;
			this.dropDownFormIdentifier = dropDownFormIdentifier;
			this.CreateForm();
		}

        /// <summary>
        /// Closes the managers above this one, leaving this one open. Does nothing if this manager
        /// isn't on the stack.
        /// </summary>
        internal void CloseChildManagers()
        {
            bool ownedByCurrentManager = false;
	        DropDownManager tempMgr = DropDownManager.currentManager;

            // verify that we're at least a part of the chain
	        while (null != tempMgr)
	        {
		        if (tempMgr == this)
                {
                    ownedByCurrentManager = true;
			        break;
                }

		        tempMgr = tempMgr.previousManager;
	        } 

            // we don't care about this instance if it's not owned.
	        if (!ownedByCurrentManager)
        		return;

	        tempMgr = DropDownManager.currentManager;

	        while (null != tempMgr)
	        {
		        if (tempMgr == this)
			        break;

		        tempMgr.Close();
		        tempMgr = tempMgr.previousManager;
	        } 
        }
  		#endregion
					
		internal static DropDownManager GetManagerFromDropDownForm( DropDownFormBase dropDownForm )
		{
			DropDownManager manager = DropDownManager.currentManager;

			while ( null != manager )
			{
				if ( manager.form == dropDownForm )
					return manager;

				manager = manager.previousManager;
			}

			return null;
		}

		#region ShowDropDown

		/// <summary>
		/// Shows the new top manager. In order: check window permission and find the host,
		/// position, reparent the control into the drop-down form (or the owner's container when
		/// there is none), show without activation, add the message filter, hook owner form events.
		/// </summary>
		private void ShowDropDown()
		{
			#region Check full trust.

			// Only controls whose type shares this assembly's public key get permissions asserted;
			// others must already hold them.
			bool fullTrust = null != this.dropdownControl && Infragistics.Shared.DisposableObject.HasSamePublicKey( this.dropdownControl.GetType() );

			UIPermission permission;

			try
			{
				permission = new UIPermission( UIPermissionWindow.AllWindows );
				if ( fullTrust )
					permission.Assert();
				else
					permission.Demand();

				// Determine what the owner of the form should be and validate that it's not null
				DropDownManager managerStart = this;
				// The host is always taken from the bottom of the stack, so nested drop-downs all
				// use the first owner's container.
				while (null != managerStart.previousManager)
				{
					managerStart = managerStart.previousManager;
				} 
				ownerform = DropDownManager.FindContainer(managerStart.owner);
				// the form shouldn't be null
				if (null == ownerform)
					throw new NullReferenceException();

				// release assert
				if ( fullTrust )
					CodeAccessPermission.RevertAssert();
			}
			catch
			{
				// Any failure here, including the missing container, closes the whole stack, not
				// only this drop-down.
				DropDownManager.CloseDropDown( null );
				return;
			}

			#endregion Check full trust.
		
			// if the parentform is null then use the ownerform ( not created with the CreateForm() )
			parentform = null == form? ownerform: this.form;
			
			// Without a drop-down form, parentform is the owner's container and the control is
			// shown directly inside it. A real form copies the container's RightToLeft.
			if ( null!=form ) // inherit the RightToLeft property
			{
				parentform.RightToLeft = ownerform.RightToLeft;
			}

			// Positioning comes before reparenting, so the form has its final bounds when the
			// control is placed in it.
			this.PositionAndSizeDropDown( false );
        
			//because we're reparenting the drop-down control we need to temporarily store its original parent 
			//to use when we return it
			try
			{
				UIPermission UIPermissionAllWindows = new UIPermission(UIPermissionWindow.AllWindows);
				
				UIPermissionAllWindows.Assert();
				originalParent = dropdownControl.Parent;
				CodeAccessPermission.RevertAssert();
			}
			catch
			{
			}

			// Hidden before reparenting, so it is not drawn in its old place or in the
			// unpositioned form.
			dropdownControl.Visible = false;

			parentform.Font = this.dropdownControl.Font;


			#region Parent the drop down control to the form or the original owner (depending upon the runtime environment
			// Order DOES matter.
			
			dropdownControl.Parent = this.parentform;

			if (null != this.dropDownResizeControl)
			{
				this.dropDownResizeControl.Parent = this.parentform;
			}

			// After changing the parents of the controls, we need to invalidate them because
			// certain system controls don't draw properly in such scenarios.
			//
			DropDownManager.OnAfterControlReparented( this.dropdownControl );

			#endregion Parent the drop down control to the form or the original owner (depending upon the runtime environment


    		// Display the Drop-down depending upon the runtime environment
			if (null != form)
			{
				// Set the title to the drop down identifier so that the form can be identified as a drop down.
				//
				form.Text = this.dropDownFormIdentifier;

				dropdownControl.Visible = true;

				if ( null != dropDownResizeHandleOwner 
					&& DropDownResizeHandleStyle.None != dropDownResizeHandleOwner.DropDownResizeHandleStyleResolved )
				{
					GrabHandleLocation requiredGrabHandleLocation = DropDownManager.GetRequiredGrabHandleLocation( 
						this.exclusionArea, this.requestedRect, this.owner, this.alignRight, 
						this.actualDropDownPosition, this.repositionInfo );

					bool vertResize = dropDownResizeHandleOwner.DropDownResizeHandleStyleResolved == DropDownResizeHandleStyle.VerticalResize;

					// Top corners dock the handle at the bottom and bottom corners at the top.
					// Vertical-only styles replace the corner with a plain Top or Bottom thumb.
					switch ( requiredGrabHandleLocation )
					{
						case GrabHandleLocation.TopLeft:
						case GrabHandleLocation.TopRight:
						{
							// If the style is VerticalResize, then just show the thumb
							// at the bottom.
							//
							if ( vertResize )
								requiredGrabHandleLocation = GrabHandleLocation.Bottom;

							this.dropDownResizeControl.Dock = DockStyle.Bottom;
							break;
						}
						case GrabHandleLocation.BottomLeft:
						case GrabHandleLocation.BottomRight:
						{
							// If the style is VerticalResize, then just show the thumb
							// at the top.
							//
							if ( vertResize )
								requiredGrabHandleLocation = GrabHandleLocation.Top;

							this.dropDownResizeControl.Dock = DockStyle.Top;
							break;
						}
					}

					this.dropDownResizeControl.HandleLocation = requiredGrabHandleLocation;
					this.dropDownResizeControl.Width = dropdownControl.Width;

					if (null != this.dropDownResizeControl)
					{
						this.dropDownResizeControl.Visible = true;
					}
				}

				// Fill is set after the handle is docked, so the control takes the remaining
				// space.
				dropdownControl.Dock = DockStyle.Fill;
				this.form.PerformLayout( );

				try
				{
					SecurityPermission unmanagedCodePermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
					if( fullTrust )
						unmanagedCodePermission.Assert( );
					else
						unmanagedCodePermission.Demand( );

					// Shown without activation, so the owner keeps focus and its form is not
					// deactivated.
					this.ShowNoActivate( this.form, this.droprect.Location, this.ShouldBeTopMost );

					if( fullTrust )
						CodeAccessPermission.RevertAssert( );
				}
				catch ( Exception )
				{
					// If we can't show it no activate then revert the assert and just show it.
					if( fullTrust )
						CodeAccessPermission.RevertAssert( );

					// In this fallback the window is shown normally, so TopMost has to be set
					// before Visible.
					if (this.ShouldBeTopMost)
						this.form.TopMost = true;
						
					this.form.Visible = true;

					// Focusing the owner form would cause the drop down to close up automatically.
					// Temporarily suppress it.
					bool originalAutoCloseUpSuspendedState = DropDownManager.autoCloseUpSuspended;
					
					if ( ! originalAutoCloseUpSuspendedState )
						DropDownManager.autoCloseUpSuspended = true;

					try
					{
						if( fullTrust )
						{
							UIPermission permission2 = null;
							permission2 = new UIPermission( UIPermissionWindow.AllWindows );
							permission2.Assert( );
						}

						this.ownerform.Focus( );
					}
					catch {}

					if ( ! originalAutoCloseUpSuspendedState )
						DropDownManager.autoCloseUpSuspended = false;
				}
			}
			else
			{	
				dropdownControl.Visible = true;
				dropdownControl.BringToFront( );
			}

			// Order IS important !!!
			if ( ! this.messageFilterActive )
			{
				// Skipped when a filter is already active, for example one still waiting for
				// asynchronous removal.
				try
				{
					if( fullTrust )
					{
						PermissionSet permitSet = new PermissionSet( null );
						permitSet.AddPermission( new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ) );
						permitSet.AddPermission( new UIPermission( UIPermissionWindow.AllWindows ) );
						permitSet.Assert( );
					}
					else
					{
						// Asserting unmanaged code, so that message filter could be successfully added.
						SecurityPermission unmanagedCodePermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
						unmanagedCodePermission.Assert( );
					}

					this.AddMessageFilter();
					CodeAccessPermission.RevertAssert();
				}
				catch {}
			}

			Form ownerFormAsForm = this.ownerform as Form;

			// If this form's owner is the toplevel form
			if ( ownerFormAsForm != null )
			{
				// Close the dropdown when the toplevel form is deactivated, or when the dropdown's owner is
				// moved or resized
				ownerFormAsForm.Deactivate += new EventHandler( OnOwnerFormDeactivated );
				// Closed uses the same handler, so closing the owner form closes the drop-down.
				// Close removes these from the same bottom-of-stack container.
				ownerFormAsForm.Closed += new EventHandler( OnOwnerFormDeactivated );
				ownerFormAsForm.LocationChanged += new EventHandler( OnOwnerMovedSized );
				ownerFormAsForm.Resize += new EventHandler( OnOwnerMovedSized );
						
				// If it's part of an MDI, also check if any other forms in the mdi
				// have been activated
				Form mdiParent = Utilities.GetMdiParent( ownerFormAsForm );

				if ( null != mdiParent )
				{
					mdiParent.Deactivate += new EventHandler( OnOwnerFormDeactivated );
					mdiParent.Closed += new EventHandler( OnOwnerFormDeactivated );
					mdiParent.MdiChildActivate += new EventHandler( OnOwnerFormDeactivated );
				}
			}

			// Set last, so Close treats a manager whose showing stopped early as never shown.
			droppedDown = true;
		}

		private void PositionAndSizeDropDown( bool maintainActualDropDownPosition )
		{
			PositionAndSizeDropDown( maintainActualDropDownPosition, false );
		}

		/// <summary>
		/// Without a drop-down form, the rects are relative to parentform's client area, which also
		/// bounds the drop-down. With maintainActualDropDownPosition the last actual side is
		/// requested again, so a flipped drop-down stays flipped when resized.
		/// </summary>
		private void PositionAndSizeDropDown( bool maintainActualDropDownPosition, bool preventLocationChangeIfDroppedDown )
		{
			Rectangle origParentClientRect = Rectangle.Empty;
			Point origParentClientOffset = Point.Empty;

			if ( null == this.form )
			{
				origParentClientRect = this.parentform.ClientRectangle;
				origParentClientOffset = this.parentform.PointToScreen( Point.Empty );
			}

			Rectangle restrictToRect;
			Size alignmentAdjustment;

			this.droprect = DropDownManager.CalculateDropRect( this.owner, this.exclusionArea, this.requestedRect, 
				origParentClientRect, origParentClientOffset,
				this.alignRight, maintainActualDropDownPosition ? this.actualDropDownPosition : this.dropDownPosition, 
				this.repositionInfo, preventLocationChangeIfDroppedDown, out this.actualDropDownPosition, out restrictToRect,
				out alignmentAdjustment);

			if (null != this.form)
			{
				// Make sure that the window can be made small enough when not in full trust.
				//
				this.InitializeMinimumSize( );

				this.form.Size     = this.droprect.Size;
				this.form.Location = this.droprect.Location;
								
				// Recalculate layout of the new Drop-down form
				this.form.PerformLayout( );
			}
			else
			{
				this.dropdownControl.Location	= this.droprect.Location;
				this.dropdownControl.Size		= this.droprect.Size;
			}
		}

		/// <summary>
		/// Only the partial-trust form needs this; DropDownForm lowers its minimum track size in
		/// WndProc. The minimum drops to 1x1 only when the drop rect is smaller than the minimized
		/// window size in either direction.
		/// </summary>
		private void InitializeMinimumSize( )
		{
			DropDownFormBase dropDownForm = this.form as DropDownFormBase;
			if ( null != dropDownForm && !dropDownForm.IsFullTrust )
			{
				Size miniSize = SystemInformation.MinimizedWindowSize;
				Size dropRectSize = droprect.Size;

				// Only force a smaller minimum size if what we are dropping has width or height
				// less than the minimized window size.
				//
				if ( miniSize.Width > dropRectSize.Width || miniSize.Height > dropRectSize.Height )
					dropDownForm.MinimumSize = new System.Drawing.Size( 1, 1 );
			}
		}

		/// <summary>
		/// NOSIZE keeps the size already set. IntPtr.Zero puts the window at the top of the
		/// non-topmost z-order.
		/// </summary>
		private void ShowNoActivate( System.Windows.Forms.Form form, System.Drawing.Point location, bool topMost)
		{	
			// make this drop-down topmost
			IntPtr hwndInsertAfter = topMost
				? NativeWindowMethods.HWND_TOPMOST
				: IntPtr.Zero;

			// set the position, but don't activate the window
			NativeWindowMethods.SetWindowPos(form.Handle, hwndInsertAfter, 
				location.X, location.Y, 0, 0, (int)(SWP.NOACTIVATE | SWP.NOSIZE));
                
			// show the window, but don't activate it
			NativeWindowMethods.ShowWindow(form.Handle, (int)SW.SHOWNA);

			// The native owner is set only after the window is shown.
			SetUnmanagedFormOwner(form);
		}

		/// <summary>
		/// Shows a drop-down's control without activating it. Where user32 has no ShowWindow (Mono), the control shows
		/// through Visible.
		/// </summary>
		internal static void ShowNoActivate( Control control )
		{
			try
			{
				NativeWindowMethods.ShowWindow( control.Handle, (int)SW.SHOWNA );
			}
			catch ( EntryPointNotFoundException )
			{
				control.Visible = true;
			}
		}

		/// <summary>
		/// For an unmanaged host, makes the drop-down owned by the owner's root window.
		/// </summary>
		private void SetUnmanagedFormOwner( Form form )
		{
			if ( this.ownersFormIsUnmanaged )
			{
				IntPtr unmanagedOwner = this.UnmanagedOwnersForm;

				if ( unmanagedOwner != IntPtr.Zero )
				{
					try
					{
						NativeWindowMethods.SetWindowLong( form.Handle, (int)GWL.HWNDPARENT, unmanagedOwner );
					}
					catch ( SecurityException )
					{
					}
				}
			}
		}

		private bool ShouldBeTopMost
		{
			get
			{
				// Topmost follows the owner. For an unmanaged host that is its root native window;
				// otherwise it is the drop-down form's owner form. A permission failure counts as
				// not topmost.
				if ( this.ownersFormIsUnmanaged )
				{
					IntPtr unmanagedOwner = this.UnmanagedOwnersForm;

					if ( unmanagedOwner == IntPtr.Zero )
						return false;

					try
					{
						return DropDownManager.IsTopMostApi( unmanagedOwner );
					}
					catch ( SecurityException )
					{
						return false;
					}
				}

				if ( null != this.form )
					return DropDownManager.IsTopMost( Utilities.GetOwner( this.form ) );

				return false;
			}
		}

		/// <summary>
		/// Root window of the owner. Zero when the owner has no handle yet or permission is
		/// lacking.
		/// </summary>
		private IntPtr UnmanagedOwnersForm
		{
			get
			{
				if ( this.owner.IsHandleCreated )
				{
					try
					{
						return NativeWindowMethods.GetAncestorApi( this.owner.Handle, GA_ROOT );
					}
					catch ( SecurityException )
					{
					}
				}

				return IntPtr.Zero;
			}
		}

		internal Image DropDownHandleThumbImage
		{
			get
			{
				return this.dropDownHandleThumbImage;
			}
			set
			{
				this.dropDownHandleThumbImage = value;
			}
		}

    	#endregion //ShowDropDown

       
        #region CreateForm

		/// <summary>
		/// Any failure disposes the partly set-up form and leaves form null. The drop-down is then
		/// shown inside the owner's container.
		/// </summary>
		private void CreateForm( )
		{
			try
			{
				this.form = CreateDropDownForm( );

				if (null == this.form)
					return;

				// Keep the form hidden until it is positioned
				form.Visible = false;
				
				Form ownerFormAsForm = FindContainer( this.owner ) as Form;

				// A container that is not a Form is treated as an unmanaged host; topmost state
				// and ownership then come from the native root window.
				this.ownersFormIsUnmanaged = null == ownerFormAsForm;

				form.Owner           = ownerFormAsForm;
				
				// Don't display button at top, so this thing's not a regular window
				form.MaximizeBox     = false;
				form.MinimizeBox     = false;
				form.ControlBox      = false;
				form.FormBorderStyle = FormBorderStyle.None;

				// Remove this window from the taskbar
				form.ShowInTaskbar = false;

				// Set the start position to manual so it uses the specified
				// location
				form.StartPosition   = FormStartPosition.Manual;
				
				// Disposing the drop-down form from elsewhere closes the drop-down. Close unhooks
				// this before disposing the form itself.
				form.Disposed     += new System.EventHandler(this.OnFormDisposed);
			}
			catch ( System.Exception )
			{
				if ( null != form )
				{
					this.form.Dispose();
					this.form = null;
				}
			}
		}

		/// <summary>
		/// Creates a new form depending upon the availability of a trust level
		/// </summary>
		/// <returns></returns>
		public System.Windows.Forms.Form CreateDropDownForm( )
		{
			// Unmanaged-code permission gives DropDownForm; window permission alone gives the base
			// form without the native message handling; neither gives null.
			SecurityPermission SecurityPermissionFlagUnmanagedCode = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );
			
			try
			{
				// Order here matter. Check the strongest permission set first.
				Utilities.VerifyPermission( SecurityPermissionFlagUnmanagedCode );
			}
			catch
			{
				UIPermission UIPermissionAllWindows = new UIPermission( UIPermissionWindow.AllWindows );
            
				try
				{
					// Fall back to a weaker permission set.				
					Utilities.VerifyPermission(UIPermissionAllWindows);
				}
				catch
				{
					return null;
				}
			
				return new DropDownFormBase( this );
			}

			return CreateUnmanagedDropDownForm( );
		}

		private System.Windows.Forms.Form CreateUnmanagedDropDownForm( )
		{
			return new DropDownForm( this );
		}

        #endregion //CreateForm

        #region Close

		/// <summary>
		/// Undoes ShowDropDown for one manager and returns at once when not dropped down, so a
		/// second close does nothing. Order: remove filter and hooks, return focus, hide, give the
		/// control back, dispose the form, repaint, and raise CloseUp last.
		/// </summary>
		private void Close()
		{
			if( !this.droppedDown )
				return;

			if ( null != this.BeforeCloseUp )
				this.BeforeCloseUp -= this.beforeCloseUpHandler;

			droppedDown = false;
			Control parentOwner = null;

			#region Remove the MessageFilter

			this.RemoveMessageFilter();

			#endregion Remove the MessageFilter

			#region Find the owner of the drop down form and remove its handlers

			try
			{
				UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);
				if (Utilities.CanAssert)
					permission.Assert();

				// The same bottom-of-stack container that ShowDropDown hooked, so the handlers
				// come off the right form.
				DropDownManager managerStart = this;

				while (null != managerStart.previousManager)
				{
					managerStart = managerStart.previousManager;
				}
				parentOwner = DropDownManager.FindContainer(managerStart.owner);
				CodeAccessPermission.RevertAssert();
			}
			catch
			{}

			if ( null != parentOwner )
			{
				Form ownerFormAsForm = parentOwner as Form;
				
				if ( null != ownerFormAsForm )
				{
					ownerFormAsForm.Deactivate -= new EventHandler( OnOwnerFormDeactivated );
					ownerFormAsForm.Closed -= new EventHandler( OnOwnerFormDeactivated );
					ownerFormAsForm.LocationChanged -= new EventHandler( OnOwnerMovedSized );
					ownerFormAsForm.Resize -= new EventHandler( OnOwnerMovedSized );
								
					Form mdiParent = Utilities.GetMdiParent( ownerFormAsForm );
					if ( null != mdiParent )
					{
						mdiParent.Deactivate -= new EventHandler( OnOwnerFormDeactivated );
						mdiParent.Closed -= new EventHandler( OnOwnerFormDeactivated );
						mdiParent.MdiChildActivate -= new EventHandler( OnOwnerFormDeactivated );
					}
				}
			}

			#endregion Find the owner of the drop down form and remove its handlers

			// Should not deactivate the form which will cause the app to go to another window.
			// Only try to find a control we can focus.
			//
			if (owner != null && null != form && form.ContainsFocus)
			{
				Control topMostControl = owner;
				IContainerControl containerControl;
            
				while (null != (containerControl = topMostControl as IContainerControl))
				{
					Control activeChild = containerControl.ActiveControl;

					if (null == activeChild)
						break;

					topMostControl = activeChild;
				}

				// The innermost active control is checked for focusability, but focus always goes
				// to the owner itself.
				if ( topMostControl.CanFocus )
					Utilities.FocusControl( this.owner );
			}

			// A 200 ms blend hide, used only when the system has menu animation enabled.
			if ( null != form && this.shouldFadeOnClose && SystemInformation.IsMenuAnimationEnabled )
			{
				try
				{
					NativeWindowMethods.AnimateWindowApi(form.Handle, 200, NativeWindowMethods.AnimateWindowFlags.HideWindow | NativeWindowMethods.AnimateWindowFlags.Blend);
				}
				catch (System.Security.SecurityException)
				{
				}
			}

			if (null != form)
			{
				form.Disposed -= new System.EventHandler(this.OnFormDisposed);
				form.Hide();

				// To prevent having any other controls which may have been expanded within the 
				// dropdown from showing up, set the Dock property to None.
				// The docked size is kept as the control's own first: Mono's Dock None puts back the size from
				// before docking without resizing the window, and the next drop-down's resize to the window's size
				// is then lost, which leaves the control drawing nothing in its window.
				//
				dropdownControl.Size = dropdownControl.Size;
				dropdownControl.Dock = DockStyle.None;
				if ( null != dropDownResizeControl )
					dropDownResizeControl.Dock = DockStyle.None;
            }
			
			dropdownControl.Visible = false;

			try
			{
				// originalParent stays null when it could not be read, and the control is then
				// left without a parent.
				dropdownControl.Parent = this.originalParent;

				if ( null != this.dropDownResizeControl )
					this.dropDownResizeControl.Dispose( );

				if ( null != this.DropDownHandleThumbImage )
					this.DropDownHandleThumbImage.Dispose( );

				// After changing the parents of the controls, we need to invalidate them because
				// certain system controls don't draw properly in such scenarios.
				//
				OnAfterControlReparented( dropdownControl );
			}
			catch {}

			// We must first dispose and then update the parent so it repaints properly.
			// 			
			bool fullTrust = false;
			// Read before the form is disposed below.
			if ( this.form is DropDownFormBase )
				fullTrust = ((DropDownFormBase)this.form).IsFullTrust;

			if (form != null)
			{
				form.Dispose();
				form = null;
			}

			if ( null != parentOwner )
			{
				// In partial trust the whole bottom-of-stack container is repainted; in full trust
				// only the owner, and only if it has a handle.
				if ( !fullTrust )
				{
					UltraControlBase.UpdateHelper( parentOwner );
				}
				else
				{
					if ( owner != null && owner.IsHandleCreated )
						UltraControlBase.UpdateHelper( owner );
				}
			}

			if ( null != this.CloseUp )
			{
				try
				{
					// Raised last, so handlers see the control back in place. The handler is
					// unhooked even if it throws, so it fires at most once.
					this.CloseUp(this, EventArgs.Empty);
				}
				finally
				{
					this.CloseUp -= this.closeUpHandler;
				}
			}
		}

		#endregion //Close

		#region Public and Private Helper Methods

		internal static bool IsChildControl( Control control, IntPtr hWnd ) 
		{
			// ControlFromHandle finds managed controls only; the child-handle lookup covers native
			// children. An unknown window is never a child.
			Control comboCtrl = Utilities.ControlFromHandle( hWnd );
			if ( null == comboCtrl )
				comboCtrl = Utilities.ControlFromChildHandle( hWnd );

			if (null == comboCtrl )
				return false;

			return DropDownManager.IsChildControl( control, comboCtrl );
		}

		/// <summary>
		/// Depth-first over all descendants; the control itself does not count.
		/// </summary>
		internal static bool IsChildControl( Control control, Control childControl )
		{
			int cnt = control.Controls.Count;
			for ( int i = 0; i < cnt; i++ ) 
			{
				Control ctrl = control.Controls[i];
				
				if ( childControl == ctrl )
					return true;

				if ( DropDownManager.IsChildControl( ctrl, childControl ) )
					return true;
			}
			return false;
		}

		private void OnFormDisposed(object sender, EventArgs e)
		{
			CloseDropDown(owner);
        }

		/// <summary>
		/// Stays open when the foreground window is the drop-down, the owner's top-level window or
		/// its owner/parent chain, the owner's form, or the active MDI child. Otherwise the close
		/// is posted, so it runs after activation settles and is dropped if the form is gone by
		/// then.
		/// </summary>
		private void OnOwnerFormDeactivated(object sender, EventArgs e)
		{			
			try
			{
				PermissionSet permitSet = new PermissionSet( null );
				permitSet.AddPermission( new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ) );
				permitSet.AddPermission( new UIPermission( UIPermissionWindow.AllWindows ) );
				permitSet.Assert( );
                   
				IntPtr foregroundWindow = NativeWindowMethods.GetForegroundWindowApi();
				
				Control top = FindContainer( owner ).TopLevelControl;
				IntPtr topLevelWindow = top != null && top.IsHandleCreated 
					? top.Handle
					: IntPtr.Zero;

				// Check all the 'parent' windows as well
				// 
				IntPtr parentWindow = topLevelWindow == IntPtr.Zero
					? IntPtr.Zero
					: NativeWindowMethods.GetWindowApi(topLevelWindow, (int)NativeWindowMethods.GW.OWNER);

				// Each step checks the current window before moving up, so the last window of the
				// chain is compared only in the test below.
				while (parentWindow != IntPtr.Zero)
				{
					if (topLevelWindow == foregroundWindow)
						return;

					topLevelWindow = parentWindow;
					parentWindow = NativeWindowMethods.GetWindowApi(topLevelWindow, (int)NativeWindowMethods.GW.OWNER);

					// The owner is not returned for windows embedded in other applications,
					// so fall back to the parent window
					if (parentWindow == IntPtr.Zero)
						parentWindow = NativeWindowMethods.GetParentApi(topLevelWindow);
				}

				if ( null == form || form.IsDisposed )
					return;

				Form activeForm = Form.ActiveForm;

				// Keep the drop down open if the activation went to the drop down, the owner's
				// window chain or the owner's form
				if ( form == activeForm 
					|| form.Handle == foregroundWindow 
					|| topLevelWindow == foregroundWindow 
					|| ( null != activeForm && activeForm.IsMdiContainer 
						&& top is Form && activeForm.ActiveMdiChild == (Form)top )
					|| activeForm == FindContainer( owner ) )
					return;

				CodeAccessPermission.RevertAssert();
			}
			catch
			{
				// Without unmanaged permission only managed forms are compared: the active form's
				// Owner chain and the owning form's Owner chain.
				try
				{
					CodeAccessPermission.RevertAssert();

					UIPermission permitSet = new UIPermission( UIPermissionWindow.AllWindows );
					permitSet.Assert( );
		            
					Form activeForm = Form.ActiveForm;
					Form owningForm = FindContainer( this.owner ) as Form;

					if ( activeForm == this.form || activeForm == owningForm )
						return;

					// Keep the drop down open if the active form is owned by the drop down
					// or by the owning form
					while ( null != activeForm )
					{
						if ( activeForm == this.form || activeForm == owningForm )
							return;

						activeForm = activeForm.Owner;
					}

					// Keep the drop down open if the active form is one of the owners
					// of the owning form
					activeForm = Form.ActiveForm;

					while ( null != owningForm )
					{
						if ( activeForm == owningForm )
							return;

						owningForm = owningForm.Owner;
					}

					CodeAccessPermission.RevertAssert();
				}
				catch( SecurityException )
				{
				}
			}

			// With no live form handle there is nothing to post to, so it closes at once.
			if (null != form && form.IsHandleCreated && !form.Disposing && !form.IsDisposed)
				form.BeginInvoke( new MethodInvoker(this.DelayedCloseUp) );
			else
				CloseDropDown(owner);
		}

		// Closes up the dropdown only if it hasn't been disposed.
		//
		private void DelayedCloseUp( )
		{
			// The form may have been disposed between posting and running.
			if ( null != this.form && !this.form.Disposing && !this.form.IsDisposed )
				CloseDropDown( this.owner );
		}

        /// <summary>
        /// Moving or resizing the owner closes the drop-down only while no message filter is
        /// active.
        /// </summary>
        private void OnOwnerMovedSized(object sender, EventArgs e)
        {
			// Do not close the DropDown if AutoCloseUp is disabled
			if ( DropDownManager.AutoCloseUpSuspended )
				return;

			if ( ! this.messageFilterActive )
				CloseDropDown(owner);
        }


		/// <summary>
		/// Without a form, droprect is in parentform client coordinates and is converted; with a
		/// form it is already in screen coordinates.
		/// </summary>
		private Rectangle GetDropDownRect()
		{
			if (form == null && parentform.IsDisposed == false)
				return parentform.RectangleToScreen( droprect );

			return droprect;
		}

		private Rectangle GetOriginalRequestedRect( )
		{
			return requestedRect;
		}

		private Rectangle GetExclusionRect()
		{
			return exclusionArea;
		}

		private void SetExclusionRect( Rectangle newExclusionRect )
		{
			exclusionArea = newExclusionRect;
		}

		/// <summary>
		/// Registers a proxy that holds this manager weakly. Clearing the ignore flag re-enables a
		/// manager that was told to ignore messages.
		/// </summary>
		internal void AddMessageFilter()
		{
			if (false == this.messageFilterActive)
			{
				try
				{
					SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
					if (Utilities.CanAssert)
						permission.Assert();

					this.msgFilterProxy = new MessageFilterProxy( this, this.usePriorityMessageFilter );

					this.messageFilterActive = true;

					// Clear the message ignore property
					this.ignoreMessageFilterMessages = false;

					CodeAccessPermission.RevertAssert();
				}
				catch {}
			}
		}

		/// <summary>
		/// Removal is posted to the thread's helper form. This method is reached from inside
		/// PreFilterMessage through CloseDropDown, so the filter list is not changed while
		/// filtering. Messages are ignored until the posted call runs.
		/// </summary>
		internal void RemoveMessageFilter()
		{
			if (true == this.messageFilterActive)
			{
				#region Optimize the message filter removal code

				// Prevents message processing for the current drop-down until the
				// message filter has been removed.
				//
				this.ignoreMessageFilterMessages = true;

				// Remove the message filter asynchronously from the message pump.
				// 
				DropDownManager.BeginInvokeHelperForm.BeginInvoke( new MethodInvoker(this.RemoveMessageFilterHelper) );

				#endregion // Optimize the message filter removal code
			}
		}

		/// <summary>
		/// Does nothing if the filter is already gone.
		/// </summary>
		internal void RemoveMessageFilterHelper( )
		{
			// Called asynchronously using a method invoker.
			//
			if (true == this.messageFilterActive)
			{
				try
				{
					SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
					permission.Assert();
					
					if (null != this.msgFilterProxy)
					{
						this.msgFilterProxy.Dispose( );
						this.msgFilterProxy = null;
					}

					this.messageFilterActive = false;

					// Clear the message ignore property
					this.ignoreMessageFilterMessages = false;

					CodeAccessPermission.RevertAssert();
				}
				catch{}
			}

		}

		private void HideDropDown()
		{
            if (null == this.form)
                this.dropdownControl.Hide();
            else
                this.form.Hide();
		}

		private void UnHideDropDown()
		{
			if ( null == this.form )
				// use show to display the control if it doesn't have a form
				this.dropdownControl.Show();
			else
			{
				try
				{
					this.ShowNoActivate( this.form, this.droprect.Location, this.ShouldBeTopMost );
				}
				catch ( Exception )
				{
					// Showing the form activates it, so suspend closing on deactivation meanwhile.
					//
					bool origSuspendCloseOnDeactivate = DropDownManager.suspendCloseOnDeactivate;
					// Resumes only if it wasn't suspended before, so an outer suspension stays in
					// effect.
					if ( ! origSuspendCloseOnDeactivate )
						DropDownManager.SuspendCloseOnDeactivate( );

					// If we can't show it without activation then just show it.
					this.form.Show();

					if ( ! origSuspendCloseOnDeactivate )
						DropDownManager.ResumeCloseOnDeactivate( );
				}
			}
        }


		/// <summary>
		/// Returns the control's form, else its topmost ancestor, else the control itself when it
		/// has no parent or permission is lacking.
		/// </summary>
		private static Control FindContainer( Control control )
        {
			Control top;

            try
            {
                UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);
                if (Utilities.CanAssert)
                    permission.Assert();

				// If the control has a form return it, otherwise return the
				// topmost parent control
				//
				top = control.FindForm();
				if ( null != top ) 
					return top;

				Control loop = control;
				while (loop.Parent != null)
				{
					if (loop.Parent.Parent == null)
					{
						return loop.Parent;
					}
					loop = loop.Parent;
				}
            }
            catch (SecurityException)
            {
            }

            return control;
        }

		/// <summary>
		/// An MDI child counts as topmost when its MDI parent does. Otherwise the native extended
		/// style is read when a handle exists, with TopMost as the fallback.
		/// </summary>
		internal static bool IsTopMost(Form form)
		{
			if (null == form)
				return false;

			if (form.IsMdiChild)
			{
				Form mdiParent = form.MdiParent;

				if (null != mdiParent && form != mdiParent && IsTopMost(mdiParent))
					return true;
			}

			if (form.IsHandleCreated)
			{
				try
				{
					return IsTopMostApi(form.Handle);
				}
				catch (SecurityException)
				{
				}
			}

			return form.TopMost;
		}

		private static bool IsTopMostApi(IntPtr hwnd)
		{
            // Windows.Forms uses the WS_EX_TOPMOST
            IntPtr retval = NativeWindowMethods.GetWindowLong(hwnd, (int)GWL.EXSTYLE);

			return NativeWindowMethods.AreBitsPresent(retval, (int)WS_EX.TOPMOST);
		}

		/// <summary>
		/// Recreates the handle of the specified control if it is a native control that
		/// doesn't draw properly after being re-parented.
		/// </summary>
		/// <param name="control">The control to invalidate</param>
		private static void OnAfterControlReparented( Control control )
		{
			if ( IsHandleRecreationNeeded(control) )
			{
				// Only use ForceRecreateHandleManually, if ForceRecreateHandle
				// fails.
				//
				if ( ! ForceRecreateHandle( control ) )
					ForceRecreateHandleManually( control );
			}
		}

		/// <summary>
		/// Forces recreate of the handle of the specified control. This needs to be called after 
		/// you reparent a standard Windows control like a TextBox.
		/// </summary>
		/// <param name="control"></param>
		private static void ForceRecreateHandleManually( Control control )
		{
			// Each branch changes a property whose setter recreates the native handle, then
			// restores the original value. The net effect is a new handle with unchanged settings.
			if ( control is TextBox )
			{
				TextBox textBox = control as TextBox;

				if ( textBox != null )
				{

					ScrollBars origValue = textBox.ScrollBars;

					if ( origValue == ScrollBars.None )
						textBox.ScrollBars = ScrollBars.Both;
					else
						textBox.ScrollBars = ScrollBars.None;

					textBox.ScrollBars = origValue;
				}
			}
			else if ( control is TreeView )
			{
				TreeView treeView = (TreeView)control;
				treeView.CheckBoxes = ! treeView.CheckBoxes;
				treeView.CheckBoxes = ! treeView.CheckBoxes;
			}
			else if ( control is TrackBar )
			{
				TrackBar trackBar = (TrackBar)control;
				TickStyle origValue = trackBar.TickStyle;
				
				if ( origValue == TickStyle.None )
					trackBar.TickStyle = TickStyle.Both;
				else
					trackBar.TickStyle = TickStyle.None;

				trackBar.TickStyle = origValue;
			}
			else if ( control is MonthCalendar )
			{
				MonthCalendar monthCal = (MonthCalendar)control;
				monthCal.MonthlyBoldedDates = monthCal.MonthlyBoldedDates;
			}
			else if ( control is ListView )
			{
				ListView listView = (ListView)control;
				listView.Scrollable = ! listView.Scrollable;
				listView.Scrollable = ! listView.Scrollable;
			}				
			else if ( control is DateTimePicker )
			{
				DateTimePicker dateTimePicker = (DateTimePicker)control;
				dateTimePicker.ShowCheckBox = !dateTimePicker.ShowCheckBox;
				dateTimePicker.ShowCheckBox = !dateTimePicker.ShowCheckBox;
			}
			else if ( control is RichTextBox )
			{
				RichTextBox control2 = control as RichTextBox;

				if ( control2 != null )
				{
					RichTextBoxScrollBars origValue = control2.ScrollBars;

					if ( origValue == RichTextBoxScrollBars.None )
						control2.ScrollBars = RichTextBoxScrollBars.Both;
					else
						control2.ScrollBars = RichTextBoxScrollBars.None;

					control2.ScrollBars = origValue;
				}
			}
			else if ( control is ToolBar )
			{
				ToolBar toolBar = (ToolBar)control;
				toolBar.Divider = !toolBar.Divider;
				toolBar.Divider = !toolBar.Divider;
			}
			else if ( control is StatusBar )
			{
				StatusBar statusBar = (StatusBar)control;
				statusBar.SizingGrip = !statusBar.SizingGrip;
				statusBar.SizingGrip = !statusBar.SizingGrip;
			}
		}

		/// <summary>
		/// Determines whether the specifies control is of a type that doesn't draw properly in its re-parenting.
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		private static bool IsHandleRecreationNeeded( Control control )
		{
			if ( null == control )
				return false;

			// If the handle hasn't been created yet then treat it as if the 
			// handle recreation is not needed.
			//
			if ( ! control.IsHandleCreated )
				return false;

			// This list must match the branches of ForceRecreateHandleManually. A control without
			// a handle yet needs nothing.
			if ( !(control is TextBox) && !(control is TrackBar) && 
				! (control is MonthCalendar) && !(control is ListView) && 
				! ( control is RichTextBox ) && !(control is DateTimePicker) && 
				! ( control is StatusBar ) && !(control is ToolBar) && ! ( control is TreeView ) )
				return false;
	
			return true;
		}

		/// <summary>
		/// Forces recreation of the control's handle. This is usually needed after reparenting a
		/// standard windows control like a textbox.
		/// </summary>
		/// <param name="control"></param>
		/// <returns>If it the handle recreation failed because of security restriction, it returns false.
		/// True will be returned if it was able to successfully recreate the handle.</returns>
		private static bool ForceRecreateHandle( Control control )
		{
			// RecreateHandle is protected, so it is called through reflection. Returns false when
			// permission is missing or the method isn't found.
			try
			{
				// We have to do this through reflection because control's RecreateHandle
				// method is protected.
				// 
				BindingFlags bindingFlags =  BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod;
				control.GetType( ).InvokeMember( "RecreateHandle", bindingFlags, null, control, null );
				return true;
			}
			catch ( System.Security.SecurityException )
			{
			}
			catch ( System.MissingMethodException ) // This exception is thrown when the runtime can't find the specified code
			{
			}

			return false;
		}

		/// <summary>
		/// Creating the handle in the constructor makes BeginInvoke usable without ever showing the
		/// form. There is one per thread, disposed on ApplicationExit.
		/// </summary>
		private class InvokeHelperForm : System.Windows.Forms.Form
		{
			internal InvokeHelperForm( )
			{
				this.CreateHandle( );
			}
		}

        #endregion //Private Helpers

        #region DropDownForm

		/// <summary>
		/// Host form used in partial trust, and the base of DropDownForm. It reports the manager's
		/// owner as its IOwnedForm owner, so owner walks pass from the drop-down to the control
		/// that opened it.
		/// </summary>
		public class DropDownFormBase : Form, IOwnedForm
		{
            private DropDownManager dropDownManager;
			private Form formWithActivation;

			public DropDownFormBase( DropDownManager dropDownManager )
			{
				this.dropDownManager = dropDownManager;
			}

			/// <summary>
			/// Unhooks first and clears the manager last, so a pending DelayedCloseOnDeactivate
			/// finds no manager and returns.
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				this.UnhookFormWithActivation();
				base.Dispose (disposing);
				this.dropDownManager = null;
			}

            /// <summary>
            /// Posted, so the check runs once activation has moved to the new window.
            /// </summary>
            protected override void OnDeactivate(EventArgs e)
			{
				base.OnDeactivate(e);
                
				// Topmost forms are not handled because the active form is never the
				// form we are monitoring in that case.
				// 
				if ( null != this.dropDownManager && !this.TopMost 
					&& !DropDownManager.AutoCloseUpSuspended
					&& !this.IsDisposed && !this.Disposing && this.IsHandleCreated )
					this.BeginInvoke( new MethodInvoker( this.DelayedCloseOnDeactivate ) );
			}

			[UIPermission( SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows )]
			protected override bool ProcessDialogKey( Keys keyData )
			{
				// Don't allow alt+f4 to be processed so that it doesn't close
				// the application.
				//
				if ( keyData == ( Keys.F4 | Keys.Alt ) )
					return true;

				return base.ProcessDialogKey (keyData);
			}

			internal protected virtual bool IsFullTrust
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// If the active form is this drop-down or owned by it, the drop-down stays open and
			/// watches that form's deactivation to check again. It also stays open when the active
			/// form is related to the drop-down control.
			/// </summary>
			private void DelayedCloseOnDeactivate( )
			{
				// The form may have been closed.
				if (this.dropDownManager == null || this.dropDownManager.form == null)
				{
					return;
				}

				if ( DropDownManager.suspendCloseOnDeactivate )
					return;

				bool closeDropDown = true;

				try
				{
					Form activeForm = Utilities.ActiveForm;
					
					Form origActiveForm = activeForm;
					while ( null != activeForm )
					{
						if ( activeForm == this )
						{
							// The originally active form is hooked, not the matched one, so
							// deactivating that form triggers the next check.
							this.formWithActivation = origActiveForm;
							this.formWithActivation.Deactivate += new EventHandler( this.OnFormWithActivationDeactivate );
							this.formWithActivation.Disposed += new EventHandler( this.OnFormWithActivationDisposed );
							closeDropDown = false;
							break;
						}

						activeForm = activeForm.Owner;
					}

					if ( closeDropDown && Utilities.IsActiveFormRelated( dropDownManager.dropdownControl ) )
						closeDropDown = false;
				}
				catch
				{
					closeDropDown = true;
				}
				finally
				{
					System.Diagnostics.Debug.IndentLevel = System.Diagnostics.Debug.IndentLevel - 1;
				}

				if ( closeDropDown )
					DropDownManager.CloseDropDown( dropDownManager.owner );
			}

			private void OnFormWithActivationDeactivate( object sender, EventArgs e )
			{
				if ( null != this.formWithActivation )
				{
					// Unhook first so that this handler doesn't get called again.
					//
					this.UnhookFormWithActivation( );

					// Posted again for the same reason as OnDeactivate.
					if ( null != this.dropDownManager && !this.TopMost )
					{
						// Use BeginInvoke because we might be in a modal state.
						//
						this.BeginInvoke( new MethodInvoker( this.DelayedCloseOnDeactivate ) );
					}
				}
			}

			private void OnFormWithActivationDisposed( object sender, EventArgs e )
			{
				this.UnhookFormWithActivation( );
			}

			private void UnhookFormWithActivation( )
			{
				if ( null != this.formWithActivation )
				{
					this.formWithActivation.Deactivate -= new EventHandler( this.OnFormWithActivationDeactivate );
					this.formWithActivation.Disposed -= new EventHandler( this.OnFormWithActivationDisposed );
					this.formWithActivation = null;
				}
			}

			#region IOwnedForm Members

			Control IOwnedForm.Owner
			{
				get
				{
					return this.dropDownManager.owner;
				}
			}

			#endregion

			#region Regions

			/// <summary>
			/// Corners are trimmed by removing one pixel at each requested corner from the window
			/// region. Example: at 200x100 the bottom-right pixel is (199,99). The region is
			/// rebuilt on every resize because it is in fixed pixels.
			/// </summary>
			protected override void OnResize(EventArgs e)
			{
				base.OnResize(e);

				if (null != this.dropDownManager && Corners.None != this.dropDownManager.roundedCorners)
				{
					var roundedCorners = this.dropDownManager.roundedCorners;
					Size smallEdge = new Size(1, 1);
					Point zero = Point.Empty;

					System.Drawing.Region region = new System.Drawing.Region(new Rectangle(zero, this.Size));

					int bottom = zero.Y + this.Height;
					int right = zero.X + this.Width;

					if ((Corners.TopLeft & roundedCorners) == Corners.TopLeft ) 
						region.Exclude(new Rectangle(zero, smallEdge));
						
					if ((Corners.BottomLeft & roundedCorners) == Corners.BottomLeft)
					{
						var bottomLeft = new Point(zero.X, (bottom - 1));
						region.Exclude(new Rectangle(bottomLeft, smallEdge) );
					}

					if ((Corners.BottomRight & roundedCorners) == Corners.BottomRight)
					{
						var bottomRight = new Point((right - 1),(bottom - 1));
						region.Exclude(new Rectangle(bottomRight, smallEdge));
					}

					if ((Corners.TopRight & roundedCorners) == Corners.TopRight)
					{
						var topRight = new Point((right - 1),zero.Y);
						region.Exclude(new Rectangle(topRight, smallEdge));
					}

					try
					{
						// Setting the Region may demand UIPermission.AllWindows
						this.Region = region;
					}
					catch (System.Security.SecurityException)
					{

					}
				}

			}
			#endregion //Regions

			internal IDropDownResizeHandleOwner GetDropDownResizeHandleOwner()
			{
				return dropDownManager.dropDownResizeHandleOwner;
			}

			/// <summary>
			/// Gets the <see cref="DropDownManager"/>.
			/// </summary>
			protected DropDownManager DropDownManager {
				get { return dropDownManager; }
			}
		}				

		/// <summary>
		/// Full-trust host; its native message handling keeps the drop-down from activating and
		/// allows 1x1 sizes.
		/// </summary>
		public class DropDownForm : DropDownFormBase
		{
			private const int MA_NOACTIVATE = 3;
			private const int CS_SAVEBITS = 0x0800;

			public DropDownForm( DropDownManager dropDownManager )
				: base( dropDownManager )
			{}

			[System.Security.Permissions.SecurityPermissionAttribute( System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode )]
			protected override void WndProc( ref Message message )
			{
				if (message.Msg == (int)WM.MOUSEACTIVATE)
				{
					// Don't let a mouse click activate the drop down
					message.Result = new System.IntPtr(MA_NOACTIVATE);
				}
				else if (message.Msg == (int)WM.GETMINMAXINFO)
				{
					// The base fills the structure first; only the minimum track size is
					// overridden.
					base.WndProc (ref message);

					// Allow one-by-one form sizes, by allowing the minimum size to be 1
					NativeWindowMethods.MINMAXINFO minMaxInfo =
						(NativeWindowMethods.MINMAXINFO)System.Runtime.InteropServices.Marshal.PtrToStructure( message.LParam, typeof( NativeWindowMethods.MINMAXINFO ) );

					minMaxInfo.ptMinTrackSize = new NativeWindowMethods.POINT( 1, 1 );

					System.Runtime.InteropServices.Marshal.StructureToPtr( minMaxInfo, message.LParam, true );

					// Zero tells the system the message was handled.
					message.Result = new System.IntPtr( 0 );
				}
				else if ( message.Msg == (int)WM.NCCALCSIZE )
				{
					// When wParam is TRUE let the base calculate the client area but keep
					// the original rectangles. Otherwise the message is not processed.
					//
					IntPtr wParam = message.WParam;
					// The structure is saved before the base runs and written back after, so the
					// client area stays the whole window. For wParam zero, or a minimized window,
					// nothing is processed.
					if ( wParam.ToInt64() == 1 && this.WindowState != FormWindowState.Minimized )
					{
						NativeWindowMethods.NCCALCSIZE_PARAMS nccalcsizeInfo = (NativeWindowMethods.NCCALCSIZE_PARAMS)message.GetLParam( typeof( NativeWindowMethods.NCCALCSIZE_PARAMS ) );

						base.WndProc( ref message );

						System.Runtime.InteropServices.Marshal.StructureToPtr( nccalcsizeInfo, message.LParam, false );
					}
				}
				else if (message.Msg == (int)WM.MOUSEWHEEL)
				{
					// Forward the mouse wheel to the owner of the drop down
					Control ownerControl = this.DropDownManager.owner;
					// The wheel goes to the owner's window and its result is returned; the base
					// handler never sees it.
					if (ownerControl != null)
					{
						message.Result = NativeWindowMethods.SendMessageApi(ownerControl.Handle, message.Msg, message.WParam, message.LParam);
					}
				}
				else
					base.WndProc (ref message);
			}

			protected override CreateParams CreateParams
			{
				[System.Security.Permissions.SecurityPermissionAttribute( System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode )]
				get
				{
					CreateParams createParams = base.CreateParams;
					// Save the bits under the drop down and keep it out of the taskbar and alt+tab list
					//
					createParams.ClassStyle = createParams.ClassStyle | CS_SAVEBITS;
					createParams.ExStyle = createParams.ExStyle | (int)WS_EX.TOOLWINDOW;
					return createParams;
				}
			}

			internal protected override bool IsFullTrust
			{
				get
				{
					return true;
				}
			}
		}

        #endregion //DropDownForm

		#region ActivationChangeHookManager

		/// <summary>
		/// Installs a WH_CALLWNDPROC hook on one thread and turns activation messages into
		/// ActivationChanged. At most one hook is held at a time.
		/// </summary>
		private class ActivationChangeHookManager
		{
			internal ActivationChangeHookManager()
			{
				// Kept in a field so the delegate isn't collected while the native hook still
				// calls it.
				this.hookProc = new NativeWindowMethods.HookProc(this.HookProc);
			}

			private bool hookfailed;
			private IntPtr hookHandle = System.IntPtr.Zero;
            
			private NativeWindowMethods.HookProc hookProc;

			internal void SetHook() 
			{
				// A failed install is never retried.
				if ( hookfailed || hookHandle != System.IntPtr.Zero ) return;
				
				try 
				{
					this.hookHandle = NativeWindowMethods.SetWindowsHookEx(
						(int)NativeWindowMethods.WH.CALLWNDPROC,
						this.hookProc,
						System.IntPtr.Zero,
						NativeWindowMethods.GetCurrentThreadIdApi()
						);
				}
				catch 
				{
                    hookfailed = true;
				} 
			}

			internal void ReleaseHook() 
			{
				if (hookfailed || hookHandle == System.IntPtr.Zero) return;
				try 
				{
					NativeWindowMethods.UnhookWindowsHookEx(this.hookHandle);
					// Cleared so SetHook can install again.
					hookHandle = IntPtr.Zero;
				}
				catch  // when the unmanaged app disappears the unhook fails
				{}
			}

			private IntPtr HookProc(int ncode, IntPtr wParam, IntPtr lParam)
			{
				NativeWindowMethods.CWPSTRUCT cwp = (NativeWindowMethods.CWPSTRUCT)Marshal.PtrToStructure(lParam, typeof( NativeWindowMethods.CWPSTRUCT ));

				switch ( (WM)cwp.message )
				{
					case WM.ACTIVATE:
					{
						IntPtr hwndActivated = System.IntPtr.Zero;
						IntPtr hwndDeactivated = System.IntPtr.Zero;

						// The low word of wParam is the activation state. When activating, lParam
						// is the window losing activation; when deactivating, it is the window
						// gaining it.
						int loword = cwp.wParam.ToInt32() & 0xffff;

						if (loword == (int)WA.ACTIVE || loword == (int)WA.CLICKACTIVE)
						{
							hwndActivated = cwp.hwnd;
							hwndDeactivated = cwp.lParam;
						}
						else
						{
							hwndActivated = cwp.lParam;
							hwndDeactivated = cwp.hwnd;
						}
						
						DropDownManager.ActivationChangedEventArgs e = new DropDownManager.ActivationChangedEventArgs(ncode, 
							DropDownManager.ActivationChangeType.Activate,
							hwndActivated,
							hwndDeactivated );

						DropDownManager.RaiseActivationChangedEvent( e );

						break;
					}
					case WM.ACTIVATEAPP:
					{
						IntPtr hwndActivated = System.IntPtr.Zero;
						IntPtr hwndDeactivated = System.IntPtr.Zero;

						// wParam zero means the application is losing activation.
						if (cwp.wParam == IntPtr.Zero )
						{
							hwndDeactivated = cwp.hwnd;
						}
						else
						{
							hwndActivated = cwp.hwnd;
						}

						DropDownManager.ActivationChangedEventArgs e = new DropDownManager.ActivationChangedEventArgs(ncode, 
							DropDownManager.ActivationChangeType.ActivateApp,
							hwndActivated,
							hwndDeactivated );

						
						DropDownManager.RaiseActivationChangedEvent( e );

						break;
					}
					case WM.MDIACTIVATE:
					{
						// For WM_MDIACTIVATE, lParam is the child being activated and wParam the
						// one being deactivated.
						IntPtr hwndActivated = cwp.lParam;
						IntPtr hwndDeactivated = cwp.wParam;
                        
						DropDownManager.ActivationChangedEventArgs e = new DropDownManager.ActivationChangedEventArgs(ncode, 
							DropDownManager.ActivationChangeType.MDIActivate, 
							hwndActivated,
							hwndDeactivated );

						DropDownManager.RaiseActivationChangedEvent( e );
						break;
					}
				}


				// Always passed on, so other hooks still see the message.
				return NativeWindowMethods.CallNextHookEx(this.hookHandle, ncode, wParam, lParam);
			}


		}

		public enum ActivationChangeType
		{
			Activate,
			ActivateApp,
			MDIActivate
		}

		public delegate void ActivationChangedEventHandler(object sender, ActivationChangedEventArgs e);

		/// <summary>
		/// Arguments passed to ActivationChanged Delegate
		/// </summary>
		public sealed class ActivationChangedEventArgs : EventArgs
		{
			private ActivationChangeType type;
			private int hookCode;
			private IntPtr hwndActivated;
			private IntPtr hwndDeactivated;

			public ActivationChangedEventArgs( int hookCode, ActivationChangeType type, IntPtr hwndActivated, IntPtr hwndDeactivated )
			{
				this.hookCode = hookCode;
				this.type = type;
				this.hwndActivated = hwndActivated;
				this.hwndDeactivated = hwndDeactivated;
			}


			public int HookCode
			{
				get { return this.hookCode; }
			}

			public ActivationChangeType Type
			{
				get { return this.type; }
			}

			public IntPtr HwndActivated
			{
				get { return this.hwndActivated; }
			}

			public IntPtr HwndDeactivated
			{
				get { return this.hwndDeactivated; }
			}		
			
		}
		#endregion //ActivationChangeHookManager

		#region MessageFilterProxy

		/// <summary>
		/// Registered with the application in place of the manager and holds it only through a
		/// WeakReference. The filter list then doesn't keep a closed manager alive, and once the
		/// manager is collected every message passes through.
		/// </summary>
		private class MessageFilterProxy : IDisposable, IMessageFilter
		{
			private WeakReference messageFilter;
			private bool isPriority;

			internal MessageFilterProxy( IMessageFilter messageFilter, bool isPriority )
			{
				if ( null == messageFilter )
					throw new ArgumentNullException( );

				this.messageFilter = new WeakReference( messageFilter );

				this.isPriority = isPriority;

				if ( !this.isPriority )
					Utilities.AddMessageFilter( this );
				else
					Utilities.AddPreFilterMessageFilter( this );
			}

			public void Dispose( )
			{
				if ( !this.isPriority )
					Utilities.RemoveMessageFilter( this );
				else
					Utilities.RemovePreFilterMessageFilter( this );
			}

			bool IMessageFilter.PreFilterMessage(ref Message msg)
			{
				IMessageFilter messageFilter = Utilities.GetWeakReferenceTarget( this.messageFilter ) as IMessageFilter;

				if ( null == messageFilter )
					return false;

				return messageFilter.PreFilterMessage( ref msg );
			}
		}

		#endregion // MessageFilterProxy

		/// <summary>
		/// Object passed with the AutoCloseUpHandler
		/// </summary>
		/// <remarks>
		/// <p class="body">This object is passed with the AutoCloseUpHandler so that the recipient
		/// of the event can determine :
		/// <UL>
		/// <LI>The control that was clicked</LI>
		/// <LI>Whether or not the mouse message should be eaten or passed on to the underling app.</LI>
		/// </UL></p>
		/// </remarks>
		public class AutoCloseUpInfo
		{
			private Control control;				// Control that was clicked
			private bool eatMouseMessage;			// Whether or not to eat the mouse message getting sent to the control that's under the cursor
			private bool isNonClientAreaMessage;	// Whether or not the message was sent to the non-client area 
			private MouseButtons button;			// Which mouse button was clicked

			internal AutoCloseUpInfo( Control control,
				bool isNonClientAreaMessage,  MouseButtons button )
			{
				this.control = control;
				this.isNonClientAreaMessage = isNonClientAreaMessage;
				this.button = button;
			}

			/// <summary>
			/// Control receving the mouse message
			/// </summary>
			/// <remarks>
			/// <p class="body">Indicates which contol received the mouse message.</p>
			/// </remarks>
			public Control Control
			{
				get
				{
					return control;
				}
			}
			
			/// <summary>
			/// Whether or not the message was a mouse message to the nonclient area
			/// </summary>
			/// <remarks>
			/// <p class="body">Indicates whether the message was a mouse message to the client area or the non-client area.</p>
			/// </remarks>
			public bool IsNonClientAreaMessage
			{
				get
				{
					return isNonClientAreaMessage;
				}
			}
			
			/// <summary>
			/// Whether or not to eat the message
			/// </summary>
			/// <remarks>
			/// <p class="body">Controls whether or not this message is sent to the control under the cursor.</p>
			/// </remarks>
			public bool EatMouseMessage
			{
				get
				{
					return eatMouseMessage;
				}

				set
				{
					eatMouseMessage = value;
				}
			}

			/// <summary>
			/// Which mouse button was clicked
			/// </summary>
			/// <remarks>
			/// <p class="body">Indicates which mouse button was clicked.</p>
			/// </remarks>
			public MouseButtons Button
			{
				get
				{
					return button;
				}
			}
		}
    }
}
