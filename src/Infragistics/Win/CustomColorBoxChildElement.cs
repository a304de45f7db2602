using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A bucket of the <see cref="CustomColorBox"/>: a button for a <see cref="CustomColor"/>, found again among the old
	/// elements by its bucket. A customizable bucket lets the user pick its colour in the colour dialog.
	/// </summary>
	public abstract class CustomColorBoxChildElement : ButtonWithTextUIElementBase
	{
		private CustomColor customColor;
		private bool isCustomizable;

		/// <summary>Creates the bucket's element.</summary>
		protected CustomColorBoxChildElement(UIElement parent, CustomColor customColor, bool isCustomizable)
			: base(parent)
		{
			this.Initialize(customColor, isCustomizable);
		}

		/// <summary>Sets the bucket the element shows and whether its colour can be changed.</summary>
		public void Initialize(CustomColor customColor, bool isCustomizable)
		{
			this.customColor = customColor;
			this.isCustomizable = isCustomizable;
			this.PrimaryContext = customColor;
		}

		/// <summary>The bucket.</summary>
		public CustomColor CustomColor
		{
			get { return this.customColor; }
		}

		/// <summary>The bucket's colour; Color.Empty when it has none.</summary>
		public Color Color
		{
			get { return null != this.customColor ? this.customColor.Color : Color.Empty; }
		}

		/// <summary>True when the user can pick the bucket's colour.</summary>
		public bool IsCustomizable
		{
			get { return this.isCustomizable; }
		}

		/// <summary>The main element of the colour box.</summary>
		internal CustomColorBoxUIElement CustomColorBoxUIElement
		{
			get { return this.GetAncestor(typeof(CustomColorBoxUIElement)) as CustomColorBoxUIElement; }
		}

		/// <summary>The text shown in the tool tip of the bucket.</summary>
		internal virtual string ToolTipText
		{
			get { return this.Text; }
		}

		/// <summary>The text stands right of the colour swatch.</summary>
		public override Rectangle TextRect
		{
			get
			{
				Rectangle rect = this.RectInsideBorders;
				rect.X += 24;
				rect.Width -= 24;
				return rect;
			}
		}

		/// <summary>Flat buckets in the Window style (they draw their own sunken frame), ribbon buttons in Office2007, flat otherwise.</summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				CustomColorBoxUIElement main = this.CustomColorBoxUIElement;
				CustomColorBoxDisplayStyle style = null != main ? main.CustomColorBox.DisplayStyle : CustomColorBoxDisplayStyle.Window;

				switch (style)
				{
					case CustomColorBoxDisplayStyle.Office2007:
						return UIElementButtonStyle.Office2007RibbonButton;
					case CustomColorBoxDisplayStyle.Standard:
						return UIElementButtonStyle.Flat;
					default:
						return UIElementButtonStyle.Borderless;
				}
			}
		}

		/// <summary>
		/// Lets the user pick a colour in the colour dialog, starting from <paramref name="color"/>; returns the colour picked,
		/// or <paramref name="color"/> when the dialog is cancelled. A customizable bucket with a colour takes the colour picked.
		/// </summary>
		internal Color ShowColorPicker(Color color)
		{
			Color picked = color;

			using (ColorDialog dialog = new ColorDialog())
			{
				dialog.FullOpen = true;
				dialog.Color = color;

				if (dialog.ShowDialog(this.Control) == DialogResult.OK)
					picked = dialog.Color;
			}

			if (this.isCustomizable && null != this.customColor && !this.customColor.Color.IsEmpty)
			{
				this.customColor.Color = picked;
				this.DirtyChildElements(true);
			}

			return picked;
		}

		/// <summary>Shows the bucket's tool tip.</summary>
		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();

			CustomColorBoxUIElement main = this.CustomColorBoxUIElement;

			if (null != main)
				main.CustomColorBox.ShowToolTip(this.ToolTipText);
		}
	}
}
