namespace Infragistics.Win.UltraWinTree
{
	using System;
	using System.Windows.Forms;

	using Infragistics.Win;
	using Infragistics.Shared;

	/// <summary>
	/// TreeKeyActionMapping used to map tree specific actions to a Keys enum.
	/// </summary>
	public class TreeKeyActionMapping : KeyActionMappingBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of a TreeKeyActionMapping object.
		/// </summary>
		/// <param name="keyCode">The key value.</param>
		/// <param name="actionCode">The action or command to be performed when this keystroke is pressed.</param>
		/// <param name="stateDisallowed">Keystroke-mapped command is not performed if any of its disallowed states are present.</param>
		/// <param name="stateRequired">Keystroke-mapped command is performed only if any of its required states are present.</param>
		/// <param name="specialKeysDisallowed">Keystroke-mapped command is not performed if any of its disallowed keys are down.</param>
		/// <param name="specialKeysRequired">Keystroke-mapped command is performed only if any of its required keys are down.</param>
		public TreeKeyActionMapping(Keys keyCode, UltraTreeAction actionCode, UltraTreeState stateDisallowed,
			UltraTreeState stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired)
			: base(keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired)
		{
		}

		#endregion // Constructor

		#region Properties

		#region ActionCode

		/// <summary>
		/// Describes the action or command to be performed when this keystroke is pressed.
		/// </summary>
		public new UltraTreeAction ActionCode
		{
			// The base keeps the action code untyped; it is cast back through object to the tree's
			// enum.
			get { return (UltraTreeAction)(object)base.ActionCode; }
			set
			{
				// Values not defined in UltraTreeAction are rejected, which includes combined flag
				// values.
				if (!Enum.IsDefined(typeof(UltraTreeAction), value))
					throw new ArgumentException(SR.GetString("LE_ArgumentException_13"));
				base.ActionCode = value;
			}
		}
		#endregion // ActionCode

		#region StateDisallowed
		/// <summary>
		/// Gets or sets a value which indicates which states cause no action to be taken
		/// when a keyboard action is performed while in that state.
		/// </summary>
		public new UltraTreeState StateDisallowed
		{
			// State flags are held as a long in the base; the int cast keeps only the low 32 bits
			// before converting to the enum.
			get { return (UltraTreeState)(int)base.StateDisallowed; }
			set
			{
				// Stored widened to long in the base; read back through the same int cast.
				base.StateDisallowed = (int)value;
			}
		}
		#endregion // StateDisallowed

		#region StateRequired
		/// <summary>
		/// Gets or sets a value which indicates which states must be present for to the keyboard action to affect the UltraWinTree.
		/// </summary>
		public new UltraTreeState StateRequired
		{
			get { return (UltraTreeState)(int)base.StateRequired; }
			set
			{
				base.StateRequired = (int)value;
			}
		}
		#endregion // StateRequired
		#endregion // Properties
	}
}
