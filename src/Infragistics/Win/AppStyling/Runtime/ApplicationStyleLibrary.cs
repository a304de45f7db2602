using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;

namespace Infragistics.Win.AppStyling.Runtime
{
    #region ApplicationStyleLibrary Class

    /// <summary>
    /// Represents the root level application style library.
    /// </summary>
	public class ApplicationStyleLibrary
    {
        #region Constants

        /// <summary>
        /// Load paths pick their option from the caller's flag, not from this constant, so changing
        /// it alters nothing in the code shown here.
        /// </summary>
        private const Boolean ValidateOnLoad = false;

        #endregion Constants

        #region Nested Types

        #region DefaultStyleSetNameConverter Class

        /// <summary>
        /// Type converter for DefaultStyleSet: lets a property grid show the keys of this library's
        /// style sets as a drop-down list with an empty first entry.
        /// </summary>
        private class DefaultStyleSetNameConverter : TypeConverter
        {
            /// <summary>
            /// A list is offered only when the grid is editing an ApplicationStyleLibrary; with a
            /// null context or any other instance the property stays plain text.
            /// </summary>
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                if (context != null)
                    // if this is an application style library let them create one
                    if (context.Instance as ApplicationStyleLibrary != null)
                        return true;

                return false;
            }

            /// <summary>
            /// Exclusive, so the grid accepts only names from the list and a default cannot point
            /// at a style set that does not exist.
            /// </summary>
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            /// <summary>
            /// Builds the choices from the live StyleSets collection, so a style set added or
            /// renamed a moment earlier shows up the next time the list drops down.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                System.Collections.Generic.List<String> list = new System.Collections.Generic.List<String>();
                ApplicationStyleLibrary appStyle = context == null ? null : context.Instance as ApplicationStyleLibrary;
                if (appStyle != null)
                {
                    for (int i = 0; i < appStyle.StyleSets.Count; i++)
                    {
                        StyleSetSettings styleSet = appStyle.StyleSets[i];
                        list.Add(styleSet.Key);
                    }

                    // Sorted with the shared StyleUtilities comparer so this list orders names the
                    // same way as the other style set pickers.
                    list.Sort(StyleUtilities.StringComparer);
                }

                // allow no style set
                list.Insert(0, null);

