/*
 * Draws and measures the parts of one themed control class, choosing a path on every call. When
 * XPThemes.UseVisualStyleRenderer is true, the nested ThemeItemBaseManagedFallback builds a
 * VisualStyleRenderer from the class name, part and state. Otherwise the native theme functions
 * run against a device context taken from UIElementDrawParams.NativeDC or from the Graphics.
 * Native calls use one of two handles: one opened for the drawing control and closed by the same
 * method in its finally block, or the one cached in hTheme, opened with no window and kept until
 * ResetThemeHandle. Rectangles are turned from world into device coordinates before native calls,
 * and most failures come back as false or an empty Rectangle, Size or Color rather than as
 * exceptions.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace Infragistics.Win
{
	/// <summary>
	/// Base class for object that represents themable items.
	/// </summary>
	public class ThemeItemBase
	{
		#region Private Vars

		// Class name that identifies the type of themed control
		private readonly string className;
		// Handle to the theme opened for the selected control and class name
		private IntPtr hTheme = IntPtr.Zero;

		#endregion Private Vars

		#region ThemeItemBase Constructor (Private)

		/// <summary>
		/// The class list string is stored unchanged. It is the only input that selects which theme
		/// data the native open calls and the managed VisualStyleElement lookups use, so every
		/// later call depends on it.
		/// </summary>
		internal ThemeItemBase(string classList)
		{
			this.className = classList;
		}

		#endregion ThemeItemBase Constructor (Private)

		#region ResetThemeHandle

		/// <summary>
		/// Closes the cached handle that ThemeHandle opened, if there is one. Handles opened for a
		/// single control are closed by the methods that opened them and are never stored here.
		/// With no cached handle the method returns at once, and ThemeHandleReset is not called.
		/// </summary>
		internal void ResetThemeHandle()
		{
			if ( this.hTheme == IntPtr.Zero )
				return;

			try
			{
				System.Security.Permissions.SecurityPermission securityPermission = 
					new System.Security.Permissions.SecurityPermission(
					System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode );
				// The assert covers the native close call below. Any exception from the assert or
				// the close is swallowed, so the field is still cleared afterwards.
				securityPermission.Assert();

				Win.XPThemes.NativeWindowMethods.CloseThemeData( hTheme );
			}
			catch { }

			// Clearing the field before the hook runs means the next read of ThemeHandle opens a
			// fresh handle, even if the close above failed.
			hTheme = IntPtr.Zero;
			ThemeHandleReset( );
		}

		#endregion // ResetThemeHandle

		#region ThemeHandle (Private)

		/// <summary>
		/// Lazily opens and caches the class's theme data with a zero window handle. This handle is
		/// shared by all callers that have no control, and its owner is this object, not the
		/// caller. Callers must never close it.
		/// </summary>
		private IntPtr ThemeHandle
		{
			get
			{
				// Unsupported themes and managed-renderer mode both yield IntPtr.Zero, and in
				// those cases the cached field is neither read nor opened.
				if( ! XPThemes.ThemesSupported )
					return IntPtr.Zero;

				if ( XPThemes.UseVisualStyleRenderer == true )
					return IntPtr.Zero;

				// If we haven't already gotten the theme handle, get it now.
				if( hTheme == IntPtr.Zero )	
				{
					// If OpenThemeData throws or returns zero, hTheme stays zero, so the open is
					// tried again on the next access instead of the failure being cached.
					try 
					{
						hTheme = Win.XPThemes.NativeWindowMethods.OpenThemeData( IntPtr.Zero, this.className );

					} 
					catch { }
				}

				return hTheme;
			}
		}


		/// <summary>
		/// Gets theme handle from the specified UIElementDrawParams.
		/// </summary>
		/// <param name="drawParams">Draw parameters whose control is used to open the theme.</param>
		/// <param name="hTheme">Receives the theme handle.</param>
		/// <returns>True if the handle was opened for the control and has to be closed by the caller.</returns>
		private bool GetThemeHandle( ref UIElementDrawParams drawParams, out IntPtr hTheme )
		{
			// In native mode the handle is opened for the control of the draw parameters'
			// ControlElement, or for null when there is no ControlElement; null then falls back to
			// the cached handle in the overload below.
			if ( XPThemes.ThemesSupported == true && XPThemes.UseVisualStyleRenderer == false )
			{
				Control control = drawParams.ControlElement != null ? drawParams.ControlElement.Control : null;
				return GetThemeHandle( control, out hTheme );
			}			

			// This branch runs only when themes are unsupported or the managed renderer is on, and
			// ThemeHandle's own checks return IntPtr.Zero in both cases. So callers get a zero
			// handle and false, and they bail out.
			hTheme = this.ThemeHandle;
			return false;
		}


		/// <summary>
		/// Returns true only when a handle was opened specifically for this control. The caller
		/// owns that handle and must close it with CloseThemeData. A false result hands back the
		/// cached handle, which the caller must leave open.
		/// </summary>
		private bool GetThemeHandle( Control control, out IntPtr hTheme )
		{
			if( XPThemes.ThemesSupported == true && XPThemes.UseVisualStyleRenderer == false )
			{		
				// IsHandleCreated is tested first because reading Control.Handle would otherwise
				// force the window to be created just to get theme data.
				if ( control != null && control.IsHandleCreated == true )
				{
					try 
					{
						// True is returned even if OpenThemeData returns zero. Callers then see a
						// zero hTheme and return early, so nothing is closed.
						hTheme = Win.XPThemes.NativeWindowMethods.OpenThemeData( control.Handle, this.className );
						return true;
					} 
					catch { }
				}
			}
			
			// This is reached for a null control, a control without a window handle, an exception
			// from the open call, or managed-renderer mode. The cached handle, possibly zero, is
			// returned with false.
			hTheme = this.ThemeHandle;
			return false;
		}

		#endregion ThemeHandle (Private)

		#region GetThemeBackgroundExtent (Private)

		/// <summary>
		/// Gets the theme background extent
		/// </summary>
		/// <param name="drawParams">Draw parameters</param>
		/// <param name="partId">PartId</param>
		/// <param name="stateId">StateId</param>
		/// <param name="rect">Rectangle</param>
		/// <param name="transformRect">TransformRect</param>
		/// <returns></returns>
		internal Rectangle GetThemeBackgroundExtent( ref UIElementDrawParams drawParams,
													 int partId,
													 int stateId,
													 Rectangle rect,
													 bool transformRect )
		{
			// In managed mode the class name and the Graphics go to the renderer;
			// drawParams.NativeDC and the control's per-window theme are not used.
			if( XPThemes.UseVisualStyleRenderer == true )
				return ThemeItemBaseManagedFallback.GetThemeBackgroundExtent(
					this.className,
					drawParams.Graphics,
					partId,
					stateId,
					rect,
					transformRect
					);

			return this.GetThemeBackgroundExtentUnsafe( ref drawParams, partId, stateId, rect, transformRect );
		}

		/// <summary>
		/// Asks the theme for the outer rectangle needed around rect for the part and state. It
		/// uses a per-control handle when one can be opened, and the DC from drawParams or the
		/// Graphics. The result stays in the coordinates given to the API, so with transformRect
		/// true it is in device coordinates and is not converted back.
		/// </summary>
		private Rectangle GetThemeBackgroundExtentUnsafe( ref UIElementDrawParams drawParams,
			int partId,
			int stateId,
			Rectangle rect,
			bool transformRect )
		{
			Graphics g = drawParams.Graphics;

			if( !XPThemes.ThemesSupported )
				return Rectangle.Empty;

			
			IntPtr sharedHandle = IntPtr.Zero; 
			IntPtr hTheme;
			// sharedHandle is set only when the handle was opened for this call. The finally block
			// closes exactly that case, and leaves the cached handle open.
			if ( this.GetThemeHandle( ref drawParams, out hTheme  ) )
				sharedHandle = hTheme ;
			
			// Returning here happens before any DC is taken, so the finally block below has
			// nothing to release.
			if ( hTheme == IntPtr.Zero	)
				return Rectangle.Empty;

			IntPtr hDC = IntPtr.Zero;
			IntPtr nativeDC = IntPtr.Zero;

			try
			{
				System.Security.Permissions.SecurityPermission sp =
						new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
				sp.Assert();

				// A DC already supplied by the draw parameters is used as is and never released
				// here. Only an HDC taken from the Graphics is handed back through
				// Utilities.ReleaseGraphicsHdc in the finally block.
				nativeDC = drawParams.NativeDC;
				if ( nativeDC == IntPtr.Zero )
					hDC = g.GetHdc();
				else
					hDC = nativeDC;


				// This early return still runs the finally block, which closes a per-control theme
				// handle if one was opened.
				if( hDC == IntPtr.Zero )
					return Rectangle.Empty;

				// The corners are moved from world to device space and the size is rebuilt from
				// them. For example, rect (10,10,30,20) under a world translation of (5,0) becomes
				// (15,10,30,20).
				if( transformRect )
				{
					Point[] pts = new Point[2];

					pts[0] = rect.Location;
					pts[1] = new Point( rect.Right, rect.Bottom );
					g.TransformPoints(CoordinateSpace.Device, CoordinateSpace.World, pts);

					rect.Location = pts[0];
					rect.Size = new Size( pts[1].X - pts[0].X, pts[1].Y - pts[0].Y );
				}

				XPThemes.NativeWindowMethods.RECT r = new XPThemes.NativeWindowMethods.RECT(rect);
				XPThemes.NativeWindowMethods.RECT outR = r;
				// outR starts as a copy of the input, so it keeps the input rectangle if the API
				// leaves it unchanged. The API's return value is not checked.
				XPThemes.NativeWindowMethods.GetThemeBackgroundExtent(hTheme, hDC, partId, stateId, ref r, ref outR);

				Rectangle contentRect = new Rectangle( outR.left, outR.top, outR.right - outR.left, outR.bottom - outR.top );

				return contentRect;
			}
			catch ( Exception )
			{
			}
			finally
			{
				// The finally block releases only an HDC this method obtained, then closes only a
				// theme handle this method opened. This keeps the cached handle and the caller's
				// native DC intact.
				if( hDC != IntPtr.Zero && nativeDC == IntPtr.Zero )
					Utilities.ReleaseGraphicsHdc( g, hDC );

				// Only want to release if its not those cached on the drawParams.
				if( IntPtr.Zero != sharedHandle )
					XPThemes.NativeWindowMethods.CloseThemeData( hTheme );
			}

			// This is reached only after an exception is swallowed by the catch above.
			return Rectangle.Empty;
		}

		#endregion GetThemeBackgroundExtent (Private)

		#region GetThemeBackgroundContentRect (Private)

		/// <summary>
		/// Gets the theme background content rect
		/// </summary>
		/// <param name="drawParams">Draw parameters</param>
		/// <param name="partId">PartId</param>
		/// <param name="stateId">StateId</param>
		/// <param name="rect">Rectangle</param>
		/// <param name="transformRect">TransformRect</param>
		/// <returns></returns>
		internal Rectangle GetThemeBackgroundContentRect( ref UIElementDrawParams drawParams, int partId, int stateId, Rectangle rect, bool transformRect )
		{
			// Same dispatch as GetThemeBackgroundExtent: the managed renderer when the flag is
			// set, otherwise the native path with per-control handle and DC handling.
			if( XPThemes.UseVisualStyleRenderer == true )
				return ThemeItemBaseManagedFallback.GetThemeBackgroundContentRect(
					this.className,
					drawParams.Graphics,
					partId,
					stateId,
					rect,
					transformRect
					);

			return this.GetThemeBackgroundContentRectUnsafe( ref drawParams, partId, stateId, rect, transformRect );
		}

		/// <summary>
		/// Asks the theme for the inner area left inside rect after the part's borders. For
		/// example, if the API writes left 2, top 2, right 98, bottom 18, the result is
		/// Rectangle(2,2,96,16), because width and height are right minus left and bottom minus
		/// top. Unlike the extent method, the assert here is conditional on Utilities.CanAssert.
		/// </summary>
		private Rectangle GetThemeBackgroundContentRectUnsafe( ref UIElementDrawParams drawParams, int partId, int stateId, Rectangle rect, bool transformRect )
		{
			Graphics g = drawParams.Graphics;

			if( !XPThemes.ThemesSupported )
				return Rectangle.Empty;

			IntPtr sharedHandle = IntPtr.Zero; 

			IntPtr hTheme;
			// A true result means the handle belongs to this call and is recorded in sharedHandle
			// so the finally block closes it.
			if ( this.GetThemeHandle( ref drawParams, out hTheme ) )
				sharedHandle = hTheme ;

			if ( hTheme == IntPtr.Zero )
				return Rectangle.Empty;

			IntPtr hDC = IntPtr.Zero;
			IntPtr nativeDC = IntPtr.Zero;

			try
			{
				System.Security.Permissions.SecurityPermission sp =
						new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);

				// Check if the environment allows for unmanaged code permission assertion
				if (Utilities.CanAssert)
					sp.Assert();

				// Always need to get the dc because the region of the theme may vary with the DC.
				nativeDC = drawParams.NativeDC;
				if ( nativeDC == IntPtr.Zero )
					hDC = g.GetHdc();
				else
					hDC = nativeDC;

				if( hDC == IntPtr.Zero )
					return Rectangle.Empty;

				// The same two-corner conversion to device coordinates as in the extent method.
				// Without it, a scrolled or scaled Graphics would make the theme measure the wrong
				// area.
				if( transformRect )
				{
					Point[] pts = new Point[2];

					pts[0] = rect.Location;
					pts[1] = new Point( rect.Right, rect.Bottom );
					g.TransformPoints(CoordinateSpace.Device, CoordinateSpace.World, pts);

					rect.Location = pts[0];
					rect.Size = new Size( pts[1].X - pts[0].X, pts[1].Y - pts[0].Y );
				}

				XPThemes.NativeWindowMethods.RECT r = new XPThemes.NativeWindowMethods.RECT(rect);
				XPThemes.NativeWindowMethods.RECT outR = r;

				// The API's return value is ignored. outR was preset to the input rectangle, so a
				// call that writes nothing returns the input unchanged.
				XPThemes.NativeWindowMethods.GetThemeBackgroundContentRect(hTheme, hDC, partId, stateId, ref r, ref outR);

				Rectangle contentRect = new Rectangle( outR.left, outR.top, outR.right - outR.left, outR.bottom - outR.top );

				return contentRect;
			}
			catch ( Exception )
			{
			}
			finally
			{
				if( hDC != IntPtr.Zero && nativeDC == IntPtr.Zero )
					Utilities.ReleaseGraphicsHdc( g, hDC );

				// Only want to release if its not those cached on the drawParams.
				if( IntPtr.Zero != sharedHandle )
					XPThemes.NativeWindowMethods.CloseThemeData( hTheme );
			}

			// This is reached only when an exception was caught. Early returns inside the try give
			// Rectangle.Empty directly.
			return Rectangle.Empty;
		}

		#endregion GetThemeBackgroundContentRect (Private)

		#region DrawThemeBackground

		/// <summary>
		/// Draws without excluding the content area. The ThemesSupported check here makes it return
		/// false before any mirroring or adjustment of rect takes place.
		/// </summary>
		internal bool DrawThemeBackground( ref UIElementDrawParams drawParams, int partId, int stateId, Rectangle rect, Rectangle clipRect )
		{
			if( ! XPThemes.ThemesSupported )
				return false;

			return DrawThemeBackground( ref drawParams, partId, stateId, rect, clipRect, false );
		}


		/// <summary>
		/// Prepares rect through the draw parameters and then draws either with the managed
		/// renderer, passing the alpha settings, or through DrawThemeBackgroundUnsafe. The native
		/// path sits inside a try that turns any exception, including one from the permission
		/// assert, into false.
		/// </summary>
		internal bool DrawThemeBackground( ref UIElementDrawParams drawParams, int partId, int stateId, Rectangle rect, Rectangle clipRect, bool excludeContentArea )
		{
			// Mirroring and AdjustForDrawing change only rect, before either path is chosen, so
			// both paths get the same adjusted rectangle. clipRect is passed on unchanged.
			drawParams.MirrorRectIfNeeded( ref rect, false );

			drawParams.AdjustForDrawing( ref rect );

			// The true argument lets the managed path alpha-blend. The mode and the level from
			// drawParams then decide whether it actually does.
			if( XPThemes.UseVisualStyleRenderer == true )
				return ThemeItemBaseManagedFallback.DrawThemeBackground(
					this.className,
					drawParams.Graphics,
					partId,
					stateId,
					rect,
					clipRect,
					excludeContentArea,
					true,
					drawParams.AlphaBlendMode,
					drawParams.DrawPhaseAlphaLevel
					);

			try
			{
				System.Security.Permissions.SecurityPermission sp =
						new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);

				// Check if the environment allows for unmanaged code permission assertion
				if (Utilities.CanAssert)
					sp.Assert();

				// The rectangles handed on here are still in world coordinates.
				// DrawThemeBackgroundUnsafe converts them to device space itself.
				return DrawThemeBackgroundUnsafe(ref drawParams, partId, stateId, rect, clipRect, excludeContentArea);
			}
			catch
			{
				return false;
			}        
		}


		/// <summary>
		/// Draws the part into the DC for drawParams, either directly or through an offscreen
		/// bitmap blended with AlphaBlend. The clip may be narrowed first by excluding the theme's
		/// content area and by drawParams.themedElementRegion. Every GDI object, saved DC state,
		/// borrowed HDC and per-call theme handle is undone in the finally block, in reverse order
		/// of need.
		/// </summary>
		private bool DrawThemeBackgroundUnsafe( ref UIElementDrawParams drawParams, int partId, int stateId, Rectangle rect, Rectangle clipRect, bool excludeContentArea )
		{
			Graphics g = drawParams.Graphics;

			if( !XPThemes.ThemesSupported )
				return false;

			// A zero width or height counts as success. This also keeps CreateDibSection below
			// from being asked for an empty bitmap.
			if ( rect.Width == 0 || rect.Height == 0 )
				return true;    // If they are trying to draw an empty rect, just return true

			// Since this can be a recursive call, we need to keep track of the handle
			// in the stack itself instead keeping track of on a member variable of this class.
			IntPtr sharedHandle = IntPtr.Zero;

			IntPtr hTheme;
			// GetThemeHandle returns true only for a handle opened for this call, and only that
			// handle is recorded for closing.
			if ( this.GetThemeHandle( ref drawParams, out hTheme ) )
				sharedHandle = hTheme ;

			if ( hTheme == IntPtr.Zero )
				return false;

			IntPtr hDC = IntPtr.Zero;
			IntPtr nativeDC = IntPtr.Zero;
			IntPtr compatDC = IntPtr.Zero;
			IntPtr hBitmap = IntPtr.Zero;
			IntPtr oldBitmap = IntPtr.Zero;
            int alphaBlendDCSave = 0;
			IntPtr rgn = IntPtr.Zero;



			try
			{
				// Both rect and clipRect go from world to device coordinates in one
				// TransformPoints call, using four points: the two top-left corners, then the two
				// bottom-right corners.
				Point[] winPts = new Point[4];

				winPts[0] = rect.Location;
				winPts[1] = clipRect.Location;
				winPts[2] = new Point( rect.Right, rect.Bottom );
				winPts[3] = new Point( clipRect.Right, clipRect.Bottom );
				g.TransformPoints(CoordinateSpace.Device, CoordinateSpace.World, winPts);

				rect.Location = winPts[0];
				clipRect.Location = winPts[1];
				rect.Size = new Size( winPts[2].X - winPts[0].X, winPts[2].Y - winPts[0].Y );
				clipRect.Size = new Size( winPts[3].X - winPts[1].X, winPts[3].Y - winPts[1].Y );

				// Always need to get the dc because the region of the theme may vary with the DC.
				nativeDC = drawParams.NativeDC;

				// Using the NativeDC from the draw parameters when present avoids taking and
				// releasing the Graphics HDC. That DC is not released here, but its clip changes
				// are undone by RestoreDC in the finally block.
				if ( nativeDC == IntPtr.Zero )
					hDC = g.GetHdc();
				else
					hDC = nativeDC;

				if( hDC == IntPtr.Zero )
					return false;

				XPThemes.NativeWindowMethods.RECT r, clip;

                // SaveDC is taken before the clip is changed so that RestoreDC in the finally
                // block can put the caller's clip back. Its nonzero result also marks that a
                // restore is due.
                if (excludeContentArea)
                {
                    alphaBlendDCSave = XPThemes.NativeWindowMethods.SaveDC(hDC);

                    XPThemes.NativeWindowMethods.RECT content = new XPThemes.NativeWindowMethods.RECT( rect );
                    XPThemes.NativeWindowMethods.RECT inContent = content;

					// The content rectangle is measured in device coordinates for the same part
					// and state. inContent is preset to the whole rect in case the API writes
					// nothing.
					XPThemes.NativeWindowMethods.GetThemeBackgroundContentRect(hTheme, hDC, partId, stateId, ref content, ref inContent);
                    
                    // Cutting the content area out of the clip means only the border ring of the
                    // part is painted. For rect (0,0,100,30) with content (4,4,92,22), nothing
                    // inside (4,4)-(96,26) is touched.
                    XPThemes.NativeWindowMethods.ExcludeClipRect(hDC, inContent.left, inContent.top, inContent.right, inContent.bottom);
				}

				// A themed element region further limits drawing. The DC is saved only if the
				// content exclusion above has not already saved it, so one RestoreDC undoes both
				// changes.
				Region themedElementRegion = drawParams.themedElementRegion;
				if ( null != themedElementRegion )
				{
					if ( 0 == alphaBlendDCSave )
						alphaBlendDCSave = XPThemes.NativeWindowMethods.SaveDC( hDC );

					// GetHrgn creates a new region handle for this Graphics. The rgn variable
					// holds it so that the finally block deletes it after the DC state is
					// restored.
					rgn = themedElementRegion.GetHrgn( g );
					NativeWindowMethods.SelectClipRgnApi( hDC, rgn );
				}

				int alphaLevel = drawParams.DrawPhaseAlphaLevel;

				// The direct path is taken only when no mirroring is needed and blending would be
				// pointless. For example, with AlphaBlendMode.Optimized and level 128 the
				// offscreen path runs, while level 0 or 255, or any other mode, draws straight
				// into hDC.
				if ( drawParams.ShouldMirrorThemedDrawing == false && ( drawParams.AlphaBlendMode != AlphaBlendMode.Optimized || alphaLevel <= 0 || alphaLevel >= 255 ) )
				{
					r	 = new XPThemes.NativeWindowMethods.RECT( rect );
					clip = new XPThemes.NativeWindowMethods.RECT( clipRect );

					XPThemes.NativeWindowMethods.DrawThemeBackground( hTheme, hDC, partId, stateId, ref r, ref clip );
				}
				else
				{
					// The memory DC must be compatible with the target DC so that BitBlt and
					// AlphaBlend can move pixels between the two.
					compatDC = NativeWindowMethods.CreateCompatibleDC( hDC );

					Graphics measureGraphics = DrawUtility.GetCachedGraphics( drawParams.ControlElement.Control );

					// The DIB section is sized to the device-space rect and created with a cached
					// measuring Graphics for the control. That Graphics is released immediately
					// after, as it is needed only for creation. This line reads
					// drawParams.ControlElement.Control directly.
					hBitmap = NativeWindowMethods.CreateDibSection(compatDC, rect.Width, rect.Height, measureGraphics);

					DrawUtility.ReleaseCachedGraphics( measureGraphics );

					// oldBitmap keeps the memory DC's original bitmap so that the finally block
					// can select it back before the DIB section is deleted.
					oldBitmap = NativeWindowMethods.SelectObject(compatDC, hBitmap);

					// copy the target dc bitmap into the source dc bitmap (SRCCOPY)
					NativeWindowMethods.BitBlt( compatDC, 0, 0, rect.Width, rect.Height, hDC, rect.X, rect.Y, 0x00CC0020 );

					// Inside the bitmap the part is drawn at the origin, because its pixels were
					// copied from rect.X, rect.Y of the target.
					r = new XPThemes.NativeWindowMethods.RECT( 0, 0, rect.Width, rect.Height );
					clip = r;

					uint previousLayout = 0;
					// The layout of the memory DC is changed only while ShouldMirrorThemedDrawing
					// holds. previousLayout is restored right after drawing, so the DC is back in
					// its original layout before blending.
					if ( drawParams.ShouldMirrorThemedDrawing )
					{
						previousLayout = XPThemes.NativeWindowMethods.GetLayout( compatDC );
						XPThemes.NativeWindowMethods.SetLayout( compatDC, 1 );
					}

					//Invoke the API
					//Call the draw theme background function.
					XPThemes.NativeWindowMethods.DrawThemeBackground( hTheme, compatDC, partId, stateId, ref r, ref clip );

					if ( drawParams.ShouldMirrorThemedDrawing )
					{
						XPThemes.NativeWindowMethods.SetLayout( compatDC, previousLayout );
					}

					// The level is multiplied by 65536 before being passed as the blend argument.
					// For example, 128 gives 8388608.
					int alphaInt = alphaLevel * 65536;

					// Only the part of rect that lies inside clipRect is blended back. For rect
					// (10,20,100,40) and clipRect (50,0,200,200), destRect is (50,20,60,40), and
					// the source is read from (40,0) in the bitmap.
					Rectangle destRect = rect;
					destRect.Intersect( clipRect );

					NativeWindowMethods.AlphaBlend( hDC, destRect.X, destRect.Y, destRect.Width, destRect.Height, compatDC, destRect.X - rect.X, destRect.Y - rect.Y, destRect.Width, destRect.Height, alphaInt );
				}
			} 
			catch ( Exception ) 
			{
				return false;
			}
			finally
			{
				// Now let GDI+ know we're done
				if( hDC != IntPtr.Zero && alphaBlendDCSave != 0 )
					XPThemes.NativeWindowMethods.RestoreDC( hDC, alphaBlendDCSave );

				// RestoreDC above runs before the HDC is given back to GDI+, so the clip changes
				// never remain on a DC the Graphics will use again.
				if( hDC != IntPtr.Zero && nativeDC == IntPtr.Zero )
					Utilities.ReleaseGraphicsHdc( g, hDC );

				// release the alpha blend data
				if (IntPtr.Zero != hBitmap)
				{
					// The original bitmap is selected back into the memory DC first, so the DIB
					// section is no longer selected when it is deleted.
					NativeWindowMethods.SelectObject(compatDC, oldBitmap);
					NativeWindowMethods.DeleteObject(hBitmap);
				}

				// The memory DC is deleted after its bitmap is cleaned up. Both steps are skipped
				// on the direct drawing path, where neither object was created.
				if (IntPtr.Zero != compatDC)
					NativeWindowMethods.DeleteDC(compatDC);

				// This deletes the region handle created by GetHrgn. It is done after RestoreDC,
				// so the DC no longer has it selected.
				if ( IntPtr.Zero != rgn )
					NativeWindowMethods.DeleteObject( rgn );

				// Only want to release if its not those cached on the drawParams.
				if( IntPtr.Zero != sharedHandle )
					XPThemes.NativeWindowMethods.CloseThemeData( hTheme );
			}

			// True means only that no exception occurred. The return values of the native drawing
			// and blend calls are not checked.
			return true;
		}

		/// <summary>
		/// Draws straight onto a Graphics with no draw parameters. The managed branch is told not
		/// to exclude content and not to blend, and to use level 255. The native branch has no
		/// control, so it always uses the cached theme handle.
		/// </summary>
		internal bool DrawThemeBackground( System.Drawing.Graphics g, int partId, int stateId, System.Drawing.Rectangle rect, System.Drawing.Rectangle clipRect )
		{
			if( XPThemes.UseVisualStyleRenderer == true )
				return ThemeItemBaseManagedFallback.DrawThemeBackground(
					this.className,
					g,
					partId,
					stateId,
					rect,
					clipRect,
					false,
					false,
					AlphaBlendMode.Disabled,
					255
					);

			return this.DrawThemeBackgroundUnsafe( g, partId, stateId, rect, clipRect );
		}

		/// <summary>
		/// Takes the HDC from g every time and never uses a native DC or a per-control handle. The
		/// null check comes first, so a null Graphics throws even when themes are unsupported.
		/// </summary>
		private bool DrawThemeBackgroundUnsafe( System.Drawing.Graphics g, int partId, int stateId, System.Drawing.Rectangle rect, System.Drawing.Rectangle clipRect )
		{
			if (g == null)
				throw new ArgumentNullException();

			if( ! XPThemes.ThemesSupported )
				return false;

			// Here sharedHandle holds the cached handle from ThemeHandle. It is owned by this
			// object, which is why the finally block below releases only the HDC and never closes
			// the theme.
			System.IntPtr sharedHandle = ThemeHandle;
			
			if( sharedHandle == IntPtr.Zero )
				return false;


			IntPtr hDC = IntPtr.Zero;

			try
			{
				System.Security.Permissions.SecurityPermission sp =
						new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);


				// Check if the environment allows for unmanaged code permission assertion
				if (Utilities.CanAssert)
					sp.Assert();

				Point[] winPts = new Point[4];

				winPts[0] = rect.Location;
				winPts[1] = clipRect.Location;
				winPts[2] = new Point( rect.Right, rect.Bottom );
				winPts[3] = new Point( clipRect.Right, clipRect.Bottom );
				g.TransformPoints(CoordinateSpace.Device, CoordinateSpace.World, winPts);

				rect.Location = winPts[0];
				clipRect.Location = winPts[1];
				rect.Size = new Size( winPts[2].X - winPts[0].X, winPts[2].Y - winPts[0].Y );
				clipRect.Size = new Size( winPts[3].X - winPts[1].X, winPts[3].Y - winPts[1].Y );


				// The HDC is taken only after TransformPoints has run, so the Graphics is used for
				// the coordinate change before GDI+ hands its DC out.
				hDC = g.GetHdc();
				if( hDC == IntPtr.Zero )
					return false;

				XPThemes.NativeWindowMethods.RECT r, clip;

				r	 = new XPThemes.NativeWindowMethods.RECT( rect );
				clip = new XPThemes.NativeWindowMethods.RECT( clipRect );

				// The theme API's result is ignored, so true is returned whenever no exception is
				// thrown.
				XPThemes.NativeWindowMethods.DrawThemeBackground( sharedHandle, hDC, partId, stateId, ref r, ref clip );
			} 
			catch ( Exception ) 
			{
				// Because the return inside the catch still runs the finally block, an HDC taken
				// before the failure is still released.
				return false;
			}
			finally
			{

				// Now let GDI+ know we're done
				if( hDC != IntPtr.Zero )
					Utilities.ReleaseGraphicsHdc( g, hDC );
			}

			return true;
		}

		#endregion DrawThemeBackground

		#region DrawThemeEdge

		/// <summary>
		/// Draws an edge of a themed part. In managed mode the native border values are translated
		/// into VisualStyles enums by the fallback's helpers; otherwise the native path draws with
		/// a per-control or cached handle.
		/// </summary>
		internal bool DrawThemeEdge(
			ref UIElementDrawParams drawParams,
			int partId,
			int stateId,
			Rectangle rect,
			XPThemes.NativeWindowMethods.BorderEdge edgeFlags,
			XPThemes.NativeWindowMethods.BorderFlags borderFlags )
		{
			if( XPThemes.UseVisualStyleRenderer == true )
				return ThemeItemBaseManagedFallback.DrawThemeEdge(
					this.className,
					drawParams.Graphics,
					partId,
					stateId,
					rect,
					edgeFlags,
					borderFlags
					);

			return this.DrawThemeEdgeUnsafe( ref drawParams, partId, stateId, rect, edgeFlags, borderFlags );
		}

		/// <summary>
		/// Converts rect to device coordinates, gets a DC, and draws the edge natively. The result
		/// rectangle the API returns in ret, and the API's own return value, are not examined, so
		/// true means no exception was thrown. Unlike several siblings, this method asserts the
		/// permission without checking Utilities.CanAssert.
		/// </summary>
		private bool DrawThemeEdgeUnsafe(
			ref UIElementDrawParams drawParams,
			int partId,
			int stateId,
			Rectangle rect,
			XPThemes.NativeWindowMethods.BorderEdge edgeFlags,
			XPThemes.NativeWindowMethods.BorderFlags borderFlags )
		{
			Graphics g = drawParams.Graphics;

			if( !XPThemes.ThemesSupported )
				return false;

			IntPtr sharedHandle = IntPtr.Zero;
			IntPtr hTheme;
			if ( this.GetThemeHandle( ref drawParams, out hTheme ) )
				sharedHandle = hTheme ;

			if( hTheme == IntPtr.Zero )
				return false;

			IntPtr hDC = IntPtr.Zero;
			IntPtr nativeDC = IntPtr.Zero;

			try
			{
				System.Security.Permissions.SecurityPermission sp =
						new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
				sp.Assert();

				// We only need the transformed coordinates when we are working
				// with unmanaged api.
				Point[] winPts = new Point[2];

				winPts[0] = rect.Location;
				winPts[1] = new Point( rect.Right, rect.Bottom );
				// Only the native path needs device coordinates. The managed fallback draws
				// through the Graphics, which applies its own transform.
				g.TransformPoints(CoordinateSpace.Device, CoordinateSpace.World, winPts);

				rect.Location = winPts[0];
				rect.Size = new Size( winPts[1].X - winPts[0].X, winPts[1].Y - winPts[0].Y );

				nativeDC = drawParams.NativeDC;

				if ( nativeDC == IntPtr.Zero )
					hDC = g.GetHdc();
				else
					hDC = nativeDC;

				if( hDC == IntPtr.Zero )
					return false;

				XPThemes.NativeWindowMethods.RECT r	 = new XPThemes.NativeWindowMethods.RECT( rect );
				XPThemes.NativeWindowMethods.RECT ret = new XPThemes.NativeWindowMethods.RECT();

					// The edge and border flag enums are cast to uint for the native call, so
					// their numeric values must match what the theme API expects.
					XPThemes.NativeWindowMethods.DrawThemeEdge( 
						hTheme,
						hDC,
						partId,
						stateId,
						ref r,
						(uint)edgeFlags,
						(uint)borderFlags,
						ref ret );
			} 
			catch ( Exception ) 
			{
				return false;
			}
			finally
			{

				if( hDC != IntPtr.Zero && nativeDC == IntPtr.Zero )
					Utilities.ReleaseGraphicsHdc( g, hDC );

				// Only want to release if its not those cached on the drawParams.
				if( IntPtr.Zero != sharedHandle )
					XPThemes.NativeWindowMethods.CloseThemeData( hTheme );
			}

			// This is reached only when the try block completes. The early returns inside it give
			// false, and the finally block still releases the DC and closes a per-call handle.
			return true;
		}

		#endregion DrawThemeEdge

		#region GetThemeItemSize

		/// <summary>
		/// Returns the part's draw size for the control in the draw parameters. The managed
		/// fallback has no control and therefore applies no DPI scaling.
		/// </summary>
		internal Size GetThemeItemSize( ref UIElementDrawParams drawParams, int partId, int stateId )
		{
			if( XPThemes.UseVisualStyleRenderer == true )
				return ThemeItemBaseManagedFallback.GetThemeItemSize(
					this.className,
					drawParams.Graphics,
					partId,
					stateId
					);

			return this.GetThemeItemSizeUnsafe( ref drawParams, partId, stateId );
		}


		/// <summary>
		/// Takes the control from drawParams.ControlElement without a null check. It opens a handle
		/// for that control, or falls back to the cached one, queries the part size with TS_DRAW,
		/// and scales the result for the control's DPI.
		/// </summary>
		private Size GetThemeItemSizeUnsafe( ref UIElementDrawParams drawParams, int partId, int stateId )
		{
			Graphics g = drawParams.Graphics;

			if( !XPThemes.ThemesSupported )
				return Size.Empty;

			IntPtr sharedHandle = IntPtr.Zero;
			IntPtr hTheme;

			Control control = drawParams.ControlElement.Control;
			if ( this.GetThemeHandle( control, out hTheme ) )
				sharedHandle = hTheme ;

			if ( hTheme == IntPtr.Zero )
				return Size.Empty;

			IntPtr hDC = IntPtr.Zero;
			IntPtr nativeDC = IntPtr.Zero;

			try
			{
				System.Security.Permissions.SecurityPermission sp =
						new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);

				// Check if the environment allows for unmanaged code permission assertion
				if (Utilities.CanAssert)
					sp.Assert();

				nativeDC = drawParams.NativeDC;

				if ( nativeDC == IntPtr.Zero )
					hDC = g.GetHdc();
				else
					hDC = nativeDC;

				if( hDC == IntPtr.Zero )
					return Size.Empty;

				XPThemes.NativeWindowMethods.SIZE ret = new XPThemes.NativeWindowMethods.SIZE();

					// A null rectangle is passed, so the size reported is the part's own size and
					// does not depend on a target area. A failing call leaves ret at zero width
					// and height.
					XPThemes.NativeWindowMethods.GetThemePartSize( 
						hTheme,
						hDC,
						partId,
						stateId,
						IntPtr.Zero, 
						XPThemes.NativeWindowMethods.ThemeSize.TS_DRAW,
						ref ret);

				// The raw theme size is passed to DpiUtilities.ConvertToScaledDpi with the same
				// control. The native result therefore follows that control's scaling, while the
				// managed fallback's result is returned unscaled.
				Size size = new Size( ret.Width, ret.Height );
				size = DpiUtilities.ConvertToScaledDpi( control, size );

				return size;
			} 
			catch ( Exception ) 
			{
			}
			finally
			{
				// Now let GDI+ know we're done
				if( hDC != IntPtr.Zero && nativeDC == IntPtr.Zero )
					Utilities.ReleaseGraphicsHdc( g, hDC );

				// Only want to release if its not those cached on the drawParams.
				if( IntPtr.Zero != sharedHandle )
					XPThemes.NativeWindowMethods.CloseThemeData( hTheme );
			}

			return Size.Empty;
		}

		/// <summary>
		/// This overload and the ones after it pass a null control and TS_DRAW where none is given,
		/// then all meet in the five-argument overload. A null control means the cached theme
		/// handle is used.
		/// </summary>
		internal Size GetThemeItemSize( Graphics g, int partId, int stateId )
		{
			return GetThemeItemSize( null, g, partId, stateId, XPThemes.NativeWindowMethods.ThemeSize.TS_DRAW );
		}


		internal Size GetThemeItemSize( Control control, Graphics g, int partId, int stateId )
		{
			return GetThemeItemSize( control, g, partId, stateId, XPThemes.NativeWindowMethods.ThemeSize.TS_DRAW );
		}

		internal Size GetThemeItemSize( Graphics g, int partId, int stateId, XPThemes.NativeWindowMethods.ThemeSize themeSize )
		{
			return GetThemeItemSize( null, g, partId, stateId, themeSize );
		}


		/// <summary>
		/// The requested ThemeSize is honoured only on the native path. The managed fallback always
		/// measures with ThemeSizeType.Draw.
		/// </summary>
		internal Size GetThemeItemSize( Control control, Graphics g, int partId, int stateId, XPThemes.NativeWindowMethods.ThemeSize themeSize )
		{
			if( XPThemes.UseVisualStyleRenderer == true )
				return ThemeItemBaseManagedFallback.GetThemeItemSize(
					this.className,
					g,
					partId,
					stateId
					);

			return this.GetThemeItemSizeUnsafe( control, g, partId, stateId, themeSize );
		}

		private Size GetThemeItemSizeUnsafe( Graphics g, int partId, int stateId, XPThemes.NativeWindowMethods.ThemeSize themeSize )
		{
			return GetThemeItemSizeUnsafe( null, g, partId, stateId, themeSize );
		}

		/// <summary>
		/// Null g throws with a localized message before any theme work starts. The HDC always
		/// comes from g, since no draw parameters are available, and is released in the finally
		/// block on every exit after it was taken.
		/// </summary>
		private Size GetThemeItemSizeUnsafe( Control control, Graphics g, int partId, int stateId, XPThemes.NativeWindowMethods.ThemeSize themeSize )
		{               
			if (g == null)
				throw new ArgumentNullException( Infragistics.Shared.SR.GetString("LE_ArgumentNullException_175") );

			if( !XPThemes.ThemesSupported )
				return Size.Empty;

			IntPtr sharedHandle = IntPtr.Zero;
			IntPtr hTheme;
			// With a null control, GetThemeHandle returns false and the cached handle, so nothing
			// is closed at the end. A live control gets its own handle, which is closed here.
			if ( this.GetThemeHandle( control, out hTheme ) )
				sharedHandle = hTheme ;
			
			if( hTheme == IntPtr.Zero )
				return Size.Empty;

			IntPtr hDC = IntPtr.Zero;

			try
			{
				System.Security.Permissions.SecurityPermission sp =
						new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);


				// Check if the environment allows for unmanaged code permission assertion
				if (Utilities.CanAssert)
					sp.Assert();

				hDC = g.GetHdc();
				if( hDC == IntPtr.Zero )
					return Size.Empty;

				XPThemes.NativeWindowMethods.SIZE ret = new XPThemes.NativeWindowMethods.SIZE();

				// The themeSize argument chooses which size the theme reports, for example TS_DRAW
				// from the shorter overloads.
				XPThemes.NativeWindowMethods.GetThemePartSize( hTheme,
						hDC,
						partId,
						stateId,
						IntPtr.Zero, 
						themeSize,
						ref ret );

				Size size = new Size( ret.Width, ret.Height );
				size = DpiUtilities.ConvertToScaledDpi( control, size );

				return size;
			} 
			catch ( Exception ) 
			{
			}
			finally
			{
				// Now let GDI+ know we're done
				if( hDC != IntPtr.Zero )
					Utilities.ReleaseGraphicsHdc( g, hDC );

				// Only want to release if its not the shared handle.
				if( IntPtr.Zero != sharedHandle )
					XPThemes.NativeWindowMethods.CloseThemeData( hTheme );
			}

			return Size.Empty;
		}
		#endregion GetThemeItemSize
 
		#region DrawSystemSizeItemPart

		/// <summary>
		/// Draws a part at its natural theme size and stretches the result to destination when the
		/// two differ. For example, a 16x16 part drawn into a 24x22 destination is rendered into a
		/// 16x16 bitmap and then scaled up by DrawImage.
		/// </summary>
		internal bool DrawSystemSizeItemPart( ref UIElementDrawParams drawParams, int part, int state, System.Drawing.Rectangle destination )
		{
			Bitmap bitmap = null;
			Graphics bitmapGraphics = null;

			// Toolbar buttons can be larger than the theme background size, so the
			// theme part is drawn at its own size and then stretched to the destination.
			Size size = this.GetThemeItemSize( ref drawParams, part, state );
			// A matching or empty measured size goes to the normal drawing path and is clipped to
			// drawParams.InvalidRect. That path applies the mirroring and adjustment itself, so
			// they are not repeated here.
			if ( size == destination.Size || size.IsEmpty  )
			{
				return this.DrawThemeBackground( ref drawParams, part, state, destination, drawParams.InvalidRect );
			}
                
			try
			{
				// On the stretched path, mirroring and adjustment are applied to destination here
				// because the Graphics overload of DrawThemeBackground used below does not apply
				// them.
				drawParams.MirrorRectIfNeeded( ref destination, false );

				drawParams.AdjustForDrawing( ref destination );

				Rectangle rect = new Rectangle( 0, 0, size.Width, size.Height );

				// The bitmap is created from drawParams.Graphics so that it matches that surface,
				// and it is sized to the theme part rather than to the destination.
				bitmap = new Bitmap( rect.Width, rect.Height, drawParams.Graphics );
				bitmapGraphics = Graphics.FromImage( bitmap );
				bitmapGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				bitmapGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

				// This overload uses the cached theme handle and no draw parameters, so the part
				// is drawn without blending, without content exclusion and without a themed
				// element region.
				bool retVal = this.DrawThemeBackground( bitmapGraphics, part, state, rect, rect );

				// The stretched copy is drawn even if the theme draw returned false. That false is
				// then passed back to the caller.
				drawParams.Graphics.DrawImage( bitmap, destination.Left, destination.Top, destination.Width, destination.Height );

				return retVal;
			}
			catch
			{
				return false;
			}
			finally
			{
				if ( bitmapGraphics != null )
					bitmapGraphics.Dispose( );

				if ( bitmap != null )
					bitmap.Dispose( );
			}
		}

		#endregion DrawSystemSizeItemPart

		#region GetThemeColor (Private)

		/// <summary>
		/// Gets a theme color.
		/// </summary>
		/// <param name="part">Part</param>
		/// <param name="state">State</param>
		/// <param name="property">Color property</param>
		internal Color GetThemeColor( int part, int state, ThemeColorProperty property )
		{
			// The managed lookup needs only the class name, part, state and property. No Graphics
			// or handle is involved.
			if( XPThemes.UseVisualStyleRenderer == true )
				return ThemeItemBaseManagedFallback.GetThemeColor(
					this.className,
					part,
					state,
					property
					);

			return this.GetThemeColorUnsafe( part, state, property );
		}


		/// <summary>
		/// Reads a colour from the cached theme handle. It returns Color.Empty when no theme is
		/// active, when no handle can be opened, when the API reports failure, or when anything
		/// throws.
		/// </summary>
		private Color GetThemeColorUnsafe( int part, int state, ThemeColorProperty property )
		{
			// This path checks IsThemeActive rather than ThemesSupported, so it is skipped while
			// theming is switched off even on a system that supports themes.
			if ( ! XPThemes.IsThemeActive )
				return Color.Empty;

			IntPtr hTheme = ThemeHandle;

			int color = 0;
			if (hTheme == IntPtr.Zero)
				return Color.Empty;
            Color c;
            try
            {
                // Any nonzero result is treated as failure and gives Color.Empty; color is read
                // only after a zero result.
                if (GetThemeColorApi(hTheme, part, state, (int)property, ref color) != 0)
                    return Color.Empty;
                // ColorTranslator.FromWin32 reads the int as red in the low byte, then green, then
                // blue. For example, 255 yields red 255, green 0, blue 0.
                c = ColorTranslator.FromWin32(color);
            }
			catch
			{
                c = Color.Empty;
            }

			return c;
		}

		/// <summary>
		/// Passes the property as an int together with a ref int that receives the colour value.
		/// Callers treat a zero return value as success.
		/// </summary>
		private static int GetThemeColorApi( IntPtr hTheme, int part, int state, int property, ref int colorRef )
		{
			return XPThemes.NativeWindowMethods.GetThemeColor(
				hTheme,
				part,
				state,
				property,
				ref colorRef );
		}

		#endregion GetThemeColor (Private)

		#region GetThemeSystemColor

		/// <summary>
		/// Gets the specified system color from the current theme.
		/// </summary>
		/// <remarks>
		/// <p class="body">If the specifed system color does not exist in the current theme, or
		/// an appropriate theme cannot be found, a default system color will be returned.</p>
		/// <p class="note"><b>Note:</b> If the application lacks UI permissions, this this 
		/// method will return the default system color.</p>
		/// </remarks>
		/// <param name="systemColor">The system color to retrieve.</param>
		/// <returns>The specified system color from the current theme.</returns>
		/// <exception cref="System.ComponentModel.InvalidEnumArgumentException">
		/// <paramref name="systemColor"/> is not a valid <see cref="Infragistics.Win.SystemColor"/> member.
		/// </exception>
		public Color GetThemeSystemColor( SystemColor systemColor )
		{
			// Undefined enum values are rejected before any permission or theme work. This is the
			// only exception this method throws itself.
			if( !Enum.IsDefined( typeof( SystemColor ), systemColor ) )
				throw new InvalidEnumArgumentException("systemColor", (int)systemColor, typeof( SystemColor ) );
			
			// NOTE: Not using our SecurityUtils class because its purposefully engineered to throw a
			// non-catchable exception,
			System.Security.Permissions.SecurityPermission spUIPermission = 
				new System.Security.Permissions.SecurityPermission(	System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode );

			// hasUIPermission becomes true only when the Demand after the assert succeeds. Any
			// exception from the assert or the demand leaves it false, and that selects the
			// SystemColors fallback below.
			bool	hasUIPermission	= false;
			
			try
			{
				if (Utilities.CanAssert)
					spUIPermission.Assert();
				spUIPermission.Demand();
				hasUIPermission = true;
			}
			// We'll still be able to catch security exceptions from the demand, because we assert the permission above
			catch{}


			// The theme is queried only with the permission and an active theme. In every other
			// case the colour comes from the switch below.
			if ( hasUIPermission == true && XPThemes.IsThemeActive == true )
				return this.GetThemeSystemColorAPI( systemColor ); 

			// Each listed value maps to the SystemColors property of the same name, so the result
			// follows the system palette rather than the theme.
			switch ( systemColor )
			{
				case (Win.SystemColor.ScrollBar):
					return SystemColors.ScrollBar;
				case (Win.SystemColor.Desktop):
					return SystemColors.Desktop;
				case (Win.SystemColor.ActiveCaption):
					return SystemColors.ActiveCaption;
				case (Win.SystemColor.InactiveCaption):
					return SystemColors.InactiveCaption;
				case (Win.SystemColor.Menu):
					return SystemColors.Menu;
				case (Win.SystemColor.Window):
					return SystemColors.Window;
				case (Win.SystemColor.WindowFrame):
					return SystemColors.WindowFrame;
				case (Win.SystemColor.MenuText):
					return SystemColors.MenuText;
				case (Win.SystemColor.WindowText):
					return SystemColors.WindowText;
				case (Win.SystemColor.ActiveCaptionText):
					return SystemColors.ActiveCaptionText;
				case (Win.SystemColor.ActiveBorder):
					return SystemColors.ActiveBorder;
				case (Win.SystemColor.InactiveBorder):
					return SystemColors.InactiveBorder;
				case (Win.SystemColor.AppWorkspace):
					return SystemColors.AppWorkspace;
				case (Win.SystemColor.Highlight):
					return SystemColors.Highlight;
				case (Win.SystemColor.HighlightText):
					return SystemColors.HighlightText;
				case (Win.SystemColor.Control):
					return SystemColors.Control;
				case (Win.SystemColor.ControlDark):
					return SystemColors.ControlDark;
				case (Win.SystemColor.GrayText):
					return SystemColors.GrayText;
				case (Win.SystemColor.ControlText):
					return SystemColors.ControlText;
				case (Win.SystemColor.InactiveCaptionText):
					return SystemColors.InactiveCaptionText;
				case (Win.SystemColor.ControlLightLight):
					return SystemColors.ControlLightLight;
				case (Win.SystemColor.ControlDarkDark):
					return SystemColors.ControlDarkDark;
				case (Win.SystemColor.ControlLight):
					return SystemColors.ControlLight;
				case (Win.SystemColor.InfoText):
					return SystemColors.InfoText;
				case (Win.SystemColor.Info):
					return SystemColors.Info;
				case (Win.SystemColor.HotTrack):
					return SystemColors.HotTrack;
			}

			// This is reached only for a defined SystemColor value that the switch above does not
			// list.
			return Color.Empty;
		}

		/// <summary>
		/// Retrieves a <see cref="Color"/> which represents an operating system color value for the specified index.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> only the BW indices are supported.</p>
		/// </remarks>
		/// <param name="systemColor">The color to retrieve.</param>
		/// <returns>The corresponding theme color, returns <see cref="Color.Empty"/> if no operating system color 
		/// at the specified index is found, or an unsupported index is specified.</returns>
		private Color GetThemeSystemColorAPI( SystemColor systemColor )
		{
			// The enum value is cast to int and passed as the index, with the cached handle. That
			// handle may be zero if it has not been opened, for example in managed-renderer mode.
			int win32Color = XPThemes.NativeWindowMethods.GetThemeSysColor( this.ThemeHandle, (int)systemColor );

			return ColorTranslator.FromWin32( win32Color );
		}

		#endregion //GetThemeSystemColor

		#region OnThemeHandleReset
		
		/// <summary>
		/// Called by ResetThemeHandle only after a cached handle existed and has been closed and
		/// cleared. The base implementation does nothing.
		/// </summary>
		protected virtual void ThemeHandleReset()
		{
		}

		#endregion OnThemeHandleReset

		#region ThemeItemBaseManagedFallback

		/// <summary>
		/// Implements each theme operation with VisualStyleElement and VisualStyleRenderer for the
		/// given class name, part and state. Every method checks IsElementDefined before
		/// constructing a renderer, because the VisualStyleRenderer constructor throws for an
		/// undefined element. Failures come back as false or an empty value.
		/// </summary>
		private static class ThemeItemBaseManagedFallback
		{
			/// <summary>
			/// Optionally narrows the clip to the area outside the content, then draws the
			/// background either normally or through an alpha-blended bitmap. The clip saved
			/// beforehand is restored and disposed after drawing.
			/// </summary>
			public static bool DrawThemeBackground(
				string className,
				System.Drawing.Graphics grfx,
				int partId,
				int stateId,
				Rectangle rect,
				Rectangle clipRect,
				bool excludeContentArea,
				bool isAlphaBlended,
				AlphaBlendMode alphaBlendMode,
				short alphaLevel )
			{
				// This null check sits outside the try block, so a null Graphics reaches the
				// caller as ArgumentNullException instead of becoming false.
				if (grfx == null)
					throw new ArgumentNullException();

				try
				{
					if( !XPThemes.ThemesSupported )
						return false;

					if ( rect.Width == 0 || rect.Height == 0 )
						return true;    // If they are trying to draw an empty rect, just return true

					if ( grfx == null )
						 throw new ArgumentNullException();

					// The element is built fresh on every call from the class name, part and
					// state. Nothing is cached between calls.
					System.Windows.Forms.VisualStyles.VisualStyleElement element =
						System.Windows.Forms.VisualStyles.VisualStyleElement.CreateElement(
						className, partId, stateId );

					// An undefined element gives false here, rather than the ArgumentException a
					// VisualStyleRenderer constructor would throw.
					if ( false == VisualStyleRenderer.IsElementDefined( element ) )
						return false;

					VisualStyleRenderer renderer = new VisualStyleRenderer( element );

					// The previous clip is kept only when content exclusion changes it. It is put
					// back and disposed once the background has been drawn.
					System.Drawing.Region prevRegion = null;
					if ( excludeContentArea )
					{
						prevRegion = grfx.Clip;
						ExcludeContentArea( renderer, grfx, rect, clipRect );
					}	

					// Blending happens only when the caller allows it, the mode is not Disabled,
					// and the level is between 1 and 254. The Graphics overload passes false,
					// Disabled and 255, so it always draws directly.
					if ( IsAlphaBlended( isAlphaBlended, alphaBlendMode, alphaLevel ) == true )
						RenderAlphaBlendedBackground( renderer, grfx, rect, clipRect, alphaLevel );
					else
						renderer.DrawBackground( grfx, rect, clipRect );

					if ( null != prevRegion )
					{
						grfx.Clip = prevRegion;
						prevRegion.Dispose( );
					}
				}
				catch ( System.Exception)
				{
					return false;
				}

				return true;
			}


			/// <summary>
			/// Converts the native border flags and edge value into the VisualStyles Edges,
			/// EdgeStyle and EdgeEffects enums, then draws the edge with the renderer. It returns
			/// false for an undefined element or on any exception.
			/// </summary>
			public static bool DrawThemeEdge(
				string className,
				System.Drawing.Graphics grfx,
				int partId,
				int stateId,
				Rectangle bounds,
				XPThemes.NativeWindowMethods.BorderEdge borderEdge,
				XPThemes.NativeWindowMethods.BorderFlags borderFlags )
			{       
				if (grfx == null)
					throw new ArgumentNullException();

				Edges edges;
				EdgeStyle edgeStyle;
				EdgeEffects edgeEffects;

				try
				{
					VisualStyleElement element = VisualStyleElement.CreateElement(
						className, partId, stateId );

					if ( VisualStyleRenderer.IsElementDefined( element ) )
					{
						// All three conversions are computed before the renderer is created.
						// Unrecognised flag bits are dropped, and unmatched edge values become
						// Bump.
						edges = EdgesFromBorderFlags( borderFlags );
						edgeStyle = EdgeStyleFromBorderEdge( borderEdge );
						edgeEffects = EdgeEffectsFromBorderFlags( borderFlags );

						VisualStyleRenderer renderer = new VisualStyleRenderer( element );
						renderer.DrawEdge( grfx, bounds, edges, edgeStyle, edgeEffects );

						return true;
					}
				}
				catch ( System.Exception )
				{
				}

				return false;
			}


			/// <summary>
			/// Draws text with a themed element's text style, after converting the StringFormat to
			/// TextFormatFlags. Null or empty text returns true before the element is looked up, so
			/// no theme data is needed for it.
			/// </summary>
			public static bool DrawThemeText (
				string className,
				System.Drawing.Graphics grfx,
				string text,
				bool enabled, 
				System.Drawing.StringFormat stringFormat, 
				int partId, 
				int stateId, 
				Rectangle bounds)
			{
				if (grfx == null)
					throw new ArgumentNullException();

				// Just return true if there is no text to draw
				if ( text == null || text.Length == 0 )
					return true;

				try
				{
					VisualStyleElement element = VisualStyleElement.CreateElement(
						className, partId, stateId );

					if ( VisualStyleRenderer.IsElementDefined( element ) )
					{
						TextFormatFlags textFormatFlags = DrawUtility.TextFormatFlagsFromStringFormat( stringFormat );

						bool disabled = !enabled;

						VisualStyleRenderer renderer = new VisualStyleRenderer( element );
						// The enabled argument is inverted because DrawText takes a flag for
						// drawing the text disabled.
						renderer.DrawText( grfx, bounds, text, disabled, textFormatFlags );
						return true;
					}
				}
				catch ( System.Exception )
				{
				}
				return false;
			}


			/// <summary>
			/// Returns the content area of bounds for the element, or Rectangle.Empty when the
			/// element is undefined or anything throws. The null check before the try means a null
			/// Graphics still throws.
			/// </summary>
			public static Rectangle GetThemeBackgroundContentRect( string className,
				System.Drawing.Graphics grfx,
				int partId,
				int stateId,
				Rectangle bounds,
				bool transformRect )
			{	
				if (grfx == null)
					throw new ArgumentNullException();

				try
				{
					VisualStyleElement   element = VisualStyleElement.CreateElement(
						className, partId, stateId );

					if ( VisualStyleRenderer.IsElementDefined( element ) )
					{
						// TransformRectangle leaves bounds unchanged, so transformRect has no
						// effect on this path.
						if ( transformRect )
							TransformRectangle( ref bounds, grfx );

						VisualStyleRenderer renderer = new VisualStyleRenderer( element );
						return renderer.GetBackgroundContentRectangle( grfx, bounds );
					}
				}
				catch ( System.Exception )
				{
				}

				return Rectangle.Empty;
			}


			/// <summary>
			/// Returns the outer extent around contentBounds for the element. There is no separate
			/// null check on the Graphics, and transformRect is not used; any exception gives
			/// Rectangle.Empty.
			/// </summary>
			public static Rectangle GetThemeBackgroundExtent( string className,
				System.Drawing.Graphics grfx, 
				int partId, 
				int stateId, 
				Rectangle contentBounds,
				bool transformRect )
			{
				try
				{
					VisualStyleElement element = VisualStyleElement.CreateElement(
						className, partId, stateId );

					if ( VisualStyleRenderer.IsElementDefined( element ) )
					{
						VisualStyleRenderer renderer = new VisualStyleRenderer( element );
						return renderer.GetBackgroundExtent( grfx, contentBounds );
					}
				}
				catch ( System.Exception )
				{
				}

				return Rectangle.Empty;
			}


			/// <summary>
			/// CreateElement runs outside the try block, while the property conversion runs inside
			/// it. An enum name that does not parse is therefore caught and returns Color.Empty.
			/// </summary>
			public static Color GetThemeColor( string className, int partId, int stateId, ThemeColorProperty themeColorProperty )
			{
				VisualStyleElement element = VisualStyleElement.CreateElement(
					className, partId, stateId );

				try
				{
					if ( VisualStyleRenderer.IsElementDefined( element ) )
					{
						ColorProperty colorProperty = ThemeItemBaseManagedFallback.ColorPropertyFromThemeColorProperty( themeColorProperty );

						VisualStyleRenderer renderer = new VisualStyleRenderer( element );
						return renderer.GetColor( colorProperty );
					}
				}
				catch ( System.Exception )
				{
				}

				return Color.Empty;
			}

			/// <summary>
			/// Measures the element's part size with the Graphics. It always uses
			/// ThemeSizeType.Draw and applies no DPI scaling.
			/// </summary>
			public static Size GetThemeItemSize( 
				string className, 
				System.Drawing.Graphics grfx, 
				int partId, 
				int stateId )
			{
				if (grfx == null)
					throw new ArgumentNullException();

				VisualStyleElement   element = VisualStyleElement.CreateElement(
					className, partId, stateId );

				try
				{
					if ( VisualStyleRenderer.IsElementDefined( element )  )
					{
						VisualStyleRenderer renderer = new VisualStyleRenderer( element );
						return renderer.GetPartSize( grfx, ThemeSizeType.Draw );
					}
				}
				catch ( System.Exception )
				{
				}

				return Size.Empty;
			}


			/// <summary>
			/// Calls to this method take effect only in builds that define DEBUG. The body queries
			/// IsElementDefined and discards the result.
			/// </summary>
			[System.Diagnostics.Conditional("DEBUG")]
			private static void AssertElementIsDefined( VisualStyleElement element, string callerName )
			{
				VisualStyleRenderer.IsElementDefined( element );
			}


			/// <summary>
			/// Narrows the Graphics clip so that the element's content rectangle inside rect is
			/// left unpainted. The new clip is built from a copy of the current clip, joined with
			/// clipRect and minus the content area, and then assigned back.
			/// </summary>
			private static void ExcludeContentArea( VisualStyleRenderer renderer, Graphics grfx,
				Rectangle rect,
				Rectangle clipRect )
			{
				Rectangle contentRect = renderer.GetBackgroundContentRectangle( grfx, rect );

                System.Drawing.Region region = grfx.Clip;
				try
				{
					// The union with clipRect comes before the exclusion, so clipRect cannot
					// reopen the content area.
					region.Union( clipRect );
                    region.Exclude( contentRect );
					grfx.Clip = region;
				}
				finally
				{
					if (region != null)
						region.Dispose();
				}
			}


			/// <summary>
			/// For example, with blending allowed, mode Optimized and level 128 this returns true;
			/// level 0, level 255, mode Disabled, or blending not allowed each make it false.
			/// </summary>
			private static bool IsAlphaBlended( bool isAlphaBlended, AlphaBlendMode alphaBlendMode, short alphaLevel )
			{
				return isAlphaBlended && alphaBlendMode != AlphaBlendMode.Disabled && alphaLevel > 0 && alphaLevel < 255;
			}


			/// <summary>
			/// Renders the whole element into a bitmap the size of rect. Only the part of it inside
			/// clipRect is then drawn onto the target, with the alpha level applied. Both the
			/// bitmap and its Graphics are disposed even when drawing throws.
			/// </summary>
			private static void RenderAlphaBlendedBackground( VisualStyleRenderer renderer,
				Graphics grfx,
				Rectangle rect,
				Rectangle clipRect,
				short alphaLevel )
			{

				// rect has a nonzero width and height here, because DrawThemeBackground returns
				// before this method for empty rectangles.
				Bitmap bitmap = new Bitmap(rect.Width, rect.Height);
				try
				{
					Graphics tempGraphics = Graphics.FromImage(bitmap);
					try
					{
						// Don't clip the bitmap to the clip rect, just the target area.
						// Otherwise using a partial clip rect could stretch the bitmap.
						Rectangle tempRect = new Rectangle( 0, 0, rect.Width, rect.Height);

						renderer.DrawBackground( tempGraphics, tempRect, tempRect );
						Rectangle destRect = rect;
						// For rect (10,20,100,40) and clipRect (50,0,200,200), destRect becomes
						// (50,20,60,40).
						destRect.Intersect( clipRect );

						// The source rectangle is the same region moved to bitmap coordinates. In
						// the example above it is (40,0,60,40), so one bitmap pixel maps to one
						// target pixel.
						tempRect.Location = new Point( destRect.X - rect.X, destRect.Y - rect.Y );
						tempRect.Size = destRect.Size;

						// Use the draw image overload of DrawUtility that applies the alpha level
						// through a ColorMatrix.
						DrawUtility.DrawImage( grfx, bitmap, alphaLevel, destRect, tempRect, clipRect, null, false );
						
					}
					finally
					{
						if (tempGraphics != null)
							tempGraphics.Dispose();
					}
				}
				finally
				{
					if (bitmap != null)
						bitmap.Dispose();
				}
			}

			
			/// <summary>
			/// Calls to this method take effect only in builds that define DEBUG, and its body is
			/// empty.
			/// </summary>
			[System.Diagnostics.Conditional("DEBUG")]
			private static void ReportError( Exception ex, string methodName )
			{
	
			}

			/// <summary>
			/// The body is empty, so bounds is never changed and callers that pass transformRect to
			/// the managed path get the rectangle back as given.
			/// </summary>
			private static void TransformRectangle( ref Rectangle rect, Graphics g )
			{
				// The VisualStyleRenderer.GetBackgroundContentRectangle api is sensitive to
				// graphics transformation (scroll in/out) so we don't need to do the transformation
				// here as it messes up the scrolling in the templated ui.
			}

			/// <summary>
			/// Maps a ThemeColorProperty to the ColorProperty of the same name, ignoring case.
			/// EDGEDKSHADOWCOLOR is special-cased because its ColorProperty name differs.
			/// </summary>
			private static ColorProperty ColorPropertyFromThemeColorProperty( ThemeColorProperty prop )
			{
				// The theme name EDGEDKSHADOWCOLOR is called EDGEDARKSHADOWCOLOR in ColorProperty.
				string colorPropertyName = Enum.GetName(typeof(ThemeColorProperty), prop);

				if (prop == ThemeColorProperty.EDGEDKSHADOWCOLOR)
					colorPropertyName = "EDGEDARKSHADOWCOLOR";

				// Enum.Parse throws ArgumentException for a name with no match in ColorProperty.
				// GetThemeColor catches that and returns Color.Empty.
				return (ColorProperty)Enum.Parse(typeof( ColorProperty ), colorPropertyName, true );
			}


			/// <summary>
			/// Each native flag is tested on its own and added to the result. For example, BF_FLAT
			/// together with BF_ADJUST gives Flat combined with FillInterior; no matching bits give
			/// None.
			/// </summary>
			private static EdgeEffects EdgeEffectsFromBorderFlags( XPThemes.NativeWindowMethods.BorderFlags borderFlags )
			{
				EdgeEffects rv = EdgeEffects.None;
	
				if ( (borderFlags & XPThemes.NativeWindowMethods.BorderFlags.BF_FLAT)  > 0 )
					rv |= EdgeEffects.Flat;

				if ( (borderFlags & XPThemes.NativeWindowMethods.BorderFlags.BF_MONO)  > 0 )
					rv |= EdgeEffects.Mono;

				// ExtendedBorderStyle.Softly gets mapped to EdgeEffects.Soft if a theme is not available
				if ( (borderFlags & XPThemes.NativeWindowMethods.BorderFlags.BF_SOFT)  > 0 )
					rv |= EdgeEffects.Soft;

				// Add intermediate colors between the two edges we are drawing
				if ( (borderFlags & XPThemes.NativeWindowMethods.BorderFlags.BF_ADJUST)  > 0 )
					rv |= EdgeEffects.FillInterior;   // The actual ThemeManager interface names this FILL_INTERIOR but
				// the winuser.h file has the correct MSDN named version of ADJUST
				return rv;
			}


			/// <summary>
			/// Builds the edges by OR-ing one bit per side flag. For example, BF_LEFT with BF_TOP
			/// gives Left combined with Top, and no side flags leave the default zero value.
			/// </summary>
			private static 	Edges EdgesFromBorderFlags( XPThemes.NativeWindowMethods.BorderFlags borderFlags )
			{
				Edges rv = default(Edges);

				if ( ( borderFlags & XPThemes.NativeWindowMethods.BorderFlags.BF_BOTTOM )    > 0)
					rv |= Edges.Bottom;

				if ( ( borderFlags & XPThemes.NativeWindowMethods.BorderFlags.BF_DIAGONAL )  > 0)
					rv |= Edges.Diagonal;

				if ( ( borderFlags & XPThemes.NativeWindowMethods.BorderFlags.BF_LEFT )      > 0)
					rv |= Edges.Left;

				if ( ( borderFlags & XPThemes.NativeWindowMethods.BorderFlags.BF_RIGHT )     > 0)
					rv |= Edges.Right;

				if ( ( borderFlags & XPThemes.NativeWindowMethods.BorderFlags.BF_TOP )       > 0)
					rv |= Edges.Top;

				return rv;
			}


			/// <summary>
			/// Only exact matches of the four listed edge values are mapped. Any other value,
			/// including a combination of them, falls through to Bump.
			/// </summary>
			private static EdgeStyle EdgeStyleFromBorderEdge( XPThemes.NativeWindowMethods.BorderEdge borderEdge )
			{
				switch ( borderEdge )
				{
					case (XPThemes.NativeWindowMethods.BorderEdge.BDR_SUNKEN):
						return System.Windows.Forms.VisualStyles.EdgeStyle.Sunken;

					case (XPThemes.NativeWindowMethods.BorderEdge.BDR_RAISED):
						return System.Windows.Forms.VisualStyles.EdgeStyle.Raised;

					case (XPThemes.NativeWindowMethods.BorderEdge.EDGE_BUMP):
						return System.Windows.Forms.VisualStyles.EdgeStyle.Bump;

					case (XPThemes.NativeWindowMethods.BorderEdge.EDGE_ETCHED):
						return System.Windows.Forms.VisualStyles.EdgeStyle.Etched;

					default:
						return System.Windows.Forms.VisualStyles.EdgeStyle.Bump;
				}
			}
		}

		#endregion ThemeItemBaseManagedFallback
	}
}
