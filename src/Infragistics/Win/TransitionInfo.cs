using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// An element's running transition: the image of its old look taken when it starts, the image
	/// of its new look (taken by the control element on the first frame), and the frame reached;
	/// each timer tick advances a frame until the settings' duration is over.
	/// </summary>
	internal sealed class TransitionInfo : IDisposable
	{
		private UIElement element;
		private Transition transition;
		private Bitmap oldImage;
		private Bitmap newImage;
		private int frame;
		private int frameCount;
		private bool copyingElement;

		internal TransitionInfo(UIElement element, Transition transition, TransitionSettings settings)
		{
			this.element = element;
			this.transition = transition;
			int duration = settings != null ? settings.Duration : 0;
			this.frameCount = Math.Max(1, duration / ControlUIElementBase.TransitionInterval);
			if (settings == null || settings.TransitionType != TransitionType.None)
			{
				Rectangle rect = element.Rect;
				if (rect.Width > 0 && rect.Height > 0 && element.Control != null)
					this.oldImage = ControlUIElementBase.CaptureOldImage(element);
			}
		}

		/// <summary>The element in transition.</summary>
		internal UIElement Element { get { return this.element; } }

		/// <summary>The image of the element's look before the change, or null.</summary>
		internal Bitmap OldImage { get { return this.oldImage; } }

		/// <summary>The image of the element's new look, or null until taken.</summary>
		internal Bitmap NewImage { get { return this.newImage; } }

		/// <summary>True while the control element draws the element to take its new image.</summary>
		internal bool CopyingElement
		{
			get { return this.copyingElement; }
			set { this.copyingElement = value; }
		}

		/// <summary>Keeps the image of the element's new look.</summary>
		internal void InitializeNewImage(Bitmap image)
		{
			this.DisposeNewImage();
			this.newImage = image;
		}

		/// <summary>Drops the image of the new look, to be taken again (the element changed again).</summary>
		internal void DisposeNewImage()
		{
			if (this.newImage != null)
			{
				this.newImage.Dispose();
				this.newImage = null;
			}
		}

		/// <summary>Advances a frame; false when the transition is over.</summary>
		internal bool IncrementFrame()
		{
			this.frame++;
			return this.frame < this.frameCount;
		}

		/// <summary>
		/// Draws the current frame over the element's rectangle; false when there is nothing to draw
		/// (no images yet, or the element is out of the invalid area).
		/// </summary>
		internal bool Draw(Graphics graphics, Rectangle invalidRect, AlphaBlendMode alphaBlendMode)
		{
			if (this.copyingElement || this.oldImage == null || this.newImage == null)
				return false;
			Rectangle rect = this.element.Rect;
			if (!rect.IntersectsWith(invalidRect))
				return false;
			this.transition.DrawFrame(graphics, rect, this.oldImage, this.newImage, (double)this.frame / this.frameCount, alphaBlendMode);
			return true;
		}

		/// <summary>Releases the images.</summary>
		public void Dispose()
		{
			this.DisposeNewImage();
			if (this.oldImage != null)
			{
				this.oldImage.Dispose();
				this.oldImage = null;
			}
		}
	}
}
