using System;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
    #region LocationEventArgs

    /// <summary>
    /// Event arguments for events that require an Location parameter
    /// </summary>
    public class LocationEventArgs : System.EventArgs
    {
        #region Private Members

        /// <summary>
        /// Fixed at construction. Subclasses override Location only to re-document it; they return
        /// the same value.
        /// </summary>
        private UltraNavigationBarLocation location = null;

        #endregion //Private Members

        #region Constructor

        /// <summary>
        /// Event arguments for events that require an Location parameter
        /// </summary>
        /// <param name="location">Location associated with the event</param>
        public LocationEventArgs(UltraNavigationBarLocation location)
        {
            this.location = location;
        }

        #endregion //Constructor

        #region Properties
        #region Public Properties
        
        #region Location

        /// <summary>
        /// Refers to the associated property on the appropriate Event Class.
        /// </summary>
        public virtual UltraNavigationBarLocation Location { get { return this.location; } }

        #endregion //Location

        #endregion //Public Properties
        #endregion //Properties
    }
    #endregion // LocationEventArgs

    #region CancelableLocationEventArgs

    /// <summary>
    /// Event arguments for cancelable events that require an Location parameter
    /// </summary>
    public class CancelableLocationEventArgs : System.ComponentModel.CancelEventArgs
    {
        #region Private Members

        /// <summary>
        /// Cancel, inherited from CancelEventArgs, starts as false. Handlers set it to veto the
        /// change.
        /// </summary>
        private UltraNavigationBarLocation location = null;

        #endregion //Private Members

        #region Constructor

        /// <summary>
        /// Event arguments for cancelable events that require an Location parameter
        /// </summary>
        /// <param name="location">Location associated with the event</param>
        public CancelableLocationEventArgs(UltraNavigationBarLocation location)
        {
            this.location = location;
        }

        #endregion //Constructor

        #region Properties
        #region Public Properties
        
        #region Location

        /// <summary>
        /// Refers to the associated Location on the appropriate Event Class.
        /// </summary>
        public virtual UltraNavigationBarLocation Location { get { return this.location; } }
        #endregion //Location

        #endregion //Public Properties
        #endregion //Properties
    }

    #endregion //CancelableLocationEventArgs

    #region ActionButtonEventArgs

    /// <summary>
    /// Event arguments for events that require an ActionButton parameter
    /// </summary>
    public class ActionButtonEventArgs : System.EventArgs
    {
        #region Private Members
        
        private UltraNavigationBarActionButton button = null;

        #endregion //Private Members

        #region Constructor

        /// <summary>
        /// Event arguments for events that require an ActionButton parameter
        /// </summary>
        /// <param name="button">ActionButton associated with the event</param>
        public ActionButtonEventArgs(UltraNavigationBarActionButton button)
        {
            this.button = button;
        }

        #endregion //Constructor

        #region Properties
        #region Public Properties
        #region Button

        /// <summary>
        /// Refers to the associated Button on the appropriate Event Class.
        /// </summary>
        public UltraNavigationBarActionButton Button { get { return this.button; } }

        #endregion //Button

        #endregion //Public Properties
        #endregion //Properties
    }

    #endregion //ActionButtonEventArgs

    #region CancelableEditModeEventArgs

    /// <summary>
    /// Event arguments for events that require EditMode parameters
    /// </summary>
    public class CancelableEditModeEventArgs : System.ComponentModel.CancelEventArgs
    {
        #region Private Members

        /// <summary>
        /// Editor is read-only, but NavigationPath can be replaced by a handler.
        /// </summary>
        private EmbeddableEditorBase editor = null;
        private string navigationPath = string.Empty;

        #endregion //Private Members

        #region Constructor

        /// <summary>
        /// Event arguments for events that require EditMode parameters
        /// </summary>
        /// <param name="navigationPath">Navigation path associated with the event</param>
        /// <param name="editor">Editor associated with the event</param>
        public CancelableEditModeEventArgs(string navigationPath, EmbeddableEditorBase editor)
        {
            this.navigationPath = navigationPath;
            this.editor = editor;
        }

        #endregion //Constructor

        #region Properties
        #region Public Properties

        #region NavigationPath

        /// <summary>
        /// Refers to the associated NavigationPath on the appropriate Event Class.
        /// </summary>
        public string NavigationPath
        {
            get { return this.navigationPath; }
            // Lets a handler substitute the path that the edit-mode operation will use.
            set { this.navigationPath = value; }
        }

        #endregion //NavigationPath

        #region Editor

        /// <summary>
        /// Refers to the associated Editor on the appropriate Event Class.
        /// </summary>
        public EmbeddableEditorBase Editor { get { return this.editor; } }

        #endregion //Editor
        #endregion //Public Properties
        #endregion //Properties
    }

    #endregion //CancelableEditModeEventArgs

    #region ExitingEditModeEventArgs

    /// <summary>
    /// Event arguments for events that require EditMode parameters
    /// </summary>
    public class ExitingEditModeEventArgs : CancelableEditModeEventArgs
    {
        #region Private Members

        /// <summary>
        /// AddToPreviousLocations is not a constructor parameter, so it always starts true and only
        /// a handler can turn it off.
        /// </summary>
        private bool applyChanges = true;
        private bool addToPreviousLocations = true;

        #endregion //Private Members

        #region Constructor

        /// <summary>
        /// Event arguments for events that require a NavigationPath
        /// </summary>
        /// <param name="navigationPath">Navigation path associated with the event</param>
        /// <param name="editor">Editor associated with the event</param>
        /// <param name="applyChanges">True if changes should be applied when exited</param>
        public ExitingEditModeEventArgs(string navigationPath, EmbeddableEditorBase editor, 
                                        bool applyChanges) : 
                                        base(navigationPath, editor)
        {
            // Fixed at construction. Handlers can read but not change it.
            this.applyChanges = applyChanges;
        }

        #endregion //Constructor

        #region Properties
        #region Public Properties
        #region ApplyChanges

        /// <summary>
        /// Refers to the associated ApplyChanges on the appropriate Event Class.
        /// </summary>
        public bool ApplyChanges { get { return this.applyChanges; } }

        #endregion //ApplyChanges

        #region AddToPreviousLocations

        /// <summary>
        /// Gets/Sets a value indicating whether a location is added to the previous locations upon exiting edit mode
        /// </summary>
        public bool AddToPreviousLocations
        {
            get { return this.addToPreviousLocations; }
            set { this.addToPreviousLocations = value; }
        }

        #endregion //AddToPreviousLocations
        #endregion //Public Properties
        #endregion //Properties
    }

    #endregion //ExitingEditModeEventArgs

    #region EditModeEventArgs

    /// <summary>
    /// Event arguments for events that require edit mode parameters
    /// </summary>
    public class EditModeEventArgs : System.EventArgs
    {
        #region Constructor

        /// <summary>
        /// Event arguments for events that require edit mode parameters
        /// </summary>
        public EditModeEventArgs()
        {
        }

        #endregion //Constructor
    }

    #endregion //EditModeEventArgs

    #region ActiveLocationChangingEventArgs

    /// <summary>
    /// Event arguments for ActiveLocationChanging event
    /// </summary>
    public class ActiveLocationChangingEventArgs : CancelableLocationEventArgs
    {
        #region Constructor

        /// <summary>
        /// Event arguments for ActiveLocationChanging event
        /// </summary>
        /// <param name="location">Location associated with the event</param>
        public ActiveLocationChangingEventArgs(UltraNavigationBarLocation location)
            : base(location)
        {
        }

        #endregion //Constructor

        #region Properties
        #region Public Properties
        #region Location

        /// <summary>
        /// Refers to the associated Location on the appropriate Event Class.
        /// </summary>
        public override UltraNavigationBarLocation Location { get { return base.Location; } }

        #endregion //Location
        #endregion //Public Properties
        #endregion //Properties
    }

    #endregion // ActiveLocationChangingEventArgs

    #region ActiveLocationChangedEventArgs

    /// <summary>
    /// Event arguments for ActiveLocationChanged event
    /// </summary>
    public class ActiveLocationChangedEventArgs : LocationEventArgs
    {
        #region Constructor

        /// <summary>
        /// Event arguments for ActiveLocationChanged event
        /// </summary>
        /// <param name="location">Location associated with the event</param>
        public ActiveLocationChangedEventArgs(UltraNavigationBarLocation location)
            : base(location)
        {
        }

        #endregion //Constructor

        #region Properties
        #region Public Properties
        #region Location

        /// <summary>
        /// Refers to the associated Location on the appropriate Event Class.
        /// </summary>
        public override UltraNavigationBarLocation Location { get { return base.Location; } }

        #endregion //Location
        #endregion //Public Properties
        #endregion //Properties
    }

    #endregion //ActiveLocationChangedEventArgs

    #region LocationExpandingEventArgs

    /// <summary>
    /// Event arguments for LocationExpanding event
    /// </summary>
    public class LocationExpandingEventArgs : CancelableLocationEventArgs
    {
        #region Constructor

        /// <summary>
        /// Event arguments for LocationExpanding event
        /// </summary>
        /// <param name="location">Location associated with the event</param>
        public LocationExpandingEventArgs(UltraNavigationBarLocation location)
            : base(location)
        {
        }

        #endregion //Constructor

        #region Properties
        #region Public Properties
        #region Location

        /// <summary>
        /// Refers to the associated Location on the appropriate Event Class.
        /// </summary>
        public override UltraNavigationBarLocation Location { get { return base.Location; } }

        #endregion //Location
        #endregion //Public Properties
        #endregion //Properties
    }

    #endregion //LocationExpandingEventArgs

    #region LocationExpandedEventArgs

    /// <summary>
    /// Event arguments for LocationExpanded event
    /// </summary>
    public class LocationExpandedEventArgs : LocationEventArgs
    {
        #region Constructor

        /// <summary>
        /// Event arguments for LocationExpanded event
        /// </summary>
        /// <param name="location">Location associated with the event</param>
        public LocationExpandedEventArgs(UltraNavigationBarLocation location)
            : base(location)
        {
        }

        #endregion //Constructor

        #region Properties
        #region Public Properties
        #region Location

        /// <summary>
        /// Refers to the associated Location on the appropriate Event Class.
        /// </summary>
        public override UltraNavigationBarLocation Location { get { return base.Location; } }

        #endregion //Location
        #endregion //Public Properties
        #endregion //Properties
    }

    #endregion //LocationExpandedEventArgs

    #region InitializeLocationsEventArgs

    /// <summary>
    /// Event arguments for InitializeLocations event
    /// </summary>
    public class InitializeLocationsEventArgs : System.EventArgs
    {
        #region Private Members

        /// <summary>
        /// A null value is allowed and stands for the root level.
        /// </summary>
        private UltraNavigationBarLocation parentLocation = null;

        #endregion //Private Members

        #region Constructor

        /// <summary>
        /// Event arguments for InitializeLocations event
        /// </summary>
        public InitializeLocationsEventArgs(UltraNavigationBarLocation parentLocation)
        {
            this.parentLocation = parentLocation;
        }

        #endregion //Constructor

        #region Properties
        #region Public Properties

        #region ParentLocation

        /// <summary>
        /// Refers to the associated ParentLocation (OK to pass null to add to root) on the appropriate Event Class.
        /// </summary>
        public UltraNavigationBarLocation ParentLocation { get { return this.parentLocation; } }
        #endregion //ParentLocation

        #endregion //Public Properties
        #endregion //Properties
    }
    #endregion // InitializeLocationsEventArgs

    #region SelectedLocationChangingEventArgs

    /// <summary>
    /// Event arguments for SelectedLocationChanging event
    /// </summary>
    public class SelectedLocationChangingEventArgs : System.ComponentModel.CancelEventArgs
    {
        #region Private Members

        private UltraNavigationBarLocation newSelectedLocation = null;
        /// <summary>
        /// Set at construction and read-only, like NewSelectedLocation. Handlers can only cancel,
        /// not redirect the selection.
        /// </summary>
        private SelectedLocationChangeKind changeKind;

        #endregion //Private Members

        #region Constructor

        /// <summary>
        /// Event arguments for SelectedLocationChanging event
        /// </summary>
        /// <param name="newSelectedLocation">New Selected location</param>
        /// <param name="changeKind">Indicates the way in which the selection has changed.</param>
        public SelectedLocationChangingEventArgs(UltraNavigationBarLocation newSelectedLocation, SelectedLocationChangeKind changeKind)
        {
            this.newSelectedLocation = newSelectedLocation;
            this.changeKind = changeKind;
        }

        #endregion //Constructor

        #region Properties
        #region Public Properties
        #region NewSelectedLocation

        /// <summary>
        /// Gets the newly selected location
        /// </summary>
        public UltraNavigationBarLocation NewSelectedLocation { get { return this.newSelectedLocation; } }

        #endregion //NewSelectedLocation

        #region ChangeKind

        /// <summary>
        /// Indicates the way in which the selection has changed.
        /// </summary>
        public SelectedLocationChangeKind ChangeKind { get { return this.changeKind; } }

        #endregion //ChangeKind
        #endregion //Public Properties
        #endregion //Properties
    }

    #endregion // SelectedLocationChangingEventArgs
}
