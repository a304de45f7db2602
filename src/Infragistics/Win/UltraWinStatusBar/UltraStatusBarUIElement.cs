using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinProgressBar;

namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>
	/// The main element of an <see cref="UltraStatusBar"/>: its visible panels side by side. A Fixed panel takes its
	/// width, an Automatic one the width of its text, and the Spring panels share what is left (each at least its
	/// width). On a rounded form the bar docked at its bottom takes the form's left, right and bottom borders around them;
	/// while the bar's AutoSense is off, its StatusText stands in place of the panels.
	/// </summary>
	public class UltraStatusBarUIElement : ControlUIElementBase
	{
		private const int PanelSpacing = 2;
		private const int TextPadding = 6;
		private const int BorderCornerSize = 8;

		private UltraStatusBarBorderAreaResizeUIElement[] borderAreas;
		private StatusPanelTextUIElement statusTextElement;

		/// <summary>
		/// Creates the element of the status bar.
		/// </summary>
		public UltraStatusBarUIElement(UltraStatusBar statusBar) : base(statusBar, statusBar)
		{
		}

		/// <summary>The status bar.</summary>
		public UltraStatusBar StatusBar
		{
			get { return (UltraStatusBar)this.Control; }
		}

		/// <summary>Lays the visible panels out from left to right.</summary>
		protected override void PositionChildElements()
		{
			// The panel elements are kept from one layout to the next, in order.
			System.Collections.Generic.List<StatusPanelUIElement> oldElements = new System.Collections.Generic.List<StatusPanelUIElement>();
			foreach (UIElement child in this.ChildElements)
				if (child is StatusPanelUIElement)
					oldElements.Add((StatusPanelUIElement)child);

			this.ChildElements.Clear();

			UltraStatusPanelsCollection panels = this.StatusBar.Panels;
			Rectangle rect = this.RectInsideBorders;

			// The form's borders take the bar's sides and bottom.
			UltraStatusBar bar = this.StatusBar;
			if (bar.IsFormRounded && bar.IsDockedBottom)
			{
				int width = bar.ToolbarsManager.RoundedFormBorderWidth;
				Rectangle outer = rect;
				this.InitBorderArea(0, NativeWindowMethods.HTLEFT, new Rectangle(outer.X, outer.Y, width, outer.Height));
				this.InitBorderArea(1, NativeWindowMethods.HTRIGHT, new Rectangle(outer.Right - width, outer.Y, width, outer.Height));
				this.InitBorderArea(2, NativeWindowMethods.HTBOTTOM, new Rectangle(outer.X, outer.Bottom - width, outer.Width, width));
				this.InitBorderArea(3, NativeWindowMethods.HTBOTTOMLEFT, new Rectangle(outer.X, outer.Bottom - BorderCornerSize, BorderCornerSize, BorderCornerSize));
				this.InitBorderArea(4, NativeWindowMethods.HTBOTTOMRIGHT, new Rectangle(outer.Right - BorderCornerSize, outer.Bottom - BorderCornerSize, BorderCornerSize, BorderCornerSize));
				rect = new Rectangle(outer.X + width, outer.Y, Math.Max(0, outer.Width - 2 * width), Math.Max(0, outer.Height - width));
			}
			else
				this.borderAreas = null;

			if (!bar.AutoSense)
			{
				if (null == this.statusTextElement)
					this.statusTextElement = new StatusPanelTextUIElement(this);

				this.statusTextElement.Text = bar.StatusText ?? string.Empty;
				this.statusTextElement.Rect = rect;
				this.ChildElements.Add(this.statusTextElement);
				this.AddBorderAreas();
				return;
			}

			// The size grip takes the right end of the bar.
			SizeGripUIElement sizeGrip = null;
			if (this.StatusBar.SizeGripVisibleResolved)
			{
				sizeGrip = new SizeGripUIElement(this);
				sizeGrip.Rect = new Rectangle(Math.Max(rect.Left, rect.Right - SizeGripUIElement.DefaultWidth), rect.Top, Math.Min(rect.Width, SizeGripUIElement.DefaultWidth), rect.Height);
				rect.Width -= sizeGrip.Rect.Width;
			}
			int count = panels.Count;
			int[] widths = new int[count];
			int used = 0, springs = 0;

			using (Graphics graphics = this.StatusBar.CreateGraphics())
			{
				for (int i = 0; i < count; i++)
				{
					UltraStatusPanel panel = panels[i];
					if (!panel.Visible)
						continue;

					switch (panel.SizingMode)
					{
						case PanelSizingMode.Automatic:
							widths[i] = this.MeasureText(graphics, panel) + TextPadding;
							break;
						case PanelSizingMode.Spring:
							springs++;
							widths[i] = panel.Width;
							break;
						default:
							widths[i] = panel.Width;
							break;
					}

					used += widths[i] + PanelSpacing;
				}
			}

			// The Spring panels share the width the others leave.
			int spare = rect.Width - used;
			if (springs > 0 && spare > 0)
			{
				for (int i = 0; i < count; i++)
				{
					if (panels[i].Visible && panels[i].SizingMode == PanelSizingMode.Spring)
					{
						int share = spare / springs;
						widths[i] += share;
						spare -= share;
						springs--;
					}
				}
			}

			int x = rect.Left;
			for (int i = 0; i < count; i++)
			{
				UltraStatusPanel panel = panels[i];
				if (!panel.Visible)
					continue;

				StatusPanelUIElement element;
				if (oldElements.Count > 0)
				{
					element = oldElements[0];
					oldElements.RemoveAt(0);
				}
				else
					element = new StatusPanelUIElement(this);

				element.Initialize(panel);
				element.Rect = new Rectangle(x, rect.Top, Math.Max(0, Math.Min(widths[i], rect.Right - x)), rect.Height);
				this.ChildElements.Add(element);

				x += widths[i] + PanelSpacing;
			}

			if (null != sizeGrip)
				this.ChildElements.Add(sizeGrip);

			this.AddBorderAreas();
		}

		// The border areas go over the panels, the corners over the edges.
		private void AddBorderAreas()
		{
			if (null != this.borderAreas)
				foreach (UltraStatusBarBorderAreaResizeUIElement area in this.borderAreas)
					this.ChildElements.Add(area);
		}

		private void InitBorderArea(int index, int hitTestCode, Rectangle rect)
		{
			if (null == this.borderAreas)
				this.borderAreas = new UltraStatusBarBorderAreaResizeUIElement[5];

			if (null == this.borderAreas[index])
				this.borderAreas[index] = new UltraStatusBarBorderAreaResizeUIElement(this, this.StatusBar, hitTestCode);

			this.borderAreas[index].Rect = rect;
		}

		private int MeasureText(Graphics graphics, UltraStatusPanel panel)
		{
			string text = panel.DisplayText;
			if (string.IsNullOrEmpty(text))
				return 0;

			return TextRenderer.MeasureText(graphics, text, this.StatusBar.Font).Width;
		}

		/// <summary>The bar's colours: the control's.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = this.StatusBar.BackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
			{
				appearance.ForeColor = this.StatusBar.ForeColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}
	}

	/// <summary>
	/// A panel of a status bar: its text, date or time, or its progress bar, over the panel's appearance.
	/// </summary>
	public class StatusPanelUIElement : UIElement
	{
		private UltraStatusPanel panel;
		private StatusPanelTextUIElement textElement;
		private ProgressBarUIElement progressElement;

		/// <summary>Creates the element.</summary>
		public StatusPanelUIElement(UIElement parent) : base(parent)
		{
		}

		/// <summary>The panel shown.</summary>
		public UltraStatusPanel Panel
		{
			get { return this.panel; }
		}

		internal void Initialize(UltraStatusPanel panel)
		{
			if (panel != this.panel)
			{
				this.panel = panel;
				this.progressElement = null;
			}

			this.DirtyChildElements();
		}

		/// <summary>The panel's border.</summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Inset; }
		}

		/// <summary>Shows the text or the progress bar inside the border.</summary>
		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			if (null == this.panel)
				return;

			Rectangle rect = this.RectInsideBorders;

			if (this.panel.Style == PanelStyle.Progress)
			{
				if (null == this.progressElement)
					this.progressElement = new ProgressBarUIElement(this, this.panel.ProgressBarInfo);

				this.progressElement.Rect = rect;
				this.ChildElements.Add(this.progressElement);
				return;
			}

			if (null == this.textElement)
				this.textElement = new StatusPanelTextUIElement(this);

			this.textElement.Text = this.panel.DisplayText;
			this.textElement.WrapText = this.panel.WrapText == DefaultableBoolean.True;
			this.textElement.MultiLine = this.panel.WrapText == DefaultableBoolean.True;
			this.textElement.Rect = rect;
			this.ChildElements.Add(this.textElement);
		}

		/// <summary>The panel's appearance over the status bar's.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (null != this.panel && this.panel.HasAppearance)
				this.panel.Appearance.MergeData(ref appearance, ref requestedProps);

			if (null != this.Parent)
				this.Parent.ResolveAppearance(ref appearance, ref requestedProps);
		}
	}

	/// <summary>
	/// The text of a status bar panel, drawn with the panel's appearance.
	/// </summary>
	public class StatusPanelTextUIElement : TextUIElement
	{
		/// <summary>Creates the element.</summary>
		public StatusPanelTextUIElement(UIElement parent) : base(parent, string.Empty)
		{
		}

		/// <summary>The panel's appearance.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (null != this.Parent)
				this.Parent.ResolveAppearance(ref appearance, ref requestedProps);

			base.InitAppearance(ref appearance, ref requestedProps);
		}
	}
}
