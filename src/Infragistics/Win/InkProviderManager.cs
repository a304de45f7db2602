using System;
using System.Collections;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The registry of the ink providers (pen input for the editors): a provider is registered for a
	/// container control and serves every control inside it. The list version changes with each
	/// registration, so the control elements know when to look their provider up again.
	/// </summary>
	public static class InkProviderManager
	{
		private static int inkProviderListVersion = 1;
		private static readonly Hashtable inkProviderList = new Hashtable( );

		/// <summary>
		/// Changes whenever a provider is registered or unregistered.
		/// </summary>
		public static int InkProviderListVersion
		{
			get { return inkProviderListVersion; }
		}

		/// <summary>
		/// The provider in scope for the control: the one registered for it or for the nearest
		/// container above it (an owned form's owner, an MDI child's parent); null without one.
		/// </summary>
		public static IInkProvider GetInkProvider( Control control )
		{
			try
			{
				while ( null != control )
				{
					lock ( inkProviderList )
					{
						if ( inkProviderList.ContainsKey( control ) )
							return inkProviderList[control] as IInkProvider;
					}

					IOwnedForm ownedForm = control as IOwnedForm;
					if ( null != ownedForm )
					{
						control = ownedForm.Owner;
						continue;
					}

					Form form = control as Form;
					if ( null != form )
					{
						control = form.IsMdiChild ? form.MdiParent : form.Owner;
						continue;
					}

					control = control.Parent;
				}
			}
			catch ( SecurityException )
			{
			}

			return null;
		}

		/// <summary>
		/// Registers the provider for the container (replacing the one it had).
		/// </summary>
		public static bool RegisterInkProvider( IInkProvider inkProvider, ContainerControl container )
		{
			if ( null == inkProvider || null == container )
				return false;

			lock ( inkProviderList )
			{
				if ( inkProviderList[container] == inkProvider )
					return true;

				inkProviderList[container] = inkProvider;
				inkProviderListVersion++;
			}

			return true;
		}

		/// <summary>
		/// Removes the provider registered for the container.
		/// </summary>
		public static bool UnRegisterInkProvider( ContainerControl container )
		{
			lock ( inkProviderList )
			{
				if ( null == container || !inkProviderList.ContainsKey( container ) )
					return false;

				inkProviderList.Remove( container );
				inkProviderListVersion++;
			}

			return true;
		}
	}
}
