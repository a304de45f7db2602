#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Shared;
using Infragistics.Win.Misc.CommonControls;


#endregion // Using directives


namespace Infragistics.Win.Misc
{
    /// <summary>
    /// A UI element that is used to represent the client area of a <see cref="UltraPanel"/>.
    /// </summary>
    [System.ComponentModel.ToolboxItem( false ),
	Designer("Infragistics.Win.Misc.Design.UltraPanelClientAreaDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
	public class UltraPanelClientArea : AutoScrollContainerPanel, IUltraControlElement
	{
		#region Private Vars

		/// <summary>
		/// Created lazily by ControlUIElement and disposed in Dispose; null means no element exists
		/// yet or it has been released.
		/// </summary>
		private UltraPanelClientAreaUIElement controlElement;
		/// <summary>
		/// While true, the full-trust variant skips its AdjustFormScrollbars override entirely;
		/// clearing it runs one deferred adjustment.
		/// </summary>
		private bool adjustFormScrollbarsSuspended;

		#endregion Private Vars

		#region Constructors
		
		/// <summary>
		/// The panel becomes the Owner, and OwnerPanel casts Owner.Control back to UltraPanel, so
		/// the owner must always be an UltraPanel.
		/// </summary>
		internal UltraPanelClientArea( UltraPanel panel ) : base( panel )
		{	
		}
		#endregion // Constructors

		#region DirtyOwnerElement

		/// <summary>
		/// Marks the owning panel's element children dirty rather than this control's own element,
		/// so the panel re-runs child positioning, which is also what sizes this client area.
		/// </summary>
		internal override void DirtyOwnerElement()
		{
			this.OwnerPanel.ControlUIElementInternal.DirtyChildElements( );
		}

		#endregion //DirtyOwnerElement	

		#region Overrides

		#region Dispose

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="Control"/> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		/// <remarks>
		/// If disposing equals true, the method has been called directly or indirectly by a user's code. 
		/// Managed and unmanaged resources can be disposed.<br />
		/// If disposing equals false, the method has been called by the runtime from inside the finalizer and 
		/// you should not reference other objects. Only unmanaged resources can be disposed.
		/// 
		/// This member overrides <see cref="Component.Dispose(bool)"/>.
		/// </remarks>
		protected override void Dispose(bool disposing)
		{
			// Only on the disposing path, since the finalizer path must not touch other managed
			// objects. Clearing the field lets ControlUIElement build a new element if it is read
			// again after disposal.
			if (disposing && this.controlElement != null)
			{
				this.controlElement.Dispose();
				this.controlElement = null;
			}

			base.Dispose(disposing);
		}

		internal override string ExceptionClassName { get { return typeof(UltraPanelClientArea).Name; } }

		#endregion Dispose

		#region OnClick

		/// <summary>
		/// Raises the <see cref="Control.Click"/> event.
		/// </summary>
		/// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // The base call raises this control's own Click first; the owner is then told so the
            // panel can raise its matching event for clicks on the client area.
            this.OwnerPanel.OnClickClient(e);
		}

		#endregion //OnClick

		#region OnDoubleClick

		/// <summary>
		/// Raises the <see cref="Control.DoubleClick"/> event.
		/// </summary>
		/// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
        protected override void OnDoubleClick(EventArgs e)
        {
			base.OnDoubleClick(e);

            this.OwnerPanel.OnDoubleClickClient(e);
		}

		#endregion //OnDoubleClick

		#region OnMouseClick

		/// <summary>
		/// Raises the <see cref="Control.MouseClick"/> event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            this.OwnerPanel.OnMouseClickClient(e);
		}

		#endregion //OnMouseClick

		#region OnMouseDoubleClick

		/// <summary>
		/// Raises the <see cref="Control.MouseDoubleClick"/> event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            this.OwnerPanel.OnMouseDoubleClickClient(e);
		}

