#region Using directives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

#endregion Using directives

// disable member hiding warning.
#pragma warning disable 108

namespace Infragistics.Win
{
	/// <summary>
	/// DrawUtility.
	/// </summary>
	public partial class DrawUtility
	{
		#region SynchronizingObject, s_ReferenceForm

		/// <summary>
		/// Returns an object with which to marshal calls to the UI thread.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static ISynchronizeInvoke SynchronizingObject
		{
			get
			{
					ISynchronizeInvoke synch = s_ReferenceForm;

					if (synch != null && synch is Control)
					{
						// Reading Handle forces the native window to be created, so the
						// synchronizing object is usable for Invoke; the local copy is then
						// discarded.
						IntPtr handle = ((System.Windows.Forms.Control)synch).Handle;
						handle = IntPtr.Zero;
					}

				return synch;
			}
		}

		static private System.Windows.Forms.Form s_ReferenceForm
		{
			get
			{
				// as soon as we touch the s_referenceFormWeakRef 
				// (either thru s_ReferenceFormWeakRefForm or to create the call to assign the value) we need to make sure
				// someone is maintaining the hard reference to the form. Otherwise, we get into this endless cycle where
				// s_ReferenceFormWeakRefForm keeps creating new forms because the weakreff doesnt keep the form alive
				//
                if (s_referenceForm == null)
                    s_referenceForm = s_ReferenceFormWeakRefForm;

				return s_referenceForm;
			}
		}

		// Lazily creates the reference form and keeps only a weak reference to it.
		//
		static private System.Windows.Forms.Form s_ReferenceFormWeakRefForm
		{
			get
			{
				// A weak reference lets the hidden form be collected when no one holds it;
				// s_ReferenceForm keeps the hard reference that stops a new form being built on
				// every access.
				if ( s_referenceFormWeakRef == null || ! s_referenceFormWeakRef.IsAlive )
				{
					System.Windows.Forms.Form form = new System.Windows.Forms.Form();
					// A non-top-level form gets a handle from CreateControl without ever being
					// shown.
					form.TopLevel = false;
					form.CreateControl();

					// Another call may have created the form in the meantime.
					//
					if ( s_referenceFormWeakRef != null && s_referenceFormWeakRef.IsAlive )
						form.Dispose();
					else
						s_referenceFormWeakRef = new System.WeakReference( form );
				}

				// Target can still be null here if the form is collected between the IsAlive check
				// and this read, so callers must handle a null form.
				return s_referenceFormWeakRef.Target as System.Windows.Forms.Form;
			}
		}

		#endregion SynchronizingObject, s_ReferenceForm

		#region Static Constructor
		static DrawUtility()
		{
			try
			{

				// Subscribe to the MS system-wide preferences-changed event notification.  We do this
				// instead of using the static SystemInformation class as a performance optimization,
				// which caches the value of the variable.  The system-wide preferences
				// would rarely change.
				//
				InitUserPreferenceChanged();

			}
			catch
			{
				// Catch exception if the caller is partially trusted.  System.Drawing will raise an exception
				// when trying to listen to OS messages using the above methods.
			}
		}
		#endregion Static Constructor

		#region Reference Graphics methods

		/// <summary>
		/// Causes Reference graphics to be cache so that DrawUtility can just reuse them
		/// instead of CreateGraphics for the reference form every time.  Note
		/// that if graphics caching is enabled the caller will eventually need to disable
		/// it by calling EndReferenceGraphicsCaching.  It's not good enough to just dispose
		/// or finalize the cached graphics object.  In other words, if you call 
		/// BeginReferenceGraphicsCaching don't forget to call EndReferenceGraphicsCaching,
		/// which is something not recommended for the GetCachedGraphics/ReleaseCachedGraphics
		/// methods.
		/// </summary>
		/// <remarks>The BeginReferenceGraphicsCaching and EndReferenceGraphicsCaching methods 
		/// are reference counted and can be called multiple times as long as they're balanced.</remarks>
		public static void BeginGraphicsCaching()
		{
			// The reference form counter is raised before the cache count so the form stays alive
			// for as long as graphics may be cached from it.
			DrawUtility.IncrementReferenceFormCounter();

			ts_cachedGraphicsRefCount++;
		}

		/// <summary>
		/// Disables Reference graphics caching.
		/// </summary>
		/// <remarks>The BeginReferenceGraphicsCaching and EndReferenceGraphicsCaching methods 
		/// are reference counted and can be called multiple times as long as they're balanced.</remarks>
		public static void EndGraphicsCaching()
		{
			// The count never drops below zero, so an extra End call does not make a later
			// Begin/End pair unbalanced.
			if (ts_cachedGraphicsRefCount > 0)
				ts_cachedGraphicsRefCount--;

			// Only release the cached graphics once the last caching scope has ended.
			// 
			if (ts_cachedGraphicsRefCount < 1 && ts_cachedGraphics != null )
			{
				try
				{
					ts_cachedGraphics.Dispose();
				}
				catch (Exception)
				{
					// The cached graphics may already have been disposed by an external source.
				}
				// Clearing the field means the next GetCachedGraphics inside a new caching scope
				// creates a fresh object instead of returning a disposed one.
				ts_cachedGraphics = null;
			}

			// This balances the increment in BeginGraphicsCaching and must run even when no
			// graphics were cached.
			DrawUtility.DecrementReferenceFormCounter();
		}


		/// <summary>
		/// Returns a cached Graphics based on the reference form. If graphics caching is
		/// enabled, this will return the cached graphics object 
		/// </summary>
		/// <param name="control"></param>
		/// <returns>An instance of Graphics created using the "reference form"</returns>
		/// <remarks>
		/// <para class="body">
		/// If you MUST retain the returned graphics object, then use the 
		/// CreateReferenceGraphics method.  However, it is not recommended as you
		/// should make very brief use of this object.  Also, you should be 
		/// aware of the other methods below:
		/// <ul>
		/// <li><see cref="BeginGraphicsCaching()"/></li>
		/// <li><see cref="EndGraphicsCaching()"/></li>
		/// <li><see cref="DrawUtility.GetCachedGraphics"/></li>
		/// <li><see cref="DrawUtility.ReleaseCachedGraphics"/></li>
		/// </ul>
		/// </para>
		/// </remarks>
		public static Graphics GetCachedGraphics(System.Windows.Forms.Control control)
		{
			
			// Every call raises the form counter, including the one that returns the cached
			// object, so each call must be matched by exactly one ReleaseCachedGraphics.
			IncrementReferenceFormCounter();

			if (ts_cachedGraphics != null )
				return ts_cachedGraphics;

			Graphics graphics = CreateReferenceGraphicsNoWarn( control );

			// A new object is cached only inside a Begin/End scope; outside one, the caller owns
			// it and ReleaseCachedGraphics disposes it.
			if ( ts_cachedGraphicsRefCount > 0 )
				ts_cachedGraphics = graphics;

			return graphics;

		}

