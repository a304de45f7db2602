using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Infragistics.Win
{
	/// <summary>
	/// An element that draws a text: on one line or several, wrapped or not, aligned by the
	/// appearance or by its own alignment, vertical or rotated, with the hot key prefix shown,
	/// hidden or drawn as typed. It can report how much of the text it drew.
	/// </summary>
	public class TextUIElementBase : UIElement
	{
		private string text;
		private bool multiLine;
		private bool wrapText = true;
		private HotkeyPrefix hotkeyPrefix = HotkeyPrefix.None;
		private HAlign textHAlign = HAlign.Default;
		private VAlign textVAlign = VAlign.Default;
		private bool useTextPlacement = true;
		private bool vertical;
		private bool rotateText;
		private TextOrientationInfo textOrientation;
		private bool shadowed;
		private bool reserveShadowSpace;
		private bool trackCharactersRendered;
		private int charactersRendered = -1;
		private bool trackTextArea;
		private Rectangle textArea;
		private Size padding;
		private bool shouldUseTypographicFormatString;

		/// <summary>Creates the element without a text.</summary>
		public TextUIElementBase(UIElement parent) : base(parent)
		{
		}

		/// <summary>Creates the element with its text.</summary>
		public TextUIElementBase(UIElement parent, string text) : base(parent)
		{
			this.text = text;
		}

		/// <summary>The text.</summary>
		public virtual string Text
		{
			get { return this.text; }
			set
			{
				if (value != this.text)
				{
					this.text = value;
					this.charactersRendered = -1;
					this.Invalidate();
				}
			}
		}

		/// <summary>True to draw the text on several lines.</summary>
		public virtual bool MultiLine { get { return this.multiLine; } set { this.multiLine = value; } }
		/// <summary>True to wrap long lines (with MultiLine).</summary>
		public virtual bool WrapText { get { return this.wrapText; } set { this.wrapText = value; } }
		/// <summary>How the hot key prefix (ampersand) is drawn.</summary>
		public virtual HotkeyPrefix HotkeyPrefix { get { return this.hotkeyPrefix; } set { this.hotkeyPrefix = value; } }
		/// <summary>The horizontal alignment; Default takes the appearance's.</summary>
		public HAlign TextHAlign { get { return this.textHAlign; } set { this.textHAlign = value; } }
		/// <summary>The vertical alignment; Default takes the appearance's.</summary>
		public VAlign TextVAlign { get { return this.textVAlign; } set { this.textVAlign = value; } }
		/// <summary>True to let the appearance's alignment decide when the element's own is Default.</summary>
		public bool UseTextPlacement { get { return this.useTextPlacement; } set { this.useTextPlacement = value; } }
		/// <summary>True to draw the text top to bottom.</summary>
		public virtual bool Vertical { get { return this.vertical; } set { this.vertical = value; } }
		/// <summary>True to draw the text turned a quarter turn.</summary>
		public bool RotateText { get { return this.rotateText; } set { this.rotateText = value; } }
		/// <summary>
		/// The angle the text is turned by (counter-clockwise) and the direction its characters follow; null draws
		/// it as the element's other settings say.
		/// </summary>
		public TextOrientationInfo TextOrientation
		{
			get { return this.textOrientation; }
			set
			{
				if (!object.Equals(value, this.textOrientation))
				{
					this.textOrientation = value;
					this.Invalidate();
				}
			}
		}
		/// <summary>True when the text is drawn vertical or rotated.</summary>
		public bool Rotated { get { return this.Vertical || this.rotateText; } set { this.rotateText = value; } }
		/// <summary>True to draw a shadow under the text.</summary>
		public bool Shadowed { get { return this.shadowed; } set { this.shadowed = value; } }
		/// <summary>True to leave room for a shadow even when none is drawn.</summary>
		public bool ReserveShadowSpace { get { return this.reserveShadowSpace; } set { this.reserveShadowSpace = value; } }
		/// <summary>True to count the characters drawn (see CharactersRendered).</summary>
		public bool TrackCharactersRendered { get { return this.trackCharactersRendered; } set { this.trackCharactersRendered = value; } }
		/// <summary>The number of characters drawn the last time, -1 when not counted.</summary>
		public int CharactersRendered { get { return this.charactersRendered; } }
		/// <summary>True to remember the area the text took (see TextArea).</summary>
		public bool TrackTextArea { get { return this.trackTextArea; } set { this.trackTextArea = value; } }
		/// <summary>The area the text took the last time it was drawn.</summary>
		public Rectangle TextArea { get { return this.textArea; } }
		/// <summary>The space left round the text.</summary>
		public virtual Size Padding { get { return this.padding; } set { this.padding = value; } }
		/// <summary>True to measure and draw with the typographic string format.</summary>
		public bool ShouldUseTypographicFormatString { get { return this.shouldUseTypographicFormatString; } set { this.shouldUseTypographicFormatString = value; } }
		/// <summary>A text draws on its parent's back colour.</summary>
		protected override bool DrawsBackColor { get { return false; } }
		/// <summary>A text draws on its parent's background image.</summary>
		protected override bool DrawsImageBackground { get { return false; } }
		/// <summary>True to draw without the default padding.</summary>
		protected internal virtual bool NoPadding { get { return false; } }

		/// <summary>True if the whole text was drawn the last time.</summary>
		public bool IsTextFullyVisible
		{
			get { return this.charactersRendered < 0 || this.text == null || this.charactersRendered >= this.text.Length; }
		}

		/// <summary>The number of lines the text takes in the element.</summary>
		public int GetLineCount()
		{
			if (string.IsNullOrEmpty(this.text))
				return 0;
			return this.MultiLine ? this.text.Split('\n').Length : 1;
		}

		/// <summary>The line (0 based) a character of the text stands on.</summary>
		public int GetLineNumber(int charIndex)
		{
			if (string.IsNullOrEmpty(this.text) || !this.MultiLine)
				return 0;
			int line = 0;
			for (int i = 0; i < charIndex && i < this.text.Length; i++)
			{
				if (this.text[i] == '\n')
					line++;
			}
			return line;
		}

		private System.Windows.Forms.MouseButtons focusableMouseButtons = System.Windows.Forms.MouseButtons.Left | System.Windows.Forms.MouseButtons.Right | System.Windows.Forms.MouseButtons.Middle;
		private float firstTabOffset;
		private float[] tabStops;

		/// <summary>The mouse buttons that give the control the focus when they press on the text.</summary>
		public System.Windows.Forms.MouseButtons FocusableMouseButtons { get { return this.focusableMouseButtons; } set { this.focusableMouseButtons = value; } }
		/// <summary>Where the first tab stop starts (with <see cref="TabStops"/>).</summary>
		public float FirstTabOffset { get { return this.firstTabOffset; } set { this.firstTabOffset = value; } }
		/// <summary>The distances between the tab stops, or null for the default ones.</summary>
		public float[] TabStops { get { return this.tabStops; } set { this.tabStops = value; } }

		/// <summary>The rectangle inside the borders less the padding.</summary>
		public Rectangle RectInsidePadding
		{
			get
			{
				Rectangle rect = this.RectInsideBorders;
				if (!this.NoPadding)
					rect.Inflate(-this.Padding.Width, -this.Padding.Height);
				return rect;
			}
		}

		/// <summary>The string format the text is drawn with.</summary>
		protected StringFormat CreateStringFormat(AppearanceData appearance)
		{
			StringFormat format = this.shouldUseTypographicFormatString ? (StringFormat)StringFormat.GenericTypographic.Clone() : new StringFormat();
			if (!this.MultiLine || !this.WrapText)
				format.FormatFlags |= StringFormatFlags.NoWrap;
			if (this.Vertical || (this.textOrientation != null && TextFlowDirection.Vertical == this.textOrientation.FlowDirection))
				format.FormatFlags |= StringFormatFlags.DirectionVertical;
			format.HotkeyPrefix = this.HotkeyPrefix;
			if (this.tabStops != null)
				format.SetTabStops(this.firstTabOffset, this.tabStops);
			format.Trimming = StringTrimming.EllipsisCharacter;
			HAlign hAlign = this.textHAlign != HAlign.Default || !this.useTextPlacement ? this.textHAlign : appearance.TextHAlign;
			VAlign vAlign = this.textVAlign != VAlign.Default || !this.useTextPlacement ? this.textVAlign : appearance.TextVAlign;
			format.Alignment = hAlign == HAlign.Center ? StringAlignment.Center : hAlign == HAlign.Right ? StringAlignment.Far : StringAlignment.Near;
			format.LineAlignment = vAlign == VAlign.Top ? StringAlignment.Near : vAlign == VAlign.Bottom ? StringAlignment.Far : StringAlignment.Center;
			return format;
		}

		/// <summary>Draws the text.</summary>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			string text = this.Text;
			if (string.IsNullOrEmpty(text))
			{
				this.charactersRendered = 0;
				return;
			}

			Rectangle rect = this.RectInsideBorders;
			if (!this.NoPadding)
				rect.Inflate(-this.Padding.Width, -this.Padding.Height);
			if (this.shadowed || this.reserveShadowSpace)
			{
				rect.Width -= 1;
				rect.Height -= 1;
			}
			if (rect.Width <= 0 || rect.Height <= 0)
			{
				this.charactersRendered = 0;
				return;
			}

			Graphics g = drawParams.Graphics;
			using (StringFormat format = this.CreateStringFormat(drawParams.AppearanceData))
			using (Font font = drawParams.Font)
			{
				if (this.trackCharactersRendered || this.trackTextArea)
				{
					int chars, lines;
					SizeF measured = g.MeasureString(text, font, rect.Size, format, out chars, out lines);
					this.charactersRendered = chars;
					this.textArea = new Rectangle(rect.Location, Size.Ceiling(measured));
				}

				GraphicsState state = null;
				RectangleF drawRect = rect;
				int degrees = this.rotateText && !this.Vertical ? 90 : this.textOrientation != null ? this.textOrientation.Degrees % 360 : 0;
				if (degrees != 0)
				{
					// Turned near a quarter turn either way, the text runs along the rectangle's height.
					int quarter = Math.Abs(degrees) % 180;
					bool across = quarter > 45 && quarter < 135;
					state = g.Save();
					g.TranslateTransform(rect.Left + rect.Width / 2f, rect.Top + rect.Height / 2f);
					g.RotateTransform(-degrees);
					drawRect = across
						? new RectangleF(-rect.Height / 2f, -rect.Width / 2f, rect.Height, rect.Width)
						: new RectangleF(-rect.Width / 2f, -rect.Height / 2f, rect.Width, rect.Height);
				}
				try
				{
					Color foreColor = drawParams.AppearanceData.GetForeColor(drawParams.IsElementEnabled);
					if (this.shadowed)
					{
						RectangleF shadowRect = drawRect;
						shadowRect.Offset(1, 1);
						using (SolidBrush shadow = new SolidBrush(Color.FromArgb(128, SystemColors.ControlDark)))
							g.DrawString(text, font, shadow, shadowRect, format);
					}
					using (SolidBrush brush = new SolidBrush(foreColor.IsEmpty ? SystemColors.ControlText : foreColor))
						g.DrawString(text, font, brush, drawRect, format);
				}
				finally
				{
					if (state != null)
						g.Restore(state);
				}
			}
		}
	}

	/// <summary>
	/// The plain text element: a <see cref="TextUIElementBase"/> with its text.
	/// </summary>
	public class TextUIElement : TextUIElementBase
	{
		/// <summary>Creates the element with its text.</summary>
		public TextUIElement(UIElement parent, string text) : base(parent, text)
		{
		}
	}
}
