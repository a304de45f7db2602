using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Generic;

namespace Infragistics.Win
{
    /// <summary>
    /// A helper class that provides methods for accessing DPI scaled SystemInformation values.
    /// </summary>
    public static class ScaledSystemInformation
    {
        /// <summary>
        /// Builds C# source text with one Get method for each accepted SystemInformation property.
        /// Each method has the same shape as the hand-written methods below: a region, an XML doc
        /// comment, and a body that passes the raw value to DpiUtilities.ConvertToScaledDpi. A
        /// method added by hand should keep that shape.
        /// </summary>
        private static void GenerateMethodsFromSystemInformation()
        {
            Type type = typeof(SystemInformation);
            // GetProperties returns only public properties, and in no guaranteed order.
            PropertyInfo[] props = type.GetProperties();

            StringBuilder sb = new StringBuilder();

            List<PropertyInfo> unsortedProps = new List<PropertyInfo>();
            foreach (PropertyInfo prop in props)
                unsortedProps.Add(prop);

            // This is the same list, not a copy, because Sort works in place. Sorting by name
            // keeps the output order the same between runs.
            List<PropertyInfo> sortedProps = unsortedProps;
            // String.CompareTo compares using the current culture, so the order can differ between
            // cultures for names that differ only in ways the culture treats specially.
            sortedProps.Sort(delegate(PropertyInfo prop1, PropertyInfo prop2) { return prop1.Name.CompareTo(prop2.Name); });

            foreach (PropertyInfo prop in sortedProps)
            {
                if (IsValidProperty(prop))
                {
                    // Puts a line break between methods, but none before the first one.
                    if (sb.Length > 0)
                        sb.Append(Environment.NewLine);

                    string returnType = null;
                    if (prop.PropertyType.IsAssignableFrom(typeof(int)))
                        returnType = "int";
                    else if (prop.PropertyType.IsAssignableFrom(typeof(Size)))
                        returnType = "Size";
                    else if (prop.PropertyType.IsAssignableFrom(typeof(Rectangle)))
                        returnType = "Rectangle";

                    sb.AppendFormat("#region Get{0}", prop.Name);
                    sb.AppendLine();
                    sb.Append("/// <summary>");
                    sb.AppendLine();
                    sb.AppendFormat("/// Gets the SystemInformation.{0} and scales it based on the control's Dpi.", prop.Name);
                    sb.AppendLine();
                    sb.Append("/// </summary>");
                    sb.AppendLine();
                    sb.Append("/// <param name=\"control\"></param>");
                    sb.AppendLine();
                    sb.AppendFormat("/// <returns>The SystemInformation.{0} scaled based on the control's Dpi.</returns>", prop.Name);
                    sb.AppendLine();
                    // Placeholder {0} is the property name and {1} is the return type. The
                    // arguments are passed name first, so keep the indices matched when editing
                    // the template.
                    sb.AppendFormat("public static {1} Get{0}(Control control)", prop.Name, returnType);
                    sb.AppendLine();
                    sb.Append("{");
                    sb.AppendLine();
                    // The tab indents the emitted body by one level inside its braces.
                    sb.AppendFormat("\treturn DpiUtilities.ConvertToScaledDpi(control, SystemInformation.{0});", prop.Name);
                    sb.AppendLine();
                    sb.Append("}");
                    sb.AppendLine();
                    sb.AppendFormat("#endregion // Get{0}", prop.Name);
                    sb.AppendLine();
                }
            }
        }

