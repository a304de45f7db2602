/*
 * Gives the drop-down's UI elements an IUltraControl that combines two controls. Mouse enter and
 * leave notifications reach the drop-down first and then its host. Flat mode, theme support, and
 * the draw, creation and cursor filters are read from the host, while selection management and the
 * default cursor come from the drop-down itself.
 */
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
    // Wraps the dropdown and the control hosting it. Element notifications go to
    // both of them, while the visual settings are taken from the host.
    // 
    internal class ValueListDropDownUltraControl : IUltraControl
    {
        internal ValueListDropDownUltraControl( ValueListDropDown dropDown, IUltraControl ownerUltraControl )
        {
            // The drop-down is kept separately so its own notifications, selection manager and
            // cursor are used even when a host exists.
            this.dropDownUltraControl = dropDown;
            // With no host the dropdown stands in for it, so members never see a null host; each
            // mouse event is then raised on the dropdown once.
            this.ownerUltraControl = null != ownerUltraControl ? ownerUltraControl : this.dropDownUltraControl;
        }

        #region Member Vars

        private IUltraControl dropDownUltraControl;
        private IUltraControl ownerUltraControl;

        #endregion // Member Vars

        public void FireMouseEnterElement( UIElementEventArgs e )
        {
            this.dropDownUltraControl.FireMouseEnterElement( e );
            // The identity check stops a second call when the drop-down stands in for the host.
            if ( this.ownerUltraControl != this.dropDownUltraControl )
                this.ownerUltraControl.FireMouseEnterElement( e );
        }

        public void FireMouseLeaveElement( UIElementEventArgs e )
        {
            this.dropDownUltraControl.FireMouseLeaveElement( e );
            if ( this.ownerUltraControl != this.dropDownUltraControl )
                this.ownerUltraControl.FireMouseLeaveElement( e );
        }

        public bool IsFlatMode
        {
            get { return this.ownerUltraControl.IsFlatMode; }
        }

        public bool SupportThemes
        {
            get { return this.ownerUltraControl.SupportThemes; }
        }

        public IUIElementDrawFilter DrawFilter
        {
            get { return this.ownerUltraControl.DrawFilter; }
        }

        public IUIElementCreationFilter CreationFilter
        {
            get { return this.ownerUltraControl.CreationFilter; }
        }

        public IUIElementCursorFilter CursorFilter
        {
            get { return this.ownerUltraControl.CursorFilter; }
        }

        public ISelectionManager SelectionManager
        {
            // Selection management and the default cursor always come from the drop-down, even
            // when a separate host is present.
            get { return this.dropDownUltraControl.SelectionManager; }
        }

        public Cursor DefaultCursor
        {
            get { return this.dropDownUltraControl.DefaultCursor; }
        }

        public ComponentRole ComponentRole
        {
            get
            {
                // Without a separate host this returns null rather than the drop-down's own role.
                return this.ownerUltraControl != this.dropDownUltraControl 
                    ? this.ownerUltraControl.ComponentRole : null;
            }
        }

        internal IUltraControl OwnerUltraControl
        {
            // The host that was passed in, or the drop-down itself when none was given.
            get { return this.ownerUltraControl; }
        }
    }
}
