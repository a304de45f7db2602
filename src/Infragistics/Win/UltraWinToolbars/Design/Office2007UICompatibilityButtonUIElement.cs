using System;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.UltraWinToolbars.Design
{
    /// <summary>
	/// UI element that represents the Office 2007 user interface compatibilty button in the toolbars designer.
	/// </summary>
    public class Office2007UICompatibilityButtonUIElement : ToolbarsDesignerButtonUIElement
	{
		/// <summary>
		/// Initializes a new instance of the Office2007UICompatibilityButtonUIElement class.
		/// </summary>
		/// <param name="parent">The parent UIElement for this new element.</param>
		public Office2007UICompatibilityButtonUIElement( UIElement parent ) : base( parent )
		{
		}        
        
		/// <summary>
		/// Method invoked when the button element is clicked.
		/// </summary>
		/// <returns>Returns true if button was clicked.</returns>
		protected override bool ButtonClick()
		{ 
            // The toggle can throw, for example when the manager rejects the change. The error is
            // shown in a message box rather than reaching the designer.
            if ( this.ControlElement.UltraControl is UltraToolbarsManager uc )
			{
                try
                {
                    uc.Office2007UICompatibility = !uc.Office2007UICompatibility;
                }
                catch ( Exception ex )
                {
                    Infragistics.Win.UltraMessageBox.UltraMessageBoxManager.Show( ex.Message, Shared.SR.GetString( "ErrorMessageCaption" ) );
                }
            }
            
            // Reported as handled even when the toggle failed or the control is not a toolbars
            // manager.
            return true;
		}
	}
}
