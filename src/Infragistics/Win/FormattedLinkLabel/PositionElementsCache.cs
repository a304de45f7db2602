using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using System.Drawing.Text;
using System.Windows.Forms.VisualStyles;
using System.Linq;

namespace Infragistics.Win.FormattedLinkLabel
{
	internal class PositionElementsCache : IDisposable
	{
		#region PositionElementsCache class

        internal const int MAX_MEASURECHARACTERRANGES_LENGTH = 32000;
        
        // JM 03-30-2009 Set these percentages so the rendering matches GDI+ rendering.
        internal static float FONT_VARIANT_POSITION_SIZE_PERCENTAGE = 0.66f;
        internal static float FONT_VARIANT_POSITION_SUBSCRIPT_OFFSET_PERCENTAGE = 0.141f;
        internal static float FONT_VARIANT_POSITION_SUPERSCRIPT_OFFSET_PERCENTAGE = 0.330f;

		private System.Drawing.Graphics graphics;
        private bool releaseGraphicsOnDispose;
        private bool isGraphicsFromEditorOwner;
		private System.Drawing.Font baseFont;
        private IFormattedLinkLabelOwner owner;
		private System.Drawing.StringFormat measureTextStringFormat;

		internal AppearanceData DefaultAppearanceData;
        private FormattedTextEditInfo editInfo;
        private TextSmoothingModeSetter textSmoothingModeSetter;
		internal PositionElementsInfo.TextTrimmingInfo textTrimmingInfo;

		/// <summary>
		/// Applies the text smoothing mode of the nodes to the graphics and restores the original rendering hint.
		/// </summary>
		internal struct TextSmoothingModeSetter
		{
			private NodeText lastNode;
			private System.Drawing.Text.TextRenderingHint origTextRenderingHint;
			private bool restoreTextRenderingHint;
			private TextSmoothingMode lastTextSmoothingMode;
			private TextSmoothingMode editorTextSmoothingMode;
			private System.Drawing.Graphics graphics;

			internal TextSmoothingModeSetter(IFormattedLinkLabelOwner owner, System.Drawing.Graphics g)
			{
				this.graphics = g;
				this.lastNode = null;
				this.origTextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
				this.restoreTextRenderingHint = false;
				this.lastTextSmoothingMode = TextSmoothingMode.Default;

				LinkEditorInfo editor = owner as LinkEditorInfo;
				this.editorTextSmoothingMode = editor == null ? TextSmoothingMode.Default : editor.Editor.TextSmoothingMode;
			}

			internal void InitializeTextSmoothingMode(NodeText n)
			{
				// Work is skipped when the same node is set again. A node's Default mode falls
				// back to the editor's mode.
				if (this.lastNode != n)
				{
					this.lastNode = n;

                    TextSmoothingMode mode = n.TextSmoothingMode;
                    if (mode == TextSmoothingMode.Default)
                        mode = this.editorTextSmoothingMode;

                    this.InitializeTextSmoothingMode(mode);
				}
			}

			private void InitializeTextSmoothingMode(TextSmoothingMode mode)
			{
				// Nothing changes on the graphics until a mode other than Default or
				// SystemSettings is seen. At that point the original hint is saved once for the
				// later restore.
				if (this.lastTextSmoothingMode != mode)
				{
					if (!this.restoreTextRenderingHint)
					{
						if (mode == TextSmoothingMode.Default || mode == TextSmoothingMode.SystemSettings)
							return;

						this.origTextRenderingHint = this.graphics.TextRenderingHint;
						this.restoreTextRenderingHint = true;
					}

					this.lastTextSmoothingMode = mode;

					if (this.graphics != null)
						this.graphics.TextRenderingHint = mode == TextSmoothingMode.AntiAlias ? TextRenderingHint.AntiAlias : origTextRenderingHint;
				}
			}

			public void RestoreTextSomoothingMode()
			{
				if (this.restoreTextRenderingHint && this.graphics != null)
					this.graphics.TextRenderingHint = this.origTextRenderingHint;
			}
		}

        #region FontDimensions

        internal class FontDimensions
        {
            private int ascent;     // # of pixels between the BaseLine and the top of the bounding rectangle
            private int descent;    // # of pixels between the BaseLine and the bottom of the bounding rectangle including internal leading
            private bool disposeFont;
            private int height;

            public FontDimensions(int height, int descent, int ascent, bool disposeFont)
            {
                this.height = height;
                this.descent = descent;
                this.ascent = ascent;
                this.disposeFont = disposeFont;
            }

            public int Ascent { get { return this.ascent; } }
            public int Descent { get { return this.descent; } }
            public bool DisposeFont { get { return this.disposeFont; } }
            public int Height { get { return this.height; } }
        }

        #endregion // FontDimensions

        #region MeasureTextCacheInfo

        /// <summary>
        /// Class that stores cached measure text info used when caching perform the calculation.
        /// </summary>
        private class MeasureTextCacheInfo
        {
            private Font font;
            private string text;
            private TextFormatFlags textFormatFlags;

            public MeasureTextCacheInfo(string text, Font font, TextFormatFlags textFormatFlags)
            {
                this.text = text;
                this.font = font;
                this.textFormatFlags = textFormatFlags;
            }

            public override bool Equals(object obj)
            {
                MeasureTextCacheInfo other = obj as MeasureTextCacheInfo;
                if (other == null)
                    return false;

                if (this.text != other.text)
                    return false;

                if (this.textFormatFlags != other.textFormatFlags)
                    return false;

                if (!this.font.Equals(other.font))
                    return false;

                return true;
            }

            public override int GetHashCode()
            {
                // Hash and Equals use the same three fields. A null text or font throws here.
                return text.GetHashCode() ^ textFormatFlags.GetHashCode() ^ font.GetHashCode();
            }
        }

        #endregion // MeasureTextCacheInfo

