using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The ids of the properties whose changes UltraControl reports in its PropChangeInfo.
	/// </summary>
	public enum UltraControlPropIds
	{
		AlphaBlendEnabled,
		AlphaBlendMode,
		CreationFilter,
		CursorFilter,
		DrawFilter,
		FlatMode,
		StyleLibraryName,
		StyleSetName,
		SupportThemes,
		SupportsZooming,
		TextRenderingMode,
		UseAppStyling,
		UseFlatMode,
		UseOsThemes
	}
}
