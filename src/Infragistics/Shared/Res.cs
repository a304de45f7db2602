using System;
using System.Resources;
using System.Globalization;
using System.Reflection;

namespace Infragistics.Shared
{


	/// <summary>
    /// Provides access to the localized resources of the assembly.
    /// </summary>
    internal sealed class Res
	{
		private static Res loader;
		private ResourceManager[] resources;

		/// <summary>
		/// The name list is split on ';' and empty entries are dropped. The array length equals the
		/// non-empty count, so no slot stays null. For example, "a;;b" gives two managers.
		/// </summary>
		private Res()
		{
            // Added support for a semi-colon delimited list of resource sources.
            string resourceNames = "Infragistics.Win.UltraWinGrid.strings";
            string[] resourceNamesArr = resourceNames.Split(';');

            // Get a count of the resource sources which we'll actually use.
            int count = 0;
            foreach (string resourceName in resourceNamesArr)
            {
                // Empty strings will be ignored below, so exclude them from the count.
                if (resourceName != null && resourceName.Length > 0)
                    count++;
            }

            // Create the array to match the count.
            resources = new ResourceManager[count];

            // The resources are loaded from the assembly of this class.
            Assembly hcAssembly = this.GetType().Assembly;
            int index = 0;
            foreach (string resourceName in resourceNamesArr)
            {
                // Skip any empty strings.
                if (resourceName == null || resourceName.Length == 0)
                    continue;

                resources[index++] = new ResourceManager(resourceName, hcAssembly);
            }
        }

		/// <summary>
		/// Double-checked lock on the Res type. The second null check stops two threads that both
		/// saw null from building two loaders.
		/// </summary>
		private static Res GetLoader()
		{
			if (loader == null)
			{
				Type type = typeof(Res);

				System.Threading.Monitor.Enter(type);

				try
				{
					if (loader == null)
						loader = new Res();
				}
				finally
				{
					System.Threading.Monitor.Exit(type);
				}
			}
			return loader;
		}

		/// <summary>
		/// Returns the localized string associated with the specified name parameter.
		/// </summary>
		/// <param name="name">The name of the string resource to retrieve.</param>
		/// <returns>A localized string.</returns>
		public static string GetString(string name) 
		{
			return GetString(null, name);
		}

		/// <summary>
		/// Returns the localized string associated with the specified name parameter
		/// and formatted with the specified arguments.
		/// </summary>
		/// <param name="name">The name of the string resource to retrieve.</param>
		///	<param name="args">Any parameters to the string.</param>
		/// <returns>A localized string.</returns>
		public static string GetString(string name, params object[] args) 
		{
			return GetString(null, name, args);
		}
		
		/// <summary>
		/// Returns the localized string associated with the specified name parameter
		/// using the specifed <paramref name="culture"/>.
		/// </summary>
		/// <param name="culture">The culture to use when returning the string.</param>
		/// <param name="name">The name of the string resource to retrieve.</param>
		/// <returns>A localized string.</returns>
		public static string GetString(CultureInfo culture, string name) 
		{
			return GetString(culture, name, null);
		}

		/// <summary>
		/// Returns the localized string associated with the specified name parameter
		/// using the specifed <paramref name="culture"/> and formatted with the specified 
		/// arguments.
		/// </summary>
		/// <param name="culture">The culture to use when returning the string.</param>
		/// <param name="name">The name of the string resource to retrieve.</param>
		///	<param name="args">Any parameters to the string.</param>
		/// <returns>A localized string.</returns>
		public static string GetString(CultureInfo culture, string name, params object[] args)
		{
            // only attempt to get a customized string if we are allowed
            //
            return GetStringHelper(true, culture, name, args);
        }

