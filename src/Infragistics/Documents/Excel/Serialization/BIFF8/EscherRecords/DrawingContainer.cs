using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// The drawing of a sheet ([MS-ODRAW] OfficeArtDgContainer): its number of shapes and last shape id, the group of
	/// all its shapes (whose first shape, the patriarch, stands for the sheet) and the rules of its callouts. Its data
	/// runs through the drawing records of the sheet: each shape's container ends a drawing record after its client
	/// data, followed by the shape's OBJ record, and, for a shape with text, by a drawing record with its client text
	/// box and the shape's TXO record.
	/// </summary>
	/// <remarks>
	/// While it is read, the shape whose container was read last stays on the context stack of the load manager for its
	/// OBJ and TXO records; it goes to its worksheet or group (a comment to the comments the NOTE records give their
	/// cells) when the next shape starts or a record of another kind comes.
	/// </remarks>
	internal class DrawingContainer : EscherContainerBase
	{
		#region Member Variables

		private long lengthOfEarlierRecords;
		private WorksheetShape pendingShape;
		private WorksheetShapeGroup pendingShapeGroup;
		private readonly List<WorksheetShapeGroup> loadedGroups = new List<WorksheetShapeGroup>();

		#endregion // Member Variables

		#region Constructors

		public DrawingContainer( byte version, ushort instance, uint recordLength )
			: base( version, instance, recordLength )
		{
		}

		/// <summary>
		/// Makes the drawing of the worksheet on the save manager's context stack: its shapes (but its charts) and the
		/// comments of its cells, with the ids the save manager gave them.
		/// </summary>
		public DrawingContainer( WorkbookSaveManagerExcel2003 saveManager )
			: base( 0 )
		{
			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
			SheetSerializationCache cache = saveManager.GetSheetSerializationCache( worksheet );

			GroupContainer shapes = new GroupContainer( saveManager, new ShapeContainer( cache.PatriarchShapeId ), DrawingContainer.GetShapesToSave( saveManager, worksheet ), false );

			int shapeCount = 0;
			uint lastShapeId = 0;
			DrawingContainer.CountShapes( shapes, ref shapeCount, ref lastShapeId );

			this.Add( new Drawing( (ushort)( saveManager.Sheets.IndexOf( worksheet ) + 1 ), shapeCount, lastShapeId ) );
			this.Add( shapes );

			List<IEscherRecord> rules = worksheet.GetSolverRecords();
			if ( rules.Count > 0 )
				this.Add( new SolverContainer( rules ) );
		}

		#endregion // Constructors

		#region Properties

		/// <summary>The length of the data of the drawing records of the drawing before the current one.</summary>
		public long LengthOfEarlierRecords
		{
			get { return this.lengthOfEarlierRecords; }
		}

		public override EscherRecordType Type
		{
			get { return EscherRecordType.DrawingContainer; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The shapes of the worksheet written to its drawing: its shapes as the save resolved them (charts, which an
		/// .xls drawing does not hold, left out), the comments of its cells and the drop-down buttons of its filter
		/// region.
		/// </summary>
		public static List<WorksheetShape> GetShapesToSave( WorkbookSaveManagerExcel2003 saveManager, Worksheet worksheet )
		{
			List<WorksheetShape> shapes = DrawingContainer.GetShapesToSave( saveManager, worksheet.ShapesInternal );
			shapes.AddRange( saveManager.GetSerializationCache( worksheet ).CommentShapes );
			shapes.AddRange( saveManager.GetFilterButtonShapes( worksheet ) );
			return shapes;
		}

		internal static List<WorksheetShape> GetShapesToSave( WorkbookSaveManagerExcel2003 saveManager, WorksheetShapeCollection shapes )
		{
			List<WorksheetShape> result = new List<WorksheetShape>();
			if ( shapes == null )
				return result;

			foreach ( WorksheetShape shape in shapes )
			{
				WorksheetShape resolvedShape = saveManager.GetResolvedShape( shape );
				if ( resolvedShape != null && ( resolvedShape is WorksheetChart ) == false )
					result.Add( resolvedShape );
			}

			return result;
		}

		// The number of shapes in the container and the highest shape id among them.
		private static void CountShapes( EscherContainerBase container, ref int shapeCount, ref uint lastShapeId )
		{
			foreach ( EscherRecordBase child in container.Children )
			{
				Shape shape = child as Shape;
				if ( shape != null )
				{
					shapeCount++;
					lastShapeId = System.Math.Max( lastShapeId, shape.ShapeId );
				}
				else if ( child is EscherContainerBase )
				{
					DrawingContainer.CountShapes( (EscherContainerBase)child, ref shapeCount, ref lastShapeId );
				}
			}
		}

		#region Load

		protected override void OnLoading( WorkbookLoadManagerExcel2003 loadManager )
		{
			loadManager.CurrentDrawing = this;
		}

		/// <summary>
		/// The data of the current drawing record has been read.
		/// </summary>
		public void OnRecordLoaded( WorkbookLoadManagerExcel2003 loadManager )
		{
			this.lengthOfEarlierRecords += loadManager.CurrentRecordStream.Length;
		}

		/// <summary>
		/// A record that is no drawing, OBJ or TXO record comes: the records of the shape read last are complete, and
		/// once the data of the drawing is all read (or the sheet ends), so is the drawing.
		/// </summary>
		public void OnOtherRecordLoading( WorkbookLoadManagerExcel2003 loadManager, bool isEndOfSheet )
		{
			this.FinishShape( loadManager );

			if ( this.IsLoaded == false && isEndOfSheet == false )
				return;

			foreach ( WorksheetShapeGroup group in this.loadedGroups )
				group.OnLoadComplete();

			loadManager.CurrentDrawing = null;
		}

		/// <summary>
		/// A shape container makes the shape it stands for: the shape read before it is complete, and this one takes
		/// its place on the context stack until its OBJ and TXO records are read. It goes to the group (null: the
		/// worksheet) when it is complete.
		/// </summary>
		public void StartShape( WorkbookLoadManagerExcel2003 loadManager, WorksheetShape shape, WorksheetShapeGroup group )
		{
			this.FinishShape( loadManager );

			this.pendingShape = shape;
			this.pendingShapeGroup = group;
			loadManager.ContextStack.Push( shape );

			WorksheetShapeGroup shapeGroup = shape as WorksheetShapeGroup;
			if ( shapeGroup != null )
				this.loadedGroups.Add( shapeGroup );
		}

		/// <summary>
		/// The records of the shape read last are complete: a comment goes to the comments the NOTE records give their
		/// cells, a text box that is no comment to its worksheet or group as a shape with text, a picture whose data
		/// could not be read and an object of the user interface nowhere, any other shape to its worksheet or group.
		/// </summary>
		public void FinishShape( WorkbookLoadManagerExcel2003 loadManager )
		{
			WorksheetShape shape = this.pendingShape;
			if ( shape == null )
				return;

			this.pendingShape = null;
			loadManager.ContextStack.Remove( shape );

			WorksheetCellComment comment = shape as WorksheetCellComment;
			if ( comment != null )
			{
				if ( comment.Obj != null && comment.Obj.Cmo != null && comment.Obj.Cmo.Ot == OBJRecords.ObjectType.Comment )
				{
					loadManager.LoadedComments.Add( comment );
					return;
				}

				UnknownShape textBox = new UnknownShape( comment );
				textBox.Obj = comment.Obj;
				textBox.DrawingProperties1 = comment.DrawingProperties1;
				textBox.Text = new FormattedText( comment.Text.UnformattedString );
				shape = textBox;
			}

			IWorksheetImage image = shape as IWorksheetImage;
			if ( image != null && image.Image == null )
				return;

			// An object of the user interface (fUIObj: the drop-down arrows of an autofilter) is no shape of the sheet.
			if ( shape.Obj != null && shape.Obj.Cmo != null && ( shape.Obj.Cmo.optionFlags & 0x0100 ) != 0 )
				return;

			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if ( this.pendingShapeGroup != null )
				this.pendingShapeGroup.Shapes.Add( shape );
			else if ( worksheet != null )
				worksheet.Shapes.Add( shape );
		}

		#endregion // Load

		#endregion // Methods
	}
}
