using System;
using System.Reflection;
using System.Resources;
using Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// This class implements a type-safe way of getting localized string from the Excel assembly.
	/// It wraps a collection of ResourceManagers, searched in order.
	/// </summary>
	/// <exclude/>
	internal sealed class SR
	{
        #region Fields

        /// <summary>
        /// Created on first use by GetLoader and then shared by every static lookup.
        /// </summary>
        static SR loader = null;
		ResourceManager[] resources;

		#endregion //Fields

        #region Constructors

        /// <summary>
        /// Builds one ResourceManager per non-empty name, in listed order; that order is the search
        /// priority for every lookup.
        /// </summary>
        SR()
		{
			// Create a ResourceManager for each item in the semicolon-delimited string.
			string strTemp = AssemblyRef.BaseResourceName;

			Assembly cyretix = this.GetType().Assembly;

			// Split keeps empty entries for doubled or trailing semicolons, so the names are
			// counted first to size the array.
			string[] names = strTemp.Split( new char[] { ';' } );
     
            // create the proper number of managers - some strings may be empty
			int count = 0;

			foreach ( string name in names )
				if ( null != name && name.Length > 0 )
					count++;

			// Both loops must use the same filter, or the array would hold null slots or overflow.
			this.resources = new ResourceManager[ count ];
            
            int index = 0;

			foreach ( string name in names )
			{
				if ( null != name && name.Length > 0 )
					this.resources[ index++ ] = new ResourceManager( name, cyretix );
			}
		}

        #endregion //Constructors
        
        #region Methods

        #region Static

        #region GetLoader
        // Don't create if it isn't needed
        static SR GetLoader()
		{
			// The outer check skips the lock once the loader exists.
			if ( loader == null )
			{
				Type o = typeof ( SR );

                // Locks on the SR type object, which serializes every caller that reaches this
                // point.
                System.Threading.Monitor.Enter( o );
				
                try
				{
					// Checked again because another thread may have created the loader while this
					// one waited for the lock.
					if ( loader == null )
						loader = new SR();
				}
				finally
				{
					System.Threading.Monitor.Exit( o );
				}
			}

			return loader;
		}
		#endregion // Internal Shared Method GetLoader
        
        #region GetString methods

		
		#region GetString

		/// <summary>
		/// Gets the localized message for the specified error
		/// </summary>
		/// <param name="name">The error to report.</param>
		/// <returns>
		/// A localized resource string, or if the value is not present in the resources,
		/// an empty string.
		/// </returns>
		public static string GetString( string name )
		{
			// A null culture is passed on to ResourceManager, which then uses the current UI
			// culture.
			return SR.GetString( null, name );
		}
		#endregion //GetString
        
        #region GetString<args>

		
		#region GetString <string, params object []>

		/// <summary>
		/// Returns the formatted resource string.
		/// </summary>
		/// <param name="name">Name of the string resource being requested.</param>
		/// <param name="args">Arguments for the format specification</param>
		/// <returns>A formatted string.</returns>
		public static string GetString( string name, params object [] args )
		{
			return SR.GetString( null, name, args );
		}
		#endregion // Overload GetString

		#endregion // GetString<args>
        
        #region GetString<culture>

		
		#region GetString <CultureInfo, string>

		/// <summary>
		/// Gets the localized string for the specified error using the specified 
		/// culture information.
		/// </summary>
		/// <param name="culture">The culture to use.</param>
		/// <param name="name">The name to retrieve.</param>
		/// <returns>
		/// A localized resource string, or if the value is not present in the resources,
		/// an empty string.
		/// </returns>
		public static string GetString( System.Globalization.CultureInfo culture, string name )
		{
			return SR.GetString( culture, name, null );
		}
		#endregion // Overload GetString

		#endregion // GetString<culture>
        
        #region GetString<culture, args>

		
		#region GetString <CultureInfo, string, params object[]>

		/// <summary>
		/// Returns the string from the resources, translated into the user's language.
		/// </summary>
		/// <param name="culture">Information about the user's culture.</param>
		/// <param name="name">Root name of the string being requested.</param>
		/// <param name="args">Parameters for use in a formatted string.</param>
		/// <returns>A formatted, localized string.</returns>
		public static string GetString( System.Globalization.CultureInfo culture, string name, params object[] args )
		{
			return SR.GetStringHelper( true, culture, name, args );
		}
		#endregion // Overload GetString

		#endregion // GetString<culture, args>
        
        #endregion // GetString methods

        #region GetUncustomizedString methods

        
        #region GetUncustomizedString

		/// <summary>
		/// Gets the localized string for the specified name without searching the 
		/// customized strings first.
		/// </summary>
		/// <param name="name">The name to retrieve.</param>
		/// <returns>
		/// A localized resource string, or if the value is not present in the resources,
		/// an empty string.
		/// </returns>
		public static string GetUncustomizedString( string name )
		{
			return SR.GetUncustomizedString( null, name );
		}
		#endregion //GetUncustomizedString
        
        #region GetUncustomizedString<args>

		
		#region GetUncustomizedString <string, params object []>

		/// <summary>
		/// Returns the formatted resource string without searching the customized 
		/// strings first.
		/// </summary>
		/// <param name="name">Name of the string resource being requested.</param>
		/// <param name="args">Arguments for the format specification</param>
		/// <returns>A formatted string.</returns>
		public static string GetUncustomizedString( string name, params object [] args )
		{
			return SR.GetUncustomizedString( null, name, args );
		}
		#endregion // Overload GetString

		#endregion // GetUncustomizedString<args>
        
        #region GetUncustomizedString<culture>

		
		#region GetUncustomizedString <CultureInfo, string>

		/// <summary>
		/// Gets the localized string for the specified error using the specified 
		/// culture information without searching the customized strings first.
		/// </summary>
		/// <param name="culture">The culture to use.</param>
		/// <param name="name">The name to retrieve.</param>
		/// <returns>
		/// A localized resource string, or if the value is not present in the resources,
		/// an empty string.
		/// </returns>
		public static string GetUncustomizedString( System.Globalization.CultureInfo culture, string name )
		{
			return SR.GetUncustomizedString( culture, name, null );
		}
		#endregion // Overload GetString

		#endregion // GetUncustomizedString<culture>
        
        #region GetUncustomizedString<culture, args>

		
		#region GetUncustomizedString <CultureInfo, string, params object[]>

		/// <summary>
		/// Returns the string from the resources, translated into the user's language 
		/// without searching the customized strings first.
		/// </summary>
		/// <param name="culture">Information about the user's culture.</param>
		/// <param name="name">Root name of the string being requested.</param>
		/// <param name="args">Parameters for use in a formatted string.</param>
		/// <returns>A localized string.</returns>
		public static string GetUncustomizedString( System.Globalization.CultureInfo culture, string name, params object[] args )
		{
			return SR.GetStringHelper( false, culture, name, args );
		}
		#endregion // Overload GetString

		#endregion // GetUncustomizedString<culture, args>
        
        #endregion // GetUncustomizedString methods

        #region GetStringHelper methods

		
		#region GetStringHelper

		/// <summary>
		/// When allowed, a non-null customized string replaces the resource value. A null from the
		/// customizer falls back to the resources.
		/// </summary>
		private static string GetStringHelper( bool allowCustomizedStrings, System.Globalization.CultureInfo culture, string name, params object[] args )
		{
			string toReturn = null;

			if ( allowCustomizedStrings )
				toReturn = ResourceCustomizerHolder.Customizer.GetCustomizedString( name );

			if ( toReturn == null )
			{
				SR sr = SR.GetLoader();
				
				if ( null == sr )
					return string.Empty;

			
				toReturn = sr.GetString( name, culture );

				// A name found in no resource set gives an empty string, never null.
				if ( null == toReturn )
					toReturn = string.Empty;
			}
			
			// The shortest placeholder, "{0}", is three characters, so a string of two characters
			// or fewer is returned without formatting.
			if ( null != args && 0 != args.Length && toReturn.Length > 2 )
			{
				try 
				{
					// A null provider formats with the current culture. Any formatting exception
					// is discarded and the unformatted string is returned.
					toReturn = string.Format( null, toReturn, args );
				}
				catch
				{}
			}

			return toReturn;
		}


		#endregion // GetStringHelper

		#endregion // GetStringHelper methods

		#endregion // Static

        #region Private/Internal

		#region GetString <string, CultureInfo>

		/// <summary>
		/// Returns the value from the first manager that has the name, or null so the caller can
		/// substitute an empty string.
		/// </summary>
		private string GetString( string name, System.Globalization.CultureInfo culture )
		{
			foreach ( ResourceManager rm in this.resources )
			{
				string toReturn = rm.GetString( name, culture );

				if ( null != toReturn )
					return toReturn;
			}

			return null;
		}
		#endregion // GetString

		#endregion // Private/Internal
        
        #region GetObject

		
		#region GetObject(string name)

		/// <summary>
		/// Gets the localized object from the resources.
		/// </summary>
		/// <param name="name">The name of the string to retrieve.</param>
		/// <returns>
		/// A localized object, or <c>null</c> if the name is not present in the resources.
		/// </returns>
		public static object GetObject( string name )
		{
			return SR.GetObject( null, name );
		}
		#endregion // GetObject(string name)

		
		#region GetObject(CultureInfo culture, string name)

		/// <summary>
		/// Gets the localized object for the specified error using the specified 
		/// culture information.
		/// </summary>
		/// <param name="culture">The culture to use.</param>
		/// <param name="name">The name to retrieve.</param>
		/// <returns>
		/// A localized resource object, or <c>null</c> if the name is not present in the resources.
		/// </returns>
		public static object GetObject( System.Globalization.CultureInfo culture, string name )
		{
			SR sr = SR.GetLoader();

			
			if ( null == sr )
				return null;

			return sr.GetObject( name, culture ); 
		}
		#endregion // GetObject(CultureInfo culture, string name)

		#region GetObject(string name, CultureInfo culture)

		/// <summary>
		/// Searches in the same order as strings. Unlike GetString, a missing name stays null all
		/// the way to the public caller.
		/// </summary>
		private object GetObject( string name, System.Globalization.CultureInfo culture )
		{
			foreach ( ResourceManager rm in this.resources )
			{
				object toReturn = rm.GetObject( name, culture );

				if ( null != toReturn )
					return toReturn;
			}

			return null;
		}
		#endregion // GetObject(string name, CultureInfo culture)

		#endregion // GetObject

		#endregion // Methods
	}
}