		/// <summary>
		/// Use this method to release a graphics object returned by GetCachedGraphics. Note, that
		/// if caching is enabled, the graphics object is not really be released.
		/// </summary>
		/// <param name="g">Graphics object to release</param>
		public static void ReleaseCachedGraphics(Graphics g)
		{
			// The counter is lowered before the dispose decision so it stays balanced with
			// GetCachedGraphics whichever branch runs.
			DecrementReferenceFormCounter();

			// If graphics caching is not enabled, then ts_cachedGraphics should be null,
			// so this '&&' test will fail.  If graphics caching is enabled, then 
			// ts_cachedGraphics should not be null.  Then we just check if 'g' is
			// equal to ts_cachedGraphics.  If it's not, that means GetCachedGraphics
			// did not create 'g', so we go ahead and dispose 'g'.
			//
			if ( ts_cachedGraphicsRefCount > 0 && ts_cachedGraphics == g )
				return;

			g.Dispose();
		}

		#endregion Reference Graphics methods

		#region ScrollControl

		/// <summary>
		/// Scrolls a control with smoothing.
		/// </summary>
		/// <param name="control">Control to scroll</param>
		/// <param name="xAmount">Amount of pixel to scroll along the x-axis</param>
		/// <param name="yAmount">Amount of pixel to scroll along the y-axis</param>
		/// <param name="scrollRect">Rectangle defining the area to scroll</param>
		/// <param name="clipRect">Rectangle defining the area to update</param>
		/// <param name="updateRect">Output parameter that returns the update rectangle</param>
		/// <param name="eraseBackground">Need to erase the background after scrolling</param>
		/// <param name="invalidate">Should invalidate the scrolling rectangle</param>
		/// <param name="scrollChildren">Do you need to scroll all children controls</param>
		/// <param name="smoothScrollAmount">Amount in milliseconds to gradually scroll</param>
		/// <returns>Returns a non-zero value if successful.</returns>
		public static int ScrollControl( Control control,
			int xAmount,
			int yAmount,
			Rectangle scrollRect,
			Rectangle clipRect,
			ref Rectangle updateRect,
			bool eraseBackground,
			bool invalidate,
			bool scrollChildren,
			short smoothScrollAmount )
		{
			// Returns 0 without scrolling while the control is suspended from updating; the ref
			// updateRect is left unchanged in that case.
			if ( UltraControlBase.IsUpdatingHelper( control ) )
				return 0;

			int retVal;

			try
			{
				// Demand unmanaged code permission. Without it we fall back to invalidating.
				System.Security.Permissions.SecurityPermission perm = new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
				// Demand checks every caller up the stack for unmanaged-code permission; if any
				// lacks it, the catch below invalidates instead.
				perm.Demand();

				// Assert lets the native call below proceed without each frame in the P/Invoke
				// path being checked again.
				perm.Assert();

				NativeWindowMethods.RECT localScrollRect = NativeWindowMethods.RECT.FromRectangle( scrollRect );
				NativeWindowMethods.RECT localClipRect =  NativeWindowMethods.RECT.FromRectangle( clipRect );

				NativeWindowMethods.RECT localUpdateRect  = new NativeWindowMethods.RECT( 0, 0, 0, 0 );

				int flags = 0;

				// If the caller want to erase the background after scrolling, pass
				// the SW_ERASE flag. The regions that are newly exposed as a result
				// of the scrolling operation are not redrawn if the SW_ERASE flag
				// isn't passed.
				//
				if ( eraseBackground )
					flags |= NativeWindowMethods.SW_ERASE;

				// If the caller want to invalide the scrolling regions, pass
				// the SW_INVALIDATE flag. The region that is marked as invalid is
				// updated and redrawn, but is not erased.
				//
				if ( invalidate )
					flags |= NativeWindowMethods.SW_INVALIDATE;

				if ( scrollChildren )
					flags |= NativeWindowMethods.SW_SCROLLCHILDREN;

				// ScrollWindowEx reads the smooth-scroll duration from the high word of the flags.
				// For example, 100 ms becomes 100 << 16 = 0x00640000, OR'd with SW_SMOOTHSCROLL;
				// zero or negative values leave smoothing off.
				if ( 0 < smoothScrollAmount )
				{
					int u16 = smoothScrollAmount;

					u16 <<= 16;
					flags |= NativeWindowMethods.SW_SMOOTHSCROLL | u16;
				}

				// Reading control.Handle creates the native window if it does not exist yet.
				retVal = NativeWindowMethods.ScrollWindowExApi( control.Handle,
					xAmount,
					yAmount,
					ref	localScrollRect,
					ref	localClipRect,
					IntPtr.Zero,
					ref localUpdateRect,
					flags );

				// The native RECT is edge-based, so width and height come from right minus left
				// and bottom minus top. For example, left 10 and right 50 give a width of 40.
				updateRect = new Rectangle( localUpdateRect.left, localUpdateRect.top,
					localUpdateRect.right - localUpdateRect.left,
					localUpdateRect.bottom - localUpdateRect.top );
			}
			catch
			{
				// The ScrollWindowEx call failed, so we'll just invalidate the area to redraw everything.
				//
				scrollRect.Inflate( Math.Abs( xAmount ), Math.Abs( yAmount ) );
				// The invalidated area is the scroll rect grown by the scroll distances on every
				// side. For example, a 100x50 rect scrolled by (0, -20) becomes 100x90 after
				// shifting up 20 so it covers the exposed strip.
				control.Invalidate( scrollRect, eraseBackground );

				// Reporting a simple region tells callers that an update happened even though no
				// native scroll ran.
				retVal = NativeWindowMethods.SIMPLEREGION;
			}

			return retVal;
		}
		#endregion ScrollControl


		#region CreateReferenceGraphics

