/*
 * Computes and caches the pixel sizes of each part of a color palette control, and the total size
 * the control needs for its current view style. A Dirty call marks the version tracker. The next
 * getter that calls Verify then runs the one layout routine for the current ViewStyle, adds the
 * border widths to the total and marks the tracker clean. Getters that skip Verify return whatever
 * the last layout pass or field initializer left. Grid palette sizing is handed to a lazily built
 * GridPaletteMetrics, which ResetPaletteInfo discards.
 */
using System;
using System.Drawing;
namespace Infragistics.Win.UltraColorPalette;
internal class ColorPaletteMetrics
{
    /// <summary>
    /// The layout routines below write the literal 8 for this same gap between parts, so changing
    /// this constant alone does not change the layout.
    /// </summary>
    public const int Padding = 8;
    private UltraColorPalette colorPalette;
    /// <summary>
    /// Verify recomputes only while this tracker reports dirty. Dirty sets it and the end of Verify
    /// clears it.
    /// </summary>
    private VersionTracker versionTracker = new VersionTracker();
    private Size gridPaletteSize;
    private Size continuousPaletteSize;
    /// <summary>
    /// No routine here reassigns the selector size, so it stays 18 by 18.
    /// </summary>
    private Size continuousPaletteSelectorSize = new Size(18, 18);
    private Size alphaTrackBarSize;
    private Size hueTrackBarSize;
    private Size colorComponentAreaSize;
    private Size hexColorEditorAreaSize;
    private Size colorPreviewAreaSize;
    private Size totalRequiredSize;
    private Size optionsButtonButtonSize;
    private Size colorGrabberSize;
    private Size swapButtonSize;
    private Size customPaletteSize;
    private GridPaletteMetrics gridPaletteMetrics;
    private int trackbarThickness = 18;
    private int trackBarTrackThickness = 6;
    /// <summary>
    /// These starting sizes hold until a Combined, ContinuousPalette or Compact pass replaces them
    /// with font measurements.
    /// </summary>
    private Size colorComponentTextBoxSize = new Size(40, 19);
    private Size colorComponentLabelSize = new Size(20, 19);
    /// <summary>
    /// The hex label size is never remeasured here, so it keeps this starting value.
    /// </summary>
    private Size hexColorLabelSize = new Size(10, 19);
    private Size hexColorTextBoxSize = new Size(100, 19);
    /// <summary>
    /// The metrics object is created on first access for the owning palette, and again after
    /// ResetPaletteInfo has cleared it.
    /// </summary>
    public GridPaletteMetrics GridPaletteMetrics
    {
        get
        {
            if (gridPaletteMetrics == null)
            {
                gridPaletteMetrics = new GridPaletteMetrics(colorPalette);
            }
            return gridPaletteMetrics;
        }
    }
    /// <summary>
    /// Getters of this shape call Verify first, so the value reflects the current view style and
    /// settings even right after Dirty.
    /// </summary>
    public Size AlphaTrackBarSize
    {
        get
        {
            Verify();
            return alphaTrackBarSize;
        }
    }
    public Size ColorComponentTextBoxSize => colorComponentTextBoxSize;
    public Size ColorComponentLabelSize => colorComponentLabelSize;
    /// <summary>
    /// No Verify call here, so this value is stale until some other getter has triggered a layout
    /// pass after the last Dirty.
    /// </summary>
    public Size ColorPreviewAreaSize => colorPreviewAreaSize;
    public Size ContinuousPaletteSize
    {
        get
        {
            Verify();
            return continuousPaletteSize;
        }
    }
    public Size ContinuousPaletteSelectorSize => continuousPaletteSelectorSize;
    public Size ColorComponentAreaSize
    {
        get
        {
            Verify();
            return colorComponentAreaSize;
        }
    }
    public Size OptionsButtonSize
    {
        get
        {
            Verify();
            return optionsButtonButtonSize;
        }
    }
    public Size CustomPaletteSize
    {
        get
        {
            Verify();
            return customPaletteSize;
        }
    }
    public Size ColorGrabberSize
    {
        get
        {
            Verify();
            return colorGrabberSize;
        }
    }
    public Size GridPaletteSize
    {
        get
        {
            Verify();
            return gridPaletteSize;
        }
    }
    public Size HexColorLabelSize => hexColorLabelSize;
    public Size HexColorEditorAreaSize
    {
        get
        {
            Verify();
            return hexColorEditorAreaSize;
        }
    }
    public Size HexColorTextBoxSize => hexColorTextBoxSize;
    public Size HueTrackBarSize
    {
        get
        {
            Verify();
            return hueTrackBarSize;
        }
    }
    public Size SwapButtonSize
    {
        get
        {
            Verify();
            return swapButtonSize;
        }
    }
    public Size TotalRequiredSize
    {
        get
        {
            Verify();
            return totalRequiredSize;
        }
    }
    public int TrackbarThickness => trackbarThickness;
    public int TrackBarTrackThickness => trackBarTrackThickness;
    internal ColorPaletteMetrics(UltraColorPalette colorPalette)
    {
        this.colorPalette = colorPalette;
    }
    /// <summary>
    /// Reading the GridPaletteMetrics property can create the grid metrics, so after this call both
    /// this object and the grid metrics are dirty.
    /// </summary>
    internal void Dirty()
    {
        versionTracker.Dirty();
        GridPaletteMetrics.Dirty();
    }
    /// <summary>
    /// Only drops the grid metrics so the next access builds new ones. The tracker is not marked
    /// dirty, so cached sizes stay until Dirty is called.
    /// </summary>
    public void ResetPaletteInfo()
    {
        gridPaletteMetrics = null;
    }
    internal void Verify()
    {
        if (!versionTracker.IsDirty)
        {
            return;
        }
        UltraColorPalette ultraColorPalette = colorPalette;
        UltraPaletteInfo paletteInfo = ultraColorPalette.PaletteInfo;
        ColorPaletteViewStyle viewStyle = paletteInfo.ViewStyle;
        // Each case writes totalRequiredSize afresh rather than adding to it, so the border added
        // below is counted once per pass.
        switch (viewStyle)
        {
            case ColorPaletteViewStyle.Combined:
                VerifyViewStyleCombined(ultraColorPalette, paletteInfo);
                break;
            case ColorPaletteViewStyle.GridPalette:
                VerifyViewStyleGridPalette(ultraColorPalette, paletteInfo);
                break;
            case ColorPaletteViewStyle.ContinuousPalette:
                VerifyViewStyleContinuousPalette(ultraColorPalette, paletteInfo);
                break;
            case ColorPaletteViewStyle.Compact:
                VerifyViewStyleCompact(ultraColorPalette, paletteInfo);
                break;
            case ColorPaletteViewStyle.Minimal:
                VerifyViewStyleMinimal(ultraColorPalette, paletteInfo);
                break;
        }
        // Borders are added after the view-style routine because that routine measures only the
        // content area.
        UIElementBorderStyle uIElementBorderStyle = ultraColorPalette.BorderStyleResolved;
        UIElementBorderWidths uIElementBorderWidths = DrawUtility.CalculateBorderWidths(uIElementBorderStyle);
        totalRequiredSize.Width += uIElementBorderWidths.Left + uIElementBorderWidths.Right;
        totalRequiredSize.Height += uIElementBorderWidths.Top + uIElementBorderWidths.Bottom;
        // Clean comes last, so if a routine throws, the tracker stays dirty and the next getter
        // retries the whole pass.
        versionTracker.Clean();
    }
    /// <summary>
    /// Lays out three columns side by side: the grid palette, then the continuous palette with its
    /// hue (and optionally alpha) trackbar, then the component editors with the hex box and
    /// preview. A bottom strip holds the buttons and custom colors.
    /// </summary>
    private void VerifyViewStyleCombined(UltraColorPalette colorPalette, UltraPaletteInfo paletteInfo)
    {
        GridPaletteMetrics gridPaletteMetrics = GridPaletteMetrics;
        gridPaletteSize = gridPaletteMetrics.ResolvedIdealSize;
        Size size = gridPaletteSize;
        // One editor row is laid out per current color component, so this count sets the height of
        // the component column.
        ColorComponent[] currentColorComponents = this.colorPalette.CurrentColorComponents;
        int num = currentColorComponents.Length;
        // CreateFont may return a new font built from the resolved appearance. Only that font is
        // disposed in the finally block; the control's own Font is used as a fallback and left
        // alone.
        AppearanceData appearanceData = default(AppearanceData);
        AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
        colorPalette.ResolveAppearance(ref appearanceData, ref requestedProps);
        Font font = colorPalette.Font;
        Font font2 = font;
        Font font3 = appearanceData.CreateFont(font);
        if (font3 != null)
        {
            font2 = font3;
        }
        try
        {
            Graphics cachedGraphics = DrawUtility.GetCachedGraphics(colorPalette);
            // Sample strings are measured to size the label, the component text box and the hex
            // editor in the resolved font.
            colorComponentLabelSize = Size.Ceiling(DrawUtility.MeasureString(cachedGraphics, "WW", font2));
            colorComponentTextBoxSize = Size.Ceiling(DrawUtility.MeasureString(cachedGraphics, "0000", font2));
            if (colorPalette.ShowHexColorTextBoxResolved)
            {
                hexColorEditorAreaSize = Size.Ceiling(DrawUtility.MeasureString(cachedGraphics, "000000000", font2));
            }
            else
            {
                hexColorEditorAreaSize = Size.Empty;
            }
        }
        finally
        {
            font3?.Dispose();
        }
        // If the hex editor is wider than label plus text box, half the excess goes to each,
        // truncated. Example: label 20 and box 30 give 50; a hex width of 61 adds 5 to each, for
        // 25 + 35 = 60.
        Size size2 = ColorComponentLabelSize;
        int num2 = size2.Width + colorComponentTextBoxSize.Width;
        float num3 = hexColorEditorAreaSize.Width - (float)num2;
        if (num3 > 0f)
        {
            colorComponentLabelSize.Width += (int)(num3 / 2f);
            colorComponentTextBoxSize.Width += (int)(num3 / 2f);
            size2 = ColorComponentLabelSize;
            num2 = size2.Width + colorComponentTextBoxSize.Width;
        }
        else
        {
            hexColorEditorAreaSize.Width = num2;
        }
        size2 = ColorComponentTextBoxSize;
        int val = size2.Height;
        size2 = ColorComponentLabelSize;
        int num4 = Math.Max(val, size2.Height);
        // Rows are stacked with an 8-pixel gap between them. Example: 4 components with 19-pixel
        // rows give 4*19 + 3*8 = 100.
        colorComponentAreaSize = new Size(num2, num4 * num + 8 * (num - 1));
        ColorPaletteMetrics colorPaletteMetrics = this;
        int width = colorComponentAreaSize.Width;
        size2 = ColorComponentTextBoxSize;
        // Whatever the show flag, the hex area ends up as wide as the component column and as tall
        // as a text box. The flag only decides whether the measured hex width can widen the
        // columns above.
        colorPaletteMetrics.hexColorEditorAreaSize = new Size(width, size2.Height);
        if (colorPalette.ShowColorPreviewBoxResolved)
        {
            // The preview is a square as wide as the component column.
            colorPreviewAreaSize = new Size(colorComponentAreaSize.Width, colorComponentAreaSize.Width);
        }
        else
        {
            colorPreviewAreaSize = Size.Empty;
        }
        int num5 = Math.Max(colorPreviewAreaSize.Width, hexColorEditorAreaSize.Width);
        num5 = Math.Max(colorComponentAreaSize.Width, num5);
        // The right column stacks hex editor, preview and components with 8-pixel gaps above,
        // between and below.
        int num6 = 8 + hexColorEditorAreaSize.Height + 8 + colorPreviewAreaSize.Height + 8 + colorComponentAreaSize.Height + 8;
        Size size3 = new Size(num5, num6);
        // The continuous palette is square, sized to fit inside the grid height less 16 of
        // padding, or to the right column if that is taller. With alpha, room is taken for the
        // alpha bar and a gap. Example: grid 200, column 180 gives 184, or 184 - 26 = 158 with
        // alpha.
        int num7 = Math.Max(size.Height - 16, size3.Height);
        if (colorPalette.AllowAlphaResolved)
        {
            num7 -= 8 + TrackbarThickness;
        }
        continuousPaletteSize = new Size(num7, num7);
        alphaTrackBarSize = new Size(num7, TrackbarThickness);
        // The hue bar runs beside the palette, one pixel shorter than it.
        hueTrackBarSize = new Size(trackbarThickness, num7 - 1);
        int num8 = continuousPaletteSize.Height + 8;
        if (colorPalette.AllowAlphaResolved)
        {
            num8 += alphaTrackBarSize.Height + 8;
        }
        // The middle column is palette plus hue bar plus an 8-pixel gap wide, and palette (plus
        // alpha bar) high with trailing gaps.
        Size size4 = new Size(continuousPaletteSize.Width + hueTrackBarSize.Width + 8, num8);
        size.Height += 8;
        size3.Height += 8;
        size4.Height += 8;
        // Each column gets 8 pixels of bottom padding first. The overall height is the taller of
        // the grid and right columns; the middle column height is not compared.
        int num9 = Math.Max(size.Height, size3.Height);
        int num10 = size.Width + size4.Width + 8 + size3.Width + 8;
        Size size5 = new Size(num10, num9);
        // Button sizes come from the images the control draws for them.
        colorGrabberSize = colorPalette.GetImage(ColorPickerImage.ColorGrabberNormal).Size;
        optionsButtonButtonSize = colorPalette.GetImage(ColorPickerImage.OptionsButtonNormal).Size;
        swapButtonSize = colorPalette.GetImage(ColorPickerImage.SwapButtonNormal).Size;
        // The custom color strip is one palette row plus 8 above and below. It spans the grid and
        // middle columns but not the right column and its gap.
        customPaletteSize.Height = paletteInfo.RowHeight + 16;
        customPaletteSize.Width = size5.Width - (size3.Width + 8);
        int num11 = 0;
        // The bottom strip is as tall as the larger of grabber and options images plus a gap when
        // either is shown, and at least the custom palette height when custom colors are shown;
        // otherwise it is zero.
        if (colorPalette.ShowOptionsButtonResolved || colorPalette.ShowColorGrabberResolved)
        {
            num11 = Math.Max(colorGrabberSize.Height, optionsButtonButtonSize.Height) + 8;
        }
        if (colorPalette.ShowCustomColorsResolved)
        {
            num11 = Math.Max(customPaletteSize.Height, num11);
        }
        Size size6 = new Size(size5.Width, num11);
        // The total adds an 8-pixel gap between the columns and the bottom strip even when the
        // strip height is zero.
        totalRequiredSize = new Size(size5.Width, size5.Height + 8 + size6.Height);
    }
    /// <summary>
    /// Same as the Combined layout without the grid column. The continuous palette square is sized
    /// from the right column alone, and the layout gains 8 pixels of left padding.
    /// </summary>
    private void VerifyViewStyleContinuousPalette(UltraColorPalette colorPalette, UltraPaletteInfo paletteInfo)
    {
        ColorComponent[] currentColorComponents = this.colorPalette.CurrentColorComponents;
        int num = currentColorComponents.Length;
        AppearanceData appearanceData = default(AppearanceData);
        AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
        colorPalette.ResolveAppearance(ref appearanceData, ref requestedProps);
        Font font = colorPalette.Font;
        Font font2 = font;
        Font font3 = appearanceData.CreateFont(font);
        if (font3 != null)
        {
            font2 = font3;
        }
        try
        {
            Graphics cachedGraphics = DrawUtility.GetCachedGraphics(colorPalette);
            colorComponentLabelSize = Size.Ceiling(DrawUtility.MeasureString(cachedGraphics, "WW", font2));
            colorComponentTextBoxSize = Size.Ceiling(DrawUtility.MeasureString(cachedGraphics, "0000", font2));
            if (colorPalette.ShowHexColorTextBoxResolved)
            {
                hexColorEditorAreaSize = Size.Ceiling(DrawUtility.MeasureString(cachedGraphics, "000000000", font2));
            }
            else
            {
                hexColorEditorAreaSize = Size.Empty;
            }
        }
        finally
        {
            font3?.Dispose();
        }
        Size size = ColorComponentLabelSize;
        int num2 = size.Width + colorComponentTextBoxSize.Width;
        float num3 = hexColorEditorAreaSize.Width - (float)num2;
        if (num3 > 0f)
        {
            colorComponentLabelSize.Width += (int)(num3 / 2f);
            colorComponentTextBoxSize.Width += (int)(num3 / 2f);
            size = ColorComponentLabelSize;
            num2 = size.Width + colorComponentTextBoxSize.Width;
        }
        else
        {
            hexColorEditorAreaSize.Width = num2;
        }
        size = ColorComponentTextBoxSize;
        int val = size.Height;
        size = ColorComponentLabelSize;
        int num4 = Math.Max(val, size.Height);
        // Row height times component count plus 8 between rows, as in the Combined layout.
        colorComponentAreaSize = new Size(num2, num4 * num + 8 * (num - 1));
        ColorPaletteMetrics colorPaletteMetrics = this;
        int width = colorComponentAreaSize.Width;
        size = ColorComponentTextBoxSize;
        colorPaletteMetrics.hexColorEditorAreaSize = new Size(width, size.Height);
        if (colorPalette.ShowColorPreviewBoxResolved)
        {
            colorPreviewAreaSize = new Size(colorComponentAreaSize.Width, colorComponentAreaSize.Width);
        }
        else
        {
            colorPreviewAreaSize = Size.Empty;
        }
        int num5 = 8 + hexColorEditorAreaSize.Height + 8 + colorPreviewAreaSize.Height + 8 + colorComponentAreaSize.Height + 8;
        int num6 = Math.Max(colorPreviewAreaSize.Width, hexColorEditorAreaSize.Width);
        num6 = Math.Max(colorComponentAreaSize.Width, num6);
        Size size2 = new Size(num6, num5);
        // The palette side equals the right column height including its padding, less the alpha
        // bar and a gap when alpha is allowed.
        int num7 = size2.Height;
        if (colorPalette.AllowAlphaResolved)
        {
            num7 -= 8 + TrackbarThickness;
        }
        continuousPaletteSize = new Size(num7, num7);
        alphaTrackBarSize = new Size(num7, TrackbarThickness);
        hueTrackBarSize = new Size(trackbarThickness, num7 - 1);
        int num8 = continuousPaletteSize.Height + 8;
        if (colorPalette.AllowAlphaResolved)
        {
            num8 += alphaTrackBarSize.Height + 8;
        }
        Size size3 = new Size(continuousPaletteSize.Width + hueTrackBarSize.Width + 8, num8);
        size2.Height += 8;
        size3.Height += 8;
        // Height follows the right column only. The middle column, which can be taller once the
        // alpha bar is added, is not compared.
        int num9 = size2.Height;
        int num10 = 8 + size3.Width + 8 + size2.Width + 8;
        Size size4 = new Size(num10, num9);
        colorGrabberSize = colorPalette.GetImage(ColorPickerImage.ColorGrabberNormal).Size;
        optionsButtonButtonSize = colorPalette.GetImage(ColorPickerImage.OptionsButtonNormal).Size;
        swapButtonSize = colorPalette.GetImage(ColorPickerImage.SwapButtonNormal).Size;
        customPaletteSize.Height = paletteInfo.RowHeight + 16;
        // Width less the right column and its gap leaves 8 + middle column + 8 for the custom
        // color strip.
        customPaletteSize.Width = size4.Width - (size2.Width + 8);
        int num11 = 0;
        if (colorPalette.ShowOptionsButtonResolved || colorPalette.ShowColorGrabberResolved)
        {
            num11 = Math.Max(colorGrabberSize.Height, optionsButtonButtonSize.Height) + 8;
        }
        if (colorPalette.ShowCustomColorsResolved)
        {
            num11 = Math.Max(customPaletteSize.Height, num11);
        }
        Size size5 = new Size(size4.Width, num11);
        totalRequiredSize = new Size(size4.Width, size4.Height + 8 + size5.Height);
    }
    /// <summary>
    /// Lays out a header row (preview, hex box, optional grabber) above the grid palette, with an
    /// optional custom color strip below.
    /// </summary>
    private void VerifyViewStyleGridPalette(UltraColorPalette colorPalette, UltraPaletteInfo paletteInfo)
    {
        if (colorPalette.ShowColorPreviewBoxResolved)
        {
            // The preview covers two grid cells each way, rounded up. Example: column width 12.5
            // and row height 10 give a 25 by 20 preview.
            colorPreviewAreaSize = new Size((int)Math.Ceiling(paletteInfo.ColumnWidth * 2.0), (int)Math.Ceiling(paletteInfo.RowHeight * 2.0));
        }
        else
        {
            colorPreviewAreaSize = Size.Empty;
        }
        AppearanceData appearanceData = default(AppearanceData);
        AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
        colorPalette.ResolveAppearance(ref appearanceData, ref requestedProps);
        Font font = colorPalette.Font;
        Font font2 = font;
        Font font3 = appearanceData.CreateFont(font);
        if (font3 != null)
        {
            font2 = font3;
        }
        try
        {
            Graphics cachedGraphics = DrawUtility.GetCachedGraphics(colorPalette);
            if (colorPalette.ShowHexColorTextBoxResolved)
            {
                hexColorEditorAreaSize = Size.Ceiling(DrawUtility.MeasureString(cachedGraphics, "000000000", font2));
            }
            else
            {
                hexColorEditorAreaSize = Size.Empty;
            }
        }
        finally
        {
            font3?.Dispose();
        }
        colorGrabberSize = colorPalette.GetImage(ColorPickerImage.ColorGrabberNormal).Size;
        // This view uses the small swap button image.
        swapButtonSize = colorPalette.GetImage(ColorPickerImage.SwapButtonNormalSmall).Size;
        // Header width is 8-pixel padding around and between the preview and hex editor. Hidden
        // parts count as zero, but their gaps stay.
        int num = 8 + colorPreviewAreaSize.Width + 8 + hexColorEditorAreaSize.Width + 8;
        int num2 = colorPreviewAreaSize.Height;
        num2 = Math.Max(num2, hexColorEditorAreaSize.Height);
        if (colorPalette.ShowColorGrabberResolved)
        {
            num += colorGrabberSize.Width + 8;
            num2 = Math.Max(num2, colorGrabberSize.Height);
        }
        GridPaletteMetrics gridPaletteMetrics = GridPaletteMetrics;
        gridPaletteSize = gridPaletteMetrics.ResolvedIdealSize;
        totalRequiredSize.Width = Math.Max(gridPaletteSize.Width, num);
        // The gap between header and grid is added only when the header has any height, so a
        // header with no parts shown adds nothing.
        totalRequiredSize.Height = num2 + ((num2 > 0) ? 8 : 0) + gridPaletteSize.Height;
        // The custom strip is a fixed 32 pixels high, spans the full width, and is added to the
        // height only when custom colors are shown.
        customPaletteSize.Height = 32;
        customPaletteSize.Width = totalRequiredSize.Width;
        if (colorPalette.ShowCustomColorsResolved)
        {
            totalRequiredSize.Height += customPaletteSize.Height;
        }
    }
    /// <summary>
    /// Lays out the continuous palette square, then a panel of horizontal hue and alpha bars beside
    /// a preview with buttons and hex box, then the component editors. The hex box is measured
    /// whether or not it is shown.
    /// </summary>
    private void VerifyViewStyleCompact(UltraColorPalette colorPalette, UltraPaletteInfo paletteInfo)
    {
        ColorComponent[] currentColorComponents = this.colorPalette.CurrentColorComponents;
        int num = currentColorComponents.Length;
        AppearanceData appearanceData = default(AppearanceData);
        AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
        colorPalette.ResolveAppearance(ref appearanceData, ref requestedProps);
        Font font = colorPalette.Font;
        Font font2 = font;
        Font font3 = appearanceData.CreateFont(font);
        if (font3 != null)
        {
            font2 = font3;
        }
        try
        {
            Graphics cachedGraphics = DrawUtility.GetCachedGraphics(colorPalette);
            colorComponentLabelSize = Size.Ceiling(DrawUtility.MeasureString(cachedGraphics, "WW", font2));
            colorComponentTextBoxSize = Size.Ceiling(DrawUtility.MeasureString(cachedGraphics, "0000", font2));
            hexColorEditorAreaSize = Size.Ceiling(DrawUtility.MeasureString(cachedGraphics, "000000000", font2));
        }
        finally
        {
            font3?.Dispose();
        }
        Size size = ColorComponentLabelSize;
        int num2 = size.Width + colorComponentTextBoxSize.Width;
        size = ColorComponentTextBoxSize;
        int val = size.Height;
        size = ColorComponentLabelSize;
        int num3 = Math.Max(val, size.Height);
        colorComponentAreaSize = new Size(num2, num3 * num + 8 * (num - 1));
        // This local collects the height of the trackbar and hex panel, and later its width.
        Size empty = Size.Empty;
        colorGrabberSize = colorPalette.GetImage(ColorPickerImage.ColorGrabberNormal).Size;
        optionsButtonButtonSize = colorPalette.GetImage(ColorPickerImage.OptionsButtonNormal).Size;
        swapButtonSize = colorPalette.GetImage(ColorPickerImage.SwapButtonNormalSmall).Size;
        empty.Height += TrackbarThickness;
        empty.Height += hexColorEditorAreaSize.Height + 8;
        if (colorPalette.AllowAlphaResolved)
        {
            empty.Height += TrackbarThickness + 8;
        }
        // Button row height is the taller image; its width sums grabber and options with an
        // 8-pixel gap only when both are shown.
        int num4 = 0;
        int num5 = 0;
        if (colorPalette.ShowColorGrabberResolved)
        {
            num4 += colorGrabberSize.Height;
            num5 += colorGrabberSize.Width;
        }
        if (colorPalette.ShowOptionsButtonResolved)
        {
            num4 = Math.Max(num4, optionsButtonButtonSize.Height);
            if (num5 > 0)
            {
                num5 += 8;
            }
            num5 += optionsButtonButtonSize.Width;
        }
        // The preview square must hold the button row, a gap and the hex box, and be at least two
        // palette rows high. Example: buttons 24 and hex 15 give 47; a row height of 20 gives 40;
        // the side is 47.
        int num6 = num4 + 8 + hexColorEditorAreaSize.Height;
        int val2 = (int)Math.Ceiling(paletteInfo.RowHeight * 2.0);
        num6 = Math.Max(num6, val2);
        colorPreviewAreaSize = new Size(num6, num6);
        empty.Width = colorPreviewAreaSize.Width;
        // The panel is the preview plus the wider of the button row and hex box plus a gap. Both
        // trackbars span this full width.
        empty.Width += Math.Max(num5, hexColorEditorAreaSize.Width);
        empty.Width += 8;
        alphaTrackBarSize = new Size(empty.Width, trackbarThickness);
        hueTrackBarSize = new Size(empty.Width, trackbarThickness);
        // The palette side equals the panel height: preview, hue bar and padding, plus the alpha
        // bar and a gap when alpha is allowed.
        int num7 = 8 + colorPreviewAreaSize.Height + 8 + hueTrackBarSize.Height + 8;
        if (colorPalette.AllowAlphaResolved)
        {
            num7 += 8 + alphaTrackBarSize.Height;
        }
        continuousPaletteSize = new Size(num7, num7);
        totalRequiredSize = Size.Empty;
        totalRequiredSize.Width += continuousPaletteSize.Width;
        totalRequiredSize.Width += 8;
        // The hue bar width here is the whole panel width, so this term accounts for the entire
        // middle panel.
        totalRequiredSize.Width += hueTrackBarSize.Width;
        totalRequiredSize.Width += 8;
        totalRequiredSize.Width += colorComponentAreaSize.Width;
        totalRequiredSize.Width += 8;
        // The component column and the trackbar panel each get 8 pixels above and below, and the
        // tallest of the three parts sets the height.
        totalRequiredSize.Height = Math.Max(continuousPaletteSize.Height, colorComponentAreaSize.Height + 16);
        totalRequiredSize.Height = Math.Max(totalRequiredSize.Height, empty.Height + 16);
    }
    /// <summary>
    /// Lays out the continuous palette square with vertical hue and optional alpha bars, and a
    /// narrow column holding whichever of hex box, preview and grabber are shown. The component
    /// sizes are not touched here and keep the values from earlier passes.
    /// </summary>
    private void VerifyViewStyleMinimal(UltraColorPalette colorPalette, UltraPaletteInfo paletteInfo)
    {
        AppearanceData appearanceData = default(AppearanceData);
        AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
        colorPalette.ResolveAppearance(ref appearanceData, ref requestedProps);
        Font font = colorPalette.Font;
        Font font2 = font;
        Font font3 = appearanceData.CreateFont(font);
        if (font3 != null)
        {
            font2 = font3;
        }
        try
        {
            Graphics cachedGraphics = DrawUtility.GetCachedGraphics(colorPalette);
            hexColorEditorAreaSize = Size.Ceiling(DrawUtility.MeasureString(cachedGraphics, "000000000", font2));
        }
        finally
        {
            font3?.Dispose();
        }
        colorGrabberSize = colorPalette.GetImage(ColorPickerImage.ColorGrabberNormal).Size;
        swapButtonSize = colorPalette.GetImage(ColorPickerImage.SwapButtonNormal).Size;
        int width = hexColorEditorAreaSize.Width;
        // The preview square side equals the measured hex text width.
        colorPreviewAreaSize = new Size(width, width);
        // The palette side stacks preview, hex box and optional grabber with 8-pixel gaps, and the
        // trackbars share that height.
        int num = 8 + colorPreviewAreaSize.Height + 8 + hexColorEditorAreaSize.Height + 8;
        if (colorPalette.ShowColorGrabberResolved)
        {
            num += colorGrabberSize.Height + 8;
        }
        continuousPaletteSize = new Size(num, num);
        alphaTrackBarSize = new Size(trackbarThickness, num);
        hueTrackBarSize = new Size(trackbarThickness, num);
        // From here the preview width is reused as the side column width: the widest of the shown
        // hex box, preview and grabber, or zero if none is shown. Its height stays the square
        // side.
        colorPreviewAreaSize.Width = ((!colorPalette.ShowHexColorTextBoxResolved) ? 0 : hexColorEditorAreaSize.Width);
        colorPreviewAreaSize.Width = Math.Max(colorPreviewAreaSize.Width, colorPalette.ShowColorPreviewBoxResolved ? width : 0);
        colorPreviewAreaSize.Width = Math.Max(colorPreviewAreaSize.Width, colorPalette.ShowColorGrabberResolved ? colorGrabberSize.Width : 0);
        totalRequiredSize = Size.Empty;
        totalRequiredSize.Width = continuousPaletteSize.Width;
        totalRequiredSize.Width += 8;
        totalRequiredSize.Width += hueTrackBarSize.Width;
        // The gap before the side column is skipped when the column is empty, so only the trailing
        // 8 remains.
        totalRequiredSize.Width += ((colorPreviewAreaSize.Width > 0) ? 8 : 0);
        totalRequiredSize.Width += colorPreviewAreaSize.Width;
        totalRequiredSize.Width += 8;
        // The alpha bar adds its thickness plus a gap to the width only when alpha is allowed; the
        // total height is always just the palette side.
        if (colorPalette.AllowAlphaResolved)
        {
            totalRequiredSize.Width += alphaTrackBarSize.Width;
            totalRequiredSize.Width += 8;
        }
        totalRequiredSize.Height = continuousPaletteSize.Height;
    }
}
