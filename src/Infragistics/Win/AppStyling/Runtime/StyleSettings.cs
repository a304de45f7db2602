using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Shared;
using Infragistics.Win.AppStyling.Definitions;
using System.ComponentModel.Design.Serialization;

namespace Infragistics.Win.AppStyling.Runtime
{
	#region StyleSettings

	/// <summary>
	/// Settings that control the appearance of a role.
	/// </summary>
	public class StyleSettings : KeyedStyleSettingsBase 
	{
		private StyleInfo info;
		private StateSettingsCollection states;




		internal StyleSettings(StyleSetSettings owner, string key, StyleInfo info )
			: base( owner, key )

		{
			this.info = info;
		}



		/// <summary>
		/// Hides BorderStyle and ButtonStyle when the style manager reports them unsupported for
		/// this role key.
		/// </summary>
		internal override bool ShouldIncludeProperty( PropertyDescriptor propertyDescriptor, Attribute[] attributes )
		{
			string name = propertyDescriptor.Name;
			if ( name == "BorderStyle" || name == "ButtonStyle" )
			{
				// Relies on each property name matching a SupportedRoleProperties member, compared
				// without regard to case.
				SupportedRoleProperties sp = (SupportedRoleProperties)Enum.Parse( typeof( SupportedRoleProperties ), propertyDescriptor.Name, true );
				return StyleManager.IsPropertySupported( Key, sp );
			}
			
			return true;
		}
	



		#region Public Methods & Properties	
	
		/// <summary>
		/// Gets/sets the BorderStyle to return.
		/// </summary>
		[DefaultValue( UIElementBorderStyle.Default )]
		public UIElementBorderStyle BorderStyle
		{
			get
			{
				return (UIElementBorderStyle)this.GetProperty( StyleProperty.BorderStyle );
			}

			set
			{
				this.SetProperty( StyleProperty.BorderStyle, value );
			}
		}

		/// <summary>
		/// Gets/sets a value that impacts the appearance of buttons. This only impacts the 
		/// visual style of the buttons when themes are not applied.
		/// </summary>
		[DefaultValue( UIElementButtonStyle.Default )]
		public UIElementButtonStyle ButtonStyle
		{
			get
			{
				return (UIElementButtonStyle)this.GetProperty( StyleProperty.ButtonStyle );
			}
			set
			{
				this.SetProperty( StyleProperty.ButtonStyle, value );
			}
		}



		#endregion // Public Methods & Properties

		#region States

		/// <summary>
		/// Gets a <see cref="StateSettingsCollection"/> containing the <see cref="StateSettings"/> for the RoleState that have been set on 
		/// this RoleSettings object.
		/// </summary>
		public StateSettingsCollection States
		{
			get
			{
				// Created lazily; the constructor builds items from the info's state flags.
				if (null == this.states)
					this.states = new StateSettingsCollection(this);

				return this.states;
			}
		}

		#region ShouldSerializeStates

		/// <summary>
		/// Returns true if the object needs to be serialized.
		/// </summary>
		protected bool ShouldSerializeStates()
		{
			// Flushes existing state settings first so the check sees current data.
			if( this.states != null )
				this.states.Flush();

			// Any state flag set in the info means there are states to serialize.
			return this.info.StateFlags != 0;
		}
		#endregion //ShouldSerializeStates

		#region ResetStates

		/// <summary>
		/// Clears all StateSettings from the collection.
		/// </summary>
		public void ResetStates()
		{
			// Avoid creating the states collection just to clear it.
			if (this.states != null || this.info.StateFlags != 0)
				this.States.Clear();
		}

		#endregion //ResetStates	
    
		#endregion //States

		#region Private/Internal Members

		internal StyleInfo Info
		{
			get { return this.info; }
		}

		internal void Flush()
		{
			if( this.states != null )
				this.states.Flush();
		}

		/// <summary>
		/// Setting a property to its default removes it from the info instead of storing it, so
		/// only non-default values count as set.
		/// </summary>
		private void SetProperty( StyleProperty property, object value )
		{
			if ( true == StyleUtilities.Equals( value, StyleUtilities.GetDefaultValue(property)) )
			{
				this.info.Remove( property );	
				return;
			}
			this.info.Add( property, value );
		}

		/// <summary>
		/// The second argument is passed as true on every read.
		/// </summary>
		private object GetProperty( StyleProperty property )
		{
			return this.info.GetPropertyValue(property, true);
		}


		#endregion //Private/Internal Members

		#region Base Class Overrides

		#region Reset

		/// <summary>
		/// Reset the AppStyles to the Default values
		/// </summary>
		public void Reset()
		{
			this.BorderStyle = UIElementBorderStyle.Default;
			this.ButtonStyle = UIElementButtonStyle.Default;
			// States are cleared after the role-level properties have been reset.
			this.ResetStates();
			this.ResetTag();
		}
		#endregion //Reset

		#region ShouldSerialize

		/// <summary>
		/// Returns true if value has been set.
		/// </summary>
		public bool ShouldSerialize()
		{
			return this.info.ShouldSerialize();
		}


		#endregion //ShouldSerialize	

		#endregion // Base Class Overrides
	}


	#endregion //StyleSettings

	#region StateSettingsCollection

	/// <summary>
	/// Represents a collection of <see cref="StateSettings"/> objects.
	/// </summary>
	[ TypeConverter( typeof( ExpandableCollectionConverter ) ) ]
	public class StateSettingsCollection : DisposableObjectCollectionBase
	{
		private StyleSettings owner;