        private Dictionary<Font, FontDimensions> cachedFontDimensions = new Dictionary<Font, FontDimensions>();
        private Dictionary<NodeBase, Font> fontCache;
        private List<Font> fontsToDispose;
        private Dictionary<NodeBase, Font> fontInvariantCache;

        internal const int MAX_MEASURE_PARTS = 32;
        private Dictionary<MeasureTextCacheInfo, Size> cacheMeasuredText = new Dictionary<MeasureTextCacheInfo, Size>();

        private TextFormatFlags cachedMeasureTextTextFormatFlags;
        private bool cachedMeasureTextUseGdi;
        private bool? cachedUseThemedText;
        private bool isCreatedForEditInfoCaching;

        public PositionElementsCache(IFormattedLinkLabelOwner owner, System.Drawing.Graphics graphics)
        {
            this.Initialize(owner, graphics, false, null);
        }

        public PositionElementsCache(IFormattedLinkLabelOwner owner, UIElement containerElem)
            : this(owner, containerElem, false)
        {
        }

        /// <summary>
        /// Internal constructor that initializes the instance from a owner and an cache locator. From the cacheLocator, 
        /// either the cached Graphics or cached Control will be used.
        /// </summary>
        /// <param name="isForEditInfoCaching">Indicates if being called during the initial cache editInfo caching process where measure text is cached.</param>
        public PositionElementsCache(IFormattedLinkLabelOwner owner, UIElement containerElem, bool isForEditInfoCaching)
        {
            this.isCreatedForEditInfoCaching = isForEditInfoCaching;

            FormattedTextEditInfo ei = null;
            // Edit info is used only when the enclosing element is in edit mode and owns that edit
            // info.
            FormattedLinkEmbeddableUIElement formattedLabelElem = (FormattedLinkEmbeddableUIElement)containerElem.GetAncestor(typeof(FormattedLinkEmbeddableUIElement));
            if (formattedLabelElem != null && formattedLabelElem.IsInEditMode)
            {
                FormattedTextEditInfo embeddableElemEditInfo = formattedLabelElem.EditInfo;
                if (embeddableElemEditInfo != null && formattedLabelElem == embeddableElemEditInfo.EmbeddableElem)
                    ei = embeddableElemEditInfo;
            }


			System.Drawing.Graphics g = null;
            isGraphicsFromEditorOwner = false;
            LinkEditorInfo editorOwner = owner as LinkEditorInfo;
            if (editorOwner != null)
            {
                // The editor owner's cached graphics is preferred, and that flag routes the
                // release back to the same owner in Dispose.
                g = editorOwner.Owner.GetCachedGraphics(editorOwner.OwnerContext);
                if (g != null)
                    isGraphicsFromEditorOwner = true;
            }
            if (g == null)
            {
                g = DrawUtility.GetCachedGraphics(containerElem.Control);
            }
            this.Initialize(owner, g, true, ei);
        }

        private void Initialize(IFormattedLinkLabelOwner owner, System.Drawing.Graphics graphics, bool releaseGraphicsOnDispose, FormattedTextEditInfo editInfo)
        {
            this.owner = owner;
            this.graphics = graphics;
            this.releaseGraphicsOnDispose = releaseGraphicsOnDispose;
			
            this.baseFont = owner.BaseFont;
			this.measureTextStringFormat = null;

            this.editInfo = editInfo;

			ResolveAppearanceContext context = new ResolveAppearanceContext(this.owner, this.baseFont);

			this.DefaultAppearanceData = new AppearanceData();

			this.owner.ResolveAppearance(ref this.DefaultAppearanceData, ref context);

			this.textSmoothingModeSetter = new TextSmoothingModeSetter(this.owner, this.graphics);

            this.InitializeTextTrimmingInfo();
        }

        internal bool IsInEditMode
        {
            get { return editInfo != null; }
        }

		private void InitializeTextTrimmingInfo()
		{
			// AS 3/2/07 Edit mode support
			TextTrimming tt = this.TextTrimmingResolved;

			if (TextTrimming.None != tt)
			{
				this.textTrimmingInfo = new PositionElementsInfo.TextTrimmingInfo(tt);
			}
		}

		/// <summary>
		/// Return trimming that is used to actually trim the text
		/// </summary>
		private TextTrimming TextTrimmingResolved
		{
			get
			{
				TextTrimming tt = this.DefaultAppearanceData.TextTrimming;
				switch (tt)
				{
					case TextTrimming.Character:
					case TextTrimming.EllipsisCharacter:
					case TextTrimming.EllipsisWord:
					case TextTrimming.Word:
					case TextTrimming.NoneWithLineLimit:
					case TextTrimming.CharacterWithLineLimit:
					case TextTrimming.EllipsisCharacterWithLineLimit:
					case TextTrimming.EllipsisWordWithLineLimit:
					case TextTrimming.WordWithLineLimit:
					
						// AS 3/2/07 Edit mode support
						if (this.IsInEditMode)
							tt = TextTrimming.None;

						// if the editor has a scrollbar don't trim
						//
						LinkEditorInfo editorInfo = this.owner as LinkEditorInfo;
						if (editorInfo != null && 
							editorInfo.Editor != null &&
							ScrollBarDisplayStyle.Never != editorInfo.Editor.ScrollBarDisplayStyle)
							tt = TextTrimming.None;
						break;

					default:
						tt = TextTrimming.None;
						break;
				}

				return tt;
			}
		}

        internal void InitializeTextSmoothingMode(NodeText n)
		{
			this.textSmoothingModeSetter.InitializeTextSmoothingMode(n);
		}