		/// <summary>
		/// Use this method to get a reference Graphics context.  NOTE: You should
		/// not rely on a reference to the returned Graphics object remaining valid
		/// for very long. Basically you should dispose it prior to any method exits.
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		/// <remarks>
		/// <para class="body">
		/// If you MUST retain a reference to this Graphics object, then use the
		/// CreateReferenceGraphics method; however, this is not recommended.
		/// In the future, the methods GetCachedGraphics and ReleaseCachedGraphics
		/// will exhibit very different behaviors; GetCachedGraphics may return
		/// a cached Graphics object, so you should be extra careful as
		/// to not retain any references to it since you will invalidate this cache
		/// resulting in performance hits. It is recommended that you take careful consideration
		/// to use the ReleaseCachedGraphics method everytime you are done with the
		/// Graphics object that was previously returned from GetCachedGraphics.  This 
		/// is because in the future GetCachedGraphics may return a cached object instead
		/// of creating a new one.</para>
		/// </remarks>
		[Obsolete("Optimization - use the new GetCachedGraphics and ReleaseCachedGraphics methods instead.", false)]
		public static Graphics CreateReferenceGraphics( System.Windows.Forms.Control control  )
		{
			return CreateReferenceGraphicsNoWarn( control );
		}

		internal static Graphics CreateReferenceGraphicsNoWarn( System.Windows.Forms.Control control )
		{
			try
			{
				// Throw an exception if we don't have window permission.
				System.Security.Permissions.UIPermission perm = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.SafeSubWindows);

				// Assert vouches for window access for the rest of this call; a SecurityException
				// raised anywhere inside drops to the bitmap fallback below.
				perm.Assert();

				// A live control's own surface is preferred, so measurements match that control's
				// device context.
				if (control != null && control.Created && control.IsHandleCreated)
					return control.CreateGraphics();

				Graphics graphics = null;

				// Use the "reference form" to get the graphics object from. If it
				// cannot be accessed we will use whatever means necessary to get a Graphics
				// object.
				//
				try
				{
					// Since we are using a weakreference behind the scenes, we will grab
					// a hard reference versus a weakreference.
					//
					System.Windows.Forms.Form f = DrawUtility.s_ReferenceForm;

					if ( null == f )
					{
						// FromHwnd with a zero handle gives a graphics object for the whole
						// desktop, used when no reference form is available.
						graphics = Graphics.FromHwnd( IntPtr.Zero );
					}
					else
					{
						graphics = f.CreateGraphics();
					}

				}
				catch( Exception )
				{
				}

				if ( null == graphics )
				{
					try
					{
						// A null control, or one with no parent form, throws here; the catch
						// swallows that and the last fallback below is tried.
						graphics = control.FindForm().CreateGraphics();
					}
					catch( Exception )
					{
					}
				}

				if (null == graphics && control != null)
				{
					graphics = control.CreateGraphics();
				}

				return graphics;
			}
			catch( SecurityException )
			{
                // The 1x1 bitmap is created once and shared, so every graphics object from this
                // path draws on the same image and is only good for measuring.
                if ( null == imageForGraphicsFallback )
					imageForGraphicsFallback = new Bitmap(1, 1);

				return Graphics.FromImage(imageForGraphicsFallback);
			}
		}

		#endregion CreateReferenceGraphics


		#region CalculateBorderWidths methods

		/// <summary>
		/// CalculateBorderWidths
		/// </summary>
		/// <param name="style"></param>
		/// <returns></returns>
		public static UIElementBorderWidths CalculateBorderWidths( UIElementBorderStyle style )
		{
			return DrawUtility.CalculateBorderWidths( style,
				System.Windows.Forms.Border3DSide.All,
				null );
		}

		/// <summary>
		/// CalculateBorderWidths
		/// </summary>
		/// <param name="style"></param>
		/// <param name="isFlatMode"></param>
		/// <returns></returns>
		public static UIElementBorderWidths CalculateBorderWidths( UIElementBorderStyle style, bool isFlatMode )
		{
			return DrawUtility.CalculateBorderWidths( style, System.Windows.Forms.Border3DSide.All, isFlatMode );
		}

		/// <summary>
		/// CalculateBorderWidths
		/// </summary>
		/// <param name="style"></param>
		/// <param name="sides"></param>
		/// <returns></returns>
		public static UIElementBorderWidths CalculateBorderWidths( UIElementBorderStyle style, System.Windows.Forms.Border3DSide sides )
		{
			return DrawUtility.CalculateBorderWidths( style, sides, null );
		}

		/// <summary>
		/// CalculateBorderWidths
		/// </summary>
		/// <param name="style"></param>
		/// <param name="sides"></param>
		/// <param name="element"></param>
		/// <returns></returns>
		public static UIElementBorderWidths CalculateBorderWidths( UIElementBorderStyle style, 
			System.Windows.Forms.Border3DSide sides,
			UIElement element )
		{
			// The style is mapped first, so in flat mode an Inset or Etched style is measured as
			// Solid (1 pixel) rather than 2.
			style = DrawUtility.AdjustBorderStyle(style, element);
			return CalculateBorderWidthsHelper(style, sides);
		}

		/// <summary>
		/// CalculateBorderWidths
		/// </summary>
		/// <param name="style"></param>
		/// <param name="sides"></param>
		/// <param name="isFlatMode"></param>
		/// <returns></returns>
		public static UIElementBorderWidths CalculateBorderWidths( UIElementBorderStyle style, 
			System.Windows.Forms.Border3DSide sides,
			bool isFlatMode )
		{
			style = DrawUtility.AdjustBorderStyle(style, isFlatMode);
			return CalculateBorderWidthsHelper(style, sides);
		}

		private static UIElementBorderWidths CalculateBorderWidthsHelper( UIElementBorderStyle style, 
			System.Windows.Forms.Border3DSide sides )
		{
			UIElementBorderWidths widths = new UIElementBorderWidths();

			int thickness = 0;
			int otherThickness = 0;

			// Styles not listed here, such as None, leave both thicknesses at 0, so the border
			// takes no space.
			switch ( style )
			{
				case UIElementBorderStyle.Dotted:
				case UIElementBorderStyle.Dashed:
				case UIElementBorderStyle.Solid:
				case UIElementBorderStyle.TwoColor:
					thickness = 1;
					otherThickness = 1;
					break;
				case UIElementBorderStyle.Inset:
				case UIElementBorderStyle.Raised:
				case UIElementBorderStyle.Etched:
				case UIElementBorderStyle.Rounded4Thick:
					thickness = 2;
					otherThickness = 2;
					break;
				case UIElementBorderStyle.InsetSoft:
					thickness = 1;
					otherThickness = 1;
					break;
				case UIElementBorderStyle.RaisedSoft:
					thickness = 1;
					otherThickness = 1;
					break;
				case UIElementBorderStyle.Rounded1:
				case UIElementBorderStyle.Rounded3:
				case UIElementBorderStyle.WindowsVista:
					thickness = 2;
					otherThickness = 2;
					break;
				case UIElementBorderStyle.Rounded1Etched:
				case UIElementBorderStyle.Rounded4:
					thickness = 3;
					otherThickness = 3;
					break;
			}

			// Left and Top use thickness and Right and Bottom use otherThickness. They are the
			// same for every style now, but each pair must keep using its own variable. A side not
			// in sides is always 0.
			if ( ( Border3DSide.Left & sides ) != 0 )
				widths.Left = thickness;
			else
				widths.Left = 0;

			if ( ( Border3DSide.Top & sides ) != 0 )
				widths.Top = thickness;
			else
				widths.Top = 0;

			if ( ( Border3DSide.Right & sides ) != 0 )
				widths.Right = otherThickness;
			else
				widths.Right = 0;

			if ( ( Border3DSide.Bottom & sides ) != 0 )
				widths.Bottom = otherThickness;
			else
				widths.Bottom = 0;

			return widths;
		}


