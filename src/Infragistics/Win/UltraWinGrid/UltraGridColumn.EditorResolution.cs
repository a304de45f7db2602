using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		private EditorWithCombo filterOperandComboEditor;
		private EditorWithCombo filterOperatorEditor;
		private FilterOperandEmbeddableEditorOwnerInfo filterOperandEditorOwnerInfo;
		private FilterOperatorEmbeddableEditorOwnerInfo filterOperatorEditorOwnerInfo;
		private ValueConstraint constraint;

		#region EditorResolved, GetEditor

		/// <summary>
		/// The editor of the column's cells: the set Editor, else the editor of the EditorComponent
		/// or EditorControl, else the default editor for the column's style and data type.
		/// </summary>
		internal EmbeddableEditorBase EditorResolved
		{
			get { return this.Editor; }
		}

		/// <summary>
		/// The editor of the row's cell of the column. The filter row edits its operands with the
		/// filter operand editor; in other rows a column without a set editor picks the default
		/// editor for the row's style and value list.
		/// </summary>
		internal EmbeddableEditorBase GetEditor( UltraGridRow row )
		{
			if ( null == row )
				return this.Editor;

			if ( row.IsFilterRow )
				return this.FilterOperandEditor;

			if ( null != this.embeddableEditor )
				return this.embeddableEditor;

			IProvidesEmbeddableEditor editorProvider = this.EditorComponentResolved as IProvidesEmbeddableEditor;
			if ( null != editorProvider && this.IsEditorAppropriate( editorProvider.Editor ) )
				return editorProvider.Editor;

			return this.GetDefaultEditor( row );
		}

		#endregion // EditorResolved, GetEditor

		#region GetValueList, HasValueList

		/// <summary>
		/// The value list of the row's cell of the column: the cell's own, else the row's for the
		/// column; the column's ValueList without a row.
		/// </summary>
		internal IValueList GetValueList( UltraGridRow row )
		{
			if ( null == row )
				return this.valueList;

			UltraGridCell cell = row.GetCellIfAllocated( this );
			if ( null != cell && null != cell.ValueList )
				return cell.ValueList;

			return row.GetValueListResolved( this );
		}

		/// <summary>
		/// Whether the column has a value list.
		/// </summary>
		internal bool HasValueList
		{
			get { return null != this.valueList; }
		}

		#endregion // GetValueList, HasValueList

		#region GetStyleResolved, IsColumnStyleButton, GetCellDisplayStyleResolved

		/// <summary>
		/// The style of the row's cell of the column: the column's Style; Default edits the cell as
		/// text.
		/// </summary>
		internal ColumnStyle GetStyleResolved( UltraGridRow row )
		{
			return ColumnStyle.Default == this.style ? ColumnStyle.Edit : this.style;
		}

		/// <summary>
		/// Whether the row's cell of the column shows as a button.
		/// </summary>
		internal bool IsColumnStyleButton( UltraGridRow row )
		{
			return ColumnStyle.Button == this.GetStyleResolved( row );
		}

		/// <summary>
		/// How the row's cell of the column draws its value when not in edit mode: the column's
		/// CellDisplayStyle.
		/// </summary>
		internal CellDisplayStyle GetCellDisplayStyleResolved( UltraGridRow row )
		{
			return this.cellDisplayStyle;
		}

		#endregion // GetStyleResolved, IsColumnStyleButton, GetCellDisplayStyleResolved

		#region Filter operand and operator editors

		/// <summary>
		/// The editor of the column's cell in the filter row: the column's own editor when the
		/// operand style asks for it, else a combo of the operand values.
		/// </summary>
		internal EmbeddableEditorBase FilterOperandEditor
		{
			get
			{
				if ( FilterOperandStyle.UseColumnEditor == this.FilterOperandStyleResolved )
					return this.Editor;

				if ( null == this.filterOperandComboEditor )
					this.filterOperandComboEditor = new EditorWithCombo( this.FilterOperandEditorOwnerInfo );

				return this.filterOperandComboEditor;
			}
		}

		/// <summary>
		/// The owner through which the filter operand editor reads and writes the filter cells of
		/// the column.
		/// </summary>
		internal FilterOperandEmbeddableEditorOwnerInfo FilterOperandEditorOwnerInfo
		{
			get
			{
				if ( null == this.filterOperandEditorOwnerInfo )
					this.filterOperandEditorOwnerInfo = new FilterOperandEmbeddableEditorOwnerInfo( this );

				return this.filterOperandEditorOwnerInfo;
			}
		}

		/// <summary>
		/// The drop down through which the column's filter cells choose their comparison
		/// operator.
		/// </summary>
		internal EmbeddableEditorBase FilterOperatorEditor
		{
			get
			{
				if ( null == this.filterOperatorEditor )
					this.filterOperatorEditor = new EditorWithCombo( this.FilterOperatorEditorOwnerInfo );

				return this.filterOperatorEditor;
			}
		}

		/// <summary>
		/// The owner through which the filter operator editor reads and writes the operators of
		/// the column's filter cells.
		/// </summary>
		internal FilterOperatorEmbeddableEditorOwnerInfo FilterOperatorEditorOwnerInfo
		{
			get
			{
				if ( null == this.filterOperatorEditorOwnerInfo )
					this.filterOperatorEditorOwnerInfo = new FilterOperatorEmbeddableEditorOwnerInfo( this );

				return this.filterOperatorEditorOwnerInfo;
			}
		}

		#endregion // Filter operand and operator editors

		#region EditorControl

		/// <summary>
		/// The control whose editor the column's cells use, when no EditorComponent is set.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public Control EditorControl
		{
			get
			{
				// A control name kept from deserialization is looked up by name on first read and
				// then cleared, so the search runs once.
				if ( null == this.editorControl && !string.IsNullOrEmpty( this.editorControlName ) )
				{
					if ( this.IsInDesigner )
						return null;

					Control rootControl = GridUtils.GetRootControlForSearching( this.Layout != null ? this.Layout.Grid : null );
					Control control = Utilities.FindContainedControlByName( rootControl, this.editorControlName );

					if ( control is IProvidesEmbeddableEditor && this.IsEditorAppropriate( ( (IProvidesEmbeddableEditor)control ).Editor ) )
						this.InternalSetEditorControl( control );

					this.editorControlName = null;
				}

				return this.editorControl;
			}
			set
			{
				if ( this.editorControl != value )
				{
					if ( null != value && !( value is IProvidesEmbeddableEditor ) )
						throw new ArgumentException( Shared.ResourceStrings.GetString( "LE_ArgumentException_316" ),
							Shared.ResourceStrings.GetString( "LE_ArgumentException_317" ) );

					if ( null != value && null != this.Layout && null != this.Layout.Grid && !this.Layout.Grid.Initializing
						&& !this.IsEditorAppropriate( ( (IProvidesEmbeddableEditor)value ).Editor ) )
						throw new ArgumentException( Shared.ResourceStrings.GetString( "LER_Exception_338", value.GetType( ).Name ),
							Shared.ResourceStrings.GetString( "LER_ArguementException_317" ) );

					this.InternalSetEditorControl( value );
					this.NotifyPropChange( PropertyIds.Editor );
				}
			}
		}

		/// <summary>
		/// Moves the Disposed handler from the old control to the new one, so a disposed editor
		/// control is let go by the column.
		/// </summary>
		internal void InternalSetEditorControl( Control control )
		{
			if ( null != this.editorControl )
				this.editorControl.Disposed -= new EventHandler( this.OnEditorControlDisposed );

			this.editorControl = control;

			if ( null != this.editorControl )
				this.editorControl.Disposed += new EventHandler( this.OnEditorControlDisposed );

			// The resolved editor depends on this control, so the cached default editor must be
			// rebuilt.
			this.DirtyDefaultEditor( );
		}

		private void OnEditorControlDisposed( object sender, EventArgs e )
		{
			this.InternalSetEditorControl( null );
		}

		#endregion // EditorControl

		#region Constraint

		/// <summary>
		/// The constraints the values of the column's cells must meet, such as those an XSD schema
		/// gives the column.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public ValueConstraint Constraint
		{
			get
			{
				if ( null == this.constraint )
					this.constraint = new ValueConstraint( );

				return this.constraint;
			}
		}

		#endregion // Constraint

		#region ClearCachedParsedMask

		/// <summary>
		/// The editor chosen for the column's mask is chosen again, and the cells show the mask as
		/// it now reads with the column's format provider.
		/// </summary>
		internal void ClearCachedParsedMask( )
		{
			this.DirtyDefaultEditor( );
		}

		#endregion // ClearCachedParsedMask
	}
}
