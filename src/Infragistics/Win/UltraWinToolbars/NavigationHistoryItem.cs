namespace Infragistics.Win.UltraWinToolbars
{
    using System;

    /// <summary>
    /// Represents a custom tag, display text, and possibly future customization extension beyond <see cref="TaskPaneToolbar"/> navigation.
    /// </summary>
    public class NavigationHistoryItem
    {
        private String text;
        private Object tag;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the NavigationHistoryItem class.
        /// </summary>
        /// <param name="text">Required: UI text property to use for history this object represents.</param>
        public NavigationHistoryItem(String text)
        {
            // The exceptions report the parameter as "displayText", not "text".
            if (text == null)
                throw new System.ArgumentNullException("displayText");

            // Text must be non-empty at construction. The Text setter below does not re-check
            // this, so null or empty text can still be assigned later.
            if (text.Length == 0)
                throw new System.ArgumentException("Must provide a non-empty string", "displayText");

            this.text = text;
        }

        /// <summary>
        /// Initializes a new instance of the NavigationHistoryItem class.
        /// </summary>
        /// <param name="text">Required: UI text property to use for history this object represents.</param>
        /// <param name="tag">Optional: Customized tag to customize behavior when original tool is recreated.</param>
        public NavigationHistoryItem(String text, Object tag)
            : this(text)
        {
            this.tag = tag;
        }

        #endregion // Constructors


        #region Properties

        /// <summary>
        /// Gets or sets an optional custom item that is preserved across navigation events.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The tag is an untyped data object that associated with this instance. It is
        /// specifically intended to be opaque to the tool and preserved as is across navigational
        /// events. Use this to provide customized descripion information as well as a handle so
        /// that custom logic can recreate a custom item in the same context as if the user were on
        /// the <see cref="UltraTaskPaneToolbar">task pane toolbar</see>.
        /// </p>
        /// </remarks>
        public Object Tag
        {
            get
            {
                return this.tag;
            }
            set
            {
                // Tag is compared by reference. Assigning an equal but distinct object still
                // replaces the stored one.
                if (this.tag != value)
                    this.tag = value;
            }
        }

        /// <summary>
        /// Gets or sets the text used to display this element in a <see cref="UltraTaskPaneToolbarNavigationHistoryList"/>.
        /// </summary>
        public String Text
        {
            get
            {
                return this.text;
            }
            set
            {
                if (this.text != value)
                    this.text = value;
            }
        }

        #endregion //Properties
    }
}
