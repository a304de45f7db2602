using System;
using System.Globalization;
using System.Windows.Forms;
using ProgressBarStyle = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinProgressBar;

namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>
	/// The progress bar of a status bar panel of the Progress style: its range, value, label, style and
	/// appearances, drawn by the progress bar's elements.
	/// </summary>
	public class ProgressBarInfo : SubObjectBase, IProgressBarInfo
	{
		private int minimum;
		private int maximum = 100;
		private int value;
		private int segmentWidth = -1;
		private bool showLabel = true;
		private string label = string.Empty;
		private ProgressBarStyle style = ProgressBarStyle.Default;
		private AppearanceBase appearance;
		private AppearanceBase fillAppearance;

		/// <summary>The lowest value.</summary>
		public int Minimum
		{
			get { return this.minimum; }
			set
			{
				this.minimum = value;
				if (this.maximum < value)
					this.maximum = value;
				if (this.value < value)
					this.value = value;
				this.NotifyPropChange(StatusBarPropertyIds.Minimum);
			}
		}

		/// <summary>The highest value.</summary>
		public int Maximum
		{
			get { return this.maximum; }
			set
			{
				this.maximum = value;
				if (this.minimum > value)
					this.minimum = value;
				if (this.value > value)
					this.value = value;
				this.NotifyPropChange(StatusBarPropertyIds.Maximum);
			}
		}

		/// <summary>The value shown, between <see cref="Minimum"/> and <see cref="Maximum"/>.</summary>
		/// <exception cref="ArgumentOutOfRangeException">The value is outside the range.</exception>
		public int Value
		{
			get { return this.value; }
			set
			{
				if (value < this.minimum || value > this.maximum)
					throw new ArgumentOutOfRangeException("value", value, string.Format(CultureInfo.CurrentCulture, "{0} is not between {1} and {2}.", value, this.minimum, this.maximum));

				this.value = value;
				this.NotifyPropChange(StatusBarPropertyIds.Value);
			}
		}

		/// <summary>The width of a segment of a segmented fill; -1 for the default.</summary>
		public int SegmentWidth
		{
			get { return this.segmentWidth; }
			set { this.segmentWidth = value; this.NotifyPropChange(StatusBarPropertyIds.SegmentWidth); }
		}

		/// <summary>True to show the label.</summary>
		public bool ShowLabel
		{
			get { return this.showLabel; }
			set { this.showLabel = value; this.NotifyPropChange(StatusBarPropertyIds.ShowLabel); }
		}

		/// <summary>The label, with the progress bar's tokens ([Percent], [Formatted], [Value], ...).</summary>
		public string Label
		{
			get { return this.label; }
			set { this.label = value ?? string.Empty; this.NotifyPropChange(StatusBarPropertyIds.Label); }
		}

		/// <summary>The style of the fill.</summary>
		public ProgressBarStyle Style
		{
			get { return this.style; }
			set { this.style = value; this.NotifyPropChange(StatusBarPropertyIds.Style); }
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
			set { this.appearance = value; this.NotifyPropChange(StatusBarPropertyIds.Appearance); }
		}

		/// <summary>The appearance of the filled part.</summary>
		public AppearanceBase FillAppearance
		{
			get
			{
				if (null == this.fillAppearance)
					this.fillAppearance = new Infragistics.Win.Appearance();
				return this.fillAppearance;
			}
			set { this.fillAppearance = value; this.NotifyPropChange(StatusBarPropertyIds.FillAppearance); }
		}

		/// <summary>Drops the bar's and the fill's appearances.</summary>
		public void ResetAppearance()
		{
			this.appearance = null;
			this.fillAppearance = null;
			this.NotifyPropChange(StatusBarPropertyIds.Appearance);
		}

		/// <summary>The text the bar shows (the label with its tokens replaced; empty when hidden).</summary>
		public string DisplayText
		{
			get { return UltraProgressBar.FormatText(this, null); }
		}

		#region IProgressBarInfo

		string IProgressBarInfo.PercentFormat { get { return string.Empty; } }
		IFormatProvider IProgressBarInfo.FormatInfo { get { return null; } }
		Orientation IProgressBarInfo.Orientation { get { return Orientation.Horizontal; } }
		UIElementBorderStyle IProgressBarInfo.BorderStyle { get { return UIElementBorderStyle.None; } }
		ProgressBarStyle IProgressBarInfo.Style { get { return this.style == ProgressBarStyle.Default ? ProgressBarStyle.Continuous : this.style; } }
		AppearanceBase IProgressBarInfo.Appearance { get { return this.appearance; } }
		AppearanceBase IProgressBarInfo.FillAppearance { get { return this.fillAppearance; } }
		UIRole IProgressBarInfo.UIRole { get { return null; } }
		UIRole IProgressBarInfo.UIRoleFillArea { get { return null; } }
		ResolutionOrder IProgressBarInfo.ResolutionOrder { get { return ResolutionOrder.Default; } }

		void IProgressBarInfo.ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraProgressBar.ResolveAppearance(this, ref appearance, ref requestedProps);
		}

		void IProgressBarInfo.ResolveFillAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraProgressBar.ResolveFillAppearance(this, ref appearance, ref requestedProps, true);
		}

		#endregion // IProgressBarInfo
	}
}
