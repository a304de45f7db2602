using System;
using System.Text;
using Infragistics.Shared;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Maps a specific keyboard combination to an UltraNavigationBarAction code and the corresponding states that are necessary (or not allowed) for the action to be accomplished.
	/// </summary>
	public class UltraNavigationBarKeyActionMapping : KeyActionMappingBase
	{
		/// <summary>
		/// Initializes a new UltraNavigationBarKeyActionMapping instance.
		/// </summary>
		/// <param name="keyCode">The KeyCode used to distingush between different keystroke combinations within an UltraNavigationBarKeyActionMapping.</param>
		/// <param name="actionCode">Key/Action mapping that the UltraNavigationBar will use to look for Actions that get performed when the corresponding key event gets fired.</param>
		/// <param name="stateDisallowed">The states that are not allowed for a specific keystroke to be performed.</param>
		/// <param name="stateRequired">The states that are required for a specific keystroke to be performed</param>
		/// <param name="specialKeysDisallowed">Any "special" keys that cannot be pressed for a keystroke to be performed.</param>
		/// <param name="specialKeysRequired">Any "special" keys that must be pressed for a keystroke to be performed.</param>
		public UltraNavigationBarKeyActionMapping( Keys keyCode,
												   UltraNavigationBarAction actionCode,
												   UltraNavigationBarStates stateDisallowed,
												   UltraNavigationBarStates stateRequired,
												   SpecialKeys specialKeysDisallowed,
												   SpecialKeys specialKeysRequired )
			:
			base( keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired )
		{
		}

		#region ActionCode

		/// <summary>
		/// Specifies the type of action that will be taken when the user presses the key combination.
		/// </summary>
		/// <remarks>
		/// <para class="body">The ActionCode property determines the type of action that will be taken when the combination of keystrokes (governed by the SpecialKeys property) and the Key Code (as specified by the KeyCode property) are pressed.  The different action codes associated with the key mapping are are governed by the values specified in the <see cref="UltraNavigationBarAction" /> enumeration.</para>
		/// </remarks>
		/// <seealso cref="StateDisallowed"/> <seealso cref="StateRequired"/> <seealso cref="SpecialKeysDisallowed"/> <seealso cref="SpecialKeysRequired"/> <seealso cref="UltraNavigationBarKeyActionMapping"/> <seealso cref="UltraNavigationBarKeyActionMappings"/>
		public new UltraNavigationBarAction ActionCode
		{
			// The base stores the action code untyped; this cast gives it the navigation bar
			// action type.
			get { return (UltraNavigationBarAction)base.ActionCode; }

			set
			{
				// Rejects values not named in the enumeration, so combined or out-of-range values
				// throw ArgumentException.
				if ( !Enum.IsDefined( typeof( UltraNavigationBarAction ), value ) )
					throw new System.ArgumentException(Shared.MiscResourceLoader.GetString("LE_ArgumentException_13"));

				base.ActionCode = value;
			}
		}

		#endregion ActionCode

		#region StateDisallowed

		/// <summary>
		/// Gets/sets the states that must not be present for the action to be performed.
		/// </summary>
		/// <remarks>
		/// <p class="body">The behavior of the keys can be altered depending on the context in which the user is working. These contexts may be described as the current state of the control. When defining a key mapping, you can write a mapping that is behavior dependent on the state of the control. These states are defined on the Appearances of the control by supplying UltraNavigationBarState members in the StateMask.
		/// </p>
		/// <p class="note">
		/// <b>Notes: </b></p>
		/// <p class="body">
		/// <b>StateDisallowed</b> differs in that they described what states must not be present in order for the action specified to be processed for the specific key combintation.</p>
		/// </remarks>
		/// <seealso cref="StateRequired"/> <seealso cref="SpecialKeysDisallowed"/> <seealso cref="SpecialKeysRequired"/> <seealso cref="ActionCode"/>
		public new UltraNavigationBarStates StateDisallowed
		{
			get { return (UltraNavigationBarStates)base.StateDisallowed; }

			// States are stored through an int cast although the constructor passes them as long,
			// so state bits above 32 do not survive a set through this property.
			set { base.StateDisallowed = (int)value; }
		}

		#endregion StateDisallowed

		#region StateRequired

		/// <summary>
		/// Gets/Sets the state or states that must be present for action to be performed.
		/// </summary>
		/// <remarks>
		/// <p class="body">The behavior of the keys can be altered depending on the context in which the user is working. These contexts may be described as the current state of the control.  When defining a key mapping, you can write a mapping that is behavior dependent on the state of the control. The states are defined on the Appearances of the control by supplying UltraNavigationBarStates members in the StateMask.</p>
		/// <p class="note">
		/// <b>Notes: </b></p>
		/// <p class="body">
		/// This member differs from <b>StateDisallowed</b> in that they described states that must be present for the action to be processed for a keystroke combination.</p>
		/// </remarks>
		/// <seealso cref="StateDisallowed"/> <seealso cref="SpecialKeysDisallowed"/> <seealso cref="SpecialKeysRequired"/> <seealso cref="ActionCode"/>
		public new UltraNavigationBarStates StateRequired
		{
			get { return (UltraNavigationBarStates)base.StateRequired; }
			// Same int cast as StateDisallowed; only the lower 32 bits of the state flags are
			// kept.
			set { base.StateRequired = (int)value; }
		}

		#endregion StateRequired
	}
}
