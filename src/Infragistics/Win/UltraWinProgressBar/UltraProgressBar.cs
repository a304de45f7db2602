using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// A progress bar: a value between a minimum and a maximum shown as a filled part of the bar, with a label
	/// whose tokens ([Percent], [Formatted], [Value], ...) are replaced by the progress. The bar is drawn by a
	/// <see cref="ProgressBarEditor"/> through the control's <see cref="ProgressBarEmbeddableOwner"/>.
	/// </summary>
	[ToolboxItem(true)]
	[DefaultProperty("Value")]
	public class UltraProgressBar : UltraControlBase
	{
		#region Constants

		/// <summary>The label shown when none is set: the completed percentage.</summary>
		internal const string DefaultLabel = "[Formatted]";

		#endregion // Constants

		#region Member Variables

		private int minimum;
		private int maximum = 100;
		private int value;
		private string percentFormat = string.Empty;
		private IFormatProvider formatInfo;
		private Orientation orientation = Orientation.Horizontal;
		private UIElementBorderStyle borderStyle = UIElementBorderStyle.Default;
		private AppearanceBase appearance;
		private AppearanceBase fillAppearance;
		private ProgressBarEditor progressEditor;
		private ProgressBarEmbeddableOwner progressBarOwner;
		private ProgressBarControlUIElement controlElement;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates a progress bar from 0 to 100.
		/// </summary>
		public UltraProgressBar()
		{
			this.SetStyle(ControlStyles.Selectable, false);
		}

		#endregion // Constructor

		#region Range and value

		/// <summary>The lowest value.</summary>
		[DefaultValue(0)]
		public int Minimum
		{
			get { return this.minimum; }
			set
			{
				if (value == this.minimum)
					return;

				this.minimum = value;

				if (this.maximum < value)
					this.maximum = value;

				if (this.value < value)
					this.value = value;

				this.Invalidate();
			}
		}

		/// <summary>The highest value.</summary>
		[DefaultValue(100)]
		public int Maximum
		{
			get { return this.maximum; }
			set
			{
				if (value == this.maximum)
					return;

				this.maximum = value;

				if (this.minimum > value)
					this.minimum = value;

				if (this.value > value)
					this.value = value;

				this.Invalidate();
			}
		}

		/// <summary>The value shown, between <see cref="Minimum"/> and <see cref="Maximum"/>.</summary>
		/// <exception cref="ArgumentOutOfRangeException">The value is outside the range.</exception>
		[DefaultValue(0)]
		public int Value
		{
			get { return this.value; }
			set
			{
				if (value < this.minimum || value > this.maximum)
					throw new ArgumentOutOfRangeException("value", value, string.Format(CultureInfo.CurrentCulture, "{0} is not between {1} and {2}.", value, this.minimum, this.maximum));

				if (value == this.value)
					return;

				this.value = value;
				this.Invalidate();
			}
		}

		#endregion // Range and value

		#region Label and format

		/// <summary>The text shown in the bar (the editor's); its tokens are replaced by the progress (see <see cref="FormatText"/>).</summary>
		[DefaultValue("")]
		[TypeConverter(typeof(ProgressBarLabelTypeConverter))]
		public string Label
		{
			get { return this.ProgressEditor.Label; }
			set
			{
				this.ProgressEditor.Label = value ?? string.Empty;
				this.Invalidate();
			}
		}

		/// <summary>True to show the label.</summary>
		[DefaultValue(true)]
		public bool LabelVisible
		{
			get { return this.ProgressEditor.LabelVisible; }
			set
			{
				this.ProgressEditor.LabelVisible = value;
				this.Invalidate();
			}
		}

		/// <summary>The numeric format of the percentages ([Formatted], [RemainingFormatted]); a percent format by default.</summary>
		[DefaultValue("")]
		public string PercentFormat
		{
			get { return this.percentFormat; }
			set
			{
				this.percentFormat = value ?? string.Empty;
				this.Invalidate();
			}
		}

		/// <summary>The provider the numbers of the label are formatted with; the current culture when null.</summary>
		[Browsable(false)]
		[DefaultValue(null)]
		public IFormatProvider FormatInfo
		{
			get { return this.formatInfo; }
			set
			{
				this.formatInfo = value;
				this.Invalidate();
			}
		}

		#endregion // Label and format

		#region Look

		/// <summary>The direction the bar fills in.</summary>
		[DefaultValue(Orientation.Horizontal)]
		public Orientation Orientation
		{
			get { return this.orientation; }
			set
			{
				this.orientation = value;
				this.Invalidate();
			}
		}

		/// <summary>The border style of the bar.</summary>
		[DefaultValue(UIElementBorderStyle.Default)]
		public UIElementBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set
			{
				this.borderStyle = value;
				this.Invalidate();
			}
		}

		/// <summary>The border style drawn: Default is an inset border.</summary>
		internal UIElementBorderStyle BorderStyleResolved
		{
			get { return this.borderStyle == UIElementBorderStyle.Default ? UIElementBorderStyle.Inset : this.borderStyle; }
		}

		/// <summary>The style of the fill (the editor's).</summary>
		[DefaultValue(ProgressBarStyle.Default)]
		public ProgressBarStyle Style
		{
			get { return this.ProgressEditor.Style; }
			set
			{
				this.ProgressEditor.Style = value;
				this.Invalidate();
			}
		}

		/// <summary>The appearance of the bar.</summary>
		public AppearanceBase Appearance
		{
			get
			{
				if (null == this.appearance)
					this.appearance = new Infragistics.Win.Appearance();

				return this.appearance;
			}
			set { this.appearance = value; }
		}

		/// <summary>The appearance of the filled part (the editor's).</summary>
		public AppearanceBase FillAppearance
		{
			get { return this.ProgressEditor.FillAppearance; }
			set { this.ProgressEditor.FillAppearance = value; }
		}

		/// <summary>True in the designer.</summary>
		internal bool IsDesignMode
		{
			get { return this.DesignMode; }
		}

		#endregion // Look

		#region Editor and element

		/// <summary>The editor that draws the bar.</summary>
		internal ProgressBarEditor ProgressEditor
		{
			get
			{
				if (null == this.progressEditor)
					this.progressEditor = new ProgressBarEditor(this.ProgressBarOwner);

				return this.progressEditor;
			}
		}

		/// <summary>The editor's owner, which answers from this control.</summary>
		internal ProgressBarEmbeddableOwner ProgressBarOwner
		{
			get
			{
				if (null == this.progressBarOwner)
					this.progressBarOwner = new ProgressBarEmbeddableOwner(this);

				return this.progressBarOwner;
			}
		}

		/// <summary>The control's main element.</summary>
		[Browsable(false)]
		public ProgressBarControlUIElement UIElement
		{
			get
			{
				if (null == this.controlElement)
					this.controlElement = new ProgressBarControlUIElement(this);

				return this.controlElement;
			}
		}

		/// <summary>The control's main element.</summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

		/// <summary>The size of a new bar.</summary>
		protected override Size DefaultSize
		{
			get { return new Size(100, 23); }
		}

		/// <summary>The bar's styling role ("UltraProgressBar").</summary>
		protected override ComponentRole CreateComponentRole()
		{
			return new ProgressBarComponentRole(this);
		}

		/// <summary>Releases the element and the editor.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (null != this.controlElement)
				{
					this.controlElement.Dispose();
					this.controlElement = null;
				}

				if (null != this.progressEditor)
				{
					this.progressEditor.Dispose();
					this.progressEditor = null;
				}
			}

			base.Dispose(disposing);
		}

		#endregion // Editor and element

		#region Appearance resolution

		/// <summary>
		/// Merges the control's appearance, then, with <paramref name="resolveDefaults"/>, the bar's defaults.
		/// </summary>
		internal static void ResolveAppearance(UltraProgressBar progressBar, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool resolveDefaults)
		{
			if (null != progressBar && null != progressBar.appearance)
				progressBar.appearance.MergeData(ref appearance, ref requestedProps);

			if (resolveDefaults)
				ResolveAppearanceDefaults(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Merges the info's appearance, then the bar's defaults.
		/// </summary>
		internal static void ResolveAppearance(IProgressBarInfo info, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			AppearanceBase infoAppearance = null != info ? info.Appearance : null;

			if (null != infoAppearance)
				infoAppearance.MergeData(ref appearance, ref requestedProps);

			ResolveAppearanceDefaults(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Merges the info's fill appearance, then, with <paramref name="resolveDefaults"/>, the fill's defaults.
		/// </summary>
		internal static void ResolveFillAppearance(IProgressBarInfo info, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool resolveDefaults = false)
		{
			AppearanceBase fill = null != info ? info.FillAppearance : null;

			if (null != fill)
				fill.MergeData(ref appearance, ref requestedProps);

			if (resolveDefaults)
				ResolveFillAppearanceDefaults(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// The bar's defaults: the window colours with a dark border.
		/// </summary>
		internal static void ResolveAppearanceDefaults(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			SetDefault(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, SystemColors.Window);
			SetDefault(ref appearance, ref requestedProps, AppearancePropFlags.ForeColor, SystemColors.WindowText);
			SetDefault(ref appearance, ref requestedProps, AppearancePropFlags.BorderColor, SystemColors.ControlDark);
		}

		/// <summary>
		/// The fill's defaults: the highlight colours.
		/// </summary>
		internal static void ResolveFillAppearanceDefaults(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			SetDefault(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, SystemColors.Highlight);
			SetDefault(ref appearance, ref requestedProps, AppearancePropFlags.ForeColor, SystemColors.HighlightText);
			SetDefault(ref appearance, ref requestedProps, AppearancePropFlags.BorderColor, SystemColors.Highlight);
		}

		private static void SetDefault(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, AppearancePropFlags prop, Color color)
		{
			if ((requestedProps & prop) == 0)
				return;

			switch (prop)
			{
				case AppearancePropFlags.BackColor:
					appearance.BackColor = color;
					break;
				case AppearancePropFlags.ForeColor:
					appearance.ForeColor = color;
					break;
				case AppearancePropFlags.BorderColor:
					appearance.BorderColor = color;
					break;
			}

			requestedProps &= ~prop;
		}

		#endregion // Appearance resolution

		#region FormatText

		/// <summary>
		/// The label of the progress (<paramref name="label"/>, else the info's; the completed percentage when both
		/// are empty) with its tokens replaced: [Percent] and [RemainingPercent] the whole percentages,
		/// [Formatted] and [RemainingFormatted] the percentages in the info's percent format, [Value], [Minimum],
		/// [Maximum], [Range] (maximum less minimum), [Completed] (value less minimum) and [Remaining] (maximum less
		/// value). An empty text when the label is hidden.
		/// </summary>
		internal static string FormatText(IProgressBarInfo info, string label)
		{
			if (null == info || !info.ShowLabel)
				return string.Empty;

			if (string.IsNullOrEmpty(label))
				label = info.Label;

			if (string.IsNullOrEmpty(label))
				label = DefaultLabel;

			IFormatProvider provider = info.FormatInfo ?? CultureInfo.CurrentCulture;
			int minimum = info.Minimum;
			int maximum = Math.Max(minimum, info.Maximum);
			int value = Math.Max(minimum, Math.Min(maximum, info.Value));
			int range = maximum - minimum;
			double completed = range == 0 ? 0d : (double)(value - minimum) / range;
			string format = string.IsNullOrEmpty(info.PercentFormat) ? "P0" : info.PercentFormat;

			return label
				.Replace("[RemainingPercent]", ((int)Math.Round((1d - completed) * 100d)).ToString(provider))
				.Replace("[RemainingFormatted]", (1d - completed).ToString(format, provider))
				.Replace("[Percent]", ((int)Math.Round(completed * 100d)).ToString(provider))
				.Replace("[Formatted]", completed.ToString(format, provider))
				.Replace("[Remaining]", (maximum - value).ToString(provider))
				.Replace("[Completed]", (value - minimum).ToString(provider))
				.Replace("[Minimum]", minimum.ToString(provider))
				.Replace("[Maximum]", maximum.ToString(provider))
				.Replace("[Value]", value.ToString(provider))
				.Replace("[Range]", range.ToString(provider));
		}

		#endregion // FormatText

		#region ProgressBarComponentRole

		/// <summary>
		/// The styling role of the progress bar.
		/// </summary>
		private class ProgressBarComponentRole : ComponentRole
		{
			internal ProgressBarComponentRole(UltraProgressBar progressBar) : base(progressBar, "UltraProgressBar")
			{
			}

			protected override string[] GetRoleNames()
			{
				return new string[] { "UltraProgressBar" };
			}

			protected override void OnStyleChanged()
			{
				((UltraProgressBar)this.Component).Invalidate();
			}

			protected override ISynchronizeInvoke SynchronizingObject
			{
				get { return (UltraProgressBar)this.Component; }
			}
		}

		#endregion // ProgressBarComponentRole
	}
}
