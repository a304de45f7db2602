using System;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// What the progress bar's elements draw from: the range and value, the label and its format, the style and the
	/// appearances of the bar and its fill.
	/// </summary>
	public interface IProgressBarInfo
	{
		/// <summary>The lowest value.</summary>
		int Minimum { get; }
		/// <summary>The highest value.</summary>
		int Maximum { get; }
		/// <summary>The value shown.</summary>
		int Value { get; }
		/// <summary>The label text, with the percent and value tokens the fill text element replaces.</summary>
		string Label { get; }
		/// <summary>The format of the percentage in the label.</summary>
		string PercentFormat { get; }
		/// <summary>The provider the label's numbers are formatted with.</summary>
		IFormatProvider FormatInfo { get; }
		/// <summary>True to show the label.</summary>
		bool ShowLabel { get; }
		/// <summary>The direction the bar fills in.</summary>
		Orientation Orientation { get; }
		/// <summary>The bar's border style.</summary>
		UIElementBorderStyle BorderStyle { get; }
		/// <summary>The style of the fill.</summary>
		ProgressBarStyle Style { get; }
		/// <summary>The width of a segment of a segmented fill.</summary>
		int SegmentWidth { get; }
		/// <summary>The appearance of the bar.</summary>
		AppearanceBase Appearance { get; }
		/// <summary>The appearance of the filled part.</summary>
		AppearanceBase FillAppearance { get; }
		/// <summary>The role of the bar.</summary>
		UIRole UIRole { get; }
		/// <summary>The role of the filled part.</summary>
		UIRole UIRoleFillArea { get; }
		/// <summary>The order the control's and the style's appearances are resolved in.</summary>
		ResolutionOrder ResolutionOrder { get; }
		/// <summary>Resolves the bar's appearance.</summary>
		void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
		/// <summary>Resolves the filled part's appearance.</summary>
		void ResolveFillAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
	}

	/// <summary>
	/// A progress bar whose fill appearance changes at the percentages of its settings.
	/// </summary>
	public interface IProgressBarInfoEx : IProgressBarInfo
	{
		/// <summary>The appearances by percentage.</summary>
		PercentSettingsCollection PercentSettings { get; }
	}
}
