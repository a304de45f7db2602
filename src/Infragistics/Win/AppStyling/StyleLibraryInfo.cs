/*
 * Holds one style library in memory: named style sets, named resources, color category names, a
 * map from component role names to the style set that targets them, a default style set name, and
 * the Office 2007/2010/2013 color-scheme settings. Import fills it from a "styleLibrary" XML
 * stream, and Save writes it back in the same element layout. Renaming or removing a resource,
 * color category or style set is pushed out to every style set (and to resources for color
 * categories), so names that point at other entries stay consistent. Resources copied in from
 * another library, from the clipboard or from a stream get a free name from GetClipboardName.
 * StoreValue interns parsed values in a table that all loaded entries share.
 */
namespace Infragistics.Win.AppStyling
{
    using Infragistics;
    using Infragistics.Shared;
    using Infragistics.Win;
    using Microsoft.CSharp;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Resources;
    using System.Runtime.Versioning;
    using System.Windows.Forms;
    using System.Xml;

    internal class StyleLibraryInfo : IDisposable
    {
        #region Constants
        /// <summary>
        /// Reserved color category names. GetColorCategoryNameException rejects them as new names,
        /// and Import silently skips them.
        /// </summary>
        internal const string ColorCategoryNone = "{None}";
        internal const string ColorCategoryDefault = "{Default}" ;
        #endregion Constants

        #region Member Variables
        /// <summary>
        /// Style sets in the order they were added or loaded, which gives their index and the order
        /// Save writes them in. It is kept in step with styleSetsTable, which looks them up by
        /// name.
        /// </summary>
        private List<StyleSetInfo> styleSets;
        /// <summary>
        /// Key is the style set name. It is re-keyed by ValidateNameChange and trimmed by
        /// RemoveStyleSet.
        /// </summary>
        private StyleUtilities.StyleHashtable<string, StyleSetInfo> styleSetsTable;
        /// <summary>
        /// Interning table used by StoreValue. Each key maps to itself, so the first stored
        /// instance of a value is handed back for later equal values.
        /// </summary>
        private StyleUtilities.StyleHashtable<object, object> objectValueTable;
        private StyleUtilities.StyleHashtable<string, ResourceInfo> resourceTable;
        /// <summary>
        /// Key is a component role name and value is the name of the style set that targets it.
        /// AddTargetComponent allows only one style set per component.
        /// </summary>
        private StyleUtilities.StyleHashtable<string, string> styleSetTargetCompTable;
        private string defaultStyleSet;
        private StyleLibraryMetadata metaData;
        private IGStringCollection colorCategories;

        private Office2007ColorScheme office2007ColorScheme;
        /// <summary>
        /// Held as object so that null can mean "not set". Import fills it only with a parsed value
        /// that is not a NamedColor, and Save writes it only when non-null.
        /// </summary>
        private object office2007CustomBlendColor;

        private Office2010ColorScheme office2010ColorScheme;
        private object office2010CustomBlendColor;

        private Office2013ColorScheme office2013ColorScheme;
        private object office2013CustomBlendColor;
        private Office2013Theme office2013Theme;
        #endregion Member Variables

        #region Constructor
        internal StyleLibraryInfo()
        {
            // Every constructor chains here, so objectValueTable is never null once the object
            // exists. StoreValue and ClearCachedObjects rely on that. The other tables are created
            // lazily by their properties.
            this.objectValueTable = StyleUtilities.CreateHashtable<object, object>(10);
        }

        /// <summary>
        /// Loads every category (style sets and resources) from the stream.
        /// </summary>
        internal StyleLibraryInfo(Stream stream, StyleLoadOption loadOption)
            : this(stream, loadOption, Runtime.StyleLibraryCategories.All)
        {
        }

        /// <summary>
        /// The category filter is passed on to Import, which skips the elements of categories that
        /// were not asked for. ImportResources uses this with Resources only.
        /// </summary>
        private StyleLibraryInfo(Stream stream, StyleLoadOption loadOption, Runtime.StyleLibraryCategories categories)
            : this()
        {
            using (BufferedStream reader = new BufferedStream(stream))
            {
                XmlTextReader xml = new XmlTextReader(reader);
                // With no resolver the reader does not fetch external resources that the document
                // refers to.
                xml.XmlResolver = null;
                this.Import(xml, loadOption, categories);
            }
        }
        #endregion Constructor

        #region Internal Properties
        /// <summary>
        /// This and the next four properties create their collection on first access. Code that
        /// only wants to test or clear a collection checks the backing field instead, so that it
        /// doesn't create an empty one.
        /// </summary>
        private IGStringCollection ColorCategories
        {
            get
            {
                if (this.colorCategories == null)
                    this.colorCategories = new IGStringCollection(3);

                return this.colorCategories;
            }
        }

        private List<StyleSetInfo> StyleSets
        {
            get
            {
                if (this.styleSets == null)
                    this.styleSets = new List<StyleSetInfo>(3);

                return this.styleSets;
            }
        }

        private StyleUtilities.StyleHashtable<string, StyleSetInfo> StyleSetsTable
        {
            get
            {
                if (this.styleSetsTable == null)
                    this.styleSetsTable = StyleUtilities.CreateHashtable<string, StyleSetInfo>();

                return this.styleSetsTable;
            }
        }

        private StyleUtilities.StyleHashtable<string, ResourceInfo> Resources
        {
            get
            {
                if (this.resourceTable == null)
                    this.resourceTable = StyleUtilities.CreateHashtable<string, ResourceInfo>();

                return this.resourceTable;
            }
        }

        private StyleUtilities.StyleHashtable<string, string> StyleSetTargetComponents
        {
            get
            {
                if (this.styleSetTargetCompTable == null)
                    this.styleSetTargetCompTable = StyleUtilities.CreateHashtable<string, string>();

                return this.styleSetTargetCompTable;
            }
        }

        #endregion Internal Properties

        #region Internal Methods

        #region AddColorCategory
        /// <summary>
        /// The duplicate check reads the field directly, so a library with no categories yet is not
        /// given an empty collection just to be checked. Null, empty and reserved names are
        /// rejected by ValidateColorCategoryName, which throws here.
        /// </summary>
        internal string AddColorCategory(string name)
        {
            if (this.colorCategories != null && this.colorCategories.Contains(name))
                throw new InvalidOperationException( SR.GetString("DuplicateApplicationStyleObjectName", "ColorCategory", name) );

            StyleLibraryInfo.ValidateColorCategoryName(name, true);

            this.ColorCategories.Add(name);

            return name;
        }
        #endregion //AddColorCategory

