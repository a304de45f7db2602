/*
 * Replaces the base control's inbox background panel and OK/Cancel buttons with a borderless Ultra
 * group box and Ultra buttons, right after the base constructor builds them. The overridden
 * styling hooks forward each change to the new controls and then to the base styler. The button
 * properties return the replacements.
 */
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	internal class SummaryControlUltra : SummaryControl
	{
		private Infragistics.Win.Misc.UltraButton okUltraButton;
		private Infragistics.Win.Misc.UltraButton cancelUltraButton;
		private Infragistics.Win.Misc.UltraGroupBox ultraBackgroundPanel;

		/// <summary>
		/// Runs after the base constructor has set localized Text and AccessibleName on the inbox
		/// buttons, which CopyButton then copies.
		/// </summary>
		public SummaryControlUltra ( UltraGridColumn column ) : base ( column )
		{
			this.ReplaceInboxControls();
		}


		/// <summary>
		/// Sets the three Ultra controls, then calls base so the inbox styler is updated too.
		/// </summary>
		protected override void AssignStyleLibraryName ( string libraryName )
		{
			this.okUltraButton.StyleLibraryName       =
				this.cancelUltraButton.StyleLibraryName =
				this.ultraBackgroundPanel.StyleLibraryName = libraryName;

			base.AssignStyleLibraryName ( libraryName );
		}

		protected override void AssignStyleSetName ( string styleSetName )
		{
			this.okUltraButton.StyleSetName       = 
				this.cancelUltraButton.StyleSetName =
				this.ultraBackgroundPanel.StyleSetName = styleSetName; 
			
			base.AssignStyleSetName ( styleSetName );
		}

		protected override void AssignUseAppStyling ( bool useAppStyling )
		{
			this.okUltraButton.UseAppStyling       =
				this.cancelUltraButton.UseAppStyling =
				this.ultraBackgroundPanel.UseAppStyling = useAppStyling;

			base.AssignUseAppStyling ( useAppStyling );
		}


		internal override System.Windows.Forms.IButtonControl CancelButton
		{
			get { return this.cancelUltraButton; }
		}

		internal override System.Windows.Forms.IButtonControl OKButton
		{
			get { return this.okUltraButton; }
		}



		/// <summary>
		/// Copies only bounds, tab index, text, accessible name and dialog result; other properties
		/// such as Anchor keep their defaults.
		/// </summary>
		private Infragistics.Win.Misc.UltraButton CopyButton ( System.Windows.Forms.Button inboxButton )
		{
			Infragistics.Win.Misc.UltraButton ultraButton = new Infragistics.Win.Misc.UltraButton();

			ultraButton.Bounds = inboxButton.Bounds;
			ultraButton.TabIndex = inboxButton.TabIndex;
			ultraButton.Text = inboxButton.Text;
			ultraButton.AccessibleName = inboxButton.AccessibleName;
			ultraButton.DialogResult = inboxButton.DialogResult;

			return ultraButton;
		}

		private void ReplaceInboxControls ()
		{ 
			this.ultraBackgroundPanel = new Infragistics.Win.Misc.UltraGroupBox();
			( (System.ComponentModel.ISupportInitialize)(this.ultraBackgroundPanel) ).BeginInit();
			this.ultraBackgroundPanel.SuspendLayout();

			// The panels are moved out of backgroundPanel before it is disposed. Disposing a
			// control also disposes its children, which would destroy the panels.
			this.panelRadios.Parent = this.ultraBackgroundPanel;
			this.panelCheckboxes.Parent = this.ultraBackgroundPanel;

			
			this.okUltraButton = this.CopyButton ( this.okButton );
			this.okUltraButton.Name = "okUltraButton";
			
			this.cancelUltraButton = this.CopyButton ( this.cancelButton );
			this.cancelUltraButton.Name = "cancelUltraButton";

			// 
			// ultraBackgroundPanel
			// 
			this.ultraBackgroundPanel.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
			this.ultraBackgroundPanel.Controls.Add ( this.cancelUltraButton );
			this.ultraBackgroundPanel.Controls.Add ( this.okUltraButton );
			this.ultraBackgroundPanel.Dock = this.backgroundPanel.Dock;
			this.ultraBackgroundPanel.Bounds = this.backgroundPanel.Bounds;
			this.ultraBackgroundPanel.Name = "ultraBackgroundPanel";

			this.Controls.Remove ( this.backgroundPanel );
			this.Controls.Remove ( this.okButton );
			this.Controls.Remove ( this.cancelButton );

			// The inbox controls are disposed and their fields cleared, so the base CancelButton
			// and OKButton would return null; the overrides above return the Ultra buttons
			// instead.
			this.backgroundPanel.Dispose();
			this.okButton.Dispose();
			this.cancelButton.Dispose();

			this.backgroundPanel = null;
			this.okButton = null;
			this.cancelButton = null;

			// 
			// SummaryControlUltra
			// 
			this.Controls.Add ( this.ultraBackgroundPanel );

			( (System.ComponentModel.ISupportInitialize)(this.ultraBackgroundPanel) ).EndInit();
			this.ultraBackgroundPanel.ResumeLayout ( false );
			this.ResumeLayout ( false );
		}
	}
}
