#region Using directives



#endregion

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Provides default resource extraction support for Infragistics.Win.UltraWinEditors assembly.
	/// </summary>
	public class Resources
	{
		// To save resources, don't create an instance of Resource for this component.
		private Resources() { }

		#region Customizer
		/// <summary>
		/// Returns the resource customizer
		/// </summary>
		public static Infragistics.Shared.ResourceCustomizer Customizer 
		{ 
			// Hands back the shared customizer, so changes made through it affect every lookup
			// that goes through Shared.SR.
			get { return ResourceCustomizerLocator.Customizer; } 
		}
		#endregion Customizer

		#region GetString
		/// <summary>
		/// Returns a localized resource
		/// </summary>
		/// <param name="name">Resource Name</param>
		/// <param name="args">Formatting arguments</param>
		public static string GetString(string name, params object[] args)
		{
			// Formats the named resource with args; a resource without placeholders comes back
			// unchanged.
			return Shared.SR.GetString(name, args);
		}

		/// <summary>
		/// Returns a localized resource
		/// </summary>
		/// <param name="name">Resource Name</param>
		public static string GetString(string name)
		{
			return Shared.SR.GetString(name);
		}
		#endregion GetString

		#region GetObject
		/// <summary>
		/// Returns a resource object
		/// </summary>
		/// <param name="name">Resource name</param>
		public static object GetObject(string name)
		{
			// May return a non-string resource; the caller casts it to the type it expects.
			return Shared.SR.GetObject(name);
		}
		#endregion GetObject
	}
}
