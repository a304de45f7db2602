/*
 * Looks up localized strings and objects across several resource tables held in this assembly, and
 * for strings it asks a resource customizer first unless the uncustomized entry points are used. A
 * single, lazily created instance owns one ResourceManager per base name. Lookups walk those
 * managers in list order and take the first non-null hit. String lookups never return null: a
 * missing name yields an empty string, and placeholders are filled only when arguments are
 * supplied.
 */
using System;
using System.Reflection;
using System.Globalization;
using System.Resources;
namespace Infragistics.Shared {

    // this class, unlike most of the generated resource files
    // allows us to access resource strings from multiple resource
    // files (one per assembly)
    internal sealed class SR {
		/// <summary>
		/// Created on first use by GetLoader and then shared by every static lookup.
		/// </summary>
		private static SR loader;
		private ResourceManager[] resources;
		
		private SR () {
			string []rnames = "Infragistics.Shared.strings;Infragistics.Shared.UltraCalc.strings.CalcEngine;Infragistics.Win.AppStyling.RunTime.strings;Infragistics.Win.UltraWinToolbars.strings;Infragistics.Win.UltraWinExplorerBar.strings;Infragistics.Win.UltraWinEditors.strings".Split(';');
			// The first pass counts the non-empty names so the array has no null slots. The second
			// pass fills it in the same order, and that order sets lookup precedence.
			int count = 0;

			// make sure to skip any empty/null entries...there may be a trailing or 
			// leading ';' but there should be at least 1 entry of some sort
			// and we'll only add the successful loads
			foreach (string name in rnames)
			{
				if (null!=name && name.Length > 0)
					count++;
			}

			resources = new ResourceManager[count];

			Assembly SRAssembly = this.GetType().Assembly;

			int index = 0;

			foreach (string name in rnames)
			{
				if (null != name && name.Length > 0)
					resources[index++ ] = new ResourceManager (name, SRAssembly);
			}
		}

		private static SR GetLoader () 
		{
			if (loader == null) 
			{
				// The unlocked check skips locking once the instance exists, and the check inside
				// the lock keeps two racing threads from each building one.
				lock (typeof(SR)) 
				{
					if (loader == null) 
					{
						loader = new SR ();
					}
				}
			}

			return loader;
		}

		public static string GetString (string name) {
			return GetString(null, name);
		}

		public static string GetString (string name, params object[] args) {
			return GetString(null, name, args);
		}

		public static string GetString (CultureInfo culture, string name) {
			return GetString(culture, name, null);
		}

		public static string GetString (CultureInfo culture, string name, params object[] args)
		{
			return GetStringHelper(true, culture, name, args);
		}

		private static string GetStringHelper(bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args) 
		{	
			string resString = null;

			if (allowCustomizedStrings)
				resString = ResourceCustomizerLocator.Customizer.GetCustomizedString( name );
			
			if ( null == resString )
			{
				SR loader = SR.GetLoader();

				if (loader == null) return String.Empty;

				resString = loader.GetString(name, culture);			
				
				if (resString == null)
					resString=String.Empty;				
			}

			// For example, "{0} items" with args {5} becomes "5 items". A string of two characters
			// or fewer cannot hold a placeholder, so formatting is skipped. A format exception is
			// swallowed and the unformatted text is returned.
			if (args != null && args.Length > 0 && resString.Length > 2) 
			{
				try  {
					resString = string.Format(null, resString, args);
				} 
				catch {
				}
			}
			
			return resString;
		}

		private string GetString (string name, CultureInfo culture)
		{
			// A null culture lets each ResourceManager use the current UI culture.
			foreach( ResourceManager resmgr in resources )
			{
				string s = resmgr.GetString (name, culture);
				
				if ( null != s )
					return s;
			}

			return null;	
		}

		/// <summary>
		/// These overloads skip the customizer and read the resource tables only.
		/// </summary>
		public static string GetUncustomizedString (string name) {
			return GetUncustomizedString(null, name);
		}

		public static string GetUncustomizedString (string name, params object[] args) {
			return GetUncustomizedString(null, name, args);
		}

		public static string GetUncustomizedString (CultureInfo culture, string name) {
			return GetUncustomizedString(culture, name, null);
		}

		public static string GetUncustomizedString (CultureInfo culture, string name, params object[] args) {
			return GetStringHelper(false, culture, name, args);
		}

		public static object GetObject (string name) {
			return GetObject(null, name);
		}

		public static object GetObject (CultureInfo culture, string name) {
			SR loader = SR.GetLoader();
			
			if (loader == null) return null;
			
			return loader.GetObject(name, culture);
		}

		private object GetObject (string name, CultureInfo culture)
		{
			foreach( ResourceManager resmgr in resources )
			{
				object o = resmgr.GetObject (name, culture);
				
				if ( null != o )
					return o;
			}

			return null;
		}
		
	}
}
