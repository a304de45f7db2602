using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using IDockingArea = Infragistics.Win.UltraWinDock.IDockingArea;
using DockingAreaPosition = Infragistics.Win.UltraWinDock.DockingAreaPosition;
using IDockingAreaEx = Infragistics.Win.UltraWinDock.IDockingAreaEx;

using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;

using Infragistics.Win;

namespace Infragistics.Win
{
	using Infragistics.Win.UltraWinDock;

	/// <summary>
	/// A class that represents visual object for displaying line, triangle or custom image.
	/// </summary>
	[DesignTimeVisible( false )]
	[ToolboxItem( false )]
	public class DropIndicatorControl : Control, IDockingArea, Layout.ILayoutItem, IDockingAreaEx
	{
		#region Old DropIndicatorControl Code

		private System.Drawing.Size	itemSize = System.Drawing.Size.Empty;
		private Orientation orientation = Orientation.Vertical;

		#endregion Old DropIndicatorControl Code

		#region Private Vars

		private Brush brush;
		private DragDropIndicatorManager.ArrowSize dropIndicatorArrowSize;
		private DragDropIndicatorManager.IndicatorShape dropIndicatorShape;

		// We need to use the styleresolution mechanism for resolving the appearance information.
		//
		private ComponentRole componentRole;

		private DropIndicatorControl.CustomRegionInfo lastCustomRegionInfo;

		// We need a version for the cache.
		//
		private Brush					brushResolved;
		private bool					disposeBrushResolved;
		private int						styleManagerVersion;
		private StyleManager			styleManager;

		private DragDropIndicatorSettings dragDropIndicatorSettings;
		#endregion //Private Vars
	
		#region Constructor

		/// <summary>
		/// Constructs a new instance of <see cref="DropIndicatorControl"/>.
		/// </summary>
		public DropIndicatorControl()
			: this(null)
		{
		}

		public DropIndicatorControl( ComponentRole componentRole )
		{
			SetStyle( ControlStyles.OptimizedDoubleBuffer, true );
			SetStyle( ControlStyles.Selectable, false );
			SetStyle( ControlStyles.StandardClick, false );
			SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			// The control is opaque and paints every pixel itself; its window Region supplies the
			// visible shape.
			SetStyle( ControlStyles.Opaque, true );

			SetStyle( ControlStyles.SupportsTransparentBackColor, false );
			SetStyle( ControlStyles.UserPaint, true );

			SetStyle( ControlStyles.FixedWidth, true );
			SetStyle( ControlStyles.FixedHeight, true );

			this.componentRole = componentRole;

			// The indicator is disabled so that it never takes input while it floats over the drop
			// target during a drag.
			this.Enabled = false;
		}

		#endregion //Constructor

		#region Properties

		#region Public Properties

		/// <summary>
		/// Returns or sets the size of the item region that this control should target.
		/// </summary>
        public System.Drawing.Size ItemSize
		{
			get { return this.itemSize; }

			set
			{
				if ( this.itemSize == value )
					return;

				this.itemSize = value;

				this.UpdateRegion();
			}
		}

		/// <summary>
		/// Returns or sets the Orientation of the indicator
		/// </summary>
		[DefaultValue( Orientation.Vertical )]
		public Orientation Orientation
		{
			get { return this.orientation; }

			set
			{
				if ( this.orientation == value )
					return;

				this.orientation = value;

				this.UpdateRegion();
			}
		}

		/// <summary>
		/// Returns or sets the brush used to render the indicator.
		/// </summary>
        public Brush Brush
		{
			get { return this.brush; }
			set 
			{
				if ( this.brush == value )
					return;

				// We need to clone the brush so we don't depend on the
				// brush that was set.
				//
				this.brush = value != null ? value.Clone( ) as Brush : null;

				this.ClearCachedValues( );
			}
		}

        /// <summary>
        /// Specifies the size of the drop indicator arrows
        /// </summary>
        public DragDropIndicatorManager.ArrowSize DropIndicatorArrowSize
		{
			get { return this.dropIndicatorArrowSize; }
			set
			{
				if ( this.dropIndicatorArrowSize == value )
					return;

				this.dropIndicatorArrowSize = value;

				this.UpdateRegion( );
			}
		}