                // With no library in the context the result is a single null entry, so the grid
                // can still clear the value.
                return new StandardValuesCollection(list);
            }
        }

        #endregion DefaultStyleSetNameConverter Class

        #endregion Nested Types

        #region Member Variables

        /// <summary>
        /// Raw document data that every public property reads and writes; Load swaps it out and
        /// disposes the old instance.
        /// </summary>
        private StyleLibraryInfo info;
        private StyleSetSettingsCollection styleSets;
        private ResourceSettingsCollection resources;
        /// <summary>
        /// Role tree built from the registered components; VerifyRoleTreeInfo rebuilds it whenever
        /// the loaded assembly version changes.
        /// </summary>
        private RegisteredStyleInfo registeredInfo;
        /// <summary>
        /// Version that registeredInfo was built against; it starts at zero, so the first lookup
        /// always builds the tree.
        /// </summary>
        private Int32 loadedAssemblyVersion;
        private ColorCategoryCollection colorCategories;

        #endregion Member Variables

        #region Constructor

	/// <summary>
		/// Constructor.
		/// </summary>
		public ApplicationStyleLibrary()
		{
			// Starts from an empty document, so Info is never null until Load replaces it.
			this.info = new StyleLibraryInfo();

			// Tells the style manager that style information is in use.
			StyleManager.NotifyStyleInfoUsed();
		}

		#endregion Constructor

		#region Properties

			#region Public Properties

				#region Author
		/// <summary>
		///Returns or sets the name of the visual style document author..
		/// </summary>
        public String Author
        {
            // The metadata properties forward to info.MetaData, so after a Load they show the new
            // document's values.
            get { return this.info.MetaData.Author; }
            set { this.info.MetaData.Author = value; }
        }
				#endregion Author

				#region ComponentRoles
		/// <summary>
		/// Returns the list of top level<see cref="ComponentRoleInfo"/> objects.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public ComponentRoleInfoCollection ComponentRoles { get { this.VerifyRoleTreeInfo(); return this.registeredInfo.ComponentRoles; } }
				#endregion ComponentRoles

				#region Copyright
		/// <summary>
		///Returns or sets the copyright information.
		/// </summary>
        public String Copyright
        {
            get { return this.info.MetaData.Copyright; }
            set { this.info.MetaData.Copyright = value; }
        }
				#endregion Copyright

                #region DefaultStyleSet
        /// <summary>
        /// Returns or sets the <see cref="StyleSetSettings.Key"/> of the default <see cref="StyleSetSettings"/> 
        /// </summary>
		[TypeConverter(typeof(DefaultStyleSetNameConverter))]
		[DefaultValue(null)]
        public String DefaultStyleSet
        {
			// The getter goes through Info and the setter through the field; both reach the same
			// object.
			get { return this.Info.DefaultStyleSet; }
			set { this.info.DefaultStyleSet = value; }
		}
                #endregion DefaultStyleSet

				#region Description
		/// <summary>
		///Returns or sets the multi-line description.
		/// </summary>
        public String Description
        {
            get { return this.info.MetaData.Description; }
            set { this.info.MetaData.Description = value; }
        }
				#endregion Description

                #region ColorCategories
   
        /// <summary>
        /// Returns a collection of <see cref="ColorCategory"/> objects that have been defined for the <see cref="ApplicationStyleLibrary"/>
        /// </summary>
        /// <remarks>
        /// <p class="body">Color categories are used to associate related colors throughout the visual style document. For example if you want to create a gradient in one place and want that to be maintained if you were to change the color it is built on you should first create a <see cref="ColorCategory"/> for that color and then reference it in the three different colors that you want to use within the gradient.</p>
        /// </remarks>
        public ColorCategoryCollection ColorCategories
        {
            // Created on first use and then filled from info; Load calls Initialize again only if
            // the collection already exists.
            get 
            {
                if ( null == this.colorCategories )
                {
                    this.colorCategories = new ColorCategoryCollection( this );
                    this.colorCategories.Initialize();
                }

                return this.colorCategories;
            }
        }
                #endregion ColorCategories

				#region HasStyleInfo
		/// <summary>
		/// When set to true the <see cref="ApplicationStyleLibrary"/> has one or more <see cref="Resources"/> or <see cref="StyleSets"/>
		/// </summary>
		public Boolean HasStyleInfo 
		{ 
			get 
			{ 
				// True as soon as there is one style set or one resource; color categories are not
				// counted.
				return this.info != null && (this.info.StyleSetCount > 0 || this.info.ResourceCount > 0); 
			} 
		}
				#endregion HasStyleInfo

                #region Office2007ColorScheme

				/// <summary>
				/// Returns or sets the <see cref="Infragistics.Win.AppStyling.Office2007ColorScheme"/> used to calculate the styling.
				/// </summary>
				public Office2007ColorScheme Office2007ColorScheme { get { return this.info.Office2007ColorScheme; } set { this.info.Office2007ColorScheme = value; } }

                #endregion Office2007ColorScheme

                #region Office2007CustomBlendColor

				/// <summary>
				/// Returns or sets the custom color that is used in the calculations made for the Office2007 styling when the <see cref="Infragistics.Win.AppStyling.Office2007ColorScheme"/> has a value of Custom.
				/// </summary>
				public Color Office2007CustomBlendColor { get { return this.info.Office2007CustomBlendColor; } set { this.info.Office2007CustomBlendColor = value; } }

                #endregion Office2007CustomBlendColor

                #region Office2010ColorScheme

				/// <summary>
				/// Returns or sets the <see cref="Infragistics.Win.AppStyling.Office2010ColorScheme"/> used to calculate the styling.
				/// </summary>
				public Office2010ColorScheme Office2010ColorScheme { get { return this.info.Office2010ColorScheme; } set { this.info.Office2010ColorScheme = value; } }

                #endregion Office2010ColorScheme

                #region Office2010CustomBlendColor

				/// <summary>
				/// Returns or sets the custom color that is used in the calculations made for the Office2010 styling when the <see cref="Infragistics.Win.AppStyling.Office2010ColorScheme"/> has a value of Custom.
				/// </summary>
				public Color Office2010CustomBlendColor { get { return this.info.Office2010CustomBlendColor; } set { this.info.Office2010CustomBlendColor = value; } }

                #endregion Office2010CustomBlendColor

                #region Office2013ColorScheme

				/// <summary>
				/// Returns or sets the <see cref="Infragistics.Win.AppStyling.Office2013ColorScheme"/> used to calculate the styling.
				/// </summary>
				public Office2013ColorScheme Office2013ColorScheme { get { return this.info.Office2013ColorScheme; } set { this.info.Office2013ColorScheme = value; } }

                #endregion Office2013ColorScheme

                #region Office2013CustomBlendColor

				/// <summary>
				/// Returns or sets the custom color that is used in the calculations made for the Office2013 styling when the <see cref="Infragistics.Win.AppStyling.Office2013ColorScheme"/> has a value of Custom.
				/// </summary>
				public Color Office2013CustomBlendColor { get { return this.info.Office2013CustomBlendColor; } set { this.info.Office2013CustomBlendColor = value; } }

				/// <summary>
				/// Gets or sets the flat form theme for styling of Office 2013 elements.
				/// </summary>
				public Office2013Theme Office2013Theme { get { return this.info.Office2013Theme; } set { this.info.Office2013Theme = value; } }

		#endregion Office2013CustomBlendColor

				#region RootRoles
		/// <summary>
		/// Returns the top level roles in the application role hierarchy.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public RoleNodeCollection RootRoles { get { this.VerifyRoleTreeInfo(); return this.registeredInfo.RootRoles; } }
				#endregion RootRoles

				#region SharedObjects
		/// <summary>
		/// Returns the collection of <see cref="SharedObjectInfo"/> objects.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public SharedObjectInfoCollection SharedObjects { get { this.VerifyRoleTreeInfo(); return this.registeredInfo.SharedObjects; } }
				#endregion SharedObjects

				#region StyleSets
		/// <summary>
		/// Returns the collection of Style Set objects associated with this style library.
		/// </summary>
		/// <seealso cref="StyleSets"/>
		public StyleSetSettingsCollection StyleSets
		{
			// Created lazily with the same pattern as Resources and ColorCategories, so Load
			// refreshes it only once it has been touched.
			get 
            {
                if ( null == this.styleSets )
                {
                    this.styleSets = new StyleSetSettingsCollection( this );
                    this.styleSets.Initialize();
                }

                return this.styleSets;
            }
		}
				#endregion StyleSets

                #region Resources

		/// <summary>
		/// Returns a collection of navigatable resources.
		/// </summary>
        public ResourceSettingsCollection Resources
        {
            // The wrapper objects are created from info only on first access.
            get 
            {
                if (null == this.resources)
                {
                    this.resources = new ResourceSettingsCollection(this);
                    this.resources.Initialize();
                }

                return this.resources;
            }
        }
				
				#endregion Resources

			#endregion Public Properties

            #region Internal Properties

				#region Info
		// returns the underlying raw data
        internal StyleLibraryInfo Info { get { return this.info; } }
				#endregion Info

            #endregion Internal Properties

        #endregion Properties

        #region Methods

            #region Public Methods

				#region LastModifiedDate

		/// <summary>
		/// Returns the date and time, in local time, that the document was last modified and saved.
		/// </summary>
        public DateTime LastModifiedDate
        {
            get { return this.info.MetaData.LastModifiedLocal; }
        }
				#endregion LastModifiedDate

				#region PermittedUsage
		/// <summary>
		///	Returns or sets the end user license agreement information.
		/// </summary>
        public String PermittedUsage
        {
            get { return this.info.MetaData.PermittedUsage; }
            set { this.info.MetaData.PermittedUsage = value; }
        }
				#endregion PermittedUsage

				#region Version
		/// <summary>
		/// Returns or sets the user defined version information. The style library designer does not use or validate this information.
		/// </summary>
		public String Version
        {
            get { return this.info.MetaData.Version; }
            set { this.info.MetaData.Version = value; }
        }
				#endregion Version



				#region AddResources

        /// <summary>
        /// Wraps names that already exist in info as ResourceSettings, keeping the input order, so
        /// result i belongs to name i. An empty array gives an empty result.
        /// </summary>
        private ResourceSettings[] AddResources(String[] resourceNames)
        {
            ResourceSettings[] resources = new ResourceSettings[resourceNames.Length];

            for (int i = 0; i < resourceNames.Length; i++)
            {
                String name = resourceNames[i];
                // The name must already be present in info; each caller adds it to info before
                // calling here.
                ResourceInfo info = this.info.GetResource(name);

                // Goes through the Resources property, so the collection is created if no one has
                // read it yet.
                resources[i] = this.Resources.AddResource(name, info);
            }

            return resources;
        }
				
				#endregion AddResources

				#region CanPasteResource
		/// <summary>
		/// Returns true if the <see cref="PasteResource"/> method will paste a <see cref="ResourceSettings"/>.
		/// </summary>
        public Boolean CanPasteResource()
		{
			// Static check, so the answer does not depend on the contents of this library.
			return StyleLibraryInfo.CanPasteResource();
		}
				#endregion CanPasteResource

				#region CopyResource
		/// <summary>
		/// Copies a <see cref="ResourceSettings"/> to the clipboard.
		/// </summary>
		/// <param name="resourceName">The name of the <see cref="ResourceSettings"/> to be copied.</param>
		/// <exception cref="NullReferenceException">
		/// 	<para>
		///		<paramref name="resourceName"/> is null is Nothing.
		///	</para>
		/// </exception>
		/// <exception cref="ArgumentException">
		///		<para>
		///			<paramref name="resourceName"/> is an empty string.
		///		</para>
		/// </exception>
		/// <exception cref="KeyNotFoundException">
		///		<para>
		///			<see cref="StyleLibraryInfo"/> does not contain a <see cref="ResourceInfo"/> with the specified name.
		///		</para>
		/// </exception>
		public ResourceSettings CopyResource(String resourceName)
		{
			// this will throw exceptions if resourceName is null, empty or is not valid
			String pastedName = this.info.CopyResource(resourceName);

			// info.CopyResource returns the name of the newly added copy, which is then given its
			// own settings object.
			ResourceSettings[] resources = this.AddResources(new String[] { pastedName });

			// Exactly one name goes in, so index 0 is always present.
			return resources[0];
		}
				#endregion CopyResource

                #region GetTargetStyleSet
        /// <summary>
        /// Returns the <see cref="StyleSetSettings"/> that will be used when a specific component is created.
        /// </summary>
        /// <param name="componentRoleName">Name of the component role.</param>
        /// <returns><see cref="StyleSetSettings"/> that will be used when a specific component is created.</returns>
        /// <remarks>This method determines if there are any <see cref="StyleSetSettings"/> that apply to the specified component role and if so, which component style to use based on the priority for the StyleSet.</remarks>
        public StyleSetSettings GetTargetStyleSet(String componentRoleName)
        {
            // The key comes from the raw data; a null key means no style set targets the role, and
            // the method then returns null without touching the indexer.
            String targetStyleSetKey = this.Info.GetTargetStyleSet(componentRoleName);
            if (targetStyleSetKey != null)
                return this.StyleSets[targetStyleSetKey];

            return null;
        }
                #endregion GetTargetStyleSet



                #region ImportResources
		/// <summary>
		/// Imports a <see cref="ResourceSettings"/> from a stream.
		/// </summary>
		/// <param name="fileName">The name of the file</param>
        /// <param name="validate">Indicates if the stream will be validated.</param>
		/// <exception cref="SerializationException">
		///		<para>
		///			<paramref name="stream"/> is not a visual style document.
		///		</para>
		/// </exception>
		/// <exception cref="SerializationException">
		///		<para>
		///			<paramref name="stream"/> is an unsupported version.
		///		</para>
		/// </exception>
		public ResourceSettings[] ImportResources(String fileName, Boolean validate)
		{
            // The file is closed when the import finishes, including when the stream overload
            // throws.
            using (Stream stream = File.OpenRead(fileName))
			{
                return this.ImportResources(stream, validate);
            }
        }



		/// <summary>
		/// Imports a <see cref="ResourceSettings"/> from a stream.
		/// </summary>
		/// <param name="stream">The stream to read the <see cref="StyleLibraryInfo"/> from.</param>
        /// <param name="validate">Indicates if the stream will be validated.</param>
		/// <exception cref="ArgumentNullException">
		///		<para>
		///			<paramref name="stream"/> is null.
		///		</para>
		/// </exception>
		/// <exception cref="ArgumentException">
		///		<para>
		///			<paramref name="stream"/> does not support read.
		///		</para>
		/// </exception>
		/// <exception cref="ObjectDisposedException">
		///		<para>
		///			<paramref name="stream"/> has been disposed.
		///		</para>
		/// </exception>
		/// <exception cref="SerializationException">
		///		<para>
		///			<paramref name="stream"/> is not a visual style document.
		///		</para>
		/// </exception>
		/// <exception cref="SerializationException">
		///		<para>
		///			<paramref name="stream"/> is an unsupported version.
		///		</para>
		/// </exception>
		public ResourceSettings[] ImportResources(System.IO.Stream stream, Boolean validate)
        {
            // ValidateAndStore when validation is requested, otherwise no validation, matching
            // Load.
            StyleLoadOption loadOption = validate ? StyleLoadOption.ValidateAndStore : StyleLoadOption.None;

            // The library may rename imported resources to avoid clashes, so the new names are
            // used and not the source names.
            String[] newNames = this.info.ImportResources(stream, loadOption);
            ResourceSettings[] newSettings = this.AddResources(newNames);

            return newSettings;
        }
                #endregion ImportResources

				#region ImportResources
		/// <summary>
		/// Imports a <see cref="ResourceSettings"/> into the library.
		/// </summary>
		/// <param name="resources">A collection of resources to import.</param>
		public ResourceSettings[] ImportResources(ResourceSettings[] resources)
		{
			// Checked here because the loop below would fail on a null array before the raw layer
			// is reached.
			if (resources == null)
				throw new ArgumentNullException("resources");

			// infos and names are parallel arrays with the same index for each resource.
			ResourceInfo[] infos = new ResourceInfo[resources.Length];
			String[] names = new String[resources.Length];
			for (Int32 i = 0; i < resources.Length; i++)
			{
				// The wrappers come from another library; only their raw info and name are passed
				// on.
				infos[i] = resources[i].Info;
				names[i] = resources[i].Name;
			}

			// The returned names can differ from the input names when they collide with existing
			// resources.
			String[] newNames = this.info.ImportResources(infos, names);
			ResourceSettings[] newSettings = this.AddResources(newNames);
			return newSettings;
		}
				#endregion ImportResources

				#region Load
		/// <summary>
		/// Loads from a stream.
		/// </summary>
		/// <param name="fileName">The name of the file to load from.</param>
		/// <exception cref="ArgumentException">
		///		<para>
		///			<paramref name="fileName"/> is a zero length string.
		///		</para>
		/// </exception>
		/// <exception cref="SecurityException">
		///		<para>
		///			The caller does not have the required permission.
		///		</para>
		/// </exception>
		/// <exception cref="UnauthorizedAccessException">
		///		<para>
		///			<paramref name="fileName"/> specified a file that is read-only.
		///		-or-
		///			This operation is not supported on the current platform.
		///		
		///			<paramref name="fileName"/> specified a directory.
		///		-or-
		///			The caller does not have the required permission.
		///		</para>
		/// </exception>
		/// <exception cref="DirectoryNotFoundException">
		///		<para>
		///			The specified path is invalid, such as being on an unmapped drive.
		///		</para>
		/// </exception>
		/// <exception cref="FileNotFoundException">
		///		<para>
		///			The file cannot be found, such as when <b>mode</b> is <b>FileMode.Truncate</b> or <b>FileMode.Open</b>, and the file specified by <paramref name="fileName"/> does not exist.
		///			<br/>The file must already exist in these modes.
		///		</para>
		/// </exception>
		/// <exception cref="IOException">
		///		<para>
		///			An I/O error, such as specifying <b>FileMode.CreateNew</b> when the file specified by <paramref name="fileName"/> already exists, occurred.
		///			<br/>-or-The stream has been closed.
		///		</para>
		/// </exception>
		/// <exception cref="ArgumentNullException">
		///		<para>
		///			This exception is thrown if <paramref name="fileName"/> is null.
		///		</para>
		///	</exception>
        public void Load(String fileName)
        {
            // Loads without validation.
            Load(fileName, false);
        }


        /// <summary>
        /// Loads from a stream.
        /// </summary>
        /// <param name="fileName">The name of the file to load from.</param>
        /// <param name="validate">Indicates if the <see cref="StyleLibraryInfo"/> will be validated.</param>
		/// <exception cref="ArgumentException">
		///		<para>
		///			<paramref name="fileName"/> is a zero length string.
		///		</para>
		/// </exception>
		/// <exception cref="SecurityException">
		///		<para>
		///			The caller does not have the required permission.
		///		</para>
		/// </exception>
		/// <exception cref="UnauthorizedAccessException">
		///		<para>
		///			<paramref name="fileName"/> specified a file that is read-only.
		///		-or-
		///			This operation is not supported on the current platform.
		///		
		///			<paramref name="fileName"/> specified a directory.
		///		-or-
		///			The caller does not have the required permission.
		///		</para>
		/// </exception>
		/// <exception cref="DirectoryNotFoundException">
		///		<para>
		///			The specified path is invalid, such as being on an unmapped drive.
		///		</para>
		/// </exception>
		/// <exception cref="FileNotFoundException">
		///		<para>
		///			The file cannot be found, such as when <b>mode</b> is <b>FileMode.Truncate</b> or <b>FileMode.Open</b>, and the file specified by <paramref name="fileName"/> does not exist.
		///			<br/>The file must already exist in these modes.
		///		</para>
		/// </exception>
		/// <exception cref="IOException">
		///		<para>
		///			An I/O error, such as specifying <b>FileMode.CreateNew</b> when the file specified by <paramref name="fileName"/> already exists, occurred.
		///			<br/>-or-The stream has been closed.
		///		</para>
		/// </exception>
		/// <exception cref="ArgumentNullException">
		///		<para>
		///			This exception is thrown if <paramref name="fileName"/> is null.
		///		</para>
        /// </exception>
        public void Load(String fileName, Boolean validate)
        {
            // Opened read-only and released after the load, whether it succeeds or fails.
            using (Stream stream = File.OpenRead(fileName))
            {
                Load(stream, validate);
            }
        }



        /// <summary>
        /// Loads from a stream.
        /// </summary>
        /// <param name="stream">The stream to read the <see cref="StyleLibraryInfo"/> from.</param>
		/// <exception cref="ArgumentNullException">
		///		<para>
		///			<paramref name="stream"/> is null.
		///		</para>
		/// </exception>
		/// <exception cref="ArgumentException">
		///		<para>
		///			<paramref name="stream"/> does not support read.
		///		</para>
		/// </exception>
		/// <exception cref="ObjectDisposedException">
		///		<para>
		///			<paramref name="stream"/> has been disposed.
		///		</para>
		/// </exception>
        public void Load(Stream stream)
        {
            // Loads without validation.
            Load(stream, false);
        }



        /// <summary>
        /// Loads from a stream.
        /// </summary>
        /// <param name="stream">The stream to read the <see cref="StyleLibraryInfo"/> from.</param>
        /// <param name="validate">Indicates if the <see cref="StyleLibraryInfo"/> will be validated.</param>
		/// <exception cref="ArgumentNullException">
		///		<para>
		///			<paramref name="stream"/> is null.
		///		</para>
		/// </exception>
		/// <exception cref="ArgumentException">
		///		<para>
		///			<paramref name="stream"/> does not support read.
		///		</para>
		/// </exception>
		/// <exception cref="ObjectDisposedException">
		///		<para>
		///			<paramref name="stream"/> has been disposed.
		///		</para>
		/// </exception>
		public void Load(System.IO.Stream stream, Boolean validate)
        {
            // The document is fully parsed into a new StyleLibraryInfo before anything changes, so
            // a parse error leaves the current data as it was.
            StyleLoadOption loadOption = validate ? StyleLoadOption.ValidateAndStore : StyleLoadOption.None;
			// The stream is read from its current position; the caller keeps ownership of it.
			StyleLibraryInfo info = new StyleLibraryInfo(stream, loadOption);

			// The swap happens only after parsing has succeeded.
			this.Load(info);
        }

        /// <summary>
        /// Swaps in new raw data, refreshes every collection already created, and only then
        /// disposes the old data, so wrappers never read disposed state while they rebuild.
        /// </summary>
        private void Load(StyleLibraryInfo newInfo)
        {
            // The old data is kept so it can be disposed after the collections have moved over to
            // the new data.
            StyleLibraryInfo oldInfo = this.info;
            // Must be assigned before the collections refresh, because Initialize reads from
            // this.info.
            this.info = newInfo;

            // we need to refresh our state information
            // if the object has been initialized

            // styleset collection initialized
            if ( this.styleSets != null )
                this.styleSets.Initialize();

            // resource collection initialized
            if ( this.resources != null )
                this.resources.Initialize();

            // color category collection initialized
            if ( this.colorCategories != null )
                this.colorCategories.Initialize();

            // Disposed last, once nothing refers to it any more.
            if ( oldInfo != null )
                oldInfo.Dispose();
        }
				#endregion Load

                #region LoadFromStyleManager
        /// <summary>
        /// Loads from the <see cref="StyleManager"/>
        /// </summary>
        /// <remarks>This method loads the style library manager from the <see cref="StyleManager.BaseStyleLibrary"/>.</remarks>
        /// <exception cref="IOException">
        ///		<para>
        ///         <see cref="StyleManager.IsInitialized"/> is false.
        ///		</para>
        /// </exception>
        public void LoadFromStyleManager()
        {
            // A null name selects the style manager's base style library.
            this.LoadFromStyleManager( null );
        }
        /// <summary>
        /// Loads from the <see cref="StyleManager"/>
        /// </summary>
        /// <param name="styleLibraryName">The name of the <see cref="StyleLibraryInfo"/> to clone into this instance. If no value is specified then the <see cref="StyleManager.BaseStyleLibrary"/> will be used.</param>
        /// <remarks>This method loads the style library manager from the <see cref="StyleManager.BaseStyleLibrary"/>.</remarks>
        /// <exception cref="IOException">
        ///		<para>
        ///         <see cref="StyleManager.IsInitialized"/> is false.
        ///		</para>
        /// </exception>
        public void LoadFromStyleManager( String styleLibraryName )
        {
            // Works on a clone, so edits here do not affect the running application until
            // UpdateStyleManager is called.
            StyleLibraryInfo newInfo = StyleManager.CloneGlobalStyleLibraryInfo( styleLibraryName );

            // Same swap as a file load, so existing collections stay valid.
            this.Load(newInfo);
        }
                #endregion LoadFromStyleManager

                #region OnResourceRenaming

        /// <summary>
        /// Renames in the raw data first, so a name the raw layer rejects leaves the wrapper
        /// unchanged; the state resources are refreshed afterwards so their references follow the
        /// new name.
        /// </summary>
        internal void OnResourceRenaming(ResourceSettings resource, String newName)
        {
            // Uses the old name, which must still be on the wrapper at this point.
            this.info.RenameResource(resource.Name, newName);
            resource.SetName(newName);
            this.RefreshStateResources();
        }
                #endregion OnResourceRenaming

				#region OnResourceRemoving
        /// <summary>
        /// Removes from the raw data, then refreshes the state resource lists so none of them still
        /// lists the removed resource.
        /// </summary>
        internal void OnResourceRemoving(ResourceSettings resource)
		{
			this.Info.RemoveResource(resource.Name);

            this.RefreshStateResources();
		}
				#endregion OnResourceRemoving

				#region PasteResource
		/// <summary>
		/// Pastes a <see cref="ResourceSettings"/>.
		/// </summary>
		/// <returns>Returns the <see cref="ResourceSettings"/> that was created during the paste operation.</returns>
		public ResourceSettings PasteResource()
		{
			String pastedName;
			// Returns null when the clipboard holds no resource; pastedName is used only when a
			// resource was returned.
			ResourceInfo resourceInfo = this.info.PasteResource(out pastedName);

			ResourceSettings settings;
			// No settings object is created when nothing was pasted, so callers must handle a null
			// result.
			if (resourceInfo != null)
				settings = this.Resources.AddResource(pastedName, resourceInfo);
			else
				settings = null;

			return settings;
		}

				#endregion PasteResource

                #region RefreshColorCategories

        /// <summary>
        /// Updates the <see cref="StyleSettings"/> to ensure that their <see cref="ColorCategory"/> objects are up to date with the ones in this library
        /// </summary>
        internal void RefreshColorCategories( )
        {
            // propagate the color category to the resource state
            if ( this.resources != null )
            {
                // Resources are refreshed only if the collection already exists, because creating
                // it here would build wrappers no one asked for.
                for ( int i = 0; i < this.resources.Count; i++ )
                    this.resources[i].InitializeColorCategory( );
            }

            // cycle the style sets
            for ( int s = 0; s < this.StyleSets.Count; s++ )
            {
                // The StyleSets getter in the loop condition creates the field, so the field can
                // be read directly here.
                StyleSetSettings styleSet = this.styleSets[s];

                // cycle the current styles
                for ( int r = 0; r < styleSet.RoleStyles.Count; r++ )
                {
                    StyleSettings roleStyle = styleSet.RoleStyles[r];

                    // cycle the states
                    for ( int st = 0; st < roleStyle.States.Count; st++ )
                        roleStyle.States[st].InitializeColorCategory( );

                }

                // component styles
                for (int r = 0; r < styleSet.ComponentStyles.Count; r++)
                {
                    // Component styles have no per-state list, so each one is refreshed directly.
                    ComponentStyleSettings roleStyle = styleSet.ComponentStyles[r];

                    roleStyle.InitializeColorCategory();
                }

                // shared props
                for (int r = 0; r < styleSet.SharedObjects.Count; r++)
                {
                    styleSet.SharedObjects[r].InitializeColorCategory();
                }
            }
        }
                #endregion RefreshColorCategories

                #region RefreshStateResources
        /// <summary>
        /// Rebuilds the resource list of every role style state. It must run after any rename or
        /// removal, or states keep outdated resource names.
        /// </summary>
        private void RefreshStateResources()
        {
            // cycle the style sets
            for (int s = 0; s < this.StyleSets.Count; s++)
            {
                // The loop condition used the StyleSets getter, which makes sure the field is set.
                StyleSetSettings styleSet = this.styleSets[s];

                // cycle the current styles
                for (int r = 0; r < styleSet.RoleStyles.Count; r++)
                {
                    StyleSettings roleStyle = styleSet.RoleStyles[r];

                    // cycle the states
                    for (int st = 0; st < roleStyle.States.Count; st++)
                    {
                        // Only role style states carry resource lists here; component styles and
                        // shared objects are left alone.
                        roleStyle.States[st].Resources.Initialize();
                    }
                }
            }
        }
                #endregion RefreshStateResources

                #region Save

		/// <summary>
		/// Saves the <see cref="StyleLibraryCategories.All"/> features to a file.
		/// </summary>
		/// <param name="fileName">The name of the file.</param>
        /// <exception cref="ArgumentException">
        ///		<para>
        ///			<paramref name="fileName"/> is a zero length string.
        ///		</para>
        /// </exception>
        /// <exception cref="SecurityException">
        ///		<para>
        ///			The caller does not have the required permission. 
        ///		
        ///     -or- <br />
        /// 
        ///			<paramref name="fileName"/> specified a file that is read-only.
        ///		
        ///     -or- <br />
        /// 
        ///			This operation is not supported on the current platform.
        ///		
        ///     -or- <br />
        /// 
        ///			<paramref name="fileName"/> specified a directory.
        ///		
        ///     -or- <br />
        /// 
        ///			The caller does not have the required permission.
        ///		</para>
        /// </exception>
        /// <exception cref="UnauthorizedAccessException">
        ///		<para>
        ///			The access requested is not permitted by the operating system for the specified path, such as when <b>access</b> is <b>FileAccess.Write</b> or <b>FileAccess.ReadWrite</b> and the file or directory is set for read-only access.
        ///		</para>
        /// </exception>
        /// <exception cref="DirectoryNotFoundException">
        ///		<para>
        ///			The specified path is invalid, such as being on an unmapped drive.
        ///		</para>
        /// </exception>
        /// <exception cref="FileNotFoundException">
        ///		<para>
        ///			The file cannot be found, such as when <b>mode</b> is <b>FileMode.Truncate</b> or <b>FileMode.Open</b>, and the file specified by <paramref name="fileName"/> does not exist.
        ///			<br/>The file must already exist in these modes.
        ///		</para>
        /// </exception>
        /// <exception cref="IOException">
        ///		<para>
        ///			An I/O error, such as specifying <b>FileMode.CreateNew</b> when the file specified by <paramref name="fileName"/> already exists, occurred.
        ///			<br/>-or-The stream has been closed.
        ///		</para>
        /// </exception>
        /// <exception cref="ArgumentNullException">
        ///		<para>
        ///			This exception is thrown if <paramref name="fileName"/> is null.
        ///		</para>
        ///	</exception>
		public void Save(String fileName)
		{
            // Saves every category and updates the modified date.
            this.Save(fileName, StyleLibraryCategories.All);
		}

		/// <summary>
		/// Saves the specified <see cref="StyleLibraryCategories"/> features to a file.
		/// </summary>
		/// <param name="fileName">The name of the file.</param>
		/// <param name="categories">The <see cref="StyleLibraryCategories"/> to be saved.</param>
        /// <exception cref="ArgumentException">
        ///		<para>
        ///			<paramref name="fileName"/> is a zero length string.
        ///		</para>
        /// </exception>
        /// <exception cref="SecurityException">
        ///		<para>
        ///			The caller does not have the required permission. 
        ///		
        ///     -or- <br />
        /// 
        ///			<paramref name="fileName"/> specified a file that is read-only.
        ///		
        ///     -or- <br />
        /// 
        ///			This operation is not supported on the current platform.
        ///		
        ///     -or- <br />
        /// 
        ///			<paramref name="fileName"/> specified a directory.
        ///		
        ///     -or- <br />
        /// 
        ///			The caller does not have the required permission.
        ///		</para>
        /// </exception>
        /// <exception cref="UnauthorizedAccessException">
        ///		<para>
        ///			The access requested is not permitted by the operating system for the specified path, such as when <b>access</b> is <b>FileAccess.Write</b> or <b>FileAccess.ReadWrite</b> and the file or directory is set for read-only access.
        ///		</para>
        /// </exception>
        /// <exception cref="DirectoryNotFoundException">
        ///		<para>
        ///			The specified path is invalid, such as being on an unmapped drive.
        ///		</para>
        /// </exception>
        /// <exception cref="FileNotFoundException">
        ///		<para>
        ///			The file cannot be found, such as when <b>mode</b> is <b>FileMode.Truncate</b> or <b>FileMode.Open</b>, and the file specified by <paramref name="fileName"/> does not exist.
        ///			<br/>The file must already exist in these modes.
        ///		</para>
        /// </exception>
        /// <exception cref="IOException">
        ///		<para>
        ///			An I/O error, such as specifying <b>FileMode.CreateNew</b> when the file specified by <paramref name="fileName"/> already exists, occurred.
        ///			<br/>-or-The stream has been closed.
        ///		</para>
        /// </exception>
        /// <exception cref="ArgumentNullException">
        ///		<para>
        ///			This exception is thrown if <paramref name="fileName"/> is null.
        ///		</para>
        ///	</exception>
        public void Save(String fileName, StyleLibraryCategories categories)
        {
            // Updates the last modified date.
            this.Save(fileName, categories, true);
        }

        /// <summary>
        /// Saves the specified <see cref="StyleLibraryCategories"/> features to a file.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        /// <param name="categories">The <see cref="StyleLibraryCategories"/> to be saved.</param>
        /// <param name="updateLastModifiedDate">Indicates if the <see cref="StyleLibraryMetaData.LastModifiedLocal"/> needs to be updated.</param>
        /// <exception cref="ArgumentException">
        ///		<para>
        ///			<paramref name="fileName"/> is a zero length string.
        ///		</para>
        /// </exception>
        /// <exception cref="SecurityException">
        ///		<para>
        ///			The caller does not have the required permission. 
        ///		
        ///     -or- <br />
        /// 
        ///			<paramref name="fileName"/> specified a file that is read-only.
        ///		
        ///     -or- <br />
        /// 
        ///			This operation is not supported on the current platform.
        ///		
        ///     -or- <br />
        /// 
        ///			<paramref name="fileName"/> specified a directory.
        ///		
        ///     -or- <br />
        /// 
        ///			The caller does not have the required permission.
        ///		</para>
        /// </exception>
        /// <exception cref="UnauthorizedAccessException">
        ///		<para>
        ///			The access requested is not permitted by the operating system for the specified path, such as when <b>access</b> is <b>FileAccess.Write</b> or <b>FileAccess.ReadWrite</b> and the file or directory is set for read-only access.
        ///		</para>
        /// </exception>
        /// <exception cref="DirectoryNotFoundException">
        ///		<para>
        ///			The specified path is invalid, such as being on an unmapped drive.
        ///		</para>
        /// </exception>
        /// <exception cref="FileNotFoundException">
        ///		<para>
        ///			The file cannot be found, such as when <b>mode</b> is <b>FileMode.Truncate</b> or <b>FileMode.Open</b>, and the file specified by <paramref name="fileName"/> does not exist.
        ///			<br/>The file must already exist in these modes.
        ///		</para>
        /// </exception>
        /// <exception cref="IOException">
        ///		<para>
        ///			An I/O error, such as specifying <b>FileMode.CreateNew</b> when the file specified by <paramref name="fileName"/> already exists, occurred.
        ///			<br/>-or-The stream has been closed.
        ///		</para>
        /// </exception>
        /// <exception cref="ArgumentNullException">
        ///		<para>
        ///			This exception is thrown if <paramref name="fileName"/> is null.
        ///		</para>
        ///	</exception>
        public void Save(String fileName, StyleLibraryCategories categories, Boolean updateLastModifiedDate)
        {
            // FileMode.Create truncates an existing file. FileShare.Read lets others read it while
            // it is being written.
            using (Stream stream = File.Open(fileName, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                this.Save(stream, categories, updateLastModifiedDate);
            }
        }



		/// <summary>
		/// Saves the <see cref="StyleLibraryCategories.All"/> features to a stream.
		/// </summary>
		/// <param name="stream">The stream to save to.</param>
		/// <exception cref="ArgumentNullException">
		///		<para>
		///			<paramref name="stream"/> is null.
		///		</para>
		/// </exception>
		/// <exception cref="ArgumentException">
		///		<para>
		///			<paramref name="stream"/> does not support write.
		///		</para>
		/// </exception>
		/// <exception cref="ObjectDisposedException">
		///		<para>
		///			<paramref name="stream"/> has been disposed.
		///		</para>
		///	</exception>
		public void Save(System.IO.Stream stream)
		{
            // Saves every category and updates the modified date.
            this.Save(stream, StyleLibraryCategories.All);
		}



		/// <summary>
		/// Saves the specified <see cref="StyleLibraryCategories"/> features to a stream.
		/// </summary>
		/// <param name="stream">The stream to save to.</param>
		/// <param name="categories">The <see cref="StyleLibraryCategories"/> to be saved.</param>
		/// <exception cref="ArgumentNullException">
		///		<para>
		///			<paramref name="stream"/> is null.
		///		</para>
		/// </exception>
		/// <exception cref="ArgumentException">
		///		<para>
		///			<paramref name="stream"/> does not support write.
		///		</para>
		/// </exception>
		/// <exception cref="ObjectDisposedException">
		///		<para>
		///			<paramref name="stream"/> has been disposed.
		///		</para>
		///	</exception>
		public void Save(System.IO.Stream stream, StyleLibraryCategories categories)
        {
            // Updates the last modified date.
            this.Save(stream, categories, true);
		}

        /// <summary>
        /// Saves the specified <see cref="StyleLibraryCategories"/> features to a stream.
        /// </summary>
        /// <param name="stream">The stream to save to.</param>
        /// <param name="categories">The <see cref="StyleLibraryCategories"/> to be saved.</param>
        /// <param name="updateLastModifiedDate">Indicates if the <see cref="StyleLibraryMetaData.LastModifiedLocal"/> needs to be updated.</param>
        /// <exception cref="ArgumentNullException">
        ///		<para>
        ///			<paramref name="stream"/> is null.
        ///		</para>
        /// </exception>
        /// <exception cref="ArgumentException">
        ///		<para>
        ///			<paramref name="stream"/> does not support write.
        ///		</para>
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        ///		<para>
        ///			<paramref name="stream"/> has been disposed.
        ///		</para>
        ///	</exception>
        public void Save(System.IO.Stream stream, StyleLibraryCategories categories, Boolean updateLastModifiedDate)
        {
            // flush any changes
            this.StyleSets.Flush();
            // Pending edits in the wrappers must be written into info before info is serialized,
            // or the file would miss them.
            this.Resources.Flush();

            // The stream is written from its current position and is not closed.
            this.info.Save(stream, false, categories, updateLastModifiedDate);
        }
                #endregion Save

				#region UpdateStyleManager
		/// <summary>
		/// Sets or updates the <see cref="StyleManager.BaseStyleLibrary"/> when the <see cref="StyleManager.IsInitialized"/> property is true.
		/// </summary>
		public void UpdateStyleManager()
        {
            // A null name targets the base style library.
            this.UpdateStyleManager(null);
		}

        /// <summary>
        /// Sets or updates the <see cref="StyleManager.BaseStyleLibrary"/> when the <see cref="StyleManager.IsInitialized"/> property is true.
        /// </summary>
        /// <param name="styleLibraryName">The name of the style library instance to update.</param>
        public void UpdateStyleManager(String styleLibraryName)
        {
            // Goes through a full save and reload instead of sharing objects, so the running
            // manager gets its own copy.
            using (MemoryStream stream = new MemoryStream())
            {
                // false keeps the last modified date unchanged, since pushing to the manager is
                // not a save.
                this.Save(stream, StyleLibraryCategories.All, false);

                // rewind the stream so it's ready to read
                stream.Position = 0;

                // Reads the stream from the start.
                StyleManager.Load(stream, false, styleLibraryName);
            }
		}
				#endregion UpdateStyleManager

            #endregion Public Methods

            #region Private Methods

				#region VerifyRoleTreeInfo
		/// <summary>
		/// Rebuilds the cached role tree when it is missing or when the style manager has loaded a
		/// different assembly version.
		/// </summary>
		private void VerifyRoleTreeInfo()
		{
			// Compared on every access so new registrations are picked up.
			if (this.registeredInfo == null ||
				this.loadedAssemblyVersion != StyleManager.LoadedAssemblyVersion )			
			{
				this.registeredInfo = StyleUtilities.CreateRegisteredStyleInfo();
				this.loadedAssemblyVersion = StyleManager.LoadedAssemblyVersion;
			}
		}
				#endregion VerifyRoleTreeInfo

            #endregion Private Methods
		#endregion Methods
	}

	#endregion ApplicationStyleLibrary Class
}