		public void Dispose()
		{
            if (this.measureTextStringFormat != null)
            {
                this.measureTextStringFormat.Dispose();
                this.measureTextStringFormat = null;
            }

			// The text hint is restored before the graphics is released, and the fonts are
			// disposed only after the release.
			if (this.graphics != null)
			{
				this.textSmoothingModeSetter.RestoreTextSomoothingMode();

                if ( this.releaseGraphicsOnDispose )
                {
                    if ( this.isGraphicsFromEditorOwner )
                    {
                        LinkEditorInfo editorOwner = this.owner as LinkEditorInfo;
                        if ( editorOwner != null )
                        {
                            editorOwner.Owner.ReleaseCachedGraphics(this.graphics);
                            // Clearing the reference stops the second release through DrawUtility.
                            this.graphics = null;
                        }
                    }
                
                    if ( null != this.graphics )
                        DrawUtility.ReleaseCachedGraphics(this.graphics);
                }

				this.graphics = null;

				// JM 09-15-06 Dispose of fonts after releasing graphics object -  this fixes fonts not disposing properly.
				if (this.fontsToDispose != null)
				{
					// AS 10/20/07 optimization
					int count = this.fontsToDispose.Count - 1;
					for(; count >= 0; count--)
						this.fontsToDispose[count].Dispose();
				}
				this.fontsToDispose = null;
				this.fontCache = null;
				this.fontInvariantCache = null;
			}

			if (this.cachedFontDimensions != null)
			{
				foreach (KeyValuePair<Font, FontDimensions> dim in this.cachedFontDimensions)
				{
					// Only fonts marked for disposal in FontDimensions are disposed here. The
					// others are owned elsewhere.
					if (dim.Value.DisposeFont)
						dim.Key.Dispose();
				}

				this.cachedFontDimensions.Clear();
			}
		}

		internal System.Drawing.Font BaseFont
		{
			get { return this.baseFont; }
		}

		internal System.Drawing.Graphics Graphics
		{
			get { return this.graphics; }
		}

        /// <summary>
        /// Returns the owner of the instance.
        /// </summary>
        public IFormattedLinkLabelOwner Owner
        {
            get { return this.owner; }
        }

		internal static System.Drawing.StringFormat CreateStringFormat(bool forDrawing)
		{
			System.Drawing.StringFormat format = (System.Drawing.StringFormat)System.Drawing.StringFormat.GenericTypographic.Clone();

			// The EmbeddableUIElement.OnMeasureStart method which measures the label element in EmbeddableWindowedHtmlElement performs 
			// its own operations to trim/hyphenate/justify the layout based on the specified width.  If our PositionElementsCache measure operations
			// hyphenate or justify, this will cause the layout recalculations to be thrown off (like text on the left portion of html being 
			// clipped despite having autoSize enabled.
			// Until the Editor is adjusted to not do these things, don't perform these operations in MeasureCharacterRanges call.
			//
			// Don't let the StringFormat do any additional text justification - this is done in the GetLayoutParts methods.

			StringFormatFlags sff = format.FormatFlags;
			// These flags stop GDI+ wrapping, trimming, justifying or limiting lines, since layout
			// breaks the text itself.
			sff |= StringFormatFlags.MeasureTrailingSpaces;  // make sure that trailing whitespace is included in measurements
			sff |= StringFormatFlags.NoWrap; // prevent any extra word wrapping from occuring - GDI+ will break characters on words, but we do our own breaking.
			sff &= ~StringFormatFlags.LineLimit;   // don't apply any vertical line limit
			sff |= StringFormatFlags.NoClip;

			format.FormatFlags = sff;
			format.Alignment = System.Drawing.StringAlignment.Near;
			format.Trimming = System.Drawing.StringTrimming.None;

			return format;
		}

		internal System.Drawing.StringFormat MeasureTextStringFormat
		{
			get
			{
				// The StringFormat is created on first use. The edit info caching instance
				// captures its flags and GDI choice here once, so GetMeasureTextTextFormatFlags
				// and GetMeasureTextUseGdi must read this property before the cached fields.
				if (this.measureTextStringFormat == null)
				{
					this.measureTextStringFormat = PositionElementsCache.CreateStringFormat(false);

                    if (this.isCreatedForEditInfoCaching)
                    {
                        this.cachedMeasureTextTextFormatFlags = GetTextFormatFlags(this.measureTextStringFormat);
                        this.cachedMeasureTextUseGdi = this.UseGDIOrThemedHelper(this.measureTextStringFormat);
                    }
				}

				return this.measureTextStringFormat;
			}
		}

        /// <summary>
        /// If not already equal, returns a new array of a subset of the passed in array.
        /// </summary>
        private static CharacterRange[] GetSubRangesHelper(CharacterRange[] arr, int len)
        {
            // The same array is returned when no trimming is needed, so callers must not keep it
            // across batches.
            if (len == arr.Length)
                return arr;

            CharacterRange[] newArr = new CharacterRange[len];
            for (int i = 0; i < newArr.Length; i++)
                newArr[i] = arr[i];

            return newArr;
        }

