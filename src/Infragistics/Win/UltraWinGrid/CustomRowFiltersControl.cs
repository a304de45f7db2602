/*
 * Edits one grid column's ColumnFilter as a list of operator/operand rows shown in an inner grid,
 * with an All/Any combo for the logical operator. InitializeDialog stores the column and rows,
 * binds the inner grid to an ArrayList of FilterConditionRow, and calls PopulateGrid. PopulateGrid
 * turns the existing conditions into rows, folding a null, DBNull and empty-string trio into one
 * Blanks row. While the user edits, grid events call UpdateConditionLabelText to set the OK, Add
 * and Delete buttons and the combo, and the operand drop-down is rebuilt for the row's operator
 * before each edit. GetColumnFilters writes the rows back into the stored ColumnFilter and expands
 * Blanks into three conditions again, so InitializeDialog must have run first.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Touch;
using System.Windows.Forms.VisualStyles;

namespace Infragistics.Win.UltraWinGrid
{
	#region CustomRowFiltersControl

	internal class CustomRowFiltersControl : System.Windows.Forms.UserControl
	{
		#region Member Variables

		/// <summary>
		/// Every cell value of the filtered column, loaded once by PopulateOperandsValueList and
		/// offered when Shift is held; InitializeDialog resets it to null so a new column reloads
		/// it.
		/// </summary>
		private ValueListItem[] cachedAllCellValues;
		/// <summary>
		/// Only the filtered-in cell values, loaded in the same pass as cachedAllCellValues; this
		/// is the set offered when Shift is not held.
		/// </summary>
		private ValueListItem[] cachedFilteredInCellValues;
		/// <summary>
		/// Filter being edited; InitializeDialog stores it and GetColumnFilters rewrites its
		/// conditions and logical operator in place.
		/// </summary>
		private ColumnFilter columnFilter;
		private CustomRowFiltersDialogSettings dialogSettings;
		/// <summary>
		/// Starts true, is set false only by okButton_Click and back to true by cancelButton_Click,
		/// so any close without OK counts as cancelling.
		/// </summary>
		private bool cancellingDialog = true;
		/// <summary>
		/// Inner grid, created on first access of the Grid property and disposed and nulled in
		/// Dispose.
		/// </summary>
		private UltraGrid grid;
		/// <summary>
		/// Column being filtered; the other columns of its band become operands, and its layout
		/// supplies the operator list.
		/// </summary>
		private UltraGridColumn internalColumn;
		/// <summary>
		/// Built once by GetOperatorsValueList and reused for every later InitializeDialog call.
		/// </summary>
		private ValueList operatorsValueList;
		/// <summary>
		/// Single operand list shared by the Operand column; GetOperandsValueLists empties it on
		/// every call before it is refilled.
		/// </summary>
		private ValueList operandsValueList;
		/// <summary>
		/// Regex example operands, built once so the same instances can be recognised by reference
		/// when the list is refilled.
		/// </summary>
		private System.Collections.ArrayList regexExamples;
		/// <summary>
		/// Grid that hosts the dialog; DialogSettings and the touch-metrics check both read it, so
		/// it must be set before either runs.
		/// </summary>
		private UltraGridBase owningGrid;
		private bool useAppStyling = true;
		/// <summary>
		/// Rows handed to InitializeDialog; passed to the drop-down populate events and used as the
		/// source of cell values unless the band filters all rows in the band.
		/// </summary>
		private RowsCollection rows;
		private Image rowSelectorImage;
		private string styleLibraryName;
		private string styleSetName;
		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.Panel backgroundPanel;
		private Infragistics.Win.AppStyling.Runtime.InboxControlStyler inboxControlStyler1;


		#endregion // Member Variables
        #region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="CustomRowFiltersControl"/> class.
		/// </summary>
		/// <param name="owningGrid"></param>
		public CustomRowFiltersControl( UltraGridBase owningGrid )
		{
			// InitializeComponent has to run first because the string and combo setup below write
			// to the controls it creates.
			this.InitializeComponent();
			
			// Populate all strings
			this.InitializeDialogStrings( );

			// Initialize the combo
			this.InitializeCombo( );

			// owningGrid is stored before AdjustForTouchMode, which passes it to the touch
			// provider.
			this.owningGrid = owningGrid;
			this.AdjustForTouchMode();
		}

		/// <summary>
		/// Raises the <see cref="Control.VisibleChanged"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnVisibleChanged(System.EventArgs e)
		{
			base.OnVisibleChanged(e);

			// Images and layout are applied each time the control becomes visible, and never in
			// design mode or while hidden.
			if (this.DesignMode || !this.Visible)
				return;

			// Reading ImageAddButton creates DialogSettings on first use from owningGrid's layout.
			if (this.addConditionButton != null)
				this.addConditionButton.Image = this.ImageAddButton;

			if (this.deleteButton != null)
				this.deleteButton.Image = this.ImageDeleteButton;

			// Button widths depend on their text, which is only final after the strings are
			// loaded, so the layout is redone here.
			this.ArrangeControls();
		}

		/// <summary>
		/// Processes a dialog key. Tabbing inside the grid moves to the first operator cell
		/// or, with Shift, to the last operand cell and enters edit mode.
		/// </summary>
		/// <param name="keyData"></param>
		/// <returns></returns>
		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		protected override bool ProcessDialogKey( Keys keyData )
		{
			// The base handler moves focus first; the code below then looks at where focus ended
			// up and returns the base result unchanged.
			bool processed = base.ProcessDialogKey( keyData );

			if ( Keys.Tab == keyData || ( Keys.Tab | Keys.Shift ) == keyData )
			{
				// This acts only when focus is now inside a live inner grid that has at least one
				// row.
				if ( this.grid != null && this.grid.ContainsFocus && !this.grid.IsDisposed && this.grid.Rows.Count > 0 )
				{
					RowsCollection gridRows = this.grid.Rows;
					UltraGridCell cell;

					// Shift+Tab lands on the last row's Operand cell and Tab lands on the first
					// row's Operator cell, so tabbing into the grid starts editing at its near
					// end.
					if ( ( keyData & Keys.Shift ) == Keys.Shift )
						cell = gridRows[ gridRows.Count - 1 ].Cells[ "Operand" ];
					else
						cell = gridRows[ 0 ].Cells[ "Operator" ];

					this.grid.ActiveCell = cell;
					// EnterEditMode puts the newly activated cell into edit mode unless it is
					// already editing.
					this.EnterEditMode();
				}
			}

			return processed;
		}
		#endregion // Constructor

		#region Special Properties

		#region DialogSettings

		/// <summary>
		/// Created lazily from owningGrid.DisplayLayout, so owningGrid must be set before first
		/// access; Dispose disposes and clears it.
		/// </summary>
		private CustomRowFiltersDialogSettings DialogSettings
		{
			get
			{
				if ( this.dialogSettings == null )
					this.dialogSettings = new CustomRowFiltersDialogSettings(this.owningGrid.DisplayLayout);

				return this.dialogSettings;
			}
		}

		#endregion // DialogSettings

		#region CancelButton

		/// <summary>
		/// Overridable access to the buttons lets ArrangeControls and UpdateConditionLabelText work
		/// on whatever controls a subclass supplies.
		/// </summary>
		internal virtual Control	CancelButton
		{
			get
			{
				return this.cancelButton;
			}
		}

		#endregion // CancelButton

		#region CancellingDialog

		/// <summary>
		/// Set false only by okButton_Click; true at start and again after cancelButton_Click.
		/// </summary>
		internal bool CancellingDialog
		{
			get
			{
				return this.cancellingDialog;
			}

			set
			{
				this.cancellingDialog = value;
			}
		}

		#endregion // CancellingDialog

		#region Grid

		/// <summary>
		/// Gets the <see cref="UltraGrid"/>
		/// </summary>
		public UltraGrid Grid
		{
			get
			{
				// The grid is built on first access, docked to fill gridPanel, and shown as a
				// single vertical band holding one condition per row.
				if ( this.grid == null )
				{
					this.grid = new UltraGrid();
					this.gridPanel.Controls.Add(this.grid);
					this.grid.Dock = DockStyle.Fill;
					this.grid.DisplayLayout.ViewStyleBand = ViewStyleBand.Vertical;
					this.grid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
					this.grid.Visible = true;
					this.grid.TabIndex = 2;

					#region Added for StyleLibraryName and StyleSetName

					//apply the styling that the filter(s) are initialized using:
					if (this.inboxControlStyler1 != null)
					{
						// Styling is copied from the styler once, at creation; later changes
						// through StyleLibraryName and the related properties go to the styler.
						this.grid.StyleLibraryName = this.inboxControlStyler1.DefaultStyleLibraryName;
						this.grid.StyleSetName = this.inboxControlStyler1.DefaultStyleSetName;
						// The styler holds only the two ApplyAppStyling values written by
						// AssignUseAppStyling, so the grid uses app styling unless the styler is
						// set to default-disabled.
						this.grid.UseAppStyling = this.inboxControlStyler1.ApplyAppStyling != Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.UseControlSettingAndDefaultToDisabled;
					}

					#endregion Added for StyleLibraryName and StyleSetName

					// Row insert, row delete, row update, cell change and list select all lead to
					// UpdateConditionLabelText; select changes refresh the Delete button, and
					// BeforeEnterEditMode rebuilds the operand list.
					this.grid.AfterRowInsert += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.OnGrid_AfterRowInsert);
					this.grid.AfterRowsDeleted += new System.EventHandler(this.OnGrid_AfterRowsDeleted);
					this.grid.BeforeSelectChange += new BeforeSelectChangeEventHandler(this.OnGrid_BeforeSelectChange);
					this.grid.BeforeRowsDeleted += new BeforeRowsDeletedEventHandler(this.OnGrid_BeforeRowsDeleted);
                    this.grid.CellListSelect += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.OnGrid_CellListSelect);
                    this.grid.AfterRowUpdate += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.OnGrid_AfterRowUpdate);
                    this.grid.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.OnGrid_CellChange);
					this.grid.AfterSelectChange +=new AfterSelectChangeEventHandler(OnGrid_AfterSelectChange);					
					this.grid.BeforeEnterEditMode +=new System.ComponentModel.CancelEventHandler(OnGrid_BeforeEnterEditMode);
				}

				return this.grid;
			}
		}

		#endregion //Grid

		#region IconDialog

		/// <summary>
		/// The getter returns the resolved value from DialogSettings while the setter writes the
		/// plain setting; the same pattern holds for both button images.
		/// </summary>
		internal Icon	IconDialog
		{
			get
			{
				return this.DialogSettings.IconDialogResolved;
			}

			set
			{
				this.DialogSettings.IconDialog = value;
			}
		}

		#endregion // IconDialog

		#region ImageAddButton

		internal Image ImageAddButton
		{
			get
			{
				return this.DialogSettings.ImageAddButtonResolved;
			}

			set
			{
				this.DialogSettings.ImageAddButton = value;
			}
		}

		#endregion // ImageAddButton

		#region ImageDeleteButton

		internal Image ImageDeleteButton
		{
			get
			{
				return this.DialogSettings.ImageDeleteButtonResolved;
			}

			set
			{
				this.DialogSettings.ImageDeleteButton = value;
			}
		}

		#endregion // ImageDeleteButton

		#region OKButton

		internal virtual Control	OKButton
		{
			get
			{
				return this.okButton;
			}
		}

		#endregion // OKButton

		#region StyleLibraryName
		
		internal string StyleLibraryName
		{
			get
			{
				return this.styleLibraryName;
			}
			set
			{
				// Only a changed value is passed to the virtual Assign method, so setting the same
				// name twice does nothing.
				if ( value != this.styleLibraryName )
				{
					this.styleLibraryName = value;
					this.AssignStyleLibraryName( this.styleLibraryName );
				}
			}
		}

		#endregion //StyleLibraryName

		#region StyleSetName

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
					this.AssignStyleSetName( this.styleSetName );
				}
			}
		}

		#endregion //StyleSetName

		#region UseAppStyling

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
					// Both the field and the styler follow the new flag; an unchanged value is
					// ignored.
					this.AssignUseAppStyling( this.useAppStyling );
				}
			}
		}

		#endregion // UseAppStyling

		#region AddButton

		protected virtual Control	AddButton
		{
			get
			{
				return this.addConditionButton;
			}
		}

		#endregion // AddButton

		#region DeleteButton

		protected virtual Control	DeleteButton
		{
			get
			{
				return this.deleteButton;
			}
		}

		#endregion // DeleteButton

		#endregion // Special Properties
        #region Non-public methods

		internal virtual void ArrangeControls()
		{
			// Example: Add prefers 70 px and Delete prefers 80 px, so both become 84 px wide; with
			// Delete at x=12 its right edge is 96, so gridPanel starts at 108 and is Width-120
			// wide, leaving 12 px on each side.
			const int leftBorder = 12;

			int gap = 4;

            if (this.AddButton != null)
			{
				// A preferred size measured against an unbounded width gives the single-line width
				// of the button's text and image.
				Size addButtonPreferredSize = this.AddButton.GetPreferredSize( new Size( Int32.MaxValue, 0 ) );
				Size deleteButtonPreferredSize = this.DeleteButton.GetPreferredSize( new Size( Int32.MaxValue, 0 ) );

				int addDeleteWidth = Math.Max( addButtonPreferredSize.Width, deleteButtonPreferredSize.Width );

				this.AddButton.Width = addDeleteWidth + gap;
				this.DeleteButton.Width = addDeleteWidth + gap;

				// now offset the grid to accommodate the new button size
				this.gridPanel.SetBounds(
					this.DeleteButton.Bounds.Right + leftBorder,
					this.gridPanel.Bounds.Y,
					this.Width - ( this.DeleteButton.Bounds.Right + leftBorder * 2 ), 
					this.gridPanel.Bounds.Height );
			}

			if ( this.OKButton != null )
			{
				Size okButoonPrefferedSize = this.OKButton.GetPreferredSize( new Size( Int32.MaxValue, 0 ) );
				Size cancelButtonPreferredSize = this.CancelButton.GetPreferredSize( new Size( Int32.MaxValue, 0 ) );

				int okCancelWidth = Math.Max( okButoonPrefferedSize.Width, cancelButtonPreferredSize.Width );

				this.OKButton.Width = okCancelWidth + gap;
				this.CancelButton.Width = okCancelWidth + gap;

				// Cancel's right edge sits 12 px inside the control. OK's left edge is
				// okCancelWidth+12 left of Cancel and OK is okCancelWidth+4 wide, so the gap
				// between the two buttons is 8 px.
				this.CancelButton.SetBounds( this.Width - ( this.CancelButton.Width + leftBorder ), this.CancelButton.Bounds.Y, 
					okCancelWidth + gap, this.CancelButton.Height );				

				this.OKButton.SetBounds( this.CancelButton.Left - ( okCancelWidth + leftBorder ), this.OKButton.Bounds.Y, 
					okCancelWidth + gap, this.OKButton.Height ); 
			}
		}

		/// <summary>
		/// Clears the stored filter and rebuilds it row by row from the grid's list. A row whose
		/// operator is not a defined FilterComparisionOperator, such as a blank new row, adds
		/// nothing.
		/// </summary>
		internal void GetColumnFilters()
		{
			ArrayList rows = this.Grid.DataSource as ArrayList;

			this.columnFilter.ClearFilterConditions();

			if ( rows!=null && rows.Count > 0 )
			{
				for ( int i = 0; i < rows.Count; i++ )
				{
					FilterConditionRow row = (FilterConditionRow)rows[i];

					object comparisonOperatorObj = row.Operator;

					if ( comparisonOperatorObj is FilterComparisionOperator && Enum.IsDefined(typeof(FilterComparisionOperator), comparisonOperatorObj) )
					{
						FilterComparisionOperator comparisonOperator = (FilterComparisionOperator)comparisonOperatorObj;

						object operand = row.Operand;
				
						// Blanks becomes three conditions with the same operator (DBNull, empty
						// string and null); PopulateGrid folds exactly this trio back into one
						// row.
						if ( operand is BlanksClass )
						{
							// Blanks stands for DBNull, empty string and null
							this.columnFilter.FilterConditions.Add( comparisonOperator, System.DBNull.Value );
							this.columnFilter.FilterConditions.Add( comparisonOperator, "" );
							this.columnFilter.FilterConditions.Add( comparisonOperator, null );
						}
						else if ( operand is SpecialOperandClass )
						{
							SpecialOperandClass specialClass = (SpecialOperandClass)operand;

							// Regex and wildcard operands are both stored as their string form;
							// any other special operand type adds no condition.
							if ( specialClass.OperandType == SpecialOperandClass.SpecialOperandType.Regex )
							{
								this.columnFilter.FilterConditions.Add( comparisonOperator, specialClass.ToString() );
							}
							else if ( SpecialOperandClass.SpecialOperandType.Wildcard == specialClass.OperandType )
							{
								this.columnFilter.FilterConditions.Add( comparisonOperator, specialClass.ToString() );
							}
						}
						else if ( operand is ErrorsClass )
						{
							// Errors becomes a DataErrorFilterCondition whose flag is true for
							// Equals and false for any other operator.
							this.columnFilter.FilterConditions.Add( new DataErrorFilterCondition(
								comparisonOperator == FilterComparisionOperator.Equals ) );														
						}
						else
						{
							// The marker objects from the operand list are mapped back to raw
							// values; a column item becomes the column itself, so the condition
							// compares against that column's value.
							if ( operand is EmptyStringClass )
								operand = string.Empty;
							else if ( operand is DBNullClass )
								operand = DBNull.Value;
							else if ( operand is ColumnValueListDataValue )
								operand = ((ColumnValueListDataValue)operand).column;

							this.columnFilter.FilterConditions.Add( comparisonOperator, operand );
						}
					}
				}
			}

			// The combo's ValueMember holds FilterLogicalOperator values (see InitializeCombo), so
			// the unboxing cast matches them.
			this.columnFilter.LogicalOperator = (FilterLogicalOperator)this.logicalOperatorCombo.SelectedValue;
		}
		internal bool InitializeDialog( UltraGridColumn column, ColumnFilter columnFilter, RowsCollection rows )
		{
			
			// Clearing both caches forces the next operand list to reload cell values for the new
			// column and rows.
			this.cachedFilteredInCellValues = 
				this.cachedAllCellValues = null;

			UltraGridColumn cutoffColumn = column;

			// Returns false and changes nothing else when there is no column or the column no
			// longer belongs to its band.
			if ( cutoffColumn == null )
				return false;

			UltraGridBand cutoffBand = cutoffColumn.Band;
			
			if ( cutoffBand == null || !cutoffBand.Columns.Contains( cutoffColumn ) )
				return false;

			this.internalColumn = column;

			// Save the rows collection off for filtering
			this.rows = rows;

			// The single-line caption is used both in the title and as the text of every row's
			// filter column cell.
			string columnText = ColumnValueListDataValue.GetCaptionAsSingleLine( column ) ;

			this.Text = Shared.ResourceStrings.GetString( "RowFilterDialogTitlePrefix" ) + " " + columnText;
			
			// create a datasource for our grid with a single empty row
			ArrayList data = new ArrayList();
			// Binding a one-row list gives band 0 the Operator and Operand columns from
			// FilterConditionRow, which the setup below looks up by key.
			data.Add( new FilterConditionRow() );
			this.Grid.DataSource = data;			

			// PopulateGrid reads columnFilter.LogicalOperator at once, so a null filter cannot be
			// passed here.
			PopulateGrid( columnFilter );
			
			// OK stays disabled until UpdateConditionLabelText finds a row with an operator
			// chosen.
			this.OKButton.Enabled = false;

			this.Grid.Text = string.Empty;
			this.Grid.UpdateMode = UpdateMode.OnCellChangeOrLostFocus;

			UltraGridLayout layout = this.grid.DisplayLayout;
			layout.Override.AllowColSizing	= AllowColSizing.None;
			layout.Override.RowSpacingAfter	= 2;
			
			layout.MaxColScrollRegions		= 1;
			layout.MaxRowScrollRegions		= 1;

			layout.Bands[ 0 ].ColHeadersVisible = false;
			layout.ScrollBounds = ScrollBounds.ScrollToFill;
			
			// Unbound column that only shows the column caption beside each condition; it cannot
			// be edited, a click selects the row, and its width is fixed further down.
			UltraGridColumn filterColumn = layout.SortedBands[ 0 ].Columns.Add( "FilterColumn", columnText );
            filterColumn.Header.Caption = Shared.ResourceStrings.GetString( "RowFilterDialogFilterColumnCaptionText" );
			filterColumn.NullText = columnText;
			filterColumn.CellActivation = Activation.NoEdit;
			filterColumn.CellClickAction = CellClickAction.RowSelect;
			filterColumn.Header.VisiblePosition = 0;
			filterColumn.CellAppearance.TextHAlign = HAlign.Center;
			filterColumn.CellAppearance.TextVAlign = VAlign.Middle;
			filterColumn.CellAppearance.TextTrimming = TextTrimming.EllipsisCharacter;

			//setup the comparison operator column
			UltraGridColumn operators =  layout.SortedBands[ 0 ].Columns[ "Operator" ];
			operators.Header.Caption = Shared.ResourceStrings.GetString("RowFilterDialogOperatorColumnCaptionText");
	
			
			// The operator list is loaded from the layout once, limited to the column's
			// FilterOperatorDropDownItemsResolved.
			operators.ValueList = this.GetOperatorsValueList();
			operators.Style = ColumnStyle.DropDownList;
			operators.ButtonDisplayStyle = ButtonDisplayStyle.Always;

			//set extra stuff for appearance
			operators.CellAppearance.TextVAlign = VAlign.Middle;										
			operators.CellAppearance.TextTrimming = TextTrimming.EllipsisCharacter;

			// setup the operand column
			UltraGridColumn operand =  layout.SortedBands[ 0 ].Columns[ "Operand" ];
			operand.Header.Caption = Shared.ResourceStrings.GetString(  "RowFilterDialogOperandColumnCaptionText");
			// The operand list starts empty here and is filled by one of the two branches below or
			// later before an edit.
			operand.ValueList = this.GetOperandsValueLists();

			EmbeddableEditorBase operandEditor = (null != columnFilter && null != columnFilter.Column) ? columnFilter.Column.Editor : null;

			// When the column's editor has a DataFilter, only the cell-value flag is passed, so
			// Blanks, DBNull, empty text, column, regex and error items are left out.
			if (operandEditor != null && operandEditor.DataFilter != null)
			{
				// Don't show blanks, regex or errors if in a filter editor.
				this.PopulateOperandsValueList(false, false, false, false, false, true, false);
			}
			else if (   this.Grid.Rows.Count > 0 )
			{
				this.PopulateOperandsCellHelper( this.Grid.Rows[0].Cells[ operand ] );
			}

			DefaultEditorOwnerSettings settings = new DefaultEditorOwnerSettings();
			settings.DataType = typeof( object );

			// The editor's data type is object so the cell can hold marker objects, columns, regex
			// operands or typed text.
			operand.Editor = new EditorWithCombo( new DefaultEditorOwner( settings ) );
			operand.ButtonDisplayStyle = ButtonDisplayStyle.Always;
			// A null operand shows as the DBNull item text in parentheses.
			operand.NullText = string.Format("({0})", Shared.ResourceStrings.GetString("RowFilterDialogDBNullItem"));
			operand.CellAppearance.TextTrimming = TextTrimming.EllipsisCharacter;
			layout.AutoFitStyle	= AutoFitStyle.ResizeAllColumns;

			// we only have two columns, so we don't need autosizeing to grow the bands to the client width
			//
			filterColumn.PerformAutoResize();
			// The filter column is fixed at its auto-sized width plus 5 px, so ResizeAllColumns
			// gives all the remaining width to the operator and operand columns.
			filterColumn.MinWidth	= 
			filterColumn.MaxWidth	= filterColumn.PreferredSize.Width + 5;

			// Set UI properties, set here so that the designer does not save them in the
			// InizializeComponent() method.
			//
			layout.BorderStyle = UIElementBorderStyle.None;
			layout.Override.BorderStyleRow = UIElementBorderStyle.InsetSoft;
			layout.Override.BorderStyleCell = UIElementBorderStyle.InsetSoft;
			layout.Override.RowSizing = RowSizing.Fixed;
			layout.Override.CellAppearance.TextVAlign = VAlign.Middle;
			layout.TabNavigation = TabNavigation.NextControlOnLastCell;
			layout.Override.RowSelectors = DefaultableBoolean.False;

			// set a local reference to our column
			this.columnFilter = columnFilter;
			
			// columnFilter is stored only on success; GetColumnFilters and
			// PopulateOperandsCellHelper read it later.
			return true;
		}

		internal void PopulateGrid( ColumnFilter columnFilter )
		{
			ArrayList data = this.Grid.DataSource as ArrayList;
			// If the grid is not bound to an ArrayList, a new list is filled and bound at the end.
			if ( data == null )
				data = new ArrayList();

			data.Clear();
			this.logicalOperatorCombo.SelectedValue = columnFilter.LogicalOperator;
			
			// indices of the null, DBNull and empty string conditions which
			// together are shown as a single Blanks condition
			int[] specialOperands = { -1, -1, -1 };

			// The first pass records the last index of a null, a DBNull and an empty-string
			// condition, counting only NotEquals under And, or Equals under any other logical
			// operator.
			for( int conditionIndex = 0; conditionIndex < columnFilter.FilterConditions.Count; conditionIndex++ )
			{
				FilterCondition condition = columnFilter.FilterConditions[ conditionIndex ];

				if( columnFilter.LogicalOperator == FilterLogicalOperator.And )
				{
					if( FilterComparisionOperator.NotEquals == condition.ComparisionOperator )
					{
						if( condition.CompareValue == null )
							specialOperands[ 0 ] = conditionIndex;
						else if( condition.CompareValue is System.DBNull )
							specialOperands[ 1 ] = conditionIndex;
						else if( condition.CompareValue.ToString().Length <= 0 )
							specialOperands[ 2 ] = conditionIndex;
					}
				}
				else
				{
					if( FilterComparisionOperator.Equals == condition.ComparisionOperator )
					{
						if( condition.CompareValue == null )
							specialOperands[ 0 ] = conditionIndex;
						else if( condition.CompareValue is System.DBNull )
							specialOperands[ 1 ] = conditionIndex;
						else if( condition.CompareValue.ToString().Length <= 0 )
							specialOperands[ 2 ] = conditionIndex;
					}
				}
			}

			// Example: under Or, the conditions [= null, = DBNull, = "", = 5] give indices 0, 1
			// and 2, so one Blanks row with Equals is added, followed by one row for = 5. If any
			// of the three is missing, all three reset to -1 and each condition gets its own row.
			if( specialOperands[ 0 ] >= 0 && specialOperands[ 1 ] >= 0 && specialOperands[ 2 ] >= 0 )
			{
				FilterConditionRow row = new FilterConditionRow();

				if( columnFilter.LogicalOperator == FilterLogicalOperator.Or )
					row.Operator = FilterComparisionOperator.Equals;
				else
					row.Operator = FilterComparisionOperator.NotEquals;

				row.Operand = new BlanksClass();
				data.Add( row );
			}
			else
			{
				specialOperands[ 0 ] = specialOperands[ 1 ] = specialOperands[ 2 ] = -1;
			}

			// now loop through all of the conditions, and add them to rows
			for( int conditionIndex = 0; conditionIndex < columnFilter.FilterConditions.Count; conditionIndex++ )
			{
				// Array.IndexOf skips the conditions already folded into the Blanks row.
				if( Array.IndexOf( specialOperands, conditionIndex ) < 0 )
				{
					FilterCondition condition = columnFilter.FilterConditions[ conditionIndex ];

					FilterConditionRow row = new FilterConditionRow();
					row.Operator = condition.ComparisionOperator;

					object operand = condition.CompareValue;

					// A raw empty string and DBNull are wrapped in the marker objects the operand
					// list uses; null stays null and shows the operand column's NullText.
					if( operand is string && ((string)operand).Length == 0 )
						operand = new EmptyStringClass();
					else if( operand is System.DBNull )
						operand = new DBNullClass();
					else if( operand is SpecialFilterOperand )
					{
						// Do not support special operands since we could not make use 
						// of the end user having changed the comparison value.
						//
						data.Clear();
						// A SpecialFilterOperand empties the whole list and ends the loop, so the
						// dialog opens with one blank row.
						break;
					}

					row.Operand = operand;

					data.Add( row );
				}
			}

			// The grid always keeps at least one row to type into.
			if( data.Count <= 0 )
				data.Add( new FilterConditionRow() );				

			this.Grid.DataSource = data;			
			if( null != this.Grid.Rows )
			{
				// The display refresh makes the grid show the rebuilt list.
				this.Grid.Rows.Refresh( RefreshRow.RefreshDisplay, false );
			}
		}
		/// <summary>
		/// Recomputes the control state after every grid change: the OK text and enabled state, the
		/// Add and Delete buttons, and the logical operator forced by a Blanks row.
		/// </summary>
		internal void UpdateConditionLabelText()
		{
			bool enableDone = false;

			if ( this.internalColumn != null && this.Grid.Rows.Count > 0 )
			{
				// enable the OK button as soon as any condition has an operator
				for ( int i = 0; i < this.Grid.Rows.Count; i++ )
				{
					UltraGridRow oRow = this.Grid.Rows[ i ];

					object conditionObj = this.GetCellValue(oRow.Cells[ "Operator" ]);

					// An operator counts as chosen unless it is null, DBNull or an empty string.
					// GetCellValue reads the editor's pending value for the active cell, so a
					// choice not yet committed already enables OK.
					if ( conditionObj != null && !( conditionObj is System.DBNull ) && ( !( conditionObj is string ) || ((string)conditionObj).Length != 0 ) )
					{
						enableDone = true;
						break;
					}
				}
			}

			this.OKButton.Enabled = enableDone;

            // With no rows, OK shows the no-filters text and is enabled so the user can clear
            // every condition.
            if( this.Grid.Rows.Count <= 0 )
            {
                // If the grid is empty then we don't have to require that the user select a
                // condition because they don't have to have any filter conditions.
                this.OKButton.Text = Shared.ResourceStrings.GetString( "FilterDialogOkButtonNoFiltersText" );
                this.OKButton.Enabled = true;
            }
            else
                this.OKButton.Text = Shared.ResourceStrings.GetString( "FilterDialogOkButtonText" );

			if ( this.Grid.Rows.Count <= 1 )
			{
				this.AddButton.Enabled = true;

				// With exactly one row, Blanks paired with an operator other than Equals or
				// NotEquals is replaced by the DBNull marker. Otherwise the combo is set to Or for
				// Equals and And for NotEquals, matching the way GetColumnFilters expands Blanks.
				if( 1 == this.Grid.Rows.Count )
				{
					UltraGridColumn operandCol = this.Grid.DisplayLayout.SortedBands[0].Columns["Operand"];
					UltraGridColumn operatorCol = this.Grid.DisplayLayout.SortedBands[0].Columns["Operator"];

					object conditionObj = this.GetCellValue( this.Grid.Rows[0].Cells[operatorCol] );
					object valueObj = this.GetCellValue( this.Grid.Rows[0].Cells[operandCol] );

					if ( conditionObj is FilterComparisionOperator && Enum.IsDefined( typeof( FilterComparisionOperator ), conditionObj ) )
					{
						FilterComparisionOperator oper = (FilterComparisionOperator)conditionObj;

						if ( valueObj is BlanksClass )
						{
							if ( FilterComparisionOperator.Equals != oper && FilterComparisionOperator.NotEquals != oper )
							{
								// If the condition is not Equals or NotEquals and the In Blanks operand is selected, automatically
								// change the operand to DBNull. 
								Grid.Rows[0].Cells[operandCol].Value = new DBNullClass();
							}
							else
							{
								// else select the appropriate logical operator (AND / OR) depending on the condition
								this.AddButton.Enabled = true;

								if( oper == FilterComparisionOperator.Equals )
									this.logicalOperatorCombo.SelectedValue = FilterLogicalOperator.Or;
								else if( FilterComparisionOperator.NotEquals == oper )
									this.logicalOperatorCombo.SelectedValue = FilterLogicalOperator.And;
							}
						}
					}
				}
			}
			else
			{
				// With several rows, the first row holding Blanks sets the combo the same way and
				// the search stops there.
				this.AddButton.Enabled = true;
				// Check the logical operator as necessary 
				for ( int i = 0; i < this.Grid.Rows.Count; i++ )
				{
					if ( this.Grid.Rows[ i ].Cells["Operand"].Value is BlanksClass )
					{
						object conditionObj =
							(FilterComparisionOperator)this.Grid.Rows[i].Cells["Operator"].Value;
						
						if ( conditionObj is FilterComparisionOperator  )
						{
							if ( ( (FilterComparisionOperator)conditionObj ).Equals( FilterComparisionOperator.Equals ) )
								this.logicalOperatorCombo.SelectedValue = FilterLogicalOperator.Or;
							else if ( ( (FilterComparisionOperator)conditionObj ).Equals( FilterComparisionOperator.NotEquals ) )
								this.logicalOperatorCombo.SelectedValue = FilterLogicalOperator.And;
						}
						break;
					}
				}
			}

			// The Delete button depends only on the current selection, which is checked
			// separately.
			this.RefreshDeleteButtonEnabled( );
		}
		/// <summary>
		/// Overridable hooks that forward the style values to the styler; the three properties
		/// above call them only on change.
		/// </summary>
		protected virtual void AssignStyleLibraryName( string libraryName )
		{
			this.inboxControlStyler1.DefaultStyleLibraryName = libraryName;
		}
		protected virtual void AssignStyleSetName( string styleSetName )
		{
			this.inboxControlStyler1.DefaultStyleSetName = styleSetName;
		}
		protected virtual void AssignUseAppStyling( bool useAppStyling )
		{
			// true maps to default-enabled and false to default-disabled, the same pair the Grid
			// property tests.
			if ( useAppStyling )
				this.inboxControlStyler1.ApplyAppStyling = Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.UseControlSettingAndDefaultToEnabled;
			else
				this.inboxControlStyler1.ApplyAppStyling = Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.UseControlSettingAndDefaultToDisabled;
		}
		/// <summary>
		/// Compares with == on object, which is reference identity, and returns null for a null or
		/// empty list or when no item holds that exact instance.
		/// </summary>
		protected static ValueListItem FindValueListItem( ValueList valueList, object dataValue )
		{
			if (valueList != null && null != valueList.ValueListItems && valueList.ValueListItems.Count > 0 )
			{
				for ( int i = 0; i < valueList.ValueListItems.Count; i++ )
				{
					if ( dataValue == valueList.ValueListItems[i].DataValue )
						return valueList.ValueListItems[i]; 
				}
			}

			return null;
		}
		protected virtual void InitializeDialogStrings()
		{
			this.addConditionButton.Text	= Shared.ResourceStrings.GetString("FilterDialogConditionAddButtonText");
			this.cancelButton.Text			= Shared.ResourceStrings.GetString("FilterDialogCancelButtonText");
			this.okButton.Text				= Shared.ResourceStrings.GetString("FilterDialogOkButtonText"	);
			this.deleteButton.Text			= Shared.ResourceStrings.GetString("FilterDialogConditionDeleteButtonText");

			// split up the text since we need to place a different item in between
			//			
			string text = Shared.ResourceStrings.GetString("FilterDialogApplyLabelText");
			// The text is split at "{0}" so the combo sits between two labels; for example "A {0}
			// B" gives "A " and " B". Text without the placeholder fills only applyLabel1 and
			// leaves applyLabel2 unchanged.
			string[] items = text.Split( new string[] { "{0}" }, StringSplitOptions.None );
			int count = items.Length;
			if ( count > 0 )
				this.applyLabel1.Text = items[0];

			if ( count > 1 )
				this.applyLabel2.Text = items[1];

			// AccessibleName
			this.AccessibleName					= this.Text;
			// Accessible names copy the texts just loaded.
			this.addConditionButton.AccessibleName	= this.addConditionButton.Text;
			this.cancelButton.AccessibleName		= this.cancelButton.Text;
			this.okButton.AccessibleName			= this.okButton.Text;
			this.deleteButton.AccessibleName		= this.deleteButton.Text;
			this.deleteButton.AccessibleDescription = Shared.ResourceStrings.GetString("FilterDialogDeleteButton_AccessibleDescription");
			this.applyLabel1.AccessibleName		= this.applyLabel1.Text;
			this.applyLabel2.AccessibleName		= this.applyLabel2.Text;
		}
		protected virtual void RefreshDeleteButtonEnabled( )
		{
			// Delete is enabled when at least one selected row is still valid; the loop stops at
			// the first such row. Reading Grid creates the inner grid if it does not exist yet.
			bool enabled = false;

			if ( this.Grid != null )
			{
				for ( int i = 0; !enabled && i < this.Grid.Selected.Rows.Count; ++i )
				{
					enabled = this.Grid.Selected.Rows[ i ].IsStillValid;
				}
			}

			this.DeleteButton.Enabled = enabled;
		}

        #endregion // Non-public methods		
        #region Private methods

		/// <summary>
		/// Adds every other visible column of the same band as a ColumnValueListDataValue item;
		/// GetColumnFilters turns such an item back into the column.
		/// </summary>
		private void AddColumnOperands( ValueList valueList )
		{
			if ( this.internalColumn != null && this.internalColumn.Band != null &&
				this.internalColumn.Band.Columns != null )
			{
				for ( int j = 0; j < this.internalColumn.Band.Columns.Count; j++ )
				{
					UltraGridColumn col = this.internalColumn.Band.Columns[ j ];
					if ( ! ( object.ReferenceEquals( col, this.internalColumn ) ) &&
						! col.HiddenResolved && FindValueListItem( valueList, new ColumnValueListDataValue( col ) ) == null)
					{
						// BumpContentsVersion follows each add so the drop-down picks up the
						// change.
						valueList.ValueListItems.Add( new ColumnValueListDataValue( col ) );
						// We need to bump the contents version any time the value list is modified.
						// 
						valueList.BumpContentsVersion( );
					}
				}
			}
		}
		/// <summary>
		/// The seven example operands are built once and added to the list if that exact instance
		/// is missing; each item's text is the operand's ToString.
		/// </summary>
		private void AddRegexExamples( ValueList valueList )
		{
			if ( this.regexExamples == null )
			{
				this.regexExamples = new System.Collections.ArrayList( );
				
				// ^[A-Z]		- Fields that start with a capital letter
				// ^[a-z]		- Fields that start with a lowercase letter
				// ^[0-9]		- Fields that start with numbers
				// ^[A-Za-z]	- Fields that start with capital and lower case letters
				// ^[^A-Za-z]	- Fields that start with non-letters; not beow A, not above Z, not below a, not above z
				// ^[^0-9]+$	- Fields that don't start with numbers.
				// ^[A-Za-z0-9][A-Za-z0-9_]*$ - C-Language Identifiers

				string[] regexExamples = new string[] {
					"^[A-Z]", 
					"^[a-z]", 
					"^[0-9]",
					"^[A-Za-z]",
					"^[^A-Za-z]",
					"^[^0-9]+$",
					"^[A-Za-z0-9][A-Za-z0-9_]*$" };
				
				for ( int i = 0; i < regexExamples.Length; i++ )
					this.regexExamples.Add( new SpecialOperandClass( SpecialOperandClass.SpecialOperandType.Regex, regexExamples[i] ) );
			}

			for ( int i = 0; i < this.regexExamples.Count; i++ )
			{
				if ( FindValueListItem( valueList, this.regexExamples[ i ] ) == null )
				{
					// Reusing the cached instances is what lets FindValueListItem's reference
					// check find them again.
					valueList.ValueListItems.Add( this.regexExamples[ i ], this.regexExamples[ i ].ToString( ) );
					// We need to bump the contents version any time the value list is modified.
					// 
					valueList.BumpContentsVersion( );
				}
			}
		}
		private void DelayedEnterEditMode()
		{
			// A disposed control cannot post a call, so the method returns early in that case.
			if ( this.IsDisposed || this.grid == null || this.grid.IsDisposed )
				return;

			// Use MethodInvoker so we don't have to worry about the method signature.
			// 
			this.BeginInvoke( new MethodInvoker( this.EnterEditMode ) );
		}
		private void EnterEditMode( )
		{
			// grid.ActiveRow can be null. Ignore such a case.
			// 
			if ( this.grid != null && !this.grid.IsDisposed )
			{
                // The active cell might have been disassociated if the layout row 
                // collections were resorted in the meantime.
                //
                Grid.EnsureTempActiveRowAssigned();

                UltraGridCell cell = this.grid.ActiveCell;

				// Get the first cell. 
				// 
				if ( cell == null )
				{
					// activate the operator cell
					//
					UltraGridRow row = this.Grid.ActiveRow;
					if( null != row && row.Band.Columns.Exists( "Operator" ) )
					{
						row.Cells[ "Operator" ].Activate( );
						cell = this.grid.ActiveCell;
					}
				}

				// Edit mode is entered only on a cell that is not already editing.
				if ( null != cell && ! cell.IsInEditMode )
					this.grid.PerformAction( UltraGridAction.EnterEditMode );
			}
		}
		/// <summary>
		/// Returns the cell's value as a data value, looking at uncommitted edits as well.
		/// </summary>
		private object GetCellValue(UltraGridCell cell )
		{
			object val = cell.Value;
			
			// For the active cell with pending edits, the editor value is used instead; if reading
			// it throws, the committed value is kept.
			if ( cell == Grid.ActiveCell && cell.IsInEditMode && cell.DataChanged )
			{
				try
				{
					object newVal = cell.Column.Editor.Value;

					val = newVal;
				}
				catch (Exception)
				{
				}
			}

			// this indicates that we are using values for our key/value combination
			//
			if ( val is string )
			{
				if ( cell.Column.ValueList != null )
				{
					// first assume the string could be a data value
					int index = -1;
					// A string is first looked up with GetValue; if the index stays negative it is
					// looked up with GetText to find an item index, and that item's value is used.
					// If neither lookup finds an item, the string itself is returned.
					object newVal = cell.Column.ValueList.GetValue( (string)val, ref index );

					// if it wasn't convert it and see if we got a match
					if ( index < 0 )
					{
						// use the text to get the data value and convert it
						// to a row index
						cell.Column.ValueList.GetText( val, ref index );

						// if we got a valid result, use the iEditor's get value
						if ( index >= 0 )
							newVal = cell.Column.ValueList.GetValue( index );
					}

					if ( null != newVal )
						val = newVal;
				}
			}

			return val;
		}
		/// <summary>
		/// Always returns the same list after emptying it. The Operand column holds this instance,
		/// so refilling it changes that column's drop-down.
		/// </summary>
		private ValueList GetOperandsValueLists( )
		{
			if ( this.operandsValueList == null )
			{
				this.operandsValueList = new ValueList( );
				this.operandsValueList.DropDownResizeHandleStyle = DropDownResizeHandleStyle.None;
			}

			this.operandsValueList.ValueListItems.Clear();
			
			return this.operandsValueList;
		}
		private ValueList GetOperatorsValueList( )
		{
			// CacheValueLists

			if ( this.operatorsValueList == null )
			{
				this.operatorsValueList = new FilterOperatorValueList();
				// Needs internalColumn, which InitializeDialog sets first; because of the cache,
				// later calls keep the items loaded for the first column.
				this.internalColumn.Layout.LoadFilterOperatorValueList( this.operatorsValueList,this.internalColumn.FilterOperatorDropDownItemsResolved );
				this.operatorsValueList.DropDownResizeHandleStyle = DropDownResizeHandleStyle.None;
			}
			
			return this.operatorsValueList;
		}
		private void PopulateOperandsCellHelper( UltraGridCell operandsCell )
		{
			UltraGridCell cell = operandsCell;
			if( null != cell )
			{
				// Only Operand cells are handled; any other cell, such as an active Operator cell
				// from BeforeEnterEditMode, leaves the list as it is.
				if( ! "Operand".Equals( cell.Column.Key ) )
					return;
			}
			else // cell is null;
				return;

			object conditionObj = this.GetCellValue( cell.Row.Cells["Operator"] );

			ValueList operandsValueList = cell.Column.ValueList as ValueList;
			if( null == operandsValueList )
				return;

			bool hasBlanksItem = false;
			bool hasEmptyText = false;
			bool hasDBNull = false;
			bool hasColumns = false;
			bool hasRegExExamples = false;
			bool hasCellValues = false;
			bool hasErrors = false;

			// Which optional items appear comes from the filter column's resolved setting, or
			// Default when there is no filter or column.
			FilterOperandDropDownItems filterOperands = columnFilter != null && columnFilter.Column != null
					? columnFilter.Column.FilterOperandDropDownItemsResolved
					: FilterOperandDropDownItems.Default;

			if( conditionObj is FilterComparisionOperator && Enum.IsDefined( typeof( FilterComparisionOperator ), conditionObj ) )
			{
				FilterComparisionOperator condition = (FilterComparisionOperator)conditionObj;

				// Example: LessThan offers only other columns and cell values, Match and
				// DoesNotMatch only regex examples, and an unset operator turns every flag off, so
				// the list ends up with at most what the populate events add.
				switch( condition )
				{
					case FilterComparisionOperator.Equals:
						hasBlanksItem = true;
						hasEmptyText = true;
						hasDBNull = true;
						hasColumns = true;
						hasCellValues = true;
						hasErrors = ( filterOperands & FilterOperandDropDownItems.Errors ) == FilterOperandDropDownItems.Errors;
						break;
					case FilterComparisionOperator.NotEquals:
						hasBlanksItem = true;
						hasEmptyText = true;
						hasDBNull = true;
						hasColumns = true;
						hasCellValues = true;
						hasErrors = ( filterOperands & FilterOperandDropDownItems.Errors ) == FilterOperandDropDownItems.Errors;
						break;
					case FilterComparisionOperator.LessThan:
					case FilterComparisionOperator.LessThanOrEqualTo:
						hasColumns = true;
						hasCellValues = true;
						break;
					case FilterComparisionOperator.GreaterThan:
						hasBlanksItem = true;
						hasEmptyText = true;
						hasDBNull = true;
						hasColumns = true;
						hasCellValues = true;
						break;
					case FilterComparisionOperator.GreaterThanOrEqualTo:
						hasEmptyText = true;
						hasColumns = true;
						hasCellValues = true;
						break;
					case FilterComparisionOperator.Match:
					case FilterComparisionOperator.DoesNotMatch:
						hasRegExExamples = true;
						break;
				}
			}

			// Only populate the blanks item if appstyle dictates it.
			// 
			hasBlanksItem = hasBlanksItem && ( filterOperands & FilterOperandDropDownItems.Blanks ) == FilterOperandDropDownItems.Blanks;

			// only populate blanks if some other row is NOT in blanks
			if( hasBlanksItem )
			{
				for ( int i = 0; i < this.Grid.Rows.Count; i++ )
				{
					if ( cell.Row != this.Grid.Rows[ i ] && this.Grid.Rows[i].Cells["Operand"].Value is BlanksClass )
					{
						hasBlanksItem = false;
						break;
					}
				}
			}

			// Only populate the cell values if appstyle dictates it.
			// 
			hasCellValues = hasCellValues && ( filterOperands & FilterOperandDropDownItems.CellValues ) == FilterOperandDropDownItems.CellValues;

			PopulateOperandsValueList( hasBlanksItem, hasEmptyText, hasDBNull, hasColumns, hasRegExExamples, hasCellValues, hasErrors );
		}
		private void PopulateOperandsValueList( bool hasBlanksItem,
			bool hasEmptyTextItem,
			bool hasDBNullItem,
			bool hasColumns,
			bool hasRegExExamples,
			bool hasCellValues,
			bool hasErrors )
		{
			// Each fixed item is inserted at index 0, so the final order is Blanks, DBNull, empty
			// text, Errors, followed by the appended columns, regex examples and cell values.
			ValueList operandsValueList = this.GetOperandsValueLists();

			if( hasErrors )
				operandsValueList.ValueListItems.Insert( 0, ErrorsClass.Value, ErrorsClass.Value.ToString() );

			if( hasEmptyTextItem )
				operandsValueList.ValueListItems.Insert( 0, EmptyStringClass.Value, EmptyStringClass.Value.ToString() );
	
			if( hasDBNullItem )
				operandsValueList.ValueListItems.Insert( 0, DBNullClass.Value, DBNullClass.Value.ToString() );
	
			if( hasBlanksItem )
				operandsValueList.ValueListItems.Insert( 0, BlanksClass.Value, BlanksClass.Value.ToString() );

			if ( hasColumns )
				this.AddColumnOperands( operandsValueList );

			if ( hasRegExExamples )
				this.AddRegexExamples( operandsValueList );

			// The null-conditional chain lets the populate events fire only when column, band,
			// layout and grid are all present.
			UltraGridColumn currentColumn = this.internalColumn;
			UltraGridBand currentBand = currentColumn?.Band;
			UltraGridLayout currentLayout = currentBand?.Layout;
            UltraGridBase currentGrid = currentLayout?.Grid;

            if (currentGrid != null)
			{
				// Handlers of the Before event may set Handled to suppress cell values; a band
				// with RowFilterAction None presets Handled.
				BeforeRowFilterDropDownPopulateEventArgs e = new BeforeRowFilterDropDownPopulateEventArgs( currentColumn, this.rows, operandsValueList );
				
				// Don't populate the cell values when row filtering is disabled.
				// 
				if ( RowFilterAction.None == currentBand.RowFilterActionResolved )
					e.Handled = true;

				currentGrid.FireCommonEvent( CommonEventIds.BeforeRowFilterDropDownPopulate, e );
				if( e.Handled )
					hasCellValues = false;
			}

			if ( hasCellValues )
			{
				// Cache the result of the expensive LoadFilterValueListHelper call.
				// 
				if ( null != currentBand
					&& ( null == this.cachedAllCellValues || null == this.cachedFilteredInCellValues ) )
				{
					ValueList tempValueList = new ValueList( );

					try
					{
						currentBand.LoadFilterValueListHelper( 
							tempValueList,
							RowFilterMode.AllRowsInBand != currentBand.RowFilterModeResolved ? this.rows : null, 
							this.internalColumn, 
							true,
							FilterValueListOptions.CellValuesOnly,
							false );

						// Cache the all cell values value list in cachedAllCellValues.
						// 
						ValueListItemsCollection tempVLItems = tempValueList.ValueListItems;
						// The items are copied into arrays before the temporary list is cleared
						// and disposed.
						this.cachedAllCellValues = new ValueListItem[ tempVLItems.Count ];
						for ( int i = 0; i < tempVLItems.Count; i++ )
							this.cachedAllCellValues[i] = tempVLItems[ i ];

						tempValueList.ValueListItems.Clear( );


						// Now get the filtered in value list and cache it in cachedFilteredInCellValues.
						// 
						currentBand.LoadFilterValueListHelper( 
							tempValueList,
							RowFilterMode.AllRowsInBand != currentBand.RowFilterModeResolved ? this.rows : null, 
							this.internalColumn, 
							false,
							FilterValueListOptions.CellValuesOnly,
							false );

						tempVLItems = tempValueList.ValueListItems;
						this.cachedFilteredInCellValues = new ValueListItem[ tempVLItems.Count ];
						for ( int i = 0; i < tempVLItems.Count; i++ )
							this.cachedFilteredInCellValues[i] = tempVLItems[ i ];

						tempValueList.ValueListItems.Clear( );
					}
					finally
					{
						if ( null != tempValueList )
							tempValueList.Dispose( );
					}
				}	
			}

			if ( hasCellValues )
			{
				ValueListItemsCollection destValueListItems = operandsValueList.ValueListItems;

				// Use the cached values; holding Shift shows all cell values instead of
				// only the filtered in ones.
				// 
				object[] sourceItems = Keys.Shift == Control.ModifierKeys ? this.cachedAllCellValues : this.cachedFilteredInCellValues;

				if ( null != sourceItems )
				{
					for ( int i = 0; i < sourceItems.Length; i++ )
						destValueListItems.Add( sourceItems[i] );
				}
			}

			if( null != currentGrid )
			{
				// The After event lets handlers see and change the finished list.
				AfterRowFilterDropDownPopulateEventArgs e = new AfterRowFilterDropDownPopulateEventArgs( currentColumn, this.rows, operandsValueList );
				currentGrid.FireCommonEvent( CommonEventIds.AfterRowFilterDropDownPopulate, e );
			}
		}
		private void InitializeCombo()
		{
			// A two-row table maps the All text to And and the Any text to Or, so SelectedValue is
			// always a FilterLogicalOperator.
			System.Data.DataTable dt = new System.Data.DataTable();
			dt.Columns.Add( "DisplayText" );
			dt.Columns.Add( "Value", typeof( FilterLogicalOperator ) );

			dt.Rows.Add( new object[] { Shared.ResourceStrings.GetString( "FilterDialogAllComboItem" ), FilterLogicalOperator.And } );
			dt.Rows.Add( new object[] { Shared.ResourceStrings.GetString( "FilterDialogAnyComboItem" ), FilterLogicalOperator.Or } );
			
			this.logicalOperatorCombo.DisplayMember = "DisplayText";
			this.logicalOperatorCombo.ValueMember = "Value";
			this.logicalOperatorCombo.DataSource = dt;

			// Align the label text with the combo's text vertically
			//
			Padding padding  = this.applyLabel1.Padding;
			// Example with designer sizes: combo 21 px, label 13 px and no existing padding give
			// (21-13-0)/2+2 = 6 px above and below each label; integer division rounds down.
			int paddWidth =
				( this.logicalOperatorCombo.Height - this.applyLabel1.Height - padding.Vertical ) / 2 +
				2;

			Padding newPadding = new Padding( 0, paddWidth, 0, paddWidth );

			this.applyLabel1.Padding = newPadding;
			this.applyLabel2.Padding = newPadding;

		}
		private void AdjustForTouchMode()
		{
			// Does nothing unless touch metrics are on for owningGrid.
			bool areTouchedMetricsEnabled = TouchProviderManager.AreTouchMetricsEnabled(owningGrid);
			if (areTouchedMetricsEnabled)
			{
				this.logicalOperatorCombo.AreTouchMetricsEnabled = true;
				int prevGridPanelHeight = this.flowLayoutPanel1.Height;
				// The combo row grows to the item height plus 4. Top-anchored controls below it
				// move down by the growth, and those also anchored at the bottom shrink by the
				// same amount so their bottom edge stays put; for example a 9 px growth moves
				// gridPanel from 43 to 52 and shrinks it from 79 to 70.
				this.flowLayoutPanel1.Height = this.logicalOperatorCombo.ItemHeight + 4;
				int diff = this.flowLayoutPanel1.Height - prevGridPanelHeight;
				foreach (Control ctl in this.controlsPanel.Controls)
				{
					bool touchingFromAbove = (ctl.Anchor & AnchorStyles.Top) == AnchorStyles.Top;
					if (touchingFromAbove && ctl.Top > this.flowLayoutPanel1.Top)
					{
						ctl.Top = ctl.Top + diff;
						bool hasAnchorBottom = (ctl.Anchor & AnchorStyles.Bottom) == AnchorStyles.Bottom;
						if (hasAnchorBottom)
						{
							ctl.Height = ctl.Height - diff;
						}						
					}
				}
			}
		}
		#endregion // Private methods

        #region Events
        #region Non-ControlPanel Events

		protected void addConditionButton_Click(object sender, System.EventArgs e)
		{
			// Appends a blank row and moves to it; if the grid is not bound to an ArrayList, a new
			// one-row list is bound instead.
			ArrayList rows = this.Grid.DataSource as ArrayList;

			if ( rows != null )
			{
				// add a new blank one
				//
				rows.Add( new FilterConditionRow() );
				this.Grid.Rows.Refresh( RefreshRow.RefreshDisplay, false );

				// change to the last dummy row
				//
				this.Grid.PerformAction( UltraGridAction.LastRowInGrid );
			}
			else
			{
				rows = new ArrayList();
				rows.Add( new FilterConditionRow() );

				this.Grid.DataSource = rows;

				// change to the last dummy row
				//
				this.Grid.PerformAction( UltraGridAction.LastRowInGrid );
			}
		
			// Adding a row can change the OK, Add and Delete states, so they are recomputed.
			this.UpdateConditionLabelText();
		}

		/// <summary>
		/// Together with okButton_Click this sets CancellingDialog; closing is left to the buttons'
		/// DialogResult.
		/// </summary>
		protected void cancelButton_Click(object sender, System.EventArgs e)
		{
			// When a user cancels the dialog we will not do a fire command.
			//
			this.cancellingDialog = true;
		}

		private void CustomRowFiltersControl_Load(object sender, System.EventArgs e)
		{
			this.DelayedEnterEditMode( );
		}

		protected void deleteButton_Click(object sender, System.EventArgs e)
		{
			// Since multiple rows can be selected, we'll simply use the function to do it for us
			// without asking the prompt message.
			//
			this.Grid.DeleteSelectedRows( false );
			// Clearing the selection and then refreshing disables Delete; the deletion itself
			// raises AfterRowsDeleted, which recomputes the other buttons.
			this.Grid.ClearSelectedRows();

			this.RefreshDeleteButtonEnabled( );
		}

		protected void okButton_Click(object sender, System.EventArgs e)
		{
			// The DialogResult is set by the okbutton so be sure to update the var here.
			//
			this.cancellingDialog = false;
		}
		#endregion // Non-ControlPanel Events
		#region OnGrid_*
		private void OnGrid_AfterRowsDeleted( object sender, EventArgs e )
		{
			this.UpdateConditionLabelText();
		}
		private void OnGrid_AfterRowInsert( object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e )
		{
			this.UpdateConditionLabelText();
		}
		private void OnGrid_AfterRowUpdate( object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e )
		{
			this.UpdateConditionLabelText();
		}

		private void OnGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			RefreshDeleteButtonEnabled();
		}

		/// <summary>
		/// The operand list is rebuilt before each edit so it reflects the row's current operator
		/// and the Shift state at that moment.
		/// </summary>
		private void OnGrid_BeforeEnterEditMode(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( null == grid || grid.IsDisposed)
				return;

			// Populate the operands each time before entering the edit mode.
			PopulateOperandsCellHelper(grid.ActiveCell);
		}
		private void OnGrid_BeforeRowsDeleted( object sender, BeforeRowsDeletedEventArgs e )
		{
			// Prompts are turned off for every deletion, both from the Delete button and from
			// keyboard deletes in the grid.
			e.DisplayPromptMsg = false;
		}

		private void OnGrid_BeforeSelectChange( object sender, BeforeSelectChangeEventArgs e )
		{
			// Columns are not to be selected in this grid.
			//
			if( null != e && null != e.NewSelections.Columns && e.NewSelections.Columns.Count > 0 )
				e.Cancel = true;
		}
		private void OnGrid_CellChange( object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e )
		{
			// Enable the add button.
			//
			if( null != e.Cell && "Operand".Equals(e.Cell.Column.Key) && e.Cell.IsInEditMode )
			{
				// Add is forced on when non-empty text other than the Blanks item text is typed
				// into an Operand cell; the full recompute follows in every case.
				UltraGrid x = e.Cell.Layout.Grid as UltraGrid;
				
				if( null != x )
				{
					EmbeddableEditorBase editor = e.Cell.Column.Editor;

					if ( null != editor && editor.IsInEditMode )
					{
						string v = null;

						// Reading CurrentEditText can throw; v then stays null and the check is
						// skipped.
						try { v = editor.CurrentEditText; }
						catch( Exception ) { }
											
						if( null != v && v.Length > 0 && !BlanksClass.Value.ToString().Equals( v ) )
						{
							if( ! AddButton.Enabled )
								AddButton.Enabled = true;
						}
					}
				}
			}

			this.UpdateConditionLabelText();
		}

        private void OnGrid_CellListSelect(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            this.UpdateConditionLabelText();
        }

		private void radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			this.UpdateConditionLabelText();
		}
		#endregion //OnGrid_*
		#endregion // events
		#region Dispose

		/// <summary>
		/// The components container is disposed only when disposing is true; the grid, value lists,
		/// images and settings below are released in both cases.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if ( this.components != null )
					this.components.Dispose();
			}

			if ( this.grid != null )
			{
				// unhook outself from the grid's events
				this.grid.AfterRowInsert -= new Infragistics.Win.UltraWinGrid.RowEventHandler(this.OnGrid_AfterRowInsert);
				this.grid.AfterRowsDeleted -= new System.EventHandler(this.OnGrid_AfterRowsDeleted);
				this.grid.BeforeSelectChange -= new BeforeSelectChangeEventHandler(this.OnGrid_BeforeSelectChange);
				this.grid.BeforeRowsDeleted -= new BeforeRowsDeletedEventHandler(this.OnGrid_BeforeRowsDeleted);
                this.grid.CellListSelect -= new Infragistics.Win.UltraWinGrid.CellEventHandler(this.OnGrid_CellListSelect);
                this.grid.AfterRowUpdate -= new Infragistics.Win.UltraWinGrid.RowEventHandler(this.OnGrid_AfterRowUpdate);
                this.grid.CellChange -= new Infragistics.Win.UltraWinGrid.CellEventHandler(this.OnGrid_CellChange );

				// And dispose of the grid
				//
				this.grid.Dispose();
				// The grid is nulled after disposal so the Grid property would create a new one
				// rather than return a disposed one.
				this.grid = null;

				if( null != this.rowSelectorImage )
				{
					this.rowSelectorImage.Dispose();
					this.rowSelectorImage = null;
				}
			}

			if( null != this.operandsValueList )
				this.operandsValueList.Dispose();

			if( null != this.operatorsValueList )
				this.operatorsValueList.Dispose();

			// The button images come from DialogSettings, so they are detached before the settings
			// object is disposed below.
			if (this.addConditionButton != null)
				this.addConditionButton.Image = null;

			if (this.deleteButton != null)
				this.deleteButton.Image = null;

			this.internalColumn = null;

			// If a DialogSettings object has been created, dispose it so it can clear events.
			if (this.dialogSettings != null)
			{
				this.dialogSettings.Dispose();
				this.dialogSettings = null;
			}

            this.owningGrid = null;

			base.Dispose( disposing );
		}
		#endregion // Dispose

		#region InitializeComponent
		/// <summary>
		/// Designer layout at 96 DPI, scaled by AutoScaleMode.Dpi; ArrangeControls and
		/// AdjustForTouchMode later move and resize these controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.backgroundPanel = new System.Windows.Forms.Panel();
			this.controlsPanel = new System.Windows.Forms.Panel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.applyLabel1 = new System.Windows.Forms.Label();
			this.logicalOperatorCombo = new Infragistics.Win.UltraWinGrid.ComboBoxWithTouchMetrics();
			this.applyLabel2 = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.deleteButton = new System.Windows.Forms.Button();
			this.gridPanel = new System.Windows.Forms.Panel();
			this.addConditionButton = new System.Windows.Forms.Button();
			this.inboxControlStyler1 = new Infragistics.Win.AppStyling.Runtime.InboxControlStyler(this.components);
			this.backgroundPanel.SuspendLayout();
			this.controlsPanel.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
			this.SuspendLayout();
			// 
			// backgroundPanel
			// 
			this.backgroundPanel.Controls.Add(this.controlsPanel);
			this.backgroundPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.backgroundPanel.Location = new System.Drawing.Point(0, 0);
			this.backgroundPanel.Name = "backgroundPanel";
			this.backgroundPanel.Size = new System.Drawing.Size(575, 164);
			this.inboxControlStyler1.SetStyleSettings(this.backgroundPanel, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this.backgroundPanel.TabIndex = 10;
			// 
			// controlsPanel
			// 
			this.controlsPanel.BackColor = System.Drawing.Color.Transparent;
			this.controlsPanel.Controls.Add(this.flowLayoutPanel1);
			this.controlsPanel.Controls.Add(this.okButton);
			this.controlsPanel.Controls.Add(this.cancelButton);
			this.controlsPanel.Controls.Add(this.deleteButton);
			this.controlsPanel.Controls.Add(this.gridPanel);
			this.controlsPanel.Controls.Add(this.addConditionButton);
			this.controlsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.controlsPanel.Location = new System.Drawing.Point(0, 0);
			this.controlsPanel.Name = "controlsPanel";
			this.controlsPanel.Size = new System.Drawing.Size(575, 164);
			this.inboxControlStyler1.SetStyleSettings(this.controlsPanel, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
			this.controlsPanel.TabIndex = 0;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
			this.flowLayoutPanel1.Controls.Add(this.applyLabel1);
			this.flowLayoutPanel1.Controls.Add(this.logicalOperatorCombo);
			this.flowLayoutPanel1.Controls.Add(this.applyLabel2);
			this.flowLayoutPanel1.Location = new System.Drawing.Point(13, 12);
			this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(549, 25);
			this.inboxControlStyler1.SetStyleSettings(this.flowLayoutPanel1, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
			this.flowLayoutPanel1.TabIndex = 19;
			// 
			// applyLabel1
			// 
			this.applyLabel1.AutoSize = true;
			this.applyLabel1.Location = new System.Drawing.Point(3, 0);
			this.applyLabel1.Name = "applyLabel1";
			this.applyLabel1.Size = new System.Drawing.Size(0, 13);
			this.inboxControlStyler1.SetStyleSettings(this.applyLabel1, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this.applyLabel1.TabIndex = 3;
			// 
			// logicalOperatorCombo
			// 
			this.logicalOperatorCombo.AreTouchMetricsEnabled = false;
			this.logicalOperatorCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.logicalOperatorCombo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.logicalOperatorCombo.Location = new System.Drawing.Point(9, 3);
			this.logicalOperatorCombo.Name = "logicalOperatorCombo";
			this.logicalOperatorCombo.Size = new System.Drawing.Size(150, 21);
			this.inboxControlStyler1.SetStyleSettings(this.logicalOperatorCombo, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this.logicalOperatorCombo.TabIndex = 1;
			// 
			// applyLabel2
			// 
			this.applyLabel2.AutoSize = true;
			this.applyLabel2.Location = new System.Drawing.Point(165, 0);
			this.applyLabel2.Name = "applyLabel2";
			this.applyLabel2.Size = new System.Drawing.Size(0, 13);
			this.inboxControlStyler1.SetStyleSettings(this.applyLabel2, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this.applyLabel2.TabIndex = 5;
			// 
			// okButton
			// 
			this.okButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Enabled = false;
			this.okButton.Location = new System.Drawing.Point(388, 128);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(84, 23);
			this.inboxControlStyler1.SetStyleSettings(this.okButton, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this.okButton.TabIndex = 5;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(478, 128);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(84, 23);
			this.inboxControlStyler1.SetStyleSettings(this.cancelButton, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this.cancelButton.TabIndex = 6;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// deleteButton
			// 
			this.deleteButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.deleteButton.Location = new System.Drawing.Point(12, 72);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(75, 23);
			this.inboxControlStyler1.SetStyleSettings(this.deleteButton, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this.deleteButton.TabIndex = 4;
			this.deleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// gridPanel
			// 
			this.gridPanel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
			this.gridPanel.BackColor = System.Drawing.Color.Transparent;
			this.gridPanel.Location = new System.Drawing.Point(99, 43);
			this.gridPanel.Name = "gridPanel";
			this.gridPanel.Size = new System.Drawing.Size(463, 79);
			this.inboxControlStyler1.SetStyleSettings(this.gridPanel, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.False));
			this.gridPanel.TabIndex = 10;
			this.gridPanel.Tag = "";
			// 
			// addConditionButton
			// 
			this.addConditionButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.addConditionButton.Location = new System.Drawing.Point(12, 43);
			this.addConditionButton.Name = "addConditionButton";
			this.addConditionButton.Size = new System.Drawing.Size(75, 23);
			this.inboxControlStyler1.SetStyleSettings(this.addConditionButton, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this.addConditionButton.TabIndex = 3;
			this.addConditionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.addConditionButton.Click += new System.EventHandler(this.addConditionButton_Click);
			// 
			// CustomRowFiltersControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.backgroundPanel);
			this.Name = "CustomRowFiltersControl";
			this.Size = new System.Drawing.Size(575, 164);
			this.inboxControlStyler1.SetStyleSettings(this, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings(Infragistics.Win.DefaultableBoolean.Default));
			this.backgroundPanel.ResumeLayout(false);
			this.controlsPanel.ResumeLayout(false);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion // InitializeComponent

		#region Protected controls

		/// <summary>
		/// Gets the Ok button in the form.
		/// </summary>
		protected System.Windows.Forms.Button okButton;

		/// <summary>
		/// Gets the Cancel button in the form.
		/// </summary>
		protected System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Gets the Delete button in the form.
		/// </summary>
		protected System.Windows.Forms.Button deleteButton;

		/// <summary>
		/// Panel surrounding the <see cref="Grid"/>
		/// </summary>
		private System.Windows.Forms.Panel	gridPanel;

		/// <summary>
		/// Gets the Add button in the form.
		/// </summary>
		protected System.Windows.Forms.Button addConditionButton;
		/// <summary>
		/// This panel encloses all other controls. This is because of the background (gradient) image.
		/// </summary>
		protected System.Windows.Forms.Panel controlsPanel;

		#endregion // Protected controls

		#region Private Controls

		/// <summary>
		/// Holds the label, combo and label row; AdjustForTouchMode changes its height and shifts
		/// the controls below it.
		/// </summary>
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Label applyLabel1;
		/// <summary>
		/// Bound by InitializeCombo to And/Or values; PopulateGrid, UpdateConditionLabelText and
		/// GetColumnFilters read and write its SelectedValue.
		/// </summary>
		private ComboBoxWithTouchMetrics logicalOperatorCombo;
		private System.Windows.Forms.Label applyLabel2;

		#endregion // Private Controls
    }
	#endregion // CustomRowFiltersControl
}
