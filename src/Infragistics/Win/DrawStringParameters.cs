using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// What a string is drawn or measured with: the graphics, the text, font and brush, the layout
	/// rectangle, the string format and the drawing flags.
	/// </summary>
	public struct DrawStringParameters
	{
		private Graphics graphics;
		private string text;
		private Font font;
		private SolidBrush brush;
		private RectangleF layoutBounds;
		private StringFormat format;
		private GdiDrawStringFlags drawStringFlags;
		private TextOrientationInfo textOrientation;

		public DrawStringParameters( Graphics graphics, string text, Font font, SolidBrush brush, RectangleF layoutBounds, StringFormat format, GdiDrawStringFlags drawStringFlags )
		{
			this.graphics = graphics;
			this.text = null != text ? text : string.Empty;
			this.font = font;
			this.brush = brush;
			this.layoutBounds = layoutBounds;
			this.format = format;
			this.drawStringFlags = drawStringFlags;
		}

		/// <summary>
		/// As the other constructor, for text drawn in the given orientation (null: horizontal).
		/// </summary>
		public DrawStringParameters( Graphics graphics, string text, Font font, SolidBrush brush, RectangleF layoutBounds, StringFormat format, GdiDrawStringFlags drawStringFlags, TextOrientationInfo textOrientation )
			: this( graphics, text, font, brush, layoutBounds, format, drawStringFlags )
		{
			this.textOrientation = textOrientation;
		}

		public Graphics Graphics
		{
			get { return this.graphics; }
		}

		public string Text
		{
			get { return this.text; }
		}

		public Font Font
		{
			get { return this.font; }
		}

		public SolidBrush Brush
		{
			get { return this.brush; }
		}

		/// <summary>
		/// The rectangle the text is laid out in (an empty size: no limit).
		/// </summary>
		public RectangleF LayoutBounds
		{
			get { return this.layoutBounds; }
		}

		public SizeF LayoutSize
		{
			get { return this.layoutBounds.Size; }
		}

		public StringFormat Format
		{
			get { return this.format; }
		}

		/// <summary>
		/// The string format, or the generic default one without it.
		/// </summary>
		public StringFormat FormatResolved
		{
			get { return null != this.format ? this.format : StringFormat.GenericDefault; }
		}

		public GdiDrawStringFlags DrawStringFlags
		{
			get { return this.drawStringFlags; }
		}

		/// <summary>
		/// The orientation of the text; null for horizontal text.
		/// </summary>
		public TextOrientationInfo TextOrientation
		{
			get { return this.textOrientation; }
		}
	}
}
