/*
 * Designer button that toggles ribbon visibility on the toolbars manager that owns its control,
 * and shows any exception from the toggle in a message box instead of letting it propagate.
 */
namespace Infragistics.Win.UltraWinToolbars.Design
{
	#region Using directives

	using System;
	using Infragistics.Win.UltraWinToolbars.Design;
	using Infragistics.Win.UltraWinToolbars;
	using Infragistics.Win;
	using Infragistics.Win.UltraMessageBox;

	#endregion // Using directives

	#region ShowRibbonButtonUIElement

	public class ShowRibbonButtonUIElement : ToolbarsDesignerButtonUIElement 
	{
		public ShowRibbonButtonUIElement(UIElement parent) : base(parent) 
		{
		}

		protected override bool ButtonClick()
		{
			UltraToolbarsManager toolbarsManager = this.ControlElement.UltraControl as UltraToolbarsManager;
			if (toolbarsManager != null)
			{
				try
				{
					toolbarsManager.Ribbon.Visible = !toolbarsManager.Ribbon.Visible;
				}
				catch (Exception ex)
				{
					UltraMessageBoxManager.Show(ex.Message, Shared.SR.GetString("ErrorMessageCaption"));
				}
			}

			// Returns true in every case: when the control is not a manager, when the toggle
			// succeeds and when it fails.
			return true;
		}
	} 

	#endregion // ShowRibbonButtonUIElement
}
