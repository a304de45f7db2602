#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Printing;
using Infragistics.Win.CalcEngine;
using System.Windows.Forms;
using System.Resources;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Shared.Serialization;

using System.Diagnostics.CodeAnalysis;

#endregion // Using directives

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Base class for the grid's embeddable editor owners.
	/// </summary>
	internal abstract class GridEmbeddableEditorOwnerInfoBase : EmbeddableEditorOwnerBase
	{
		#region Private Vars

		protected UltraGridColumn	column;
		protected UltraGridBand		band;
		
		// We need to be able to get at the layout directly, since the Grid isn't 
		// guaranteed to point at the layout.
		//
		protected UltraGridLayout	layout;

		/// <summary>
		/// When set, OnEditorBeforeEnterEditMode returns true immediately and skips all of the
		/// grid's activation logic.
		/// </summary>
		internal bool dontHandleOnBeforeEnterEditMode;

		// Cache the isPrinting value. This method could be called hundreds of times during
		// print / print preview.
		// Put -1 as the default so we can be sure which state it is in.
		//
		private int cached_IsPrinting = -1;

		#endregion // Private Vars	
		
		#region Constructor

		/// <summary>
		/// The owner is tied to one column. band and layout are captured at construction, so they
		/// no longer follow the column if it changes band or layout later.
		/// </summary>
		internal GridEmbeddableEditorOwnerInfoBase( UltraGridColumn column )
		{
			this.column = column;
			this.band = column.Band;

			// We need to be able to get at the layout directly, since the Grid isn't 
			// guaranteed to point at the layout.
			//
			this.layout = this.band.Layout;
			GridUtils.ValidateNull( this.layout );
		}

		#endregion // Constructor

		#region Internal Properties

		internal UltraGridColumn Column
		{
			get { return this.column; }
		}

		internal UltraGridBand Band
		{ 
			// Unlike the cached band field, this re-reads column.Band on every access.
			get { return this.column.Band; }
		}

		// We need to be able to get at the layout directly, since the Grid isn't 
		// guaranteed to point at the layout.
		//
		internal UltraGridLayout Layout
		{ 
			get { return this.layout; }
		}

		internal UltraGridBase Grid
		{ 
			get { return this.layout.Grid; }
		}
		#endregion // Internal Properties

		#region Internal static utility methods

		/// <summary>
		/// Returns the cell only if the row has already allocated it for this column. It never
		/// creates one. Returns null when the owner is not a grid owner or when no row can be
		/// resolved.
		/// </summary>
		internal static UltraGridCell GetCellIfAllocatedFromOwnerContext( object owner, object ownerContext )
		{
			GridEmbeddableEditorOwnerInfoBase geeoib = owner as GridEmbeddableEditorOwnerInfoBase;
			if ( null == geeoib || null == geeoib.Column )
				return null;

			UltraGridRow row = GetRowFromOwnerContext( ownerContext );

			if ( null == row )
				return null;

			return row.GetCellIfAllocated( geeoib.Column );
		}

		/// <remarks>
		/// <see cref="GridEmbeddableEditorOwner"/>
		/// </remarks>
		internal static object GetOwnerContext( CellUIElementBase cellElement )
		{			
			// The cell element itself serves as the owner context. The static helpers below unwrap
			// it again.
			return cellElement;
		}

		/// <summary>
		/// Gets the row from the owner context. It may be a cell element, a row, a cell
		/// or a wrapped context around an element. For example, ToolTipOwnerContext.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		internal static UltraGridRow GetRowFromOwnerContext( object ownerContext )
		{
			// Lookup order is: cell element, then row, then merged cell element, then any wrapped
			// element's row context, then a cell. The first match wins, and null is returned when
			// none apply.
			CellUIElementBase cellElem = ownerContext as CellUIElementBase;
			if ( null != cellElem )
				return cellElem.Row;

			UltraGridRow row = ownerContext as UltraGridRow;
			if ( null == row )
			{
				MergedCellUIElement mergedCellElement = GetWrappedElement( ownerContext ) as MergedCellUIElement;

				if ( null != mergedCellElement )
					row = mergedCellElement.Row;

				if ( null == row )
				{
					UIElement elem = GridEmbeddableEditorOwnerInfoBase.GetWrappedElement( ownerContext );
						
					if ( null != elem )
						row = (UltraGridRow)elem.GetContext( typeof( UltraGridRow ), true );

					if ( null == row )
					{
						UltraGridCell cell = ownerContext as UltraGridCell;
						if ( null != cell )
							row = cell.Row;
					}
				}
			}

			return row;
		}


		/// <summary>
		/// Gets the wrapped grid element. Simply returns ownerContext itself if its already a
		/// UIElement otherwise tries to further unwrap it.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		internal static UIElement GetWrappedElement( object ownerContext )
		{
			// ToolTipOwnerContext can wrap another context, so unwrapping recurses until it
			// reaches a UIElement or something that is neither.
			UIElement wrappedElement = ownerContext as UIElement;

			if ( null == wrappedElement )
			{
				ToolTipOwnerContext tipContext = ownerContext as ToolTipOwnerContext;

				if ( null != tipContext )
					wrappedElement = GetWrappedElement( tipContext.ownerContext );
			}

			return wrappedElement;
		}

		internal static CellUIElementBase GetWrappedCellElement( object ownerContext )
		{
			CellUIElementBase celUIElement = ownerContext as CellUIElementBase;
			
			if ( null == celUIElement )
				celUIElement = GetWrappedElement( ownerContext ) as CellUIElementBase;

			return celUIElement;
		}

		private static RowColRegionIntersectionUIElement InternalGetRCRIntersectionElemHelper( object ownerContext )
		{
			UIElement wrappedElement = GetWrappedElement( ownerContext );

			if ( null == wrappedElement )
				return null;

			// Returns null when the context is not inside a row/column scroll region intersection
			// element, which is the case for a tooltip preview detached from the grid.
			return (RowColRegionIntersectionUIElement)wrappedElement.GetAncestor( typeof( RowColRegionIntersectionUIElement ) );
		}

		internal static RowScrollRegion GetRowScrollRegion( object ownerContext )
		{
			RowColRegionIntersectionUIElement elem = InternalGetRCRIntersectionElemHelper( ownerContext );

			return null != elem ? elem.RowScrollRegion : null;
		}

		internal static ColScrollRegion GetColScrollRegion( object ownerContext )
		{
			RowColRegionIntersectionUIElement elem = InternalGetRCRIntersectionElemHelper( ownerContext );

			return null != elem ? elem.ColScrollRegion : null;
		}
		#endregion // Internal static utility methods

		#region Internal methods
	
		/// <summary>
		/// Any region that cannot be derived from the context falls back to the grid's active row
		/// or column scroll region.
		/// </summary>
		internal RowColRegionIntersectionUIElement GetRCRIntersectionElem( object ownerContext )
		{
			RowScrollRegion rsr = GetRowScrollRegion( ownerContext );
			ColScrollRegion csr = GetColScrollRegion( ownerContext );

			if ( null == rsr )
				rsr = this.Grid.ActiveRowScrollRegion;
			if ( null == csr )
				csr = this.Grid.ActiveColScrollRegion;

			UIElement rootElem = this.Layout.UIElementInternal;
			if ( null == rootElem )
				return null;

			return (RowColRegionIntersectionUIElement)rootElem.GetDescendant( typeof( RowColRegionIntersectionUIElement ), new object[] { rsr, csr } );
		}

		#endregion // Internal methods

		#region EmbeddableEditorOwnerBase methods

		/// <summary>
		/// Gets DesignMode in case of the designer.
		/// </summary>
		/// <remarks>
		/// <para>Note: Do not overhide the property if <see cref="GetControl"/> returns a control. In such cases the
		/// editor will use the <see cref="System.Windows.Forms.Control.DesignMode"/> property of the Control.</para>
		/// </remarks>
		public override bool DesignMode
		{
			get
			{
				UltraGridBase grid = this.Grid;
				return null != grid && grid.DesignMode;
			}
		}

		/// <summary>
		/// Gets the control the editor embeddable element is in. Returns a control that will be 
		/// used to get handle, and other properties such as TextRenderingMode, ImageList, Settings etc... of.
		/// </summary>
		/// <param name="ownerContext">The owner context</param>
		/// <returns>A control or null if one is not available.</returns>
		public override System.Windows.Forms.Control GetControl( object ownerContext )
		{
			// The editor container control is always returned, whatever the owner context.
			return this.Grid.EditorContainerControl;
		}

		/// <summary>
		/// Overriden. Returns the band's resolved cell padding.
		/// </summary>
		/// <param name="ownerContext">The owner context.</param>
		/// <param name="padding">The padding size that's either resolved or predefined in context of the owner context.</param>
		/// <returns>True if the padding is resolved</returns>
		public override bool GetPadding( object ownerContext, out Size padding ) 
		{
			// Padding is the same value horizontally and vertically. For example, a resolved
			// padding of 2 gives Size(2, 2).
			int p = this.band.CellPaddingResolved;
			padding = new Size( p, p );
			return true;
		}

		/// <summary>
		/// Gets a boolean value indicating whether the embeddable element is to be treated as if
		/// it was enabled.
		/// </summary>
		/// <param name="ownerContext">The owner context</param>
		/// <returns>True if the element is to be treated as if it was enabled, false otherwise.</returns>
		public override bool IsEnabled( object ownerContext )
		{
			// An element that cannot be resolved counts as disabled, and IsReadOnly then reports
			// it as read only.
			UIElement wrappedElement = GetWrappedElement( ownerContext );

			if ( null != wrappedElement )
				return wrappedElement.Enabled;
			
			// If we can't get hold of the grid element then return false.
			//
			return false;
		}

		/// <summary>
		/// Gets a boolean value indicating whether the embeddable element is to be treated as if
		/// it was in a read only state. 
		/// </summary>
		/// <param name="ownerContext">The owner context</param>
		/// <returns>True if the element is to be treated as if it was read only, false otherwise.</returns>
		public override bool IsReadOnly( object ownerContext )
		{
			return ! this.IsEnabled( ownerContext );
		}

		/// <summary>
		/// Returns true if the key is mapped to an action of the grid.
		/// </summary>
		/// <param name="keyDataArg">The key data.</param>
		/// <param name="element">Embeddable element the editor owns.</param>
		/// <returns>True if the key is mapped otherwise false.</returns>
		public override bool IsKeyMapped( Keys keyDataArg, EmbeddableUIElementBase element )
		{
			// Only UltraGrid has key action mappings. Other grid kinds never claim keys, so the
			// editor handles them itself.
			if ( null == this.Column || !( this.Column.Layout.Grid is UltraGrid ) )
				return false;

			UltraGrid gridTmp = this.Column.Layout.Grid as UltraGrid;

			// Ignore key presses with the Alt modifier.
			if ( ( Keys.Alt & keyDataArg ) == Keys.Alt )
				return false;

			// The mapping depends on the grid's current state flags, so the same key can be mapped
			// in one state and unmapped in another.
			bool mapped = gridTmp.KeyActionMappings.IsKeyMapped( keyDataArg, gridTmp.GetCurrentState( ) );

			return mapped;
		}

		/// <remarks>
		/// <para><seealso cref="OnLeaveEditor"/></para>
		/// </remarks>
		public override void OnEnterEditor( EmbeddableEditorBase editor )
		{
		}

		/// <summary>
		/// Called when the editor is left.
		/// </summary>
		/// <param name="editor"></param>
		public override void OnLeaveEditor( EmbeddableEditorBase editor )
		{
		}

		/// <summary>
		/// Passes a mouse down on the embeddable element on to the merged cell or cell element containing it.
		/// </summary>
		/// <param name="embeddableElem">The embeddable element.</param>
		/// <param name="e">The mouse down event arguments.</param>
		public override void OnEditorMouseDown( EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e )
		{
			// A merged cell element handles the mouse down itself. Otherwise the event goes to the
			// nearest enclosing cell element, and is dropped when there is none.
			object ownerContext = embeddableElem.OwnerContext;

			MergedCellUIElement mergedCellElem = ownerContext as MergedCellUIElement;
			if ( null != mergedCellElem )
			{
				mergedCellElem.OnEmbeddableElementMouseDown( this, e );
				return;
			}

			UIElement wrappedElement = GetWrappedElement( ownerContext );
			CellUIElementBase cellElem = null != wrappedElement
				? (CellUIElementBase)wrappedElement.GetAncestor( typeof( CellUIElementBase ) )
				: null;

			if ( null != cellElem )
				cellElem.OnEmbeddableElementMouseDown( this, e );
		}

		/// <summary>
		/// Overriden. Called right before an embeddable editor enters the edit mode in 
		/// response to a user interaction.
		/// </summary>
		/// <param name="ownerContext">Owner context representing a cell element.</param>
		/// <returns>Return true to make the editor not enter the edit mode, false to allow it to enter the edit mode.</returns>
		/// <remarks>
		/// <para class="body">If the grid that the editor belongs to is in edit mode when this occurs then the
		/// grid will not handle activating the editor nor setting the focus since the grid
		/// assumes that the editor will takeover handling the focus and activating.</para>
		/// </remarks>
		protected internal override bool OnEditorBeforeEnterEditMode( EmbeddableEditorBase editor, EmbeddableUIElementBase embeddableElement )
		{
			// Returning true tells the editor not to enter edit mode by itself; after the checks
			// below, the grid either has entered edit mode itself or has hooked into the editor.
			if ( this.dontHandleOnBeforeEnterEditMode )
				return true;

			// Some validations.
			//
			if ( editor != embeddableElement.Editor )
				throw new InvalidOperationException( "Embeddable element's Editor does not match the editor parameter of OnEditorBeforeEnterEditMode." );

			if ( this != embeddableElement.Owner )
				throw new InvalidOperationException( "Embeddable element's Owner does not match the owner OnEditorBeforeEnterEditMode method is called on." );

			UltraGridRow row = GetRowFromOwnerContext( embeddableElement.OwnerContext );

			if ( null == row )
				throw new InvalidOperationException( "Invalid onwer context on the embeddable element." );
			
			// The context's row may belong to another band that shares this editor, and such rows
			// are declined.
			if ( row.Band != this.Band )
				return false;

			UltraGridCell cell = row.Cells[ this.column ];

			if ( null == cell )
				return false;

			UltraGrid gridTmp = this.Layout.Grid as UltraGrid;

			if ( null == gridTmp )
				throw new NotSupportedException( ResourceStrings.GetString("LE_V2_NotSupportedException_309") );
				
			#region Skip Designmode

			// Skip if its design mode.
			//
			if ( gridTmp.DesignMode )
				return false;

			#endregion // Skip if its design mode

			#region Clear Other Selections

			// If there are active row /col / band selections elsewhere, then clear all 
			// the selections and return.
			//
			bool changedSelection = gridTmp.ClearAllSelected( );

			// Clearing other selections consumes this click. The editor only enters edit mode on a
			// later interaction.
			if ( changedSelection )
				return false;

			#endregion // Clear Other Selections

			#region Verify LevelsAndRestrictions

			// Verify LevelsAndRestrictions on the cell.
			//
			if ( ! cell.CanEnterEditMode )
				return false;

			#endregion // Verify LevelsAndRestrictions

			#region Set RowScrollRegion And ColScrollRegion

			// Use the row scroll regions and col scroll regions of the element.
			//
			RowScrollRegion newActiveRowScrollRegion  = GetRowScrollRegion( embeddableElement.OwnerContext );
			ColScrollRegion newActiveColScrollRegion  = GetColScrollRegion( embeddableElement.OwnerContext );

			// Setting the active regions can be refused, for example by a cancelled event handler.
			// Any mismatch afterwards aborts activation.
			gridTmp.ActiveRowScrollRegion = newActiveRowScrollRegion;
			gridTmp.ActiveColScrollRegion = newActiveColScrollRegion;

			if ( gridTmp.ActiveRowScrollRegion != newActiveRowScrollRegion ||
				gridTmp.ActiveColScrollRegion != newActiveColScrollRegion  )
				return false;

			#endregion // Set RowScrollRegion And ColScrollRegion

			// Verify that the embeddable ui element being activated owns the matching editor.
			// 
			bool isFilterCellOperatorElem = null != embeddableElement.GetAncestor( typeof( FilterOperatorUIElement ) );
			// The filter operator element has its own editor, separate from the cell's resolved
			// editor, so each is checked against its own source.
			if ( isFilterCellOperatorElem )
			{
				if ( editor != this.column.FilterOperatorEditorOwnerInfo.GetEditor(embeddableElement.OwnerContext)) 
					return false;
			}
			else
			{
				if ( cell.EditorResolved != editor )
					return false;
			}

			// Set the active cell
			//
			gridTmp.ActiveCell = cell;
			if ( cell != gridTmp.ActiveCell )
				return false;

			if ( isFilterCellOperatorElem )
			{
				// The filter operator path enters edit mode through the cell. Returning false when
				// EnterEditMode returns true follows that method's own return convention, which is
				// not defined here.
				if ( cell.EnterEditMode( false ) )
					return false;
			} 
			else
			{
				// For ordinary cells the layout hooks into the editor so the grid follows its edit
				// session, and the editor activates itself.
				this.Layout.HookIntoEditor( editor );
			}

			return true;
		}

		/// <summary>
		/// Returns an imagelist associated with the embeddable element. Right now DropDownButton
		/// uses this to retreive the image associated with its arrow bitmap type.
		/// </summary>
		/// <param name="ownerContext">Owner's context.</param>
		/// <returns>Returns an image list.</returns>
		public override System.Windows.Forms.ImageList GetImageList( object ownerContext )
		{
			UltraGridBase grid = this.Grid;

			return null != grid ? grid.ImageList : base.GetImageList( ownerContext );
		}

		/// <summary>
		/// Called when GDI editor object determines whether the editor is active either by checking
		/// the DrawAsActive or by checking dirty cells. Overriden.
		/// </summary>
		/// <param name="ownerContext">The owner context.</param>
		/// <returns>Returns false. Grid determines the active state.</returns>
		public override bool ShouldDrawFocus( object ownerContext )
		{
			// The grid draws cell focus, so the editor never draws it. This is also why
			// AccessibilityNotifyClients raises focus events on the editor's behalf.
			return false;
		}

		/// <remarks>
		/// <para>Notifies clients about the specified accessible event through the grid.</para>
		/// </remarks>
		public override void AccessibilityNotifyClients( object ownerContext, AccessibleEvents eventId )
		{
			// Since we return false from ShouldDrawFocus, the embeddable ui element won't fire
			// up the focus events. Instead UltraGrid will perform the Accessibility API tasks for
			// embedded editors.
			//
			if ( eventId == AccessibleEvents.Focus && ! this.Grid.Focused )
				return;

			this.Grid.AccessibilityNotifyClientsInternal( eventId, 0 );
		}

		/// <summary>
		/// Returns the context menu for the embeddable element that the owner can choose
		/// to allocate.
		/// </summary>
		/// <param name="ownerContext">The owner context.</param>
		/// <returns>If a context menu is provided then returns the context menu otherwise null.</returns>
		/// <seealso cref="EmbeddableElementBase.ContextMenu"/>
		public override System.Windows.Forms.ContextMenu GetContextMenu( object ownerContext ) 
		{
			UltraGridBase grid = this.Grid;

			return null != grid && null != grid.ContextMenu ? grid.ContextMenu : base.GetContextMenu( ownerContext );
		}

		/// <summary>
		/// Returns the context menu strip for the embeddable element that the owner can choose
		/// to allocate.
		/// </summary>
		/// <param name="ownerContext">The owner context.</param>
		/// <returns>If a context menu strip is provided then returns it otherwise null.</returns>
		public override System.Windows.Forms.ContextMenuStrip GetContextMenuStrip( object ownerContext ) 
		{
			UltraGridBase grid = this.Grid;

			return null != grid && null != grid.ContextMenuStrip ? grid.ContextMenuStrip : base.GetContextMenuStrip( ownerContext );
		}

		/// <summary>
		/// Gets a boolean value indicating whether the embeddable element is to be treated as
		/// if it was vertical.
		/// </summary>
		/// <param name="ownerContext">The owner context</param>
		/// <returns>True if the element is to be treated as if it was vertical, false otherwise.
		/// Always returns false in this implementation.</returns>
		public override bool IsVertical( object ownerContext )
		{
			return false;
		}
		
		/// <summary>
		/// Determines whether the specfied embeddable element should go into an edit mode when
		/// clicked on.
		/// </summary>
		/// <param name="ownerContext">The owner context.</param>
		/// <returns>Always false; the grid handles the click action on cells.</returns>
		public override bool EnterEditModeOnClick( object ownerContext )
		{
			return false;
		}

		/// <summary>
		/// Determines whether a border needs to be painted around element having the specified
		/// owner context and bounds.
		/// </summary>
		/// <param name="ownerContext">The owner context.</param>
		/// <param name="borderStyle">UIElementBorderStyle enum value to set based on what border needs to be painted, if any.</param>
		/// <returns>True if a border is to be painted, false otherwise.</returns>
		public override bool GetBorderStyle( object ownerContext, out UIElementBorderStyle borderStyle )
		{
			borderStyle = UIElementBorderStyle.None;
			return true;
		}

		/// <summary>
		/// Returns a boolean indicating whether an editor having the specified owner context would 
		/// be using the default cursor.
		/// </summary>
		/// <param name="ownerContext">The owner context.</param>
		/// <returns>
		/// True if the editor having the specified owner context would be using the default cursor,
		/// false otherwise.
		/// </returns>
		public override bool UseDefaultEditorCursor( object ownerContext )
		{
			return false;
		}

		/// <summary>
		/// Returns a cached Graphics object that is good for calculating the text size etc...
		/// </summary>
		/// <param name="ownerContext">Owner context.</param>
		/// <returns></returns>
		public override System.Drawing.Graphics GetCachedGraphics( object ownerContext ) 
		{
			return this.Layout.GetCachedGraphics( );
		}

		/// <summary>
		/// Releases the cached target graphics.
		/// </summary>
		/// <param name="gr">Target graphics to release.</param>
		public override void ReleaseCachedGraphics( System.Drawing.Graphics gr ) 
		{
			this.Layout.ReleaseCachedGraphics( gr );
		}

		/// <summary>
		/// Determines whether overflow indicator (the O- arrow, and tooltip) are to be
		/// drawn indicating to the user that the text associated with the embeddable element
		/// doesn't fit within the elements rect. 
		/// </summary>
		/// <param name="ownerContext">Owner context</param>
		/// <param name="showOverflowIndicator">True if overflow glyph is to be drawn. False otherwise.</param>
		/// <param name="showToolTip">True if tooltip is to be shown.</param>
		/// <param name="indicatorImage">The image that is to be drawn to indicate the overflow.</param>
		public override void ShouldShowOverflowIndicator( object ownerContext, out bool showOverflowIndicator, out bool showToolTip, out System.Drawing.Image indicatorImage )
		{
			base.ShouldShowOverflowIndicator( ownerContext, out showOverflowIndicator, out showToolTip, out indicatorImage );
			// The base decides on the overflow glyph, but its tooltip is always turned off here.
			showToolTip = false;
		}

		/// <summary>
		/// Resolves the appearance for the specified embeddable element having the owner context.
		/// </summary>
		/// <param name="ownerContext">The owner context.</param>
		/// <param name="appearance">Default appearance data that will get overriden as the appearance
		/// gets resolved.</param>
		/// <param name="requestedProps">Flags indicating which properties the caller is interested
		/// in.</param>
		/// <param name="area">The area of the editor to resolve.</param>
		/// <param name="hotTracking">Identifies whether to get the hot tracking appearance.</param>
		/// <param name="customArea"></param>
		/// <returns>True if the properties have been resolved otherwise false.</returns>
		public override bool ResolveAppearance( object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea )
		{
			// Public callers always resolve as non-proxy. The internal overload can be reached
			// with a row-only context for proxy elements.
			return ResolveAppearance(ownerContext, ref appearance, ref requestedProps, area, hotTracking, customArea, false);
		}

		// This allows us to track when we are resolving for a generic proxy element.
		//
		internal bool ResolveAppearance( object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea, bool isProxyResolution )
		{
			if ( EmbeddableEditorArea.Text == area || EmbeddableEditorArea.Default == area )
			{
				UltraGridRow row = GetRowFromOwnerContext( ownerContext );
				bool wantsCursorResolved = AppearancePropFlags.Cursor == ( AppearancePropFlags.Cursor & requestedProps );

				// A merged cell context is not a cell element, so merged cells take the first
				// branch and resolve through the merged element.
				CellUIElementBase cellUIElement = GridEmbeddableEditorOwnerInfoBase.GetWrappedCellElement( ownerContext );
				MergedCellUIElement mergedCellUIElement = ownerContext as MergedCellUIElement;

				if (cellUIElement == null && mergedCellUIElement != null)
				{
					mergedCellUIElement.ResolveAppearance( ref appearance, ref requestedProps );
				}
					// For proxy resolution we will not have the cell/cellelement/etc but we
					// should use the row to resolve the appearance.
					//
				else if (isProxyResolution)
				{
					// The proxy path uses only the row. It throws if the context yields no row, so
					// proxy callers must supply a context that resolves to a row.
					row.ResolveCellAppearance( this.column, ref appearance, ref requestedProps, true, false, ForceActive.None, false, false, false, true );
				}
				else
				{
					// Column hot tracking only counts when row hot tracking is on. For example,
					// with the row not hot-tracked, both flags stay false whatever isMouseOverCell
					// says.
					bool cellHottrack = null != cellUIElement && GridUtils.IsRowHotTracking(cellUIElement);
					bool cellOrColumnHottrack = cellHottrack && GridUtils.IsHotTracking(cellUIElement, cellUIElement.isMouseOverCell);

					// No hottrack appearance should apply when previewing
					if ( cellHottrack && ownerContext is ToolTipOwnerContext )
						cellHottrack = cellOrColumnHottrack = false;

					this.Layout.ResolvedCachedCellAppearance( row,
						this.column,
						ref appearance, 
						ref requestedProps, 
						cellOrColumnHottrack, 
						cellHottrack );
				}

				// If the cursor was requested and the grid is not an UltraGrid, use the default cursor.
				//
				if ( wantsCursorResolved )
				{
					if ( this.column.Layout == null || !( this.column.Layout.Grid is UltraGrid ) )
					{
						// The cursor flag is checked again because the resolution above may
						// already have satisfied and cleared it. XOR here just clears the bit that
						// was confirmed set.
						if ( AppearancePropFlags.Cursor == ( AppearancePropFlags.Cursor & requestedProps ) )
						{
							appearance.Cursor = Cursors.Default;
							requestedProps = requestedProps ^ AppearancePropFlags.Cursor;
						}
					}
				}

				return true;
			}
				// To paint literals in the edit space
				//
			else if ( EmbeddableEditorArea.MaskLiterals == area )
			{
				this.Column.ResolveMaskLiteralsAppearance( ref appearance, ref requestedProps );
				return true;
			}
			else if ( EmbeddableEditorArea.Button == area )
			{
				UltraGridRow row = GetRowFromOwnerContext( ownerContext );
				// The button area resolves through the row as well, so a context without a row
				// will throw here.
				row.ResolveCellButtonAppearance( this.column, ref appearance, ref requestedProps );
				return true;
			}
			else
			{
				return base.ResolveAppearance( ownerContext, ref appearance, ref requestedProps, area, hotTracking, customArea );
			}
		}

		/// <summary>
		/// Causes the editor's embeddable ui element to draw exactly the way as if it was active.
		/// </summary>
		/// <param name="ownerContext">Owner's context.</param>
		/// <returns>True if active, false otherwise. Does not allow default. Only True and FALSE flags are checked for.</returns>
		public override DefaultableBoolean DrawAsActive( object ownerContext )
		{
			UIElement wrappedElement = GetWrappedElement( ownerContext );
			EmbeddableUIElementBase embeddedElement = null != wrappedElement
				? GridUtils.GetChild( wrappedElement, typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase
				: null;
			// True is returned only for the element currently being edited. While any element is
			// edited, all others return False rather than Default.
			EmbeddableUIElementBase editorElement = this.Layout.EmbeddableElementBeingEdited;

			if ( null != embeddedElement )
			{
				if ( Object.ReferenceEquals( embeddedElement, editorElement ) )
					return DefaultableBoolean.True;
			}

			// Avoid erasing of the cell beneath the editor when it is resized.
			//
			if ( editorElement != null )
				return DefaultableBoolean.False;

			return DefaultableBoolean.Default;
		}

		/// <summary>
		/// Returns the offset of the drop down list.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override System.Drawing.Size GetDropDownListOffset( object ownerContext )
		{
			return base.GetDropDownListOffset( ownerContext );
		}
		#endregion // EmbeddableEditorOwnerBase methods

		#region Public methods of IGridEmbeddableOpenPrintSupport

		/// <summary>
		/// Returns true from multi line items.
		/// </summary>
		/// <param name="ownerContext">Owner's context.</param>
		/// <returns></returns>
		public override bool WrapText( object ownerContext )
		{
			return this.IsMultiLine( ownerContext );
		}

		/// <summary>
		/// Indicates that the grid is printing.
		/// </summary>
		/// <param name="ownerContext">The owner's acontext</param>
		/// <returns>True if grid is printing otherwise returns false.</returns>
		public override bool IsPrinting( object ownerContext )
		{
			// Instead of calling the method to check whether the layout is printing or not,
			// cache the evaluation.
			//
			if ( -1 == this.cached_IsPrinting )
				this.cached_IsPrinting = this.Layout.IsPrintLayout ? 1 : 0;

			return 1 == this.cached_IsPrinting;
		}

		#endregion // Public methods of IGridEmbeddableOpenPrintSupport

		#region IGridEmbeddableOpenPrintSupport methods

		/// <summary>
		/// Gets a TextRenderingMode used to determine the most appropriate renderer.
		/// </summary>
		/// <param name="ownerContext">The owner context.</param>
		/// <returns>TextRenderingMode enumeration used to determine the most appropriate renderer.</returns>
		public override TextRenderingMode GetTextRenderingMode( object ownerContext )
		{
			// Export layouts always render text with GDI, whatever the grid's own rendering mode.
			if ( this.Layout.IsExportLayout )
				return TextRenderingMode.GDI;

			return this.Grid.TextRenderingMode;
		}

		#endregion // IGridEmbeddableOpenPrintSupport methods

		#region IActionableArea

		/// <summary>
		/// Gets a value indicating whether a specified actionable area is supported.
		/// </summary>
		/// <param name="ownerContext">The owner of the embeddable UI element.</param>
		/// <param name="area">The area to check for support.</param>
		/// <returns>True if the area is supported. False otherwise.</returns>
		/// <remarks>
		/// <seealso cref="Infragistics.Win.EmbeddableEditorOwnerBase.ActionableArea"/>
		/// </remarks>
		public override bool IsActionableAreaSupported( object ownerContext, ActionableArea area )
		{
            // Do not allow any actionable areas if the grid is a drop down
            if ( this.Grid is UltraDropDownBase )
                return false;

			CellUIElement cellElem = ownerContext as CellUIElement;
			MergedCellUIElement mergedCellElem = null != cellElem ? cellElem.MergedCellElement : null;

			// An unmerged cell element inside a merged cell offers no actionable areas unless it
			// is in edit mode.
			if ( null != mergedCellElem && ! cellElem.IsInEditMode )
				return false;

			return base.IsActionableAreaSupported( ownerContext, area );
		}

        #region ComponentRole

        /// <summary>
        /// Overridden. Returns the owner's <see cref="Infragistics.Win.AppStyling.ComponentRole"/>
        /// </summary>
        /// <param name="ownerContext">The owner context.</param>
        /// <returns>An <see cref="Infragistics.Win.AppStyling.ComponentRole"/></returns>
        public override Infragistics.Win.AppStyling.ComponentRole GetComponentRole(object ownerContext)
        {
            return this.Grid.ComponentRole;
        }

        #endregion ComponentRole

        #region GetScrollBarLook

        /// <summary>
        /// Returns the scroll bar look to use when displaying the editor.
        /// </summary>
        /// <param name="ownerContext">The owner context.</param>
        /// <returns>The look to use in displaying scroll bars, or null if none is available.</returns>
        public override Infragistics.Win.UltraWinScrollBar.ScrollBarLook GetScrollBarLook( object ownerContext )
        {
            UltraGridBase grid = this.Grid;

            // With no grid there is no display layout to supply a look, so null is returned.
            if ( grid == null )
                return null;

            return grid.DisplayLayout.ScrollBarLook;
        }

        #endregion GetScrollBarLook

        #endregion IActionableArea

		#region SuppressEnterLeaveInvalidation

		/// <summary>
		/// Determines whether the owner prefers the Enter/Leave invalidation to be suppressed.
		/// </summary>
		/// <param name="ownerContext">The owner context.</param>
		/// <returns>True if suppression of Enter/Leave invalidation is desired, false if otherwise.</returns>
		public override bool SuppressEnterLeaveInvalidation( object ownerContext )
		{
			CellHottrackInvalidationStyle invalidateStyle = this.Layout.CellHottrackInvalidationStyleResolved;
			
			if ( CellHottrackInvalidationStyle.Never == invalidateStyle )
				return true;

			if ( CellHottrackInvalidationStyle.OnlyIfHottrackAppearance == invalidateStyle )
			{
				// OnlyIfHottrackAppearance suppresses invalidation only for Default or Standard
				// display styles. Other display styles redraw on every enter and leave.
				EmbeddableElementDisplayStyle displayStyle = this.GetDisplayStyle( ownerContext );
				if ( EmbeddableElementDisplayStyle.Default == displayStyle || EmbeddableElementDisplayStyle.Standard == displayStyle )
					return true;
			}

			return false;
		}

		#endregion //SuppressEnterLeaveInvalidation 

		/// <summary>
		/// Overriden. Internal implementation.
		/// </summary>
		/// <param name="ownerContext">The owner context.</param>
		/// <param name="appearance">Default appearance data that will get overriden as the appearance
		/// gets resolved.</param>
		/// <param name="requestedProps">Flags indicating which properties the caller is interested
		/// in.</param>
		/// <param name="area">The area of the editor to resolve.</param>
		/// <param name="hotTracking">Identifies whether to get the hot tracking appearance.</param>
		/// <param name="customArea">The custom area to resolve the appearance for if Custom is passed
		/// in as the value for the area paramemter.</param>
		/// <returns>True if the properties have been resolved otherwise false.</returns>
		public override bool ResolveDefaultAppearance( object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area,  bool hotTracking, string customArea ) 
		{			
			if ( EmbeddableEditorArea.Default == area || EmbeddableEditorArea.Text == area ) 
			{				
				// Remove BackColorDisabled from the requested props if it has not been set.
				//
				if ( AppearancePropFlags.BackColorDisabled == ( AppearancePropFlags.BackColorDisabled & requestedProps ) &&
					false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) ) 
					requestedProps &= ~AppearancePropFlags.BackColorDisabled;

				return true;
			}

			return base.ResolveDefaultAppearance( ownerContext, ref appearance, ref requestedProps, area,  hotTracking, customArea );
		}

		/// <summary>
		/// Should be overriden in the derived classes to release any internal resources.
		/// </summary>
		internal virtual void ReleaseResources( )
		{
		}

		/// <summary>
		/// Returns whether touch metrics are enabled on the layout.
		/// </summary>
		/// <param name="ownerContext">The owner context.</param>
		/// <returns>True if touch metrics are enabled.</returns>
		public override bool AreTouchMetricsEnabled( object ownerContext )
		{
			// This reads the layout captured at construction, not Grid.DisplayLayout.
			return this.layout.AreTouchMetricsEnabled;
		}
	}
}
