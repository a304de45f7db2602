using System.Reflection;
using System.Resources;
using System.ComponentModel;
using System.Globalization;
using System;

namespace Infragistics.Shared
{
	/// <summary>
	///		A DLL resource service for handling localization of all Infragistics controls
	/// </summary>
	/// <remarks>
	/// <para>This class contains methods for retrieving resources from a particular control assembly
	///		including strings, objects, and bitmaps.
	///	</para>
	/// </remarks>
	internal sealed class xRes
	{
		private static	xRes						theLoader;
        private ResourceManager[] resources;

		///<summary>
		/// Default c-tor for xRes class.
		///</summary> 
		private xRes()
		{
            // Only one resource base name is listed; splitting on ';' lets more names be added,
            // tried in order.
            string manager_names = "Infragistics.Win.UltraWinTree.strings";
            string[] names = manager_names.Split(';');

            int count = 0;
            foreach (string s in names)
            {
                if (s != null && s.Length > 0) count++;
            }

            this.resources = new ResourceManager[count];

            Assembly executingAssembly = this.GetType().Assembly;

            int index = 0;
            foreach (string s in names)
            {
                if (s != null && s.Length > 0) this.resources[index++] = new ResourceManager(s, executingAssembly);
            }
		}

		// a method for retreiving the resource loader
		private static xRes GetLoader()
		{
			// Double-checked lock: only the first caller builds the loader, and later callers skip
			// the lock.
			if (theLoader == null) 
			{
				lock (typeof(xRes)) 
				{
					if (theLoader == null) 
					{
						theLoader = new xRes();
					}
				}
			}

			return theLoader;
		}


        /// <summary>
        /// Indexer (read-only) for retrieving string resources by name
        /// </summary>
        public static string GetString(string name)
        {
            return xRes.GetString(null, name);
        }

        /// <summary>
        /// Indexer (read-only) for retrieving string resources by name
        /// with argument string substitutions
        /// </summary>
        public static string GetString(string name, params object[] args)
        {
            return xRes.GetString(null, name, args);
        }

        /// <summary>
		/// Indexer (read-only) for retrieving string resources by name
        /// </summary>
        public static string GetString(CultureInfo culture, string name)
		{
			return xRes.GetString(culture, name, null);
		}

        /// <summary>
		/// Indexer (read-only) for retrieving string resources by name
        /// with argument string substitutions
        /// </summary>
        public static string GetString(CultureInfo culture, string name, params object[] args)
		{
			return xRes.GetStringHelper(true, culture, name, args);
		}


        private static string GetStringHelper(bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args)
		{
			string baseStr = null;

			if (allowCustomizedStrings)
			{
				// Customized strings take precedence over the embedded resources;
				// GetUncustomizedString skips this step.
				baseStr = ResourceCustomizerLocator.Customizer.GetCustomizedString(name);
			}

			if (baseStr == null)
			{
				// Attempt to retrieve a localized object
				xRes loader = xRes.GetLoader();

				if (loader == null) 
				{
					return String.Empty;
				}

				baseStr = loader.GetString(name, culture);

				// A missing resource becomes an empty string, so callers never get null back.
				if (baseStr == null)
				{
					baseStr = String.Empty;
				}
			}

			// Strings of two characters or fewer are not formatted, since they are too short to
			// hold a "{0}" placeholder.
			if (args != null && args.Length > 0 && baseStr.Length > 2 )
			{
				try
				{
					// On a format error the unformatted string is returned as it is.
					baseStr = String.Format(null, baseStr, args);
				}
				catch 
				{
					// The usage should prevent any exceptions, but be graceful
				}
			}

			return baseStr;
		}

