/*
 * Resolves application styling for controls from named style libraries loaded from XML. Each
 * library lives in a process-wide table and is copied lazily into a per-thread table. Each
 * StyleManager instance is bound to one thread-local library and one style set name, and it merges
 * style data for roles, components and shared objects along the chain of based-on style sets.
 * Global changes such as loading, resetting, default style set names and the designer default
 * happen under GlobalStyleLock and bump globalStyleVersion and the library's Version, then raise
 * StyleChanged after the lock is released; each thread sees the new counter on its next lookup,
 * re-clones the changed libraries, and each instance then drops its caches in VerifyStyleSetInfo.
 * Separately, assemblies in the domain are queued and their style attributes are folded into
 * copy-on-write registration tables the first time role-hierarchy or property registration data is
 * needed.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.IO;
using System.Xml;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// This class provides style management functionality for a single style.
	/// </summary>
	public class StyleManager
	{
		#region Member Variables

        /// <summary>
        /// Master table of style libraries keyed by normalized library name. GetGlobalLibrary
        /// creates it on the first write, and every read or write of it in this class happens under
        /// GlobalStyleLock. Styling lookups never read it directly; SyncThreadStyleInfoImpl copies
        /// from it into the calling thread's table.
        /// </summary>
        private static StyleUtilities.StyleHashtable<string, StyleSetLibrary> globalStyleSetLibraries;
        /// <summary>
        /// Counter bumped on every global change. It starts at 1 while the thread-static
        /// threadStyleVersion starts at 0 on every thread, so the first lookup on any thread finds
        /// them unequal and runs a sync even when nothing has been loaded yet.
        /// </summary>
        private static int globalStyleVersion = 1;
        /// <summary>
        /// Guards the lazy creation of entries in this instance's role, component and shared-object
        /// tables; readers test the tables without it and re-check once inside it.
        /// </summary>
        private readonly object InstanceStyleLock = new object();
        private static readonly object GlobalStyleLock = new object();

        /// <summary>
        /// The globalStyleVersion value this thread last synchronized against. Because the field is
        /// thread-static, each thread has its own copy and it begins at 0 on each of them.
        /// </summary>
        [ThreadStatic]
        private static int threadStyleVersion;

        /// <summary>
        /// This thread's own copies of the global libraries. It has no initializer, because a
        /// thread-static initializer would run on only one thread; the ThreadStyleSetLibraries
        /// property creates it on first use instead.
        /// </summary>
        [ThreadStatic]
        private static StyleUtilities.StyleHashtable<string, StyleSetLibrary> threadStyleSetLibraries;

        /// <summary>
        /// Per-process random key that stands in for a null or empty style name in FromName. It
        /// will not match any style set name a library defines, so the default manager resolves
        /// through the library's fallback rules.
        /// </summary>
        private static readonly string DefaultStyleNameId = Guid.NewGuid().ToString();
        /// <summary>
        /// Key used by FromComponentRole for disabled components; a manager created under it has
        /// isStylingDisabled set and resolves to the empty style set.
        /// </summary>
        private static readonly string DisabledStyleNameId = Guid.NewGuid().ToString();
        /// <summary>
        /// Key used for the default library whenever callers pass null or empty; it is assigned in
        /// the static constructor. OnStyleChanged turns it back into String.Empty before raising
        /// the event, so the key itself is never handed to subscribers.
        /// </summary>
        private static readonly string DefaultLibraryId;

        private const bool ValidateOnLoad = false;

        /// <summary>
        /// Serializes add and remove of the internal AssemblyStyleInfoLoaded handler.
        /// </summary>
        private static object EventLock = new object();
        /// <summary>
        /// Backing store for the public StyleChanged event; subscription and raising both go
        /// through this object rather than a plain delegate field.
        /// </summary>
        private static WeakReferenceMulticastDelegate<StyleChangedEventArgs> styleChangedDelegate = new WeakReferenceMulticastDelegate<StyleChangedEventArgs>(typeof(StyleChangedEventHandler));

        private static AssemblyStyleInfoLoadedEventHandler assemblyStyleInfoLoadedDelegate = null;


        /// <summary>
        /// The style set name this instance was created for, or one of the two generated ids;
        /// VerifyStyleSetInfo looks it up in the owning library.
        /// </summary>
        private string styleName;
        /// <summary>
        /// UIRole objects cached by role name; the RoleTable property creates the table on first
        /// use.
        /// </summary>
        private StyleUtilities.StyleHashtable<string, UIRole> roleTable;
        /// <summary>
        /// Copy of threadStyleVersion taken the last time VerifyStyleSetInfo rebuilt this instance;
        /// a mismatch with the thread's current value triggers the next rebuild.
        /// </summary>
        private int styleVersion;
        /// <summary>
        /// The resolved style set. Once VerifyStyleSetInfo has run it is not null, since that
        /// method falls back to StyleSetInfo.Empty.
        /// </summary>
        private StyleSetInfo styleSet;
        /// <summary>
        /// Merged component and shared-object caches keyed by name; both tables are cleared
        /// whenever VerifyStyleSetInfo rebuilds, so their entries always belong to the current
        /// style set.
        /// </summary>
        private StyleUtilities.StyleHashtable<string, ComponentStyleCache> componentStyleTable;
        private StyleUtilities.StyleHashtable<string, SharedObjectCache> sharedObjectTable;
        private bool isStylingDisabled = false;
        /// <summary>
        /// The thread-local library that created this instance through GetStyleManager; its
        /// LibraryInfo is what the style name is resolved against.
        /// </summary>
        private StyleSetLibrary owningLibrary;


        /// <summary>
        /// Registration tables built from assembly style attributes. They are typed as object so
        /// ProcessLoadedAssembliesImpl can publish a new copy with Interlocked.Exchange; readers
        /// cast them back and see either the old table or the fully updated new one, never one
        /// being edited.
        /// </summary>
        private static object roleHierarchy;
        private static object registeredComponentProps;

        /// <summary>
        /// Bumped each time an assembly is queued; ProcessLoadedAssemblies compares it with
        /// lastProcessedAssemblyVersion to decide whether the queue needs draining.
        /// </summary>
        private static int loadedAssemblyVersion = 0;
        private static object supportedComponentProps;
        private static object supportedRoleProps;
        private static object registeredSharedObjProps;
        /// <summary>
        /// Becomes true once a non-null library is loaded or NotifyStyleInfoUsed runs. Until then
        /// GetRole hands out the unnamed role whenever the resolved style set is empty.
        /// </summary>
        private static bool styleInfoUsed = false;
        private static int lastProcessedAssemblyVersion = 0;
        /// <summary>
        /// Assemblies whose style attributes have not been processed yet; it is guarded by
        /// AssemblyLoadSyncObject and emptied each time ProcessLoadedAssembliesImpl takes a
        /// snapshot.
        /// </summary>
        private static List<Assembly> assemblyList = new List<Assembly>();

        /// <summary>
        /// Protects assemblyList and loadedAssemblyVersion, which are written from whatever thread
        /// loads an assembly.
        /// </summary>
        private static readonly object AssemblyLoadSyncObject = new object();

        /// <summary>
        /// Whether the AssemblyLoad handler was attached. When it is false, later assemblies are
        /// queued only through VerifyStyleInformationRegistered.
        /// </summary>
        private static readonly bool hookedAssemblyLoad = false;
        /// <summary>
        /// Created only when hooking fails. It records the assemblies already queued, so
        /// VerifyStyleInformationRegistered queues each assembly once.
        /// </summary>
        private static readonly Dictionary<Assembly, object> reviewedAssemblies;

		#endregion // Member Variables

        #region Static Constructor

        /// <summary>
        /// Sets up empty registration tables, queues every assembly already in the domain and tries
        /// to subscribe to AssemblyLoad so later assemblies are queued too. No attributes are read
        /// here; that work waits for the first ProcessLoadedAssemblies call.
        /// </summary>
        static StyleManager()
        {
            // initialize the default library id.
            //
            DefaultLibraryId = Guid.NewGuid().ToString();

            // Setup the tables that hold information about registered properties.
            //
            AssemblyStyleInfo[] loadedInfo = new AssemblyStyleInfo[0];
            // Each table is built from an empty info array, so it starts empty but with the
            // concrete hashtable type that later casts expect.
            roleHierarchy = StyleUtilities.CreateRoleHierarchy(loadedInfo);
            supportedComponentProps = StyleUtilities.CreateSupportedComponentProps(loadedInfo);
            supportedRoleProps = StyleUtilities.CreateSupportedRoleProps(loadedInfo);
            registeredComponentProps = StyleUtilities.CreateCustomPropertyTable(loadedInfo);
            registeredSharedObjProps = StyleUtilities.CreateSharedCustomPropertyTable(loadedInfo);

            // Hook into the AssemblyLoad event so we can process all of the assembly-level
            // attributes.
            //
            Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();

            // we know all of the assemblies that are currently loaded, so we can process those now.  so add
            // them to the list that gets processed when StyleManager.Load is called.
            foreach (Assembly assembly in loadedAssemblies)
            {
                assemblyList.Add(assembly);
            }
            // Both version counters are 0 before this, so raising this one makes the first
            // ProcessLoadedAssemblies call drain the assemblies just queued.
            ++loadedAssemblyVersion;

            try
            {
                // do this in a try/catch.  hooking the event needs permission to control the app domain,
                // but the product needs to continue to work even if that permission isn't available.
                //
                SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.ControlAppDomain);
                // Assert lets the subscription proceed on behalf of callers further up the stack
                // that lack ControlAppDomain; a SecurityException still lands in the catch below.
                permission.Assert();

                StyleManager.HookAssemblyLoad();

                hookedAssemblyLoad = true;
            }
            catch (SecurityException)
            {
                // Without the hook, the assemblies queued above are remembered so
                // VerifyStyleInformationRegistered does not queue them a second time.
                hookedAssemblyLoad = false;

                reviewedAssemblies = new Dictionary<Assembly, object>();
                for (int i = 0; i < loadedAssemblies.Length; i++)
                    reviewedAssemblies.Add(loadedAssemblies[i], null);
            }
        }

        #endregion  // Static Constructor

        #region Private Constructor

        /// <summary>
        /// Instances are created only by StyleSetLibrary.GetStyleManager, one per style name per
        /// library. The caches start empty and the style set is resolved lazily on first use; an
        /// instance made for DisabledStyleNameId stays disabled for its whole life.
        /// </summary>
        private StyleManager(String styleName, StyleSetLibrary owningLibrary)
		{
			this.styleName = styleName;
            this.componentStyleTable = StyleUtilities.CreateHashtable<string, ComponentStyleCache>();
            this.sharedObjectTable = StyleUtilities.CreateHashtable<string, SharedObjectCache>();
            this.isStylingDisabled = styleName == DisabledStyleNameId;
            this.owningLibrary = owningLibrary;
		}

		#endregion // Constructor

		#region Properties
		#region Public Properties

        /// <summary>
        /// Gets the current default <see cref="StyleManager"/>.
        /// </summary>
		public static StyleManager Default
		{
			// Resolves the manager for the default style name in the default library, through the
			// calling thread's copy of that library.
			get { return StyleManager.FromName(null); }
		}

        /// <summary>
        /// Gets or sets the default style set name.
        /// </summary>
        public static String DefaultStyleSetName
        {
            // Both accessors go to the global table, not the thread copy, so a value just set
            // reads back at once, while style lookups on each thread pick it up on their next
            // sync.
            get { return StyleManager.GetDefaultStyleSetName(null); }
            set { StyleManager.SetDefaultStyleSetName(null, value); }
        }

        /// <summary>
        /// Gets the current default style set name for the specified style library.
        /// </summary>
        /// <param name="styleLibraryName">The name of the style library. Null for the default library.</param>
        /// <returns>The default style set name, or null if the library is not known.</returns>
        public static String GetDefaultStyleSetName( String styleLibraryName )
        {
            // Returns null without creating anything when no global library exists yet under that
            // name.
            String defaultStyleSet = null;
            lock ( GlobalStyleLock )
            {
                styleLibraryName = NormalizeLibrary( styleLibraryName );
                StyleSetLibrary styleSetLibrary;
                if ( StyleManager.globalStyleSetLibraries != null && StyleManager.globalStyleSetLibraries.TryGetValue( styleLibraryName, out styleSetLibrary ) )
                {
                    defaultStyleSet = styleSetLibrary.DefaultStyleSetName;
                }
            }

            return defaultStyleSet;
        }

        /// <summary>
        /// Sets the default style set name for the specified style library.
        /// </summary>
        /// <param name="styleLibraryName">The name of the style library. Null for the default library.</param>
        /// <param name="newDefaultStyleSetName">The new default style set name.</param>
        public static void SetDefaultStyleSetName( String styleLibraryName, String newDefaultStyleSetName )
        {
            // Creates the global library if it is missing. Only a real change, compared with
            // StyleUtilities.AreEqual, bumps the versions and raises StyleChanged; setting the
            // current name again does nothing. A later Load or Reset of the same library
            // overwrites this name with the library's own default.
            bool invokeStyleChange = false;
            lock ( GlobalStyleLock )
            {
                styleLibraryName = NormalizeLibrary( styleLibraryName );
                StyleSetLibrary styleSetLibrary = StyleManager.GetGlobalLibrary( styleLibraryName );
                if( !StyleUtilities.AreEqual( newDefaultStyleSetName, styleSetLibrary.DefaultStyleSetName ) )
                {
                    styleSetLibrary.DefaultStyleSetName = newDefaultStyleSetName;
                    // Both counters must move: globalStyleVersion makes every thread resync, and
                    // the library Version makes that sync copy this library's settings.
                    StyleManager.globalStyleVersion++;
                    styleSetLibrary.Version++;
                    invokeStyleChange = true;
                }
            }

            if ( invokeStyleChange )
            {
                // Raised after the lock is released, so handlers run without GlobalStyleLock held.
                StyleManager.OnStyleChanged( styleLibraryName );
            }
        }

        /// <summary>
        /// Compares the global counter with this thread's snapshot without a lock; it serves only
        /// as a cheap pre-check before SyncThreadStyleInfoImpl checks again under the lock.
        /// </summary>
        internal static bool HasApplicationStyleChanged
        {
            get { return StyleManager.globalStyleVersion != threadStyleVersion; }
        }

		/// <summary>
		/// Goes through the StyleSetInfo property, so reading it may sync the thread and rebuild
		/// this instance first.
		/// </summary>
		internal bool IsEmpty
		{
            get { return this.StyleSetInfo.IsEmpty; }
		}

        /// <summary>
        /// Exposes the assembly queue counter so callers can tell whether more assemblies have been
        /// queued since they last looked.
        /// </summary>
        internal static int LoadedAssemblyVersion
        {
            get { return StyleManager.loadedAssemblyVersion; }
        }

        #region Office2007ColorScheme

        /// <summary>
        /// Loading or resetting the default library overwrites this field directly from the
        /// library, bypassing the setter below.
        /// </summary>
        static Office2007ColorScheme office2007ColorScheme = Office2007ColorScheme.Default;

        /// <summary>
        /// Gets or sets the color scheme to use when <see cref="StyleSetName"/> is one of the <see cref="Office2007StyleSet"/> constants
        /// and <see cref="StyleSetName"/> is not explicitly set.
        /// </summary>
        public static Office2007ColorScheme Office2007ColorScheme
        {
            // A change makes the color table recompute its resolved values; assigning the current
            // value does nothing. The setter does not touch globalStyleVersion.
            get { return office2007ColorScheme; }
            set 
            {
                if( value != office2007ColorScheme )
                {
                    office2007ColorScheme = value;
                    Office2007ColorTable.UpdateResolvedValues(true, true);
                }
            }
        }

        #endregion	//Office2007ColorScheme

        #region Office2007CustomBlendColor

        /// <summary>
        /// Like the scheme field above, this is overwritten by LoadHelper for the default library
        /// and starts as Color.Empty.
        /// </summary>
        static Color office2007CustomBlendColor = Color.Empty;

        /// <summary>
        /// Gets or sets the custom color that is used to tint the colors specified in the various themes used for the <see cref="StyleManager.Office2007ColorScheme"/>.
        /// </summary>
        public static Color Office2007CustomBlendColor
        {
            get { return office2007CustomBlendColor; }
            set 
            {
                // Only a different color triggers the recompute; Color equality compares the
                // stored values, so a named color and an identical plain ARGB color can still
                // count as different.
                if( value != office2007CustomBlendColor )
                {
                    office2007CustomBlendColor = value; 
                    Office2007ColorTable.UpdateResolvedValues(true, true);
                }
            }
        }

        #endregion	//Office2007CustomBlendColor

		#region Office2010ColorScheme

		/// <summary>
		/// Overwritten by LoadHelper for the default library; the setter below recomputes that
		/// color table only on a real change.
		/// </summary>
		static Office2010ColorScheme office2010ColorScheme = Office2010ColorScheme.Default;

		/// <summary>
		/// Gets or sets the color scheme to use when <see cref="StyleSetName"/> is one of the <see cref="Office2010StyleSet"/> constants
		/// and <see cref="StyleSetName"/> is not explicitly set.
		/// </summary>
		public static Office2010ColorScheme Office2010ColorScheme
		{
			get { return office2010ColorScheme; }
			set
			{
				if (value != office2010ColorScheme)
				{
					office2010ColorScheme = value;
					Office2010ColorTable.UpdateResolvedValues(true, true);
				}
			}
		}

		#endregion	//Office2010ColorScheme

		#region Office2010CustomBlendColor

		/// <summary>
		/// Overwritten by LoadHelper for the default library and starts as Color.Empty.
		/// </summary>
		static Color office2010CustomBlendColor = Color.Empty;

		/// <summary>
		/// Gets or sets the custom color that is used to tint the colors specified in the various themes used for the <see cref="StyleManager.Office2010ColorScheme"/>.
		/// </summary>
		public static Color Office2010CustomBlendColor
		{
			get { return office2010CustomBlendColor; }
			set
			{
				if (value != office2010CustomBlendColor)
				{
					office2010CustomBlendColor = value;
					Office2010ColorTable.UpdateResolvedValues(true, true);
				}
			}
		}

		#endregion	//Office2010CustomBlendColor

        #region Office2013ColorScheme

        /// <summary>
        /// Overwritten by LoadHelper for the default library together with the blend color and
        /// theme below.
        /// </summary>
        static Office2013ColorScheme office2013ColorScheme = Office2013ColorScheme.Default;

        /// <summary>
        /// Gets or sets the color scheme to use when <see cref="StyleSetName"/> is one of the <see cref="Office2013StyleSet"/> constants
        /// and <see cref="StyleSetName"/> is not explicitly set.
        /// </summary>
        public static Office2013ColorScheme Office2013ColorScheme
        {
            get { return office2013ColorScheme; }
            set
            {
                if (value != office2013ColorScheme)
                {
                    office2013ColorScheme = value;
                    Office2013ColorTable.UpdateResolvedValues(true, true);
                }
            }
        }

        #endregion //Office2013ColorScheme

        #region Office2013CustomBlendColor

        /// <summary>
        /// Overwritten by LoadHelper for the default library and starts as Color.Empty.
        /// </summary>
        static Color office2013CustomBlendColor = Color.Empty;

        /// <summary>
        /// Gets or sets the custom color that is used to tint the colors specified in the various themes used for the <see cref="StyleManager.Office2013ColorScheme"/>.
        /// </summary>
        public static Color Office2013CustomBlendColor
        {
            get { return office2013CustomBlendColor; }
            set
            {
                if (value != office2013CustomBlendColor)
                {
                    office2013CustomBlendColor = value;
                    Office2013ColorTable.UpdateResolvedValues(true, true);
                }
            }
        }

        #endregion //Office2013CustomBlendColor

        #region Office2013Theme

        /// <summary>
        /// The theme shares its color table with the scheme and blend color above, so changing it
        /// triggers the same recompute.
        /// </summary>
        static Office2013Theme office2013Theme = Office2013Theme.Default;

        /// <summary>
        /// Gets or sets the theme to use when <see cref="StyleSetName"/> is one of the <see cref="Office2013StyleSet"/> constants
        /// and <see cref="StyleSetName"/> is not explicitly set.
        /// </summary>
        public static Office2013Theme Office2013Theme
        {
            get { return office2013Theme; }
            set
            {
                // As with the other color settings, only a different value triggers the recompute.
                if (value != office2013Theme)
                {
                    office2013Theme = value;
                    Office2013ColorTable.UpdateResolvedValues(true, true);
                }
            }
        }

        #endregion //Office2013Theme

		#endregion // Public Properties
		#region Internal Properties

        /// <summary>
        /// Double-checked lazy creation: the unlocked null test skips the lock once the table
        /// exists, and the second test under InstanceStyleLock keeps two threads from each creating
        /// a table. It starts with room for 20 roles.
        /// </summary>
        private StyleUtilities.StyleHashtable<string, UIRole> RoleTable
        {
            get
            {
                if ( this.roleTable == null )
                {
                    lock ( this.InstanceStyleLock )
                    {
                        if ( this.roleTable == null )
                        {
                            this.roleTable = StyleUtilities.CreateHashtable<string, UIRole>( 20 );
                        }
                    }
                }

                return this.roleTable;
            }
        }

        /// <summary>
        /// No lock is needed because the field is thread-static and only the current thread can
        /// reach this table.
        /// </summary>
        private static StyleUtilities.StyleHashtable<string, StyleSetLibrary> ThreadStyleSetLibraries
        {
            get
            {
                if ( StyleManager.threadStyleSetLibraries == null )
                {
                    StyleManager.threadStyleSetLibraries = StyleUtilities.CreateHashtable<string, StyleSetLibrary>( 3 );
                }

                return StyleManager.threadStyleSetLibraries;
            }
        }

        /// <summary>
        /// Every read revalidates first, so callers get the style set for the thread's current
        /// version rather than a stale one.
        /// </summary>
        private StyleSetInfo StyleSetInfo
        {
            get
            {

                this.VerifyStyleSetInfo();
                return this.styleSet;
            }
        }

		/// <summary>
		/// Sum of this instance's snapshot and the global counter, so it moves whenever either
		/// changes. Example: snapshot 3 and global 3 give 6; after one global change the global is
		/// 4 and this reads 7 even before the instance resyncs, then 8 once VerifyStyleSetInfo
		/// copies the new snapshot.
		/// </summary>
		internal int StyleVersion
		{
			get { return this.styleVersion + StyleManager.globalStyleVersion; }
		}

		#endregion Internal Properties
		#region Public Interface Implementation

        /// <summary>
        /// Gets the version number of the StyleSetInfo for this StyleManager.
        /// </summary>
        public int Version
        {
            get { return this.StyleVersion; }
        }

		#endregion Public Interface Implementation
		#endregion Properties

        #region Methods
        #region Static Methods
        #region Non-Interface

        /// <summary>
        /// Returns a copy of the library as loaded globally, never null: an empty StyleLibraryInfo
        /// when none is loaded. Null or empty maps to DefaultLibraryId here, as NormalizeLibrary
        /// does elsewhere.
        /// </summary>
        internal static StyleLibraryInfo CloneGlobalStyleLibraryInfo( String styleLibraryName )
        {
            lock ( GlobalStyleLock )
            {
                if (String.IsNullOrEmpty(styleLibraryName))
                    styleLibraryName = DefaultLibraryId;

                StyleLibraryInfo styleLibraryInfo = null;
                StyleSetLibrary styleSetLibrary;
                if ( StyleManager.globalStyleSetLibraries != null &&
                     StyleManager.globalStyleSetLibraries.TryGetValue( styleLibraryName, out styleSetLibrary ) )
                {
                    if ( styleSetLibrary.LibraryInfo != null )
                    {
                        styleLibraryInfo = styleSetLibrary.LibraryInfo.Clone();
                        // The clone's DefaultStyleSet follows the global default name. Example: a
                        // default of a name the library contains is copied in; a non-empty name it
                        // lacks clears the value; a null or empty name leaves the cloned value
                        // alone.
                        if( styleLibraryInfo.HasStyleSet( styleSetLibrary.DefaultStyleSetName ) )
                        {
                            styleLibraryInfo.DefaultStyleSet = styleSetLibrary.DefaultStyleSetName;
                        }
                        else if ( styleSetLibrary.DefaultStyleSetName != null && styleSetLibrary.DefaultStyleSetName.Length > 0 )
                        {
                            // the default style set name is not part of this library, so it is cleared
                            // rather than pointing at a style set that will never be used.
                            //
                            styleLibraryInfo.DefaultStyleSet = null;
                        }
                    }
                }

                if ( styleLibraryInfo == null )
                {
                    // ensure that we always return a StyleLibraryInfo
                    styleLibraryInfo = new StyleLibraryInfo();
                }
                return styleLibraryInfo;
            }
        }

        /// <summary>
        /// Returns the merged component style from the cache, building it on first request for that
        /// component name under the current style set.
        /// </summary>
        internal ComponentStyleInfo CreateComponentStyleInfo(ComponentRole componentRole)
        {
			ComponentStyleCache componentStyleCache = this.GetComponentStyleCache( componentRole.Name );
            return componentStyleCache.MergedInfo;
        }

        /// <summary>
        /// Walks from the resolved style set through each GetBasedOnStyleSet parent, merging the
        /// component's own entry and then the style set itself at each level. With A based on B the
        /// order is A's component entry, A, B's entry, B; which value wins on overlap is up to
        /// ComponentStyleInfo.Merge. The empty style set instead yields a fresh info marked
        /// ControlOnly.
        /// </summary>
        private ComponentStyleCache CreateComponentStyleCache(String componentName)
        {
            StyleSetInfo nextStyleSet = this.StyleSetInfo;
            ComponentStyleInfo mergedInfo;
            if( null != nextStyleSet )
            {
                mergedInfo = new ComponentStyleInfo();

                // The empty style set has nothing to inherit from, so only the control's
                // own settings are used in that case.
                //
                if (nextStyleSet != StyleSetInfo.Empty)
                {
                    while( null != nextStyleSet )
                    {
                        ComponentStyleInfo next = nextStyleSet.GetComponentStyle( componentName );

                        mergedInfo.Merge( next );
                        mergedInfo.Merge( nextStyleSet );

                        nextStyleSet = nextStyleSet.GetBasedOnStyleSet();
                    }
                }
                else
                    mergedInfo.ResolutionOrder = ResolutionOrder.ControlOnly;
            }
            else
            {
                mergedInfo = ComponentStyleInfo.Empty;
            }

			ComponentStyleCache newCache = new ComponentStyleCache( componentName, mergedInfo );
			// Stored while the caller holds InstanceStyleLock; GetComponentStyleCache reads it
			// back from the table.
			this.componentStyleTable[componentName] = newCache;

			return newCache;
        }

        /// <summary>
        /// Same based-on walk as for components, but only the shared object's own entries are
        /// merged, not the style set. An empty style set short-circuits to
        /// SharedObjectStyleInfo.Empty.
        /// </summary>
        private SharedObjectCache CreateSharedObjectCache( String sharedObjectName )
        {
            StyleSetInfo nextStyleSet = this.StyleSetInfo;
            SharedObjectStyleInfo mergedInfo;

            if ( null != nextStyleSet && !this.StyleSetInfo.IsEmpty )
            {
                mergedInfo = new SharedObjectStyleInfo();

                while ( null != nextStyleSet )
                {
                    SharedObjectStyleInfo next = nextStyleSet.GetSharedObject( sharedObjectName );

                    mergedInfo.Merge( next );

                    nextStyleSet = nextStyleSet.GetBasedOnStyleSet();
                }
            }
            else
            {
                mergedInfo = SharedObjectStyleInfo.Empty;
            }

            SharedObjectCache newCache = new SharedObjectCache( sharedObjectName, mergedInfo );
            this.sharedObjectTable[sharedObjectName] = newCache;

            return newCache;
        }

        /// <summary>
        /// Maps simpleType names in the embedded schema to the types whose member names become that
        /// type's allowed values in GetSchema. Cursors is not an enum; GetSchema lists its public
        /// static Cursor properties instead.
        /// </summary>
        private static Dictionary<String, Type> CreateEnumReplacementTable()
        {
            Dictionary<String, Type> enumReplacements = new Dictionary<String, Type>();

            enumReplacements["gradientAlignmentEnum"] = typeof(GradientAlignment);
            enumReplacements["gradientStyleEnum"] = typeof(GradientStyle);
            enumReplacements["backHatchStyleEnum"] = typeof(BackHatchStyle);
            enumReplacements["imageBackgroundOriginEnum"] = typeof(ImageBackgroundOrigin);
            enumReplacements["imageBackgroundStyleEnum"] = typeof(ImageBackgroundStyle);
            enumReplacements["textTrimmingEnum"] = typeof(TextTrimming);
            enumReplacements["alphaEnum"] = typeof(Alpha);
            enumReplacements["defaultablBoolEnum"] = typeof(DefaultableBoolean);
            enumReplacements["vAlignEnum"] = typeof(VAlign);
            enumReplacements["hAlignEnum"] = typeof(HAlign);
            enumReplacements["roleStateEnum"] = typeof(RoleState);
            enumReplacements["viewStyleEnum"] = typeof(ViewStyle);
            enumReplacements["resolutionOrderEnum"] = typeof(ResolutionOrder);
            enumReplacements["borderStyleEnum"] = typeof(UIElementBorderStyle);
            enumReplacements["buttonStyleEnum"] = typeof(UIElementButtonStyle);
            enumReplacements["cursorEnum"] = typeof( Cursors );
            enumReplacements["headerStyleEnum"] = typeof(HeaderStyle);
            enumReplacements["office2007ColorSchemeEnum"] = typeof(Office2007ColorScheme);
			enumReplacements["office2010ColorSchemeEnum"] = typeof(Office2010ColorScheme);
			enumReplacements["office2013ColorSchemeEnum"] = typeof(Office2013ColorScheme);

            return enumReplacements;
        }

        /// <summary>
        /// Only the sizing pass. It walks every style set in the based-on chain and, in each, the
        /// role and all its ancestors, ORing together which states and which properties are set
        /// anywhere. Those two masks then drive CreateMergedStyleInfo, which fills the values
        /// starting again from the first style set.
        /// </summary>
        internal StyleInfo CreateStyleInfo(UIRole role)
        {
            if (null != role && false == role.IsEmpty)
            {
                StyleSetInfo curr = this.StyleSetInfo;

                if (null != curr)
                {
                    StyleSetInfo styleSetInfo = curr;
                    // Both masks start at 0, so a role with no style data anywhere produces a
                    // StyleInfo with no states and no properties.
                    RoleState mergedStates = 0;
                    StyleProperty mergedProperties = 0;

                    bool hasRoleSpecificAppearance = false;
                    while (null != curr)
                    {
                        string roleName = role.Name;

                        bool firstPass = true;

                        // there's no way to know whether there is an appearance set at the actual role
                        // other than going through the hierarchy.  (even then we're making an assumption)
                        //
                        while (null != roleName)
                        {
                            StyleInfo nextStyleAtRoleLevel = curr.GetStyle(roleName);

                            if (null != nextStyleAtRoleLevel && false == nextStyleAtRoleLevel.IsEmpty)
                            {
                                // Only the role's own entry counts as role-specific, and only if
                                // it sets states. firstPass resets for each style set, so an entry
                                // for the role in a based-on set counts too, while states set only
                                // on a parent role never do.
                                if (firstPass && 0 != nextStyleAtRoleLevel.StateFlags)
                                    hasRoleSpecificAppearance = true;

                                mergedStates = mergedStates | nextStyleAtRoleLevel.StateFlags;
                                mergedProperties = mergedProperties | nextStyleAtRoleLevel.PropertyFlags;
                            }

                            firstPass = false;
                            // Climb to the parent role; GetParentRole yields null past the root,
                            // which ends this loop.
                            roleName = GetParentRole(roleName);
                        }

                        // Move to the style set this one is based on; the chain ends when there is
                        // none.
                        curr = curr.GetBasedOnStyleSet();
                    }

                    // Make a note whether specific role states were specified for this
                    // role. This will help clients manage the appearance as they can better
                    // determine whether there was an appearance specified directly for the 
                    // UI Role versus from a control.
                    //
                    role.HasRoleSpecificAppearance = hasRoleSpecificAppearance;

                    // from this point on, all of the property values need to be retrieved from the same style (in other words another call
                    // to CreateStyleInfo may create a new object for this style set).  also note, we need to deal with all of the style sets.  
                    // we cannot change the actual instances we got the mergedStates and mergedProperties from.
					return CreateMergedStyleInfo( role.Name, styleSetInfo, mergedStates, mergedProperties, StyleMergeCategories.All );
                }
            }

            // A null or empty role, or no style set, yields StyleInfo.Empty and leaves the role's
            // flags untouched.
            return StyleInfo.Empty;
        }

        /// <summary>
        /// Builds the merged style for exactly the given states with no style properties, since the
        /// property mask is 0; categories decide whether ancestor roles, based-on sets and
        /// resources contribute.
        /// </summary>
        internal static StyleInfo CreateStyleInfo( String roleName, StyleSetInfo styleSet, RoleState state, StyleMergeCategories categories )
        {
            return CreateMergedStyleInfo( roleName, styleSet, state, 0, categories );
        }

        /// <summary>
        /// Two passes over the same walk. The first ORs together, per requested state, which
        /// appearance properties appear anywhere, so each state's value array can be allocated at
        /// its exact size; the second copies values into those arrays with
        /// StyleUtilities.MergeArrays. The walk order is the same in both passes, which keeps the
        /// packed slots consistent.
        /// </summary>
        private static StyleInfo CreateMergedStyleInfo( String initialRoleName, StyleSetInfo styleSet, RoleState mergedStates, StyleProperty mergedProperties, StyleMergeCategories categories )
        {
            // Arrays are packed: one slot per set bit rather than per possible flag. Example: a
            // state mask with three bits set gives three StateInfo slots, and a property mask with
            // five bits gives five value slots.
            int stateCount = StyleUtilities.GetBitCount(mergedStates);
            int propertyCount = StyleUtilities.GetBitCount(mergedProperties);
            AppearancePropFlags[] mergedPropFlags = new AppearancePropFlags[stateCount];
            Object[][] mergedAppearanceValues = new Object[stateCount][];
            Object[] mergedPropValues = new Object[propertyCount];

            String currentRole = initialRoleName;
            StyleLibraryInfo styleLibrary = styleSet.Owner;

            // first get a list of the properties set in this StyleInfo. these are used to cache
            // and optimize retrieving values.
            //
            StyleSetInfo firstStyleSet = styleSet;

            // Without Descendants only the initial role is read; without BasedOnStyleSets only the
            // first style set is read; without Resources the state resources are ignored.
            bool resources = (categories & StyleMergeCategories.Resources) != 0;
            bool descendants = (categories & StyleMergeCategories.Descendants) != 0;
            bool basedOnStyleSets = (categories & StyleMergeCategories.BasedOnStyleSets) != 0;

            while (null != styleSet)
            {
                while (null != currentRole)
                {
                    StyleInfo currentStyle = styleSet.GetStyle(currentRole);

                    if (null != currentStyle && false == currentStyle.IsEmpty)
                    {
                        // Scans from the lowest bit upward and clears each handled bit, so the
                        // loop ends as soon as no requested state remains rather than after every
                        // bit position.
                        long mask = 1L;
                        // Only states that this style sets and the caller requested are handled;
                        // other states on the style are ignored.
                        long stateFlags = (long)currentStyle.StateFlags & (long)mergedStates;

                        while (0 != stateFlags)
                        {
                            if (0 != (stateFlags & mask))
                            {
                                // turn it off
                                stateFlags = stateFlags ^ mask;

                                // Turns the single-bit mask into its slot within the packed
                                // arrays, which are sized by the bit count of mergedStates, so
                                // every requested state has exactly one slot.
                                int index = StyleUtilities.IndexOfBit(mask, (long)mergedStates);

                                // get the StateInfo for this role
                                StateInfo nextState = currentStyle.GetState((RoleState)mask);

                                // merge the prop flags - we may need this to determine which elements to allocate
                                mergedPropFlags[index] = mergedPropFlags[index] | nextState.AppearanceFlags;

                                // handle other roles
                                if (nextState.HasResources && resources)
                                {
                                    // Resource names are looked up in the style set's owning
                                    // library and unknown ones are skipped. Their flags are merged
                                    // too, so the arrays also have room for values that come only
                                    // from resources.
                                    int resourceCount = nextState.Resources.Count;
                                    for (int i = 0; i < resourceCount; i++)
                                    {
                                        ResourceInfo resource = styleLibrary.GetResource(nextState.Resources[i]);

                                        if (null != resource)
                                        {
                                            // merge the prop flags - we may need this to determine which elements to allocate
                                            mergedPropFlags[index] = mergedPropFlags[index] | resource.AppearanceFlags;
                                        }
                                    }
                                }
                            }

                            mask = mask << 1;
                        }
                    }

                    // Without Descendants the role loop stops after the initial role.
                    if (!descendants)
                        break;

                    currentRole = GetParentRole(currentRole);
                }

                // Reset the role before moving to the based-on style set, so each set is walked
                // from the same starting role.
                currentRole = initialRoleName;
                if (!basedOnStyleSets)
                    break;

                styleSet = styleSet.GetBasedOnStyleSet();
            }

            // now go through and prepopulate the arrays to the proper size
            for (int i = 0; i < mergedPropFlags.Length; i++)
            {
                // Each state's array gets one slot per appearance flag merged in the first pass.
                mergedAppearanceValues[i] = new object[StyleUtilities.GetBitCount(mergedPropFlags[i])];
            }

			// reset the reference to the styleset
			styleSet = firstStyleSet;

            while (null != styleSet)
            {
                while (null != currentRole)
                {
                    StyleInfo currentStyle = styleSet.GetStyle(currentRole);
                    if (null != currentStyle && false == currentStyle.IsEmpty)
                    {
                        // Style property values are merged only when any were requested; through
                        // the static CreateStyleInfo the mask is 0 and this is skipped.
                        if (0 != mergedProperties)
                            StyleUtilities.MergeArrays(currentStyle.PropertyValues, (int)currentStyle.PropertyFlags, mergedPropValues, (int)mergedProperties);

                        long mask = 1L;
                        long stateFlags = (long)currentStyle.StateFlags & (long)mergedStates;

                        while (0 != stateFlags)
                        {
                            if (0 != (stateFlags & mask))
                            {
                                // turn it off
                                stateFlags = stateFlags ^ mask;

                                int index = StyleUtilities.IndexOfBit(mask, (long)mergedStates);
                                // get the StateInfo for this role
                                StateInfo nextState = currentStyle.GetState((RoleState)mask);

                                // At each level the state's own values are merged before its
                                // resources.
                                StyleUtilities.MergeArrays(nextState.AppearanceValues, (long)nextState.AppearanceFlags,
                                    mergedAppearanceValues[index], (long)mergedPropFlags[index]);

                                // handle other roles
                                if (nextState.HasResources && resources)
                                {
                                    int resourceCount = nextState.Resources.Count;
                                    for (int i = 0; i < resourceCount; i++)
                                    {
                                        ResourceInfo resource = styleLibrary.GetResource(nextState.Resources[i]);
                                        if (null != resource)
                                            StyleUtilities.MergeArrays(resource.AppearanceValues, (long)resource.AppearanceFlags,
                                                mergedAppearanceValues[index], (long)mergedPropFlags[index]);
                                    }
                                }
                            }

                            mask = mask << 1;
                        }
                    }

                    if (!descendants)
                        break;

                    currentRole = GetParentRole(currentRole);
                }

                currentRole = initialRoleName;
                if (!basedOnStyleSets)
                    break;

                styleSet = styleSet.GetBasedOnStyleSet();
            }

            // Wrap each state's flags and values in the order of their slots.
            StateInfo[] resultStates = new StateInfo[stateCount];
            for (int i = 0; i < stateCount; i++)
                resultStates[i] = new StateInfo(mergedPropFlags[i], mergedAppearanceValues[i]);

            // The result carries the same state and property masks that were used to pack the
            // arrays.
            return new StyleInfo(mergedStates, resultStates, mergedProperties, mergedPropValues);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void DisableDesignerDefaultStyleSetName()
        {
            StyleManager.DisableDesignerDefaultStyleSetName( null );
        }

        /// <summary>
        /// Decrements the library's designer-default counter. The library Version always changes,
        /// but the global counter moves and StyleChanged fires only when the count reaches exactly
        /// 0, where UseDesignerDefaultStyleSetName turns false. Example: after two Enable calls the
        /// count is 2; the first Disable leaves 1 and raises nothing, the second reaches 0 and
        /// raises.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void DisableDesignerDefaultStyleSetName( String styleLibraryName )
        {
            bool invokeStyleChange = false;
            lock ( GlobalStyleLock )
            {
                StyleSetLibrary styleSetLibrary = StyleManager.GetGlobalLibrary( styleLibraryName );
                styleSetLibrary.UseDesignerDefaultStyleCount -= 1;
                styleSetLibrary.Version++;
                // The equality test means a count that goes below 0 on an extra call raises
                // nothing.
                invokeStyleChange = 0 == styleSetLibrary.UseDesignerDefaultStyleCount;
                if ( invokeStyleChange )
                {
                    StyleManager.globalStyleVersion++;
                }
            }

            if ( invokeStyleChange )
            {
                StyleManager.OnStyleChanged( styleLibraryName );
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void EnableDesignerDefaultStyleSetName()
        {
            StyleManager.EnableDesignerDefaultStyleSetName( null );
        }

        /// <summary>
        /// Mirror of Disable: the global counter moves and StyleChanged fires only on the step from
        /// 0 to 1, where UseDesignerDefaultStyleSetName becomes true; later calls only bump the
        /// count and the library Version.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void EnableDesignerDefaultStyleSetName( String styleLibraryName )
        {
            bool invokeStyleChange = false;
            lock ( GlobalStyleLock )
            {
                StyleSetLibrary styleSetLibrary = StyleManager.GetGlobalLibrary( styleLibraryName );
                // Tested before the increment, so only the call that starts from 0 announces a
                // change.
                invokeStyleChange = styleSetLibrary.UseDesignerDefaultStyleCount == 0;
                if ( invokeStyleChange )
                {
                    StyleManager.globalStyleVersion++;
                }
                styleSetLibrary.UseDesignerDefaultStyleCount += 1;
                styleSetLibrary.Version++;
            }

            if ( invokeStyleChange )
            {
                StyleManager.OnStyleChanged( styleLibraryName );
            }
        }

        /// <summary>
        /// Returns the <see cref="StyleManager"/> for the specified style set name, or the default one when the name is null.
        /// </summary>
        ///
        /// <param name="styleName">The <see cref="StyleSetInfo"/> name to match. 
        ///
        /// </param>
        public static StyleManager FromName(String styleName)
        {
            // Passing null as the library name selects the default library.
            return FromName(styleName, null);
        }

        /// <summary>
        /// Returns the <see cref="StyleManager"/> for the specified style set name, or the default one when the name is null.
        /// </summary>
        ///
        /// <param name="styleName">The <see cref="StyleSetInfo"/> name to match. 
        /// </param>
        /// <param name="styleLibraryName">The name of the style library that the style belongs to. For the default library pass null. </param>
        public static StyleManager FromName(String styleName, string styleLibraryName)
        {
            // Null or empty collapses to DefaultStyleNameId, so all such calls share one instance
            // per library per thread.
            if (null == styleName || 0 == styleName.Length)
                styleName = DefaultStyleNameId;

            // The lookup goes through the calling thread's library, which GetLibrary first syncs
            // with the global state; managers are therefore per thread.
            StyleSetLibrary library = StyleManager.GetLibrary( styleLibraryName );
            return library.GetStyleManager( styleName );
        }

        /// <summary>
        /// Returns the <see cref="StyleManager"/> used by the specified component.
        /// </summary>
        ///
        /// <param name="component">The component whose style manger is requested. 
        ///
        /// </param>
        public static StyleManager FromComponentRole(ComponentRole component)
        {
            // A null component yields the default manager of the default library.
            String styleName = null;
            if (null != component)
            {
                // Disabled components always get the disabled manager. Enabled ones get the name
                // resolved without the default fallback; when that is null, FromName turns it into
                // the default manager, which applies the fallback itself.
                if (component.Enabled)
                {
                    SyncThreadStyleInfo();
                    styleName = StyleManager.GetResolvedStyleSetName( component, false );
                }
                else
                {
                    styleName = StyleManager.DisabledStyleNameId;
                }
            }

            return FromName(styleName, component == null ? null : component.StyleLibraryName );
        }

        /// <summary>
		/// Returns the value of the specified <see cref="ComponentRole" /> property.
		/// </summary>
		/// <param name="componentRoleName">The <see cref="ComponentRole"/> name.</param>
		/// <param name="propertyName">The name of the property. Component properties are defined by the controls providing them and should be so noted in the control's documentation. This parameter has to exactly match the property defined, including case.</param>
		public object GetComponentPropertyValue(String componentRoleName, string propertyName)
		{
			// Each property is converted once per component cache and kept until the next style
			// change clears the caches.
			ComponentStyleCache componentStyleCache = this.GetComponentStyleCache( componentRoleName );

            return componentStyleCache.GetProperty(propertyName);
        }

        /// <summary>
        /// Get-or-create on the global table. It takes no lock itself; every caller holds
        /// GlobalStyleLock.
        /// </summary>
        private static StyleSetLibrary GetGlobalLibrary( String styleLibraryName )
        {
            styleLibraryName = NormalizeLibrary( styleLibraryName );
            if ( globalStyleSetLibraries == null )
            {
                globalStyleSetLibraries = StyleUtilities.CreateHashtable<string, StyleSetLibrary>( 2 );
            }

            StyleSetLibrary styleSetLibrary;
            if ( !globalStyleSetLibraries.TryGetValue( styleLibraryName, out styleSetLibrary ) )
            {
                styleSetLibrary = new StyleSetLibrary( styleLibraryName );
                globalStyleSetLibraries.Add( styleLibraryName, styleSetLibrary );
            }

            return styleSetLibrary;
        }

        /// <summary>
        /// Same get-or-create but on the calling thread's table, after syncing it, so no lock is
        /// needed. A library created here for a name with no global entry has no LibraryInfo, so
        /// its managers resolve to the empty style set.
        /// </summary>
        internal static StyleSetLibrary GetLibrary( String styleLibraryName )
        {
            SyncThreadStyleInfo();
            styleLibraryName = NormalizeLibrary( styleLibraryName );
            StyleSetLibrary styleSetLibrary;
            // A thread copy created by the sync has the global name and settings, so this branch
            // runs only for names the global table does not have.
            if ( !StyleManager.ThreadStyleSetLibraries.TryGetValue( styleLibraryName, out styleSetLibrary ) )
            {
                styleSetLibrary = new StyleSetLibrary( styleLibraryName );

                StyleManager.ThreadStyleSetLibraries.Add( styleLibraryName, styleSetLibrary );
            }

            return styleSetLibrary;
        }

        /// <summary>
		/// Returns the value of the specified <see cref="ComponentRole" /> property.
		/// </summary>
		/// <param name="componentRole">The <see cref="ComponentRole"/> to which the shared object belongs.</param>
        /// <param name="sharedObjectName">The <see cref="SharedObjectStyleInfo.ObjectName"/> property of the object which contains the property.</param>
        /// <param name="propertyName">The name of the property. Component properties are defined by the controls providing them and should be so noted in the control's documentation. This parameter has to exactly match the property defined, including case.</param>
        public object GetSharedObjectPropertyValue( ComponentRole componentRole, String sharedObjectName, string propertyName )
        {
            // The shared object is looked up by name in this manager's current style set.
            if ( componentRole == null )
                throw new ArgumentNullException( "componentRole" );

            SharedObjectCache sharedObjectCache = this.GetSharedObjectCache( sharedObjectName );

            return sharedObjectCache.GetProperty( propertyName );
        }

		/// <summary>
		/// Verifying first may clear the table; the cache is then created under InstanceStyleLock
		/// with the usual double check, and the final read happens outside the lock.
		/// </summary>
		private ComponentStyleCache GetComponentStyleCache(string componentName)
		{
            this.VerifyStyleSetInfo();

			// The unlocked test avoids taking the lock for names already cached.
			if ( !this.componentStyleTable.ContainsKey( componentName ) )
			{
				lock ( this.InstanceStyleLock )
				{
					if ( !this.componentStyleTable.ContainsKey( componentName ) )
					{
						this.CreateComponentStyleCache( componentName );
					}
				}
			}

            return this.componentStyleTable[ componentName ];
		}

        /// <summary>
        /// Reads only the current thread's table without syncing or creating it, and returns null
        /// if this thread has no library under that name.
        /// </summary>
        private static StyleSetInfo GetDefaultStyleSetInfo( String styleLibraryName )
        {
            StyleSetInfo styleSetInfo = null;
            styleLibraryName = NormalizeLibrary( styleLibraryName );
            StyleSetLibrary styleSetLibrary;
            if ( StyleManager.threadStyleSetLibraries != null &&
                 StyleManager.threadStyleSetLibraries.TryGetValue( styleLibraryName, out styleSetLibrary ) )
            {
                styleSetInfo = StyleManager.GetDefaultStyleSetInfo( styleSetLibrary );
            }

            return styleSetInfo;
        }

        /// <summary>
        /// Picks the fallback style set in priority order: the designer default name while the
        /// designer counter is above 0 and the library has that set, then the library's default
        /// name if present, then the first style set. Returns null when the library or its
        /// LibraryInfo is null or it has no style sets.
        /// </summary>
        private static StyleSetInfo GetDefaultStyleSetInfo( StyleSetLibrary styleLibraryName )
        {
            StyleSetInfo styleSetInfo = null;
            if ( styleLibraryName != null && styleLibraryName.LibraryInfo != null )
            {
                if ( styleSetInfo == null && styleLibraryName.UseDesignerDefaultStyleSetName && styleLibraryName.DesignerDefaultStyleSetName != null && styleLibraryName.LibraryInfo.HasStyleSet( styleLibraryName.DesignerDefaultStyleSetName ) )
                {
                    styleSetInfo = styleLibraryName.LibraryInfo.GetStyleSet( styleLibraryName.DesignerDefaultStyleSetName );
                }

                if ( styleSetInfo == null && styleLibraryName.LibraryInfo.HasStyleSet( styleLibraryName.DefaultStyleSetName ) )
                {
                    styleSetInfo = styleLibraryName.LibraryInfo.GetStyleSet( styleLibraryName.DefaultStyleSetName );
                }

                // Last resort: with no usable names, the first style set in the library is used.
                if ( styleSetInfo == null && styleLibraryName.LibraryInfo.StyleSetCount > 0 )
                {
                    styleSetInfo = styleLibraryName.LibraryInfo.GetStyleSet( 0 );
                }
            }

            return styleSetInfo;
        }

        /// <summary>
        /// Same verify-then-double-checked creation as GetComponentStyleCache, keyed by shared
        /// object name.
        /// </summary>
        private SharedObjectCache GetSharedObjectCache( String sharedObjectName )
        {
            this.VerifyStyleSetInfo();

            if( sharedObjectName != null && 
                 !this.sharedObjectTable.ContainsKey( sharedObjectName ) )
            {
                lock ( this.InstanceStyleLock )
                {
                    if ( !this.sharedObjectTable.ContainsKey( sharedObjectName ) )
                    {
                        this.CreateSharedObjectCache( sharedObjectName );
                    }
                }
            }

            return this.sharedObjectTable[ sharedObjectName ];
        }


        #endregion // Non-Interface
		#region Internal

        /// <summary>
        /// Drains queued assemblies first, so registrations from newly loaded assemblies are
        /// included in the lookup.
        /// </summary>
        internal static AppStyleProperty[] GetComponentProperties(string componentRoleName)
        {
			// This isn't called on the constructor because (a) we don't know about all of our 
			// own classes by then and (b) the VB IDE ran into problems because it would try
			// and process the style attributes for classes before it was done loading the main
			// assemblies.
			//
			ProcessLoadedAssemblies();

            // The table reference is read once into a local, so the lookup uses one consistent
            // table even if another thread publishes a newer one meanwhile.
            StyleUtilities.StyleHashtable<String, AppStyleProperty[]> registeredProperties = (StyleUtilities.StyleHashtable<String, AppStyleProperty[]> )StyleManager.registeredComponentProps;
            AppStyleProperty[] registeredComponentProperties;
            registeredProperties.TryGetValue(componentRoleName, out registeredComponentProperties);

            return registeredComponentProperties;
        }

        /// <summary>
        /// Returns the parent registered for a role; the ancestor walks in this class stop when
        /// this yields null, so an unregistered or root role ends the chain.
        /// </summary>
        private static String GetParentRole(String role)
        {
            ProcessLoadedAssemblies();

            String parentRole;
            ((StyleUtilities.StyleHashtable<String, String>)StyleManager.roleHierarchy).TryGetValue(role, out parentRole);

            return parentRole;
        }

        /// <summary>
        /// Returns the <see cref="UIRole"/> for the specified component.
        /// </summary>
        /// <param name="componentRole">The component that will consume the role</param>
        /// <param name="roleName">The name of the role</param>
        /// <returns>The <see cref="UIRole"/> object representing the uiRole.</returns>
        public UIRole GetRole(ComponentRole componentRole, String roleName)
        {
            if ( componentRole == null )
                throw new ArgumentNullException( "componentRole" );

            if ( roleName == null )
                throw new ArgumentNullException( "roleName" );

            // if the styleinfo is empty, return an empty UIRole
            //
            if (false == StyleManager.styleInfoUsed)
            {
                // Reading StyleSetInfo also revalidates this instance against the thread's current
                // version.
                StyleSetInfo style = this.StyleSetInfo;

                if ( style != null && style.IsEmpty )
                {
                    roleName = string.Empty;
                }
            }
			else if ( isStylingDisabled )
			{
				roleName = string.Empty;
			}

            UIRole uiRole;
            // Double-checked creation under InstanceStyleLock; the new UIRole is bound to this
            // manager.
            if ( !this.RoleTable.TryGetValue( roleName, out uiRole ) )
            {
                lock ( this.InstanceStyleLock )
                {
                    if ( !this.RoleTable.TryGetValue( roleName, out uiRole ) )
                    {
                        this.RoleTable[roleName] = uiRole = new UIRole( roleName, this );
                    }
                }
            }

            return uiRole;
        }

        /// <summary>
        /// Returns the xsd schema for the style info xml.
        /// </summary>
        public static XmlSchema GetSchema(bool includeEnumValues)
        {
            Type type = typeof( StyleManager );
            Assembly assembly = type.Module.Assembly;

            // The two-argument overload scopes the resource name by the namespace of StyleManager.
            Stream schemaStream = assembly.GetManifestResourceStream(type, "StyleSchema.xml");

            Stream stylesheetStream = null;

            if (null == schemaStream)
                return null;

            try
            {
                if (includeEnumValues)
                {
                    Dictionary<String, Type> enumReplacements = StyleManager.CreateEnumReplacementTable();
                    XmlDocument modifiedSchema = new XmlDocument();
                    // Whitespace is preserved so the copied whitespace nodes below keep the
                    // schema's indentation.
                    modifiedSchema.PreserveWhitespace = true;
                    modifiedSchema.Load(schemaStream);

                    // GetElementsByTagName matches the qualified name, so only restrictions
                    // written with the xsd prefix are found.
                    XmlNodeList restrictionNodes = modifiedSchema.GetElementsByTagName("xsd:restriction");

                    for (int i = 0; i < restrictionNodes.Count; i++)
                    {
                        XmlNode parentNode = restrictionNodes[i].ParentNode;
                        XmlNode restrictionNode = restrictionNodes[i];            
                        XmlAttribute nameAttribute = parentNode.Attributes == null ? null : parentNode.Attributes["name"];

                        if (parentNode.LocalName == "simpleType" && null != nameAttribute &&
                            enumReplacements.ContainsKey(nameAttribute.Value))
                        {
                            Type enumType = enumReplacements[nameAttribute.Value];
                            String[] enumValues;

                            // Real enums contribute their member names; Cursors contributes the
                            // names of its public static Cursor properties; any other type leaves
                            // the original restriction in place.
                            if (typeof(Enum).IsAssignableFrom(enumType))
							{
								enumValues = Enum.GetNames(enumType);
							}
                            else if ( enumType == typeof( Cursors ) )
                            {
                                List<String> cursorNames = new List<string>();

                                PropertyInfo[] cursorProperties = typeof( Cursors ).GetProperties( BindingFlags.Static | BindingFlags.Public );

                                foreach ( PropertyInfo cursorProperty in cursorProperties )
                                {
                                    if ( cursorProperty.PropertyType == typeof( Cursor ) )
                                    {
                                        cursorNames.Add( cursorProperty.Name );
                                    }
                                }

                                enumValues = cursorNames.ToArray();
                            }
                            else
                            {
                                enumValues = null;
                            }

                            if(enumValues != null)
                            {
                                XmlElement restrictionElement = modifiedSchema.CreateElement("xsd","restriction","http://www.w3.org/2001/XMLSchema");

                                XmlAttribute baseAttribute = modifiedSchema.CreateAttribute("base");
                                baseAttribute.Value = "xsd:string";
                                restrictionElement.Attributes.Append(baseAttribute);

                                // Each enumeration element is preceded by a copy of the whitespace
                                // before the old restriction plus one tab, indenting it one level
                                // deeper; when there is none, a plain newline is used.
                                XmlWhitespace whitespace = null;
                                if (restrictionNode.PreviousSibling is XmlWhitespace)
                                {
                                    whitespace = restrictionNode.PreviousSibling.CloneNode(false) as XmlWhitespace;
                                    whitespace.Value += "\t";
                                }
                                else
                                {
                                    whitespace = modifiedSchema.CreateWhitespace(Environment.NewLine);
                                }

                                foreach (String value in enumValues)
                                {
                                    XmlElement enumElement = modifiedSchema.CreateElement("xsd", "enumeration", "http://www.w3.org/2001/XMLSchema");
                                    XmlAttribute enumAttribute = modifiedSchema.CreateAttribute("value");
                                    enumAttribute.Value = value;
                                    enumElement.Attributes.Append(enumAttribute);

                                    restrictionElement.AppendChild(whitespace.Clone());
                                    restrictionElement.AppendChild(enumElement);
                                }

                                // The closing whitespace copies the node after the old restriction
                                // plus a tab, or a newline when there is none.
                                if (restrictionNode.NextSibling is XmlWhitespace)
                                {
                                    whitespace = restrictionNode.NextSibling.CloneNode(false) as XmlWhitespace;
                                    whitespace.Value += "\t";
                                }
                                else
                                {
                                    whitespace = modifiedSchema.CreateWhitespace(Environment.NewLine);
                                }
                                restrictionElement.AppendChild(whitespace);

                                // The new restriction takes the old one's place under the same
                                // simpleType.
                                parentNode.ReplaceChild(restrictionElement, restrictionNode);
                            }
                        }
                    }

                    // The edited document is written to memory and rewound to position 0 so
                    // XmlSchema.Read parses it from the start.
                    stylesheetStream = new MemoryStream();                        
                    modifiedSchema.Save(stylesheetStream);
                    stylesheetStream.Position = 0;

                    return XmlSchema.Read(stylesheetStream, null);
                }
				else
				{
					return XmlSchema.Read(schemaStream, null);
				}                
            }
            finally
            {
                // Both streams are closed on every path, including when loading or parsing throws.
                if (null != stylesheetStream)
                    stylesheetStream.Close();
                if (null != schemaStream)
                    schemaStream.Close();
            }
        }

        /// <summary>
        /// Drains queued assemblies first, then looks up the properties registered for the shared
        /// object name.
        /// </summary>
        internal static AppStyleProperty[] GetSharedObjectProperties(String sharedObjectName)
        {
            ProcessLoadedAssemblies();

            StyleUtilities.StyleHashtable<Object, Object> registeredSharedObjectProperties = (StyleUtilities.StyleHashtable<Object, Object>)StyleManager.registeredSharedObjProps;
            Object registeredProperties;
            registeredSharedObjectProperties.TryGetValue(sharedObjectName, out registeredProperties);

            return (AppStyleProperty[])registeredProperties;
        }

        /// <summary>
        /// Resolution order on this thread: the component's StyleSetName when the library contains
        /// it, else what GetTargetStyleSet returns for the component's Name, and only when
        /// includeDefaultStyleSetName is true, the library's fallback from GetDefaultStyleSetInfo.
        /// Returns null when the thread has no library under the component's library name.
        /// </summary>
        internal static string GetResolvedStyleSetName(ComponentRole component, bool includeDefaultStyleSetName)
        {
			string theme = null;

            SyncThreadStyleInfo();

			if (StyleManager.threadStyleSetLibraries != null)
			{
                string currentStyleLibraryName = component.StyleLibraryName;
                currentStyleLibraryName = NormalizeLibrary( currentStyleLibraryName );
				StyleSetLibrary libraryInfo;
				if (
                    StyleManager.threadStyleSetLibraries.TryGetValue(currentStyleLibraryName, out libraryInfo))
				{
					if (null != libraryInfo.LibraryInfo)
					{
						// With no LibraryInfo loaded this stays null, and the fallback below also
						// yields null.
						if (libraryInfo.LibraryInfo.HasStyleSet(component.StyleSetName))
							theme = component.StyleSetName;
						else
							theme = libraryInfo.LibraryInfo.GetTargetStyleSet(component.Name);
					}

					// Both operands of & are evaluated; the fallback is used only when no name was
					// found and the caller asked for it.
					if (null == theme & includeDefaultStyleSetName)
					{
                        StyleSetInfo matchedByOther = StyleManager.GetDefaultStyleSetInfo( libraryInfo );
						theme = null != matchedByOther ? matchedByOther.Name : null;
					}
				}
			}

            return theme;
        }

        /// <summary>
        /// Called once from the static constructor; the handler only queues each loaded assembly.
        /// </summary>
        private static void HookAssemblyLoad()
        {
            AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(OnAssemblyLoaded);
        }

        /// <summary>
        /// A role with no registration is treated as supporting nothing.
        /// </summary>
        internal static bool IsPropertySupported(String roleName, SupportedRoleProperties property)
        {
            ProcessLoadedAssemblies();

            StyleUtilities.StyleHashtable<String, SupportedRoleProperties> supportedComponentProperties = (StyleUtilities.StyleHashtable<String, SupportedRoleProperties>)StyleManager.supportedRoleProps;
            SupportedRoleProperties supportedProps;
            if (!supportedComponentProperties.TryGetValue(roleName, out supportedProps))
            {
                supportedProps = SupportedRoleProperties.None;
            }

            // True only when every bit of property is supported, so a combined value checks all
            // its flags. Example: asking for two flags when only one is registered returns false.
            return property == (property & supportedProps);
        }

        /// <summary>
        /// Same check for components; a component with no registration supports nothing.
        /// </summary>
        internal static bool IsPropertySupported(String componentName, SupportedComponentProperties property)
        {
			// This isn't called on the constructor because (a) we don't know about all of our 
			// own classes by then and (b) the VB IDE ran into problems because it would try
			// and process the style attributes for classes before it was done loading the main
			// assemblies.
			//
			ProcessLoadedAssemblies();

            StyleUtilities.StyleHashtable<String, SupportedComponentProperties> supportedComponentProperties = (StyleUtilities.StyleHashtable<String, SupportedComponentProperties>)StyleManager.supportedComponentProps;
            SupportedComponentProperties supportedProps;
            if (!supportedComponentProperties.TryGetValue(componentName, out supportedProps))
            {
                supportedProps = SupportedComponentProperties.None;
            }

            return property == (property & supportedProps);
        }


        /// <summary>
        /// Loads a style library from a specified file and loads it as the current default style library.
        /// </summary>
        /// <param name="fileName">The fully qualified name of the file to load.</param>
        public static void Load(String fileName)
        {
            StyleManager.Load(fileName, false);
        }

        /// <summary>
        /// Loads a style library from a specified file and loads it as the current default style library.
        /// </summary>
        /// <param name="fileName">The fully qualified name of the file to load.</param>
        /// <param name="validate">Whether or not to validate as the style library is being loaded.</param>
        public static void Load(String fileName, bool validate)
        {
            StyleManager.Load( fileName, validate, null );
        }

        /// <summary>
        /// Loads a style library from a specified file and loads it as the current default style library for the specified style library.
        /// </summary>
        /// <param name="fileName">The fully qualified name of the file to load.</param>
        /// <param name="validate">Whether or not to validate as the style library is being loaded.</param>
        /// <param name="styleLibraryName">Null to specify the default library.</param>
        public static void Load( String fileName, bool validate, String styleLibraryName )
        {
            // The file is opened for reading and disposed after loading, whether or not loading
            // succeeds.
            Stream stream = File.OpenRead( fileName );

            try
            {
                StyleManager.Load( stream, validate, styleLibraryName );
            }
            finally
            {
                if ( stream != null )
                    stream.Dispose();
            }
        }

        /// <summary>
        /// Loads a style library from an open <see cref="System.IO.Stream"/> and loads it as the current default style library.
        /// </summary>
        /// <param name="stream">An open <see cref="System.IO.Stream"/></param>
        public static void Load(Stream stream)
        {
            StyleManager.Load(stream, false);
        }

        /// <summary>
        /// Loads a style library from an open <see cref="System.IO.Stream"/> and loads it as the current default style library.
        /// </summary>
        /// <param name="stream">An open <see cref="System.IO.Stream"/></param>
        /// <param name="validate">Whether or not to validate as the style library is being loaded.</param>
        public static void Load(Stream stream, bool validate)
        {
            StyleManager.Load( stream, validate, null );
        }

        /// <summary>
        /// Loads a style library from an open <see cref="System.IO.Stream"/> and loads it as the current default style library for the specified style library.
        /// </summary>
        /// <param name="stream">An open <see cref="System.IO.Stream"/></param>
        /// <param name="validate">Whether or not to validate as the style library is being loaded.</param>
        /// <param name="styleLibraryName">Null to specify the default style library.</param>
        public static void Load( Stream stream, bool validate, String styleLibraryName )
        {
            // validate maps to ValidateAndDiscard. This overload does not close the stream itself.
            StyleLoadOption option = validate ? StyleLoadOption.ValidateAndDiscard : StyleLoadOption.None;
            StyleLibraryInfo styleLibrary = new StyleLibraryInfo( stream, option );
            styleLibrary.ClearCachedObjects();
            StyleManager.LoadHelper( styleLibrary, styleLibraryName );
        }

        /// <summary>
        /// Swaps in the given StyleLibraryInfo as the global library for the name and raises the
        /// resulting events; passing null, as Reset does, clears the library's data while keeping
        /// its entry. Nothing happens if the same instance is already installed. The previous
        /// StyleLibraryInfo is disposed once the new one is in place.
        /// </summary>
        internal static void LoadHelper( StyleLibraryInfo newStyleLibrary, String styleLibraryName )
        {
            bool invokeStyleChange = false;
            bool office2007ColorSchemeChanged = false;
            bool office2010ColorSchemeChanged = false;
            bool office2013ColorSchemeChanged = false;

            #region Setting Style Library Info

            // Normalized before the lock so the same key is used for the table and for
            // OnStyleChanged.
            styleLibraryName = NormalizeLibrary( styleLibraryName );
            lock ( GlobalStyleLock )
            {
                StyleLibraryInfo oldStyleLibrary = null;
                StyleSetLibrary styleSetLibrary = null;
                if ( StyleManager.globalStyleSetLibraries != null &&
                     StyleManager.globalStyleSetLibraries.TryGetValue( styleLibraryName, out styleSetLibrary ) )
                {
                    oldStyleLibrary = styleSetLibrary.LibraryInfo;
                }

                // only replace the existing styleLibrary if we have a new object.
                //
                if ( newStyleLibrary != oldStyleLibrary )
                {
                    // Any new instance counts as a change, even one equal in content to the old
                    // library.
                    invokeStyleChange = true;

                    // Once a real library has been loaded, GetRole no longer collapses roles to
                    // the unnamed one just because a style set is empty.
                    if ( newStyleLibrary != null )
                        StyleManager.styleInfoUsed = true;

                    StyleManager.globalStyleVersion++;

                    if ( styleSetLibrary == null )
                    {
                        styleSetLibrary = StyleManager.GetGlobalLibrary( styleLibraryName );
                    }
                    styleSetLibrary.LibraryInfo = newStyleLibrary;
                    styleSetLibrary.Version++;
                    // The default style set name comes from the new library, replacing any value
                    // set earlier through SetDefaultStyleSetName; a null library clears it.
                    styleSetLibrary.DefaultStyleSetName = ( null == newStyleLibrary ) ? null : newStyleLibrary.DefaultStyleSet;

                    // Only the default library carries the application-wide color settings;
                    // loading a named library leaves the static color fields as they are. Fields
                    // are set directly, bypassing the property setters, and
                    // UpdateResolvedValues(false, false) reports whether anything changed so the
                    // events can be raised after the lock.
                    if ( styleLibraryName == DefaultLibraryId )
                    {
                        StyleManager.office2007ColorScheme = (null == newStyleLibrary ) ? default(Office2007ColorScheme) : newStyleLibrary.Office2007ColorScheme;
                        StyleManager.office2007CustomBlendColor = (null == newStyleLibrary) ? Color.Empty : newStyleLibrary.Office2007CustomBlendColor;
                        office2007ColorSchemeChanged = Office2007ColorTable.UpdateResolvedValues(false, false);

						StyleManager.office2010ColorScheme = (null == newStyleLibrary) ? default(Office2010ColorScheme) : newStyleLibrary.Office2010ColorScheme;
						StyleManager.office2010CustomBlendColor = (null == newStyleLibrary) ? Color.Empty : newStyleLibrary.Office2010CustomBlendColor;
						office2010ColorSchemeChanged = Office2010ColorTable.UpdateResolvedValues(false, false);

                        StyleManager.office2013ColorScheme = (null == newStyleLibrary) ? default(Office2013ColorScheme) : newStyleLibrary.Office2013ColorScheme;
                        StyleManager.office2013CustomBlendColor = (null == newStyleLibrary) ? Color.Empty : newStyleLibrary.Office2013CustomBlendColor;
                        StyleManager.office2013Theme = (null == newStyleLibrary) ? default(Office2013Theme) : newStyleLibrary.Office2013Theme;
                        office2013ColorSchemeChanged = Office2013ColorTable.UpdateResolvedValues(false, false);
                    }

                    // Disposed only after the new library is installed.
                    if ( oldStyleLibrary != null )
                        oldStyleLibrary.Dispose();
                }
            }

            #endregion // Setting Style Library Info

            #region Raising Events

            // Events are raised after GlobalStyleLock is released: StyleChanged first, then each
            // color table's event for which a change was reported.
            if ( invokeStyleChange )
            {
                StyleManager.OnStyleChanged( styleLibraryName );
            }

            if ( office2007ColorSchemeChanged )
            {
                Office2007ColorTable.RaiseColorSchemeChanged();
            }

			if ( office2010ColorSchemeChanged )
			{
				Office2010ColorTable.RaiseColorSchemeChanged();
			}

            if ( office2013ColorSchemeChanged )
            {
                Office2013ColorTable.RaiseColorSchemeChanged();
            }

            #endregion // Raising Events
        }

        /// <summary>
        /// Null and empty both map to DefaultLibraryId, so the default library has one key however
        /// it is requested.
        /// </summary>
        private static String NormalizeLibrary( String styleLibraryName )
        {
            return styleLibraryName == null || styleLibraryName.Length == 0 ? StyleManager.DefaultLibraryId : styleLibraryName;
        }

        /// <summary>
        /// Forces every thread to resync and raises StyleChanged with a null library name, without
        /// changing any library. Since no library Version moves, the sync copies nothing and only
        /// advances each thread's snapshot, which still makes every StyleManager rebuild its caches
        /// on next use.
        /// </summary>
        internal static void NotifyThemeChanged()
        {
            lock ( GlobalStyleLock )
            {
                StyleManager.globalStyleVersion++;
            }
            StyleManager.OnStyleChanged( new StyleChangedEventArgs( null ) );
        }

        /// <summary>
        /// Sets styleInfoUsed once; the unlocked check skips the lock after the first time, and the
        /// locked recheck lets only one caller bump the version and raise StyleChanged.
        /// </summary>
        internal static void NotifyStyleInfoUsed()
        {
            if ( false == StyleManager.styleInfoUsed )
            {
                bool notifyChange = false;

                lock ( GlobalStyleLock )
                {
                    if ( false == StyleManager.styleInfoUsed )
                    {
                        StyleManager.styleInfoUsed = true;
                        StyleManager.globalStyleVersion++;
                        notifyChange = true;
                    }
                }

                if ( notifyChange )
                {
                    StyleManager.OnStyleChanged( new StyleChangedEventArgs( null ) );
                }
            }
        }

        private static void OnAssemblyLoaded( object sender, AssemblyLoadEventArgs e )
        {
            StyleManager.OnAssemblyLoaded( e.LoadedAssembly );
        }

        /// <summary>
        /// Also called by VerifyStyleInformationRegistered when the domain event could not be
        /// hooked. It runs on whatever thread loads the assembly, so the queue and counter change
        /// together under AssemblyLoadSyncObject.
        /// </summary>
        private static void OnAssemblyLoaded( Assembly loadedAssembly )
        {
            // the assembly is queued here and its style attributes are processed the
            // next time style information is requested.
            //
            try
            {
                Monitor.Enter(AssemblyLoadSyncObject);
                StyleManager.assemblyList.Add( loadedAssembly );
                StyleManager.loadedAssemblyVersion++;
            }
            finally
            {
                Monitor.Exit(AssemblyLoadSyncObject);
            }
        }

        /// <summary>
        /// Lets only one thread drain the assembly queue at a time.
        /// </summary>
        private static readonly object ProcessLoadedLock = new object();
        /// <summary>
        /// Called at the start of every registration lookup. Monitor is re-entrant, so the
        /// recursive call made from ProcessLoadedAssembliesImpl enters again on the same thread
        /// without blocking.
        /// </summary>
        private static void ProcessLoadedAssemblies()
        {
            // check the version without locking first
            if (StyleManager.lastProcessedAssemblyVersion != StyleManager.loadedAssemblyVersion)
            {
                // if the versions don't match, then we probably need to process the list. however, while this
                // is being processed on another thread, we may end up doing the processing again after the other one
                // is finished with this method, so lock until the values are reset.
                Monitor.Enter(ProcessLoadedLock);

                try
                {
                    // double-check the version within the lock
                    if (StyleManager.lastProcessedAssemblyVersion != StyleManager.loadedAssemblyVersion)
                    {
                        ProcessLoadedAssembliesImpl();
                    }
                }
                finally
                {
                    Monitor.Exit(ProcessLoadedLock);
                }
            }
        }

        /// <summary>
        /// Takes the queue and its version together under AssemblyLoadSyncObject, then works on
        /// that snapshot without holding the queue lock, so assembly loads on other threads are not
        /// blocked while attributes are read.
        /// </summary>
        private static void ProcessLoadedAssembliesImpl()
        {
            int processVersion = 0;
            Assembly[] assemblies;
            try
            {
                Monitor.Enter(AssemblyLoadSyncObject);
                assemblies = new Assembly[StyleManager.assemblyList.Count];
                StyleManager.assemblyList.CopyTo(assemblies);
                StyleManager.assemblyList.Clear();
                // Recording the version with the snapshot means an assembly queued later is not
                // lost. Example: snapshot at version 5, another load makes it 6;
                // lastProcessedAssemblyVersion becomes 5, so the next check still finds a
                // difference and drains the new assembly.
                processVersion = StyleManager.loadedAssemblyVersion;
            }
            finally
            {
                Monitor.Exit(AssemblyLoadSyncObject);
            }

            // Collects the types in the snapshot's assemblies that carry the style attributes.
            List<Type> listTypes = new List<Type>();

            // First get all of the classes that have attributes that we are interest in
            for (int i = 0; i < assemblies.Length; i++)
            {
                StyleUtilities.GetAssemblyInfoTypes(listTypes, assemblies[i]);
            }

            // If we have some types then generate the information for the attributes and
            // update our tables
            if (listTypes.Count > 0)
            {
                Type[] typeInfo = listTypes.ToArray();

                AssemblyStyleInfo[] assemblyInfo = StyleUtilities.CreateAssemblyStyleInfos(typeInfo);
                
                // Each table is cloned, updated and published with Interlocked.Exchange, so
                // readers that take no lock always see a complete table.
                StyleUtilities.StyleHashtable<String, String> newRoleHierarchy = (StyleUtilities.StyleHashtable<String, String>)((StyleUtilities.StyleHashtable<String, String>)StyleManager.roleHierarchy).Clone();
                StyleUtilities.UpdateRoleHierarchy(newRoleHierarchy, assemblyInfo);
                Interlocked.Exchange(ref StyleManager.roleHierarchy, newRoleHierarchy);

                StyleUtilities.StyleHashtable<string, SupportedComponentProperties> newSupportedCompProps = (StyleUtilities.StyleHashtable<string, SupportedComponentProperties>)((StyleUtilities.StyleHashtable<string, SupportedComponentProperties>)StyleManager.supportedComponentProps).Clone();
                StyleUtilities.UpdateSupportedCompProps(newSupportedCompProps, assemblyInfo);
                Interlocked.Exchange(ref StyleManager.supportedComponentProps, newSupportedCompProps);

                StyleUtilities.StyleHashtable<string, SupportedRoleProperties> newSupportedRoleProps = (StyleUtilities.StyleHashtable<string, SupportedRoleProperties>)((StyleUtilities.StyleHashtable<string, SupportedRoleProperties>)StyleManager.supportedRoleProps).Clone();
                StyleUtilities.UpdateSupportedRoleProps(newSupportedRoleProps, assemblyInfo);
                Interlocked.Exchange(ref StyleManager.supportedRoleProps, newSupportedRoleProps);

                StyleUtilities.StyleHashtable<String, AppStyleProperty[]> newCustomPropertyTable = (StyleUtilities.StyleHashtable<String, AppStyleProperty[]>)((StyleUtilities.StyleHashtable<String, AppStyleProperty[]>)StyleManager.registeredComponentProps).Clone();
                StyleUtilities.UpdateCustomPropertyTable(newCustomPropertyTable, assemblyInfo);
                Interlocked.Exchange(ref StyleManager.registeredComponentProps, newCustomPropertyTable);

                StyleUtilities.StyleHashtable<Object, Object> newSharedCustomPropertyTable = (StyleUtilities.StyleHashtable<Object, Object>)((StyleUtilities.StyleHashtable<Object, Object>)StyleManager.registeredSharedObjProps).Clone();
                StyleUtilities.UpdateSharedCustomPropertyTable(newSharedCustomPropertyTable, assemblyInfo);
                Interlocked.Exchange(ref StyleManager.registeredSharedObjProps, newSharedCustomPropertyTable);

                // Progress is recorded and AssemblyStyleInfoLoaded raised before the recursive
                // check; the handlers run while ProcessLoadedLock is held.
                StyleManager.lastProcessedAssemblyVersion = processVersion;
                AssemblyStyleInfoLoadedEventArgs args = new AssemblyStyleInfoLoadedEventArgs( assemblyInfo );
                StyleManager.OnAssemblyStyleInfoLoaded( args );

                // call this method recursively just in case we've loaded any other assemblies in the meantime
                ProcessLoadedAssemblies();
            }
            else
                StyleManager.lastProcessedAssemblyVersion = processVersion;
        }

        /// <summary>
        /// Clears the default library.
        /// </summary>
        public static void Reset()
        {
            StyleManager.Reset( null );
        }

        /// <summary>
        /// The argument is passed to LoadHelper as a library name: null is installed for it,
        /// clearing that library's data and default style set name and, for the default library,
        /// resetting the color settings to their defaults.
        /// </summary>
        public static void Reset( String styleSetName )
        {
            StyleManager.LoadHelper( null, styleSetName );
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetDesignerDefaultStyleSetName( String defaultStyleSet, bool invokeStyleChange )
        {
            StyleManager.SetDesignerDefaultStyleSetName( defaultStyleSet, invokeStyleChange, null );
        }

        /// <summary>
        /// Stores the designer default name on the global library, creating the library if needed.
        /// A change is announced only when invokeStyleChange is true and GetDefaultStyleSetInfo
        /// picks a different style set before and after. Example: while the designer counter is 0
        /// the name has no effect on the fallback, so nothing is raised.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetDesignerDefaultStyleSetName( String defaultStyleSet, bool invokeStyleChange, String styleLibraryName )
        {
            bool invokeStyleChangeActual = false;
            lock( GlobalStyleLock )
            {
                styleLibraryName = NormalizeLibrary( styleLibraryName );
                StyleSetLibrary styleSetLibrary = StyleManager.GetGlobalLibrary( styleLibraryName );

                if ( !StyleUtilities.AreEqual( defaultStyleSet, styleSetLibrary.DesignerDefaultStyleSetName ) )
                {
                    StyleSetInfo oldDefaultStyleSetInfo = StyleManager.GetDefaultStyleSetInfo( styleSetLibrary );

                    styleSetLibrary.DesignerDefaultStyleSetName = defaultStyleSet;
                    StyleSetInfo newStyleSet = StyleManager.GetDefaultStyleSetInfo( styleSetLibrary );

					// The style sets are compared by reference, so only switching to another style
					// set object counts.
					if ( invokeStyleChange && oldDefaultStyleSetInfo != newStyleSet )
					{
						// increase the styleVersion
						StyleManager.globalStyleVersion += 1;
						styleSetLibrary.Version += 1;
						invokeStyleChangeActual = true;
					}
				}
            }

            if ( invokeStyleChangeActual )
            {
                StyleManager.OnStyleChanged( styleLibraryName );
            }
        }

        /// <summary>
        /// Synchronizes the style libraries of the current thread with the global ones.
        /// </summary>
        private static void SyncThreadStyleInfo()
        {
            if ( StyleManager.HasApplicationStyleChanged )
                StyleManager.SyncThreadStyleInfoImpl();
        }

        /// <summary>
        /// Under GlobalStyleLock, copies each global library whose Version differs from this
        /// thread's copy: the names and designer counter are copied, LibraryInfo is replaced with a
        /// clone of the global one, and the thread's previous LibraryInfo is disposed. Libraries
        /// that exist only on this thread are left alone.
        /// </summary>
        private static void SyncThreadStyleInfoImpl()
        {
            lock ( StyleManager.GlobalStyleLock )
            {
                if ( StyleManager.HasApplicationStyleChanged )
                {
                    
                    StyleUtilities.StyleHashtable<String, StyleSetLibrary> globalLibraries = StyleManager.globalStyleSetLibraries;

                    if ( globalLibraries != null )
                    {
                        StyleUtilities.StyleHashtable<String, StyleSetLibrary> threadLibraries = StyleManager.ThreadStyleSetLibraries;

                        foreach ( KeyValuePair<String, StyleSetLibrary> globalLibraryPair in globalLibraries )
                        {
                            StyleSetLibrary globalLibrary = globalLibraryPair.Value;
                            StyleSetLibrary threadStyleSetInfo;
                            // New thread copies start at version 0, and any global library changed
                            // through this class has a higher version, so they are filled in on
                            // this same pass.
                            if ( !threadLibraries.TryGetValue( globalLibraryPair.Key, out threadStyleSetInfo ) )
                            {
                                threadStyleSetInfo = new StyleSetLibrary( globalLibrary.Name );
                                threadLibraries.Add( globalLibraryPair.Key, threadStyleSetInfo );
                            }

                            // Equal versions mean this thread already holds this library's current
                            // state, so it is skipped.
                            if ( threadStyleSetInfo.Version != globalLibrary.Version )
                            {
                                threadStyleSetInfo.DefaultStyleSetName = globalLibrary.DefaultStyleSetName;
                                threadStyleSetInfo.DesignerDefaultStyleSetName = globalLibrary.DesignerDefaultStyleSetName;
                                threadStyleSetInfo.UseDesignerDefaultStyleCount = globalLibrary.UseDesignerDefaultStyleCount;
                                threadStyleSetInfo.Version = globalLibrary.Version;
                                StyleLibraryInfo oldStyleLibraryInfo = threadStyleSetInfo.LibraryInfo;
                                if ( globalLibrary.LibraryInfo != null )
                                {
                                    threadStyleSetInfo.LibraryInfo = globalLibrary.LibraryInfo.Clone();
                                }
                                else
                                {
                                    threadStyleSetInfo.LibraryInfo = null;
                                }

                                if ( oldStyleLibraryInfo != null )
                                    oldStyleLibraryInfo.Dispose();
                            }
                        }
                    }

                    // The snapshot advances even when there are no global libraries, so the next
                    // lookups skip the sync until something changes again.
                    StyleManager.threadStyleVersion = StyleManager.globalStyleVersion;
                }
            }
        }

        /// <summary>
        /// Called by every cache lookup. On first use, or when the thread snapshot has moved on, it
        /// drops the component and shared-object caches, re-resolves the style set from the owning
        /// library and records the new snapshot.
        /// </summary>
        private void VerifyStyleSetInfo()
        {
            StyleManager.SyncThreadStyleInfo();

            // The sync above runs first, so threadStyleVersion is current before this comparison.
            if ( null == this.styleSet || this.styleVersion != StyleManager.threadStyleVersion )
			{
				this.styleVersion = StyleManager.threadStyleVersion;

				this.componentStyleTable.Clear();
				this.sharedObjectTable.Clear();

				if ( this.roleTable != null && this.roleTable.ContainsKey( String.Empty ) )
				{
					// The table holds the unnamed role that is handed out while styling is
					// empty or disabled, so the cached roles are discarded.
					this.roleTable.Clear();
				}


                // The exact style name is used if the library has it, otherwise the fallback from
                // GetDefaultStyleSetInfo. Disabled managers and libraries with nothing loaded end
                // up with StyleSetInfo.Empty. DefaultStyleNameId will not match a real style set,
                // so the default manager always takes the fallback.
                if ( owningLibrary != null && owningLibrary.LibraryInfo != null && !this.isStylingDisabled )
                {
                    StyleSetInfo newSet = null;
                    if ( owningLibrary.LibraryInfo.HasStyleSet( styleName ) )
                        newSet = owningLibrary.LibraryInfo.GetStyleSet( styleName );

					// If we cannot find the style set with the style name, get the default style set.
					//
                    if ( null == newSet )
                        newSet = StyleManager.GetDefaultStyleSetInfo( owningLibrary );

					this.styleSet = newSet;
				}
				else
					this.styleSet = null;

				// If we cannot find a style, set our style set to the empty style.
				// It's very important to always have a StyleInfo object that we can work with.
				//
                if ( null == this.styleSet )
					this.styleSet = StyleSetInfo.Empty;

            }
        }

        /// <summary>
        /// Used to ensure that style information is ready for retrieval.
        /// </summary>
        /// <param name="type">A type within the assembly that may or may not have style attributes.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void VerifyStyleInformationRegistered( Type type )
        {
            if ( null != type )
            {
                // if we could not hook the assembly load, we need to use the older approach to pick up the
                // information after the client has directly referenced our library.
                //
                if ( false == StyleManager.hookedAssemblyLoad )
                {
                    Assembly assembly = type.Assembly;
                    if( false == StyleManager.reviewedAssemblies.ContainsKey( assembly ) )
                    {
                        StyleManager.reviewedAssemblies.Add( assembly, null );

                        StyleManager.OnAssemblyLoaded( assembly );
                    }
                }
            }
        }

        #endregion
        #endregion
        #endregion Methods
        #region Events

        /// <summary>
        /// Occurs when the style information changes.
        /// </summary>
		public static event StyleChangedEventHandler StyleChanged
        {
            // Handlers are invoked with a null sender.
            add { StyleManager.styleChangedDelegate.AddHandler( value ); }
            remove { StyleManager.styleChangedDelegate.RemoveHandler( value ); }
        }

        /// <summary>
        /// A plain multicast delegate combined under EventLock; raising it reads the field once, so
        /// a concurrent remove cannot null it between the check and the call.
        /// </summary>
        internal static event AssemblyStyleInfoLoadedEventHandler AssemblyStyleInfoLoaded
        {
            add
            {
                lock ( StyleManager.EventLock )
                {
                    if ( StyleManager.assemblyStyleInfoLoadedDelegate == null )
                    {
                        StyleManager.assemblyStyleInfoLoadedDelegate = value;
                    }
                    else
                    {
                        StyleManager.assemblyStyleInfoLoadedDelegate = (AssemblyStyleInfoLoadedEventHandler)Delegate.Combine( StyleManager.assemblyStyleInfoLoadedDelegate, value );
                    }
                }
            }
            remove
            {
                lock ( StyleManager.EventLock )
                {
                    if ( StyleManager.assemblyStyleInfoLoadedDelegate != null )
                    {
                        StyleManager.assemblyStyleInfoLoadedDelegate = (AssemblyStyleInfoLoadedEventHandler)Delegate.Remove( StyleManager.assemblyStyleInfoLoadedDelegate, value );
                    }
                }
            }
        }

        #region Event Raising Methods

        /// <summary>
        /// The default library's internal key becomes String.Empty in the event arguments; other
        /// names pass through unchanged.
        /// </summary>
        private static void OnStyleChanged( String styleLibraryName )
        {
            StyleManager.OnStyleChanged( new StyleChangedEventArgs( styleLibraryName == DefaultLibraryId ? String.Empty : styleLibraryName ) );
        }

        private static void OnStyleChanged(StyleChangedEventArgs e)
        {
            StyleManager.styleChangedDelegate.Invoke( null, e );
        }

        private static void OnAssemblyStyleInfoLoaded(AssemblyStyleInfoLoadedEventArgs e)
        {
            // Copied to a local so the null test and the call use the same delegate.
            AssemblyStyleInfoLoadedEventHandler eventDelegate = StyleManager.assemblyStyleInfoLoadedDelegate;
            if ( eventDelegate != null )
            {
                eventDelegate( null, e );
            }
        }

        #endregion Event Raising Methods

        #endregion Events

        #region Private/Internal Classes

        /// <summary>
        /// Lazily converts the string property values of a merged style info into typed values,
        /// using the AppStyleProperty registrations the subclass supplies through GetProperties.
        /// Each property name is converted at most once per cache instance, and StyleManager
        /// discards whole caches when the style changes.
        /// </summary>
        private abstract class PropertyInfoCache
        {
            private String name;
            private CustomPropertyInfo mergedInfo;
            private StyleUtilities.StyleHashtable<String, Object> parsedProperties;

            internal PropertyInfoCache(String name, CustomPropertyInfo mergedInfo)
            {
                this.name = name;
                this.mergedInfo = mergedInfo;
            }

            internal String Name
            {
                get { return this.name; }
            }

            private StyleUtilities.StyleHashtable<String, Object> ParsedProperties
            {
                get
                {
                    if (null == this.parsedProperties)
                        this.parsedProperties = StyleUtilities.CreateHashtable<String, Object>() ;

                    return this.parsedProperties;
                }
            }

            /// <summary>
            /// A stored null is still a hit, so properties that failed or were absent are not
            /// reparsed on every call.
            /// </summary>
            internal Object GetProperty(String propertyName)
            {
                Object value;
                if (null == this.parsedProperties || !this.parsedProperties.TryGetValue(propertyName, out value))
                {
                    value = ParseProperty(propertyName);
                }

                return value;
            }

            /// <summary>
            /// Returns null when the property is not registered, not set in the merged info, or its
            /// converter throws. Nothing is cached when there are no registrations at all, so that
            /// case is retried on each call and can pick up registrations from assemblies processed
            /// later.
            /// </summary>
            private Object ParseProperty(String propertyName)
            {
                AppStyleProperty[] properties = GetProperties();

                Object convertedValue;
                
                if (null != properties)
                {
                    AppStyleProperty property = StyleUtilities.FindProperty(propertyName, properties);

                    String stringValue;

                    // Looks up the registration by name, then the string value in the merged style
                    // info.
                    if (null != property && this.mergedInfo.TryGetProperty(propertyName, out stringValue))
                    {
                        AppStylePropertyConverter converter = property.ConverterResolved;

                        try
                        {
                            convertedValue = converter.ConvertFromString(property, stringValue);
                        }
                        catch (Exception)
                        {
                            convertedValue = null;
                        }
                    }
                    else
                    {
                        convertedValue = null;
                    }

                    // we need to do this even for invalid property names otherwise we'll always
                    // look up information that isn't there
                    this.ParsedProperties[propertyName] = convertedValue;
                }
                else
                    convertedValue = null;

                return convertedValue;
            }

            internal abstract AppStyleProperty[] GetProperties();
        }

		/// <summary>
		/// Keeps the merged ComponentStyleInfo in its typed form so CreateComponentStyleInfo can
		/// return it; its properties come from the component registrations.
		/// </summary>
		private class ComponentStyleCache : PropertyInfoCache
		{
            private ComponentStyleInfo mergedInfo;

            internal ComponentStyleCache( String name, ComponentStyleInfo mergedInfo )
                : base( name, mergedInfo )
            {
                this.mergedInfo = mergedInfo;
            }

            internal ComponentStyleInfo MergedInfo
            {
                get { return this.mergedInfo; }
            }

            internal override AppStyleProperty[] GetProperties()
            {
                return StyleManager.GetComponentProperties( this.Name );
            }
		}

        /// <summary>
        /// Properties come from the shared-object registrations for the cache's name.
        /// </summary>
        private class SharedObjectCache : PropertyInfoCache
        {
            internal SharedObjectCache( String name, SharedObjectStyleInfo mergedInfo )
                : base(name, mergedInfo) {
            }

            internal override AppStyleProperty[] GetProperties()
            {
                return StyleManager.GetSharedObjectProperties( this.Name );
            }
        }

        /// <summary>
        /// State for one named library: the loaded StyleLibraryInfo, the default and
        /// designer-default style set names, the designer counter, a Version used to detect
        /// changes, and the StyleManager instances created for it. The same class serves as the
        /// global record and as each thread's copy; FromName reaches managers through the thread
        /// copies.
        /// </summary>
        internal class StyleSetLibrary
        {
            private String name;
            private StyleLibraryInfo styleLibrary;
            /// <summary>
            /// One manager per style name, created on first request by GetStyleManager.
            /// </summary>
            private StyleUtilities.StyleHashtable<String, StyleManager> styleManagers;
            private int version;
            private String defaultStyleName;
            private String designerDefaultStyleSetName;
            private int useDesignerDefaultStyleCount;

            internal StyleSetLibrary(String name)
            {
                this.name = name;
                this.styleManagers = StyleUtilities.CreateHashtable<String, StyleManager>( 3 );
            }

            internal String Name
            {
                get { return this.name; }
            }

            internal StyleLibraryInfo LibraryInfo
            {
                get
                {
                    return this.styleLibrary;
                }
                set
                {
                    this.styleLibrary = value;
                }
            }

            internal int Version
            {
                get
                {
                    return this.version;
                }
                set
                {
                    this.version = value;
                }
            }

            internal String DefaultStyleSetName
            {
                get
                {
                    return this.defaultStyleName;
                }
                set
                {
                    this.defaultStyleName = value;
                }
            }

            internal String DesignerDefaultStyleSetName
            {
                get
                {
                    return this.designerDefaultStyleSetName;
                }
                set
                {
                    this.designerDefaultStyleSetName = value;
                }
            }

            internal int UseDesignerDefaultStyleCount
            {
                get
                {
                    return this.useDesignerDefaultStyleCount;
                }
                set
                {
                    this.useDesignerDefaultStyleCount = value;
                }
            }

            /// <summary>
            /// True while at least one Enable call has not been matched by a Disable.
            /// </summary>
            internal bool UseDesignerDefaultStyleSetName
            {
                get
                {
                    return this.useDesignerDefaultStyleCount > 0;
                }
            }

            /// <summary>
            /// Sum of this library's Version and the global counter, so it moves when either
            /// changes.
            /// </summary>
            internal int StyleVersion
            {
                get { return this.version + StyleManager.globalStyleVersion; }
            }

            /// <summary>
            /// Get-or-create: the first request for a name makes a manager bound to this library,
            /// and later requests return that same instance.
            /// </summary>
            internal StyleManager GetStyleManager( String name )
            {
                StyleManager styleManager;
                if ( !this.styleManagers.TryGetValue( name, out styleManager ) )
                {
                    styleManager = new StyleManager( name, this );
                    this.styleManagers.Add( name, styleManager );
                }

                return styleManager;
            }
        }

        #endregion // Private/Internal Classes
    }
}
