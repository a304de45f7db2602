using Microsoft.VisualBasic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    #region ButtonWithStyleUIElement

    /// <summary>
    /// This is a base class for both CellButtonUIElement and EditButtonUIElement.
    /// </summary>
    public class ButtonWithStyleUIElement : ButtonUIElementBase
    {
        #region Constructor

        internal ButtonWithStyleUIElement(UIElement parent)
            : base(parent)
        {
        }

        #endregion Constructor

        #region ButtonStyle

        /// <summary>
        /// Returns a UIElementButtonStyle that specifies which style of border to draw around this button.
        /// </summary>
        /// <remarks>
        /// <para class="body">Valid settings are enumerated by:</para>
        /// <seealso cref="Infragistics.Win.UltraWinGrid.UIElementButtonStyle"/>
        /// </remarks>
        public override UIElementButtonStyle ButtonStyle
        {
            // A 3D style is what DrawTheme needs before it will use a theme, so returning Button3D
            // when no band can be found keeps themed drawing available.
            get
            {
                // The column's band comes first and the row's band is the fallback, because a
                // column can be outside any band while the button is still shown.
                UltraGridBand band = this.Column.Band;

                if (band == null)
                    band = this.Row.BandInternal;

                if (band != null)
                {
                    // The concrete subclass chooses the style role: cell buttons and edit buttons
                    // each have their own cached property, and any other subclass uses the
                    // layout's control area role.
                    if (this is CellButtonUIElement)
                    {

                        return band.GetButtonStyleResolved(StyleUtils.Role.CellButton, StyleUtils.CachedProperty.ButtonStyleCellButton);
                    }
                    else
                    {
                        if (this is EditButtonUIElement)
                        {
                            return band.GetButtonStyleResolved(StyleUtils.Role.CellEditButton, StyleUtils.CachedProperty.ButtonStyleCellEditButton);
                        }
                        else
                        {
                            return band.GetButtonStyleResolved(StyleUtils.GetControlAreaRole(band.Layout), StyleUtils.CachedProperty.ButtonStyleLayout);
                        }
                    }
                }

                return UIElementButtonStyle.Button3D;
            }
        }
        #endregion ButtonStyle

        #region GetContext Properties

        /// <summary>
        /// Returns the column we are currently in by calling GetContext.
        /// </summary>
        public Infragistics.Win.UltraWinGrid.UltraGridColumn Column
        {
            get { return (UltraGridColumn)this.GetContext(typeof(UltraGridColumn), true); }
        }

        /// <summary>
        /// Returns the row we are currently in by calling GetContext.
        /// </summary>
        public Infragistics.Win.UltraWinGrid.UltraGridRow Row
        {
            get { return (UltraGridRow)this.GetContext(typeof(UltraGridRow), true); }
        }

        #endregion GetContext Properties

        #region DrawTheme

        /// <summary>
        /// Overidden. Draws this UIElement with a theme, but only when the button style is 3D.
        /// </summary>
        /// <param name="drawParams">Structure containing information for drawing the background.</param>
        /// <returns>True if we successfully drew with a theme, else false.</returns>
        protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            //Only draw with theme if the style is 3D, only has effect if visual styles are enabled
            if (this.ButtonStyle == UIElementButtonStyle.Button3D)
                return base.DrawTheme(ref drawParams);
            else
                return false;
        }
        #endregion DrawTheme

        #region OnClick

        /// <summary>
        /// Overridden; handles the clicking of the button.
        /// </summary>
        protected internal override void OnClick()
        {
            UIElement parentUI = this.Parent;

            // The click only reaches the cell when both the button and its parent cell element are
            // enabled, and only when the parent is a CellUIElement; otherwise it is ignored
            // silently.
            if (parentUI is CellUIElement && parentUI.Enabled && this.Enabled == true)
                ((CellUIElement)parentUI).Cell.OnButtonClick();
        }

        #endregion OnClick

    }

    #endregion ButtonWithStyleUIElement

}
