using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		#region Layout appearances

		internal void SetAppearance( LayoutAppearanceIndex index, AppearanceBase value )
		{
			AppearanceHolder[] holders = this.AppearanceHolders;
			AppearanceHolder holder = holders[(int)index];

			if ( null != holder && holder.HasAppearance && holder.Appearance == value )
				return;

			if ( null == holder )
			{
				holder = new AppearanceHolder( );
				holder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				holders[(int)index] = holder;
			}

			holder.Collection = this.Appearances;
			holder.Appearance = value;

			this.NotifyPropChange( AppearancePropIds[(int)index] );
		}

		internal void ResetAppearance( LayoutAppearanceIndex index )
		{
			AppearanceHolder holder = null != this.appearanceHolders ? this.appearanceHolders[(int)index] : null;
			if ( null == holder || !holder.HasAppearance )
				return;

			holder.Reset( );

			this.NotifyPropChange( AppearancePropIds[(int)index] );
		}

		internal bool ShouldSerializeAppearance( LayoutAppearanceIndex index )
		{
			AppearanceHolder holder = null != this.appearanceHolders ? this.appearanceHolders[(int)index] : null;
			return null != holder && holder.ShouldSerialize( );
		}

		/// <summary>
		/// Returns true when the layout's appearances collection holds an appearance.
		/// </summary>
		protected bool ShouldSerializeAppearances( )
		{
			return null != this.appearances && this.appearances.Count > 0;
		}

		#endregion // Layout appearances

		#region Resolving

		/// <summary>
		/// Resolves the appearance of the grid's own element: the layout's appearance, then (when
		/// resolveDefaultColors is true) the default colors. requestedProps keeps what is left
		/// unresolved.
		/// </summary>
		internal void ResolveLayoutAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool resolveDefaultColors )
		{
			ResolveAppearanceContext context = new ResolveAppearanceContext( typeof( UltraGridLayout ), requestedProps );
			context.Role = StyleUtils.GetRole( this, StyleUtils.GetControlAreaRole( this ), out context.ResolutionOrder );
			context.ResolveDefaultColors = resolveDefaultColors;

			this.ResolveAppearance( ref appData, ref context );

			requestedProps = context.UnresolvedProps;
		}

		/// <summary>
		/// Resolves a cell's appearance. While the grid draws, the last cell resolved is kept, so
		/// the elements of one cell resolve it once; the cache is cleared when drawing starts and
		/// ends.
		/// </summary>
		internal void ResolvedCachedCellAppearance( UltraGridRow row, UltraGridColumn column,
			ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool hotTrackingCell, bool hotTrackingRow )
		{
			if ( !this.drawing )
			{
				row.ResolveCellAppearance( column, ref appData, ref requestedProps, false, false, ForceActive.None, false, hotTrackingCell, hotTrackingRow, false );
				return;
			}

			if ( row != this.lastResolvedCellRow || column != this.lastResolvedCellColumn
				|| hotTrackingCell != this.lastResolvedHotTrackingCell || hotTrackingRow != this.lastResolvedHotTrackingRow
				|| requestedProps != ( requestedProps & this.lastResolvedCellFlags ) )
			{
				AppearancePropFlags flags = requestedProps | AppearancePropFlags.AllRender;
				this.lastResolvedCellFlags = flags;
				this.lastResolvedCellAppData = new AppearanceData( );
				row.ResolveCellAppearance( column, ref this.lastResolvedCellAppData, ref flags, false, false, ForceActive.None, false, hotTrackingCell, hotTrackingRow, false );

				this.lastResolvedCellRow = row;
				this.lastResolvedCellColumn = column;
				this.lastResolvedHotTrackingCell = hotTrackingCell;
				this.lastResolvedHotTrackingRow = hotTrackingRow;
			}

			AppearanceData.Merge( ref appData, ref this.lastResolvedCellAppData, ref requestedProps );
		}

		#endregion // Resolving

		#region Multicast appearances

		/// <summary>
		/// Registers a row as a user of an appearance that may be shared by many rows; a change to
		/// the appearance reaches each row that uses it.
		/// </summary>
		internal void SetMulticastAppearance( AppearanceBase appearance, UltraGridRow row )
		{
			if ( null == this.multiCastAppearances )
				this.multiCastAppearances = new Hashtable( new ReferenceComparer( ) );

			List<UltraGridRow> rows = this.multiCastAppearances[appearance] as List<UltraGridRow>;
			if ( null == rows )
			{
				if ( null == this.multicastAppearancePropChangeHandler )
					this.multicastAppearancePropChangeHandler = new SubObjectPropChangeEventHandler( this.OnMulticastAppearancePropChanged );

				rows = new List<UltraGridRow>( );
				this.multiCastAppearances[appearance] = rows;
				appearance.SubObjectPropChanged += this.multicastAppearancePropChangeHandler;
			}

			if ( !rows.Contains( row ) )
				rows.Add( row );
		}

		internal void RemoveMulticastAppearance( AppearanceBase appearance, UltraGridRow row )
		{
			List<UltraGridRow> rows = null != this.multiCastAppearances ? this.multiCastAppearances[appearance] as List<UltraGridRow> : null;
			if ( null == rows )
				return;

			rows.Remove( row );

			if ( 0 == rows.Count )
				this.RemoveMulticastAppearance( appearance );
		}

		private void RemoveMulticastAppearance( AppearanceBase appearance )
		{
			this.multiCastAppearances.Remove( appearance );
			appearance.SubObjectPropChanged -= this.multicastAppearancePropChangeHandler;
		}

		private void OnMulticastAppearancePropChanged( PropChangeInfo propChange )
		{
			AppearanceBase appearance = propChange.Source as AppearanceBase;
			List<UltraGridRow> rows = null != appearance && null != this.multiCastAppearances ? this.multiCastAppearances[appearance] as List<UltraGridRow> : null;
			if ( null == rows )
				return;

			// Disposed rows leave the list; the others are told as if they had hooked the
			// appearance themselves.
			rows.RemoveAll( delegate( UltraGridRow r ) { return r.Disposed; } );

			foreach ( UltraGridRow row in rows.ToArray( ) )
				row.InternalOnSubObjectPropChanged( propChange );

			if ( 0 == rows.Count )
				this.RemoveMulticastAppearance( appearance );
		}

		/// <summary>
		/// Compares the shared appearances by reference: an appearance's own equality follows
		/// its settings, which change while it is shared.
		/// </summary>
		private class ReferenceComparer : IEqualityComparer
		{
			bool IEqualityComparer.Equals( object x, object y )
			{
				return x == y;
			}

			int IEqualityComparer.GetHashCode( object obj )
			{
				return RuntimeHelpers.GetHashCode( obj );
			}
		}

		#endregion // Multicast appearances

		#region Grid colors and themes

		/// <summary>
		/// Gives the display layout's grid the back color the layout resolves to, so the parts
		/// of the control no element covers match the grid.
		/// </summary>
		internal void SynchGridBackColor( )
		{
			if ( null == this.grid || !this.IsDisplayLayout )
				return;

			AppearanceData appData = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.BackColor;
			this.ResolveLayoutAppearance( ref appData, ref flags, true );

			// The control takes no transparent back color.
			Color backColor = appData.BackColor;
			if ( !backColor.IsEmpty && 255 == backColor.A && backColor != this.grid.BackColor )
				this.grid.BackColor = backColor;
		}

		/// <summary>
		/// Whether the grid draws its elements with the operating system's themes.
		/// </summary>
		internal bool ThemesBeingUsed
		{
			get
			{
				return null != this.grid && !this.IsPrintLayout && this.grid.UseOsThemesResolved && XPThemes.ThemesSupported;
			}
		}

		#endregion // Grid colors and themes
	}
}