		/// <summary>
		/// Items are added in the bit order of the info's state flags, so list positions line up
		/// with IndexOf.
		/// </summary>
		internal StateSettingsCollection( StyleSettings owner ) : base( )
		{
			this.owner = owner;

			// Create StateSettings from the StateInfos
			if (owner.Info.StateFlags != 0)
				StyleUtilities.IterateBitArrayHelper( (long)owner.Info.StateFlags, null, new BitArrayIteratorCallback( this.AddState ) );
		}

		/// <summary>
		/// Gets the initial capacity of the collection.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 3; }
		}


		/// <summary>
		/// Gets a boolean indicating whether any add or remove operations are allowed.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Returns the string representation of the object.
		/// </summary>
		public override string ToString()
		{
			return SR.GetString( "CollectionCount", this.Count );
		}

		/// <summary>
		/// Returns a StateSettings instance in the collection by index.
		/// </summary>
		public StateSettings this[ int index ]
		{
			get
			{
				return this.List[index] as StateSettings;
			}
		}




		/// <summary>
		/// Returns the StateSettings instance in the collection for the specified state.
		/// </summary>
		public StateSettings this[ RoleState state ]
		{
			get
			{
				int index = this.IndexOf( state );
				return this[index];
			}
		}





		internal StyleSettings Owner
		{
			get { return this.owner; }

		}




		/// <summary>
		/// Adds a new StateSettings to the collection.
		/// </summary>
		public StateSettings Add( RoleState state )
		{
			// A state whose flag is already set in the info is rejected as a duplicate.
			if ( ( this.Owner.Info.StateFlags & state ) != 0 )
			{
				throw new InvalidOperationException( SR.GetString( "DuplicateStateSettings" ) );
			}

			// The info returns where the new state was placed, and the list item is inserted at
			// that same index so list order keeps matching the flag bits.
			int index = this.Owner.Info.Add( state );

			StateSettings item = new StateSettings( this.owner, state, this.Owner.Info.States[index] );
			this.List.Insert( index, item );

			// Color category setup runs only after the item has been added to the list.
			item.InitializeColorCategory();

			return item;
		}



		/// <summary>
		/// Called once for each set bit in the state flags; the bit value is cast to RoleState.
		/// </summary>
		private void AddState( long propertyBit, object context )
		{
			RoleState state = (RoleState)propertyBit;
			StateInfo info = this.owner.Info.GetState( state );

			StateSettings item = new StateSettings( this.owner, state, info );
			this.List.Add( item );

			item.InitializeColorCategory();
		}



		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public void Clear()
		{
			int i;

			// Removes from the end so earlier indices stay valid while items are dropped.
			for ( i = this.Count - 1; i >= 0; i-- )
			{
				this.RemoveAt( i );
			}
		}




		/// <summary>
		/// Returns true if a StateSettings exists for the RoleState passed in.
		/// </summary>
		public bool Exists( RoleState state )
		{
			return this.IndexOf( state ) >= 0;
		}




		internal void Flush()
		{
			int count = this.Count;

			for ( int i = 0; i < count; i++ )
			{
				this[i].Flush();
			}
		}

		/// <summary>
		/// Returns the StateSettings for the specified state. If the state is not already in 
		/// the collection and createIfNull is true, a new StateSettings will be added and returned. 
		/// </summary>
		public StateSettings GetState(RoleState state, bool createIfNull)
		{
			// Returns the existing item when found; otherwise adds one only if createIfNull is
			// true, else null.
			int index = this.IndexOf(state);

			if (index >= 0)
				return this[index];

			if (createIfNull)
				return this.Add(state);

			return null;
		}




		/// <summary>
		/// Returns the index of the item with the corresponding RoleState. Returns -1 if no item exists 
		/// in the collection with the specified RoleState.
		/// </summary>
		public int IndexOf( RoleState state )
		{
			// Every bit of the state must be set in the flags; the index is the position of that
			// bit among the set flags. For flags 0b1011 and state 0b1000 the index is 2.
			if ( state == ( this.Owner.Info.StateFlags & state ))
			{
				return StyleUtilities.IndexOfBit( (long)state, (long)this.Owner.Info.StateFlags );
			}

			return -1;
		}




		/// <summary>
		/// Removes the item with the corresponding RoleState from the collection.
		/// </summary>
		public void Remove( RoleState state )
		{
			// A state that is not present gives an index of -1, which RemoveAt does not reject.
			int index = this.IndexOf( state );

			this.RemoveAt( index );
		}



		/// <summary>
		/// Removes the item from the collection.
		/// </summary>
		public void Remove( StateSettings settings )
		{
			this.Remove( settings.State );
		}



		/// <summary>
		/// Removes the item at the specified index from the collection.
		/// </summary>
		public void RemoveAt( int index )
		{
			// Only the upper bound is checked here.
			if ( index >= this.Count )
			{
				throw new System.ArgumentOutOfRangeException();
			}

			StateSettings settings = this[index];

			#region Remove State info from roleInfo
			// Clearing the flag in the info also shifts the indices of later states, matching the
			// list removal that follows.
			this.Owner.Info.Remove(settings.State);
			#endregion //Remove State info from roleInfo

			#region Remove StateSettings from List
			this.List.RemoveAt( index );
			#endregion //Remove StateSettings from List

		}



		/// <summary>
		/// Returns true if any of the state settings in this collection need to be serialized.
		/// </summary>
		public bool ShouldSerialize()
		{
			foreach (StateSettings item in this)
			{
				if (item.ShouldSerialize())
					return true;
			}

			return false;
		}
	}

	#endregion //StateSettingsCollection
}
