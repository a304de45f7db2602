using System;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridBand
	{
		#region ResolveAppearance

		/// <summary>
		/// Fills the unresolved properties in appData for one element of the band: the band's own
		/// override appearance for the element and its state comes first, then the layout resolves
		/// the rest (its override, the style and the defaults).
		/// </summary>
		internal void ResolveAppearance( ref AppearanceData appData, ref ResolveAppearanceContext context )
		{
			if ( null != this.overrideObj && context.ResolutionOrder.UseControlInfo )
			{
				UltraGridOverride.OverrideAppearanceIndex index;
				if ( UltraGridBand.GetOverrideAppearanceIndex( ref context, out index ) )
				{
					AppearanceBase appearance = this.overrideObj.GetAppearanceIfAllocated( index );
					if ( null != appearance )
						appearance.MergeData( ref appData, ref context.UnresolvedProps );
				}

				// A cell that is not resolved on its own takes the row's appearance next.
				if ( typeof( UltraGridCell ) == context.ObjectType && !context.IsCellOnly
					&& !context.IsActiveCell && !context.IsActiveRow && !context.IsSelected && !context.IsInEdit )
				{
					AppearanceBase rowAppearance = this.overrideObj.GetAppearanceIfAllocated( context.IsAlternate
						? UltraGridOverride.OverrideAppearanceIndex.RowAlternate
						: UltraGridOverride.OverrideAppearanceIndex.Row );
					if ( null != rowAppearance )
						rowAppearance.MergeData( ref appData, ref context.UnresolvedProps );
				}
			}

			if ( null != this.layout )
				this.layout.ResolveAppearance( ref appData, ref context );
		}

		/// <summary>
		/// The override appearance that holds the settings of the element and state the context
		/// names, in the order the layout resolves them; false when the context names none.
		/// </summary>
		private static bool GetOverrideAppearanceIndex( ref ResolveAppearanceContext context, out UltraGridOverride.OverrideAppearanceIndex index )
		{
			index = UltraGridOverride.OverrideAppearanceIndex.Cell;

			if ( context.IsRowPreview )
				index = UltraGridOverride.OverrideAppearanceIndex.RowPreview;
			else if ( context.IsInEdit )
				index = UltraGridOverride.OverrideAppearanceIndex.EditCell;
			else if ( context.IsActiveCell )
				index = UltraGridOverride.OverrideAppearanceIndex.ActiveCell;
			else if ( context.IsActiveRow )
				index = typeof( CardCaptionUIElement ) == context.ObjectType
					? UltraGridOverride.OverrideAppearanceIndex.ActiveCardCaption
					: UltraGridOverride.OverrideAppearanceIndex.ActiveRow;
			else if ( context.IsSelected )
			{
				if ( typeof( CardCaptionUIElement ) == context.ObjectType )
					index = UltraGridOverride.OverrideAppearanceIndex.SelectedCardCaption;
				else if ( typeof( UltraGridCell ) == context.ObjectType )
					index = UltraGridOverride.OverrideAppearanceIndex.SelectedCell;
				else
					index = UltraGridOverride.OverrideAppearanceIndex.SelectedRow;
			}
			else if ( context.IsRowSelector )
				index = UltraGridOverride.OverrideAppearanceIndex.RowSelector;
			else if ( context.IsFixedHeader )
				index = UltraGridOverride.OverrideAppearanceIndex.FixedHeaderAppearance;
			else if ( context.IsFixedColumn )
				index = UltraGridOverride.OverrideAppearanceIndex.FixedCellAppearance;
			else if ( context.IsFormulaError )
				index = UltraGridOverride.OverrideAppearanceIndex.FormulaErrorAppearance;
			else if ( context.IsGroupByColumnHeader )
				index = UltraGridOverride.OverrideAppearanceIndex.GroupByColumnHeader;
			else if ( context.IsGroupByColumn )
				index = UltraGridOverride.OverrideAppearanceIndex.GroupByColumn;
			else if ( typeof( CardCaptionUIElement ) == context.ObjectType )
				index = UltraGridOverride.OverrideAppearanceIndex.CardCaption;
			else if ( typeof( CardAreaUIElement ) == context.ObjectType )
				index = UltraGridOverride.OverrideAppearanceIndex.CardArea;
			else if ( typeof( HeaderBase ) == context.ObjectType )
				index = UltraGridOverride.OverrideAppearanceIndex.Header;
			else if ( typeof( UltraGridCell ) == context.ObjectType )
				index = UltraGridOverride.OverrideAppearanceIndex.Cell;
			else if ( typeof( UltraGridRow ) == context.ObjectType )
				index = context.IsAlternate
					? UltraGridOverride.OverrideAppearanceIndex.RowAlternate
					: UltraGridOverride.OverrideAppearanceIndex.Row;
			else if ( typeof( SummaryFooterUIElement ) == context.ObjectType )
				index = UltraGridOverride.OverrideAppearanceIndex.SummaryFooterAppearance;
			else if ( typeof( SummaryFooterCaptionUIElement ) == context.ObjectType )
				index = UltraGridOverride.OverrideAppearanceIndex.SummaryFooterCaptionAppearance;
			else if ( typeof( SummaryValueUIElement ) == context.ObjectType )
				index = UltraGridOverride.OverrideAppearanceIndex.SummaryValueAppearance;
			else
				return false;

			return true;
		}

		#endregion // ResolveAppearance

		#region GetBLOverrideAppearanceFontHeight

		/// <summary>
		/// The height of the font the band's and the layout's overrides (or the role's style) set
		/// for the appearance; the layout's default font height when none sets a font.
		/// </summary>
		internal int GetBLOverrideAppearanceFontHeight( UltraGridOverride.OverrideAppearanceIndex index, StyleUtils.Role role, RoleState state )
		{
			return this.GetBLOverrideAppearanceFontHeight( index, true, role, state );
		}

		/// <summary>
		/// The height of the font the band's and the layout's overrides (or the role's style) set
		/// for the appearance; when none sets a font, the layout's default font height if
		/// defaultWhenNotSet is true, else 0.
		/// </summary>
		internal int GetBLOverrideAppearanceFontHeight( UltraGridOverride.OverrideAppearanceIndex index, bool defaultWhenNotSet, StyleUtils.Role role, RoleState state )
		{
			UltraGridLayout layout = this.Layout;
			if ( null == layout )
				return 0;

			AppearanceData appData = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.FontData;
			this.MergeBLOverrideAppearances( ref appData, ref flags, index, role, state );

			if ( !appData.HasFontData )
				return defaultWhenNotSet ? layout.DefaultFontHeight : 0;

			return layout.CalculateFontHeight( ref appData );
		}

		#endregion // GetBLOverrideAppearanceFontHeight
	}
}
