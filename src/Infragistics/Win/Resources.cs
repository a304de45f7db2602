using System;
using System.Resources;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Provides access to string resources used within Infragistics.Win assembly.
	/// </summary>
	/// <remarks>
	/// <para class="body">This class provides access to string resources used throughout
	/// the assembly. Exception messages are embedded within the assembly as resources.</para>
	/// </remarks>
	[ ComVisible(false) ]
	public sealed class Resources
	{

		#region Clone of Infragistics.Shared.Resources

		// Hide constructor.
		private Resources()
		{
		}


		/// <summary>
		/// Gets the Customizer object which handles string customization for the Infragistics.Win.
		/// </summary>
		/// <remarks>
		/// <para class="body">The returned object is responsible for returning the
		/// customized textual content for a given resource key.</para>
		/// </remarks>
		public static ResourceCustomizer Customizer
		{
			get
			{
				// Customization lookups go to the shared provider, so string overrides apply
				// across assemblies.
				return ResourceCustomizerLocator.Customizer;
			}
		}

		/// <summary>
		/// Gets the customized string resource for the given key name, formatted with the specified arguments.
		/// </summary>
		/// <param name="name">Key to use to retrieve the customized resource.</param>
		/// <param name="args">Arguments used to format the string.</param>
		/// <returns></returns>
		public static string GetString(string name, params object [] args)
		{
			// Every lookup goes through ResourceStrings; this class only forwards calls and holds
			// no resources of its own.
			return ResourceStrings.GetString(name, args);
		}

		/// <summary>
		/// Gets the customized string resource for this given key name.
		/// </summary>
		/// <param name="name">Key to use to retrieve the customized resource.</param>
		/// <returns></returns>
		/// <remarks>
		/// <para class="body">This method will return the string resource based on the key 
		/// passed in. If a customization is in an affect the customized string that matches
		/// the key is returned, otherwise the string value in the original resource table is returned.</para>
		/// </remarks>
		public static string GetString(string name)
		{
			return ResourceStrings.GetString(name);
		}

		/// <summary>
		/// Gets the resource object for the given key name.
		/// </summary>
		/// <param name="name">Key to use to retrieve the resource.</param>
		/// <returns></returns>
		public static object GetObject(string name)
		{
			return ResourceStrings.GetObject(name);
		}
		#endregion // Clone of Infragistics.Shared.Resources
	}
}