		/// <summary>
		/// Specifies how a drop larget should be represented
		/// </summary>
        public DragDropIndicatorManager.IndicatorShape DropIndicatorShape
		{
			get { return this.dropIndicatorShape; }
			set
			{
				if ( this.dropIndicatorShape == value )
					return;

				this.dropIndicatorShape = value;

				this.UpdateRegion( );
			}
		}

		private System.Drawing.Brush BrushResolved
		{
			get
			{
				if ( this.brushResolved == null || this.IsCacheDirty )
					this.CalculateBrushResolved( );

				return this.brushResolved;
			}
		}

		private bool IsCacheDirty
		{
			get
			{
				// Without a component role the style can never change, so the cached brush stays
				// valid until it is first computed.
				if ( null != this.componentRole )
					return !ReferenceEquals( this.componentRole.StyleManager, this.styleManager ) ||
						( null != this.styleManager && this.styleManagerVersion != this.styleManager.Version );

				return false;
			}
		}

		/// <summary>
		/// Any unknown size falls back to the small 9x9 arrow. Large arrows are 18 wide and 32 tall
		/// before any horizontal swap.
		/// </summary>
		private Size GetArrowSizeResolved()
		{
			switch(dropIndicatorArrowSize)
			{
				case DragDropIndicatorManager.ArrowSize.Small:

					return new Size(9,9);

				case DragDropIndicatorManager.ArrowSize.Large:

					return new Size(18,32);

				default:

					return new Size(9,9);
			}
		}

		/// <summary>
		/// Returns or sets settings related to drag and drop.
		/// </summary>
        public DragDropIndicatorSettings DragDropIndicatorSettings
		{
			get
			{
				if ( !this.HasDragDropIndicatorSettings )
					dragDropIndicatorSettings = new DragDropIndicatorSettings();

				return this.dragDropIndicatorSettings;
			}
			set
			{
				this.dragDropIndicatorSettings = value;

				this.ClearCachedValues( );

				if ( this.HasDragDropIndicatorSettings )
				{
					// Update the brush with the given color setting. 
					Color dropIndicatorColor = this.dragDropIndicatorSettings.Color;
					if ( !dropIndicatorColor.IsEmpty )
						this.brush = Utilities.CreateSolidBrush(this.dragDropIndicatorSettings.Color);
				}
			}
		}

		/// <summary>
		/// Returns a value indicating whether <see cref="DragDropIndicatorSettings"/> property has a non-default value.
		/// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]		
        public bool HasDragDropIndicatorSettings
		{
			get{ return null != dragDropIndicatorSettings; }
		}
		#endregion Public Properties	
	
		#endregion //Properties
		
			#region Methods

		int IDockingArea.PriorityLevel
		{
			// This priority is above the drag image's priority of 9.
			get { return 10; }
		}
		
		DockingAreaPosition IDockingAreaEx.Position
		{
			get { return DockingAreaPosition.Front; }
		}

		bool Layout.ILayoutItem.IsVisible
		{
			get { return false; }
		}

		System.Drawing.Size Layout.ILayoutItem.MinimumSize
		{
			get { return System.Drawing.Size.Empty; }
		}

		System.Drawing.Size Layout.ILayoutItem.PreferredSize
		{
			get { return System.Drawing.Size.Empty; }
		}
		#endregion //Methods
	
