#region Using directives

using Infragistics.Shared;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
#endregion // Using directives

namespace Infragistics.Win
{
    /// <summary>
    /// The UIElement class for the <see cref="EditorWithCombo"/> embeddable editor drop down button.
    /// </summary>
    /// <remarks>
    /// <para class="body">Use this element class to alter the drop down button look of the <b>EditorWithCombo</b>. If editing the look of a single instance of the control, set the UIElement property of the embeddable editor before the control is first painted. You can also alter the look of all instances of the drop down button of the EditorWithCombo. For this, you will need to create a derived class of the embeddable and then use a UserControlUIElement derived class to host one instance of the embeddable editor. You can then edit the look of the contained embeddable and the UserControlUIElement class will dynamically create that embeddable inside the appropriate Infragistics controls.</para>
    /// <para class="body">There are some UIElement methods like GetUIElement and CreateChildElement that you can override to control the types of UIElement child elements that are created each time. These methods will get called for all controls on which the embeddable editor hosted within a UserControlUIElement is used.</para>
    /// </remarks>
    public class EditorWithComboDropDownButtonUIElement : EditorWithTextBaseDropDownButtonUIElement
	{
        #region Private Vars

        /// <summary>
        /// Struct cache that starts empty. The role is looked up once, on first access, and kept
        /// for the element's lifetime.
        /// </summary>
        UIRoleCache roleCache;

        #endregion //Private Vars
	
        #region Constructor
        /// <summary>
        /// Initializes a new instance of a <see cref="EditorWithComboDropDownButtonUIElement"/>.
        /// </summary>
        /// <param name="parentElement">An EmbeddableUIElementBase derived object that will be the immediate parent element of this drop down button element.</param>
        public EditorWithComboDropDownButtonUIElement(EmbeddableUIElementBase parentElement)
            : base(parentElement)
        {
        }
        #endregion //Constructor

        #region UIRole
	    /// <summary>
        /// Gets the <see cref="UIRole"/> object for the element.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
	            // The lookup uses the role name "ComboDropDownButton", so app styling can target
	            // this button apart from other drop-down buttons.
	            if (this.roleCache.IsEmpty)
	                this.roleCache = new UIRoleCache(this, "ComboDropDownButton");

	            // Each later read returns the cached role without a new lookup.
	            return this.roleCache.Role;
            }
        }
        #endregion //UIRole
	}
}
