/*
 * Base for every section of a masked editor. Each section owns a DisplayChars collection created
 * on first use and an optional appearance. It belongs to a SectionsCollection set by
 * InitSectionsCollection and finds its neighbours through a cached position in that collection. It
 * reads culture characters from the collection's MaskInfo, builds its text from the display chars,
 * and measures characters and sizes with the resolved font. Change notifications from the display
 * chars and the appearance are forwarded as prop changes of this section. Derived InternalClone
 * implementations call InternalCopy and then InitSectionsCollection.
 */
using System;
using Infragistics.Shared;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinMaskedEdit
{	
	[System.Security.Permissions.StrongNameIdentityPermission(System.Security.Permissions.SecurityAction.InheritanceDemand, PublicKey="002400000480000094000000060200000024000052534131000400000100010001AFA6285B0AF5CDD03AA2B6FDAF33FC4759CF9CD9BCF8B778AE60B9FCF71FC8126B78DBF930519614013B7999297907DD9C00BCC487A14F4C6733FE9ADB96C053F005D7148F1666FCB882A0F9BA4307C85694B3322889DAB357AD5CEFD72CCC45E1B6973BDD2F15B2A300077B8D9DE30739200887C5407C8A68C90345CBC4F1")]
	public abstract class SectionBase : SubObjectBase
	{
		/// <summary>
		/// Set only through InitSectionsCollection. Navigation, culture chars and measuring all go
		/// through it, so the section must be attached to a collection before they are used.
		/// </summary>
		SectionsCollection sections;
		DisplayCharsCollection displayChars;

		AppearanceHolder appearanceHolder;

		bool isDateSeperatorSection = false;

		private MeasureCharCache measureCharCache;

		public abstract bool ValidateString(ref string str);

		internal abstract SectionBase InternalClone(SectionsCollection sections);

		/// <summary>
		/// Cached position in Sections, -1 until it is first computed. Index checks it again on
		/// every read.
		/// </summary>
		private int index = -1;

        internal SectionBase()
        {
        }

		internal void InitSectionsCollection(SectionsCollection sections)
		{
			if (sections == null)
			{
				throw new System.ArgumentNullException(SR.GetString("LE_ArgumentNullException_69"));
			}
			this.sections = sections;
		}

		public SectionsCollection Sections
		{
			get { return sections; }
		}

		internal virtual void SetFilterToAllChars(FilterType filter)
		{
			for (int n = 0; n < DisplayChars.Count; ++n)
				DisplayChars[n].FilterType = filter;
		}

		/// <summary>
		/// Created on first access and hooked to the change handler, so changes inside it reach
		/// OnSubObjectPropChanged.
		/// </summary>
		public DisplayCharsCollection DisplayChars
		{
			get 
			{
				if (displayChars == null)
				{
					displayChars = new DisplayCharsCollection();
					displayChars.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
		
				return displayChars; 
			}
		}

		/// <summary>
		/// Reuses the cached index only while it is in range and still refers to this section.
		/// Otherwise IndexOf searches again, which handles sections added or removed ahead of this
		/// one.
		/// </summary>
		internal int Index
        {
			get 
			{
				SectionsCollection sections = this.Sections;
				Int32 count = sections.Count;

				//  Use the cached index when it is still valid
				if (this.index >= 0 &&
					this.index < count &&
					this == sections[this.index])
					return this.index;

				this.index = sections.IndexOf(this);

				return this.index;
            }
        }

		public virtual SectionBase PrevSection
        {
			get 
			{
				int indx = this.Index;
				if (indx <= 0)
					return null;

				return Sections[indx - 1];
            }
        }

		/// <summary>
		/// Steps back recursively one section at a time until it reaches a LiteralSection or the
		/// start. The Next and Edit variants below follow the same pattern.
		/// </summary>
		public virtual LiteralSection PrevLiteralSection
		{
			get 
			{
				SectionBase section = PrevSection;
				if (section == null)
					return null;
				if (section as LiteralSection != null)
										return section as LiteralSection;
				return section.PrevLiteralSection;
			}
		}

		public virtual SectionBase NextSection
		{
			get 
			{
				int indx = this.Index;
				if (indx + 1 < Sections.Count)
					return Sections[indx + 1];
				else
					return null;
			}
		}

		public virtual EditSectionBase PrevEditSection
		{
			get 
			{
				SectionBase section = PrevSection;
				if (section == null)
					return null;
				if (section as EditSectionBase != null)
					return section as EditSectionBase;
				return section.PrevEditSection;
			}
		}

		internal DisplayCharBase FirstDisplayChar
		{
			get 
			{
				if (DisplayChars.Count <= 0)
					return null;
				return DisplayChars[0];
			}
		}

		internal DisplayCharBase LastDisplayChar
		{
			get 
			{
				if (DisplayChars.Count <= 0)
					return null;
				return DisplayChars[DisplayChars.Count - 1];
			}
		}

		public virtual EditSectionBase NextEditSection
        {
			get 
			{
				SectionBase section = NextSection;
				if (section == null)
					return null;
				if (section as EditSectionBase != null)
					return section as EditSectionBase;
				return section.NextEditSection;
            }
        }

		public virtual LiteralSection NextLiteralSection
		{
			get 
			{
				SectionBase section = NextSection;
				if (section == null)
					return null;
				if (section as LiteralSection != null)
					return section as LiteralSection;
				return section.NextLiteralSection;
			}
		}

		internal EditorWithMask MaskedEdit
		{ 
			get { return Sections.MaskedEdit; }
		}

		internal MaskInfo MaskInfo
		{
			get
			{
				return this.Sections.MaskInfo;
			}
		}

		/// <summary>
		/// Each culture char comes from the MaskInfo cache when there is one. Otherwise
		/// EditorWithMask is asked directly and is handed the null MaskInfo.
		/// </summary>
		internal char DecimalSeperatorChar
		{
			get
			{
				MaskInfo maskInfo = this.MaskInfo;
				return maskInfo != null ? maskInfo.GetCachedCultureChar('.' ) : EditorWithMask.GetCultureChar('.', maskInfo);
			}
		}
	
		internal char PlusSignChar
		{
			get
			{
				MaskInfo maskInfo = this.MaskInfo;
				return maskInfo != null ? maskInfo.GetCachedCultureChar('+' ) : EditorWithMask.GetCultureChar('+', maskInfo);
			}
		}

		internal char MinusSignChar
		{
			get
			{
				MaskInfo maskInfo = this.MaskInfo;
				return maskInfo != null ? maskInfo.GetCachedCultureChar('-' ) : EditorWithMask.GetCultureChar('-', maskInfo);
			}
		}

		/// <summary>
		/// Also true for an empty collection. An unfilled position holds '\0', not a space, so it
		/// makes the result false.
		/// </summary>
		internal bool IsAllSpaces()
		{
			for (int n = 0; n < DisplayChars.Count; ++n)
			{
				if (' ' != DisplayChars[n].Char)
					return false;
			}
			return true;

		}

		internal char CommaChar
		{ 
			get
			{
				MaskInfo maskInfo = this.MaskInfo;
				return maskInfo != null ? maskInfo.GetCachedCultureChar(',' ) : EditorWithMask.GetCultureChar(',', maskInfo);
			}
		}

		/// <summary>
		/// The public text always includes literals, and the null returned for a section with no
		/// chars becomes an empty string.
		/// </summary>
		public string GetText()
		{
			string text = GetText(MaskMode.IncludeLiterals);
			return text == null ? "" : text;
		}

		/// <summary>
		/// Chars that GetChar returns as '\0' for the given mode are left out, so the result can be
		/// shorter than the number of display chars.
		/// </summary>
		internal virtual string GetText(MaskMode maskMode)
		{
            if (this.DisplayChars == null || this.DisplayChars.Count <= 0)
                return null;
			Int32 count = DisplayChars.Count;

			StringBuilder sb = new StringBuilder(1 + count);

			for (int i = 0; i < count; ++i)
			{
				DisplayCharBase dc = DisplayChars[i];
				if (dc != null)
				{
					char c = dc.GetChar(maskMode);
					
					if (c != '\0')
						sb.Append(c);
				}
			}
			return sb.ToString();
		}

#region AppearanceMethods

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase Appearance
		{
			get
			{
				// No holder is created while MaskedEdit is unavailable, so in that case the getter
				// returns null.
				if (appearanceHolder == null)
				{
					if (MaskedEdit == null)
						return null;
					
					appearanceHolder = new AppearanceHolder();
					appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return appearanceHolder.Appearance;
			}
			set
			{
				// The setter does nothing only when a holder exists, already has an appearance,
				// and value equals it. Any other call stores the value and raises an Appearance
				// change.
				if (appearanceHolder == null || 
					!appearanceHolder.HasAppearance || 
					value != appearanceHolder.Appearance)
				{
					// If the holder was previously null, we have to
					// hook it up to listen to prop change events
					//
					if (appearanceHolder == null)
					{
						appearanceHolder = new AppearanceHolder();
						appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					appearanceHolder.Appearance = value;

					this.NotifyPropChange(PropertyIds.Appearance);
				}
			}
		}

        /// <summary>
        /// Determines if the Appearance property has been set.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasAppearance
		{
			get
			{
				return ((null != this.appearanceHolder) && (this.appearanceHolder.HasAppearance));
			}
		}

		/// <summary>
		/// ShouldSerializeAppearance and ResetAppearance follow the component model naming pattern,
		/// so designers find them by name even though they are private.
		/// </summary>
		private bool ShouldSerializeAppearance()
		{
			if (this.HasAppearance)
				return this.appearanceHolder.ShouldSerialize();

			return false;
		}

		private void ResetAppearance()
		{
			if (this.HasAppearance)
			{
				// Make the holder reset itself
				//
				appearanceHolder.Reset();

				// Notify all listeners that this prop changed
				//
				this.NotifyPropChange(PropertyIds.Appearance);
			}
		}

		#endregion //AppearanceMethods

		#region SubObjectPropChangeHandler

		/// <summary>
		/// Changes from the display chars go out as DisplayChars changes. Appearance changes go out
		/// only when their source is the holder's root appearance, and other sources are dropped.
		/// </summary>
		protected override void OnSubObjectPropChanged(PropChangeInfo info)
		{
			if (info.Source == this.DisplayChars)
			{
				this.NotifyPropChange(PropertyIds.DisplayChars, info);
				return;
			}
			if ( this.HasAppearance && info.Source == appearanceHolder.RootAppearance)
			{
				this.NotifyPropChange(PropertyIds.Appearance, info);
			}

		}

		#endregion

		/// <summary>
		/// The handler is unhooked before Reset, so any notification Reset raises no longer reaches
		/// this section.
		/// </summary>
		protected override void OnDispose()
		{
			if (appearanceHolder != null)
			{
				// Unhook from the appearance holder so we 
				// no longer listen to its prop change notifications
				//
				appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				appearanceHolder.Reset();
				appearanceHolder = null;
			}

			base.OnDispose();
		}

        /// <summary>
        /// Created on first use. InternalCopy clears the destination's cache so the copy measures
        /// again from scratch.
        /// </summary>
        internal MeasureCharCache MeasureCharCache
        {
            get
            {

                if (this.measureCharCache == null)
                    measureCharCache = new MeasureCharCache();

                return this.measureCharCache;
            }
        }

		internal void MeasureChar(Graphics gr, DisplayCharBase dc, out Size sizeWithoutOverhangs, out Size sizeWithOverhangs, out int commaWidth, MaskInfo maskInfo)
		{
			commaWidth = 0;
			char ch = dc.GetDrawChar();
			// When there is nothing to draw, both sizes are empty and commaWidth stays 0.
			if (gr == null || dc == null || ch == '\0')
			{
				sizeWithoutOverhangs = System.Drawing.Size.Empty;
				sizeWithOverhangs = System.Drawing.Size.Empty;
				return;
			}
			Font font = null;
			Font baseFont = EditorWithMask.GetBaseFont(maskInfo.Owner, maskInfo.OwnerContext);

			//	Resolve the appearance directly to save time.
            AppearancePropFlags props = AppearancePropFlags.FontData;
			AppearanceData data = new AppearanceData();
			this.ResolveAppearance(ref data, ref props, maskInfo.Owner, maskInfo.OwnerContext, false);
			
			if (data.HasFontData)
				font = data.CreateFont(baseFont);
			if (font != null)
				baseFont = font;

            // Every digit is measured as '0', so all digits get the same width.
            if (Char.IsDigit(ch))
                ch = '0';

            string str = new string(ch, 1);

			//	Measure the area up to the visible origin of the character and then measure
			//	the full width of the character when we print in in the middle of two W's.
			//	This will allow us to determine exactly how much extra space the glyph
			//	takes up to offset the start of the next glyph. We need to do all this because
			//	its difficult to predict subpixel boundaing regions when drawing multiple
			//	characters next to each other.
			//
			StringFormat StrFormat = new StringFormat();
			StrFormat.Alignment = StringAlignment.Near;

			StrFormat.FormatFlags = StringFormatFlags.FitBlackBox;
			// The char's width is the W-char-W width rounded up, minus the WW width rounded down.
			// For example, WW at 20.4 and W5W at 27.1 give 28 - 20 = 8.
			SizeF baseSizeNoBB = DrawUtility.MeasureString(gr, "WW", baseFont, PointF.Empty, StrFormat);
			
			StrFormat.FormatFlags = 0;
			SizeF effectiveSizeWithBB = DrawUtility.MeasureString(gr, "W" + str + "W", baseFont, PointF.Empty, StrFormat);

			effectiveSizeWithBB.Width = (int)(Math.Ceiling(effectiveSizeWithBB.Width) - Math.Floor((double)baseSizeNoBB.Width));

			// A prompt char gets one extra pixel.
			if (ch == this.MaskInfo.PromptChar)
				effectiveSizeWithBB.Width += 1;

			//	If we are expecting a comma, we need to measure that differently
			//	and overcompensate for it.
			//
			if (dc.DrawComma)
			{
				str = new string(this.MaskInfo.CommaChar, 1);
				StrFormat.Alignment = StringAlignment.Near;

				StrFormat.FormatFlags = StringFormatFlags.FitBlackBox;
				baseSizeNoBB = DrawUtility.MeasureString(gr, "WW", baseFont, PointF.Empty, StrFormat);
			
				StrFormat.FormatFlags = 0;
				SizeF commaSizeWithOverhang = DrawUtility.MeasureString(gr, "W" + str + "W", baseFont, PointF.Empty, StrFormat);

				// commaWidth uses the same rounding as the char width. A second difference rounds
				// the other way, and when it comes out smaller the comma is treated as having no
				// overhang and one pixel is taken off. For example, WW at 20.4 and W,W at 24.6
				// give commaWidth 25 - 20 = 5 and a difference of 24 - 21 = 3, so commaWidth
				// becomes 4, which is added to the char width.
				commaWidth = (int)Math.Ceiling((double)((int)(Math.Ceiling(commaSizeWithOverhang.Width) - Math.Floor((double)baseSizeNoBB.Width))));

                // determine if the comma consists of 1 pixel with overhangs before/after
                //
                int pixelDifferenceWithCommaOverhang = (int)Math.Floor( Math.Floor((double)commaSizeWithOverhang.Width) - 
                                                                        Math.Ceiling((double)baseSizeNoBB.Width) );

                //	if the 1 pixel was not present, the comma did not have overhangs
                //	and will take up 1 pixel more than the calculated. Subtract 1
                if (pixelDifferenceWithCommaOverhang < commaWidth)
                    commaWidth -= 1;

				effectiveSizeWithBB.Width += commaWidth;
			}

			sizeWithoutOverhangs = new Size( (int)Math.Ceiling((double)effectiveSizeWithBB.Width), 
											 (int)Math.Ceiling((double)effectiveSizeWithBB.Height) );
            sizeWithOverhangs = sizeWithoutOverhangs;

			// Only the font created from this section's appearance is disposed here. The base font
			// from EditorWithMask is left alone.
			if (font != null)
				font.Dispose();
			font = null;
		}

		internal Rectangle[] CalcCharRegions()
		{
            return this.MaskInfo.GetDisplayCharRegions(this);
		}

		/// <summary>
		/// Width runs from the first region's left edge to the last region's right edge, so it
		/// relies on the regions being in left-to-right order. For example, regions 2..10 and
		/// 30..38 give a width of 36. Height is the tallest region, raised to at least the resolved
		/// font's height.
		/// </summary>
		internal Size CalcSize()
		{
			Rectangle[] charRegions = CalcCharRegions();
			if (charRegions == null || charRegions.Length == 0)
				return System.Drawing.Size.Empty;

            int width = charRegions[charRegions.Length - 1].Right - charRegions[0].Left;

            int height = charRegions[0].Height;

			for (int n = 1; n < charRegions.Length; ++n)
			{
				if (height < charRegions[n].Height)
					height = charRegions[n].Height;
			}

			MaskInfo maskInfo = this.MaskInfo;
			AppearanceData data = new AppearanceData();

			AppearancePropFlags props = AppearancePropFlags.FontData;
			this.ResolveAppearance(ref data, ref props, maskInfo.Owner, maskInfo.OwnerContext, false);

			Font font = EditorWithMask.GetBaseFont(maskInfo.Owner, maskInfo.OwnerContext);
			Font tmpFont = data.CreateFont(font);
			if (tmpFont != null)
				font = tmpFont;
            
            if (font != null && height < font.Height)
				height = font.Height;

			if (tmpFont != null)
				tmpFont.Dispose();

			return new Size(width, height);
		}

		#region ResolveAppearance (EmbeddableEditors)

		internal void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps, EditorWithMaskEmbeddableUIElement maskedEditEmbeddableElement, bool forceLiterals)
		{
			this.ResolveAppearance(ref appData, ref requestedProps, maskedEditEmbeddableElement.Owner, maskedEditEmbeddableElement.OwnerContext, forceLiterals);
		}

		/// <summary>
		/// The section's own appearance is applied first when it is set and the resolution order
		/// uses control info. Merging uses up requested flags, so a result of zero stops here.
		/// Literal sections, or callers that force literals, then add the mask literal appearance.
		/// A fixed set of flags is masked out before the editor's appearance fills in the rest.
		/// </summary>
		internal void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps, EmbeddableEditorOwnerBase owner, object ownerContext, bool forceLiterals)
		{
            Infragistics.Win.AppStyling.ResolutionOrderInfo orderInfo = Infragistics.Win.AppStyling.StyleUtilities.GetResolutionOrder(owner, ownerContext);

			if (this.HasAppearance && orderInfo.UseControlInfo)
			{
				//appearance of the section itself takes precedence
				this.Appearance.MergeData(ref appData, ref requestedProps);
				if (requestedProps == 0)
					return;
			}

            if (this is LiteralSection || forceLiterals)
                this.MaskedEdit.ResolveMaskLiteralsAppearance(ref appData, ref requestedProps, owner, ownerContext);

			requestedProps = requestedProps & ~(AppearancePropFlags)0x81C001101L;

			EditorWithMask.ResolveAppearance(ref appData, ref requestedProps, owner, ownerContext);
		}

		#endregion //ResolveAppearance (EmbeddableEditors)

		/// <summary>
		/// dest must have exactly the same runtime type. DisplayChars are cloned only when dest has
		/// none yet, so a collection dest already holds is kept unchanged.
		/// </summary>
		internal virtual void InternalCopy(SectionBase dest)
		{
			if (this.GetType() != dest.GetType())
				throw new System.ArgumentException(SR.GetString("LE_ArgumentException_145"), SR.GetString("LE_ArgumentException_145"));

			dest.measureCharCache = null;

			if (this.HasAppearance)
				dest.Appearance = this.Appearance;
			else if (dest.HasAppearance)
				dest.ResetAppearance();

			if (dest.displayChars == null)
				dest.displayChars = displayChars.InternalClone(dest);
		}

        internal bool IsDateTimeSeperatorSection
        {
            get
            {
                return isDateSeperatorSection;
            }
            set
            {
                isDateSeperatorSection = value; 
            }
        }

        /// <summary>
        /// Decided purely by the runtime type, unlike IsDateTimeSeperatorSection, which is a flag
        /// set from outside.
        /// </summary>
        internal bool IsDateSection
        {
            get 
            {
                if (this is DaySection || this is MonthSection || this is YearSection || this is EraSection)
                    return true;
                else
                    return false;
            }
        }

        internal bool IsTimeSection
        {
            get 
            {
                if (this is SecondSection || this is MinuteSection || this is HourSection || this is AMPMSection)
                    return true;
                return false;
            }
        }
    }
}
