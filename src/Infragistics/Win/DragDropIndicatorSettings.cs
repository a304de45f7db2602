using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// How the drop indicator looks: its colour, and the images of a custom image indicator for each
	/// side (the arrow pointing into the drop position).
	/// </summary>
	public class DragDropIndicatorSettings : SubObjectBase, ICloneable
	{
		/// <summary>
		/// The colour of the indicator when none is set.
		/// </summary>
		internal static readonly Color DEFAULT_COLOR = Color.Empty;

		private Color color = DEFAULT_COLOR;
		private Image imageTop;
		private Image imageBottom;
		private Image imageLeft;
		private Image imageRight;
		private bool shouldColorizeImage;

		/// <summary>
		/// The colour of the indicator (empty: the default, black arrows).
		/// </summary>
		public Color Color
		{
			get { return this.color; }
			set
			{
				if (value != this.color)
				{
					this.color = value;
					this.NotifyPropChange(PropertyIds.Color);
				}
			}
		}

		public Image ImageTop
		{
			get { return this.imageTop; }
			set { this.imageTop = value; this.NotifyPropChange(PropertyIds.Image); }
		}

		public Image ImageBottom
		{
			get { return this.imageBottom; }
			set { this.imageBottom = value; this.NotifyPropChange(PropertyIds.Image); }
		}

		public Image ImageLeft
		{
			get { return this.imageLeft; }
			set { this.imageLeft = value; this.NotifyPropChange(PropertyIds.Image); }
		}

		public Image ImageRight
		{
			get { return this.imageRight; }
			set { this.imageRight = value; this.NotifyPropChange(PropertyIds.Image); }
		}

		// The images the custom image indicator draws; no default arrow images are kept.
		internal Image ImageTopResolved { get { return this.imageTop; } }
		internal Image ImageBottomResolved { get { return this.imageBottom; } }
		internal Image ImageLeftResolved { get { return this.imageLeft; } }
		internal Image ImageRightResolved { get { return this.imageRight; } }

		/// <summary>
		/// True when an image is set for any side.
		/// </summary>
		/// <summary>
		/// Whether the indicator's image is tinted with the Color (set when the image is a default one).
		/// </summary>
		internal bool ShouldColorizeImage
		{
			get { return this.shouldColorizeImage; }
			set { this.shouldColorizeImage = value; }
		}

		public bool IsAnyDropIndicatorImageSet
		{
			get { return this.imageTop != null || this.imageBottom != null || this.imageLeft != null || this.imageRight != null; }
		}

		public bool ShouldSerializeColor()
		{
			return this.color != DEFAULT_COLOR;
		}

		public override bool ShouldSerialize()
		{
			return this.ShouldSerializeColor() || this.IsAnyDropIndicatorImageSet || base.ShouldSerialize();
		}

		public override void Reset()
		{
			this.color = DEFAULT_COLOR;
			this.imageTop = this.imageBottom = this.imageLeft = this.imageRight = null;
			this.shouldColorizeImage = false;
			base.Reset();
		}

		public object Clone()
		{
			DragDropIndicatorSettings clone = new DragDropIndicatorSettings();
			clone.color = this.color;
			clone.imageTop = this.imageTop;
			clone.imageBottom = this.imageBottom;
			clone.imageLeft = this.imageLeft;
			clone.imageRight = this.imageRight;
			clone.shouldColorizeImage = this.shouldColorizeImage;
			return clone;
		}

		#region Constructors

		public DragDropIndicatorSettings()
		{
		}

		/// <summary>
		/// Creates the settings of the given side images and colour.
		/// </summary>
		public DragDropIndicatorSettings( Image imageBottom, Image imageLeft, Image imageRight, Image imageTop, Color color )
		{
			this.imageBottom = imageBottom;
			this.imageLeft = imageLeft;
			this.imageRight = imageRight;
			this.imageTop = imageTop;
			this.color = color;
		}

		/// <summary>
		/// Creates the settings of the given side images and colour, and whether the images are tinted with the colour.
		/// </summary>
		public DragDropIndicatorSettings( Image imageBottom, Image imageLeft, Image imageRight, Image imageTop, Color color, bool shouldColorizeImage )
			: this( imageBottom, imageLeft, imageRight, imageTop, color )
		{
			this.shouldColorizeImage = shouldColorizeImage;
		}

		#endregion // Constructors

		/// <summary>The ids of the settings' properties in their change notifications.</summary>
		internal enum PropertyIds
		{
			Color,
			Image
		}
	}
}
