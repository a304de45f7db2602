/*
 * Manages in-place editing of grid headers for the layout. It provides a text editor that is
 * created lazily, lookups of which header and editor are in edit mode, and wiring that keeps the
 * layout subscribed to one header editor at a time. That wiring turns the editor's events into
 * grid events and commits the typed caption unless the edit is being cancelled. The force-exit and
 * cancelling flags are cleared when editing starts and again when it ends, so each edit begins
 * with them off. It also supplies DPI-scaled element sizes that are recomputed on every read and a
 * DPI-change routine that drops cached values and painted images. Nested helpers cover row
 * comparers, design-time type converters, a filter-operand combo editor and small caches that use
 * -1 as an unset marker.
 */
using System;
using Infragistics.Win;                  // for Infragistics.Win namepsace
using System.Windows.Forms;              // for KeyEventHandler
using System.ComponentModel;             // for CancelEventHandler
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{

	/// <summary>
	/// A object that defines the look and feel of the UltraWinGrid.
	/// </summary>
	public partial class UltraGridLayout : Infragistics.Shared.KeyedSubObjectBase,
		System.ICloneable,
        ISelectionStrategyProvider,
		System.Runtime.Serialization.ISerializable,
        IImageListProvider,
        ISupportPresets
	{

		/// <summary>
		/// Created on first read and then reused, so every caller shares one EditorWithText
		/// instance for the lifetime of this layout.
		/// </summary>
		internal EditorWithText HeaderEditor
		{
			get 
			{
				if ( null == this.headerEditor )
					this.headerEditor = new EditorWithText();
                
				return this.headerEditor;
			}
		}

		/// <summary>
		/// Only the active header is considered. The result is null when there is no active header,
		/// or when there is one but it is not in edit mode.
		/// </summary>
		internal HeaderBase HeaderInEditMode
		{
			get
			{
				HeaderBase header = this.ActiveHeader;

				if ( null != header && header.IsInEditMode )
					return header;

				return null;
			}
		}


		/// <summary>
		/// Both conditions must hold: the header from HeaderInEditMode must exist and its resolved
		/// editor must report edit mode. If either check fails the result is null.
		/// </summary>
		internal EmbeddableEditorBase HeaderEditorInEditMode
		{
			get
			{
				HeaderBase header = this.HeaderInEditMode;

				if ( null != header )
				{
					EmbeddableEditorBase editor = header.EditorResolved;

					if ( null != editor && editor.IsInEditMode )
						return editor;
				}

				return null;
			}
		}

		/// <summary>
		/// Cell editing takes precedence: a non-null cell editor is returned before the header
		/// editor is checked, and null comes back only when neither is in edit mode.
		/// </summary>
		internal EmbeddableEditorBase EditorInEditMode
		{
			get
			{
				EmbeddableEditorBase editorInEditMode = this.CellEditorInEditMode;

				if (editorInEditMode != null)
					return editorInEditMode;

				return this.HeaderEditorInEditMode;
			}
		}


		/// <summary>
		/// Keeps the layout subscribed to at most one header editor. Passing the editor that is
		/// already hooked returns at once, which avoids a second subscription that would run every
		/// handler twice per event. Otherwise the previous editor is unhooked first. The new one
		/// then becomes lastHookedHeaderEditor and receives the edit-mode and key handlers, plus
		/// the drop-down handlers where the editor supports them.
		/// </summary>
		internal void HookIntoHeaderEditor( EmbeddableEditorBase editor )
		{
			if ( this.lastHookedHeaderEditor == editor )
				return;

			this.UnHookFromHeaderEditor();
			
			this.lastHookedHeaderEditor = editor;

			this.lastHookedHeaderEditor.BeforeEnterEditMode += this.EmbeddableEditor_BeforeHeaderEnterEditModeEventHandler;
			this.lastHookedHeaderEditor.AfterEnterEditMode  += this.EmbeddableEditor_AfterHeaderEnterEditModeEventHandler;
			this.lastHookedHeaderEditor.BeforeExitEditMode  += this.EmbeddableEditor_BeforeHeaderExitEditModeEventHandler;
			this.lastHookedHeaderEditor.AfterExitEditMode   += this.EmbeddableEditor_AfterHeaderExitEditModeEventHandler;

			// Drop-down handlers are added only when the editor supports a drop-down.
			// UnHookFromHeaderEditor checks the same property, so it must still report the same
			// value at unhook time for these three handlers to be removed.
			if ( this.lastHookedHeaderEditor.SupportsDropDown )
			{
				this.lastHookedHeaderEditor.BeforeDropDown += this.EmbeddableEditor_BeforeHeaderDropDownEventHandler;
				this.lastHookedHeaderEditor.AfterCloseUp   += this.EmbeddableEditor_AfterHeaderCloseupEventHandler;
				this.lastHookedHeaderEditor.SelectionChanged += this.EmbeddableEditor_HeaderSelectionChangedEventHandler;
			}

			this.lastHookedHeaderEditor.KeyDown  += this.EmbeddableEditor_KeyDownEventHandler;
			this.lastHookedHeaderEditor.KeyUp    += this.EmbeddableEditor_KeyUpEventHandler;
			this.lastHookedHeaderEditor.KeyPress += this.EmbeddableEditor_KeyPressEventHandler;
		}

		/// <summary>
		/// Removes exactly the handlers that HookIntoHeaderEditor adds, then clears
		/// lastHookedHeaderEditor. With nothing hooked it does nothing, so a second call has no
		/// effect.
		/// </summary>
		internal void UnHookFromHeaderEditor()
		{
			if ( this.lastHookedHeaderEditor != null )
			{			
				this.lastHookedHeaderEditor.BeforeEnterEditMode -= this.EmbeddableEditor_BeforeHeaderEnterEditModeEventHandler;
				this.lastHookedHeaderEditor.AfterEnterEditMode  -= this.EmbeddableEditor_AfterHeaderEnterEditModeEventHandler;
				this.lastHookedHeaderEditor.BeforeExitEditMode  -= this.EmbeddableEditor_BeforeHeaderExitEditModeEventHandler;
				this.lastHookedHeaderEditor.AfterExitEditMode   -= this.EmbeddableEditor_AfterHeaderExitEditModeEventHandler;

				if ( this.lastHookedHeaderEditor.SupportsDropDown )
				{
					this.lastHookedHeaderEditor.BeforeDropDown -= this.EmbeddableEditor_BeforeHeaderDropDownEventHandler;
					this.lastHookedHeaderEditor.AfterCloseUp   -= this.EmbeddableEditor_AfterHeaderCloseupEventHandler;
					this.lastHookedHeaderEditor.SelectionChanged -= this.EmbeddableEditor_HeaderSelectionChangedEventHandler;
				}

				this.lastHookedHeaderEditor.KeyDown  -= this.EmbeddableEditor_KeyDownEventHandler;
				this.lastHookedHeaderEditor.KeyUp    -= this.EmbeddableEditor_KeyUpEventHandler;
				this.lastHookedHeaderEditor.KeyPress -= this.EmbeddableEditor_KeyPressEventHandler;

				// Clearing the field means a later HookIntoHeaderEditor call with this same editor
				// subscribes again instead of returning early.
				this.lastHookedHeaderEditor = null;
			}
		}


		/// <summary>
		/// Clears both edit-operation flags so values left from an earlier edit cannot reach the
		/// next exit. It then raises BeforeHeaderEnterEditMode, but only when the grid is an
		/// UltraGrid with an active header. The editor's own CancelEventArgs is passed straight to
		/// the event, so a handler that sets Cancel changes the very object the editor reads.
		/// </summary>
		internal void OnEditorBeforeHeaderEnterEditMode( object sender, CancelEventArgs e )
		{
			this.forceExitEditOperationFlag = false;
			this.cancellingEditOperationFlag = false;

			UltraGrid uGrid = this.Grid as UltraGrid;

			if ( null == uGrid )
				return;

			HeaderBase header = uGrid.ActiveHeader;

			if ( null != header )
			{
				uGrid.FireEvent( GridEventIds.BeforeHeaderEnterEditMode, e );
			}
		}

		/// <summary>
		/// Runs when the hooked editor is about to enter edit mode. It clears the force-exit and
		/// cancelling flags, wraps the active header in BeforeHeaderEnterEditModeEventArgs and
		/// raises it on the grid. Copying args.Cancel back to e is what lets a grid handler stop
		/// the editor from entering edit mode. If the grid is not an UltraGrid, e is left as the
		/// editor set it.
		/// </summary>
		internal void OnHeaderEditorBeforeEnterEditMode( object sender, CancelEventArgs e )
		{
			this.forceExitEditOperationFlag = false;
			this.cancellingEditOperationFlag = false;

			UltraGrid uGrid = this.Grid as UltraGrid;

			if ( uGrid != null )
			{
				BeforeHeaderEnterEditModeEventArgs args = new BeforeHeaderEnterEditModeEventArgs( this.ActiveHeader );

				uGrid.FireEvent( GridEventIds.BeforeHeaderEnterEditMode, args );
			
				e.Cancel = args.Cancel;
			}
		}

		/// <summary>
		/// With no active header it returns before doing anything, so neither the header nor the
		/// grid is told. Otherwise the header is updated first and the grid's
		/// AfterHeaderEnterEditMode event follows, so handlers see the header after its own update.
		/// </summary>
		internal void OnHeaderEditorAfterEnterEditMode( object sender, System.EventArgs e )
		{
			UltraGrid uGrid = this.Grid as UltraGrid;

			HeaderBase header = this.ActiveHeader;

			if ( null == header )
				return;

			header.OnAfterHeaderEnterEditMode();

			if ( uGrid != null )
			{
				AfterHeaderEnterEditModeEventArgs args = new AfterHeaderEnterEditModeEventArgs( header );

				uGrid.FireEvent( GridEventIds.AfterHeaderEnterEditMode, args );
			}
		}

		/// <summary>
		/// Decides whether the header leaves edit mode and whether its caption is committed. When
		/// the grid is an UltraGrid and a header is editing, the event args carry both flags, the
		/// current editor text and the editor's Cancel value. After handlers run, their Cancel is
		/// copied back only when the exit is not forced, and args.NewCaption is written into the
		/// editor. A cancel that is not forced returns here, leaving the header in edit mode with
		/// nothing committed.
		/// </summary>
		internal void OnHeaderEditorBeforeExitEditMode( object sender, BeforeExitEditModeEventArgs e )
		{
			UltraGrid uGrid = this.Grid as UltraGrid;

			if ( uGrid != null && null != this.HeaderInEditMode )
			{
				HeaderBase header = this.ActiveHeader;
				bool forceExit    = this.ForceExitEditOperationFlag; 
				bool cancelEdit   = this.CancellingEditOperationFlag; 
				// Reads the editor's current value before the event is raised, so handlers get the
				// typed text as the proposed caption. A null Value gives a null proposed caption.
				string newValue        = header.EditorResolved.Value != null ? header.EditorResolved.Value.ToString() : null;
                
				BeforeHeaderExitEditModeEventArgs args = new BeforeHeaderExitEditModeEventArgs( header, forceExit, cancelEdit, newValue );

				// Seeding Cancel from e lets grid handlers see a cancel the editor already
				// requested, and undo it if they choose.
				args.Cancel  = e.Cancel;

				uGrid.FireEvent( GridEventIds.BeforeHeaderExitEditMode, args );

				// A forced exit ignores the handler's Cancel. For example, with
				// ForceExitEditOperationFlag true and args.Cancel set to true, e.Cancel keeps its
				// earlier value and editing still ends.
				if ( !this.ForceExitEditOperationFlag )
					e.Cancel = args.Cancel;

				string newCaption = args.NewCaption;

				// The handler's caption is written into the editor whether or not it changed, so
				// the commit below uses whatever text ended up in NewCaption.
				header.EditorResolved.Value = newCaption;

				if ( e.Cancel && !this.ForceExitEditOperationFlag )
					return;
			}

			// If exit operation is being cancelled then don't commit the value.
			//
			if ( !this.CancellingEditOperationFlag )
			{
				// HeaderInEditMode is read again rather than reusing the earlier header, so a
				// value is committed only if a header is still editing. This step also runs when
				// the grid is not an UltraGrid, in which case no event is raised before the
				// commit.
				HeaderBase header = this.HeaderInEditMode;

				if ( null != header )
					header.CommitEditValue();
			}
		}

		/// <summary>
		/// Clears per-edit state whether or not a header is active: the element being edited, both
		/// operation flags, the stored auto-size args and the grid's editorWantedLastKeyDown flag.
		/// The header is notified before this reset, and the grid's AfterHeaderExitEditMode event
		/// is raised last, only when an active header exists.
		/// </summary>
		internal void OnHeaderEditorAfterExitEditMode( object sender, System.EventArgs e )
		{
			HeaderBase header = this.ActiveHeader;

			if ( null != header )
				header.OnAfterHeaderExitEditMode();

			this.EmbeddableElementBeingEdited = null;

			this.forceExitEditOperationFlag = false;
			this.cancellingEditOperationFlag = false;
			this.lastAutoSizeEditEventArgs = null;

			UltraGrid uGrid = this.Grid as UltraGrid;

			if ( null != uGrid )
			{
				uGrid.editorWantedLastKeyDown = false;

				if ( null != header )
				{
					AfterHeaderExitEditModeEventArgs args = new AfterHeaderExitEditModeEventArgs( header );

					uGrid.FireEvent( GridEventIds.AfterHeaderExitEditMode, args );
				}
			}
		}

		#region EmbeddableEditor_BeforeHeaderEnterEditModeEventHandler

		/// <summary>
		/// Each of these delegate properties builds its delegate on first read and caches it in a
		/// field. As a result, HookIntoHeaderEditor and UnHookFromHeaderEditor pass the same
		/// delegate instance to += and -=.
		/// </summary>
		internal CancelEventHandler EmbeddableEditor_BeforeHeaderEnterEditModeEventHandler
		{
			get
			{
				if ( this.embeddableEditor_BeforeHeaderEnterEditModeEventHandler == null )
					this.embeddableEditor_BeforeHeaderEnterEditModeEventHandler = new System.ComponentModel.CancelEventHandler( this.OnHeaderEditorBeforeEnterEditMode);
				
				return this.embeddableEditor_BeforeHeaderEnterEditModeEventHandler;
			}
		}

		#endregion // EmbeddableEditor_BeforeHeaderEnterEditModeEventHandler

		#region EmbeddableEditor_AfterHeaderEnterEditModeEventHandler

		internal System.EventHandler EmbeddableEditor_AfterHeaderEnterEditModeEventHandler
		{
			get
			{
				if ( this.embeddableEditor_AfterHeaderEnterEditModeEventHandler == null )
					this.embeddableEditor_AfterHeaderEnterEditModeEventHandler = new EventHandler( this.OnHeaderEditorAfterEnterEditMode);
				
				return this.embeddableEditor_AfterHeaderEnterEditModeEventHandler;
			}
		}

		#endregion // EmbeddableEditor_AfterHeaderEnterEditModeEventHandler

		#region EmbeddableEditor_BeforeHeaderExitEditModeEventHandler

		/// <summary>
		/// Binds OnHeaderEditorBeforeExitEditMode, the step where the caption is either committed
		/// or the exit cancelled.
		/// </summary>
		internal BeforeExitEditModeEventHandler EmbeddableEditor_BeforeHeaderExitEditModeEventHandler
		{
			get
			{
				if ( this.embeddableEditor_BeforeHeaderExitEditModeEventHandler == null )
					this.embeddableEditor_BeforeHeaderExitEditModeEventHandler = new BeforeExitEditModeEventHandler (this.OnHeaderEditorBeforeExitEditMode);
				
				return this.embeddableEditor_BeforeHeaderExitEditModeEventHandler;
			}
		}

		#endregion // EmbeddableEditor_BeforeHeaderExitEditModeEventHandler

		#region EmbeddableEditor_AfterHeaderExitEditModeEventHandler

		internal System.EventHandler EmbeddableEditor_AfterHeaderExitEditModeEventHandler
		{
			get
			{
				if ( this.embeddableEditor_AfterHeaderExitEditModeEventHandler == null )
					this.embeddableEditor_AfterHeaderExitEditModeEventHandler = new System.EventHandler( this.OnHeaderEditorAfterExitEditMode);
				
				return this.embeddableEditor_AfterHeaderExitEditModeEventHandler;
			}
		}

		#endregion // EmbeddableEditor_AfterHeaderExitEditModeEventHandler

		#region EmbeddableEditor_BeforeHeaderDropDownEventHandler

		internal System.ComponentModel.CancelEventHandler EmbeddableEditor_BeforeHeaderDropDownEventHandler
		{
			get
			{
				if ( this.embeddableEditor_BeforeHeaderDropDownEventHandler == null )
					this.embeddableEditor_BeforeHeaderDropDownEventHandler = new System.ComponentModel.CancelEventHandler( this.OnEditorBeforeHeaderDropDown);
				
				return this.embeddableEditor_BeforeHeaderDropDownEventHandler;
			}
		}

		#endregion // EmbeddableEditor_BeforeHeaderDropDownEventHandler

		#region EmbeddableEditor_AfterHeaderCloseupEventHandler

		internal System.EventHandler EmbeddableEditor_AfterHeaderCloseupEventHandler
		{
			get
			{
				if ( this.embeddableEditor_AfterHeaderCloseupEventHandler == null )
					this.embeddableEditor_AfterHeaderCloseupEventHandler = new EventHandler( this.OnEditorAfterHeaderCloseup);
				
				return this.embeddableEditor_AfterHeaderCloseupEventHandler;
			}
		}

		#endregion // EmbeddableEditor_AfterHeaderCloseupEventHandler

		#region EmbeddableEditor_HeaderSelectionChangedEventHandler

		internal System.EventHandler EmbeddableEditor_HeaderSelectionChangedEventHandler
		{
			get
			{
				if ( this.embeddableEditor_HeaderSelectionChangedEventHandler == null )
					this.embeddableEditor_HeaderSelectionChangedEventHandler = new EventHandler( this.OnEditorHeaderSelectionChanged);
				
				return this.embeddableEditor_HeaderSelectionChangedEventHandler;
			}
		}

		#endregion // EmbeddableEditor_HeaderSelectionChangedEventHandler

		#region OnEditorBeforeHeaderDropDown

		internal void OnEditorBeforeHeaderDropDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		#endregion // OnEditorBeforeHeaderDropDown

		#region OnEditorHeaderSelectionChanged

		internal void OnEditorHeaderSelectionChanged(object sender, System.EventArgs e)
		{
		}

		#endregion // OnEditorHeaderSelectionChanged

		#region OnEditorAfterHeaderCloseup

		internal void OnEditorAfterHeaderCloseup(object sender, System.EventArgs e)
		{
		}

		#endregion // OnEditorAfterHeaderCloseup

		#region OnBeforeAutoSizeColumn

		/// <summary>
		/// Passes the sender's args object itself, not a copy, to the grid's common
		/// BeforeAutoSizeColumn event.
		/// </summary>
		internal void OnBeforeAutoSizeColumn( object sender, BeforeAutoSizeColumnEventArgs e )
		{
			this.grid.FireCommonEvent( CommonEventIds.BeforeAutoSizeColumn, e );
		}

		#endregion // OnBeforeAutoSizeColumn

		#region OnAfterAutoSizeColumn

		/// <summary>
		/// Like the handler above, this forwards the same args object, here as the common
		/// AfterAutoSizeColumn event.
		/// </summary>
		internal void OnAfterAutoSizeColumn( object sender, AfterAutoSizeColumnEventArgs e )
		{
			this.grid.FireCommonEvent( CommonEventIds.AfterAutoSizeColumn, e );
		}

		#endregion // OnAfterAutoSizeColumn
        
		/// <summary>
		/// Each size property scales a fixed logical size by the grid's DPI on every read instead
		/// of storing the result, so the values follow DPI changes without needing a reset. The
		/// add-row indicator is square, 12 logical units on each side.
		/// </summary>
		internal System.Drawing.Size ADDROW_INDICATOR_SIZE
		{
			get
			{               
				UltraGridBase grid = this.Grid;
				int val = DpiUtilities.ConvertToScaledDpi ( grid, 12 );
				return new System.Drawing.Size( val, val );
			}            
		}		    
        
		internal System.Drawing.Size ACTIVEROW_INDICATOR_SIZE
		{
			get
			{                
				UltraGridBase grid = this.Grid;
				int val = DpiUtilities.ConvertToScaledDpi ( grid, 12 );
				return new System.Drawing.Size( val, val );
			}                
		}		    
                
		internal System.Drawing.Size DATACHANGED_INDICATOR_SIZE 
		{
			get
			{                
				UltraGridBase grid = this.Grid;
				int val = DpiUtilities.ConvertToScaledDpi ( grid, 12 );
				return new System.Drawing.Size( val, val );
			}                
		}		    

		/// <summary>
		/// The default data error icon is 16 by 16 logical units, split into separate height and
		/// width properties, with 2 units of padding below; each is scaled on read.
		/// </summary>
		internal int DATA_ERROR_ICON_DEFAULT_HEIGHT
		{
			get
			{                
				UltraGridBase grid = this.Grid;
				int val = DpiUtilities.ConvertToScaledDpi ( grid, 16 );
				return val;
			}                
		}	
    
		internal int DATA_ERROR_ICON_DEFAULT_PADDING
		{
			get
			{                
				UltraGridBase grid = this.Grid;
				int val = DpiUtilities.ConvertToScaledDpi ( grid, 2 );
				return val;
			}                
		}	

		internal int DATA_ERROR_ICON_DEFAULT_WIDTH
		{
			get
			{               
				UltraGridBase grid = this.Grid;
				int val = DpiUtilities.ConvertToScaledDpi ( grid, 16 );
				return val;
			}                
		}	

		/// <summary>
		/// The plain expansion indicator scales from 9 logical units, narrower than the 11 used for
		/// the group-by row indicator that follows.
		/// </summary>
		internal int EXPANSION_INDICATOR_WIDTH        
		{
			get
			{                
				UltraGridBase grid = this.Grid;
				return DpiUtilities.ConvertToScaledDpi ( grid, 9 );
			}                
		}	

		internal int GROUPBYROW_EXPANSION_INDICATOR_WIDTH        
		{
			get
			{               
				UltraGridBase grid = this.Grid;
				return DpiUtilities.ConvertToScaledDpi ( grid, 11 );
			}                
		}	      
    
		internal int GROUPBYROW_EXPANSION_INDICATOR_SPACING        
		{
			get
			{                
				UltraGridBase grid = this.Grid;
				return DpiUtilities.ConvertToScaledDpi ( grid, 2 );
			}                
		}	      

		/// <summary>
		/// Unlike its neighbours, this takes its unscaled value from the
		/// DEFAULT_UNSCALTED_GROUPBYROW_INDENT constant rather than a literal, so changing that
		/// constant changes this scaled indent.
		/// </summary>
		internal int GROUPBYROW_INDENT
		{
			get
			{           
				UltraGridBase grid = this.Grid;
				return DpiUtilities.ConvertToScaledDpi ( grid, DEFAULT_UNSCALTED_GROUPBYROW_INDENT );
			}                
		}	      
     
		internal int FILTER_DROPDOWN_BUTTON_ELEMENT_WIDTH
		{
			get
			{                
				UltraGridBase grid = this.Grid;
				return DpiUtilities.ConvertToScaledDpi ( grid, 13 );
			}                
		}	      
      
		internal int FIXED_HEADER_INDICATOR_BUTTON_WIDTH
		{
			get
			{            
				UltraGridBase grid = this.Grid;
				return DpiUtilities.ConvertToScaledDpi ( grid, 11 );
			}                
		}	      

		internal int GROUP_EXPANSIONINDICATOR_PADDING
		{
			get
			{           
				UltraGridBase grid = this.Grid;
				return DpiUtilities.ConvertToScaledDpi ( grid, 2 );
			}                
		}                
        
        internal int HEADER_BUTTON_PADDING
		{
			get
			{            
				UltraGridBase grid = this.Grid;
				return DpiUtilities.ConvertToScaledDpi ( grid, 2 );
			}                
		}	                      
     
		internal int PRE_ROW_SELECTOR_WIDTH
		{
			get
			{               
				UltraGridBase grid = this.Grid;
				return DpiUtilities.ConvertToScaledDpi ( grid, 19 );
			}                
		}	      

		/// <summary>
		/// Private, unlike the other sizes here, yet scaled from the same 19 logical units as
		/// PRE_ROW_SELECTOR_WIDTH.
		/// </summary>
		private int ROW_SELECTOR_WIDTH
		{
			get
			{               
				UltraGridBase grid = this.Grid;
				return DpiUtilities.ConvertToScaledDpi ( grid, 19 );
			}                
		}		      

		internal int ROW_SUMMARIES_BUTTON_WIDTH
		{
			get
			{               
				UltraGridBase grid = this.Grid;
				return DpiUtilities.ConvertToScaledDpi ( grid, 13 );
			}                
		}	      

		/// <summary>
		/// The sort indicator element is square: height and width both scale from 13 logical units.
		/// </summary>
		internal int SORT_INDICATOR_ELEMENT_HEIGHT
		{
			get
			{               
				UltraGridBase grid = this.Grid;
				return DpiUtilities.ConvertToScaledDpi ( grid, 13 );
			}                
		}	      

		internal int SORT_INDICATOR_ELEMENT_WIDTH
		{
			get
			{               
				UltraGridBase grid = this.Grid;
				return DpiUtilities.ConvertToScaledDpi ( grid, 13 );
			}                
		}	      

		internal int SWAP_DROPDOWN_BUTTON_ELEMENT_WIDTH
		{
			get
			{             
				UltraGridBase grid = this.Grid;
				return DpiUtilities.ConvertToScaledDpi ( grid, 13 );                
			}
		}

		/// <summary>
		/// Runs its steps in a fixed order. First it handles font-dependent state through
		/// OnBaseFontChanged. Next it resets the default row selector images, but only when the
		/// layout already has row selector images. It then marks cached style property values
		/// dirty. Last, it disposes the card expansion images and the default data error image.
		/// </summary>
		internal void NotifyDpiChanged ( )
		{
			this.OnBaseFontChanged ( );

            if ( this.HasRowSelectorImages )
                this.RowSelectorImages.ResetDefaultCachedImages ( );

			// Invalidate the cached property values.
			//
			StyleUtils.DirtyCachedPropertyVals ( this );

			// Discard the resources created during painting.
			//
			this.DisposeCardExpansionImages ( );
			this.DisposeDefaultDataErrorImage ( );
		}

		/// <summary>
		/// Each image is disposed and its field set to null, so a repeated call finds nothing to
		/// dispose. DisposeDefaultDataErrorImage follows the same pattern.
		/// </summary>
		internal void DisposeCardExpansionImages ( )
		{
			if ( null != this.cardExpansionImage )
			{
				this.cardExpansionImage.Dispose ( );
				this.cardExpansionImage = null;
			}

			if ( null != this.cardExpansionImageInverse )
			{
				this.cardExpansionImageInverse.Dispose ( );
				this.cardExpansionImageInverse = null;
			}				
		}

		internal void DisposeDefaultDataErrorImage ( )
		{
			if ( null != this.defaultDataErrorImage )
			{
				this.defaultDataErrorImage.Dispose ( );
				this.defaultDataErrorImage = null;
			}				
		}

		/// <summary>
		/// Holds eight appearance property ids. The first six line up in order with the members of
		/// LayoutAppearanceIndex, from Appearance for Default through
		/// NoDataSourceMessageAppearance.
		/// </summary>
		private static readonly PropertyIds[] AppearancePropIds = new PropertyIds[]
		{
			PropertyIds.Appearance,
			PropertyIds.CaptionAppearance,
			PropertyIds.SplitterBarHorizontalAppearance,
			PropertyIds.SplitterBarVerticalAppearance,
			PropertyIds.ScrollbarIntersectionAppearance,
			PropertyIds.NoDataSourceMessageAppearance,
			PropertyIds.NoRowsInDataSourceMessageAppearance,
			PropertyIds.NoVisibleRowsMessageAppearance
		};


		/// <summary>
		/// Orders rows by list position, comparing ancestors first. When both rows have parents,
		/// the parents' order decides, and ListIndex breaks ties. For example, rows whose parents
		/// have ListIndex 2 and 5 sort by 2 and 5 whatever their own indexes. Two rows under the
		/// same parent, or a pair where either has no parent, fall back to their own ListIndex.
		/// </summary>
		internal class ListIndexComparer : System.Collections.Generic.IComparer<UltraGridRow>
		{
			private int AncestorRowIndexComparer( UltraGridRow row1, UltraGridRow row2 )
			{
				UltraGridRow parent1 = row1.ParentRow;

				if (parent1 != null)
				{
					UltraGridRow parent2 = row2.ParentRow;
                     
					if (parent2 != null)
					{
						int iResult = AncestorRowIndexComparer(parent1, parent2 );
                        
						if (iResult != 0)
							return iResult;
					}
				}

				int index1 = row1.ListIndex;
				int index2 = row2.ListIndex;


				if ( index1 < index2 )
					return -1;

				if ( index1 > index2 )
					return 1;

				return 0;
			}

			public int Compare( UltraGridRow row1, UltraGridRow row2 )
			{
				if ( row1 != null && row2 != null )
					return this.AncestorRowIndexComparer( row1, row2 );

				return -1;
			}
		}

		/// <summary>
		/// A Type converter for the Layout that removes the Key property
		/// from the set of browsable properties.
		/// </summary>
		public sealed class LayoutTypeConverter : System.ComponentModel.ExpandableObjectConverter
		{
			/// <summary>
			/// <see cref="System.ComponentModel.TypeConverter.CanConvertTo(ITypeDescriptorContext, Type)"/>
			/// </summary>
			/// <param name="context">Context</param>
			/// <param name="destinationType">destination type</param>
			/// <returns>indicates whether this instance can convert to the specified destination type or not.</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
			{
				// Reporting InstanceDescriptor support is what leads the designer's code
				// serializer to call ConvertTo below; every other destination type goes to the
				// base converter.
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				{
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts to the specified destination type
			/// </summary>
			/// <remarks>
			/// The design time serialization code which uses reflection to get the value of the currently displayed value of this UltraGridLayout
			/// and combines it with the method that is used to instantiate it (System.ComponentModel.Design.Serialization.InstanceDescriptor)
			/// to serialize it at design time will serialize it with a Key if its non-null.
			/// <seealso cref="System.ComponentModel.Design.Serialization.InstanceDescriptor"/>
			/// </remarks>
			/// <param name="context">Context</param>
			/// <param name="culture">Culture</param>
			/// <param name="value">instance of UltraGridLayout</param>
			/// <param name="destinationType">destination type</param>
			/// <returns>InstanceDescriptor</returns>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == null)
				{
					throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_20"));
				}
				// Chooses the constructor from the Key. A non-empty Key such as "Main" yields a
				// descriptor for new UltraGridLayout("Main"), while a null or empty Key uses the
				// parameterless constructor. The false argument marks the descriptor as
				// incomplete, so the designer serializer goes on to write the layout's other
				// properties after construction. If the wanted constructor is not found, or the
				// value is not a layout, the base converter handles the call.
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is UltraGridLayout)
				{
					UltraGridLayout objectToCovert = (UltraGridLayout)value;
					bool usesCTORWithKey = null != objectToCovert.Key && objectToCovert.Key.Length > 0 ? true : false;
					System.Reflection.ConstructorInfo ctor = usesCTORWithKey
						? typeof(UltraGridLayout).GetConstructor(new Type[]{typeof(string)})
						: typeof(UltraGridLayout).GetConstructor(new Type[]{});
					if (ctor != null)
					{
						if (usesCTORWithKey)
						{
							return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctor, new object[]{objectToCovert.Key}, false);
						}
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctor, new object[]{}, false);
					}
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		/// <summary>
		/// A Type converter for the DisplayLayout that removes the properties that
		/// aren't supported on a UltraDropDown.
		/// </summary>
		public sealed class DisplayLayoutTypeConverter : System.ComponentModel.ExpandableObjectConverter
		{
			/// <summary>
			/// <see cref="System.ComponentModel.TypeConverter.GetProperties(ITypeDescriptorContext, object, Attribute[])"/>
			/// </summary>
			/// <param name="context">Context</param>
			/// <param name="value">UltraGridLayout instance</param>
			/// <param name="attributes">Attributes</param>
			/// <returns>Properties</returns>
			public override System.ComponentModel.PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) 
			{
				// Filters only layouts whose grid is an UltraDropDownBase; for any other grid, or
				// a null collection, the base collection is returned as is. Filtering takes two
				// passes. The first counts unsupported properties so the array can be sized
				// exactly: 40 properties with 3 matches gives an array of 37. The second pass
				// copies the remaining properties in their original order.
				System.ComponentModel.PropertyDescriptorCollection pdc = base.GetProperties(context, value, attributes);
				UltraGridLayout uGridLayout = value as UltraGridLayout;
				if (pdc != null
					&& uGridLayout != null
					&& uGridLayout.grid is UltraDropDownBase)
				{										
					int notSupportedCount = 0;
					for (int i = 0; i < pdc.Count; i++)
					{
						if (FilterOutProperty(pdc[i]))
							notSupportedCount++;
					}

					PropertyDescriptor[] filteredProps = new PropertyDescriptor[pdc.Count - notSupportedCount];
					int j = 0;
					for (int i = 0; i < pdc.Count; i++)
					{
						if (FilterOutProperty(pdc[i]))
							continue;
						filteredProps[j++] = pdc[i];
					}
					
					return new System.ComponentModel.PropertyDescriptorCollection(filteredProps);
				}
				return pdc;
			}

			/// <summary>
			/// Matches on DisplayName rather than Name, by exact case-sensitive comparison against
			/// these twelve strings. A property whose display name differs from all twelve stays
			/// visible.
			/// </summary>
			private static bool FilterOutProperty(PropertyDescriptor pd)
			{
				string displayName = pd.DisplayName;
				switch (displayName)
				{
					case "AddNewBox":
					case "GroupByBox":
					case "InterBandSpacing":
					case "Key":
					case "MaxColScrollRegions":
					case "MaxRowScrollRegions":
					case "RowConnectorColor":
					case "RowConnectorStyle":
					case "TabNavigation":
					case "ValueLists":
					case "ViewStyle":
					case "ViewStyleBand":
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// A combo editor whose text-box mouse wheel scrolls an open filter-operator list instead
		/// of doing the default.
		/// </summary>
		private class FilterOperandEditorWithCombo : EditorWithCombo
		{
			internal FilterOperandEditorWithCombo()
				: base()
			{ }

			/// <summary>
			/// The wheel is sent to the list, skipping the base behaviour, only when all of these
			/// hold. The editor must be in edit mode inside a FilterCellUIElement whose cell is an
			/// UltraGridFilterCell. That column's filter-operator value list must be a ValueList,
			/// and it must be dropped down. Every other case falls through to
			/// base.OnTextBoxMouseWheel.
			/// </summary>
			protected override void OnTextBoxMouseWheel(System.Windows.Forms.MouseEventArgs e)
			{
				EmbeddableUIElementBase elementBeingEdited = this.IsInEditMode ? this.ElementBeingEdited : null;
				if (elementBeingEdited != null)
				{ 					
					FilterCellUIElement filterCellElement = (FilterCellUIElement)elementBeingEdited.GetAncestor(typeof(FilterCellUIElement));
					UltraGridFilterCell cell = filterCellElement != null ? filterCellElement.Cell as UltraGridFilterCell : null;
					if (cell != null)
					{
						Infragistics.Win.ValueList vl = cell.Column.FilterOperatorEditorOwnerInfo.GetValueList(cell) as Infragistics.Win.ValueList;
						if (vl != null && ((IValueList)vl).IsDroppedDown)
						{
							vl.ProcessOnMouseWheel(e);
							return;
						}
					}
				}

				base.OnTextBoxMouseWheel(e);
			}			
		}

		/// <summary>
		/// Compares two rows based on how they are related to each other (ancestors and descendants)
		/// </summary>
		private class RowComparerByRelation : System.Collections.Generic.IComparer<UltraGridRow>
		{
			private int CompareHelper( UltraGridRow x, UltraGridRow y, bool sameLevelRowsComparisonOnly )
			{
				// Order the descendants so they are get sorted after their ancestors.
				// E.g. if there is a grid with 3 levels, after sorting the rows would 
				// be x = [ 0, 0, 0 ], y = [ 0, 0, 1 ] and z = [ 0, 1, 0 ] where x, y, z are 
				// rows in level 0, 1, and 2 respectively.
				// 
				UltraGridRow parent = x.ParentRow;
				if ( null != parent )
				{
					// x's parent is compared with y in same-level-only mode. A level difference at
					// that step yields 0 instead of an order, and the comparison moves on.
					int compareResult = this.CompareHelper( parent, y, true );
					if ( 0 != compareResult )
						return compareResult;
				}

				UltraGridRow yParent = y.ParentRow;
				if ( null != yParent )
				{
					int compareResult = this.CompareHelper( x, yParent, true );
					if ( 0 != compareResult )
						return compareResult;
				}
				// Example: for a child row x of parent A, comparing x with A reaches A against A,
				// which gives 0. The levels 1 and 0 then give 1, so the child sorts after its
				// parent. For x under A with Index 0 and a top-level row B with Index 1, A against
				// B gives -1 at the Index step, so x sorts before B.
				int tmpInt = x.OverallHierarchyLevel;
				int compareVal = tmpInt.CompareTo( y.OverallHierarchyLevel );
				if ( 0 != compareVal )
				{
					// A level difference decides the order only at the outermost call. During
					// ancestor steps it is ignored, so that level alone cannot settle the order
					// between rows on different branches.
					if ( false == sameLevelRowsComparisonOnly )
						return compareVal;

					return 0;
				}

				tmpInt = x.Index;

				return tmpInt.CompareTo( y.Index );
			}

			public int Compare( UltraGridRow x, UltraGridRow y )
			{
				if ( x == y )
					return 0; // The references could be same or both null.
				else if ( x == null ) // Treat null as a value less than the y.
					return -1;
				else if ( y == null )
					return 1;
				return this.CompareHelper( x, y, false );
			}
		}

		/// <summary>
		/// Hidden starts null and HierarchicalLevel starts at -1, which its constant names unset.
		/// The properties store and return values without checks.
		/// </summary>
		internal class CachedBandInfo
		{
			#region Hidden

			private Nullable<bool> hidden;

			public Nullable<bool> Hidden
			{
				get { return hidden; }
				set { hidden = value; }
			}

			#endregion // Hidden

			#region HierarchicalLevel

			private const int HierarchicalLevelUnset = -1;
			private int hierarchicalLevel = CachedBandInfo.HierarchicalLevelUnset;

			public int HierarchicalLevel
			{
				get { return hierarchicalLevel; }
				set { hierarchicalLevel = value; }
			}

			#endregion // HierarchicalLevel
		}

		/// <summary>
		/// ScrollCount starts at -1, named unset by its constant, and accepts any value without
		/// checks.
		/// </summary>
		internal class CachedChildBandsInfo
		{
			#region ScrollCount

			private const int ScrollCountUnset = -1;
			private int scrollCount = CachedChildBandsInfo.ScrollCountUnset;

			public int ScrollCount
			{
				get { return scrollCount; }
				set { scrollCount = value; }
			}

			#endregion // ScrollCount
		}

		/// <summary>
		/// Every int field starts at -1, named unset by its constant. The properties store and
		/// return values without checks.
		/// </summary>
		internal class CachedRowInfo
		{
			private const int BaseHeightUnset = -1;
			private int baseHeight = CachedRowInfo.BaseHeightUnset;

			private const int RowSpacingBeforeUnset = -1;
			private int rowSpacingBefore = CachedRowInfo.RowSpacingBeforeUnset;

			private const int RowSpacingAfterUnset = -1;
			private int rowSpacingAfter = CachedRowInfo.RowSpacingAfterUnset;

			#region BaseHeight

			public int BaseHeight
			{
				get { return baseHeight; }
				set { baseHeight = value; }
			}

			#endregion // BaseHeight

			#region RowSpacingBefore

			public int RowSpacingBefore
			{
				get { return rowSpacingBefore; }
				set { rowSpacingBefore = value; }
			}

			#endregion // RowSpacingBefore

			#region RowSpacingAfter

			public int RowSpacingAfter
			{
				get { return rowSpacingAfter; }
				set { rowSpacingAfter = value; }
			}

			#endregion // RowSpacingAfter

			#region ScrollCount

			private const int ScrollCountUnset = -1;
			private int scrollCount = CachedRowInfo.ScrollCountUnset;

			public int ScrollCount
			{
				get { return scrollCount; }
				set { scrollCount = value; }
			}

			#endregion // ScrollCount
		}

		/// <summary>
		/// Default is 0 and each member after it is one higher, so NoDataSourceMessageAppearance is
		/// 5.
		/// </summary>
		internal enum LayoutAppearanceIndex
		{
			Default = 0,
			Caption,
			SplitterBarHorizontalAppearance,
			SplitterBarVerticalAppearance,
			ScrollbarIntersectionAppearance,
			NoDataSourceMessageAppearance
		}

		/// <summary>
		/// Held as object, so the value 1 is boxed once when the class is initialized and that same
		/// box is shared by all layouts.
		/// </summary>
		private static object ONE = 1;
	}
}
