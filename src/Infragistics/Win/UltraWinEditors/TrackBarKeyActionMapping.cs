namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Represents a mapping between a key combination and a TrackBarAction value.
	/// </summary>
	public class TrackBarKeyActionMapping : KeyActionMappingBase
	{
		/// <summary>
		/// Initializes a new instance of the KeyActionMapping class.
		/// </summary>
		/// <param name="keyCode">The virtual keycode of the key.</param>
		/// <param name="actionCode">The TrackBarAction value to take if the key combination is pressed.</param>
		/// <param name="stateDisallowed">A combination of TrackBarState values that cannot be in effect in order for the TrackBarAction value to be taken.</param>
		/// <param name="stateRequired">A combination of TrackBarState values that must be in effect in order for the TrackBarAction value to be taken.</param>
		/// <param name="specialKeysDisallowed">A combination of SpecialKeys values identifying the keys that must not be pressed in order for the TrackBarAction value to be taken.</param>
		/// <param name="specialKeysRequired">A combination of SpecialKeys values identifying the keys that must be pressed in order for the TrackBarAction value to be taken.</param>
		public TrackBarKeyActionMapping( 
			System.Windows.Forms.Keys keyCode,
			TrackBarAction actionCode,
			TrackBarState stateDisallowed,
			TrackBarState stateRequired,
			SpecialKeys specialKeysDisallowed,
			SpecialKeys specialKeysRequired ) : base( keyCode, actionCode, (long)stateDisallowed, (long)stateRequired,  specialKeysDisallowed, specialKeysRequired ) 
		{
		}

		/// <summary>
		/// The TrackBarAction value to take if the key combination is pressed.
		/// </summary>
		public new TrackBarAction ActionCode
		{
			// The base stores the action as a general code. This view casts it to and from
			// TrackBarAction.
			get { return (TrackBarAction)base.ActionCode; }
			set { base.ActionCode = value; }
		}

		/// <summary>
		/// A combination of TrackBarState values that cannot be in effect in order for the TrackBarAction value to be taken.
		/// </summary>
		public new TrackBarState StateDisallowed
		{
			// The state flags are kept in the base as a number and are exposed here as
			// TrackBarState.
			get { return (TrackBarState)base.StateDisallowed; }
			set { base.StateDisallowed = (int)value; }
		}

		/// <summary>
		/// A combination of TrackBarState values that must be in effect in order for the TrackBarAction value to be taken.
		/// </summary>
		public new TrackBarState StateRequired
		{
			get { return (TrackBarState)base.StateRequired; }
			set { base.StateRequired = (int)value; }
		}
	}	
}
