using System;
using Infragistics.Shared;
namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Provides a mechanism to enable or disable events on a per control basis. For example, if several
	/// controls on a form are bound to a single datasource and you don't want to respond to ListChanged
	/// notifications from the datasource, you can set the <see cref="SetEnabled"/> property to false for 
	/// these control.
	/// </summary>
	/// <exclude/>
	public class EventManager : EventManagerBase
	{
		#region Private Variables

		/// <summary>
		/// This may be null, because the constructor does not check it, and the Control and
		/// LinkLabel properties would then return null.
		/// </summary>
		UltraFormattedTextEditorBase control;
		#endregion Private Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="EventManager"/> instance.
		/// </summary>
		public EventManager( UltraFormattedTextEditorBase control ): base ( 4 )
		{
			this.control = control;
		}
		#endregion Constructor

		#region Properties

		/// <summary>
		/// Returns the <see cref="UltraFormattedTextEditorBase"/> control corresponding to this EventManager instance.
		/// </summary>
		public Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditorBase Control
		{
			get 
			{
				return this.control;
			}
		}
		/// <summary>
		/// Returns the <see cref="UltraFormattedLinkLabel"/> control corresponding to this EventManager instance.
		/// </summary>
		[Obsolete("Obsoleted. Use the Control property instead.")]
		public Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel LinkLabel
		{
			get 
			{
				// Returns null when the owning control is not an UltraFormattedLinkLabel, for
				// example an UltraFormattedTextEditor.
				return this.control as UltraFormattedLinkLabel;
			}
		}
		#endregion Properties

		#region Methods

		#region Public Methods

		/// <summary>
		/// Returns flag indicating whether a particular event is currently being processed.
		/// </summary>
		/// <param name="eventid"><see cref="EventIds"/> member indicating the event in question.</param>
		/// <returns>True if the event is currently being processed.</returns>
		public bool InProgress( EventIds eventid)
		{
			return base.InProgress((int)eventid);
		}

		/// <summary>
		/// Returns flag indicating whether the event is enabled.
		/// </summary>
		/// <param name="eventid"><see cref="EventIds"/> member indicating the event in question.</param>
		/// <returns>True if the event is enabled</returns>
		public bool IsEnabled( EventIds eventid)
		{
			return base.IsEnabled((int)eventid);
		}

		/// <summary>
		/// Sets an event to an enabled or disabled state.
		/// </summary>
		/// <param name="eventid"><see cref="EventIds"/> member indicating the event in question.</param>
		/// <param name="enabled">Flag indicating whether the event should be enabled or disabled.</param>
		public void SetEnabled( EventIds eventid, bool enabled)
		{
			base.SetEnabled((int)eventid, enabled);
		}
		#endregion Public Methods

		#region Internal Methods

		/// <summary>
		/// Each increment must be paired with a DecrementInProgress, including on exception paths,
		/// or InProgress stays true.
		/// </summary>
		internal void IncrementInProgress( EventIds eventid )
		{
			base.IncrementInProgress( (int)eventid );
		}

		internal void DecrementInProgress( EventIds eventid )
		{
			base.DecrementInProgress( (int)eventid );
		}
		#endregion Internal Methods

		#region Protected Methods

		#region CanFireEvent
		/// <summary>
		/// Returns a boolean indicating whether the specified event can
		/// currently be fired.
		/// </summary>
		/// <param name="eventid">The id of the event that to be fired.</param>
		/// <returns>True if the event can be fired, False otherwise</returns>
		/// <exclude/>
		public bool CanFireEvent( EventIds eventid )
		{
			// Only the enabled flag is checked. An event already in progress can still fire again
			// re-entrantly.
			return this.IsEnabled( eventid );
		}
		#endregion
		#endregion Protected Methods

		#endregion Methods
	}
}
