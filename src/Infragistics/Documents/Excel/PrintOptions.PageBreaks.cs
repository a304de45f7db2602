namespace Infragistics.Documents.Excel
{
	// The manual page breaks and the print areas of the print options, made when first asked for.
	public partial class PrintOptions
	{
		private HorizontalPageBreakCollection horizontalPageBreaks;
		private VerticalPageBreakCollection verticalPageBreaks;
		private PrintAreasCollection printAreas;

		/// <summary>
		/// The page breaks between rows.
		/// </summary>
		public HorizontalPageBreakCollection HorizontalPageBreaks
		{
			get
			{
				if ( this.horizontalPageBreaks == null )
					this.horizontalPageBreaks = new HorizontalPageBreakCollection();

				return this.horizontalPageBreaks;
			}
		}

		/// <summary>
		/// The page breaks between columns.
		/// </summary>
		public VerticalPageBreakCollection VerticalPageBreaks
		{
			get
			{
				if ( this.verticalPageBreaks == null )
					this.verticalPageBreaks = new VerticalPageBreakCollection();

				return this.verticalPageBreaks;
			}
		}

		/// <summary>
		/// The regions of the worksheet that are printed.
		/// </summary>
		public PrintAreasCollection PrintAreas
		{
			get
			{
				if ( this.printAreas == null )
					this.printAreas = new PrintAreasCollection( this );

				return this.printAreas;
			}
		}

		internal bool HasHorizontalPageBreaks
		{
			get { return this.horizontalPageBreaks != null && this.horizontalPageBreaks.Count > 0; }
		}

		internal bool HasVerticalPageBreaks
		{
			get { return this.verticalPageBreaks != null && this.verticalPageBreaks.Count > 0; }
		}

		internal bool HasPrintAreas
		{
			get { return this.printAreas != null && this.printAreas.Count > 0; }
		}

		// The breaks and areas of the other print options (InitializeFrom), none (Reset).
		private void InitializePageBreaksFrom( PrintOptions source )
		{
			this.ResetPageBreaks();

			if ( source.HasHorizontalPageBreaks )
				this.HorizontalPageBreaks.InitializeFrom( source.horizontalPageBreaks );

			if ( source.HasVerticalPageBreaks )
				this.VerticalPageBreaks.InitializeFrom( source.verticalPageBreaks );

			if ( source.HasPrintAreas )
				this.PrintAreas.InitializeFrom( source.printAreas );
		}

		private void ResetPageBreaks()
		{
			if ( this.horizontalPageBreaks != null )
				this.horizontalPageBreaks.Clear();

			if ( this.verticalPageBreaks != null )
				this.verticalPageBreaks.Clear();

			if ( this.printAreas != null )
				this.printAreas.Clear();
		}
	}
}
