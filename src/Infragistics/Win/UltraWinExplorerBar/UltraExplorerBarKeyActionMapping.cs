using System;
using Infragistics.Shared;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared.Serialization;
namespace Infragistics.Win.UltraWinExplorerBar
{
	#region UltraExplorerBarKeyActionMapping

	/// <summary>
	/// An object used by the UltraExplorerBarKeyActionMappingsCollection that describes
	/// the relationship between a key, its modifiers and what UltraExplorerBarAction which is
	/// initiated.
	/// </summary>
	/// <remarks>
	/// <para class="body">When the native KeyDown event of a Control is fired several properties describe the 
	/// state of the event: KeyData, Modifiers, KeyCode and KeyValue. These are the properties that are compared
	/// to those that are exposed by the UltraExplorerBarKeyActionMapping class. If all specified characteristics
	/// match those of the key event then the UltraExplorerBarAction enumeration is returned.</para>
	/// </remarks>
	/// <seealso cref="Control.KeyDown"/>
	/// <seealso cref="UltraExplorerBarKeyActionMapping.ActionCode"/>
	/// <seealso cref="KeyActionMappingBase"/>
	/// <seealso cref="UltraExplorerBarKeyActionMapping.StateDisallowed"/>
	/// <seealso cref="UltraExplorerBarKeyActionMapping.StateRequired"/>
	public class UltraExplorerBarKeyActionMapping : KeyActionMappingBase
	{	
		#region Constructor

		/// <summary>
		/// Initializes a new instance of an <see cref="UltraExplorerBarKeyActionMapping"/> object.
		/// </summary>
		/// <param name="keyCode">Key associated with this mapping.</param>
		/// <param name="actionCode">Action associated with this mapping.</param>
		/// <param name="stateDisallowed">State flags which indicate which states are not allowed when this mapping is in effect.</param>
		/// <param name="stateRequired">State flags which indicate which states are required when this mappings is in effect.</param>
		/// <param name="specialKeysDisallowed">Special Keys that are not allowed when this mapping is in effect.</param>
		/// <param name="specialKeysRequired">Special Keys that are required when this mapping is in effect.</param>
		public UltraExplorerBarKeyActionMapping( Keys keyCode, 
			UltraExplorerBarAction actionCode,			
			UltraExplorerBarStates stateDisallowed, UltraExplorerBarStates stateRequired,
			SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired ) : base( keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired )
		{
		}

		#endregion // Constructor

		#region ActionCode
	
		/// <summary>
		/// Returns or sets the action to be applied when this key combination is encountered.
		/// </summary>
		/// <remarks>
		///	<para class="body">If the key combination specified in the KeyCode, SpecialKeysDisallowed,
		/// SpecialKeysRequired, <see cref="UltraExplorerBarKeyActionMapping.StateDisallowed"/> and 
		/// <see cref="UltraExplorerBarKeyActionMapping.StateRequired"/> properties are all true when a key event 
		/// occurs, the KeyActionMapping.ActionCode is initiated.</para>
		/// </remarks>
		public new UltraExplorerBarAction ActionCode 
		{ 
			// The base stores the action untyped; this casts it back to the explorer bar action
			// enum.
			get { return (UltraExplorerBarAction)base.ActionCode; }
			set  
			{ 
				// Values outside UltraExplorerBarAction are rejected so no mapping can hold an
				// undefined action.
				if ( ! Enum.IsDefined( typeof( UltraExplorerBarAction ), value ) )
					throw new ArgumentException( SR.GetString("LE_V2_Exception_21" ) );
				base.ActionCode = value; 
			}
		}
	
		#endregion ActionCode

		#region StateDisallowed
		
		/// <summary>
		/// State flags which indicate which states are not allowed when this mapping is in effect.
		/// </summary>
		/// <remarks>
		///	<para class="body">If the key combination specified in the KeyCode, SpecialKeysDisallowed,
		/// SpecialKeysRequired, <see cref="UltraExplorerBarKeyActionMapping.StateDisallowed"/> and 
		/// <see cref="UltraExplorerBarKeyActionMapping.StateRequired"/> properties are all true when a key event 
		/// occurs, the KeyActionMapping.ActionCode is initiated.</para>
		/// </remarks>
		public new UltraExplorerBarStates StateDisallowed 
		{ 
			// The constructor passes states to the base as long, while these setters cast to int.
			get { return (UltraExplorerBarStates)base.StateDisallowed; }
			set  { base.StateDisallowed = (int)value; }
		}
		
		#endregion // StateDisallowed

		#region StateRequired

		/// <summary>
		/// State flags which indicate which states are required when this mappings is in effect.
		/// </summary>
		/// <remarks>
		///	<para class="body">If the key combination specified in the KeyCode, SpecialKeysDisallowed,
		/// SpecialKeysRequired, <see cref="UltraExplorerBarKeyActionMapping.StateDisallowed"/> and 
		/// <see cref="UltraExplorerBarKeyActionMapping.StateRequired"/> properties are all true when a key event 
		/// occurs, the KeyActionMapping.ActionCode is initiated.</para>
		/// </remarks>
		public new UltraExplorerBarStates StateRequired 
		{ 
			get { return (UltraExplorerBarStates)base.StateRequired; }
			set  { base.StateRequired = (int)value; }
		}

		#endregion StateRequired
	}
	#endregion // UltraExplorerBarKeyActionMapping
}