        /// <summary>
        /// Measures the passed in array of parts and populates the widths array.
        /// </summary>
        internal void ReMeasureParts(string text, int[] parts, float[] widths, int partStartIndex, int partEndIndex,
            Font font, out float lineHeight)
        {
            RectangleF measurableLayoutRect = new RectangleF(0, 0, float.MaxValue, float.MaxValue);
            float calculatedLineHeight = 0.0f;
            Graphics graphics = this.Graphics;
            StringFormat sf = this.MeasureTextStringFormat;
            TextFormatFlags tff = GetMeasureTextTextFormatFlags();
            bool useGDIOrThemed = GetMeasureTextUseGdi();

            // Parts are measured in batches of at most MAX_MEASURE_PARTS ranges, so one pass never
            // hands more than 32 ranges to SetMeasurableCharacterRanges. The array is reused for
            // every batch, and the last batch is trimmed by GetSubRangesHelper.
            CharacterRange[] ranges = new CharacterRange[Math.Min((1 + partEndIndex) - partStartIndex, MAX_MEASURE_PARTS)];

            // iStart is one-based over the parts boundaries. Part k runs from parts[k] to
            // parts[k+1], and its width goes to widths[k]. Example: parts {0,5,9}, start 0, end 1
            // gives ranges (0,5) and (5,4) measured from the substring starting at parts[0].
            for (int iStart = 1 + partStartIndex; iStart <= 1 + partEndIndex; iStart += ranges.Length)
            {
                // Every range in a batch is relative to pSubStart, the first boundary of the
                // batch. This keeps the offsets valid for the substring cut out below, not for the
                // whole text.
                int pSubStart = parts[iStart - 1];
                int j;
                for (j = 0; j < ranges.Length && iStart + j <= 1 + partEndIndex; j++)
                {
                    int nextStart = parts[iStart + j - 1];
                    ranges[j] = new CharacterRange(nextStart - pSubStart, parts[iStart + j] - nextStart);
                }
                CharacterRange[] newRanges = GetSubRangesHelper(ranges, j);
                if (newRanges != null && newRanges.Length > 0)
                {
                    // The substring covers exactly the batch, from the start of its first range to
                    // the end of its last range.
                    int partsLength = newRanges[newRanges.Length - 1].First + newRanges[newRanges.Length - 1].Length;
                    string s = Parser.Substring(text, pSubStart, partsLength);
                    RectangleF[] sizes;
                    if (useGDIOrThemed)
                    {
                        sizes = MeasureCharacterRangesGDI(s, font, tff, newRanges);
                    }
                    else
                    {
                        // JM 3-24-07 - If the last character in the text is trailing whitespace then append a temporary character 
                        // so that the parts measure text method is not affected by trailing whitespace.
                        if (Parser.IsWhiteSpace(s, (s.Length - 1)))
                            s += "h";

                        sf.SetMeasurableCharacterRanges(newRanges);

                        Region[] regions = graphics.MeasureCharacterRanges(s, font, measurableLayoutRect, sf);

                        sizes = new RectangleF[regions.Length];

                        for (j = 0; j < regions.Length; j++)
                        {
                            Region region = regions[j];
                            sizes[j] = region.GetBounds(graphics);
                            region.Dispose();
                        }

                        // Regions come back in range order, but they are sorted by X so widths can
                        // be worked out as differences of right edges. This depends on the ranges
                        // being contiguous and moving left to right.
                        sizes = sizes.OrderBy(a => a.X).ToArray();
                    }

                    float w = 0;
                    for (j = 0; j < sizes.Length; j++)
                    {
                        RectangleF rect = sizes[j];
                        // Each part's width is its right edge minus the sum of the widths before
                        // it in this batch. Example: right edges 10 and 25 give widths 10 and 15.
                        float rectWidth = rect.Right - w;

                        // When the string ends with a whitespace, the last part returned by MeasureParts
                        // doesn't include the whitespace. Instead it simply contains the string with
                        // rest of the whitespace characters removed. For example teh string 
                        // "Google Mail: Stor     " returns "Google Mail: Stor" as the last part.
                        // We remeasure that last part and get it's width and for some reason we
                        // get 0 back when the part contain just one whitespace character and nothing
                        // else and which ends up clipping off that last character. 
                        // 
                        if (rectWidth <= 0 && j == sizes.Length - 1)
                        {
                            // The fallback width is the average width per character so far.
                            // Example: w = 30 over 6 characters before the last range gives 5.
                            if (j > 0)
                                rectWidth = w / (newRanges[j].First - newRanges[0].First);
                            // This is the last fallback when no prior width exists, such as a
                            // batch of only whitespace. It uses a fixed fraction of the font
                            // height, for example 20 / 2.5 = 8.
                            if (rectWidth <= 0)
                                rectWidth = font.Height / 2.5f;
                        }

                        widths[iStart + j - 1] = rectWidth;
                        w += rectWidth;
                        calculatedLineHeight = Math.Max(calculatedLineHeight, rect.Height);
                    }
                }
            }
            lineHeight = calculatedLineHeight;
        }

        /// <summary>
        /// Measures the specified text in all of the parts provided.
        /// </summary>
        /// <param name="text">Text to cache the parts for.</param>
        /// <param name="parts">Individual parts used to measure.</param>
        /// <param name="font">Font used for measurements.</param>
        /// <param name="lineHeight">The height of the line.</param>
        /// <returns>Float array with the width of each individual part.</returns>
        internal float[] MeasureParts(string text, int[] parts, Font font, out float lineHeight)
        {
            // Parts holds boundaries, so n boundaries give n - 1 widths. Parts must have at least
            // two entries, or the array length goes negative.
            float[] widths = new float[parts.Length - 1];
            this.ReMeasureParts(text, parts, widths, 0, parts.Length - 2, font, out lineHeight);

            return widths;
        }

        /// <summary>
        /// Returns the GdiDrawStringFlags from the Editor's LayoutContext if one exists; otherwise,
        /// utilizes the Editor's GlobalGdiDrawStringFlags.  This is done so that drawing doesn't need
        /// to make the call to LayoutContext.OwningEditor each time it needs to check the 
        /// GdiDrawStringFlags value.
        /// </summary>
        internal GdiDrawStringFlags GetGDIDrawStringFlags()
        {
            return GetGDIDrawStringFlags(this.Owner);
        }

        /// <summary>
        /// Returns whether GDI or ThemedText should be used based on the gdiDrawStringFlags and StringFormat passed in.
        /// </summary>
        internal bool UseGDIOrThemedHelper()
        {
            return this.GetMeasureTextUseGdi();
        }

        /// <summary>
        /// Returns whether THEMEDTEXT should be used based on the gdiDrawStringFlags and StringFormat passed in.
        /// </summary>
        internal bool UseGDIOrThemedHelper(StringFormat sf)
        {
            return UseGDIOrThemedHelper(this.GetGDIDrawStringFlags(), sf);
        }

