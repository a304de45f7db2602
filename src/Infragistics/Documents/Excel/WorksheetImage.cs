using System;
using System.Text;
using System.Drawing.Imaging;
using Infragistics.Documents.Excel.Serialization;
using System.Drawing;
using Infragistics.Documents.OfficeOpenXml.Core;


namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Represents a bitmap image an a worksheet.
	/// </summary>
	public class WorksheetImage : WorksheetShape, IWorksheetImage
	{
		#region Member Variables

		private Image image;
		private ImageFormat preferredFormat;

		#endregion Member Variables

		#region Constructors

		internal WorksheetImage()
		{
		}

		internal WorksheetImage(bool initializeDefaults) : base(initializeDefaults)
		{
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="WorksheetImage"/> class.
		/// </summary>
		/// <param name="image">The image.</param>
		public WorksheetImage(Image image)
		{
			if (image == null)
				throw new ArgumentNullException("image", Utilities.GetString("LE_ArgumentNullException_Image"));
			this.image = image;
		}

		#endregion Constructors

		#region IWorksheetImage Members

		Image IWorksheetImage.Image
		{
			get { return this.Image; }
			set { this.Image = value; }
		}

		ImageFormat IWorksheetImage.PreferredFormat
		{
			get { return this.preferredFormat; }
			set { this.preferredFormat = value; }
		}

		#endregion IWorksheetImage Members

		#region Internal Methods


		internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
		{
			return visitor.VisitWorksheetImage(this, argument);
		}


		internal override bool HasFillAndOutlineInitially
		{
			get { return false; }
		}


		internal override ShapeType? Type2003
		{
			get { return ShapeType.PictureFrame; }
		}

		internal override ST_ShapeType? Type2007
		{
			get
			{
				// A null value here means no explicit picture-frame shape type is written in the
				// 2007 format.
				return null; // we don't want to serialize actual picture frames explicitly
			}
		}
		#endregion Internal Methods

		#region Public Methods
		
		/// <summary>
		/// Sets the bounds of the image in twips.
		/// </summary>
		/// <param name="worksheet">The associated worksheet.</param>
		/// <param name="bounds">The bounds of the image in twips.</param>
		/// <param name="maintainAspectRatio">Whether the aspect ratio of the image should be preserved, scaling down if necessary to fit the specified area.</param>
		public void SetBoundsInTwips(Worksheet worksheet, Rectangle bounds, bool maintainAspectRatio)
		{
			SetBoundsInTwips(worksheet, bounds, maintainAspectRatio, PositioningOptions.None);
		}

		/// <summary>
		/// Sets the bounds of the image in twips.
		/// </summary>
		/// <param name="worksheet">The associated worksheet.</param>
		/// <param name="bounds">The bounds of the image in twips.</param>
		/// <param name="maintainAspectRatio">Whether the aspect ratio of the image should be preserved, scaling down if necessary to fit the specified area.</param>
		/// <param name="options">Specifies what the image's position will be in relation to the cell(s) it is anchored to.</param>
		public void SetBoundsInTwips(Worksheet worksheet, Rectangle bounds, bool maintainAspectRatio, PositioningOptions options)
		{
			// Without aspect preservation, the bounds are passed through unchanged and the image
			// may stretch.
			if (!maintainAspectRatio)
			{
				base.SetBoundsInTwips(worksheet, bounds, options);
				return;
			}

			// Height over width. A zero-width image gives infinity or NaN here, and calling this
			// with no image set throws.
			float aspectRatio = (image.Height / (float)image.Width);

			// Fills the full height and derives the width. For example, a 200x100 image gives a
			// ratio of 0.5, so a 1000x300 box yields a width of 600.
			Size fitHorizontallyResult = new Size(
				(int)(bounds.Height / aspectRatio),
				bounds.Height);

			Size fitVerticallyResult = new Size(
				bounds.Width,
				(int)(bounds.Width * aspectRatio));

			Size adjustedSize;
			// The full-height fit is used if its width fits in the box; otherwise the full-width
			// fit is used, whose height then fits. The result is never larger than the box in
			// either dimension.
			if (fitHorizontallyResult.Width <= bounds.Width)
				adjustedSize = fitHorizontallyResult;
			else
				adjustedSize = fitVerticallyResult;

			// Centers the fitted size within the box. With the example above, X shifts by
			// (1000-600)/2 = 200 and Y does not shift.
			Point adjustedLocation = new Point(
				bounds.X + (bounds.Width - adjustedSize.Width) / 2,
				bounds.Y + (bounds.Height - adjustedSize.Height) / 2);

			base.SetBoundsInTwips(worksheet, new Rectangle(adjustedLocation, adjustedSize), options);
		}
		#endregion Public Methods

		#region Public Properties
		/// <summary>
		/// Gets or sets the image that this poject represents.
		/// </summary>
		public Image Image
		{
			get { return this.image; }

			internal set { this.image = value; }
		}
		#endregion Public Properties
	}
}
