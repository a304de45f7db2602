/*
 * Hosts the toolbar-list popup built by ToolbarListMenuAgent. The control creates its main UI
 * element on first request and reuses it. That element sizes its child array from the manager's
 * toolbar count.
 */
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;
using System.ComponentModel;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.UltraWinToolbars
{
	[ToolboxItem(false)]
    public sealed class ToolbarListMenuControl : PopupControlBase
	{
        private ToolbarListMenuControlUIElement mainElement;

		/// <summary>
		/// Initializes a new <see cref="ToolbarListMenuControl"/> instance.
		/// </summary>
		/// <param name="agent"></param>
		internal ToolbarListMenuControl(ToolbarListMenuAgent agent)
			: base(agent)
		{
		}
		protected internal override bool SupportsAnimation
		{
			get
			{
				return true;
			}
		}

		#region GetControlUIElement

		protected internal override ControlUIElementBase GetControlUIElement()
		{
			// Created lazily and reused, so each call returns the same element for this control.
			if (this.mainElement == null)
			{
				this.mainElement = new ToolbarListMenuControlUIElement(this);
			}

			return this.mainElement;
		}

        #endregion //GetControlUIElement
	}

    /// <summary>
	/// Class that represents the main element of the toolbar list menu
	/// </summary>
	public class ToolbarListMenuControlUIElement : PopupMenuControlUIElement
    {
        #region Constructor

        internal ToolbarListMenuControlUIElement(ToolbarListMenuControl popupControl)
            : base(popupControl)
        {

        }

        #endregion Constructor

        #region ChildElementArrayCapacity
        protected override int ChildElementArrayCapacity
        {
            get
            {
                // Reserves one slot per toolbar plus two more; for five toolbars the capacity is
                // seven.
                return this.ToolbarsManager.Toolbars.Count + 2;
            }
        }
        #endregion //ChildElementArrayCapacity
    }
}
