using System;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Win.AppStyling
{
    /// <summary>
    /// Class the provides serializable access to a style resource
    /// </summary>
    internal class StyleResource : Infragistics.Shared.DisposableObject
    {
        string resourceName;
        string libraryName;

        /// <summary>
        /// Gets or sets the name of resource to be used.
        /// </summary>
        public string ResourceName
        {
            get { return this.resourceName; }
            set
            {
                // The cache is cleared only when the name really changes, so assigning the same
                // value keeps the cached lookup.
                if ( value != this.resourceName )
                {
                    this.resourceName = value;
                    this.ClearCache();
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the library containing the resource to be used
        /// </summary>
        public string LibraryName
        {
            get { return this.libraryName; }
            set
            {
                // A null library name is stored as an empty string. An empty name means no library
                // is looked up.
                if ( null == value )
                    value = String.Empty;

                if ( value != this.libraryName )
                {
                    this.libraryName = value;
                    this.ClearCache();
                }
            }
        }

        /// <summary>
        /// Clones this object
        /// </summary>
        /// <returns>A cloned object</returns>
        public StyleResource Clone()
        {
            // Only the two names are copied. The clone resolves its library and resource on its
            // own first use.
            StyleResource clone = new StyleResource();
            clone.resourceName = this.resourceName;
            clone.libraryName = this.libraryName;
            return clone;
        }

        StyleManager.StyleSetLibrary library;
        int libraryVersion;
        AppearanceInfo info;
        readonly object SyncObject = new object();

        /// <summary>
        /// After the cache is cleared, the next access does a fresh lookup by name.
        /// </summary>
        private void ClearCache()
        {
            this.library = null;
            this.info = null;
        }

        /// <summary>
        /// Creates the font for the Appearance applying the current styling resource.
        /// </summary>
        /// <param name="baseFont">The base font to be used for setting unresolved values</param>
        /// <param name="scalingFactor">The scaling factor to be applied</param>
        /// <param name="appearance">The appearance to be used in resolving the unactualized values if any</param>
        internal Font CreateFont(Font baseFont, float scalingFactor, Appearance appearance)
        {
            this.VerifyCache();

            FontData fontData = null;

            // The resource's font settings are used only when it defines at least one font flag.
            // Otherwise the appearance's own font data is used, and only if it has non-default
            // font settings.
            if (null != this.info && (this.info.AppearanceFlags & AppearancePropFlags.FontData) != 0)
            {
                fontData = this.CreateFontData(appearance);
            }
            else
            {
                if (null != appearance && (appearance.NonDefaultSettings & AppearancePropFlags.FontData) != 0)
                    fontData = appearance.FontData;
            }

            if (null == fontData)
                return null;

            return fontData.CreateFont(baseFont, scalingFactor);
        }

        private FontData CreateFontData(AppearanceBase appearance)
        {
            // copy the original so we can merge the appearance since we do not want to update the original
            // text styling
            FontData fd = new FontData();
            // Every font property is read from the resource, so the appearance's settings merged
            // below take precedence over the resource.
            fd.Bold = (DefaultableBoolean)this.info.GetProperty(AppearancePropFlags.FontBold, true);
            fd.Italic = (DefaultableBoolean)this.info.GetProperty(AppearancePropFlags.FontItalic, true);
            fd.Name = (string)this.info.GetProperty(AppearancePropFlags.FontName, true);
            fd.SizeInPoints = (float)this.info.GetProperty(AppearancePropFlags.FontSize, true);
            fd.Strikeout = (DefaultableBoolean)this.info.GetProperty(AppearancePropFlags.FontStrikeout, true);
            fd.Underline = (DefaultableBoolean)this.info.GetProperty(AppearancePropFlags.FontUnderline, true);

            if (null != appearance && (appearance.NonDefaultSettings & AppearancePropFlags.FontData) != 0)
                fd.Merge(appearance.FontData);

            return fd;
        }

        /// <summary>
        /// Returns a style property value
        /// </summary>
        /// <param name="property">Style property id</param>
        /// <param name="value">Base value if property doesn't exist</param>
        /// <returns>Returns the requested property value</returns>
        internal object GetPropertyValue(AppearancePropFlags property, object value)
        {
            this.VerifyCache();

            // The base value is returned when there is no resolved resource or the resource does
            // not define the property; otherwise the resource's value is returned.
            if (null == this.info || 0 == (this.info.AppearanceFlags & property))
                return value;

            return this.info.GetProperty(property, true);
        }

        /// <summary>
        /// Indicates whether any of the specified style properties have been set
        /// </summary>
        /// <param name="propertiesToCheck">One or more AppearancePropFlag constant</param>
        /// <returns>Returns true if one or more of Appearances are contained in this appearance</returns>
        public bool HavePropertiesBeenSet(AppearancePropFlags propertiesToCheck)
        {
            this.VerifyCache();

            if (null == this.info)
                return false;

            return (0 != (this.info.AppearanceFlags & propertiesToCheck));
        }

        /// <summary>
        /// Merges the settings of the style resource into the specified appearance
        /// </summary>
        /// <param name="appearance">Destination appearance</param>
        /// <param name="requestedProps">Properties that have already been set and those that are still needed</param>
        public void MergeAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The merge methods always reload the library and resource through the locked path
            // instead of checking the version first, so each merge costs a library lookup.
            this.VerifyCacheImpl();

            if (null != this.info)
                this.info.MergeData(ref appearance, ref requestedProps);
        }

        public void MergeAppearanceExclude(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, ref AppearancePropFlags excludedProps)
        {
            this.VerifyCacheImpl();

            if (null != this.info)
                this.info.MergeDataExclude(ref appearance, ref requestedProps, ref excludedProps);
        }

        public void MergeAppearanceInclude(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, ref AppearancePropFlags includedProps)
        {
            this.VerifyCacheImpl();

            if (null != this.info)
                this.info.MergeDataInclude(ref appearance, ref requestedProps, ref includedProps);
        }

        /// <summary>
        /// Indicates the object has data to serialize.
        /// </summary>
        public bool ShouldSerialize()
        {
            // Data is serialized when either name is non-empty, so a resource that names only a
            // library is still written.
            return this.ShouldSerializeLibraryName() ||
                this.ShouldSerializeResourceName();
        }

        internal bool ShouldSerializeResourceName()
        {
            return null != this.resourceName && this.resourceName.Length > 0;
        }
        internal bool ShouldSerializeLibraryName()
        {
            return null != this.libraryName && this.libraryName.Length > 0;
        }

        private void VerifyCache()
        {
            if (null != this.libraryName && this.libraryName.Length > 0)
            {
                // The cache is rebuilt when nothing is cached yet or when the library reports a
                // different style version, so edits to a library reach this resource on the next
                // read. With an empty library name nothing is looked up and any cached info is
                // left as it is.
                if (null == this.library || this.libraryVersion != this.library.StyleVersion)
                    this.VerifyCacheImpl();
            }
        }

        private void VerifyCacheImpl()
        {
            // Library, version and info are assigned together while the lock is held, so callers
            // that go through this method under the same lock see the three fields from one
            // lookup.
            System.Threading.Monitor.Enter(this.SyncObject);
            try
            {
                this.library = Infragistics.Win.AppStyling.StyleManager.GetLibrary(this.libraryName);
                this.libraryVersion = null != this.library ? this.library.StyleVersion : 0;
                // The info is null when the library, its library info or the named resource cannot
                // be found; every caller treats null as "no styling" and falls back.
                this.info = null != this.library && null != this.library.LibraryInfo ? this.library.LibraryInfo.GetResource(this.resourceName) : null;
            }
            finally
            {
                System.Threading.Monitor.Exit(this.SyncObject);
            }
        }

        /// <summary>
        /// Called to clean up resources.
        /// </summary>
        protected override void OnDispose()
        {
            // Disposing drops the cached library and resource references.
            this.ClearCache();
        }
    }	
}
