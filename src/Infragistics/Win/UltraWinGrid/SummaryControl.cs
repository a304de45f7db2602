/*
 * Lets a user choose which summaries (average, sum, minimum, maximum, count) a grid column shows.
 * Each choice is a checkbox, or a radio button with an extra "none" choice when the column allows
 * a single summary only. Each time the control becomes visible, it reads the band's summaries
 * collection to set which controls are checked, and enables only the choices that suit the
 * column's data type. SynchronizeSummaries later writes the checked state back by adding or
 * removing summary settings, and reports whether anything changed. Images and the icon come from a
 * settings object built lazily from the column's layout, and styling changes reach an inbox styler
 * through virtual hooks. Column must be non-null before the control is shown or any image or icon
 * property is used.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.UltraWinGrid
{
	internal class SummaryControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Backing fields for the styling properties. Each one reaches the styler only when its
		/// setter sees a value different from the stored one.
		/// </summary>
		bool					useAppStyling;
		UltraGridColumn			column;
		/// <summary>
		/// Created on first use by DialogSettings, and disposed and cleared in Dispose.
		/// </summary>
		SummaryDialogSettings	dialogSettings;
		string					styleLibraryName;
		string					styleSetName;

		/// <summary>
		/// The child controls are protected so a derived class can reparent or replace them after
		/// InitializeComponent has built them.
		/// </summary>
		protected Infragistics.Win.AppStyling.Runtime.InboxControlStyler	inboxControlStyler1;
		private System.ComponentModel.IContainer							components;
		protected System.Windows.Forms.Panel								backgroundPanel;
		protected System.Windows.Forms.Button								cancelButton;
		protected System.Windows.Forms.Button								okButton;
		protected System.Windows.Forms.Panel								panelCheckboxes;
		protected System.Windows.Forms.Panel								panelRadios;
		protected System.Windows.Forms.CheckBox								sumCheckBox;
		protected System.Windows.Forms.CheckBox								averageCheckBox;
		protected System.Windows.Forms.CheckBox								maximumCheckBox;
		protected System.Windows.Forms.CheckBox								minimumCheckBox;
		protected System.Windows.Forms.CheckBox								countCheckBox;
		protected System.Windows.Forms.RadioButton							noneRadio;
		protected System.Windows.Forms.RadioButton							sumRadio;
		protected System.Windows.Forms.RadioButton							minimumRadio;
		protected System.Windows.Forms.RadioButton							maximumRadio;
		protected System.Windows.Forms.RadioButton							countRadio;
		protected System.Windows.Forms.RadioButton							averageRadio;

		/// <summary>
		/// InitializeComponent must run before InitializeDialogStrings, because that method sets
		/// Text on the controls it creates. The column is only stored here; reading its summaries
		/// waits until the control becomes visible.
		/// </summary>
		public SummaryControl (UltraGridColumn column)
		{
			// Set directly rather than through UseAppStyling, so AssignUseAppStyling is not
			// called. Setting the property to true later is also a no-op, and the styler keeps its
			// designer setting until the property turns false.
			this.useAppStyling = true;

			this.InitializeComponent();
			this.InitializeDialogStrings();

			this.column = column;

			this.VisibleChanged += new EventHandler(this.SummaryControl_VisibleChanged);
		}


		/// <summary>
		/// Typed as IButtonControl, the type a Form's CancelButton accepts. A derived class
		/// overrides it to return its replacement button.
		/// </summary>
		internal virtual System.Windows.Forms.IButtonControl CancelButton
		{
			get { return this.cancelButton; }
		}


		internal UltraGridColumn Column
		{
			get { return this.column; }
			set { this.column = value; }
		}

		/// <summary>
		/// The getter reads IconDialogResolved but the setter writes IconDialog, so a read need not
		/// return the value last set.
		/// </summary>
		internal System.Drawing.Icon IconDialog
		{
			get { return this.DialogSettings.IconDialogResolved; }
			set { this.DialogSettings.IconDialog = value; }
		}
		
		/// <summary>
		/// All image properties forward to DialogSettings, so even a getter builds the settings
		/// object and needs Column to be set.
		/// </summary>
		internal System.Drawing.Image ImageAverage
		{
			get { return this.DialogSettings.ImageAverage; }
			set { this.DialogSettings.ImageAverage = value; }
		}

		internal System.Drawing.Image ImageCount
		{
			get { return this.DialogSettings.ImageCount; }
			set { this.DialogSettings.ImageCount = value; }
		}

		internal System.Drawing.Image ImageMaximum
		{
			get { return this.DialogSettings.ImageMaximum; }
			set { this.DialogSettings.ImageMaximum = value; }
		}

		internal System.Drawing.Image ImageMinimum
		{
			get { return this.DialogSettings.ImageMinimum; }
			set { this.DialogSettings.ImageMinimum = value; }
		}

		internal System.Drawing.Image ImageNone
		{
			get { return this.DialogSettings.ImageNone; }
			set { this.DialogSettings.ImageNone = value; }
		}

		internal System.Drawing.Image ImageSum
		{
			get { return this.DialogSettings.ImageSum; }
			set { this.DialogSettings.ImageSum = value; }
		}

		internal virtual System.Windows.Forms.IButtonControl OKButton
		{
			get { return this.okButton; }
		}
		
		/// <summary>
		/// The assign hook runs only on an actual change; for example, setting the same name twice
		/// calls AssignStyleLibraryName once.
		/// </summary>
		internal string StyleLibraryName
		{
			get
			{ 
				return this.styleLibraryName; 
			}
			set 
			{ 
				if ( value != this.styleLibraryName )
				{
					this.styleLibraryName = value; 
					this.AssignStyleLibraryName ( this.styleLibraryName );
				}
			}
		}
		
		internal string StyleSetName
		{
			get
			{ 
				return this.styleSetName; 
			}
			set 
			{ 
				if ( value != this.styleSetName )
				{
					this.styleSetName = value; 
					this.AssignStyleSetName ( this.styleSetName );
				}
			}
		}
		
		internal bool UseAppStyling
		{
			get 
			{ 
				return this.useAppStyling; 
			}
			set 
			{ 
				if ( value != this.useAppStyling )
				{
					this.useAppStyling = value; 
					this.AssignUseAppStyling ( this.useAppStyling );
				}
			} 
		}

		/// <summary>
		/// Built once from Column.Layout on first access. Changing Column afterwards does not
		/// rebuild it.
		/// </summary>
		SummaryDialogSettings DialogSettings
		{
			get
			{
				if ( this.dialogSettings == null )
					this.dialogSettings = new SummaryDialogSettings( this.Column.Layout );

				return this.dialogSettings;
			}
		}

		/// <summary>
		/// Fills localized captions, then accessible names and descriptions. The checkbox and radio
		/// for the same summary share resource keys, so both modes read alike.
		/// </summary>
		protected virtual void InitializeDialogStrings()
		{
			this.averageCheckBox.Text = Infragistics.Shared.SR.GetString(
				"SummaryDialogAverage");

			this.countCheckBox.Text = Infragistics.Shared.SR.GetString(
				"SummaryDialogCount");

			this.maximumCheckBox.Text = Infragistics.Shared.SR.GetString(
				"SummaryDialogMaximum");

			this.minimumCheckBox.Text = Infragistics.Shared.SR.GetString(
				"SummaryDialogMinimum");

			this.okButton.Text = Infragistics.Shared.SR.GetString(
				"SummaryDialog_Button_OK");

			this.sumCheckBox.Text = Infragistics.Shared.SR.GetString(
				"SummaryDialogSum");

			this.cancelButton.Text = Infragistics.Shared.SR.GetString(
				"SummaryDialog_Button_Cancel");

			this.Text = Infragistics.Shared.SR.GetString("LDR_SelectSummaries");

			this.averageRadio.Text = Infragistics.Shared.SR.GetString("SummaryDialogAverage");
			this.countRadio.Text = Infragistics.Shared.SR.GetString("SummaryDialogCount");
			this.maximumRadio.Text = Infragistics.Shared.SR.GetString("SummaryDialogMaximum");
			this.minimumRadio.Text = Infragistics.Shared.SR.GetString("SummaryDialogMinimum");
			this.sumRadio.Text = Infragistics.Shared.SR.GetString("SummaryDialogSum");
			this.noneRadio.Text = Infragistics.Shared.SR.GetString("SummaryDialogNone");
			


			// Copies Text as the accessible name, so it must come after the caption assignments
			// above; the same holds for each control below.
			this.AccessibleName = this.Text;
			this.AccessibleDescription = Infragistics.Shared.SR.GetString("LDR_SelectSummaries_AccessibleDescription");
			this.averageCheckBox.AccessibleName = this.averageCheckBox.Text;

			this.averageCheckBox.AccessibleDescription = Infragistics.Shared.SR.GetString(
				"SummaryDialogAverage_AccessibleDescription");

			this.averageRadio.AccessibleName = this.averageRadio.Text;

			this.averageRadio.AccessibleDescription = Infragistics.Shared.SR.GetString(
				"SummaryDialogAverage_AccessibleDescription");

			this.countCheckBox.AccessibleName = this.countCheckBox.Text;

			this.countCheckBox.AccessibleDescription = Infragistics.Shared.SR.GetString(
				"SummaryDialogCount_AccessibleDescription");

			this.countRadio.AccessibleName = this.countRadio.Text;

			this.countRadio.AccessibleDescription = Infragistics.Shared.SR.GetString(
				"SummaryDialogCount_AccessibleDescription");

			this.maximumCheckBox.AccessibleName = this.maximumCheckBox.Text;

			this.maximumCheckBox.AccessibleDescription = Infragistics.Shared.SR.GetString(
				"SummaryDialogMaximum_AccessibleDescription");

			this.maximumRadio.AccessibleName = this.maximumRadio.Text;

			this.maximumRadio.AccessibleDescription = Infragistics.Shared.SR.GetString(
				"SummaryDialogMaximum_AccessibleDescription");

			this.minimumCheckBox.AccessibleName = this.minimumCheckBox.Text;

			this.minimumCheckBox.AccessibleDescription = Infragistics.Shared.SR.GetString(
				"SummaryDialogMinimum_AccessibleDescription");

			this.minimumRadio.AccessibleName = this.minimumRadio.Text;

			this.minimumRadio.AccessibleDescription = Infragistics.Shared.SR.GetString(
				"SummaryDialogMinimum_AccessibleDescription");

			this.sumCheckBox.AccessibleName = this.sumCheckBox.Text;

			this.sumCheckBox.AccessibleDescription = Infragistics.Shared.SR.GetString(
				"SummaryDialogSum_AccessibleDescription");

			this.sumRadio.AccessibleName = this.sumRadio.Text;

			this.sumRadio.AccessibleDescription = Infragistics.Shared.SR.GetString(
				"SummaryDialogSum_AccessibleDescription");

			this.noneRadio.AccessibleName = this.noneRadio.Text;

			this.noneRadio.AccessibleDescription = Infragistics.Shared.SR.GetString(
				"SummaryDialogNone_AccessibleDescription");

			this.okButton.AccessibleName = this.okButton.Text;
			this.cancelButton.AccessibleName = this.cancelButton.Text;
		}


		/// <summary>
		/// Hook called by the StyleLibraryName setter. An override should call this base so the
		/// inbox styler still receives the name.
		/// </summary>
		protected virtual void AssignStyleLibraryName ( string libraryName )
		{
			this.inboxControlStyler1.DefaultStyleLibraryName = libraryName;
		}

		protected virtual void AssignStyleSetName ( string styleSetName )
		{
			this.inboxControlStyler1.DefaultStyleSetName = styleSetName; 
		}

		/// <summary>
		/// True maps to control settings defaulting to enabled, false to control settings
		/// defaulting to disabled.
		/// </summary>
		protected virtual void AssignUseAppStyling ( bool useAppStyling )
		{
			if ( useAppStyling )
				this.inboxControlStyler1.ApplyAppStyling = Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.UseControlSettingAndDefaultToEnabled;
			else
				this.inboxControlStyler1.ApplyAppStyling = Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.UseControlSettingAndDefaultToDisabled;
		}


		/// <summary>
		/// Looks up this column's existing summary of the given type. It adds one when the box is
		/// checked and none exists, and removes it when unchecked and one exists. It returns true
		/// only when the collection changed: checked with an existing summary, or unchecked with
		/// none, returns false.
		/// </summary>
		private bool SyncSummaryWithCheckBox ( bool checkBoxChecked, SummaryType summaryType )
		{
			SummarySettingsCollection summaries = this.Column.Band.Summaries;
			SummarySettings summary = summaries.FindSummary ( this.Column, summaryType, true );

			if ( checkBoxChecked )
			{
				if ( summary == null )
				{
					// Passes this column both as the summary's source and as its position column
					// under UseSummaryPositionColumn.
					summaries.Add ( summaryType, null, this.Column,
						SummaryPosition.UseSummaryPositionColumn,
						this.Column );

					return true;
				}
			}
			else if ( summary != null )
			{
				summaries.Remove ( summary );
				return true;
			}

			return false;
		}


		/// <summary>
		/// Reads the radios or the checkboxes, matching the mode the control displays. |= is used
		/// instead of || so all five types are synced even after one has changed. noneRadio is
		/// never read: when it is checked, all five radios are unchecked, so every existing summary
		/// for the column is removed. For example, with an existing average and Sum chosen, average
		/// is removed (true), sum is added (true), and the result is true.
		/// </summary>
		internal bool SynchronizeSummaries ()
		{
			bool retVal = false;

			if ( this.Column.SingleSummariesOnly )
			{
				retVal |= this.SyncSummaryWithCheckBox ( this.averageRadio.Checked, SummaryType.Average );
				retVal |= this.SyncSummaryWithCheckBox ( this.sumRadio.Checked, SummaryType.Sum );
				retVal |= this.SyncSummaryWithCheckBox ( this.minimumRadio.Checked, SummaryType.Minimum );
				retVal |= this.SyncSummaryWithCheckBox ( this.maximumRadio.Checked, SummaryType.Maximum );
				retVal |= this.SyncSummaryWithCheckBox ( this.countRadio.Checked, SummaryType.Count );
			}
			else
			{
				retVal |= this.SyncSummaryWithCheckBox ( this.averageCheckBox.Checked, SummaryType.Average );
				retVal |= this.SyncSummaryWithCheckBox ( this.sumCheckBox.Checked, SummaryType.Sum );
				retVal |= this.SyncSummaryWithCheckBox ( this.minimumCheckBox.Checked, SummaryType.Minimum );
				retVal |= this.SyncSummaryWithCheckBox ( this.maximumCheckBox.Checked, SummaryType.Maximum );
				retVal |= this.SyncSummaryWithCheckBox ( this.countCheckBox.Checked, SummaryType.Count );
			}

			return retVal;
		}

		/// <summary>
		/// Runs on every visibility change but acts only when the control becomes visible outside
		/// design mode. It refreshes images, picks the panel, reloads checked state from the band
		/// and enables choices by data type.
		/// </summary>
		private void SummaryControl_VisibleChanged(object sender, EventArgs e)
		{
			if ( this.DesignMode == false
				&& this.Visible )
			{
				// Chained assignment gives the checkbox and radio for each summary the same image.
				this.averageCheckBox.Image = this.averageRadio.Image = this.ImageAverage;
				this.countCheckBox.Image = this.countRadio.Image = this.ImageCount;
				this.maximumCheckBox.Image = this.maximumRadio.Image = this.ImageMaximum;
				this.minimumCheckBox.Image = this.minimumRadio.Image = this.ImageMinimum;
				this.noneRadio.Image = this.ImageNone;
				this.sumCheckBox.Image = this.sumRadio.Image = this.ImageSum;
				
				// Only the panel for the current mode is shown; the hidden panel's controls keep
				// whatever state they had.
				bool isRadioStyle = this.Column.SingleSummariesOnly;

				this.panelCheckboxes.Visible = ! isRadioStyle;
				this.panelRadios.Visible = isRadioStyle;

				// With no DataType the block below is skipped, so checked and enabled states stay
				// as last set.
				Type columnType = this.Column == null
					? null 
					: this.Column.DataType;

				if ( this.Column != null && null != columnType )
				{
					// Every summary control is disabled first and then re-enabled only where the
					// data type allows. noneRadio is never disabled, so "none" can always be
					// chosen.
					this.averageCheckBox.Enabled = false;
					this.countCheckBox.Enabled = false;
					this.minimumCheckBox.Enabled = false;
					this.maximumCheckBox.Enabled = false;
					this.sumCheckBox.Enabled = false;

					this.averageRadio.Enabled = false;
					this.countRadio.Enabled = false;
					this.minimumRadio.Enabled = false;
					this.maximumRadio.Enabled = false;
					this.sumRadio.Enabled = false;

					SummarySettingsCollection summaries = this.Column.Band.Summaries;

					if ( summaries != null )
					{
						if ( isRadioStyle )
						{
							// With AutoCheck on, checking one radio unchecks its siblings in
							// panelRadios. If the band holds several summaries for this column,
							// the last found in the order average, count, minimum, maximum, sum
							// stays checked.
							this.averageRadio.Checked = summaries.FindSummary ( 
								this.Column, SummaryType.Average, true ) != null;

							this.countRadio.Checked = summaries.FindSummary (
								this.Column, SummaryType.Count, true ) != null;

							this.minimumRadio.Checked = summaries.FindSummary (
								this.Column, SummaryType.Minimum, true ) != null;

							this.maximumRadio.Checked = summaries.FindSummary (
								this.Column, SummaryType.Maximum, true ) != null;

							this.sumRadio.Checked = summaries.FindSummary (
								this.Column, SummaryType.Sum, true ) != null;

							// "None" is checked only when no summary of the five types exists for
							// the column.
							this.noneRadio.Checked = ! this.averageRadio.Checked 
								&& ! this.countRadio.Checked 
								&& ! this.maximumRadio.Checked 
								&& ! this.minimumRadio.Checked 
								&& ! this.sumRadio.Checked;
						}
						else
						{
							this.averageCheckBox.Checked = summaries.FindSummary ( 
								this.Column, SummaryType.Average, true ) != null;

							this.countCheckBox.Checked = summaries.FindSummary ( 
								this.Column, SummaryType.Count, true ) != null;

							this.minimumCheckBox.Checked = summaries.FindSummary ( 
								this.Column, SummaryType.Minimum, true ) != null;

							this.maximumCheckBox.Checked = summaries.FindSummary ( 
								this.Column, SummaryType.Maximum, true ) != null;

							this.sumCheckBox.Checked = summaries.FindSummary ( 
								this.Column, SummaryType.Sum, true ) != null;
						}
					}
					
					// Numeric columns enable all five choices. DateTime and other IComparable
					// types enable count, minimum and maximum. Any other type enables count only;
					// for example, a string column gets count, minimum and maximum. Disabling does
					// not clear Checked, and SynchronizeSummaries reads Checked regardless of
					// Enabled.
					if ( this.Column.IsColumnNumeric )
					{
						if ( isRadioStyle )
						{
							this.averageRadio.Enabled = true;
							this.countRadio.Enabled = true;
							this.minimumRadio.Enabled = true;
							this.maximumRadio.Enabled = true;
							this.sumRadio.Enabled = true;
						}
						else
						{
							this.averageCheckBox.Enabled = true;
							this.countCheckBox.Enabled = true;
							this.minimumCheckBox.Enabled = true;
							this.maximumCheckBox.Enabled = true;
							this.sumCheckBox.Enabled = true;
						}
					}
					else if ( typeof( System.DateTime ) == columnType )
					{
						if ( isRadioStyle )
						{
							this.countRadio.Enabled = true;
							this.minimumRadio.Enabled = true;
							this.maximumRadio.Enabled = true;
						}
						else
						{
							this.countCheckBox.Enabled = true;
							this.minimumCheckBox.Enabled = true;
							this.maximumCheckBox.Enabled = true;
						}
					}
					else if ( typeof( System.IComparable ).IsAssignableFrom ( columnType ) )
					{
						if ( isRadioStyle )
						{
							this.countRadio.Enabled = true;
							this.minimumRadio.Enabled = true;
							this.maximumRadio.Enabled = true;
						}
						else
						{
							this.countCheckBox.Enabled = true;
							this.minimumCheckBox.Enabled = true;
							this.maximumCheckBox.Enabled = true;
						}
					}
					else
					{
						if ( isRadioStyle )
							this.countRadio.Enabled = true;
						else
							this.countCheckBox.Enabled = true;
					}
				}
			}
		}

		
		/// <summary>
		/// The component container, which holds the styler, is disposed only when disposing is
		/// true. dialogSettings is disposed and cleared on every call, so a second call skips it.
		/// </summary>
		protected override void Dispose ( bool disposing )
		{
			if ( disposing && this.components != null ) 
				this.components.Dispose();

			if ( this.dialogSettings != null )
			{
				this.dialogSettings.Dispose();
				this.dialogSettings = null;
			}

			base.Dispose ( disposing );
		}


		/// <summary>
		/// Builds the child controls with layout suspended. ApplyResources supplies bounds and
		/// other resource-stored properties. Both panels sit inside backgroundPanel, and
		/// VisibleChanged decides which one shows.
		/// </summary>
		private void InitializeComponent ()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( SummaryControl ) );
			this.inboxControlStyler1 = new Infragistics.Win.AppStyling.Runtime.InboxControlStyler( this.components );
			this.backgroundPanel = new System.Windows.Forms.Panel();
			this.panelCheckboxes = new System.Windows.Forms.Panel();
			this.sumCheckBox = new System.Windows.Forms.CheckBox();
			this.averageCheckBox = new System.Windows.Forms.CheckBox();
			this.maximumCheckBox = new System.Windows.Forms.CheckBox();
			this.minimumCheckBox = new System.Windows.Forms.CheckBox();
			this.countCheckBox = new System.Windows.Forms.CheckBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.panelRadios = new System.Windows.Forms.Panel();
			this.noneRadio = new System.Windows.Forms.RadioButton();
			this.sumRadio = new System.Windows.Forms.RadioButton();
			this.minimumRadio = new System.Windows.Forms.RadioButton();
			this.maximumRadio = new System.Windows.Forms.RadioButton();
			this.countRadio = new System.Windows.Forms.RadioButton();
			this.averageRadio = new System.Windows.Forms.RadioButton();
			( (System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1) ).BeginInit();
			this.backgroundPanel.SuspendLayout();
			this.panelCheckboxes.SuspendLayout();
			this.panelRadios.SuspendLayout();
			this.SuspendLayout();
			// 
			// backgroundPanel
			// 
			resources.ApplyResources( this.backgroundPanel, "backgroundPanel" );
			this.backgroundPanel.Controls.Add( this.panelCheckboxes );
			this.backgroundPanel.Controls.Add( this.cancelButton );
			this.backgroundPanel.Controls.Add( this.okButton );
			this.backgroundPanel.Controls.Add( this.panelRadios );
			this.backgroundPanel.Name = "backgroundPanel";
			// The two inner panels get DefaultableBoolean.False; every other control here gets
			// Default.
			this.inboxControlStyler1.SetStyleSettings( this.backgroundPanel, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( DefaultableBoolean.Default ) );
			// 
			// panelCheckboxes
			// 
			resources.ApplyResources( this.panelCheckboxes, "panelCheckboxes" );
			// Transparent so the background panel's appearance shows through behind the
			// checkboxes.
			this.panelCheckboxes.BackColor = System.Drawing.Color.Transparent;
			this.panelCheckboxes.Controls.Add( this.sumCheckBox );
			this.panelCheckboxes.Controls.Add( this.averageCheckBox );
			this.panelCheckboxes.Controls.Add( this.maximumCheckBox );
			this.panelCheckboxes.Controls.Add( this.minimumCheckBox );
			this.panelCheckboxes.Controls.Add( this.countCheckBox );
			this.panelCheckboxes.Name = "panelCheckboxes";
			this.inboxControlStyler1.SetStyleSettings( this.panelCheckboxes, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( DefaultableBoolean.False ) );
			// 
			// sumCheckBox
			// 
			resources.ApplyResources( this.sumCheckBox, "sumCheckBox" );
			this.sumCheckBox.Name = "sumCheckBox";
			this.inboxControlStyler1.SetStyleSettings( this.sumCheckBox, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( DefaultableBoolean.Default ) );
			// 
			// averageCheckBox
			// 
			resources.ApplyResources( this.averageCheckBox, "averageCheckBox" );
			this.averageCheckBox.Name = "averageCheckBox";
			this.inboxControlStyler1.SetStyleSettings( this.averageCheckBox, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( DefaultableBoolean.Default ) );
			// 
			// maximumCheckBox
			// 
			resources.ApplyResources( this.maximumCheckBox, "maximumCheckBox" );
			this.maximumCheckBox.Name = "maximumCheckBox";
			this.inboxControlStyler1.SetStyleSettings( this.maximumCheckBox, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( DefaultableBoolean.Default ) );
			// 
			// minimumCheckBox
			// 
			resources.ApplyResources( this.minimumCheckBox, "minimumCheckBox" );
			this.minimumCheckBox.Name = "minimumCheckBox";
			this.inboxControlStyler1.SetStyleSettings( this.minimumCheckBox, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( DefaultableBoolean.Default ) );
			// 
			// countCheckBox
			// 
			resources.ApplyResources( this.countCheckBox, "countCheckBox" );
			this.countCheckBox.Name = "countCheckBox";
			this.inboxControlStyler1.SetStyleSettings( this.countCheckBox, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( DefaultableBoolean.Default ) );
			// 
			// cancelButton
			// 
			resources.ApplyResources( this.cancelButton, "cancelButton" );
			// On a modal form, clicking a button with a DialogResult sets the form's DialogResult,
			// which closes the form.
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.inboxControlStyler1.SetStyleSettings( this.cancelButton, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( DefaultableBoolean.Default ) );
			// 
			// okButton
			// 
			resources.ApplyResources( this.okButton, "okButton" );
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Name = "okButton";
			this.inboxControlStyler1.SetStyleSettings( this.okButton, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( DefaultableBoolean.Default ) );
			// 
			// panelRadios
			// 
			resources.ApplyResources( this.panelRadios, "panelRadios" );
			this.panelRadios.BackColor = System.Drawing.Color.Transparent;
			this.panelRadios.Controls.Add( this.noneRadio );
			this.panelRadios.Controls.Add( this.sumRadio );
			this.panelRadios.Controls.Add( this.minimumRadio );
			this.panelRadios.Controls.Add( this.maximumRadio );
			this.panelRadios.Controls.Add( this.countRadio );
			this.panelRadios.Controls.Add( this.averageRadio );
			this.panelRadios.Name = "panelRadios";
			this.inboxControlStyler1.SetStyleSettings( this.panelRadios, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( DefaultableBoolean.False ) );
			// 
			// noneRadio
			// 
			resources.ApplyResources( this.noneRadio, "noneRadio" );
			this.noneRadio.Name = "noneRadio";
			this.inboxControlStyler1.SetStyleSettings( this.noneRadio, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( DefaultableBoolean.Default ) );
			// 
			// sumRadio
			// 
			resources.ApplyResources( this.sumRadio, "sumRadio" );
			this.sumRadio.Name = "sumRadio";
			this.inboxControlStyler1.SetStyleSettings( this.sumRadio, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( DefaultableBoolean.Default ) );
			// 
			// minimumRadio
			// 
			resources.ApplyResources( this.minimumRadio, "minimumRadio" );
			this.minimumRadio.Name = "minimumRadio";
			this.inboxControlStyler1.SetStyleSettings( this.minimumRadio, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( DefaultableBoolean.Default ) );
			// 
			// maximumRadio
			// 
			resources.ApplyResources( this.maximumRadio, "maximumRadio" );
			this.maximumRadio.Name = "maximumRadio";
			this.inboxControlStyler1.SetStyleSettings( this.maximumRadio, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( DefaultableBoolean.Default ) );
			// 
			// countRadio
			// 
			resources.ApplyResources( this.countRadio, "countRadio" );
			this.countRadio.Name = "countRadio";
			this.inboxControlStyler1.SetStyleSettings( this.countRadio, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( DefaultableBoolean.Default ) );
			// 
			// averageRadio
			// 
			resources.ApplyResources( this.averageRadio, "averageRadio" );
			this.averageRadio.Name = "averageRadio";
			this.inboxControlStyler1.SetStyleSettings( this.averageRadio, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( DefaultableBoolean.Default ) );
			// 
			// SummaryControl
			// 
			resources.ApplyResources( this, "$this" );
			// Inherit takes the scaling mode from the parent container.
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add( this.backgroundPanel );
			this.Name = "SummaryControl";
			this.inboxControlStyler1.SetStyleSettings( this, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings( DefaultableBoolean.Default ) );
			( (System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1) ).EndInit();
			// ResumeLayout(false) resumes without forcing an immediate layout pass.
			this.backgroundPanel.ResumeLayout( false );
			this.panelCheckboxes.ResumeLayout( false );
			this.panelRadios.ResumeLayout( false );
			this.ResumeLayout( false );
		}
	}
}
