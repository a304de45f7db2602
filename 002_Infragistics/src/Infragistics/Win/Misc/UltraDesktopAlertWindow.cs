using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    #region UltraDesktopAlertWindow Class
    /// <summary>
    /// <para>The <b>UltraDesktopAlertWindow</b> class is the principal element used by the <see cref="UltraDesktopAlert"/> class to display transient information to the user. This control is internal to <see cref="UltraDesktopAlert"/> and is not intended for use outside of its context.</para>
    /// </summary>
    [ToolboxItem(false)]
    public class UltraDesktopAlertWindow : UltraControlBase
    {
        #region Member Variables
        // owning info class
        private UltraDesktopAlertWindowInfo                windowInfo;
        private DesktopAlertWindowFormBase                 form;
        private UltraDesktopAlertWindowUIElement           controlElement;
                
        #endregion // Member Variables

        #region Constructor / Destructor

        internal UltraDesktopAlertWindow (UltraDesktopAlertWindowInfo windowInfo)
        {
            // Throws at once because DesktopAlert, Dispose and OnFormLocationChanged all reach
            // through windowInfo.
            if ( null == windowInfo )
                throw new ArgumentNullException( "windowInfo" );

            this.windowInfo = windowInfo;                
        }
        #endregion // Constructor / Destructor

        #region Properties

        #region ControlUIElement
        /// <summary>
        /// Overridden. Returns the main UI element of the control
        /// </summary>
        [SuppressMessage( "Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                if ( null == this.controlElement )
                    this.controlElement = new UltraDesktopAlertWindowUIElement(this);

                return this.controlElement;
            }
        }
        #endregion ControlUIElement

        #region UIElement
        /// <summary>
        /// Returns the main UI element of the control as an <see cref="UltraDesktopAlertWindowUIElement" /> instance,
        /// which is the form of the element expoed by this control
        /// </summary>
        internal UltraDesktopAlertWindowUIElement UIElement
        {
            get
            {
                return this.ControlUIElement as UltraDesktopAlertWindowUIElement;
            }
        }
        
        #endregion UIElement        

        #endregion //Properties

        #region Methods
        #region PerformAnimation

        internal void PerformAnimation(float newOpacity, Rectangle newBounds)
        {
            Size newSize     = newBounds.Size;
            Point newLocation = newBounds.Location;
            

            Rectangle formBounds = this.Bounds;
            formBounds = this.RectangleToScreen(formBounds);

            bool changeSize, changePos;

            // A negative width or height means "keep the current size", and a matching size is
            // also left alone. Position is handled the same way, so only what really changed is
            // passed to SetBounds.
            changeSize       = !(newSize.Width < 0 || newSize.Height < 0 || (newSize.Width == formBounds.Width && newSize.Height == formBounds.Height));
            // Because negative coordinates mean "no change", a window cannot be moved to a
            // negative screen position, such as a monitor left of the primary one.
            changePos        = !(newLocation.X < 0 || newLocation.Y < 0 || (newLocation.X == formBounds.X && newLocation.Y == formBounds.Y));


            if ( changeSize || changePos )
            {
                BoundsSpecified bounds = BoundsSpecified.None;

                bounds |= changeSize ? BoundsSpecified.Size : BoundsSpecified.None;
                bounds |= changePos  ? BoundsSpecified.Location : BoundsSpecified.None;


                // Only the parts named in the BoundsSpecified flags are applied, so the unchanged
                // values passed alongside them have no effect.
                Form.SetBounds(newLocation.X, newLocation.Y, newSize.Width, newSize.Height,  bounds); 


                // force a paint operation
                //
                this.UIElement.DirtyChildElements(false); 
                // Child elements are rebuilt for the new bounds before Refresh, so the repaint
                // uses the updated layout.
                this.UIElement.VerifyChildElements();

                this.Refresh();
            }

            // An opacity of zero or less leaves the current opacity unchanged, so zero cannot be
            // used to make the window fully transparent.
            if (newOpacity > 0.0f && null != this.form)
                this.form.Opacity = newOpacity; 
        }
        #endregion PerformAnimation
        #region Show

        internal void Show(Rectangle initialBounds, float initialOpacity)
        {
            DesktopAlertWindowFormBase window = this.Form;
            
            window.ShowWindow(initialBounds, initialOpacity);
            // The handler is attached after the window is shown, so the initial placement does not
            // go back into the animation manager.
            window.LocationChanged += new EventHandler(this.OnFormLocationChanged);

            this.Invalidate();
            this.Update();


        }
        #endregion Show
        #region OnFormLocationChanged
        private void OnFormLocationChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.Form window = sender as System.Windows.Forms.Form;

            // Only a move made outside an animation, such as the user dragging the window, is
            // written back to the animation manager. This avoids feeding animation steps back into
            // it and skips forms or info objects that are being disposed.
            if ( null != window &&
                false == window.IsDisposed &&
                false == window.Disposing && 
                null != this.windowInfo &&
                false == this.windowInfo.Disposed &&
                false == this.windowInfo.IsAnimating && 
                this.windowInfo.AnimationManager.Location != window.Location )
            {
                this.windowInfo.AnimationManager.Location = window.Location;
            }
        }
        #endregion OnFormLocationChanged
        #region Close

        internal void Close()
        {
            if ( null != this.form )
            {
                this.form.Close();

                // Close can already dispose a shown form, so Dispose is called only if that is not
                // already in progress.
                if ( false == this.form.Disposing )
                    this.form.Dispose();

                // Cleared so the Form getter would create a fresh form if it were accessed again.
                this.form = null;
            }
        }

        #endregion Close

        #region MoveWindow

        internal void MoveWindow(Point screenPos)
        {
            // Does nothing once the window is closed, because the form reference has been cleared.
            if ( null != this.form )
                this.form.Location = screenPos;
        }

        #endregion MoveWindow

        #region DirtyControlElement

        internal void DirtyControlElement()
        {
            this.DirtyControlElement(true);
        }

        internal void DirtyControlElement(bool refresh)
        {
            UltraDesktopAlertWindowUIElement element = this.UIElement;

            if ( null != element )
            {
                element.DirtyChildElements(false);
                element.VerifyChildElements();
                
                if ( refresh )
                    this.Refresh();
            }
        }

        #endregion //DirtyControlElement

        #region Dispose

        /// <summary>
        /// Performs applications defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="disposing">If true, Dispose(Boolean) is being called from the Dispose method</param>
        /// <remarks>
        /// <para class="body">When <paramref name="disposing"/> is true, this method disposes the designated components by calling Dispose on each of their contained components. Unmanaged resources held by the object itself are released regardless of the value of the disposing parameter.</para>
        /// </remarks>
        protected override void Dispose( bool disposing )
        {
            // The window owns its info object and disposes it along with itself;
            // OnFormLocationChanged checks windowInfo.Disposed for this reason.
            if ( disposing && null != this.windowInfo )
                this.windowInfo.Dispose();

            base.Dispose (disposing);
        }

        #endregion // Dispose

        #endregion Methods

        #region Properties

        #region Form

        internal DesktopAlertWindowFormBase Form
        {
            get
            {
                // Created lazily, so the first call to Show or PerformAnimation creates the form.
                if ( null == this.form )
                    this.form = new DesktopAlertWindowFormBase(this);
                
                return this.form;	
            }
        }

        #endregion Form

        #region DesktopAlert

        internal UltraDesktopAlert DesktopAlert
        {
            get { return this.windowInfo.DesktopAlert; }
        }

        #endregion DesktopAlert

        #region WindowInfo

        internal UltraDesktopAlertWindowInfo WindowInfo
        {
            get { return this.windowInfo; }
        }

        #endregion WindowInfo

        #endregion Properties
    }
    #endregion UltraDesktopAlertWindow Class
}
