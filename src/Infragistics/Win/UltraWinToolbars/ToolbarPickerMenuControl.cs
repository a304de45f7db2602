/*
 * Hosts the picker popup driven by ToolbarPickerMenuAgent. The control creates its main UI element
 * on first request and reuses it, and it exposes the toolbar of the agent's QuickCustomizeTool.
 * ToolbarPickerMenuControlUIElement sizes its child array from that toolbar's tool count.
 */
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
    internal sealed class ToolbarPickerMenuControl : PopupControlBase
    {
        #region Member Variables

        /// <summary>
        /// Created on first request and reused.
        /// </summary>
        private ToolbarPickerMenuControlUIElement mainElement;

        #endregion //Member Variables

        #region Constructor


		/// <summary>
		/// Initializes a new <see cref="ToolbarPickerMenuControl"/> instance.
		/// </summary>
		/// <param name="agent"></param>
        internal ToolbarPickerMenuControl(ToolbarPickerMenuAgent agent)
            : base(agent)
        {
        }
        #endregion Constructor

        #region Properties


        internal  ToolbarPickerMenuAgent ToolbarPickerMenuAgent
        {
            // Null if the control was built with a different agent type.
            get { return this.MenuAgent as ToolbarPickerMenuAgent; }
        }


        internal UltraToolbarBase Toolbar
        {
            // The toolbar comes from the QuickCustomizeTool behind the agent, not from this
            // control.
            get { return this.ToolbarPickerMenuAgent.QuickCustomizeTool.Toolbar; }
        }
        #endregion Properties

        #region GetControlUIElement

        protected internal override ControlUIElementBase GetControlUIElement()
        {
            if (this.mainElement == null)
            {
                // Created once; later calls return the same element.
                this.mainElement = new ToolbarPickerMenuControlUIElement(this);
            }

            return this.mainElement;
        }

        #endregion //GetControlUIElement

    }



    /// <summary>
	/// Class that represents the main element of the toolbar picker menu
	/// </summary>
    public class ToolbarPickerMenuControlUIElement : PopupMenuControlUIElement
    {
        #region Constructor

        internal ToolbarPickerMenuControlUIElement(ToolbarPickerMenuControl popupControl)
            : base(popupControl)
        {

        }

        #endregion Constructor

        #region ChildElementArrayCapacity
        protected override int ChildElementArrayCapacity
        {
            get
            {
                // Reserves one slot per tool on the toolbar plus five more; a toolbar with ten
                // tools gives fifteen.
                return this.Toolbar.Tools.Count + 5;
            }
        }
        #endregion //ChildElementArrayCapacity

        #region Toolbar 
        /// <summary>
		/// Returns the toolbar
		/// </summary>
		public UltraToolbar Toolbar
		{
            get 
            {
                // Casting with as gives null when the popup's toolbar is not an UltraToolbar.
                return ((ToolbarPickerMenuControl)this.PopupControl).Toolbar as UltraToolbar; 
            }
		}
        #endregion //Toolbar 
    }


}
