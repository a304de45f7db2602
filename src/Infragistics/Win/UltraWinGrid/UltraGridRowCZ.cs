namespace Infragistics.Win.UltraWinGrid {
    using System;
    using System.Drawing;
    using Infragistics.Shared;

    #region UltraGridRow Class

    /// <summary>
    /// UltraGridRow is the visual object used by UltraGrid to display rows of data.
    /// This object only exists if your user has actually scrolled down the grid to
    /// see this logical item.
    /// </summary>
    public partial class UltraGridRow : ActivateableGridItemBase, IUIElementTextProvider, IUIElementProvider, ISparseArrayMultiItem, ISparseArrayItem {

		internal void ResolveAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool previewArea, bool hotTrackingRow, bool resolveOnlyRowAppearances ) {

			#region Obtain band and layout

			UltraGridBand spanningBand    = this.band;
			UltraGridLayout layout		  = spanningBand.Layout;
			#endregion

			#region Setup ResolveAppearanceContext

			// A single context carries the requested flags through every layer. Each layer clears
			// the flags it supplies, and a count of zero ends resolution early.
			ResolveAppearanceContext context = new ResolveAppearanceContext( typeof( UltraGridRow ), requestedProps );

			// The role and resolution order depend on whether the preview area or the row body is
			// being resolved.
			context.Role = StyleUtils.GetRole( layout, previewArea ? StyleUtils.Role.RowPreview : StyleUtils.Role.Row, out context.ResolutionOrder	);

			if ( this.IsCard )
				context.IsCard = true;

			#endregion Setup ResolveAppearanceContext

			// Every exit, including each early return below, passes through the finally block.
			// That block writes context.UnresolvedProps back into requestedProps, so callers
			// always receive the flags that no layer supplied.
			try
			{

				#region ActiveRowAppearance

				// Stop as soon as all the properties are resolved. This allows
				// both the active and selected appearances to be resolved.
				//
				// --------------------------------------------------------------------------------
				if ( spanningBand.ActiveAppearancesEnabledResolved && this.IsActiveRowInternal ) {					
					context.IsActiveRow = true;

					spanningBand.ResolveAppearance( ref appData, ref context );

					if ( 0 == context.UnresolvedProps )
						return;

					// Clearing the flag keeps later spanningBand.ResolveAppearance calls on this
					// shared context from applying the active-row state again.
					context.IsActiveRow = false;
				}
				// --------------------------------------------------------------------------------
				#endregion ActiveRowAppearance

				#region SelectedRowAppearance

				if ( spanningBand.SelectedAppearancesEnabledResolved && this.Selected ) {
					context.IsSelected = true;

					spanningBand.ResolveAppearance( ref appData, ref context );

					if ( 0 == context.UnresolvedProps )
						return;

					// This resets the selected state for the same reason: the context is reused by
					// each later band resolution.
					context.IsSelected = false;
				}

				#endregion SelectedRowAppearance

				#region Preview Appearance

				// -----------------------------------------------------------------------
				if ( previewArea ) {
					// Appearances set directly on the row apply only when the resolution order
					// includes control information.
					if ( this.previewAppearance != null && context.ResolutionOrder.UseControlInfo ) {
						this.previewAppearance.MergeData( ref appData, ref context.UnresolvedProps );

						if ( 0 == context.UnresolvedProps )
							return;
					}

					// The band is asked for preview appearances even when the row has no own
					// preview appearance, or when control info is excluded.
					context.IsRowPreview = true;
					spanningBand.ResolveAppearance( ref appData, ref context );

					if ( 0 == context.UnresolvedProps )
						return;

					// This resets the preview state so later resolutions on this context use the
					// plain row role.
					context.IsRowPreview = false;
				}
				// -----------------------------------------------------------------------

				#endregion Preview Appearance

				#region Hot Tracking

				// hot tracking appearance
				if ( hotTrackingRow )
				{
					spanningBand.MergeBLOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.HotTrackRowAppearance, Infragistics.Win.AppStyling.RoleState.HotTracked );
				}

				#endregion Hot Tracking

				#region Data Error Appearance

				// Only merge the data error appearance props that are not cell specific
				if ( this.HasDataError() )
				{
					// mask off certain flags and restore them after the merge
					AppearancePropFlags savedFlags = ( AppearancePropFlags.ImageHAlign |
						AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image |
						AppearancePropFlags.ImageAlpha ) & context.UnresolvedProps;

					// savedFlags is a subset of UnresolvedProps, so this XOR clears those image
					// bits and the data error merge cannot fill them. The second XOR sets them
					// again. For example, if Image and BackColor are unresolved, only BackColor is
					// offered to the merge, and Image is still unresolved afterwards for the
					// cell-specific layers.
					context.UnresolvedProps ^= savedFlags;

					spanningBand.MergeBLOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.DataErrorRowAppearance, Infragistics.Win.AppStyling.RoleState.DataError );

					// This restores the masked image flags. It must stay paired with the XOR
					// above, or those bits are lost or left blocked.
					context.UnresolvedProps ^= savedFlags;
				}

				#endregion Data Error Appearance

				#region RowAppearance

				// The row's own appearance is consulted after all state-based layers, so active,
				// selected, preview, hot-track and error styles take precedence over it.
				if ( this.appearance != null && context.ResolutionOrder.UseControlInfo ) {
					this.appearance.MergeData( ref appData, ref context.UnresolvedProps );

					if ( 0 == context.UnresolvedProps )
						return;
				}

				#endregion RowAppearance

				#region Special Row Appearances

				// Resolve the special row appearances we have
				//
				bool isTemplateAddRow   = this.ShouldApplyTemplateAddRowAppearance();
				// The else-if below makes the template add-row appearance take precedence when
				// both checks are true.
				bool isUsedAddRow       = this.ShouldApplyAddRowAppearance();
				bool backColorAdjusted  = false;

				if ( isTemplateAddRow )
				{
					spanningBand.MergeBLOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.TemplateAddRowAppearance, Infragistics.Win.AppStyling.RoleState.TemplateAddRow );

					// This is true only when the template add-row appearance left BackColor unset.
					// The default colour applied later is then shaded for this row.
					backColorAdjusted = !appData.HasPropertyBeenSet( AppearancePropFlags.BackColor );
				}
				else if ( isUsedAddRow )
				{
					spanningBand.MergeBLOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.AddRowAppearance, Infragistics.Win.AppStyling.RoleState.AddRow );

					// On top add rows auto-adjusting the back color will cause problems with
					// the filter row which would be sitting right below. Added the if block.
					// 
					if ( 0 != ParentCollection.TemplateRowLocationDefault )
						backColorAdjusted = !appData.HasPropertyBeenSet( AppearancePropFlags.BackColor );

				}

				// JJD 2/12/02
				// Use a locally scoped boolean for speed purposes
                //
                bool isEmptyRow = IsEmptyRow;

				// Empty rows never take filter appearances, even when the band has filters.
				bool hasActiveFilters = HasFilters && !isEmptyRow;

				// Only resolve the filter appearance if the row has filters
				//
				if ( hasActiveFilters && !isTemplateAddRow && !isUsedAddRow )
				{
					bool isFilteredOut = IsFilteredOut;

                    spanningBand.MergeBLOverrideAppearances(ref appData, ref context, isFilteredOut ? UltraGridOverride.OverrideAppearanceIndex.FilterRowAppearanceFilteredOut : UltraGridOverride.OverrideAppearanceIndex.FilterRowAppearanceHasFilters, isFilteredOut ? Infragistics.Win.AppStyling.RoleState.FilteredOut : Infragistics.Win.AppStyling.RoleState.HasActiveFilters);
                }

				bool isFixedRow = this.ShouldApplyFixedAppearance();

				// Fixed Overrides are not overriden by other properties
				if (isFixedRow)
				{
					spanningBand.MergeBLOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.FixedRowAppearance, Infragistics.Win.AppStyling.RoleState.FixedRow );
				}

				if ( this.IsFilterRow )
				{
					if ( hasActiveFilters )
						spanningBand.MergeBLOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.FilterRowAppearanceActive, Infragistics.Win.AppStyling.RoleState.HasActiveFilters );

					spanningBand.MergeBLOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.FilterRowAppearance, Infragistics.Win.AppStyling.RoleState.FilterRow );
				}

				// SSP 2/17/05 - NAS 5.2 Extension of Row/Column Alternate Appearances
				// Also resolve the alternate appearance only if the HasBLOverrideAppearance for the
				// alternate appearance returns true (which it does if only if an appearance has
				// been set and the appearance is allocated).
				// 
				// ------------------------------------------------------------------------
				if ( spanningBand.HasBLOverrideAppearance( UltraGridOverride.OverrideAppearanceIndex.RowAlternate, context.Role, context.ResolutionOrder, Infragistics.Win.AppStyling.RoleState.AlternateItem ) && this.IsAlternate )
				{
					context.IsAlternate = true;
					spanningBand.ResolveAppearance( ref appData, ref context );

					if ( 0 == context.UnresolvedProps )
						return;

					// This resets the alternate state before the final band resolution below.
					context.IsAlternate = false;
				}
				// ------------------------------------------------------------------------

				if ( isEmptyRow )
				{
					// SSP 12/18/01
					// Revised the logic so it applies the empty row settings
					// appearance instead of using the band settings directly
					//
					layout.EmptyRowSettings.ResolveRowAppearance( ref appData, ref context, this.IsAlternateEmptyRow );
				}

				if ( context.IsCard )
					StyleUtils.ResolveAppearance( Infragistics.Win.AppStyling.RoleState.CardView, ref appData, ref context );


				#endregion Special Row Appearances

				// This mode merges only the row override appearance. It skips band resolution, the
				// system colour defaults and the add-row shading, so some props may come back
				// unresolved.
				if ( resolveOnlyRowAppearances )
				{
					spanningBand.MergeBLOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.Row, Infragistics.Win.AppStyling.RoleState.Normal );

				}
				// Only apply the remaining row and defaults when resolveOnlyRowAppearances is 
				// false
				//
				else
				{

					#region RowOverrideAppearance

					spanningBand.ResolveAppearance( ref appData, ref context );

					#endregion RowOverrideAppearance

					#region ApplyColorDefaults

					// System colours are the last fallback and fill only what is still unresolved.
					layout.ResolveColors( ref appData, ref context,
						// SSP 8/8/01
						// Use the new control colors
						SystemColors.Control,
						SystemColors.WindowFrame,
						// don't use the access (user) color since that
						// is what is used to draw the text box like the
						// header caption
						SystemColors.WindowText, false );

					#endregion ApplyColorDefaults

					// Adjust the back color of the add rows
					//
					if ( backColorAdjusted &&
						appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
					{
						// A used add row is shaded by 25 and a template add row by 50. This is
						// reached only when backColorAdjusted is set and ResolveColors has
						// supplied a BackColor.
						appData.BackColor = UltraGridLayout.GetColorShade( appData.BackColor,
							isUsedAddRow ? 25 : 50 );
					}
				}

			}
			finally
			{
                // return the flags that were not resolved
                requestedProps = context.UnresolvedProps;
			}
		}

		/// <summary>
		/// Resolves the appearance of the cell by skipping the row-level default appearances
		/// (i.e. Layout.Override.CellAppearance). Use this method only if you are not interested
		/// in the Layout-level appearance. This method is useful when calling into the .Appearance
		/// property of the cell.
		/// </summary>
		/// <param name="column">Column whose cell is to resolved.</param>
		/// <param name="appData">Appearance property structure to use.</param>
		public void ResolveCellAppearance( UltraGridColumn column, ref AppearanceData appData )
		{
			// This overload requests all render properties.
			this.ResolveCellAppearance( column, ref appData, AppearancePropFlags.AllRender );
		}

		/// <summary>
		/// Resolves the appearance of the cell by skipping the row-level default appearances
		/// (i.e. Layout.Override.CellAppearance). Use this method only if you are not interested
		/// in the Layout-level appearance. This method is useful when calling into the .Appearance
		/// property of the cell.
		/// </summary>
		/// <param name="column">Column whose cell is to resolved.</param>
		/// <param name="appData">Appearance property structure to use.</param>
		/// <param name="requestedProps">Appearance properties to resolve.</param>
		public void ResolveCellAppearance( UltraGridColumn column, ref AppearanceData appData,
			AppearancePropFlags requestedProps )
		{
			this.ResolveCellAppearance( column, ref appData, requestedProps, false );
		}
		
		// SSP 12/12/03 Added cell-only appearance API
		// Appearance Solution
		//
		internal void ResolveCellAppearance( UltraGridColumn column, ref AppearanceData appData, AppearancePropFlags requestedProps, bool cellAppearanceOnly )
		{
			this.ResolveCellAppearance( column, ref appData, ref requestedProps, cellAppearanceOnly, false, ForceActive.None, false, false, false, false );
		}

		/// <summary>
		/// Resolves the appearance of the cell using the Layout, Band and Row appearances. This version of ResolveCellAppearance 
		/// is useful for finding out the appearance of row cells in all grid views and card cells except they are the default cell appearances 
		/// and don't take into consideration special row appearances like row selection appearance, active row appearance, 
		/// data error row appearance, etc... Use the other overload of ResolveCellAppearance that takes in a CellState in 
		/// order to take those states into consideration.
		/// </summary>
		/// <param name="column">Column whose cell is to resolved.</param>
		/// <param name="appData">Appearance property structure to use.</param>
		/// <param name="requestedProps">Appearance properties to resolve.</param>
		/// <seealso cref="UltraGridRow.ResolveCellAppearance"/>
		// SSP 2/5/02
		// I changed the method name from ResolveCellAppearanceNoColumn. That method name didn't make sense
		// and was confusing. The previous method name implies that it doesn't resolve the column appearance,
		// but it does.
		//
		// Appearance Solution
		// Changed from private to public.
		//
		public void ResolveMergedCellAppearance( UltraGridColumn column, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			this.ResolveMergedCellAppearance( column, ref appData, ref requestedProps, CellState.None );
		}

		// Appearance Solution
		// Added ResolveMergedCellAppearance method that takes in the cell state.
		//
		internal void ResolveMergedCellAppearance( UltraGridColumn column, ref AppearanceData appData, ref AppearancePropFlags requestedProps, CellState cellState )
		{
			// Cell state bits are translated into ForceActive so the cell is resolved as active
			// even when it is not the grid's current active cell or row.
			ForceActive forceActive = ForceActive.None;
			if ( 0 != ( CellState.Active & cellState ) )
				forceActive |= ForceActive.Cell;
			if ( 0 != ( CellState.RowActive & cellState ) )
				forceActive |= ForceActive.Row;

			// The flags from the cell state set the selected and row-selected inputs, and the
			// override flag is passed through as well.
			this.ResolveCellAppearance( column, ref appData, ref requestedProps,
				false, 0 != ( CellState.Override & cellState ), forceActive
				, true, 0 != ( CellState.Selected & cellState ), 0 != ( CellState.RowSelected & cellState )
				, false );
		}

		/// <summary>
		/// Utility method for resolving the appearance of the editor's value. This method calls PrepareEditorCellValueAppearance
		/// on the UltraGridBand first to prepare overriding appearance flags so styles can override to support 
		/// editor value. Overriding styles may in turn use the AppearanceData object passed into them.
		/// </summary>
		/// <param name="column">Column whose cell to use</param>
		/// <param name="appData">AppearanceData structure to resolve.</param>
		/// <param name="flags">Flags that were previously passed into PrepareEditorCellValueAppearance</param>
		internal void ResolveEditorCellValueAppearance( UltraGridColumn column, ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			EmbeddableEditorBase editor = column.GetEditor( this );

			// Only editors that support a value list get value-based styling. For other editors
			// appData and flags are left untouched.
			if ( editor != null && editor.SupportsValueList )
			{
				object val = this.GetCellValue( column );

				UltraGridCell cell = this.GetCellIfAllocated( column );

				// While the cell is being edited, the editor's pending value is used so styling
				// follows what the user is typing.
				if ( null != cell && cell.IsInEditMode && editor.IsInEditMode )
				{
					try
					{
						// An invalid or throwing editor value falls back to the stored cell value
						// read above.
						if ( editor.IsValid )
							val = editor.Value;
					}
					catch ( Exception ) { }
				}

				// The flags passed in are the ones prepared earlier. The editor may update both
				// them and appData.
				editor.ApplyValueAppearance( ref appData, ref flags, val, this.GetEditorOwnerInfo( column ), this );
			}
		}

    }

    #endregion UltraGridRow
}
