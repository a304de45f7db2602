using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		#region Appearance holders

		/// <summary>
		/// The holders of the layout's own appearances, one slot for each LayoutAppearanceIndex; the
		/// array is created on first use.
		/// </summary>
		internal AppearanceHolder[] AppearanceHolders
		{
			get
			{
				if ( null == this.appearanceHolders )
					this.appearanceHolders = new AppearanceHolder[ UltraGridLayout.LastLayoutAppearanceIndex + 1 ];

				return this.appearanceHolders;
			}
		}

		/// <summary>
		/// Ties the holders (the deserialized ones too) to the layout's appearances collection and to
		/// the layout's change notifications.
		/// </summary>
		internal void InitAppearanceHolders( )
		{
			if ( null == this.appearanceHolders )
				return;

			for ( int i = 0; i < this.appearanceHolders.Length; i++ )
			{
				AppearanceHolder holder = this.appearanceHolders[i];
				if ( null == holder )
					continue;

				holder.Collection = this.Appearances;

				// Removed first, so a holder initialized twice notifies once.
				holder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				holder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}

		/// <summary>
		/// The appearance at the index, created (with its holder) when it is not allocated yet.
		/// </summary>
		internal AppearanceBase GetAppearance( LayoutAppearanceIndex index )
		{
			AppearanceHolder[] holders = this.AppearanceHolders;
			AppearanceHolder holder = holders[(int)index];

			if ( null == holder )
			{
				holder = new AppearanceHolder( );
				holder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				holders[(int)index] = holder;
			}

			holder.Collection = this.Appearances;

			return holder.Appearance;
		}

		/// <summary>
		/// Whether the appearance at the index is allocated.
		/// </summary>
		internal bool GetHasAppearance( LayoutAppearanceIndex index )
		{
			return null != this.appearanceHolders
				&& null != this.appearanceHolders[(int)index]
				&& this.appearanceHolders[(int)index].HasAppearance;
		}

		/// <summary>
		/// The appearance at the index, or null when it is not allocated.
		/// </summary>
		internal AppearanceBase GetAppearanceIfAllocated( LayoutAppearanceIndex index )
		{
			return this.GetHasAppearance( index ) ? this.GetAppearance( index ) : null;
		}

		#endregion // Appearance holders

		#region Appearance

		/// <summary>
		/// The default appearance of the grid, which its elements resolve theirs from.
		/// </summary>
		public AppearanceBase Appearance
		{
			get { return this.GetAppearance( LayoutAppearanceIndex.Default ); }
			set { this.SetAppearance( LayoutAppearanceIndex.Default, value ); }
		}

		/// <summary>
		/// Whether the layout's default appearance is allocated.
		/// </summary>
		public bool HasAppearance
		{
			get { return this.GetHasAppearance( LayoutAppearanceIndex.Default ); }
		}

		#endregion // Appearance
	}
}