        /// <summary>
        /// Determines whether the specified property represents an interger SystemInformation value.
        /// </summary>
        /// <param name="prop">The PropertyInfo to evaluate.</param>
        private static bool IsValidProperty(PropertyInfo prop)
        {
            // IsAssignableFrom(typeof(int)) is true for int and for any type int converts to by
            // reference, such as object or an interface it implements, so it is not only an exact
            // match. A property of any other type returns false whatever its name.
            if (prop.PropertyType.IsAssignableFrom(typeof(int)) ||
                prop.PropertyType.IsAssignableFrom(typeof(Size)))
            {
                // A name is accepted only if it is listed in the first group. Any other property,
                // including one added to SystemInformation later, falls through to false and must
                // be added here before a method is generated for it.
                switch (prop.Name)
                {
                    // Pixel dimensions of screen elements. These grow with the display resolution,
                    // so they are scaled.
                    case "VerticalScrollBarWidth":
                    case "HorizontalScrollBarHeight":
                    case "CaptionHeight":
                    case "VerticalScrollBarThumbHeight":
                    case "HorizontalScrollBarThumbWidth":
                    case "IconSize":
                    case "CursorSize":
                    case "MenuHeight":
                    case "VerticalScrollBarArrowHeight":
                    case "HorizontalScrollBarArrowWidth":
                    case "MinimumWindowSize":
                    case "CaptionButtonSize":
                    case "BorderSize":
                    case "FixedFrameBorderSize":
                    case "WorkingArea":
                    case "KanjiWindowHeight":
                    case "PrimaryMonitorSize":
                    case "FrameBorderSize":
                    case "MinWindowTrackSize":
                    case "DoubleClickSize":
                    case "IconSpacingSize":
                    case "Border3DSize":
                    case "MinimizedWindowSpacingSize":
                    case "SmallIconSize":
                    case "ToolWindowCaptionHeight":
                    case "ToolWindowCaptionButtonSize":
                    case "MenuButtonSize":
                    case "MinimizedWindowSize":
                    case "MaxWindowTrackSize":
                    case "PrimaryMonitorMaximizedWindowSize":
                    case "DragSize":
                    case "MenuCheckSize":
                    case "IconHorizontalSpacing":
                    case "IconVerticalSpacing":
                    case "MouseHoverSize":
                    case "CaretWidth":
                    case "VerticalFocusThickness":
                    case "HorizontalFocusThickness":
                    case "VerticalResizeBorderThickness":
                    case "HorizontalResizeBorderThickness":
                    case "SizingBorderWidth":
                    case "SmallCaptionButtonSize":
                    case "MenuBarButtonSize":
                        return true;

                    // Times, counts, speeds, mouse button state and factors. These are not pixel
                    // lengths, and scaling them by resolution would give wrong values. They end at
                    // false, the same as any unlisted name.
                    case "MouseWheelScrollLines":
                    case "DoubleClickTime":
                    case "MouseButtons":
                    case "MonitorCount":
                    case "FontSmoothingContrast":
                    case "FontSmoothingType":
                    case "KeyboardDelay":
                    case "KeyboardSpeed":
                    case "MouseHoverTime":
                    case "MouseSpeed":
                    case "MenuShowDelay":
                    case "ActiveWindowTrackingDelay":
                    case "BorderMultiplierFactor":
                    case "CaretBlinkTime":
                    case "MouseWheelScrollDelta":
                    case "VirtualScreen":
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// Retrieves the size of a threedimensional border in pixels.
        /// </summary>
        /// <param name="control">The control.</param>	
        public static Size GetBorder3DSize(Control control)
        {
            // The return type matches SystemInformation.Border3DSize, which is a Size, so the Size
            // overload of ConvertToScaledDpi is chosen. The int getters below pick the int
            // overload the same way. A getter's return type must follow the type of its property,
            // or the call binds to a different overload or does not compile.
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.Border3DSize);
        }

        /// <summary>
        /// Retrieves the thickness, in pixels, of a flat-style window or system control border.
        /// </summary>
        /// <param name="control">The control.</param>
        public static Size GetBorderSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.BorderSize);
        }