        #region AddStyleSet
        /// <summary>
        /// A name that already exists throws ArgumentException before the empty-name check. A null
        /// name gets through HasStyleSet (which returns false for null) and then throws
        /// InvalidOperationException. The new set is added to both the list and the name table so
        /// the two stay in step.
        /// </summary>
        internal StyleSetInfo AddStyleSet(string name)
        {
            if (this.HasStyleSet(name))
            {
                throw new ArgumentException();
            }

            if (name == null || name.Length <= 0)
                throw new InvalidOperationException(SR.GetString("EmptyStyleSetNameNotAllowed") );
            StyleSetInfo styleSet = new StyleSetInfo(this, name);
            this.StyleSets.Add(styleSet);
            this.StyleSetsTable[name] = styleSet;

            return styleSet;
        }
        #endregion AddStyleSet

        #region AddResource
        /// <summary>
        /// ValidateResourceName throws for a null, empty or already used name. The new ResourceInfo
        /// is tied to this library and starts with whatever its constructor gives it.
        /// </summary>
        internal ResourceInfo AddResource(string name)
        {
            this.ValidateResourceName(name);

            ResourceInfo resource = new ResourceInfo(this);

            this.Resources.Add(name, resource);

            return resource;
        }
        #endregion AddResource

        #region AddTargetComponent
        /// <summary>
        /// Adding a component again for the same style set passes the check and reaches Add. A
        /// component already mapped to a different style set throws before anything changes.
        /// </summary>
        internal void AddTargetComponent(string styleSet, string component)
        {
            string currSS;
            if (this.StyleSetTargetComponents.TryGetValue(component, out currSS) && currSS != styleSet)
                throw new InvalidOperationException(SR.GetString("ComponentTargetedByAnotherStyleSet", component, styleSet));

            this.StyleSetTargetComponents.Add(component, styleSet);
        }
        #endregion AddTargetComponent

        #region CanPasteResource
        /// <summary>
        /// Clipboard access can throw, for example while another process holds the clipboard. Any
        /// exception is swallowed and treated as "nothing to paste".
        /// </summary>
        internal static bool CanPasteResource()
        {
            try
            {
                IDataObject contents = Clipboard.GetDataObject();
                DataFormats.Format format = DataFormats.GetFormat("AppStyling Resource");
                return contents != null && contents.GetDataPresent(format.Name);
            }
            catch (Exception)
            {
            }

            return false;
        }
        #endregion //CanPasteResource

        #region CanUseBasedOn
        /// <summary>
        /// Walks the BasedOn chain starting at newBasedOn and refuses the change if the walk
        /// reaches styleSet itself. Example: A is based on B, and B is being given BasedOn = "A".
        /// The walk finds A, moves to A.BasedOn "B", finds B, which is styleSet, and returns false.
        /// A null or unknown name ends the walk and allows the change.
        /// </summary>
        internal bool CanUseBasedOn(StyleSetInfo styleSet, string newBasedOn)
        {
            string newBasedOnTemp = newBasedOn;
            StyleSetInfo tempStyleSet;

            while (this.TryGetStyleSet(newBasedOnTemp, out tempStyleSet))
            {
                if (tempStyleSet == styleSet)
                    return false;

                newBasedOnTemp = tempStyleSet.BasedOn;
            }

            return true;
        }
        #endregion CanUseBasedOn

        #region ClearCachedObjects
        /// <summary>
        /// Empties the interning table, so later StoreValue calls start fresh and no longer hand
        /// back instances stored earlier.
        /// </summary>
        internal void ClearCachedObjects()
        {
            if ( null != this.objectValueTable )
                this.objectValueTable.Clear();
        }
        #endregion //ClearCachedObjects

        #region ClearResources
        /// <summary>
        /// After emptying the table each style set is notified with null rather than a single
        /// resource name. The loop runs even when no resources existed.
        /// </summary>
        internal void ClearResources()
        {
            if (this.resourceTable != null)
                this.Resources.Clear();

            for (int i = 0; i < this.StyleSetCount; i++)
            {
                this.GetStyleSet(i).OnResourceRemoved(null);
            }
        }
        #endregion ClearResources

        #region Clone
        /// <summary>
        /// Builds an independent copy. Each style set and resource is cloned with the new library
        /// as its owner, the color category collection is cloned, and the scheme, theme and
        /// blend-color values are assigned across. The new library gets its own empty interning
        /// table from the constructor.
        /// </summary>
        internal StyleLibraryInfo Clone()
        {
            StyleLibraryInfo library = new StyleLibraryInfo();

            if (this.styleSets != null)
            {
                for (int i = 0, count = styleSets.Count; i < count; i++)
                {
                    StyleSetInfo originalStyleSet = styleSets[i];
                    StyleSetInfo styleSet = originalStyleSet.Clone(library);
                    library.StyleSets.Add(styleSet);
                    // Add, not the indexer, is used here; the names come from a library whose
                    // table already keeps them unique.
                    library.StyleSetsTable.Add(styleSet.Name, styleSet);
                }
            }

            if (this.resourceTable != null)
            {
                // The enumerator walks the entries directly, so GetResource and its EnsureParsed
                // call are not involved in cloning.
                System.Collections.IDictionaryEnumerator e = this.GetResourceEnumerator();

                while (e.MoveNext())
                {
                    string key = (string)e.Key;
                    ResourceInfo resource = (ResourceInfo)e.Value;

                    library.Resources.Add(key, resource.Clone(library));
                }
            }

            // The target-component table is copied, so adding or removing targets in either
            // library leaves the other as it was.
            if (this.styleSetTargetCompTable != null)
                library.styleSetTargetCompTable = (StyleUtilities.StyleHashtable<string, string>)this.styleSetTargetCompTable.Clone();

            if (this.colorCategories != null)
                library.colorCategories = (IGStringCollection)this.colorCategories.Clone();

            library.office2007ColorScheme = this.office2007ColorScheme;
            library.office2007CustomBlendColor = this.office2007CustomBlendColor;

            library.office2010ColorScheme = this.office2010ColorScheme;
            library.office2010CustomBlendColor = this.office2010CustomBlendColor;

            library.office2013ColorScheme = this.office2013ColorScheme;
            library.office2013CustomBlendColor = this.office2013CustomBlendColor;
            library.office2013Theme = this.office2013Theme;

            return library;
        }
        #endregion //Clone