        /// <summary>
        /// Returns whether GDI or THEMEDTEXT should be used based on the information within an object's FormattedTextUIStateInfo object.
        /// </summary>
        internal static bool UseGDIOrThemedHelper(FormattedTextUIStateInfo info, StringFormat sf)
        {
            return UseGDIOrThemedHelper(GetGDIDrawStringFlags(info.Owner), sf);
        }


        /// <summary>
        /// Returns whether GDI or THEMEDTEXT should be used based on the gdiDrawStringFlags and StringFormat passed in.
        /// </summary>
        internal static bool UseGDIOrThemedHelper(GdiDrawStringFlags gdiDrawStringFlags, StringFormat sf)
        {
            // Any format that GDI+ is not required for goes to GDI or themed text. Otherwise
            // themed text is used only when the themed flags are set.
            if (DrawUtility.UseGDIPlusHelper(gdiDrawStringFlags, sf))
                return UseThemedText(gdiDrawStringFlags);
            else
                return true;
        }

        /// <summary>
        /// Returns the GdiDrawStringFlags from the Editor's LayoutContext if one exists; otherwise,
        /// utilizes the Editor's GlobalGdiDrawStringFlags.  This is done so that drawing doesn't need
        /// to make the call to LayoutContext.OwningEditor each time it needs to check the 
        /// GdiDrawStringFlags value.
        /// </summary>
        internal static GdiDrawStringFlags GetGDIDrawStringFlags(IFormattedLinkLabelOwner owner)
        {
            return owner.GdiDrawStringFlags;
        }

        internal bool UseThemedText()
        {
            // The result is kept only for the edit info caching instance. Other instances
            // recompute it on every call.
            if (this.cachedUseThemedText != null)
                return this.cachedUseThemedText.Value;

            bool uset = UseThemedText(this.owner);

            if (this.isCreatedForEditInfoCaching)
                this.cachedUseThemedText = uset;

            return uset;
        }

        internal static bool UseThemedText(IFormattedLinkLabelOwner owner)
        {
            // JM 06-23-08 SC Optimization - Check if OS version is vista...this will prevent multiple calls to OSFeature.Version 
            if (!Utilities.IsVista)
                return false;

            GdiDrawStringFlags flags = GetGDIDrawStringFlags(owner);

            return ((flags & GdiDrawStringFlags.Themed) != 0) ||
                ((flags & GdiDrawStringFlags.ThemedWithGlow) != 0);
        }

        /// <summary>
        /// Helper method that returns whether Themed Text should be used as defined by the GdiDrawStringFlags
        /// passed in. True is returned if the Themed or ThemedWithGlow flags are set.
        /// </summary>
        internal static bool UseThemedText(GdiDrawStringFlags flags)
        {
            return (((flags & GdiDrawStringFlags.Themed) != 0) ||
                    ((flags & GdiDrawStringFlags.ThemedWithGlow) != 0));
        }

        internal static TextFormatFlags GetTextFormatFlags(StringFormat sf)
        {
            TextFormatFlags tff = DrawUtility.TextFormatFlagsFromStringFormat(sf);

            // Clear any word breaking, word ellipsis and left/right padding - the breaking of the text is done by the layout.
            //
            tff &= ~(TextFormatFlags.WordBreak | TextFormatFlags.WordEllipsis | TextFormatFlags.LeftAndRightPadding);

            tff |= TextFormatFlags.NoClipping | TextFormatFlags.NoPadding;

            return tff;
        }

        /// <summary>
        /// Measures the text with GDI or themed text using the measure text format flags.
        /// </summary>
        /// <param name="text">Text to measure</param>
        /// <param name="font">Font used for measurement</param>
        /// <returns>The size to encompass the measured text</returns>
        /// <seealso cref="MeasureText"/>
        /// <seealso cref="ReMeasureParts"/>
        /// <seealso cref="MeasurePart"/>
        internal SizeF MeasureTextGDIOrThemed(string text, Font font)
        {
            return this.MeasureTextGDIOrThemed(text, font,
                GetMeasureTextTextFormatFlags());
        }

        /// <summary>
        /// This method assumes that the first check has already been done to determine if THEMEDTEXT should be used.
        /// </summary>
        /// <seealso cref="ReMeasureParts(string, int[], float[], int, int, Font, out float)"/>
        /// <seealso cref="MeasurePart"/>
        /// <seealso cref="MeasureText"/>
        private SizeF MeasureTextGDIOrThemed(string text, Font font, TextFormatFlags textFormatFlags)
        {
            // TextRenderer.MeasureText seems to be having a problem with '…' whereby it doesn't
            // produce the correct values to encompass that character. I haven't been able to
            // find a way to override the default padding added by it. So simply don't use
            // theme renderer to measure the '…' character since we don't really care about the
            // diplay quality of that character.
            //
            if (this.UseThemedText() && !"…".Equals(text))
            {
                try
                {
                    SecurityPermission perm = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);

                    if (Utilities.CanAssert)
                        perm.Assert();

                    // The HDC must be released and the font deselected and deleted before
                    // returning. An exception thrown after GetHdc skips this cleanup, and only
                    // SecurityException is caught.
                    IntPtr hdc = this.graphics.GetHdc();
                    IntPtr hfont = font.ToHfont();
                    IntPtr oldFont = NativeWindowMethods.SelectObject(hdc, hfont);

                    CodeAccessPermission.RevertAssert();

                    const int DT_SINGLELINE = 0x020; // Display text in a single line.
                    const int DT_NOCLIP = 0x0100; // Draw without clipping.
                    const int DT_CALCRECT = 0x0400; // Determine size of rectangle.
                    const int DT_NOPREFIX = 0x0800; // Don't parse mnemonics (e.g. &).

                    int dt = DT_SINGLELINE | DT_NOCLIP | DT_NOPREFIX | DT_CALCRECT;

                    // The themed text extent is measured against the active window caption theme
                    // part.
                    VisualStyleRenderer r = new VisualStyleRenderer(VisualStyleElement.Window.Caption.Active);

                    NativeWindowMethods.RECT inout = new NativeWindowMethods.RECT(0, 0, 0, 0);
                    NativeWindowMethods.RECT fnout;
                    NativeWindowMethods.GetThemeTextExtentApi(r.Handle, hdc, 1, 0, text, text.Length, dt, ref inout, out fnout);

                    NativeWindowMethods.SelectObject(hdc, oldFont);
                    NativeWindowMethods.DeleteObject(hfont);

                    Utilities.ReleaseGraphicsHdc(this.graphics, hdc);

                    return new SizeF(fnout.right - fnout.left, fnout.bottom - fnout.top);
                }
                catch (SecurityException)
                {
                    return MeasureTextGDI(text, font, textFormatFlags);
                }
            }
            else
            {
                return MeasureTextGDI(text, font, textFormatFlags);
            }
        }

