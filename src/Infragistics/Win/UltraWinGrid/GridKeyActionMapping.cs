using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
	/// Class for valid keyboard action mapping object
	/// </summary>
    public class GridKeyActionMapping : KeyActionMappingBase
    {

		#region Constructors

		/// <summary>
		/// Constructs of a new KeyActionMapping object
		/// </summary>
		/// <param name="keyCode">The key code specified</param>
		/// <param name="actionCode">The action code the key code is mapped to</param>
		/// <param name="stateDisallowed">The disallowed state combination the keycode is mapped to</param>
		/// <param name="stateRequired">The required state combination the keycode is mapped to</param>
		/// <param name="specialKeysDisallowed">Special keys that are not allowed </param>
		/// <param name="specialKeysRequired">Special keys that must be pressed</param>
		public GridKeyActionMapping( Keys keyCode, UltraGridAction actionCode, UltraGridState stateDisallowed, UltraGridState stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired )
			: base ( keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired )
		{
		}

		/// <summary>
		/// Constructs of a new KeyActionMapping object
		/// </summary>
		/// <param name="keyCode">The key code specified</param>
		/// <param name="actionCode">The action code the key code is mapped to</param>
		/// <param name="stateDisallowed">The disallowed state combination the keycode is mapped to</param>
		/// <param name="stateRequired">The required state combination the keycode is mapped to</param>
		/// <param name="specialKeysDisallowed">Special keys that are not allowed </param>
		/// <param name="specialKeysRequired">Special keys that must be pressed</param>
		/// <param name="byPassTrailingActions">Indicates whether settings of this mapping by-passes trailing actions.</param>
		public GridKeyActionMapping( Keys keyCode, UltraGridAction actionCode, UltraGridState stateDisallowed, UltraGridState stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired, bool byPassTrailingActions )
			: base ( keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired, byPassTrailingActions )
		{
		}

		/// <summary>
		/// Constructs of a new KeyActionMapping object
		/// </summary>
		/// <param name="keyCode">The key code specified</param>
		/// <param name="actionCode">The action code the key code is mapped to</param>
		/// <param name="stateDisallowed">The disallowed state combination the keycode is mapped to</param>
		/// <param name="stateRequired">The required state combination the keycode is mapped to</param>
		/// <param name="specialKeysDisallowed">Special keys that are not allowed </param>
		/// <param name="specialKeysRequired">Special keys that must be pressed</param>
		internal GridKeyActionMapping( Keys keyCode, Enum actionCode, long stateDisallowed, long stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired )
			: base ( keyCode, actionCode, stateDisallowed, stateRequired, specialKeysDisallowed, specialKeysRequired )
		{
		}
	
		#endregion // Constructors


        #region BaseActionCode

        /// <summary>
        /// Returns the raw base value without casting. The internal constructor accepts any Enum,
        /// and casting a different enum type to UltraGridAction in ActionCode would throw
        /// InvalidCastException.
        /// </summary>
        internal Enum BaseActionCode
        {
            get { return base.ActionCode; }
        }

        #endregion //BaseActionCode	
    
        #region BaseStateDisallowed

        /// <summary>
        /// Raw state bit field, exposed without casting to UltraGridState.
        /// </summary>
        internal long BaseStateDisallowed
        {
            get { return base.StateDisallowed; }
        }

        #endregion //BaseStateDisallowed	
    
        #region BaseStateRequired 

        internal long BaseStateRequired
        {
            get { return base.StateRequired; }
        }

        #endregion //BaseStateRequired		
    
		#region ActionCode

		/// <summary>
		/// This is a read/write property that returns/sets the UltraGridAction code  
		/// for the KeyActionMapping object.
		/// <seealso cref = "UltraGridAction" />
		/// </summary>
		public new UltraGridAction ActionCode
		{
			get { return (UltraGridAction)base.ActionCode; }
			set 
			{ 
				// Values that UltraGridAction does not define are rejected with an
				// ArgumentException. Only the public setter checks this, not the constructors.
				if ( !System.Enum.IsDefined( typeof( UltraGridAction ), value ) )
					throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_ArgumentException_162"));
				else
					base.ActionCode = value; 
			}
		}

		#endregion // ActionCode	
	
		#region StateDisallowed

		/// <summary>
		/// Indicates which UltraGridStates may not currently be in effect for this mapping
		/// to be valid. This property takes a bit field as a parameter.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b>Generally, this property will be set to UltraGridState.None since there are typically 
		/// no restrictions as to which states prevent the actions specified from occurring for a key combination. 
		/// To set to multiple UltraGridStates, w.g.&lt;mappingObject&gt;.StateDisallowed = 
		/// UltraGridState.HeaderRegion | UltraGridState.RowRegion</p>
		/// </remarks>
		public new UltraGridState StateDisallowed
		{
			// A bit field. A mapping applies only when none of these states are set.
			get 
			{ 
				return (UltraGridState)base.StateDisallowed; 
			}

			set 
			{ 
				base.StateDisallowed = (int)value; 
			}
		}
		#endregion StateDisallowed

		#region StateRequired

		/// <summary>
		/// Indicates which UltraGridStates must be in effect for this mapping to be valid. 
		/// This property takes a bit field as a parameter.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b>Generally, this property will be set to UltraGridState.None since there are typically 
		/// no requirements as to which state the grid must be in for the specified actions to occur for a certain key combination.
		/// To set to multiple UltraGridStates, w.g.&lt;mappingObject&gt;.StateRequired = UltraGridState.Default | UltraGridState.Paste</p>
		/// </remarks>
		public new UltraGridState StateRequired
		{
			// A bit field. A mapping applies only when all of these states are set.
			get 
			{ 
				return (UltraGridState)base.StateRequired; 
			}

			set 
			{ 
				base.StateRequired = (int)value; 
			}
		}

		#endregion StateRequired		
	}
}