        #region CopyResource
        /// <summary>
        /// Copies within the same library. The copy always collides with the original, so it gets a
        /// name from GetClipboardName rather than resourceName.
        /// </summary>
        internal string CopyResource(string resourceName)
        {
            return CopyResource(this, this, resourceName);
        }

        /// <summary>
        /// GetResource parses the source entry before copying. A missing name yields null, which
        /// the overload below turns into an InvalidOperationException.
        /// </summary>
        internal static string CopyResource(StyleLibraryInfo srcLibrary, StyleLibraryInfo destLibrary, string resourceName)
        {
            ResourceInfo source = srcLibrary.GetResource(resourceName);

            return CopyResource(source, resourceName, destLibrary);
        }

        /// <summary>
        /// The copy is a new ResourceInfo owned by destLibrary and filled from the source with
        /// AppearancePropFlags.AllRenderAndCursor. The name actually stored (and returned) may
        /// differ from resourceName when destLibrary already has that name.
        /// </summary>
        private static string CopyResource(ResourceInfo resource, string resourceName, StyleLibraryInfo destLibrary)
        {
            if (resource == null)
                throw new InvalidOperationException(SR.GetString("ResourceDoesNotExist", resourceName));

            if (String.IsNullOrEmpty(resourceName))
                throw new ArgumentNullException(SR.GetString("EmptyResourceNameNotAllowed"));

            ResourceInfo resourceCopy = new ResourceInfo(destLibrary);

            if (resource != null)
                resourceCopy.InitializeFrom(resource, AppearancePropFlags.AllRenderAndCursor);

            resourceName = GetClipboardName(resourceName, destLibrary.Resources);

            destLibrary.Resources.Add(resourceName, resourceCopy);

            return resourceName;
        }

        /// <summary>
        /// Returns name unchanged when it is free. Otherwise it tries the "DuplicateNameTemplate"
        /// string formatted with name. If that is taken too, it tries
        /// "DuplicateNameTemplateMultiple" with a counter starting at 2 and rising by one until a
        /// name is free. Example: when name and its first template form both exist, the first
        /// candidate uses 2, then 3, and so on.
        /// </summary>
        internal static string GetClipboardName(string name, StyleUtilities.StyleHashtable<string, ResourceInfo> nameTable)
        {
            string resultName;

            if (nameTable.ContainsKey(name))
            {
                resultName = SR.GetString("DuplicateNameTemplate", name);

                if (nameTable.ContainsKey(resultName))
                {
                    int i = 2;

                    do
                    {
                        resultName = SR.GetString("DuplicateNameTemplateMultiple", i++, name);

                    } while (nameTable.ContainsKey(resultName));
                }
            }
            else
                resultName = name;

            return resultName;
        }
        #endregion //CopyResource

        #region GetColorCategoriesNames
        /// <summary>
        /// Creates the collection if needed, so an empty library returns an empty array rather than
        /// null.
        /// </summary>
        internal string[] GetColorCategoryNames()
        {
            return this.ColorCategories.ToArray();
        }
        #endregion //GetColorCategoriesNames

        #region GetResource
        /// <summary>
        /// Returns a resource by its name from the <see cref="ResourceInfo"/> collection.
        /// </summary>
        internal ResourceInfo GetResource(string name)
        {
            // Null or empty names return null before the lookup, since the table cannot take a
            // null key.
            if (string.IsNullOrEmpty(name))
                return null;

            ResourceInfo resource;

            // Only lookups through this method call EnsureParsed, with the entry's key. Code that
            // walks the table through GetResourceEnumerator or Resources reads entries as they
            // are.
            if ( this.Resources.TryGetValue( name, out resource ) && resource != null )
                resource.EnsureParsed(name);

            return resource;
        }
        #endregion GetResource

        #region GetResourceNames
        /// <summary>
        /// The names are copied and sorted with the default string comparer, so the order does not
        /// depend on the order in which entries were added. Save sorts the same way.
        /// </summary>
        internal string[] GetResourceNames( )
        {
            Dictionary<string, ResourceInfo>.KeyCollection keys = this.Resources.Keys;

            List<string> list = new List<string>(keys);
            list.Sort();

            return list.ToArray();
        }
        #endregion //GetResourceNames

        #region GetResourceEnumerator
        internal System.Collections.IDictionaryEnumerator GetResourceEnumerator()
        {
            return this.Resources.GetEnumerator();
        }

        /// <summary>
        /// Reverse lookup by reference, linear in the number of resources. Returns String.Empty,
        /// not null, when the resource is not in this library.
        /// </summary>
        internal string GetResourceName(ResourceInfo resource)
        {
            System.Collections.IDictionaryEnumerator e = this.GetResourceEnumerator();

            while (e.MoveNext())
            {
                if (e.Value == resource)
                    return e.Key as string;
            }

            return String.Empty;
        }
        #endregion //GetResourceEnumerator

        #region GetStyleSet
        internal StyleSetInfo GetStyleSet(string name)
        {
            // Dictionary lookups throw on a null key, so null is answered here. TryGetStyleSet
            // relies on this to end BasedOn walks that reach a set with no BasedOn.
            if (null == name)
            {
                return null;
            }

            StyleSetInfo styleSet;
            this.StyleSetsTable.TryGetValue(name, out styleSet);

            return styleSet;
        }

        /// <summary>
        /// No range check: an index outside 0 to StyleSetCount - 1 throws from the list.
        /// </summary>
        internal StyleSetInfo GetStyleSet(int index)
        {
            return this.StyleSets[index];
        }
        #endregion GetStyleSet

        #region GetTargetStyleSet
        /// <summary>
        /// Returns the name of the targeting style set, or null when the component is unmapped or
        /// the role name is null.
        /// </summary>
        internal string GetTargetStyleSet(string componentRoleName)
        {
            if (componentRoleName == null)
                return null;

            string styleSetName;

            this.StyleSetTargetComponents.TryGetValue(componentRoleName, out styleSetName);

            return styleSetName;
        }
        #endregion GetTargetStyleSet

        #region HasResource
        /// <summary>
        /// Reads the field first so that asking about a name does not create an empty table.
        /// </summary>
        internal bool HasResource(string resourceName)
        {
            if (this.resourceTable != null)
                return this.Resources.ContainsKey(resourceName);

            return false;
        }
        #endregion HasResource

