using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinListView
{
    #region UltraListViewColumnHeaderUIElement Class

    /// <summary>
    /// A UIElement derived class used for rendering and interacting with the column header area of the UltraListView.
    /// </summary>
    public class UltraListViewColumnHeaderUIElement : HeaderUIElementBase
    {   
        #region Private Members

        UltraListView listView;
        UltraListViewColumnBase column;
        DefaultableBoolean isThemed;
        bool isStartingAdjustment;

        #endregion  //Private Members

        #region Constructor
        
        /// <summary>
        /// Initializes a new instance of the <see cref="UltraListViewColumnHeaderUIElement"/> class.
        /// </summary>
        /// <param name="parent">Parent element</param>
        /// <param name="column">The column represented by the element</param> 
        public UltraListViewColumnHeaderUIElement(UltraListViewColumnHeaderAreaUIElement parent, UltraListViewColumnBase column)
            : base(parent, true, true)
        {
            // The constructor goes through Initialize so a reused element and a new one end up in
            // the same state; Initialize also clears the cached theming flag.
            this.Initialize(column);
        }

        /// <summary>
        /// Initializes the specified column.
        /// </summary>
        /// <param name="column">The column.</param>
        public void Initialize(UltraListViewColumnBase column)
        {
            this.column = column;
            this.PrimaryContext = this.column;
            // Default means "not yet worked out", so IsThemed is computed again on first use after
            // every Initialize.
            this.isThemed = DefaultableBoolean.Default;
        }

        #endregion //Constructor

        #region Properties

            #region Column

        /// <summary>
        /// Returns the Column that the element is representing.
        /// </summary>
        public UltraListViewColumnBase Column { get { return this.column; } }

            #endregion //Column

            #region ListView

        /// <summary>
        /// Returns the UltraListView that owns the element.
        /// </summary>
        public UltraListView ListView
        {
            get
            {
                // Cached on first read; Control can be null while the element is not attached, and
                // then the next read tries again.
                if (this.listView == null)
                    this.listView = this.Control as UltraListView;

                return this.listView;
            }
        }

            #endregion //ListView

            #region BorderSides

        /// <summary>
        /// Returns the button borders
        /// </summary>
        public override Border3DSide BorderSides { get { return Border3DSide.All; } }

            #endregion //BorderSides

            #region BorderStyle

        /// <summary>
        /// Returns the border style of the button.
        /// </summary>
        public override UIElementBorderStyle BorderStyle { get { return this.ListView.ViewSettingsDetails.ColumnHeaderBorderStyleResolved; } }

            #endregion //BorderStyle

            #region ActiveThemeMouseTracking

        /// <summary>
        /// Determines if mouse over is tracked when the mouse cursor is actively over the button and the active OS theme has been requested.
        /// </summary>
        protected override bool ActiveThemeMouseTracking { get { return this.column != null; } }

            #endregion //ActiveThemeMouseTracking

            #region Adjustable

        /// <summary>
        /// Used to determine if <see cref="ApplyAdjustment"/> and related operations are supported by this element. Once determined
        /// that the element supports adjustments, a call to the <see cref="GetAdjustmentRange"/> method provides the derived element
        /// a way to return a helper object that defines the range of adjustment for the element.
        /// </summary>
        public override bool Adjustable { get { return true; } }

            #endregion //Adjustable

            #region RequiresSeparator

        /// <summary>
        /// Returns true if a separator element is required between this element and an adjacent element of the same type
        /// if both elements are regular elements (not sliders).
        /// </summary>
        protected override bool RequiresSeparator { get { return true; } }

            #endregion //RequiresSeparator

            #region ClipSelf

        /// <summary>
        /// A component side property that returns true if this element should clip the 
        /// foreground and borders when rendering to prevent overdrawing other elements.
        /// </summary>
        protected override bool ClipSelf { get { return true; } }

            #endregion //ClipSelf

            #region AllowSort (private)

        private bool AllowSort
        {
            get
            {
                if (this.column == null)
                    return false;

                return this.column.SettingsResolved.AllowSorting;
            }
        }

            #endregion //AllowSort (private)

            #region AllowResize (private)

        private bool AllowResize
        {
            get
            {
                if (this.column == null)
                    return false;

                return this.column.SettingsResolved.AllowSizing;
            }
        }

            #endregion //AllowResize (private)
            
            #region AllowMoving (private)

        private bool AllowMoving
        {
            get
            {
                if (this.column == null)
                    return false;

                return this.column.SettingsResolved.AllowMoving;
            }
        }

            #endregion //AllowMoving (private)      
      
            #region HeaderStyle

        /// <summary>
        /// Returns the style of the column headers.
        /// </summary>
        protected override HeaderStyle HeaderStyle
        {
            get
            {
                return this.ListView.ViewSettingsDetails.ColumnHeaderStyleResolved;
            }
        }

            #endregion //HeaderStyle

            #region UIRole

        /// <summary>
        /// Returns the active Role for the element.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                // Without an UltraListViewRole there is no application-styling role, and null is
                // returned instead of a role.
                UltraListViewRole role = this.ListView == null ? null : this.ListView.ComponentRole as UltraListViewRole;

                if (role == null)
                    return null;

                return role.GetRole(UltraListViewRoleInfo.ToInteger(UltraListViewApplicationStylingRole.ListViewColumnHeader));
            }            
        }

            #endregion //UIRole

            #region IsThemed (private)

        private bool IsThemed
        {
            get
            {
                // The result is cached as True or False. Changes to theme settings take effect
                // only after Initialize resets the flag.
                if (this.isThemed == DefaultableBoolean.Default)
                    this.isThemed = this.ListView != null && this.ListView.UseOsThemesResolved && this.HeaderStyle == HeaderStyle.XPThemed
                        ? DefaultableBoolean.True : DefaultableBoolean.False;

                return this.isThemed == DefaultableBoolean.True;
            }
        }

            #endregion //IsThemed (private)

        #endregion //Properties

        #region Base class Overrides

            #region DrawTheme

        /// <summary>
        /// Draws the UIElement or its outer area using OS theming calls if applicable
        /// </summary>
        /// <param name="drawParams">UIElementDrawParams instance</param>
        /// <returns>Returns true if OS theming was used to render the element or its outer area.</returns>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            // OS theming is used only when the list view resolves to using OS themes; otherwise
            // the caller draws the header itself.
            if (this.ListView.UseOsThemesResolved)
                return base.DrawTheme(ref drawParams);

            return false;
        }

            #endregion //DrawTheme

            #region InitAppearance

        /// <summary>
        /// Resets (and sets up the defaults)
        /// for the AppearanceData structure
        /// </summary>
        /// <param name="appearance">AppearanceData structure to be reset.</param>
        /// <param name="requestedProps">Flags specifying the properties to reset</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Resolve the column header appearance.
            if (this.column == null)
                this.ListView.ResolveColumnHeaderAppearance(ref appearance, ref requestedProps, false);
            else
                this.column.SettingsResolved.ResolveColumnHeaderAppearance(ref appearance, ref requestedProps, false);

            // Call the base class InitAppearance() method to let it resolve any unresolved
            // appearance properties. We need to do this first so that the AppearanceData
            // instance we pass to the ResolveColumnHeaderAppearanceUltimateDefaults(), below,
            // will contain the resolved BackColor property -- in case it was an Empty or ControlLight
            // color (or ControlLightLight color for higher bit-depth color schemes)
            base.InitAppearance(ref appearance, ref requestedProps);

            // Resolve the ultimate defaults. This is needed for the ultimate default for Text HAlignment and VAlignment and the
            // image transparent color and how our header styles relate to themes
            this.ListView.ResolveColumnHeaderAppearanceUltimateDefaults(ref appearance, ref requestedProps);
        }

            #endregion //InitAppearance

            #region PositionChildElements

        /// <summary>
        /// Called to allow any elements to position their child elements
        /// </summary>
        protected override void PositionChildElements()
        {
            // Keep the current children before dropping the collection, so the image, text and
            // sort indicator elements can be reused through ExtractExistingElement rather than
            // created again.
            UIElementsCollection oldElements = this.ChildElements;
            this.childElementsCollection = null;  // create fresh

            // A header with no column gets no children at all. The collection was already cleared
            // above, so old children do not survive.
            if (this.column == null)
                return;

            UltraListViewColumnBase column = this.Column;
            ColumnSettingsResolved settings = column.SettingsResolved;

            UltraListView listView = this.ListView;

            Rectangle rect = this.RectInsideBorders;

            string text                     = column.SettingsResolved.Text;
            Sorting sorting                 = this.column.Sorting;
            bool showSortIndicator          = settings.ShowSortIndicators && sorting != Sorting.None;

            AppearanceData appData = new AppearanceData();

            AppearancePropFlags flags =
                AppearancePropFlags.TextHAlign |
                AppearancePropFlags.TextVAlign |
                AppearancePropFlags.ImageHAlign |
                AppearancePropFlags.ImageVAlign |
                AppearancePropFlags.Image;

            // Alignment and image are resolved first because they decide where the image sits and
            // how much space is left for the text.
            this.InitAppearance(ref appData, ref flags);

            // The image is placed before the text so its width or height can be taken out of the
            // text area.
            ImageUIElement imageElem = this.GetImageUIElement(oldElements, ref appData);

            // adjust available space for image element
            Rectangle availableRect = rect;
            if (imageElem != null)
            {
                Size imagePadding = ControlMetrics.columnHeaderImagePadding;

                // Horizontal alignment wins. Only Center images look at vertical alignment, and a
                // Center/Middle image overlaps the text without shrinking its area. For example, a
                // 16-wide Left image with padding width 4 moves the text 20 to the right and makes
                // it 20 narrower.
                if (appData.ImageHAlign == HAlign.Left)
                {
                    availableRect.X += imageElem.Rect.Width + imagePadding.Width;
                    availableRect.Width -= imageElem.Rect.Width + imagePadding.Width;
                }
                else if (appData.ImageHAlign == HAlign.Right)
                {
                    availableRect.Width -= imageElem.Rect.Width + imagePadding.Width;
                }
                else if (appData.ImageVAlign == VAlign.Top)
                {
                    availableRect.Y += imageElem.Rect.Height + imagePadding.Height;
                    availableRect.Height -= imageElem.Rect.Height + imagePadding.Height;
                }
                else if (appData.ImageVAlign == VAlign.Bottom)
                {
                    availableRect.Height -= imageElem.Rect.Height + imagePadding.Height;
                }
            }

            // account for padding of the text element and there is a text label
            if (this.HeaderStyle != Infragistics.Win.HeaderStyle.WindowsXPCommand)
            {
                Size textPadding = ControlMetrics.columnHeaderTextPadding;
                availableRect.Inflate(textPadding.Width * -1, textPadding.Height * -1);
            }

            // Handled before getting the text element so space for the indicator can be 
            // accounted for.
            // 
            // handle sort indicator
            if (showSortIndicator)
            {
                Size imageSize = ControlMetrics.sortIndicatorSize;
                Size sortPadding = ControlMetrics.sortIndicatorPadding;
                // The indicator box is the glyph plus padding on both sides. For example, an 8x8
                // glyph with 2x1 padding gives a 12x10 box.
                Size indicatorSize = new Size(imageSize.Width + sortPadding.Width * 2, imageSize.Height + sortPadding.Height * 2);
                Rectangle indicatorRect = new Rectangle(
                    availableRect.Right - indicatorSize.Width,
                    availableRect.Top + availableRect.Height / 2 - indicatorSize.Height / 2,
                    indicatorSize.Width,
                    indicatorSize.Height);

                // An existing indicator is reused and re-initialized with the current sort
                // direction, which also clears its cached color.
                UltraListViewSortIndicatorUIElement sortIndicator = UIElement.ExtractExistingElement(oldElements, typeof(UltraListViewSortIndicatorUIElement), true) as UltraListViewSortIndicatorUIElement;
                if (sortIndicator == null)
                    sortIndicator = new UltraListViewSortIndicatorUIElement(this, sorting);
                else
                    sortIndicator.Initialize(sorting);

                sortIndicator.Rect = indicatorRect;
                this.ChildElements.Add(sortIndicator);

                // The text loses the indicator's width so the two never overlap.
                availableRect.Width -= indicatorSize.Width; // make room for indicator
            }      

            // The text gets only what is left after the image, the padding and the indicator.
            TextUIElement textElem = this.GetTextUIElement(oldElements, availableRect, ref appData);


            // now add our elements
            if (imageElem != null) 
                this.ChildElements.Add(imageElem);
            if (textElem != null) 
                this.ChildElements.Add(textElem);
        }

            #endregion //PositionChildElements

        #region SplitHeaderUIElement overrides

            #region SupportsLeftRightAdjustmentsFromPoint

        /// <summary>
        /// Used to determine if we support left right adjustment.
        /// </summary>
        /// <param name="point">Point to test</param>
        /// <returns>True if the element supports left right adjustments</returns>
        /// <remarks>
        /// <para class="body">This method will only be called if our HasLeftRightAdjustableArea returns true. It provides the element with
        /// the ability customize the area within the hit test point is returned by that method, so for example, we could indicate
        /// that we support adjustments only from a specific border.
        /// </para>
        /// </remarks>
        public override bool SupportsLeftRightAdjustmentsFromPoint(Point point)
        {
            // Horizontal resizing from the border is offered only when the column's resolved
            // settings allow sizing.
            if (this.column == null)
                return false;

            if (this.column.SettingsResolved.AllowSizing)
                return base.SupportsLeftRightAdjustmentsFromPoint(point);

            return false;
        }

            #endregion //SupportsLeftRightAdjustmentsFromPoint
            
            #region SupportsUpDownAdjustmentsFromPoint

        /// <summary>
        /// Used to determine if we support up down adjustment.
        /// </summary>
        /// <param name="point">Point to test</param>
        /// <returns>True if the element supports up down adjustments</returns>
        /// <remarks>
        /// <para class="body">This method will only be called if our HasUpDownAdjustableArea returns true. It provides the element with
        /// the ability customize the area within the hit test point is returned by that method, so for example, we could indicate
        /// that we support adjustments only from a specific border.
        /// </para>
        /// </remarks>
        public override bool SupportsUpDownAdjustmentsFromPoint(Point point)
        {
            // Column headers are never resized vertically.
            return false;
        }

            #endregion //SupportsUpDownAdjustmentsFromPoint

            #region ApplyAdjustment

        /// <summary>
        /// Called upon termination of a resize (move) operation. Provided a point representing the amount of change from where the
        /// thumb touched down at the start of the resize operation until the mouse button is released.
        /// </summary>
        /// <param name="delta">A point representing the amount of change from where the thumb touched down at the start of the 
        /// resize operation until the mouse button is released.</param>
        public override void ApplyAdjustment(Point delta)
        {
            if (this.column == null)
                return;
        
            int  width;

            float deltaX = delta.X;

            // The width is read before the zero check, but nothing is written when the delta is
            // zero, so SetWidth and any width-change handling are skipped.
            width        = this.column.SettingsResolved.Width;

            if (deltaX == 0)
                return;

            // The new width never falls below the minimum column width. For example, width 100 and
            // delta -90 give max(minimum, 10).
            width = Math.Max(ControlMetrics.minimumColumnWidth, width + (int)deltaX);

            this.column.SetWidth(width, ColumnResizingUIAction.AdjustableAreaDrag);
        }

            #endregion //ApplyAdjustment

            #region GetAdjustmentRange

        /// <summary>
        /// Provides a mechanism for the element to return range/physical position information that controls the amount of adjustment that can
        /// be performed by ApplyAdjustment and drives any visual UI.
        /// </summary>
        /// <param name="point">Point used to determined which adjustment switch to return.</param>
        /// <param name="range">UIElementAdjustmentRangeParams structure instance passed by reference</param>
        public override void GetAdjustmentRange(Point point, out UIElementAdjustmentRangeParams range)
        {
            // The range is always assigned first, because the out parameter must be set even when
            // there is no column.
            range = new UIElementAdjustmentRangeParams();

            if (this.column == null)
                return;

            UltraListViewColumnBase column = this.column;
            UltraListView listView = this.ListView;

            // Get working area
            //
            Rectangle clientRect = listView.ClientRectangle;
            // The drag limit on the right is the desktop work area that contains the list view,
            // not the control's own bounds.
            Rectangle workingArea = UIElement.GetDeskTopWorkArea(listView.RectangleToScreen(clientRect));

            Rectangle columnRect = this.Rect;
            Rectangle columnScreenRect = listView.RectangleToScreen(columnRect);

            int minColWidth = ControlMetrics.minimumColumnWidth;

            // Set the adjustment bar (skinny bar where the thumb is located during adjustment)
            range.leftRightAdjustmentBar = new Rectangle
                (
                point.X,
                clientRect.Top,
                1,
                clientRect.Height
                );

            // Set the max left
            range.maxDeltaLeft = (columnRect.Width - minColWidth) * -1;

            // Set the max right
            range.maxDeltaRight = workingArea.Right - columnScreenRect.Right;
        }

            #endregion //GetAdjustmentRange

            #region OnMouseDown

        /// <summary>
        /// Called when the left mouse button is pressed.
        /// </summary>
        /// <param name="e">Mouse event arguments</param>
        /// <param name="adjustableArea">True if the mouse is within the adjustable area</param>
        /// <param name="captureMouseForElement">Used to indicate that the element is initiating some operation and would like to become the mouse captured element.</param>
        /// <returns>Returns true if the event has been consumed by this element and should not be passed along to other elements in
        /// the mouse pipeline</returns>
        /// <remarks>
        /// <para class="body"> Derived elements can call SetMouseCapture to request that they receive the
        /// mousemove messages to perform their own tracking or operation.</para>
        /// </remarks>
        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // if the element for this column header was clicked, then select that column
            if (this.column != null)
                this.ListView.SelectionManager.SelectedColumn = this.column;

            // The column is selected before the base handling so that any adjustment or drag the
            // base starts sees the new selection.
            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }

            #endregion //OnMouseDown

            #region OnDoubleClick

        /// <summary>
        /// Called when the area represented by the element is double clicked.
        /// </summary>
        /// <param name="adjustableArea">True if the mouse is within the adjustable area</param>
        protected internal override void OnDoubleClick(bool adjustableArea)
        {
            // Auto-sizing happens only on a double-click over the resize border, and only when the
            // column has an auto-size mode other than None.
            if (adjustableArea)
            {
                UltraListViewColumnBase column = this.Column;
                ColumnSettingsResolved settings = column == null ? null : column.SettingsResolved;
                ColumnAutoSizeMode autoSizeMode = settings == null ? ColumnAutoSizeMode.None : settings.AutoSizeMode;

                if (autoSizeMode != ColumnAutoSizeMode.None)
                {
                    UltraListView listView = this.ListView;

                    if (listView != null)
                    {
                        ColumnResizingEventArgs e = new ColumnResizingEventArgs(this.column, ColumnResizingUIAction.AdjustableAreaDoubleClick);

                        // ColumnResizing is raised first with the double-click action, and a
                        // handler can cancel the auto-resize through e.Cancel.
                        listView.EventManager.FireEvent(UltraListViewEventIds.ColumnResizing, e);

                        if (!e.Cancel)
                            column.PerformAutoResize(autoSizeMode, false);
                    }
                }
            }

            // The base handler runs whether or not an auto-resize took place.
            base.OnDoubleClick(adjustableArea);
        }

        internal void OnDoubleClickInternal(bool adjustableArea)
        {
            // Lets code in the same assembly trigger the protected double-click handling.
            this.OnDoubleClick(adjustableArea);
        }

            #endregion //OnDoubleClick

            #region CanStartAdjustment

        /// <summary>
        /// Returns true if an adjustment of size if possible for this element under the current environment.
        /// Could be used to determine if the mouse is within the active adjustable area.
        /// </summary>
        /// <param name="e">Mouse event args</param>
        /// <returns>True if an adjustment of size if possible for this element under the current environment.</returns>
        protected override bool CanStartAdjustment(MouseEventArgs e)
        {
            if (this.column == null)
                return false;

            // Must agree with SupportsLeftRightAdjustmentsFromPoint so a drag can start only where
            // the resize cursor is offered.
            return this.column.SettingsResolved.AllowSizing;
		}

            #endregion //CanStartAdjustment

            #region OnNewDeltaX

        /// <summary>
        /// Overriden.
        /// </summary>
        protected override void OnNewDeltaX(int newDeltaX)
        {
            base.OnNewDeltaX(newDeltaX);

            // Only fire the event if the mouse has actually been dragged.
            //
            if (this.isStartingAdjustment && newDeltaX != 0 && this.column != null)

            {
                // The flag is cleared before the event is raised, so later moves do not raise it
                // again even if the handler cancels.
                this.isStartingAdjustment = false;

                // Fire UltraListView.ColumnResizing event 
                UltraListView listView = this.ListView;
                if (listView != null)
                {
                    ColumnResizingEventArgs e = new ColumnResizingEventArgs
                        (this.column, ColumnResizingUIAction.AdjustableAreaDrag);

                    listView.EventManager.FireEvent(UltraListViewEventIds.ColumnResizing, e);

                    if (e.Cancel)
                    {
                        // On cancel, mouse capture is released and the capture is reported as
                        // aborted, which ends the drag without applying a width.
                        this.ControlElement.TerminateCapture();
                        this.OnCaptureAborted();
                    }
                }
            }            
        }

            #endregion //OnNewDeltaX
  
            #region GetAdjustableCursor

        /// <summary>
        /// Returns the cursor used when in the adjustable area of the element
        /// </summary>
        /// <param name="point">Point that the cursor is positioned over</param>
        /// <returns>Cursor to display</returns>
        public override Cursor GetAdjustableCursor(Point point)
        {
            ColumnAutoSizeMode autoSizeMode = (this.Column != null && this.Column.SettingsResolved != null) ?
                this.Column.SettingsResolved.AutoSizeMode : ColumnAutoSizeMode.None;

            // Columns that can auto-size show the VSplit cursor over the border as a hint that a
            // double-click resizes them. Other columns use the base cursor.
            if (autoSizeMode != ColumnAutoSizeMode.None && this.SupportsLeftRightAdjustmentsFromPoint(point))
                return Cursors.VSplit;

            return base.GetAdjustableCursor(point);
        }

            #endregion //GetAdjustableCursor

            #region OnElementAdjustmentAborted

        /// <summary>
        /// Called when an element sets its adjusting mode to false.
        /// </summary>
        public override void OnElementAdjustmentAborted()
        {
            // An aborted adjustment must not leave the flag set, or the next drag's first move
            // would be treated as a continuation.
            this.isStartingAdjustment = false;
        }

            #endregion //OnElementAdjustmentAborted

            #region DrawImageBackground

        /// <summary>
        /// Overriden. Called when the element has an associated image the 
        /// element wnats to draw.
        /// </summary>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            // Drawing the image background is skipped unless the column has its own header
            // appearance with an image background for the current enabled state.
            if (this.column == null)
                return;

            // if there is no appearance or no image background, there is nothing to draw, so
            // leave right now
            if (!this.column.HasHeaderAppearance || this.column.HeaderAppearance.GetImageBackground(this.Enabled) == null)
                return;

            base.DrawImageBackground(ref drawParams);
        }

            #endregion //DrawImageBackground

            #region DrawForeground

        /// <summary>
        /// Draws the element.
        /// </summary>
        /// <param name="drawParams">The draw params.</param>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            base.DrawForeground(ref drawParams);

            UltraListViewColumnDragManager dragManager = this.listView.ColumnDragManager;
            // Only the header under the drop point during a column drag gets a marker.
            if (dragManager.IsDragInProgress && dragManager.DropTargetColumn == this.column)
            {
                Rectangle dragArrowRect = this.Rect;
                ColumnDragDirection dragDirection = dragManager.DragDirection;
                // A 2-pixel bar marks the insertion side. For a header at X=50 with width 100,
                // Before fills X 50–51 and After fills X 148–149.
                switch (dragDirection)
                {
                    case ColumnDragDirection.Before:
                        dragArrowRect.Width = 2;
                        break;
                    case ColumnDragDirection.After:
                        dragArrowRect.X = dragArrowRect.Right - 2;
                        dragArrowRect.Width = 2;
                        break;
                    default:
                        break;
                }
                // When the direction is undetermined, no marker is drawn, even though the full
                // header rectangle was prepared.
                if (dragDirection != ColumnDragDirection.Undetermined)
                    drawParams.Graphics.FillRectangle(SystemBrushes.HotTrack, dragArrowRect);
            }
        }       

            #endregion //DrawForeground

            #region OnElementAdjustmentStart

        /// <summary>
        /// Called when the element is about to be adjustsed. Gives the element a chance to initialize any resize information.
        /// </summary>
		protected override void OnElementAdjustmentStart(bool isUpDownAdjustment, bool initialUpDownAdjustmentPointInBottomBorder, bool isLeftRightAdjustment, bool initialLeftRightAdjustmentPointInRightBorder)
		{
			base.OnElementAdjustmentStart(isUpDownAdjustment, initialUpDownAdjustmentPointInBottomBorder
			, isLeftRightAdjustment, initialLeftRightAdjustmentPointInRightBorder);		

			// Set after the base call so the next non-zero OnNewDeltaX raises ColumnResizing once
			// for this drag.
			this.isStartingAdjustment = true;
		}

			#endregion //OnElementAdjustmentStart       
        
            #region IntersectInvalidRect

        /// <summary>
        /// Returns the intersection of the invalid rect with the combined rectangle of the
        /// elements representing the header border and the column border.
        /// </summary>
        /// <param name="invalidRect">Invalid region</param>
        /// <param name="rightToLeftOffset">Offset for right to left.</param>
        /// <param name="zoomFactor">Zoom factor when dealing with printing.</param>        
        protected override System.Drawing.Rectangle IntersectInvalidRect(System.Drawing.Rectangle invalidRect, int rightToLeftOffset, float zoomFactor)
        {
            // Themed headers clip invalidation to the whole control's inner area, scaled by the
            // zoom factor, rather than to this header's own rectangle.
            if (this.IsThemed)
            {
                ControlUIElementBase controlElement = this.ControlElement;
                Rectangle visiblePart = controlElement.RectInsideBorders;

                return Rectangle.Intersect(invalidRect, Infragistics.Win.Utilities.GetRectangleForZoomFactor(visiblePart, zoomFactor, false));
            }

            return base.IntersectInvalidRect(invalidRect, rightToLeftOffset, zoomFactor);
        }

            #endregion //IntersectInvalidRect

        #endregion //SplitHeaderUIElement overrides

        #endregion //Base class Overrides

        #region Private/Internal Methods

            #region GetImageUIElement
    
        private ImageUIElement GetImageUIElement(UIElementsCollection oldElements, ref AppearanceData appData)
        {
            UltraListView listView = this.ListView;

            // The image comes from the resolved appearance, using the header image list to look up
            // indexed images.
            Image image = appData.GetImage(listView.ViewSettingsDetails.ColumnHeaderImageList);

            // is the image null, then leave right away
            if (image == null)
                return null;

            Rectangle rect = this.RectInsideBorders;
            Size padding = ControlMetrics.columnHeaderImagePadding;

            ImageUIElement imageUIElem = UIElement.ExtractExistingElement(oldElements, typeof(ImageUIElement), true) as ImageUIElement;

            if (imageUIElem == null)
                imageUIElem = new ImageUIElement(this, image);
            else
                imageUIElem.Image = image;

            // now get the size of the image being rendered
            Size size = listView.ViewSettingsDetails.ColumnHeaderImageSize;
            // A header image size with a zero width or height shows no image.
            if (size.Width == 0 || size.Height == 0)
                return null;

            // compute the aspect ratio
            double aspect = size.Width / size.Height;

            // constrain the size by the rectangle
            size.Height = Math.Min(size.Height, rect.Height - padding.Height * 2);
            if (size.Height < image.Height)
                size.Height = (int)(size.Width / aspect);

            // compute the center point
            Point center = new Point(rect.Left + (rect.Width) / 2, rect.Top + (rect.Height) / 2);

            // Items appearance image horizontal alignment and image size
            int x = (appData.ImageHAlign == HAlign.Left) ? rect.Left + padding.Width :
                (appData.ImageHAlign == HAlign.Center) ? center.X - size.Width / 2 :
                rect.Right - size.Width - padding.Width;

            int y = (appData.ImageVAlign == VAlign.Top) ? rect.Top + padding.Height :
                (appData.ImageVAlign == VAlign.Middle) ? center.Y - size.Height / 2 :
                rect.Bottom - size.Height - padding.Height;

            imageUIElem.Rect = new Rectangle(new Point(x, y), size);

            UltraListViewItemAppearanceManager.MapImageTransparentColor(imageUIElem, listView.ImageTransparentColorResolved);

            // Scaled is set whenever the laid-out size differs from the image's own size in either
            // dimension.
            imageUIElem.Scaled = size.Width != image.Size.Width || size.Height != image.Size.Height;

            return imageUIElem;
        }

            #endregion //GetImageUIElement
     
            #region GetTextUIElement

        private TextUIElement GetTextUIElement(UIElementsCollection oldElements, Rectangle containingRect, ref AppearanceData appData)
        {
            if (this.column == null)
                return null;

            UltraListView listView = this.ListView;
            Rectangle rect  = this.RectInsideBorders;

            string text = this.column.SettingsResolved.Text;
            // Null or empty header text produces no text element, and the space computed for it
            // stays unused.
            if (text == null || text.Length == 0) 
                return null;

            TextUIElement textUIElem = UIElement.ExtractExistingElement(oldElements, typeof(TextUIElement), true) as TextUIElement;

            if (textUIElem == null)
                textUIElem = new TextUIElement(this, text);
            else
                textUIElem.Text = text;

            // The text uses the reduced rectangle from PositionChildElements, not the full inner
            // rectangle read above.
            textUIElem.Rect = containingRect;
            textUIElem.TextHAlign = appData.TextHAlign;
            textUIElem.TextVAlign = appData.TextVAlign;
            // Header text is always one line and never wraps; text too long for the width is
            // clipped to the rectangle.
            textUIElem.MultiLine = false;
            textUIElem.WrapText = false;

            return textUIElem;
        }

            #endregion //GetTextUIElement

        #endregion //Private/Internal Methods

        #region Accessibility

        /// <summary>
        /// Returns the Accessibility object instance for this element.
        /// </summary>
        public override System.Windows.Forms.AccessibleObject AccessibilityInstance { get { return this.Column.AccessibilityObject; } }

        /// <summary>
        /// Returns true
        /// </summary>
        public override bool IsAccessibleElement { get { return true; } }

        #endregion //Accessibility
    }

    #endregion //UltraListViewColumnHeaderUIElement Class

    #region UltraListViewSortIndicatorUIElement Class

    /// <summary>
    /// Determines the UIElement to use to draw row and column headers
    /// </summary>
    public class UltraListViewSortIndicatorUIElement : Infragistics.Win.UIElement
    {
        /// <summary>
        /// The direction defaults to Ascending, and the constructor always overwrites it through
        /// Initialize.
        /// </summary>
        private Sorting sorting = Sorting.Ascending;
        private Color color = Color.Empty;
        
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UltraListViewSortIndicatorUIElement"/> class.
        /// </summary>
        /// <param name="parent">Parent element</param>
        /// <param name="sorting">Indicator to display</param>
        public UltraListViewSortIndicatorUIElement(UltraListViewColumnHeaderUIElement parent, Sorting sorting) : base(parent)
        {
            this.Initialize(sorting);
        }

        /// <summary>
        /// Initializes the element to reflect the current state of the specified sort indicator.
        /// </summary>
        /// <param name="sorting">Indicator to display</param>
        public void Initialize(Sorting sorting)
        {
            this.sorting = sorting;
            // Clearing the color makes the Color property resolve it again for the new state.
            this.color = Color.Empty;
        }
        #endregion //Constructor

        #region Base Class Overrides

        /// <summary>
        /// Draws borders
        /// </summary>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
        }

        /// <summary>
        /// Draws background
        /// </summary>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
        }

        /// <summary>
        /// Overriden. Called when the element has an associated image the 
        /// element wnats to draw.
        /// </summary>
        protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
        }


        /// <summary>
        /// Draws the element.
        /// </summary>
        /// <param name="drawParams">The draw params.</param>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            Size padding = ControlMetrics.sortIndicatorPadding;
            
            Rectangle rect =  this.rectValue;

            Point[] points = new Point[3];

            // Ascending draws an upward-pointing triangle (apex at the top center). Any other
            // value draws it pointing down.
            if (sorting == Sorting.Ascending)
            {
                points[0] = new Point(rect.Left + rect.Width / 2, rect.Top + padding.Height - 1);
                points[1] = new Point(rect.Left + padding.Width - 1, rect.Bottom - padding.Height);
                points[2] = new Point(rect.Right - padding.Width, rect.Bottom - padding.Height);
            }
            else 
            {
                points[0] = new Point(rect.Left + padding.Width, rect.Top + padding.Height);
                points[1] = new Point(rect.Right - padding.Width, rect.Top + padding.Height);
                points[2] = new Point(rect.Left + rect.Width / 2, rect.Bottom - padding.Height);
            }

            // The brush is disposed after each paint; only the resolved color is cached.
            using(SolidBrush brush = new SolidBrush(this.Color))
            {
                drawParams.Graphics.FillPolygon(brush, points);
            }
        }

        #endregion //Base Class Overrides

        #region Private Methods

        internal Color Color
        {
            get
            {
                // Resolved once and cached until Initialize clears it.
                if (this.color.IsEmpty)
                {
                    AppearanceData appearanceData = new AppearanceData();
                    AppearancePropFlags flags = AppearancePropFlags.BackColor;

                    UltraListViewColumnHeaderUIElement header = this.GetAncestor(typeof(UltraListViewColumnHeaderUIElement)) as UltraListViewColumnHeaderUIElement;
                    UltraListViewColumnBase column = header == null ? null : header.Column;

                    bool useDefault = false;
                    if (column != null)
                    {
                        // When the list view's column header appearance has no BackColor set, the
                        // indicator uses the system ControlDark color.
                        if (!header.ListView.ViewSettingsDetails.ColumnHeaderAppearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            // sorting indicator defaults to 75% black unless the background brush is set
                            useDefault = true;
                        }
                        else
                        {
                            column.SettingsResolved.ResolveColumnHeaderAppearance(ref appearanceData, ref flags);

                            Color baseColor = appearanceData.BackColor;
                            // The indicator is three quarters of the header back color in each
                            // channel, always fully opaque. For example, (200, 160, 80) becomes
                            // (150, 120, 60).
                            int red = Math.Max(0, baseColor.R * 3 / 4);
                            int green = Math.Max(0, baseColor.G * 3 / 4);
                            int blue = Math.Max(0, baseColor.B * 3 / 4);

                            this.color = Color.FromArgb(byte.MaxValue, red, green, blue);
                        }
                    }

                    // With no ancestor header or no column, the color stays Empty and is resolved
                    // again on the next read.
                    if (useDefault)
                        this.color = SystemColors.ControlDark;
                }

                return this.color;
            }
        }


        #endregion //Private Methods
    }

    #endregion //UltraListViewSortIndicatorUIElement Class  

    #region UltraListViewDragColumnHeaderUIElement

    /// <summary>
    /// Element used to represent a column header that is being used during a column drag operation.
    /// </summary>
    public class UltraListViewDragColumnHeaderUIElement : UltraListViewColumnHeaderUIElement
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UltraListViewDragColumnHeaderUIElement"/> class.
        /// </summary>
        /// <param name="parent">Parent element</param>
        /// <param name="column">The column represented by the element</param> 
        public UltraListViewDragColumnHeaderUIElement(UltraListViewColumnHeaderAreaUIElement parent, UltraListViewColumnBase column) : base(parent, column)
        {   
        }
        #endregion  //Constructor        

        #region Base class overrides

        /// <summary>
        /// Resets (and sets up the defaults)
        /// for the AppearanceData structure
        /// </summary>
        /// <param name="appearance">AppearanceData structure to be reset.</param>
        /// <param name="requestedProps">Flags specifying the properties to reset and the properties being requested</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraListViewColumnBase column = this.Column;
            UltraListView listView = this.ListView;

            // Unlike the regular header, only the column's own appearance is resolved here; the
            // base defaults and the list-view ultimate defaults are not applied.
            if (column != null)
                column.SettingsResolved.ResolveColumnHeaderAppearance(ref appearance, ref requestedProps);

            // 128 out of 255 draws the dragged header's background and foreground about half
            // transparent, so the headers underneath stay visible.
            appearance.AlphaLevel = 128;
            appearance.ForegroundAlpha = Alpha.UseAlphaLevel;
            appearance.BackColorAlpha = Alpha.UseAlphaLevel;

            return;
        }

        #endregion //Base class overrides
    } 

    #endregion //UltraListViewDragColumnHeaderUIElement
}
