using System;
using System.Drawing;
using System.IO;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		#region GetImageFromResourse

		/// <summary>
		/// The image of the grid's resource of that name (under the namespace of the grid's types),
		/// or null when the assembly does not hold it.
		/// </summary>
		internal static Image GetImageFromResourse( string resourceName )
		{
			Type type = typeof( UltraGridLayout );
			using ( Stream stream = type.Module.Assembly.GetManifestResourceStream( type, resourceName ) )
			{
				if ( null == stream )
					return null;

				// The bitmap is copied so that it does not depend on the stream staying open.
				using ( Image image = Image.FromStream( stream ) )
					return new Bitmap( image );
			}
		}

		#endregion // GetImageFromResourse

		#region Filter drop down button images

		/// <summary>
		/// The image of the filter drop down buttons of the column headers; null draws the filter
		/// icon.
		/// </summary>
		public Image FilterDropDownButtonImage
		{
			get { return this.filterDropDownButtonImage; }
			set { this.SetImage( ref this.filterDropDownButtonImage, value, PropertyIds.FilterDropDownButtonImage ); }
		}

		/// <summary>
		/// The image of the filter drop down buttons of the columns that filter their rows; without
		/// it the FilterDropDownButtonImage is shown.
		/// </summary>
		public Image FilterDropDownButtonImageActive
		{
			get { return null != this.filterDropDownButtonImageActive ? this.filterDropDownButtonImageActive : this.filterDropDownButtonImage; }
			set { this.SetImage( ref this.filterDropDownButtonImageActive, value, PropertyIds.FilterDropDownButtonImageActive ); }
		}

		#endregion // Filter drop down button images

		#region Fixed header and fixed row images

		/// <summary>
		/// The image of the indicator of a fixed header; without it the grid's resource image, or
		/// the indicator's glyph.
		/// </summary>
		public Image FixedHeaderOnImage
		{
			get
			{
				if ( null != this.fixedHeaderOnImage )
					return this.fixedHeaderOnImage;

				if ( null == this.fixedHeaderOnImageFromResource )
					this.fixedHeaderOnImageFromResource = UltraGridLayout.GetImageFromResourse( "Images.FixedHeaderOn.png" );

				return this.fixedHeaderOnImageFromResource;
			}
			set { this.SetImage( ref this.fixedHeaderOnImage, value, PropertyIds.FixedHeaderOnImage ); }
		}

		/// <summary>
		/// The image of the indicator of a header that is not fixed; without it the grid's resource
		/// image, or the indicator's glyph.
		/// </summary>
		public Image FixedHeaderOffImage
		{
			get
			{
				if ( null != this.fixedHeaderOffImage )
					return this.fixedHeaderOffImage;

				if ( null == this.fixedHeaderOffImageFromResource )
					this.fixedHeaderOffImageFromResource = UltraGridLayout.GetImageFromResourse( "Images.FixedHeaderOff.png" );

				return this.fixedHeaderOffImageFromResource;
			}
			set { this.SetImage( ref this.fixedHeaderOffImage, value, PropertyIds.FixedHeaderOffImage ); }
		}

		/// <summary>
		/// The image of the indicator of a fixed row; null draws the indicator's glyph.
		/// </summary>
		public Image FixedRowOnImage
		{
			get { return this.fixedRowOnImage; }
			set { this.SetImage( ref this.fixedRowOnImage, value, PropertyIds.FixedRowOnImage ); }
		}

		/// <summary>
		/// The image of the indicator of a row that is not fixed; null draws the indicator's glyph.
		/// </summary>
		public Image FixedRowOffImage
		{
			get { return this.fixedRowOffImage; }
			set { this.SetImage( ref this.fixedRowOffImage, value, PropertyIds.FixedRowOffImage ); }
		}

		#endregion // Fixed header and fixed row images

		#region Resource images

		/// <summary>
		/// The image of the column chooser buttons when no appearance gives one.
		/// </summary>
		internal Image ColumnChooserButtonImageFromResource
		{
			get
			{
				if ( null == this.columnChooserButtonImageFromResource )
					this.columnChooserButtonImageFromResource = UltraGridLayout.GetImageFromResourse( "Images.ColumnChooserButton.png" );

				return this.columnChooserButtonImageFromResource;
			}
		}

		/// <summary>
		/// The image of the filter clear buttons when no appearance gives one.
		/// </summary>
		internal Image FilterClearButtonImageFromResource
		{
			get
			{
				if ( null == this.filterClearButtonImageFromResource )
					this.filterClearButtonImageFromResource = UltraGridLayout.GetImageFromResourse( "Images.FilterClearButton.png" );

				return this.filterClearButtonImageFromResource;
			}
		}

		#endregion // Resource images

		#region Card expansion images

		/// <summary>
		/// The arrow a compressed card shows to expand it, drawn once and kept until the layout
		/// releases its painting resources.
		/// </summary>
		internal Image CardExpansionImage
		{
			get
			{
				if ( null == this.cardExpansionImage )
					this.cardExpansionImage = this.CreateCardExpansionImage( true );

				return this.cardExpansionImage;
			}
		}

		/// <summary>
		/// The arrow an expanded card shows to compress it.
		/// </summary>
		internal Image CardExpansionImageInverse
		{
			get
			{
				if ( null == this.cardExpansionImageInverse )
					this.cardExpansionImageInverse = this.CreateCardExpansionImage( false );

				return this.cardExpansionImageInverse;
			}
		}

		/// <summary>
		/// A triangle pointing down (expand) or up (compress) on a transparent square.
		/// </summary>
		private Image CreateCardExpansionImage( bool pointingDown )
		{
			int side = DpiUtilities.ConvertToScaledDpi( this.grid, 9 );
			int half = side / 2;
			int top = ( side - half ) / 2;

			Bitmap bitmap = new Bitmap( side, side );
			using ( Graphics graphics = Graphics.FromImage( bitmap ) )
			using ( Brush brush = new SolidBrush( SystemColors.ControlText ) )
			{
				graphics.Clear( Color.Transparent );

				Point[] triangle = pointingDown
					? new Point[] { new Point( 0, top ), new Point( side - 1, top ), new Point( half, top + half ) }
					: new Point[] { new Point( 0, top + half ), new Point( side - 1, top + half ), new Point( half, top ) };

				graphics.FillPolygon( brush, triangle );
			}

			return bitmap;
		}

		#endregion // Card expansion images
	}
}