        // don't rely on allowCustomizedStrings as method argument. Use specific methods
        // as less likely to get wrong!
        //
        private static string GetStringHelper(bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args)
        {
			string s = null;

            // only attempt to get a customized string if we are allowed
            //
            if (allowCustomizedStrings)
            	s = ResourceCustomizerLocator.Customizer.GetCustomizedString(name);

			// A customized string takes precedence. The resource managers are consulted only when
			// none exists or customization is bypassed. A missing resource yields an empty string,
			// never null.
			if (s == null)
			{
				Res loader = GetLoader();
				if (loader == null)
					return string.Empty;

				s = loader.GetString(name, culture);
				if (s == null)
					s = string.Empty;
			}

			// Formatting is skipped for strings of two characters or fewer, since those cannot
			// hold a "{0}" placeholder. A format error is swallowed and the unformatted text is
			// returned.
			if ( null != args && args.Length > 0 && s.Length > 2)
			{
				try 
				{
					s = string.Format(null, s, args);
				} 
				catch {}
			}

			return s;
		}

		/// <summary>
		/// Managers are searched in list order and the first non-null match wins, so earlier
		/// resource sources override later ones.
		/// </summary>
		private string GetString(string name, CultureInfo culture)
		{
			foreach(ResourceManager r in this.resources)
			{
				string sNext = r.GetString(name, culture);
				if (sNext != null)
					return sNext;
			}
			return null;
		}

		/// <summary>
		/// Returns the localized string associated with the specified name parameter by bypassing any 
		/// active <see cref="UltraLocalizer"/> instance.
		/// </summary>
		/// <param name="name">The name of the string resource to retrieve.</param>
		/// <returns>A localized string.</returns>
		public static string GetUncustomizedString(string name)
		{
			return GetUncustomizedString(null, name);
		}

		/// <summary>
		/// Returns the localized string associated with the specified name parameter
		/// and formatted with the specified arguments by bypassing any active 
		/// <see cref="UltraLocalizer"/> instance.
		/// </summary>
		/// <param name="name">The name of the string resource to retrieve.</param>
		///	<param name="args">Any parameters to the string.</param>
		/// <returns>A localized string.</returns>
		public static string GetUncustomizedString(string name, params object[] args) 
		{
			return GetUncustomizedString(null, name, args);
		}
		
		/// <summary>
		/// Returns the localized string associated with the specified name parameter
		/// using the specifed <paramref name="culture"/> by bypassing any 
		/// active <see cref="UltraLocalizer"/> instance.
		/// </summary>
		/// <param name="culture">The culture to use when returning the string.</param>
		/// <param name="name">The name of the string resource to retrieve.</param>
		/// <returns>A localized string.</returns>
		public static string GetUncustomizedString(CultureInfo culture, string name) 
		{
            return GetUncustomizedString(culture, name, null);
		}

		/// <summary>
		/// Returns the localized string associated with the specified name parameter
		/// using the specifed <paramref name="culture"/> and formatted with the 
		/// specified arguments by bypassing any active <see cref="UltraLocalizer"/> instance.
		/// </summary>
		/// <param name="culture">The culture to use when returning the string.</param>
		/// <param name="name">The name of the string resource to retrieve.</param>
		///	<param name="args">Any parameters to the string.</param>
		/// <returns>A localized string.</returns>
		public static string GetUncustomizedString(CultureInfo culture, string name, params object[] args)
		{
            return GetStringHelper(false, culture, name, args);
        }

		/// <summary>
		/// Returns the resource object associated with the specified name parameter.
		/// </summary>
		/// <param name="name">The name of the string resource to retrieve.</param>
		/// <returns>A resource object.</returns>
		public static object GetObject(string name) 
		{
			return GetObject(null, name);
		}

		/// <summary>
		/// Returns the resource object associated with the specified name parameter
		/// using the specifed <paramref name="culture"/>.
		/// </summary>
		/// <param name="culture">The culture to use when returning the string.</param>
		/// <param name="name">The name of the string resource to retrieve.</param>
		/// <returns>A resource object.</returns>
		public static object GetObject(CultureInfo culture, string name) 
		{
			Res loader = GetLoader();
			if (loader == null)
				return null;

			return loader.GetObject(name, culture);
		}

		/// <summary>
		/// Same first-match-wins order as the string lookup. Returns null when no source has the
		/// name.
		/// </summary>
		private object GetObject(string name, CultureInfo culture)
		{
			foreach (ResourceManager r in this.resources)
			{
				object o = r.GetObject(name, culture);
				if (o != null)
					return o;

			}
			return null;
		}
	}
}