        /// <summary>
        /// Retrieves the size of the caption buttons, in pixels.
        /// </summary>
        /// <param name="control">The control.</param>
        public static Size GetCaptionButtonSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.CaptionButtonSize);
        }

        /// <summary>
        /// Retrieves the height of the normal caption area of a window, in pixels.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static int GetCaptionHeight(Control control)
        {
            // CaptionHeight is an int, so the int overload is used and one value is scaled.
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.CaptionHeight);
        }

        /// <summary>
        /// Gets the width, in pixels, of the Control caret.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static int GetCaretWidth(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.CaretWidth);
        }

        /// <summary>
        /// Retrieves the default size of a cursor, in pixels.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static Size GetCursorSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.CursorSize);
        }

        /// <summary>
        /// Retrieves the width, in pixels, of the rectangle within which two successive mouse clicks must fall to generate a DoubleClick event.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static Size GetDoubleClickSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.DoubleClickSize);
        }

        /// <summary>
        /// Retrieves the width, in pixels, of the rectangle within which the mouse pointer has to stay for generating a drag event.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static Size GetDragSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.DragSize);
        }

        /// <summary>
        /// Retrieves the border size of a window with a BorderStyle of FixedSingle.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static Size GetFixedFrameBorderSize(Control control)
        {
            // FixedFrameBorderSize and FrameBorderSize are separate metrics and are read
            // separately. One should not stand in for the other.
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.FixedFrameBorderSize);
        }
        /// <summary>
        /// Retrieves the size of a window frame.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static Size GetFrameBorderSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.FrameBorderSize);
        }
        /// <summary>
        /// Retrieves the width of the left and right edges of the focus rectangle drawn by the DrawFocusRectangle method.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static int GetHorizontalFocusThickness(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.HorizontalFocusThickness);
        }
        /// <summary>
        /// Retrieves the thickness of the horizontal resize window border.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static int GetHorizontalResizeBorderThickness(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.HorizontalResizeBorderThickness);
        }
        /// <summary>
        /// Retrieves the width, in pixels, of the arrow bitmap on a horizontal scroll bar.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static int GetHorizontalScrollBarArrowWidth(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.HorizontalScrollBarArrowWidth);
        }
        /// <summary>
        /// Retrieves the height, in pixels, of a horizontal scroll bar.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static int GetHorizontalScrollBarHeight(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.HorizontalScrollBarHeight);
        }
        /// <summary>
        /// Retrieves the width, in pixels, of the thumb box on a horizontal scroll bar.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static int GetHorizontalScrollBarThumbWidth(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.HorizontalScrollBarThumbWidth);
        }
        /// <summary>
        /// Gets the horizontal spacing, in pixels, between icons.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static int GetIconHorizontalSpacing(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.IconHorizontalSpacing);
        }
        /// <summary>
        /// Retrieves the size, in pixels, that the system must use to draw icons.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static Size GetIconSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.IconSize);
        }
        /// <summary>
        /// Retrieves the width and height, in pixels, to be used when the Desktop Manager makes a grid of icons.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static Size GetIconSpacingSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.IconSpacingSize);
        }
        /// <summary>
        /// Retrieves the vertical spacing, in pixels, between icons.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static int GetIconVerticalSpacing(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.IconVerticalSpacing);
        }
        /// <summary>
        /// Retrieves the height, in pixels, of the Kanji window at the bottom of the screen.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static int GetKanjiWindowHeight(Control control)
        {
            // This is read and scaled for every caller, even on systems where the value may be
            // zero. Zero stays a value the caller has to handle.
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.KanjiWindowHeight);
        }
        /// <summary>
        /// Retrieves the maximum size, in pixels, of a window that has a caption and sizing borders.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static Size GetMaxWindowTrackSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.MaxWindowTrackSize);
        }
        /// <summary>
        /// Retrieves the default size, in pixels, of a Multiple Document Interface (MDI) toolbar button.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static Size GetMenuBarButtonSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.MenuBarButtonSize);
        }
        /// <summary>
        /// Retrieves the size, in pixels, of a Multiple Document Interface (MDI) toolbar button.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static Size GetMenuButtonSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.MenuButtonSize);
        }

        /// <summary>
        /// Retrieves the size, in pixels, of a menu checkmark.
        /// </summary>
        /// <param name="control">The control.</param>
        public static Size GetMenuCheckSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.MenuCheckSize);
        }

        /// <summary>
        /// Retrieves the height of a single-line menu bar, in pixels.
        /// </summary>
        /// <param name="control">The control.</param>
        public static int GetMenuHeight(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.MenuHeight);
        }

        /// <summary>
        /// Retrieves the size, in pixels, of the dimensions of a minimized window.
        /// </summary>
        /// <param name="control">The control.</param>
        public static Size GetMinimizedWindowSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.MinimizedWindowSize);
        }

        /// <summary>
        /// Retrieves the size, in pixels, of the grid that Windows uses to position minimized windows on the desktop.
        /// </summary>
        /// <param name="control">The control.</param>
        public static Size GetMinimizedWindowSpacingSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.MinimizedWindowSpacingSize);
        }

        /// <summary>
        /// Retrieves the minimum tracking size, in pixels, of a window.
        /// </summary>
        /// <param name="control">The control.</param>
        public static Size GetMinWindowTrackSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.MinWindowTrackSize);
        }

        /// <summary>
        /// Retrieves the minimum window size, in pixels.
        /// </summary>
        /// <param name="control">The control.</param>
        public static Size GetMinimumWindowSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.MinimumWindowSize);
        }

        /// <summary>
        /// Retrieves the width, in pixels, of the rectangle within which the mouse pointer has to stay for a mouse hover message to be generated.
        /// </summary>
        /// <param name="control">The control.</param>
        public static Size GetMouseHoverSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.MouseHoverSize);
        }

        /// <summary>
        /// Retrieves the dimensions, in pixels, of the maximized window on the primary display monitor.
        /// </summary>
        /// <param name="control">The control.</param>
        public static Size GetPrimaryMonitorMaximizedWindowSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.PrimaryMonitorMaximizedWindowSize);
        }

        /// <summary>
        /// Retrieves the dimensions, in pixels, of the primary display monitor.
        /// </summary>
        /// <param name="control">The control.</param>
        public static Size GetPrimaryMonitorSize(Control control)
        {
            // Primary monitor values describe the whole screen, yet they are scaled with the
            // resolution of the given control's display, like every other getter here.
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.PrimaryMonitorSize);
        }

        /// <summary>
        /// Gets the sizing border width, in pixels, of a border that can be resized using a pointing device, such as a mouse.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static int GetSizingBorderWidth(Control control)
        {
            // Its value is read from SystemInformation at each call, so a change to the system
            // setting shows up on the next call without any caching.
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.SizingBorderWidth);
        }

        /// <summary>
        /// Retrieves the height and width, in pixels, of Multiple Document Interface (MDI) child button.
        /// </summary>
        /// <param name="control">The control.</param>
        public static Size GetSmallCaptionButtonSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.SmallCaptionButtonSize);
        }

        /// <summary>
        /// Retrieves the recommended size, in pixels, of a small icon.
        /// </summary>
        /// <param name="control">The control.</param>
        public static Size GetSmallIconSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.SmallIconSize);
        }

        /// <summary>
        /// Retrieves the height and width, in pixels, of a tool window's caption button.
        /// </summary>
        /// <param name="control">The control.</param>
        public static Size GetToolWindowCaptionButtonSize(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.ToolWindowCaptionButtonSize);
        }

        /// <summary>
        /// Retrieves the height, in pixels, of a tool window's caption area.
        /// </summary>
        /// <param name="control">The control.</param>
        public static int GetToolWindowCaptionHeight(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.ToolWindowCaptionHeight);
        }

        /// <summary>
        /// Retrieves the width of the top and bottom edges of the focus rectangle drawn by the DrawFocusRectangle method.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static int GetVerticalFocusThickness(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.VerticalFocusThickness);
        }

        /// <summary>
        /// Retrieves the thickness of the vertical resize window border.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static int GetVerticalResizeBorderThickness(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.VerticalResizeBorderThickness);
        }

        /// <summary>
        /// Retrieves the height, in pixels, of the arrow bitmap on a vertical scroll bar.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static int GetVerticalScrollBarArrowHeight(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.VerticalScrollBarArrowHeight);
        }

        /// <summary>
        /// Retrieves the height, in pixels, of the thumb box on a vertical scroll bar.
        /// </summary>
        /// <param name="control">The control.</param>		
        public static int GetVerticalScrollBarThumbHeight(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.VerticalScrollBarThumbHeight);
        }

        /// <summary>
        /// Retrieves the width, in pixels, of a vertical scroll bar.
        /// </summary>
        /// <param name="control">The control.</param>
        public static int GetVerticalScrollBarWidth(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, SystemInformation.VerticalScrollBarWidth);
        }

        #region GetScrollButtonSize

        /// <summary>
        /// Gets the size of a scroll button, made of the vertical scroll bar width and the horizontal scroll bar height, scaled based on the control's Dpi.
        /// </summary>
        /// <param name="control">The control.</param>
        public static Size GetScrollButtonSize(Control control)
        {
            // The width comes from the vertical bar and the height from the horizontal bar. Size
            // takes the width first, so swapping the two arguments would transpose the button.
            // Both dimensions go through a single conversion call for the same control.
            return DpiUtilities.ConvertToScaledDpi(control, new Size(SystemInformation.VerticalScrollBarWidth, SystemInformation.HorizontalScrollBarHeight));
        }

        #endregion // GetScrollButtonSize
    }
}
