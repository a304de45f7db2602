namespace Infragistics.Shared
{
	using System;
	using System.Globalization;

    /// <summary>
    /// The resource loader for the misc strings.
    /// </summary>
    internal sealed class MiscResourceLoader
	{
		private static MiscResourceLoader loader;
		
		private System.Resources.ResourceManager[] resources;
		
        /// <summary>
        /// Initializes a new instance of the <see cref="MiscResourceLoader"/> class.
        /// </summary>
        private MiscResourceLoader()
		{
			// The base name string is split on ';' so that several resource bases can be listed;
			// this one holds a single base.
			string basename = "Infragistics.Win.Misc.strings";

			string[] names = basename.Split( new char[] { ';' } );
			
			// count the number
			int count = 0;
			// The first pass counts the non-empty names so the array can be sized exactly; an
			// empty entry from a trailing or doubled ';' is skipped.
			foreach ( string name in names )
				if ( name != null && name.Length > 0 )
					count++;

			// Each ResourceManager reads from this class's own assembly, so the named resources
			// must be embedded there.
			resources = new System.Resources.ResourceManager[ count ];
			System.Reflection.Assembly assembly = this.GetType().Assembly;
			int index = 0;

			// The order of managers follows the order of names, and lookups stop at the first
			// manager that has the key, so earlier bases take precedence.
			foreach ( string name in names )
			{
				if ( name != null && name.Length > 0 )
					resources[ index++ ] = new System.Resources.ResourceManager( name, assembly );
			}
		}

        /// <summary>
        /// The get loader.
        /// </summary>
        /// <returns>
        /// The <see cref="MiscResourceLoader"/>.
        /// </returns>
        private static MiscResourceLoader GetLoader()
		{
			// This is double-checked locking: the outer test avoids taking the lock once the
			// loader exists, and the inner test keeps two threads that both saw null from building
			// two loaders.
			if ( loader == null )
			{
				// Locking on the type object serializes creation across all callers of this class.
				lock( typeof( MiscResourceLoader ) )
				{
					if ( loader == null )
						loader = new MiscResourceLoader();
				}
			}

			return loader;
		}

        /// <summary>
        ///  Loads the resource from the assembly's resources (with or without ^,* and # 
        ///  processing and taking into account any customizations currently in effect for it.
        /// </summary>
        /// <param name="name">Name of the resource to load (in the Infragistics resource file format, could include substitution characters).</param>
        /// <returns>The corresponding <see cref="System.String"/>.</returns>
        public static string GetString( string name )
		{
			return GetString( null, name );
		}

        /// <summary>
        ///  Loads the resource from the assembly's resources (with or without ^,* and # 
        ///  processing and taking into account any customizations currently in effect for it.
        /// </summary>
        /// <param name="name">Name of the resource.</param>
        /// <param name="args">Array of arguments to substitute.</param>
        /// <returns>The corresponding <see cref="System.String"/>.</returns>
        public static string GetString( string name, params object[] args )
		{
			return GetString( null, name, args );
		}

        /// <summary>
        ///  Loads the resource from the assembly's resources (with or without ^,* and # 
        ///  processing and taking into account any customizations currently in effect for it.
        /// </summary>
        /// <param name="culture">CultureInfo to use.</param>
        /// <param name="name">Name of the resource.</param>
        /// <returns>The corresponding <see cref="System.String"/>.</returns>
        public static string GetString( CultureInfo culture, string name )
		{
			return GetString( culture, name, null );
		}

        /// <summary>
        /// Loads the resource from the assembly's resources (with or without ^,* and # 
        ///  processing and taking into account any customizations currently in effect for it.
        /// </summary>
        /// <param name="culture">Specific culture to use.</param>
        /// <param name="name">Name of the resource.</param>
        /// <param name="args">Array of arguments to substitute.</param>
        /// <returns>The corresponding <see cref="System.String"/>.</returns>
        public static string GetString( CultureInfo culture, string name, params object[] args )
		{
			return GetStringHelper( true, culture, name, args );
		}

        /// <summary>
        /// Loads the resource from the assembly's resources (with or without ^,* and #
        ///  processing and taking into account any customizations currently in effect and optionally checking for a customized version of the string before getting the uncustomized string.
        /// </summary>
        /// <param name="allowCustomizedStrings">Indicates whether to return the customized string.</param>
        /// <param name="culture">CultureInfo to use.</param>
        /// <param name="name">Name of the resource.</param>
        /// <param name="args">Array of arguments to substitute.</param>
        /// <returns>The corresponding <see cref="System.String"/>.</returns>
        private static string GetStringHelper( bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args )
		{
			// Customized strings are consulted only when allowCustomizedStrings is true; the
			// GetUncustomizedString overloads pass false.
			string customString = null;

			if ( allowCustomizedStrings )
				customString = ResourceCustomizerLocator.Customizer.GetCustomizedString(name);

			string str = customString;

			// if we didn't get back a substituted/customized string load the uncustomized string now
			//
			if( str == null )
			{
				MiscResourceLoader loader = GetLoader();

				// A missing or unfound resource yields an empty string rather than null, so
				// callers can always use the result.
				if (loader == null)
					return string.Empty;

				str = loader.GetString( name, culture );

				if ( str == null )
					str = string.Empty;
			}


			// Formatting runs only when arguments are given and the text has at least three
			// characters, the shortest length that can hold a placeholder such as "{0}".
			if (args != null && args.Length > 0 && str.Length > 2)
			{
				// A format error, such as a placeholder index beyond the arguments, is swallowed
				// and the unformatted text is returned.
				try
				{
					// A null provider makes string.Format use the current culture for formatting
					// the arguments.
					str = string.Format( null, str, args );
				}
				catch
				{}
			}

			return str;
		}

        /// <summary>
        /// The get string.
        /// </summary>
        /// <param name="name">
        ///     The name.
        /// </param>
        /// <param name="culture">
        ///     The culture.
        /// </param>
        /// <returns>
        ///     The <see cref="string"/>.
        /// </returns>
        private string GetString( string name, CultureInfo culture )
		{
			// Managers are tried in order and the first non-null hit wins; null means no base has
			// the key.
			foreach( System.Resources.ResourceManager manager in resources )
			{
				string str = manager.GetString( name, culture );
				if ( str != null )
					return str;
			}
			
			return null;
		}


        /// <summary>
        /// Loads the resource from the assembly's resources (with or without ^,* and # processing) not taking into account any current customization.
        /// </summary>
        /// <param name="name">Name of the resource (in the Infragistics resource file format, could include substitution characters).</param>
        /// <returns>The corresponding <see cref="System.String"/>.</returns>
        public static string GetUncustomizedString( string name )
		{
			return GetUncustomizedString( null, name );
		}

        /// <summary>
        /// Loads the resource from the assembly's resources (with or without ^,* and # processing) not taking into account any current customization.
        /// </summary>
        /// <param name="name">Name of the resource.</param>
        /// <param name="args">Array of arguments to substitute.</param>
        /// <returns>The corresponding <see cref="System.String"/>.</returns>
        public static string GetUncustomizedString( string name, params object [] args )
		{
			return GetUncustomizedString( null, name, args );
		}

        /// <summary>
        /// Loads the resource from the assembly's resources (with or without ^,* and # processing) not taking into account any current customization.
        /// </summary>
        /// <param name="culture">CultureInfo to use.</param>
        /// <param name="name">Name of the resource.</param>
        /// <returns>The corresponding <see cref="System.String"/>.</returns>
        public static string GetUncustomizedString( CultureInfo culture, string name )
		{
			return GetUncustomizedString( culture, name, null );
		}

        /// <summary>
        /// Loads the resource from the assembly's resources (with or without ^,* and # processing) not taking into account any current customization.
        /// </summary>
        /// <param name="culture">Specific culture to use.</param>
        /// <param name="name">Name of the resource.</param>
        /// <param name="args">Array of arguments to substitute.</param>
        /// <returns>The corresponding <see cref="System.String"/>.</returns>
        public static string GetUncustomizedString( CultureInfo culture, string name, params object[] args )
		{
			return GetStringHelper( false, culture, name, args );
		}

        /// <summary>
        /// The get object.
        /// </summary>
        /// <param name="name">
        ///     The name.
        /// </param>
        /// <returns>
        ///     The <see cref="object"/>.
        /// </returns>
        public static object GetObject( string name )
		{
			return GetObject( null, name );
		}

        /// <summary>
        /// The get object.
        /// </summary>
        /// <param name="culture">
        ///     The culture.
        /// </param>
        /// <param name="name">
        ///     The name.
        /// </param>
        /// <returns>
        ///     The <see cref="object"/>.
        /// </returns>
        public static object GetObject( CultureInfo culture, string name )
		{
			// Objects skip customization and formatting; a missing key returns null, not an empty
			// value.
			MiscResourceLoader loader = GetLoader();
			
			if (loader == null)
				return null;
			
			return loader.GetObject( name, culture );
		}

        /// <summary>
        /// The get object.
        /// </summary>
        /// <param name="name">
        ///     The name.
        /// </param>
        /// <param name="culture">
        ///     The culture.
        /// </param>
        /// <returns>
        ///     The <see cref="object"/>.
        /// </returns>
        private object GetObject( string name, CultureInfo culture )
		{
			// As with strings, the first manager holding the key supplies the object.
			foreach( System.Resources.ResourceManager manager in resources )
			{
				object obj = manager.GetObject( name, culture );
				if ( obj != null )
					return obj;
			}
			
			return null;
		}
    }
}
