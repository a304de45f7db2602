using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

using CustomizedStrings = Infragistics.Win.UltraWinToolbars.CustomizedStrings;

namespace Infragistics.Shared
{

    /// <summary>
    /// Infragistics Resource String Loader.
    /// </summary>
    /// <remarks>
    /// <p class="body">Loads resource strings and error messages from the resource files of this assembly.</p>
    /// </remarks>
    internal sealed class SR
    {
        private static SR loader;

        private ResourceManager[] resources;

        // <summary>
        // Private constructor that specifies the path of the resources.
        // </summary>
        // <returns> none. </returns>
        //
        private SR()
        {
            // Several resource bases may be listed here, separated by ';'. Empty entries are
            // skipped and the rest are searched in order.
            string inputResources = "Infragistics.Win.UltraWinToolbars.strings";

            string [] files = inputResources.Split(';');
            int count = 0;

            foreach (string infile in files)
            {
                if (infile != null && infile.Length > 0)
                    count++;
            }

            resources = new ResourceManager[count];

            Assembly currentAssembly = this.GetType().Assembly;

            int index = 0;
            foreach (string infile in files)
            {
                if (infile != null && infile.Length > 0)
                    resources[index++] = new ResourceManager(infile, currentAssembly);
            }
        }

        // <summary>
        // Global loader for resources.
        // </summary>
        private static SR GetLoader()
        {
            // Double-checked lock so only one SR is created; the outer check skips the lock once
            // the loader exists.
            if (loader == null)
            {
                Type loaderType = typeof(SR);
                System.Threading.Monitor.Enter(loaderType);
                try
                {
                    if (loader == null)
                        loader = new SR();
                }
                finally
                {
                    System.Threading.Monitor.Exit(loaderType);
                }
            }
            return loader;
        }

        /// <summary>
        /// Get resource string.
        /// </summary>
        /// <param name="name">the named string to lookup.</param>
        /// <returns> the string that was found or null if not found.</returns>		
        public static string GetString(string name)
        {
            return GetString((CultureInfo)null, name);
        }

        /// <summary>
        /// Retrieves a string resource and formats it with the provided arguments.
        /// </summary>
        /// <param name="name">Name of resource string.</param>
        /// <param name="args">Parameters for formatting the string based on the type of the string.</param>
        /// <returns>The formatted string.</returns>
        public static string GetString(string name, params object[] args)
        {
            return GetString((CultureInfo)null, name, args);
        }

        /// <summary>
        /// Retrieves a customized string
        /// </summary>
        /// <param name="culture">The culture used to retrieve the string.</param>
        /// <param name="name">The name of the string.</param>
        /// <returns>The resource string.</returns>
        public static string GetString(CultureInfo culture, string name)
        {
            return GetString(culture, name, null);
        }

        /// <summary>
        /// Retrieves a customized string, and if args is specified, applies the formatting.
        /// </summary>
        /// <param name="culture">The culture for the string.</param>
        /// <param name="name">The name of the string.</param>
        /// <param name="args">Formatting parameters.</param>
        /// <returns>The resource string.</returns>
        public static string GetString(CultureInfo culture, string name, params object[] args)
        {
            return GetStringHelper(true, culture, name, args);
        }

        static string GetStringHelper(bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args)
        {
            string returnObject = null;

            // A customized string, when present, wins over the resource file; the Uncustomized
            // overloads bypass it.
            if (allowCustomizedStrings)
                returnObject = CustomizedStrings.Customizer.GetCustomizedString(name);

            if (null == returnObject)
            {
                SR loader = GetLoader();
                if (loader == null)
                {
                    return string.Empty;
                }

                returnObject = loader.GetString(name, culture);
                if (null == returnObject)
                {
                    // A missing resource yields an empty string, never null, so callers can use
                    // the result directly.
                    returnObject = string.Empty;
                }
            }

            // Strings of 2 characters or fewer cannot hold a placeholder such as "{0}" and are not
            // formatted. A format error is swallowed and the unformatted string is returned.
            if (null != args && args.Length > 0 && returnObject.Length > 2)
            {
                try
                {
                    returnObject = string.Format(null, returnObject, args);
                }	
                catch {}
            }

            return returnObject;
        }


        private string GetString(string name, CultureInfo culture)
        {
            ResourceManager[] resManagerList = resources;
            for (int i = 0; i < resManagerList.Length; i++)
            {
                ResourceManager resManager = resManagerList[i];
                string val = resManager.GetString(name, culture);
                if (val != null)
                    return val;
            }
            return null;
        }

        /// <summary>
        /// Gets the uncustomized string.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public static string GetUncustomizedString(string name)
        {
            return GetUncustomizedString((CultureInfo)null, name);
        }
        /// <summary>
        /// Gets the uncustomized string.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="args">The args.</param>
        /// <returns></returns>
        public static string GetUncustomizedString(string name, params object[] args)
        {
            return GetUncustomizedString((CultureInfo)null, name, args);
        }
        /// <summary>
        /// Gets the uncustomized string.
        /// </summary>
        /// <param name="culture">The culture.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public static string GetUncustomizedString(CultureInfo culture, string name)
        {
            return GetUncustomizedString(culture, name, null);
        }
        /// <summary>
        /// Gets the uncustomized string.
        /// </summary>
        /// <param name="culture">The culture.</param>
        /// <param name="name">The name.</param>
        /// <param name="args">The args.</param>
        /// <returns></returns>
        public static string GetUncustomizedString(CultureInfo culture, string name, params object[] args)
        {
            return GetStringHelper(false, culture, name, args);
        }

        
        /// <summary>
        /// Get resource as an object.
        /// </summary>
        /// <param name="name">the named object to lookup.</param>
        /// <returns>the object that was found or null if not found.</returns>		
        public static object GetObject(string name)
        {
            return GetObject((CultureInfo)null, name);
        }

        /// <summary>
        /// Retrieves a resource object using the specifed culture using the resource file. 
        /// </summary>
        /// <param name="culture">The culture used to retrieve the string.</param>
        /// <param name="name">The name of the resource object.</param>
        /// <returns></returns>
        public static object GetObject(CultureInfo culture, string name)
        {
            SR loader = GetLoader();
            if (loader == null)
            {
                return null;
            }
            return loader.GetObject(name, culture);
        }

        private object GetObject(string name, CultureInfo culture)
        {
            ResourceManager[] resManagerList = resources;
            for (int i = 0; i < resManagerList.Length; i++)
            {
                ResourceManager resManager = resManagerList[i];
                // The first manager with a non-null value wins, so earlier resource bases override
                // later ones.
                object val = resManager.GetObject(name, culture);
                if (val != null)
                    return val;
            }
            return null;
        }
    }
}
