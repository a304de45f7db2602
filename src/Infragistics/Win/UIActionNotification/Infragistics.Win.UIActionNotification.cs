using System;
using Infragistics.Win;
using Infragistics.Win.UIActionNotification;
using System.ComponentModel;
namespace Infragistics.Win.UIActionNotification
{
	#region UIActionEventArgs Class

	/// <summary>
	/// Class used to send information related to an event that notifes of UIAction occurrence.
	/// <para class="body">Sent from an component when nofifying the listeners about a particular UI Action occurrence.</para>
	/// </summary>
	/// <remarks>
	/// <para class="body">For example, a particular property changed or a prompt string has been requested.</para>
	/// </remarks>
	public class UIActionEventArgs : EventArgs, IUIActionEventArgs
	{
		#region Member Variables


		/// <summary>
		/// The action is fixed at construction and exposed read-only.
		/// </summary>
		private UIAction action;

		#endregion Member Variables

		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="UIActionEventArgs"/>.
		/// </summary>
		/// <param name="action">The action to which this event arguments applies.</param>
		public UIActionEventArgs( UIAction action )
		{
			this.action = action;
		}

		#endregion Constructors

		#region Properties

		#region Action

		/// <summary>
		/// Returns the associated action.
		/// </summary>
		public UIAction Action 
		{
			get { return this.action; }
		}
		#endregion //Action

		#endregion Properties

		#region Interface Implementations

		#region IUIActionEventArgs

		/// <summary>
		/// The explicit interface member forwards to the public property, so both always return the
		/// same action.
		/// </summary>
		UIAction IUIActionEventArgs.Action
		{ 
			get { return this.Action; }
		}

		#endregion IUIActionEventArgs

		#endregion Interface Implementations
	}

	#endregion UIActionEventArgs Class

	#region UIActionCancelableEventArgs Class

	/// <summary>
	/// Class used to send information related to an event that notifes of UIAction occurrence and 
	/// allows for the notificaiton to be canceled.
	/// <para class="body">Sent from an component when nofifying the listeners about a particular UI Action occurrence, such as to prevent editing.</para>
	/// </summary>
	/// <remarks>
	/// <para class="body">For example, a particular property changed or a prompt string has been requested.</para>
	/// </remarks>
	public class UIActionCancelableEventArgs : CancelEventArgs, IUIActionEventArgs
	{
		#region Member Variables


		/// <summary>
		/// The Cancel flag comes from CancelEventArgs and starts false. Handlers set it to ask the
		/// sender to cancel the action.
		/// </summary>
		private UIAction action;

		#endregion Member Variables

		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="UIActionCancelableEventArgs"/>.
		/// </summary>
		/// <param name="action">The action to which this event arguments applies.</param>
		public UIActionCancelableEventArgs( UIAction action )
		{
			this.action = action;
		}

		#endregion Constructors

		#region Properties

		#region Action

		/// <summary>
		/// Returns the associated action.
		/// </summary>
		public UIAction Action 
		{
			get { return this.action; }
		}
		#endregion //Action

		#endregion Properties

		#region Interface Implementations

		#region IUIActionEventArgs

		/// <summary>
		/// The explicit interface member forwards to the public property, so both return the same
		/// action.
		/// </summary>
		UIAction IUIActionEventArgs.Action
		{ 
			get { return this.Action; }
		}

		#endregion IUIActionEventArgs

		#endregion Interface Implementations
	}

	#endregion UIActionCancelableEventArgs Class
}