		/// <summary>
		/// Updates the region that should be used when displaying the control.
		/// </summary>
		protected virtual void UpdateRegion()
		{
			// Region and size need a window handle and a cached Graphics, so nothing is computed
			// before creation; OnCreateControl calls this method again once the handle exists.
			if (!this.Created)
				return;

			Rectangle displayRect;
			Graphics graphics;

			Region region = null;

			DropIndicatorControl.CustomRegionInfo customRegionInfo = null;

			if ( this.DropIndicatorShape == DragDropIndicatorManager.IndicatorShape.Arrow )
			{
				// Arrow images from the application style take precedence; the drawn polygon
				// arrows are used only when the style supplies neither image.
				customRegionInfo = this.GetCustomArrowRegion( this.itemSize, this.orientation );

				if ( customRegionInfo == null )
					region = DropIndicatorControl.GetArrowRegion(this.ItemSize, this.Orientation, this.GetArrowSizeResolved());
			}
			else if (this.DropIndicatorShape == DragDropIndicatorManager.IndicatorShape.CustomImage)
			{
				customRegionInfo = new DropIndicatorControl.CustomRegionInfo( 
					this.ItemSize, 
					this.orientation,
					this.orientation == Orientation.Vertical ? this.DragDropIndicatorSettings.ImageTopResolved : this.DragDropIndicatorSettings.ImageLeftResolved,
					this.orientation == Orientation.Vertical ? this.DragDropIndicatorSettings.ImageBottomResolved : this.DragDropIndicatorSettings.ImageRightResolved );
			}
			else
			{
				region = DropIndicatorControl.GetRectangleRegion(this.ItemSize);
			}

			if ( customRegionInfo == null )
			{
				graphics = null;
				displayRect = this.DisplayRectangle;

				try
				{
					// The region's bounds decide the control size, so a frame of 30x20 gives a
					// 30x20 control and an arrow pair gives the size of both arrows plus the gap
					// between them.
					graphics = DrawUtility.GetCachedGraphics(this);
					displayRect = Rectangle.Ceiling(region.GetBounds(graphics));
				}
				finally
				{
					DrawUtility.ReleaseCachedGraphics( graphics );
				}
					
				// Size is set before Region so that the shaped window matches the new bounds; both
				// are replaced each time a shape, size or orientation setting changes.
				Size = displayRect.Size;
				Region = region;
			}
			else
			{
				this.Size = customRegionInfo.ImageRegion.ShapeImage.Size;
				this.Region = customRegionInfo.ImageRegion.Region;
			}

			// The previous custom image is disposed only after the new one is stored, because
			// OnPaint draws from lastCustomRegionInfo and must never see a disposed image.
			CustomRegionInfo oldInfo = this.lastCustomRegionInfo;
			this.lastCustomRegionInfo = customRegionInfo;

			if ( oldInfo != null )
				oldInfo.Dispose();

			Invalidate();
		}

		private static Point[] GetDownArrowPoints(Size size)
		{
			int width = size.Width;		//18
			// The shaft spans the middle third of the width, and the head takes the lower half of
			// the height. The trailing numbers are worked values for an 18x16 size.
			int sectionWidth = width/3;	//6
			int doubleSectionWidth = sectionWidth * 2;
			int height = size.Height;	//16
			int middle = height / 2;
			
			Point[] points = 
				new Point[] {
								new Point(0,middle),				// 0,8
								new Point(sectionWidth,middle),		// 6,8
								new Point(sectionWidth,0),			// 6,0
								new Point(doubleSectionWidth,0),	// 12,0
								new Point(doubleSectionWidth,middle),// 12,8
								new Point(width,middle),			// 18,8
								new Point(width/2 - 1,height),		// 8,16
								new Point(0,middle)					// 0,8
							};
			
			return points;
		}
		
		private static Point[] GetUpArrowPoints(Size size)
		{
			int width = size.Width;		//18
			int sectionWidth = width/3;	//6
			int doubleSectionWidth = sectionWidth * 2;
			int height = size.Height;	//16
			int middle = height / 2;
			
			Point[] points = 
				new Point[] {
								new Point(-1,middle),				// -1,8
								new Point(width/2 - 1,-2),			// 8,-2
								new Point(width,middle),			// 18,8
								new Point(doubleSectionWidth,middle),// 12,8
								new Point(doubleSectionWidth,height),// 12,16
								new Point(sectionWidth,height),		// 6,16
								new Point(sectionWidth,middle),		// 6,8
								new Point(0,middle)					// 0,8
							};
			
			return points;
		}

		private DropIndicatorControl.CustomRegionInfo GetCustomArrowRegion( Size itemSize, Orientation orientation )
		{
			ResolutionOrderInfo resInfo = ComponentRole.GetResolutionOrderInfo( this.componentRole );

			Image leftTopImage = null;
			Image rightBottomImage = null;

			// the arrow images can only come from the application style
			if ( resInfo.UseStyleBefore || resInfo.UseStyleAfter )
			{
				if ( orientation == Orientation.Vertical )
				{
					leftTopImage = this.componentRole.GetProperty( "DragDropIndicatorManager", "TopArrowImage" ) as Image;
					rightBottomImage = this.componentRole.GetProperty( "DragDropIndicatorManager", "BottomArrowImage" ) as Image;
				}
				else
				{
					leftTopImage = this.componentRole.GetProperty( "DragDropIndicatorManager", "LeftArrowImage" ) as Image;
					rightBottomImage = this.componentRole.GetProperty( "DragDropIndicatorManager", "RightArrowImage" ) as Image;
				}
			}

			if ( leftTopImage != null || rightBottomImage != null )
				return new DropIndicatorControl.CustomRegionInfo( itemSize, orientation, leftTopImage, rightBottomImage );

			return null;
		}

