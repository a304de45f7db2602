using System;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A cell of the grid: the value of a column in a row. The value of a bound column is read from and written to the
	/// row's list object; an unbound column's value is held by the cell.
	/// </summary>
	public partial class UltraGridCell : ActivateableGridItemBase, IKeyedSubObject
	{
		#region Private members

		private CellsCollection cells;
		private UltraGridColumn column;

		private object unboundValue;
		private bool hasUnboundData;
		private bool dataChanged;
		private bool selectedValue;
		private bool inCommitEditValue;
		private bool hidden;
		private Activation activation = Activation.AllowEdit;
		private string toolTipText;
		private IValueList valueList;

		private AppearanceHolder appearanceHolder;
		private AppearanceHolder selectedAppearanceHolder;
		private AppearanceHolder activeAppearanceHolder;
		private AppearanceHolder buttonAppearanceHolder;

		#endregion // Private members

		#region Constructor

		internal UltraGridCell( CellsCollection cells, UltraGridColumn column )
		{
			this.cells = cells;
			this.column = column;
		}

		#endregion // Constructor

		#region Row, Column, Band, Layout

		/// <summary>
		/// The row the cell belongs to.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraGridRow Row
		{
			get { return null != this.cells ? this.cells.Row : null; }
		}

		/// <summary>
		/// The column the cell belongs to.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraGridColumn Column
		{
			get { return this.column; }
		}

		/// <summary>
		/// The band of the cell's column.
		/// </summary>
		public override UltraGridBand Band
		{
			get { return null != this.column ? this.column.Band : null; }
		}

		internal UltraGridLayout Layout
		{
			get
			{
				UltraGridBand band = this.Band;
				return null != band ? band.Layout : null;
			}
		}

		internal override UltraGridRow GetRow( )
		{
			return this.Row;
		}

		internal override UltraGridColumn GetColumn( )
		{
			return this.column;
		}

		#endregion // Row, Column, Band, Layout

		#region Value, Text

		/// <summary>
		/// The value of the cell.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public virtual object Value
		{
			get
			{
				if ( this.column.IsBound )
					return this.Row.GetCellValue( this.column );

				return this.unboundValue;
			}
			set
			{
				this.SetValueInternal( value );
			}
		}

		/// <summary>
		/// The text the cell shows for its value.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string Text
		{
			get { return this.Row.GetCellText( this.column ); }
		}

		/// <summary>
		/// The value of the cell as its row holds it, not the one being edited.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public object OriginalValue
		{
			get { return this.Value; }
		}

		/// <summary>
		/// Sets the value of the cell; storeInUndo has no undo history to go to.
		/// </summary>
		public void SetValue( object value, bool storeInUndo )
		{
			this.SetValueInternal( value );
		}

		/// <summary>
		/// The start of the selected text while the cell is edited.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int SelStart
		{
			get { return this.IsInEditMode ? this.EditorResolved.SelectionStart : 0; }
			set { if ( this.IsInEditMode ) this.EditorResolved.SelectionStart = value; }
		}

		/// <summary>
		/// The length of the selected text while the cell is edited.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int SelLength
		{
			get { return this.IsInEditMode ? this.EditorResolved.SelectionLength : 0; }
			set { if ( this.IsInEditMode ) this.EditorResolved.SelectionLength = value; }
		}

		/// <summary>
		/// Whether the cell holds a value of an unbound column.
		/// </summary>
		internal bool HasUnboundData
		{
			get { return this.hasUnboundData; }
		}

		internal bool SetValueInternal( object value )
		{
			return this.SetValueInternal( value, false, false );
		}

		internal bool SetValueInternal( object value, bool suppressErrorMessagePrompt, bool throwExceptionOnError )
		{
			return this.SetValueInternal( value, suppressErrorMessagePrompt, throwExceptionOnError, true );
		}

		/// <summary>
		/// Sets the value: a bound column's through the row into the list object, an unbound column's in the cell.
		/// Returns false when the value was refused.
		/// </summary>
		internal bool SetValueInternal( object value, bool suppressErrorMessagePrompt, bool throwExceptionOnError, bool fireDataChanged )
		{
			if ( this.column.IsBound )
				return this.Row.SetCellValue( this.column, value, suppressErrorMessagePrompt, throwExceptionOnError, fireDataChanged );

			this.unboundValue = value;
			this.hasUnboundData = true;

			if ( fireDataChanged )
				this.SetDataChanged( true );

			this.NotifyPropChange( PropertyIds.Value );
			return true;
		}

		/// <summary>
		/// The value written for an emptied cell, by the column's Nullable setting.
		/// </summary>
		internal object GetNullValueForMultiCellOperation( )
		{
			string message;
			bool canAcceptNull = true;
			return this.column.GetNullValue( out message, ref canAcceptNull, this.NullableResolved );
		}

		internal virtual Nullable NullableResolved
		{
			get { return this.column.Nullable; }
		}

		#endregion // Value, Text

		#region DataChanged

		/// <summary>
		/// Whether the cell's value was changed since the row was last updated.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool DataChanged
		{
			get { return this.dataChanged; }
		}

		internal void SetDataChanged( bool value )
		{
			this.dataChanged = value;
		}

		internal virtual void CellChangeHelper( object sender, EventArgs e )
		{
			this.editValueChanged = true;
			this.SetDataChanged( true );

			UltraGrid grid = null != this.Layout ? this.Layout.Grid as UltraGrid : null;
			if ( null != grid && ! this.IsFilterRowCell )
				grid.FireEvent( GridEventIds.CellChange, new CellEventArgs( this ) );
		}

		#endregion // DataChanged

		#region Hidden, Activation

		/// <summary>
		/// Whether the cell is hidden.
		/// </summary>
		public virtual bool Hidden
		{
			get { return this.hidden || this.column.Hidden; }
			set
			{
				if ( value != this.hidden )
				{
					this.hidden = value;
					this.NotifyPropChange( PropertyIds.Hidden );
				}
			}
		}

		/// <summary>
		/// How the cell may be activated and edited.
		/// </summary>
		public Activation Activation
		{
			get { return this.activation; }
			set
			{
				if ( value != this.activation )
				{
					this.activation = value;
					this.NotifyPropChange( PropertyIds.Activation );
				}
			}
		}

		internal override Activation ActivationResolvedInternal
		{
			get
			{
				Activation rowActivation = this.Row.GetResolvedCellActivation( this.column );
				return (Activation)Math.Max( (int)rowActivation, (int)this.activation );
			}
		}

		internal override bool IsDisabled
		{
			get { return Activation.Disabled == this.ActivationResolvedInternal; }
		}

		internal virtual bool CanBeModified
		{
			get { return Activation.AllowEdit == this.ActivationResolvedInternal && this.column.CanBeModified( this.Row ); }
		}

		/// <summary>
		/// Whether the cell may enter edit mode.
		/// </summary>
		internal bool CanEnterEditMode
		{
			get
			{
				Activation resolved = this.ActivationResolvedInternal;
				return !this.Hidden && ( Activation.AllowEdit == resolved || Activation.NoEdit == resolved ) && null != this.EditorResolved;
			}
		}

		#endregion // Hidden, Activation

		#region Editor, ValueList

		/// <summary>
		/// The editor that shows and edits the cell.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public EmbeddableEditorBase EditorResolved
		{
			get { return this.Row.GetEditorResolved( this.column ); }
		}

		/// <summary>
		/// The value list of the cell, overriding the column's.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public IValueList ValueList
		{
			get { return this.valueList; }
			set
			{
				if ( value != this.valueList )
				{
					this.valueList = value;
					this.NotifyPropChange( PropertyIds.ValueList );
				}
			}
		}

		/// <summary>
		/// The value list the cell shows: its own, else the row's for the column.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public IValueList ValueListResolved
		{
			get { return null != this.valueList ? this.valueList : this.Row.GetValueListResolved( this.column ); }
		}

		#endregion // Editor, ValueList

		#region Activation state, edit mode

		/// <summary>
		/// Whether the cell is the grid's active cell.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool IsActiveCell
		{
			get
			{
				UltraGridLayout layout = this.Layout;
				return null != layout && this == layout.ActiveCell;
			}
		}

		/// <summary>
		/// Whether the cell is the grid's active cell.
		/// </summary>
		public override bool Activated
		{
			get { return this.IsActiveCell; }
			set
			{
				if ( value && !this.IsActiveCell )
					this.Activate( );
			}
		}

		/// <summary>
		/// Makes the cell the grid's active cell. Returns true when the activation was refused.
		/// </summary>
		public bool Activate( )
		{
			UltraGrid grid = null != this.Layout ? this.Layout.Grid as UltraGrid : null;
			if ( null == grid )
				return true;

			grid.ActiveCell = this;
			return !this.IsActiveCell;
		}

		/// <summary>
		/// Whether the cell's editor is editing it.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool IsInEditMode
		{
			get
			{
				if ( !this.IsActiveCell )
					return false;

				EmbeddableEditorBase editor = this.EditorResolved;
				return null != editor && editor.IsInEditMode;
			}
		}

		internal bool InCommitEditValue
		{
			get { return this.inCommitEditValue; }
		}

		/// <summary>
		/// Puts the cell in edit mode. Returns true when it did not enter edit mode.
		/// </summary>
		public bool EnterEditMode( )
		{
			return this.EnterEditMode( false );
		}

		internal bool EnterEditMode( bool byMouse )
		{
			return this.EnterEditMode( byMouse, false );
		}

		internal bool EnterEditMode( bool byMouse, bool dropDown )
		{
			if ( this.IsInEditMode )
				return false;

			if ( !this.CanEnterEditMode )
				return true;

			if ( !this.IsActiveCell && this.Activate( ) )
				return true;

			UIElement cellElement = this.GetUIElement( );
			EmbeddableUIElementBase embeddableElement = null != cellElement
				? cellElement.GetDescendant( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase
				: null;

			if ( null == embeddableElement )
				return true;

			if ( !this.EditorResolved.EnterEditMode( embeddableElement ) )
				return true;

			this.OnAfterCellEnterEditMode( );
			return false;
		}

		/// <summary>
		/// Takes the cell out of edit mode, writing the edited value unless cancelled. Returns true when the cell
		/// stays in edit mode.
		/// </summary>
		public bool ExitEditMode( )
		{
			return this.ExitEditMode( false );
		}

		internal bool ExitEditMode( bool cancellingEditOperation )
		{
			return this.ExitEditMode( cancellingEditOperation, false );
		}

		internal bool ExitEditMode( bool cancellingEditOperation, bool forceExit )
		{
			if ( !this.IsInEditMode )
				return false;

			EmbeddableEditorBase editor = this.EditorResolved;

			if ( !cancellingEditOperation )
			{
				bool exitEditMode = true;
				if ( !this.CommitEditValue( ref exitEditMode, false ) && !forceExit )
					return true;
			}

			if ( !editor.ExitEditMode( forceExit, !cancellingEditOperation ) )
				return true;

			this.OnAfterCellExitEditMode( );
			return false;
		}

		internal bool CommitEditValue( ref bool exitEditMode, bool suppressErrorMessagePrompt )
		{
			return this.CommitEditValue( ref exitEditMode, suppressErrorMessagePrompt, false );
		}

		/// <summary>
		/// Writes the value being edited to the cell. Returns false when the value was refused; exitEditMode then
		/// becomes false.
		/// </summary>
		internal bool CommitEditValue( ref bool exitEditMode, bool suppressErrorMessagePrompt, bool throwExceptionOnError )
		{
			EmbeddableEditorBase editor = this.EditorResolved;
			if ( null == editor || !editor.IsInEditMode )
				return true;

			if ( !editor.IsValid )
			{
				exitEditMode = false;
				return false;
			}

			this.inCommitEditValue = true;
			try
			{
				bool committed = this.SetValueInternal( editor.Value, suppressErrorMessagePrompt, throwExceptionOnError );
				if ( !committed )
					exitEditMode = false;

				return committed;
			}
			catch ( Exception )
			{
				exitEditMode = false;

				if ( throwExceptionOnError )
					throw;

				return false;
			}
			finally
			{
				this.inCommitEditValue = false;
			}
		}

		internal virtual void OnAfterCellEnterEditMode( )
		{
			this.HookEditor( this.EditorResolved );
			this.InvalidateItemAllRegions( );
		}

		internal virtual void OnAfterCellExitEditMode( )
		{
			this.UnhookEditor( );
			this.editValueChanged = false;
			this.InvalidateItemAllRegions( );
		}

		internal virtual void OnActiveStateChanged( bool activated )
		{
			this.InvalidateItemAllRegions( );
		}

		#endregion // Activation state, edit mode

		#region Selection

		/// <summary>
		/// Whether the cell is selected.
		/// </summary>
		public override bool Selected
		{
			get { return this.selectedValue; }
			set { this.InternalSelect( value ); }
		}

		internal override SelectChange SelectChangeType
		{
			get { return SelectChange.Cell; }
		}

		internal override void InternalSelect( bool value )
		{
			this.InternalSelect( value, true );
		}

		internal override void InternalSelect( bool value, bool invalidate )
		{
			if ( value == this.selectedValue )
				return;

			this.selectedValue = value;

			if ( invalidate )
				this.InvalidateItemAllRegions( );
		}

		#endregion // Selection

		#region UI element

		/// <summary>
		/// The element that draws the cell in the intersection of the scroll regions.
		/// </summary>
		public override UIElement GetUIElement( RowScrollRegion rsr, ColScrollRegion csr, bool verifyElements )
		{
			UIElement rowElement = this.Row.GetUIElement( rsr, csr, verifyElements );
			return null != rowElement ? rowElement.GetDescendant( typeof( CellUIElementBase ), this.column ) : null;
		}

		/// <summary>
		/// The tool tip the cell shows.
		/// </summary>
		public string ToolTipText
		{
			get { return this.toolTipText; }
			set { this.toolTipText = value; }
		}

		internal string ToolTipTextResolved
		{
			get { return null != this.toolTipText && this.toolTipText.Length > 0 ? this.toolTipText : null; }
		}

		#endregion // UI element

		#region Appearances

		/// <summary>
		/// The cell's appearance.
		/// </summary>
		public AppearanceBase Appearance => GridUtils.GetAppearanceHolder( ref this.appearanceHolder, this.SubObjectPropChangeHandler, this.Layout ).Appearance;

		/// <summary>
		/// Whether the cell's appearance was allocated.
		/// </summary>
		public bool HasAppearance => GridUtils.HasAppearance( this.appearanceHolder );

		/// <summary>
		/// The cell's appearance while it is selected.
		/// </summary>
		public AppearanceBase SelectedAppearance => GridUtils.GetAppearanceHolder( ref this.selectedAppearanceHolder, this.SubObjectPropChangeHandler, this.Layout ).Appearance;

		/// <summary>
		/// Whether the selected appearance was allocated.
		/// </summary>
		public bool HasSelectedAppearance => GridUtils.HasAppearance( this.selectedAppearanceHolder );

		/// <summary>
		/// The cell's appearance while it is active.
		/// </summary>
		public AppearanceBase ActiveAppearance => GridUtils.GetAppearanceHolder( ref this.activeAppearanceHolder, this.SubObjectPropChangeHandler, this.Layout ).Appearance;

		/// <summary>
		/// Whether the active appearance was allocated.
		/// </summary>
		public bool HasActiveAppearance => GridUtils.HasAppearance( this.activeAppearanceHolder );

		/// <summary>
		/// The appearance of the cell's buttons.
		/// </summary>
		public AppearanceBase ButtonAppearance => GridUtils.GetAppearanceHolder( ref this.buttonAppearanceHolder, this.SubObjectPropChangeHandler, this.Layout ).Appearance;

		/// <summary>
		/// Whether the button appearance was allocated.
		/// </summary>
		public bool HasButtonAppearance => GridUtils.HasAppearance( this.buttonAppearanceHolder );

		#endregion // Appearances

		#region ClearSettings

		/// <summary>
		/// Clears the cell's own settings; the value of an unbound column stays when asked.
		/// </summary>
		internal void ClearSettings( bool retainUnboundCellData )
		{
			if ( !retainUnboundCellData )
			{
				this.unboundValue = null;
				this.hasUnboundData = false;
			}

			this.activation = Activation.AllowEdit;
			this.hidden = false;
			this.toolTipText = null;
			this.valueList = null;

			if ( null != this.appearanceHolder )
				this.appearanceHolder.Reset( );
			if ( null != this.selectedAppearanceHolder )
				this.selectedAppearanceHolder.Reset( );
			if ( null != this.activeAppearanceHolder )
				this.activeAppearanceHolder.Reset( );
			if ( null != this.buttonAppearanceHolder )
				this.buttonAppearanceHolder.Reset( );
		}

		#endregion // ClearSettings

		internal bool IsFilterRowCell
		{
			get { return this is UltraGridFilterCell; }
		}

		#region IKeyedSubObject

		string IKeyedSubObject.Key
		{
			get { return this.column.Key; }
		}

		void IKeyedSubObject.OnAddedToCollection( KeyedSubObjectsCollectionBase primaryCollection )
		{
		}

		void IKeyedSubObject.OnRemovedFromCollection( KeyedSubObjectsCollectionBase primaryCollection )
		{
		}

		#endregion // IKeyedSubObject

		/// <summary>
		/// The cell's column key and value.
		/// </summary>
		public override string ToString( )
		{
			return this.column.Key + ": " + this.Text;
		}
	}
}