        #region HasStyleSet
        internal bool HasStyleSet(string styleSetName)
        {
            if (styleSetName != null)
                return this.StyleSetsTable.ContainsKey(styleSetName);

            return false;
        }
        #endregion HasStyleSet

        #region ImportResources
        /// <summary>
        /// Loads the stream into a temporary library with only the Resources category, then copies
        /// each of its resources into this library. The returned array holds the names the copies
        /// were stored under, in the order the temporary table enumerated them. Names already used
        /// here are renamed through GetClipboardName.
        /// </summary>
        internal string[] ImportResources(Stream stream, StyleLoadOption loadOption)
        {
            using (StyleLibraryInfo library = new StyleLibraryInfo(stream, loadOption, Runtime.StyleLibraryCategories.Resources))
            {
                int count = library.ResourceCount;

                string[] names = new string[count];
                ResourceInfo[] resources = new ResourceInfo[count];
                int index = 0;

                foreach (KeyValuePair<string, ResourceInfo> item in library.Resources)
                {
                    names[index] = item.Key;
                    resources[index] = item.Value;
                    index++;
                }

                string[] copyNames = this.ImportResources(resources, names);
                return copyNames;
            }
        }

        /// <summary>
        /// resources and resourceNames are parallel arrays: resourceNames[i] is the source name of
        /// resources[i], and the result's element i is the name that copy got here. A null entry in
        /// resources throws InvalidOperationException partway through, leaving the earlier copies
        /// in place.
        /// </summary>
        internal string[] ImportResources(ResourceInfo[] resources, string[] resourceNames)
        {
            string[] copyNames = new string[resources.Length];
            for (int i = 0; i < resources.Length; i++)
            {
                string resourceCopyName = CopyResource(resources[i], resourceNames[i], this);
                copyNames[i] = resourceCopyName;
            }

            return copyNames;
        }


        #endregion ImportResources

