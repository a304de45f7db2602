using System.Windows.Forms;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// A mapping between a key combination and the MaskedEditAction the masked editor takes for it.
	/// </summary>
	public class KeyActionMapping : KeyActionMappingBase
	{
		/// <summary>
		/// Initializes a new instance of the KeyActionMapping class.
		/// </summary>
		/// <param name="keyCode">The virtual keycode of the key.</param>
		/// <param name="actionCode">The action taken when the key combination is pressed.</param>
		/// <param name="stateDisallowed">The MaskedEditState values that must not be in effect for the action to be taken.</param>
		/// <param name="stateRequired">The MaskedEditState values that must be in effect for the action to be taken.</param>
		/// <param name="specialKeysDisallowed">The special keys that must not be pressed for the action to be taken.</param>
		/// <param name="specialKeysRequired">The special keys that must be pressed for the action to be taken.</param>
		public KeyActionMapping(
			Keys keyCode,
			MaskedEditAction actionCode,
			MaskedEditState stateDisallowed,
			MaskedEditState stateRequired,
			SpecialKeys specialKeysDisallowed,
			SpecialKeys specialKeysRequired ) : base( keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired )
		{
		}

		/// <summary>
		/// The action taken when the key combination is pressed.
		/// </summary>
		public new MaskedEditAction ActionCode
		{
			get { return (MaskedEditAction)base.ActionCode; }
			set { base.ActionCode = value; }
		}

		/// <summary>
		/// The MaskedEditState values that must not be in effect for the action to be taken.
		/// </summary>
		public new MaskedEditState StateDisallowed
		{
			get { return (MaskedEditState)base.StateDisallowed; }
			set { base.StateDisallowed = (long)value; }
		}

		/// <summary>
		/// The MaskedEditState values that must be in effect for the action to be taken.
		/// </summary>
		public new MaskedEditState StateRequired
		{
			get { return (MaskedEditState)base.StateRequired; }
			set { base.StateRequired = (long)value; }
		}
	}
}
