/*
 * Builds and runs the right-click menu of an UltraScrollBar, with commands to scroll to the
 * clicked point, to either edge, by a page or by a line. The constructor creates seven command
 * items in four groups, each wired to a private handler. Each time the menu opens, OnPopup records
 * the mouse point in the scrollbar's client coordinates and relabels the items to suit the bar's
 * orientation. The Scroll Here handler later scrolls to that stored point. The other handlers pick
 * the Up/Left or Down/Right button by orientation, call the matching ScrollBarInfo method, then
 * call EndScroll.
 */
namespace Infragistics.Win.UltraWinScrollBar
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.IGControls;
    using System.ComponentModel;
    using Infragistics.Shared;

    [ToolboxItem(false)]
    public class ScrollContextMenu : IGContextMenu
    {
        #region Constructor
        internal ScrollContextMenu(UltraScrollBar scrollBar)
        {
            // The context menu always uses its RightToLeft setting, even when right-to-left is disabled
            // on the scrollbar, which breaks its menu items. Force the Style to System.
            this.Style = MenuStyle.System;

            // A null scrollBar throws ArgumentNullException with no parameter name; the field is
            // assigned only here, so later reads of it see a non-null bar.
            if (scrollBar == null)
                throw new ArgumentNullException();

            this.scrollBar = scrollBar;

            // These starting texts are the vertical labels; OnPopup swaps them for the horizontal
            // ones each time the menu opens on a horizontal bar.
            this.scrollHereMenuItem = new IGMenuItem(SR.GetString("ScrollContextMenuScrollHere"), new EventHandler(this.OnScrollHere));
            this.topLeftEdgeMenuItem = new IGMenuItem(SR.GetString("ScrollContextMenuTop"), new EventHandler(this.OnTopLeftEdge));
            this.bottomRightEdgeMenuItem = new IGMenuItem(SR.GetString("ScrollContextMenuBottom"), new EventHandler(this.OnBottomRightEdge));
            this.pageUpLeftMenuItem = new IGMenuItem(SR.GetString("ScrollContextMenuPageUp"), new EventHandler(this.OnPageUpLeft));
            this.pageDownRightMenuItem = new IGMenuItem(SR.GetString("ScrollContextMenuPageDown"), new EventHandler(this.OnPageDownRight));
            this.scrollUpLeftMenuItem = new IGMenuItem(SR.GetString("ScrollContextMenuScrollUp"), new EventHandler(this.OnScrollUpLeft));
            this.scrollDownRightMenuItem = new IGMenuItem(SR.GetString("ScrollContextMenuScrollDown"), new EventHandler(this.OnScrollDownRight));

            // Each "-" item is a separator, so the menu reads: scroll here, then the edges, then
            // the pages, then the lines.
            this.MenuItems.AddRange(new MenuItem[]
                {
                    this.scrollHereMenuItem,
                    new IGMenuItem("-"),
                    this.topLeftEdgeMenuItem,
                    this.bottomRightEdgeMenuItem,
                    new IGMenuItem("-"),
                    this.pageUpLeftMenuItem,
                    this.pageDownRightMenuItem,
                    new IGMenuItem("-"),
                    this.scrollUpLeftMenuItem,
                    this.scrollDownRightMenuItem
                });
        }
        #endregion Constructor

        #region Base Class Overrides

            #region RightToLeft

        /// <summary>
        /// The getter reports the owning scrollbar's setting, so the menu lays out the same way as
        /// its bar; a value passed to the setter goes to the base but is not what the getter
        /// returns.
        /// </summary>
        public override RightToLeft RightToLeft
        {
            get
            {
                return this.scrollBar.RightToLeft;
            }
            set
            {
                base.RightToLeft = value;
            }
        }

            #endregion // RightToLeft

            #region OnPopup

        protected override void OnPopup(EventArgs e)
        {
            if (this.scrollBar != null)
            {
                // For a bar that is disposing or disposed, PointToClient is not called; the stored
                // point falls back to Point.Empty and Scroll Here is greyed out.
                if (this.scrollBar.Disposing || this.scrollBar.IsDisposed)
                {
                    this.position = Point.Empty;
                    this.scrollHereMenuItem.Enabled = false;
                }
                else
                {
                    // Control.MousePosition is in screen coordinates. Example: bar client origin
                    // at screen (100,200), mouse at (110,260) gives position (10,60); Scroll Here
                    // is enabled only while that point is inside the bar's client rectangle.
                    this.position = this.scrollBar.PointToClient(Control.MousePosition); 
                    this.scrollHereMenuItem.Enabled = this.scrollBar.ClientRectangle.Contains(this.position);
                }

                // True selects the Top/Bottom/Page Up/Scroll Up family of labels; false selects
                // the Left Edge/Right Edge/Page Left/Scroll Left family.
                bool thumbScrollBarOrientation = this.scrollBar.Orientation == Orientation.Vertical;

                this.topLeftEdgeMenuItem.Text = thumbScrollBarOrientation ? 
                    SR.GetString("ScrollContextMenuTop") : 
                    SR.GetString("ScrollContextMenuLeftEdge");
                this.bottomRightEdgeMenuItem.Text = thumbScrollBarOrientation ? 
                    SR.GetString("ScrollContextMenuBottom") : 
                    SR.GetString("ScrollContextMenuRightEdge"); 
                this.pageUpLeftMenuItem.Text = thumbScrollBarOrientation ? 
                    SR.GetString("ScrollContextMenuPageUp") : 
                    SR.GetString("ScrollContextMenuPageLeft"); 
                this.pageDownRightMenuItem.Text = thumbScrollBarOrientation ? 
                    SR.GetString("ScrollContextMenuPageDown") : 
                    SR.GetString("ScrollContextMenuPageRight"); 
                this.scrollUpLeftMenuItem.Text = thumbScrollBarOrientation ? 
                    SR.GetString("ScrollContextMenuScrollUp") : 
                    SR.GetString("ScrollContextMenuScrollLeft"); 
                this.scrollDownRightMenuItem.Text = thumbScrollBarOrientation ? 
                    SR.GetString("ScrollContextMenuScrollDown") : 
                    SR.GetString("ScrollContextMenuScrollRight");
            }
            // The base call comes after the relabelling, so anything it triggers already sees the
            // final item texts.
            base.OnPopup (e);
        }

            #endregion // OnPopup

            #region Dispose

        /// <summary>
        /// The flag is set before the base dispose runs, so IsDisposed already reads true during
        /// it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.isDisposed = true;
            base.Dispose (disposing);
        }

            #endregion // Dispose

        #endregion // Base Class Overrides


        #region Prop: IsDisposed

        /// <summary>
        /// Reports only the flag set by the Dispose override above.
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                return this.isDisposed;
            }
        }

        #endregion // Prop: IsDisposed

        #region Prop: UltraScrollBar

        public UltraScrollBar UltraScrollBar
        {
            get
            {
                return this.scrollBar;
            }
        }

        #endregion Prop: UltraScrollBar

        #region Event Handlers
        /// <summary>
        /// Uses the client point stored by the most recent OnPopup; before any popup it is (0,0).
        /// </summary>
        private void OnScrollHere(object sender, EventArgs e)
        {
            if(this.scrollBar == null)
                return;

            this.scrollBar.ScrollHere(this.position);
        }

        /// <summary>
        /// Up on a vertical bar, Left on a horizontal one; EndScroll follows so the scroll
        /// operation is closed after the single move, as in every handler below.
        /// </summary>
        private void OnTopLeftEdge(object sender, EventArgs e)
        {
            if(this.scrollBar == null)
                return;

            ScrollButton button = this.scrollBar.Orientation == Orientation.Vertical ? ScrollButton.Up : ScrollButton.Left;
            ScrollBarInfo scrollInfo = this.scrollBar.ScrollBarInfo;
            scrollInfo.MinMaxButtonPressed(button);
            scrollInfo.EndScroll();
        }

        /// <summary>
        /// Mirror of OnTopLeftEdge, using Down or Right.
        /// </summary>
        private void OnBottomRightEdge(object sender, EventArgs e)
        {
            if (this.scrollBar == null)
                return;

            ScrollButton button = this.scrollBar.Orientation == Orientation.Vertical ? ScrollButton.Down : ScrollButton.Right;
            ScrollBarInfo scrollInfo = this.scrollBar.ScrollBarInfo;
            scrollInfo.MinMaxButtonPressed(button);
            scrollInfo.EndScroll();
        }

        /// <summary>
        /// Same pattern as the edge handlers, but LargeIncrement moves by one page towards the top
        /// or left.
        /// </summary>
        private void OnPageUpLeft(object sender, EventArgs e)
        {
            if(this.scrollBar == null)
                return;

            ScrollButton button = this.scrollBar.Orientation == Orientation.Vertical ? ScrollButton.Up : ScrollButton.Left;
            ScrollBarInfo scrollInfo = this.scrollBar.ScrollBarInfo;
            scrollInfo.LargeIncrement(button);
            scrollInfo.EndScroll();
        }

        /// <summary>
        /// Mirror of OnPageUpLeft, using Down or Right.
        /// </summary>
        private void OnPageDownRight(object sender, EventArgs e)
        {
            if (this.scrollBar == null)
                return;

            ScrollButton button = this.scrollBar.Orientation == Orientation.Vertical ? ScrollButton.Down : ScrollButton.Right;
            ScrollBarInfo scrollInfo = this.scrollBar.ScrollBarInfo;
            scrollInfo.LargeIncrement(button);
            scrollInfo.EndScroll();
        }

        /// <summary>
        /// SmallIncrement moves by one line towards the top or left, then EndScroll closes the
        /// operation.
        /// </summary>
        private void OnScrollUpLeft(object sender, EventArgs e)
        {
            if(this.scrollBar == null)
                return;

            ScrollButton button = this.scrollBar.Orientation == Orientation.Vertical ? ScrollButton.Up : ScrollButton.Left;
            ScrollBarInfo scrollInfo = this.scrollBar.ScrollBarInfo;
            scrollInfo.SmallIncrement(button);
            scrollInfo.EndScroll();
        }
        /// <summary>
        /// Mirror of OnScrollUpLeft, using Down or Right.
        /// </summary>
        private void OnScrollDownRight(object sender, EventArgs e)
        {
            if (this.scrollBar == null)
                return;

            ScrollButton button = this.scrollBar.Orientation == Orientation.Vertical ? ScrollButton.Down : ScrollButton.Right;
            ScrollBarInfo scrollInfo = this.scrollBar.ScrollBarInfo;
            scrollInfo.SmallIncrement(button);
            scrollInfo.EndScroll();
        }
        #endregion // Event Handlers

        #region Private Vars

        /// <summary>
        /// Owning bar, set once in the constructor and read by RightToLeft, OnPopup and every
        /// handler.
        /// </summary>
        private UltraScrollBar scrollBar;

        /// <summary>
        /// Kept as fields so OnPopup can relabel and enable the items; the separators are not
        /// stored.
        /// </summary>
        private MenuItem scrollHereMenuItem;
        private MenuItem topLeftEdgeMenuItem;
        private MenuItem bottomRightEdgeMenuItem;
        private MenuItem pageUpLeftMenuItem;
        private MenuItem pageDownRightMenuItem;
        private MenuItem scrollUpLeftMenuItem;
        private MenuItem scrollDownRightMenuItem;

        /// <summary>
        /// Client-coordinate point taken at the last popup and consumed by OnScrollHere.
        /// </summary>
        private Point position = new Point(0, 0);
        private bool isDisposed = false;

        #endregion // Private Vars
    }
}
