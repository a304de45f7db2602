using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Variant of the filter control that swaps the inbox buttons and background panel for
	/// UltraButton and UltraGroupBox controls, so they can take app styling.
	/// </summary>
	internal class CustomRowFiltersControlUltra : CustomRowFiltersControl
	{
		// Store the backgroundPanel in a member variable so we can dispose it.
		//
		private Infragistics.Win.Misc.UltraButton okUltraButton;        
		private Infragistics.Win.Misc.UltraButton cancelUltraButton;
		private Infragistics.Win.Misc.UltraButton addUltraButton;
		private Infragistics.Win.Misc.UltraButton deleteUltraButton;
		private Infragistics.Win.Misc.UltraGroupBox ultraBackgroundPanel;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="owningGrid"></param>
		public CustomRowFiltersControlUltra( UltraGridBase owningGrid) : base(owningGrid)	
		{    
			// Runs in the constructor after the base has built its inbox controls, since it copies
			// their bounds, text and dialog results before disposing them.
			this.ReplaceInboxControls( );
		}

		#region AddButton

		// Returns a control instead of a button, so derived classes can 
		// return any type of control.
		protected override System.Windows.Forms.Control AddButton
		{
			// The base class places and wires its layout through these overrides, so they must
			// return the Ultra replacements once the inbox buttons are nulled.
			get { return this.addUltraButton; }
		}

		#endregion //AddButton

		#region AssignStyleLibraryName

		/// <summary>
		/// Called to assign the StyleLibraryName to the control.
		/// </summary>
		/// <param name="libraryName"></param>
		protected override void AssignStyleLibraryName( string libraryName )
		{
			// Every replacement control gets the same library name before the base applies it to
			// the rest of the control, so buttons and panel never style differently.
			this.okUltraButton.StyleLibraryName = this.cancelUltraButton.StyleLibraryName 
				= this.addUltraButton.StyleLibraryName = this.deleteUltraButton.StyleLibraryName 
				= this.ultraBackgroundPanel.StyleLibraryName = libraryName;
			base.AssignStyleLibraryName( libraryName );
		}

		#endregion // AssignStyleLibraryName

		#region AssignStyleSetName

		/// <summary>
		/// Called to assign the StyleSetName to the control.
		/// </summary>
		/// <param name="styleSetName"></param>
		protected override void AssignStyleSetName( string styleSetName )
		{
			// Same pattern as the style library: all four buttons and the panel share one style
			// set.
			this.okUltraButton.StyleSetName = this.cancelUltraButton.StyleSetName
				= this.addUltraButton.StyleSetName = this.deleteUltraButton.StyleSetName 
				= this.ultraBackgroundPanel.StyleSetName = styleSetName;
			base.AssignStyleSetName( styleSetName );
		}

		#endregion // AssignStyleSetName

		#region AssignUseAppStyling

		/// <summary>
		/// Called to assign the UseAppStyling to the control
		/// </summary>
		/// <param name="useAppStyling"></param>
		protected override void AssignUseAppStyling( bool useAppStyling )
		{
			// Keeps the buttons and panel in step with the rest of the control when app styling is
			// switched on or off.
			this.okUltraButton.UseAppStyling = this.cancelUltraButton.UseAppStyling
				= this.addUltraButton.UseAppStyling = this.deleteUltraButton.UseAppStyling 
				= this.ultraBackgroundPanel.UseAppStyling = useAppStyling;
			base.AssignUseAppStyling( useAppStyling );
		}

		#endregion // AssignUseAppStyling

		#region CancelButton

		/// <summary>
		/// A control that represents the Cancel button
		/// </summary>
		/// <value></value>
		internal override Control CancelButton 
		{
			get { return this.cancelUltraButton; }
		}

		#endregion //CancelButton

		#region DeleteButton

		// Returns a control instead of a button, so derived classes can 
		// return any type of control.
		protected override System.Windows.Forms.Control DeleteButton
		{
			get { return this.deleteUltraButton; }
		}

		#endregion //DeleteButton

		#region Dispose

		/// <summary>
		/// reclaims memory allocated for this instance.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The Ultra buttons held in fields have their images cleared and are released before
			// the base disposes the child controls.
			if ( disposing ) 
			{
				this.DisposeMiscControls( );
			}

			base.Dispose( disposing );
		}

		#endregion // Dispose

		#region OKButton

		internal override Control OKButton 
		{
			get { return this.okUltraButton; }
		}

		#endregion //OKButton

		#region OnVisibleChanged

		/// <summary>
		/// Button images are applied each time the control becomes visible, so images changed
		/// between showings are picked up.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);

			// In the designer the images and layout are left alone.
			if ( this.DesignMode )
			{
				return;
			}

			if ( this.Visible )
			{
				if ( this.addUltraButton != null )
				{
					this.addUltraButton.Appearance.Image = this.ImageAddButton;
				}
		
				if ( this.deleteUltraButton != null )
				{
					this.deleteUltraButton.Appearance.Image = this.ImageDeleteButton;
				}

				// Layout is redone after the images change, since an image can change a button's
				// needed size.
				this.ArrangeControls();
			}
		}

		#endregion // OnVisibleChanged

		#region CopyButton
		/// <summary>
		/// Copies all the required properties from an existing System.Windows.Forms.Button instance
		/// to a runtime instance of Infragistics.Win.Misc.UltraButton.
		/// </summary>
		/// <param name="inboxButton"></param>
		/// <returns></returns>
		private UltraButton CopyButton( Button inboxButton )
		{
			// Only bounds, tab order, text, accessible name, dialog result and anchor are carried
			// over; click handlers are attached by the caller.
			UltraButton ultraButton = new UltraButton( );

			ultraButton.Bounds = inboxButton.Bounds;
			ultraButton.TabIndex = inboxButton.TabIndex;
			ultraButton.Text = inboxButton.Text;
			ultraButton.AccessibleName = inboxButton.AccessibleName;
			// Carrying DialogResult over lets the OK and Cancel replacements still close the form
			// with the right result.
			ultraButton.DialogResult = inboxButton.DialogResult;
			ultraButton.Anchor = inboxButton.Anchor;

			return ultraButton;
		}
		#endregion // CopyButton

		#region DisposeMiscControls

		/// <summary>
		/// The image is cleared before Dispose so the shared image the button shows is not released
		/// along with the button.
		/// </summary>
		private void DisposeMiscControls( )
		{
			// Dispose of the Infragistics buttons.
			// 
			if ( this.addUltraButton != null )
			{
				// HasAppearance is checked first so that reading Appearance does not create a new
				// one just to clear it.
				if ( this.addUltraButton.HasAppearance )
				{
					this.addUltraButton.Appearance.Image = null;
				}
				this.addUltraButton.Dispose( );
				this.addUltraButton = null;
			}

			if ( this.deleteUltraButton != null )
			{
				if ( this.deleteUltraButton.HasAppearance )
				{
					this.deleteUltraButton.Appearance.Image = null;
				}
				this.deleteUltraButton.Dispose( );
				this.deleteUltraButton = null;
			}

			if ( this.ultraBackgroundPanel != null )
			{
				this.ultraBackgroundPanel.Dispose( );
				this.ultraBackgroundPanel = null;
			}
		}

		#endregion // DisposeMiscControls

		#region ReplaceInboxControls

		/// <summary>
		/// Order matters: the controls panel moves onto the new group box before the old background
		/// panel is removed and disposed, or it would be disposed with its old parent.
		/// </summary>
		private void ReplaceInboxControls( )
		{ 
			// Create a new background panel that we will use for the infragistics buttons host.
			//
			this.ultraBackgroundPanel = new UltraGroupBox( );

			// The groupbox initializes the border color and allows styling changes
			// from the designer.
			//
			((System.ComponentModel.ISupportInitialize)this.ultraBackgroundPanel).BeginInit();
			// Layout stays suspended until every control has been moved, so the form does not lay
			// out half-replaced controls.
			this.ultraBackgroundPanel.SuspendLayout();

			/*			
			 * 
			 * Place the 4 new buttons on this.controlsPanel
			 * Remove the existing controls, (OKButton, CancelButton, Add, Delete )
			 * Finally add the new panel back as the background panel.
			 * 
			 */		
			
			// first reparent the controls panel so it is placed on the new background panel
			//
			this.controlsPanel.Parent = this.ultraBackgroundPanel;

			// now create a new button, we will use this instead of the existing.
			//
			this.okUltraButton = this.CopyButton( this.okButton );
			this.okUltraButton.Name = "okUltraButton";
			// The new buttons reuse the base class click handlers, so OK, Cancel, Add and Delete
			// behave as the inbox buttons did.
			this.okUltraButton.Click += new EventHandler( this.okButton_Click );

			this.cancelUltraButton = this.CopyButton( this.cancelButton );
			this.cancelUltraButton.Name = "cancelUltraButton";
			this.cancelUltraButton.Click += new EventHandler( this.cancelButton_Click );

			this.addUltraButton = this.CopyButton( this.addConditionButton );
			this.addUltraButton.Name = "addUltraButton";
			this.addUltraButton.Click += new EventHandler( this.addConditionButton_Click );

			this.deleteUltraButton = this.CopyButton( this.deleteButton );
			this.deleteUltraButton.Name = "deleteUltraButton";
			this.deleteUltraButton.Click += new EventHandler( this.deleteButton_Click );

			this.controlsPanel.Controls.AddRange( new Control[] { this.okUltraButton, 
																	this.cancelUltraButton, 
																	this.addUltraButton, 
																	this.deleteUltraButton	} );

			// Sync up the ui element and control borderstyles
			//
			this.ultraBackgroundPanel.BorderStyle = Misc.GroupBoxBorderStyle.None;
			
			// The group box takes the old panel's dock and bounds so the dialog layout looks
			// unchanged.
			this.ultraBackgroundPanel.Dock = this.backgroundPanel.Dock;
			this.ultraBackgroundPanel.Bounds = this.backgroundPanel.Bounds;
			this.ultraBackgroundPanel.Name = "ultraBackgroundPanel";

			// remove the existing controls
			//
			this.Controls.Remove( this.backgroundPanel );
			// The old controls are removed from the collection before disposal; the base class
			// code then sees null fields and must use the overridden button properties.
			this.Controls.Remove( this.okButton );
			this.Controls.Remove( this.cancelButton );
			this.Controls.Remove( this.addConditionButton );
			this.Controls.Remove( this.deleteButton );
			
			// dispose
			//	
			this.backgroundPanel.Dispose( );
			this.okButton.Dispose( );
			this.cancelButton.Dispose( );
			this.addConditionButton.Dispose( );
			this.deleteButton.Dispose( );
			
			// null
			//
			this.backgroundPanel = null;
			this.okButton = null;
			this.cancelButton = null;
			this.addConditionButton = null;
			this.deleteButton = null;

			// add the new background panel back
			//
			this.Controls.Add( this.ultraBackgroundPanel );

			// Complete initialization
			//
			((System.ComponentModel.ISupportInitialize)this.ultraBackgroundPanel).EndInit();
			this.ultraBackgroundPanel.ResumeLayout(false);
			// Ends the ResumeLayout pairing for this control; false defers the layout until the
			// control is shown.
			this.ResumeLayout(false);
		}
		#endregion // ReplaceInboxControls
	}
}
