using System;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.ComponentModel.Design;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.Misc;
using System.IO;
using System.Xml.Serialization;
using Infragistics.Win.UltraMessageBox;
using Infragistics.Win;
using System.Security;
using System.Security.Permissions;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// This component gives you the programmatic control needed to provide your users with the ability to set the appearance of UI Roles in your application for each style set you define.
    /// </summary>
    /// <remarks>
    /// There are standard UI Roles corresponding to each UI element in every Infragistics control that supports visual style settings.  For example, the UltraGrid exposes the following UI Roles:
    /// <list type="Bullet">
    /// <item><description>Grid</description></item>
    /// <item><description>Grid Caption</description></item>
    /// <item><description>Column Headers</description></item>
    /// <item><description>Rows</description></item>
    /// <item><description>etc.</description></item>
    /// </list>
    /// You can also define user defined UI Roles that you can use to associate portions of the UI of a form, window or user control that do not correspond to the UI roles associated with a control or the UI Roles of a non infragistics control, e.g. a Label.
    /// Visual Styles and resources are organized in an Xml file that has an .isl extension.  We call this type of file a Style Library.
    /// The AppStylist Support component is used to create and edit style library files that can be used by the controls in your application.
    /// <para class="body">
    /// An ApplicationStyleLibrary instance contains a collection of StyleSet instances, where each StyleSet can be used to provide style information for the set of controls on any given form, window or user control in your application.
    /// </para>
    /// The Infragistics Control Suite has been pre-populated with a default StyleSet that defines all styling information for the UI Roles of all controls that have support for visual styling.
    /// You can use this as a base StyleSet and define new style sets that define alternate appearance settings for each of the UI roles on any one or more controls or other user interface elements.
    /// </remarks>
    /// <example>
    /// <para class="body">
    /// The AppStylistSupport component has a UI of its own that, at runtime, can be exposed to the end user to allow them to modify the appearance of the UI roles of the controls in your application.
    /// You can have the component display this built-in UI in a number of ways.  You can put it in a place on a window or form where the user can modify it and have the changes be applied to your
    /// application.  You can also customize the UI by adding your own UI elements to the design time proeprty editor which you can make visible at run time and you can add code to the applications
    /// event handlers to respond to UI actions initiated by the user. 
    /// <para class="body">
    /// You can also have the AppStylist UI in a separate executable and run it independentl of your main application but with the same settings.  This allows you to keep it from impacting the size of
    /// your application as well as installing it to a secondary location on the user's machine or network.
    /// </example>
    [ToolboxBitmap(typeof(AppStylistSupport), "ToolboxBitmaps.CLR2.AppStylistSupport.png"),
    Designer("Infragistics.Win.AppStyling.Runtime.Design.AppStylistSupportDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb"),
    LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider)), 
    UltraLicense("AppStylistSupport"),
    ToolboxItemFilter("System.Windows.Forms", ToolboxItemFilterType.Allow),
    ToolboxItem(false)]
    public class AppStylistSupport : UltraComponentBase, IUltraLicensedComponent
    {
        /// <summary>
        /// Default StyleLibraryName
        /// </summary>
        public const string DesignerStyleLibraryName = "AppStylistDesignerStyleLibrary";

        #region Constructors

        /// <summary>
        /// Instantiates an AppStylistSupport element given an <see cref="IContainer"/>.
        /// </summary>
        /// <param name="container">The <see cref="IContainer"/>AppStylistSupport object.</param>
        public AppStylistSupport(IContainer container) : this()
        {
            // A null container is accepted and skipped. When a container is given, adding the
            // component sites it, and this.Container then returns that container wherever it is
            // read later, for example when the message box manager is created.
            if (container != null)
            {
                container.Add(this);
            }
        }


        /// <summary>
        /// Instantiates an AppStyliskSupport element.
        /// </summary>
        /// <example>
        /// <p class="body">This example illustrates how to change the design time fonts and colors using the <see cref="AppStylistSupport"/> class.</p>
        /// <UltraWinEditors:CodeSnippetGroup GroupName="EX_AppStyleSupportNewInstanceCtor">
        ///			<UltraWinEditors:CodeSnippet Language="cs" Code="AppStylistSupport_DefCtor_CS_1"/>
        ///			<UltraWinEditors:CodeSnippet Language="vb" Code="AppStylistSupport_DefCtor_VB_1"/>
        ///		</UltraWinEditors:CodeSnippetGroup>
        /// </example>
        public AppStylistSupport() : base()
        {
            // Attempt to load a license.  Note that this line of code
            // must appear as the first (or only) statement in the constructor.
            // This is because a .licx file will inject one of these lines
            // into InitializeComponent, and we must load the license
            // before anything else can have happened.
            try
            {
                // Validate can throw FileNotFoundException, which is swallowed here, so
                // construction goes on with _license left null and the
                // IUltraLicensedComponent.License property then returns null.
                this._license = System.ComponentModel.LicenseManager.Validate( typeof( Infragistics.Win.AppStyling.Runtime.AppStylistSupport ), this ) as Infragistics.Shared.UltraLicense;
            }
            catch ( FileNotFoundException )
            {
            }

            // Runs before InitializeComponent and InitializeUI, so the designer style libraries
            // are already in the StyleManager when the child controls are created. The message box
            // manager later asks for DesignerStyleLibraryName, which is loaded here.
            UpdateDesignerStyleSet();

            // This call is required by the Win.Forms Designer.
            InitializeComponent();

            // Setup the control
            InitializeUI();
        }
        #endregion // Constructors

        #region Private Data Members

        /// <summary>
        /// This call is required by the Windows.Forms Designer.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Defines the <see cref='T:Infragistics.Shared.UltraLicense'/> used by the runtime for all UI elements implementing <see cref="IUltraLicensedComponent"/>.
        /// </summary>
        private UltraLicense _license = null;

        /// <summary>
        /// Default value for the AutoRefreshInterval property.
        /// </summary>
        private const int DefaultAutoRefreshInterval = 500;

        /// <summary>
        /// Holds the resource version - used to rebuild
        /// the property editors for the resources.
        /// This number is incremented whenever a
        /// resource is added, removed, or changed.
        /// </summary>
        private int resourcesListVersion = int.MinValue;

        /// <summary>
        /// Gets or sets the number of milliseconds between the refreshes.
        /// The default value is 500ms.
        /// </summary>
        private int autoRefreshInterval = DefaultAutoRefreshInterval;

        /// <summary>
        /// Holds the deleted resource version - used to update the offsets of the 
        /// deleted resource offsets during the next state export.
        /// This number is incremented whenever a
        /// resource is deleted.
        /// </summary>
        private int deletedResourceVersion = int.MinValue + 1;

        /// <summary>
        /// Key under which UpdateStyleManager pushes the library to the StyleManager. The role
        /// selection handlers also compare it with ComponentRole.StyleLibraryName, so a mismatch
        /// makes them ignore every role. The setter turns null into this empty default.
        /// </summary>
        private string styleLibraryName = string.Empty;
        /// <summary>
        /// The four appearances are created on first access by the matching internal properties.
        /// The two WithData variants are clones of their plain counterparts with the font made
        /// bold.
        /// </summary>
        Appearance commonStateAppearance;
        Appearance existingStateAppearance;
        Appearance commonStateAppearanceWithData;
        Appearance existingStateAppearanceWithData;

        /// <summary>
        /// Dialogs and child controls all start null and are created by their matching property on
        /// first access. For this reason SetCurrentApplicationStyleLibrary and Dispose test these
        /// fields directly, so that they do not create a control just to update or release it.
        /// </summary>
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        private StyleSetListDropDown styleSetListDropDown;
        private PropertyEditor propertyEditor;
        private RoleExplorer roleExplorer;
        private StyleSetManagerDialog styleSetManagerDialog;
        private FolderBrowserDialog exportImagesFolderBrowser;
        private FolderBrowserDialog islGeneratorFolderBrowser;
        private Office2007PropertiesEditor office2007PropertiesEditor;
        private Office2010PropertiesEditor office2010PropertiesEditor;
        private Office2013PropertiesEditor office2013PropertiesEditor;
        private NewStyleLibraryWizard newStyleLibraryWizard;
        private UltraMessageBoxManager ultraMessageBoxManager;

        /// <summary>
        /// Owner passed to every dialog and message box shown by this class.
        /// RoleSelectionUI_RoleSelected also uses it to marshal to the UI thread; that handler does
        /// nothing unless the owner is a Control. It may stay null.
        /// </summary>
        private IWin32Window owningWindow;
        /// <summary>
        /// Written only by SetCurrentApplicationStyleLibrary. It is null until a library is
        /// installed, and HasApplicationStyle tests it.
        /// </summary>
        private ApplicationStyleLibrary applicationStyleLibrary;
        /// <summary>
        /// Null or empty when the library has no file behind it, as after LoadFromStyleManager, a
        /// stream load or a wizard copy. In that case SaveStyleLibrary falls through to the Save As
        /// dialog.
        /// </summary>
        private string fileName;
        /// <summary>
        /// Written only inside SetIsDirty, which keeps the DirtyChanged event and the auto-refresh
        /// timer consistent with this value.
        /// </summary>
        private bool isDirty;
        /// <summary>
        /// Snapshot of the whole library taken by SaveUndoStream before a cancellable dialog, and
        /// reloaded by RestoreUndoStream when the dialog returns Cancel.
        /// </summary>
        private MemoryStream undoStream;
        /// <summary>
        /// Both tables map a UI role name to an ArrayList of component role or shared object names.
        /// Each is built once on its first access from the library installed at that moment.
        /// </summary>
        private Hashtable roleControlsTable;
        private Hashtable roleSharedObjectsTable;
        /// <summary>
        /// A one-shot timer. Each tick stops it, and SetIsDirty restarts it, so the StyleManager
        /// update runs AutoRefreshInterval milliseconds after the last change.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;
        /// <summary>
        /// Read by SetIsDirty to decide whether to restart the refresh timer. It is changed only
        /// through the AutoRefreshEnabled setter, which also updates the timer state.
        /// </summary>
        private bool autoRefreshEnabled = false;
        /// <summary>
        /// Computed once from the executable's folder by the HelpFileName getter and cached after
        /// that.
        /// </summary>
        private string helpFileName;
        private UltraLabel appearancePreviewLabel;
        private LibraryMetaDataDialog libraryMetaDataDialog;
        private IslGeneratorDialog generateStyleLibraryDialog;
        private IslColorCategoryManagerDialog colorCategoryManagerDialog;
        /// <summary>
        /// Folders kept between uses of the generator dialog and the new library wizard. Each of
        /// those dialogs copies them in when it is created and copies them back out after it is
        /// shown, even when it is cancelled.
        /// </summary>
        private string islGeneratorTemplateFolder;
        private string islGeneratorPaletteFolder;
        private string islGeneratorLibraryFolder;
        /// <summary>
        /// When false, both RoleSelectionUI handlers return at once, so the role selection UI
        /// neither shows nor acts on anything for this component.
        /// </summary>
        private bool useRoleTooltips = true;
        #endregion //Private Data Members

        #region Events

        /// <summary>
        /// Occurs when the FileName property value has been changed.
        /// </summary>
        public event EventHandler FileNameChanged;

        /// <summary>
        /// Fires after the FileName changes.
        /// </summary>
        protected virtual void OnFileNameChanged()
        {
            // Raises the event only when at least one handler is attached. The other On methods
            // below follow the same pattern.
            if (this.FileNameChanged != null)
                this.FileNameChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when the SelectedObjectName property value has been changed.
        /// </summary>
        public event EventHandler SelectedObjectNameChanged;

        /// <summary>
        /// Fires after the SelectedObjectNameChanged changes.
        /// </summary>
        protected virtual void OnSelectedObjectNameChanged()
        {
            if (this.SelectedObjectNameChanged != null)
                this.SelectedObjectNameChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when the IsDirty property is set to true.
        /// </summary>
        public event EventHandler DirtyChanged;

        /// <summary>
        /// Fires after the DirtyChanged.
        /// </summary>
        protected virtual void OnDirtyChanged()
        {
            if (this.DirtyChanged != null)
                this.DirtyChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when the style library is modified.
        /// </summary>
        public event EventHandler StyleChanged;

        /// <summary>
        /// Fires after the StyleChanged.
        /// </summary>
        protected virtual void OnStyleChanged()
        {
            if (this.StyleChanged != null)
                this.StyleChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when the user creates a new <see cref="StyleSetSettings"/>.
        /// </summary>
        public event NewStyleSetCreatedEventHandler NewStyleSetCreated;

        /// <summary>
        /// Raised by NewStyleSet before the style set exists. Handlers may change StyleSetName and
        /// UseThemes on the args, and NewStyleSet reads both back after this returns.
        /// </summary>
        internal void OnNewStyleSetCreated(NewStyleSetCreatedEventArgs args)
        {
            if (this.NewStyleSetCreated != null)
                this.NewStyleSetCreated(this, args);
        }

        /// <summary>
        /// Occurs when the user saves a style library.
        /// </summary>
        public event StyleLibrarySavedEventHandler StyleLibrarySaved;

        /// <summary>
        /// The file name in the args is the path just written by SaveStyleLibraryAs.
        /// </summary>
        internal void OnStyleLibrarySaved(string fileName)
        {
            if (this.StyleLibrarySaved != null)
                this.StyleLibrarySaved(this, new StyleLibrarySavedEventArgs(fileName));
        }

        /// <summary>
        /// Occurs when the user loads a style library.
        /// </summary>
        public event StyleLibraryOpenedEventHandler StyleLibraryOpened;

        /// <summary>
        /// The file name can be null, as it is after a stream load or a wizard copy that does not
        /// keep the source path.
        /// </summary>
        internal void OnStyleLibraryOpened(string fileName)
        {
            if (this.StyleLibraryOpened != null)
                this.StyleLibraryOpened(this, new StyleLibraryOpenedEventArgs(fileName));
        }

        /// <summary>
        /// Called when the user selects a StyleSet.
        /// </summary>
        private void styleSetListDropDown_StyleSetSelectionCommitted(object sender, StyleSetEventArgs e)
        {
            // The selection goes through the SelectedStyleSet setter first, which updates the
            // drop-down, the property editor and the designer default name. Only after that are
            // the explorer's filter list, used-state markers and used-by list refreshed.
            this.SelectedStyleSet = e.StyleSet;
            this.RoleExplorer.RefreshFilterList();
            this.RoleExplorer.UpdateUsedStateOfAllRoles();
            this.RoleExplorer.RefreshUsedByList();
        }

        /// <summary>
        /// Called when the user selects an object in the RoleExplorer.
        /// </summary>
        private void roleExplorer_RoleSelected(object sender, EventArgs e)
        {
            RoleExplorer explorer = sender as RoleExplorer;
            // The editor is refreshed before EnableControls because EnableControls enables the
            // editor from the explorer's current selection, which may now be a resource instead of
            // a role.
            this.RefreshPropertyEditor();
            this.EnableControls();
            // The used-by list is rebuilt only for a resource selection, because it lists where a
            // resource is used.
            if (this.RoleExplorer.SelectedObject is ResourceSettings)
                this.RoleExplorer.RefreshUsedByList();

            // Raised last, so handlers that read SelectedObjectName see the new selection.
            this.OnSelectedObjectNameChanged();
        }

        /// <summary>
        /// Called when an Office2007 ISL property has been changed.
        /// </summary>
        private void office2007PropertiesEditor_IslPropertyChanged(object sender, EventArgs e)
        {
            // Changes from the properties editors touch library-wide settings, so only the dirty
            // flag is set. That still raises StyleChanged and restarts the auto-refresh timer.
            this.SetIsDirty(true);
        }

        /// <summary>
        /// Called when an Office2010 ISL property has been changed.
        /// </summary>
        private void office2010PropertiesEditor_IslPropertyChanged(object sender, EventArgs e)
        {
            this.SetIsDirty(true);
        }

        /// <summary>
        /// Called when an Office2013 ISL property has been changed.
        /// </summary>
        private void office2013PropertiesEditor_IslPropertyChanged( object sender, EventArgs e )
        {
            this.SetIsDirty( true );
        }

        /// <summary>
        /// Called when the user changes a value in a PropertyEditor.
        /// </summary>
        private void propertyEditor_RolePropertyChanged(object sender, RolePropertyChangedEventArgs e)
        {
            // Marking dirty also schedules an auto-refresh. The selected explorer node is then
            // re-marked as used or unused, and resource previews are redrawn because a role change
            // can alter how a resource appears.
            this.SetIsDirty(true);
            this.RoleExplorer.UpdateUsedStateOfSelectedRoleNode();
            this.RefreshResourcePreview();
        }

        /// <summary>
        /// Called when a RoleSelectionUI instance wants to determine how to display itself.
        /// </summary>
        private void RoleSelectionUI_QueryDisplayRoleUI(object sender, QueryDisplayRoleUIEventArgs e)
        {
            // When tooltips are off, the args are left as they arrived, so the selection UI keeps
            // whatever default the event args carry.
            if (!this.useRoleTooltips)
                return;
            // Only component roles of the library this component edits are offered a selection UI,
            // along with the explorer's current filter state for that role.
            if (e.ComponentRole.StyleLibraryName == this.StyleLibraryName)
            {
                e.CanDisplaySelectionUI = true;
                e.FilterState = this.RoleExplorer.GetComponentRoleFilterState(e.ComponentRole.Name);
            }
        }

        /// <summary>
        /// Delegate taking the name of a selected role.
        /// </summary>
        private delegate void RoleSelectedDelegate(string name);

        /// <summary>
        /// Called when the use interacts with a RoleSelectionUI instance.
        /// </summary>
        private void RoleSelectionUI_RoleSelected(object sender, RoleSelectedEventArgs e)
        {
            // The same two gates as the query handler apply, and a third: without an owning
            // Control there is no thread to marshal to, so the request is dropped.
            if (!this.useRoleTooltips)
                return;
            if (e.ComponentRole.StyleLibraryName != this.StyleLibraryName)
                return;
            Control control = this.OwningWindow as Control;
            if (control == null)
                return;
            // Handle thread marshalling
            if (control.InvokeRequired)
            {
                // Invoke calls this same handler again on the owner's UI thread and waits for it.
                // In that second pass InvokeRequired is false, so the switch below runs exactly
                // once.
                control.Invoke(new RoleSelectedEventHandler(RoleSelectionUI_RoleSelected), new object[] { sender, e });
                return;
            }
            // Each action forwards the name to the explorer. Actions not listed here are ignored.
            switch (e.Action)
            {
                case RoleSelectionAction.SelectRole:
                    this.UIRoleSelected(e.RoleName);
                    break;
                case RoleSelectionAction.SelectComponentRole:
                    this.ComponentRoleSelected(e.ComponentRoleName);
                    break;
                case RoleSelectionAction.FilterByComponentRole:
                    this.RoleExplorer.FilterBy(e.ComponentRoleName);
                    break;
            }
        }

        /// <summary>
        /// Called at each refresh interval to push the style changes to the StyleManager.
        /// </summary>
        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first, so each burst of edits produces one update. For example,
            // with a 500 ms interval and edits at 0, 200 and 400 ms, each SetIsDirty restarts the
            // timer and a single update runs at about 900 ms.
            this.RefreshTimer.Stop();
            // In design mode the tick only stops the timer and pushes nothing.
            if (!this.DesignMode)
                this.UpdateStyleManager();
        }

        /// <summary>
        /// Called when the application exits; releases the shared color selector.
        /// </summary>
        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            // Registered in InitializeUI and removed in Dispose. A static event keeps this
            // instance reachable until Dispose detaches it.
            TabbedColorSelectorDropDown.DisposeSharedTabbedColorSelector();
        }
        #endregion //Events

        #region Private methods

        /// <summary>
        /// Creates the member references for the AppStylistSupport control
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Sets up the UI of the control.
        /// </summary>
        private void InitializeUI()
        {
            // Installing a null library binds the drop-down and explorer, which creates them, and
            // clears any role selection hooks. isDirty starts false and shouldBeDirty is false, so
            // the test in SetCurrentApplicationStyleLibrary takes the EnableControls branch and
            // raises no DirtyChanged event.
            this.SetCurrentApplicationStyleLibrary(null, null, false);
            this.EnableControls();
            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
        }

        /// <summary>
        /// Adds the resource to the state's list and marks the library dirty. No view is refreshed
        /// here; callers refresh what they show.
        /// </summary>
        internal void AddResourceToState(StateSettings stateSettings, ResourceSettings resourceSettings)
        {
            stateSettings.Resources.Add(resourceSettings);
            this.SetIsDirty(true);
        }

        /// <summary>
        /// A component role can be the target of only one style set. When another style set, or the
        /// same one, already targets it, the user must answer Yes before it is moved. Any other
        /// answer returns false and leaves both style sets unchanged.
        /// </summary>
        internal bool AddTargetComponent(StyleSetSettings styleSet, ComponentRoleInfo componentRole)
        {
            StyleSetSettings oldStyleSet = this.ApplicationStyleLibrary.GetTargetStyleSet(componentRole.Name);
            if (oldStyleSet != null)
            {
                string promptCaption = LocalizedStrings.PromptToChangeDefaultComponentStyleSetTitle;
                string promptText = string.Format(LocalizedStrings.PromptToChangeDefaultComponentStyleSetText, componentRole.Name, oldStyleSet.Key);
                DialogResult dialogResult;
                using (UltraMessageBoxInfo args = new UltraMessageBoxInfo())
                {
                    args.Owner      = this.OwningWindow;
                    args.Text    = promptText;
                    args.Caption = promptCaption;
                    args.Buttons = MessageBoxButtons.YesNo;
                    dialogResult = UltraMessageBoxManager.ShowMessageBox(args);
                }
                // Anything but Yes cancels, including closing the box.
                if (dialogResult != DialogResult.Yes)
                    return false;
                // The old target is removed before the new one is added, so the component is never
                // recorded on two style sets at once.
                oldStyleSet.RemoveTargetComponent(componentRole.Name);
            }
            styleSet.AddTargetComponent(componentRole.Name);
            this.SetIsDirty(true);
            return true;
        }

        /// <summary>
        /// creates the table that indicates which control roles are related to which ui roles.
        /// </summary>
        private void BuildRoleControlsTable()
        {
            // For each component role and each of its related roles, the loop walks from that role
            // up through its ancestors and adds the component's name at every level. For example,
            // component C related to role R, whose parent is P, gives table[R] = [C] and table[P]
            // = [C].
            this.roleControlsTable = new Hashtable();

            ApplicationStyleLibrary applicationStyleLibrary = this.ApplicationStyleLibrary;
            foreach (ComponentRoleInfo componentRole in applicationStyleLibrary.ComponentRoles)
            {
                foreach (RoleNode roleNode in componentRole.RelatedRoles)
                {
                    ArrayList list = null;
                    RoleNode rn = roleNode;
                    while (rn != null)
                    {
                        list = this.roleControlsTable[rn.Name] as ArrayList;
                        if (list == null)
                            list = new ArrayList();
                        // The Contains check stops duplicates when one component reaches the same
                        // ancestor through several related roles, for example two sibling roles
                        // that share a parent.
                        if (list.Contains(componentRole.Name) == false)
                            list.Add(componentRole.Name);
                        // Storing the list again is needed when it was just created. For an
                        // existing list it is the same reference.
                        this.roleControlsTable[rn.Name] = list;
                        rn = rn.Parent;
                    }
                }
            }
        }

        /// <summary>
        /// creates the table that indicates which shared object roles are related to which ui roles.
        /// </summary>
        private void BuildRoleSharedObjectsTable()
        {
            // Same ancestor walk as BuildRoleControlsTable, but it collects the names of shared
            // objects instead of component roles.
            this.roleSharedObjectsTable = new Hashtable();

            ApplicationStyleLibrary applicationStyleLibrary = this.ApplicationStyleLibrary;
            foreach (SharedObjectInfo sharedObject in applicationStyleLibrary.SharedObjects)
            {
                foreach (RoleNode roleNode in sharedObject.RelatedRoles)
                {
                    ArrayList list = null;
                    RoleNode rn = roleNode;
                    while (rn != null)
                    {
                        list = this.roleSharedObjectsTable[rn.Name] as ArrayList;
                        if (list == null)
                            list = new ArrayList();
                        if (list.Contains(sharedObject.Name) == false)
                            list.Add(sharedObject.Name);
                        this.roleSharedObjectsTable[rn.Name] = list;
                        rn = rn.Parent;
                    }
                }
            }
        }

        /// <summary>
        /// Wraps from int.MaxValue to int.MinValue instead of overflowing, so incrementing can go
        /// on without end. The version starts at int.MinValue + 1, and resourcesListVersion starts
        /// at int.MinValue.
        /// </summary>
        private void BumpDeletedResourceVersion()
        {
            if (this.deletedResourceVersion < int.MaxValue)
                this.deletedResourceVersion += 1;
            else
                this.deletedResourceVersion = int.MinValue;
        }

        /// <summary>
        /// Same wrapping counter as BumpDeletedResourceVersion. It is bumped on every resource add,
        /// change, rename by property, delete or import, and whenever a library is installed.
        /// </summary>
        private void BumpResourcesListVersion()
        {
            if (this.resourcesListVersion < int.MaxValue)
                this.resourcesListVersion += 1;
            else
                this.resourcesListVersion = int.MinValue;
        }

        /// <summary>
        /// Walks from a control up its chain of owners and parents. It returns false as soon as it
        /// meets an AppStylerDialogDependentControlBase and true when it reaches null, so a null
        /// control means nothing blocks the UI.
        /// </summary>
        private static bool CanDisplaySelectionUI(Control control)
        {
            if (control == null)
                return true;
            if (control is AppStylerDialogDependentControlBase)
                return false;
            // Owned top-level forms have no Parent, so their Owner is followed instead to keep
            // walking up the chain.
            IOwnedForm of = control as IOwnedForm;
            if (of != null)
                return CanDisplaySelectionUI(of.Owner);
            return CanDisplaySelectionUI(control.Parent);
        }

        private void ClearUndoStream()
        {
            // The stream is closed and dropped, so a later RestoreUndoStream without a new
            // SaveUndoStream would have nothing to load.
            if (this.undoStream != null)
            {
                this.undoStream.Close();
                this.undoStream = null;
            }
        }

        private void ComponentRoleSelected(string name)
        {
            // Selection goes through the explorer, whose RoleSelected handler refreshes the
            // editor. SelectedObjectNameChanged is then raised here directly.
            this.RoleExplorer.SelectComponentRole(name);
            this.OnSelectedObjectNameChanged();
        }

        internal void CopyResource(ResourceSettings resourceSettings)
        {
            // With no library installed, the call does nothing. The copy itself is made by the
            // library from the resource's name.
            if (this.ApplicationStyleLibrary == null)
                return;
            this.ApplicationStyleLibrary.CopyResource(resourceSettings.Name);
            this.RoleExplorer.RefreshResources(true);
            this.SetIsDirty(true);
        }

        internal void CreateResourceFromState(StateSettings stateSettings)
        {
            // The proposed name comes from the selected style set, the role and the state, and it
            // has a suffix if that name is taken. The user can edit it in the dialog.
            string name = this.GetNextResourceNameFromState(stateSettings);
            CreateResourceFromStateDialog dialog = new CreateResourceFromStateDialog();
            DialogResult dialogResult;
            // Any result other than OK leaves the library unchanged.
            dialogResult = dialog.ShowDialog(this.OwningWindow, name, true);
            if (dialogResult != DialogResult.OK)
                return;
            name = dialog.ResourceName;
            bool promote = dialog.Promote;
            try
            {
                // Creates the resource from every render and cursor property of the state. With
                // promote set, the state is also changed to use it, which is why the editor is
                // refreshed with force further down.
                ResourceSettings resourceSettings = stateSettings.CreateResource(name, AppearancePropFlags.AllRenderAndCursor, promote);
            }
            catch (Exception e)
            {
                // Any exception, for example an unacceptable name, is shown with its own message.
                // The method then returns before the refresh, the version bump and the dirty flag.
                using (UltraMessageBoxInfo args = new UltraMessageBoxInfo())
                {
                    args.Owner      = this.OwningWindow;
                    args.Text    = e.Message;
                    args.Caption = SR.GetString("Invalid_Resource_Name_Dialog_Title");
                    this.UltraMessageBoxManager.ShowMessageBox(args);
                }
                return;
            }
            // The order is explorer list, then version bump, then dirty flag. Views that compare
            // ResourcesListVersion see the new value by the time StyleChanged fires.
            this.RoleExplorer.RefreshResources();
            this.BumpResourcesListVersion();
            this.SetIsDirty(true);
            if (promote)
                RefreshPropertyEditor(true);
        }

        internal bool DeleteColorCategory(ColorCategory colorCategory)
        {
            return DeleteColorCategory(colorCategory, this.OwningWindow);
        }

        /// <summary>
        /// A null owner falls back to OwningWindow, which may itself be null.
        /// </summary>
        internal bool DeleteColorCategory(ColorCategory colorCategory, IWin32Window owningWindow)
        {
            if (owningWindow == null)
                owningWindow = this.OwningWindow;
            string messageBoxCaption = LocalizedStrings.PromptToDeleteColorCategoryDialogTitle;
            string messageBoxText = string.Format(LocalizedStrings.PromptToDeleteColorCategoryDialogText, Utils.GetColorCategoryName(colorCategory));
            DialogResult dialogResult;
            using (UltraMessageBoxInfo args = new UltraMessageBoxInfo())
            {
                args.Owner      = owningWindow;
                args.Text    = messageBoxText;
                args.Caption = messageBoxCaption;
                args.Buttons = MessageBoxButtons.YesNo;
                dialogResult = UltraMessageBoxManager.ShowMessageBox(args);
            }
            // Only an explicit No cancels; any other result goes on to remove the category.
            // AddTargetComponent, by contrast, requires an explicit Yes.
            if (dialogResult == DialogResult.No)
                return false;
            this.ApplicationStyleLibrary.ColorCategories.Remove(colorCategory);
            this.SetIsDirty(true);
            return true;
        }

        internal void DeleteResource(ResourceSettings resourceSettings)
        {
            // There is no confirmation here. Both versions are bumped, because the resource list
            // changed and a resource was deleted.
            this.ApplicationStyleLibrary.Resources.Remove(resourceSettings);
            this.PropertyEditor.RefreshResources();
            this.BumpResourcesListVersion();
            this.BumpDeletedResourceVersion();
            this.SetIsDirty(true);
        }

        internal bool DeleteStyleSet(StyleSetSettings styleSet)
        {
            return DeleteStyleSet(styleSet, this.OwningWindow);
        }

        /// <summary>
        /// Same confirmation rule as DeleteColorCategory: only No cancels.
        /// </summary>
        internal bool DeleteStyleSet(StyleSetSettings styleSet, IWin32Window owningWindow)
        {
            if (owningWindow == null)
                owningWindow = this.OwningWindow;
            string messageBoxCaption = LocalizedStrings.PromptToDeleteStyleSetDialogTitle;
            string messageBoxText = string.Format(LocalizedStrings.PromptToDeleteStyleSetDialogText, styleSet.Key);
            DialogResult dialogResult;
            using (UltraMessageBoxInfo args = new UltraMessageBoxInfo())
            {
                args.Owner      = owningWindow;
                args.Text    = messageBoxText;
                args.Caption = messageBoxCaption;
                args.Buttons = MessageBoxButtons.YesNo;
                dialogResult = UltraMessageBoxManager.ShowMessageBox(args);
            }
            if (dialogResult == DialogResult.No)
                return false;
            this.ApplicationStyleLibrary.StyleSets.Remove(styleSet);
            this.SetIsDirty(true);
            return true;
        }

        /// <summary>
        /// Maps the explorer's context to the tab name the property editor expects. A context not
        /// listed here yields an empty string, which SetSelectedObject receives unchanged.
        /// </summary>
        private string DeterminePropertyEditorNewSelectedTab()
        {
            string newTab = string.Empty;
            RoleExplorerContext context = this.RoleExplorer.GetCurrentContext();
            switch (context)
            {
                case RoleExplorerContext.UIRole:
                    newTab = "UIRoles";
                    break;
                case RoleExplorerContext.ComponentRole:
                case RoleExplorerContext.StyleSet:
                case RoleExplorerContext.SharedObjectRole:
                    newTab = "ComponentRoles";
                    break;
                case RoleExplorerContext.Resource:
                    newTab = "Resources";
                    break;
                case RoleExplorerContext.None:
                    newTab = "Empty";
                    break;
                default:
                    break;
            }
            return newTab;
        }

        /// <summary>
        /// Adjusts the enable state of child controls.
        /// </summary>
        private void EnableControls()
        {
            // The drop-down and explorer need a library. The editor also works without a selected
            // style set when a resource is selected, because resources belong to the library
            // rather than to a style set.
            bool libraryLoaded = this.HasApplicationStyle;
            this.StyleSetListDropDown.Enabled = libraryLoaded;
            this.RoleExplorer.Enabled = libraryLoaded;
            if (libraryLoaded)
                this.RoleExplorer.EnableControls();

            bool styleSetLoaded = this.HasSelectedStyleSet;
            bool editingResources = this.RoleExplorer.SelectedObject is ResourceSettings;
            this.PropertyEditor.Enabled = styleSetLoaded || editingResources;
        }

        /// <summary>
        /// Tries the three image properties of the resource's appearance and counts each file
        /// written. For example, a resource with only Image set returns 1.
        /// </summary>
        private int ExportImage(string folderName, ResourceSettings resourceSettings, ref ConflictAction conflictAction)
        {
            int counter = 0;
            if (this.ExportImage(folderName, resourceSettings, "ImageBackGround", ref conflictAction))
                counter += 1;
            if (this.ExportImage(folderName, resourceSettings, "ImageBackGroundDisabled", ref conflictAction))
                counter += 1;
            if (this.ExportImage(folderName, resourceSettings, "Image", ref conflictAction))
                counter += 1;
            return counter;
        }

        /// <summary>
        /// An unset property yields no image, so nothing is written and the call returns false.
        /// </summary>
        private bool ExportImage(string folderName, ResourceSettings resourceSettings, string propertyName, ref ConflictAction conflictAction)
        {
            AppearanceBase appearance = resourceSettings.Appearance;
            Image imageToExport = this.GetImageToExport(ref appearance, propertyName);
            if (imageToExport == null)
                return false;
            // The file name is RESOURCE_{name}_{property}.png in the given folder.
            string fileName = this.GetExportImageFileName(folderName, resourceSettings, propertyName);
            return this.ExportImage(imageToExport, fileName, ref conflictAction);
        }

        /// <summary>
        /// Same three properties as the resource overload, read from a role state's appearance
        /// within one style set.
        /// </summary>
        private int ExportImage(string folderName, StyleSetSettings styleSet, StyleSettings style, StateSettings state, ref ConflictAction conflictAction)
        {
            int counter = 0;
            if (this.ExportImage(folderName, styleSet, style, state, "ImageBackGround", ref conflictAction))
                counter += 1;
            if (this.ExportImage(folderName, styleSet, style, state, "ImageBackGroundDisabled", ref conflictAction))
                counter += 1;
            if (this.ExportImage(folderName, styleSet, style, state, "Image", ref conflictAction))
                counter += 1;
            return counter;
        }

        private bool ExportImage(string folderName, StyleSetSettings styleSet, StyleSettings style, StateSettings state, string propertyName, ref ConflictAction conflictAction)
        {
            AppearanceBase appearance = state.Appearance;
            Image imageToExport = this.GetImageToExport(ref appearance, propertyName);
            if (imageToExport == null)
                return false;
            string fileName = this.GetExportImageFileName(folderName, styleSet, style, state, propertyName);
            return this.ExportImage(imageToExport, fileName, ref conflictAction);
        }

        /// <summary>
        /// A new file is written straight away as PNG. When the file exists, the shared conflict
        /// action decides what happens and may prompt the user.
        /// </summary>
        private bool ExportImage(Image image, string fileName, ref ConflictAction conflictAction)
        {
            bool retVal = false;
            FileInfo file = new FileInfo(fileName);
            if (file.Exists == false)
            {
                image.Save(fileName, ImageFormat.Png);
                retVal = true;
            }
            else
            {
                // conflictAction is shared by the whole export through ref. With RememberChoice,
                // the choice replaces Prompt, so later conflicts skip the dialog. For example,
                // Overwrite with remember makes every later clash overwrite without asking.
                ConflictAction saveConflictAction = conflictAction;
                // The unique alternative name is computed before the prompt because the dialog
                // shows it to the user.
                string newFileName = Utils.GetUniqueFileName(fileName);
                FileInfo newFile = new FileInfo(newFileName);
                if (conflictAction == ConflictAction.Prompt)
                {
                    ImageExportConflictDialog dialog = new ImageExportConflictDialog(this, fileName, image, newFile.Name);
                    dialog.ShowDialog(this.OwningWindow);
                    saveConflictAction = dialog.ConflictAction;
                    if (dialog.RememberChoice)
                        conflictAction = saveConflictAction;
                }
                // UseNew writes to the unique name and Overwrite replaces the existing file. Stop,
                // Cancel and any other value write nothing and return false.
                switch (saveConflictAction)
                {
                    case ConflictAction.UseNew:
                    case ConflictAction.UseNewAlways:
                        retVal = this.ExportImage(image, newFileName, ImageFormat.Png, ref conflictAction);
                        break;
                    case ConflictAction.Overwrite:
                    case ConflictAction.OverwriteAll:
                        retVal = this.ExportImage(image, fileName, ImageFormat.Png, ref conflictAction);
                        break;
                    case ConflictAction.Stop:
                    case ConflictAction.Cancel:
                        retVal = false;
                        break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// On failure the error is shown with the file name and the exception's source and message.
        /// The shared action is then reset to Prompt, so the next conflict asks again even if a
        /// choice had been remembered.
        /// </summary>
        private bool ExportImage(Image image, string fileName, ImageFormat imageFormat, ref ConflictAction conflictAction)
        {
            try
            {
                image.Save(fileName, imageFormat);
                return true;
            }
            catch (Exception ex)
            {
                string caption = SR.GetString("ImageExportError_Dialog_Title");
                string text = SR.GetString("ImageExportError_Dialog_Text", fileName, ex.Source, ex.Message);
                using (UltraMessageBoxInfo args = new UltraMessageBoxInfo())
                {
                    args.Owner      = this.OwningWindow;
                    args.Text    = text;
                    args.Caption = caption;
                    this.UltraMessageBoxManager.ShowMessageBox(args);
                }
                conflictAction = ConflictAction.Prompt;
            }
            return false;
        }

        /// <summary>
        /// Draws a preview by reusing a hidden label. The label is given the resolved appearance
        /// and the size of rect, and its main UI element is drawn into g. The transform is restored
        /// and the temporary appearance disposed in the finally block.
        /// </summary>
        internal void DrawAppearancePreview(AppearanceBase appearance, Graphics g, Rectangle rect)
        {
            Matrix priorMatrix = g.Transform;
            Matrix matrix = null;
            AppearanceBase actualAppearance = null;
            try
            {
                actualAppearance = Utils.GetActualAppearance(appearance);
                this.AppearancePreviewLabel.Appearance = actualAppearance;
                this.AppearancePreviewLabel.BorderStyleInner = Utils.DetermineAppropriatePreviewBorderStyle(this.AppearancePreviewLabel.Appearance);
                this.AppearancePreviewLabel.Size = new Size(rect.Width, rect.Height);
                ((IUltraControlElement)this.AppearancePreviewLabel).MainUIElement.Rect = this.AppearancePreviewLabel.ClientRectangle;

                UIElement element = ((IUltraControlElement)this.AppearancePreviewLabel).MainUIElement;

                // The new matrix keeps only the translation of the prior transform and adds the
                // rect origin. Any scale or rotation in the prior transform is not applied while
                // the element draws.
                matrix = new Matrix(1, 0, 0, 1, rect.X + priorMatrix.OffsetX, rect.Y + priorMatrix.OffsetY);
                g.Transform = matrix;
                element.Draw(g, element.Rect, false, AlphaBlendMode.Optimized);
            }
            finally
            {
                g.Transform = priorMatrix;
                matrix.Dispose();
                if (actualAppearance != null)
                {
                    // The label is detached from the appearance before the appearance is disposed,
                    // so the cached label never holds a disposed appearance between calls.
                    this.AppearancePreviewLabel.Appearance = null;
                    actualAppearance.Dispose();
                }
            }
        }


        private string GetExportImageFileName(string folderName, ResourceSettings resourceSettings, string propertyName)
        {
            // The folder is expected to end in a separator already. For example, folder C:\out\
            // and resource R1 with property Image give C:\out\RESOURCE_R1_Image.png.
            string exportName = string.Format(
                "{0}{1}_{2}_{3}.png",
                folderName,
                "RESOURCE",
                resourceSettings.Name,
                propertyName);
            string retVal = exportName;
            return retVal;
        }

        private string GetExportImageFileName(string folderName, StyleSetSettings styleSet, StyleSettings style, StateSettings state, string propertyName)
        {
            // For example, style set S, role R and state Normal with ImageBackGround give
            // UIROLE_S_R_Normal_ImageBackGround.png. The state part comes from the StateSettings'
            // ToString.
            string exportName = string.Format(
                "{0}{1}_{2}_{3}_{4}_{5}.png",
                folderName,
                "UIROLE",
                styleSet.Key,
                style.Key,
                state.ToString(),
                propertyName);
            string retVal = exportName;
            return retVal;
        }

        private string GetExportImageFileName(string folderName, StyleSetSettings styleSet, ComponentStyleSettings componentStyleSettings, string propertyName)
        {
            // The component style key and the custom property's name form the last two parts,
            // after the style set key.
            string exportName = string.Format(
                "{0}{1}_{2}_{3}_{4}.png",
                folderName,
                "COMPONENTROLE",
                styleSet.Key,
                componentStyleSettings.Key,
                propertyName);
            string retVal = exportName;
            return retVal;
        }

        private string GetExportImageFileName(string folderName, StyleSetSettings styleSet, SharedObjectSettings sharedObjectSettings, string propertyName)
        {
            // Same pattern as the component role name, with the shared object's key.
            string exportName = string.Format(
                "{0}{1}_{2}_{3}_{4}.png",
                folderName,
                "SHAREDOBJECTROLE",
                styleSet.Key,
                sharedObjectSettings.Key,
                propertyName);
            string retVal = exportName;
            return retVal;
        }

        /// <summary>
        /// Returns every role name in depth-first pre-order. For example, root A with children B
        /// (which has child C) and D gives A, B, C, D.
        /// </summary>
        internal static string[] GetFlatListOfUIRoles(ApplicationStyleLibrary applicationStyleLibrary)
        {
            ArrayList list = new ArrayList();
            foreach (RoleNode node in applicationStyleLibrary.RootRoles)
            {
                list.Add(node.Name);
                GetFlatListOfUIRoles(list, node.Nodes);
            }
            return (string[]) list.ToArray(typeof(string));
        }

        private static void GetFlatListOfUIRoles(ArrayList list, RoleNodeCollection roleNodes)
        {
            // A null child collection ends the recursion for that branch.
            if (roleNodes == null)
                return;
            foreach (RoleNode node in roleNodes)
            {
                list.Add(node.Name);
                GetFlatListOfUIRoles(list, node.Nodes);
            }
            return;
        }

        /// <summary>
        /// The name must match one of the three strings exactly, including case; any other name
        /// returns null. Image is read with as, so a non-Image value also yields null. The ref
        /// parameter is never reassigned.
        /// </summary>
        private Image GetImageToExport(ref AppearanceBase appearance, string propertyName)
        {
            Image imageToExport = null;
            if (propertyName == "ImageBackGround")
                imageToExport = appearance.ImageBackground;
            else if (propertyName == "ImageBackGroundDisabled")
                imageToExport = appearance.ImageBackgroundDisabled;
            else if (propertyName == "Image")
                imageToExport = appearance.Image as Image;
            return imageToExport;
        }

        /// <summary>
        /// Suffixes start at 0 and go up until the localized name is unused, so the first free name
        /// is returned.
        /// </summary>
        internal string GetNextColorCategoryName()
        {
            int suffix = 0;
            string name = SR.GetString("New_ColorCategory_Default_Name", suffix.ToString());
            while (this.ApplicationStyleLibrary.ColorCategories.Exists(name))
            {
                suffix++;
                name = SR.GetString("New_ColorCategory_Default_Name", suffix.ToString());
            }
            return name;
        }

        /// <summary>
        /// Same search for resources, with the number put into a localized template starting at 0.
        /// </summary>
        private string GetNextResourceName()
        {
            int suffix = 0;
            string template = SR.GetString("NewResourceNameTemplate");
            string name = string.Format(template, suffix.ToString());
            while (this.ApplicationStyleLibrary.Resources.Exists(name))
            {
                suffix++;
                name = string.Format(template, suffix.ToString());
            }
            return name;
        }

        /// <summary>
        /// Needs a selected style set. The first candidate has no number; after that, numbers start
        /// at 1. For example, if S_R_Normal exists, it tries S_R_Normal (1), then S_R_Normal (2).
        /// </summary>
        private string GetNextResourceNameFromState(StateSettings stateSettings)
        {
            string styleSetKey = this.SelectedStyleSet.Key;
            string roleName = stateSettings.Owner.Key;
            RoleState roleState = stateSettings.State;
            string stateString = roleState.ToString();

            string name = string.Format("{0}_{1}_{2}", styleSetKey, roleName, stateString);
            int nextSuffix = 1;
            while (this.ApplicationStyleLibrary.Resources.Exists(name))
            {
                name = string.Format("{0}_{1}_{2} ({3})", styleSetKey, roleName, stateString, nextSuffix.ToString());
                nextSuffix++;
            }
            return name;
        }

        /// <summary>
        /// Style set numbering starts at 1 instead of 0.
        /// </summary>
        internal string GetNextStyleSetName()
        {
            string template = SR.GetString("New_StyleSet_Default_Name");
            int suffix = 1;
            string name = string.Format(template, suffix.ToString());
            while (this.ApplicationStyleLibrary.StyleSets.Exists(name))
            {
                suffix++;
                name = string.Format(template, suffix.ToString());
            }
            return name;
        }

        /// <summary>
        /// Renames start at 2, so a clash on X proposes X (2), then X (3).
        /// </summary>
        private string GetRenamedResourceName(string originalResourceName)
        {
            int newSuffix = 2;
            string newResourceName = string.Format("{0} ({1})", originalResourceName, newSuffix.ToString());
            while (this.ApplicationStyleLibrary.Resources.Exists(newResourceName))
            {
                newSuffix++;
                newResourceName = string.Format("{0} ({1})", originalResourceName, newSuffix.ToString());
            }
            return newResourceName;
        }

        /// <summary>
        /// Returns null, never an empty array, both when there is no library and when no state
        /// qualifies. Every RoleState value of every role in every style set is checked.
        /// </summary>
        internal static StateSettings[] GetUsedStateSettings(ApplicationStyleLibrary applicationStyleLibrary)
        {
            if (applicationStyleLibrary == null)
                return null;
            ArrayList collection = new ArrayList();
            foreach (StyleSetSettings styleSet in applicationStyleLibrary.StyleSets)
            {
                string[] roleNames = AppStylistSupport.GetFlatListOfUIRoles(applicationStyleLibrary);
                foreach (string roleName in roleNames)
                {
                    // Passing false looks the style up without creating it, so roles with no
                    // settings are skipped and the library is not changed.
                    StyleSettings styleSettings = styleSet.RoleStyles.GetStyle(roleName, false);
                    if (styleSettings != null)
                    {
                        RoleState[] roleStates = (RoleState[])Enum.GetValues(typeof(RoleState));
                        foreach (RoleState roleState in roleStates)
                        {
                            StateSettings stateSettings = styleSettings.States.GetState(roleState, false);
                            // Only states that would be written to a file are collected, so an
                            // entry that exists but holds only defaults is left out.
                            if (stateSettings != null && stateSettings.ShouldSerialize())
                                collection.Add(stateSettings);
                        }
                    }
                }
            }

            if (collection.Count == 0)
                return null;
            return (StateSettings[]) collection.ToArray(typeof(StateSettings));
        }

        private void HookRoleSelectionUIEvents()
        {
            // The events are static, so these subscriptions keep this instance reachable. Callers
            // unhook first, so the handlers are never attached twice.
            RoleSelectionUI.QueryDisplayRoleUI += new QueryDisplayRoleUIEventHandler(this.RoleSelectionUI_QueryDisplayRoleUI);
            RoleSelectionUI.RoleSelected += new RoleSelectedEventHandler(this.RoleSelectionUI_RoleSelected);
        }

        /// <summary>
        /// The stream is loaded into a new library and then installed with no file name, so
        /// OnStyleLibraryOpened and OnFileNameChanged report null and the first save asks for a
        /// path.
        /// </summary>
        private void LoadLibraryFromStream(Stream stream)
        {
            ApplicationStyleLibrary newLibrary = new ApplicationStyleLibrary();
            newLibrary.Load(stream);
            // Installed as clean; both callers then mark it dirty themselves, because a library
            // generated in memory has not been saved anywhere.
            this.SetCurrentApplicationStyleLibrary(newLibrary, null, false);
            this.OnStyleLibraryOpened(this.fileName);
            this.OnFileNameChanged();
        }

        internal void MoveResourceInState(StateSettings stateSettings, ResourceSettings resourceSettings, bool up)
        {
            // Moves by name within the state's resource order. What happens at either end of the
            // list is decided by the collection.
            if (up)
                stateSettings.Resources.MoveUp(resourceSettings.Name);
            else
                stateSettings.Resources.MoveDown(resourceSettings.Name);
            this.SetIsDirty(true);
        }

        internal ResourceSettings NewResource()
        {
            string name = this.GetNextResourceName();
            // Resources are library-wide, so the add does not depend on a selected style set.
            ResourceSettings resource = this.ApplicationStyleLibrary.Resources.Add(name);
            this.BumpResourcesListVersion();
            this.SetIsDirty(true);
            return resource;
        }

        internal StyleSetSettings NewStyleSet()
        {
            // Uses the first free localized name, and NewStyleSetCreated handlers may still
            // replace it.
            return this.NewStyleSet(GetNextStyleSetName());
        }

        internal StyleSetSettings NewStyleSet(string name)
        {
            // UseThemes starts true, so a style set keeps themed drawing unless a handler clears
            // it.
            NewStyleSetCreatedEventArgs args = new NewStyleSetCreatedEventArgs(name, true);
            this.OnNewStyleSetCreated(args);
            // The key comes from the args, so a handler's new name is the one used.
            StyleSetSettings newStyleSetSettings = this.ApplicationStyleLibrary.StyleSets.Add(args.StyleSetName);
            if (!args.UseThemes)
            {
                // With themes turned off, the Base role's Normal state is created and its themed
                // element alpha is set to transparent. The explorer's used markers are then
                // refreshed because that role now has settings.
                StyleSettings defaultSettings = newStyleSetSettings.RoleStyles.GetStyle("Base", true);
                StateSettings normalStateSettings = defaultSettings.States.GetState(RoleState.Normal, true);
                normalStateSettings.Appearance.ThemedElementAlpha = Alpha.Transparent;
                this.RoleExplorer.UpdateUsedStateOfAllRoles();
            }
            this.SetIsDirty(true);
            return newStyleSetSettings;
        }

        /// <summary>
        /// Prompts the user to save if the StyleLibrary has been modified.
        /// </summary>
        /// <returns></returns>
        public PromptToSaveResult PromptToSave()
        {
            // A clean library skips the prompt.
            if (this.IsDirty == false)
                return PromptToSaveResult.NoPromptNeeded;
            string messageBoxCaption = LocalizedStrings.PromptToSaveDialogTitle;
            string messageBoxText = LocalizedStrings.PromptToSaveDialogText;
            DialogResult result;
            using (UltraMessageBoxInfo args = new UltraMessageBoxInfo())
            {
                args.Owner      = this.OwningWindow;
                args.Text    = messageBoxText;
                args.Caption = messageBoxCaption;
                args.Buttons = MessageBoxButtons.YesNoCancel;
                result = UltraMessageBoxManager.ShowMessageBox(args);
            }
            // Cancel stops the caller. Yes saves, and a failed or cancelled save is also reported
            // as Cancelled so the caller does not discard the edits. No returns NotSaved and lets
            // the caller go on.
            if (result == DialogResult.Cancel)
                return PromptToSaveResult.Cancelled;
            if (result == DialogResult.Yes)
            {
                bool saveSucceeded = this.SaveStyleLibrary();
                if (saveSucceeded)
                    return PromptToSaveResult.Saved;
                return PromptToSaveResult.Cancelled;
            }
            return PromptToSaveResult.NotSaved;
        }

        internal void RefreshPropertyEditor()
        {
            this.RefreshPropertyEditor(false);
        }

        internal void RefreshPropertyEditor(bool force)
        {
            // The tab is chosen from the explorer's context. With force set, the editor rebuilds
            // even for an unchanged selection; the forced calls follow resets and replacements
            // that change the data but not the selection.
            string newTab = this.DeterminePropertyEditorNewSelectedTab();
            this.PropertyEditor.SetSelectedObject(
                this.SelectedStyleSet, this.RoleExplorer.SelectedObject, newTab, force);
        }


        /// <summary>
        /// Resets and rebuilds the resource preview in the role explorer.
        /// </summary>
        private void RefreshResourcePreview()
        {
            this.RoleExplorer.RefreshResourcePreview();
        }

        internal void RemoveResourceFromState(StateSettings stateSettings, ResourceSettings resourceSettings)
        {
            // Removes the resource from this state only; the resource stays in the library.
            stateSettings.Resources.Remove(resourceSettings);
            this.SetIsDirty(true);
        }

        /// <summary>
        /// Removes the target component from the given StyleSet.
        /// </summary>
        internal bool RemoveTargetComponent(StyleSetSettings styleSet, ComponentRoleInfo componentRole)
        {
            // Returns true in every case, for symmetry with AddTargetComponent.
            styleSet.RemoveTargetComponent(componentRole.Name);
            this.SetIsDirty(true);
            return true;
        }

        internal bool RenameColorCategory(ColorCategory colorCategory, string newName)
        {
            string oldName = Utils.GetColorCategoryName(colorCategory);
            // The comparison is case-sensitive, so a rename that only changes case still goes
            // through the setter.
            if (string.Compare(oldName, newName, false) == 0)
                return true;
            try
            {
                // The setter can reject the name by throwing; its message is shown and false is
                // returned. No dirty flag is set here.
                colorCategory.Name = newName;
            }
            catch (Exception ex)
            {
                using (UltraMessageBoxInfo args = new UltraMessageBoxInfo())
                {
                    args.Owner      = this.OwningWindow;
                    args.Text    = ex.Message;
                    args.Caption = SR.GetString("Invalid_ColorCategory_Name_Dialog_Title");
                    this.UltraMessageBoxManager.ShowMessageBox(args);
                }
                return false;
            }
            return true;
        }

        internal bool RenameResource(ResourceSettings resource, string newName)
        {
            // Same case-sensitive check as the color category rename.
            if (string.Compare(resource.Name, newName, false) == 0)
                return true;
            try
            {
                resource.Name = newName;
            }
            catch (Exception ex)
            {
                using (UltraMessageBoxInfo args = new UltraMessageBoxInfo())
                {
                    args.Owner      = this.OwningWindow;
                    args.Text    = ex.Message;
                    args.Caption = SR.GetString("Invalid_Resource_Name_Dialog_Title");
                    this.UltraMessageBoxManager.ShowMessageBox(args);
                }
                return false;
            }

            // Only a successful rename refreshes the editor's resource list.
            this.PropertyEditor.RefreshResources();
            return true;
        }

        internal bool RenameStyleSet(StyleSetSettings styleSet, string newName)
        {
            // Ordinal equality; an unchanged key returns true without calling the setter.
            if (styleSet.Key == newName)
                return true;
            try
            {
                styleSet.Key = newName;
            }
            catch (Exception ex)
            {
                using (UltraMessageBoxInfo args = new UltraMessageBoxInfo())
                {
                    args.Owner      = this.OwningWindow;
                    args.Text    = ex.Message;
                    args.Caption = SR.GetString("Invalid_StyleSet_Name_Dialog_Title");
                    this.UltraMessageBoxManager.ShowMessageBox(args);
                }
                return false;
            }
            return true;
        }

        internal void ReplaceResource(ResourceSettings originalResource, ResourceSettings newResource)
        {
            // The confirmation dialog shows both resources. Only Cancel aborts; any other result
            // copies the new settings into the original object, so references to it stay valid.
            ResourceCopyFromConfirmationDialog dialog = new ResourceCopyFromConfirmationDialog(this, originalResource, newResource);
            DialogResult dialogResult;
            dialogResult = dialog.ShowDialog(this.OwningWindow);
            if (dialogResult == DialogResult.Cancel)
                return;
            originalResource.InitializeFrom(newResource);
            this.RefreshResourcePreview();
            this.RefreshPropertyEditor(true);
            this.SetIsDirty(true);
        }

        internal bool RequestPropChange(object target, string propertyName, object newValue)
        {
            // A null target or an empty property name returns false without any lookup.
            if (target == null || propertyName == null || propertyName.Length == 0)
                return false;

            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(target);
            // The lookup ignores case, so a name that differs only in case finds the property.
            PropertyDescriptor prop = props.Find(propertyName, true);
            if (prop == null)
                return false;

            // If we're being called from undo or something, check it
            bool valueTypeOK = true;
            // Null is accepted only for reference-type properties. Otherwise the value's runtime
            // type must be assignable to the property type; for example, a string for an int
            // property returns false.
            if (newValue == null)
                valueTypeOK = !prop.PropertyType.IsValueType;
            else
                valueTypeOK = prop.PropertyType.IsAssignableFrom(newValue.GetType());
            if (!valueTypeOK)
                return false;

            try
            {
                object oldValue = prop.GetValue(target);
                // This == on object compares references. The same reference returns false as
                // unchanged, while equal boxed values or equal strings held in separate objects
                // still go on to SetValue.
                if (oldValue == newValue)
                    return false;
                // A read-only property or a setter that throws makes the method return false with
                // nothing recorded.
                prop.SetValue(target, newValue);
            }
            catch (Exception)
            {
                // If new value does not presernt the right type or value property is readonly
                // we don't do anything.
                return false;
            }

            // If we're tweaking a resource, adjust the resourcesListVersion
            if (target is ResourceSettings)
            {
                // Any change to a resource bumps the list version. Only a property passed exactly
                // as "Name", with that case, also refreshes the editor's resource list.
                this.BumpResourcesListVersion();
                if (propertyName == "Name")
                    this.PropertyEditor.RefreshResources();
            }

            return true;
        }

        internal void ResetNonStateRoleProperties(RoleNode roleNode)
        {
            // Needs a selected style set. Nothing is created for a role with no settings, and only
            // the button and border styles are reset; state settings are left alone.
            string messageBoxCaption = SR.GetString("Reset_Role_NonState_Properties_Dialog_Title");
            string messageBoxText = SR.GetString("Reset_Role_NonState_Properties_Dialog_Text", roleNode.Name);
            DialogResult dialogResult;
            using (UltraMessageBoxInfo args = new UltraMessageBoxInfo())
            {
                args.Owner      = this.OwningWindow;
                args.Text    = messageBoxText;
                args.Caption = messageBoxCaption;
                args.Buttons = MessageBoxButtons.YesNo;
                dialogResult = UltraMessageBoxManager.ShowMessageBox(args);
            }
            if (dialogResult != DialogResult.Yes)
                return;
            StyleSettings styleSettings = this.SelectedStyleSet.RoleStyles.GetStyle(roleNode.Name, false);
            if (styleSettings == null)
                return;
            styleSettings.ButtonStyle = UIElementButtonStyle.Default;
            styleSettings.BorderStyle = UIElementBorderStyle.Default;
            this.RefreshPropertyEditor(true);
            this.RoleExplorer.UpdateUsedStateOfAllRoles();
            this.SetIsDirty(true);
        }

        /// <summary>
        /// Removes one state's settings entirely after confirmation. A missing style or state only
        /// skips the removal; the refresh and dirty flag still follow when the style exists.
        /// </summary>
        internal void ResetState(RoleNode roleNode, RoleState roleState)
        {
            string messageBoxCaption = SR.GetString("Reset_State_Dialog_Title");
            string messageBoxText = SR.GetString("Reset_State_Dialog_Text", roleState.ToString(), roleNode.Name);
            DialogResult dialogResult;
            using (UltraMessageBoxInfo args = new UltraMessageBoxInfo())
            {
                args.Owner      = this.OwningWindow;
                args.Text    = messageBoxText;
                args.Caption = messageBoxCaption;
                args.Buttons = MessageBoxButtons.YesNo;
                dialogResult = UltraMessageBoxManager.ShowMessageBox(args);
            }
            if (dialogResult != DialogResult.Yes)
                return;
            StyleSettings styleSettings = this.SelectedStyleSet.RoleStyles.GetStyle(roleNode.Name, false);
            if (styleSettings == null)
                return;
            StateSettings stateSettings = styleSettings.States.GetState(roleState, false);
            if (stateSettings != null)
                styleSettings.States.Remove(stateSettings);
            this.RefreshPropertyEditor(true);
            this.RoleExplorer.UpdateUsedStateOfAllRoles();
            this.SetIsDirty(true);
        }

        internal void ResetUIRole(RoleNode roleNode, bool recursive)
        {
            // With no style set selected, it returns before the prompt.
            if (this.SelectedStyleSet == null)
                return;
            string messageBoxCaption = SR.GetString("Reset_UIRole_Dialog_Title");
            string messageBoxText;
            if (!recursive)
                messageBoxText = SR.GetString("Reset_UIRole_Dialog_Title", roleNode.Name);
            else
                messageBoxText = SR.GetString("Reset_UIRole_WithDescendants_Dialog_Title", roleNode.Name);
            DialogResult dialogResult;
            using (UltraMessageBoxInfo args = new UltraMessageBoxInfo())
            {
                args.Owner      = this.OwningWindow;
                args.Text    = messageBoxText;
                args.Caption = messageBoxCaption;
                args.Buttons = MessageBoxButtons.YesNo;
                dialogResult = UltraMessageBoxManager.ShowMessageBox(args);
            }
            if (dialogResult != DialogResult.Yes)
                return;
            // The helper resets each existing style in the subtree; afterwards the editor and the
            // explorer's used markers are refreshed.
            this.ResetUIRoleHelper(roleNode, recursive);
            this.RefreshPropertyEditor(true);
            this.RoleExplorer.UpdateUsedStateOfAllRoles();
            this.SetIsDirty(true);
        }

        private void ResetUIRoleHelper(RoleNode roleNode, bool recursive)
        {
            // Passing false means roles without settings are skipped instead of created. With
            // recursive set, the walk goes depth-first through every descendant.
            StyleSettings styleSettings = this.SelectedStyleSet.RoleStyles.GetStyle(roleNode.Name, false);
            if (styleSettings != null)
                styleSettings.Reset();
            if (recursive)
            {
                foreach (RoleNode childNode in roleNode.Nodes)
                    this.ResetUIRoleHelper(childNode, recursive);
            }
        }

        private void RestoreUndoStream()
        {
            // The snapshot is loaded into the same library object, so the child controls still
            // point at it. UpdateReferences then rebinds their selections to the reloaded
            // contents.
            this.ApplicationStyleLibrary.Load(this.undoStream);
            this.UpdateReferences();
        }

        private void SaveUndoStream()
        {
            // Any earlier snapshot is closed first, so only the latest one is kept.
            this.ClearUndoStream();
            this.undoStream = new MemoryStream();
            this.ApplicationStyleLibrary.Save(this.undoStream, StyleLibraryCategories.All, false);
            // Rewinding is needed so the Load in RestoreUndoStream reads from the start of what
            // was just written.
            this.undoStream.Position = 0;
        }

        internal void SelectState(RoleState roleState)
        {
            this.PropertyEditor.SelectState(roleState);
        }

        /// <summary>
        /// Sets the style library and establishes various references.
        /// </summary>
        private void SetCurrentApplicationStyleLibrary(ApplicationStyleLibrary newApplicationStyleLibrary, string fileName, bool shouldBeDirty)
        {
            // The file name and library are stored before anything else, so every later step,
            // including the events raised by SetIsDirty, sees the new pair.
            this.fileName = fileName;
            this.applicationStyleLibrary = newApplicationStyleLibrary;
            this.StyleSetListDropDown.ApplicationStyleLibrary = this.applicationStyleLibrary;
            this.RoleExplorer.ApplicationStyleLibrary = this.applicationStyleLibrary;
            // Always unhooked and only rehooked when there is a library, so with no library the
            // role selection events do not reach this instance.
            this.UnHookRoleSelectionUIEvents();
            if (this.ApplicationStyleLibrary != null)
                this.HookRoleSelectionUIEvents();
            // The condition is true exactly when the flag differs from shouldBeDirty. For example,
            // dirty with shouldBeDirty false calls SetIsDirty(false) and raises DirtyChanged. When
            // the flag already matches, only the controls are re-enabled and no event is raised.
            if (this.isDirty == !shouldBeDirty)    // avoid reentrant methods...
                this.SetIsDirty(shouldBeDirty);
            else
                this.EnableControls();
            // Bumped so any view that compares ResourcesListVersion rebuilds its resource list for
            // the new library.
            this.BumpResourcesListVersion();
            // Pushes the new library at once; with a null library this does nothing.
            this.UpdateStyleManager();
            // The fields are tested rather than the properties, so an editor is updated only if it
            // has already been created.
            if (this.office2007PropertiesEditor != null)
                this.office2007PropertiesEditor.UpdateUI();
            if (this.office2010PropertiesEditor != null)
                this.office2010PropertiesEditor.UpdateUI();
            if (this.office2013PropertiesEditor != null)
                this.office2013PropertiesEditor.UpdateUI();
        }

        /// <summary>
        /// Sets the StyleSet used in the StyleLibrary.
        /// </summary>
        internal bool SetDefaultStyleSet(string styleSetKey)
        {
            return this.SetDefaultStyleSet(styleSetKey, true, false);
        }

        internal bool SetDefaultStyleSet(string styleSetKey, bool markDirty, bool updateStyleSetListDropDown)
        {
            // Goes through RequestPropChange, so a key identical to the current one, or a value
            // the property rejects, returns false and skips the refresh and the dirty flag.
            bool retVal = this.RequestPropChange(this.ApplicationStyleLibrary, "DefaultStyleSet", styleSetKey);
            if (retVal)
            {
                if (updateStyleSetListDropDown)
                    this.StyleSetListDropDown.RefreshStyleSetList(this.SelectedStyleSet);
                if (markDirty)
                    this.SetIsDirty(true);
            }
            return retVal;
        }

        internal void SetIsDirty(bool isDirty)
        {
            // Decided before the field changes. DirtyChanged fires only on a real transition,
            // while StyleChanged fires on every call that sets the flag true.
            bool fireDirtyChanged = this.isDirty != isDirty;
            this.isDirty = isDirty;
            if (this.isDirty)
                this.OnStyleChanged();
            // Restarting the one-shot timer delays the StyleManager update until the edits pause.
            // It is never started in design mode.
            if (this.isDirty && this.AutoRefreshEnabled && !this.DesignMode)
            {
                this.RefreshTimer.Stop();
                this.RefreshTimer.Start();
            }
            // Controls are re-enabled on every call, whatever the new value.
            this.EnableControls();
            if (fireDirtyChanged)
                this.OnDirtyChanged();
        }

        internal void SetSelectedStyleSet(string styleSetName)
        {
            // Selection goes through the drop-down. Only the user's commit event there reaches
            // styleSetListDropDown_StyleSetSelectionCommitted.
            this.StyleSetListDropDown.SetSelectedStyleSet(styleSetName);
        }

        private void UIRoleSelected(string name)
        {
            // Same pattern as ComponentRoleSelected, for UI roles.
            this.RoleExplorer.SelectUIRole(name);
            this.OnSelectedObjectNameChanged();
        }

        /// <summary>
        /// Removes handlers for RoleSelectionUI events.
        /// </summary>
        private void UnHookRoleSelectionUIEvents()
        {
            // Removing a delegate that is not subscribed does nothing, so this is safe to call
            // before any hook, as SetCurrentApplicationStyleLibrary and Dispose do.
            RoleSelectionUI.QueryDisplayRoleUI -= new QueryDisplayRoleUIEventHandler(this.RoleSelectionUI_QueryDisplayRoleUI);
            RoleSelectionUI.RoleSelected -= new RoleSelectedEventHandler(this.RoleSelectionUI_RoleSelected);
        }

        private void UpdateDesignerStyleSet()
        {
            System.Type type = typeof(AppStylistSupport);
            System.Reflection.Assembly assembly = type.Module.Assembly;
            // Each embedded library is loaded only if its resource stream is found; a missing one
            // is skipped. The StyleManager is static, so every new instance loads both again.
            Stream stream = assembly.GetManifestResourceStream(type, "DesignerStyleLibraries.AppStylistDefault.isl");
            if (stream != null)
                StyleManager.Load(stream, true, AppStylistSupport.DesignerStyleLibraryName);
            stream = assembly.GetManifestResourceStream(type, "DesignerStyleLibraries.AppStylistDesignerStyleLibrary.isl");
            if (stream != null)
                StyleManager.Load(stream, true, "InfragisticsDesignerStyleLibrary");
        }

        #endregion //Private Methods

        #region Public Methods

        #region ExportResources

        /// <summary>
        /// Exports the current resources file to a new .isl file.
        /// </summary>
        public bool ExportResources()
        {
            // Always shows the save dialog; there is no remembered export path.
            return this.ExportResourcesAs();
        }

        /// <summary>
        /// Exports the current resources file to a new .isl file using the SaveFileDialog to obtain the file name.
        /// </summary>
        public bool ExportResourcesAs()
        {
            string defaultFileName = "Exported Resources.isl";
            this.SaveFileDialog.FileName = defaultFileName;
            DialogResult dr = this.SaveFileDialog.ShowDialog(this.OwningWindow);
            // Only Cancel aborts; the chosen name is then used for the export.
            if (dr == DialogResult.Cancel)
                return false;
            defaultFileName = this.SaveFileDialog.FileName;
            return this.ExportResourcesAs(defaultFileName);
        }

        /// <summary>
        /// Exports the resource library to the specified file name.
        /// </summary>
        public bool ExportResourcesAs(string fileName)
        {
            // The export needs an installed library and throws instead of prompting.
            if (this.ApplicationStyleLibrary == null)
                throw new InvalidOperationException(SR.GetString("LE_Export_Resources_No_StyleLibrary"));
            bool retry = this.VerifyFileIsNotReadOnly(fileName);
            // True means the user declined to clear the read-only flag, so the save dialog opens
            // again to pick another name.
            if (retry)
                return this.ExportResourcesAs();
            // Only the Resources category is written. FileName and the dirty state are unchanged,
            // because the library itself is not saved.
            return this.SaveStyleLibraryInternal(this.ApplicationStyleLibrary, fileName, StyleLibraryCategories.Resources);
        }
        #endregion //ExportResources

        #region ImportResources

        /// <summary>
        /// Imports resources to the current .isl file.
        /// </summary>
        public bool ImportResources()
        {
            // Starts from whatever name the shared open dialog last held.
            return this.ImportResources(this.OpenFileDialog.FileName);
        }

        /// <summary>
        /// Imports resources to the current .isl file from the specified file name.
        /// </summary>
        public bool ImportResources(string fileName)
        {
            return this.ImportResources(fileName, true);
        }

        /// <summary>
        /// Imports resources to the current .isl file from the specified file name with the option to display relevent conflict resolution UI.
        /// </summary>
        public bool ImportResources(string fileName, bool showFileImportDialog)
        {
            // With showFileImportDialog false, fileName is loaded exactly as given.
            if (this.ApplicationStyleLibrary == null)
                throw new InvalidOperationException(SR.GetString("LE_Import_Resources_No_StyleLibrary"));
            if (showFileImportDialog)
            {
                this.OpenFileDialog.FileName = fileName;
                DialogResult dr = this.OpenFileDialog.ShowDialog(this.OwningWindow);
                if (dr != DialogResult.OK)
                    return false;
                fileName = this.openFileDialog.FileName;
            }
            bool retVal = false;
            // Load failures are reported inside the helper, which returns null; the current
            // library is never replaced by an import.
            ApplicationStyleLibrary newApplicationStyleLibrary = this.OpenStyleLibraryHelper(fileName);
            if (newApplicationStyleLibrary == null)
                return false;
            ResourceChooserDialog dialog = new ResourceChooserDialog(this, newApplicationStyleLibrary);
            DialogResult dialogResult = dialog.ShowDialog(this.OwningWindow);
            if (dialogResult == DialogResult.OK && dialog.SelectedResources.Length > 0)
            {
                // One conflict action is shared by all the selected resources, so a remembered
                // choice applies to the rest of them.
                ConflictAction resourceConflictAction = ConflictAction.Prompt;
                foreach (ResourceSettings importResource in dialog.SelectedResources)
                {
                    bool importSucceeded = this.ImportResource(importResource, ref resourceConflictAction);
                    if (importSucceeded)
                        retVal = true;
                    if (resourceConflictAction == ConflictAction.Stop)
                        break;
                }
            }
            // Views are refreshed and the library marked dirty only when at least one resource was
            // imported.
            if (retVal)
            {
                this.RoleExplorer.RefreshResources();
                this.BumpResourcesListVersion();
                this.SetIsDirty(true);
            }
            // The chooser dialog is created anew on each call and released here.
            dialog.Close();
            dialog.Dispose();
            return retVal;
        }

        /// <summary>
        /// Imports the specified resource to the applicationStyleSet library.
        /// </summary>
        private bool ImportResource(ResourceSettings importResource, ref ConflictAction resourceConflictAction)
        {
            bool retVal = false;
            string newResourceName = importResource.Name;
            // Import names are compared with the library's existing resource names; a clash
            // proposes the next numbered name, such as X (2).
            if (this.ApplicationStyleLibrary.Resources.Exists(newResourceName))
            {
                ResourceSettings originalResource = this.ApplicationStyleLibrary.Resources[newResourceName];
                newResourceName = this.GetRenamedResourceName(originalResource.Name);
                ConflictAction saveResourceConflictAction = resourceConflictAction;
                // Display conflict dialog if appropriate
                if (resourceConflictAction == ConflictAction.Prompt)
                {
                    ResourceConflictDialog dialog = new ResourceConflictDialog(this, originalResource, importResource, newResourceName);
                    dialog.ShowDialog(this.OwningWindow);
                    saveResourceConflictAction = dialog.ConflictAction;
                    if (dialog.RememberChoice)
                        resourceConflictAction = saveResourceConflictAction;
                }
                // UseNew adds a copy under the numbered name. Overwrite copies the import into the
                // existing resource, keeping that object. Stop and Cancel skip this resource.
                switch (saveResourceConflictAction)
                {
                    case ConflictAction.UseNew:
                    case ConflictAction.UseNewAlways:
                        retVal = this.ImportResource(importResource, newResourceName);
                        break;
                    case ConflictAction.Overwrite:
                    case ConflictAction.OverwriteAll:
                        originalResource.InitializeFrom(importResource);
                        retVal = true;
                        break;
                    case ConflictAction.Stop:
                    case ConflictAction.Cancel:
                        retVal = false;
                        break;
                }
            }
            else
            {
                retVal = this.ImportResource(importResource, newResourceName);
            }
            return retVal;
        }

        /// <summary>
        /// Imports the specified resource to the applicationStyleSet library.
        /// </summary>
        private bool ImportResource(ResourceSettings importResource, string newName)
        {
            // The resource is added under the new name first, and then filled from the import.
            ResourceSettings newResource = this.ApplicationStyleLibrary.Resources.Add(newName);
            newResource.InitializeFrom(importResource);
            return true;
        }
        #endregion //ImportResources

        #region NewStyleSetLibrary

        /// <summary>
        /// Reinitializes the .isl file by removing all StyleSets (note, this will remove any styles associated with the roles on controls that point to this .isl file and cause a refresh - if a control is bound to this .isl file).
        /// </summary>
        public void NewStyleLibrary()
        {
            // Passing null leaves the new library without a file name, so the first save asks for
            // one.
            this.NewStyleLibrary(null);
        }

        /// <summary>
        /// Reinitializes the .isl file by removing all StyleSets (note, this will remove any styles associated with the roles on controls that point to this .isl file and cause a refresh - if a control is bound to this .isl file) and sets the filename for the library to the filename set in the specified filename argument.
        /// </summary>
        public void NewStyleLibrary(string filename)
        {
            // Only Cancelled stops here; NotSaved discards the pending edits.
            if (this.PromptToSave() == PromptToSaveResult.Cancelled)
                return;
            this.NewStyleLibraryHelper(filename);
        }

        /// <summary>
        /// Reinitializes the .isl file by removing all StyleSets (note, this will remove any styles associated with the roles on controls that point to this .isl file and cause a refresh - if a control is bound to this .isl file).
        /// </summary>
        private bool NewStyleLibraryHelper(string filename)
        {
            ApplicationStyleLibrary newApplicationStyleLibrary = new ApplicationStyleLibrary();
            // A new empty library is installed clean and with the given name, which may be null.
            this.SetCurrentApplicationStyleLibrary(newApplicationStyleLibrary, filename, false);
            string defaultStyleSetKey = SR.GetString("Default_StyleSet_Name");
            // Creating the default style set raises NewStyleSetCreated and sets the dirty flag.
            // The SetIsDirty(false) below clears that again, so a fresh library starts clean.
            StyleSetSettings styleSet = this.NewStyleSet(defaultStyleSetKey);
            // markDirty is false and the drop-down is refreshed so it shows the new default style
            // set.
            this.SetDefaultStyleSet(styleSet.Key, false, true);
            this.SetIsDirty(false);
            // Raised even when the name did not change.
            this.OnFileNameChanged();
            return true;
        }
        #endregion //NewStyleSetLibrary

        #region OpenStyleLibrary
        /// <summary>
        /// Opens a previously saved or created .isl file by using the default filename in the OpenFileDialog (when it's displayed). 
        /// </summary>
        public bool OpenStyleLibrary()
        {
            // Starts from whatever name the shared open dialog last held.
            return this.OpenStyleLibrary(this.OpenFileDialog.FileName);
        }

        /// <summary>
        /// Opens a previously saved or created .isl file by using the filename argument passed in. 
        /// </summary>
        public bool OpenStyleLibrary(string fileName)
        {
            return this.OpenStyleLibrary(fileName, true);
        }

        /// <summary>
        /// Opens a previously saved or created .isl file by using the filename argument passed in and gives the option to display or not display the OpenFile dialog.
        /// </summary>
        public bool OpenStyleLibrary(string fileName, bool showFileOpenDialog)
        {
            // Only Cancelled stops the open; the file name is remembered.
            if (this.PromptToSave() == PromptToSaveResult.Cancelled)
                return false;
            return this.OpenStyleLibraryHelper(fileName, showFileOpenDialog, true);
        }

        /// <summary>
        /// Opens a previously saved or created .isl file by using the filename argument passed in. 
        /// </summary>
        private ApplicationStyleLibrary OpenStyleLibraryHelper(string fileName)
        {
            bool loadSucceeded = false;
            // it's critical that we use a different variable so we don't
            // blow away the old value if we have an error
            ApplicationStyleLibrary newApplicationStyleLibrary = new ApplicationStyleLibrary();
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The first attempt passes true. If it throws, the user is asked whether to retry
                // with false, and a second failure is reported with an OK box.
                newApplicationStyleLibrary.Load(fileName, true);
                loadSucceeded = true;
            }
            catch (Exception)
            {
                string caption = SR.GetString("OpenStyleLibrary_Error_Dialog_Title");
                string text = SR.GetString("OpenStyleLibrary_Error_Dialog_Text");
                // The cursor is reset before each message box so the user does not see a wait
                // cursor over the prompt.
                Cursor.Current = Cursors.Default;
                DialogResult dialogResult;
                using (UltraMessageBoxInfo args = new UltraMessageBoxInfo())
                {
                    args.Owner      = this.OwningWindow;
                    args.Text    = text;
                    args.Caption = caption;
                    args.Buttons = MessageBoxButtons.YesNo;
                    dialogResult = this.UltraMessageBoxManager.ShowMessageBox(args);
                }
                if (dialogResult == DialogResult.Yes)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        newApplicationStyleLibrary.Load(fileName, false);
                        loadSucceeded = true;
                    }
                    catch (Exception)
                    {
                        caption = SR.GetString("OpenStyleLibrary_Failure_Dialog_Title");
                        text = SR.GetString("OpenStyleLibrary_Failure_Dialog_Text");
                        Cursor.Current = Cursors.Default;
                        using (UltraMessageBoxInfo args = new UltraMessageBoxInfo())
                        {
                            args.Owner      = this.OwningWindow;
                            args.Text    = text;
                            args.Caption = caption;
                            args.Buttons = MessageBoxButtons.OK;
                            this.UltraMessageBoxManager.ShowMessageBox(args);
                        }
                    }
                }
            }
            finally
            {
                // The finally block also covers exceptions from the message boxes themselves.
                Cursor.Current = Cursors.Default;
            }
            // Null means the file was not loaded. In that case the previous library and all state
            // are unchanged.
            return loadSucceeded ? newApplicationStyleLibrary : null;
        }

        /// <summary>
        /// Internal function to call OpenStyleLibraryHelper based on the parameters provided.
        /// </summary>
        private bool OpenStyleLibraryHelper(string fileName, bool showFileOpenDialog, bool rememberFileName)
        {
            // With the dialog shown, only an OK result goes on, and the name the user picked
            // replaces the argument.
            if (showFileOpenDialog)
            {
                this.OpenFileDialog.FileName = fileName;
                DialogResult dr = this.OpenFileDialog.ShowDialog(this.OwningWindow);
                if (dr != DialogResult.OK)
                    return false;
                fileName = this.openFileDialog.FileName;
            }
            bool result = false;
            ApplicationStyleLibrary newApplicationStyleLibrary = this.OpenStyleLibraryHelper(fileName);
            if (newApplicationStyleLibrary != null)
            {
                result = true;
                // With rememberFileName false, as for a wizard copy, the library is installed
                // without a file name, so the first save asks for a new path instead of
                // overwriting the source.
                if (!rememberFileName)
                    fileName = null;
                this.SetCurrentApplicationStyleLibrary(newApplicationStyleLibrary, fileName, false);

				this.OnStyleLibraryOpened(fileName);
				this.OnFileNameChanged();
            }
            return result;
        }
        #endregion //OpenStyleLibrary

        #region SaveStyleLibrary

        /// <summary>
        /// Saves the current .isl file.
        /// </summary>
        public bool SaveStyleLibrary()
        {
            // The stored name is used only if its folder still exists. For example, C:\x\a.isl is
            // saved in place when C:\x exists; otherwise the Save As dialog opens.
            if (this.FileName != null && this.FileName.Length > 0)
            {
                DirectoryInfo directory = new DirectoryInfo(this.fileName).Parent;
                if (directory.Exists)
                    return this.SaveStyleLibraryAs(this.FileName);
            }
            return this.SaveStyleLibraryAs();
        }

        /// <summary>
        /// Saves the current .isl file and allows the user to select the target filename in the displayed Save File dialog.
        /// </summary>
        public bool SaveStyleLibraryAs()
        {
            string fileName = this.FileName;
            // A library without a name starts the dialog on this default name.
            if (fileName == null || fileName.Length == 0)
                fileName = "New StyleSet.isl";
            this.SaveFileDialog.FileName = fileName;
            DialogResult dr = this.SaveFileDialog.ShowDialog(this.OwningWindow);
            if (dr == DialogResult.Cancel)
                return false;
            fileName = this.SaveFileDialog.FileName;
            return this.SaveStyleLibraryAs(fileName);
        }

        /// <summary>
        /// Saves the current .isl file to the specified file name.
        /// </summary>
        public bool SaveStyleLibraryAs(string fileName)
        {
            // Compared before the name is stored. Because the name is stored before the read-only
            // check, the Save As dialog opened on retry starts with it.
            bool fileNameChanged = fileName != this.fileName;
            this.fileName = fileName;
            bool retry = this.VerifyFileIsNotReadOnly(fileName);
            if (retry)
                return this.SaveStyleLibraryAs();
            // The stored field is saved, with every category included.
            bool succeeded = this.SaveStyleLibraryInternal(this.applicationStyleLibrary, fileName, StyleLibraryCategories.All);
            if (!succeeded)
                return false;
            // Order: the saved event fires, then the dirty flag is cleared, which raises
            // DirtyChanged if it was set, then FileNameChanged fires only when the path changed.
            this.OnStyleLibrarySaved(fileName);
            this.SetIsDirty(false);
            if (fileNameChanged)
                this.OnFileNameChanged();
            return true;
        }

        #endregion // SaveStyleLibrary

        #region GenerateStyleLibrary
    
    
        /// <summary>
        /// Displays the 'New Style Library' dialog and updates the style library based on the result of the dialog.
        /// </summary>
        public bool GenerateStyleLibrary()
        {
            // Opens the generator on the remembered template and palette folders.
            return this.GenerateStyleLibrary(this.IslGeneratorTemplateFolder, this.IslGeneratorPaletteFolder);
        }

        /// <summary>
        /// Displays the 'New Style Library' dialog and updates the style library based on the result of the dialog.
        /// </summary>
        private bool GenerateStyleLibrary(string initialTemplateFolder, string initialPaletteFolder)
        {
            // The folders are stored back from the dialog before the result is checked, so they
            // persist even when it is cancelled.
            if (this.PromptToSave() == PromptToSaveResult.Cancelled)
                return false;
            DialogResult dialogResult = this.IslGeneratorDialog.ShowDialog(this.OwningWindow);
            this.IslGeneratorTemplateFolder = this.IslGeneratorDialog.TemplateFolder;
            this.IslGeneratorPaletteFolder = this.IslGeneratorDialog.PaletteFolder;
            if (dialogResult == DialogResult.Cancel)
            {
                // On Cancel, the StyleManager's color scheme and blend color are reset to those of
                // the current library, or to the defaults when there is none.
                if (this.HasApplicationStyle)
                {
                    StyleManager.Office2007ColorScheme = this.ApplicationStyleLibrary.Office2007ColorScheme;
                    StyleManager.Office2007CustomBlendColor = this.ApplicationStyleLibrary.Office2007CustomBlendColor;
                }
                else
                {
                    StyleManager.Office2007ColorScheme = Office2007ColorScheme.Default;
                    StyleManager.Office2007CustomBlendColor = Color.Empty;
                }
                return false;
            }
            // The generated library is saved to memory and loaded into a new object, so the
            // installed library does not share an instance with the dialog.
            MemoryStream stream = new MemoryStream();
            this.IslGeneratorDialog.ApplicationStyleLibrary.Save(stream);
            stream.Position = 0;
            this.LoadLibraryFromStream(stream);
            
            // Marked dirty because the generated library has never been written to a file.
            this.SetIsDirty(true);
            return true;
        }
        #endregion //GenerateStyleLibrary

        public void ShowColorCategoryManagerDialog()
        {
            // The snapshot lets Cancel undo every change the dialog made to the library.
            this.SaveUndoStream();
            DialogResult dialogResult = this.ColorCategoryManagerDialog.ShowDialog(this.OwningWindow);
            if (dialogResult == DialogResult.Cancel)
            {
                this.RestoreUndoStream();
                return;
            }
            // Any result other than Cancel keeps the changes and marks the library dirty.
            this.SetIsDirty(true);
        }

        #region ShowLibraryMetaDataDialog

        /// <summary>
        /// Displays a dialog that provides the ability to edit the details of an application style library.
        /// </summary>
        public void ShowLibraryMetaDataDialog()
        {
            if (!this.HasApplicationStyle)
                throw new InvalidOperationException(SR.GetString("LE_Show_MetaDataDialog_No_StyleLibrary"));
            // The dialog edits the library's details directly; the dirty flag is not set here.
            this.LibraryMetaDataDialog.ShowDialog(this.OwningWindow);
        }
        #endregion //ShowLibraryMetaDataDialog

        #region ShowNewStyleLibraryWizard

        /// <summary>
        /// Launches a wizard interface using the current owning form as the parent.
        /// </summary>
        public bool ShowNewStyleLibraryWizard()
        {
            if (this.PromptToSave() == PromptToSaveResult.Cancelled)
                return false;
            // All three folders are stored back from the wizard before the result is checked.
            DialogResult dialogResult = this.NewStyleLibraryWizard.ShowDialog(this.OwningWindow);
            this.IslGeneratorTemplateFolder = this.NewStyleLibraryWizard.TemplateFolder;
            this.IslGeneratorPaletteFolder = this.NewStyleLibraryWizard.PaletteFolder;
            this.IslGeneratorLibraryFolder = this.NewStyleLibraryWizard.LibraryFolder;
            if (dialogResult == DialogResult.Cancel)
            {
                if (this.HasApplicationStyle)
                {
                    StyleManager.Office2007ColorScheme = this.ApplicationStyleLibrary.Office2007ColorScheme;
                    StyleManager.Office2007CustomBlendColor = this.ApplicationStyleLibrary.Office2007CustomBlendColor;
                }
                else
                {
                    StyleManager.Office2007ColorScheme = Office2007ColorScheme.Default;
                    StyleManager.Office2007CustomBlendColor = Color.Empty;
                }
                return false;
            }
            // Blank creates a new empty library, Copy opens the chosen file without keeping its
            // name, and Template loads the generated library from memory and marks it dirty. Any
            // other type returns false.
            switch (this.NewStyleLibraryWizard.NewStyleLibraryType)
            {
                case NewStyleLibraryWizard.NewStyleLibraryTypes.Blank:
                    return this.NewStyleLibraryHelper(null);

                case NewStyleLibraryWizard.NewStyleLibraryTypes.Copy:
                    // A copy with no file chosen returns false and leaves the current library in
                    // place.
                    if (this.NewStyleLibraryWizard.CopyFileName != null)
                        return this.OpenStyleLibraryHelper(this.NewStyleLibraryWizard.CopyFileName, false, false);
                    else
                        return false;

                case NewStyleLibraryWizard.NewStyleLibraryTypes.Template:
                    MemoryStream stream = new MemoryStream();
                    this.NewStyleLibraryWizard.GeneratedApplicationStyleLibrary.Save(stream);
                    stream.Position = 0;
                    this.LoadLibraryFromStream(stream);
                    this.SetIsDirty(true);
                    return true;
            }
            return false;
        }
        #endregion //ShowNewStyleLibraryWizard

        #region ShowStyleSetManagerDialog

        /// <summary>
        /// Displays the StyleSetManager dialog.
        /// </summary>
        public void ShowStyleSetManagerDialog(bool createNewStyleSet)
        {
            // As with the color category dialog, a snapshot is taken so Cancel restores the
            // library.
            this.SaveUndoStream();
            DialogResult dialogResult = this.StyleSetManagerDialog.ShowDialog(createNewStyleSet);
            if (dialogResult == DialogResult.Cancel)
            {
                this.RestoreUndoStream();
                return;
            }
            // After OK, the drop-down is reloaded and selects the style set chosen in the dialog.
            // The explorer's filter list is rebuilt as well.
            this.StyleSetListDropDown.RefreshStyleSetList(this.StyleSetManagerDialog.SelectedStyleSet);
            this.RoleExplorer.RefreshFilterList();
        }

        #endregion // ShowStyleSetManagerDialog

        #region LoadFromStyleManager
        /// <summary>
        /// This method is used to initialize the AppStylistSupport control with the style set previously loaded into the StyleManager control. 
        /// Call this method after loading a .isl file into the StyleManager control to make it the active style library shown in the 
        /// AppStylistSupport control.
        /// </summary>
        /// <remarks>
        /// This method is used to load an .isl file for AppStylistSupport after the .isl file has been loaded into memory (via StyleManager).
        /// It's best to use this method to load existing style sets, create new style sets, or modify existing style sets (the AppStylistSupport control will rely on the 
        /// information contained in the .isl file being loaded by the StyleManager object through a call to the LoadLibrary method or through a property set that results 
        /// in an .isl file being loaded).
        /// </remarks>
        public void LoadFromStyleManager()
        {
            // The library is rebuilt from what the StyleManager holds under StyleLibraryName and
            // installed clean with no file name. No FileNameChanged or StyleLibraryOpened event is
            // raised.
            ApplicationStyleLibrary applicationStyleLibrary = new ApplicationStyleLibrary();
            applicationStyleLibrary.LoadFromStyleManager(this.StyleLibraryName);
            this.SetCurrentApplicationStyleLibrary(applicationStyleLibrary, null, false);
        }

        #region LoadFromStyleManager_HelperMethods
        private string CurrentStyleName
        {
            get
            {
                // Returns only the file part of the path; for example, C:\x\a.isl gives a.isl.
                FileInfo info = new FileInfo(this.FileName);
                return info.Name;
            }
        }
        #endregion LoadFromStyleManager_HelperMethods
        #endregion LoadFromStyleManager

        #region UpdateStyleManager

        /// <summary>
        /// Updates the StyleManager object with the information stored within the AppStylistSupport control.
        /// </summary>
        public void UpdateStyleManager()
        {
            if (this.ApplicationStyleLibrary != null)
            {
                // The designer default name is updated first, with invokeStyleChange false, and
                // then the library is pushed under StyleLibraryName.
                this.UpdateDesignerDefaultStyleSetName(false);
                this.applicationStyleLibrary.UpdateStyleManager(this.StyleLibraryName);
            }
        }

        /// <summary>
        /// Updates the designer StyleSet name.
        /// </summary>
        private void UpdateDesignerDefaultStyleSetName(bool invokeStyleChange)
        {
            // The selected style set becomes the designer default only when it targets no
            // components. For example, a style set that targets one component gives null, and so
            // does having no selection.
            string designerdefaultStyleSetName = null;
            if (this.SelectedStyleSet != null)
            {
                string[] components = this.SelectedStyleSet.GetTargetComponents();
                designerdefaultStyleSetName = components == null || components.Length == 0
                    ? this.SelectedStyleSet.Key
                    : null;
            }
            StyleManager.SetDesignerDefaultStyleSetName(designerdefaultStyleSetName, invokeStyleChange);
        }
        #endregion // UpdateStyleManager

        #endregion //Public Methods

        #region Private Methods

        /// <summary>
        /// Verifies the given file is not read only.
        /// </summary>
        private bool VerifyFileIsNotReadOnly(string fileName)
        {
            FileInfo fileInfo = new FileInfo(fileName);
            // The return value means "pick another file". A missing file and a writable file both
            // return false, so saving goes ahead.
            if (fileInfo.Exists == false)
                return false;
            if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                string messageBoxCaption = SR.GetString("Override_ReadOnly_File_Title");
                string messageBoxText = SR.GetString("Override_ReadOnly_File_Text", fileName);
                DialogResult dialogResult;
                using (UltraMessageBoxInfo args = new UltraMessageBoxInfo())
                {
                    args.Owner      = this.OwningWindow;
                    args.Text    = messageBoxText;
                    args.Caption = messageBoxCaption;
                    args.Buttons = MessageBoxButtons.YesNo;
                    dialogResult = this.UltraMessageBoxManager.ShowMessageBox(args);
                }
                // Yes clears the read-only flag and returns false so the save goes ahead; any
                // other answer returns true.
                if (dialogResult == DialogResult.Yes)
                {
                    // Masking with the complement clears only the read-only bit and keeps the
                    // file's other attributes.
                    fileInfo.Attributes &= (~FileAttributes.ReadOnly);
                    fileInfo.Refresh();
                    return false;
                }
                else
                    return true;
            }
            else
                return false;
        }

        #endregion //Private Methods

        #region ExportImages

        /// <summary>
        /// Provides an interface for the user to browse folders and select an output
        /// location for the images to export via a folder browser dialog.
        /// </summary>
        public void ExportImages()
        {
            if (!this.HasApplicationStyle)
                throw new InvalidOperationException(SR.GetString("LE_Export_Images_No_StyleLibrary"));
            try
            {
                // Demands full trust before the folder browser is shown. A SecurityException is
                // caught below and reported in a message box instead of being thrown to the
                // caller.
                NamedPermissionSet unrestrictedPermissionSet = new NamedPermissionSet("FullTrust", PermissionState.Unrestricted);
                unrestrictedPermissionSet.Demand();
                DialogResult folderBrowserConclusion = this.ExportImagesFolderBrowser.ShowDialog(this.OwningWindow);
                if (folderBrowserConclusion != DialogResult.OK)
                    return;
                this.ExportImages(this.ExportImagesFolderBrowser.SelectedPath);
            }
            catch (SecurityException)
            {
                using (UltraMessageBoxInfo args = new UltraMessageBoxInfo())
                {
                    args.Owner      = this.OwningWindow;
                    args.Text    = SR.GetString("IslGenerator_FolderBrowser_SecurityException");
                    this.UltraMessageBoxManager.ShowMessageBox(args);
                }
            }
        }

        /// <summary>
        /// Prompts the user with a conflict resolution dialog if a file with the same name as the output image
        /// file is encountered.
        /// </summary>
        public void ExportImages(string folderName)
        {
            if (!this.HasApplicationStyle)
                throw new InvalidOperationException(SR.GetString("LE_Export_Images_No_StyleLibrary"));
            // The folder must already exist. A missing separator is added, so C:\out becomes
            // C:\out\ and the name builders can append to it directly.
            if (!Directory.Exists(folderName))
                throw new InvalidOperationException(SR.GetString("LE_Export_Images_Invalid_Folder"));
            if (!folderName.EndsWith(@"\"))
                folderName += @"\";
            int imageCounter = 0;
            // One conflict action is shared across every image exported in this call.
            ConflictAction conflictAction = ConflictAction.Prompt;
            // Export order: library resources, then each style set's UI role states, then
            // component role custom properties, then shared object custom properties.
            foreach (ResourceSettings resourceSettings in this.ApplicationStyleLibrary.Resources)
            {
                imageCounter += this.ExportImage(folderName, resourceSettings, ref conflictAction);
            }
            foreach (StyleSetSettings styleSet in this.ApplicationStyleLibrary.StyleSets)
            {
                // The role list is the same for every style set; it is rebuilt on each pass of the
                // loop.
                string[] roleNames = AppStylistSupport.GetFlatListOfUIRoles(this.ApplicationStyleLibrary);
                foreach (string roleName in roleNames)
                {
                    StyleSettings styleSettings = styleSet.RoleStyles.GetStyle(roleName, false);
                    if (styleSettings != null)
                    {
                        RoleState[] roleStates = (RoleState[])Enum.GetValues(typeof(RoleState));
                        foreach (RoleState roleState in roleStates)
                        {
                            StateSettings stateSettings = styleSettings.States.GetState(roleState, false);
                            if (stateSettings != null)
                            {
                                imageCounter += this.ExportImage(folderName, styleSet, styleSettings, stateSettings, ref conflictAction);
                            }
                        }
                    }
                }
            }
            foreach (StyleSetSettings styleSet in this.ApplicationStyleLibrary.StyleSets)
            {
                foreach (ComponentRoleInfo componentRole in this.ApplicationStyleLibrary.ComponentRoles)
                {
                    ComponentStyleSettings componentStyleSettings = styleSet.ComponentStyles.GetComponentStyle(componentRole.Name, false);
                    if (componentStyleSettings != null)
                    {
                        CustomPropertyManager customProperties = componentStyleSettings.CustomProperties;
                        PropertyDescriptorCollection propertyDescriptors = TypeDescriptor.GetProperties(customProperties);
                        foreach (PropertyDescriptor propertyDescriptor in propertyDescriptors)
                        {
                            // IsAssignableFrom(typeof(Image)) holds for Image and for any base
                            // type such as object. The as Image below then drops values that are
                            // not images.
                            if (propertyDescriptor.PropertyType.IsAssignableFrom(typeof(Image)))
                            {
                                // Only values that would be serialized, that is values not left at
                                // their defaults, are exported.
                                if (propertyDescriptor.ShouldSerializeValue(customProperties))
                                {
                                    string fileName = GetExportImageFileName(folderName, styleSet, componentStyleSettings, propertyDescriptor.Name);
                                    Image exportImage = propertyDescriptor.GetValue(customProperties) as Image;
                                    bool exportSucceeded = exportImage != null && this.ExportImage(exportImage, fileName, ref conflictAction);
                                    if (exportSucceeded)
                                        imageCounter += 1;
                                }
                            }
                        }
                    }
                }
            }
            foreach (StyleSetSettings styleSet in this.ApplicationStyleLibrary.StyleSets)
            {
                foreach (SharedObjectInfo sharedObjectRole in this.ApplicationStyleLibrary.SharedObjects)
                {
                    SharedObjectSettings sharedObjectSettings = styleSet.SharedObjects.GetSharedObject(sharedObjectRole.Name, false);
                    if (sharedObjectSettings != null)
                    {
                        CustomPropertyManager customProperties = sharedObjectSettings.CustomProperties;
                        PropertyDescriptorCollection propertyDescriptors = TypeDescriptor.GetProperties(customProperties);
                        foreach (PropertyDescriptor propertyDescriptor in propertyDescriptors)
                        {
                            if (propertyDescriptor.PropertyType.IsAssignableFrom(typeof(Image)))
                            {
                                if (propertyDescriptor.ShouldSerializeValue(customProperties))
                                {
                                    string fileName = GetExportImageFileName(folderName, styleSet, sharedObjectSettings, propertyDescriptor.Name);
                                    Image exportImage = propertyDescriptor.GetValue(customProperties) as Image;
                                    bool exportSucceeded = exportImage != null && this.ExportImage(exportImage, fileName, ref conflictAction);
                                    if (exportSucceeded)
                                        imageCounter += 1;
                                }
                            }
                        }
                    }
                }
            }
            string exportCompletionMessage = SR.GetString("ExportImages_Complete_DialogText", imageCounter.ToString(), folderName);
            // The completion message reports the count of files actually written and the folder
            // used.
            using (UltraMessageBoxInfo args = new UltraMessageBoxInfo())
            {
                args.Owner      = this.OwningWindow;
                args.Text    = SR.GetString("ExportImages_Complete_Dialog_Text", imageCounter.ToString(), folderName);
                args.Caption = SR.GetString("ExportImages_Complete_Dialog_Title");
                this.UltraMessageBoxManager.ShowMessageBox(args);
            }
        }

        #endregion // ExportImages

        #region Public Properties

        #region About

        /// <summary>
        /// About editor property (for internal use).
        /// </summary>
        /// <value>Returns a <b>null</b> reference</value>
        /// <returns>Returns a <b>null</b> reference</returns>
        [Editor(typeof(Shared.AboutDialogEditor), typeof(UITypeEditor))]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DesignOnly(true)]
        [ParenthesizePropertyName(true)]
        [LocalizedDescription("LD_AppStylistSupport_P_About")]
        [LocalizedCategory("LC_Design")]
        public object About
        {
            // Always null; the property exists only so the designer can show the About editor.
            get { return null; }
        }
        #endregion //About

        #region AutoRefreshEnabled

        /// <summary>
        /// Indicates whether the control will automatically invoke the UpdateStyleManager method at each AutoRefreshInterval time.
        /// </summary>
        [LocalizedDescription("LD_AutoRefreshEnabled")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(false)]
        public bool AutoRefreshEnabled
        {
            // In design mode the timer is always off. At run time it runs only while auto-refresh
            // is on and the library is dirty; reading RefreshTimer here creates the timer if
            // needed.
            get { return this.autoRefreshEnabled; }
            set
            {
                if (this.autoRefreshEnabled == value)
                    return;
                this.autoRefreshEnabled = value;
                // don't initialize the timer if only the Get Properties
                // accessor has been invoked, as that is always done
                // by the designer, making the recurrent behavior useless
                // when the AutoRefreshEnabled is initialized in the .Designer.cs
                if (this.DesignMode == false)
                    this.RefreshTimer.Enabled = this.autoRefreshEnabled && this.isDirty;
                else
                    this.RefreshTimer.Enabled = false;
            }
        }
        #endregion //AutoRefreshEnabled

        #region AutoRefreshInterval

        /// <summary>
        /// Gets or sets the number of milliseconds between the refreshes.
        /// The default value is 500ms.
        /// </summary>
        [DefaultValue(DefaultAutoRefreshInterval)]
        [LocalizedDescription("LD_AutoRefreshInterval")]
        [LocalizedCategory("LC_Behavior")]
        public int AutoRefreshInterval
        {
            get
            {
                // Also the value given to the timer when it is first created.
                return this.autoRefreshInterval;
            }
            set
            {
                if (this.autoRefreshInterval == value)
                    return;
                this.autoRefreshInterval = value;
                // Setting the interval also creates the timer if needed.
                this.RefreshTimer.Interval = this.autoRefreshInterval;
            }
        }
        #endregion //AutoRefreshInterval

        #region FileName
        /// <summary>
        /// Returns the <see cref="AppStylistSupport.FileName"/> used to link to an .isl file description for AppStylist settings.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FileName
        {
            get
            {
                // Null or empty when the library has no file behind it.
                return this.fileName;
            }
        }
        #endregion //FileName

        #region HasStyleInfo
        /// <summary>
        /// This property returns the <see cref="AppStylistSupport.HasStyleInfo"/> value and is used to determine whether the HasStyleInfo property has been set in the .isl file and that .isl file has been linked into the project.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasStyleInfo
        {
            get
            {
                // False when no library is installed; otherwise the library answers.
                if (this.applicationStyleLibrary != null)
                    return this.applicationStyleLibrary.HasStyleInfo;
                return false;
            }
        }
        #endregion //HasStyleInfo

        #region IsDirty
        /// <summary>
        /// This property returns the <see cref="AppStylistSupport.IsDirty"/> property which, when true, indicates that unsaved property editing has occurred.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDirty
        {
            get
            {
                return this.isDirty;
            }
        }
        #endregion //IsDirty

        #region IslGeneratorPaletteFolder

        /// <summary>
        /// Gets or sets the Ultra Style Library properties folder.
        /// </summary>
        public string IslGeneratorPaletteFolder
        {
            get { return this.islGeneratorPaletteFolder; }
            set { this.islGeneratorPaletteFolder = value; }
        }
        #endregion //IslGeneratorPaletteFolder

        #region IslGeneratorTemplateFolder

        /// <summary>
        /// Gets or sets the Ultra Style Library template folder.
        /// </summary>
        public string IslGeneratorTemplateFolder
        {
            get { return this.islGeneratorTemplateFolder; }
            set { this.islGeneratorTemplateFolder = value; }
        }
        #endregion //IslGeneratorTemplateFolder

        #region IslGeneratorLibraryFolder

        /// <summary>
        /// Gets or sets the Ultra Style Library folder.
        /// </summary>
        public string IslGeneratorLibraryFolder
        {
            get { return this.islGeneratorLibraryFolder; }
            set { this.islGeneratorLibraryFolder = value; }
        }
        #endregion //IslGeneratorLibraryFolder

        #region OwningWindow

        /// <summary>
        /// Returns the <see cref="Infragistics.Win.AppStyling.Runtime.AppStylistSupport"/> <see cref="AppStylistSupport.OwningWindow"/> property (only a member for internal use).
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IWin32Window OwningWindow
        {
            // Not validated; null is allowed and is passed as the owner of dialogs and message
            // boxes.
            get { return this.owningWindow; }
            set { this.owningWindow = value; }
        }
        #endregion // OwningWindow

        #region SelectedObjectName

        /// <summary>
        /// Returns the name of the UI role (<b>UIRole</b>) or component role (<b>ComponentRole</b>) currently selected in the <see cref="AppStylistSupport"/> user interface (e.g. property editor).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedObjectName
        {
            get
            {
                // Reading this creates the role explorer if it does not exist yet.
                return this.RoleExplorer.GetSelectedObjectName();
            }
        }
        #endregion //SelectedObjectName

        #region SelectedStyleSetName
        /// <summary>
        /// Returns the name of the StyleSet currently selected from the UI style set display.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedStyleSetName
        {
            get
            {
                // Null when the drop-down has no selection.
                if (this.SelectedStyleSet == null)
                    return null;
                return this.SelectedStyleSet.Key;
            }
        }
        #endregion //SelectedStyleSetName

        #region StyleLibraryName
        /// <summary>
        /// The <see cref="Infragistics.Win.AppStyling.Runtime.AppStylistSupport"/> <see cref="AppStylistSupport.StyleLibraryName"/> property is the unique identifier (the key name) used to identify the <see cref="Infragistics.Win.AppStyling.ApplicationStyleLibrary"/>) as registered by the <see cref="Infragistics.Win.AppStyling.StyleManager"/>).
        /// </summary>
        [LocalizedDescription("LD_AppStylistSupport_P_StyleLibraryName")]
        [DefaultValue("")]
        public string StyleLibraryName
        {
            get { return this.styleLibraryName; }
            set
            {
                // Null is stored as empty. A new name only changes which roles the selection
                // handlers accept and where the next update is pushed; nothing is pushed at once.
                if (value == null)
                    value = string.Empty;
                if (value != this.styleLibraryName)
                {
                    this.styleLibraryName = value;
                }
            }
        }
        #endregion //StyleLibraryName

        #endregion //Public Properties

        #region Private Properties

        #region CommonStateAppearance

        internal Appearance CommonStateAppearance
        {
            get
            {
                // Created on first access with the font explicitly not bold.
                if (this.commonStateAppearance == null)
                {
                    this.commonStateAppearance = new Appearance();
                    this.commonStateAppearance.FontData.Bold = DefaultableBoolean.False;
                }
                return this.commonStateAppearance;
            }
        }
        #endregion // CommonStateAppearance

        #region CommonStateAppearanceWithData

        internal Appearance CommonStateAppearanceWithData
        {
            get
            {
                if (this.commonStateAppearanceWithData == null)
                {
                    // The clone is taken when this is first read, so changes made to the plain
                    // appearance after that point do not appear here.
                    this.commonStateAppearanceWithData = (Appearance)this.CommonStateAppearance.Clone();
                    this.commonStateAppearanceWithData.FontData.Bold = DefaultableBoolean.True;
                }
                return this.commonStateAppearanceWithData;
            }
        }
        #endregion // CommonStateAppearanceWithData

        #region ExistingStateAppearance

        internal Appearance ExistingStateAppearance
        {
            get
            {
                // Created empty on first access.
                if (this.existingStateAppearance == null)
                {
                    this.existingStateAppearance = new Appearance();
                }
                return this.existingStateAppearance;
            }
        }
        #endregion // ExistingStateAppearance

        #region ExistingStateAppearanceWithData

        internal Appearance ExistingStateAppearanceWithData
        {
            get
            {
                if (this.existingStateAppearanceWithData == null)
                {
                    // Same clone-then-bold pattern as CommonStateAppearanceWithData.
                    this.existingStateAppearanceWithData = (Appearance)this.ExistingStateAppearance.Clone();
                    this.existingStateAppearanceWithData.FontData.Bold = DefaultableBoolean.True;
                }
                return this.existingStateAppearanceWithData;
            }
        }
        #endregion // ExistingStateAppearanceWithData

        #region AppearancePreviewLabel

        private UltraLabel AppearancePreviewLabel
        {
            get
            {
                // The label is never shown; DrawAppearancePreview uses it only to draw. App
                // styling and OS themes are switched off so the preview shows the appearance
                // exactly as given.
                if (this.appearancePreviewLabel == null)
                {
                    this.appearancePreviewLabel = new UltraLabel();
                    this.appearancePreviewLabel.Text = SR.GetString("Resource_Preview_Text");
                    this.appearancePreviewLabel.BackColor = Color.Transparent;
                    this.appearancePreviewLabel.BorderStyleInner = UIElementBorderStyle.Solid;
                    this.appearancePreviewLabel.UseOsThemes = DefaultableBoolean.False;
                    this.appearancePreviewLabel.UseAppStyling = false;
                }
                return this.appearancePreviewLabel;
            }
        }
        #endregion //AppearancePreviewLabel

        #region ApplicationStyleLibrary
        /// <summary>
        /// Returns the <b>ApplicationStyleLibrary</b> associated with this object.
        /// </summary>
        internal ApplicationStyleLibrary ApplicationStyleLibrary
        {
            // Null until a library is installed.
            get { return this.applicationStyleLibrary; }
        }

        #endregion //ApplicationStyleLibrary

        #region ChooseExternalResource

        /// <summary>
        /// Lets the user pick one resource from another file. The opened library is only read and
        /// is never installed.
        /// </summary>
        internal ResourceSettings ChooseExternalResource()
        {
            string fileName = null;
            if (this.ApplicationStyleLibrary == null)
                throw new InvalidOperationException(SR.GetString("LE_Import_Resources_No_StyleLibrary"));
            // Uses the shared open dialog, so it starts from whatever name that dialog last held.
            DialogResult opendialogResult = this.OpenFileDialog.ShowDialog(this.OwningWindow);
            if (opendialogResult != DialogResult.OK)
                return null;
            fileName = this.openFileDialog.FileName;
            ApplicationStyleLibrary applicationStyleLibrary = this.OpenStyleLibraryHelper(fileName);
            if (applicationStyleLibrary == null)
                return null;
            // Single selection, so at most the first selected resource is returned; cancelling or
            // choosing nothing returns null.
            ResourceChooserDialog resourceChooserDialog = new ResourceChooserDialog(this, applicationStyleLibrary, Infragistics.Win.UltraWinTree.SelectType.Single);
            DialogResult dialogResult = resourceChooserDialog.ShowDialog(this.OwningWindow);
            if (dialogResult == DialogResult.OK && resourceChooserDialog.SelectedResources.Length > 0)
                return resourceChooserDialog.SelectedResources[0];
            return null;
        }
        #endregion
    
        #region DeletedResourceVersion

        internal int DeletedResourceVersion
        {
            // Read-only view of the counter bumped on each resource deletion.
            get { return this.deletedResourceVersion; }
        }
        #endregion //DeletedResourceVersion

        #region ExportImagesFolderBrowser

        /// <summary>
        /// Gets a <see cref="FolderBrowserDialog"/> used to search for the folder to write the export image files.
        /// </summary>
        private FolderBrowserDialog ExportImagesFolderBrowser
        {
            get
            {
                // Created on first access with a localized description.
                if (this.exportImagesFolderBrowser == null)
                {
                    this.exportImagesFolderBrowser = new FolderBrowserDialog();
                    this.exportImagesFolderBrowser.Description = SR.GetString("ExportImages_FolderBrowser_Description");
                }
                return this.exportImagesFolderBrowser;
            }
        }
        #endregion //ExportImagesFolderBrowser

        #region IslGeneratorDialog

        /// <summary>
        /// Gets the IslGeneratorDialog.
        /// </summary>
        private IslGeneratorDialog IslGeneratorDialog
        {
            get
            {
                if (this.generateStyleLibraryDialog == null)
                {
                    // The field is set before the property is used on the next two lines, so those
                    // reads return it instead of re-entering this block. The folders are copied
                    // only at creation.
                    this.generateStyleLibraryDialog = new IslGeneratorDialog(this);
                    this.IslGeneratorDialog.TemplateFolder = this.IslGeneratorTemplateFolder;
                    this.IslGeneratorDialog.PaletteFolder = this.IslGeneratorPaletteFolder;
                }
                return this.generateStyleLibraryDialog;
            }
        }
        #endregion //IslGeneratorDialog

        #region HasApplicationStyle
        /// <summary>
        /// Returns true if the the <see cref="Infragistics.Win.AppStyling.ApplicationStyleLibrary"/> object linked to this object has saved settings.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool HasApplicationStyle
        {
            get
            {
                // True whenever a library is installed, whatever it contains.
                return this.ApplicationStyleLibrary != null;
            }
        }
        #endregion //HasApplicationStyle

        #region HasSelectedStyleSet
        /// <summary>
        /// Returns true if the selected ApplicationStyleLibrary has the specified StyleSet.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool HasSelectedStyleSet
        {
            get
            {
                // Requires both an installed library and a selection in the drop-down.
                if (this.HasApplicationStyle)
                    return this.SelectedStyleSet != null;
                return false;
            }
        }
        #endregion //HasSelectedStyleSet

        #region HelpFileName
        /// <summary>
        /// Gets or sets the help file used to provide user help information.
        /// </summary>
        internal string HelpFileName
        {
            get
            {
                if (this.helpFileName == null)
                {
                    // The help file is expected beside the executable. For example, C:\App\app.exe
                    // gives C:\App\AppStylistForWindowsForms.chm.
                    FileInfo info = new FileInfo(System.Windows.Forms.Application.ExecutablePath);
                    this.helpFileName = string.Format("{0}\\AppStylistForWindowsForms.chm", info.DirectoryName);
                }
                return this.helpFileName;
            }
        }
        #endregion //HelpFileName

        #region IslGeneratorFolderBrowser

        /// <summary>
        /// Gets a <see cref="FolderBrowserDialog"/> used to search for the template folder.
        /// </summary>
        internal FolderBrowserDialog IslGeneratorFolderBrowser
        {
            get
            {
                // Created on first access with a localized description.
                if (this.islGeneratorFolderBrowser == null)
                {
                    this.islGeneratorFolderBrowser = new FolderBrowserDialog();
                    this.islGeneratorFolderBrowser.Description = SR.GetString("IslGenerator_FolderBrowser_Description");
                }
                return this.islGeneratorFolderBrowser;
            }
        }
        #endregion //IslGeneratorFolderBrowser

        #region ResourcesListVersion

        internal int ResourcesListVersion
        {
            // Read-only view of the counter bumped on every change to the resource list.
            get { return this.resourcesListVersion; }
        }
        #endregion //ResourcesListVersion

        #region RoleControlsTable

        internal Hashtable RoleControlsTable
        {
            get
            {
                // Built on first read and cached after that.
                if (this.roleControlsTable == null)
                    this.BuildRoleControlsTable();
                return this.roleControlsTable;
            }
        }
        #endregion //RoleControlsTable

        #region RoleSharedObjectsTable

        internal Hashtable RoleSharedObjectsTable
        {
            get
            {
                // Built on first read and cached, like the role controls table.
                if (this.roleSharedObjectsTable == null)
                    this.BuildRoleSharedObjectsTable();
                return this.roleSharedObjectsTable;
            }
        }
        #endregion //RoleSharedObjectsTable

        #region SaveStyleLibraryInternal

        /// <summary>
        /// Returns false and shows the exception's message on any failure. The dirty flag, file
        /// name and events are left to the callers.
        /// </summary>
        internal bool SaveStyleLibraryInternal(ApplicationStyleLibrary applicationStyleLibrary, string fileName, StyleLibraryCategories styleLibraryCategories)
        {
            bool retVal = false;
            try
            {
                applicationStyleLibrary.Save(fileName, styleLibraryCategories);
                retVal = true;
            }
            catch (Exception ex)
            {
                using (UltraMessageBoxInfo args = new UltraMessageBoxInfo())
                {
                    args.Owner      = this.OwningWindow;
                    args.Text    = ex.Message;
                    args.Caption = "Error!";
                    args.Buttons = MessageBoxButtons.OK;
                    args.Icon    = MessageBoxIcon.Error;
                    this.UltraMessageBoxManager.ShowMessageBox(args);
                }
                retVal = false;
            }
            return retVal;
        }

        #endregion // SaveStyleLibraryInternal

        #region SelectedStyleSet

        /// <summary>
        /// Gets or sets the currently selected StyleSet.
        /// </summary>
        internal StyleSetSettings SelectedStyleSet
        {
            get
            {
                // The selection lives in the drop-down; this class keeps no copy of it.
                return this.StyleSetListDropDown.SelectedStyleSet;
            }
            set
            {
                // Controls are enabled before the drop-down changes. The editor is then given the
                // new style set with the explorer's current selection, and the designer default
                // name is updated with a style change.
                this.EnableControls();
                this.StyleSetListDropDown.SelectedStyleSet = value;
                string newTab = this.DeterminePropertyEditorNewSelectedTab();
                this.PropertyEditor.SetSelectedObject(this.SelectedStyleSet, this.RoleExplorer.SelectedObject, newTab);
                this.UpdateDesignerDefaultStyleSetName(true);
                this.OnSelectedObjectNameChanged();
            }
        }
        #endregion //SelectedStyleSet

        #region UltraMessageBoxManager
        internal UltraMessageBoxManager UltraMessageBoxManager
        {
            get
            {
                if (this.ultraMessageBoxManager == null)
                {
                    // Sited in this component's container and styled with the designer library
                    // loaded by UpdateDesignerStyleSet.
                    this.ultraMessageBoxManager = new UltraMessageBoxManager(this.Container);
                    this.ultraMessageBoxManager.StyleLibraryName = AppStylistSupport.DesignerStyleLibraryName;
                }
                return this.ultraMessageBoxManager;
            }
        }
        #endregion // UltraMessageBoxManager

        #region UpdateReferences

        /// <summary>
        /// Adjusts the references after an .isl file is open and/or a new .isl file is created.
        /// </summary>
        private void UpdateReferences()
        {
            // The drop-down and explorer are rebound first, so the editor receives their updated
            // selections.
            this.StyleSetListDropDown.UpdateReferences();
            this.RoleExplorer.UpdateReferences();
            string newTab = this.DeterminePropertyEditorNewSelectedTab();
            this.PropertyEditor.SetSelectedObject(this.SelectedStyleSet, this.RoleExplorer.SelectedObject, newTab);
        }
        #endregion // UpdateReferences

        /// <summary>
        /// Used to determine if Infragistics role tooltips should be used.
        /// </summary>
        internal bool UseRoleTooltips
        {
            get 
            { 
                // Read by both RoleSelectionUI handlers on every event.
                return this.useRoleTooltips; 
            }
            set 
            { 
                this.useRoleTooltips = value; 
            }
        }

        /// <summary>
        /// Gets the IslColorCategoryManagerDialog
        /// </summary>
        private IslColorCategoryManagerDialog ColorCategoryManagerDialog
        {
            get
            {
                // Created on first access and reused on later calls.
                if (this.colorCategoryManagerDialog == null)
                    this.colorCategoryManagerDialog = new IslColorCategoryManagerDialog(this);
                return this.colorCategoryManagerDialog;
            }
        }

        private LibraryMetaDataDialog LibraryMetaDataDialog
        {
            get
            {
                // Created on first access and reused on later calls.
                if (this.libraryMetaDataDialog == null)
                    this.libraryMetaDataDialog = new LibraryMetaDataDialog(this);
                return this.libraryMetaDataDialog;
            }
        }

        private NewStyleLibraryWizard NewStyleLibraryWizard
        {
            get
            {
                if (this.newStyleLibraryWizard == null)
                {
                    // Folders are copied into the wizard only when it is created;
                    // ShowNewStyleLibraryWizard copies them back out after each use.
                    this.newStyleLibraryWizard = new NewStyleLibraryWizard(this);
                    this.newStyleLibraryWizard.TemplateFolder = this.IslGeneratorTemplateFolder;
                    this.newStyleLibraryWizard.PaletteFolder = this.IslGeneratorPaletteFolder;
                    this.newStyleLibraryWizard.LibraryFolder = this.IslGeneratorLibraryFolder;
                }
                return this.newStyleLibraryWizard;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Office2007PropertiesEditor Office2007PropertiesEditor
        {
            get
            {
                // Created on first access, tied to this component and unaffected by app styling.
                // Its change event marks the library dirty, and SetCurrentApplicationStyleLibrary
                // updates it only once it exists.
                if (this.office2007PropertiesEditor == null)
                {
                    this.office2007PropertiesEditor = new Office2007PropertiesEditor();
                    this.office2007PropertiesEditor.AppStylistSupport = this;
                    this.office2007PropertiesEditor.DisableAppStyling();
                    this.office2007PropertiesEditor.UpdateUI();
                    this.office2007PropertiesEditor.IslPropertyChanged += new EventHandler(office2007PropertiesEditor_IslPropertyChanged);
                }
                return this.office2007PropertiesEditor;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Office2010PropertiesEditor Office2010PropertiesEditor
        {
            get
            {
                // Same setup as the Office2007PropertiesEditor.
                if (this.office2010PropertiesEditor == null)
                {
                    this.office2010PropertiesEditor = new Office2010PropertiesEditor();
                    this.office2010PropertiesEditor.AppStylistSupport = this;
                    this.office2010PropertiesEditor.DisableAppStyling();
                    this.office2010PropertiesEditor.UpdateUI();
                    this.office2010PropertiesEditor.IslPropertyChanged += new EventHandler(office2010PropertiesEditor_IslPropertyChanged);
                }
                return this.office2010PropertiesEditor;
            }
        }

        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public Office2013PropertiesEditor Office2013PropertiesEditor
        {
            get
            {
                // Same setup as the other two properties editors.
                if ( this.office2013PropertiesEditor == null )
                {
                    this.office2013PropertiesEditor = new Office2013PropertiesEditor();
                    this.office2013PropertiesEditor.AppStylistSupport = this;
                    this.office2013PropertiesEditor.DisableAppStyling();
                    this.office2013PropertiesEditor.UpdateUI();
                    this.office2013PropertiesEditor.IslPropertyChanged += new EventHandler( this.office2013PropertiesEditor_IslPropertyChanged );
                }
                return this.office2013PropertiesEditor;
            }
        }
        /// <summary>
        /// Gets the OpenFileDialog.
        /// </summary>
        internal OpenFileDialog OpenFileDialog
        {
            get
            {
                // One open dialog is shared by opening, importing and choosing an external
                // resource, so the last chosen name carries over between them.
                if (this.openFileDialog == null)
                {
                    this.openFileDialog = new OpenFileDialog();
                    this.openFileDialog.DefaultExt = "isl";
                    this.openFileDialog.Title = Infragistics.Shared.SR.GetString("OpenFile_Dialog_Title");
                    this.openFileDialog.Filter = Infragistics.Shared.SR.GetString("OpenFile_Dialog_Filter");
                }
                return this.openFileDialog;
            }
        }

        /// <summary>
        /// Gets the SaveFileDialog.
        /// </summary>
        private SaveFileDialog SaveFileDialog
        {
            get
            {
                // One save dialog is shared by Save As and resource export.
                if (this.saveFileDialog == null)
                {
                    this.saveFileDialog = new SaveFileDialog();
                    this.saveFileDialog.DefaultExt = "isl";
                    this.saveFileDialog.Title = Infragistics.Shared.SR.GetString("SaveFile_Dialog_Title");
                    this.saveFileDialog.Filter = Infragistics.Shared.SR.GetString("SaveFile_Dialog_Filter");
                }
                return this.saveFileDialog;
            }
        }

        /// <summary>
        /// Gets the StyleSetManagerDialog
        /// </summary>
        private StyleSetManagerDialog StyleSetManagerDialog
        {
            get
            {
                // Created on first access and reused, so it keeps its state between calls.
                if (this.styleSetManagerDialog == null)
                    this.styleSetManagerDialog = new StyleSetManagerDialog(this);
                return this.styleSetManagerDialog;
            }
        }

        /// <summary>
        /// Gets the <see cref="StyleSetListDropDown"/> instance, which holds the StyleSetListDropDown object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public StyleSetListDropDown StyleSetListDropDown
        {
            get
            {
                // Bound to the library current at creation; SetCurrentApplicationStyleLibrary
                // rebinds it later. The commit handler attached here is removed in Dispose.
                if (this.styleSetListDropDown == null)
                {
                    this.styleSetListDropDown = new StyleSetListDropDown();
                    this.styleSetListDropDown.AppStylistSupport = this;
                    this.styleSetListDropDown.DisableAppStyling();
                    this.styleSetListDropDown.ApplicationStyleLibrary = this.ApplicationStyleLibrary;
                    this.styleSetListDropDown.StyleSetSelectionCommitted +=
                        new Infragistics.Win.AppStyling.Runtime.StyleSetSelectionCommittedEventHandler(this.styleSetListDropDown_StyleSetSelectionCommitted);
                }
                return this.styleSetListDropDown;
            }
        }

        /// <summary>
        /// Gets the <see cref="PropertyEditor"/> instance, which holds the PropertyEditor object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public PropertyEditor PropertyEditor
        {
            get
            {
                // Its role property changes mark the library dirty through
                // propertyEditor_RolePropertyChanged; that handler is removed in Dispose.
                if (this.propertyEditor == null)
                {
                    this.propertyEditor = new PropertyEditor();
                    this.propertyEditor.AppStylistSupport = this;
                    this.propertyEditor.DisableAppStyling();
                    this.propertyEditor.RolePropertyChanged +=
                        new Infragistics.Win.AppStyling.Runtime.RolePropertyChangedEventHandler(this.propertyEditor_RolePropertyChanged);
                }
                return this.propertyEditor;
            }
        }

        /// <summary>
        /// Gets the <see cref="RoleExplorer"/> instance, which holds the RoleExplorer object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public RoleExplorer RoleExplorer
        {
            get
            {
                // Bound to the library current at creation; SetCurrentApplicationStyleLibrary
                // rebinds it later. The RoleSelected handler is removed in Dispose.
                if (this.roleExplorer == null)
                {
                    this.roleExplorer = new RoleExplorer();
                    this.roleExplorer.AppStylistSupport = this;
                    this.roleExplorer.DisableAppStyling();
                    this.roleExplorer.ApplicationStyleLibrary = this.ApplicationStyleLibrary;
                    this.roleExplorer.RoleSelected +=
                        new EventHandler(this.roleExplorer_RoleSelected);
                }
                return this.roleExplorer;
            }
        }

        /// <summary>
        /// Gets a refresh timer used to automatically refresh the style information at a predetermined interval.
        /// </summary>
        private System.Windows.Forms.Timer RefreshTimer
        {
            get
            {
                // Takes the interval current at creation; later changes go through the
                // AutoRefreshInterval setter.
                if (this.refreshTimer == null)
                {
                    this.refreshTimer = new System.Windows.Forms.Timer();
                    this.refreshTimer.Interval = this.AutoRefreshInterval;
                    this.refreshTimer.Tick += new EventHandler(this.RefreshTimer_Tick);
                }
                return this.refreshTimer;
            }
        }
        #endregion //Private Properties

        #region Dispose

        protected override void Dispose(bool disposing)
        {

            // detach the exit event so the shared singleton states can be disposed.
            Application.ApplicationExit -= new EventHandler(this.Application_ApplicationExit);

            // Only handlers and objects that exist are released; the field checks avoid creating
            // anything during disposal. The static event subscriptions are removed whatever value
            // disposing has.
            if (this.appearancePreviewLabel != null)
                this.appearancePreviewLabel.Dispose();
            if (this.styleSetListDropDown != null)
                this.styleSetListDropDown.StyleSetSelectionCommitted -=
                    new Infragistics.Win.AppStyling.Runtime.StyleSetSelectionCommittedEventHandler(this.styleSetListDropDown_StyleSetSelectionCommitted);
            if (this.propertyEditor != null)
                this.propertyEditor.RolePropertyChanged -=
                    new Infragistics.Win.AppStyling.Runtime.RolePropertyChangedEventHandler(this.propertyEditor_RolePropertyChanged);
            if (this.roleExplorer != null)
                this.roleExplorer.RoleSelected -=
                    new EventHandler(this.roleExplorer_RoleSelected);

            this.UnHookRoleSelectionUIEvents();
            // The timer is released and the field cleared, so a later read of RefreshTimer would
            // create a new one.
            if (this.refreshTimer != null)
            {
                this.refreshTimer.Tick -= new EventHandler(this.RefreshTimer_Tick);
                this.refreshTimer.Dispose();
                this.refreshTimer = null;
            }
            if (this.ultraMessageBoxManager != null)
            {
                this.ultraMessageBoxManager.Dispose();
                this.ultraMessageBoxManager = null;
            }
			
            // The base disposal runs last, after every handler this class attached has been
            // removed.
            base.Dispose(disposing);
        }
        #endregion // Dispose

        #region ILicensedComponent Members

        Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
        {
            // Null when license validation threw FileNotFoundException in the constructor.
            get { return this._license; }
        }

        #endregion
    }
}
