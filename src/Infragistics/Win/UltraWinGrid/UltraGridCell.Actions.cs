using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridCell
	{
		#region Fields

		private CellReference calcReference;
		private object embeddableEditorContext;
		private AccessibleObject accessibilityObject;
		private EmbeddableEditorBase hookedEditor;
		private bool editValueChanged;

		#endregion // Fields

		#region Resolved settings

		/// <summary>
		/// Whether the cell is hidden in its row: its own or its column's hiding, or the row's
		/// kind hiding it.
		/// </summary>
		internal bool InternalHidden
		{
			get { return this.Row.IsCellHidden( this.column ); }
		}

		/// <summary>
		/// The style the cell shows its value in: the column's, resolved for the cell's row.
		/// </summary>
		internal ColumnStyle StyleResolved
		{
			get { return this.column.GetStyleResolved( this.Row ); }
		}

		/// <summary>
		/// What a click on the cell does: the column's setting, else the band's.
		/// </summary>
		internal CellClickAction CellClickActionResolved
		{
			get
			{
				UltraGridLayout layout = this.Layout;
				if ( null == layout || ! ( layout.Grid is UltraGrid ) )
					return CellClickAction.RowSelect;

				CellClickAction action = this.column.CellClickAction;
				return CellClickAction.Default != action ? action : this.Band.CellClickActionResolved;
			}
		}

		/// <summary>
		/// The editor context of the cell, kept for the editor that draws or edits it.
		/// </summary>
		internal object EmbeddableEditorContext
		{
			get { return this.embeddableEditorContext; }
			set { this.embeddableEditorContext = value; }
		}

		#endregion // Resolved settings

		#region Calc reference

		/// <summary>
		/// The reference of the cell in the calc network, made when first asked for.
		/// </summary>
		internal CellReference CalcReference
		{
			get
			{
				if ( null == this.calcReference )
					this.calcReference = new CellReference( this );

				return this.calcReference;
			}
		}

		/// <summary>
		/// Whether the cell's calc reference has been made.
		/// </summary>
		internal bool HasCalcReference
		{
			get { return null != this.calcReference; }
		}

		/// <summary>
		/// Whether the column's formula gave an error for the cell.
		/// </summary>
		internal bool HasFormulaCalcError
		{
			get
			{
				if ( ! this.column.HasActiveFormula )
					return false;

				bool hasError;
				RefUtils.GetFormulaCalcValue( this.CalcReference, out hasError, null );
				return hasError;
			}
		}

		#endregion // Calc reference

		#region Accessibility

		/// <summary>
		/// The accessible object of the cell.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public AccessibleObject AccessibilityObject
		{
			get
			{
				if ( null == this.accessibilityObject )
				{
					UltraGridLayout layout = this.Layout;
					if ( null != layout && null != layout.Grid )
						this.accessibilityObject = layout.Grid.CreateAccessibilityInstance( this );
				}

				return this.accessibilityObject;
			}
		}

		#endregion // Accessibility

		#region Edit value

		/// <summary>
		/// Whether the value being edited was changed since the cell entered edit mode.
		/// </summary>
		internal bool EditValueChanged
		{
			get { return this.editValueChanged && this.IsInEditMode; }
		}

		/// <summary>
		/// Listens to the value changes of the cell's editor while the cell is edited.
		/// </summary>
		private void HookEditor( EmbeddableEditorBase editor )
		{
			this.UnhookEditor( );
			this.editValueChanged = false;

			if ( null == editor )
				return;

			this.hookedEditor = editor;
			editor.ValueChanged += new EventHandler( this.CellChangeHelper );
		}

		private void UnhookEditor( )
		{
			if ( null != this.hookedEditor )
			{
				this.hookedEditor.ValueChanged -= new EventHandler( this.CellChangeHelper );
				this.hookedEditor = null;
			}
		}

		#endregion // Edit value

		#region Edit actions

		/// <summary>
		/// Puts the cell in edit mode, or takes it out of edit mode writing the edited value.
		/// </summary>
		internal void ToggleEditMode( )
		{
			if ( this.IsInEditMode )
				this.ExitEditMode( );
			else
				this.EnterEditMode( );
		}

		/// <summary>
		/// Drops down the list of the cell's editor while the cell is edited.
		/// </summary>
		internal void ShowDropDown( )
		{
			EmbeddableEditorBase editor = this.EditorResolved;
			if ( this.IsInEditMode && null != editor )
				editor.DropDown( );
		}

		/// <summary>
		/// Closes the list of the cell's editor.
		/// </summary>
		internal void HideDropDown( )
		{
			EmbeddableEditorBase editor = this.EditorResolved;
			if ( this.IsInEditMode && null != editor && editor.IsDroppedDown )
				editor.CloseUp( );
		}

		/// <summary>
		/// Closes the list of the cell's editor when it is dropped down, else puts the cell in edit
		/// mode and drops it down.
		/// </summary>
		internal void ToggleDropDown( )
		{
			EmbeddableEditorBase editor = this.EditorResolved;
			if ( null == editor )
				return;

			if ( this.IsInEditMode && editor.IsDroppedDown )
			{
				this.HideDropDown( );
				return;
			}

			if ( this.IsInEditMode || ! this.EnterEditMode( false, true ) )
				this.ShowDropDown( );
		}

		/// <summary>
		/// Checks the cell's check box when it is not checked, else unchecks it: the value being
		/// edited while the cell is edited, else the cell's value.
		/// </summary>
		internal void ToggleCheckBox( )
		{
			EmbeddableEditorBase editor = this.EditorResolved;
			if ( ! ( editor is CheckEditor ) )
				return;

			bool inEditMode = this.IsInEditMode;
			object value = inEditMode ? editor.Value : this.Value;
			object newValue;

			if ( value is CheckState )
				newValue = CheckState.Checked == (CheckState)value ? CheckState.Unchecked : CheckState.Checked;
			else
				newValue = ! ( value is bool && (bool)value );

			if ( inEditMode )
				editor.Value = newValue;
			else
				this.Value = newValue;
		}

		/// <summary>
		/// Raises the grid's ClickCellButton event for a click on the cell's button.
		/// </summary>
		internal void OnButtonClick( )
		{
			UltraGrid grid = null != this.Layout ? this.Layout.Grid as UltraGrid : null;
			if ( null != grid )
				grid.FireEvent( GridEventIds.ClickCellButton, new CellEventArgs( this ) );
		}

		/// <summary>
		/// Takes the cell out of edit mode, dropping the value being edited.
		/// </summary>
		internal void CancelUpdate( )
		{
			if ( this.IsInEditMode )
				this.ExitEditMode( true, true );
		}

		/// <summary>
		/// Places the cell's edit control over the cell again after the cell moved (its regions
		/// scrolled); a cell scrolled out of view leaves edit mode.
		/// </summary>
		internal void RepositionTextBoxCtl( )
		{
			UltraGridLayout layout = this.Layout;
			if ( null == layout || ! this.IsInEditMode )
				return;

			UIElement cellElement = this.GetUIElement( layout.ActiveRowScrollRegion, layout.GetActiveColScrollRegion( false ), true );
			if ( null == cellElement )
			{
				this.ExitEditMode( false, true );
				return;
			}

			cellElement.VerifyChildElements( );
		}

		#endregion // Edit actions
	}
}
