using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinScrollBar;


namespace Infragistics.Win.Touch
{
    /// <summary>
    /// Class used to store gesture scroll / drag data.
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class GestureInfo
    {
        /// <summary>
        /// Drag threshold as width by height in pixels; it is not read anywhere in this file.
        /// </summary>
        internal static readonly Size DragSize = new Size(8, 16);

        /// <summary>
        /// Upper bound on how many items one scroll step may move; it is not read anywhere in this
        /// file.
        /// </summary>
        internal const int MAX_ITEMS_PER_SCROLL = 16;

        /// <summary>
        /// Initializes a new instance of the <see cref="GestureInfo"/> class.
        /// </summary>
        /// <param name="horizontalScrollBar">The horizontal scrollbar.</param>
        /// <param name="verticalScrollBar">The vertical scroll bar.</param>
        /// <param name="supportedModes">The supported modes.</param>
        /// <param name="containerElement">The container element.</param>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public GestureInfo(
            ScrollBarInfo horizontalScrollBar,
            ScrollBarInfo verticalScrollBar,
            GestureModes supportedModes,
            UIElement containerElement)
        {
            this.HorizontalScrollBar = horizontalScrollBar;
            this.VerticalScrollBar = verticalScrollBar;
            this.SupportedModes = supportedModes;
            this.ContainerElement = containerElement;
        }

        #region Public Properties

        /// <summary>
        /// Gets the horizontal scroll bar.
        /// </summary>
        /// <value>The horizontal scroll bar.</value>
        internal ScrollBarInfo HorizontalScrollBar
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the vertical scroll bar.
        /// </summary>
        /// <value>The vertical scroll bar.</value>
        internal ScrollBarInfo VerticalScrollBar
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the supported modes.
        /// </summary>
        /// <value>The supported modes.</value>
        internal GestureModes SupportedModes
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the container element.
        /// </summary>
        /// <value>The container element.</value>
        internal UIElement ContainerElement
        {
            get;
            private set;
        }
        #endregion //Public Properties

        #region Static Methods

        #region GetTaper

        internal static int GetTaper(int value, int min, int max)
        {
            return GetTaper(value, min, max, false);
        }

        /// <summary>
        /// Maps value on a 0..max scale to an exponential curve between min and max. For value 8,
        /// min 1, max 16: factor 0.5, ln(16) is about 2.77, so 16 / e^1.39 is about 4.
        /// </summary>
        internal static int GetTaper(int value, int min, int max, bool invert)
        {
            // Zero value or zero max means no movement; this also keeps the division below from
            // running with a zero max.
            if (value == 0 || max == 0)
                return 0;

            double factor = value / (double)max;

            // using the entire range is way too high, so we'll cap at 1
            factor = Math.Min(factor, 1);

            // constrain the factor so that it doesn't come to ~0, which would mean no scrolling at all.
            factor = Math.Max(factor, 0.01f);

            // With invert, small values give results near max and large values give results near
            // min.
            if (invert)
                factor = 1 - factor;

            // Only magnitudes matter from here on, so a negative min or max is treated as
            // positive.
            min = Math.Abs(min);
            max = Math.Abs(max);

            // the arbitrary divisor that we use to determine the range of values to taper against
            double dlg = Math.Log(max / min);
            factor = Math.Abs(factor * dlg);
            int tapered = (int)(max / Math.Pow(Math.E, factor));

            // Clamping keeps the result inside [min, max] whatever the curve produces.
            tapered = Math.Min(tapered, max);
            tapered = Math.Max(tapered, min);

            return tapered;
        }
        #endregion //GetTaper

        #region CanStartGesture

        /// <summary>
        /// Determines whether a gesture can be started from a given element. Provided in case an application wants to override.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>true if a gesture can be started from the element; otherwise false.</returns>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool CanStartGesture(UIElement element)
        {
            if (element == null)
                return false;

            // if we begin a scroll, pan or select from one of the following elements
            // we run the risk of invoking a typeless drag & drop and a pan gesture simultaneously
            // and / or locking the horizontal / vertical scrollbars. Prevent that by saying that we
            // cannot initiate a scroll, pan or select for these elements...
            if (element is HeaderUIElementBase ||
                element is ButtonUIElementBase ||
                element is ScrollButtonUIElement ||
                element is ScrollThumbUIElement ||
                element is SplitterUIElement)
            {
                return false;
            }

            return true;
        }
        #endregion //CanStartGesture

        #region GetDragScrollTaper

        /// <summary>
        /// Gets the distance tapered to a percentage value.
        /// </summary>
        /// <param name="distance"></param>
        /// <param name="screenSize"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static int GetDragScrollTaper(int distance, int screenSize, int max)
        {
            // A zero distance means no drag, so no scrolling.
            if (distance == 0)
                return 0;

            // a bit arbitrary, but about 1/6 of the screen is a threshold of 100%.
            // this allows for constant scrolling when a select only scrollbar is moved to the far edge of the screen.
            double factor = screenSize == 0 ? 1 : (double)distance / (screenSize * 0.167f);
            factor = Math.Min(factor, 1.0);

            // apply the tapering algorithm to the factor...
            int tapered = (int)(max * factor);
            // Inverted taper followed by max minus result makes output grow with distance and
            // never fall below 1. For max 16 at full distance: factor 1, tapered 16, inverted
            // taper 16, result max(0, 1) = 1.
            int result = GestureInfo.GetTaper(tapered, 1, max, true);
            // Mirrors the inverted taper back so longer drags scroll faster; the floor of 1 keeps
            // scrolling alive at the edge.
            result = Math.Max(max - result, 1);

            return result;
        }
        #endregion //GetDragScrollTaper

        #region CreateGestureManager

        /// <summary>
        /// Creates the gesture manager.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns>An instance of the GestureManager.</returns>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static IDisposable CreateGestureManager(Control control)
        {
            // Returns the plain manager when the OS has no touch support or creating the
            // touch-aware one fails.
            return GestureManager.Create(control);
        }
        #endregion //CreateGestureManager

        #endregion //Static Methods

        #region PanDelta Class

        /// <summary>
        /// A wrapper class used to hold the delta of a pan gesture.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public class PanDelta
        {
            /// <summary>
            /// Constructor and Initialize are split so one instance can be reused for each scroll
            /// step.
            /// </summary>
            internal PanDelta(int delta)
            {
                this.Initialize(delta);
            }

            internal void Initialize(int delta)
            {
                this.Delta = delta;
            }

            /// <summary>
            /// The delta by which scrolling occurred.
            /// </summary>
            public int Delta { get; private set; }
        }
        #endregion  //PanDelta Class
    }
}
