using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ApplicationMenuControlTrusted

	// ApplicationMenuControl has been refactored as a result of the work done for integrating 
	// the Office 2007 Ribbon UI for WinForms(12155).  Between the drastically different positioning 
	// requirements, as well as the new relative positioning system that was implemented to enable 
	// those requirements to be met, the original, very simple ApplicationMenuControl class had to 
	// become considerably more complex to accommodate these. 
	//
	// Given that, the original class has been refactored to inherit from ControlTrusted (i.e. 
	// UltraControl), and this new class- ApplicationMenuControlTrusted, now inherits from 
	// the refactored class. 
	//
	// In addition, another issue involves the ToolStrip (and ContextMenuStrip, which derives 
	// from it) using the ProcessDialogKey override to process certain Keys internally, when a 
	// Windows Forms Control is used as a ToolStripDropDown.  This is the case for a Windows Forms 
	// Control being used as an UltraPopupControlContainer (which is the base class for 
	// ApplicationMenuControl). 
	//
	// When a control processes the Key internally in ProcessDialogKey, the KeyDown event for 
	// that Key won't fire, but instead surface the ToolStrip's PreviewKeyDown event (which, 
	// in turn, calls ToolbarsManager.HandlePreviewKeyDown).  
	//
	// This ultimately poses an issue with the accessibility work originally done for the Ribbon, 
	// as Alt, along with non-presentation Access shortcut Keys (when a Key was used to access 
	// a RootMenuItem e.g. "F" used for "File Menu" post a press of Alt), were not having their 
	// KeyDown events fired in these cases. 
	//
	// Therefore, this issue was resolved by internalizing the calls that were in 
	// ApplicationMenuControl's ProcessDialogKey override, and placing them into its public 
	// PreviewKeyDown override.  
	//
	// However, this created a problem because certain elements of the AcccessibilityManager 
	// code were internal, and referenced in this code.  Since ToolbarsManager.cs exists in 
	// the /CommandLine/source source code location and is obfuscated,  in order for security 
	// restrictions not to be encountered, a new class was created, ApplicationMenuControlTrusted.  
	//
	// This class has all the appropriate attributes defined (cribbed from 
	// ToolbarsManagerTrusted - which were first defined with similar code within
	// ToolbarsManager.cs), called ApplicationMenuControl.cs.
	
		
		#region Class ApplicationMenuControlTrusted
	/// <summary>
	/// An UltraPopupControlContainer class which is used for displaying the file application menu (<see cref="ApplicationMenuAgent"/>/<see cref="ApplicationMenu"/>)
	/// or a combination of the <see cref="QuickAccessToolbar"/> and the file menu button resembling the menu (<see cref="ApplicationMenu2010"/>). 
	/// This is a trusted class in that it has link and inheritance demands which are necessary
	/// to get full trust on code if the assembly (Infragistics3.Win.UltraWinToolbars.v6.4.dll) is found
	/// to be in a semi-trusted location. This class is added to the toolbox for specific purposes.
	/// </summary>
	[ToolboxItem(false)]
	public class ApplicationMenuControlTrusted : ApplicationMenuControl
	{
		#region Constructor


		internal ApplicationMenuControlTrusted( ApplicationMenuAgent menuAgent )
			: base( menuAgent )
		{
		}

		#endregion // Constructor

		#region Public Methods
		#region ProcessDialogKey

		/// <summary>
		/// Overridden. Used for handling the dialog key event in the popup menu.
		/// </summary>
		/// <param name="keyData"><see cref="Keys"/> representing the key data.</param>
		/// <returns>True if the key was processed by the control; otherwise false.</returns>
		[UIPermission( SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows )]
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Masks off Control, Shift and Alt so a modified arrow or Enter still matches the
			// cases below; the unmasked keyData goes to the base.
			Keys keyCode = keyData & ( Keys ) ~( ( Int32 ) Keys.Control |
			                          ( Int32 ) Keys.Shift |
			                          ( Int32 ) Keys.Alt );

			switch (keyCode)
			{
				case Keys.Enter:
				case Keys.Left:
				case Keys.Right:
				case Keys.Down:
				case Keys.Up:
				{
					// Navigation keys go to the manager, and its result is returned without
					// falling through to the base.
					return
						MenuAgent.ToolbarsManager.ProcessNavigationKey( keyCode, false );
				}

				case Keys.Escape:
				{
					// Escape is handed to the manager only while the menu is open; otherwise the
					// base handles it.
					if ( MenuAgent.IsOpen )
						return
							MenuAgent.ToolbarsManager.ProcessEscapeKey( false );

					break;
				}
			}

			return base.ProcessDialogKey(keyData);
		}
		#endregion // ProcessDialogKey
		#endregion // Public Methods

	}
	#endregion // ApplicationMenuControlTrusted

	#endregion // ApplicationMenuControlTrusted
}
