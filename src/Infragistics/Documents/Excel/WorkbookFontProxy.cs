using System;

namespace Infragistics.Documents.Excel
{
	// The font an owner (a formatting run of a string, a chart text) holds. The owner sees the proxy; the proxy holds
	// the font's value, which is an element of the workbook's font cache while the owner is part of the workbook
	// (rooted) and an element of its own before.

	/// <summary>
	/// The font of an owner, over a <see cref="WorkbookFontData"/> shared through the workbook's font cache.
	/// </summary>
	internal class WorkbookFontProxy : IWorkbookFont
	{
		#region Member Variables

		private GenericCachedCollection<WorkbookFontData> collection;
		private WorkbookFontData element;
		private ushort? saveIndex;

		#endregion // Member Variables

		#region Constructor

		internal WorkbookFontProxy( WorkbookFontData element )
		{
			this.element = element;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The value of the font (the element of the font cache while the owner is rooted).
		/// </summary>
		internal WorkbookFontData Element
		{
			get { return this.element; }
		}

		/// <summary>
		/// The index of the font in the font table of the file being saved (set by the save manager).
		/// </summary>
		internal ushort? SaveIndex
		{
			get { return this.saveIndex; }
			set { this.saveIndex = value; }
		}

		public ExcelDefaultableBoolean Bold
		{
			get { return this.element.Bold; }
			set { this.Change( font => font.Bold = value ); }
		}

		public WorkbookColorInfo ColorInfo
		{
			get { return this.element.ColorInfo; }
			set { this.Change( font => font.ColorInfo = value ); }
		}

		public int Height
		{
			get { return this.element.Height; }
			set { this.Change( font => font.Height = value ); }
		}

		public ExcelDefaultableBoolean Italic
		{
			get { return this.element.Italic; }
			set { this.Change( font => font.Italic = value ); }
		}

		public string Name
		{
			get { return this.element.Name; }
			set { this.Change( font => font.Name = value ); }
		}

		public ExcelDefaultableBoolean Strikeout
		{
			get { return this.element.Strikeout; }
			set { this.Change( font => font.Strikeout = value ); }
		}

		public FontSuperscriptSubscriptStyle SuperscriptSubscriptStyle
		{
			get { return this.element.SuperscriptSubscriptStyle; }
			set { this.Change( font => font.SuperscriptSubscriptStyle = value ); }
		}

		public FontUnderlineStyle UnderlineStyle
		{
			get { return this.element.UnderlineStyle; }
			set { this.Change( font => font.UnderlineStyle = value ); }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Called when the owner becomes part of a workbook: the font's value becomes the equal element of the
		/// workbook's font cache (null when there is no workbook).
		/// </summary>
		internal void OnRooted( GenericCachedCollection<WorkbookFontData> fonts )
		{
			GenericCacheElement.SetCollection( fonts, ref this.collection, ref this.element );
		}

		/// <summary>
		/// Whether the font sets any value (a font that sets none is not written).
		/// </summary>
		internal bool ShouldSerialize()
		{
			return this.Bold != ExcelDefaultableBoolean.Default
				|| this.ColorInfo != null
				|| this.Height >= 0
				|| this.Italic != ExcelDefaultableBoolean.Default
				|| string.IsNullOrEmpty( this.Name ) == false
				|| this.Strikeout != ExcelDefaultableBoolean.Default
				|| this.SuperscriptSubscriptStyle != FontSuperscriptSubscriptStyle.Default
				|| this.UnderlineStyle != FontUnderlineStyle.Default;
		}

		/// <summary>
		/// Takes the values of the other font.
		/// </summary>
		internal void SetFontFormatting( IWorkbookFont source )
		{
			this.Change( font => font.SetFontFormatting( source ) );
		}

		// Changes the font's value: in place while the font is not in a cache, else on a copy that then takes the
		// element's place in the cache.
		private void Change( Action<WorkbookFontData> change )
		{
			if ( this.collection == null )
			{
				change( this.element );
				return;
			}

			this.collection.Release( this.element );

			WorkbookFontData changed = this.element;
			if ( changed.ReferenceCount > 0 || changed == this.collection.DefaultElement )
				changed = (WorkbookFontData)changed.Clone( this.collection.Workbook );

			change( changed );
			this.element = this.collection.FindExistingOrAdd( changed );
		}

		#endregion // Methods
	}
}
