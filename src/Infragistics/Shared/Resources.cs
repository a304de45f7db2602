using System.Resources;
using System.Runtime.InteropServices;


namespace Infragistics.Shared
{
	/// 
	/// <summary>Infragistics Localized Strings resource class</summary>
	///
	[ComVisibleAttribute(false)]
    public sealed class Resources
	{
		/// <summary>
		/// The private constructor prevents instances, so all access is through the static members.
		/// </summary>
		private Resources(){}

		#region Customizer

		/// <summary>
		/// Returns an instance of the ResourceCustomizers class. This property provides programmatic access to all the strings.
		/// </summary>
		public static ResourceCustomizer Customizer
		{
			get
			{	
				// All callers share the single customizer returned by ResourceCustomizerLocator.
				return ResourceCustomizerLocator.Customizer;
			}
		}
		#endregion // Customizer

		#region GetString
		
		/// <summary>
		/// Retrieves a localized string resource with arguments.
		/// </summary>
		public static string GetString( string name, params object[] args )
		{
			// The arguments are handed to SR, which fills them into the
			// looked-up string.
			return SR.GetString( name, args );
		}

		/// <summary>
		/// Retrieves a localized string resource.
		/// </summary>
		public static string GetString( string name )
		{
			return SR.GetString( name );
		}

		/// <summary>
		/// Retrieves a localized resource.
		/// </summary>
		public static object GetObject( string name )
		{
			return SR.GetObject( name );			
		}
		#endregion //GetString

	}
}
