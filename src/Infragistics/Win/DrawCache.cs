using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The pens and brushes of one paint, kept so that each is made once per paint and
	/// disposed with the cache. Pens and brushes handed out by the cache belong to it;
	/// the ones made by <see cref="CreatePen"/> belong to the caller.
	/// </summary>
	public partial class DrawCache : IDrawCache, IDisposable
	{
		/// <summary>
		/// The back color drawn in monochrome mode.
		/// </summary>
		internal static readonly Color MonochromeBackColor = Color.White;

		/// <summary>
		/// The fore color drawn in monochrome mode.
		/// </summary>
		internal static readonly Color MonochromeForeColor = Color.Black;

		/// <summary>
		/// The kinds of pen the cache hands out. Each kind is kept apart, so that two pens of
		/// different kinds can be in use at the same time. The Dark and Light kinds shade the
		/// color they are given; the others draw it as it is.
		/// </summary>
		public enum PenType
		{
			Solid,
			Solid2,
			Dotted,
			Dashed,
			Thick,
			Control,
			ControlDark,
			ControlDarkDark,
			ControlLight,
			ControlLightLight,
			Dark,
			DarkDark,
			DarkDark1,
			DarkDark2,
			DarkDark1Color2,
			DarkDark2Color2,
			Light,
			LightLight,
			LightLight1,
			LightLight2,
			LightLight1Color2,
			LightLight2Color2,
			DarkTab,
			DarkTabColor,
			VSTOProperty,
			VSTOProperty2005,
			VSTOAlt1,
			VSTOAlt1_2005,
			VSTOAlt2,
			VSTOAlt2_2005,
			VSTOAlt3,
			VSTOAlt3_2005
		}

		private Graphics graphics;
		private UIElement element;
		private AlphaBlendMode alphaBlendMode;
		private bool doubleBuffer;
		private float zoomFactor;
		private bool preventAlphaBlendGraphics;
		private bool preventBackgroundRendering;

		private Dictionary<KeyValuePair<PenType, Color>, Pen> pens;
		private Dictionary<Color, SolidBrush> brushes;
		private Dictionary<HatchKey, HatchBrush> hatchBrushes;

		/// <summary>
		/// Creates the cache of a paint of <paramref name="element"/> into <paramref name="graphics"/>.
		/// </summary>
		public DrawCache(Graphics graphics, UIElement element, AlphaBlendMode alphaBlendMode, bool doubleBuffer, float zoomFactor)
		{
			this.graphics = graphics;
			this.element = element;
			this.alphaBlendMode = alphaBlendMode;
			this.doubleBuffer = doubleBuffer;
			this.zoomFactor = zoomFactor;
		}

		/// <summary>
		/// The graphics of the paint.
		/// </summary>
		public Graphics Graphics
		{
			get { return this.graphics; }
		}

		/// <summary>
		/// The element the paint started at.
		/// </summary>
		public UIElement Element
		{
			get { return this.element; }
		}

		/// <summary>
		/// How the paint alpha blends.
		/// </summary>
		public AlphaBlendMode AlphaBlendMode
		{
			get { return this.alphaBlendMode; }
		}

		/// <summary>
		/// Whether the paint is double buffered.
		/// </summary>
		public bool DoubleBuffer
		{
			get { return this.doubleBuffer; }
		}

		/// <summary>
		/// The zoom factor of the paint.
		/// </summary>
		public float ZoomFactor
		{
			get { return this.zoomFactor; }
		}

		/// <summary>
		/// Whether alpha blending into the graphics is left out.
		/// </summary>
		public bool PreventAlphaBlendGraphics
		{
			get { return this.preventAlphaBlendGraphics; }
			set { this.preventAlphaBlendGraphics = value; }
		}

		/// <summary>
		/// Whether the background of the elements is left undrawn.
		/// </summary>
		public bool PreventBackgroundRendering
		{
			get { return this.preventBackgroundRendering; }
			set { this.preventBackgroundRendering = value; }
		}

		/// <summary>
		/// The pen of kind <paramref name="penType"/> for <paramref name="color"/>; it belongs to the cache.
		/// </summary>
		public Pen GetPen(PenType penType, Color color)
		{
			if (this.pens == null)
				this.pens = new Dictionary<KeyValuePair<PenType, Color>, Pen>();

			KeyValuePair<PenType, Color> key = new KeyValuePair<PenType, Color>(penType, color);
			Pen pen;
			if (!this.pens.TryGetValue(key, out pen))
			{
				pen = new Pen(this.GetNearestForeColor(ShadeColor(penType, color)), penType == PenType.Thick ? 2f : 1f);

				if (penType == PenType.Dotted)
					pen.DashStyle = DashStyle.Dot;
				else if (penType == PenType.Dashed)
					pen.DashStyle = DashStyle.Dash;

				this.pens[key] = pen;
			}

			return pen;
		}

		/// <summary>
		/// A new solid pen of <paramref name="color"/>; the caller disposes it.
		/// </summary>
		public Pen CreatePen(Color color)
		{
			return new Pen(this.GetNearestForeColor(color));
		}

		/// <summary>
		/// The solid brush of <paramref name="color"/>; it belongs to the cache.
		/// </summary>
		public Brush GetBackBrush(Color color)
		{
			if (this.brushes == null)
				this.brushes = new Dictionary<Color, SolidBrush>();

			SolidBrush brush;
			if (!this.brushes.TryGetValue(color, out brush))
			{
				brush = new SolidBrush(this.GetNearestBackColor(color));
				this.brushes[color] = brush;
			}

			return brush;
		}

		/// <summary>
		/// The hatch brush of the style and colors; it belongs to the cache.
		/// </summary>
		public HatchBrush GetHatchBrush(HatchStyle hatchStyle, Color foreColor, Color backColor)
		{
			if (this.hatchBrushes == null)
				this.hatchBrushes = new Dictionary<HatchKey, HatchBrush>();

			HatchKey key = new HatchKey(hatchStyle, foreColor, backColor);
			HatchBrush brush;
			if (!this.hatchBrushes.TryGetValue(key, out brush))
			{
				brush = new HatchBrush(hatchStyle, foreColor, backColor);
				this.hatchBrushes[key] = brush;
			}

			return brush;
		}

		/// <summary>
		/// The color the graphics draws for a back color; system colors are resolved first.
		/// </summary>
		public Color GetNearestBackColor(Color color)
		{
			return this.GetNearestColor(color);
		}

		/// <summary>
		/// The color the graphics draws for a fore color; system colors are resolved first.
		/// </summary>
		public Color GetNearestForeColor(Color color)
		{
			return this.GetNearestColor(color);
		}

		private Color GetNearestColor(Color color)
		{
			return GetNearestColor(this.graphics, color);
		}

		/// <summary>
		/// The color <paramref name="graphics"/> draws for <paramref name="color"/>; system colors are resolved
		/// first. A graphics that answers an opaque color with no color (empty or fully transparent) draws the
		/// color as it is.
		/// </summary>
		internal static Color GetNearestColor(Graphics graphics, Color color)
		{
			if (color.IsEmpty || color == Color.Transparent)
				return color;

			Color resolved = color.IsSystemColor ? Color.FromArgb(color.ToArgb()) : color;

			if (graphics == null || resolved.A < 255)
				return resolved;

			Color nearest = graphics.GetNearestColor(resolved);
			return nearest.A == 0 ? resolved : nearest;
		}

		/// <summary>
		/// The color a pen of <paramref name="penType"/> draws for <paramref name="color"/>.
		/// </summary>
		internal static Color ShadeColor(PenType penType, Color color)
		{
			switch (penType)
			{
				case PenType.ControlDark:
				case PenType.Dark:
				case PenType.DarkTab:
					return ControlPaint.Dark(color);

				case PenType.ControlDarkDark:
				case PenType.DarkDark:
				case PenType.DarkDark1:
				case PenType.DarkDark2:
				case PenType.DarkDark1Color2:
				case PenType.DarkDark2Color2:
					return ControlPaint.DarkDark(color);

				case PenType.ControlLight:
				case PenType.Light:
					return ControlPaint.Light(color);

				case PenType.ControlLightLight:
				case PenType.LightLight:
				case PenType.LightLight1:
				case PenType.LightLight2:
				case PenType.LightLight1Color2:
				case PenType.LightLight2Color2:
					return ControlPaint.LightLight(color);
			}

			return color;
		}

		/// <summary>
		/// How far the image of a button moves in its state: a pressed button moves its image
		/// one pixel down and right, except in the flat and borderless styles.
		/// </summary>
		public static Size GetButtonImageOffset(UIElementButtonState buttonState, UIElementButtonStyle buttonStyle, UIElementButtonType buttonType)
		{
			bool pressed = (buttonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver;

			if (!pressed && buttonType != UIElementButtonType.Normal)
				pressed = (buttonState & UIElementButtonState.StateButtonDown) == UIElementButtonState.StateButtonDown;

			if (!pressed)
				return Size.Empty;

			switch (buttonStyle)
			{
				case UIElementButtonStyle.Button:
				case UIElementButtonStyle.Button3D:
				case UIElementButtonStyle.Button3DOldStyle:
				case UIElementButtonStyle.Button3DXP:
				case UIElementButtonStyle.ButtonSoft:
				case UIElementButtonStyle.ButtonSoftExtended:
				case UIElementButtonStyle.PopupSoft:
				case UIElementButtonStyle.Popup:
				case UIElementButtonStyle.Default:
					return new Size(1, 1);
			}

			return Size.Empty;
		}

		/// <summary>
		/// How far the text of a button moves in its state; it moves with the image.
		/// </summary>
		public static Size GetButtonTextOffset(UIElementButtonState buttonState, UIElementButtonStyle buttonStyle, UIElementButtonType buttonType)
		{
			return GetButtonImageOffset(buttonState, buttonStyle, buttonType);
		}

		/// <summary>
		/// Disposes the pens and brushes of the cache.
		/// </summary>
		public void Dispose()
		{
			if (this.pens != null)
			{
				foreach (Pen pen in this.pens.Values)
					pen.Dispose();
				this.pens = null;
			}

			if (this.brushes != null)
			{
				foreach (SolidBrush brush in this.brushes.Values)
					brush.Dispose();
				this.brushes = null;
			}

			if (this.hatchBrushes != null)
			{
				foreach (HatchBrush brush in this.hatchBrushes.Values)
					brush.Dispose();
				this.hatchBrushes = null;
			}
		}

		private struct HatchKey : IEquatable<HatchKey>
		{
			private readonly HatchStyle style;
			private readonly Color foreColor;
			private readonly Color backColor;

			internal HatchKey(HatchStyle style, Color foreColor, Color backColor)
			{
				this.style = style;
				this.foreColor = foreColor;
				this.backColor = backColor;
			}

			public bool Equals(HatchKey other)
			{
				return this.style == other.style && this.foreColor == other.foreColor && this.backColor == other.backColor;
			}

			public override bool Equals(object obj)
			{
				return obj is HatchKey && this.Equals((HatchKey)obj);
			}

			public override int GetHashCode()
			{
				return ((int)this.style * 397) ^ this.foreColor.GetHashCode() ^ (this.backColor.GetHashCode() << 1);
			}
		}
	}
}
