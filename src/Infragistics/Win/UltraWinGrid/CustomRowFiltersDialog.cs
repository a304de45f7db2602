using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Win.Touch;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.UltraMessageBox;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid.Design;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Represents a dialog that can be used to configure custom filters(a.k.a., row filters) on a column.
    /// </summary>
    public class CustomRowFiltersDialog : AppStyledDialogBase
    {
		#region Private Vars

		/// <summary>
		/// Component container created by InitializeComponent and disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private CustomRowFiltersControl customRowFiltersControl;
        private System.Windows.Forms.IWin32Window ownerWindow = null;
        /// <summary>
        /// Static, so once the UltraButton type is found missing every later dialog in the process
        /// goes straight to the inbox control without probing again.
        /// </summary>
        private static bool UseInbox = false;

		#endregion //Private Vars
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ownerGrid">The grid that will own the dialog</param>
        public CustomRowFiltersDialog(UltraGridBase ownerGrid )
		{
            // Double-buffered user painting is skipped in the designer.
            if (!this.DesignMode)
            {
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.DoubleBuffer, true);

                // When the control is repainted it should be invalidated (User paint).
                this.SetStyle(ControlStyles.ResizeRedraw, true);
            }

			this.InitializeComponent();

            // The accessible name is taken from the text set by InitializeComponent;
            // InitializeDialog later sets a new title but not this name.
            this.AccessibleName = this.Text;
			// Create the UltraButton based version of the custom filters dialog control
			// when the Infragistics buttons are available.
			// 
			// ------------------------------------------------------------------------------
			if ( UseInbox )
			{
				this.customRowFiltersControl = new CustomRowFiltersControl( ownerGrid );
			}
			else
			{
				string tname = "Infragistics.Win.Misc.UltraButton, Infragistics4.Win.Misc.v19.1, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
				// The type is looked up without throwing: null means the Misc assembly cannot be
				// loaded, and the dialog falls back to plain WinForms buttons.
				Type t = Type.GetType( tname, false );
				if ( null != t )
					this.customRowFiltersControl = new CustomRowFiltersControlUltra( ownerGrid );
				else
				{
					UseInbox = true;
					this.customRowFiltersControl = new CustomRowFiltersControl( ownerGrid );
				}
			}
			// ------------------------------------------------------------------------------

			this.customRowFiltersControl.Dock = System.Windows.Forms.DockStyle.Fill;
			// The as casts yield null when a returned control is not an IButtonControl, leaving
			// Enter or Esc without a form button.
			this.AcceptButton = this.customRowFiltersControl.OKButton as IButtonControl;
			this.CancelButton = this.customRowFiltersControl.CancelButton as IButtonControl;

			// Touch Enabled Controls
			// 
			bool isTouchEnabled = TouchProviderManager.AreTouchMetricsEnabled(ownerGrid);
			if (isTouchEnabled)
				this.Height = this.Height + TouchUtilities.GetTouchElementSize(this, TouchElementSizes.Optimal).Height * 2;

			this.Controls.Add( this.customRowFiltersControl );

            // Created hidden; it is shown modally by InternalShowDialog.
            if (!this.DesignMode)
                this.Hide();
        }

        #endregion //Constructor
        #region Dispose

        /// <summary>
        /// reclaims memory allocated for this instance.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
			if( disposing )
			{
				// The icon is cleared before disposal because it comes from the settings object,
				// which keeps ownership of it.
				this.Icon = null;
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
        }

        #endregion //Dispose
        #region InitializeComponent

        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.SuspendLayout();

			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(572, 169);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(372, 205);
			this.Name = "CustomRowFiltersDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.CustomRowFiltersDialog_Closing);

			this.ResumeLayout(false);
        }
		#endregion //InitializeComponent

		#region Properties

		#region Grid

		/// <summary>
		/// Gets a reference to the hosted grid control.
		/// </summary>
		public UltraGrid Grid
		{
			get
			{
				return this.customRowFiltersControl.Grid;
			}
		}

		#endregion // Grid

        #endregion //Properties

		#region Methods

		#region InitializeDialog

		/// <summary>
		/// Returns false without touching the dialog when the column is null or no longer belongs
		/// to its band's column collection.
		/// </summary>
		internal bool InitializeDialog( UltraGridColumn column, ColumnFilter columnFilter, RowsCollection rows )
		{
			// Check inputs
			//
			if ( column == null )
				return false;

			if ( column.Band == null || !column.Band.Columns.Contains( column ) )
				return false;

			this.Text = ResourceStrings.GetString("FilterDialogTitle");

            UltraGridBase grid = column.Layout.Grid;
            if (grid != null)
            {
                // Finding the owner form is best effort; on any failure ownerWindow keeps its
                // earlier value and the dialog may open without that owner.
                try
                {
                    Control editorControl = grid.EditorContainerControl;
                    //If the editorcontaincontrol is a grid or apperance picker etc
                    UltraGridBase ownergrid = editorControl as UltraGridBase;
                    // When the editor container is itself a grid, its display control is used to
                    // find the form that hosts it.
                    if (ownergrid != null)
                        this.ownerWindow = ownergrid.ControlForGridDisplay.FindForm();
                    else
                        this.ownerWindow = editorControl.FindForm();
                }
                catch (Exception) {}
            }
            this.customRowFiltersControl.InitializeDialog(column, columnFilter, rows);

            // If IconDialog is null, form will use icon from the hosting app.
            this.Icon = this.customRowFiltersControl.IconDialog;
            return true;
        }

		#endregion // InitializeDialog

		#region InternalShowDialog

		/// <summary>
		/// Returns DialogResult.None when anything throws, so callers cannot tell a failure from a
		/// dialog that did not close with a result.
		/// </summary>
		internal System.Windows.Forms.DialogResult InternalShowDialog( )
		{
			try
			{
				// set initial text to be shown in the condition panel
				//
				this.customRowFiltersControl.UpdateConditionLabelText( );
				
				System.Windows.Forms.DialogResult result;

				if ( this.ownerWindow != null )
					result = ShowDialog( this.ownerWindow );
				else
					result = ShowDialog( );
				
				// only apply the filters if the user hit OK
				//
				if ( DialogResult.OK == result )
				{
                    //before applying the filters, deactivate the cell and commit the value if it is in edit mode
                    try
                    {
                        // A cell still in edit mode is committed first so its pending value is
                        // part of the conditions read by GetColumnFilters.
                        UltraGrid grid = this.Grid;
                        if (grid != null)
                        {
                            UltraGridCell activeCell = grid.ActiveCell;
                            if (activeCell != null && activeCell.IsInEditMode)
                                activeCell.ExitEditMode(false, false);
                        }
                    }
                    catch (Exception) {}
					
					// Filters are written back only on OK; Cancel or an error leaves the column
					// filter untouched.
					this.customRowFiltersControl.GetColumnFilters( );
				}
				return result;
			}
            catch (Exception) {}
            return DialogResult.None;
        }

		#endregion // InternalShowDialog

		#region ShowDialog
		/// <summary>
		/// Displays the custom row filters dialog
		/// </summary>
		/// <param name="columnFilter">The column filter instance.</param>
		/// <param name="rows">The rows collection from which row filter unique values are to be retrieved.</param>
		/// <returns>The DialogResult.</returns>
		public DialogResult ShowDialog( ColumnFilter columnFilter, RowsCollection rows )
		{
			// The InitializeDialog result is ignored, so an invalid column still shows the dialog.
			this.InitializeDialog( columnFilter.Column, columnFilter, rows );

			return this.InternalShowDialog( );

        }
        #endregion

		#region ValidateInput
		/// <summary>
		/// Returns false at the first bad pattern, after selecting its operand cell and showing an
		/// error box; the remaining rows are not checked.
		/// </summary>
		private bool ValidateInput( )
		{
			// Leaves edit mode first so an operand still being typed is in the data source before
			// it is checked.
			this.Grid.PerformAction(UltraGridAction.ExitEditMode, false, false);

            // Use DataSource directly as the list of filter condition rows.
            //
			ArrayList list = this.Grid.DataSource as ArrayList;

			// Validate that the column filter list contains valid regex patterns
			// unless regex is bad, don't put dialog
			for(int i=0; list != null && i < list.Count; i++)
			{
                FilterConditionRow condition = list[i] as FilterConditionRow;

                if (condition != null && condition.Operator is FilterComparisionOperator)
                {
                    FilterComparisionOperator op = (FilterComparisionOperator)condition.Operator;

                    if (FilterComparisionOperator.Match == op)
                    {
                        // The operand text used in the message becomes an empty string when there
                        // is no operand.
                        String operand = (condition.Operand != null) ? condition.Operand.ToString() : "";

                        // Building the regex is only a compile check; the object is not kept.
                        try
                        {
                            // We should pass in the ExplicitCapture because that is what we use when we actually
                            // perform the matches.
                            // 
                            // --------------------------------------------------------------------------------------
                            Regex r = new Regex(condition.Operand.ToString( ), RegexOptions.ExplicitCapture );
                            // --------------------------------------------------------------------------------------
                        }
                        catch (Exception exc)
                        {
                            this.Grid.ClearSelectedCells();
                            // The index of the data source list is used as the grid row index,
                            // which assumes rows show in list order.
                            this.Grid.Rows[i].Cells["Operand"].Selected = true;
                            UltraMessageBoxManager.Show(this, ResourceStrings.GetString("RowFilterRegexError", operand) + "\n" + exc.Message, ResourceStrings.GetString("RowFilterRegexErrorCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }

                    if (FilterComparisionOperator.Like == op)
                    {
                        String operand = (condition.Operand != null) ? condition.Operand.ToString() : "";

                        try
                        {
                            // The test string is arbitrary; the call only exists to make StrLike
                            // throw on a malformed wildcard pattern.
                            Utilities.StrLike("testString", condition.Operand.ToString(), true);
                        }
                        catch (Exception exc)
                        {
                            this.Grid.ClearSelectedCells();
                            this.Grid.Rows[i].Cells["Operand"].Selected = true;
                            UltraMessageBoxManager.Show(this, ResourceStrings.GetString("RowFilterPatternError", operand) + "\n" + exc.Message, ResourceStrings.GetString("RowFilterPatternCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                }
			}

			return true;
		}
		#endregion // ValidateInput

		#region Event Handlers

		#region CustomRowFiltersDialog_Closing

		private void CustomRowFiltersDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A close that is already cancelling skips validation; a failed check sets
			// CancellingDialog and keeps the dialog open.
			if ( !this.customRowFiltersControl.CancellingDialog && !this.ValidateInput() )
			{
				this.customRowFiltersControl.CancellingDialog = true;
				e.Cancel = true;
			}
		}

		#endregion // CustomRowFiltersDialog_Closing

		#region OnStyleLibraryNameChanged

		/// <summary>
		/// Called when StyleLibraryName has been changed.
		/// </summary>
		/// <param name="styleLibraryName"></param>
		protected override void OnStyleLibraryNameChanged( string styleLibraryName )
		{
			// Style changes on the dialog are passed on to the hosted control, which spreads them
			// to its own children.
			this.customRowFiltersControl.StyleLibraryName = styleLibraryName;
		}

		#endregion // OnStyleLibraryNameChanged

		#region OnStyleSetNameChanged

		/// <summary>
		/// Called when StyleSetName has been changed.
		/// </summary>
		/// <param name="styleSetName"></param>
		protected override void OnStyleSetNameChanged( string styleSetName )
		{
			this.customRowFiltersControl.StyleSetName = styleSetName;
		}

		#endregion // OnStyleSetNameChanged

		#region OnUseAppStylingChanged

		/// <summary>
		/// Called when UseAppStyling has been changed.
		/// </summary>
		/// <param name="useAppStyling"></param>
		protected override void OnUseAppStylingChanged( bool useAppStyling )
		{
			this.customRowFiltersControl.UseAppStyling = useAppStyling;
		}

		#endregion // OnUseAppStylingChanged
 
		#endregion // Event Handlers

		#endregion //Methods

		#region Forwarding Properteis

		#region ImageAddButton

		/// <summary>
		/// Image of the Add button displayed when the Custom Filters dialog is displayed. 
		/// This property lets you change the default image. You can set the image in the
		/// UltraGridLayout.Override.CustomRowFiltersDialogSettings object or the StyleSetting.
		/// </summary>
		public System.Drawing.Image ImageAddButton
		{
			get { return this.customRowFiltersControl.ImageAddButton; }
			set { this.customRowFiltersControl.ImageAddButton = value; }
		}

		#endregion // ImageAddButton

		#region ImageDeleteButton

		/// <summary>
		/// Image of the Delete button displayed when the Custom Filters dialog is displayed. 
		/// This property lets you change the default image. You can set the image in the
		/// UltraGridLayout.Override.CustomRowFiltersDialogSettings object or the StyleSetting.
		/// </summary>
		public System.Drawing.Image ImageDeleteButton
		{
			get { return this.customRowFiltersControl.ImageDeleteButton; }
			set { this.customRowFiltersControl.ImageDeleteButton = value; }
		}

		#endregion // ImageDeleteButton

        #region IsUsingInfragisticsControls
        
		/// <summary>
		/// Returns true if the using the infragistics buttons instead of the inbox buttons.
		/// </summary>
        public bool IsUsingInfragisticsControls
        {
            // Turns false for every dialog once any instance has fallen back to the inbox buttons.
            get { return !UseInbox; }
        } 
        #endregion
        
        #endregion // Forwarding Properties
    }
}
