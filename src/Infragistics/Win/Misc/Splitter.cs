/*
 * Runs an interactive splitter drag and draws the splitter's toggle button. SplitDragManager is
 * driven in order: DragStart records the grab point, the splitter's screen rectangle and its
 * orientation, shows a solid-colour drag indicator, installs an Escape-watching message filter and
 * tells the owner; each DragMove recomputes a SplitInfo clamped to the owner's min/max, lets the
 * owner adjust it and moves the indicator; DragEnd applies the extent, while DragCancel leaves it
 * unchanged, and both release the drag resources. SplitterButtonUIElement paints either the
 * appearance image or an embedded default image chosen by dock side and collapsed state, and
 * toggles the owner when clicked.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    #region SplitDragManager
    /// <summary>
    /// Holds the state of one splitter drag between DragStart and DragEnd or DragCancel. Its
    /// extents come from the owner's GetTargetExtent, MinExtent and MaxExtent, and the indicator it
    /// shows lives only while dragIndicator resources exist.
    /// </summary>
    internal class SplitDragManager : IDisposable
    {
        #region Private Members

        /// <summary>
        /// The UIElement for the splitter
        /// </summary>
        private UltraSplitterUIElement ultraSplitterUIElement;

        /// <summary>
        /// The mouse offset in control coordinates
        /// </summary>
        private Point mouseOffsetInControlCoords;

        /// <summary>
        /// If the splitter is vertical
        /// </summary>
        private bool vertical;

        /// <summary>
        /// The splitter rect on the screen
        /// </summary>
        private Rectangle splitterRectOnScreen;

        /// <summary>
        /// The drag manager
        /// </summary>
        private DragDropIndicatorManager dragDropIndicatorManager;

        /// <summary>
        /// The preview image used for dragging
        /// </summary>
        private Bitmap dragPreviewBitmap;

        /// <summary>
        /// The message filter monitoring for Escape
        /// </summary>
        private UltraSplitterMessageFilter ultraSplitterMessageFilter;

        /// <summary>
        /// Holds the state and information used for drag
        /// </summary>
        private SplitInfo splitInfo;
      

        /// <summary>
        /// Represents info about the current state of the split operation
        /// </summary>
        private class SplitInfo
        {
            #region Private Members

            /// <summary>
            /// Extents are sizes of the owner's target along the drag axis, and offset is the mouse
            /// movement after clamping, in the same direction sign as the mouse (not yet reversed
            /// for Bottom/Right docks).
            /// </summary>
            private int orignalExtent;
            private int newExtent;
            private int offset;
            private int minExtent;
            private int maxExtent;

            #endregion //Private Members

            #region Constructor

            internal SplitInfo(int orignalExtent, int newExtent, int offset, int minExtent, int maxExtent)
            {
                this.orignalExtent = orignalExtent;
                this.newExtent = newExtent;
                this.offset = offset;
                this.minExtent = minExtent;
                this.maxExtent = maxExtent;
            }

            #endregion //Constructor

            #region Public Members

            public int MinExtent
            {
                get { return this.minExtent; }
                set { this.minExtent = value; }
            }
            public int MaxExtent
            {
                get { return this.maxExtent; }
                set { this.maxExtent = value; }
            }

            public int NewExtent
            {
                get { return this.newExtent; }
                set { this.newExtent = value; }
            }

            public int Offset
            {
                get { return this.offset; }
                set { this.offset = value; }
            }

            public int OrignalExtent
            {
                get { return this.orignalExtent; }
                set { this.orignalExtent = value; }
            }
            #endregion //Public Members
        }

        /// <summary>
        /// IMessageFilter used to monitor for the escape key during the splitter drag. If escape is pressed, the drag will be cancelled
        /// </summary>
        private class UltraSplitterMessageFilter : IMessageFilter
        {
            #region Private Members
            /// <summary>
            /// Win32 keyboard message range; every message inside it is swallowed while the filter
            /// is installed.
            /// </summary>
            private const int WM_KEYFIRST = 0x0100;
            private const int WM_KEYLAST = 0x0109;
            private const int WM_KEYDOWN = 0x0100;

            SplitDragManager splitDragManager;
            #endregion //Private Members

            #region Constructor

            internal UltraSplitterMessageFilter(SplitDragManager splitDragManager)
            {
                this.splitDragManager = splitDragManager;
            }
            #endregion //Constructor

            [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
            bool IMessageFilter.PreFilterMessage(ref Message m)
            {
                // Messages outside the keyboard range return false so they reach their windows
                // normally.
                if (m.Msg < WM_KEYFIRST || m.Msg > WM_KEYLAST)
                    return false; // we only want key messages.



                // Escape on key-down cancels the drag; WParam holds the virtual-key code, narrowed
                // through long so it also works on 64-bit.
                if (m.Msg == WM_KEYDOWN &&
                    (int)(long)m.WParam == (int)Keys.Escape)
                {
                    splitDragManager.DragCancel();
                }

                // Returning true for every keyboard message, Escape or not, stops keys from
                // reaching controls during the drag.
                return true;
            }
        }


        #endregion //Private Members

        #region Constructor
        internal SplitDragManager(UltraSplitterUIElement ultraSplitterUIElement)
        {
            this.ultraSplitterUIElement = ultraSplitterUIElement;
        }
        #endregion //Constructor

        #region Public Members

        /// <summary>
        /// Gets whether the splitter is currently being dragged
        /// </summary>
        public bool IsDragging
        {
            // True from DragStart until DisposeDragResources nulls the indicator manager, so a
            // cancelled or finished drag reads as not dragging.
            get { return this.dragDropIndicatorManager != null; }
        }

        #endregion //Public Members


        #region Private Properties

        private ISplitterOwner SplitterOwner
        {
            get { return this.ultraSplitterUIElement.SplitterOwner; }
        }
        #endregion //Private Properties


        #region Methods
        #region Private Methods

        /// <summary>
        /// Turns a mouse offset into a target extent. On Bottom/Right docks moving the mouse toward
        /// positive coordinates shrinks the target, so the offset is negated first: Right dock,
        /// original 200, offset 40 gives 160.
        /// </summary>
        private int CalculateNewExtent(int originalExtent, int offset)
        {
            offset = ReverseOffSetIfNeccessary(offset);
            return originalExtent + offset;
        }

        /// <summary>
        /// Derives the drag offset along the splitter's axis (X when vertical, Y otherwise)
        /// relative to where the drag began, then clamps the resulting extent to the owner's limits
        /// by adjusting the offset.
        /// </summary>
        private SplitInfo CalculateSplitInfo(ref Point pointInControlCoords)
        {
            int offset;
            if (this.vertical)
            {
                offset = pointInControlCoords.X - this.mouseOffsetInControlCoords.X;
            }
            else
            {
                offset = pointInControlCoords.Y - this.mouseOffsetInControlCoords.Y;
            }

            int originalExtent = this.SplitterOwner.GetTargetExtent();
            int newExtent = this.CalculateNewExtent(originalExtent, offset);

            // let's make sure we don't collapse below the minimum or above the max extent

            DockStyle dockStyle = this.ultraSplitterUIElement.SplitterOwner.SplitterDock;
            int additionalOffset = 0;

            int minExtent = this.SplitterOwner.MinExtent;
            int maxExtent = this.SplitterOwner.MaxExtent;

            // Clamping is done on the extent and converted back into an offset, so Offset stays
            // consistent with NewExtent. Example, Left dock: grab X 5, mouse X 45, offset 40,
            // original 200 gives 240; max 220 yields additional -20, offset 20, extent 220.
            if (newExtent < minExtent)
                additionalOffset = minExtent - newExtent;
            else if (newExtent > maxExtent)
                additionalOffset = maxExtent - newExtent;

            if (additionalOffset != 0)
            {
                // negate if necessary
                additionalOffset = this.ReverseOffSetIfNeccessary(additionalOffset);
                offset += additionalOffset;
                newExtent = this.CalculateNewExtent(originalExtent, offset);
            }

            return new SplitInfo(originalExtent, newExtent, offset, minExtent, maxExtent);
        }

        /// <summary>
        /// Builds a bitmap the size of the splitter element, filled with the owner's
        /// DragIndicatorColor, which the indicator manager shows as the moving splitter image.
        /// </summary>
        private Bitmap CreateDragPreviewImage()
        {
            // Releases any previous preview before replacing the field.
            this.DisposeDragPreviewImage();
            this.dragPreviewBitmap = new Bitmap(this.ultraSplitterUIElement.Rect.Size.Width, this.ultraSplitterUIElement.Rect.Size.Height);
            using (Graphics graphics = Graphics.FromImage(this.dragPreviewBitmap))
                graphics.Clear(this.SplitterOwner.DragIndicatorColor);
            return this.dragPreviewBitmap;
        }

        private void DisposeDragPreviewImage()
        {
            if (this.dragPreviewBitmap != null)
            {
                this.dragPreviewBitmap.Dispose();
            }
        }

        private void DisposeDragDropIndicatorManager()
        {
            if (this.dragDropIndicatorManager != null)
            {
                this.dragDropIndicatorManager.HideDragIndicator();
                this.dragDropIndicatorManager.Dispose();
                this.dragDropIndicatorManager = null;
            }
        }

        /// <summary>
        /// The filter is removed first so an Escape arriving during teardown cannot call DragCancel
        /// again.
        /// </summary>
        private void DisposeDragResources()
        {
            this.DisposeMessageFilter();
            this.DisposeDragDropIndicatorManager();
            this.DisposeDragPreviewImage();

        }

        private void DisposeMessageFilter()
        {
            if (this.ultraSplitterMessageFilter != null)
            {
                Infragistics.Win.Utilities.RemoveMessageFilter(this.ultraSplitterMessageFilter);
                this.ultraSplitterMessageFilter = null;
            }
        }


        private Orientation SplitterOrientation
        {
            get 
            {
                if (!this.ultraSplitterUIElement.IsVertical)
                    return Orientation.Horizontal;

                return Orientation.Vertical;
            }
        }

        /// <summary>
        /// Bottom and Right docks grow their target in the negative coordinate direction; every
        /// other dock value keeps the sign.
        /// </summary>
        private int ReverseOffSetIfNeccessary(int offset)
        {
            DockStyle dockStyle = this.ultraSplitterUIElement.SplitterOwner.SplitterDock;
            if (dockStyle == DockStyle.Bottom || dockStyle == DockStyle.Right)
                return -offset;

            return offset;
        }
        #endregion //Private Methods

        #region Internal Methods
        /// <summary>
        /// Releases the indicator, filter and preview, then notifies the owner; the target extent
        /// is never set, so the layout stays as it was before the drag.
        /// </summary>
        public void DragCancel()
        {
            this.DisposeDragResources();
            this.SplitterOwner.OnSplitterDragCancelled(new UltraSplitterUIElement.UltraSplitterUIElementDragCancelledInfo(this.SplitterOrientation));
            
        }
        /// <summary>
        /// Relies on splitInfo from DragStart or the last DragMove; with no move in between it
        /// applies the starting extent after clamping. The extent is set before the resources are
        /// released, and the completed notification carries the original extent and limits.
        /// </summary>
        public void DragEnd(Point pointInControlCoords)
        {
            this.SplitterOwner.SetTargetExtent(this.splitInfo.NewExtent);
            this.DisposeDragResources();

            UltraSplitterUIElement.UltraSplitterUIElementDragCompletedInfo dragInfo = new UltraSplitterUIElement.UltraSplitterUIElementDragCompletedInfo(this.SplitterOrientation, pointInControlCoords, splitInfo.OrignalExtent, splitInfo.MinExtent, splitInfo.MaxExtent);
            this.SplitterOwner.OnSplitterDragCompleted(dragInfo);
        }

        /// <summary>
        /// Each move replaces splitInfo. The owner may change NewTargetExtent in
        /// OnSplitterDragging, and that value, not the clamped one, is stored and used to place the
        /// indicator.
        /// </summary>
        public void DragMove(Point pointInControlCoords)
        {
            Rectangle rectangle = this.splitterRectOnScreen;

            splitInfo = this.CalculateSplitInfo(ref pointInControlCoords);

            UltraSplitterUIElement.UltraSplitterUIElementDraggingInfo info = new UltraSplitterUIElement.UltraSplitterUIElementDraggingInfo(this.SplitterOrientation, pointInControlCoords, splitInfo.OrignalExtent, splitInfo.NewExtent, splitInfo.MinExtent, splitInfo.MaxExtent);
            this.SplitterOwner.OnSplitterDragging(info);
            splitInfo.NewExtent = info.NewTargetExtent;


            // The extent change is converted back to a screen movement, negated for Bottom/Right.
            // Example, Right dock: new 180, original 200, change -20, moved 20 pixels right,
            // because the target shrinks as the splitter goes right.
            int totalOffset = info.NewTargetExtent - info.OriginalTargetExtent;
            totalOffset = this.ReverseOffSetIfNeccessary(totalOffset);


            // A vertical splitter moves horizontally and a horizontal one moves vertically; the
            // other coordinate stays at the splitter's screen position.
            if (vertical)
                rectangle.Offset(totalOffset, 0);
            else
                rectangle.Offset(0, totalOffset);

            this.dragDropIndicatorManager.ShowDragIndicator(rectangle.Location);
                    
        }

        /// <summary>
        /// The argument is the grab point in control coordinates and becomes the reference for all
        /// later offsets. Must be called before DragMove or DragEnd. It always returns true.
        /// </summary>
        public bool DragStart(Point mouseOffsetInControlCoords)
        {
            this.mouseOffsetInControlCoords = mouseOffsetInControlCoords;
            // Captured once in screen coordinates; DragMove offsets this copy instead of
            // re-reading the element.
            splitterRectOnScreen = this.ultraSplitterUIElement.Control.RectangleToScreen(this.ultraSplitterUIElement.Rect);
            vertical = this.ultraSplitterUIElement.IsVertical;

            // The indicator manager's existence is what IsDragging reports.
            dragDropIndicatorManager = new DragDropIndicatorManager(Point.Empty, new UIElement[] { this.ultraSplitterUIElement }, this.vertical ? Orientation.Vertical : Orientation.Horizontal, ultraSplitterUIElement.Control, this.SplitterOwner.DragIndicatorOpacity);

            Bitmap dragPreviewBitmap = this.CreateDragPreviewImage();
            this.dragDropIndicatorManager.InitializeDragIndicator(dragPreviewBitmap);


            this.ultraSplitterMessageFilter = new UltraSplitterMessageFilter(this);
            // Installed for the length of the drag so Escape can cancel it.
            Infragistics.Win.Utilities.AddMessageFilter(this.ultraSplitterMessageFilter);


            this.SplitterOwner.OnSplitterDragStart(new UltraSplitterUIElement.UltraSplitterUIElementDragStartInfo(this.SplitterOrientation));


            // Computed with the grab point itself, so the offset is zero and NewExtent is the
            // current extent clamped to the limits, which keeps DragEnd valid even without a
            // DragMove.
            splitInfo = CalculateSplitInfo(ref mouseOffsetInControlCoords);

            return true;
        }


        #region IDispose Implementation
        /// <summary>
        /// Releases the same drag resources as DragCancel but sends no notification to the owner.
        /// </summary>
        public void Dispose()
        {
            this.DisposeDragResources();
        }
        #endregion //IDispose Implementation 

        #endregion //Internal Methods
        #endregion //Methods

    }
    #endregion //SplitDragManager

    /// <summary>
    /// Button drawn on the splitter whose style, appearance and UI role all come from the
    /// ISplitterOwner given to Initialize; clicking it toggles the owner.
    /// </summary>
    public class SplitterButtonUIElement : ButtonUIElementBase
    {
        #region Private Members

        /// <summary>
        /// Must be set through the constructor or Initialize before drawing or clicking, since
        /// every override reads it.
        /// </summary>
        private ISplitterOwner splitterOwner;
        private Image defaultButtonImage;
        /// <summary>
        /// Kept open alongside the image because Image.FromStream needs its stream for the image's
        /// lifetime; both are disposed together when the image is replaced.
        /// </summary>
        private Stream defaultButtonImageStream;
        /// <summary>
        /// Resource name of the cached image, used to tell whether the dock side or collapsed state
        /// changed.
        /// </summary>
        private string defaultButtonImageName;
        #endregion Private Members

        #region Constructor
        public SplitterButtonUIElement(UIElement parent, ISplitterOwner splitterOwner) : base(parent)
        {
            this.Initialize(splitterOwner);
        }
        #endregion Constructor

        #region Methods

        #region Private Methods
        /// <summary>
        /// Picks the embedded image from dock side and state, e.g. a Left dock while collapsed
        /// gives the name with "DockedLeft_Collapsed". The cached image is reused while that name
        /// is unchanged; otherwise the old image and stream are disposed and the new one loaded.
        /// </summary>
        private Image GetDefaultButtonImage()
        {
            string resourceNameTemplate = "Splitter.Button_Images.Default_UltraSplitterButtonDocked{0}_{1}.png";
            string dockStyleName = this.splitterOwner.SplitterDock.ToString();
            string buttonState = this.splitterOwner.Collapsed ? "Collapsed" : "Normal";
            string resourceName = string.Format(resourceNameTemplate, dockStyleName, buttonState);

            if (this.defaultButtonImage != null && resourceName == this.defaultButtonImageName)
                return this.defaultButtonImage;

            if (this.defaultButtonImage != null)
            {
                this.defaultButtonImage.Dispose();
                this.defaultButtonImage = null;
            }
            if (this.defaultButtonImageStream != null)
            {
                this.defaultButtonImageStream.Dispose();
                this.defaultButtonImageStream = null;
            }

            Type thisType = this.GetType();
            // The Type overload resolves the name relative to this type's namespace, so GetType()
            // yields a derived type's namespace when subclassed.
            Stream manifestResourceStream = thisType.Module.Assembly.GetManifestResourceStream(thisType, resourceName);
            this.defaultButtonImageStream = manifestResourceStream;
             
            this.defaultButtonImage = Image.FromStream(manifestResourceStream);
            this.defaultButtonImageName = resourceName;
            return this.defaultButtonImage;
        }
        #endregion //Private Methods

        #region Internal Methods
        /// <summary>
        /// Can be called again to re-point the button at another owner; the cached default image is
        /// kept until the resource name differs.
        /// </summary>
        public void Initialize(ISplitterOwner splitterOwner)
        {
            this.splitterOwner = splitterOwner;
        }
        #endregion //Internal Methods
        #endregion //Methods

        #region Properties

        #region Public Properties

        /// <summary>
        /// Returns the style of the button.
        /// </summary>
        public override UIElementButtonStyle ButtonStyle
        {
            get { return this.splitterOwner.SplitterButtonStyle; }
        }

        #endregion //Public Properties

        #region Protected Properties

        protected override bool IsButtonStyleMouseActive
        {
            get { return true; }
        }
        #endregion //Protected Properties

        #endregion //Properties


        #region Base Class Overrides

        #region DrawImage
        protected override void DrawImage(ref UIElementDrawParams drawParams)
        {
            // An image from the resolved appearance takes precedence; the embedded default is used
            // only when none is set.
            Image image = drawParams.AppearanceData.GetImage(null);

            if (image == null)
                image = this.GetDefaultButtonImage();

            // Registers the image with the animation manager so animated images redraw this
            // element.
            AnimatedImageManager.AnimateImage(image, this);

            drawParams.DrawImage(image, this.RectInsideBorders, false, null);
            
            base.DrawImage(ref drawParams);
        }
        #endregion DrawImage

        #region OnClick
        protected internal override void OnClick()
        {
            base.OnClick();
            // Base handling runs first, then the owner switches between collapsed and normal,
            // which also changes the default image chosen on the next paint.
            this.splitterOwner.Toggle();
        }
        #endregion OnClick

        #region ResolveAppearance
        /// <summary>
        /// Appearance resolution is handed to the owner together with the current ButtonState, so
        /// pressed and hot states can look different.
        /// </summary>
        protected internal override void ResolveStyleAndControlAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
        {
            this.splitterOwner.ResolveButtonAppearance(ref appearanceData, ref requestedProps, this.ButtonState);
        }
        #endregion ResolveAppearance

        #region UIRole
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get { return this.splitterOwner.SplitterButtonElementUIRole; }
        }
        #endregion UIRole
        #endregion //Base Class Overrides
    }
}
