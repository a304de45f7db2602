using System;

namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// The categories of an UltraPaletteInfo's settings that are saved and loaded together.
	/// </summary>
	[Flags]
	public enum PaletteInfoCategories
	{
		/// <summary>No settings.</summary>
		None = 0,
		/// <summary>The view style, border style, colour components and the show and allow settings.</summary>
		Settings = 1,
		/// <summary>Same as Settings.</summary>
		Colors = Settings,
		/// <summary>The appearances.</summary>
		Appearances = 2,
		/// <summary>Same as Appearances.</summary>
		Appearance = Appearances,
		/// <summary>The grid palette's rows, columns, row height and column width.</summary>
		GridPalette = 4,
		/// <summary>Same as GridPalette.</summary>
		PaletteItems = GridPalette,
		/// <summary>The custom colours.</summary>
		CustomColors = 8,
		/// <summary>Same as CustomColors.</summary>
		CustomColorSettings = CustomColors,
		/// <summary>Every category.</summary>
		All = Settings | Appearances | GridPalette | CustomColors
	}
}
