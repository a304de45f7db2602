using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The BeforeRibbonCustomizationDialogDisplayed event args.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <see cref="UltraToolbarsManager.BeforeRibbonCustomizationDialogDisplayed"/> event is generated before the customization dialog is displayed.</p>
	/// </remarks>
	/// <seealso cref="UltraToolbarsManager.BeforeRibbonCustomizationDialogDisplayed"/>
	/// <seealso cref="UltraToolbarsManager.AfterRibbonCustomizationDialogClosed"/>
	public class BeforeRibbonCustomizationDialogDisplayedEventArgs : CancelEventArgs
	{
		/// <summary>
		/// Fixed at construction; a handler can only cancel, not change the type.
		/// </summary>
		private RibbonCustomizationType ribbonCustomizationType;

		/// <summary>
		/// Initializes a new instance of the BeforeRibbonCustomizationDialogDisplayedEventArgs class.
		/// </summary>
		public BeforeRibbonCustomizationDialogDisplayedEventArgs(RibbonCustomizationType ribbonCustomizationType)
		{
			this.ribbonCustomizationType = ribbonCustomizationType;
		}

		/// <summary>
		/// Gets a value indicating which type of customizations caused the customization dialog to be displayed.
		/// </summary>
		public RibbonCustomizationType RibbonCustomizationType { get{ return this.ribbonCustomizationType; } }
	}

	/// <summary>
	/// The AfterRibbonCustomizationDialogClosed event args.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <see cref="UltraToolbarsManager.AfterRibbonCustomizationDialogClosed"/> event is generated after the customization dialog is closed.</p>
	/// </remarks>
	/// <seealso cref="UltraToolbarsManager.BeforeRibbonCustomizationDialogDisplayed"/>
	/// <seealso cref="UltraToolbarsManager.AfterRibbonCustomizationDialogClosed"/>
	public class AfterRibbonCustomizationDialogClosedEventArgs : EventArgs
	{
		/// <summary>
		/// Carries the dialog's result so handlers can tell OK from Cancel after the dialog has
		/// closed.
		/// </summary>
		private DialogResult dialogResult;

		/// <summary>
		/// Initializes a new instance of the AfterRibbonCustomizationDialogClosedEventArgs class.
		/// </summary>
		public AfterRibbonCustomizationDialogClosedEventArgs(DialogResult dialogResult)
		{
			this.dialogResult = dialogResult;
		}

		/// <summary>
		/// Gets the DialogResult for closing the Customization Dialog.
		/// </summary>
		public DialogResult DialogResult{ get{ return this.dialogResult; } }
	}
}
