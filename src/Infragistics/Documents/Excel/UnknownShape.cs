using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A shape of a kind the object model does not make: it is kept as it was read and written back so.
	/// </summary>
	public class UnknownShape : WorksheetShapeWithText
	{
		#region Member Variables

		private ShapeType? type2003;
		private ST_ShapeType? type2007;
		private object customGeometry2D;
		private ILegacyShapeData shapeData2007;
		private RoundTripControlData controlData2007;
		private string classId;

		#endregion // Member Variables

		#region Constructors

		internal UnknownShape()
			: base( false )
		{
		}

		/// <summary>
		/// An unknown shape that takes over the shape (the legacy drawing reader found VML data for it).
		/// </summary>
		internal UnknownShape( WorksheetShape shape )
			: base( shape )
		{
			this.type2003 = shape.Type2003;
			this.type2007 = shape.Type2007;
		}

		#endregion // Constructors

		#region IsOleShape

		/// <summary>
		/// True for the shape of an OLE object's viewer: a shape of an .xls drawing without an OBJ record of its own.
		/// Its object id is the OLE object's and stays as it is.
		/// </summary>
		internal bool IsOleShape
		{
			get { return this.Obj == null || this.Obj.Cmo == null; }
		}

		#endregion // IsOleShape

		#region Properties

		/// <summary>
		/// The option flags of the shape's record in an .xls drawing, kept for a chart made of the shape.
		/// </summary>
		internal uint ShapeRecordOptionFlags { get; set; }

		/// <summary>
		/// The custom geometry of the shape as read from an .xlsx drawing (written back as it was), or null.
		/// </summary>
		internal object CustomGeometry2D
		{
			get { return this.customGeometry2D; }
			set { this.customGeometry2D = value; }
		}

		/// <summary>
		/// The VML data of the shape read from a legacy drawing part (written back into it), or null.
		/// </summary>
		internal ILegacyShapeData ShapeData2007
		{
			get { return this.shapeData2007; }
			set { this.shapeData2007 = value; }
		}

		/// <summary>
		/// The control part of the shape (a form or ActiveX control of the worksheet), or null.
		/// </summary>
		internal RoundTripControlData ControlData2007
		{
			get { return this.controlData2007; }
			set { this.controlData2007 = value; }
		}

		/// <summary>
		/// The name of the control (the control element's name attribute), or null.
		/// </summary>
		internal string ClassId
		{
			get { return this.classId; }
			set { this.classId = value; }
		}

		/// <summary>
		/// The drawing object id of the control (the control element's shapeId attribute): the shape's id.
		/// </summary>
		internal uint DrawingObjectId
		{
			get { return this.ShapeId; }
		}

		internal override ShapeType? Type2003
		{
			get { return this.type2003; }
		}

		internal override ST_ShapeType? Type2007
		{
			get { return this.type2007; }
		}

		#endregion // Properties

		#region Methods

		internal override TResult Accept<TArg, TResult>( IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default( TArg ) )
		{
			return visitor.VisitUnknownShape( this, argument );
		}

		/// <summary>
		/// Sets the kind of the shape: its .xls shape type (null when none stands for it) and its preset geometry.
		/// </summary>
		internal void SetType( ShapeType? type2003, ST_ShapeType type2007 )
		{
			this.type2003 = type2003;
			this.type2007 = type2007;
		}

		#endregion // Methods
	}
}
