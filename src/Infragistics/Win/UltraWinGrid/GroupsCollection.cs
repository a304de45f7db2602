using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The groups of a band, by key. A group also has an internal ID, unique in its band, that saved settings name
	/// it by. A collection of moved or sized group clones is made while groups are dragged.
	/// </summary>
	public class GroupsCollection : KeyedSubObjectsCollectionBase
	{
		private UltraGridBand band;

		internal GroupsCollection( UltraGridBand band )
		{
			this.band = band;
		}

		/// <summary>
		/// The band the groups belong to.
		/// </summary>
		public UltraGridBand Band
		{
			get { return this.band; }
		}

		/// <summary>
		/// The group at the index.
		/// </summary>
		public UltraGridGroup this[int index]
		{
			get { return (UltraGridGroup)this.GetItem( index ); }
		}

		/// <summary>
		/// The group of the key.
		/// </summary>
		public UltraGridGroup this[string key]
		{
			get { return (UltraGridGroup)this.GetItem( key ); }
		}

		/// <summary>
		/// Groups are added by the user.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// The capacity the list starts with.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 5; }
		}

		#region Add, Clear

		/// <summary>
		/// Adds a group of the key.
		/// </summary>
		public UltraGridGroup Add( string key )
		{
			UltraGridGroup group = new UltraGridGroup( this.band, key );
			this.Add( group );
			return group;
		}

		/// <summary>
		/// Adds the group.
		/// </summary>
		public int Add( UltraGridGroup group )
		{
			int index = this.InternalAdd( group );
			this.NotifyPropChange( PropertyIds.Groups );
			return index;
		}

		/// <summary>
		/// Adds a clone of the band's group of the key, for a group being moved or sized.
		/// </summary>
		internal UltraGridGroup AddClonedGroup( string key )
		{
			UltraGridGroup clone = new UltraGridGroup( this.band.Groups[key], false );
			this.InternalAdd( clone );
			return clone;
		}

		/// <summary>
		/// Removes the group clones.
		/// </summary>
		internal void ClearClonedGroups( )
		{
			this.InternalClear( );
		}

		/// <summary>
		/// Removes all groups.
		/// </summary>
		public void Clear( )
		{
			this.InternalClear( );
			this.NotifyPropChange( PropertyIds.Groups );
		}

		#endregion // Add, Clear

		#region Internal IDs

		/// <summary>
		/// A type-safe enumerator of the groups.
		/// </summary>
		public GroupEnumerator GetEnumerator( )
		{
			return new GroupEnumerator( this );
		}

		/// <summary>
		/// An internal ID no group of the band has.
		/// </summary>
		internal int GetUniqueID( )
		{
			int maxId = 0;
			for ( int i = 0; i < this.Count; i++ )
				maxId = Math.Max( maxId, this[i].InternalID );

			return maxId + 1;
		}

		/// <summary>
		/// The group of the internal ID, null when there is none.
		/// </summary>
		internal UltraGridGroup GetGroupFromInternalID( int id )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				if ( id == this[i].InternalID )
					return this[i];
			}

			return null;
		}

		#endregion // Internal IDs

		/// <summary>
		/// The height of the largest font of the groups' headers.
		/// </summary>
		internal int MaxHeaderFontHeight
		{
			get
			{
				int result = 0;

				for ( int i = 0; i < this.Count; i++ )
				{
					AppearanceData appData = new AppearanceData( );
					this[i].Header.ResolveAppearance( ref appData, AppearancePropFlags.FontData );
					result = Math.Max( this.band.Layout.CalculateFontHeight( ref appData ), result );
				}

				return result;
			}
		}

		/// <summary>
		/// Attaches the groups read with a layout to the band.
		/// </summary>
		internal void InitBand( UltraGridBand band, bool calledFromEndInit )
		{
			this.band = band;

			for ( int i = 0; i < this.Count; i++ )
				this[i].InitBand( band, calledFromEndInit );
		}

		/// <summary>
		/// Takes the settings of the groups of the same key, adding the groups this band lacks.
		/// </summary>
		internal void InitializeFrom( GroupsCollection source, PropertyCategories propertyCategories )
		{
			for ( int i = 0; i < source.Count; i++ )
			{
				UltraGridGroup sourceGroup = source[i];
				UltraGridGroup group = this.Exists( sourceGroup.Key ) ? this[sourceGroup.Key] : this.Add( sourceGroup.Key );
				group.InitializeFrom( sourceGroup, propertyCategories );
			}
		}
	}
}
