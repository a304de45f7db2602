using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
		/// <summary>
		/// Class used to override behavior on a control
		/// </summary>
	internal abstract class ControlNativeWindow : NativeWindow
	{
        private Control control;

		private bool active;
		/// <summary>
		/// True until a handle has been attached, either right away or when the control's handle is
		/// created.
		/// </summary>
		private bool assignHandleNeeded = true;

        /// <summary>
        /// protected constructor 
        /// </summary>
		protected ControlNativeWindow(Control control)
		{
			this.control = control;
			// Hooking starts in the constructor, so each instance is active from creation.
			Activate();
		}

        /// <summary>
        /// Returns the Control that the native window is associated with.
        /// </summary>
        public Control Control
		{
			get
			{
                return this.control;
			}
		}

		private void HookControlEvents()
		{
            // Get notified when we get a handle
            this.control.HandleCreated += new EventHandler(this.OnControlHandleCreated);

            // Also get notified when the control is disposed
            this.control.Disposed += new EventHandler(this.OnControlDisposed);
		}

		private void UnhookControlEvents()
		{
            // Unhook the HandleCreated event
            this.control.HandleCreated -= new EventHandler(this.OnControlHandleCreated);

            // Unhook the Disposed event
            this.control.Disposed -= new EventHandler(this.OnControlDisposed);
		}

        private void OnControlDisposed(object sender, EventArgs e)
        {
            this.UnhookControlEvents();
        }

		private void OnControlHandleCreated(object sender, EventArgs e)
		{
            // The handle events are needed only until the first handle is attached; after a handle
            // change, OnHandleChange hooks them again.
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

                    AssignHandle(this.Control.Handle);
				}
				else
				{
					HookControlEvents();
				}
			}
		}

		public virtual void Deactivate()
		{
			this.active = false;

			// Deactivating only removes the event hooks; a handle already attached stays assigned.
			UnhookControlEvents();
		}

		protected override void OnHandleChange()
		{
            // When the control loses its handle but is not disposed, the window waits for the next
            // handle and hooks again only while active.
            if (null != this.control && !this.control.IsDisposed && !this.control.IsHandleCreated)
			{
				this.assignHandleNeeded = true;

				if (this.active)
					HookControlEvents();
			}

			base.OnHandleChange ();
		}	
	}
}
