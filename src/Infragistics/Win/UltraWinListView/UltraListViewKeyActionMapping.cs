using Infragistics.Win; 
using System;
using System.Security.Permissions;
using System.Windows.Forms; 

namespace Infragistics.Win.UltraWinListView
{
    /// <summary>
    /// UltraListView specific KeyActionMapping
    /// </summary>
	public class UltraListViewKeyActionMapping : KeyActionMappingBase
	{
		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
        public UltraListViewKeyActionMapping( Keys keyCode, UltraListViewAction actionCode, 
										UltraListViewStates stateDisallowed, UltraListViewStates stateRequired, 
                                        SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired )
			: base( keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired )
		{
		}

		#endregion // Constructors

		#region Properties

            #region ActionCode

        /// <summary>
        /// Determines when the UltraListViewAction is performed.  
        /// </summary>
        public UltraListViewAction ActionCode
        {
            get
            {
                return (UltraListViewAction)base.ActionCode;
            }
            
            set
            {
                // Only defined UltraListViewAction values are accepted; any other value throws
                // ArgumentException.
                if ( ! Enum.IsDefined( typeof( UltraListViewAction ), value ) )
                    throw new ArgumentException( Shared.SR.GetString( "LE_ArgumentException_13" ) );

                base.ActionCode = value;
            }
        }
            #endregion //ActionCode

            #region StateDisallowed

        /// <summary>
        /// Determines when the UltraListViewAction is performed.  
        /// The keystroke will be handled only if the ListView's current state does not contain any of the bits in this value.  
        /// </summary>
        public UltraListViewStates StateDisallowed
        {
            get
            {
                return (UltraListViewStates)base.StateDisallowed;
            }
            
            set
            {
                // States are stored as int, narrower than the long passed in the constructor.
                base.StateDisallowed = (int)value;
            }
        }
            #endregion //StateDisallowed

            #region StateRequired

        /// <summary>
        /// Determines when the UltraListViewAction is performed.  
        /// The keystroke will be handled only if the ListView's current state contains some or all of the bits in this value.  
        /// </summary>
        public UltraListViewStates StateRequired
        {
            get
            {
                return (UltraListViewStates)base.StateRequired;
            }
            
            set
            {
                base.StateRequired = (int)value;
            }
        }
            #endregion //StateRequired
	
		#endregion // Properties
	}
}
