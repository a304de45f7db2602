/*
 * Event-data classes used by the app-styling runtime. They carry a style set, a color called
 * OriginalColor, a cancel flag for color selection, a changed property named by target and
 * property name, a new style set's name and theme choice, and a file name shared by the library
 * saved and opened events. Each class stores what its constructor receives and does no checking of
 * its own. StyleSet, StyleSetName, UseThemes and Handled can be changed afterward by a subscriber;
 * the other values are read-only once built.
 */
using System;
using System.Drawing;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.AppStyling.Runtime
{
    #region StyleSetEventArgs

    internal class StyleSetEventArgs : EventArgs
    {
        #region Private Variables

        private StyleSetSettings styleSet;

        #endregion Private Variables

        #region Constructor

        internal StyleSetEventArgs (StyleSetSettings styleSet)
        {
            this.styleSet = styleSet;
        }

        #endregion Constructor

        #region Public properties

        /// <summary>
        /// Settable, so a subscriber may replace the style set after construction.
        /// </summary>
        internal StyleSetSettings StyleSet
        {
            get { return this.styleSet;}
            set { this.styleSet = value;}
        }

        #endregion Public properties

    }
    #endregion StyleSetEventArgs


    #region ColorSelectionCommitted

    internal class ColorSelectionCommittedEventArgs : EventArgs
    {
        /// <summary>
        /// Initialized to Color.Empty, but the only constructor always overwrites it with its
        /// argument.
        /// </summary>
        private Color originalColor = Color.Empty;

        public ColorSelectionCommittedEventArgs( Color originalColor )
        {
            this.originalColor = originalColor;
        }

        internal Color OriginalColor
        {
            get { return this.originalColor; }
        }
    }
    #endregion  ColorSelectionCommitted

    #region ColorSelectionCancelled

    internal class ColorSelectionCancelledEventArgs : EventArgs
    {
        /// <summary>
        /// Starts false; setting it to true is how a subscriber marks the cancellation as dealt
        /// with, as the tabbed color drop-down's cancel handler does.
        /// </summary>
        private bool handled; 

        internal ColorSelectionCancelledEventArgs( )
        {
        }

        internal bool Handled
        {
            get { return this.handled; }
            set { this.handled = value;}
        }
    }
    #endregion  ColorSelectionCancelled

    #region RolePropertyChangedEventArgs

    /// <summary>
    /// Defines the data passed when a Role Property Changes
    /// </summary>
    /// <remarks>
    /// <para>The <see cref="RolePropertyChangedEventArgs"/> event occurs when a <see cref="RoleBase"/> property changes.</para>
    /// </remarks>
    internal class RolePropertyChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Held as object, so the target can be of any type; neither argument is checked for null.
        /// </summary>
        private object target;
        private string propertyName;
		
        /// <summary>
        /// Constructor
        /// </summary>
        public RolePropertyChangedEventArgs( object target, string propertyName )
        {
            this.target = target;
            this.propertyName = propertyName;
        }

        public object Target
        {
            get { return this.target; }
        }

        public string PropertyName
        {
            get { return this.propertyName; }
        }
    }
    #endregion RolePropertyChangedEventArgs

    /// <summary>
    /// Both values are settable after construction, so a subscriber can overwrite the name or the
    /// theme choice.
    /// </summary>
    public class NewStyleSetCreatedEventArgs : EventArgs
    {
        #region Member Variables
        
        private string styleSetName;
        private bool useThemes;

        #endregion Member Variables

        #region Constructor

        public NewStyleSetCreatedEventArgs( string styleSetName, bool useThemes )
        {
            this.styleSetName = styleSetName;
            this.useThemes = useThemes;
        }

        #endregion Constructor

        #region Properties

        public string StyleSetName
        {
            get { return this.styleSetName; }
            set { this.styleSetName = value; }
        }

        public bool UseThemes
        {
            get { return this.useThemes; }
            set { this.useThemes = value; }
        }

        #endregion Properties
    }

    /// <summary>
    /// Base for the saved and opened library events; the file name is fixed at construction, and
    /// the two subclasses add no data, differing only in type.
    /// </summary>
    public class FileEventArgs : EventArgs
    {
        #region Member Variables

        private string fileName;

        #endregion Member Variables

        #region Constructor

        public FileEventArgs( string fileName )
        {
            this.fileName = fileName;
        }
        #endregion Constructor

        #region Properties

        public string FileName
        {
            get { return this.fileName; }
        }
        #endregion Properties
    }

    /// <summary>
    /// Defines the data passed when a Style Library is Saved
    /// </summary>
    /// <remarks>
    /// <para>The <see cref="StyleLibrarySavedEventArgs"/> occurs when a style library is saved in the designer control.</para>
    /// </remarks>
    public class StyleLibrarySavedEventArgs : FileEventArgs
    {
        public StyleLibrarySavedEventArgs( string fileName )
            : base ( fileName )
        {
        }
    }

    /// <summary>
    /// Defines the data passed when a Style Library is Opened
    /// </summary>
    /// <remarks>
    /// <para>The <see cref="StyleLibraryOpenedEventArgs"/> occurs when a style library is opened in the designer control.</para>
    /// </remarks>
    public class StyleLibraryOpenedEventArgs : FileEventArgs
    {
        public StyleLibraryOpenedEventArgs( string fileName )
            : base ( fileName )
        {
        }
    }
}
