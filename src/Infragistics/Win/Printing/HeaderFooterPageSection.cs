using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Permissions;
using Infragistics.Win.Printing;
using Infragistics.Win.Design;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Represents the page settings for a printed document header/footer
	/// </summary>
	[Serializable]
	public class HeaderFooterPageSection : PageSection
	{
		#region Private Vars

		private string textLeft;
		private string textCenter;
		private string textRight;
		private bool reverseTextOnEvenPages;
		/// <summary>
		/// -1 means the height is derived from the text; 0 suppresses printing; any other value is
		/// used as given.
		/// </summary>
		private int height = SectionHeightDefault;

		/// <summary>
		/// Fixed at construction; only CalculateSectionRect reads it, to bottom-align footers.
		/// </summary>
		private bool isHeader;

		private const int SectionHeightDefault = -1;

		#endregion Private Vars

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="HeaderFooterPageSection"/>
		/// </summary>
		/// <param name="document">The <see cref="UltraPrintDocument"/> that the section belongs to.</param>
		/// <param name="isHeader">True when the section is for the header, false otherwise</param>
		public HeaderFooterPageSection( UltraPrintDocument document, bool isHeader ) : base( document ) 
		{ 	
			this.isHeader = isHeader;
		}

		/// <summary>
		/// Initializes a new <see cref="HeaderFooterPageSection"/>
		/// </summary>
		/// <param name="info">The serialization data to read the settings from.</param>
		/// <param name="context">The source of the serialized data.</param>
		protected HeaderFooterPageSection( SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Only entries written by GetObjectData are present, so any missing property keeps its
			// field default, for example Height stays -1.
			foreach (SerializationEntry entry in info)
			{
				switch( entry.Name )
				{
					case "ReverseTextOnEvenPages":
						this.reverseTextOnEvenPages = (bool)Utils.DeserializeProperty( entry, typeof(bool), this.reverseTextOnEvenPages ); break;
					case "TextLeft":
						this.textLeft = (string)Utils.DeserializeProperty( entry, typeof(string), this.textLeft ); break;
					case "TextRight":
						this.textRight = (string)Utils.DeserializeProperty( entry, typeof(string), this.textRight ); break;
					case "TextCenter":
						this.textCenter = (string)Utils.DeserializeProperty( entry, typeof(string), this.textCenter ); break;
					case "Height":
						this.height = (int)Utils.DeserializeProperty( entry, typeof( int ), this.height ); break;
				}
			}
		}
		#endregion //Constructor

		#region Public Properties

		/// <summary>
		/// Determines whether Left/Center/Right text swap on even pages.
		/// </summary>
		[DefaultValue(false), LocalizedDescription("LD_HeaderFooterPageSection_P_ReverseTextOnEvenPages")]
		[LocalizedCategory("LC_Appearance")]
		public bool ReverseTextOnEvenPages
		{
			get { return this.reverseTextOnEvenPages; }
			set
			{
				// Change notification fires only when the value actually differs.
				if ( this.reverseTextOnEvenPages != value ) 
				{
					this.reverseTextOnEvenPages = value;
					this.NotifyPropChange( UltraPrintDocumentPropertyIds.ReverseTextOnEvenPages );
				}
			}
		}

		/// <summary>
		/// The text that is displayed in the left side of this section.
		/// </summary>
		[DefaultValue(null)]
		[Editor( typeof( Design.MultiLineTextEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[LocalizedDescription("LD_HeaderFooterPageSection_P_TextLeft")]
		[LocalizedCategory("LC_Appearance")]
		public string TextLeft
		{
			get { return this.textLeft; }
			set
			{
				// String comparison here is by value, so assigning equal text raises no
				// notification.
				if ( this.textLeft != value ) 
				{
					this.textLeft = value;
					this.NotifyPropChange( UltraPrintDocumentPropertyIds.TextLeft );
				}
			}
		}

		/// <summary>
		/// Indicates whether the left text has been set.
		/// </summary>
		private bool HasTextLeft
		{
			// Null and empty both count as unset, so empty text is never printed.
			get { return this.textLeft != null && this.textLeft.Length > 0; }
		}

		/// <summary>
		/// The text that is displayed in the middle of this section.
		/// </summary>
        [DefaultValue(null)]
		[Editor( typeof( Design.MultiLineTextEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[LocalizedDescription("LD_HeaderFooterPageSection_P_TextCenter")]
		[LocalizedCategory("LC_Appearance")]
		public string TextCenter
		{
			get { return this.textCenter; }
			set
			{
				if ( this.textCenter != value ) 
				{
					this.textCenter = value;
					this.NotifyPropChange( UltraPrintDocumentPropertyIds.TextCenter );
				}
			}
		}

		/// <summary>
		/// Indicates whether the center text has been set.
		/// </summary>
		private bool HasTextCenter
		{
			get { return this.textCenter != null && this.textCenter.Length > 0; }
		}

		/// <summary>
		/// The text that is displayed in the right side of this section.
		/// </summary>
        [DefaultValue(null)]
		[Editor( typeof( Design.MultiLineTextEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[LocalizedDescription("LD_HeaderFooterPageSection_P_TextRight")]
		[LocalizedCategory("LC_Appearance")]
		public string TextRight
		{
			get { return this.textRight; }
			set
			{
				if ( this.textRight != value ) 
				{
					this.textRight = value;
					this.NotifyPropChange( UltraPrintDocumentPropertyIds.TextRight );
				}
			}
		}

		/// <summary>
		/// Indicates whether the right text has been set.
		/// </summary>
		private bool HasTextRight
		{
            get => this.textRight != null && this.textRight.Length > 0;
        }

		private bool HasText
		{
            // When false, CalculateTextHeight returns 0 and an auto-height section shrinks to its
            // borders, margins and padding.
            get => this.HasTextLeft || this.HasTextCenter || this.HasTextRight;
        }

		/// <summary>
		/// Gets or sets the height of this section.
		/// </summary>
		/// <remarks>
		/// If the <see cref="Height"/> of if this section is set to a value less than 0 then it will be determined automatically.
		/// </remarks>
		[DefaultValue(SectionHeightDefault), LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_HeaderFooterPageSection_P_Height")]
		public int Height
		{
			get { return this.height; }
			set
			{
				// The document check runs only when a document is attached and the value changes,
				// and it runs before the assignment so a rejected change leaves the old height. No
				// notification is sent.
				if (this.Document != null && this.height != value)
				{
					this.Document.VerifyPageSectionSizeChangeSupported();
				}

				this.height = value;
			}
		}

		#endregion // Public Properties

		#region Protected Methods

		/// <summary>
		/// Indicates whether properties for this instance have been changed from their default values.
		/// </summary>
		/// <returns>True if the properties are no longer have their default values.</returns>
		public override bool ShouldSerialize()
		{
			// An empty string counts as changed from the default, because only null is treated as
			// the default text.
			return base.ShouldSerialize() ||
				this.reverseTextOnEvenPages ||
				this.textLeft != null ||
				this.textCenter != null ||
				this.height != HeaderFooterPageSection.SectionHeightDefault ||
				this.textRight != null;
		}

        /// <inheritdoc />
		public override void Reset()
		{
			// The properties are assigned, not the fields, so each change raises its notification
			// and Height goes through the document check.
			this.TextLeft = null;
			this.TextRight = null;
			this.TextCenter = null;
			this.ReverseTextOnEvenPages = false;
			this.Height = HeaderFooterPageSection.SectionHeightDefault;
			base.Reset();
		}		

		#endregion // Protected Methods

		#region Methods

		#region PrintSection

		/// <summary>
		/// Prints the section within the specified rectangle
		/// </summary>
		/// <param name="g">Graphics object which we should use to print.</param>
		/// <param name="sectionRect">Coordinates on graphics object.</param>
		/// <param name="clientRect">Available rectangle representing the page's 
		/// client area not including header and footer.</param>
		public override void PrintSection( Graphics g, Rectangle sectionRect, Rectangle clientRect )
		{
			// A height of exactly 0 hides the section, so even the base borders are not drawn;
			// negative heights still print.
			if ( this.Height == 0 )
				return;

			base.PrintSection( g, sectionRect, clientRect );

			// if the document isn't set we won't have new stuff
			if ( this.Document == null )
				return;

			// Text is laid out inside borders, margins and padding; when nothing remains there,
			// only the base drawing is done.
			Rectangle innerRect = this.GetSectionArea( sectionRect, PageSectionArea.WithinPadding );

			if ( innerRect.Width <= 0 || innerRect.Height <= 0 )
				return;

			Font baseFont = HeaderFooterPageSection.BaseFont;
			Font font = baseFont;

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			this.ResolveAppearance( ref appearance, ref flags );

            Color foreColor = Color.Empty;
			// CreateFont may return null when the appearance has no font settings; then the shared
			// default font is used, and the finally block disposes only a font created here.
			font = appearance.CreateFont( baseFont );

			if ( null == font )
				font = baseFont;

			foreColor = appearance.ForeColor;

			if ( foreColor.IsEmpty )
				foreColor = SystemColors.ControlText;

			// A system color is turned into a fixed ARGB value so the color adjustment and brush
			// work from a concrete value.
			if ( foreColor.IsSystemColor )
				foreColor = Color.FromArgb( foreColor.ToArgb() );

            foreColor = DrawUtility.AdjustColor(foreColor, this.Document.PrintColorStyle, false);

			StringFormat sf = null;
			SolidBrush brush = null;

            try
            {
                sf = HeaderFooterPageSection.CreateStringFormat(ref appearance);
                brush = new SolidBrush(foreColor);

                // Reverse text on even pages flag determines if the first section will be right aligned
                // and the third left.
                //
                bool reverseAligns = false;
                // The left and right alignments swap on even pages, so on page 2 the left text is
                // drawn at the far edge and the right text at the near edge.
                reverseAligns = this.reverseTextOnEvenPages ? this.Document.PageNumber % 2 == 0 : false;

                if (this.HasTextLeft)
                {
                    if (null != sf)
                        sf.Alignment = reverseAligns ? StringAlignment.Far : StringAlignment.Near;

                    string string1;

                    // Use GetFormattedHeaderFooterString method which fires the BeforeFormatHeaderFooterString
                    // in the document.
                    //
                    if (null == this.Document)
                        string1 = this.GetFormattedString(this.textLeft);
                    else
                        string1 = this.Document.GetFormattedHeaderFooterString(this, this.textLeft);

                    // The document's result is formatted a second time, so tokens are also
                    // replaced in text the document returned.
                    string text = this.GetFormattedString(string1);
                    HeaderFooterPageSection.PrintText(g, text, font, brush, innerRect, sf);
                }

                if (this.HasTextCenter)
                {
                    if (null != sf)
                        sf.Alignment = StringAlignment.Center;

                    string string2;
                    if (null == this.Document)
                        string2 = this.GetFormattedString(this.textCenter);
                    else
                        string2 = this.Document.GetFormattedHeaderFooterString(this, this.textCenter);

                    // Center and right text use only the document's formatted result, without the
                    // second pass applied to the left text.
                    HeaderFooterPageSection.PrintText(g, string2, font, brush, innerRect, sf);
                }

                if (this.HasTextRight)
                {
                    if (null != sf)
                        sf.Alignment = reverseAligns ? StringAlignment.Near : StringAlignment.Far;

                    string string3;
                    if (null == this.Document)
                        string3 = this.GetFormattedString(this.textRight);
                    else
                        string3 = this.Document.GetFormattedHeaderFooterString(this, this.textRight);

                    HeaderFooterPageSection.PrintText(g, string3, font, brush, innerRect, sf);
                }
            }
            finally
            {
                // baseFont is the shared control default font and must never be disposed; only a
                // font created from the appearance is released.
                if (baseFont != font)
                    font.Dispose();

                if (brush != null)
                    brush.Dispose();

                if (sf != null)
                    sf.Dispose();
            }

		}

		#endregion // PrintSection

		#region GetObjectData

		/// <summary>
		/// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only values that differ from the defaults are written, which matches what the
			// deserialization constructor expects to find.
			if ( this.ReverseTextOnEvenPages )
				Utils.SerializeProperty( info, "ReverseTextOnEvenPages", this.ReverseTextOnEvenPages );

			if( this.TextLeft != null )
				Utils.SerializeProperty( info, "TextLeft", this.TextLeft );

			if( this.TextRight != null )
				Utils.SerializeProperty( info, "TextRight", this.TextRight );

			if( this.TextCenter != null )
				Utils.SerializeProperty( info, "TextCenter", this.TextCenter );

			if ( this.Height != HeaderFooterPageSection.SectionHeightDefault )
				Utils.SerializeProperty( info, "Height", this.height );

			base.GetObjectData(info, context);
		}

		#endregion //GetObjectData

		#region InitializeFrom

		/// <summary>
		/// Updates the settings to match the specified instance.
		/// </summary>
		/// <param name="source">The header/footer section from which the settings should be copied</param>
		public override void InitializeFrom(PageSection source)
		{
			// The base settings are copied first; the header/footer fields are copied only when
			// source is also a HeaderFooterPageSection. Fields are assigned directly, so no change
			// notifications are raised. isHeader is not copied.
			base.InitializeFrom (source);

			HeaderFooterPageSection source_hfp = source as HeaderFooterPageSection;

			if ( null != source_hfp )
			{
				this.textCenter = source_hfp.textCenter;
				this.textLeft = source_hfp.textLeft;
				this.textRight = source_hfp.textRight;
				this.reverseTextOnEvenPages = source_hfp.reverseTextOnEvenPages;
				this.height = source_hfp.height;
			}
		}

		#endregion // InitializeFrom

		#region GetFormattedString

		internal string GetFormattedString( string original )
		{
			// Null and empty input come back unchanged, and without a document no tokens are
			// replaced.
			if ( null == original )
				return original;

			if ( null == this.Document || 0 == original.Length )
				return original;

			// The document resolves the values of the tokens, including the
			// total number of pages once that is known.
			//
			StringBuilder builder = new StringBuilder(original);
			
            builder.Replace(UltraPrintDocument.PageNumberToken, this.Document.PageNumber.ToString());
            builder.Replace("<#>", this.Document.PageNumber.ToString());
            // The date and time come from the print start time, so every page of one print job
            // shows the same values.
            builder.Replace(UltraPrintDocument.DatePrintedToken, this.Document.PrintStartTime.ToString("d"));
            builder.Replace(UltraPrintDocument.UserNameToken, System.Environment.UserName);
            builder.Replace(UltraPrintDocument.TimePrintedToken, this.Document.PrintStartTime.ToString("t"));

			// Support for the total number of pages token ala <##>.
			//
			const String totalNumberOfPagesToken = "<##>";
			// Total-page tokens are replaced only once the document knows the total; until then
			// they remain in the text as written.
			int? totalNumberOfPages = this.Document.TotalNumberOfPages;
            
			if ( totalNumberOfPages != null )
			{
                builder.Replace(UltraPrintDocument.TotalPagesToken, totalNumberOfPages.Value.ToString() );
				builder.Replace( totalNumberOfPagesToken, totalNumberOfPages.Value.ToString() );
			}

			return builder.ToString( );
		}
		
		#endregion // GetFormattedString

		#region CalculateTextHeight

		private int CalculateTextHeight(Graphics g, int maxWidth)
		{
			// When there is no text, the height is 0 and no font or format is created.
			if (!this.HasText)
				return 0;

			double h = 0;
			Font baseFont = HeaderFooterPageSection.BaseFont;
			Font font = baseFont;
			StringFormat sf = null;

			AppearanceData appearance = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			this.ResolveAppearance( ref appearance, ref flags );

            try
            {
                font = appearance.CreateFont(baseFont);

                if (null == font)
                    font = baseFont;

                sf = HeaderFooterPageSection.CreateStringFormat(ref appearance);

                SizeF tmp;
                // The height is the tallest of the three texts measured at the full inner width,
                // rounded; for example heights of 14.4 and 28.6 give 29. Empty strings are
                // measured here too, because the checks are only for null.
                if (this.textLeft != null)
                {
                    double h2 = h;
                    tmp = DrawUtility.MeasureString(g, this.textLeft, font, maxWidth, sf, GdiDrawStringFlags.IsPrinting);
                    h = Math.Max(h2, Math.Round(tmp.Height));
                }

                if (this.textCenter != null)
                {
                    double h2 = h;
                    tmp = DrawUtility.MeasureString(g, this.textCenter, font, maxWidth, sf, GdiDrawStringFlags.IsPrinting);
                    h = Math.Max(h2, Math.Round(tmp.Height));
                }

                if (this.textRight != null)
                {
                    double h2 = h;
                    tmp = DrawUtility.MeasureString(g, this.textRight, font, maxWidth, sf, GdiDrawStringFlags.IsPrinting);
                    h = Math.Max(h2, Math.Round(tmp.Height));
                }
            }
            finally
            {
                if (baseFont != font)
                    font.Dispose();

                if (sf != null)
                    sf.Dispose();
            }

			return (int)Math.Round( h );
		}

		#endregion // CalculateTextHeight

		#region ControlFont

		private static Font BaseFont
		{
            get => System.Windows.Forms.Control.DefaultFont;
        }

		#endregion // ControlFont

		#region CreateStringFormat

		private static StringFormat CreateStringFormat(ref AppearanceData appearance)
		{
			StringFormatFlags format = StringFormatFlags.FitBlackBox;

			// Character trimming is the fallback when the appearance does not specify a trimming.
			StringTrimming trimming = Utilities.TextToStringTrimming(appearance.TextTrimming,
				StringTrimming.Character);

			bool isLineLimit = Utilities.IsLineLimit(appearance.TextTrimming);

			if (isLineLimit)
				format |= StringFormatFlags.LineLimit;

			StringFormat sf = new StringFormat(format);
			sf.Trimming = trimming;

			// don't set the hor alignment. It will be set specifically for the
			// left/center/right cells when the text is printed.

			switch (appearance.TextVAlign)
			{
				// Vertical alignment is taken from the appearance; Default is treated as Top.
				case VAlign.Default:
				case VAlign.Top:
					sf.LineAlignment = StringAlignment.Near;
					break;

				case VAlign.Middle:
					sf.LineAlignment = StringAlignment.Center;
					break;

				case VAlign.Bottom:
					sf.LineAlignment = StringAlignment.Far;
					break;
			}

			return sf;
		}

		#endregion // CreateStringFormat

		#region CalculateSectionRect

		/// <summary>
		/// Calculates the rectangle representing the overall header/footer area
		/// based on content and the specified available area
		/// </summary>
		internal Rectangle CalculateSectionRect(Rectangle availableRect, Graphics g)
		{
			int sectionHeight;

			// An explicit Height, including 0, is used as given. For auto height the text height
			// is added to the space taken by borders, margins and padding: for example 100
			// available with 90 inside plus 29 of text gives 39.
			if (this.Height != HeaderFooterPageSection.SectionHeightDefault)
				sectionHeight = this.Height;
			else
			{
				Rectangle innerRect = this.GetSectionArea( availableRect, PageSectionArea.WithinPadding );
				sectionHeight = this.CalculateTextHeight(g, innerRect.Width);
				sectionHeight += availableRect.Height - innerRect.Height;
			}

			Rectangle sectionRect = new Rectangle(	availableRect.X, availableRect.Y,
				availableRect.Width, sectionHeight);

			// A header stays at the top of the available area; a footer rectangle is moved down so
			// that its bottom edge lines up with the bottom of the area.
			if (!this.isHeader)
				DrawUtility.AdjustVAlign(VAlign.Bottom, ref sectionRect, availableRect);
			return sectionRect;
		}

		#endregion // CalculateSectionRect

		#region PrintText

		private static void PrintText(Graphics g, string text,
			Font font, SolidBrush brush, Rectangle workRect, StringFormat sf)
		{
			// The text is measured with no layout width, which gives its single-line width; it is
			// drawn in one call only when that width is strictly less than the area.
			Size size = Size.Ceiling( g.MeasureString( text, font, PointF.Empty, sf ) );

			// since measure string only accounts for the actual glyphs in both dimensions, we can't 
			// compare the overall size of the glyphs to the size of the area as the text could clip if 
			// the text extends outside of the bounds of the glyphs' bounding box. instead just use the 
			// width to determine if we need to wordwrap manually.
			if ( size.Width < workRect.Width )
			{
				Point pt = HeaderFooterPageSection.GetHeaderFooterTextPoint ( workRect, sf );

				g.DrawString( text, font, brush, pt, sf );
				return;
			}

			// If the text needs to get wrapped then we'd be backing up some
			// of the characters that fit on the previous line due to the trimming
			// we were using. We'll use word to prevent this.
			//
			StringFormat newSf = new StringFormat(sf);
			// NoWrap with word trimming makes each measure report how many characters fit on one
			// line, ending at a word boundary.
			newSf.FormatFlags |= StringFormatFlags.NoWrap;
			newSf.Trimming = StringTrimming.Word;

			int charsFitted;
			int linesFilled;

			// MeasureString trims trailing spaces
			SizeF extent = g.MeasureString( text + ".", font, workRect.Size, newSf, out charsFitted, out linesFilled );

			// group up as many lines as possible
			List< LineInfo > lines = new List<LineInfo>( );
			// The loop ends when a measure fits no characters, and any text left over at that
			// point is not drawn.
			while ( charsFitted > 0 )
			{
				string line = text.Substring( 0, charsFitted );
				lines.Add( new LineInfo( line, extent ));

				// increment our start offset in the text before loop it around
				text = text.Substring( charsFitted );

				// do another measure within our work rect to see if we can fit more lines
				extent = g.MeasureString( text, font, workRect.Size, newSf, out charsFitted, out linesFilled );
			}

			// finish by calcuting vertical centering and drawing the string line by line
			Point pt2 = HeaderFooterPageSection.GetHeaderFooterTextPoint ( workRect, sf );

			foreach ( LineInfo lineInfo in lines )
			{
				g.DrawString( lineInfo.Text, font, brush, pt2, sf );
				// The lines are spaced evenly over the full height; for example 3 lines in a
				// 60-unit area are placed 20 units apart.
				pt2.Y += workRect.Height / lines.Count;
			}
		}

		/// <summary>
		/// The anchor is on the edge that matches the alignment: the left edge for Near, the
		/// horizontal middle for Center, and the right edge for Far.
		/// </summary>
		private static Point GetHeaderFooterTextPoint(Rectangle workRect, StringFormat sf)
		{
			Point pt;
			switch (sf.Alignment)
			{
				case StringAlignment.Near:
					pt = workRect.Location;
					break;

				case StringAlignment.Center:
					pt = new Point(workRect.Left + workRect.Width/2, workRect.Top);
					break;

				default:
					pt = new Point(workRect.Right, workRect.Top);
					break;
			}
			return pt;
		}

		#endregion // PrintText

		#region LineInfo struct
		private struct LineInfo
		{
			private string text;
			private Size size;

			internal LineInfo(string text, SizeF size)
			{
				this.text = text;
                // Rounded up so that a fractional measured size still covers all the drawn pixels.
                this.size = Size.Ceiling(size);
			}

			public Size Size
			{
				get { return this.size; }
			}

			public string Text
			{
				get { return this.text; }
			}
		}
		#endregion //LineInfo struct

		#endregion // Methods
	}
}
