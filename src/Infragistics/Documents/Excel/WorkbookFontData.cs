using System;

namespace Infragistics.Documents.Excel
{
	// The value of a font, kept once per distinct value in the workbook's font cache (Workbook.Fonts). A value not
	// set holds its "unset" marker: Default for the defaultable values, null for the color and the name, a negative
	// height.

	/// <summary>
	/// The value of a font of the workbook, an element of the workbook's font cache.
	/// </summary>
	internal class WorkbookFontData : GenericCacheElement, IWorkbookFont
	{
		#region Member Variables

		private readonly Workbook workbook;
		private ExcelDefaultableBoolean bold = ExcelDefaultableBoolean.Default;
		private WorkbookColorInfo colorInfo;
		private int height = -1;
		private ExcelDefaultableBoolean italic = ExcelDefaultableBoolean.Default;
		private string name;
		private ExcelDefaultableBoolean strikeout = ExcelDefaultableBoolean.Default;
		private FontSuperscriptSubscriptStyle superscriptSubscriptStyle = FontSuperscriptSubscriptStyle.Default;
		private FontUnderlineStyle underlineStyle = FontUnderlineStyle.Default;

		#endregion // Member Variables

		#region Constructor

		internal WorkbookFontData( Workbook workbook )
		{
			this.workbook = workbook;
		}

		#endregion // Constructor

		#region Properties

		internal ExcelDefaultableBoolean Bold
		{
			get { return this.bold; }
			set { this.bold = value; }
		}

		internal WorkbookColorInfo ColorInfo
		{
			get { return this.colorInfo; }
			set { this.colorInfo = value; }
		}

		/// <summary>
		/// The height of the font in twips (1/20 point); negative when not set.
		/// </summary>
		internal int Height
		{
			get { return this.height; }
			set { this.height = value; }
		}

		internal ExcelDefaultableBoolean Italic
		{
			get { return this.italic; }
			set { this.italic = value; }
		}

		internal string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		internal ExcelDefaultableBoolean Strikeout
		{
			get { return this.strikeout; }
			set { this.strikeout = value; }
		}

		internal FontSuperscriptSubscriptStyle SuperscriptSubscriptStyle
		{
			get { return this.superscriptSubscriptStyle; }
			set { this.superscriptSubscriptStyle = value; }
		}

		internal FontUnderlineStyle UnderlineStyle
		{
			get { return this.underlineStyle; }
			set { this.underlineStyle = value; }
		}

		internal Workbook Workbook
		{
			get { return this.workbook; }
		}

		#endregion // Properties

		#region Methods

		public override object Clone( Workbook workbook )
		{
			WorkbookFontData clone = new WorkbookFontData( workbook );
			clone.bold = this.bold;
			clone.colorInfo = this.colorInfo;
			clone.height = this.height;
			clone.italic = this.italic;
			clone.name = this.name;
			clone.strikeout = this.strikeout;
			clone.superscriptSubscriptStyle = this.superscriptSubscriptStyle;
			clone.underlineStyle = this.underlineStyle;
			return clone;
		}

		/// <summary>
		/// A copy of the font for the workbook.
		/// </summary>
		internal WorkbookFontData CloneInternal( Workbook workbook )
		{
			return (WorkbookFontData)this.Clone( workbook );
		}

		/// <summary>
		/// A copy of the font with the values not set resolved: first by the resolver (the defaults of the text the font
		/// belongs to), then to the workbook's default font name and height.
		/// </summary>
		internal WorkbookFontData ResolvedFontData( Serialization.IWorkbookFontDefaultsResolver resolver )
		{
			WorkbookFontData resolved = (WorkbookFontData)this.Clone( this.workbook );

			if ( resolver != null )
				resolver.ResolveDefaults( resolved );

			if ( resolved.name == null )
				resolved.name = Workbook.GetDefaultFontName( this.workbook );

			if ( resolved.height < 0 )
				resolved.height = Workbook.GetDefaultFontHeight( this.workbook );

			return resolved;
		}

		/// <summary>
		/// Takes the values of the other font.
		/// </summary>
		internal void SetFontFormatting( IWorkbookFont source )
		{
			this.bold = source.Bold;
			this.colorInfo = source.ColorInfo;
			this.height = source.Height;
			this.italic = source.Italic;
			this.name = source.Name;
			this.strikeout = source.Strikeout;
			this.superscriptSubscriptStyle = source.SuperscriptSubscriptStyle;
			this.underlineStyle = source.UnderlineStyle;
		}

		public override bool Equals( object obj )
		{
			return this.HasSameData( obj as GenericCacheElement );
		}

		public override int GetHashCode()
		{
			return this.bold.GetHashCode() ^
				( this.colorInfo == null ? 0 : this.colorInfo.GetHashCode() ) ^
				( this.height << 4 ) ^
				( this.italic.GetHashCode() << 8 ) ^
				( this.name == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode( this.name ) ) ^
				( this.strikeout.GetHashCode() << 12 ) ^
				( this.superscriptSubscriptStyle.GetHashCode() << 16 ) ^
				( this.underlineStyle.GetHashCode() << 20 );
		}

		/// <summary>
		/// Whether the other element is a font of the same value (font names are compared without regard to case).
		/// </summary>
		public override bool HasSameData( GenericCacheElement otherElement )
		{
			if ( this == otherElement )
				return true;

			WorkbookFontData other = otherElement as WorkbookFontData;
			if ( other == null )
				return false;

			return this.bold == other.bold &&
				Object.Equals( this.colorInfo, other.colorInfo ) &&
				this.height == other.height &&
				this.italic == other.italic &&
				String.Equals( this.name, other.name, StringComparison.OrdinalIgnoreCase ) &&
				this.strikeout == other.strikeout &&
				this.superscriptSubscriptStyle == other.superscriptSubscriptStyle &&
				this.underlineStyle == other.underlineStyle;
		}

		#endregion // Methods

		#region IWorkbookFont

		ExcelDefaultableBoolean IWorkbookFont.Bold { get { return this.Bold; } set { this.Bold = value; } }
		WorkbookColorInfo IWorkbookFont.ColorInfo { get { return this.ColorInfo; } set { this.ColorInfo = value; } }
		int IWorkbookFont.Height { get { return this.Height; } set { this.Height = value; } }
		ExcelDefaultableBoolean IWorkbookFont.Italic { get { return this.Italic; } set { this.Italic = value; } }
		string IWorkbookFont.Name { get { return this.Name; } set { this.Name = value; } }
		ExcelDefaultableBoolean IWorkbookFont.Strikeout { get { return this.Strikeout; } set { this.Strikeout = value; } }
		FontSuperscriptSubscriptStyle IWorkbookFont.SuperscriptSubscriptStyle { get { return this.SuperscriptSubscriptStyle; } set { this.SuperscriptSubscriptStyle = value; } }
		FontUnderlineStyle IWorkbookFont.UnderlineStyle { get { return this.UnderlineStyle; } set { this.UnderlineStyle = value; } }

		#endregion // IWorkbookFont
	}
}
