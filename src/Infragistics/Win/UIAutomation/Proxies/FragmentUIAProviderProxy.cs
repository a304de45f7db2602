using System;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using Infragistics.Win.UIAutomation.Stubs;

namespace Infragistics.Win.UIAutomation.Proxies
{
	/// <summary>
	/// The UI automation provider handed to the clients for a stub: every call is made on the thread of
	/// the stub's control and answered by the stub.
	/// </summary>
	public class FragmentUIAProviderProxy : IRawElementProviderFragment, IRawElementProviderSimple
	{
		private FragmentUIAProviderStub stub;

		public FragmentUIAProviderProxy( FragmentUIAProviderStub stub )
		{
			if ( null == stub )
				throw new ArgumentNullException( "stub" );

			this.stub = stub;
		}

		/// <summary>
		/// The stub this provider answers for.
		/// </summary>
		public FragmentUIAProviderStub Stub
		{
			get { return this.stub; }
		}

		/// <summary>
		/// True when the stub only passes navigation on to its children.
		/// </summary>
		public bool IsDelegatingProvider
		{
			get { return this.Invoke( delegate { return this.stub.IsDelegatingProvider; } ); }
		}

		/// <summary>
		/// Runs the call on the thread of the stub's control (directly when there is none or it is
		/// that thread already).
		/// </summary>
		protected T Invoke<T>( Func<T> call )
		{
			Control control = this.stub.MarshallingControl;

			if ( null != control && control.IsHandleCreated && control.InvokeRequired )
				return (T)control.Invoke( call );

			return call( );
		}

		#region IRawElementProviderFragment

		public System.Windows.Rect BoundingRectangle
		{
			get { return this.Invoke( delegate { return Utilities.RectFromRectangle( this.stub.GetBoundingRectangle( ) ); } ); }
		}

		public IRawElementProviderFragmentRoot FragmentRoot
		{
			get { return this.Invoke( delegate { return this.stub.GetFragmentRoot( ); } ); }
		}

		public IRawElementProviderSimple[] GetEmbeddedFragmentRoots( )
		{
			return this.Invoke( delegate { return (IRawElementProviderSimple[])this.stub.GetEmbeddedFragmentRoots( ); } );
		}

		public int[] GetRuntimeId( )
		{
			return this.Invoke( delegate { return this.stub.GetRuntimeId( ); } );
		}

		public IRawElementProviderFragment Navigate( System.Windows.Automation.Provider.NavigateDirection direction )
		{
			return this.Invoke( delegate { return this.stub.Navigate( direction ); } );
		}

		public void SetFocus( )
		{
			this.Invoke( delegate { this.stub.SetFocus( ); return true; } );
		}

		#endregion // IRawElementProviderFragment

		#region IRawElementProviderSimple

		public object GetPatternProvider( int patternId )
		{
			return this.Invoke( delegate { return this.stub.GetPatternProvider( (AutomationPatternIds)patternId ); } );
		}

		public object GetPropertyValue( int propertyId )
		{
			return this.Invoke( delegate { return this.stub.GetPropertyValue( (AutomationPropertyIds)propertyId ); } );
		}

		public IRawElementProviderSimple HostRawElementProvider
		{
			get { return this.Invoke( delegate { return this.stub.GetHostRawElementProvider( ); } ); }
		}

		public ProviderOptions ProviderOptions
		{
			get { return this.stub.GetProviderOptions( ); }
		}

		#endregion // IRawElementProviderSimple
	}

	/// <summary>
	/// The provider of a control's root element: it also finds the provider under a screen point and
	/// the focused one.
	/// </summary>
	public class FragmentRootUIAProviderProxy : FragmentUIAProviderProxy, IRawElementProviderFragmentRoot
	{
		private FragmentRootUIAProviderStub rootStub;

		public FragmentRootUIAProviderProxy( FragmentRootUIAProviderStub stub ) : base( stub )
		{
			this.rootStub = stub;
		}

		public IRawElementProviderFragment ElementProviderFromPoint( double x, double y )
		{
			return this.Invoke( delegate
			{
				Control control = this.rootStub.MarshallingControl;
				System.Drawing.Point point = new System.Drawing.Point( (int)x, (int)y );

				if ( null != control )
					point = control.PointToClient( point );

				return this.rootStub.ElementProviderFromPoint( point );
			} );
		}

		public IRawElementProviderFragment GetFocus( )
		{
			return this.Invoke( delegate { return this.rootStub.GetFocus( ); } );
		}
	}
}
