using System;
using System.Resources;
using Infragistics.Shared;
using System.Runtime.InteropServices;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Resource lookup class
	/// </summary>
	[ ComVisible(false) ]
	public sealed class Resources
	{
        /// <summary>
        /// The private constructor means the class is never instantiated; only its static members
        /// are used.
        /// </summary>
        private Resources() { }

		/// <summary>
		/// Static property that is merely a shortcut to retrieving the default resource customizer. Initially set to null. When set
		/// to null, the localized text is retrieved from the built-in resources.
		/// </summary>
		public static ResourceCustomizer Customizer
		{
			// Returns the shared customizer, so a customization made here also affects every other
			// user of the shared string resources.
			get { return ResourceCustomizerLocator.Customizer; }
		}

		/// <summary>
		/// Static Func merely a shortcut to the related in the resource customizer
		/// </summary>
		/// <param name="name">Name of the string to retrieve.</param>
		/// <param name="args">Optional arguments for formatting the string.</param>
		public static string GetString(string name, params Object[] args)
		{
			// Formatting follows String.Format rules, so the arguments must match the placeholders
			// in the resource.
			return Infragistics.Shared.SR.GetString(name, args);
		}

		/// <summary>
		/// Static Func merely a shortcut to the related in the resource customizer
		/// </summary>
		/// <param name="name">Name of the string to retrieve.</param>
		public static string GetString(string name)
		{
			return Infragistics.Shared.SR.GetString(name);
		}

		/// <summary>
		/// Static Func merely a shortcut to the related in the resource customizer
		/// </summary>
		/// <param name="name">Name of the string to retrieve.</param>
		public static object GetObject(string name)
		{
			return Infragistics.Shared.SR.GetObject(name);
		}
	}
}