		private static Region GetArrowRegion( Size itemSize, Orientation orientation, Size arrowSize)
		{
			Matrix matrix = null;
			
			Matrix horizontalMatrix = null;
			GraphicsPath path = null;
			Region result = null;
			bool horizontal = orientation == Orientation.Horizontal;

			// get the down arrow path
			Point[] downArrowPts = GetDownArrowPoints(arrowSize);

			if (horizontal)
			{
				// In horizontal mode the closing point of the down arrow moves one pixel left, and
				// the up arrow tip below moves one pixel down, to adjust the outline before the
				// shape is mirrored.
				downArrowPts[7].X -=1;
			}

			// get the up arrow path
			Point[] upArrowPts = GetUpArrowPoints(arrowSize);
			
			if (horizontal)
			{
				upArrowPts[1].Y +=1;
			}
			
			try
			{
				path = new GraphicsPath();
				matrix = new Matrix();

				// add the down arrow path into the path object
				path.AddPolygon(downArrowPts);			

				// generate a new matrix to move the up path below 
				// the given size
				if (horizontal)
					matrix.Translate(0, itemSize.Width + (float)(arrowSize.Height + 1), MatrixOrder.Append);
				else
					matrix.Translate(0, itemSize.Height + (float)(arrowSize.Height + 1), MatrixOrder.Append);

				// apply the matrix change to the up arrow path
				matrix.TransformPoints(upArrowPts);

				// add the transformed up arrow path into the path object
				path.AddPolygon(upArrowPts);

				// create a region for the calculated path object
				result = new Region(path);

				// if the orientation is horizontal rotate the original path 
				// to regenerate horizontal points
				if (horizontal)
				{
					// This matrix swaps X and Y, mirroring across the diagonal, so the vertical
					// arrow pair becomes a left/right pair around an item whose width was used as
					// the gap.
					horizontalMatrix = new Matrix(0, 1, 1, 0, 0, 0);
					result.Transform(horizontalMatrix);
				}
			}
			finally
			{
				// cleanup
				if (matrix != null)
					matrix.Dispose();

				if (horizontalMatrix != null)
					horizontalMatrix.Dispose();

				if (path != null)
					path.Dispose();
			}

			return result;
		}
		
		private static Region GetRectangleRegion(Size itemSize)
		{
			Region region = null;
			
			// outside rect is the same size as the given rect
			Rectangle outside = new Rectangle(Point.Empty, itemSize);

			// indside rect is the same as the outside rect
			// we are going to inflate it to make it appear 
			// within the given bonuds
			Rectangle inside = new Rectangle(Point.Empty, itemSize);

			// Shrinking by 2 on each side leaves a 2-pixel frame. An item of 4x4 or smaller leaves
			// nothing to exclude, so the whole rectangle is filled.
			inside.Inflate(-2,-2);

			// create a new region from the rectangle
			region = new Region(outside);
			
			// exclue the inner rect from the outer one to create the
			// rectangle indicator shape
			region.Exclude(inside);
						
			return region;
		}

		/// <summary>
		/// Disposes of the object's resources.
		/// </summary>
		/// <param name="disposing">True if explicitly being disposed.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (this.lastCustomRegionInfo != null)
					lastCustomRegionInfo.Dispose();

				if (this.disposeBrushResolved)
					this.brushResolved.Dispose();

				// Also dispose of the DragDropIndicatorSettings.
				if (this.HasDragDropIndicatorSettings)
					this.dragDropIndicatorSettings.Dispose();
			}