        private RectangleF[] MeasureCharacterRangesGDI(string text, Font font, TextFormatFlags textFormatFlags, CharacterRange[] ranges)
        {
            RectangleF[] rect = new RectangleF[ranges.Length];
            float pos = 0;
            for (int i = 0; i < ranges.Length; i++)
            {
                CharacterRange range = ranges[i];
                SizeF rangeSize;
                int first = range.First;
                // A range starting past the end of the text gets an empty size. A range running
                // past the end is clipped to the text.
                if (first <= text.Length)
                {
                    int length = range.Length;
                    if (first + length > text.Length)
                        length = text.Length - first;
                    length = Math.Max(length, 0);
                    string s = text.Substring(first, length);
                    rangeSize = MeasureTextGDIOrThemed(s, font, textFormatFlags);
                }
                else
                {
                    rangeSize = SizeF.Empty;
                }
                // The returned rectangles lie side by side from x 0, so ReMeasureParts can take
                // widths from their right edges.
                rect[i] = new RectangleF(pos, 0, rangeSize.Width, rangeSize.Height);
                pos += rangeSize.Width;
            }
            return rect;
        }

        /// <summary>
        /// Measures a portion of a text string.
        /// </summary>
        /// <param name="text">Text that contains the portion to measure.</param>
        /// <param name="startIndex">Index of the text where the portion to measure begins.</param>
        /// <param name="length">Number of characters to measure.</param>
        /// <param name="font">Font used for measurements.</param>
        internal SizeF MeasureText(string text, int startIndex, int length, Font font)
        {
            // JAS v5.3 Multi Cell Scrolling 5/5/05
            if (length > PositionElementsCache.MAX_MEASURECHARACTERRANGES_LENGTH)
            {
                SizeF s = SizeF.Empty;
                int len = length;
                int pos = startIndex;
                while (len > 0)
                {
                    int chunk = Math.Min(len, PositionElementsCache.MAX_MEASURECHARACTERRANGES_LENGTH);
                    SizeF temp = MeasureText(text, pos, chunk, font);
                    pos += chunk;
                    len -= chunk;
                    s.Width += temp.Width;
                    s.Height = Math.Max(s.Height, temp.Height);
                }
                return s;
            }

            SizeF size = SizeF.Empty;
            text = Parser.Substring(text, startIndex, length);
            if (text.Length > 0)
            {
                CharacterRange[] ranges = new CharacterRange[] { new CharacterRange(0, text.Length) };

                StringFormat sf = this.MeasureTextStringFormat;
                TextFormatFlags tff = GetMeasureTextTextFormatFlags();
                bool useGDIOrThemed = GetMeasureTextUseGdi();

                if (useGDIOrThemed)
                {
                    return this.MeasureTextGDIOrThemed(text, font, tff);
                }
                else
                {
                    // JM 3-24-07 - If the last character in the text is whitespace then append a temporary character 
                    // so that the measure text method is not affected by trailing whitespace.
                    if (Parser.IsWhiteSpace(text, (text.Length - 1)))
                    {
                        // A character is appended so that trailing whitespace is measured. A
                        // second range covers it, and only regions[0], the original text, is used
                        // for the size.
                        text += "W";
                        ranges = new CharacterRange[] { ranges[0], new CharacterRange(text.Length - 1, 1) };
                    }

                    RectangleF measurableLayoutRect = new RectangleF(0, 0, float.MaxValue, float.MaxValue);

                    sf.SetMeasurableCharacterRanges(ranges);

                    Region[] regions = Graphics.MeasureCharacterRanges(text, font, measurableLayoutRect, sf);
                    // The measurable ranges are cleared so the shared MeasureTextStringFormat
                    // keeps no stale ranges for the next caller.
                    sf.SetMeasurableCharacterRanges(new CharacterRange[0]);

                    Region reg = regions != null && regions.Length > 0 ? regions[0] : null;

                    if (reg != null)
                    {
                        RectangleF region = reg.GetBounds(this.Graphics);
                        SizeF retval = region.Size;
                        reg.Dispose();

                        // Dispose any additional regions/reigons of zero size
                        if (regions.Length > 1)
                        {
                            for (int i = 1; i < regions.Length; i++)
                                regions[i].Dispose();
                        }

                        return retval;
                    }
                    else
                    {
                        // This fallback runs only when MeasureCharacterRanges returned no region.
                        size = DrawUtility.MeasureString(this.Graphics, text, font, new SizeF(float.MaxValue, float.MaxValue), sf);
                    }
                }
            }

            return size;
        }

