using System;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel
{
	// What a shape is beside its place on the sheet - its kind in each file format, its visibility, turn and flips, how
	// it follows its cells, its name, macro and flags, the drawing element it was read from (kept and merged into the
	// element written back). The double dispatch of the shape visitors is in WorksheetShape.Visit.cs.
	public abstract partial class WorksheetShape : IWorkbookFontDefaultsResolver
	{
		#region Member Variables

		private bool visible = true;
		private string name;
		private ShapePositioningMode positioningMode;
		private float rotation;
		private bool flippedHorizontally;
		private bool flippedVertically;
		private WorksheetCell formulaLinkCell;

		// The attributes of the drawing elements (ECMA-376 Part 1, 20.5.2): their defaults.
		private string macro;
		private string textlink;
		private bool fPublished;
		private bool fLocksText = true;
		private bool fLocksWithSheet = true;
		private bool fPrintsWithSheet = true;

		private object excel2007GraphicalObjectContent;
		private bool useCxnShapePropertiesElement;

		// The worksheet, chartsheet or group whose shapes hold the shape (set by its collection).
		private IWorksheetShapeOwner owner;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Makes a shape of another kind that takes over the shape: its place, its ids, what it is beside its kind
		/// (the legacy drawing reader turns a shape it has VML data for into an unknown shape).
		/// </summary>
		internal WorksheetShape( WorksheetShape shape )
			: this( false )
		{
			this.visible = shape.visible;
			this.name = shape.name;
			this.positioningMode = shape.positioningMode;
			this.rotation = shape.rotation;
			this.flippedHorizontally = shape.flippedHorizontally;
			this.flippedVertically = shape.flippedVertically;
			this.formulaLinkCell = shape.formulaLinkCell;
			this.macro = shape.macro;
			this.textlink = shape.textlink;
			this.fPublished = shape.fPublished;
			this.fLocksText = shape.fLocksText;
			this.fLocksWithSheet = shape.fLocksWithSheet;
			this.fPrintsWithSheet = shape.fPrintsWithSheet;
			this.excel2007GraphicalObjectContent = shape.excel2007GraphicalObjectContent;
			this.useCxnShapePropertiesElement = shape.useCxnShapePropertiesElement;

			this.ShapeId = shape.ShapeId;
			this.CalloutRule = shape.CalloutRule;
			this.SlicerName2007 = shape.SlicerName2007;
			this.Slicer2007GraphicalObjectContent = shape.Slicer2007GraphicalObjectContent;

			this.CopyAnchorsFrom( shape );
			this.CopyFillAndOutlineFrom( shape );
		}

		// The anchors (WorksheetShape.Anchors.cs) and the fill and outline (WorksheetShape.Fill.cs) of the shape taken
		// over.
		partial void CopyAnchorsFrom( WorksheetShape shape );
		partial void CopyFillAndOutlineFrom( WorksheetShape shape );

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets or sets whether the shape is shown.
		/// </summary>
		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; }
		}

		/// <summary>
		/// Gets or sets the name of the shape (null: a name is made from its kind and id when it is saved).
		/// </summary>
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		/// <summary>
		/// Gets or sets how the shape moves and sizes with the cells under it.
		/// </summary>
		public ShapePositioningMode PositioningMode
		{
			get { return this.positioningMode; }
			set { this.positioningMode = value; }
		}

		/// <summary>
		/// Gets or sets the clockwise turn of the shape, in degrees (a shape that cannot be turned refuses a change).
		/// </summary>
		public float Rotation
		{
			get { return this.rotation; }
			set
			{
				if ( this.rotation == value )
					return;

				this.VerifyOrientationChange();
				this.rotation = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the shape is mirrored left to right.
		/// </summary>
		public bool FlippedHorizontally
		{
			get { return this.flippedHorizontally; }
			set
			{
				if ( this.flippedHorizontally == value )
					return;

				this.VerifyOrientationChange();
				this.flippedHorizontally = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the shape is mirrored top to bottom.
		/// </summary>
		public bool FlippedVertically
		{
			get { return this.flippedVertically; }
			set
			{
				if ( this.flippedVertically == value )
					return;

				this.VerifyOrientationChange();
				this.flippedVertically = value;
			}
		}

		/// <summary>
		/// The cell whose value the shape (a form control) is linked to, or null.
		/// </summary>
		internal WorksheetCell FormulaLinkCell
		{
			get { return this.formulaLinkCell; }
			set { this.formulaLinkCell = value; }
		}

		/// <summary>
		/// The macro the shape runs when it is clicked (the macro attribute), or null.
		/// </summary>
		internal string Macro
		{
			get { return this.macro; }
			set { this.macro = value; }
		}

		/// <summary>
		/// The formula whose value the shape's text shows (the textlink attribute), or null.
		/// </summary>
		internal string Textlink
		{
			get { return this.textlink; }
			set { this.textlink = value; }
		}

		/// <summary>
		/// Whether the shape is published with the worksheet (fPublished).
		/// </summary>
		internal bool FPublished
		{
			get { return this.fPublished; }
			set { this.fPublished = value; }
		}

		/// <summary>
		/// Whether the shape's text is locked when the sheet is protected (fLocksText).
		/// </summary>
		internal bool FLocksText
		{
			get { return this.fLocksText; }
			set { this.fLocksText = value; }
		}

		/// <summary>
		/// Whether the shape is locked when the sheet is protected (the anchor's clientData fLocksWithSheet).
		/// </summary>
		internal bool FLocksWithSheet
		{
			get { return this.fLocksWithSheet; }
			set { this.fLocksWithSheet = value; }
		}

		/// <summary>
		/// Whether the shape is printed with the sheet (the anchor's clientData fPrintsWithSheet).
		/// </summary>
		internal bool FPrintsWithSheet
		{
			get { return this.fPrintsWithSheet; }
			set { this.fPrintsWithSheet = value; }
		}

		/// <summary>
		/// The drawing element the shape was read from (a DrawingML graphical object), merged into the element
		/// written for it so what the object model does not hold is kept; null for a shape made through the API.
		/// </summary>
		internal object Excel2007GraphicalObjectContent
		{
			get { return this.excel2007GraphicalObjectContent; }
			set { this.excel2007GraphicalObjectContent = value; }
		}

		/// <summary>
		/// Whether the shape is written as a connection shape (cxnSp), as it was read.
		/// </summary>
		internal bool UseCxnShapePropertiesElement
		{
			get { return this.useCxnShapePropertiesElement; }
			set { this.useCxnShapePropertiesElement = value; }
		}

		/// <summary>
		/// The worksheet, chartsheet or group whose shapes hold the shape; null while no collection holds it.
		/// </summary>
		internal IWorksheetShapeOwner Owner
		{
			get { return this.owner; }
			set { this.owner = value; }
		}

		/// <summary>
		/// Whether the shape is a line between two points (it takes the line style of connectors).
		/// </summary>
		internal virtual bool IsConnector
		{
			get { return false; }
		}

		/// <summary>
		/// Whether a shape made through the API gets a fill and an outline.
		/// </summary>
		internal virtual bool HasFillAndOutlineInitially
		{
			get { return true; }
		}

		/// <summary>
		/// The kind of the shape in the .xls drawing records, or null when it has none there.
		/// </summary>
		internal virtual ShapeType? Type2003
		{
			get { return null; }
		}

		/// <summary>
		/// The preset geometry of the shape in an .xlsx drawing, or null when none is written for it.
		/// </summary>
		internal virtual ST_ShapeType? Type2007
		{
			get { return null; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The shape type of a preset geometry, or null when no shape type stands for it.
		/// </summary>
		internal static ShapeType? ConvertShapeType( ST_ShapeType shapeType )
		{
			switch ( shapeType )
			{
				case ST_ShapeType.diamond:				return ShapeType.Diamond;
				case ST_ShapeType.ellipse:				return ShapeType.Ellipse;
				case ST_ShapeType.heart:				return ShapeType.Heart;
				case ST_ShapeType.irregularSeal1:		return ShapeType.IrregularSeal1;
				case ST_ShapeType.irregularSeal2:		return ShapeType.IrregularSeal2;
				case ST_ShapeType.lightningBolt:		return ShapeType.LightningBolt;
				case ST_ShapeType.line:					return ShapeType.Line;
				case ST_ShapeType.pentagon:				return ShapeType.Pentagon;
				case ST_ShapeType.rect:					return ShapeType.Rectangle;
				case ST_ShapeType.rtTriangle:			return ShapeType.RightTriangle;
				case ST_ShapeType.straightConnector1:	return ShapeType.StraightConnector1;
				default:								return null;
			}
		}

		/// <summary>
		/// Gives a font of the shape's text the values it does not set that the shape's text shows (the workbook's
		/// default font gives the rest).
		/// </summary>
		internal virtual void ResolveFontDefaults( WorkbookFontData font )
		{
		}

		#endregion // Methods

		#region IWorkbookFontDefaultsResolver Members

		void IWorkbookFontDefaultsResolver.ResolveDefaults( WorkbookFontData font )
		{
			this.ResolveFontDefaults( font );
		}

		#endregion // IWorkbookFontDefaultsResolver Members
	}
}
