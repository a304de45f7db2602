/*
 * Lays out text as vertical columns of single-character cells and then draws or measures it. Every
 * cell has the size measured for "W"; characters stack downward from the top of a column, and a
 * newline or a wrap moves the next character to a new column one cell width to the right. The
 * private constructor does all the layout. It strips '&' prefixes, then PerformLayout walks the
 * characters, using GetCharacterVisibility to decide whether each one is shown, wrapped, cut off
 * or replaced by an ellipsis. It records positioned CharacterLayoutItem entries and the overall
 * size. DrawString renders each recorded item in its own cell after aligning the block within the
 * bounds, while MeasureString returns the size and the counts of characters fitted and columns
 * used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// Single-use: each instance lays out one string in its constructor and is disposed by the
    /// static entry point that created it.
    /// </summary>
    internal sealed class VerticalFlowTextRenderer : IDisposable
    {
        /// <summary>
        /// One drawn cell. Location is its top-left relative to the text origin, Index points into
        /// characters, and ReplaceWithEllipsis draws an ellipsis instead of that character.
        /// Location is mutable because AdjustColumnAlignments shifts it down after layout.
        /// </summary>
        private struct CharacterLayoutItem
        {
            public readonly int Index;

            public PointF Location;

            public readonly bool ReplaceWithEllipsis;

            public CharacterLayoutItem(PointF location, int index, bool replaceWithEllipsis)
            {
                this.Location = location;
                this.Index = index;
                this.ReplaceWithEllipsis = replaceWithEllipsis;
            }
        }

        /// <summary>
        /// Outcome of GetCharacterVisibility for one character. InView gets a cell; Cutoff gets
        /// neither a cell nor a count; CutoffButIncludedInCharacterCount is counted as fitted but
        /// gets no cell; ReplacedWithEllipsis gets a cell showing an ellipsis; WrappedToNextColumn
        /// starts a new column before the character is placed.
        /// </summary>
        private enum CharacterVisibility
        {
            InView,
            Cutoff,
            CutoffButIncludedInCharacterCount,
            ReplacedWithEllipsis,
            WrappedToNextColumn
        }

        /// <summary>
        /// Why the layout runs. Both measuring reasons enable trailing-space measurement, and only
        /// MeasureTrackCharactersFitted, with no trimming, counts characters that are clipped away.
        /// </summary>
        private enum LayoutReason
        {
            Draw,
            Measure,
            MeasureTrackCharactersFitted
        }

        private const char EllipsisCharacter = '…';

        /// <summary>
        /// Cell width, measured from "W" in the constructor; columns are spaced exactly this far
        /// apart.
        /// </summary>
        private readonly float columnWidth;

        /// <summary>
        /// Positioned cells in layout order; each column occupies a consecutive run of this list.
        /// </summary>
        private readonly List<VerticalFlowTextRenderer.CharacterLayoutItem> characterLayoutItems;

        /// <summary>
        /// For each started column, the index in characterLayoutItems where its items begin. A
        /// column with no items has the same value as the next entry, which
        /// IndexOfLastLayoutItemInColumn turns into an empty range.
        /// </summary>
        private readonly List<int> firstLayoutItemIndicesInColumns;

        private readonly Font font;

        private readonly StringFormatFlags formatFlags;

        /// <summary>
        /// Clone of the resolved format, centered with near line alignment, used to draw and
        /// measure single characters; owned here and disposed in Dispose.
        /// </summary>
        private readonly StringFormat formatForIndividualCharacters;

        private readonly Graphics graphics;

        /// <summary>
        /// Maximum size for the text. A zero height means GetCharacterVisibility shows every
        /// character, so nothing is wrapped, cut off or trimmed vertically.
        /// </summary>
        private readonly SizeF layoutArea;

        private readonly VerticalFlowTextRenderer.LayoutReason layoutReason;

        /// <summary>
        /// Indices, in the stripped characters array, of characters that followed a removed
        /// '&amp;'.
        /// </summary>
        private readonly List<int> mnemonicCharacterIndices;

        /// <summary>
        /// Cell height, measured together with the width; each laid-out character moves the next
        /// position down by this amount.
        /// </summary>
        private readonly float rowHeight;

        private readonly TextFormatFlags textFormatFlags;

        private readonly StringTrimming trimming;

        /// <summary>
        /// True when measuring and drawing go through Graphics (GDI+) instead of TextRenderer.
        /// </summary>
        private readonly bool useGDIPlus;

        /// <summary>
        /// Wrapping into new columns happens only with a positive layout height and the WordBreak
        /// flag.
        /// </summary>
        private readonly bool wrappingEnabled;

        /// <summary>
        /// Text being laid out, with tabs already turned into spaces; replaced by a shorter array
        /// when '&amp;' prefixes are stripped.
        /// </summary>
        private char[] characters;

        /// <summary>
        /// Number of source characters consumed by the layout. It counts carriage returns, counted
        /// newlines, and each stripped '&amp;' before a laid-out character, so it lines up with the
        /// text before stripping.
        /// </summary>
        private int charactersFittedCount;

        /// <summary>
        /// Columns that received a character or a newline, counted once each by
        /// VerifyCurrentColumnIsIncludedInLayout; returned as linesFilled.
        /// </summary>
        private int columnCount;

        private char currentCharacter;

        private int currentCharacterIndex;

        private VerticalFlowTextRenderer.CharacterVisibility currentCharacterVisibility;

        private bool currentColumnHasBeenAddedToOverallArea;

        /// <summary>
        /// Zero-based index of the current word in the current column, or -1 before the first word;
        /// reset by BeginNextColumn.
        /// </summary>
        private int currentWordIndexInColumn = -1;

        /// <summary>
        /// Whether the next word character starts a new word, that is, whether the previous
        /// character was whitespace or closing punctuation.
        /// </summary>
        private bool doesNextWordCharacterStartNewWord = true;

        /// <summary>
        /// Ranges, per line, that EllipsisPath trimming hides behind one ellipsis; built lazily
        /// through EllipsisPathReplacements.
        /// </summary>
        private List<CharacterRange> ellipsisPathReplacements;

        /// <summary>
        /// Set when the word after a space must wrap. It makes GetCharacterVisibility report
        /// WrappedToNextColumn for the next character, and BeginNextColumn clears it.
        /// </summary>
        private bool forceNewColumnForWrapping;

        /// <summary>
        /// Top-left of the cell the next displayed character will take, relative to the text
        /// origin.
        /// </summary>
        private PointF nextCharacterLocation;

        /// <summary>
        /// Size of the laid-out block: the width grows by one column width per counted column, and
        /// the height tracks the lowest cell bottom.
        /// </summary>
        private SizeF overallSize;

        /// <summary>
        /// Set when no further column can start; stops the PerformLayout loop.
        /// </summary>
        private bool terminateLayout;

        /// <summary>
        /// False when the TextBoxControl flag is set; then BeginNextColumn ends the layout instead
        /// of starting a column whose right edge would exceed the layout width.
        /// </summary>
        private bool CanDisplayPartialColumns
        {
            get
            {
                return (textFormatFlags & TextFormatFlags.TextBoxControl) != TextFormatFlags.TextBoxControl;
            }
        }

        /// <summary>
        /// Built on first access, so ellipsis-path ranges are computed only for layouts that ask
        /// for them.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<CharacterRange> EllipsisPathReplacements
        {
            get
            {
                bool flag = this.ellipsisPathReplacements == null;
                if (flag)
                {
                    this.PopulateEllipsisPathReplacements();
                }
                return this.ellipsisPathReplacements;
            }
        }

        /// <summary>
        /// Clipping applies unless NoClipping is set; it limits the overall size in PerformLayout
        /// and the graphics clip in DrawString.
        /// </summary>
        private bool IsClippingEnabled
        {
            get
            {
                return (this.textFormatFlags & TextFormatFlags.NoClipping) != TextFormatFlags.NoClipping;
            }
        }

        private bool IsMeasuring
        {
            get
            {
                VerticalFlowTextRenderer.LayoutReason layoutReason = this.layoutReason;
                bool result;
                if (layoutReason != VerticalFlowTextRenderer.LayoutReason.Measure && layoutReason != VerticalFlowTextRenderer.LayoutReason.MeasureTrackCharactersFitted)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
                return result;
            }
        }

        /// <summary>
        /// True only when measuring with tracking and without trimming. Then characters past the
        /// layout height are counted as fitted, and new columns may start beyond the layout width.
        /// </summary>
        private bool ShouldCountCompletelyClippedCharacters
        {
            get
            {
                return this.trimming == StringTrimming.None && this.layoutReason == VerticalFlowTextRenderer.LayoutReason.MeasureTrackCharactersFitted;
            }
        }

        /// <summary>
        /// Spaces keep their cells unconditionally only while measuring with MeasureTrailingSpaces;
        /// otherwise PreProcessSpaceCharacter may drop them.
        /// </summary>
        private bool ShouldMeasureTrailingSpaces
        {
            get
            {
                bool result;
                if (this.IsMeasuring)
                {
                    result = ((this.formatFlags & StringFormatFlags.MeasureTrailingSpaces) == StringFormatFlags.MeasureTrailingSpaces);
                }
                else
                {
                    result = false;
                }
                return result;
            }
        }

        /// <summary>
        /// TextRenderer flags for one character: horizontal alignment is forced to center with no
        /// padding so each glyph sits in the middle of its cell, and the caller's clip and
        /// translation are preserved.
        /// </summary>
        private TextFormatFlags TextFormatFlagsForIndividualCharacters
        {
            get
            {
                TextFormatFlags textFormatFlags = this.textFormatFlags & ~TextFormatFlags.Left;
                TextFormatFlags textFormatFlags2 = textFormatFlags & ~TextFormatFlags.Right;
                return textFormatFlags2 | (TextFormatFlags.HorizontalCenter | TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.PreserveGraphicsTranslateTransform | TextFormatFlags.NoPadding);
            }
        }

        /// <summary>
        /// Does the whole layout up front, so callers only read fields afterwards.
        /// ProcessMnemonicCharacters must run before PerformLayout because layout indices refer to
        /// the stripped array.
        /// </summary>
        private VerticalFlowTextRenderer(ref DrawStringParameters parameters, VerticalFlowTextRenderer.LayoutReason layoutReason)
        {
            // Chooses the Graphics or TextRenderer path and converts the format into TextRenderer
            // flags, both through DrawUtility.
            this.useGDIPlus = DrawUtility.UseGDIPlusHelper(parameters.DrawStringFlags, parameters.FormatResolved);
            this.textFormatFlags = DrawUtility.TextFormatFlagsFromStringFormat(parameters.FormatResolved, parameters.DrawStringFlags);
            this.characterLayoutItems = new List<VerticalFlowTextRenderer.CharacterLayoutItem>();
            // Tabs become spaces, so they take a cell and separate words as spaces do.
            this.characters = parameters.Text.Replace('\t', ' ').ToCharArray();
            this.font = parameters.Font;
            this.graphics = parameters.Graphics;
            // The cloned format centers each character at the top of its cell, allows font
            // fallback, and measures trailing spaces so a lone space still has a size.
            this.formatForIndividualCharacters = (StringFormat)parameters.FormatResolved.Clone();
            this.formatForIndividualCharacters.Alignment = StringAlignment.Center;
            this.formatForIndividualCharacters.LineAlignment = StringAlignment.Near;
            this.formatForIndividualCharacters.FormatFlags &= ~StringFormatFlags.NoFontFallback;
            this.formatForIndividualCharacters.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            // Every cell takes the size of "W". With GDI+ and NoPadding, the width comes from
            // CalculateGDIPlusCharacterWidth, which needs formatForIndividualCharacters already
            // set up, as it is above.
            SizeF sizeF;
            bool flag = this.useGDIPlus;
            if (flag)
            {
                sizeF = graphics.MeasureString("W", font);
                bool flag3 = (this.textFormatFlags & TextFormatFlags.NoPadding) == TextFormatFlags.NoPadding;
                if (flag3)
                {
                    sizeF.Width = CalculateGDIPlusCharacterWidth('W');
                }
            }
            else
            {
                sizeF = TextRenderer.MeasureText(this.graphics, "W", this.font, Size.Empty, this.textFormatFlags & (TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.PreserveGraphicsTranslateTransform | TextFormatFlags.NoPadding));
            }
            this.columnWidth = sizeF.Width;
            this.rowHeight = sizeF.Height;
            this.firstLayoutItemIndicesInColumns = new List<int>();
            this.formatFlags = parameters.FormatResolved.FormatFlags;
            this.layoutReason = layoutReason;
            this.layoutArea = parameters.LayoutSize;
            this.mnemonicCharacterIndices = new List<int>();
            this.trimming = parameters.FormatResolved.Trimming;
            this.wrappingEnabled = (this.layoutArea.Height > 0f && (this.textFormatFlags & TextFormatFlags.WordBreak) == TextFormatFlags.WordBreak);
            this.ProcessMnemonicCharacters();
            this.PerformLayout();
        }

        /// <summary>
        /// Releases the cloned StringFormat; the font and graphics come from the parameters and are
        /// not disposed here.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.formatForIndividualCharacters.Dispose();
        }

        /// <summary>
        /// Places the overall text block inside the bounds according to its horizontal and vertical
        /// alignment.
        /// </summary>
        private static PointF AdjustTextOrigin(SizeF textSize, RectangleF layoutArea, StringAlignment alignment, StringAlignment lineAlignment)
        {
            float x = VerticalFlowTextRenderer.AdjustTextOriginHelper(alignment, layoutArea.X, layoutArea.Width, textSize.Width);
            float y = VerticalFlowTextRenderer.AdjustTextOriginHelper(lineAlignment, layoutArea.Y, layoutArea.Height, textSize.Height);
            return new PointF(x, y);
        }

        /// <summary>
        /// Near keeps the origin, Center adds half the free space and Far adds all of it; for
        /// origin 10, span 100 and text 40 that gives 10, 40 and 70. Text larger than the span
        /// gives a negative offset. Any other value acts as Near.
        /// </summary>
        private static float AdjustTextOriginHelper(StringAlignment alignment, float layoutOrigin, float layoutSpan, float textSpan)
        {
            float result;
            switch (alignment)
            {
                case StringAlignment.Near:
                    result = layoutOrigin;
                    return result;
                case StringAlignment.Center:
                    result = layoutOrigin + (layoutSpan - textSpan) / 2f;
                    return result;
                case StringAlignment.Far:
                    result = layoutOrigin + (layoutSpan - textSpan);
                    return result;
            }
            result = layoutOrigin;
            return result;
        }

        /// <summary>
        /// Draws nothing for null or empty text. Otherwise it builds a layout for drawing, renders
        /// each item in its own cell, then restores the clip and disposes the renderer.
        /// </summary>
        public static void DrawString(ref DrawStringParameters parameters)
        {
            bool flag = string.IsNullOrEmpty(parameters.Text);
            if (!flag)
            {
                VerticalFlowTextRenderer verticalFlowTextRenderer = new VerticalFlowTextRenderer(ref parameters, VerticalFlowTextRenderer.LayoutReason.Draw);
                try
                {
                    Region region = null;
                    try
                    {
                        PointF pointF = VerticalFlowTextRenderer.AdjustTextOrigin(verticalFlowTextRenderer.overallSize, parameters.LayoutBounds, parameters.FormatResolved.Alignment, parameters.FormatResolved.LineAlignment);
                        // The clip is narrowed to the laid-out block only when a layout size is
                        // given and clipping is on; the previous clip is kept so the finally block
                        // can put it back.
                        bool flag3 = !parameters.LayoutSize.IsEmpty && verticalFlowTextRenderer.IsClippingEnabled;
                        if (flag3)
                        {
                            region = parameters.Graphics.Clip;
                            parameters.Graphics.SetClip(new RectangleF(pointF, verticalFlowTextRenderer.overallSize), CombineMode.Intersect);
                        }
                        using (List<VerticalFlowTextRenderer.CharacterLayoutItem>.Enumerator enumerator = verticalFlowTextRenderer.characterLayoutItems.GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                VerticalFlowTextRenderer.CharacterLayoutItem current = enumerator.Current;
                                // Each cell rectangle is the item's relative location offset by
                                // the aligned origin, one column wide and one row high.
                                RectangleF layoutArea = new RectangleF(pointF.X + current.Location.X, pointF.Y + current.Location.Y, verticalFlowTextRenderer.columnWidth, verticalFlowTextRenderer.rowHeight);
                                string text;
                                bool replaceWithEllipsis = current.ReplaceWithEllipsis;
                                if (replaceWithEllipsis)
                                {
                                    char c = '…';
                                    text = c.ToString();
                                }
                                else
                                {
                                    text = verticalFlowTextRenderer.characters[current.Index].ToString();
                                    // A character that followed a stripped '&' gets the prefix
                                    // back so the renderer can treat it as a mnemonic.
                                    bool flag7 = verticalFlowTextRenderer.mnemonicCharacterIndices.Contains(current.Index);
                                    if (flag7)
                                    {
                                        text = "&" + text;
                                    }
                                }
                                bool useGDIPlus = verticalFlowTextRenderer.useGDIPlus;
                                if (useGDIPlus)
                                {
                                    parameters.Graphics.DrawString(text, parameters.Font, parameters.Brush, layoutArea, verticalFlowTextRenderer.formatForIndividualCharacters);
                                }
                                else
                                {
                                    // TextRenderer takes integer rectangles, so the cell is
                                    // rounded here.
                                    TextRenderer.DrawText(parameters.Graphics, text, parameters.Font, Rectangle.Round(layoutArea), parameters.Brush.Color, verticalFlowTextRenderer.TextFormatFlagsForIndividualCharacters);
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Restores and disposes the saved clip even if drawing throws.
                        bool flag9 = region != null;
                        if (flag9)
                        {
                            parameters.Graphics.Clip = region;
                            region.Dispose();
                        }
                    }
                }
                finally
                {
                    bool flag10 = verticalFlowTextRenderer != null;
                    if (flag10)
                    {
                        ((IDisposable)verticalFlowTextRenderer).Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Lays out for measuring and returns the overall size. Counts are filled only when
        /// trackCharactersFitted is true, and linesFilled reports columns. Null or empty text
        /// yields an empty size and zero counts.
        /// </summary>
        public static SizeF MeasureString(ref DrawStringParameters parameters, bool trackCharactersFitted, out int charactersFitted, out int linesFilled)
        {
            charactersFitted = 0;
            linesFilled = 0;
            bool flag = string.IsNullOrEmpty(parameters.Text);
            SizeF result;
            if (flag)
            {
                result = SizeF.Empty;
            }
            else
            {
                VerticalFlowTextRenderer.LayoutReason layoutReason = trackCharactersFitted ? VerticalFlowTextRenderer.LayoutReason.MeasureTrackCharactersFitted : VerticalFlowTextRenderer.LayoutReason.Measure;
                VerticalFlowTextRenderer verticalFlowTextRenderer = new VerticalFlowTextRenderer(ref parameters, layoutReason);
                try
                {
                    bool flag2 = trackCharactersFitted;
                    if (flag2)
                    {
                        charactersFitted = verticalFlowTextRenderer.charactersFittedCount;
                        linesFilled = verticalFlowTextRenderer.columnCount;
                    }
                    result = verticalFlowTextRenderer.overallSize;
                }
                finally
                {
                    bool flag3 = verticalFlowTextRenderer != null;
                    if (flag3)
                    {
                        ((IDisposable)verticalFlowTextRenderer).Dispose();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Counts the current character as fitted and, unless it is counted-only, records its cell
        /// and extends the height to the cell's bottom.
        /// </summary>
        private void AddCurrentCharacterToLayout()
        {
            // An ellipsis counts the current character and the run of spaces after it only when
            // the current character is a space; otherwise it adds nothing to the count.
            bool replaceWithEllipsis = this.currentCharacterVisibility == VerticalFlowTextRenderer.CharacterVisibility.ReplacedWithEllipsis;
            if (replaceWithEllipsis)
            {
                int num = this.currentCharacterIndex;
                while (num < this.characters.Length && this.characters[num] == ' ')
                {
                    this.charactersFittedCount++;
                    num++;
                }
            }
            else
            {
                this.charactersFittedCount++;
                // The '&' removed before this character is counted too.
                bool flag2 = this.mnemonicCharacterIndices.Contains(this.currentCharacterIndex);
                if (flag2)
                {
                    this.charactersFittedCount++;
                }
            }
            // Counted-only characters stop here, so they add no cell and do not grow the column or
            // the height.
            bool flag3 = this.currentCharacterVisibility == VerticalFlowTextRenderer.CharacterVisibility.CutoffButIncludedInCharacterCount;
            if (!flag3)
            {
                this.VerifyCurrentColumnIsIncludedInLayout();
                this.characterLayoutItems.Add(new VerticalFlowTextRenderer.CharacterLayoutItem(this.nextCharacterLocation, this.currentCharacterIndex, replaceWithEllipsis));
                this.overallSize.Height = Math.Max(this.overallSize.Height, this.nextCharacterLocation.Y + this.rowHeight);
            }
        }

        /// <summary>
        /// Shifts each column down when VerticalCenter or Bottom is set, so shorter columns line up
        /// against the tallest. It needs the final overall height, so PerformLayout calls it last.
        /// Example: with height 100 and row 20, a three-item column is 60 tall and moves down 20
        /// when centered or 40 when bottom-aligned.
        /// </summary>
        private void AdjustColumnAlignments()
        {
            StringAlignment stringAlignment = StringAlignment.Near;
            bool flag = (this.textFormatFlags & TextFormatFlags.VerticalCenter) == TextFormatFlags.VerticalCenter;
            if (flag)
            {
                stringAlignment = StringAlignment.Center;
            }
            else
            {
                bool flag2 = (this.textFormatFlags & TextFormatFlags.Bottom) == TextFormatFlags.Bottom;
                if (flag2)
                {
                    stringAlignment = StringAlignment.Far;
                }
            }
            bool flag3 = stringAlignment == StringAlignment.Near;
            if (!flag3)
            {
                for (int i = 0; i < this.firstLayoutItemIndicesInColumns.Count; i++)
                {
                    int num = this.firstLayoutItemIndicesInColumns[i];
                    int num2 = this.IndexOfLastLayoutItemInColumn(i);
                    int num3 = num2 - num + 1;
                    // Empty columns have no items to move.
                    bool flag4 = num3 == 0;
                    if (!flag4)
                    {
                        float num4 = this.rowHeight * num3;
                        float num5;
                        bool flag5 = stringAlignment == StringAlignment.Center;
                        if (flag5)
                        {
                            num5 = (this.overallSize.Height - num4) / 2f;
                        }
                        else
                        {
                            bool flag6 = stringAlignment != StringAlignment.Far;
                            if (flag6)
                            {
                                continue;
                            }
                            num5 = this.overallSize.Height - num4;
                        }
                        // A column as tall as the block needs no shift.
                        bool flag7 = num5 <= 0f;
                        if (!flag7)
                        {
                            for (int j = num; j <= num2; j++)
                            {
                                VerticalFlowTextRenderer.CharacterLayoutItem value = this.characterLayoutItems[j];
                                value.Location = new PointF(value.Location.X, value.Location.Y + num5);
                                this.characterLayoutItems[j] = value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves characterIndex to the last character of the word that contains it, adding a row to
        /// characterBottom for each displayed character passed. A character that closes a word ends
        /// the scan at once, and whitespace or a word-opening character stops the scan on the
        /// character before it. Example: in "ab cd", starting from index 0, the index ends at 1
        /// with one row added.
        /// </summary>
        private void AdvanceToEndOfWord(ref int characterIndex, ref float characterBottom)
        {
            char character = this.characters[characterIndex];
            bool flag = !VerticalFlowTextRenderer.DoesCharacterEndCurrentWord(character);
            if (flag)
            {
                characterIndex++;
                while (characterIndex < this.characters.Length)
                {
                    char c = this.characters[characterIndex];
                    bool flag2 = VerticalFlowTextRenderer.DoesCharacterEndPreviousWord(c);
                    if (flag2)
                    {
                        characterIndex--;
                        break;
                    }
                    bool flag3 = VerticalFlowTextRenderer.IsDisplayCharacter(c);
                    if (flag3)
                    {
                        characterBottom += this.rowHeight;
                        flag2 = VerticalFlowTextRenderer.DoesCharacterEndCurrentWord(c);
                        if (flag2)
                        {
                            break;
                        }
                    }
                    characterIndex++;
                }
                // When the scan runs off the end of the text, the index is pulled back to the last
                // character.
                bool flag4 = characterIndex >= this.characters.Length;
                if (flag4)
                {
                    characterIndex = this.characters.Length - 1;
                }
            }
        }

        /// <summary>
        /// Finds the next word character after characterIndex in the same column, adding a row to
        /// characterBottom for every displayed character stepped onto, including that word
        /// character. Returns -1 in characterIndex when a newline or the end of the text comes
        /// first.
        /// </summary>
        private void AdvanceToNextWordCharacterInColumn(ref int characterIndex, ref float characterBottom)
        {
            characterIndex++;
            while (characterIndex < this.characters.Length)
            {
                char c = this.characters[characterIndex];
                bool flag = c == '\n';
                if (flag)
                {
                    break;
                }
                bool flag2 = VerticalFlowTextRenderer.IsDisplayCharacter(c);
                if (flag2)
                {
                    characterBottom += this.rowHeight;
                    bool flag3 = VerticalFlowTextRenderer.IsWordCharacter(c);
                    if (flag3)
                    {
                        return;
                    }
                }
                characterIndex++;
            }
            characterIndex = -1;
        }

        /// <summary>
        /// Moves the next position to the top of a new column one width to the right and resets
        /// per-column state. Returns false and sets terminateLayout when the column may not start.
        /// That happens when its right edge exceeds the width and partial columns are not allowed,
        /// or when its left edge exceeds the width, unless trimming is None and clipped characters
        /// are either drawn or counted.
        /// </summary>
        private bool BeginNextColumn()
        {
            this.nextCharacterLocation.X += this.columnWidth;
            this.nextCharacterLocation.Y = 0f;
            bool flag = !this.CanDisplayPartialColumns && DrawUtility.DoesViolateLayoutWidth(this.layoutArea, this.nextCharacterLocation.X + this.columnWidth);
            bool result;
            if (flag)
            {
                this.terminateLayout = true;
                result = false;
            }
            else
            {
                // flag2 allows starting a column past the width; it holds only without trimming
                // and with clipping off or clipped characters counted.
                bool flag2 = true;
                bool flag3 = this.trimming > StringTrimming.None;
                if (flag3)
                {
                    flag2 = false;
                }
                else
                {
                    bool flag4 = this.IsClippingEnabled && !this.ShouldCountCompletelyClippedCharacters;
                    if (flag4)
                    {
                        flag2 = false;
                    }
                }
                bool flag5 = !flag2 && DrawUtility.DoesViolateLayoutWidth(this.layoutArea, this.nextCharacterLocation.X);
                if (flag5)
                {
                    this.terminateLayout = true;
                    result = false;
                }
                else
                {
                    this.currentColumnHasBeenAddedToOverallArea = false;
                    this.forceNewColumnForWrapping = false;
                    // The new column begins at the current item count, before any item is added to
                    // it.
                    this.firstLayoutItemIndicesInColumns.Add(this.characterLayoutItems.Count);
                    this.doesNextWordCharacterStartNewWord = true;
                    this.currentWordIndexInColumn = -1;
                    // The character that caused the move is re-evaluated as the first character of
                    // the new column, so a wrapped character is placed at its top.
                    VerticalFlowTextRenderer.UpdateWordStatus(this.currentCharacter, ref this.currentWordIndexInColumn, ref this.doesNextWordCharacterStartNewWord);
                    this.currentCharacterVisibility = this.GetCharacterVisibility(this.currentCharacterIndex, this.currentWordIndexInColumn, this.nextCharacterLocation.Y);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Width of one character's glyph bounds from MeasureCharacterRanges within an unbounded
        /// rectangle; used in place of the MeasureString width when NoPadding is set. The returned
        /// regions are disposed even if reading the bounds throws.
        /// </summary>
        private float CalculateGDIPlusCharacterWidth(char character)
        {
            string text = character.ToString();
            this.formatForIndividualCharacters.SetMeasurableCharacterRanges(new CharacterRange[]
            {
                new CharacterRange(0, 1)
            });
            Region[] array = this.graphics.MeasureCharacterRanges(text, this.font, new RectangleF(0f, 0f, float.MaxValue, float.MaxValue), this.formatForIndividualCharacters);
            float result;
            try
            {
                result = array[0].GetBounds(this.graphics).Width;
            }
            finally
            {
                for (int i = 0; i < array.Length; i++)
                {
                    array[i].Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// Closing punctuation that belongs to the word before it, so a word ends after it.
        /// </summary>
        private static bool DoesCharacterEndCurrentWord(char character)
        {
            bool result;
            switch (character)
            {
                case '!':
                case '%':
                case ')':
                case '-':
                case '?':
                case ']':
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// True for whitespace and for characters that begin a word; both end the word before them.
        /// </summary>
        private static bool DoesCharacterEndPreviousWord(char character)
        {
            return VerticalFlowTextRenderer.IsNonWordCharacter(character) || VerticalFlowTextRenderer.DoesCharacterForceNewWord(character);
        }

        /// <summary>
        /// Opening brackets and a hyphen begin a new word. A hyphen also ends the current word, so
        /// it forms a word of its own.
        /// </summary>
        private static bool DoesCharacterForceNewWord(char character)
        {
            bool result;
            switch (character)
            {
                case '(':
                case '-':
                case '[':
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// True after whitespace or closing punctuation.
        /// </summary>
        private static bool DoesNextWordCharacterStartNewWord(char character)
        {
            return VerticalFlowTextRenderer.IsNonWordCharacter(character) || VerticalFlowTextRenderer.DoesCharacterEndCurrentWord(character);
        }

        /// <summary>
        /// Decides how the character at characterIndex, whose cell would start at characterTop, is
        /// treated; PreProcessSpaceCharacter also uses it to test the word after a space. Checks
        /// run in order: a forced wrap, characters without a cell, an unbounded height, the top row
        /// of a column, a top already past the height, and then cells that fit only partly or
        /// fully, where wrapping and each trimming mode apply their own look-ahead.
        /// </summary>
        private VerticalFlowTextRenderer.CharacterVisibility GetCharacterVisibility(int characterIndex, int wordIndexInColumn, float characterTop)
        {
            VerticalFlowTextRenderer.CharacterVisibility result;
            bool flag = this.forceNewColumnForWrapping;
            if (flag)
            {
                result = VerticalFlowTextRenderer.CharacterVisibility.WrappedToNextColumn;
            }
            else
            {
                // Carriage returns and newlines take no cell, so they are never wrapped or cut
                // off.
                char c = this.characters[characterIndex];
                bool flag2 = !VerticalFlowTextRenderer.IsDisplayCharacter(c);
                if (flag2)
                {
                    result = VerticalFlowTextRenderer.CharacterVisibility.InView;
                }
                else
                {
                    bool flag3 = this.layoutArea.Height == 0f;
                    if (flag3)
                    {
                        result = VerticalFlowTextRenderer.CharacterVisibility.InView;
                    }
                    else
                    {
                        // At the top of a column, a word character, any character while wrapping,
                        // and whitespace under None, Character or Word trimming are always shown,
                        // so each new column places something. EllipsisPath skips this step
                        // because its ranges decide.
                        bool flag4 = characterTop == 0f && this.trimming != StringTrimming.EllipsisPath;
                        if (flag4)
                        {
                            bool flag5 = VerticalFlowTextRenderer.IsWordCharacter(c);
                            if (flag5)
                            {
                                result = VerticalFlowTextRenderer.CharacterVisibility.InView;
                                return result;
                            }
                            bool flag6 = this.wrappingEnabled;
                            if (flag6)
                            {
                                result = VerticalFlowTextRenderer.CharacterVisibility.InView;
                                return result;
                            }
                            StringTrimming stringTrimming = this.trimming;
                            switch (stringTrimming)
                            {
                                case StringTrimming.None:
                                case StringTrimming.Character:
                                case StringTrimming.Word:
                                    result = VerticalFlowTextRenderer.CharacterVisibility.InView;
                                    return result;
                            }
                        }
                        // A cell starting past the height wraps when wrapping is on. Otherwise it
                        // is cut off or counted-only when clipping or trimming applies, and is
                        // drawn outside the area when neither does.
                        bool flag7 = DrawUtility.DoesViolateLayoutHeight(this.layoutArea, characterTop);
                        VerticalFlowTextRenderer.CharacterVisibility result2;
                        if (flag7)
                        {
                            bool flag8 = this.wrappingEnabled;
                            if (flag8)
                            {
                                result = VerticalFlowTextRenderer.CharacterVisibility.WrappedToNextColumn;
                            }
                            else
                            {
                                bool flag9 = this.IsClippingEnabled || this.trimming > StringTrimming.None;
                                if (flag9)
                                {
                                    bool shouldCountCompletelyClippedCharacters = this.ShouldCountCompletelyClippedCharacters;
                                    if (shouldCountCompletelyClippedCharacters)
                                    {
                                        result2 = VerticalFlowTextRenderer.CharacterVisibility.CutoffButIncludedInCharacterCount;
                                    }
                                    else
                                    {
                                        result2 = VerticalFlowTextRenderer.CharacterVisibility.Cutoff;
                                    }
                                }
                                else
                                {
                                    result2 = VerticalFlowTextRenderer.CharacterVisibility.InView;
                                }
                                result = result2;
                            }
                        }
                        else
                        {
                            // Without wrapping or trimming, a cell that starts inside the area is
                            // drawn even if it runs past the bottom.
                            bool flag10 = !this.wrappingEnabled && this.trimming == StringTrimming.None;
                            if (flag10)
                            {
                                result = VerticalFlowTextRenderer.CharacterVisibility.InView;
                            }
                            else
                            {
                                // num is this cell's bottom; the look-ahead helpers below push it
                                // down to the bottom of later characters.
                                float num = characterTop + this.rowHeight;
                                // A cell that would stick out at the bottom wraps or is cut off;
                                // EllipsisPath is excluded here and decided by its ranges.
                                bool flag11 = DrawUtility.DoesViolateLayoutHeight(this.layoutArea, num) && this.trimming != StringTrimming.EllipsisPath;
                                if (flag11)
                                {
                                    bool flag12 = this.wrappingEnabled;
                                    if (flag12)
                                    {
                                        result = VerticalFlowTextRenderer.CharacterVisibility.WrappedToNextColumn;
                                    }
                                    else
                                    {
                                        result = VerticalFlowTextRenderer.CharacterVisibility.Cutoff;
                                    }
                                }
                                else
                                {
                                    bool flag13 = this.wrappingEnabled;
                                    if (flag13)
                                    {
                                        // While wrapping, the first word of a column and any
                                        // whitespace stay in place; any other word wraps as a
                                        // whole when its last character would end past the height.
                                        // Example: with row 20, a four-letter word whose first
                                        // cell spans 40 to 60 ends at 120, so in an area 100 high
                                        // its first character wraps and the rest follow it into
                                        // the new column.
                                        bool flag14 = wordIndexInColumn <= 0 || VerticalFlowTextRenderer.IsNonWordCharacter(c);
                                        if (flag14)
                                        {
                                            result = VerticalFlowTextRenderer.CharacterVisibility.InView;
                                        }
                                        else
                                        {
                                            this.AdvanceToEndOfWord(ref characterIndex, ref num);
                                            bool flag15 = DrawUtility.DoesViolateLayoutHeight(this.layoutArea, num);
                                            if (flag15)
                                            {
                                                result = VerticalFlowTextRenderer.CharacterVisibility.WrappedToNextColumn;
                                            }
                                            else
                                            {
                                                result = VerticalFlowTextRenderer.CharacterVisibility.InView;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        bool flag16 = this.trimming == StringTrimming.EllipsisPath;
                                        if (flag16)
                                        {
                                            result = this.GetCharacterVisibilityEllipsisPath(characterIndex);
                                        }
                                        else
                                        {
                                            // flag17 marks word trimming and flag18 marks ellipsis
                                            // trimming.
                                            bool flag17 = this.trimming == StringTrimming.Word || this.trimming == StringTrimming.EllipsisWord;
                                            bool flag18 = this.trimming == StringTrimming.EllipsisCharacter || this.trimming == StringTrimming.EllipsisWord;
                                            bool flag19 = VerticalFlowTextRenderer.IsNonWordCharacter(c);
                                            // Whitespace under ellipsis trimming looks ahead to
                                            // the next word character in the column. If there is
                                            // none, the whitespace stays; if the next word would
                                            // end past the height, this whitespace becomes the
                                            // ellipsis; otherwise the checks below continue as for
                                            // that next word.
                                            if (flag19)
                                            {
                                                bool flag20 = !flag18;
                                                if (flag20)
                                                {
                                                    result = VerticalFlowTextRenderer.CharacterVisibility.InView;
                                                    return result;
                                                }
                                                this.AdvanceToNextWordCharacterInColumn(ref characterIndex, ref num);
                                                bool flag21 = characterIndex == -1;
                                                if (flag21)
                                                {
                                                    result = VerticalFlowTextRenderer.CharacterVisibility.InView;
                                                    return result;
                                                }
                                                bool flag22 = DrawUtility.DoesViolateLayoutHeight(this.layoutArea, num);
                                                if (flag22)
                                                {
                                                    result = VerticalFlowTextRenderer.CharacterVisibility.ReplacedWithEllipsis;
                                                    return result;
                                                }
                                                wordIndexInColumn++;
                                            }
                                            // Word trimming tests every word after the first in
                                            // the column. A character whose word ends past the
                                            // height is cut off, or becomes the ellipsis under
                                            // EllipsisWord, and PostProcessCurrentCharacter then
                                            // skips the rest of the line.
                                            bool flag23 = wordIndexInColumn != 0 && flag17;
                                            if (flag23)
                                            {
                                                this.AdvanceToEndOfWord(ref characterIndex, ref num);
                                                bool flag24 = DrawUtility.DoesViolateLayoutHeight(this.layoutArea, num);
                                                if (flag24)
                                                {
                                                    bool flag25 = !flag18;
                                                    if (flag25)
                                                    {
                                                        result = VerticalFlowTextRenderer.CharacterVisibility.Cutoff;
                                                    }
                                                    else
                                                    {
                                                        result = VerticalFlowTextRenderer.CharacterVisibility.ReplacedWithEllipsis;
                                                    }
                                                    return result;
                                                }
                                            }
                                            bool flag26 = !flag18;
                                            if (flag26)
                                            {
                                                result = VerticalFlowTextRenderer.CharacterVisibility.InView;
                                            }
                                            else
                                            {
                                                // Under ellipsis trimming a character stays if
                                                // another row still fits below it. Otherwise it
                                                // becomes the ellipsis only when more word
                                                // characters follow in the column, so the final text
                                                // of a column that fits is kept as is.
                                                bool flag27 = !DrawUtility.DoesViolateLayoutHeight(this.layoutArea, num + this.rowHeight);
                                                if (flag27)
                                                {
                                                    result = VerticalFlowTextRenderer.CharacterVisibility.InView;
                                                }
                                                else
                                                {
                                                    this.AdvanceToNextWordCharacterInColumn(ref characterIndex, ref num);
                                                    bool flag28 = characterIndex == -1;
                                                    if (flag28)
                                                    {
                                                        result = VerticalFlowTextRenderer.CharacterVisibility.InView;
                                                    }
                                                    else
                                                    {
                                                        result = VerticalFlowTextRenderer.CharacterVisibility.ReplacedWithEllipsis;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Looks up the index in the ranges. Because the ranges are stored in increasing order,
        /// reaching a range that starts after the index means no later range can hold it.
        /// </summary>
        private VerticalFlowTextRenderer.CharacterVisibility GetCharacterVisibilityEllipsisPath(int characterIndex)
        {
            using (List<CharacterRange>.Enumerator enumerator = this.EllipsisPathReplacements.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    CharacterRange current = enumerator.Current;
                    bool flag = characterIndex < current.First;
                    VerticalFlowTextRenderer.CharacterVisibility result;
                    if (flag)
                    {
                        result = VerticalFlowTextRenderer.CharacterVisibility.InView;
                        return result;
                    }
                    bool flag2 = characterIndex >= current.First && characterIndex < current.First + current.Length;
                    if (flag2)
                    {
                        result = VerticalFlowTextRenderer.CharacterVisibility.ReplacedWithEllipsis;
                        return result;
                    }
                }
            }
            return VerticalFlowTextRenderer.CharacterVisibility.InView;
        }

        /// <summary>
        /// Finds which characters of one line to hide behind an ellipsis so the end of a path stays
        /// visible. It walks back from the line's end, spending a row of height per displayed
        /// character. If the height runs out first, everything from the line start up to a ':' or
        /// '\\' at or before that point is hidden, keeping the separator and the tail; a separator
        /// in the first two characters is ignored. If a separator is reached first, the head is
        /// walked forward with the height left, and the range from where it runs out up to the
        /// separator is hidden. Returns (-1, -1) when nothing is hidden.
        /// </summary>
        private CharacterRange GetEllipsisPathReplacementForColumn(int firstCharacterIndexInColumn, int lastCharacterIndexInColumn)
        {
            float num = this.layoutArea.Height;
            for (int i = lastCharacterIndexInColumn; i >= firstCharacterIndexInColumn; i--)
            {
                char c = this.characters[i];
                bool flag = VerticalFlowTextRenderer.IsDisplayCharacter(c);
                if (flag)
                {
                    num -= this.rowHeight;
                    bool flag2 = num - this.rowHeight < 0f;
                    if (flag2)
                    {
                        while (i >= firstCharacterIndexInColumn + 2)
                        {
                            c = this.characters[i];
                            bool flag3 = VerticalFlowTextRenderer.IsEllipsisPathSeparator(c);
                            if (flag3)
                            {
                                return new CharacterRange(firstCharacterIndexInColumn, i - firstCharacterIndexInColumn);
                            }
                            i--;
                        }
                        break;
                    }
                    bool flag4 = VerticalFlowTextRenderer.IsEllipsisPathSeparator(c);
                    if (flag4)
                    {
                        int num2 = i;
                        for (i = firstCharacterIndexInColumn; i < num2 - 1; i++)
                        {
                            c = this.characters[i];
                            bool flag5 = VerticalFlowTextRenderer.IsDisplayCharacter(c);
                            if (flag5)
                            {
                                num -= this.rowHeight;
                                bool flag6 = num - this.rowHeight < 0f;
                                if (flag6)
                                {
                                    return new CharacterRange(i, num2 - i);
                                }
                            }
                        }
                        break;
                    }
                }
            }
            return new CharacterRange(-1, -1);
        }

        /// <summary>
        /// Start index of each newline-separated line: 0, plus the index after each '\n'. For
        /// example, "ab\ncd" gives 0 and 3.
        /// </summary>
        private List<int> GetFirstCharactersInColumns()
        {
            List<int> list = new List<int>();
            list.Add(0);
            for (int i = 0; i < this.characters.Length; i++)
            {
                bool flag = this.characters[i] == '\n';
                if (flag)
                {
                    list.Add(i + 1);
                }
            }
            return list;
        }

        /// <summary>
        /// Last item index of a column: the end of the list for the last column, otherwise one
        /// before the next column's first item, which is the column's own first index minus one
        /// when the column is empty.
        /// </summary>
        private int IndexOfLastLayoutItemInColumn(int columnIndex)
        {
            int result;
            bool flag = columnIndex == this.firstLayoutItemIndicesInColumns.Count - 1;
            if (flag)
            {
                result = this.characterLayoutItems.Count - 1;
            }
            else
            {
                result = this.firstLayoutItemIndicesInColumns[columnIndex + 1] - 1;
            }
            return result;
        }

        /// <summary>
        /// Carriage returns and newlines take no cell and add no height.
        /// </summary>
        private static bool IsDisplayCharacter(char character)
        {
            return character != '\r' && character != '\n';
        }

        /// <summary>
        /// Separators that EllipsisPath trimming keeps visible after the ellipsis.
        /// </summary>
        private static bool IsEllipsisPathSeparator(char character)
        {
            return character == ':' || character == '\\';
        }

        private static bool IsNonWordCharacter(char character)
        {
            return !VerticalFlowTextRenderer.IsWordCharacter(character);
        }

        /// <summary>
        /// Only tab, newline and space separate words; carriage returns and punctuation count as
        /// word characters.
        /// </summary>
        private static bool IsWordCharacter(char character)
        {
            bool result;
            switch (character)
            {
                case '\t':
                case '\n':
                case ' ':
                    result = false;
                    break;
                default:
                    result = true;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Places the current displayed character. A wrap first starts a new column, and if that
        /// start fails the layout ends without placing the character. Every character except a
        /// cut-off one goes to AddCurrentCharacterToLayout, and the next position always moves down
        /// one row, so later characters keep their places below cut-off or counted-only cells.
        /// </summary>
        private void LayoutCurrentCharacter()
        {
            bool flag = !VerticalFlowTextRenderer.IsDisplayCharacter(this.currentCharacter);
            if (!flag)
            {
                bool flag2 = this.currentCharacterVisibility == VerticalFlowTextRenderer.CharacterVisibility.WrappedToNextColumn && !this.BeginNextColumn();
                if (!flag2)
                {
                    try
                    {
                        bool flag3 = this.currentCharacterVisibility != VerticalFlowTextRenderer.CharacterVisibility.Cutoff;
                        if (flag3)
                        {
                            this.AddCurrentCharacterToLayout();
                        }
                    }
                    finally
                    {
                        this.nextCharacterLocation.Y += this.rowHeight;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the layout loop once, from the constructor. A start X of minus one column width
        /// makes the first BeginNextColumn land at 0 and register column 0.
        /// </summary>
        private void PerformLayout()
        {
            this.nextCharacterLocation = new PointF(-this.columnWidth, 0f);
            bool flag = !this.BeginNextColumn();
            if (!flag)
            {
                this.currentCharacterIndex = 0;
                while (!this.terminateLayout && this.currentCharacterIndex < this.characters.Length)
                {
                    this.currentCharacter = this.characters[this.currentCharacterIndex];
                    this.ProcessCurrentCharacter();
                    // PostProcessCurrentCharacter may move currentCharacterIndex forward, to the
                    // next newline or to the end of an ellipsis range, so the increment below
                    // steps past what it consumed.
                    this.PostProcessCurrentCharacter();
                    this.currentCharacterIndex++;
                }
                // With clipping on, the size never exceeds a positive layout width or height.
                bool isClippingEnabled = this.IsClippingEnabled;
                if (isClippingEnabled)
                {
                    bool flag2 = this.layoutArea.Height > 0f;
                    if (flag2)
                    {
                        this.overallSize.Height = Math.Min(this.overallSize.Height, this.layoutArea.Height);
                    }
                    bool flag3 = this.layoutArea.Width > 0f;
                    if (flag3)
                    {
                        this.overallSize.Width = Math.Min(this.overallSize.Width, this.layoutArea.Width);
                    }
                }
                // Alignment runs last because it needs the final height.
                this.AdjustColumnAlignments();
            }
        }

        /// <summary>
        /// Builds the ordered ranges for EllipsisPath with one search per newline-separated line.
        /// With zero height the list stays empty.
        /// </summary>
        private void PopulateEllipsisPathReplacements()
        {
            this.ellipsisPathReplacements = new List<CharacterRange>();
            bool flag = this.layoutArea.Height == 0f;
            if (!flag)
            {
                List<int> firstCharactersInColumns = this.GetFirstCharactersInColumns();
                for (int i = 0; i < firstCharactersInColumns.Count; i++)
                {
                    int num = firstCharactersInColumns[i];
                    int lastCharacterIndexInColumn;
                    bool flag2 = i == firstCharactersInColumns.Count - 1;
                    if (flag2)
                    {
                        lastCharacterIndexInColumn = this.characters.Length - 1;
                    }
                    else
                    {
                        // Going two back from the next line's start skips the newline itself.
                        lastCharacterIndexInColumn = firstCharactersInColumns[i + 1] - 2;
                    }
                    CharacterRange ellipsisPathReplacementForColumn = this.GetEllipsisPathReplacementForColumn(num, lastCharacterIndexInColumn);
                    bool flag3 = ellipsisPathReplacementForColumn.First != -1;
                    if (flag3)
                    {
                        this.ellipsisPathReplacements.Add(ellipsisPathReplacementForColumn);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the result of the character just processed. Cut-off characters skip to the next
        /// line. Ellipses skip either the rest of their EllipsisPath range or the rest of the line.
        /// With wrapping, an in-view character whose next cell would start past the height moves
        /// the layout to a new column right away.
        /// </summary>
        private void PostProcessCurrentCharacter()
        {
            VerticalFlowTextRenderer.CharacterVisibility visibility = this.currentCharacterVisibility;
            bool flag;
            switch (visibility)
            {
                case VerticalFlowTextRenderer.CharacterVisibility.InView:
                    break;
                case VerticalFlowTextRenderer.CharacterVisibility.Cutoff:
                    this.ProcessNextNewLine();
                    return;
                case VerticalFlowTextRenderer.CharacterVisibility.ReplacedWithEllipsis:
                    flag = (this.trimming == StringTrimming.EllipsisPath);
                    if (flag)
                    {
                        // Stops on the last index of the range, so the loop increment moves to the
                        // first shown character after it.
                        while (this.currentCharacterIndex < this.characters.Length)
                        {
                            bool flag2 = this.GetCharacterVisibilityEllipsisPath(this.currentCharacterIndex + 1) != VerticalFlowTextRenderer.CharacterVisibility.ReplacedWithEllipsis;
                            bool flag3 = flag2;
                            if (flag3)
                            {
                                break;
                            }
                            this.currentCharacterIndex++;
                        }
                    }
                    else
                    {
                        this.ProcessNextNewLine();
                    }
                    return;
                default:
                    return;
            }
            flag = (this.wrappingEnabled && DrawUtility.DoesViolateLayoutHeight(this.layoutArea, this.nextCharacterLocation.Y + 1f));
            if (flag)
            {
                this.BeginNextColumn();
            }
        }

        /// <summary>
        /// Decides the fate of a space before it is laid out, then repeats through the finally
        /// block while the result keeps changing. Cut-off spaces become counted-only. A space whose
        /// following word must wrap becomes counted-only and sets forceNewColumnForWrapping, so the
        /// space takes no cell and the next character starts the new column.
        /// </summary>
        private void PreProcessSpaceCharacter()
        {
            VerticalFlowTextRenderer.CharacterVisibility characterVisibility = this.currentCharacterVisibility;
            try
            {
                VerticalFlowTextRenderer.CharacterVisibility visibility = this.currentCharacterVisibility;
                switch (visibility)
                {
                    case VerticalFlowTextRenderer.CharacterVisibility.InView:
                    {
                        // Unless trailing spaces are measured, a space is tested against the word
                        // after it; a space at the top of a column is kept.
                        bool flag = !this.ShouldMeasureTrailingSpaces;
                        if (flag)
                        {
                            bool flag2 = this.nextCharacterLocation.Y == 0f;
                            if (flag2)
                            {
                                return;
                            }
                            int num = this.currentCharacterIndex;
                            float num2 = this.nextCharacterLocation.Y + this.rowHeight;
                            this.AdvanceToNextWordCharacterInColumn(ref num, ref num2);
                            // A space with no word after it in the column is counted but takes no
                            // cell, so trailing spaces do not lengthen the column.
                            bool flag3 = num == -1;
                            if (flag3)
                            {
                                this.currentCharacterVisibility = VerticalFlowTextRenderer.CharacterVisibility.CutoffButIncludedInCharacterCount;
                                return;
                            }
                            // The next word is tested at its own top as the following word in the
                            // column. Any result other than InView replaces the space's result and
                            // is mapped again by the recursive call.
                            VerticalFlowTextRenderer.CharacterVisibility nextWordVisibility = this.GetCharacterVisibility(num, this.currentWordIndexInColumn + 1, num2 - this.rowHeight);
                            bool flag4 = nextWordVisibility == VerticalFlowTextRenderer.CharacterVisibility.InView;
                            if (flag4)
                            {
                                return;
                            }
                            this.currentCharacterVisibility = nextWordVisibility;
                        }
                        break;
                    }
                    case VerticalFlowTextRenderer.CharacterVisibility.Cutoff:
                        this.currentCharacterVisibility = VerticalFlowTextRenderer.CharacterVisibility.CutoffButIncludedInCharacterCount;
                        break;
                    case VerticalFlowTextRenderer.CharacterVisibility.CutoffButIncludedInCharacterCount:
                    case VerticalFlowTextRenderer.CharacterVisibility.ReplacedWithEllipsis:
                        break;
                    case VerticalFlowTextRenderer.CharacterVisibility.WrappedToNextColumn:
                        this.forceNewColumnForWrapping = true;
                        this.currentCharacterVisibility = VerticalFlowTextRenderer.CharacterVisibility.CutoffButIncludedInCharacterCount;
                        break;
                }
            }
            finally
            {
                // The recursion stops once a pass leaves the result unchanged, which counted-only
                // and ellipsis results always do.
                bool flag5 = this.currentCharacterVisibility != characterVisibility;
                if (flag5)
                {
                    this.PreProcessSpaceCharacter();
                }
            }
        }

        /// <summary>
        /// Handles one character. It updates the word index first, because visibility depends on
        /// it, then computes visibility. A newline starts the next column and is counted, a
        /// carriage return is only counted, a tab returns at once, and a space is pre-processed
        /// before it reaches LayoutCurrentCharacter with all other characters.
        /// </summary>
        private void ProcessCurrentCharacter()
        {
            VerticalFlowTextRenderer.UpdateWordStatus(this.currentCharacter, ref this.currentWordIndexInColumn, ref this.doesNextWordCharacterStartNewWord);
            this.currentCharacterVisibility = this.GetCharacterVisibility(this.currentCharacterIndex, this.currentWordIndexInColumn, this.nextCharacterLocation.Y);
            char c = this.currentCharacter;
            switch (c)
            {
                case '\t':
                    return;

                case '\n':
                    this.ProcessNewLineCharacter(true);
                    return;

                case '\r':
                    this.charactersFittedCount++;
                    return;

                case ' ':
                    this.PreProcessSpaceCharacter();
                    break;
            }
            this.LayoutCurrentCharacter();
        }

        /// <summary>
        /// Removes '&amp;' prefixes unless NoPrefix is set; DrawString adds them back per
        /// character, and AddCurrentCharacterToLayout counts them.
        /// </summary>
        private void ProcessMnemonicCharacters()
        {
            bool flag = (this.textFormatFlags & TextFormatFlags.NoPrefix) == TextFormatFlags.NoPrefix;
            if (!flag)
            {
                // Each '&' is removed and the index of the character after it is recorded; i--
                // re-checks that position. In "&&x", only the first is removed and 0 is recorded,
                // so the remaining '&' is kept and drawn as a literal '&'.
                List<char> list = new List<char>(this.characters);
                for (int i = 0; i < list.Count; i++)
                {
                    bool flag2 = list[i] == '&';
                    if (flag2)
                    {
                        list.RemoveAt(i);
                        this.mnemonicCharacterIndices.Add(i);
                        bool flag4 = i < list.Count && list[i] == '&';
                        if (!flag4)
                        {
                            i--;
                        }
                    }
                }
                // The array is replaced only when something was removed.
                bool flag3 = list.Count == this.characters.Length;
                if (!flag3)
                {
                    this.characters = list.ToArray();
                }
            }
        }

        /// <summary>
        /// Closes the current column, making sure it is counted even when empty so a blank line
        /// still takes a column of width. It optionally counts the newline, then starts the next
        /// column.
        /// </summary>
        private void ProcessNewLineCharacter(bool includeNewLineInCharacterCount)
        {
            this.VerifyCurrentColumnIsIncludedInLayout();
            bool flag = includeNewLineInCharacterCount;
            if (flag)
            {
                this.charactersFittedCount++;
            }
            bool flag2 = !this.BeginNextColumn();
            if (flag2)
            {
                this.terminateLayout = true;
            }
        }

        /// <summary>
        /// Skips to the next newline at or after the current index and starts a new column there,
        /// without counting the skipped characters or the newline. With no newline left, the index
        /// reaches the end and the main loop stops.
        /// </summary>
        private void ProcessNextNewLine()
        {
            while (this.currentCharacterIndex < this.characters.Length)
            {
                bool flag = this.characters[this.currentCharacterIndex] == '\n';
                if (flag)
                {
                    this.ProcessNewLineCharacter(false);
                    break;
                }
                this.currentCharacterIndex++;
            }
        }

        /// <summary>
        /// Advances the word index when a word character follows a word break, or on a character
        /// that forces a new word. Example for "ab (c" starting from -1: 'a' gives 0, 'b' keeps 0,
        /// the space marks a break, '(' gives 1, and 'c' stays in word 1.
        /// </summary>
        private static void UpdateWordStatus(char character, ref int wordIndexInColumn, ref bool doesNextWordCharacterStartNewWord)
        {
            bool flag = (doesNextWordCharacterStartNewWord && VerticalFlowTextRenderer.IsWordCharacter(character)) || VerticalFlowTextRenderer.DoesCharacterForceNewWord(character);
            if (flag)
            {
                wordIndexInColumn++;
            }
            doesNextWordCharacterStartNewWord = VerticalFlowTextRenderer.DoesNextWordCharacterStartNewWord(character);
        }

        /// <summary>
        /// Counts the current column once: it adds one column width to the overall width and makes
        /// the height at least one row.
        /// </summary>
        private void VerifyCurrentColumnIsIncludedInLayout()
        {
            bool flag = this.currentColumnHasBeenAddedToOverallArea;
            if (!flag)
            {
                this.currentColumnHasBeenAddedToOverallArea = true;
                this.columnCount++;
                this.overallSize.Width = this.overallSize.Width + this.columnWidth;
                this.overallSize.Height = Math.Max(this.rowHeight, this.overallSize.Height);
            }
        }
    }
}
