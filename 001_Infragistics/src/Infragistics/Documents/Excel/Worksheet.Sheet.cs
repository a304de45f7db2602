using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The worksheet as a <see cref="Sheet"/>: its constructor, the sheet members it implements (display, print and
	/// protection options, shapes, custom view options) and the collections behind them. Worksheet.cs to
	/// Worksheet.9.cs, which hold the rest of the class, wait for the other parts of the object model; when they
	/// join the build, the members of this part that they declare as well go from here.
	/// </summary>
	public partial class Worksheet : Sheet, IWorksheetShapeOwner
	{
		private WorksheetDisplayOptions displayOptions;
		private PrintOptions printOptions;
		private WorksheetShapeCollection shapes;
		private WorksheetMergedCellsRegionCollection mergedCells;
		private readonly WorksheetProtection _protection;

		internal Worksheet( string name, Workbook workbook, ushort sheetId )
			: base( name, workbook, sheetId )
		{
			this.InitializeColumns();
			this.rows = new WorksheetRowCollection( this );
			_protection = new WorksheetProtection( this );
		}

		/// <summary>
		/// Gets the display options of the worksheet.
		/// </summary>
		public WorksheetDisplayOptions DisplayOptions
		{
			get
			{
				if ( this.displayOptions == null )
					this.displayOptions = new WorksheetDisplayOptions( this, true );

				return this.displayOptions;
			}
		}

		/// <summary>
		/// Gets the merged cell regions of the worksheet.
		/// </summary>
		public WorksheetMergedCellsRegionCollection MergedCellsRegions
		{
			get
			{
				if ( this.mergedCells == null )
					this.mergedCells = new WorksheetMergedCellsRegionCollection( this );

				return this.mergedCells;
			}
		}

		/// <summary>
		/// Gets the print options of the worksheet.
		/// </summary>
		public PrintOptions PrintOptions
		{
			get
			{
				if ( this.printOptions == null )
					this.printOptions = new PrintOptions( this, false );

				return this.printOptions;
			}
		}

		/// <summary>
		/// Gets the protection settings of the worksheet.
		/// </summary>
		public WorksheetProtection Protection
		{
			get { return _protection; }
		}

		/// <summary>
		/// Gets the shapes of the worksheet.
		/// </summary>
		public WorksheetShapeCollection Shapes
		{
			get
			{
				if ( this.shapes == null )
					this.shapes = new WorksheetShapeCollection( this );

				return this.shapes;
			}
		}

		/// <summary>
		/// Returns the sheet type.
		/// </summary>
		public override SheetType Type
		{
			get { return SheetType.Worksheet; }
		}

		internal override DisplayOptionsBase DisplayOptionsInternal
		{
			get { return this.DisplayOptions; }
		}

		internal override PrintOptionsBase PrintOptionsBase
		{
			get { return this.PrintOptions; }
		}

		internal override WorksheetShapeCollection ShapesInternal
		{
			get { return this.Shapes; }
		}

		internal override SheetProtection SheetProtection
		{
			get { return this.Protection; }
		}

		/// <summary>
		/// The display options a custom view keeps for the worksheet.
		/// </summary>
		internal override DisplayOptionsBase CreateCustomViewDisplayOptions( CustomView owner )
		{
			return new CustomViewDisplayOptions( this, owner );
		}

		internal override PrintOptionsBase CreateCustomViewPrintOptions()
		{
			return new PrintOptions( this, true );
		}
	
		#region IWorksheetShapeOwner

		bool IWorksheetShapeOwner.AreChildrenTopMost
		{
			get { return true; }
		}

		// The shape notifications keep the worksheet's lookup table of shapes by cell up to date; that table comes
		// with the shapes themselves (Worksheet.cs), and no shape can be added to the collection of this part.
		void IWorksheetShapeOwner.OnChildShapeBoundsChanged( WorksheetShape childShape, WorksheetCellAddress oldTopLeftCell, WorksheetCellAddress oldBottomRightCell, bool isNotifyOnly )
		{
		}

		void IWorksheetShapeOwner.OnShapeAdded( WorksheetShape shape )
		{
		}

		void IWorksheetShapeOwner.OnShapeRemoved( WorksheetShape shape )
		{
		}

		WorksheetShapeCollection IWorksheetShapeOwner.Shapes
		{
			get { return this.Shapes; }
		}

		#endregion // IWorksheetShapeOwner
	}
}
