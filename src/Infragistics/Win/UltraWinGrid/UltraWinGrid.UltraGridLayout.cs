/*
 * Works out the look of grid elements by merging appearance sources into an AppearanceData, then
 * filling any property still unresolved with fixed defaults. ResolveAppearance tests the context
 * flags in priority order and either returns after one targeted merge or goes on to a branch
 * chosen by object type, the layout's default appearance and the hard-coded defaults.
 * MergeOverrideAppearances and MergeLayoutAppearances read a ResolutionOrderInfo to decide whether
 * style-role appearances are merged before the control's own appearances, after them, or both. The
 * unresolved-property flags passed by ref through every call are the shared state that tracks what
 * is still to be filled. The same partial class also finishes setup after deserialization and
 * disposes the cached editors.
 */
using System;
using System.Drawing;
using Infragistics.Win.UltraWinScrollBar;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinTabs;
using System.Drawing.Design;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinGrid.Design;
using System.Windows.Forms.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout : KeyedSubObjectBase, ICloneable, ISelectionStrategyProvider, ISerializable, IImageListProvider, ISupportPresets
	{
		#region Private / Internal Members

		#region ResolveAppearance

		/// <summary>
		/// The order of the context checks sets priority, and each of the first eleven cases
		/// returns right after its merge. For example, a cell that is both active and selected gets
		/// the ActiveCell appearance and never reaches the selected branch. Only the remaining
		/// contexts go through the object-type merges, the layout default and the built-in defaults
		/// below.
		/// </summary>
		internal void ResolveAppearance( ref AppearanceData appData, ref ResolveAppearanceContext context )
		{
			if (context.IsRowPreview)
			{
				this.MergeOverrideAppearances(ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.RowPreview, RoleState.Normal);		
				return;
			}

			if (context.IsInEdit)
			{
				this.MergeOverrideAppearances(ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.EditCell, RoleState.EditMode);
				return;
			}
			
			if ( context.IsActiveCell )
			{				
				this.MergeOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.ActiveCell, RoleState.Active );
				
				// When the active cell is also in the active row, the active-row cell appearance
				// and then the ActiveRow appearance under the Row role are merged after the
				// ActiveCell appearance. Cell-level settings are therefore applied first.
				if ( context.IsActiveRow )
				{
					this.MergeOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.ActiveRowCellAppearance );

                    // The row style is applied before the active row settings are.
                    //
                    UIRole row = StyleUtils.GetRole( this, StyleUtils.Role.Row );
                    this.MergeOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.ActiveRow, row, RoleState.Active );
				}

				return;
			}
            else if ( context.IsActiveRow )
			{
				// An active card caption uses only its own appearance. A cell in the active row
				// also gets ActiveRowCellAppearance before the row's ActiveRow appearance, and any
				// other object type gets only the ActiveRow appearance.
				if ( typeof(CardCaptionUIElement) == context.ObjectType )
				{
					this.MergeOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.ActiveCardCaption, RoleState.Active );
					return;
				}
				else if ( context.ObjectType == typeof(UltraGridCell) )
				{
					this.MergeOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.ActiveRowCellAppearance );
				}

                UIRole row = StyleUtils.GetRole( this, StyleUtils.Role.Row );
                this.MergeOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.ActiveRow, row, RoleState.Active );
				return;
			}
			else if ( context.IsSelected )
			{
				if ( typeof(CardCaptionUIElement) == context.ObjectType )
				{
					this.MergeOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.SelectedCardCaption,
						RoleState.Selected );
				}
				else
				{
					if ( context.ObjectType == typeof(UltraGridCell) )
					{
						this.MergeOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.SelectedCell, RoleState.Selected );
					}

					// A group-by row keeps the role carried in the context, while every other
					// selected object is styled under the Row role.
					UIRole role = typeof(UltraGridGroupByRow) == context.ObjectType
						? context.Role
						: StyleUtils.GetRole( this, StyleUtils.Role.Row );					
					this.MergeOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.SelectedRow, role, RoleState.Selected );
				}

				// With selectedPass set to true, ResolveColors only fills back and fore colors
				// from the selected defaults. It returns before the border step, so the
				// WindowFrame border preference is not applied here.
				this.ResolveColors( ref appData, ref context, this.DefaultSelectedBackColorResolved, SystemColors.WindowFrame,
					this.DefaultSelectedForeColorResolved, true );

				return;
			}
			else if ( context.IsRowSelector )
			{
				this.MergeOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.RowSelector, RoleState.Normal );
				return;
			}
			else if ( context.IsFixedHeader )
			{
				this.MergeOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.FixedHeaderAppearance, RoleState.FixedColumn );
				return;
			}
			else if ( context.IsFixedColumn )
			{
				this.MergeOverrideAppearances( ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.FixedCellAppearance, RoleState.FixedColumn );
				return;
			}
            else if (context.IsFormulaError)
            {
                this.MergeOverrideAppearances(ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.FormulaErrorAppearance, RoleState.FormulaError);
                return;
            }
            else if (context.IsGroupByColumnHeader)
            {
                MergeOverrideAppearances(ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.GroupByColumnHeader, RoleState.GroupByColumn);
                return;
            }
            else if (context.IsGroupByColumn)
            {
                MergeOverrideAppearances(ref appData, ref context, UltraGridOverride.OverrideAppearanceIndex.GroupByColumn, RoleState.GroupByColumn);
                return;
            }

			// The merges below work on a copy of the context. This lets properties be masked out
			// of the copy, so the layout default cannot fill them, without losing them from the
			// caller's flags; tmpFlags records what was masked.
			ResolveAppearanceContext tmpContext = context;
			AppearancePropFlags tmpFlags = 0;
			// This stays true for every branch except a layout that is not a caption. When true,
			// BackColor2, the gradient style and the background images are also kept away from the
			// layout default merge.
			bool selectBackAndForeColor2 = true;

			if ( typeof(CardCaptionUIElement) == context.ObjectType )
			{
				this.MergeOverrideAppearances( ref appData, ref tmpContext, UltraGridOverride.OverrideAppearanceIndex.CardCaption, RoleState.Normal );

				// Colors and the background image of a card caption come only from its own
				// appearance and the styles, not from the layout default.
				tmpContext.UnresolvedProps &= ~(AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor);
				tmpContext.UnresolvedProps &= ~AppearancePropFlags.ImageBackground;
				tmpFlags |= AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.ImageBackground;
			}
			else if ( typeof(CardAreaUIElement) == context.ObjectType )
			{
				this.MergeOverrideAppearances( ref appData, ref tmpContext, UltraGridOverride.OverrideAppearanceIndex.CardArea, RoleState.Normal );

				tmpContext.UnresolvedProps &= ~(AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled);
				tmpFlags |= AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled;
			}
			else if ( context.ObjectType == typeof(HeaderBase) )
			{
				this.MergeOverrideAppearances( ref appData, ref tmpContext, UltraGridOverride.OverrideAppearanceIndex.Header, RoleState.Normal );

				tmpContext.UnresolvedProps &= ~(AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled);
				tmpFlags |= AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled;
			}
			else if ( context.ObjectType == typeof(UltraGridCell) )
			{
				// For a cell-only context the method returns after this merge. The caller's
				// context is never updated, because all flags were cleared on the copy.
				this.MergeOverrideAppearances( ref appData, ref tmpContext, UltraGridOverride.OverrideAppearanceIndex.Cell, RoleState.Normal );

				tmpContext.UnresolvedProps &= ~(AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled);
				tmpFlags |= AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled;

				// Only resolve the row-level appearances when the context
				// is not for the cell only.
				//
				if( !context.IsCellOnly )
				{
					// Use the row role and pass in the context's IsAlternate.
					//
					UIRole role = StyleUtils.GetRole( this, StyleUtils.Role.Row );
					// Alternate rows merge RowAlternate under the AlternateItem state instead of
					// Row, and both use the Row role rather than the cell's role.
					if ( context.IsAlternate )
						this.MergeOverrideAppearances( ref appData, ref tmpContext, UltraGridOverride.OverrideAppearanceIndex.RowAlternate, role, RoleState.AlternateItem );
					else
						this.MergeOverrideAppearances( ref appData, ref tmpContext, UltraGridOverride.OverrideAppearanceIndex.Row, role, RoleState.Normal );

					tmpContext.UnresolvedProps &= ~(AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled);
					tmpFlags |= AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled;
				}
				else
					return;
			}
			else if ( context.ObjectType == typeof(UltraGridRow) )
			{
				if ( context.IsAlternate )
					this.MergeOverrideAppearances( ref appData, ref tmpContext, UltraGridOverride.OverrideAppearanceIndex.RowAlternate, RoleState.AlternateItem );
				else
					this.MergeOverrideAppearances( ref appData, ref tmpContext, UltraGridOverride.OverrideAppearanceIndex.Row, RoleState.Normal );

				tmpContext.UnresolvedProps &= ~(AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled);
				tmpFlags |= AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled;
			}
			else if ( context.ObjectType == typeof(UltraGridLayout) )
			{
				// A layout caption takes its Caption appearance with the context's role. A
				// non-caption layout leaves gradient and image flags open for the layout default.
				if ( context.IsCaption )
				{
					this.MergeLayoutAppearances( ref appData, ref tmpContext, LayoutAppearanceIndex.Caption, context.Role, RoleState.Normal  );

					tmpContext.UnresolvedProps &= ~( AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor );
					tmpFlags |= AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor;
				}
				else
					selectBackAndForeColor2 = false;

				if ( context.IsNoDataSourceMessageText )
					this.MergeLayoutAppearances( ref appData, ref tmpContext, LayoutAppearanceIndex.NoDataSourceMessageAppearance, context.Role, RoleState.Normal );

				if ( context.IsNoRowsInDataSourceMessageText )
					this.MergeOverrideAppearances( ref appData, ref tmpContext, UltraGridOverride.OverrideAppearanceIndex.NoRowsInDataSourceMessageAppearance, context.Role, RoleState.Normal );

				if ( context.IsNoVisibleRowsMessageText )
					this.MergeOverrideAppearances( ref appData, ref tmpContext, UltraGridOverride.OverrideAppearanceIndex.NoVisibleRowsMessageAppearance, context.Role, RoleState.Normal );

				// A message text whose trimming is still unresolved after its appearance merges
				// defaults to EllipsisCharacter. This happens before the generic Character default
				// further down can apply.
				if ( ( context.IsNoDataSourceMessageText || context.IsNoRowsInDataSourceMessageText || context.IsNoVisibleRowsMessageText ) 
					&& 0 != ( AppearancePropFlags.TextTrimming & tmpContext.UnresolvedProps ) )
				{
					appData.TextTrimming = TextTrimming.EllipsisCharacter;
					tmpContext.UnresolvedProps &= ~AppearancePropFlags.TextTrimming;
				}
			}
			else if ( context.ObjectType == typeof(SummaryFooterUIElement) )
			{
				this.MergeOverrideAppearances( ref appData, ref tmpContext, UltraGridOverride.OverrideAppearanceIndex.SummaryFooterAppearance, RoleState.Normal );

				tmpContext.UnresolvedProps &= ~(AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled);
				tmpFlags |= AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled;
			}
			else if ( context.ObjectType == typeof(SummaryFooterCaptionUIElement) )
			{
				this.MergeOverrideAppearances( ref appData, ref tmpContext, UltraGridOverride.OverrideAppearanceIndex.SummaryFooterCaptionAppearance, RoleState.Normal );

				tmpContext.UnresolvedProps &= ~(AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled);
				tmpFlags |= AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled;
			}
			else if ( context.ObjectType == typeof(SummaryValueUIElement) )
			{
				this.MergeOverrideAppearances( ref appData, ref tmpContext, UltraGridOverride.OverrideAppearanceIndex.SummaryValueAppearance, RoleState.Normal );

				// Summary values default to ellipsis trimming in the same way, ahead of the
				// generic default.
				if ( 0 != ( AppearancePropFlags.TextTrimming & tmpContext.UnresolvedProps ) )
				{
					appData.TextTrimming = TextTrimming.EllipsisCharacter;
					tmpContext.UnresolvedProps &= ~AppearancePropFlags.TextTrimming;
				}

				tmpContext.UnresolvedProps &= ~(AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled);
				tmpFlags |= AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled;
			}
		
			if ( selectBackAndForeColor2 )
			{
				// For a header, tmpFlags already holds BackColor, ForeColor, ImageBackground and
				// ImageBackgroundDisabled. This adds BackColor2 and BackGradientStyle, and all six
				// are then cleared from the copy before the layout default merge.
				tmpFlags |= AppearancePropFlags.ImageBackground | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle
					| AppearancePropFlags.ImageBackgroundDisabled;
				tmpContext.UnresolvedProps &= ~tmpFlags;
			}

			// Alternate contexts skip the layout default entirely. GetRole overwrites the copy's
			// resolution order with the one for the control-area role, leaving the caller's order
			// untouched.
			if (!context.IsAlternate)
            {
                UIRole role = StyleUtils.GetRole( this, StyleUtils.GetControlAreaRole( this ), out tmpContext.ResolutionOrder );
                this.MergeLayoutAppearances( ref appData, ref tmpContext, LayoutAppearanceIndex.Default, role, RoleState.Normal );
			}

			// Only masked bits that the caller actually asked for are restored, so a masked flag
			// that was never requested is not added back.
			tmpFlags &= context.UnresolvedProps;
			
			// Here the caller's flags become what the merges left plus the requested masked bits.
			// For a header asking for BackColor and TextHAlign where only the layout default sets
			// TextHAlign, the result is just BackColor. The test that follows is then zero, and
			// the method returns with BackColor left unresolved.
			context.UnresolvedProps = tmpContext.UnresolvedProps | tmpFlags;
			if ( 0 == ( context.UnresolvedProps & ~tmpFlags ) )
			{
				return;
			}

			// Without ResolveDefaultColors, every built-in default below is skipped, including the
			// alignment, trimming, alpha and cursor defaults, not only the colors.
			if ( !context.ResolveDefaultColors )
				return;

            // Rows and cells get no default colors here. Alternate rows and cells return before
            // any built-in default at all.
            if ( context.ObjectType == typeof(UltraGridRow) || context.ObjectType == typeof(UltraGridCell) )
            {
                if ( context.IsAlternate )
                    return;
            }
            else
            {
                Color defaultBackColor = Color.Empty;
                Color defaultBorderColor = SystemColors.WindowFrame;
                Color defaultForeColor = Color.Empty;
                    
                // Print layouts use white and black instead of the system control colors.
                if ( typeof(CardAreaUIElement) == context.ObjectType 
                    || context.ObjectType == typeof(UltraGridLayout) 
                    || typeof( SummaryFooterUIElement ) == context.ObjectType )
                {
                    if ( this.IsPrintLayout )
                    {
                        defaultBackColor = Color.White;
                        defaultForeColor = Color.Black;
                    }
                    else
                    {
                        defaultBackColor = SystemColors.Control;
                        defaultForeColor = SystemColors.ControlText;
                    }
                }
                else if ( typeof( SummaryValueUIElement ) == context.ObjectType )
                {
                    // Shade the summary area based on the SUMMARY_FOOTER_SHADE_AMOUNT constant.
                    // 
                    defaultBackColor = DarkenColor( SystemColors.Window, SUMMARY_FOOTER_SHADE_AMOUNT );
                    defaultForeColor = SystemColors.WindowText;
                }
                else if( typeof(CardCaptionUIElement) == context.ObjectType )
                {
                    defaultBackColor = SystemColors.InactiveCaption;
                    defaultForeColor = SystemColors.InactiveCaptionText;
                }
                else
                {
                    defaultBackColor = SystemColors.Control;
                    defaultForeColor = SystemColors.ControlText;
                }
				
                // This is a non-selected pass, so ResolveColors also tries the layout default for
                // fore and border colors and then fills the border from the WindowFrame
                // preference.
                this.ResolveColors( ref appData, ref context, defaultBackColor, defaultBorderColor, defaultForeColor, false );
            }

			// Alpha defaults to fully opaque only when it is still zero and was not set
			// explicitly. The XOR clears the flag, which the test has just shown to be set.
			if ( 0 != ( context.UnresolvedProps & AppearancePropFlags.AlphaLevel ) &&
						!appData.HasPropertyBeenSet( AppearancePropFlags.AlphaLevel ) &&
						appData.AlphaLevel == 0 )
			{

				appData.AlphaLevel = 255;

				context.UnresolvedProps ^= AppearancePropFlags.AlphaLevel;
			}

			if ( 0 != ( context.UnresolvedProps & AppearancePropFlags.ImageHAlign ) &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{
				appData.ImageHAlign = HAlign.Left;

				context.UnresolvedProps ^= AppearancePropFlags.ImageHAlign;
			}

			if ( 0 != ( context.UnresolvedProps & AppearancePropFlags.ImageVAlign ) &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{
				appData.ImageVAlign = VAlign.Middle;

				context.UnresolvedProps ^= AppearancePropFlags.ImageVAlign;
			}

			// Card captions, other captions and headers center their text. Cards and all other
			// elements align left.
			if ( 0 != ( context.UnresolvedProps & AppearancePropFlags.TextHAlign ) &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
                // Initialize row's text align to the captions text align.
                //
                if ( typeof( CardCaptionUIElement ) == context.ObjectType )
                    appData.TextHAlign = HAlign.Center;
                else if ( context.IsCard || context.ObjectType == typeof( CardCaptionUIElement ) )
                    appData.TextHAlign = HAlign.Left;
                else if ( context.IsCaption || context.ObjectType == typeof( HeaderBase ) )
                    appData.TextHAlign = HAlign.Center;
                else
                    appData.TextHAlign = HAlign.Left;

				context.UnresolvedProps ^= AppearancePropFlags.TextHAlign;
			}

			if ( 0 != ( context.UnresolvedProps & AppearancePropFlags.TextVAlign ) &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				// Captions' text v-align can be only middle.
				//
				if ( context.IsCaption 
					// We need to be checking for headers as well, since for column 
					// headers the context's IsCaption is false.
					// 
					|| context.ObjectType == typeof( HeaderBase ) )
					appData.TextVAlign = VAlign.Middle;
				else
					// Initialize to top since 'primary' is not a valid 
					// VAlign value
					appData.TextVAlign = VAlign.Top;

				context.UnresolvedProps ^= AppearancePropFlags.TextVAlign;
			}

			if ( 0 != ( context.UnresolvedProps & AppearancePropFlags.ImageBackgroundStyle ) &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.ImageBackgroundStyle ) )
			{
				appData.ImageBackgroundStyle = ImageBackgroundStyle.Centered;

				context.UnresolvedProps ^= AppearancePropFlags.ImageBackgroundStyle;
			}

			if ( 0 != ( context.UnresolvedProps & AppearancePropFlags.TextTrimming ) &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.TextTrimming ) )
			{
				appData.TextTrimming = TextTrimming.Character;

				context.UnresolvedProps ^= AppearancePropFlags.TextTrimming;
			}

			if ( 0 != ( context.UnresolvedProps & AppearancePropFlags.BackGradientStyle ) &&
				!appData.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
			{
				appData.BackGradientStyle = GradientStyle.None;

				context.UnresolvedProps ^= AppearancePropFlags.BackGradientStyle;
			}


			// A cursor is filled only when the grid is an UltraCombo whose own appearance sets
			// one. Otherwise the Cursor flag stays unresolved for the caller.
			if ( 0 != ( context.UnresolvedProps & AppearancePropFlags.Cursor ) )
			{
				UltraCombo tmpUltraCombo = this.grid as UltraCombo;

				if ( null != tmpUltraCombo && tmpUltraCombo.HasAppearance )
				{
					AppearanceData comboAppData = tmpUltraCombo.Appearance.Data;
					if ( comboAppData.HasPropertyBeenSet( AppearancePropFlags.Cursor ) )
					{
						appData.Cursor = comboAppData.Cursor;


						context.UnresolvedProps ^= AppearancePropFlags.Cursor;
					}
				}
			}
		}

		#endregion ResolveAppearance

		#region ResolveColors

		/// <summary>
		/// A color needs resolving only when the context requests it and appData has not set it
		/// yet. In a non-selected pass, fore and border first try the control-area layout default;
		/// then non-empty preferences fill back and fore; last, when a border is still needed, the
		/// border is set and the back or fore fallback applies.
		/// </summary>
		internal void ResolveColors( ref AppearanceData appData, ref ResolveAppearanceContext context,
			Color preferenceBack, Color preferenceBorder, 			
			Color preferenceFore, bool selectedPass )
		{
			bool backPropExists = ( 0 != ( context.UnresolvedProps & AppearancePropFlags.BackColor ) 
				&& !appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) );
			bool borderPropExists = ( 0 != ( context.UnresolvedProps & AppearancePropFlags.BorderColor ) 
				&& !appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) );
			bool forePropExists = ( 0 != ( context.UnresolvedProps & AppearancePropFlags.ForeColor ) 
				&& !appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) );            		
			
            if ( forePropExists && !selectedPass )
            {
                // The merge uses a copy limited to ForeColor, so the layout default cannot fill
                // anything else and the caller's flags stay unchanged. Whether fore is still
                // needed is then read back from appData.
                ResolveAppearanceContext colorResolutionContext = context;
                colorResolutionContext.UnresolvedProps = AppearancePropFlags.ForeColor;
                UIRole role = StyleUtils.GetRole( this, StyleUtils.GetControlAreaRole( this ) );
                this.MergeLayoutAppearances( ref appData, ref colorResolutionContext, LayoutAppearanceIndex.Default, role, RoleState.Normal );
                forePropExists = ! appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor );
            }

            if ( borderPropExists && !selectedPass )
            {
                // The border color gets the same single-flag lookup against the layout default.
                ResolveAppearanceContext colorResolutionContext = context;
                colorResolutionContext.UnresolvedProps = AppearancePropFlags.BorderColor;
                UIRole role = StyleUtils.GetRole( this, StyleUtils.GetControlAreaRole( this ) );
                this.MergeLayoutAppearances( ref appData, ref colorResolutionContext, LayoutAppearanceIndex.Default, role, RoleState.Normal );
                borderPropExists = ! appData.HasPropertyBeenSet( AppearancePropFlags.BorderColor );
            }
			
			if ( backPropExists && ( !preferenceBack.IsEmpty ) )
			{
				appData.BackColor = preferenceBack;
				context.UnresolvedProps ^= AppearancePropFlags.BackColor;
			}

			if ( forePropExists && ( ! preferenceFore.IsEmpty ) )
			{
				appData.ForeColor = preferenceFore;
				context.UnresolvedProps ^= AppearancePropFlags.ForeColor;
			}

			// A selected pass never fills the border, so BorderColor stays unresolved for the
			// caller.
			if ( selectedPass )
				return;

			// When no border is needed, the method stops here, so the back and fore fallbacks
			// below only run alongside a border fill.
			if ( ! borderPropExists )
				return;

			if ( borderPropExists )
			{
				appData.BorderColor = preferenceBorder;
				context.UnresolvedProps ^= AppearancePropFlags.BorderColor;
			}

			if ( backPropExists )
			{
				appData.BackColor = preferenceBack;
				// This uses &= rather than ^= because the back flag may already have been cleared
				// above when preferenceBack was not empty. Toggling it would set it again.
				context.UnresolvedProps &= ~AppearancePropFlags.BackColor;
			}				
			else if ( forePropExists )
			{
				appData.ForeColor = preferenceFore;
				context.UnresolvedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		#endregion ResolveColors

		#region MergeOverrideAppearances

		/// <summary>
		/// The external appearance for the index is merged before the layout's override appearance.
		/// With no override object, or no allocated appearance at that index, only the external one
		/// is merged.
		/// </summary>
		internal void MergeOverrideAppearances( ref AppearanceData appData, 
											  ref ResolveAppearanceContext context,
											  UltraGridOverride.OverrideAppearanceIndex index )
		{
			MergeExternalAppearance( ref appData, ref context.UnresolvedProps, index );

			if( this.overrideObj != null )
			{
				AppearanceBase appearance = this.overrideObj.GetAppearanceIfAllocated( index );
				if ( appearance != null )
				{
					appearance.MergeData( ref appData, ref context.UnresolvedProps );
				}
			}
		}

		/// <summary>
		/// This overload works on bare flags instead of a context, in the same order: the external
		/// appearance first, then the override appearance.
		/// </summary>
		internal void MergeOverrideAppearances( ref AppearanceData appData, 
														ref AppearancePropFlags flags, 
														UltraGridOverride.OverrideAppearanceIndex index )
		{
			MergeExternalAppearance( ref appData, ref flags, index );

			if( this.overrideObj != null )
			{
				AppearanceBase appearance = this.overrideObj.GetAppearanceIfAllocated( index );
				if ( appearance != null )
				{
					appearance.MergeData( ref appData, ref flags );
				}
			}
		}				

		/// <summary>
		/// Merges the override appearance based on the specified state.
		/// </summary>
		internal void MergeOverrideAppearances( ref AppearanceData appData, 
											ref ResolveAppearanceContext context,
											UltraGridOverride.OverrideAppearanceIndex index,
											RoleState roleState )
		{
			this.MergeOverrideAppearances( ref appData, ref context, index, context.Role, roleState );
		}

		/// <summary>
		/// Merges the override appearance based on the specified role and state.
		/// </summary>
        internal void MergeOverrideAppearances( ref AppearanceData appData, 
            ref ResolveAppearanceContext context,
            UltraGridOverride.OverrideAppearanceIndex index,
            UIRole role,
            RoleState roleState )
        {
            // Each of the three resolution-order switches acts on its own. The style pass runs
            // before the control's override appearance, after it, or both, and if none is set
            // nothing is merged.
            if( context.ResolutionOrder.UseStyleBefore )
                StyleUtils.ResolveAppearance( role, roleState, 
                    ref appData, ref context );

            if( context.ResolutionOrder.UseControlInfo )
                this.MergeOverrideAppearances( ref appData, ref context, index );			

            if( context.ResolutionOrder.UseStyleAfter )
                StyleUtils.ResolveAppearance( role, roleState, 
                    ref appData, ref context );
        }


		/// <summary>
		/// Returns true if the override appearance has been allocated.
		/// </summary>
		internal bool HasOverrideAppearance( UltraGridOverride.OverrideAppearanceIndex index )
		{
			// Without an override object there is no override appearance, so this returns false.
			return this.overrideObj == null ? false : this.overrideObj.HasAppearance( index );
		}

		#endregion MergeOverrideAppearances

		#region MergeLayoutAppearances

		internal void MergeLayoutAppearances( ref AppearanceData appData, 
											ref AppearancePropFlags flags, 
											LayoutAppearanceIndex index )
		{
			// Nothing is merged when the layout has no appearance allocated at this index.
			AppearanceBase appearance = this.GetAppearanceIfAllocated( index );
								
			if ( appearance != null )
			{
				appearance.MergeData( ref appData, ref flags );
			}
		}

		internal void MergeLayoutAppearances( ref AppearanceData appData, ref AppearancePropFlags flags, 
			LayoutAppearanceIndex index, StyleUtils.Role eRole, RoleState roleState )
		{
            ResolutionOrderInfo resOrderInfo;
            // The role enum is turned into a UIRole together with that role's own resolution
            // order, which then drives the style and control merges.
            UIRole role = StyleUtils.GetRole( this, eRole, out resOrderInfo );
			
			this.MergeLayoutAppearances( ref appData, ref flags, 
				index, role, resOrderInfo, roleState );
		}

		internal void MergeLayoutAppearances( ref AppearanceData appData, ref AppearancePropFlags flags, 
			LayoutAppearanceIndex index, UIRole role, ResolutionOrderInfo resOrderInfo, RoleState roleState )
		{
            if ( resOrderInfo.UseStyleBefore )
				StyleUtils.ResolveAppearance( role, roleState, 
					ref appData, ref flags );

			if ( resOrderInfo.UseControlInfo )
				this.MergeLayoutAppearances( ref appData, ref flags, index );			
				
			if ( resOrderInfo.UseStyleAfter )
				StyleUtils.ResolveAppearance( role, roleState, 
					ref appData, ref flags );
		}

		internal void MergeLayoutAppearances( ref AppearanceData appData, 
			ref ResolveAppearanceContext context,
			LayoutAppearanceIndex index,
			UIRole role, 
			RoleState roleState )
		{
			// This overload uses the resolution order carried in the context, not the role's own
			// order.
			this.MergeLayoutAppearances( ref appData, ref context.UnresolvedProps, index, role, context.ResolutionOrder, roleState );
		}

		#endregion MergeLayoutAppearances

		#region OnDeserializationComplete

		/// <summary>
		/// A call without arguments is handled as if it came from EndInit.
		/// </summary>
		internal void OnDeserializationComplete()
		{
            this.OnDeserializationComplete( true );
		}


		/// <summary>
		/// Appearance holders are set up before the value lists and scrollbar look receive the
		/// Appearances collection. The scroll regions and band collections then finish their
		/// two-phase setup, and calledFromEndInit is passed only to the band collections. Any
		/// collection that is null is skipped.
		/// </summary>
		internal void OnDeserializationComplete( bool calledFromEndInit )
		{
			// reset the synchronized collections index
			//
			this.SynchronizedColListsDirty = true;

			// Call this so any deserialized sub objects can initialize their
			// appearance delegates
			//
			this.InitAppearanceHolders();

			// initialize the value lists appearances
			//
			if ( this.valuelists != null )
				this.valuelists.InitAppearances( this.appearances );


			// Call init layout on any nested deseriailzed subobjects that have
			// a 2-phase initialization
			//
			if( this.colScrollRegions != null )
				this.colScrollRegions.InitLayout( this );

			if ( null != this.rowScrollRegions )
				this.rowScrollRegions.InitLayout( this );

			// Both the loaded bands and the live bands are initialized when present, each with the
			// same calledFromEndInit flag.
			if ( this.loadedBands != null )
				this.loadedBands.InitLayout( this, calledFromEndInit );

			if ( this.bands != null )
				this.bands.InitLayout( this, calledFromEndInit );

            // Initialize the appearances on the scroll bar look.
            //
            if ( null != this.scrollbarLook )
                this.scrollbarLook.InitializeAppearances( this.Appearances );

            if ( null != this.emptyRowSettings )
                this.emptyRowSettings.OnDeserializationComplete( this );
		}

		#endregion OnDeserializationComplete

		#region DisposeCachedEditors()

		/// <summary>
		/// Every cached editor is disposed and its field set to null. Columns in sortedBands then
		/// have their default editors dirtied, so no column keeps an editor that was just disposed.
		/// </summary>
		private void DisposeCachedEditors()
		{
			if ( this.editorWithMask != null )
			{
				// The layout's mask handlers are detached before disposal, so the disposed editor
				// keeps no delegates pointing back to this layout.
				this.editorWithMask.InvalidChar		-= new EditorWithMask.InvalidCharEventHandler( this.OnMaskEditControlInvalidChar );
				this.editorWithMask.InvalidOperation-= new EditorWithMask.InvalidOperationEventHandler( this.OnMaskEditControlInvalidOperation );

				this.editorWithMask.Dispose();
				this.editorWithMask = null;
			}

			if ( this.editorWithText != null )
			{
				this.editorWithText.Dispose();
				this.editorWithText = null;
			}

			if ( this.colorPickerEditor != null )
			{
				this.colorPickerEditor.Dispose();
				this.colorPickerEditor = null;
			}

			if ( this.checkEditor != null )
			{
				this.checkEditor.Dispose();
				this.checkEditor = null;
			}

            if ( null != this.checkEditorTriState )
            {
                this.checkEditorTriState.Dispose( );
                this.checkEditorTriState = null;
            }

			if ( this.dateTimeEditor != null )
			{
				this.dateTimeEditor.Dispose();
				this.dateTimeEditor = null;
			}

			if ( this.imageRenderer != null )
			{
				this.imageRenderer.Dispose();
				this.imageRenderer = null;
			}

			// Dirty all the default editors off of the columns so they'll be recreated 
			// if needed.
			//
			if ( null != this.sortedBands )
			{
				foreach ( UltraGridBand band in this.sortedBands )
				{
					foreach ( UltraGridColumn col in band.Columns )
						col.DirtyDefaultEditor( );
				}
			}

			// The filter operator editor is disposed after the columns are dirtied, and its field
			// is set to null like the others.
			if ( null != this.filterOperatorEditor_WithOperand )
			{
				this.filterOperatorEditor_WithOperand.Dispose( );
				this.filterOperatorEditor_WithOperand = null;
			}
		}

		#endregion // DisposeCachedEditors()

		#endregion	// Private / Internal Members
	}
}
