using System.ComponentModel;
using System.Collections;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Caches PropertyDescriptorInfo wrappers so that equal descriptor lists share one wrapper
	/// instance for the life of the tree.
	/// </summary>
	internal class PropertyDescriptorManager : DisposableObject
	{
		protected override void  OnDispose()
		{
			this.propCollectionHash = null;
		}

		#region Data Members

		private System.Collections.Hashtable propCollectionHash = null;
		#endregion //Data Members

		#region PropertyDescriptorCollection Methods

		public PropertyDescriptorManager()
		{
			this.propCollectionHash = new Hashtable();
		}

		public PropertyDescriptorInfo GetPropDescWrapper( PropertyDescriptorCollection props )
		{
			// For lack of a better way of tracking a list of PropertyDescriptors
			// we wrap a PropertyDescriptorCollection with a PropertyDescriptorInfo
			// object which defines its own Equals and GetHashCode comparison methods
			PropertyDescriptorInfo newPdWrapper = new PropertyDescriptorInfo( props );
			// The lookup uses the wrapper's own Equals and GetHashCode, so a fresh wrapper finds
			// an earlier one built from an equal list.
			PropertyDescriptorInfo curWrapper = this.propCollectionHash[ newPdWrapper ] as PropertyDescriptorInfo;

			if ( curWrapper != null )
				return curWrapper;

			// The first wrapper for a given list is stored as both key and value, and later equal
			// requests return that same instance.
			this.propCollectionHash.Add( newPdWrapper, newPdWrapper );
			
			return newPdWrapper;
		}

		/// <summary>
		/// A single descriptor is wrapped as a one-item collection, so it is cached in the same
		/// table as full collections.
		/// </summary>
		public PropertyDescriptorInfo GetPropDescWrapper( PropertyDescriptor prop )
		{
			PropertyDescriptorCollection props = new PropertyDescriptorCollection( new PropertyDescriptor[] { prop } );

			// For lack of a better way of tracking a list of PropertyDescriptors
			// we wrap a PropertyDescriptorCollection with a PropertyDescriptorInfo
			// object which defines its own Equals and GetHashCode comparison methods
			PropertyDescriptorInfo newPdWrapper = new PropertyDescriptorInfo( props );
			PropertyDescriptorInfo curWrapper = this.propCollectionHash[ newPdWrapper ] as PropertyDescriptorInfo;

			if ( curWrapper != null )
				return curWrapper;

			this.propCollectionHash.Add( newPdWrapper, newPdWrapper );
			
			return newPdWrapper;
		}
		#endregion
	}
}
