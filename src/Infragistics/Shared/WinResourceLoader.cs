namespace Infragistics.Shared
{
	using System;
	using System.Globalization;

    /// <summary>
    /// The resource loader for the win strings.
    /// </summary>
    internal sealed class WinResourceLoader
	{
		private static WinResourceLoader loader;
		
		private System.Resources.ResourceManager[] resources;
		
        /// <summary>
        /// Initializes a new instance of the <see cref="WinResourceLoader"/> class.
        /// </summary>
        private WinResourceLoader()
		{
			// Two bases are listed; "Infragistics.Win.strings" is searched first and wins when
			// both define a key.
			string basenames = "Infragistics.Win.strings;Infragistics.Win.UltraWinForm.strings";

			string[] names = basenames.Split( new char[] { ';' } );
			
			// count the number
			int count = 0;
			// The count pass sizes the array to the non-empty names only.
			foreach ( string name in names )
				if ( name != null && name.Length > 0 )
					count++;

			resources = new System.Resources.ResourceManager[ count ];
			System.Reflection.Assembly assembly = this.GetType().Assembly;
			int index = 0;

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
        /// The <see cref="WinResourceLoader"/>.
        /// </returns>
        private static WinResourceLoader GetLoader()
		{
			// This is double-checked locking, so only one loader is ever built even under
			// concurrent first calls.
			if ( loader == null )
			{
				lock( typeof( WinResourceLoader ) )
				{
					if ( loader == null )
						loader = new WinResourceLoader();
				}
			}

			return loader;
		}

        /// <summary>
        /// Loads the resource, taking into account any customizations currently in effect for it.
        /// </summary>
        /// <param name="name">Name of the resource.</param>
        /// <returns>The corresponding <see cref="System.String"/>.</returns>
        public static string GetString( string name )
		{
			return GetString( null, name );
		}

        /// <summary>
        /// Loads the resource, taking into account any customizations currently in effect for it.
        /// </summary>
        /// <param name="name">Name of the resource.</param>
        /// <param name="args">Array of arguments to substitute.</param>
        /// <returns>The corresponding <see cref="System.String"/>.</returns>
        public static string GetString( string name, params object[] args )
		{
			return GetString( null, name, args );
		}

        /// <summary>
        /// Loads the resource, taking into account any customizations currently in effect for it.
        /// </summary>
        /// <param name="culture">CultureInfo to use.</param>
        /// <param name="name">Name of the resource.</param>
        /// <returns>The corresponding <see cref="System.String"/>.</returns>
        public static string GetString( CultureInfo culture, string name )
		{
			return GetString( culture, name, null );
		}

        /// <summary>
        /// Loads the resource, taking into account any customizations currently in effect for it.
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
        /// Loads the resource, optionally checking for a customized version of the string first.
        /// </summary>
        /// <param name="allowCustomizedStrings">Indicates whether to return the customized string.</param>
        /// <param name="culture">CultureInfo to use.</param>
        /// <param name="name">Name of the resource.</param>
        /// <param name="args">Array of arguments to substitute.</param>
        /// <returns>The corresponding <see cref="System.String"/>.</returns>
        private static string GetStringHelper( bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args )
		{
			string str = null;

			if ( allowCustomizedStrings )
				str = WinResourceCustomizerHolder.Customizer.GetCustomizedString( name );

			// without a customized string load the uncustomized one
			if ( str == null )
			{
				WinResourceLoader loader = GetLoader();

				// Missing resources produce an empty string, never null.
				if ( loader == null )
					return string.Empty;

				str = loader.GetString( name, culture );

				if ( str == null )
					str = string.Empty;
			}

			// Formatting needs at least three characters, the length of the shortest placeholder
			// "{0}".
			if ( args != null && args.Length > 0 && str.Length > 2 )
			{
				try
				{
					// A format error is swallowed and the unformatted text is kept.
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
        /// <param name="name">The name.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The <see cref="string"/>.</returns>
        private string GetString( string name, CultureInfo culture )
		{
			// The first manager holding the key supplies the text; null means none has it.
			foreach( System.Resources.ResourceManager manager in resources )
			{
				string str = manager.GetString( name, culture );
				if ( str != null )
					return str;
			}
			
			return null;
		}

        /// <summary>
        /// Loads the resource not taking into account any current customization.
        /// </summary>
        /// <param name="name">Name of the resource.</param>
        /// <returns>The corresponding <see cref="System.String"/>.</returns>
        public static string GetUncustomizedString( string name )
		{
			return GetUncustomizedString( null, name );
		}

        /// <summary>
        /// Loads the resource not taking into account any current customization.
        /// </summary>
        /// <param name="name">Name of the resource.</param>
        /// <param name="args">Array of arguments to substitute.</param>
        /// <returns>The corresponding <see cref="System.String"/>.</returns>
        public static string GetUncustomizedString( string name, params object[] args )
		{
			return GetUncustomizedString( null, name, args );
		}

        /// <summary>
        /// Loads the resource not taking into account any current customization.
        /// </summary>
        /// <param name="culture">CultureInfo to use.</param>
        /// <param name="name">Name of the resource.</param>
        /// <returns>The corresponding <see cref="System.String"/>.</returns>
        public static string GetUncustomizedString( CultureInfo culture, string name )
		{
			return GetUncustomizedString( culture, name, null );
		}

        /// <summary>
        /// Loads the resource not taking into account any current customization.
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
        /// <param name="name">The name.</param>
        /// <returns>The <see cref="object"/>.</returns>
        public static object GetObject( string name )
		{
			return GetObject( null, name );
		}

        /// <summary>
        /// The get object.
        /// </summary>
        /// <param name="culture">The culture.</param>
        /// <param name="name">The name.</param>
        /// <returns>The <see cref="object"/>.</returns>
        public static object GetObject( CultureInfo culture, string name )
		{
			WinResourceLoader loader = GetLoader();
			
			if ( loader == null )
				return null;
			
			return loader.GetObject( name, culture );
		}

        /// <summary>
        /// The get object.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The <see cref="object"/>.</returns>
        private object GetObject( string name, CultureInfo culture )
		{
			// Objects are returned without customization or formatting; a missing key gives null.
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