        /// <summary>
        /// Measures a part of a text string within the whole text.
        /// </summary>
        /// <param name="text">Text that contains the part.</param>
        /// <param name="index">Index of the text where the part begins.</param>
        /// <param name="length">Number of characters in the part.</param>
        /// <param name="font">Font used for measurements.</param>
        internal Rectangle MeasurePart(string text, int index, int length, Font font)
        {
            // Both the length and the text are capped at the limit, so MeasureParts only sees one
            // measurable span.
            length = Math.Min(length, MAX_MEASURECHARACTERRANGES_LENGTH);
            if (text.Length > MAX_MEASURECHARACTERRANGES_LENGTH)
                text = text.Substring(0, MAX_MEASURECHARACTERRANGES_LENGTH);

            int[] parts;
            int startPartIndex;

            // The boundaries array has zero-length parts left out. startPartIndex picks the part
            // being measured. Example: index 3, length 4, text 10 gives {0,3,7,10} with part 1
            // measured, and x equal to the width of part 0.
            if (index == 0 && length == text.Length)
            {
                parts = new int[] { 0, text.Length };
                startPartIndex = 0;
            }
            else if (index == 0)
            {
                parts = new int[] { 0, length, text.Length };
                startPartIndex = 0;
            }
            else if (index + length == text.Length)
            {
                parts = new int[] { 0, index, text.Length };
                startPartIndex = 1;
            }
            else
            {
                parts = new int[] { 0, index, index + length, text.Length };
                startPartIndex = 1;
            }

            float height;
            float[] measured = this.MeasureParts(text, parts, font, out height);
            // x is truncated and the width is rounded, so Right can differ by a pixel from a
            // rounded sum.
            int x = startPartIndex > 0 ? (int)measured[0] : 0;

            Rectangle size = new Rectangle(x, 0, (int)Math.Round(measured[startPartIndex]), (int)Math.Round(height));
            return size;
        }

        /// <summary>
        /// Method to measure the location of a caret on a target string.
        /// </summary>
        /// <param name="text">Text to measure the location for.</param>
        /// <param name="caretLocation">The position of the caret on the target text.</param>
        /// <param name="font">Font used for measurement.</param>
        internal int MeasureCaretLocation(string text, int caretLocation, Font font)
        {
            // A caret at 0 always maps to x 0 without measuring. Otherwise the caret X is the
            // right edge of the text before it.
            return (caretLocation == 0
                ? 0
                : this.MeasurePart(text, 0, caretLocation, font).Right);
        }

        /// <summary>
        /// Method to get the closest caret location to where the user clicked.
        /// </summary>
        /// <param name="text">Text to measure.</param>
        /// <param name="font">Font used for measurement.</param>
        /// <param name="caretLocationX">Position of the caret to locate.</param>
        /// <returns>Index of the closest location of where to place the caret</returns>
        internal int GetClosestCaretLocation(string text, Font font, int caretLocationX)
        {
            // A zero X or empty text always maps to caret index 0.
            if (caretLocationX == 0 || text.Length == 0)
                return 0;

            int location = 0, 
                end = text.Length, 
                locationTemp = -1, 
                closestDistance = 0;

            // This is a binary search over caret indexes 0 to text.Length. It assumes the measured
            // width grows as the index grows. An exact pixel match returns at once. Otherwise the
            // guess closest in distance is returned, with the earliest guess kept on ties.
            while (location <= end)
            {
                // Guess at the middle of our current A-B range
                int guess = (location + end) / 2;

                int measuredGuessWidth = this.MeasureCaretLocation(text, guess, font);

                // Determine if our guess was higher or lower than the desired caret location
                // if it was higher, move our B pointer to just before the guess
                // if it was lower, move our A pointer to just after the guess
                // if it was just right, return the guess
                if (measuredGuessWidth > caretLocationX)
                    end = guess - 1;
                else if (measuredGuessWidth < caretLocationX)
                    location = guess + 1;
                else
                    return guess;

                // If we didn't find our caret position, find the location of the closest caret position that we did find.
                int currentDistance = Math.Abs(caretLocationX - measuredGuessWidth);
                if (locationTemp < 0 || currentDistance < closestDistance)
                {
                    closestDistance = currentDistance;
                    locationTemp = guess;
                }
            }

            return locationTemp;
        }

        #region EditInfo Property

        internal FormattedTextEditInfo EditInfo
        {
            get { return this.editInfo; }
        }

        #endregion //EditInfo Property

        #region ResolveAppearanceHelper

        internal void ResolveAppearanceHelper(NodeBase node, ref AppearanceData appData, ref AppearancePropFlags flags, bool honorFontVariantPosition = true)
        {
            // JM 03-30-09 Added support for FontVariantPosition (e.g. sub/superscript)
            bool shouldAdjustFontSize = AppearancePropFlags.FontData == (AppearancePropFlags.FontData & flags);

			ResolveAppearanceContext context = new ResolveAppearanceContext(this.Owner, this.BaseFont);
			context.flags = flags;
			
            node.ResolveAppearance(ref appData, ref context);

			AppearanceData.Merge(ref appData, ref this.DefaultAppearanceData, ref context.flags);

			// AS 3/14/07 Moved this after the merge and so it will get
			// reset each time and only for the base node.
			//
			flags = context.flags;

            if (honorFontVariantPosition && shouldAdjustFontSize)
            {
                // JM 03-30-09 Since appearance resolution is way too complicated and unpredictable to know if a font size
                // has been changed on its way up the appearance hierarchy, just check for the FontVariantPosition value
                // of the resolved appearance in case we need to make an adjustment.
                //
                float resolvedfontSize = appData.FontData.SizeInPoints;
                float baseFontSize = this.BaseFont.SizeInPoints;
                float adjustedFontSize;
                if (PositionElementsCache.AdjustFontSizeForSubOrSuperScript(node.VerticalAlignmentResolved, resolvedfontSize, baseFontSize, out adjustedFontSize))
                    appData.FontData.SizeInPoints = adjustedFontSize;
            }
        }

