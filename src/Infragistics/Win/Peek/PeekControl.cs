namespace Infragistics.Win.Peek
{
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.FormattedLinkLabel;
    using Infragistics.Win.Peek.UIElements;
    using Utilities = Infragistics.Win.Utilities;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Collections.Generic;

    /// <summary>
    /// Embeddable editor to create a Peek User Interface
    /// </summary>
    [ToolboxItem(false)]
    public class PeekControl : EditorButtonControlBase, IUltraControl, IProvidesEmbeddableEditor
    {
        #region Constants

        private const int TAILDSIZE = 11;
        // Member variables for determining the frame of the tooltip
        private const float SHORTEXTENT = 16.0F;

        #endregion // Constants

        #region Member Variables

        private ControlUIElementBase mainElement;

        private IPeekOwner peekOwner;
        private Control hookedContent;

        private GraphicsPath renderPath;
        private Region formRegion;

        private DropDownPosition actualDropDownPosition;
        private Rectangle contentRect;
        private Rectangle captionRect;
        private PeekCaptionEditor editor;
        private PeekEditorOwner editorOwner;

        private List<Rectangle> autoHideRects = new List<Rectangle>();
        private Panel contentPanel;

        private System.Windows.Forms.Timer pollingTimer;
        private System.Windows.Forms.Timer closeUpTimer;
        private Form form;

        private Rectangle actualDropRect;
        private Rectangle requestedRect;

        private string peekRoleName;
        private string captionRoleName;
        private ComponentRole componentRole;
        private PeekLocation lastPeekLocation;
        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="PeekControl"/>.
        /// </summary>
        public PeekControl()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public PeekControl(ComponentRole componentRole, string peekRoleName, string captionRoleName)
        {
            this.componentRole = componentRole;
            this.peekRoleName = peekRoleName;
            this.captionRoleName = captionRoleName;
        }

        #endregion // Constructor

        #region Overrides

        #region Base Class Overrides

        #region ControlUIElement

        /// <summary>
        /// Returns the main UIElement which the control uses for drawing and hit testing.
        /// </summary>
        /// <value>A PeekUIElement that represents all the caption and content area of the PeekControl.</value>
        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                if (this.mainElement == null)
                {
                    this.mainElement = new PeekUIElement(this);
                }

                return this.mainElement;
            }
        }

        #endregion //ControlUIElement

        #region CreateAccessibilityInstance

        /// <summary>
        /// <para>Overridden. Returns the <b>AccessibleObject</b> assigned to the control.</para>
        /// </summary>
        /// <returns>AccessibleObject assigned to the control</returns> 
        /// <remarks>
        /// <para>For more information, see the <see cref="IUltraControl.Environment"/> and <see cref="IUltraControl.PopulateUIElementAccessibilityInfo"/> topics.</para>
        /// </remarks>
        /// <seealso cref="IUltraControl.Environment"/>
        /// <seealso cref="IUltraControl.PopulateUIElementAccessibilityInfo"/>
        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new PeekControlAccessibleObject(this);
        }

        /// <summary>
        /// Creates the component role for the control.
        /// </summary>
        /// <returns>The control's component role.</returns>
        protected override ComponentRole CreateComponentRole()
        {
            if (this.componentRole != null)
                return this.componentRole;
            else
                return new PeekControlRole(this);
        }

        #endregion // CreateAccessibilityInstance

        #region CreateParams

        /// <summary>
        /// Gets the create params.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;

                // Remove WS_CLIPCHILDREN.
                createParams.Style &= ~0x02000000;

                return createParams;
            }
        }

        #endregion // CreateParams

        #region Dispose

        /// <summary>
        /// Called when the control is disposing.
        /// </summary>
        /// <param name="disposing">If true, the object is disposing, if false the object is being finalized.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnhookEvents();

                if(renderPath != null)
                {
                    this.renderPath.Dispose();
                    this.renderPath = null;
                } 
                // If we have the region set, we need to remove it and dispose of it so that the 
                // OS will release the handle as it doesn't automatically take posession of it (even
                // on the owning form).  Otherwise the Gdi Handle count goes up as you display peeks.
                if(formRegion != null)
                {
                    // The region was also assigned to the hosting form, so it is detached there
                    // before being disposed.
                    Form ownerForm = this.FindForm();
                    if (ownerForm != null)
                        ownerForm.Region = null;

                    this.formRegion.Dispose();
                    this.formRegion = null;                    
                }

                if ( this.editor != null )
                {
                    this.editor.Dispose();
                    this.editor = null;
                }

                if (this.contentPanel != null)
                {
                    // Clear children from content panel to preserve existing behavior of peek control
                    this.contentPanel.Controls.Clear();

                    this.contentPanel.Dispose();
                    this.contentPanel = null;
                }
            }

            base.Dispose(disposing);
        }

        #endregion // Dispose

        #region Text

        /// <summary>
        ///	Gets or sets the text for this control.
        /// </summary>
        public override string Text
        {
            get
            {
                if (this.peekOwner != null)
                {
                    // While an owner is set, the shown text is its Caption, and assigned Text is
                    // ignored.
                    return this.peekOwner.Caption;
                }

                return base.Text;

            }
            set
            {
                base.Text = value;
            }
        }
        
        #endregion //Text

        #region InternalEditor
        
        /// <summary>
        /// Returns the internal embeddable editor used when this control is acting as an EmbeddableEditor. This would be linked to the edit property of the column.
        /// </summary>
        protected override Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonBase InternalEditor
        {
            get { return this.Editor; }
        }

        #endregion //InternalEditor

        #region HasInternalEditor

        /// <summary>
        /// Returns true if this element has an internal editor. The internal editor will get created only when this UIElement is used as an EmbeddableUIElement.
        /// </summary>
        protected override bool HasInternalEditor
        {
            get { return this.editor != null; }
        }

        #endregion //HasInternalEditor

        #region ExternalEditor
        
        /// <summary>
        /// Returns null since this element is using its internal editor
        /// </summary>
        protected override EmbeddableEditorButtonBase ExternalEditor
        {
            get { return null; }
        }

        #endregion //ExternalEditor

        #region HasExternalEditor
        
        /// <summary>
        /// Returns false to indicate this element does not use an external editor.
        /// </summary>
        protected override bool HasExternalEditor
        {
            get { return false; }
        }
        
        #endregion //HasExternalEditor

        #region EditorOwner
        
        /// <summary>
        /// Returns the EmbeddableEditorOwnerBase
        /// </summary>
        protected override EmbeddableEditorOwnerBase EditorOwner
        {
            get{ return this.EditorOwnerInternal; }
        }

        #endregion //EditorOwner
        
        #region OnClick

        /// <summary>
        /// <para>Called when the <see cref="Control.Click"/> event has occurred.</para>
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> containing the event data.</param>
        /// <seealso cref="Control.Click"/>
        protected override void OnClick(EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.Click, e);

            base.OnClick(e);

        }

        #endregion // OnClick

        #region OnDoubleClick

        /// <summary>
        /// <para>Called when the <see cref="Control.DoubleClick"/> event has occurred.</para>
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> containing the event data.</param>
        /// <seealso cref="Control.DoubleClick"/>
        protected override void OnDoubleClick(System.EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.DoubleClick, e);
            base.OnDoubleClick(e);
        }

        #endregion // OnDoubleClick

        #region OnFontChanged

        /// <summary>
        /// Called when the font has changed.
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnFontChanged(EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.FontChanged, e);

            base.OnFontChanged(e);
        }

        #endregion //OnFontChanged

        #region OnGotFocus

        /// <summary>
        /// Called when the control gets the focus.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnGotFocus(EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.GotFocus, e);

            base.OnGotFocus(e);
        }

        #endregion // OnGotFocus

        #region OnLostFocus

        /// <summary>
        /// Called when the control looses the focus.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnLostFocus(EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.LostFocus, e);

            base.OnLostFocus(e);
        }

        #endregion // OnLostFocus

        #region OnMouseDown

        /// <summary>
        /// <para>Called when a mouse button is pressed over the control.</para>
        /// </summary>
        /// <param name="e">Event data</param>
        /// <seealso cref="Control.MouseDown"/>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.MouseDown, e);

            base.OnMouseDown(e);
        }

        #endregion // OnMouseDown

        #region OnMouseEnter

        /// <summary>
        /// Called when the mouse pointer enters the control.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnMouseEnter(System.EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.MouseEnter, e);

            base.OnMouseEnter(e);
        }

        #endregion // OnMouseEnter

        #region OnMouseHover

        /// <summary>
        /// Called when the mouse pointer stops moving within its client area.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnMouseHover(EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.MouseHover, e);

            base.OnMouseHover(e);
        }

        #endregion // OnMouseHover

        #region OnMouseLeave

        /// <summary>
        /// Called when the mouse pointer leaves the control.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnMouseLeave(System.EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.MouseLeave, e);

            base.OnMouseLeave(e);
        }

        #endregion // OnMouseLeave

        #region OnMouseMove

        /// <summary>
        /// <para>Called when the mouse pointer moves over the control.</para>
        /// </summary>
        /// <param name="e">Event data</param>
        /// <seealso cref="Control.MouseMove"/>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.MouseMove, e);

            base.OnMouseMove(e);

        }

        #endregion // OnMouseMove

        #region OnMouseUp

        /// <summary>
        /// <para>Called when a mouse button is released over the control.</para>
        /// </summary>
        /// <param name="e">Event data</param>
        /// <seealso cref="Control.MouseUp"/>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.MouseUp, e);

            base.OnMouseUp(e);
        }

        #endregion // OnMouseUp

        #region OnResize

        /// <summary>
        /// Called when the control is resized.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnResize(EventArgs e)
        {
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.Resize, e );
            
			base.OnResize( e );
        }

        #endregion // OnResize

        #region OnVisibleChanged

		/// <summary>
		/// Called when the visible property has changed.
		/// </summary>
		/// <param name="e">Event params</param>
        protected override void OnVisibleChanged( EventArgs e )
		{
			Utilities.ProcessEvent( this, ControlUIElementBase.ProcessEvent.VisibleChanged, e );

			base.OnVisibleChanged( e );
		}

        #endregion // OnVisibleChanged

        #endregion Base Class Overrides
        #endregion // Overrides

        #region Properties

        /// <summary>
        /// Returns the buttons actually displayed on the left side of the caption.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public EditorButtonsCollection ActualCaptionButtonsLeft
        {
            get { return this.Editor.ButtonsLeftInternal; }
        }

        /// <summary>
        /// Returns the buttons actually displayed on the right side of the caption.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public EditorButtonsCollection ActualCaptionButtonsRight
        {
            get { return this.Editor.ButtonsRightInternal; }
        }

        internal Rectangle CaptionRect
        {
            get { return this.captionRect; }
        }

        internal Panel ContentPanel
        {
            get
            {
                if (this.contentPanel == null)
                {
                    this.contentPanel = new Panel();
                    this.contentPanel.BackColor = Color.Transparent;
                    this.contentPanel.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    this.contentPanel.Padding = Padding.Empty;
                    this.contentPanel.Margin = Padding.Empty;
                    this.Controls.Add(this.contentPanel);
                }

                return this.contentPanel;
            }
        }

        internal Rectangle ContentRect
        {
            get { return this.contentRect; }
            set
            {
                this.contentRect = value;
                this.ContentPanel.Bounds = this.contentRect;
            }
        }

        internal PeekCaptionEditor Editor
        {
            get
            {
                if (this.editor == null)
                {
                    this.editor = new PeekCaptionEditor(this.EditorOwner);
                    this.OnEditorCreated(this.editor, true);
                }

                return this.editor;
            }
        }

        internal PeekEditorOwner EditorOwnerInternal
        {
            get
            {
                if (this.editorOwner == null)
                {
                    this.editorOwner = new PeekEditorOwner(this);
                }

                return this.editorOwner;
            }
        }

        /// <summary>
        /// Gets or sets the object that supplies the content and settings of the peek.
        /// </summary>
        public IPeekOwner PeekOwner
        {
            get { return this.peekOwner; }
            set
            {
                if (this.peekOwner != value)
                {
                    this.OnPeekOwnerChanging(value);
                    this.peekOwner = value;
                    this.OnPeekOwnerChanged();
                }
            }
        }

        internal UIRole PeekCaptionUIRole
        {
            get
            {
                ComponentRole role = this.ComponentRole;
                // An empty or null role name falls back to the built-in role name.
                string roleName = !string.IsNullOrEmpty(this.captionRoleName) ? this.captionRoleName : "PeekCaption";
                return role.GetRole(roleName);
            }
        }

        internal UIRole PeekUIRole
        {
            get
            {
                ComponentRole role = this.ComponentRole;
                string roleName = !string.IsNullOrEmpty(this.peekRoleName) ? this.peekRoleName : "PeekControl";
                return role.GetRole(roleName);
            }
        }

        internal GraphicsPath RenderPath
        {
            get { return this.renderPath; }
            private set
            {
                // The old path is disposed after replacement, and no repaint is requested when it
                // is cleared to null.
                GraphicsPath oldPath = this.renderPath;
                this.renderPath = value;

                if (value != null)
                    this.Invalidate();

                if (oldPath != null)
                    oldPath.Dispose();
            }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Builds the caption buttons before measuring, so the measured width includes them.
        /// </summary>
        private Size CalculateCaptionSize()
        {
            bool hasButtons = this.InitializeEditorButtons();

            Size size = this.Editor.GetSize(this.EditorOwner, this, false, true, true);

            // Make sure the caption large enough to at least contain the standards icon size.
            // Otherwise we may need to truncate the icon image which slows down drawing.
            int h = size.Height, standardIconHeight = SystemInformation.SmallIconSize.Height;
            size.Height = Math.Max(h, standardIconHeight);

            return size;
        }

        /// <summary>
        /// Splits the client area into the caption and content rectangles, builds the outline used
        /// to paint the callout including its tail, and clips the window to that outline. It reads
        /// the PeekOwner without checking it, so a PeekOwner must be set first. The tail shape
        /// depends on actualDropDownPosition and actualDropRect, so CalculateActualDropRect has to
        /// run first.
        /// </summary>
        private void CreateRegionPathAndRects()
        {
            IPeekOwner peekOwner = this.PeekOwner;

            Size captionSize = this.CalculateCaptionSize();

            // First determine the size and location of the caption area without taking into account
            // the tail.
            //
            Rectangle clientRect = this.ClientRectangle;
            PeekLocation peekLocation = peekOwner.PreferredLocation;
            // TAILDSIZE is reserved on both sides of the axis the tail can lie on, because the
            // preferred side may be flipped later during positioning. For example, a height of 122
            // for Above or Below leaves a body from Y=11 with a height of 100.
            switch (peekLocation)
            {
                case PeekLocation.Above:
                case PeekLocation.Below:
                    clientRect.Y += PeekControl.TAILDSIZE;
                    clientRect.Height -= (PeekControl.TAILDSIZE * 2);
                    break;
                case PeekLocation.Left:
                case PeekLocation.Right:
                    clientRect.X += PeekControl.TAILDSIZE;
                    clientRect.Width -= (PeekControl.TAILDSIZE * 2);
                    break;
            }

            // Reserve rounding the corners a certain amount.
            //
            int roundingRadius = 10;

            // Figure out how far we are inset from the client rect.
            bool ownerHasCaption = PeekControl.OwnerHasCaption(this.peekOwner);
            // Without a caption the caption margin is treated as zero, so the content starts right
            // after contentMargin.Top.
            Padding captionMargin = ownerHasCaption ? peekOwner.CaptionMargin : Padding.Empty;
            Padding contentMargin = peekOwner.ContentMargin;
            int topLocation = clientRect.Top;

            Rectangle captionRect;

            if (ownerHasCaption)
            {
                captionRect = clientRect;
                captionRect.X += captionMargin.Left;
                captionRect.Width -= captionMargin.Horizontal;
                captionRect.Y += captionMargin.Top;
                // The caption height comes from the editor's measured size, which
                // CalculateCaptionSize raises to at least the small icon height; the width follows
                // the client rect minus the margins.
                captionRect.Height = captionSize.Height;

                this.captionRect = captionRect;

                topLocation = captionRect.Bottom;
            }
            else
            {
                this.captionRect = Rectangle.Empty;
            }

            Rectangle contentRect = clientRect;
            contentRect.X += contentMargin.Left;
            contentRect.Width -= contentMargin.Horizontal;
            contentRect.Y = topLocation + captionMargin.Bottom + contentMargin.Top;
            // The content takes whatever height is left under the caption. If the control is
            // smaller than caption plus margins, this height becomes negative.
            contentRect.Height = clientRect.Bottom - contentRect.Top - contentMargin.Bottom;
            // Going through the property also moves ContentPanel to the new bounds, creating the
            // panel on first use.
            this.ContentRect = contentRect;

            // Now determine a size that takes the tail into account.
            //
            peekLocation = this.peekOwner.PreferredLocation;
            switch (peekLocation)
            {
                case PeekLocation.Above:
                case PeekLocation.Below:

                    // Here we shrink the drop region so that the region defined by the lines that make
                    // up the form edges is consistent with the region defined by the path that includes
                    // the color information. Without these step, at 100% dpi there is often a faint 
                    // border around the tools window batter the color should be.
                    // The control is drawing the tail at the right/bottom.
                    // Only shrink the width, not the height.
                    clientRect.Width -= 1;

                    break;
                case PeekLocation.Left:
                case PeekLocation.Right:
                    // For left and right placements the height is shrunk instead, for the same
                    // reason as the width above.
                    clientRect.Height -= 1;
                    break;
            }

            // Create a path that represents the outline of the entire tooltip and tail.
            GraphicsPath path = new GraphicsPath();

            // Both segment lengths are measured along the edge that faces the exclusion rect:
            // index 0 from the left or top corner to the near side of the tail, index 1 from the
            // far side of the tail to the right or bottom corner. The tail tip lies between them.
            float[] segmentLengths = GetSegmentLengths(
                                            this.actualDropDownPosition,
                                            peekOwner.ExclusionRect,
                                            this.actualDropRect);

            // Any other DropDownPosition value adds no points, so the path stays empty apart from
            // CloseFigure.
            switch (this.actualDropDownPosition)
            {
                case DropDownPosition.BelowExclusionRect:
                    {
                        // Below: the tail rises from the top edge. The tip sits roundingRadius to
                        // the right of and above the end of the first segment, so the tail leans
                        // rather than pointing straight up.
                        path.AddLines(new PointF[] {
							clientRect.Location,

							new PointF(clientRect.Left + segmentLengths[0], clientRect.Top),

							new PointF(clientRect.Left + segmentLengths[0] + roundingRadius, clientRect.Top - roundingRadius) ,

							new PointF(clientRect.Right - segmentLengths[1], clientRect.Top) , 

							new PointF(clientRect.Right, clientRect.Top) ,

							new PointF(clientRect.Right, clientRect.Bottom) , 

							new PointF(clientRect.Left, clientRect.Bottom) ,

							clientRect.Location });

                        break;
                    }

                case DropDownPosition.LeftOfExclusionRect:
                    {
                        // Left of the exclusion rect: the tail sticks out of the right edge, with
                        // its tip roundingRadius outside the edge and roundingRadius further down.
                        path.AddLines(new PointF[] {
							clientRect.Location,

							new PointF(clientRect.Right, clientRect.Top), 

							new PointF(clientRect.Right, clientRect.Top + segmentLengths[0]), 

							new PointF(clientRect.Right + roundingRadius, clientRect.Top + segmentLengths[0] + roundingRadius) , 

							new PointF(clientRect.Right, clientRect.Bottom - segmentLengths[1]),

							new PointF(clientRect.Right, clientRect.Bottom),

							new PointF(clientRect.Left, clientRect.Bottom) , 

							clientRect.Location });

                        break;
                    }

                case DropDownPosition.RightOfExclusionRect:
                    {
                        // Right of the exclusion rect: the outline runs clockwise and then climbs
                        // the left edge, so the tail is entered from the bottom segment and left
                        // at the top segment.
                        path.AddLines(new PointF[] {
							clientRect.Location,

							new PointF(clientRect.Right, clientRect.Top),

							new PointF(clientRect.Right, clientRect.Bottom),

							new PointF(clientRect.Left, clientRect.Bottom), 

							new PointF(clientRect.Left, clientRect.Bottom - segmentLengths[1]),

							new PointF(clientRect.Left - roundingRadius, clientRect.Bottom - segmentLengths[1] - roundingRadius) ,

							new PointF(clientRect.Left, clientRect.Top + segmentLengths[0]),

							clientRect.Location });

                        break;
                    }

                case DropDownPosition.AboveExclusionRect:
                    {
                        // Above: the tail hangs from the bottom edge. The outline walks right to
                        // left along that edge, starting from the right-hand segment.
                        path.AddLines(new PointF[] {
							clientRect.Location,

							new PointF(clientRect.Right, clientRect.Top),

							new PointF(clientRect.Right, clientRect.Bottom) , 

							new PointF(clientRect.Right - segmentLengths[1], clientRect.Bottom), 

							new PointF(clientRect.Right - segmentLengths[1] - roundingRadius, clientRect.Bottom + roundingRadius), 

							new PointF(clientRect.Left + segmentLengths[0], clientRect.Bottom), 

							new PointF(clientRect.Left, clientRect.Bottom), 

							clientRect.Location });

                        break;
                    }
            }

            // Flatten turns any curves into straight line segments, so PathPoints holds the real
            // outline when it is used for drawing and for the region.
            path.CloseFigure();

            path.Flatten();
            this.RenderPath = path;

            // Widen the path to include the anti-aliased edge and then create a region from
            // it and set the region on the drop down window.
            //
            List<PointF> points = new List<PointF>();
            List<byte> pointTypes = new List<byte>();
            // Widen is applied to a clone because it rewrites the path in place, and the unwidened
            // path has just been handed to RenderPath for drawing.
            using (GraphicsPath clonedPath = (GraphicsPath)path.Clone())
            {
                clonedPath.Widen(Pens.Black);
                clonedPath.CloseAllFigures();

                int count = clonedPath.PointCount;
                // Only the first closed subpath of the widened outline is copied; the loop stops
                // at the first point typed Line|CloseSubpath, which ends that subpath.
                for (int i = 0; i < count; i++)
                {
                    points.Add(clonedPath.PathPoints[i]);
                    byte b = clonedPath.PathTypes[i];
                    pointTypes.Add(b);

                    if (b == (byte)(PathPointType.Line | PathPointType.CloseSubpath))
                        break;
                }
            }

            using (GraphicsPath regionPath = new GraphicsPath(points.ToArray(), pointTypes.ToArray()))
            {
                // The widened outline, not RenderPath itself, becomes the window region, so the
                // anti-aliased border pixels drawn along the path stay inside the visible area
                // instead of being clipped.
                Region r = new Region(regionPath);

                Form form = this.FindForm();

                Region origRegion;

                // Only a DropDownManager.DropDownForm gets its region replaced; any other form
                // that happens to host the control keeps its own shape.
                if (form != null && form is DropDownManager.DropDownForm)
                {
                    // The previous form region is disposed after the new one is assigned, so every
                    // recalculation of the outline releases the handle it replaces.
                    origRegion = form.Region;
                    form.Region = r;
                    if (null != origRegion)
                        origRegion.Dispose();
                }

                // The same Region object is assigned to both the form and this control, so both
                // always show the same outline.
                origRegion = this.Region;
                this.Region = r;
                if (null != origRegion)
                    origRegion.Dispose();
            }
        }

        /// <summary>
        /// Returns two lengths that split the facing edge around the centre of the exclusion rect.
        /// For example, above or below with an exclusion rect X=100, Width=40 and a drop rect
        /// Left=60, Right=260: xcenter is 120, so the lengths are 120-10-60=50 and
        /// 260-(120+10+1)=129. The extra 1 on the far side matches the one-pixel shrink applied to
        /// clientRect before the path is built.
        /// </summary>
        private static float[] GetSegmentLengths(
            DropDownPosition dropDownPosition,
            Rectangle exclusionRect,
            Rectangle actualDropRect)
        {
            // This is the distance from the center of the exclusion rect
            // to the outside edge of the tail.
            const float SHORTEXTENT = 10;

            // Integer division, so an odd width or height puts the centre on the lower pixel.
            float xcenter = exclusionRect.X + (exclusionRect.Width / 2);
            float ycenter = exclusionRect.Y + (exclusionRect.Height / 2);

            // Left and right placements split the vertical edge around ycenter; every other
            // position, including above and below, splits the horizontal edge around xcenter.
            switch (dropDownPosition)
            {
                case DropDownPosition.LeftOfExclusionRect:
                case DropDownPosition.RightOfExclusionRect:
                    {
                        return new float[] {
							(ycenter - SHORTEXTENT) - actualDropRect.Top,
							(actualDropRect.Bottom) - (ycenter + SHORTEXTENT + 1) };
                    }
            }

            return new float[] {
				(xcenter - SHORTEXTENT) - actualDropRect.Left,
				(actualDropRect.Right) - (xcenter + SHORTEXTENT + 1) };
        }

        internal static bool OwnerHasCaption(IPeekOwner peekOwner)
        {
            if (peekOwner == null)
                return false;

            if (!string.IsNullOrEmpty(peekOwner.Caption))
                return true;

            PeekCaptionButtonsCollection buttons = peekOwner.CaptionButtonsRight;
            if (buttons != null && buttons.HasVisibleButtons())
                return true;

            buttons = peekOwner.CaptionButtonsLeft;
            if (buttons != null && buttons.HasVisibleButtons())
                return true;

            return false;
        }

        /// <summary>
        /// Hides the peek
        /// </summary>
        public void HidePeek()
        {
            if (this.peekOwner != null)
                DropDownManager.CloseDropDown(this.peekOwner.Owner);
        }

        /// <summary>
        /// Always unhooks first, so showing or updating again never adds a second handler. The
        /// content control is remembered so its handler can be removed even after the owner's
        /// Content changes.
        /// </summary>
        private void HookEvents()
        {
            this.UnhookEvents();

            if (this.peekOwner != null)
            {
                this.peekOwner.UpdatePeek += this.OnPeekOwnerUpdatePeek;

                if (this.peekOwner.Content != null)
                {
                    this.hookedContent = this.peekOwner.Content;
                    this.hookedContent.SizeChanged += this.OnContentSizeChanged;
                }
            }
        }

        /// <summary>
        /// Re-binds every caption button to this control's editor. A button still bound to another
        /// PeekCaptionEditor is first removed from it, then added here. Returns true if either side
        /// has any buttons at all, visible or not. Both collections are enumerated without a null
        /// check, so the PeekOwner must supply both.
        /// </summary>
        private bool InitializeEditorButtons()
        {
            PeekCaptionEditor editor = this.Editor;

            bool hasButtons = false;
            PeekCaptionButtonsCollection buttons = this.peekOwner.CaptionButtonsLeft;
            foreach (EditorButtonBase button in buttons)
            {
                if (button.Editor != null && button.Editor != editor)
                    ((PeekCaptionEditor)button.Editor).EditorButtonRemoved(button);

                if (button.Editor == null)
                    editor.OnEditorButtonItemAdded(buttons, new EditorButtonEventArgs(button, null));

                hasButtons = true;
            }

            buttons = this.peekOwner.CaptionButtonsRight;
            foreach (EditorButtonBase button in buttons)
            {
                if (button.Editor != null && button.Editor != editor)
                    ((PeekCaptionEditor)button.Editor).EditorButtonRemoved(button);

                if (button.Editor == null)
                    editor.OnEditorButtonItemAdded(buttons, new EditorButtonEventArgs(button, null));

                hasButtons = true;
            }

            return hasButtons;
        }

        private void OnCloseUpTimerTick(object sender, EventArgs args)
        {
            // Close the peek.
            this.HidePeek();
        }

        private void OnContentSizeChanged(object sender, EventArgs e)
        {
            this.UpdateSize();
        }
        #region OnParentChanged

        /// <summary>
        /// Occurs after the control is parented.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnParentChanged(EventArgs e)
        {
            Utilities.ProcessEvent(this, ControlUIElementBase.ProcessEvent.ParentChanged, e);
            base.OnParentChanged(e);

            // A parent means the control has been placed into the drop-down form, which can now
            // take the region.
            if (this.Parent != null)
                this.CreateRegionPathAndRects();

        }
        #endregion // OnParentChanged

        /// <summary>
        /// Method called when the peek is closed.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="args">The event args</param>
        private void OnPeekClosed(object sender, EventArgs args)
        {
            this.RemoveAutoHideHook();

            // The owner is notified after the timers are stopped, so the auto-hide timers cannot
            // fire once the peek has closed.
            this.PeekOwner.OnPeekClosed();
        }

        /// <summary>
        /// Handles the PeekOwner changed event.
        /// </summary>
        protected virtual void OnPeekOwnerChanged()
        {
            this.HookEvents();

            this.UpdateSize();
        }

        /// <summary>
        /// Handles the before PeekOwner changed event.
        /// </summary>
        protected virtual void OnPeekOwnerChanging(IPeekOwner newOwner)
        {
            // Stop editing, they are going to set a new owner 
            // and the editor may not even exist in the new model.
            //
            this.Editor.ExitEditMode(true, false);

            this.UnhookEvents();
        }

        /// <summary>
        /// Event handler for when the PeekOwner raised its <see cref="IPeekOwner.UpdatePeek"/> event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event args.</param>
        private void OnPeekOwnerUpdatePeek(object sender, EventArgs e)
        {
            // The caption may change with the update, so edit mode is left before re-measuring.
            this.Editor.ExitEditMode(true, false);

            this.UpdateSize();
            this.Invalidate(true);
        }

        /// <summary>
        /// Handles the SizeChanged event.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // The outline is rebuilt only with an owner set, and UpdateUI also skips it until a
            // drop rect has been calculated.
            if (this.peekOwner != null)
                this.UpdateUI();
        }

        internal void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole uiRole)
        {
            if (this.peekOwner != null)
            {
                this.peekOwner.ResolvePeekAppearance(ref appearance, ref requestedProps, uiRole);
            }

            this.ResolveAppearanceDefaults(ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Defaults are applied only for properties that are still requested and unset, and each
        /// one is cleared from requestedProps once filled: white back, black fore and black border.
        /// </summary>
        private void ResolveAppearanceDefaults(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            AppearancePropFlags flags = AppearancePropFlags.BackColor;
            if (requestedProps.HasFlag(flags))
            {
                if (!appearance.HasPropertyBeenSet(flags))
                {
                    appearance.BackColor = Color.White;
                    requestedProps &= ~flags;
                }
            }

            flags = AppearancePropFlags.ForeColor;
            if (requestedProps.HasFlag(flags))
            {
                if (!appearance.HasPropertyBeenSet(flags))
                {
                    appearance.ForeColor = Color.Black;
                    requestedProps &= ~flags;

                }
            }

            flags = AppearancePropFlags.BorderColor;
            if (requestedProps.HasFlag(flags))
            {
                if (!appearance.HasPropertyBeenSet(flags))
                {
                    appearance.BorderColor = Color.Black;
                    requestedProps &= ~flags;

                }
            }
        }

        internal void ResolveCaptionAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole uiRole)
        {
            if (this.peekOwner != null)
            {
                this.peekOwner.ResolvePeekCaptionAppearance(ref appearance, ref requestedProps, uiRole);
                // The caption is resolved with caption settings first, then with the general peek
                // settings, so caption values take precedence. Its default border is transparent,
                // unlike the body's black border.
                this.peekOwner.ResolvePeekAppearance(ref appearance, ref requestedProps, uiRole);
            }

            this.ResolveCaptionAppearanceDefaults(ref appearance, ref requestedProps);
        }

        private void ResolveCaptionAppearanceDefaults(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            AppearancePropFlags flags = AppearancePropFlags.BackColor;
            if (requestedProps.HasFlag(flags))
            {
                if (!appearance.HasPropertyBeenSet(flags))
                {
                    appearance.BackColor = Color.White;
                    requestedProps &= ~flags;
                }
            }

            flags = AppearancePropFlags.ForeColor;
            if (requestedProps.HasFlag(flags))
            {
                if (!appearance.HasPropertyBeenSet(flags))
                {
                    appearance.ForeColor = Color.Black;
                    requestedProps &= ~flags;

                }
            }

            flags = AppearancePropFlags.BorderColor;
            if (requestedProps.HasFlag(flags))
            {
                if (!appearance.HasPropertyBeenSet(flags))
                {
                    // A transparent caption border keeps the caption from drawing a frame inside
                    // the callout.
                    appearance.BorderColor = Color.Transparent;
                    requestedProps &= ~flags;

                }
            }
        }

        /// <summary>
        /// Decides where on screen the peek goes, storing requestedRect and actualDropRect. Returns
        /// the side DropDownManager actually chose, which can differ from the preferred location
        /// when there is no room.
        /// </summary>
        private DropDownPosition CalculateActualDropRect(Rectangle exclusionRect)
        {
            if (this.peekOwner.PreferredLocation != this.lastPeekLocation)
                this.UpdateSize();

            Size size = this.PreferredSize;
            
            // Above is the starting value, and it stays in effect for any PreferredLocation that
            // is not handled below.
            DropDownPosition desiredPosition = DropDownPosition.AboveExclusionRect;
            DropDownRepositionInfo repositionInfo = new DropDownRepositionInfo();
            repositionInfo.GrabHandleLocation = GrabHandleLocation.None;
            repositionInfo.LeaveRoomForShadows = false;
            repositionInfo.MinimumSize = size;
            repositionInfo.SplitMonitorAction = SplitMonitorAction.ShiftToMonitorWithExclusionRect;

            this.requestedRect = new Rectangle(exclusionRect.Location, size);

            PeekLocation peekLocation = this.peekOwner.PreferredLocation;
            switch (peekLocation)
            {
                case PeekLocation.Above:
                    {
                        desiredPosition = DropDownPosition.AboveExclusionRect;
                        // Centres the peek across the width of the exclusion rect. With a width of
                        // 40 and a peek width of 200 it is shifted by -80; integer division drops
                        // any half pixel.
                        this.requestedRect.X += (exclusionRect.Width - size.Width) / 2;
                        break;
                    }

                case PeekLocation.Below:
                    {
                        desiredPosition = DropDownPosition.BelowExclusionRect;
                        this.requestedRect.X += (exclusionRect.Width - size.Width) / 2;
                        this.requestedRect.Y = exclusionRect.Bottom;
                        break;
                    }

                case PeekLocation.Left:
                    {
                        desiredPosition = DropDownPosition.LeftOfExclusionRect;
                        this.requestedRect.Y += (exclusionRect.Height - size.Height) / 2;
                        break;
                    }

                case PeekLocation.Right:
                    {
                        desiredPosition = DropDownPosition.RightOfExclusionRect;
                        this.requestedRect.X = exclusionRect.Right;
                        this.requestedRect.Y += (exclusionRect.Height - size.Height) / 2;
                        break;
                    }
            }

            DropDownPosition actualDropDownPosition;

            // Calculate the exact screen rect in which we're going to show the tooltip.
            this.actualDropRect = DropDownManager.CalculateDropRect(
                                                exclusionRect,
                                                this.requestedRect,
                                                peekOwner.Owner,
                                                false,
                                                desiredPosition,
                                                repositionInfo,
                                                out actualDropDownPosition);

            return actualDropDownPosition;
        }

        /// <summary>
        /// Shows the peek, or repositions it if alreadyShown is true. In both cases the auto-hide
        /// hooks are armed afterwards. The buttons are initialised first because positioning calls
        /// UpdateSize, which measures the caption through the editor.
        /// </summary>
        private void ShowHelper(bool alreadyShown = false)
        {
            IPeekOwner peekOwner = this.PeekOwner;
            
            // We need to initialize the buttons in such a way that the editor
            // is able to access them
            this.InitializeEditorButtons();

            string peekOwnerName = string.Empty;
            Control owner = peekOwner.Owner;
            if (owner != null)
            {
                peekOwnerName = owner.Name;

                if (string.IsNullOrEmpty(peekOwnerName))
                    peekOwnerName = owner.GetType().Name;
            }

            // The window name is built from the owner's Name, falling back to its type name, and
            // is "_Peek" alone when there is no owner.
            Name = string.Format("{0}_Peek", peekOwnerName);

            Rectangle exclusionRect = peekOwner.ExclusionRect;

            this.actualDropDownPosition = this.CalculateActualDropRect(exclusionRect);

            if (alreadyShown)
            {
                DropDownManager.ResetDropDownPositionAndSize(
                    peekOwner.Owner,
                    new Rectangle(this.requestedRect.Location, this.PreferredSize),
                    exclusionRect,
                    true);
            }
            else
            {
                DropDownManager.DropDown(
                    peekOwner.Owner,
                    this,
                    peekOwner.Owner,
                    this.OnPeekClosed,
                    exclusionRect,
                    this.Size,
                    this.requestedRect.Location,
                    false,
                    true,
                    true,
                    true,
                    this.actualDropDownPosition);
            }

            // Close the tooltip when the auto-close timer ticks.
            //
            this.AddAutoHideHook();
        }

        /// <summary>
        /// Shows the peek control using the PeekOwner property.
        /// </summary>
        /// <exception cref="System.NullReferenceException">If PeekOwner is null</exception>
        public void ShowPeek()
        {
            this.ShowPeek(this.PeekOwner);
        }

        /// <summary>
        /// Shows the peek control.
        /// </summary>
        /// <param name="peekOwner">The owner of the peek.</param>
        /// <exception cref="System.NullReferenceException">If peekOwner is null</exception>
        public void ShowPeek(IPeekOwner peekOwner)
        {
            // A NullReferenceException is thrown on purpose here; the documentation comments above
            // declare this type.
            if (peekOwner == null)
                throw new NullReferenceException("PeekOwner cannot be null");

            // Assigning the owner hooks its events and resizes the control before ShowHelper
            // positions it.
            this.PeekOwner = peekOwner;

            this.ShowHelper();
        }

        /// <summary>
        /// Removes the event hooks
        /// </summary>
        private void UnhookEvents()
        {
            if (this.peekOwner != null)
                this.peekOwner.UpdatePeek -= this.OnPeekOwnerUpdatePeek;

            if (this.hookedContent != null)
            {
                this.hookedContent.SizeChanged -= this.OnContentSizeChanged;
                hookedContent = null;
            }
        }

        /// <summary>
        /// Recalculates the clipping needed to render the control.
        /// </summary>
        private void UpdateUI()
        {
            if (!this.actualDropRect.IsEmpty)
            {
                this.CreateRegionPathAndRects();

                this.ControlUIElement.DirtyChildElements();
            }
        }
        
        /// <summary>
        /// Sizes the control to fit the caption, the hosted content, both margins and twice
        /// TAILDSIZE on the tail axis. It does nothing until content has been hooked. If the size
        /// changed while the peek is already dropped down, the drop-down is repositioned.
        /// </summary>
        private void UpdateSize()
        {
            if (this.hookedContent != null)
            {
                // This is recorded so CalculateActualDropRect can tell that the preferred location
                // changed and resize before positioning.
                this.lastPeekLocation = this.peekOwner.PreferredLocation;

                Padding captionMargin = this.peekOwner.CaptionMargin;
                Padding contentMargin = this.peekOwner.ContentMargin;

                Size captionSize = this.CalculateCaptionSize();

                // Use the preferred size of the content to calculate the necessary tooltip size.
                //
                Size hookedContentSize = this.hookedContent.Size;
                Size newSize = Size.Empty;

                if (PeekControl.OwnerHasCaption(this.peekOwner))
                {
                    // With a caption, the width is the wider of caption and content, and the
                    // heights of the two are added together. For example, a caption of 80x16 and
                    // content of 120x60 with margins of 4 on each side give 128 x (16+60+8+8)=92,
                    // plus 22 on the tail axis.
                    newSize.Width = Math.Max(
                                captionSize.Width + captionMargin.Horizontal,
                                hookedContentSize.Width + contentMargin.Horizontal);

                    newSize.Height =
                                captionSize.Height +
                                hookedContentSize.Height +
                                captionMargin.Vertical +
                                contentMargin.Vertical;
                }
                else
                {
                    newSize =
                        new Size(hookedContentSize.Width + contentMargin.Horizontal,
                                 hookedContentSize.Height + contentMargin.Vertical);
                }

                PeekLocation peekLocation = this.peekOwner.PreferredLocation;
                switch (peekLocation)
                {
                    case PeekLocation.Above:
                    case PeekLocation.Below:
                        newSize.Height += (PeekControl.TAILDSIZE * 2);
                        break;
                    case PeekLocation.Left:
                    case PeekLocation.Right:
                        newSize.Width += (PeekControl.TAILDSIZE * 2);
                        break;
                }

                Size origSize = this.Size;
                this.Size = newSize;

                // ShowHelper(true) runs only when the size really changed, which prevents a loop
                // of resize and reposition as OnSizeChanged triggers again.
                if (origSize != newSize && DropDownManager.IsDropDownControl(this))
                    this.ShowHelper(true);
            }
        }

        #region AutoHide

        /// <summary>
        /// Auto-hide runs only when AutoHideDelay is positive; with zero or a negative delay the
        /// peek stays until it is closed some other way. The hover rects are the exclusion rect and
        /// the screen rect of the drop-down.
        /// </summary>
        private void AddAutoHideHook()
        {
            if (this.peekOwner.AutoHideDelay > 0)
            {
                this.autoHideRects.Clear();
                this.autoHideRects.Add(this.peekOwner.ExclusionRect);
                this.autoHideRects.Add(DropDownManager.GetDropDownScreenRect(this.peekOwner.Owner));

                // The timers are reused while they exist, so the interval is read from the first
                // owner that armed them. RemoveAutoHideHook clears them when the peek closes.
                if (this.closeUpTimer == null)
                {
                    this.closeUpTimer = new System.Windows.Forms.Timer();
                    this.closeUpTimer.Interval = this.peekOwner.AutoHideDelay;
                    this.closeUpTimer.Tick += this.OnCloseUpTimerTick;
                }

                if (this.pollingTimer == null)
                {
                    this.pollingTimer = new System.Windows.Forms.Timer();
                    this.pollingTimer.Interval = 100;
                    this.pollingTimer.Tick += this.OnPollingTimerTick;
                    // Only the polling timer starts here. The close timer is switched on by the
                    // poll once the mouse is away and the form is inactive, so the delay counts
                    // from that moment.
                    this.pollingTimer.Enabled = true;
                }
            }
        }

        private void OnPollingTimerTick(object sender, EventArgs args)
        {
            // Switching the close timer off on every poll while the peek is in use restarts its
            // countdown, so the peek hides only after AutoHideDelay milliseconds without
            // interruption.
            this.closeUpTimer.Enabled = !this.GetTimerState();
        }
        
        private void RemoveAutoHideHook()
        {
            if (this.pollingTimer != null)
            {
                this.pollingTimer.Enabled = false;
                this.pollingTimer.Tick -= OnPollingTimerTick;
                this.pollingTimer = null;
            }

            if (this.closeUpTimer != null)
            {
                this.closeUpTimer.Enabled = false;
                this.closeUpTimer.Tick -= OnCloseUpTimerTick;
                this.closeUpTimer = null;
            }

            // The cached form is cleared so the next show looks it up again.
            this.form = null;
        }        

        private bool GetTimerState()
        {
            // This gets called 10 times a second on the polling tick. Returns true while the
            // form hosting the peek is active or the mouse is over the exclusion rect or the peek.
            if ( null == this.form )
            {
                // The hosting form is looked up once and then cached until the hooks are removed.
                this.form = Utilities.FindForm( this );
            }
            
            if ( null != this.form && Utilities.IsFormActive( this.form ) )
                return true;

            Point mousePos = Control.MousePosition;

            foreach (Rectangle rect in this.autoHideRects)
            {
                if (rect.Contains(mousePos))
                    return true;
            }

            return false;
        }
        #endregion //AutoHide

        #region IProvidesEmbeddableEditor Members

        EmbeddableEditorBase IProvidesEmbeddableEditor.Editor
        {
            get { return this.Editor; }
        }

        #endregion // IProvidesEmbeddableEditor Members

        #endregion // Methods

        #region Subclasses

        internal class PeekEditorOwner : EmbeddableEditorOwnerBase
        {
            private PeekControl peekControl;

            public PeekEditorOwner(PeekControl peekControl)
            {
                if (peekControl == null)
                    throw new ArgumentNullException("peekControl");

                this.peekControl = peekControl;
            }

            public override bool DesignMode
            {
                get { return peekControl.DesignMode; }
            }

            public override Control GetControl(object ownerContext)
            {
                return this.peekControl;
            }

            public override EmbeddableEditorBase GetEditor(object ownerContext)
            {
                return this.peekControl.Editor;
            }

            public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
            {
                return null;
            }

            public override object GetValue(object ownerContext)
            {
                IPeekOwner peekOwner = this.peekControl.PeekOwner;

                if (peekOwner != null)
                {
                    return peekOwner.Caption;
                }

                return String.Empty;
            }

            public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
            {
                if (peekControl != null)
                {
                    // The role name is always "PeekCaption" here; a custom caption role name given
                    // to the control is not used.
                    peekControl.ResolveCaptionAppearance(ref appearance, ref requestedProps, peekControl.ComponentRole.GetRole("PeekCaption"));
                    return true;
                }

                return false;
            }

            public override bool GetButtonStyle(object ownerContext, out UIElementButtonStyle buttonStyle)
            {
                buttonStyle = UIElementButtonStyle.Default;

                IPeekOwner owner = this.peekControl.PeekOwner;
                if (owner != null)
                {
                    buttonStyle = owner.ButtonStyle;
                }

                // Default is never passed on; it is turned into Office2013Button.
                if (buttonStyle == UIElementButtonStyle.Default)
                {
                    buttonStyle = UIElementButtonStyle.Office2013Button;
                }

                return true;
            }

            internal EditorButtonsCollection ButtonsLeft
            {
                get
                {
                    IPeekOwner peekOwner = this.peekControl.PeekOwner;

                    if (peekOwner != null)
                    {
                        return peekOwner.CaptionButtonsLeft;
                    }

                    return null;
                }
            }

            internal EditorButtonsCollection ButtonsRight
            {
                get
                {
                    IPeekOwner peekOwner = this.peekControl.PeekOwner;

                    if (peekOwner != null)
                    {
                        return peekOwner.CaptionButtonsRight;
                    }

                    return null;
                }
            }
        }

        internal class PeekCaptionEditor : FormattedLinkEditor
        {
            public PeekCaptionEditor(EmbeddableEditorOwnerBase defaultOwner) : base(false, defaultOwner) { }

            internal override EditorButtonsCollection ButtonsLeftInternal
            {
                get
                {
                    PeekEditorOwner peekOwner = this.DefaultOwner as PeekEditorOwner;
                    if ( peekOwner != null )
                    {
                        EditorButtonsCollection buttonsLeft = peekOwner.ButtonsLeft;
                        if ( buttonsLeft != null )
                            return buttonsLeft;
                    }
                    
                    return base.ButtonsLeftInternal;
                }
            }

            internal override EditorButtonsCollection ButtonsRightInternal
            {
                get
                {
                    PeekEditorOwner peekOwner = this.DefaultOwner as PeekEditorOwner;
                    if ( peekOwner != null )
                    {
                        EditorButtonsCollection buttonsRight = peekOwner.ButtonsRight;
                        if ( buttonsRight != null )
                            return buttonsRight;
                    }

                    return base.ButtonsRightInternal;
                }
            }
       
        }

        private class PeekControlAccessibleObject : Control.ControlAccessibleObject
        {
            private AccessibleObject mainElementAccessibleObject;

            internal PeekControlAccessibleObject(PeekControl peekControl)
                : base( peekControl )
            {
                peekControl.AccessibleRole = AccessibleRole.Window;

                this.mainElementAccessibleObject = new UIElementAccessibleObject( peekControl.ControlUIElement, AccessibleRole.Window ).AccessibleObject;
            }

            public override AccessibleObject HitTest( int x, int y )
            {
                AccessibleObject aob = base.HitTest( x, y );
                // When the base hit test finds nothing more specific, the UI element tree is
                // searched, so the caption buttons and content can be reached.
                if (aob == this || aob == null)
                    aob = this.mainElementAccessibleObject.HitTest( x, y );

                return aob;
            }
        }

        /// <summary>
        /// Represents the component role for the <see cref="PeekControl"/>.
        /// </summary>
        protected internal class PeekControlRole : UltraControlRole
        {
            internal const int MainRoleIndex = 0;

            #region Indexes & Enums

            // Styles
            internal const int PropertyBorderStyle = 0;

            #endregion // Indexes & Enums

            /// <summary>
            /// Initializes a new <see cref="PeekControlRole"/>.
            /// </summary>
            /// <param name="control">The control to which the component role applies.</param>
            public PeekControlRole(UltraControlBase control)
                : base(control, "PeekControl")
            {
                // This is the number of cached style properties for the role.
                this.PropertiesCacheCount = 2;
            }

            #region Base class overrides

            #region GetRoleNames

            /// <summary>
            /// Returns the role names.
            /// </summary>
            /// <returns>A string array containing the role names.</returns>
            protected override string[] GetRoleNames()
            {
                return new string[]
                {
                    "PeekControl",
                    "PeekCaption"
                };
            }

            #endregion // GetRoleNames

            #endregion // Base class overrides
        }

        #endregion // Subclasses
    }
}
