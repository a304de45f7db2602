/*
 * Looks up localized strings and objects from resources embedded in this assembly, with an
 * optional override step for strings. One lazily created instance holds a ResourceManager for each
 * non-empty name in a semicolon-separated base-name list. Lookups ask the managers in order and
 * take the first non-null answer. GetString overloads ask the customizer first;
 * GetUncustomizedString overloads skip it. Both format with arguments when some are given. A
 * missing string yields String.Empty and a missing object yields null.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Globalization;

namespace Infragistics.Shared
{
	sealed internal class ResourceStrings
	{
		private static ResourceStrings loader = null;
		private ResourceManager[] resources;

		private ResourceStrings() : base()
		{
			// Splitting on ';' lets one literal name several resource tables; this literal
			// contains no ';', so there is a single base name.
			string[] baseName = "Infragistics.Win.UltraWinGrid.strings".Split(new Char[] {';'});
			int resCount = 0;

			// Empty segments, as in "a;;b" or a trailing ';', are skipped, so "a;;b" gives a count
			// of 2 and the array holds no null slots.
			foreach (String b in baseName)
				if (b != null && b.Length > 0)
					resCount = resCount + 1;

			// initialize resources.
			resources = new ResourceManager[resCount];
			int resIndex = 0;

			// Resources are read from the assembly that defines this class.
			Assembly cyretix = GetType().Assembly;

			foreach (String b in baseName)
				if (b != null && b.Length > 0)
					resources[resIndex++] = new ResourceManager(b, cyretix);
		}

		
		static private ResourceStrings GetLoader()
		{
			// Double-checked creation: the unlocked test avoids the lock once the loader exists,
			// and the test under the lock stops two threads that both saw null from each building
			// a loader.
			if (loader == null)
			{
				Type t = typeof(ResourceStrings);
				System.Threading.Monitor.Enter(t);
				try
				{
					if (loader == null)
					{
						loader = new ResourceStrings();
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(t);
				}
			}
			
			return loader;
		}
        
		
		static public String GetString(String name)
		{
			return GetString(null, name);
		}


		
		
		
		static public String GetString(String name, params Object[] args)
		{
			return GetString(null, name, args);
		}
        

		
		static public String GetString(CultureInfo culture, String name)
		{
			return GetString(culture, name, null);
		}

		
		static public String GetString(CultureInfo culture, String name, params Object[] args)
		{
			return GetStringHelper(true, culture, name, args);
		}
        

		private static String GetStringHelper(bool allowCustomizedStrings,
			CultureInfo culture, String name, params Object[] args)
		{
			String res = null;

			// A customized string, when the customizer returns one, bypasses the resource tables
			// entirely but is still formatted below.
			if (allowCustomizedStrings)
				res = ResourceCustomizerHolder.Customizer.GetCustomizedString(name);

			if (res == null)
			{
				ResourceStrings sys = GetLoader();
				if (sys == null)
				{
					return String.Empty;
				}
				res = sys.GetString(name, culture);

				if (res == null)
				{
					return String.Empty;
				}
			}

			// Formatting needs arguments and a string longer than two characters, since the
			// shortest placeholder "{0}" is three. A format error is swallowed and the unformatted
			// text is returned.
			if (args != null && args.Length > 0 && res.Length > 2)
			{
				try
				{
					res = String.Format(null, res, args);
				}
				catch 
				{
				}
				
			}
			
			return res;
		}

		private String GetString(String name, CultureInfo culture)
		{

			// Iterate over the strings in the resource managers.
			
			String res;
			// Managers are asked in array order, so an earlier base name wins when two define the
			// same key; a null culture makes ResourceManager use the current UI culture.
			foreach (ResourceManager rm in resources)
			{
				res = rm.GetString(name, culture);
				if (res != null)
					return res;
			}
	
			return null;
		}

		static public String GetUncustomizedString(String name)
		{
			return GetUncustomizedString(null, name);
		}

		
		static public String GetUncustomizedString(String name, params Object[] args)
		{
			return GetUncustomizedString(null, name, args);
		}
        
		static public String GetUncustomizedString(CultureInfo culture, String name)
		{
			return GetUncustomizedString(culture, name, null);
		}

		static public String GetUncustomizedString(CultureInfo culture, String name, params Object[] args)
		{
			return GetStringHelper(false, culture, name, args);
		}


		static public Object GetObject(String name)
		{
			return GetObject(null, name);
		}

		static public Object GetObject(CultureInfo culture, String name)
		{
			ResourceStrings sys = GetLoader();
			if (sys == null)
			{
				return null;
			}
			return sys.GetObject(name, culture);
		}

		private Object GetObject(String name, CultureInfo culture)
		{
			
			// Iterate over the objects in the resource managers.
			
			Object res;
			foreach (ResourceManager rm in resources)
			{
				res = rm.GetObject(name, culture);
				if (res != null)
					return res;
			}
	
			return null;
		}
    }
}