			base.Dispose( disposing );
		}

		#region OnPaint

		/// <summary>
		/// Draws the control. 
		/// </summary>
		/// <param name="e">Paint event arguments that contain the <see cref="Graphics"/> object used to draw.</param>
		protected override void OnPaint( PaintEventArgs e )
		{
			if ( this.lastCustomRegionInfo != null )
			{
				e.Graphics.DrawImage( this.lastCustomRegionInfo.Image, this.ClientRectangle,
					0,0, lastCustomRegionInfo.Image.Width, lastCustomRegionInfo.Image.Height,
					GraphicsUnit.Pixel );
			}
			else
			{
				Brush brush =
					// Attempt to resolve the color before using the brush that
					// was set on this control.
					//
					this.BrushResolved;

				if ( brush != null )
					e.Graphics.FillRectangle( brush, e.ClipRectangle );
			}
		
			base.OnPaint (e);
		}
		#endregion // OnPaint

		/// <summary>
		/// Called when the control has been created.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();
			
			this.UpdateRegion();
		}

		/// <summary>
		/// Returns the point at which this drop indicator should be drawn.
		/// </summary>
		/// <param name="itemBounds">Bounds of the targeted item.</param>
		/// <param name="alignment">Position of the indicator relative to the item.</param>
        public virtual Point GetDropIndicatorLocation(Rectangle itemBounds, IndicatorAlignment alignment)
		{
			// no need to position the line
			if (DropIndicatorShape == DragDropIndicatorManager.IndicatorShape.Rectangle)
				return itemBounds.Location;
			
			Size indicatorSize;
			if(this.lastCustomRegionInfo == null)
			{
				indicatorSize = this.GetArrowSizeResolved();

				if (this.Orientation == Orientation.Horizontal)
				{
					indicatorSize = new Size(indicatorSize.Height, indicatorSize.Width);
				}
			}
			else
			{
				// For custom images the offset uses the first image's extent along the
				// orientation, so the arrow tip lands on the item edge.
				indicatorSize = this.lastCustomRegionInfo.ArrowSize;
			}


			int width = indicatorSize.Width;
			int height = indicatorSize.Height;
			int halfWidth = width / 2;
			int halfHeight = height / 2;
			switch (alignment)
			{
				case IndicatorAlignment.Near:
					if (this.Orientation == Orientation.Vertical)
					{
						// With a vertical 9x9 arrow at item (100,50), Near gives (96,41): the
						// arrow is centred on the left edge and sits entirely above the item.
						return new Point(itemBounds.Left - halfWidth, itemBounds.Top - height);
					}
					else
						return new Point(itemBounds.Left - width, itemBounds.Top - halfHeight);
				case IndicatorAlignment.Far :
					if (this.Orientation == Orientation.Vertical)
					{
						// The extra pixel keeps a Far arrow centred on the last pixel column
						// inside the item, not on the column just past it.
						return new Point(itemBounds.Left + itemBounds.Width - (halfWidth + 1), itemBounds.Top - height);
					}
					else
						return new Point(itemBounds.Left - width, itemBounds.Top + itemBounds.Height - (halfHeight + 1));
				case IndicatorAlignment.Center:
					if (this.Orientation == Orientation.Vertical)
					{
						return new Point(itemBounds.Left + itemBounds.Width / 2 - halfWidth, itemBounds.Top - height);
					}
					else
						return new Point(itemBounds.Left - width, itemBounds.Top + itemBounds.Height / 2 - halfHeight);
				default:
					if (this.Orientation == Orientation.Vertical)
					{
						return new Point(itemBounds.Left - halfWidth, itemBounds.Top - height);
					}
					else
						return new Point(itemBounds.Left - width, itemBounds.Top - halfHeight);
			}
		}

		// Need to load the appstyling data.
		//
		#region DropIndicatorControl Methods

		private void CalculateBrushResolved( )
		{
			this.VerifyCache( );

            ResolutionOrderInfo resInfo = ComponentRole.GetResolutionOrderInfo(this.componentRole);

            Color dropIndicatorColor = this.componentRole != null ? this.componentRole.GetProperty("DragDropIndicatorManager", "DropIndicatorColor") as Color? ?? Color.Empty : Color.Empty;

			// Resolution order: style colour first if the style comes before the control, then the
			// control's own brush, then the style colour if the style comes after, otherwise red.
			// Only a brush created here from the style colour is owned and disposed.
			Brush result = 

				resInfo.UseStyleBefore && !dropIndicatorColor.IsEmpty ? null :
				resInfo.UseControlInfo && this.brush != null ? this.brush :
				resInfo.UseStyleAfter && !dropIndicatorColor.IsEmpty ? null :
				Brushes.Red;

			// if we don't have a brush instance, create one
			if (null == result)
			{
				result = Utilities.CreateSolidBrush(dropIndicatorColor);

				// mark it as one we need to dispose
				this.disposeBrushResolved = true;
			}
			else
				this.disposeBrushResolved = false;

			this.brushResolved = result;
		}

		private void ClearCachedValues( )
		{
			if ( this.disposeBrushResolved )
				this.brushResolved.Dispose( );

			this.brushResolved = null;
			this.disposeBrushResolved = false;
		}

		private void VerifyCache( )
		{
			if (this.IsCacheDirty)
			{
				this.ClearCachedValues( );

				this.styleManager = null != this.componentRole ? this.componentRole.StyleManager : null;
				// int.MinValue records that there is no style manager, so a style manager that
				// appears later marks the cache as dirty.
				this.styleManagerVersion = null != this.styleManager ? this.styleManager.Version : int.MinValue;
			}
		}
		#endregion // DropIndicatorControl Methods

		/// <summary>
		/// Specifies the dimension of the custom arrows
		/// </summary>
		private class CustomRegionInfo : Shared.DisposableObject
		{
			private Image leftTopImage;
			private Image rightBottomImage;
			private Size arrowSize;
			private ImageRegion imageRegion;
			
			public CustomRegionInfo( System.Drawing.Size itemSize, Orientation orientation, Image leftTopImage, Image rightBottomImage )
			{
				bool isVertical = orientation == Orientation.Vertical;
				this.leftTopImage = leftTopImage;
				this.rightBottomImage = rightBottomImage;

				Size leftTopSize = null != leftTopImage ? leftTopImage.Size : Size.Empty;
				Size rightBottomSize = null != rightBottomImage ? rightBottomImage.Size : Size.Empty;
				
				Size totalSize = Size.Empty;

				if (isVertical)
				{
					// The canvas places the first image, the item gap, then the second image along
					// the orientation; the cross extent is the wider of the two images.
					totalSize.Height = itemSize.Height + leftTopSize.Height + rightBottomSize.Height;
					totalSize.Width = Math.Max(leftTopSize.Width, rightBottomSize.Width);
				}
				else
				{
					totalSize.Width = itemSize.Width + leftTopSize.Width + rightBottomSize.Width;
					totalSize.Height = Math.Max(leftTopSize.Height, rightBottomSize.Height);
				}
				
				Image image = new Bitmap(totalSize.Width, totalSize.Height);
				Rectangle imageRect = new Rectangle(Point.Empty, totalSize);
				using (Graphics graph = Graphics.FromImage(image))
				{
					graph.Clear(Color.Transparent);

					Rectangle leftTopRect = new Rectangle(Point.Empty, leftTopSize);
					Rectangle rightBottomRect = new Rectangle(Point.Empty, rightBottomSize);

					if (isVertical)
					{
						DrawUtility.AdjustHAlign(HAlign.Center, ref leftTopRect, imageRect);
						DrawUtility.AdjustHAlign(HAlign.Center, ref rightBottomRect, imageRect);
						DrawUtility.AdjustVAlign(VAlign.Bottom, ref rightBottomRect, imageRect);
					}
					else
					{
						DrawUtility.AdjustVAlign(VAlign.Middle, ref leftTopRect, imageRect);
						DrawUtility.AdjustVAlign(VAlign.Middle, ref rightBottomRect, imageRect);
						DrawUtility.AdjustHAlign(HAlign.Right, ref rightBottomRect, imageRect);
					}

					if (leftTopImage != null)
					{
                        graph.DrawImage(leftTopImage, leftTopRect, 0, 0, leftTopRect.Width, leftTopRect.Height, GraphicsUnit.Pixel);
					}
					if (rightBottomImage != null)
					{
						graph.DrawImage(rightBottomImage, rightBottomRect, 0, 0, rightBottomRect.Width, rightBottomRect.Height, GraphicsUnit.Pixel);
					}
				}

				// Transparent pixels are left out of the window region, so only the image shapes
				// are visible.
				this.imageRegion = new ImageRegion(image, System.Drawing.Color.Transparent);
				
				if (isVertical)
					this.arrowSize = new Size(image.Width, leftTopSize.Height);
				else
					this.arrowSize = new Size(leftTopSize.Width, image.Height);
			}

			internal ImageRegion ImageRegion
			{
				get{ return this.imageRegion; }
			}

			public Image Image
			{
				get { return null != this.imageRegion ? this.imageRegion.ShapeImage : null; }
			}

			public Size ArrowSize
			{
				get { return this.arrowSize; }
			}

			protected override void OnDispose()
			{
				if (this.imageRegion != null)
				{
					if (this.imageRegion.ShapeImage != null)
						this.imageRegion.ShapeImage.Dispose();

					this.imageRegion.Dispose();
				}
			}
		}
	}
}
