using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		#region CellEditorInEditMode

		/// <summary>
		/// The editor of the active cell while the cell is in edit mode, null otherwise.
		/// </summary>
		internal EmbeddableEditorBase CellEditorInEditMode
		{
			get
			{
				UltraGridCell cell = this.CellInEditMode;
				return null != cell ? cell.EditorResolved : null;
			}
		}

		#endregion // CellEditorInEditMode

		#region HookIntoEditor

		/// <summary>
		/// Follows the edit session of the active cell's editor, which enters edit mode by itself:
		/// the grid is told before it enters and the cell after it enters and leaves, and the keys
		/// typed into it reach the grid. At most one cell editor is hooked; a repeat call is a
		/// no-op.
		/// </summary>
		internal void HookIntoEditor( EmbeddableEditorBase editor )
		{
			if ( this.lastHookedEditor == editor )
				return;

			this.UnHookFromEditor( );

			if ( null == editor )
				return;

			this.lastHookedEditor = editor;

			this.lastHookedEditor.BeforeEnterEditMode += this.EmbeddableEditor_BeforeEnterEditModeEventHandler;
			this.lastHookedEditor.AfterEnterEditMode  += this.EmbeddableEditor_AfterEnterEditModeEventHandler;
			this.lastHookedEditor.AfterExitEditMode   += this.EmbeddableEditor_AfterExitEditModeEventHandler;

			this.lastHookedEditor.KeyDown  += this.EmbeddableEditor_KeyDownEventHandler;
			this.lastHookedEditor.KeyUp    += this.EmbeddableEditor_KeyUpEventHandler;
			this.lastHookedEditor.KeyPress += this.EmbeddableEditor_KeyPressEventHandler;
		}

		internal void UnHookFromEditor( )
		{
			if ( null == this.lastHookedEditor )
				return;

			this.lastHookedEditor.BeforeEnterEditMode -= this.EmbeddableEditor_BeforeEnterEditModeEventHandler;
			this.lastHookedEditor.AfterEnterEditMode  -= this.EmbeddableEditor_AfterEnterEditModeEventHandler;
			this.lastHookedEditor.AfterExitEditMode   -= this.EmbeddableEditor_AfterExitEditModeEventHandler;

			this.lastHookedEditor.KeyDown  -= this.EmbeddableEditor_KeyDownEventHandler;
			this.lastHookedEditor.KeyUp    -= this.EmbeddableEditor_KeyUpEventHandler;
			this.lastHookedEditor.KeyPress -= this.EmbeddableEditor_KeyPressEventHandler;

			this.lastHookedEditor = null;
		}

		#endregion // HookIntoEditor

		#region Editor handlers

		// Each delegate is created once, so the instance removed is the one that was added.

		private CancelEventHandler EmbeddableEditor_BeforeEnterEditModeEventHandler
		{
			get
			{
				if ( null == this.embeddableEditor_BeforeEnterEditModeEventHandler )
					this.embeddableEditor_BeforeEnterEditModeEventHandler = new CancelEventHandler( this.OnEditorBeforeEnterEditMode );

				return this.embeddableEditor_BeforeEnterEditModeEventHandler;
			}
		}

		private EventHandler EmbeddableEditor_AfterEnterEditModeEventHandler
		{
			get
			{
				if ( null == this.embeddableEditor_AfterEnterEditModeEventHandler )
					this.embeddableEditor_AfterEnterEditModeEventHandler = new EventHandler( this.OnEditorAfterEnterEditMode );

				return this.embeddableEditor_AfterEnterEditModeEventHandler;
			}
		}

		private EventHandler EmbeddableEditor_AfterExitEditModeEventHandler
		{
			get
			{
				if ( null == this.embeddableEditor_AfterExitEditModeEventHandler )
					this.embeddableEditor_AfterExitEditModeEventHandler = new EventHandler( this.OnEditorAfterExitEditMode );

				return this.embeddableEditor_AfterExitEditModeEventHandler;
			}
		}

		/// <summary>
		/// Hands the keys pressed in the editor of a cell or header to the grid.
		/// </summary>
		internal KeyEventHandler EmbeddableEditor_KeyDownEventHandler
		{
			get
			{
				if ( null == this.embeddableEditor_KeyDownEventHandler )
					this.embeddableEditor_KeyDownEventHandler = new KeyEventHandler( this.OnEditorKeyDown );

				return this.embeddableEditor_KeyDownEventHandler;
			}
		}

		internal KeyEventHandler EmbeddableEditor_KeyUpEventHandler
		{
			get
			{
				if ( null == this.embeddableEditor_KeyUpEventHandler )
					this.embeddableEditor_KeyUpEventHandler = new KeyEventHandler( this.OnEditorKeyUp );

				return this.embeddableEditor_KeyUpEventHandler;
			}
		}

		internal KeyPressEventHandler EmbeddableEditor_KeyPressEventHandler
		{
			get
			{
				if ( null == this.embeddableEditor_KeyPressEventHandler )
					this.embeddableEditor_KeyPressEventHandler = new KeyPressEventHandler( this.OnEditorKeyPress );

				return this.embeddableEditor_KeyPressEventHandler;
			}
		}

		private void OnEditorBeforeEnterEditMode( object sender, CancelEventArgs e )
		{
			// A forced or cancelled exit of an earlier session does not carry into this one.
			this.forceExitEditOperationFlag = false;
			this.cancellingEditOperationFlag = false;

			UltraGrid uGrid = this.grid as UltraGrid;
			if ( null != uGrid && null != this.ActiveCell )
				uGrid.FireEvent( GridEventIds.BeforeEnterEditMode, e );
		}

		private void OnEditorAfterEnterEditMode( object sender, EventArgs e )
		{
			UltraGridCell cell = this.ActiveCell;
			if ( null != cell )
				cell.OnAfterCellEnterEditMode( );
		}

		private void OnEditorAfterExitEditMode( object sender, EventArgs e )
		{
			UltraGridCell cell = this.ActiveCell;

			this.UnHookFromEditor( );

			if ( null != cell )
				cell.OnAfterCellExitEditMode( );
		}

		private void OnEditorKeyDown( object sender, KeyEventArgs e )
		{
			if ( null != this.grid )
				this.grid.OnKeyDownForwarded( e );
		}

		private void OnEditorKeyUp( object sender, KeyEventArgs e )
		{
			if ( null != this.grid )
				this.grid.OnKeyUpForwarded( e );
		}

		private void OnEditorKeyPress( object sender, KeyPressEventArgs e )
		{
			if ( null != this.grid )
				this.grid.OnKeyPressForwarded( e );
		}

		#endregion // Editor handlers
	}
}
