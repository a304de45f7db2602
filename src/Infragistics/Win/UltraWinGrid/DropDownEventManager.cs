using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Counts the drop down's events in progress and turns each of them on or off.
	/// </summary>
	public class DropDownEventManager : EventManagerBase
	{
		internal DropDownEventManager() : base( Enum.GetValues( typeof( DropDownEventIds ) ).Length )
		{
		}

		/// <summary>
		/// Returns true while the event is being raised.
		/// </summary>
		public bool InProgress( DropDownEventIds eventId )
		{
			return base.InProgress( (int)eventId );
		}

		/// <summary>
		/// Returns true when the event is turned on.
		/// </summary>
		public bool IsEnabled( DropDownEventIds eventId )
		{
			return base.IsEnabled( (int)eventId );
		}

		/// <summary>
		/// Turns the event on or off.
		/// </summary>
		public void SetEnabled( DropDownEventIds eventId, bool enabled )
		{
			base.SetEnabled( (int)eventId, enabled );
		}

		internal void IncrementInProgress( DropDownEventIds eventId )
		{
			base.IncrementInProgress( (int)eventId );
		}

		internal void DecrementInProgress( DropDownEventIds eventId )
		{
			base.DecrementInProgress( (int)eventId );
		}
	}
}
