using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using System.Security.Permissions;

using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UIAutomation;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid 
{
	public partial class UltraGridRow : ActivateableGridItemBase, IUIElementTextProvider, IUIElementProvider, Infragistics.Shared.ISparseArrayMultiItem, Infragistics.Shared.ISparseArrayItem
	{

		#region ResolveAppearance
		internal void ResolveCellAppearance( UltraGridColumn column,
			ref AppearanceData appData,
			ref AppearancePropFlags requestedProps,
			bool cellAppearanceOnly,
			bool forceSelected,
			ForceActive forceActive,
			bool isMergedCell,
			bool hotTrackingCell,
			bool hotTrackingRow,
			bool isProxyResolution )
		{
			ResolveAppearanceContext context = new ResolveAppearanceContext(typeof(UltraGridCell), requestedProps);

			UltraGridBand band = this.band;
			UltraGridLayout layout = band.Layout;

			ResolutionOrderInfo order;

			UIRole roleCell = StyleUtils.GetRole(layout, StyleUtils.Role.Cell, out order);
			UIRole roleRow  = StyleUtils.GetRole(layout, StyleUtils.Role.Row);

			context.Role = roleCell;
			context.ResolutionOrder = order;

			try
			{
				if (this.IsCard)
				{
					context.IsCard = true;
				}

				bool isEmptyRow = this.IsEmptyRow;

				// Cached cell appearance values are only used for plain resolutions
				// of all render properties.
				//
				bool cachingSupported = ( !cellAppearanceOnly &&
					!forceSelected &&
					requestedProps == AppearancePropFlags.AllRender &&
					!isMergedCell &&
					!isEmptyRow &&
					!hotTrackingRow &&
					!hotTrackingCell );

				// Get the external cell appearance if we have it
				Appearance externalCellAppearance = null;
				if ( null != layout )
				{
					UltraGridBase grid = layout.Grid;
					if ( null != grid )
					{
						bool gotExternalCellAppearance = grid.GetExternalCellAppearance( column, this, out externalCellAppearance );
						if ( !gotExternalCellAppearance )
							externalCellAppearance = null;
					}
				}

				// Get the cell associated with the Column from our collection. Use
				// GetCellIfAllocated since we don't want to do any creation here
				// if the cell doesn't alreay exist (improves scrolling performance
				// a bit)
				UltraGridCell cell = column == null ? null : this.GetCellIfAllocated( column );
				
				// Handle the case where the cell is in edit mode
				if ( cell!= null && cell.IsInEditMode && !isMergedCell )
				{
					context.IsInEdit = true;
					band.ResolveAppearance( ref appData, ref context );

					// Only exit if there are no more unresolved flags.
					//
					if ( context.UnresolvedProps == 0 )
						return;

					context.IsInEdit = false;

					// If the editor contained a picture, then resolve it now or else it will get clobbered below
					if ( ( context.UnresolvedProps & AppearancePropFlags.Image ) != 0 )
					{
						appData.BackGradientStyle = GradientStyle.None;
						context.UnresolvedProps &= ~AppearancePropFlags.Image;
					}

					// Don't cache if the cell is in edit mode as that would cache the appearance
					// that's using values from the editor.
					//
					cachingSupported = false;
				}

				// Merge the hot track CELL override if applicable
				if ( hotTrackingCell )
					band.MergeBLOverrideAppearances( ref appData, ref context, 
						UltraGridOverride.OverrideAppearanceIndex.HotTrackCellAppearance,
						RoleState.HotTracked );

				// Merge the hot track ROW override if applicable
				if ( hotTrackingRow )
					band.MergeBLOverrideAppearances( ref appData, ref context,
						UltraGridOverride.OverrideAppearanceIndex.HotTrackRowCellAppearance,
						RoleState.RowHotTracked );

				// Resolve the active and selected appearances only if they are enabled
				// 
				bool activeAppearancesEnabledResolved  = band.ActiveAppearancesEnabledResolved;
				bool selectedAppearancesEnabledResolved = band.SelectedAppearancesEnabledResolved;

				bool isActiveRow = this.IsActiveRowInternal;

				if ( activeAppearancesEnabledResolved )
				{
					// Handle the case where the row is active
					if ( !isMergedCell && isActiveRow || ForceActive.None != forceActive )
					{
						context.IsActiveCell = ( null != cell && cell.IsActiveCell ) ||
							( ForceActive.Cell == ( ForceActive.Cell & forceActive ) );

						// If we're not resolving for the row selector area, then we only
						// want to check the active cell appearance
						if ( cellAppearanceOnly )
							context.IsCellOnly = true;
						else
						{
							if ( !isProxyResolution )
							{
								context.IsActiveRow = isActiveRow ||
									ForceActive.Row == ( ForceActive.Row & forceActive );
							}

							context.IsCellOnly = false;
						}

						// First merge any active cell appearances if the row is active
						//
						if ( cell != null && cell.HasActiveAppearance)
						{
							// IsActiveRow is only set when not resolving for the row selector area
							// and not doing a proxy resolution. In those cases the cell's active
							// appearance is skipped.
							if ( context.IsActiveRow && context.IsActiveCell )
							{
								cell.ActiveAppearance.MergeData( ref appData, ref context.UnresolvedProps );
							}
						}

						// Resolve the Active Override
						band.ResolveAppearance( ref appData, ref context );

						// Only exit if there are no more unresolved flags.
						//
						if ( context.UnresolvedProps == 0 )
							return;

						// Reset these so that later ResolveAppearance calls in this method resolve
						// non-active overrides.
						context.IsActiveCell = false;
						context.IsActiveRow = false;
						cachingSupported = false;
					}
				}

				// Handle the case where the cell is selected
				bool isSelectedResolution = false;
				if ( selectedAppearancesEnabledResolved )
				{
					if ( forceSelected ||
						!isMergedCell && ( cell != null && cell.Selected || this.Selected ) ||
						column.Header.Selected )
					{
						// When a selection overlay border color is set, selection is shown by the
						// overlay, so selected appearances are not merged here.
						if ( !isEmptyRow && !isProxyResolution &&
							layout.SelectionOverlayBorderColorResolved == System.Drawing.Color.Empty )
						{
							isSelectedResolution = true;

							// Always merge any selected cell appearances. 
							//
							if ( cell != null && cell.HasSelectedAppearance )
								cell.SelectedAppearance.MergeData( ref appData, ref context.UnresolvedProps );

							// Mark the context as being selected so if any embeddable UI
							// elements (i.e. ValueLists), they can take it into account.
							//
							context.IsSelected = true;

							// Resolve the Selected Override
							band.ResolveAppearance( ref appData, ref context );

							// Only exit if there are no more unresolved flags.
							//
							if ( context.UnresolvedProps == 0 )
								return;

							// Reset IsSelected
							//
							context.IsSelected = false;
						}
					}
				}

				// Any data error on the row affects the row-level merge below, so the per-column
				// cache can't be used even if this column has no error.
				bool hasDataError = this.HasDataError();
				if ( hasDataError )
					cachingSupported = false;

				// Handle the data error override, if the cell has a data error associated with it
				if ( !isMergedCell && this.HasDataError( column ) )
				{
					// Don't merge the picture when merging the DataError appearance
					AppearancePropFlags pictureFlags = AppearancePropFlags.Image | AppearancePropFlags.ImageAlpha | AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign;
					// XOR here clears the picture flags: pictureFlags was masked to bits that are
					// still unresolved, so toggling them off hides them from the data error merge.
					pictureFlags &= context.UnresolvedProps;
					context.UnresolvedProps = context.UnresolvedProps ^ pictureFlags;
					
					band.MergeBLOverrideAppearances( ref appData, ref context,
						UltraGridOverride.OverrideAppearanceIndex.DataErrorCellAppearance,
						RoleState.DataError );
				
					// Restore the picture
					context.UnresolvedProps = context.UnresolvedProps ^ pictureFlags;					

					cachingSupported = false;
				}

				if ( cell != null )
				{
					// Merge the cell appearance if it has been set
					//
					if (  cell.HasAppearance || externalCellAppearance != null )
					{
						if ( order.UseControlInfo )
						{
							if ( externalCellAppearance != null )
								externalCellAppearance.MergeData( ref appData, ref context.UnresolvedProps );

							if ( cell.HasAppearance )
								cell.Appearance.MergeData( ref appData, ref context.UnresolvedProps );
							
							if ( context.UnresolvedProps == 0 )
								return;

							cachingSupported = false;
						}
					}
				}
				else if ( column.HasValueList )
				{
					// Make sure we broadcast the GetCellAppearance event if we have a
					// value list
					//
					cell = this.Cells[ column ];
				}
				
				if ( !isEmptyRow )
				{
					// Snapshot of the unresolved flags. If the editor resolves anything, the
					// result depends on the cell value and must not be cached.
					AppearancePropFlags editorPicture = context.UnresolvedProps;
					this.ResolveEditorCellValueAppearance( column, ref appData, ref context.UnresolvedProps );
					if ( editorPicture != context.UnresolvedProps )
						cachingSupported = false;
				}

				// Handle Formula Error Appearances
				if ( column != null && column.HasActiveFormula && !isEmptyRow )
				{
					// Get the cell since we need to check to see if it has an error
					cell = this.Cells[ column ];

					// Check to see if the cell has an error
					if ( cell.HasFormulaCalcError )
					{
						// Clear the cachingSupported flag
						cachingSupported = false;

						// Set the FormulaError flag for the resolve context
						context.IsFormulaError = true;

						// Merge the error if Appearance has ben set
						if ( column.HasFormulaErrorAppearance && order.UseControlInfo )
							column.FormulaErrorAppearance.MergeData( ref appData, ref context.UnresolvedProps );

						// Resolve the band appearance using the new context
						band.ResolveAppearance( ref appData, ref context );
					
						// Reset the FormulaError to false
						context.IsFormulaError = false;

						cachingSupported = false;
					}
				}

				if ( HasCellAppearance && order.UseControlInfo)
				{
					cellAppearance.MergeData( ref appData, ref context.UnresolvedProps );

					// Only exit if there are no more unresolved flags.
					//
					if ( context.UnresolvedProps == 0 )
						return;
 
					cachingSupported = false;
				}

				// Resolve the value based appearance for data rows.
				if ( column.ValueBasedAppearance != null && this.IsDataRow )
				{
					CellContextProvider cellContextProvider = new CellContextProvider( this, column );
                    object valueObj = UltraGridBand.GetValueForFilterComparision( this, column);

					column.ValueBasedAppearance.ResolveAppearance( ref appData, ref context.UnresolvedProps, valueObj, cellContextProvider );
					cachingSupported = false;
				}

				// A row appearance prevents the use of the cached appearance
				if ( cachingSupported && this.HasAppearance )
					cachingSupported = false;

				bool hasActiveFilters = this.HasFilters && !isEmptyRow;
				bool applyFilteredAppearance = hasActiveFilters;

				// Take into account the template add-row and add-row appearances as well.
				// 
				bool shouldApplyTemplateAddRowAppearance = this.ShouldApplyTemplateAddRowAppearance( );
				bool shouldApplyAddRowAppearance = this.ShouldApplyAddRowAppearance( );
				if ( shouldApplyTemplateAddRowAppearance || shouldApplyAddRowAppearance )
				{
					applyFilteredAppearance = false;
					cachingSupported = false;
				}

				bool isFiltered = this.IsFilteredOut;

				// The cache can't be used if filtered in/out appearances apply
				if ( applyFilteredAppearance && cachingSupported )
				{
					RoleState filterState = isFiltered ? RoleState.FilteredOut : RoleState.FilteredIn;

					// Caching stays allowed only when neither the row nor the cell filtered-in/out
					// override has anything to contribute for the current filter state.
					cachingSupported = !band.HasBLOverrideAppearance(
							isFiltered ? UltraGridOverride.OverrideAppearanceIndex.FilteredOutRowAppearance
							: UltraGridOverride.OverrideAppearanceIndex.FilteredInRowAppearance,
							roleRow, order, filterState )
						&& !band.HasBLOverrideAppearance(
							isFiltered ? UltraGridOverride.OverrideAppearanceIndex.FilteredOutCellAppearance
							: UltraGridOverride.OverrideAppearanceIndex.FilteredInCellAppearance,
							roleCell, order, filterState );
				}

				// The cache can't be used if fixed row appearances apply
				bool isFixed = this.ShouldApplyFixedAppearance( );
				if (isFixed && cachingSupported)
				{
					cachingSupported = !band.HasBLOverrideAppearance( UltraGridOverride.OverrideAppearanceIndex.FixedRowAppearance, roleRow, order, RoleState.FixedRow )
						&& !band.HasBLOverrideAppearance( UltraGridOverride.OverrideAppearanceIndex.FixedRowCellAppearance, roleCell, order, RoleState.FixedRow );
				}

				// The cache can't be used if filter row appearances apply
				bool isFilterRow = this.IsFilterRow;
				if ( isFilterRow && cachingSupported )
				{
					if ( hasActiveFilters )
					{
						cachingSupported = !band.HasBLOverrideAppearance( UltraGridOverride.OverrideAppearanceIndex.FilterRowAppearanceActive, roleRow, order, RoleState.HasActiveFilters )
							&& !band.HasBLOverrideAppearance( UltraGridOverride.OverrideAppearanceIndex.FilterCellAppearanceActive, roleCell, order, RoleState.HasActiveFilters );
					}

					cachingSupported = cachingSupported
						&& !band.HasBLOverrideAppearance( UltraGridOverride.OverrideAppearanceIndex.FilterRowAppearance, roleRow, order, RoleState.FilterRow )
						&& !band.HasBLOverrideAppearance( UltraGridOverride.OverrideAppearanceIndex.FilterCellAppearance, roleCell, order, RoleState.FilterRow )
						&& ( !column.HasFilterCellAppearance || !order.UseControlInfo );
				}

				// The alternate row appearance is only applied if there is one.
				bool isAlternate = band.HasBLOverrideAppearance( UltraGridOverride.OverrideAppearanceIndex.RowAlternate, roleRow, order, RoleState.AlternateItem )
					&& this.IsAlternate;
				if ( cachingSupported && isAlternate )
					cachingSupported = false;

				// Appearances in ReadOnlyCell override only take effect when
				// the cell is not editable.
				// 
				bool applyReadOnlyAppearance = band.HasBLOverrideAppearance( UltraGridOverride.OverrideAppearanceIndex.ReadOnlyCellAppearance, roleCell, order, RoleState.ReadOnly ) 
					&& ! column.CanBeModified( this ) && this.IsDataRow;
				if ( applyReadOnlyAppearance )
				{
					// Don't cache the data since it will effect the shared appearance
					// for this cell.
					//
					cachingSupported = false;

					// Merge in the ReadOnlyCellAppearance appearances
					band.MergeBLOverrideAppearances( ref appData, ref context,
						UltraGridOverride.OverrideAppearanceIndex.ReadOnlyCellAppearance, RoleState.ReadOnly );
				}

				// Use the cached appearance if there is one
				if ( cachingSupported && column.GetCachedCellAppearance( isSelectedResolution, ref appData, ref context ) )
					return;

				try
				{
					// Handle any merged cell appearance
					if ( isMergedCell && order.UseControlInfo && column.HasMergedCellAppearance)
						column.MergedCellAppearance.MergeData( ref appData, ref context.UnresolvedProps );

					// Handle any filtered cell appearance
					if ( isFilterRow && column.HasFilterCellAppearance && order.UseControlInfo)
						column.FilterCellAppearance.MergeData( ref appData, ref context.UnresolvedProps );

					// Resolve the column
					column.ResolveAppearance( ref appData, ref context );

					// Only exit if there are no more unresolved flags.
					//
					if ( context.UnresolvedProps == 0 )
						return;

					// Check to see if the column is fixed
					if ( column.Header.FixedResolved )
					{
						// Set the Fixed flag on the context
						context.IsFixedColumn = true;

						// Merge the propeties returned from the overrides
						band.ResolveAppearance( ref appData, ref context );

						// Reset the fixed flag back to false
						context.IsFixedColumn = false;
					}

					// Handle the special case for group by columns in outlook view
					if ( column.IsGroupByColumn && ViewStyleBand.OutlookGroupBy == layout.ViewStyleBand )
					{
						// Set the OutlookGroupByColumn flag on the context
						context.IsGroupByColumn = true;

						// Merge the propeties returned from the overrides
						band.ResolveAppearance( ref appData, ref context );

						// Reset the flag back to false
						context.IsGroupByColumn = false;
					}

					// Resolve the filtered in/out cell appearances.
					if ( applyFilteredAppearance )
					{
						band.MergeBLOverrideAppearances( ref appData, ref context,
							( isFiltered ? UltraGridOverride.OverrideAppearanceIndex.FilteredOutCellAppearance 
							: UltraGridOverride.OverrideAppearanceIndex.FilteredInCellAppearance ),
							( isFiltered ? RoleState.FilteredOut : RoleState.FilteredIn ) );

						if ( context.UnresolvedProps == 0 )
							return;
					}

					// Take into account the template add-row and add-row cell appearances.
					//
					int backColorSetState = -1;
					if ( shouldApplyTemplateAddRowAppearance || shouldApplyAddRowAppearance  )
					{
						// Mark a flag that we applied the add-row appearance. The back color
						// of the add-row gets shaded in this case to provide visual feedback.
						//
						backColorSetState = 0;
						band.MergeBLOverrideAppearances( ref appData, ref context,
							shouldApplyTemplateAddRowAppearance ?
								UltraGridOverride.OverrideAppearanceIndex.TemplateAddRowCellAppearance
								: UltraGridOverride.OverrideAppearanceIndex.AddRowCellAppearance, 
							shouldApplyAddRowAppearance ?
								RoleState.AddRow : RoleState.TemplateAddRow );
					}

					// Merge cell level fixed row overrides if the row is fixed
					if ( isFixed )
						band.MergeBLOverrideAppearances( ref appData, ref context,
							UltraGridOverride.OverrideAppearanceIndex.FixedRowCellAppearance, RoleState.FixedRow );

					// Resolve the filter cell appearances
					if ( isFilterRow )
					{
						// The cast succeeds only because IsFilterRow is true. hasActiveFilters is
						// tested first so the per-column check is skipped when no filters are
						// active.
						if ( hasActiveFilters && ( this as UltraGridFilterRow ).HasActiveFilters( column ) )
							band.MergeBLOverrideAppearances( ref appData, ref context,
								UltraGridOverride.OverrideAppearanceIndex.FilterCellAppearanceActive, RoleState.HasActiveFilters );

						band.MergeBLOverrideAppearances( ref appData, ref context,
							UltraGridOverride.OverrideAppearanceIndex.FilterCellAppearance, RoleState.FilterRow );
					}

					// Apply the EmptyRowSettings before the row and cell appearances
					if ( isEmptyRow )
						layout.EmptyRowSettings.ResolveCellAppearance( ref appData, ref context );

					// Merge the external and row appearances if UseControlInfo
					if ( !cellAppearanceOnly && order.UseControlInfo)
					{							
						// The background image flags are held back while the external and row
						// appearances merge, so a row-level background image cannot fill them for
						// a single cell; they are put back after the merge.
						AppearancePropFlags splittedPropsFlags = context.UnresolvedProps & ( AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled );
						context.UnresolvedProps = context.UnresolvedProps & ~(AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled);

						externalCellAppearance = null;
						if ( null != layout )
						{
							UltraGridBase grid = layout.Grid;
							if ( null != grid )
							{
								bool gotExternalRowAppearance = grid.GetExternalRowAppearance( this, out externalCellAppearance );
								if ( gotExternalRowAppearance )
									externalCellAppearance.MergeData( ref appData, ref context.UnresolvedProps );
							}
						}
						
						if ( HasAppearance )
							this.Appearance.MergeData( ref appData, ref context.UnresolvedProps );

						// Put the held-back background image flags back so that later override and
						// layout resolution can still supply them.
						context.UnresolvedProps = context.UnresolvedProps | splittedPropsFlags;

						// Only exit if there are no more unresolved flags.
						//
						if ( context.UnresolvedProps == 0 )
							return;
					}

					if ( isMergedCell )
						band.MergeBLOverrideAppearances( ref appData, ref context, 
							UltraGridOverride.OverrideAppearanceIndex.MergedCellAppearance, RoleState.MergedCell );

					// If the add-row cell merge or earlier steps already set the back color, it
					// was explicit, so leave it unshaded.
					if ( 0 == backColorSetState && appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
						backColorSetState = -1;

					if ( context.IsCard )
					{
						StyleUtils.ResolveAppearance( RoleState.CardView, ref appData, ref context );
					}

					// Now Merge the BL Overide path stuff, if we have one
					//
					band.MergeBLOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.Cell, RoleState.Normal );					

					// The back color was supplied by the generic cell override after the add-row
					// merge, so mark it for shading.
					if ( 0 == backColorSetState && appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
						backColorSetState = 1;

					if ( !cellAppearanceOnly )
					{
						// Merge the row level hot track appearance
						if ( hotTrackingRow )
							band.MergeBLOverrideAppearances( ref appData, ref context, 
								UltraGridOverride.OverrideAppearanceIndex.HotTrackRowAppearance, roleRow, RoleState.HotTracked );

						// Check for special data error-row appearance
						if ( hasDataError )
						{
							// Remove the image flags from UnresolvedProps
							// until after we resolve the row data error state.
							AppearancePropFlags imageFlags = ( AppearancePropFlags.ImageHAlign |
								AppearancePropFlags.ImageVAlign |
								AppearancePropFlags.Image |
								AppearancePropFlags.ImageAlpha )
								& context.UnresolvedProps;
							// Same XOR pattern as the cell-level data error merge: imageFlags
							// holds only still-unresolved image bits, so the first XOR clears them
							// and the second one restores them unchanged.
							context.UnresolvedProps = context.UnresolvedProps ^ imageFlags;

							band.MergeBLOverrideAppearances( ref appData, ref context, 
								UltraGridOverride.OverrideAppearanceIndex.DataErrorRowAppearance, roleRow, RoleState.DataError );

							// Restore the image flags
							context.UnresolvedProps = context.UnresolvedProps ^ imageFlags;
						}

						// Resolve the filtered in/out row appearances.
						if ( applyFilteredAppearance )
						{
							band.MergeBLOverrideAppearances( ref appData, ref context,
								( isFiltered ? UltraGridOverride.OverrideAppearanceIndex.FilteredOutRowAppearance 
								: UltraGridOverride.OverrideAppearanceIndex.FilteredInRowAppearance ),
								roleRow, ( isFiltered ? RoleState.FilteredOut : RoleState.FilteredIn ) );

							if ( context.UnresolvedProps == 0 )
								return;
						}

						// Take into account the template add-row and add-row row appearances.
						if ( shouldApplyTemplateAddRowAppearance || shouldApplyAddRowAppearance )
						{
							band.MergeBLOverrideAppearances( ref appData, ref context,
								shouldApplyTemplateAddRowAppearance ?
									UltraGridOverride.OverrideAppearanceIndex.TemplateAddRowAppearance
									: UltraGridOverride.OverrideAppearanceIndex.AddRowAppearance, 
								roleRow,
								shouldApplyTemplateAddRowAppearance ?
									RoleState.TemplateAddRow : RoleState.AddRow );

							if ( 0 == backColorSetState && ! appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
								backColorSetState = 1;
						}

						// The result is the same value as isFixed, computed again.
						bool applyFixedRowAppearance = ShouldApplyFixedAppearance( );
						if (applyFixedRowAppearance)
							// Merge palette fixed row appearance if applicable
							band.MergeBLOverrideAppearances( ref appData, ref context,
								UltraGridOverride.OverrideAppearanceIndex.FixedRowAppearance, roleRow, RoleState.FixedRow );

						if ( isFilterRow )
						{
							if ( hasActiveFilters )
								band.MergeBLOverrideAppearances( ref appData, ref context,
									UltraGridOverride.OverrideAppearanceIndex.FilterRowAppearanceActive, roleRow, RoleState.HasActiveFilters );

							band.MergeBLOverrideAppearances( ref appData, ref context,
								UltraGridOverride.OverrideAppearanceIndex.FilterRowAppearance, roleRow, RoleState.FilterRow );
						}

						// Merge if this is an empty row
						if ( isEmptyRow )
						{
							layout.EmptyRowSettings.ResolveRowAppearance( ref appData, ref context, this.IsAlternateEmptyRow );
						}

						// Now resolve the alternate row appearance. 
						//
						if ( isAlternate )
						{
							// The flag is left set on an early return. That is harmless because
							// context is not used after this method returns.
							context.IsAlternate = true;

							band.ResolveAppearance( ref appData, ref context );

							if ( context.UnresolvedProps == 0 )
								return;

							context.IsAlternate = false;
						}

						// The band in card view mode wins over the layout.
						if ( context.IsCard )
						{
							StyleUtils.ResolveAppearance(
								roleRow, RoleState.CardView, ref appData, ref context );
						}

						// Now merge the layout appearance, if it has one
						band.ResolveAppearance( ref appData, ref context );					

						// Forward this to the programatic interface
						layout.Grid.ResolveExternalCellAppearanceDefaults( 
							this, column, ref appData, ref requestedProps, cellAppearanceOnly, 
							forceSelected, forceActive, isMergedCell, hotTrackingCell, hotTrackingRow, isProxyResolution );

						layout.ResolveColors( ref appData, ref context, SystemColors.Window, SystemColors.WindowFrame, SystemColors.WindowText, false );

						// If the backcolor was set because of the add-row settings, then shade it.
						// 
						if ( 1 == backColorSetState 
							&& TemplateAddRowLocation.None != this.ParentCollection.TemplateRowLocationDefault
							&& appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
						{
							appData.BackColor = UltraGridLayout.GetColorShade( appData.BackColor, shouldApplyAddRowAppearance ? 25 : 50 );
						}
					}
					return;
				}
				finally
				{
					// Cache the resolved appearance if caching is supported
					if ( cachingSupported )
					{
						AppearancePropFlags tmpUnresolvedPropsFlag = requestedProps;
						column.SetCachedCellAppearance( isSelectedResolution, ref appData, ref tmpUnresolvedPropsFlag );
					}
				}
			}
			finally
			{
				// Update requestProps with any remaining flags
				//
				requestedProps = context.UnresolvedProps;
			}
		}

		// Resolves the appearance of the cell button.
		internal void ResolveCellButtonAppearance( UltraGridColumn column,	
			ref AppearanceData appData, 
			ref AppearancePropFlags flags )
		{
			UltraGridBand band = this.band;

			// Get the cell associated with the Column from our collection. Use
			// GetCellIfAllocated since we don't want to do any creation here
			// if the cell doesn't alreay exist (improves scrolling performance
			// a bit)
			UltraGridCell cell = this.GetCellIfAllocated( column );

			// first get any cell level appearance settings
			if ( cell != null && cell.HasButtonAppearance)
				cell.ButtonAppearance.MergeData( ref appData, 
					ref flags );	

			// then get any column level button appearance settings
			if ( column.HasCellButtonAppearance)
				column.CellButtonAppearance.MergeData( ref appData, ref flags);	

			// now merge in any band BL override
			band.MergeBLOverrideAppearances( ref appData, ref flags, UltraGridOverride.OverrideAppearanceIndex.CellButton );
		}
		#endregion // ResolveAppearance

		#region IsAddRow
		/// <summary>
		/// Returns true if the row is an add row.
		/// </summary>
		public bool IsAddRow
		{
			get
			{
				// A row counts as an add row only while its flag is set, EndEdit has not been
				// called, and either the band is in AddNew or all of its ancestors are current
				// rows.
				if ( false == this.isAddRow )
					return false;

				if ( this.endEditCalled )
					return false;

				UltraGridBand band = this.Band;

				if ( ( null != band && 
						// If the band is being added new into, then don't reset the is add row flag.
						//
						!band.inAddNew &&
						!this.AreAllAncestorsCurrentRows ) )
				{
					// Once the ancestor rows are no longer current, the flag is cleared for good,
					// so later reads take the fast path.
					this.InternalSetIsAddRow( false );
					return false;
				}

				return true;
			}
		}

		internal bool InternalIsAddRow
		{
			get
			{
				return this.isAddRow;
			}
		}

		internal void InternalSetIsAddRow( bool val )
		{
			this.isAddRow = val;

			UltraGridBand band = this.Band;
			
			// Store off this row as the last added row of the band.
			if (this.isAddRow)
			{
				// Setting the flag records this row as the band's last added row. Clearing it
				// leaves the band's record unchanged.
				band.InternalSetLastAddedRow(this);
			}
		}
		#endregion // IsAddRow

		#region IsTemplateAddRow
		/// <summary>
		/// Returns true if this is the template add-row.
		/// </summary>
        public bool IsTemplateAddRow
        {
            get
            {
                if ( null != this.parentCollection )
                    return this == this.parentCollection.TemplateAddRowInternal;

                return false;
            }
        }

		/// <summary>
		/// True if this is the add-row acquired using CurrentAddRow. 
		/// </summary>
		internal bool IsAddRowFromTemplate
        {
            get
            {
                if ( null != this.parentCollection )
                    return this == this.parentCollection.CurrentAddRow;

                return false;
            }
        }

		internal bool IsModifiedAddRowFromTemplate
		{
			get
			{
				return this.IsAddRowFromTemplate && this.parentCollection.CurrentAddRowModifiedByUser;
			}
		}

		internal bool IsUnModifiedAddRowFromTemplate
		{
			get
			{
				return this.IsAddRowFromTemplate && ! this.parentCollection.CurrentAddRowModifiedByUser;
			}
		}

		/// <summary>
		/// Returns true if this is an unmodified add-row created from a template add-row.
		/// </summary>
		public bool IsUnmodifiedTemplateAddRow
		{
			get
			{
				return this.IsUnModifiedAddRowFromTemplate;
			}
		}

		internal bool ShouldApplyAddRowAppearance( )
		{
			// Plain add-row styling applies only when template styling does not and the band's
			// last added row came in through the grid. This makes it mutually exclusive with the
			// template appearance.
			if ( this.IsAddRow && !ShouldApplyTemplateAddRowAppearance( ) &&
				this.BandInternal != null && this.BandInternal.lastAddedRowAddedThroughGrid )
			{
				return true;
			}

			return false;
		}

		internal bool ShouldApplyTemplateAddRowAppearance( )
		{
			// True idendity check.
			if ( true == this.IsTemplateAddRow )
				return true;

			return this.IsUnModifiedAddRowFromTemplate;
		}
		#endregion // IsTemplateAddRow

		#region EnterFirstCellInEditMode
		internal void EnterFirstCellInEditMode( )
		{
			UltraGrid grid = null != this.Layout ? this.Layout.Grid as UltraGrid : null;
			if ( null == grid )
				return;

			UltraGridColumn visCol = this.Band.GetFirstVisibleCol( this.Layout.ActiveColScrollRegion, false );
			if ( null != visCol && null != this.Cells )
			{
				UltraGridCell firstCell = this.Cells[ visCol ];
				grid.ActiveCell = firstCell;
				// Edit mode is entered only if the activation went through. Setting ActiveCell may
				// be refused, for example when an event cancels it.
				if ( firstCell == this.Layout.ActiveCell )
					firstCell.EnterEditMode( );
			}
		}
		#endregion // EnterFirstCellInEditMode


		#region IsGroupByRow

		// This is useful to find out if a row is is a group by row (UltraGridGroupByRow).
		//
		/// <summary>
		/// Determines whether the row is a group by row.
		/// </summary>
		public virtual bool IsGroupByRow
		{
			get 
			{
				return false;
			}
		}

		#endregion // IsGroupByRow

		#region OnColumnsChanged

		// This method gets called by UltraGridColumnsCollection when a column is added or
		// removed. We need to force an initialize row call.
		//
		internal void OnColumnsChanged( )
		{
			// Don't fire if the grid is inside its InitializeLayout method. This is because
			// the grid also fires initialize row when it's initializing the layout.
			//
			if ( this.Layout.Grid.InInitializeLayout )
				return;

			UltraGridLayout layout = this.Layout;

			// If we are reinitializing the rows collection, just don't bother with to fire
			// InitializeRow for this row. UltraGridBand.InitializeRowsCollection will do that
			// for all the rows.
			//
			if ( ! layout.InitializingAllSubItems )
			{
				// Fire the InitializeRow event of the grid.
				//
				FireInitializeRow( );
			}
		}

		#endregion // OnColumnsChanged

		#region OnSubObjectPropChanged

		internal void InternalOnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.OnSubObjectPropChanged( propChange );
		}

		/// <summary>
		/// Method for notification of changes to a subobject property. This method receives
		/// notifications of any changes to the properties of any sub-objects contained 
		/// in this properties collection. This class should override this method to be
		/// notified of changes to sub-objects and take any appropriate action.
		/// </summary>
		/// <param name="propChange"> Contains information about the sequence of object
		/// containment from the initial subobject this object was contained in up to the object
		/// that actually sent the notification. Also includes the PropId of the item that caused
		/// the notification and the type of change.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Each sub-object change is forwarded under the property id of the member that raised
			// it. Sources that are not listed are ignored.
			if ( propChange.Source == this.cells )
				this.NotifyPropChange( PropertyIds.Cells, propChange );
			else if ( propChange.Source == this.appearance ||
				propChange.Source == cellAppearance )
			{
				// Bump the cell child elements cache manager version number so the cell image
				// size cache will get recreated.
				//
				band.Layout.BumpCellChildElementsCacheVersion( );

                // If cell appearance font data or image property is changed, we need to update any cell ui elements
                // affectecd as well. Calling DirtyGridElement is very slow, so we
                // compare the propertyIds here and then invalidate accordingly.
                //
				if (propChange.FindPropId(AppearancePropIds.FontData) != null ||
					propChange.FindPropId(AppearancePropIds.Image) != null)
                {
					// Font or image changes can change cell sizes, so the whole grid element is
					// dirtied. Other changes take cheaper paths.
					band.Layout.DirtyGridElement( true );
                }
                else
                {
                    // Instead of calling DirtyGridElement which is really slow, just invalidate the row.
                    // 
					if (propChange.FindPropId(AppearancePropIds.ImageHAlign) != null ||
						propChange.FindPropId(AppearancePropIds.ImageVAlign) != null ||
						propChange.FindPropId(AppearancePropIds.TextVAlign) != null ||
						propChange.FindPropId(AppearancePropIds.TextHAlign) != null)
					{
						// If the row's alignment changed, we need to invalidate the cells too.
						// 
						this.InvalidateItemAllRegions( true, true );
					}
                }

                // Bump the cache version on the floating grid
                UltraDropDownBase dropDownGrid = this.GetGrid() as UltraDropDownBase;

                if (dropDownGrid != null)
                    dropDownGrid.BumpItemImageSizeVersion();

				if ( cellAppearance == propChange.Source )
					this.NotifyPropChange( PropertyIds.CellAppearance, propChange );
				else
					this.NotifyPropChange( PropertyIds.Appearance, propChange );

			}
			else if ( propChange.Source == this.rowSelectorAppearance ) 
				this.NotifyPropChange( PropertyIds.RowSelectorAppearance, propChange );
			else if ( propChange.Source == this.previewAppearance ) 
				this.NotifyPropChange( PropertyIds.RowPreviewAppearance, propChange );
			else if ( propChange.Source == this.dataErrorInfo ) 
			{
				this.NotifyPropChange( PropertyIds.DataErrorInfo, propChange );
				this.InvalidateItemAllRegions( true, true );
			}
		}
#endregion // OnSubObjectPropChanged		
		
		#region GetLevelOffset
		// If fromInsideTopBorder is true, then the end level offset is caluclated from the top
		// border of the cell. We need it to be that way for drawing cell separators.
		//
		internal int GetLevelOffset( int nLevel, bool fromInsideTopBorder )
		{
			int offset = 0;

			int levelCount = band.ActualColDisplayLevels;

			UIElementBorderStyle cellBorderStyle = band.BorderStyleRowResolved;

			if ( ! fromInsideTopBorder )
				offset += this.Layout.GetBorderThickness( cellBorderStyle );

			// Levels at or beyond the level count get only the border offset, so callers can pass
			// an out-of-range level without an error.
			if ( nLevel >= levelCount )
				return offset;

			// The offset should only be added if we are going to extend the height
			// of the cell.
			// 
			if ( levelCount > 1 )
				offset += this.GetOffsetPerLevelHelper( nLevel );

			return offset;
		}

		// Returns the height of the row excluding the borders.
		// 
		internal int HeightInsideRowBorders
		{
			get
			{
				int height = this.BaseHeight;

				// Get the cell border style and thickness. Cell borders are always drawn
				// inside. Only need to consider the horizontal borders since we are only
				// dealing with row heights.
				//
				UIElementBorderStyle cellBorderStyle = this.Band.BorderStyleRowResolved;
				int borderThickness = this.Layout.GetBorderThickness( cellBorderStyle );
				
				// Borders are drawn inside the row, so the top and bottom both subtract. For
				// example, a 20 px row with 1 px borders gives 18.
				height -= borderThickness * 2;

				return height;
			}
		}

		#endregion // GetLevelOffset

		#region GetLevelHeight

		internal int GetLevelHeight( int level )
		{
			// Use the height inside the borders since the borders are drawn inside
			// and don't take away from the cell height.
			//
			int height = this.HeightInsideRowBorders;

			// Take away the auto preview height.
			// 
			if ( this.AutoPreviewEnabled )
				height -= this.AutoPreviewHeight;

			int multiCellColDisplayLevelsResolved = band.ActualColDisplayLevels;

			if ( level >= multiCellColDisplayLevelsResolved )
				return height;

			if ( multiCellColDisplayLevelsResolved > 1 )
			{
				int levelOffset = this.GetOffsetPerLevelHelper( level );

				// For the last level, the height should be the row height minus the offset
				// used to offset the cells
				// 
				if ( level == multiCellColDisplayLevelsResolved - 1 )
				{
					// The last level takes whatever remains after its offset, so rounding
					// leftovers from the integer division end up here.
					height -= levelOffset;
				}
				else
				{
					int nextLevelOffset = this.GetOffsetPerLevelHelper( level + 1 );
					// For middle levels the height is the difference between consecutive offsets.
					// For example, with 60 px inside and 3 levels, offsets are 0, 20 and 40, so
					// each level is 20 px (before any merged-border adjustment).
					height = nextLevelOffset - levelOffset;

                    // If the spacing between cells is zero and adjacent cell borders
                    // can merge, add a pixel for the border drawn at the bottom of the
                    // cell above.
                    if (
                        (this.band.CellSpacingResolved == 0) &&
                        this.Layout.CanMergeAdjacentBorders(this.band.BorderStyleCellResolved)
                       )
                    {
                        // The offsets reserve one pixel for merged borders, so it is added back
                        // here to make adjacent levels meet.
                        height += 1;
                    }
				}

			}

			return height;
		}

		private int GetOffsetPerLevelHelper( int nLevel )
		{
			if ( nLevel < 1 )
				return 0;

			int multiCellColDisplayLevelsResolved = band.LevelCountResolved;

			// Use the height inside the borders without the auto preview height.
			//
			int height = this.HeightInsideRowBorders;

			if ( this.AutoPreviewEnabled )
				height -= this.AutoPreviewHeight;

			// Integer division truncates. For example, 50 px, level 1 of 3 gives 16, and level 2
			// gives 33. This uses LevelCountResolved, while the callers compare against
			// ActualColDisplayLevels.
			int offset = height * nLevel / multiCellColDisplayLevelsResolved;

            // Make sure there is enough room for a 1-pixel border, if the cell spacing is 0 which allows
            // adjacent cell border styles to merge.
            if (nLevel > 0 && offset > 1 && 
                (this.band.CellSpacingResolved == 0) &&
                this.Layout.CanMergeAdjacentBorders(this.band.BorderStyleCellResolved)
                )
            {
                // Pulls the level up one pixel so its top border overlaps the bottom border of the
                // level above when the borders merge.
                offset -= 1;
            }

			return offset;
		}
		#endregion // GetLevelHeight

		#region Layout

		internal UltraGridLayout Layout
		{
			get { return this.band.Layout; }
		}
		
		#endregion // Layout

        #region TotalHeight

        internal virtual int TotalHeight
        {
            get 
            {
                // The total includes the spacing before and after the row as well as its base
                // height, so it is the vertical space the row takes in the scroll area.
                return RowSpacingBeforeResolved + 
					this.BaseHeight +
                    RowSpacingAfterResolved;
			}
		}

		#endregion // TotalHeight

		#region ScrollPosition

        /// <summary>
        /// The scroll position of this row in the visible rows collection
        /// including any rows visible in child band collections
        /// Will return -1 if row is currently not visible
        /// </summary>
        internal int ScrollPosition
        {
			get
			{
				// Get the scroll index within the collection
				int pos = this.ParentCollection.GetScrollIndex(this);

				// -1 means the row is not in its collection's scroll list. This also makes the
				// whole chain report -1.
				if ( pos < 0 )
					return -1;

				UltraGridRow parentRow = this.ParentRow;

				if ( parentRow != null)
				{
					ChildBandsCollection childBands = parentRow.ChildBands;
					UltraGridChildBand childBandThis = this.ParentChildBand;

					if (childBands != null)
					{
						for (int i = 0; i < childBands.Count; i++)
						{
							UltraGridChildBand childBand = childBands[i];
							
							// If the childBand is for this row we don't need
							// to look at the remaining ones
							//
							if ( childBand == childBandThis )
								break;

							// Hidden child bands add nothing to the position. Bands ordered before
							// this row's own band add all their scrollable rows.
							if (childBand != null && !childBand.Band.HiddenResolved )
								pos += childBand.Rows.ScrollCount;
						}
					}

					pos += 1;		// for parent row

					// add in any rows of parent
					int parentScrollPos = parentRow.ScrollPosition;

					// If any ancestor is not scrollable, this row is not either, even though it
					// has a valid local index.
					if (parentScrollPos >= 0)
						pos += parentScrollPos;
					else
						pos = -1;
				}

				return pos;
			}
        }
        #endregion // ScrollPosition

		protected bool IsRowHeightDirty
		{
			get
			{
				// If the master row height version is greater than this row then we are dirty
				//
				if ( this.band.MajorRowHeightVersion > this.synchronizedRowHeightVersion )
					return true;

				RowSizing rowSizing = this.band.RowSizingResolved;

				// If the band's row height version differs from ours in synchronized
				// mode then we are dirty
				//
				if ( rowSizing == RowSizing.Sychronized && this.band.SynchronizedRowHeightVersion != this.synchronizedRowHeightVersion )
					return true;
				
				// If the band is dirty and we are in Synch mode then we are dirty
				//
				if ( this.band.IsRowHeightDirty && 
					rowSizing == RowSizing.Sychronized )
					return true;


				return false;	// We don't need to update
			}
		}
    }

}
