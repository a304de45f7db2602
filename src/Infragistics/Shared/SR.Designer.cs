#pragma warning disable 1591

namespace Infragistics.Shared {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed class SR {
        
        private static SR loader;
        
        private System.Resources.ResourceManager[] resources;
        
        private SR() {
            string partialClassNamespace = "Infragistics.Win.UltraWinExplorerBar.strings";
            string[] arr = partialClassNamespace.Split(new char[] {';'});
            int actualLength = 0;
            foreach (string val in arr)
            {
                if (val != null && val.Length > 0)
                {
                    actualLength++;
                }
            }
            resources = new System.Resources.ResourceManager[actualLength];
            
            System.Reflection.Assembly assembly = this.GetType().Assembly;
            int i = 0;
            foreach (string ns in arr)
            {
                if (ns != null && ns.Length > 0)
                {
                    resources[i++] = new System.Resources.ResourceManager(ns, assembly);
                }
            }
        }
        private static SR GetLoader()
        {
            if (loader == null)
            {
                System.Type t = typeof(SR);
                System.Threading.Monitor.Enter(t);
                try
                {
                    if (loader == null)
                    {
                        loader = new SR();
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(t);
                }
            }
            
            return loader;
        }

        /// <summary>
        /// Gets the localized representation of the specified string resource. If a customized
        /// string has been assigned to the name, that string will be returned, otherwise the 
        /// string resource is retrieved from the resource file.
        /// </summary>
        public static string GetString(string name) {
            return GetString(null, name);
        }
    
        /// <summary>
        ///   Looks up a localized string by name.
        /// </summary>
        /// <remarks>If a customized string has been assigned to the name, that string will be exactly as given, otherwise
        /// the string resource is retrieved from the resource file and formatted according to the culture to which the resource
        /// file has been localized.</remarks>
        public static string GetString(string name, params object[] args) {
            return GetString(null, name, args);
        }

        /// <summary>
        ///   Overload with CultureInfo parameter that allows you specify which languages's
        ///   strings to return.
        /// </summary>
        /// <remarks>If a customized string has been assigned to the name, that string will be exactly as given, otherwise
        /// the string resource is retrieved from the resource file and formatted according to the culture. If no resource
        /// exists an empty string is returned.</remarks>
        public static string GetString(System.Globalization.CultureInfo culture, string name) {
            return GetString(culture, name, null);
        }

        /// <summary>
        ///   Overload with CultureInfo parameter that allows you specify which languages's
        ///   strings to return.
        /// </summary>
        /// <remarks>If a customized string has been assigned to the name, that string will be exactly as given, otherwise
        /// the string resource is retrieved from the resource file and formatted according to the culture. If no resource
        /// exists an empty string is returned.</remarks>
        public static string GetString(System.Globalization.CultureInfo culture, string name, params object[] args) {
            return GetStringHelper(true, culture, name, args);            
        }

        private static string GetStringHelper(bool allowCustomizedStrings, System.Globalization.CultureInfo culture, string name, params object[] args)
        {
            // Check if a string has been customized
            string str = allowCustomizedStrings ? jd.Customizer.GetCustomizedString(name) : null;

            if (str == null)
            {
                SR loader = SR.GetLoader();
                if (loader == null) return string.Empty;

                str = loader.GetString(name, culture);
                if (str == null)
                    str = string.Empty;
            }

            if ((args != null) && (args.Length > 0) && (str.Length > 2))
            {
                try
                {
                    // Format it if there were arguments
                    str = string.Format(null, str, args);
                }
                catch
                {
                }
            }

            return str;
        }

        private string GetString(string name, System.Globalization.CultureInfo culture) {
            foreach (System.Resources.ResourceManager rm in this.resources)
            {
                string s = rm.GetString(name, culture);
                if (s != null)
                {
                    return s;
                }
            }
            
            return null;                    
        }

        /// <summary>
        /// Gets the non-customized representation of the specified string resource.
        /// </summary>
        public static string GetUncustomizedString(string name)
        {
            return GetUncustomizedString(null, name);
        }

        /// <summary>
        /// Gets the non-customized representation of the specified string resource.
        /// </summary>
        public static string GetUncustomizedString(string name, params object[] args)
        {
            return GetUncustomizedString(null, name, args);
        }

        /// <summary>
        /// Gets the non-customized representation of the specified string resource.
        /// </summary>
        public static string GetUncustomizedString(System.Globalization.CultureInfo culture, string name)
        {
            return GetUncustomizedString(culture, name, null);
        }

        /// <summary>
        /// Gets the non-customized representation of the specified string resource.
        /// </summary>
        public static string GetUncustomizedString(System.Globalization.CultureInfo culture, string name, params object[] args)
        {
            return GetStringHelper(false, culture, name, args); 
        }

        /// <summary>
        ///   Looks up a resource object by name.
        /// </summary>
        public static object GetObject(string name) {
            return GetObject(null, name);
        }
    
        /// <summary>
        ///   Overload with CultureInfo parameter that allows you specify which 
        ///   resource object to return.
        /// </summary>
        public static object GetObject(System.Globalization.CultureInfo culture, string name) {
			SR loader = SR.GetLoader();
			if (loader == null)
				return null;

			return loader.GetObject(name, culture);
        }

        private object GetObject(string name, System.Globalization.CultureInfo culture) {
            foreach (System.Resources.ResourceManager rm in this.resources)
            {
                object o = rm.GetObject(name, culture);
                if (o != null)
                {
                    return o;
                }
            }

            return null;
        }

	}
}

#pragma warning restore 1591
