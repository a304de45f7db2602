/*
 * Ids of the appearance properties a change can name, in alphabetical order, with the compiler
 * numbering them from zero upward.
 */
using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The ids of the properties whose changes Appearance reports in its PropChangeInfo.
	/// </summary>
	public enum AppearancePropIds
	{
		/// <summary>
		/// AlphaLevel is zero, so an unset value of this enum reads as AlphaLevel.
		/// </summary>
		AlphaLevel,
		Appearance,
		AppearancesCollection,
		BackColor,
		BackColor2,
		BackColorAlpha,
		BackColorDisabled,
		BackColorDisabled2,
		BackGradientAlignment,
		BackGradientStyle,
		BackHatchStyle,
		BorderAlpha,
		BorderColor,
		BorderColor2,
		BorderColor3DBase,
		Cursor,
		FontData,
		ForeColor,
		ForeColorDisabled,
		ForegroundAlpha,
		Image,
		ImageAlpha,
		ImageBackground,
		ImageBackgroundAlpha,
		ImageBackgroundDisabled,
		ImageBackgroundOrigin,
		ImageBackgroundStretchMargins,
		ImageBackgroundStyle,
		ImageHAlign,
		ImageVAlign,
		StyleLibraryName,
		StyleResourceName,
		TextHAlign,
		TextTrimming,
		TextVAlign,
		ThemedElementAlpha
	}
}
