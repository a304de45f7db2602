using System;
using System.Drawing;
using System.Security;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    internal sealed class ToolbarsManagerUtilities
    {
        internal const ControlStyles DoubleBufferControlStyle = ControlStyles.OptimizedDoubleBuffer;

        #region Constructor

        private ToolbarsManagerUtilities() { }

        #endregion Constructor

        #region ActiveForm
        internal static Form ActiveForm
        {
            get
            {
                try
                {
                    // The AllWindows assert lets partially trusted callers read Form.ActiveForm;
                    // when asserting is not possible a SecurityException is turned into a null
                    // result.
                    System.Security.Permissions.UIPermission permission = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);
                    if (Utilities.CanAssert)
                        permission.Assert();

                    Form form = Form.ActiveForm;
                    // A form that is being torn down is skipped by walking its owner chain, so
                    // callers get the nearest live owner rather than a disposing window.
                    while ( null != form && ( form.Disposing || form.IsDisposed ) )
                        form = form.Owner;

                    // Checked again because the loop ends both when it finds a live form and when
                    // the owner chain runs out.
                    if ( null == form || form.Disposing || form.IsDisposed )
                        return null;

                    return form;
				}
				catch ( System.Security.SecurityException )
				{
					return null;
				}
			}
		}
		#endregion ActiveForm

		#region ActivateForm
		/// <summary>
		/// Falls back to native activation when Form.Activate is denied. An MDI child is activated
		/// through its MdiClient with WM_MDIACTIVATE; a top-level form is brought forward with
		/// SetForegroundWindow. Native failures are swallowed, so the call may silently do nothing.
		/// </summary>
		internal static void ActivateForm(Form form)
		{
			try
			{
				form.Activate();
			}
			catch (System.Security.SecurityException) {
				// Native calls need a real, visible window handle; without one there is nothing to
				// activate.
				if ( form.Visible && form.IsHandleCreated ) {

                    if ( form.IsMdiChild )
                    {
                        MdiClient mdiClient = GetParent( form ) as MdiClient;
                        if ( null != mdiClient )
                        {
                            try
                            {
                                NativeWindowMethods.SendMessageApi( mdiClient.Handle, NativeWindowMethods.WM_MDIACTIVATE, form.Handle, IntPtr.Zero );
                            }
                            catch ( SecurityException )
                            {
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            NativeWindowMethods.SetForegroundWindowApi( form.Handle );
                        }
                        catch ( SecurityException )
                        {
                        }
                    }
				}
			}
		}
		#endregion ActivateForm

		#region AddSizesWithoutOverflow
		internal static Size AddSizesWithoutOverflow(Size size1, Size size2)
		{
			Size size = new Size();

			long width = size1.Width;
			width += size2.Width;
			// The sum is taken in long so two large int extents clamp to int.MaxValue instead of
			// wrapping negative; 2,000,000,000 + 2,000,000,000 gives int.MaxValue. Negative sums
			// are not clamped from below.
			size.Width = (int)Math.Min(width, int.MaxValue);

			long height = size1.Height;
			height += size2.Height;
			size.Height = (int)Math.Min(height, int.MaxValue);

			return size;
		}
		#endregion AddSizesWithoutOverflow

        #region ContainsFocus

        internal static bool ContainsFocus( ControlContainerTool containerTool )
        {
            return null != containerTool ? ContainsFocus( containerTool.Control ) : false;
        }
        internal static bool ContainsFocus( PopupControlContainerAgent containerAgent )
        {
            return null != containerAgent ? ContainsFocus( containerAgent.ContainedControl ) : false;
        }
        /// <summary>
        /// Returns true when the control itself holds focus, or when its form's top-level window
        /// owns the focused window and the form's active control sits inside the control's parent
        /// chain. Any SecurityException yields false.
        /// </summary>
        private static bool ContainsFocus( Control containedControl )
        {
            if ( null != containedControl && containedControl.IsHandleCreated )
            {
                if ( containedControl.ContainsFocus )
                    return true;

                try
                {
                    // Also check if the form containing the specified control is active and if not
                    // then return false.
                    // 
					Form containingForm = UltraToolbarsManager.FindFormHelper(containedControl);
					if (null == containingForm)
						return false;

					// if this form isn't a top-level form, get the parent top level form
					//
					if (!containingForm.TopLevel)
					{
						containingForm = containingForm.TopLevelControl as Form;

						if (null == containingForm)
							return false;
					}

					System.IntPtr topLevelFormHandle = containingForm.Handle;
					System.IntPtr focusedWndHandle = NativeWindowMethods.GetFocusApi();
					// Walk up from the focused window through parents, then Win32 owners, until
					// the top-level form is reached. If the chain ends first, focus is in another
					// window tree, such as another application or an unowned popup, and the answer
					// is false.
					while (System.IntPtr.Zero != focusedWndHandle)
					{
						if (focusedWndHandle == topLevelFormHandle)
							break;

						IntPtr parentWnd = NativeWindowMethods.GetParentApi(focusedWndHandle);
						// GWL_HWNDPARENT returns the owner window, which catches owned popups that
						// have no parent.
						IntPtr owner = NativeWindowMethods.GetWindowLong(focusedWndHandle, NativeWindowMethods.GWL_HWNDPARENT);

						if (IntPtr.Zero != parentWnd)
							focusedWndHandle = parentWnd;
						else if (IntPtr.Zero != owner)
							focusedWndHandle = owner;
						else
							return false;
					}

                    // Use GetActiveControl instead of GetContainerControl().ActiveContainerControl
                    // since there can be multiple ultratoolbarsmanagers on a form. GetActiveContainer
                    // retrieves the active control of the currently active ultratoolbars manager.
                    // 
                    Control container = UltraToolbarsManager.GetActiveControl( containingForm );
                    // Climbs from the active control to the form. Meeting containedControl means
                    // focus is within it; reaching the form first means it is not.
                    while ( null != container )
                    {
                        if ( container == containedControl )
                            return true;

                        if ( container == containingForm )
                            return false;

                        container = container.Parent;
                    }
                }
                catch ( System.Security.SecurityException )
                {
                }
            }

            return false;
        }
        #endregion // ContainsFocus

        #region ControlFromChildHandle

        internal static Control ControlFromChildHandle(IntPtr handle)
        {
            try
            {
                System.Security.Permissions.UIPermission permission = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);
                if (Utilities.CanAssert)
                    permission.Assert();

                return System.Windows.Forms.Control.FromChildHandle(handle);
            }
            catch (System.Security.SecurityException)
            {
                return null;
            }
        }
        #endregion ControlFromChildHandle

        #region ControlFromHandle

        internal static Control ControlFromHandle(IntPtr handle)
        {
            try
            {
                System.Security.Permissions.UIPermission permission = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);
                if (Utilities.CanAssert)
                    permission.Assert();

                return System.Windows.Forms.Control.FromHandle(handle);
            }
            catch (System.Security.SecurityException)
            {
                return null;
            }
        }
        #endregion ControlFromHandle

		#region CalculateDistanceFromRect

		internal static int CalculateDistanceFromRect( Rectangle rect, Point location )
		{
			if ( rect.Contains( location ) )
				return 0;

			// Outside the rectangle the result is the largest single-axis gap, not a Euclidean
			// distance. Right and Bottom are exclusive, hence the +1: for rect (10,10,20,20),
			// (30,15) gives 1 and (5,5) gives 5.
			int dist = rect.Left - location.X;
			dist = Math.Max( dist, rect.Top - location.Y );
			dist = Math.Max( dist, location.X - rect.Right + 1 );
			dist = Math.Max( dist, location.Y - rect.Bottom + 1 );

			return dist;
		}

		#endregion // CalculateDistanceFromRect

		#region DrawIconAreaBackColor
		internal static void DrawIconAreaBackColor(ref UIElementDrawParams drawParams, bool isExpanded, Rectangle clipRect, Rectangle menuItemAreaRectInsideBorders, MenuAgentBase menuAgent,object context)
		{
			// Only styles other than Office2000 paint a separate icon column.
			if (menuAgent.ToolbarsManager.IsNonOffice2000Style)
			{
				if (menuAgent.ShouldShowImages(context) || menuAgent.ShouldShowAddRemoveCheckColumn(context))
				{
					// The clip is narrowed to the icon column so the fill never spills into the
					// text area.
					Rectangle iconAreaRect = GetImageAreaRectForOfficeXP(menuItemAreaRectInsideBorders, menuAgent, context);
					Rectangle iconAreaClipRect = Rectangle.Intersect(iconAreaRect, clipRect);
					AppearanceData appData = new AppearanceData();
					AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.BorderColor |
						AppearancePropFlags.BackColorAlpha | AppearancePropFlags.BackColorDisabled |
						AppearancePropFlags.BackColor2 | AppearancePropFlags.BackColorDisabled2 |
						AppearancePropFlags.BackGradientStyle | AppearancePropFlags.BackHatchStyle | AppearancePropFlags.BackGradientAlignment;

					ToolbarStyle styleResolved = menuAgent.ToolbarsManager.StyleResolved;

					// Use a seperate bool to indicate that the style is vista 
					// and don't change the StyleResolved
					bool isVistaStyle = (styleResolved == ToolbarStyle.WindowsVista);
					// Vista draws a second, lighter border line, so BorderColor2 must be resolved
					// as well.
					if (isVistaStyle)
						flags |= AppearancePropFlags.BorderColor2;

					menuAgent.ResolveIconAreaAppearance(ref appData, ref flags, isExpanded);

					// When both the check column and images are shown, the wider column uses its
					// own gradient blend.
					if (menuAgent.ShouldShowAddRemoveCheckColumn(context) && menuAgent.ShouldShowImages(context))
						drawParams.DrawBackColor(ref appData, iconAreaRect, iconAreaClipRect, true, menuAgent.ToolbarsManager.CheckColumnGradientBlend);
					else
						drawParams.DrawBackColor(ref appData, iconAreaRect, iconAreaClipRect, true, menuAgent.ToolbarsManager.GradientBlend);

					// Office2007, ScenicRibbon, Office2010 and Office2013 styled popup menu icon areas 
					// are drawn with an additional vertical border on the image background
					// and the checked background areas
					switch (styleResolved)
					{
						case ToolbarStyle.Office2007:
						case ToolbarStyle.ScenicRibbon:
						case ToolbarStyle.Office2010:
						case ToolbarStyle.Office2013:
							{
								Pen borderPen = drawParams.GetPen(DrawCache.PenType.Solid, appData.BorderColor);

								// The divider is drawn at the clip's Right edge, one pixel past
								// the filled area, from the bottom row up to the top.
								drawParams.Graphics.DrawLine(borderPen, new Point(iconAreaClipRect.Right, iconAreaClipRect.Bottom - 1), new Point(iconAreaClipRect.Right, iconAreaClipRect.Top));
								break;
							}

						default:
							{
								if (isVistaStyle)
								{
									Pen borderPen = drawParams.GetPen(DrawCache.PenType.Solid, appData.BorderColor2);

									drawParams.Graphics.DrawLine(borderPen, new Point(iconAreaClipRect.Right, iconAreaClipRect.Bottom - 1), new Point(iconAreaClipRect.Right, iconAreaClipRect.Top));

									// This pen is created here rather than taken from drawParams,
									// so it is disposed after use.
									using (Pen slightlyWhitePen = new Pen(appData.BorderColor))
									{
										drawParams.Graphics.DrawLine(slightlyWhitePen, new Point(iconAreaClipRect.Right - 1, iconAreaClipRect.Bottom - 1), new Point(iconAreaClipRect.Right - 1, iconAreaClipRect.Top));
									}
								}
								break;					
							}

					}

				}
			}
		}
		#endregion DrawIconAreaBackColor

		#region DrawIconAreaImageBackground
		internal static void DrawIconAreaImageBackground(ref UIElementDrawParams drawParams, bool isExpanded, bool enabled, Rectangle clipRect, Rectangle menuItemAreaRectInsideBorders, MenuAgentBase menuAgent, object context)
		{
			if (menuAgent.ToolbarsManager.IsNonOffice2000Style)
			{
				if (menuAgent.ShouldShowImages(context) || menuAgent.ShouldShowAddRemoveCheckColumn(context))
				{
					AppearanceData appData = new AppearanceData();
					AppearancePropFlags flags = AppearancePropFlags.AllImageBackgroundProps;

					menuAgent.ResolveIconAreaAppearance(ref appData, ref flags, isExpanded);

					// Nothing is resolved or drawn unless an image background was actually set.
					if (appData.ImageBackground != null)
					{
						Rectangle iconAreaRect = GetImageAreaRectForOfficeXP(menuItemAreaRectInsideBorders, menuAgent, context);
						Rectangle iconAreaClipRect = Rectangle.Intersect(iconAreaRect, clipRect);

						drawParams.DrawImageBackground(ref appData, iconAreaRect, iconAreaClipRect, enabled);
					}
				}
			}
		}
		#endregion DrawIconAreaImageBackground

		#region FocusControl
		internal static bool FocusControl(Control control)
		{
			try
			{
				// Focus is tried through the framework first. Under restricted permissions the
				// code falls back to native SetFocus, and the result is re-read from Focused,
				// because the native call reports nothing.
				return control.Focus();
			}
			catch (System.Security.SecurityException)
			{
				try
				{
					if (control.CanFocus)
						NativeWindowMethods.SetFocusApi(control.Handle);
				}
				catch (System.Security.SecurityException)
				{
				}
				return control.Focused;
			}
		}
		#endregion FocusControl

		#region GetContainerControl

		internal static System.Windows.Forms.IContainerControl GetContainerControl(System.Windows.Forms.Control control)
		{
			try
			{
				System.Security.Permissions.UIPermission permission = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);
				if (Utilities.CanAssert)
					permission.Assert();

				return control.GetContainerControl();
			}
			catch (System.Security.SecurityException)
			{
				return null;
			}
		}
		#endregion GetContainerControl

        #region GetContextMenuSourceControl

        internal static Control GetContextMenuSourceControl( ContextMenuStrip menu )
        {
            try
            {
                System.Security.Permissions.UIPermission permission = new System.Security.Permissions.UIPermission( System.Security.Permissions.UIPermissionWindow.AllWindows );
                if ( Utilities.CanAssert )
                    permission.Assert( );

                return menu.SourceControl;
            }
            catch ( System.Security.SecurityException )
            {
                return null;
            }
        }

        #endregion // GetContextMenuSourceControl

		#region GetImageAreaRectForOfficeXP
		internal static Rectangle GetImageAreaRectForOfficeXP(Rectangle menuItemAreaRectInsideBorders, MenuAgentBase menuAgent, object context)
		{
			// Starts from the inside-border rectangle and keeps its X. Only the width is rebuilt,
			// from the image plus padding, outer menu padding and the check column.
			Rectangle iconAreaRect = menuItemAreaRectInsideBorders;

			// the width should include the image and its padding
			if (menuAgent.ShouldShowImages(context))
			{
				//	if the image is smaller that the icon rect width, set the
				//  iconAreaRect to the size of the image plus padding
				Size imageSize = menuAgent.GetImageSize(context);
				// Example: a 16-pixel image with 3 + 3 padding gives a width of 22, before any
				// menu padding or check column is added.
				iconAreaRect.Width = imageSize.Width + (menuAgent.Metrics.MenuitemImagePaddingLeft + menuAgent.Metrics.MenuitemImagePaddingRight); 
			}
			else
			{
				// With images hidden the column can still be non-zero from padding or the check
				// column.
				iconAreaRect.Width = 0;
			}

			// account for the extra padding around the menuitem area
			if (menuAgent.IncludePaddingAroundMenuItems)
				iconAreaRect.Width += menuAgent.Metrics.PaddingAroundMenuitem;

            // When there is a check column, move the image over by a bit to account for the
            // area between the check column and the image.
            //
            if (menuAgent.ShouldShowAddRemoveCheckColumn(context))
            {
                // The fixed 2 adds a gap between the check column and the image.
                iconAreaRect.Width += 2 + menuAgent.ToolbarsManager.CheckMarkElementSize.Width;
            }

			// account for the extra padding
			if (menuAgent.IncludePaddingAroundMenuItems)
			{
				iconAreaRect.Y += menuAgent.Metrics.PaddingAroundMenuitem;
				// Padding is removed from both top and bottom, so the height shrinks by twice
				// PaddingAroundMenuitem while Y moves down once.
				iconAreaRect.Height -= 2 * menuAgent.Metrics.PaddingAroundMenuitem;
			}

			return iconAreaRect;
		}
		#endregion GetImageAreaRectForOfficeXP

        #region GetParent

        internal static Control GetParent(Control control)
        {
            try
            {
                System.Security.Permissions.UIPermission permission = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);
                if (Utilities.CanAssert)
                    permission.Assert();

                return control.Parent;
            }
            catch (System.Security.SecurityException)
            {
                return null;
            }
        }
        #endregion GetParent

		#region GetMdiParent

		internal static Form GetMdiParent(Form form)
		{
			try
			{
				System.Security.Permissions.UIPermission permission = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);
				if (Utilities.CanAssert)
					permission.Assert();

				return form.MdiParent;
			}
			catch (System.Security.SecurityException)
			{
				return null;
			}
		}
		#endregion GetMdiParent

		#region GetName
		/// <summary>
		/// Prefers the design-time site name over Control.Name. An empty name is reported as null,
		/// so callers only need to test for null.
		/// </summary>
		internal static string GetName(Control control)
		{
			string name = null;
			if (control != null)
			{
				if (control.Site != null && control.Site.Name != null)
					name = control.Site.Name;
				else
					name = control.Name;
			}

			return string.IsNullOrEmpty(name) ? null : name;
		}
		#endregion GetName

		#region GetOwner
		internal static Form GetOwner(Form form)
		{
			try
			{
				System.Security.Permissions.UIPermission permission = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);
				if (Utilities.CanAssert)
					permission.Assert();

				return form.Owner;
			}
			catch (System.Security.SecurityException)
			{
				return null;
			}
		}
		#endregion GetOwner

		#region GetWeakReferenceTarget
		/// <summary>
		/// IsAlive is checked first so a collected target returns null. The target can still be
		/// collected between the check and the read, which also yields null.
		/// </summary>
		internal static object GetWeakReferenceTarget(WeakReference weakRef)
		{
			try
			{
				if (weakRef == null || !weakRef.IsAlive)
					return null;

				return weakRef.Target;
			}
			catch (InvalidOperationException)
			{
			}
			return null;
		}
		#endregion GetWeakReferenceTarget

        #region InterpolateValue

        /// <summary>
		/// Calculates a linear interpolation of a value in a source range to its corresponding value in a destination
		/// range.
		/// </summary>
		/// <param name="sourceRangeStart">The start value of the source range.</param>
		/// <param name="sourceRangeEnd">The end/stop value of the source range.</param>
		/// <param name="sourceValue">The value which is part of the source range which is of interest.</param>
		/// <param name="destinationRangeStart">The start of the destination range.</param>
		/// <param name="destinationRangeEnd">The end of the destination range.</param>
		/// <param name="ensureInRange">Whether the intra-interpolated destination value should be pegged to the destination range if it falls outside the range.</param>
		/// <returns>The corresponding destination value for the provided source value.</returns>
		/// <remarks>
		/// <para>The primary purpose of this method is to allow you to calculate an in-between value in one range from an associated value in another range.
		/// A few examples:</para>
		/// <ul>
		/// <li>Calculate a color in-between two colors based upon a percentage/fraction.</li>
		/// <li>Calculate a specific color value given a value from 0 to 255.</li>
		/// <li>Calculate the height of an object given another object's height to the same scale.</li>
		/// </ul>
		/// <p class="body">In the above examples, the color example could be accomplished by providing the following values:
		/// <i>sourceRangeStart</i>=0, <i>sourceRangeEnd</i>=100, <i>sourceValue</i> = 55, <i>destinationRangeStart</i>=<see cref="Color.Red">Red</see>, and
		/// <i>destinationRangeEnd</i>=<see cref="Color.Orange">Orange</see>. This would return a color along the spectrum from red to orange (as defined by the underlying
		/// maps and paint within the framework; in general the color would be slightly closer to red).</p>
		/// <p class="body">The second example (specific color value given a number) could be accomplished by providing
		/// the following values:
		/// <i>sourceRangeStart</i>=0, <i>sourceRangeEnd</i>=255, <i>sourceValue</i> = 100, <i>destinationRangeStart</i>=<see cref="Color.Red">Red</see>, and
		/// <i>destinationRangeEnd</i>=<see cref="Color.Orange">Orange</see>. The calculation indicates that the source value lies 39% of the way between the source range.
		/// The resultant color will also be 39% along the color spectrum, this time based upon the indicated color range. In this case, the resultant color
		/// would be slightly closer to orange than red.</p>
		/// <p class="body">The last example (calculating the height of an object relative to another object with a fixed height) shows how this method can be used
		/// for non-color values. In the prescribed example above it returns the height of a square such that if the height of the source range
		/// was the height of a individual dot pixel and the height of the destination range was 13 pixels, the height of the resultant square would span 
		/// the 39% between the two height measurements.</p>
		/// <para>If the <i>ensureInRange</i> parameter is <b><i>false</i></b> and the <i>sourceValue</i> falls outside the <i>sourceRange</i>, the interpolation
		/// will simply continue outside the range indicated to the corresponding destination value.</para>
		/// </remarks>
		internal static int InterpolateValue(	int sourceRangeStart,
													int sourceRangeEnd,
													int sourceValue,
													int destinationRangeStart,
													int destinationRangeEnd,
													bool ensureInRange )
		{
			// If the source range is zeroed out, the interpolated value will also be zeroed.
			//
			if ( sourceRangeStart == sourceRangeEnd ||
				 destinationRangeStart == destinationRangeEnd )
				return destinationRangeStart;

			// Calculate the length of the source range.
			//
			//	sourceRangeStart ------------------- sourceRangeEnd
			//					 <--- rangeLength --->
			//
			int rangeLength = sourceRangeEnd - sourceRangeStart;

			// Calculate the distance of the source value from the start of the source range.
			//
			//	sourceRangeStart ------- sourceValue -------------- sourceRangeEnd
			//					 <--- sourceValueLength --->
			//
			int sourceValueLength = sourceValue - sourceRangeStart;

			// Calculate the fractional representation of the source value within the source range.
			//
			double sourceValueFraction = (double)sourceValueLength / rangeLength;

			// Calculate the length of the destination value based upon the destination range span.
			//
			//	destinationRangeStart ----- destinationRangeEnd
			//					 <- rangeLength ->
			//
			int destinationLength = destinationRangeEnd - destinationRangeStart;

			// Calculate the distance of the desired value along the destination range in order to maintain the same ratio as the source value
			// has to the source range. 
			//
			int destinationValueLength = (int)System.Math.Round( sourceValueFraction * destinationLength );

			// Add this distance to the start of the destination range.
			//
			int destinationValue = destinationRangeStart + destinationValueLength;

			// Peg the destination value to a valid range if requested by the user.
			//
			if ( ensureInRange )
			{
				// The bounds are ordered first so clamping also works for descending destination
				// ranges, such as 255 down to 0.
				int lowerBound = System.Math.Min( destinationRangeStart, destinationRangeEnd );
				int upperBound = System.Math.Max( destinationRangeStart, destinationRangeEnd );

				destinationValue = Math.Max( destinationValue, lowerBound );
				destinationValue = Math.Min( destinationValue, upperBound );
            }

            return destinationValue;
		}
		#endregion // InterpolateValue

		#region InterpolateValueInverted

		internal static int InterpolateValueInverted( int sourceRangeStart,
															int sourceRangeEnd,
															int sourceValue,
															int destinationRangeStart,
															int destinationRangeEnd,
															bool ensureInRange )
		{
			// Source start and end are swapped so the mapping runs backwards. With source 0 to 10,
			// destination 0 to 100 and a value of 3, the result is 70 instead of 30.
			return ToolbarsManagerUtilities.InterpolateValue( sourceRangeEnd,
				sourceRangeStart,
				sourceValue,
				destinationRangeStart,
				destinationRangeEnd,
				ensureInRange );
		}
		#endregion InterpolateValueInverted

		#region IsNullOrEmpty
		internal static bool IsNullOrEmpty(string value)
		{
			return value == null || value.Length == 0;
		}
		#endregion IsNullOrEmpty

		#region ParseFormattedText
		internal static FormattedLinkLabel.ParsedFormattedTextValue ParseFormattedText(string rawText, bool throwError)
		{
			// Null or empty text gives null without invoking the parser.
			if (rawText == null || rawText.Length == 0)
				return null;

			Exception exception = null;
			FormattedLinkLabel.ParsedFormattedTextValue parsedValue = FormattedLinkLabel.ParsedFormattedTextValue.Parse(rawText, FormattedLinkLabel.ParsedFormattedTextValue.ValueType.FormattedText, out exception);

			if (exception == null)
				return parsedValue;

			// A parse error is rethrown only on request; otherwise the caller just sees null.
			if (throwError)
				throw exception;

			return null;
		}
		#endregion ParseFormattedText

		#region PointFromLParam
		internal static Point PointFromLParam(IntPtr lParam)
		{
			int lParamInteger = unchecked((int)lParam.ToInt64());
			// Each 16-bit half is cast to short before widening so coordinates left of or above a
			// monitor origin come back negative; a low word of 0xFFF6 yields X = -10 rather than
			// 65526.
			return new Point((short)(lParamInteger & 0xFFFF),
							 (short)((lParamInteger >> 16) & 0xFFFF));
		}
		#endregion PointFromLParam

		#region RefreshLastElementEntered
		internal static void RefreshLastElementEntered(System.Windows.Forms.Control ctrl)
		{
			IUltraControlElement element = ctrl as IUltraControlElement;

			if (element != null)
				if (element.MainUIElement != null)
					if (element.MainUIElement.LastElementEntered != null)
						element.MainUIElement.RefreshLastElementEntered();
		}
		#endregion RefreshLastElementEntered

		#region SetActiveControl
		internal static void SetActiveControl(System.Windows.Forms.IContainerControl container, System.Windows.Forms.Control activeControl)
		{
			try
			{
				container.ActiveControl = activeControl;
			}
			catch (System.Security.SecurityException)
			{
			}
		}

		#endregion SetActiveControl

		#region SetControlCapture
		internal static void SetControlCapture(Control control, bool capture)
		{
			// Nothing is done when the capture state already matches, which avoids needless
			// capture changes.
			if (control.Capture == capture)
				return;

			// Releasing capture is done directly with no fallback, so a SecurityException while
			// releasing reaches the caller.
			if (!capture)
			{
				control.Capture = capture;
				return;
			}

			try
			{
				control.Capture = capture;
			}
			catch (System.Security.SecurityException)
			{
				try
				{
					// SetCapture needs an existing handle; reading Handle would otherwise force
					// one to be created.
					if (control.IsHandleCreated)
						NativeWindowMethods.SetCaptureApi(control.Handle);
				}
				catch (System.Security.SecurityException)
				{
				}
			}
		}
		#endregion SetControlCapture

		#region SetCursorPosition

		internal static void SetCursorPosition(Point screenPosition)
		{ 
			try
			{
				// The managed setter is tried first; native SetCursorPos is the fallback when
				// permission is denied. A failure in both is ignored.
				Cursor.Position = screenPosition;
			}
			catch (System.Security.SecurityException)
			{
				try
				{
					NativeWindowMethods.SetCursorPosApi(screenPosition);
				}
				catch (System.Security.SecurityException)
				{
				}
			}
		}
		#endregion SetCursorPosition

        #region SetParent
        internal static void SetParent(Control control, Control newParent)
        {
            // Font autoscaling is switched off while reparenting so the move into a parent with a
            // different font does not rescale the container. Font mode is restored afterward.
            ContainerControl container = control as ContainerControl;
            if (container != null && container.AutoScaleMode == AutoScaleMode.Font)
            {
                container.AutoScaleMode = AutoScaleMode.None;

                control.Parent = newParent;

                container.AutoScaleMode = AutoScaleMode.Font;
            }
            else
            {
                control.Parent = newParent;
            }
        }
        #endregion // SetParent

        #region ValidateKeyTip
        internal static void ValidateKeyTip(ref string keyTip)
		{
			if (keyTip != null)
			{
				// A key tip may hold at most 3 characters. An empty tip is stored as null, and
				// null passes through unchanged.
				if (keyTip.Length > 3)
				{
					throw new ArgumentException(
                        Shared.SR.GetString("KeyTipTooLong"),
						"value");
				}
				if (keyTip.Length == 0)
					keyTip = null;
			}
		}
		#endregion ValidateKeyTip

		#region VerifyPermission
		internal static void VerifyPermission(System.Security.IStackWalk permission)
		{
			// The assert comes before the demand so this method's own frame is covered. The demand
			// still walks the callers above it, so it throws when any caller lacks the permission.
			if (Utilities.CanAssert)
				permission.Assert();

			ToolbarsManagerUtilities.VerifyPermissionHelper(permission);
		}

		private static void VerifyPermissionHelper(System.Security.IStackWalk permission)
		{
			// This function will attempt to evaluate whether
			// code has access to un-manged code by demanding
			// the unmanagedCode permission
			// (even if code has been asserted)
			//
			permission.Demand();
		}
		#endregion VerifyPermission

		#region ResolveVistaMenuItemities

		internal static void ResolveVistaMenuItemAppearanceDefaults(ref AppearanceData appearance,
				ref AppearancePropFlags requestedProps, PopupItemInfo info)
		{
			// PopupItemInfo is a flag set, so Active and Selected can both be on. Active applies
			// first, and Selected may then add a bold font and its own colors for anything Active
			// did not already fill.
			bool selected =  (info & PopupItemInfo.Selected) != 0;
			bool isActive =  (info & PopupItemInfo.Active) != 0 ;

			// Separated so that Select and Highlighted is handled
			if( isActive )
			{
				if ((!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor)) 
					&& ( requestedProps & AppearancePropFlags.BackColor ) != 0)
				{
					appearance.BackColor = WindowsVistaColorTable.Colors.MenuItemHighlightOverlayColor;
					// The XOR clears the flag, and this is correct only because the test above
					// proves the flag is set. Clearing it tells later resolvers the property is
					// settled.
					requestedProps ^= AppearancePropFlags.BackColor;
				}

				if ((!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) )
					 && ( requestedProps & AppearancePropFlags.BackColor2 ) != 0)
				{
					appearance.BackColor2 = WindowsVistaColorTable.Colors.MenuItemHighlightOverlayColor2;
					requestedProps ^= AppearancePropFlags.BackColor2;
				}


				if ((!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) )
					 && ( requestedProps & AppearancePropFlags.BorderColor ) != 0)
				{
					appearance.BorderColor = WindowsVistaColorTable.Colors.MenuItemBorderHighlight;
					requestedProps ^= AppearancePropFlags.BorderColor;
				}

				if ((!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2) )
					 && ( requestedProps & AppearancePropFlags.BorderColor2 ) != 0)
				{
					appearance.BorderColor2 = WindowsVistaColorTable.Colors.MenuItemBorderHighlight2;
					requestedProps ^= AppearancePropFlags.BorderColor2;
				}
			}

			if( selected )
			{
				if ((!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) )
					 && ( requestedProps & AppearancePropFlags.BackColor ) != 0)
				{
					appearance.BackColor = Color.FromArgb(230,239,244);
					requestedProps ^= AppearancePropFlags.BackColor;
				}

				if ((!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) )
					 && ( requestedProps & AppearancePropFlags.BorderColor ) != 0)
				{
					appearance.BorderColor = Color.FromArgb(211,217,233);
					requestedProps ^= AppearancePropFlags.BorderColor;
				}

				if ((!appearance.HasPropertyBeenSet(AppearancePropFlags.FontBold) 
					 && ( requestedProps & AppearancePropFlags.FontBold) != 0 ))
				{
					appearance.FontData.Bold = DefaultableBoolean.True;
					requestedProps ^= AppearancePropFlags.FontBold;
				}
			}

			// If either select or highlight change the gradient 
			if( ( selected || isActive )
				&& !appearance.HasPropertyBeenSet(  AppearancePropFlags.BackGradientStyle ) 
				&& ( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 )
			{
				// Any selected or highlighted state uses a vertical gradient unless the caller
				// already set or did not request a gradient style.
				appearance.BackGradientStyle = GradientStyle.Vertical;
				requestedProps ^= AppearancePropFlags.BackGradientStyle;
			}
		}
  #endregion //ResolveVistaMenuItemities

		#region GetLocalizedShortcutString

		public static string GetLocalizedShortcutString( Shortcut shortcut )
		{
			// Non-English cultures use the shared localized text; English uses the Keys converter
			// names. The cast relies on Shortcut values matching Keys combinations.
			if ( "en" != System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName )
				return Utilities.GetLocalizedShortcutString( shortcut );

			return System.ComponentModel.TypeDescriptor.GetConverter( typeof( Keys ) ).ConvertToString( (Keys)shortcut );
		}

		#endregion // GetLocalizedShortcutString

		#region GetToolOwnerType
		/// <summary>
		/// Order matters where types derive from one another: the first matching check wins, so a
		/// more derived type must be tested before its base.
		/// </summary>
		public static ToolOwnerType GetToolOwnerType(object toolOwner)
		{
			if (null == toolOwner)
				return ToolOwnerType.None;

			if (toolOwner is Infragistics.Win.UltraWinToolbars.UltraToolbarsManager)
				return ToolOwnerType.ToolbarsManager;

			if (toolOwner is Infragistics.Win.UltraWinToolbars.UltraToolbar)
				return ToolOwnerType.Toolbar;

			if (toolOwner is Infragistics.Win.UltraWinToolbars.PopupMenuTool)
				return ToolOwnerType.PopupMenu;

			if (toolOwner is Infragistics.Win.UltraWinToolbars.RibbonGroup)
				return ToolOwnerType.RibbonGroup;

			if (toolOwner is Infragistics.Win.UltraWinToolbars.ApplicationMenuFooterToolbar)
				return ToolOwnerType.ApplicationMenuFooterToolbar;

			if (toolOwner is Infragistics.Win.UltraWinToolbars.ApplicationMenuLeftArea)
				return ToolOwnerType.ApplicationMenuLeftArea;

			if (toolOwner is Infragistics.Win.UltraWinToolbars.ApplicationMenuRightArea)
				return ToolOwnerType.ApplicationMenuRightArea;

			if (toolOwner is Infragistics.Win.UltraWinToolbars.MiniToolbar)
				return ToolOwnerType.MiniToolbar;

            // >>> Navigation Bars
			if (toolOwner is Infragistics.Win.UltraWinToolbars.NavigationToolbar)
				return ToolOwnerType.NavigationToolbar;
            // <<< Navigation Bars
			
			if (toolOwner is Infragistics.Win.UltraWinToolbars.QuickAccessToolbar)
				return ToolOwnerType.QuickAccessToolbar;

			if (toolOwner is Infragistics.Win.UltraWinToolbars.RibbonTabItemToolbar)
				return ToolOwnerType.RibbonTabItemToolbar;

            // Anything unrecognised, including null, maps to None.
            if (toolOwner is NavigationMenu)
                return ToolOwnerType.ApplicationMenu2010NavigationMenu;

			return ToolOwnerType.None;
		}
		#endregion GetToolOwnerType

		#region DrawRegionedAreaForGlass

		/// <summary>
		/// Added for AERO support. UIElements which support transparent regions call this method
		/// from the Draw method.
		/// </summary>
		/// <param name="glassDockArea">ISupportGlass interface of the element if it implements ISupportGlass.</param>
		/// <param name="element">The element from which this method is called.</param>
		/// <param name="drawParams">Draw parameters.</param>
		public static bool DrawRegionedAreaForGlass( ISupportGlass glassDockArea, UIElement element,
			ref UIElementDrawParams drawParams )
		{
			if ( null == glassDockArea || !glassDockArea.HasTransparentRegion )
				return false;

			Region clipTransparentRegion = glassDockArea.TransparentRegion;

			// The Region getter is disposed below, so it is treated as a new copy owned by this
			// method. Xor then changes only that copy.
			Region elementRegion = element.Region;
			try
			{
				// XOR with the transparent region leaves the painted area outside the glass part.
				// GetBounds gives its outer box, so the whole box is filled, not the exact shape.
				elementRegion.Xor( clipTransparentRegion );

				RectangleF boundsRect = elementRegion.GetBounds( drawParams.Graphics );
				// Bounds are truncated to int, so fractional edges can lose up to a pixel.
				Rectangle bounds = new Rectangle( (int)boundsRect.Left, (int)boundsRect.Top,
					(int)boundsRect.Width, (int)boundsRect.Height );

				drawParams.DrawBackColor( bounds );
			}
			finally
			{
				if ( null != elementRegion )
					elementRegion.Dispose( );
			}

			return true;
		}

		#endregion // DrawRegionedAreaForGlass

		#region PopulateMenuItemsCollection
		internal static void PopulateMenuItemsCollection(MenuItemsCollection menuItems,
												ToolsCollection tools,
												MenuItemBase[] oldMenuItems)
		{
			foreach (ToolBase tool in tools)
			{
				if (tool.VisibleResolved == false)
					continue;

				ToolBase underlyingTool = tool.UnderlyingTool;
				// A tool with no underlying tool stops the whole pass. Later tools and the
				// new-tool placeholder are then skipped, although the empty item below may still
				// be added.
				if (underlyingTool == null)
					return;

				underlyingTool.AddMenuItems(tool, menuItems, oldMenuItems);
			}

			ToolBase newToolPlaceHolder = tools.NewToolPlaceHolder;
			if ( null != newToolPlaceHolder )
				newToolPlaceHolder.AddMenuItems( newToolPlaceHolder, menuItems, oldMenuItems );

			// If empty then add the "(Empty)" menu item.
			//
			if (menuItems.Count < 1)
			{
				EmptyMenuItem emptyMenuItem = new EmptyMenuItem( tools.Owner );

				menuItems.Add(emptyMenuItem);
			}

		}
		#endregion // PopulateMenuItemsCollection

        #region DrawRegionedBackgroundImageForGlass

        internal static bool DrawRegionedBackgroundImageForGlass( ISupportGlass glassDockArea, UIElement element,
            ref UIElementDrawParams drawParams )
        {
            if ( null == glassDockArea || !glassDockArea.HasTransparentRegion )
                return false;

            Region clipTransparentRegion = glassDockArea.TransparentRegion;

            Region elementRegion = element.Region;
            try
            {
                elementRegion.Xor( clipTransparentRegion );

                RectangleF boundsRect = elementRegion.GetBounds( drawParams.Graphics );
                Rectangle bounds = new Rectangle( (int)boundsRect.Left, (int)boundsRect.Top,
                    (int)boundsRect.Width, (int)boundsRect.Height );

				// Changed the rect to draw if we have a border with an alpha of zero. In that case,
				// the element's RectInsideBorders is likely going to be different then the Rect
				// so setting the destRec to the RectInsideBorders isn't going to get us what we 
				// want.
				//
				Rectangle destRect = drawParams.AppearanceData.BorderAlpha == Alpha.Transparent
					? drawParams.Element.Rect
					: drawParams.Element.RectInsideBorders;

                drawParams.DrawImageBackground( ref drawParams.AppearanceData, destRect, bounds, drawParams.Element.Enabled );
            }
            finally
            {
                if ( null != elementRegion )
                    elementRegion.Dispose( );
            }

            return true;
        }

        #endregion // DrawRegionedBackgroundImageForGlass

		// Added a way to serialize appearances that are derived from manager's Appearances collection.
		// 
		#region SetAppearanceHolderCollection

		public static void SetAppearanceHolderCollection( AppearanceHolder holder, UltraToolbarsManager manager )
		{
			// If the holder already has a collection or if the manager specified is null, 
			// then don't change the holder's collection.
			// 
			if ( null == manager || null != holder.Collection )
				return;

			holder.Collection = manager.Appearances;
		}

		#endregion // SetAppearanceHolderCollection

		#region ShouldToolbarsManagerRenderCustomGlassArea

		/// <summary>
		/// Determines whether the given form display style supports custom glass area rendering.
		/// </summary>
		/// <param name="formDisplayStyle">Specify the form display style.</param>
		public static bool ShouldToolbarsManagerRenderCustomGlassArea( FormDisplayStyle formDisplayStyle )
		{
			return Infragistics.Win.UltraWinToolbars.FormDisplayStyle.RoundedSizable == formDisplayStyle
				|| Infragistics.Win.UltraWinToolbars.FormDisplayStyle.StandardWithRibbon == formDisplayStyle;
		}

		#endregion // ShouldToolbarsManagerRenderCustomGlassArea

		#region ResolveSplitMonitorAction

		internal static SplitMonitorAction ResolveSplitMonitorAction( MultiMonitorDropDownBehavior multiMonitorBehavior, SplitMonitorAction defaultSplitMonitorAction )
		{
			// Every value other than Default is cast directly, so the two enums must share their
			// numeric values.
			return MultiMonitorDropDownBehavior.Default == multiMonitorBehavior
				? defaultSplitMonitorAction
				: (SplitMonitorAction)multiMonitorBehavior;
		}

		#endregion // ResolveSplitMonitorAction

		#region AreLayeredWindowsSupported

		internal static bool AreLayeredWindowsSupported
		{
			get
			{
				return OSFeature.Feature.IsPresent( System.Windows.Forms.OSFeature.LayeredWindows );
			}
		}

		#endregion // AreLayeredWindowsSupported 

		#region IsWindows7OrLater

		public static bool IsWindows7OrLater
		{
			get
			{
				// According to msdn at http://msdn2.microsoft.com/en-us/library/zdee4b3y.aspx
				// Environment.OSVersion.Version is the best way to check the Windows version number.
				// 
				Version v = Environment.OSVersion.Version;

				// Windows 7 is version 6.1, so any major above 6, or 6 with minor at least 1,
				// qualifies. Under compatibility shims the reported version may be lower.
				if ( v.Major > 6 || ( 6 == v.Major && v.Minor >= 1 ) )
					return true;

				return false;
			}
		}

		#endregion // IsWindows7OrLater 

		#region ApplicationName

		internal static string ApplicationName
		{
			get
			{
				string productName = Application.ProductName;
				// An empty or missing product name falls back to a localized default string.
				if ( null == productName || productName.Length <= 0 )
					return Shared.SR.GetString( "DefaultApplicationName" );

				return productName;
			}
		}

		#endregion // ApplicationName 
	}
}