		#endregion //OnMouseDoubleClick

		#region OnMouseDown

		/// <summary>
		/// Raises the <see cref="Control.MouseDown"/> event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Each mouse override follows the same order: this control's event first, then the
            // owning panel's client-area handler.
            this.OwnerPanel.OnMouseDownClient(e);
		}

		#endregion //OnMouseDown

		#region OnMouseEnter

		/// <summary>
		/// Raises the <see cref="Control.MouseEnter"/> event.
		/// </summary>
		/// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
        protected override void OnMouseEnter(EventArgs e)
        {
			base.OnMouseEnter(e);

            this.OwnerPanel.OnMouseEnterClient(e);
		}

		#endregion //OnMouseEnter

		#region OnMouseHover

		/// <summary>
		/// Raises the <see cref="Control.MouseHover"/> event.
		/// </summary>
		/// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
        protected override void OnMouseHover(EventArgs e)
        {
			base.OnMouseHover(e);

            this.OwnerPanel.OnMouseHoverClient(e);
		}
		#endregion //OnMouseHover

		#region OnMouseLeave

		/// <summary>
		/// Raises the <see cref="Control.MouseLeave"/> event.
		/// </summary>
		/// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
			base.OnMouseLeave(e);

            this.OwnerPanel.OnMouseLeaveClient(e);
		}

		#endregion //OnMouseLeave

		#region OnMouseMove

		/// <summary>
		/// Raises the <see cref="Control.MouseMove"/> event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            this.OwnerPanel.OnMouseMoveClient(e);
		}

		#endregion //OnMouseMove

		#region OnMouseUp

		/// <summary>
		/// Raises the <see cref="Control.MouseUp"/> event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

			this.OwnerPanel.OnMouseUpClient(e);
		}

		#endregion //OnMouseUp

		#region OnPaint

		/// <summary>
		/// Raises the <see cref="Control.Paint"/> event.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
			#region Adjust pixel differences on Panel
			// Fixes a 1 pixel difference when the panel is auto sized
			if (this.Size == this.OwnerPanel.Size)
			{
				// Runs only when the client area exactly fills the panel, that is when no custom
				// scrollbars take up space; it forces the panel's children to be positioned before
				// drawing.
				this.OwnerPanel.ControlUIElementInternal.VerifyChildElements(true);
			}
			#endregion Adjust pixel differences on Panel

            // Reading ControlUIElement creates the element if needed, so the null check below only
            // guards against a getter change.
            UIElement element = this.ControlUIElement;

            if ( element != null )
                element.Draw(e.Graphics, e.ClipRectangle, !this.GetStyle(ControlStyles.OptimizedDoubleBuffer), this.OwnerPanel.AlphaBlendMode);

			// The element is drawn before the Paint event is raised so that custom painting
			// done in that event is not covered by the element painting.
            base.OnPaint( e );

            // The panel's client paint handler runs last so its drawing lands above both the
            // element and this control's Paint subscribers.
            this.OwnerPanel.OnPaintClient(e);
		}
		
		#endregion //OnPaint

		#region OnScroll

		/// <summary>
		/// Raises the <see cref="AutoScrollControl.Scroll"/> event.
		/// </summary>
		/// <param name="se">A <see cref="ScrollEventArgs"/> that contains the event data.</param>
        protected override void OnScroll(ScrollEventArgs se)
        {
            // Provide an event to any  client who wants to handle the scrollevents. Inheriting this class its not
            // easy.
            this.OwnerPanel.OnScroll( se );

			// Here the panel sees the scroll before the base raises this control's own Scroll
			// event, the opposite order from the mouse handlers.
			base.OnScroll (se);
		}

		#endregion //OnScroll

		#region OnMouseWheel

		/// <summary>
		/// Raises the <see cref="Control.MouseWheel"/> event. 
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseWheel( MouseEventArgs e )
		{
			// Setting PreventScrollingWithMouseWheel on the panel skips the base wheel handling,
			// which does the scrolling, but the panel is still notified of the wheel event.
			if ( this.OwnerPanel.PreventScrollingWithMouseWheel == false )
				base.OnMouseWheel( e );

			this.OwnerPanel.OnMouseWheelClient( e );
		}

		#endregion // OnMouseWheel

		#endregion Overrides

		#region Misc

		internal override string PanelName
		{
			get { return "ClientArea";  }
		}

		#endregion //Misc

		#region OnScrollToControl

		/// <summary>
		/// Called to provide custom ScrollToControl functionality where focus changes due to tabbing for example.
		/// </summary>
		/// <param name="activeControl">The control to scroll into view.</param>
		/// <returns>A point at which scrolling is positioned.</returns>
		protected override Point ScrollToControl( Control activeControl )
		{
			// Scroll-to-control is decided by the owning panel; InternalScrollToControl gives the
			// panel a way back to the default behaviour without recursing into this override.
			return this.OwnerPanel.ScrollToControl( activeControl );
		}
		#endregion //OnScrollToControl

		#region IUltraControlelement Members

		ControlUIElementBase IUltraControlElement.MainUIElement
		{
			get { return this.ControlUIElement; }
		}

		#endregion

		#region Internal

		internal void DirtyControlElement()
		{
			// Does not create the element; when none exists there is nothing to mark dirty.
			if ( null == this.controlElement ) return;

			this.controlElement.DirtyChildElements();
		}

        #region InternalScrollToControl
        internal Point InternalScrollToControl( Control activeControl )
        {
            // The base call here skips this class's override, so this never loops back to the
            // owner.
            return base.ScrollToControl( activeControl );
        }
        #endregion //InternalScrollToControl

        #region OnPaintInternal
        internal void OnPaintInternal(PaintEventArgs e)
        {
            // Lets the panel run the full paint sequence on this client area, including the owner
            // callback at the end.
            this.OnPaint(e);
        }
        #endregion //OnPaintInternal

        #endregion Internal

        #region Properties

        #region ControlUIElement

        internal UltraPanelClientAreaUIElement ControlUIElement
		{
			get
			{
				if (null == this.controlElement)
					this.controlElement = new UltraPanelClientAreaUIElement(this);

				return this.controlElement;
			}
		}
		#endregion ControlUIElement

		#region OwnerPanel
		internal UltraPanel OwnerPanel
		{
			get
			{
				return (UltraPanel)this.Owner.Control;
			}
		}
		#endregion OwnerPanel

		#region AdjustFormScrollbarsSuspended

		internal bool AdjustFormScrollbarsSuspended
		{
			get { return this.adjustFormScrollbarsSuspended; }
			set
			{
				// Only real state changes act, so setting the same value twice does not trigger a
				// second adjustment.
				if (this.adjustFormScrollbarsSuspended != value)
				{
					this.adjustFormScrollbarsSuspended = value;

					// Resuming always ends with a forced AdjustFormScrollbars(true) to catch up on
					// changes skipped while suspended.
					if (!this.adjustFormScrollbarsSuspended)
						this.AdjustFormScrollbars(true);
				}
			}
		}

		#endregion AdjustFormScrollbarsSuspended

		#endregion Properties
	}

    #region UltraPanelClientAreaUnsafe

    /// <summary>
    /// Full-trust variant: scrolling, creation parameters and window messages all go through
    /// AutoScrollContainerPanelUnsafeHelper, which reaches the base behaviour through the explicit
    /// interface members below.
    /// </summary>
    internal class UltraPanelClientAreaUnsafe : UltraPanelClientArea, IAutoScrollContainerPanelUnsafe
	{
        #region Private Vars

		private AutoScrollContainerPanelUnsafeHelper unsafeHelper;

		#endregion Private Vars

		#region Constructor

		internal UltraPanelClientAreaUnsafe(UltraPanel panel)
			: base(panel)
		{
		}

		#endregion Constructor

		#region Base Class Overrides

		#region AdjustFormScrollbars

		/// <summary>
		/// Called as a result of the <see cref="HScroll"/> or <see cref="VScroll"/> changing,
		/// this method adjust the scrollbar visibility in the form.  Creates our own 
		/// AdjustFormScrollbars functionality
		/// </summary>
		protected override void AdjustFormScrollbars(bool enable)
		{
			// Suspension is honoured here, in the variant, before the helper is asked to do
			// anything.
			if (this.AdjustFormScrollbarsSuspended)
				return;

			this.UnsafeHelper.AdjustFormScrollbars(enable);
		}

		#endregion AdjustFormScrollbars

		#region CreateParams

		/// <summary>
		/// Gets the required creation parameters when the control handle is created.
		/// </summary>
		protected override System.Windows.Forms.CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;

				this.UnsafeHelper.UpdateCreateParams(createParams);

				return createParams;
			}
		}

		#endregion CreateParams

		#region InitializeScrollInfo

		internal override void InitializeScrollInfo(bool vertical, Infragistics.Win.UltraWinScrollBar.ScrollBarInfo scrollBarInfo)
		{
			this.UnsafeHelper.InitializeScrollInfo(vertical, scrollBarInfo);
		}

		#endregion InitializeScrollInfo

		#region IsFullTrust

		internal override bool IsFullTrust
		{
			get { return true; }
		}

		#endregion IsFullTrust

		#region ScrollToControl

		/// <summary>
		/// Called to provide custom ScrollToControl functionality where focus changes due to tabbing for example.
		/// </summary>
		/// <param name="activeControl">The control to scroll into view.</param>
		/// <returns>A point at which scrolling is positioned.</returns>
		protected override Point ScrollToControl(Control activeControl)
		{
			return this.UnsafeHelper.ScrollToControl(activeControl);
		}

		#endregion ScrollToControl

		#region UpdateScrollInfo

		internal override void UpdateScrollInfo(ScrollEventArgs e, bool vertical, Infragistics.Win.UltraWinScrollBar.ScrollBarInfo scrollBarInfo)
		{
			this.UnsafeHelper.UpdateScrollInfo(e, vertical, scrollBarInfo);
		}

		#endregion UpdateScrollInfo

		#region WndProc

		protected override void WndProc(ref Message m)
		{
			// Every message goes to the helper; base.WndProc runs only if the helper calls
			// InternalWndProc.
			this.UnsafeHelper.WndProc(ref m);
		}

		#endregion WndProc

		#endregion Base Class Overrides

		#region IAutoScrollContainerPanelUnsafe Members

		void IAutoScrollContainerPanelUnsafe.InternalAdjustFormScrollbars(bool enable)
		{
			// These explicit members call base directly so the helper can reach the default
			// behaviour without re-entering the overrides above and recursing.
			base.AdjustFormScrollbars(enable);
		}

		Point IAutoScrollContainerPanelUnsafe.InternalScrollToControl(Control activeControl)
		{
			return base.ScrollToControl(activeControl);
		}

		void IAutoScrollContainerPanelUnsafe.InternalWndProc(ref Message m)
		{
			base.WndProc(ref m);
		}

		#endregion IAutoScrollContainerPanelUnsafe Members

		#region Properties

		#region UnsafeHelper

		private AutoScrollContainerPanelUnsafeHelper UnsafeHelper
		{
			get
			{
				// Built on first use because CreateParams can be read during handle creation,
				// before any constructor code of this class has run.
				if (null == this.unsafeHelper)
					this.unsafeHelper = new AutoScrollContainerPanelUnsafeHelper(this, this);

				return this.unsafeHelper;
			}
		}

		#endregion UnsafeHelper

		#endregion Properties
	}

	#endregion UltraPanelClientAreaUnsafe
}
