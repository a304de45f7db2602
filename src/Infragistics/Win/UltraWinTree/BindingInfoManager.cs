/*
 * Maps each BindingManagerBase to the BindingInfo created for it, using a Hashtable keyed by the
 * manager, and disposes every registered BindingInfo when it is itself disposed. Add refuses a
 * second entry for the same manager. GetBindingInfo returns null for a manager that was never
 * added.
 */
using System;
using System.Windows.Forms;
using System.Collections;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTree
{
	internal class BindingInfoManager : DisposableObject
	{
		protected override void OnDispose()
		{
			IEnumerator iter = this.bindingInfoHash.Values.GetEnumerator();

			// dispose all binding infos in the collection.
			while ( iter.MoveNext() )
			{
				BindingInfo bindingInfo = (BindingInfo)iter.Current;
				bindingInfo.Dispose();
			}
			// Once the table is set to null here, any later call to GetBindingInfo or Add throws a
			// NullReferenceException.
			this.bindingInfoHash = null;
		}
		#region Constructors

		public BindingInfoManager()
		{

			this.bindingInfoHash = new Hashtable();
		}
		#endregion Constructors

		#region Public Methods
		public BindingInfo GetBindingInfo( BindingManagerBase bindingManager )
		{
			return this.bindingInfoHash[ bindingManager ] as BindingInfo;
		}

		public void Add( BindingManagerBase bindingManager, BindingInfo bindingInfo )
		{
			if( this.bindingInfoHash.Contains( bindingManager ) )
				throw new ArgumentException( "bindingManager already exists in this BindingInfoManager" );

			this.bindingInfoHash.Add( bindingManager, bindingInfo );
		}
		#endregion Public Methods

		private Hashtable bindingInfoHash;

	}
}
