using System;
using System.ComponentModel;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// A <see cref="ComponentRole"/> specific to an inbox control.
	/// </summary>
	public class InboxControlRole : ComponentRole
	{
		Runtime.InboxControlStyleSettings _controlStyleSettings;

		/// <summary>
		/// Initializes a new <see cref="InboxControlRole"/>.
		/// </summary>
		/// <param name="controlStyleSettings">The style settings of the control with which this role is associated.</param>
		/// <param name="componentRoleName">The name of the control.</param>
		public InboxControlRole(Runtime.InboxControlStyleSettings controlStyleSettings, string componentRoleName)
			: base( controlStyleSettings.Control, componentRoleName )
		{
			if ( controlStyleSettings == null)
				throw new ArgumentNullException("controlStyleSettings");

			_controlStyleSettings = controlStyleSettings;
		}

		/// <summary>
		/// Returns the control associated with this role.
		/// </summary>
		protected override ISynchronizeInvoke SynchronizingObject
		{
			get { return _controlStyleSettings == null ? null : _controlStyleSettings.Control; }
		}

		/// <summary>
		/// Invoked when the style is changed.
		/// </summary>
		protected override void OnStyleChanged()
		{
			// Assumes the settings object is set, which the constructor guarantees.
			if ( _controlStyleSettings.Control.IsDisposed == false )
			{
				_controlStyleSettings.OnComponentRoleStyleChanged();
			}
		}
	}
}