		/// <summary>
		/// Calculates border widths given a button style and state.
		/// </summary>
		/// <param name="buttonStyle"></param>
		/// <param name="buttonState"></param>
		/// <returns></returns>
		public static UIElementBorderWidths CalculateButtonBorderWidths( UIElementButtonStyle buttonStyle,
			UIElementButtonState buttonState )
		{
			return DrawUtility.CalculateButtonBorderWidths( buttonStyle, buttonState, System.Windows.Forms.Border3DSide.All, null, false );
		}

		/// <summary>
		/// Calculates border widths given a button style and state.
		/// </summary>
		/// <param name="buttonStyle"></param>
		/// <param name="buttonState"></param>
		/// <param name="sides"></param>
		/// <param name="element"></param>
		/// <param name="smallestInsideRect"></param>
		/// <returns></returns>
		public static UIElementBorderWidths CalculateButtonBorderWidths( UIElementButtonStyle buttonStyle,
			UIElementButtonState buttonState,
			System.Windows.Forms.Border3DSide sides,
			UIElement element,
			bool smallestInsideRect )
		{
			// Flat mode or printing can map the style to another one before the widths are worked
			// out.
			buttonStyle = DrawUtility.AdjustedButtonStyle(buttonStyle, element);

			UIElementBorderWidths widths = new UIElementBorderWidths();

			int thickness = 0;
			int otherThickness = 0;

			// Treat an inactive button as being in its normal state.
			bool disabled = (buttonState & UIElementButtonState.Inactive) == UIElementButtonState.Inactive;
			// Clearing every flag also drops MouseDown and MouseOver, so a disabled button is
			// measured as normal even while pressed or hovered.
			if (disabled)
				buttonState = default(UIElementButtonState);

			bool isDown = (buttonState & UIElementButtonState.MouseDown) == UIElementButtonState.MouseDown;
			bool isHot = (buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver;

			switch( buttonStyle )
			{
				case UIElementButtonStyle.Button3D:
				case UIElementButtonStyle.Button3DXP:
				{
					// smallestInsideRect asks for the widest border a style can have in any state,
					// so the inner rect fits all states; for 3D buttons that is 2.
					if ( smallestInsideRect )
					{
						thickness = 2; 
						otherThickness = 2; 
					}
					else
					{
						// A 3D button that is pressed while the mouse is over it draws a 1-pixel
						// border, freeing space for the content to shift.
						if ( isDown && isHot )
						{
							thickness = 1;
							otherThickness = 1;
						}
						else
						{
							thickness = 2; 
							otherThickness = 2; 
						}
					}
					break;
				}
				case UIElementButtonStyle.FlatBorderless:
				{
					thickness = 1;
					otherThickness = 1;
					break;
				}
				case UIElementButtonStyle.Flat:
					{
						thickness = 1;
						otherThickness = 1;
						break;
					}
				case UIElementButtonStyle.FlatBorderless3D:
					{
						// These styles show a border only while pressed, hot, or when the largest
						// size is asked for; otherwise it is 0.
						if ( smallestInsideRect || isDown || isHot )
						{
							thickness = 1;
							otherThickness = 1;
						}
						break;
					}
				case UIElementButtonStyle.Borderless:
					{
						thickness = 1;
						otherThickness = 1;
						break;
					}
				case UIElementButtonStyle.Borderless3D:
				{
					if ( smallestInsideRect || isDown || isHot )
					{
						thickness = 1;
						otherThickness = 1;
					}
					break;
				}
				case UIElementButtonStyle.ThemedHotTracked:
				{
					if ( smallestInsideRect )
					{
						thickness = 2;
						otherThickness = 2;
					}
					else if ( isDown && isHot )
					{
						thickness = 1;
						otherThickness = 1;
					}
					else if ( isDown || isHot )
					{
						thickness = 2;
						otherThickness = 2;
					}
					else
					{
						thickness = 1;
						otherThickness = 1;
					}
					break;
				}
				case UIElementButtonStyle.ThemedHotTrackedBorderless:
				{
					// Unlike ThemedHotTracked, the idle state has no border, so the widths fall
					// through as 0.
					if ( smallestInsideRect )
					{
						thickness = 2;
						otherThickness = 2;
					}
					else if ( isDown && isHot )
					{
						thickness = 1;
						otherThickness = 1;
					}
					else if ( isDown || isHot )
					{
						thickness = 2;
						otherThickness = 2;
					}
					break;
				}
				case UIElementButtonStyle.ButtonSoftOutline:
					{
						if ( smallestInsideRect || isDown || isHot )
						{
							thickness = 2;
							otherThickness = 2;
						}
						else
						{
							thickness = 1;
							otherThickness = 1;
						}
						break;
					}
				case UIElementButtonStyle.ButtonSoft:
				case UIElementButtonStyle.ButtonSoftRaised:
				case UIElementButtonStyle.ButtonSoftInset:
				case UIElementButtonStyle.ButtonSoftEtched:
				case UIElementButtonStyle.ButtonSoftRounded:
				case UIElementButtonStyle.ButtonSoftFlat:
					{
						if ( smallestInsideRect || isDown || isHot )
						{
							thickness = 2;
							otherThickness = 2;
						}
						break;
					}
				case UIElementButtonStyle.ComboBox:
					{
						thickness = 2;
						otherThickness = 2;
						break;
					}
				case UIElementButtonStyle.ButtonSoftThick:
					{
						if ( smallestInsideRect || isDown || isHot )
						{
							thickness = 3;
							otherThickness = 3;
						}
						break;
					}
				case UIElementButtonStyle.DefaultSoftAlways:
				case UIElementButtonStyle.NotSoftWithSoftAlways:
				case UIElementButtonStyle.NotSoftWithSoft:
					{
						// Every branch gives 0 for these styles, so the condition makes no
						// difference to the result.
						if ( smallestInsideRect || isDown || isHot )
						{
							thickness = 0;
							otherThickness = 0;
						}
						break;
					}
				case UIElementButtonStyle.FlatBorderless3DAlways:
				case UIElementButtonStyle.BorderlessAlways:
				case UIElementButtonStyle.FlatBorderlessAlways:
					{
						if ( smallestInsideRect || isDown || isHot )
						{
							thickness = 1;
							otherThickness = 1;
						}
						break;
					}
				case UIElementButtonStyle.DefaultSoft:
					{
						if ( smallestInsideRect || isDown || isHot )
						{
							thickness = 0;
							otherThickness = 0;
						}
						break;
					}
				case UIElementButtonStyle.OutlineAlways:
					{
						thickness = 1;
						otherThickness = 1;
						break;
					}
			}

			if ( ( Border3DSide.Left & sides ) != 0 )
				widths.Left = thickness;
			else
				widths.Left = 0;

			if ( ( Border3DSide.Top & sides ) != 0 )
				widths.Top = thickness;
			else
				widths.Top = 0;

			if ( ( Border3DSide.Right & sides ) != 0 )
				widths.Right = otherThickness;
			else
				widths.Right = 0;

			if ( ( Border3DSide.Bottom & sides ) != 0 )
				widths.Bottom = otherThickness;
			else
				widths.Bottom = 0;

			return widths;
		}

		/// <summary>
		/// Returns the smallest client rect for a button with the specified style.
		/// </summary>
		/// <param name="buttonStyle"></param>
		/// <param name="rect"></param>
		/// <param name="element"></param>
		/// <returns></returns>
		public static Rectangle CalculateSmallestButtonClientRect( UIElementButtonStyle buttonStyle, 
			Rectangle rect,
			UIElement element )
		{
			// With no element there are no border sides or flat-mode info, so the rect is returned
			// unchanged.
			if ( null == element )
				return rect;

			// A default state with smallestInsideRect true gives the largest border over all
			// states, so the returned rect is the smallest content area.
			UIElementBorderWidths widths = DrawUtility.CalculateButtonBorderWidths( buttonStyle,
				default(UIElementButtonState),
				element.BorderSides,
				element,
				true );

			// When opposite sides match, a single Inflate with negatives shrinks the rect evenly.
			// For example, 2-pixel borders turn 20x10 at (0,0) into 16x6 at (2,2).
			if ( widths.Left == widths.Right && widths.Top == widths.Bottom )
				rect.Inflate( -widths.Left, -widths.Top );
			else
			{
				if ( widths.Left > 0 )
				{
					// A left border moves X right and narrows the width by the same amount, so the
					// right edge stays where it was.
					rect.Width -= widths.Left;
					rect.X += widths.Left;
				}

				if ( widths.Top > 0 )
				{
					rect.Height -= widths.Top;
					rect.Y += widths.Top;
				}

				if ( widths.Right > 0 )
					rect.Width -= widths.Right;

				if ( widths.Bottom > 0 )
					rect.Height -= widths.Bottom;
			}

			return rect;
		}

		#endregion CalculateBorderWidths methods


		#region DrawBorders???

		#region DrawBordersHelper

		private static void DrawBordersHelper( Graphics gr,
			System.Windows.Forms.Border3DSide sides,
			Pen leftTopPen,
			Pen rightBottomPen,
			RectangleF rect,
            RectangleF invalidRect,
			bool isDashedPen )
		{
			// Calculate the rect for drawing by subtracting 1 pixel from the width and
			// height of the rect to compensate for the penwidth.
			RectangleF drawRect = rect;
			// A 1-pixel pen drawn on Right or Bottom lands just outside the rect, so the draw rect
			// is shrunk by one. For example, a 10-wide rect puts its right line at x = 9.
			drawRect.Width -= 1;
			drawRect.Height -= 1;

			// Lines are only drawn along the part of drawRect that intersects invalidRect.
			RectangleF intersectRect = RectangleF.Intersect( drawRect, invalidRect );

			// A side is drawn only when the invalid area reaches that edge, so a partial repaint
			// does not draw edges that lie outside it.
			if ( ( sides & Border3DSide.Left ) != 0 &&
				invalidRect.Left <= drawRect.Left )
			{
				if ( isDashedPen )
				{
					int xOffset = 0;

					// When using the dashedPen, for some reason we were experiencing drawing
					// problem where the ui elements like the BorderedUIElementAreas which draw
					// only the parts of the border interesecting with the element's rect were
					// seeing the bottom part of their vertical left border dashes
					// get drawn as solid lines. I added the offest to compensate for this and
					// make sure that the dash pattern eminates from corner vs. originating
					// differently from the lower half of the vertical border lines and the 
					// upper half.
					//
					if ( 0 != (int) intersectRect.Y % 2 )
						xOffset += 1;

					gr.DrawLine(leftTopPen, drawRect.Left, intersectRect.Top + xOffset, drawRect.Left, intersectRect.Bottom);
				}
				else
					gr.DrawLine(leftTopPen, drawRect.Left, drawRect.Bottom, drawRect.Left, drawRect.Top);
			} 

			if ( ( sides & Border3DSide.Top ) != 0 &&
				invalidRect.Top <= drawRect.Top )
			{
				int xOffset = 0;

				if ( isDashedPen && 0 != (int) intersectRect.Left % 2 )
					xOffset += 1;

				// The top and bottom lines span only the intersected width, so a partial repaint
				// redraws just that stretch.
				gr.DrawLine(leftTopPen, intersectRect.Left + xOffset, drawRect.Top, intersectRect.Right, drawRect.Top);
			}

			// The minus 1 leaves a pixel of slack, since invalid rects often end one pixel short
			// of the shrunk right edge.
			if ( ( sides & Border3DSide.Right ) != 0 && 
				invalidRect.Right >= drawRect.Right - 1 )
			{
				int xOffset = 0;

				if ( isDashedPen && 0 != (int) intersectRect.Y % 2 )
					xOffset += 1;

				gr.DrawLine(rightBottomPen, drawRect.Right, intersectRect.Top + xOffset, drawRect.Right, intersectRect.Bottom);
			}

			if ( ( sides & Border3DSide.Bottom ) != 0 &&
				invalidRect.Bottom >= drawRect.Bottom - 1 )
			{
				int xOffset = 0;

				if ( isDashedPen && 0 != (int) intersectRect.Left % 2 )
					xOffset += 1;

				gr.DrawLine(rightBottomPen, intersectRect.Left + xOffset, drawRect.Bottom, intersectRect.Right, drawRect.Bottom);
			}
		}

		#endregion DrawBordersHelper

		#region DrawRoundedBorderHelper

		private static void DrawRoundedBorderHelper( IDrawCache drawCache,
			Graphics gr,
			System.Windows.Forms.Border3DSide sides,
			Corners roundedCorners,
			Pen pen,
			DrawCache.PenType penType,
			RectangleF rect, 
			RectangleF invalidRect,
			int radius )
		{
			// A negative radius is treated as square corners.
			if ( radius < 0 )
				radius = 0;

			// Adjust the radius so it doesn't exceed half the width or height. We need
			// to do this so the border is drawn correctly.
			//
			float halfWidth = rect.Width / 2;
			float halfHeight = rect.Height / 2;
			float halfSmallerDimension = Math.Min( halfWidth, halfHeight );
			float adjRadius = radius;
			// The radius is capped at half the shorter side so opposite arcs never overlap. For
			// example, radius 8 on a 10x30 rect becomes 5.
			if ( radius > halfSmallerDimension )
				adjRadius = halfSmallerDimension;

			RectangleF drawRect = rect;

			// If it is a thick border, then inset by 1 to compensate for the fact that
			// we are using a 2 pixel width pen to draw the border.
			// 
			if ( DrawCache.PenType.Thick == penType )
				drawRect = RectangleF.FromLTRB( rect.Left + 1, rect.Top + 1, rect.Right, rect.Bottom );

			drawRect.Width -= 1;
			drawRect.Height -= 1;

			bool drawLeft = invalidRect.Left <= drawRect.Left && 0 != ( Border3DSide.Left & sides ); 
			bool drawTop = invalidRect.Top <= drawRect.Top && 0 != ( Border3DSide.Top & sides ); 
			bool drawRight = invalidRect.Right >= drawRect.Right - 1 && 0 != ( Border3DSide.Right & sides );
			bool drawBottom = invalidRect.Bottom >= drawRect.Bottom - 1 && 0 != ( Border3DSide.Bottom & sides );

			// Draw the lines, adjusted by the radius.
			//
			if ( drawLeft ) gr.DrawLine(pen, drawRect.Left, drawRect.Bottom - adjRadius, drawRect.Left, drawRect.Top + adjRadius);
			if ( drawTop ) gr.DrawLine(pen, drawRect.Left + adjRadius, drawRect.Top, drawRect.Right - adjRadius, drawRect.Top);
			if ( drawRight ) gr.DrawLine(pen, drawRect.Right, drawRect.Top + adjRadius, drawRect.Right, drawRect.Bottom - adjRadius);
			if ( drawBottom ) gr.DrawLine(pen, drawRect.Left + adjRadius, drawRect.Bottom, drawRect.Right - adjRadius, drawRect.Bottom);

			// Draw the corners, either rounded or square.
			
			if ( ! ( adjRadius <= 0 ) )
			{
				// DrawArc takes the bounding box of the full ellipse, which is twice the radius
				// across.
				float radiusMultiplyBy2 = 2 * adjRadius;

				SmoothingMode currentSmoothingMode = gr.SmoothingMode;
				// Arcs are anti-aliased. The caller's smoothing mode is saved and restored when
				// the method ends.
				gr.SmoothingMode = SmoothingMode.AntiAlias;

				// We need to deflate the the area a little if we are using a pen that's
				// 2 pixels wide. Otherwise it won't end up drawing in the area that's in the drawRect.
				int widthDeflatedBy = DrawCache.PenType.Thick == penType ? 1 : 0;

				if ( drawLeft && drawTop && 0 != ( Corners.TopLeft & roundedCorners ) )
					gr.DrawArc( pen, drawRect.Left, drawRect.Top, radiusMultiplyBy2 - widthDeflatedBy, radiusMultiplyBy2 - widthDeflatedBy, 180, 90 );
				else 
				{
					// For thick pens, square corner segments are drawn without anti-aliasing, so
					// their 2-pixel edges stay crisp; anti-aliasing is turned back on afterwards.
					if ( widthDeflatedBy > 0 )
						gr.SmoothingMode = currentSmoothingMode;
					if ( drawLeft )
						gr.DrawLine( pen, new PointF( drawRect.Left, drawRect.Top ), new PointF( drawRect.Left, drawRect.Top + adjRadius ));
					if ( drawTop )
						gr.DrawLine( pen, new PointF( drawRect.Left - widthDeflatedBy, drawRect.Top ), new PointF( drawRect.Left + adjRadius, drawRect.Top ));
					if ( widthDeflatedBy > 0 )
						gr.SmoothingMode = SmoothingMode.AntiAlias;
				}

				if ( drawBottom && drawRight && 0 != ( Corners.BottomRight & roundedCorners ) )
					gr.DrawArc( pen, 
						drawRect.Right - radiusMultiplyBy2 - widthDeflatedBy, 
						drawRect.Bottom - radiusMultiplyBy2 - widthDeflatedBy, 
						radiusMultiplyBy2, radiusMultiplyBy2, 0, 90 );
				else 
				{
					if ( widthDeflatedBy > 0 )
						gr.SmoothingMode = currentSmoothingMode;
					if ( drawRight )
						gr.DrawLine( pen, new PointF( drawRect.Right, drawRect.Bottom - adjRadius ), new PointF( drawRect.Right, drawRect.Bottom + widthDeflatedBy ));
					if ( drawBottom )
						gr.DrawLine( pen, new PointF( drawRect.Right - adjRadius, drawRect.Bottom ), new PointF( drawRect.Right + widthDeflatedBy, drawRect.Bottom ));
					if ( widthDeflatedBy > 0 )
						gr.SmoothingMode = SmoothingMode.AntiAlias;
				}

				if ( drawTop && drawRight && 0 != ( Corners.TopRight & roundedCorners ) )
					gr.DrawArc( pen, 
						drawRect.Right - radiusMultiplyBy2 - widthDeflatedBy, 
						drawRect.Top, 
						radiusMultiplyBy2, radiusMultiplyBy2, 270, 90 );
				else 
				{
					if ( widthDeflatedBy > 0 )
						gr.SmoothingMode = currentSmoothingMode;
					if ( drawRight )
						gr.DrawLine( pen, new PointF( drawRect.Right, drawRect.Top ), new PointF( drawRect.Right, drawRect.Top + adjRadius ));
					if ( drawTop )
						gr.DrawLine( pen, new PointF( drawRect.Right - adjRadius, drawRect.Top ), new PointF( drawRect.Right + widthDeflatedBy, drawRect.Top ));
					if ( widthDeflatedBy > 0 )
						gr.SmoothingMode = SmoothingMode.AntiAlias;
				}

				if ( drawBottom && drawLeft && 0 != ( Corners.BottomLeft & roundedCorners ) )
					gr.DrawArc( pen, 
						drawRect.Left, 
						drawRect.Bottom - radiusMultiplyBy2 - widthDeflatedBy, 
						radiusMultiplyBy2, radiusMultiplyBy2, 90, 90 );
				else
				{
					if ( widthDeflatedBy > 0 )
						gr.SmoothingMode = currentSmoothingMode;
					if ( drawLeft )
						gr.DrawLine( pen, new PointF( drawRect.Left, drawRect.Bottom - adjRadius ), new PointF( drawRect.Left, drawRect.Bottom + widthDeflatedBy ));
					if ( drawBottom )
						gr.DrawLine( pen, new PointF( drawRect.Left - widthDeflatedBy, drawRect.Bottom ), new PointF( drawRect.Left + adjRadius, drawRect.Bottom ));
				}
				
				// The final corner branch does not turn anti-aliasing back on, so restoring here
				// is what leaves the caller's mode in place.
				gr.SmoothingMode = currentSmoothingMode;
			}
		}

		#endregion DrawRoundedBorderHelper
		#region DrawRounded1Border

		private static void DrawRounded1Border( Graphics gr,
			Border3DSide sides,
			Pen pen,
			RectangleF rect, 
			RectangleF invalidRect,
			Corners roundedCorners,
			bool insetCorners )
		{
			// Calculate the drawRect for drawing by subtracting 1 pixel.
			//
			RectangleF drawRect = rect;
			drawRect.Width -= 1;
			drawRect.Height -= 1;

			bool drawLeft = invalidRect.Left <= drawRect.Left && 0 != ( Border3DSide.Left & sides ); 
			bool drawTop = invalidRect.Top <= drawRect.Top && 0 != ( Border3DSide.Top & sides ); 
			bool drawRight = invalidRect.Right >= drawRect.Right - 1 && 0 != ( Border3DSide.Right & sides );
			bool drawBottom = invalidRect.Bottom >= drawRect.Bottom - 1 && 0 != ( Border3DSide.Bottom & sides );
				
			// Calculate how much to offset each side by.
			//
			float topLeftX = 0 != (roundedCorners & Corners.TopLeft) ? 1 : 0;
			float topRightX = 0 != (roundedCorners & Corners.TopRight) ? 1 : 0;
			float bottomLeftX = 0 != (roundedCorners & Corners.BottomLeft) ? 1 : 0;
			float bottomRightX = 0 != (roundedCorners & Corners.BottomRight) ? 1 : 0;
			// With insetCorners set, vertical lines are shortened one more pixel and the corner is
			// drawn as a short step one row in.
			int insetCornersX = insetCorners ? 1 : 0;

			// Draw the lines.
			//
			if ( drawLeft ) gr.DrawLine( pen, drawRect.Left, drawRect.Bottom - bottomLeftX - insetCornersX, drawRect.Left, drawRect.Top + topLeftX + insetCornersX );
			if ( drawTop ) gr.DrawLine( pen, drawRect.Left + topLeftX, drawRect.Top, drawRect.Right - topRightX, drawRect.Top );
			if ( drawRight ) gr.DrawLine( pen, drawRect.Right, drawRect.Top + topRightX + insetCornersX, drawRect.Right, drawRect.Bottom - bottomRightX - insetCornersX );
			if ( drawBottom ) gr.DrawLine( pen, drawRect.Left + bottomLeftX, drawRect.Bottom , drawRect.Right - bottomRightX, drawRect.Bottom );

			if ( insetCorners )
			{
				// Inset the various corners.
				//
				if ( 0 != ( roundedCorners & Corners.TopLeft ) && ( drawLeft || drawTop ) )
					gr.DrawLine( pen, drawRect.Left, drawRect.Top + 1, drawRect.Left + 1, drawRect.Top + 1 );
				if ( 0 != ( roundedCorners & Corners.TopRight ) && ( drawRight || drawTop ) )
					gr.DrawLine( pen, drawRect.Right, drawRect.Top + 1, drawRect.Right - 1, drawRect.Top + 1 );
				if ( 0 != ( roundedCorners & Corners.BottomRight ) && ( drawRight || drawBottom ) )
					gr.DrawLine( pen, drawRect.Right, drawRect.Bottom - 1, drawRect.Right - 1, drawRect.Bottom - 1 );
				if ( 0 != ( roundedCorners & Corners.BottomLeft ) && ( drawLeft || drawBottom ) )
					gr.DrawLine( pen, drawRect.Left, drawRect.Bottom - 1, drawRect.Left + 1, drawRect.Bottom - 1 );
			}
		}

		#endregion DrawRounded1Border

		#region DrawRoundedSmallEtchedBorder

		private static void DrawRoundedSmallEtchedBorder( Graphics gr, 
			System.Windows.Forms.Border3DSide sides, 
			Color upperColor,
			Color lowerColor,
			RectangleF rect, 
			RectangleF invalidRect )
		{
			// Draw 2 pixel wide borders. First outset the borders by a pixel so the borders
			// are drawn by insetting the border-drawing area.
			//
			RectangleF drawRect = rect;
			// The white highlight is the same rounded shape moved one pixel down and right, so it
			// shows as an etch beneath and beside the coloured border.
			drawRect.Width -= 1;
			drawRect.Height -= 1;
			drawRect.Offset( 1f, 1f );
			// A translucent white (alpha 121) lets the background show through the highlight.
			using ( Pen upperPen = new Pen( Color.FromArgb( 121, 255, 255, 255 ) ) )
				DrawRounded1Border( gr, sides, upperPen, drawRect, invalidRect, Corners.All, true );

			drawRect.Offset( -1f, -1f );
			// The gradient rect is inflated by one so the brush fully covers the outermost line
			// pixels and does not wrap colour at the edges.
			using ( LinearGradientBrush lgb = new LinearGradientBrush( RectangleF.Inflate( drawRect, 1f, 1f ), upperColor, lowerColor, LinearGradientMode.Vertical ) )
			{
				using ( Pen p = new Pen( lgb ) )
					DrawRounded1Border( gr, sides, p, drawRect, invalidRect, Corners.All, true );
			}
		}

		#endregion DrawRoundedSmallEtchedBorder

		#region DrawMultiColorBorder

		private static void DrawMultiColorBorder( Graphics gr,
			Color topColor, Color leftColor, Color rightColor, Color bottomColor,
			RectangleF rect, RectangleF invalidRect )
		{
			// Empty colours leave their pen null, and the overload below then skips that side.
			Pen topPen = null;
			Pen leftPen = null;
			Pen rightPen = null;
			Pen bottomPen = null;

			try
			{
				if ( ! topColor.IsEmpty )
					topPen = new Pen( topColor );

				if ( ! leftColor.IsEmpty )
					leftPen = new Pen( leftColor );

				if ( ! rightColor.IsEmpty )
					rightPen = new Pen( rightColor );

				if ( ! bottomColor.IsEmpty )
					bottomPen = new Pen( bottomColor );
				
				// The finally block disposes only pens created here, including when drawing
				// throws.
				DrawMultiColorBorder( gr, topPen, leftPen, rightPen, bottomPen, rect, invalidRect );
			}
			finally
			{
				if ( null != topPen ) topPen.Dispose( );
				if ( null != leftPen ) leftPen.Dispose( );
				if ( null != rightPen ) rightPen.Dispose( );
				if ( null != bottomPen ) bottomPen.Dispose( );
			}
		}

		private static void DrawMultiColorBorder( Graphics gr,
			Pen topPen, Pen leftPen, Pen rightPen, Pen bottomPen,
			RectangleF rect, RectangleF invalidRect )
		{
			RectangleF drawRect = rect;
			drawRect.Width -= 1;
			// Unlike the other helpers, invalidRect is not used here, so every side with a pen is
			// drawn in full.
			drawRect.Height -= 1;
			
			if ( null != leftPen )
				gr.DrawLine( leftPen, drawRect.Location, new PointF( drawRect.Left, drawRect.Bottom ) );

			if ( null != rightPen )
				gr.DrawLine( rightPen, 
					new PointF( drawRect.Right, drawRect.Top ), 
					new PointF( drawRect.Right, drawRect.Bottom ) );

			if ( null != bottomPen )
				gr.DrawLine( bottomPen, 
					new PointF( drawRect.Left, drawRect.Bottom ),
					new PointF( drawRect.Right, drawRect.Bottom ) );

			// Top is drawn last so its colour wins on the shared corner pixels.
			if ( null != topPen )
				gr.DrawLine( topPen, drawRect.Location, new PointF( drawRect.Right, drawRect.Top ) );
		}

		#endregion DrawMultiColorBorder

		#endregion DrawBorders???


		#region Helpers

		// Since flat mode has no 3D or etched borders, we need to use this method to
		// adjust the border style.
		// 
		public static UIElementBorderStyle AdjustBorderStyle( UIElementBorderStyle borderStyle, UIElement element )
		{
			// Solid needs no mapping; other styles are passed through only when the element
			// belongs to a control.
			if ( UIElementBorderStyle.Solid != borderStyle && null != element )
			{
				ControlUIElementBase controlUIE = element.ControlElement;
				if ( null != controlUIE )
					return DrawUtility.AdjustBorderStyle( borderStyle,
                        controlUIE.IsPrint ? true : controlUIE.UltraControl.IsFlatMode);
			}

			return borderStyle;
		}

		// Since flat mode has no 3D or etched borders, we need to use this method to
		// adjust the border style.
		// 
		public static UIElementBorderStyle AdjustBorderStyle( UIElementBorderStyle borderStyle, bool flat )
		{
			if ( flat )
			{
				// 3D and etched styles become their flat form; every other style, including the
				// other rounded ones, stays as given.
				switch ( borderStyle )
				{
					case UIElementBorderStyle.Inset:
					case UIElementBorderStyle.Raised:
					case UIElementBorderStyle.InsetSoft:
					case UIElementBorderStyle.RaisedSoft:
					case UIElementBorderStyle.Etched:
						return UIElementBorderStyle.Solid;

					case UIElementBorderStyle.Rounded1Etched:
						return UIElementBorderStyle.Rounded1;
				}
			}

			return borderStyle;
		}

		// Maps the button style to the one used when the control is in flat mode
		// or is being printed.
		// 
		public static UIElementButtonStyle AdjustedButtonStyle( UIElementButtonStyle buttonStyle, UIElement element )
		{
			if ( null != element )
			{
				ControlUIElementBase controlUIE = element.ControlElement;
				if ( null != controlUIE )
					return AdjustedButtonStyle( buttonStyle, controlUIE.IsPrint ? true : controlUIE.UltraControl.IsFlatMode );
			}

			return buttonStyle;
		}

		/// <summary>
		/// The style a button has in flat mode (or when printed): the raised and soft styles draw flat,
		/// the borderless 3D styles borderless.
		/// </summary>
		public static UIElementButtonStyle AdjustedButtonStyle( UIElementButtonStyle buttonStyle, bool isFlatMode )
		{
			if ( !isFlatMode )
				return buttonStyle;

			switch ( buttonStyle )
			{
				case UIElementButtonStyle.Button:
				case UIElementButtonStyle.Button3D:
				case UIElementButtonStyle.Button3DOldStyle:
				case UIElementButtonStyle.ButtonSoft:
				case UIElementButtonStyle.ButtonSoftExtended:
				case UIElementButtonStyle.ButtonSoftEtched:
				case UIElementButtonStyle.ButtonSoftInset:
				case UIElementButtonStyle.ButtonSoftOutline:
				case UIElementButtonStyle.ButtonSoftRaised:
				case UIElementButtonStyle.ButtonSoftRounded:
				case UIElementButtonStyle.ButtonSoftThick:
				case UIElementButtonStyle.ThreeD:
					return UIElementButtonStyle.Flat;
				case UIElementButtonStyle.FlatBorderless3D:
					return UIElementButtonStyle.FlatBorderless;
				case UIElementButtonStyle.FlatBorderless3DAlways:
					return UIElementButtonStyle.FlatBorderlessAlways;
				case UIElementButtonStyle.Borderless3D:
					return UIElementButtonStyle.Borderless;
				case UIElementButtonStyle.PopupSoft:
					return UIElementButtonStyle.Popup;
				case UIElementButtonStyle.PopupSoftBorderless:
					return UIElementButtonStyle.PopupBorderless;
				default:
					return buttonStyle;
			}
		}

		#endregion Helpers
	}
}
