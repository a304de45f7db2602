namespace Infragistics.Documents.Excel
{
	// The fill and outline of a shape. A shape made through the API gets the fill and outline the .xls reader gives a
	// shape whose drawing record names no colour (the window colour inside, the window text colour around); a shape read
	// from a file gets only what the file gives it, and a shape without fill or outline is written with none.
	public abstract partial class WorksheetShape
	{
		#region Member Variables

		private ShapeFill fill;
		private ShapeOutline outline;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// Gets or sets the fill of the shape (null: none).
		/// </summary>
		public ShapeFill Fill
		{
			get { return this.fill; }
			set { this.fill = value; }
		}

		/// <summary>
		/// Gets or sets the outline of the shape (null: none).
		/// </summary>
		public ShapeOutline Outline
		{
			get { return this.outline; }
			set { this.outline = value; }
		}

		/// <summary>
		/// The fill written for the shape: its fill, or no fill.
		/// </summary>
		internal ShapeFill FillResolved
		{
			get { return this.fill ?? ShapeFillNoFill.Instance; }
		}

		/// <summary>
		/// The outline written for the shape: its outline, or no outline.
		/// </summary>
		internal ShapeOutline OutlineResolved
		{
			get { return this.outline ?? ShapeOutlineNoOutline.Instance; }
		}

		#endregion // Properties

		#region Methods

		partial void InitializeDefaults()
		{
			if ( this.HasFillAndOutlineInitially == false )
				return;

			this.fill = ShapeFill.FromColor( SystemColorsInternal.WindowColor );
			this.outline = ShapeOutline.FromColor( SystemColorsInternal.WindowTextColor );
		}

		partial void CopyFillAndOutlineFrom( WorksheetShape shape )
		{
			this.fill = shape.fill;
			this.outline = shape.outline;
		}

		#endregion // Methods
	}
}
