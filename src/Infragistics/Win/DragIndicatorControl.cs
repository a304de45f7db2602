using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

using Infragistics.Win.Layout;

using IDockingArea = Infragistics.Win.UltraWinDock.IDockingArea;
using DockingAreaPosition = Infragistics.Win.UltraWinDock.DockingAreaPosition;
using IDockingAreaEx = Infragistics.Win.UltraWinDock.IDockingAreaEx;

namespace Infragistics.Win
{
	/// <summary>
	/// A class that represents visual object for displaying drag image and drag region.
	/// </summary>
	[DesignTimeVisible( false )]
	[ToolboxItem( false )]
	public class DragIndicatorControl : Control, IDockingArea, ILayoutItem, IDockingAreaEx
	{
		#region Variables
		
		private Image image;
		private Image imageToDispose;
		
		#endregion //Variables	

		#region Constructor

		/// <summary>
		/// Constructs a new instance of <see cref="DragIndicatorControl"/>.
		/// </summary>
		public DragIndicatorControl()
		{
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.Selectable, false);
			this.SetStyle(ControlStyles.StandardClick, false);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.FixedWidth, true);
			this.SetStyle(ControlStyles.FixedHeight, true);
			
			this.Enabled = false;
		}

		#endregion //Constructor	

		#region Methods
		
		/// <summary>
		/// Creates a bitmap from the specified element, creates corresponding region for the image and initializes this object with calculated image and region.
		/// </summary>
		/// <param name="element">An element from which to create image and image region.</param>
		public void Initialize(UIElement element)
		{
			this.Initialize(new UIElement[] { element });
		}
        
        /// <summary>
		/// Creates a bitmap from the specified elements, creates corresponding region for the image and initializes this object with calculated image and region.
		/// </summary>
		/// <param name="elements">An array of elements from which to create image and image region.</param>
		public void Initialize(UIElement[] elements)
		{
			// If nothing to import into the control
			if (elements == null || elements.Length == 0)
			{
				this.Initialize((Image)null);
				return;
			}
			
			// Find the common bounding rectangle for all the selected items.
			Rectangle boundsRect = GridBagLayoutDragStrategy.GetBoundingRect(elements, false);
			
			Bitmap image = null;
			Graphics graphics = null;
			Matrix matrix = null;
			Region region = null;

			try
			{
				// Create a new image where width and height are large enough to contain all
				// the selected columns.
				image = new Bitmap(boundsRect.Width, boundsRect.Height);

				//Get graphic object for the newly created image.
				graphics = Graphics.FromImage(image);

				// Modify graphic to work around the bounding rectangle - regions will be created
				// as offset from the 0,0 (top left point of the rectangle will be (0,0) point), 
				// therefore we need to create a matrix that will move the drawn images so that they start from (0,0) 
				// point of the bitmap.
				matrix = new Matrix(1, 0, 0, 1, -boundsRect.X, -boundsRect.Y);
				// The rendering origin keeps brush patterns aligned as they would be in the
				// original element coordinates.
				graphics.RenderingOrigin = new Point(boundsRect.X, boundsRect.Y);
				graphics.Transform = matrix;
										
				// Create bitmap and region
				foreach (UIElement element in elements)
				{
					element.Draw(graphics, element.DrawingRect, false, AlphaBlendMode.Standard);
					
					if (region == null)
						region = element.DrawingRegion;
					else
						region.Union(element.DrawingRegion);
				}
			}
			finally
			{
				if (graphics != null)
					graphics.Dispose();

				if (matrix != null)
					matrix.Dispose();
				
				// The region is shifted in the finally block by the same offset as the drawing, so
				// the shape lines up with the bitmap even when drawing throws.
				if (region != null)
					region.Translate(-boundsRect.X, -boundsRect.Y);
			}

			this.Initialize(image, region);
			this.imageToDispose = image;
		}


		/// <summary>
		/// Initializes this object with the specified image.
		/// </summary>
		/// <param name="image">Image that will be displayed.</param>
		public void Initialize(Image image)
		{
			this.Initialize(image, null);
		}
		
		/// <summary>
		/// Initializes this object with the specified image and region.
		/// </summary>
		/// <param name="image">Image that will be displayed.</param>
		/// <param name="imageRegion">Region that will be displayed.</param>
		public void Initialize(Image image, Region imageRegion)
		{
			this.image = image;
			if (this.imageToDispose != null && this.imageToDispose != image)
			{
				this.imageToDispose.Dispose();
				this.imageToDispose = null;
			}
			if (image != null)
			{
				// A null image keeps the current size, and only the region is reset.
				this.Size = image.Size;
			}
			
			this.Region = imageRegion;

			this.Invalidate();
		}
		
		#endregion //Methods	
	
		#region Overrides

		#region OnPaint

		/// <summary>
		/// Paints this object.
		/// </summary>
		/// <param name="e">A PaintEventArgs that contains event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (this.image != null)
				e.Graphics.DrawImageUnscaled(this.image, 0, 0);
		}

		#endregion OnPaint

		/// <summary>
		/// Disposes resources used by this object.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (imageToDispose != null)
				{
					imageToDispose.Dispose();
					imageToDispose = null;
				}
				this.image = null;
			}
			base.Dispose(disposing);
		}

		#endregion //Overrides	

		#region Old DragDropManager.DragIndicator

		#region DragIndicatorControl Methods

		int IDockingArea.PriorityLevel
		{
			// This is one below the drop indicator's priority of 10.
			get { return 9; }
		}

		DockingAreaPosition IDockingAreaEx.Position
		{
			get { return DockingAreaPosition.Front; }
		}

		Size ILayoutItem.MinimumSize
		{
			get { return Size.Empty; }
		}

		Size ILayoutItem.PreferredSize
		{
			get { return Size.Empty; }
		}

		bool ILayoutItem.IsVisible
		{
			get { return false; }
		}

		#endregion // DragIndicatorControl Methods

		#endregion
	}	
}