        internal Font GetFont(NodeBase node, bool honorFontVariantPosition = true)
        {
            bool calcedFont = false;

            Dictionary<NodeBase, Font> cacheToUse = null;
            if (!honorFontVariantPosition)
                cacheToUse = this.FontInvariantCache;
            else
                cacheToUse = this.FontCache;

            Font f;
            // A cached font is returned without being added to FontsToDispose again, so each
            // created font is listed once.
            bool addedToCache = cacheToUse.TryGetValue(node, out f);

            if (!addedToCache)
            {
                AppearanceData appData = new AppearanceData();
                AppearancePropFlags flags = AppearancePropFlags.FontData;
                this.ResolveAppearanceHelper(node, ref appData, ref flags, honorFontVariantPosition);

                // If the resolved appearance yields no font, the base font is cached. That font is
                // not added to the dispose list, because this cache does not own it.
                f = this.BaseFont;

				Font font = appData.CreateFont(f);

				if ( font != null )
				{
					f = font;
					calcedFont = true;
				}

                cacheToUse[node] = f;
            }

			if ( calcedFont )
				this.FontsToDispose.Add(f);
			
            return f;
        }

        /// <summary>
        /// Utility method that returns the font height rounded up to an integer value.
        /// </summary>
        internal int GetFontHeight(Font font)
        {
            return (int)Math.Ceiling(font.GetHeight(this.Graphics));
        }

        /// <summary>
        /// Utility method that returns the node's font height.
        /// </summary>
        internal int GetFontHeight(NodeBase node)
        {
            Font font = this.GetFont(node);
            int fontHeight = this.GetFontHeight(font);
            return fontHeight;
        }

        private List<Font> FontsToDispose
        {
            get
            {
                if (this.fontsToDispose == null)
                    this.fontsToDispose = new List<Font>();

                return this.fontsToDispose;
            }
        }

        private Dictionary<NodeBase, Font> FontCache
        {
            get
            {
                if (this.fontCache == null)
                    this.fontCache = new Dictionary<NodeBase, Font>();

                return this.fontCache;
            }
        }

        private Dictionary<NodeBase, Font> FontInvariantCache
        {
            get
            {
                if (this.fontInvariantCache == null)
                    this.fontInvariantCache = new Dictionary<NodeBase, Font>();

                return this.fontInvariantCache;
            }
        }
        #endregion //ResolveAppearanceHelper

        #region CachedFontDimensions Property

        public Dictionary<Font, FontDimensions> CachedFontDimensions
        {
            get { return this.cachedFontDimensions; }
        }

        #endregion // CachedFontDimensions Property

        #region Private Helper Methods

        private TextFormatFlags GetMeasureTextTextFormatFlags()
        {
            // Reading the property is needed even when the cached value is returned, since it is
            // what fills the cached field.
            StringFormat sf = this.MeasureTextStringFormat;

            if (this.isCreatedForEditInfoCaching)
                return this.cachedMeasureTextTextFormatFlags;

            return GetTextFormatFlags(sf);
        }

        public bool GetMeasureTextUseGdi()
        {
            // As above, touching the property fills cachedMeasureTextUseGdi before it is returned.
            StringFormat sf = this.MeasureTextStringFormat;

            if (this.isCreatedForEditInfoCaching)
                return this.cachedMeasureTextUseGdi;

            return this.UseGDIOrThemedHelper(sf);
        }

        public bool IsCreatedForEditInfoCaching
        {
            get { return this.isCreatedForEditInfoCaching; }
        }

        private Size MeasureTextGDI(string text, Font font, TextFormatFlags textFormatFlags)
        {
            Size proposedSize = new Size(int.MaxValue, int.MaxValue);

            // Only the edit info caching instance keeps measured sizes. Other instances measure
            // every time.
            if (!this.isCreatedForEditInfoCaching)
                return TextRenderer.MeasureText(this.Graphics, text, font, proposedSize, textFormatFlags);

            // The key is the text, the flags and the font's equality. An equal font with a
            // different instance shares the cached size.
            MeasureTextCacheInfo cacheInfo = new MeasureTextCacheInfo(text, font, textFormatFlags);

            Size cachedSize;
            if (!this.cacheMeasuredText.TryGetValue(cacheInfo, out cachedSize))
            {
                cachedSize = TextRenderer.MeasureText(this.Graphics, text, font, proposedSize, textFormatFlags);
                this.cacheMeasuredText[cacheInfo] = cachedSize;
            }

            return cachedSize;
        }

        internal static bool AdjustFontSizeForSubOrSuperScript(VerticalAlignment verticalAlignment, float originalFontSize, float baseFontSize, out float adjustedFontSize)
        {
            // JM 03-30-09 Sets a modified size to the out parameters adnd returns true if the vertical
            // alignment is Sub or Super.  Otherwise, returns false.
            //
            // NOTE: This method is also called at control design-time so it must be implemented
            // so that the control will rendered sub/super text at design-time.
            switch (verticalAlignment)
            {
                case VerticalAlignment.Sub:
                case VerticalAlignment.Super:
                    {
                        // JM 03-30-09 Set the new font size to a percentage of the current font
                        // size, or the base font size if the original is 0
                        //
                        float effectiveFontSize = originalFontSize;
                        if (effectiveFontSize == 0)
                            effectiveFontSize = baseFontSize;

                        // Example: 12pt times 0.66 is 7.92, and the ceiling makes it 8pt. A
                        // resolved size of 0 falls back to the base font size.
                        double newFontSize = effectiveFontSize * FONT_VARIANT_POSITION_SIZE_PERCENTAGE;

                        // Get the next whole size to make sure our 
                        // font is being conisistently created across all instances.
                        //
                        newFontSize = Math.Ceiling(newFontSize);

                        // JM 03-30-09 Second sanity check - The font object will complain if the size of
                        // the new font is 0, so ensure that we're always writing something larger.
                        //
                        newFontSize = Math.Max(.1, newFontSize);


                        adjustedFontSize = (float)newFontSize;
                        return true;
                    }
            }

            // Return the original font size if we do not perform a modification...
            adjustedFontSize = originalFontSize;
            return false;
        }

        #endregion // Private Helper Methods
		#endregion // PositionElementsCache class
	}
}
