/*
 * Gives a quick customize agent's popup its main UI element, created on first request and reused
 * after, which is the element that shifts the menu items below the bumped tools dock area.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The popup of a quick customize tool: the bumped tools toolbar above the menu's items.
	/// </summary>
	internal class QuickCustomizePopupControl : PopupControlBase
	{
		private QuickCustomizePopupControlUIElement mainElement;

		internal QuickCustomizePopupControl(QuickCustomizeAgentBase agent)
			: base(agent)
		{
		}

		internal QuickCustomizeAgentBase QuickCustomizeAgent
		{
			// Null when MenuAgent is not a QuickCustomizeAgentBase; the element's layout then
			// leaves the items unshifted.
			get { return this.MenuAgent as QuickCustomizeAgentBase; }
		}

		internal QuickCustomizePopupControlUIElement UIElement
		{
			get { return (QuickCustomizePopupControlUIElement)this.GetControlUIElement(); }
		}

		protected internal override ControlUIElementBase GetControlUIElement()
		{
			// Created once and cached, so every call returns the same element.
			if (this.mainElement == null)
				this.mainElement = new QuickCustomizePopupControlUIElement(this);

			return this.mainElement;
		}
	}
}
