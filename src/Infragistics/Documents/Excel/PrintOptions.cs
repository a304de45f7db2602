using System;

namespace Infragistics.Documents.Excel
{
	// The print options of a worksheet beyond those of every sheet - centering, gridlines and headings (ECMA-376
	// Part 1, 18.3.1.70 printOptions), the page order and scaling (18.3.1.63 pageSetup: scale 10-400, fitToWidth
	// and fitToHeight 1 by default), the rows and columns repeated on each page.
	public partial class PrintOptions : PrintOptionsBase
	{
		private const int MinScalingFactor = 10;
		private const int MaxScalingFactor = 400;
		private const int DefaultScalingFactor = 100;
		private const int DefaultMaxPages = 1;

		private bool centerHorizontally;
		private bool centerVertically;
		private bool printGridlines;
		private bool printRowAndColumnHeaders;
		private PageOrder pageOrder = PageOrder.DownThenOver;
		private int maxPagesHorizontally = DefaultMaxPages;
		private int maxPagesVertically = DefaultMaxPages;
		private int scalingFactor = DefaultScalingFactor;
		private ScalingType scalingType = ScalingType.UseScalingFactor;
		private RepeatTitleRange rowsToRepeatAtTop;
		private RepeatTitleRange columnsToRepeatAtLeft;

		internal PrintOptions( Worksheet worksheet, bool isOwnedByCustomView )
			: base( worksheet, isOwnedByCustomView )
		{
		}

		/// <summary>
		/// Whether the printed cells are centered between the left and right margins.
		/// </summary>
		public bool CenterHorizontally
		{
			get { return this.centerHorizontally; }
			set { this.centerHorizontally = value; }
		}

		/// <summary>
		/// Whether the printed cells are centered between the top and bottom margins.
		/// </summary>
		public bool CenterVertically
		{
			get { return this.centerVertically; }
			set { this.centerVertically = value; }
		}

		/// <summary>
		/// The columns printed at the left of each page, or null.
		/// </summary>
		public RepeatTitleRange ColumnsToRepeatAtLeft
		{
			get { return this.columnsToRepeatAtLeft; }
			set { this.columnsToRepeatAtLeft = value; }
		}

		/// <summary>
		/// The number of pages across the worksheet is fitted to when <see cref="ScalingType"/> is FitToPages (0: as
		/// many as needed).
		/// </summary>
		public int MaxPagesHorizontally
		{
			get { return this.maxPagesHorizontally; }
			set { this.maxPagesHorizontally = VerifyMaxPages( value ); }
		}

		/// <summary>
		/// The number of pages down the worksheet is fitted to when <see cref="ScalingType"/> is FitToPages (0: as
		/// many as needed).
		/// </summary>
		public int MaxPagesVertically
		{
			get { return this.maxPagesVertically; }
			set { this.maxPagesVertically = VerifyMaxPages( value ); }
		}

		/// <summary>
		/// The order the pages are numbered and printed in.
		/// </summary>
		public PageOrder PageOrder
		{
			get { return this.pageOrder; }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.pageOrder = value;
			}
		}

		public bool PrintGridlines
		{
			get { return this.printGridlines; }
			set { this.printGridlines = value; }
		}

		public bool PrintRowAndColumnHeaders
		{
			get { return this.printRowAndColumnHeaders; }
			set { this.printRowAndColumnHeaders = value; }
		}

		/// <summary>
		/// The rows printed at the top of each page, or null.
		/// </summary>
		public RepeatTitleRange RowsToRepeatAtTop
		{
			get { return this.rowsToRepeatAtTop; }
			set { this.rowsToRepeatAtTop = value; }
		}

		/// <summary>
		/// The print scale in percent (10 to 400), used when <see cref="ScalingType"/> is UseScalingFactor.
		/// </summary>
		public int ScalingFactor
		{
			get { return this.scalingFactor; }
			set { this.SetScalingFactor( value, true ); }
		}

		public ScalingType ScalingType
		{
			get { return this.scalingType; }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.scalingType = value;
			}
		}

		internal override void InitializeFrom( PrintOptionsBase printOptions )
		{
			base.InitializeFrom( printOptions );

			PrintOptions source = printOptions as PrintOptions;
			if ( source == null )
				return;

			this.centerHorizontally = source.centerHorizontally;
			this.centerVertically = source.centerVertically;
			this.printGridlines = source.printGridlines;
			this.printRowAndColumnHeaders = source.printRowAndColumnHeaders;
			this.pageOrder = source.pageOrder;
			this.maxPagesHorizontally = source.maxPagesHorizontally;
			this.maxPagesVertically = source.maxPagesVertically;
			this.scalingFactor = source.scalingFactor;
			this.scalingType = source.scalingType;
			this.rowsToRepeatAtTop = source.rowsToRepeatAtTop;
			this.columnsToRepeatAtLeft = source.columnsToRepeatAtLeft;
			this.InitializePageBreaksFrom( source );
		}

		public override void Reset()
		{
			this.centerHorizontally = false;
			this.centerVertically = false;
			this.printGridlines = false;
			this.printRowAndColumnHeaders = false;
			this.pageOrder = PageOrder.DownThenOver;
			this.maxPagesHorizontally = DefaultMaxPages;
			this.maxPagesVertically = DefaultMaxPages;
			this.scalingFactor = DefaultScalingFactor;
			this.scalingType = ScalingType.UseScalingFactor;
			this.rowsToRepeatAtTop = null;
			this.columnsToRepeatAtLeft = null;
			this.ResetPageBreaks();

			base.Reset();
		}

		/// <summary>
		/// Sets the print scale; a value outside 10 to 400 throws when verify is true and is brought into the range
		/// otherwise (a value read from a file).
		/// </summary>
		internal void SetScalingFactor( int value, bool verify )
		{
			if ( value < MinScalingFactor || MaxScalingFactor < value )
			{
				if ( verify )
					throw Utilities.CreateArgumentOutOfRangeException( "value", value, Utilities.GetString( "LE_ArgumentOutOfRangeException_ScalingFactor" ) );

				value = Math.Min( Math.Max( value, MinScalingFactor ), MaxScalingFactor );
			}

			this.scalingFactor = value;
		}

		private static int VerifyMaxPages( int value )
		{
			if ( value < 0 || short.MaxValue < value )
				throw Utilities.CreateArgumentOutOfRangeException( "value", value, Utilities.GetString( "LE_ArgumentOutOfRangeException_MaxPages" ) );

			return value;
		}
	}
}
