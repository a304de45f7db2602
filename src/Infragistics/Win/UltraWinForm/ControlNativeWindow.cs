/*
 * Attaches a NativeWindow to a control's window handle, waiting for the control's HandleCreated
 * event when no handle exists yet. The active flag and assignHandleNeeded decide when to reattach:
 * when the handle goes away while the control is alive, OnHandleChange marks a reattach as needed
 * and, if active, hooks the events again. Deactivate clears the flag and unhooks the events but
 * leaves an assigned handle in place.
 */
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinForm
{
    internal abstract class ControlNativeWindow : NativeWindow
    {
        private Control control;
        private bool active;
        /// <summary>
        /// True until a handle has been assigned; OnHandleChange sets it again when the handle is
        /// released.
        /// </summary>
        private bool assignHandleNeeded = true;

        protected ControlNativeWindow(Control control)
        {
            this.control = control;
            // Starts active, so the handle is attached now or as soon as it is created.
            this.Activate();
        }

        public Control Control
        {
            get
            {
                return this.control;
            }
        }

        private void HookControlEvents()
        {
            this.control.HandleCreated += new EventHandler(this.OnControlHandleCreated);
            this.control.Disposed += new EventHandler(this.OnControlDisposed);
        }

        private void UnhookControlEvents()
        {
            this.control.HandleCreated -= new EventHandler(this.OnControlHandleCreated);
            this.control.Disposed -= new EventHandler(this.OnControlDisposed);
        }

        private void OnControlDisposed(object sender, EventArgs e)
        {
            this.UnhookControlEvents();
        }

        private void OnControlHandleCreated(object sender, EventArgs e)
        {
            // The handlers come off before the handle is assigned, so each wait ends after one
            // HandleCreated.
            this.UnhookControlEvents();
            this.assignHandleNeeded = false;
            this.AssignHandle(this.control.Handle);
        }

        public virtual void Activate()
        {
            this.active = true;

            if (this.assignHandleNeeded)
            {
                if (this.control.IsHandleCreated)
                {
                    this.assignHandleNeeded = false;
                    this.AssignHandle(this.Control.Handle);
                }
                else
                {
                    // Unhooking first keeps repeated Activate calls from subscribing the handlers
                    // twice.
                    this.UnhookControlEvents();
                    this.HookControlEvents();
                }
            }
        }

        public virtual void Deactivate()
        {
            this.active = false;

            this.UnhookControlEvents();
        }


        protected override void OnHandleChange()
        {
            // A live control without a handle means the handle was released; the next
            // HandleCreated reattaches, but only while active.
            if (this.control != null && !this.control.IsDisposed && !this.control.IsHandleCreated)
            {
                this.assignHandleNeeded = true;
                if (this.active)
                {
                    this.HookControlEvents();
                }
            }

            base.OnHandleChange();
        }
    }
}