        #region PasteResource
        /// <summary>
        /// Returns null, with name left null, when the clipboard has no resource, the data is not a
        /// non-empty string, or anything throws while reading or parsing. On success name is the
        /// stored name, which may differ from the name in the XML.
        /// </summary>
        internal ResourceInfo PasteResource(out string name)
        {
            name = null;

            if (CanPasteResource())
            {
                try
                {
                    // use a try catch block just in case the clipboard is being modified
                    IDataObject contents = Clipboard.GetDataObject();
                    DataFormats.Format format = DataFormats.GetFormat("AppStyling Resource");

                    string resourceXml = contents.GetData(format.Name) as string;

                    if (resourceXml != null && resourceXml.Length > 0)
                    {
                        using (TextReader r = new StringReader(resourceXml))
                        {
                            XmlReader reader = new XmlTextReader(r) { XmlResolver = null };
                            // Paste always parses with validation (keeping the parsed values), regardless of how the
                            // library itself was loaded.
                            StyleParseInfo info = new StyleParseInfo(StyleLoadOption.ValidateAndStore, this);

                            // ResourceInfo.Create expects the reader on the resource element, so
                            // leading nodes such as the XML declaration are read past first.
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                    break;
                            }

                            ResourceInfo resource = ResourceInfo.Create(reader, info);
                            r.Close();

                            // Create leaves the parsed name in info.ResourceName. GetClipboardName
                            // turns it into one not yet used in this library, so Add cannot hit a
                            // duplicate key.
                            name = GetClipboardName(info.ResourceName, this.Resources);

                            this.Resources.Add(name, resource);                            
                            return resource;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return null;
        }
        #endregion PasteResource

        #region RenameColorCategory
        /// <summary>
        /// The new name is validated and checked for duplicates before anything is changed, so a
        /// rejected rename leaves everything as it was. After the collection is updated, style sets
        /// are told through OnColorCategoryRenamed and resources that held oldName are switched to
        /// newName.
        /// </summary>
        internal void RenameColorCategory(string oldName, string newName)
        {
            StyleLibraryInfo.ValidateColorCategoryName(newName, true);

            if (this.ColorCategories.Contains(newName))
                throw new InvalidOperationException( SR.GetString("DuplicateApplicationStyleObjectName", "ColorCategory", newName) );

            this.ColorCategories.Remove(oldName);
            this.ColorCategories.Add(newName);

            for (int i = 0; i < this.StyleSetCount; i++)
            {
                this.GetStyleSet(i).OnColorCategoryRenamed(oldName, newName);
            }

            System.Collections.IDictionaryEnumerator e = this.GetResourceEnumerator();

            while (e.MoveNext())
            {
                ResourceInfo resource = (ResourceInfo)e.Value;

                if (resource.ColorCategory == oldName)
                    resource.ColorCategory = newName;
            }
        }
        #endregion RenameColorCategory

        #region RenameResource

        /// <summary>
        /// ValidateResourceName runs first, so renaming a resource to its own name throws the
        /// duplicate-name error. An unknown oldName throws ArgumentException. Once the table is
        /// re-keyed, each style set is told through OnResourceRenamed.
        /// </summary>
        internal void RenameResource(string oldName, string newName)
        {
            this.ValidateResourceName(newName);

            ResourceInfo resource = this.GetResource(oldName);

            if (resource == null)
            {
                throw new ArgumentException();
            }

            this.Resources.Remove(oldName);
            this.Resources.Add(newName, resource);

            for (int i = 0; i < this.StyleSetCount; i++)
            {
                this.GetStyleSet(i).OnResourceRenamed(oldName, newName);
            }
        }
        #endregion RenameResource

        #region Remove ColorCategory
        /// <summary>
        /// Every style set is notified, and any resource that used the removed category has its
        /// ColorCategory set to null.
        /// </summary>
        internal void RemoveColorCategory(string name)
        {
            this.ColorCategories.Remove(name);

            for (int i = 0; i < this.StyleSetCount; i++)
            {
                this.GetStyleSet(i).OnColorCategoryRemoved(name);
            }

            System.Collections.IDictionaryEnumerator e = this.GetResourceEnumerator();

            while (e.MoveNext())
            {
                ResourceInfo resource = (ResourceInfo)e.Value;

                if (resource.ColorCategory == name)
                    resource.ColorCategory = null;
            }
        }
        #endregion Remove ColorCategory

        #region RemoveResource
        /// <summary>
        /// Removing a name that is not present leaves the table unchanged, but each style set is
        /// still notified with that name.
        /// </summary>
        internal void RemoveResource(string name)
        {
            this.Resources.Remove(name);

            for (int i = 0; i < this.StyleSetCount; i++)
            {
                this.GetStyleSet(i).OnResourceRemoved(name);
            }
        }
        #endregion RemoveResource

        #region RemoveStyleSet
        /// <summary>
        /// Besides dropping the set from the list and name table, this clears BasedOn on any set
        /// that pointed to it, unmaps every component it targeted, and clears the default style set
        /// if it was this one. GetStyleSet(index) runs first, so an invalid index throws before
        /// anything is removed.
        /// </summary>
        internal void RemoveStyleSet(int index)
        {
            StyleSetInfo styleSet = this.GetStyleSet(index);

            this.styleSets.RemoveAt(index);
            this.styleSetsTable.Remove(styleSet.Name);

            // update all based on references
            for ( int i = 0, count = this.styleSets.Count; i < count; i++ )
            {
                StyleSetInfo testStyleSet = this.styleSets[i];

                if ( StyleUtilities.AreEqual(testStyleSet.BasedOn, styleSet.Name) )
                    testStyleSet.BasedOn = null;
            }

            string[] comps = styleSet.GetTargetComponents();
            if (null != comps)
            {
                for (int j = 0; j < comps.Length; j++)
                    this.StyleSetTargetComponents.Remove(comps[j]);
            }

            // update default style
            if(StyleUtilities.AreEqual(styleSet.Name, this.defaultStyleSet))
                this.defaultStyleSet = null;

        }
        #endregion RemoveStyleSet

        #region RemoveTargetComponent
        internal void RemoveTargetComponent(string component)
        {
            if ( this.styleSetTargetCompTable != null && this.styleSetTargetCompTable.ContainsKey(component) )
                this.StyleSetTargetComponents.Remove(component);
        }
        #endregion RemoveTargetComponent

        #region Save
        /// <summary>
        /// Writes a single "styleLibrary" element. The scheme attributes must be written before any
        /// child element, because attributes can only follow WriteStartElement. Scheme, theme and
        /// blend-color attributes appear only when they differ from Default or are set. The writer
        /// is flushed but not closed, so the caller still owns the stream.
        /// </summary>
        internal void Save(Stream stream, bool saveEmptyElements, Runtime.StyleLibraryCategories options, bool updateLastModifiedDate)
        {
            XmlTextWriter writer = new XmlTextWriter(stream, System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement("styleLibrary");
            StyleSaveInfo info = new StyleSaveInfo(writer, saveEmptyElements, options, updateLastModifiedDate);

            if (this.office2007ColorScheme != Office2007ColorScheme.Default)
                writer.WriteAttributeString("office2007ColorScheme", StyleUtilities.ValueToXmlString(this.office2007ColorScheme));

            if (this.office2007CustomBlendColor != null)
                writer.WriteAttributeString("office2007CustomBlendColor", StyleUtilities.ValueToXmlString(this.office2007CustomBlendColor));

            if (this.office2010ColorScheme != Office2010ColorScheme.Default)
                writer.WriteAttributeString("office2010ColorScheme", StyleUtilities.ValueToXmlString(this.office2010ColorScheme));
            
            if (this.office2010CustomBlendColor != null)
                writer.WriteAttributeString("office2010CustomBlendColor", StyleUtilities.ValueToXmlString(this.office2010CustomBlendColor));

            if (this.office2013ColorScheme != Office2013ColorScheme.Default)
                writer.WriteAttributeString("office2013ColorScheme", StyleUtilities.ValueToXmlString(this.office2013ColorScheme));

            if (this.office2013CustomBlendColor != null)
                writer.WriteAttributeString("office2013CustomBlendColor", StyleUtilities.ValueToXmlString(this.office2013CustomBlendColor));

            if (this.office2013Theme != Office2013Theme.Default)
                writer.WriteAttributeString("office2013Theme", StyleUtilities.ValueToXmlString(this.office2013Theme));

            // Metadata is written only when StyleLibraryMetadata.ShouldSave says so for these
            // options. MetaData is read only inside this branch, so its lazy creation happens only
            // then.
            if (StyleLibraryMetadata.ShouldSave(info))
            {
                writer.WriteStartElement("annotation");
                this.MetaData.Save(info);
                writer.WriteEndElement();
            }

            // Color categories are written whenever any exist, without a check against the
            // category options.
            if (this.colorCategories != null && this.colorCategories.Count > 0)
            {
                writer.WriteStartElement("colorCategories");

                for (int i = 0, count = this.colorCategories.Count; i < count; i++)
                {
                    writer.WriteStartElement("colorCategory");

                    writer.WriteAttributeString("name", this.colorCategories[i]);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();

            }

            // The defaultStyleSet attribute is written only when style sets exist and the
            // StyleSets category is requested. A default is kept only while the set exists, so a
            // saved default always names a saved set.
            if (this.StyleSetCount > 0 && info.ShouldSave(Runtime.StyleLibraryCategories.StyleSets))
            {
                writer.WriteStartElement("styleSets");

                if (this.DefaultStyleSet != null)
                    writer.WriteAttributeString("defaultStyleSet", this.DefaultStyleSet);

                foreach (StyleSetInfo styleSet in this.styleSets)
                {
                    styleSet.Save(info, styleSet.Name);
                }

                writer.WriteEndElement();
            }

            if (this.ResourceCount > 0 && info.ShouldSave(Runtime.StyleLibraryCategories.Resources))
            {
                writer.WriteStartElement("resources");

                // Sorting the keys makes the resource order in the file the same for the same
                // content, whatever order the resources were added in.
                Dictionary<string, ResourceInfo>.KeyCollection keys = this.Resources.Keys;

                List<string> list = new List<string>(keys);
                list.Sort();

                foreach (string key in list)
                {
                    this.Resources[key].Save(info, key);
                }
                writer.WriteEndElement();

            }
            writer.WriteEndElement();

            writer.WriteEndDocument();
            writer.Flush();
        }
        #endregion Save

        #region StoreValue
        /// <summary>
        /// Interns a value: the first equal value passed in is stored, and later equal values get
        /// that first instance back. Null is returned as is and never stored. Example: two
        /// separately boxed but equal values give the same object reference after both calls.
        /// </summary>
        internal object StoreValue(object value)
        {
            if (value != null)
            {
                if (this.objectValueTable.ContainsKey(value))
                    value = this.objectValueTable[value];
                else
                    this.objectValueTable[value] = value;
            }

            return value;
        }
        #endregion StoreValue

        #region ValidateResourceName
        /// <summary>
        /// Throws ArgumentNullException for null or empty and InvalidOperationException for a name
        /// already in use. AddResource and RenameResource rely on this before touching the table.
        /// </summary>
        internal void ValidateResourceName(string newName)
        {
            if (String.IsNullOrEmpty(newName))
                throw new ArgumentNullException(SR.GetString("EmptyResourceNameNotAllowed"));

            if (this.HasResource(newName))
                throw new InvalidOperationException(SR.GetString("DuplicateResourceName", newName));
        }
        #endregion ValidateResourceName

        #region GetColorCategoryNameException
        /// <summary>
        /// Returns the exception instead of throwing it, so ValidateColorCategoryName can either
        /// throw it or just report failure.
        /// </summary>
        private static Exception GetColorCategoryNameException(string newName)
        {
            // {None} and {Default} are reserved color category names.
            if (newName == null || newName.Length == 0)
                return new ArgumentNullException(SR.GetString("EmptyColorCategoryNameNotAllowed"));

            if (ColorCategoryNone == newName)
                return new ArgumentException(SR.GetString("ColorCategoryNameReserved"));

            if (ColorCategoryDefault == newName)
                return new ArgumentException(SR.GetString("ColorCategoryNameReserved"));

            return null;
        }
        #endregion //GetColorCategoryNameException

        #region ValidateColorCategoryName
        /// <summary>
        /// Returns true only for a usable name. With canThrowExceptions false, an invalid name
        /// gives false and nothing is thrown, which Import uses when loading without exceptions.
        /// </summary>
        internal static bool ValidateColorCategoryName(string newName, bool canThrowExceptions)
        {
            Exception exception = GetColorCategoryNameException(newName);

            if (null != exception && canThrowExceptions)
                throw exception;

            return null == exception;
        }
        #endregion //ValidateColorCategoryName

        #region ValidateNameChange
        /// <summary>
        /// Applies the rename as well as validating it: the name table is re-keyed, BasedOn
        /// references and the default style set are switched to newName. It reads the old name from
        /// styleSet.Name, so it must be called before that property changes. Renaming a set to its
        /// current name passes, because the found set is styleSet itself.
        /// </summary>
        internal void ValidateNameChange(StyleSetInfo styleSet, string newName)
        {
            if (newName == null || newName.Length <= 0)
                throw new InvalidOperationException(SR.GetString("EmptyStyleSetNameNotAllowed") );
            string oldName = styleSet.Name;
            StyleSetInfo tempStyleSet;

            if (this.StyleSetsTable.TryGetValue(newName, out tempStyleSet) && tempStyleSet != styleSet)
                throw new InvalidOperationException(SR.GetString("DuplicateStyleSetName", newName));

            this.StyleSetsTable.Remove(oldName);
            this.StyleSetsTable.Add(newName, styleSet);

            for (int i = 0, count = this.styleSets.Count; i < count; i++)
            {
                StyleSetInfo curStyleSet = this.styleSets[i];

                if (StyleUtilities.AreEqual(curStyleSet.BasedOn, oldName))
                    curStyleSet.BasedOn = newName;
            }

            if (StyleUtilities.AreEqual(oldName, this.defaultStyleSet))
                this.defaultStyleSet = newName;
        }
        #endregion ValidateNameChange

        #region ValidateBasedOnChange
        /// <summary>
        /// Throws when CanUseBasedOn finds that the change would close a loop. Otherwise nothing
        /// changes here.
        /// </summary>
        internal void ValidateBasedOnChange(StyleSetInfo styleSet, string newBasedOn)
        {
            if (!this.CanUseBasedOn(styleSet, newBasedOn))
                throw new InvalidOperationException(SR.GetString("BasedOnChangeCausesCircularReference", styleSet.Name, styleSet.BasedOn, newBasedOn));
        }
        #endregion ValidateBasedOnChange
        #endregion Internal Methods

        #region Private Methods

        #region Import
        /// <summary>
        /// Reads to the first element, which must be "styleLibrary", parses its scheme attributes,
        /// then reads the child elements one by one. Style sets and resources are handled only when
        /// their category is in categories. Duplicates and empty names throw only when
        /// info.CanThrowExceptions; otherwise they are dropped. BasedOn loops and the default style
        /// set are checked after all elements have been read.
        /// </summary>
        private void Import(XmlReader reader, StyleLoadOption loadOption, Runtime.StyleLibraryCategories categories)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                    break;
            }

            if (reader.NodeType != XmlNodeType.Element || reader.LocalName != "styleLibrary")
                throw new InvalidOperationException(SR.GetString("InvalidStyleLibraryStream"));

            // info is built from the loadOption passed in; the change to loadOption below comes
            // later and affects only the final check that clears the interning table.
            StyleParseInfo info = new StyleParseInfo(loadOption, this, categories);

            #region Validate and Discard
            // validate and discard
            if (StyleLoadOption.ValidateAndStore != loadOption)
            {
                // When style sets are loaded without resources, the interning table is kept even
                // for a discard load, because the clear at the end is skipped once loadOption is
                // no longer ValidateAndDiscard.
                if ((Runtime.StyleLibraryCategories.StyleSets & categories) != 0
                    && ((Runtime.StyleLibraryCategories.Resources & categories) == 0))
                {
                    loadOption = StyleLoadOption.ValidateAndStore;
                }
            }
            #endregion Validate and Discard

            if (reader.MoveToFirstAttribute())
            {
                do
                {
                    string name = reader.LocalName;

                    switch (name)
                    {
                        case "office2007ColorScheme":
                            {
                                object oValue = info.ParseEnum(Office2007ColorScheme.Default, reader.Value);

                                if (oValue != null)
                                    this.office2007ColorScheme = (Office2007ColorScheme)oValue;

                                break;
                            }
                        case "office2007CustomBlendColor":
                            {
                                object oValue = info.ParseColor(reader.Value);

                                // A parsed NamedColor is ignored, so only a parsed value that is
                                // not a NamedColor can become a custom blend color. A value that
                                // does not parse leaves the field unchanged.
                                if (oValue != null && !(oValue is NamedColor))
                                    this.office2007CustomBlendColor = oValue;

                                break;
                            }

                        case "office2010ColorScheme":
                            {
                                object oValue = info.ParseEnum(Office2010ColorScheme.Default, reader.Value);

                                if (oValue != null)
                                    this.office2010ColorScheme = (Office2010ColorScheme)oValue;

                                break;                                
                            }

                        case "office2010CustomBlendColor":
                            {
                                object oValue = info.ParseColor(reader.Value);

                                if (oValue != null && !(oValue is NamedColor))
                                    this.office2010CustomBlendColor = oValue;

                                break;
                            }

                        case "office2013ColorScheme":
                            {
                                object oValue = info.ParseEnum(Office2013ColorScheme.Default, reader.Value);

                                if (oValue != null)
                                    this.office2013ColorScheme = (Office2013ColorScheme)oValue;

                                break;                                
                            }

                        case "office2013CustomBlendColor":
                            {
                                object oValue = info.ParseColor(reader.Value);

                                if (oValue != null && !(oValue is NamedColor))
                                    this.office2013CustomBlendColor = oValue;

                                break;
                            }

                        case "office2013Theme":
                            {
                                object oValue = info.ParseEnum(Office2013Theme.Default, reader.Value);

                                if (oValue != null)
                                    this.office2013Theme = (Office2013Theme)oValue;

                                break;
                            }
                    }

                } while (reader.MoveToNextAttribute());
            }

            // When true, the reader is already on the next node because Create or Skip moved it,
            // so the loop must not call Read again before looking at it.
            bool skipRead = false;

            while (skipRead || reader.Read())
            {
                skipRead = false;

                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName == "styleSet")
                    {
                        // Skip styleSets if we aren't supposed to deserialize them.
                        //
                        if ((Runtime.StyleLibraryCategories.StyleSets & categories) == 0)
                        {
                            reader.Skip();
                            continue;
                        }


                        // Style sets are added only when their name is new and non-empty. The
                        // membership check comes first, so an empty name that is already present
                        // is reported as a duplicate.
                        StyleSetInfo styleSet = StyleSetInfo.Create(reader, info);

                        if (!this.HasStyleSet(styleSet.Name))
                        {
                            if (string.IsNullOrEmpty(styleSet.Name)) 
                            {
                                if (info.CanThrowExceptions)
                                    throw new InvalidOperationException(SR.GetString("EmptyStyleSetNameNotAllowed") );
                            } 
                            else 
                            {
                                this.StyleSets.Add(styleSet);
                                this.StyleSetsTable.Add(styleSet.Name, styleSet);
                            }
                        }
                        else
                        {
                            if (info.CanThrowExceptions)
                                throw new InvalidOperationException(SR.GetString("DuplicateStyleSetName", styleSet.Name));
                        }

                        // We have already moved to the next attribute (inside of the 
                        // styleSet) down in the Create call so we shouldn't do the 
                        // read - otherwise we may be missing elements (like cachedInfo).
                        //
                        skipRead = true;
                        continue;
                    }
                    else if (reader.LocalName == "resource")
                    {
                        // Skip resources if we aren't supposed to deserialize them.
                        //
                        if ((Runtime.StyleLibraryCategories.Resources & categories) == 0)
                        {
                            reader.Skip();
                            continue;
                        }

                        // Create stores the element's name in info.ResourceName rather than on the
                        // resource. The name is read from there and then reset to null so it does
                        // not carry over to the next resource.
                        ResourceInfo resource = ResourceInfo.Create(reader, info);

                        if (string.IsNullOrEmpty(info.ResourceName)) 
                        {
                            if (info.CanThrowExceptions)
                                throw new InvalidOperationException(SR.GetString("EmptyResourceNameNotAllowed") );
                        } 
                        else if (!this.Resources.ContainsKey(info.ResourceName))
                        {
                            this.Resources.Add(info.ResourceName, resource);
                        }
                        else
                        {
                            if (info.CanThrowExceptions)
                                throw new InvalidOperationException(SR.GetString("DuplicateResourceName", info.ResourceName));
                        }

                        info.ResourceName = null;
                        // We have already moved to the next attribute (inside of the 
                        // resource) down in the Create call so we shouldn't do the 
                        // read - otherwise we may be missing elements (like cachedInfo).
                        //
                        skipRead = true;
                        continue;
                    }
                    else if (reader.LocalName == "styleSets")
                    {
                        // Check the categories.
                        //
                        if ((Runtime.StyleLibraryCategories.StyleSets & categories) == 0)
                            continue;

                        // Only the defaultStyleSet attribute is read here. The loop's next Read
                        // moves on to the child styleSet elements, which are handled one by one
                        // above.
                        if (reader.HasAttributes && reader.MoveToAttribute("defaultStyleSet"))
                        {
                            if (reader.HasValue)
                                this.defaultStyleSet = reader.Value;
                        }
                    }
                    else if (reader.LocalName == "annotation")
                    {
                        this.MetaData.Load(reader, info);
                    }
                    else if (reader.LocalName == "colorCategory")
                    {
                        // Reserved names are skipped silently even when exceptions are allowed. A
                        // category missing its name attribute is skipped too.
                        if (reader.MoveToAttribute("name") && reader.Value != StyleLibraryInfo.ColorCategoryNone && reader.Value != StyleLibraryInfo.ColorCategoryDefault)
                        {
                            if (!this.ColorCategories.Contains(reader.Value))
                            {
                                if (StyleLibraryInfo.ValidateColorCategoryName(reader.Value, info.CanThrowExceptions))
                                    this.AddColorCategory(reader.Value);
                            }
                            else
                            {
                                if (info.CanThrowExceptions)
                                    throw new InvalidOperationException(SR.GetString("DuplicateApplicationStyleObjectName", "ColorCategory", reader.Value));
                            }
                        }

                        // Skip moves past the whole element onto the next node, so skipRead stops
                        // the loop from reading past it.
                        reader.Skip();
                        skipRead = true;
                        continue;
                    }
                }
            }

            #region Update StyleSets BasedOn
            // Every style set's BasedOn chain is walked after all sets are loaded, since a set may
            // be based on one that appears later in the stream. If a chain loops back to the set
            // itself, the load either throws or cuts the link on that set. Chains that end at a
            // missing name stop without error. A chain that runs into a loop of other sets stops
            // after count steps; that loop is caught when the walk starts at one of its own sets.
            for (int i = 0, count = this.StyleSetCount; i < count; i++)
            {
                StyleSetInfo styleSet = this.styleSets[i];

                StyleSetInfo tempStyleSet = null;
                string newBasedOn = styleSet.BasedOn;
                int steps = 0;

                // Worked example: A is based on B and B on A. At A the walk finds B, moves to
                // B.BasedOn "A", finds A itself, and either throws or sets A.BasedOn to null. At B
                // the walk then finds A, whose BasedOn is now null, and stops.
                while (steps++ < count && this.TryGetStyleSet(newBasedOn, out tempStyleSet))
                {
                    if (tempStyleSet == styleSet)
                    {
                        if (info.CanThrowExceptions)
                            throw new InvalidOperationException(SR.GetString("StyleSetBasedOnHasCircularReference", styleSet.Name));

                        styleSet.BasedOn = null;
                        break;
                    }

                    newBasedOn = tempStyleSet.BasedOn;
                }
            }
            #endregion // Update StyleSets BasedOn

            // A default that names no loaded set throws when exceptions are allowed and is
            // otherwise cleared. This also covers a default read while style sets were being
            // skipped.
            if (null != this.defaultStyleSet && !this.HasStyleSet(this.defaultStyleSet))
            {
                if (info.CanThrowExceptions)
                    throw new InvalidOperationException(SR.GetString("InvalidDefaultStyleSet", this.defaultStyleSet));

                this.defaultStyleSet = null;
            }

            #region Validate and Discard
            // A discard load drops the interned values once validation is done.
            if (loadOption == StyleLoadOption.ValidateAndDiscard)
                this.objectValueTable.Clear();
            #endregion Validate and Discard
        }
        #endregion Import

        #region TryGetStyleSet
        /// <summary>
        /// True only when name is non-null and present. Null ends the BasedOn walks in
        /// CanUseBasedOn and Import.
        /// </summary>
        private bool TryGetStyleSet(string name, out StyleSetInfo styleSet)
        {
            styleSet = this.GetStyleSet(name);
            return null != styleSet;
        }
        #endregion //TryGetStyleSet
        #endregion Private Methods

    
        #region Properties

        #region Private Properties

        /// <summary>
        /// The setter turns an empty string into null and throws for a name with no style set. The
        /// getter returns the stored name or null.
        /// </summary>
        internal string DefaultStyleSet
        {
            get
            {
                return this.defaultStyleSet;
            }
            set
            {
                // we do not allow stylesets to be set as default if no stylesets exist
                // also, if no styleset is selected we set defaultstyleset=null following this design --> this.DefaultStyleSet = "".
                if (value != null)
                {
                    if (value.Length == 0)
                        value = null;
                    else if (!this.HasStyleSet(value))
                        throw new InvalidOperationException(SR.GetString("InvalidDefaultStyleSet", value));
                }

                this.defaultStyleSet = value;
            }
        }

        /// <summary>
        /// Reading the count creates the collection if it does not exist yet.
        /// </summary>
        internal int ColorCategoryCount
        {
            get { return this.ColorCategories.Count; }
        }

        /// <summary>
        /// Created on first access. Import fills it from an "annotation" element and Save writes it
        /// through this property.
        /// </summary>
        internal StyleLibraryMetadata MetaData
        {
            get
            {
                if (this.metaData == null)
                    this.metaData = new StyleLibraryMetadata();

                return this.metaData;
            }
        }

        /// <summary>
        /// Returns the Office2K7 color scheme.
        /// </summary>
        internal Office2007ColorScheme Office2007ColorScheme
        {
            get { return this.office2007ColorScheme; }
            set {this.office2007ColorScheme = value;}
        }

        /// <summary>
        /// Returns the custom blend color used when the Office2007ColorScheme property is set to Custom.
        /// </summary>
        internal Color Office2007CustomBlendColor
        {
            // Returns Color.Empty when no blend color has been set or the stored value is not a
            // Color.
            get
            {
                if (this.office2007CustomBlendColor is Color)
                    return (Color)this.office2007CustomBlendColor;

                return Color.Empty;
            }
            // Assigning any value, Color.Empty included, makes the field non-null, so Save then
            // writes the attribute. The two blend-color properties below behave the same way.
            set
            { 
                this.office2007CustomBlendColor = value;
            }
        }

        /// <summary>
        /// Returns the <see cref="Office2010ColorScheme" />.
        /// </summary>
        internal Office2010ColorScheme Office2010ColorScheme
        {
            get { return this.office2010ColorScheme; }
            set { this.office2010ColorScheme = value; }
        }

        /// <summary>
        /// Returns the custom blend color used when the <see cref="Office2010ColorScheme"/> property is set to Custom.
        /// </summary>
        internal Color Office2010CustomBlendColor
        {
            get 
            {
                if ( this.office2010CustomBlendColor is Color )
                    return (Color)this.office2010CustomBlendColor;

                return Color.Empty; 
            }
            set 
            { 
                this.office2010CustomBlendColor = value;
            }
        }

        /// <summary>
        /// Returns the <see cref="Office2013ColorScheme" />.
        /// </summary>
        internal Office2013ColorScheme Office2013ColorScheme
        {
            get { return this.office2013ColorScheme; }
            set { this.office2013ColorScheme = value; }
        }

        /// <summary>
        /// Returns the custom blend color used when the <see cref="Office2013ColorScheme"/> property is set to Custom.
        /// </summary>
        internal Color Office2013CustomBlendColor
        {
            get
            {
                if (this.office2013CustomBlendColor is Color)
                    return (Color)this.office2013CustomBlendColor;

                return Color.Empty;
            }
            set
            {
                this.office2013CustomBlendColor = value;
            }
        }

        /// <summary>
        /// Returns the <see cref="Office2013Theme" />.
        /// </summary>
        internal Office2013Theme Office2013Theme
        {
            get { return this.office2013Theme; }
            set { this.office2013Theme = value; }
        }

        /// <summary>
        /// Returns the number of <see cref="StyleSetInfo"/> objects
        /// </summary>
        internal int StyleSetCount
        {
            get { return this.StyleSets.Count; }
        }

        /// <summary>
        /// Returns the number of <see cref="ResourceInfo"/> objects
        /// </summary>
        internal int ResourceCount
        {
            get { return this.Resources.Count; }
        }
        #endregion Private Properties

        #endregion Properties

        #region IDisposable Members

        /// <summary>
        /// Releases nothing; it exists so a temporary library can sit in a using block, as
        /// ImportResources does.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
