using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Counts the combo's events in progress and turns each of them on or off.
	/// </summary>
	public class ComboEventManager : EventManagerBase
	{
		internal ComboEventManager() : base( Enum.GetValues( typeof( ComboEventIds ) ).Length )
		{
		}

		/// <summary>
		/// Returns true while the event is being raised.
		/// </summary>
		public bool InProgress( ComboEventIds eventId )
		{
			return base.InProgress( (int)eventId );
		}

		/// <summary>
		/// Returns true when the event is turned on.
		/// </summary>
		public bool IsEnabled( ComboEventIds eventId )
		{
			return base.IsEnabled( (int)eventId );
		}

		/// <summary>
		/// Turns the event on or off.
		/// </summary>
		public void SetEnabled( ComboEventIds eventId, bool enabled )
		{
			base.SetEnabled( (int)eventId, enabled );
		}

		internal void IncrementInProgress( ComboEventIds eventId )
		{
			base.IncrementInProgress( (int)eventId );
		}

		internal void DecrementInProgress( ComboEventIds eventId )
		{
			base.DecrementInProgress( (int)eventId );
		}
	}
}
