/*
 * Lays out and paints the strip on the MDI parent that stands in for the active MDI child's
 * caption. The strip holds an optional control box image at the left and a row of square system
 * buttons at the right. Layout, appearance, UI role and back-color painting all go through
 * FormManager, which is read from the dock area held in PrimaryContext, so that context must be an
 * UltraFormDockArea. The constructor sets it and InitializeElement can re-point it. Appearance and
 * role are those of the MDI parent's main menu bar, so the strip matches that bar.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinForm
{
    /// <summary>
    /// MaximizedMdiChildFormCaptionAreaUIElement
    /// </summary>
	public class MaximizedMdiChildFormCaptionAreaUIElement : UIElement
	{
        private UltraFormDockArea ultraFormDockArea = null;
        /// <summary>
        /// Holds only the Left and Right bits of the last buttons passed to SaveMouseButton, and
        /// None until then.
        /// </summary>
        private System.Windows.Forms.MouseButtons lastMouseUpOrDownButton = System.Windows.Forms.MouseButtons.None;

		#region Constructor
		
		/// <summary>
		/// The dock area is stored both in the field and as PrimaryContext; DockArea, and through
		/// it FormManager, read only PrimaryContext.
		/// </summary>
		internal MaximizedMdiChildFormCaptionAreaUIElement( UIElement parent, UltraFormDockArea ultraFormDockArea ) : base( parent )
		{
            this.ultraFormDockArea = ultraFormDockArea;
            this.PrimaryContext = ultraFormDockArea;
        }

		#endregion //Constructor

        #region Properties

        #region BorderStyle

        /// <summary>
        /// BorderStyle
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            // Reports no border style, so no border is drawn around the strip.
            get
            {
                // no border
                //
                return UIElementBorderStyle.None;
            }
        }

        #endregion

        #endregion //Properties

        #region Methods

        #region DrawBackColor

        /// <summary>
        /// DrawBackColor
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // Without a form manager nothing is painted, not even the base back color.
            if (null == this.FormManager)
                return;

            // For the VisualStudio2005 style the whole Rect is filled with the resolved back color
            // using the form manager's GradientBlend, and the base drawing is skipped.
            if (this.FormManager.StyleResolved == UltraFormStyle.VisualStudio2005)
            {
                drawParams.DrawBackColor(ref drawParams.AppearanceData, this.Rect, this.Rect, this.Enabled, this.FormManager.GradientBlend);
                return;
            }

            base.DrawBackColor(ref drawParams);
        }

        #endregion // DrawBackColor

        #region InitAppearance

        /// <summary>
        /// InitAppearance
        /// </summary>
        /// <param name="appearance"></param>
        /// <param name="requestedProps"></param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Nothing is resolved when no form manager is assigned, as in DrawBackColor and UIRole.
            UltraFormManager formManager = this.FormManager;
            if ( null == formManager )
                return;

            // Appearance is resolved as for the MDI parent's main menu bar, so the strip draws
            // like that bar.
            formManager.ResolveMdiParentMainMenuBarAppearance( ref appearance, ref requestedProps );
        }

        #endregion // InitAppearance

        #region UIRole

        /// <summary>
        /// UIRole
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                // Returns the MDI parent menu bar role, or null when no form manager exists, so
                // then no app style role applies.
                UltraFormManager formManager = this.FormManager;
                if ( null != formManager )
                    return UltraFormStyleUtils.GetRole( formManager, UltraFormStyleUtils.Role.UltraFormMdiParentMenuBar  );

                return null;
            }
        }

        #endregion // UIRole

        #region PositionChildElements

        /// <summary>
        /// PositionChildElements
        /// </summary>
        protected override void PositionChildElements()
        {
            Rectangle workRect = this.RectInsideBorders;
			
			#region Child Elements
			// The current children are kept for reuse and the collection field is cleared so the
			// Add calls below fill a fresh list. Only the control box is recycled from the old
			// list; the system buttons are always created anew.
			UIElementsCollection childElements = this.ChildElements;
            this.childElementsCollection = null;
			#endregion		//Child Elements

			// The dock area here comes from the hosting control, not from PrimaryContext; without
			// a form manager the element is left with no children.
			UltraFormDockArea dockArea = this.Control as UltraFormDockArea;
			UltraFormManager formManager = dockArea == null ? null : dockArea.FormManager;

            if ( null == formManager )
                return;

			Image mdiChildControlBoxImage = formManager.MdiChildControlBoxImage;
			Form activeMdiChild = formManager.Form.ActiveMdiChild;

			// If the active mdi child has a control box and the form manager
			// has an image for the control box than draw the control box image
			//
			if ( activeMdiChild != null && activeMdiChild.ControlBox && mdiChildControlBoxImage != null )
			{
				// An existing ControlBoxUIElement is pulled from the old list and re-initialized
				// with the current image and child form; otherwise a new one is made.
				ControlBoxUIElement controlBoxUIElement = ExtractExistingElement(childElements, typeof(ControlBoxUIElement), true) as ControlBoxUIElement;
				if ( null == controlBoxUIElement )
					controlBoxUIElement = new ControlBoxUIElement( this, mdiChildControlBoxImage, activeMdiChild );
				else
					controlBoxUIElement.Initialize( this, mdiChildControlBoxImage, activeMdiChild );

				// The control box is a square whose side is the dock area's MdiChildMenuBarHeight,
				// pinned to the top-left of the inner rect. Its width is not taken out of
				// captionRect, so the buttons are placed without regard to it.
				controlBoxUIElement.Rect = new Rectangle(workRect.X, workRect.Y,
					dockArea.MdiChildMenuBarHeight,
					dockArea.MdiChildMenuBarHeight);

				this.ChildElements.Add( controlBoxUIElement );
			}

            // GetCaptionAreaButtons is asked with both flags true; when it returns None no system
            // buttons are added.
            FormCaptionButtons validCaptionButtons = formManager.FormStyleSettings.GetCaptionAreaButtons( true, true );

			if ( FormCaptionButtons.None != validCaptionButtons )
			{
				Rectangle captionRect = RectInsideBorders;

				SystemActionButtonUIElement btn = null;

				// ControlBox UI Elements
				if ( (validCaptionButtons & FormCaptionButtons.Close) != 0 )
				{
					// Each button is a square whose side is captionRect.Height, placed at
					// captionRect's right edge, after which captionRect narrows by that side.
					// Buttons therefore run right to left as Close, Maximize, Restore, Minimize,
					// ContextHelp. Example: X 0, Width 200, Height 18 puts Close at X 182 and a
					// following Maximize at X 164.
					btn = new SystemActionButtonUIElement( this, formManager, NativeWindowMethods.SC_CLOSE );
					btn.Rect = new Rectangle( captionRect.Right-captionRect.Height, captionRect.Y,
						captionRect.Height, captionRect.Height);

					this.ChildElements.Add( btn );

					// VerifyImage is called only once the button has its rect and sits in the
					// child list.
					btn.VerifyImage();

					captionRect.Width -= captionRect.Height;
				}
				if ( (validCaptionButtons & FormCaptionButtons.Maximize) != 0 )
				{
					btn = new SystemActionButtonUIElement( this, formManager, NativeWindowMethods.SC_MAXIMIZE );
					btn.Rect = new Rectangle( captionRect.Right-captionRect.Height, captionRect.Y,
						captionRect.Height, captionRect.Height);

					this.ChildElements.Add( btn );

					btn.VerifyImage();

					captionRect.Width -= captionRect.Height;
				}
				if ( (validCaptionButtons & FormCaptionButtons.Restore) != 0 )
				{
					btn = new SystemActionButtonUIElement( this, formManager, NativeWindowMethods.SC_RESTORE );
					btn.Rect = new Rectangle( captionRect.Right-captionRect.Height, captionRect.Y,
						captionRect.Height, captionRect.Height);

					this.ChildElements.Add( btn );

					btn.VerifyImage();

					captionRect.Width -= captionRect.Height;
				}
				if ( (validCaptionButtons & FormCaptionButtons.Minimize) != 0 )
				{
					btn = new SystemActionButtonUIElement( this, formManager, NativeWindowMethods.SC_MINIMIZE );
					btn.Rect = new Rectangle( captionRect.Right-captionRect.Height, captionRect.Y,
						captionRect.Height, captionRect.Height);

					this.ChildElements.Add( btn );

					btn.VerifyImage();

					captionRect.Width -= captionRect.Height;
				}
				if ( (validCaptionButtons & FormCaptionButtons.ContextHelp) != 0 )
				{
					btn = new SystemActionButtonUIElement( this, formManager, NativeWindowMethods.SC_CONTEXTHELP );
					btn.Rect = new Rectangle( captionRect.Right-captionRect.Height, captionRect.Y,
						captionRect.Height, captionRect.Height);

					this.ChildElements.Add( btn );

					btn.VerifyImage();

					captionRect.Width -= captionRect.Height;
				}
			}
        }

        #endregion // PositionChildElements

        #region DockArea

        /// <summary>
        /// Returns the associated DockArea
        /// </summary>
        public UltraFormDockArea DockArea
        {
            get
            {
                // Null when PrimaryContext is not an UltraFormDockArea.
                return this.PrimaryContext as UltraFormDockArea;
            }
        }

        #endregion // DockArea

        #region FormManager

        /// <summary>
        /// Returns the formManager
        /// </summary>
        public UltraFormManager FormManager
        {
            get
            {
                // Reads through DockArea, so it relies on PrimaryContext being an
                // UltraFormDockArea; the callers in this class then check the result for null.
                return this.DockArea.FormManager;
            }
        }

        #endregion // FormManager

        #region ShouldShowControlBox

        /// <summary>
        /// Determines if the control box area should be shown
        /// </summary>
        internal bool ShouldShowControlBox
        {
            get
            {
                UltraFormManager manager = this.FormManager;

                // False when there is no form manager or it reports no ActiveMdiChildForm.
                if (null == this.FormManager || null == manager.ActiveMdiChildForm)
                    return false;

                return true;
            }
        }

        #endregion // ShouldShowControlBox

        #region ControlBoxToolSize
        /// <summary>
        /// Returns the tool size is the control box should be displayed.
        /// </summary>
        internal Size ControlBoxToolSize
        {
            get
            {
                if (!this.ShouldShowControlBox)
                    return Size.Empty;
                
                // Size.Empty while the control box is hidden, otherwise the fixed
                // MdiParentMainMenuBarControlBoxToolSize read from the UltraFormManager type.
                return UltraFormManager.MdiParentMainMenuBarControlBoxToolSize;
            }
        }
        #endregion //ControlBoxToolSize

        internal void InitializeElement( UltraFormDockArea dockArea )
        {
            // Re-points PrimaryContext, which DockArea, FormManager and every member built on them
            // read.
            this.PrimaryContext = dockArea;
        }

        private void SaveMouseButton( System.Windows.Forms.MouseButtons mouseButtons )
        {
                // Resets to None and then keeps only the Left and Right bits, so Left plus Middle
                // is stored as Left and Middle alone as None.
                this.lastMouseUpOrDownButton = System.Windows.Forms.MouseButtons.None;
                if ( ( mouseButtons & System.Windows.Forms.MouseButtons.Left ) == System.Windows.Forms.MouseButtons.Left )
                    this.lastMouseUpOrDownButton |= System.Windows.Forms.MouseButtons.Left;

                if ( ( mouseButtons & System.Windows.Forms.MouseButtons.Right ) == System.Windows.Forms.MouseButtons.Right )
                    this.lastMouseUpOrDownButton |= System.Windows.Forms.MouseButtons.Right;
        }

        #endregion //Methods
    }
}
