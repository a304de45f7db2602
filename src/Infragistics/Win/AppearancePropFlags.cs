using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The properties of an appearance, one bit each. The bits run upward from BackColor.
	/// </summary>
	[Flags]
	public enum AppearancePropFlags : long
	{
		None = 0,
		Empty = None,
		BackColor = 1L<<0,
		BackColor2 = 1L<<1,
		BackColorDisabled = 1L<<2,
		BackColorDisabled2 = 1L<<3,
		BackColorAlpha = 1L<<4,
		// Bit 8 is one of the background properties the masked edit sections and the group-by row's expansion indicator
		// take off a request by value; the fore colour is not.
		BackHatchStyle = 1L<<8,
		BackGradientStyle = 1L<<6,
		BackGradientAlignment = 1L<<7,
		ForeColor = 1L<<5,
		ForeColorDisabled = 1L<<9,
		ForegroundAlpha = 1L<<10,
		BorderColor = 1L<<11,
		BorderColor2 = 1L<<12,
		BorderColor3DBase = 1L<<13,
		BorderAlpha = 1L<<14,
		TextHAlign = 1L<<15,
		TextVAlign = 1L<<16,
		TextTrimming = 1L<<17,
		ImageHAlign = 1L<<18,
		ImageVAlign = 1L<<19,
		Image = 1L<<20,
		ImageAlpha = 1L<<21,
		ImageBackground = 1L<<22,
		ImageBackgroundAlpha = 1L<<23,
		ImageBackgroundOrigin = 1L<<24,
		ImageBackgroundStyle = 1L<<25,
		ImageBackgroundStretchMargins = 1L<<26,
		ImageBackgroundDisabled = 1L<<27,
		AlphaLevel = 1L<<28,
		ThemedElementAlpha = 1L<<29,
		FontName = 1L<<30,
		FontSize = 1L<<31,
		FontBold = 1L<<32,
		FontItalic = 1L<<33,
		FontStrikeout = 1L<<34,
		FontUnderline = 1L<<35,
		Cursor = 1L<<36,
		// Flags the elements take off the request for what they draw themselves; no appearance carries them.
		Border3DColor = 1L<<37,
		DrawImageBackgroundInBorders = 1L<<38,
		LightBackGradient = 1L<<39,
		ImageAnimate = 1L<<42,
		HAlignMultiline = 1L<<43,
		// Framework-only properties of the editor buttons (their appearance and display style), which no appearance carries.
		ButtonAppearance = 1L<<40,
		ButtonDisplayStyle = 1L<<41,
		AnyColor = BackColor|BackColor2|BackColorDisabled|BackColorDisabled2|ForeColor|ForeColorDisabled|BorderColor|BorderColor2|BorderColor3DBase,
		FontData = FontName|FontSize|FontBold|FontItalic|FontStrikeout|FontUnderline,
		AllImageBackgroundProps = ImageBackground|ImageBackgroundAlpha|ImageBackgroundOrigin|ImageBackgroundStyle|ImageBackgroundStretchMargins|ImageBackgroundDisabled,
		AllImageProps = Image|ImageHAlign|ImageVAlign|ImageAlpha,
		AllRender = (Cursor<<1)-1-Cursor,
		AllRenderAndCursor = AllRender|Cursor
	}
}