		// the _actual_ ResourceManager-based retrieval code
        private string GetString(string name, CultureInfo culture)
		{
            // The first manager holding the name wins.
            foreach (ResourceManager m in this.resources)
            {
                string result = m.GetString(name, culture);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
		}


		/// <summary>
		/// Indexer (read-only) for retrieving object resources by name
        /// This method will ingore any replacement strings.
		/// </summary>
		public static string GetUncustomizedString(string name)
		{
			return xRes.GetUncustomizedString( null, name );
		}

        /// <summary>
		/// Indexer (read-only) for retrieving object resources by name
		/// </summary>
        public static string GetUncustomizedString(string name, params object[] args)
		{
			return xRes.GetUncustomizedString( null, name, args );
		}

		/// <summary>
		/// Indexer (read-only) for retrieving object resources by name
        /// </summary>
        public static string GetUncustomizedString(CultureInfo culture, string name)
		{
            return xRes.GetUncustomizedString(culture, name, null);
		}

		/// <summary>
		/// Indexer (read-only) for retrieving object resources by name
		/// </summary>
        public static string GetUncustomizedString(CultureInfo culture, string name, params object[] args)
		{
            return xRes.GetStringHelper(false, culture, name, args);
		}

		/// <summary>
		/// Indexer (read-only) for retrieving object resources by name
		/// </summary>
		public static object GetObject(string name)
		{
			return xRes.GetObject(null, name );
		}

		// NOTE: This won't throw an ArgumentException
        /// <summary>
        /// GetObject
        /// </summary>
        public static object GetObject(CultureInfo culture, string name)
		{
			xRes loader = xRes.GetLoader();

			if (loader == null) 
			{
				return null;
			}

			return loader.GetObject(name, culture);			
		}

        /// <summary>
        /// GetObject
        /// </summary>
        private object GetObject(string name, CultureInfo culture)
		{
            foreach (ResourceManager m in this.resources)
            {
                object result = m.GetObject(name, culture);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
		}
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple=false, Inherited = true) ]
	internal sealed class xResCategoryAttribute : CategoryAttribute
	{
        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="category"></param>
		public xResCategoryAttribute ( string category ) : base( category )
		{
		}

		/// <summary>
		///  Looks up the localized name of the specified category.
		/// </summary>
		/// <param name="value">The identifer for the category to look up.</param>
		/// <returns>The localized name of the category, or a null reference (Nothing in Visual Basic) if a localized name does not exist.</returns>
		protected override string GetLocalizedString( string value )
		{
			// Don't use customized strings here
            return xRes.GetUncustomizedString(null, value);
		}
	}	

	[AttributeUsage(AttributeTargets.All, AllowMultiple=false, Inherited = true) ]
	internal sealed class xResDescriptionAttribute : DescriptionAttribute
	{
		/// <summary>
		/// .ctor
		/// </summary>
		/// <param name="description"></param>
		public xResDescriptionAttribute ( string description ) : base ( description )
		{
		}

        private bool loaded = false;

        /// <summary>
        /// Retrieves the description stored in this attribute.
        /// </summary>
        public override string Description
        {
            get
            {
                if (!this.loaded)
                {
                    // Loaded is set before the lookup, so the lookup runs only once; an empty
                    // result then stays as the description.
                    this.loaded = true;
                    this.DescriptionValue = xRes.GetUncustomizedString( null, base.Description );
                }

                return base.Description;
            }
        }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
	internal sealed class xResPropertyPageAttribute : UltraPropertyPageAttribute
	{
		/// <summary>
		/// .ctor
		/// </summary>
        /// <param name="tabCaption"></param>
        /// <param name="ultraPropControlType"></param>
        public xResPropertyPageAttribute(string tabCaption, Type ultraPropControlType)
		: base(tabCaption, ultraPropControlType)
		{			
		}


		/// <summary>
		/// .ctor
		/// </summary>
        /// <param name="tabCaption"></param>
        /// <param name="ultraPropControlType"></param>
		public xResPropertyPageAttribute(string tabCaption, string ultraPropControlType)
		: base(tabCaption, ultraPropControlType)
		{			
		}

		/// <summary>
		/// Gets the localized category for this property grid attriute
		/// </summary>		
		public override string TabCaption 
        { 
	        // Don't allow customized strings
	        get{return xRes.GetUncustomizedString(null, base.TabCaption);}
		}
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple=false, Inherited=true) ]
	internal sealed class xResPropertyDisplayNameAttribute : DisplayNameAttribute
	{
		private bool		loaded           = false;
        private string      resourceName     = null;
        private string      displayName      = null;

        /// <summary>
        /// .ctor
        /// </summary>
        public xResPropertyDisplayNameAttribute ( string resourceName ) 
        {
            this.resourceName = resourceName;
        }

		/// <summary>
		/// Retrieves the display name given by this attribute.
		/// </summary>
		public override string DisplayName
		{
			get
			{
				if (!this.loaded)
				{					
					this.loaded = true;
                    // The name is resolved once on first read, through customized strings, and
                    // then cached.
                    this.displayName = xRes.GetString(null, this.resourceName );
				}
				return this.displayName;
			}
		}
	}
}
