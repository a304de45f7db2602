using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		#region MaxBandDepth

		/// <summary>
		/// The greatest number of band levels the grid loads from its data source (1 to 100). A
		/// change takes effect when the grid binds to its data source again.
		/// </summary>
		[ LocalizedDescription("LD_UltraGridLayout_P_MaxBandDepth") ]
		[ LocalizedCategory("LC_Behavior") ]
		public int MaxBandDepth
		{
			get { return this.maxBandDepth; }
			set
			{
				if ( value < 1 || value > 100 )
					throw new ArgumentOutOfRangeException( "value", value, "MaxBandDepth must be between 1 and 100." );

				if ( value != this.maxBandDepth )
				{
					this.maxBandDepth = value;
					this.NotifyPropChange( PropertyIds.MaxBandDepth );
				}
			}
		}

		/// <summary>
		/// The band depth in force since the grid last bound to its data source.
		/// </summary>
		internal int MaxBandDepthEnforced
		{
			get { return this.maxBandDepthCurrentlyEnforced; }
		}

		protected bool ShouldSerializeMaxBandDepth( )
		{
			return 100 != this.maxBandDepth;
		}

		/// <summary>
		/// Resets MaxBandDepth to 100.
		/// </summary>
		public void ResetMaxBandDepth( )
		{
			this.MaxBandDepth = 100;
		}

		#endregion // MaxBandDepth

		#region NewColumnLoadStyle / NewBandLoadStyle

		/// <summary>
		/// Whether the columns the data source adds to a band after the layout was set up are
		/// shown or hidden.
		/// </summary>
		[ LocalizedDescription("LD_UltraGridLayout_P_NewColumnLoadStyle") ]
		[ LocalizedCategory("LC_Behavior") ]
		public NewColumnLoadStyle NewColumnLoadStyle
		{
			get { return this.newColumnLoadStyle; }
			set
			{
				if ( value != this.newColumnLoadStyle )
				{
					if ( !Enum.IsDefined( typeof( NewColumnLoadStyle ), value ) )
						throw new InvalidEnumArgumentException( "NewColumnLoadStyle", (int)value, typeof( NewColumnLoadStyle ) );

					this.newColumnLoadStyle = value;
					this.NotifyPropChange( PropertyIds.NewColumnLoadStyle );
				}
			}
		}

		/// <summary>
		/// The load style the grid binds with: the one SetDataBinding passes while it binds, else
		/// NewColumnLoadStyle.
		/// </summary>
		internal NewColumnLoadStyle NewColumnLoadStyleInEffect
		{
			get
			{
				return this.newColumnLoadStyleOverride is NewColumnLoadStyle
					? (NewColumnLoadStyle)this.newColumnLoadStyleOverride
					: this.NewColumnLoadStyle;
			}
		}

		protected bool ShouldSerializeNewColumnLoadStyle( )
		{
			return NewColumnLoadStyle.Show != this.newColumnLoadStyle;
		}

		/// <summary>
		/// Resets NewColumnLoadStyle to Show.
		/// </summary>
		public void ResetNewColumnLoadStyle( )
		{
			this.NewColumnLoadStyle = NewColumnLoadStyle.Show;
		}

		/// <summary>
		/// Whether the bands the data source adds after the layout was set up are shown or hidden.
		/// </summary>
		[ LocalizedDescription("LD_UltraGridLayout_P_NewBandLoadStyle") ]
		[ LocalizedCategory("LC_Behavior") ]
		public NewBandLoadStyle NewBandLoadStyle
		{
			get { return this.newBandLoadStyle; }
			set
			{
				if ( value != this.newBandLoadStyle )
				{
					if ( !Enum.IsDefined( typeof( NewBandLoadStyle ), value ) )
						throw new InvalidEnumArgumentException( "NewBandLoadStyle", (int)value, typeof( NewBandLoadStyle ) );

					this.newBandLoadStyle = value;
					this.NotifyPropChange( PropertyIds.NewBandLoadStyle );
				}
			}
		}

		/// <summary>
		/// The band load style the grid binds with: the one SetDataBinding passes while it binds,
		/// else NewBandLoadStyle.
		/// </summary>
		internal NewBandLoadStyle NewBandLoadStyleInEffect
		{
			get
			{
				return this.newBandLoadStyleOverride is NewBandLoadStyle
					? (NewBandLoadStyle)this.newBandLoadStyleOverride
					: this.NewBandLoadStyle;
			}
		}

		protected bool ShouldSerializeNewBandLoadStyle( )
		{
			return NewBandLoadStyle.Show != this.newBandLoadStyle;
		}

		/// <summary>
		/// Resets NewBandLoadStyle to Show.
		/// </summary>
		public void ResetNewBandLoadStyle( )
		{
			this.NewBandLoadStyle = NewBandLoadStyle.Show;
		}

		#endregion // NewColumnLoadStyle / NewBandLoadStyle

		#region ScrollBarLook

		/// <summary>
		/// The look of the grid's scroll bars.
		/// </summary>
		[ LocalizedDescription("LD_UltraGridLayout_P_ScrollBarLook") ]
		[ LocalizedCategory("LC_Appearance") ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public ScrollBarLook ScrollBarLook
		{
			get
			{
				if ( null == this.scrollbarLook || this.scrollbarLook.Disposed )
				{
					this.scrollbarLook = new ScrollBarLook( this.Appearances );
					this.scrollbarLook.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.scrollbarLook;
			}
		}

		protected bool ShouldSerializeScrollBarLook( )
		{
			return null != this.scrollbarLook && this.scrollbarLook.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the scroll bars' look to its defaults.
		/// </summary>
		public void ResetScrollBarLook( )
		{
			if ( null != this.scrollbarLook )
				this.scrollbarLook.Reset( );
		}

		#endregion // ScrollBarLook

		#region ShowDeleteRowsPrompt

		/// <summary>
		/// Whether the user is asked to confirm before the selected rows are deleted.
		/// </summary>
		[ LocalizedDescription("LD_UltraGridLayout_P_ShowDeleteRowsPrompt") ]
		[ LocalizedCategory("LC_Behavior") ]
		public bool ShowDeleteRowsPrompt
		{
			get { return this.showDeleteRowsPrompt; }
			set
			{
				if ( value != this.showDeleteRowsPrompt )
				{
					this.showDeleteRowsPrompt = value;
					this.NotifyPropChange( PropertyIds.ShowDeleteRowsPrompt );
				}
			}
		}

		protected bool ShouldSerializeShowDeleteRowsPrompt( )
		{
			return !this.showDeleteRowsPrompt;
		}

		/// <summary>
		/// Resets ShowDeleteRowsPrompt to true.
		/// </summary>
		public void ResetShowDeleteRowsPrompt( )
		{
			this.ShowDeleteRowsPrompt = true;
		}

		#endregion // ShowDeleteRowsPrompt

		#region Images

		/// <summary>
		/// The image the headers show for an ascending sort in place of the drawn arrow.
		/// </summary>
		[ LocalizedDescription("LD_UltraGridLayout_P_SortIndicatorAscendingImage") ]
		[ LocalizedCategory("LC_Appearance") ]
		public Image SortIndicatorAscendingImage
		{
			get { return this.sortIndicatorAscendingImage; }
			set { this.SetImage( ref this.sortIndicatorAscendingImage, value, PropertyIds.SortIndicatorAscendingImage ); }
		}

		protected bool ShouldSerializeSortIndicatorAscendingImage( )
		{
			return null != this.sortIndicatorAscendingImage;
		}

		/// <summary>
		/// Resets SortIndicatorAscendingImage to none.
		/// </summary>
		public void ResetSortIndicatorAscendingImage( )
		{
			this.SortIndicatorAscendingImage = null;
		}

		/// <summary>
		/// The image the headers show for a descending sort in place of the drawn arrow.
		/// </summary>
		[ LocalizedDescription("LD_UltraGridLayout_P_SortIndicatorDescendingImage") ]
		[ LocalizedCategory("LC_Appearance") ]
		public Image SortIndicatorDescendingImage
		{
			get { return this.sortIndicatorDescendingImage; }
			set { this.SetImage( ref this.sortIndicatorDescendingImage, value, PropertyIds.SortIndicatorDescendingImage ); }
		}

		protected bool ShouldSerializeSortIndicatorDescendingImage( )
		{
			return null != this.sortIndicatorDescendingImage;
		}

		/// <summary>
		/// Resets SortIndicatorDescendingImage to none.
		/// </summary>
		public void ResetSortIndicatorDescendingImage( )
		{
			this.SortIndicatorDescendingImage = null;
		}

		/// <summary>
		/// The image of the headers' summary buttons; without one the button draws a sigma.
		/// </summary>
		[ LocalizedDescription("LD_UltraGridLayout_P_SummaryButtonImage") ]
		[ LocalizedCategory("LC_Appearance") ]
		public Image SummaryButtonImage
		{
			get { return this.sigmaImage; }
			set { this.SetImage( ref this.sigmaImage, value, PropertyIds.SummaryButtonImage ); }
		}

		protected bool ShouldSerializeSummaryButtonImage( )
		{
			return null != this.sigmaImage;
		}

		/// <summary>
		/// Resets SummaryButtonImage to none.
		/// </summary>
		public void ResetSummaryButtonImage( )
		{
			this.SummaryButtonImage = null;
		}

		private void SetImage( ref Image image, Image value, PropertyIds propId )
		{
			if ( value == image )
				return;

			image = value;

			this.DirtyGridElement( true );
			this.NotifyPropChange( propId );
		}

		#endregion // Images

		#region ShouldSerialize

		protected bool ShouldSerializeAllowCardPrinting( )
		{
			return AllowCardPrinting.Never != this.allowCardPrinting;
		}

		protected bool ShouldSerializeCaptionVisible( )
		{
			return DefaultableBoolean.Default != this.captionVisible;
		}

		protected bool ShouldSerializeCellHottrackInvalidationStyle( )
		{
			return CellHottrackInvalidationStyle.Never != this.cellHottrackInvalidationStyle;
		}

		protected bool ShouldSerializeClipboardCellDelimiter( )
		{
			return null != this.clipboardCellDelimiter;
		}

		protected bool ShouldSerializeClipboardCellSeparator( )
		{
			return null != this.clipboardCellSeparator;
		}

		protected bool ShouldSerializeClipboardRowSeparator( )
		{
			return null != this.clipboardRowSeparator;
		}

		protected bool ShouldSerializeColScrollRegions( )
		{
			return null != this.colScrollRegions && this.colScrollRegions.ShouldSerialize( );
		}

		protected bool ShouldSerializeRowScrollRegions( )
		{
			return null != this.rowScrollRegions && this.rowScrollRegions.ShouldSerialize( );
		}

		protected bool ShouldSerializeColumnChooserEnabled( )
		{
			return DefaultableBoolean.Default != this.columnChooserEnabled;
		}

		protected bool ShouldSerializeColumnScrollbarSmallChange( )
		{
			return 30 != this.columnScrollbarSmallChange;
		}

		protected bool ShouldSerializeEmptyRowSettings( )
		{
			return null != this.emptyRowSettings && this.emptyRowSettings.ShouldSerialize( );
		}

		protected bool ShouldSerializeFilterDropDownButtonImage( )
		{
			return null != this.filterDropDownButtonImage;
		}

		protected bool ShouldSerializeFilterDropDownButtonImageActive( )
		{
			return null != this.filterDropDownButtonImageActive;
		}

		internal bool ShouldSerializeFixedHeaderOnImage( )
		{
			return null != this.fixedHeaderOnImage;
		}

		internal bool ShouldSerializeFixedHeaderOffImage( )
		{
			return null != this.fixedHeaderOffImage;
		}

		internal bool ShouldSerializeFixedRowOnImage( )
		{
			return null != this.fixedRowOnImage;
		}

		internal bool ShouldSerializeFixedRowOffImage( )
		{
			return null != this.fixedRowOffImage;
		}

		/// <summary>
		/// When the layout creates the rows of its data source: all at once, or as they are shown.
		/// </summary>
		internal LoadStyle LoadStyle
		{
			get { return this.loadStyle; }
		}

		protected bool ShouldSerializeLoadStyle( )
		{
			return LoadStyle.PreloadRows != this.loadStyle;
		}

		#endregion // ShouldSerialize
	}
}
