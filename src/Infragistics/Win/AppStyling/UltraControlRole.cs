using System;
using System.ComponentModel;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// A <see cref="ComponentRole"/> specific to an <see cref="UltraControlBase"/>.
	/// </summary>
	public class UltraControlRole : ComponentRole
	{
		UltraControlBase control;

		/// <summary>
		/// Initializes a new <see cref="UltraControlRole"/>.
		/// </summary>
		/// <param name="control">The control with which this role is associated.</param>
		/// <param name="componentRoleName">The name of the control.</param>
		public UltraControlRole(UltraControlBase control, string componentRoleName)
			: base(control, componentRoleName)
		{
			// Checked only after the base constructor has already thrown for a null control.
			if (control == null)
				throw new ArgumentNullException("control");

			this.control = control;
		}

		/// <summary>
		/// Returns the control associated with this role.
		/// </summary>
		protected override ISynchronizeInvoke SynchronizingObject
		{
			get { return this.control; }
		}

		/// <summary>
		/// Invoked when the style is changed.
		/// </summary>
		protected override void OnStyleChanged()
		{
			// Style changes can arrive after the control is disposed; the disposed control is left
			// untouched.
			if ( !control.IsDisposed )
			{
				// Do not use control here because we are hooking up to local IUltraControlElement interface.
				//
				ControlUIElementBase mainElement = ((IUltraControlElement)this.control).MainUIElement;

				// No main element yet means nothing to dirty; the flag passes whether a handle
				// exists.
				if ( null != mainElement )
					mainElement.DirtyChildElements( control.IsHandleCreated );
			}
		}
	}
}
