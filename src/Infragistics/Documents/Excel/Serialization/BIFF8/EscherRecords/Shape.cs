using System;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// The shape record of a shape container ([MS-ODRAW] OfficeArtFSP): the shape type (its instance), the shape id and
	/// the flags of the shape.
	/// </summary>
	internal class Shape : EscherRecordBase
	{
		#region Constants

		public const uint GroupFlag = 0x0001;				// fGroup
		public const uint ChildFlag = 0x0002;				// fChild
		public const uint PatriarchFlag = 0x0004;			// fPatriarch
		public const uint FlipHorizontalFlag = 0x0040;		// fFlipH
		public const uint FlipVerticalFlag = 0x0080;		// fFlipV
		public const uint HasAnchorFlag = 0x0200;			// fHaveAnchor
		public const uint HasShapeTypeFlag = 0x0800;		// fHaveSpt

		#endregion // Constants

		#region Member Variables

		private uint shapeId;
		private uint flags;

		#endregion // Member Variables

		#region Constructors

		public Shape( byte version, ushort instance, uint recordLength )
			: base( version, instance, recordLength )
		{
		}

		public Shape( ushort shapeType, uint shapeId, uint flags )
			: base( 2, shapeType, 8 )
		{
			this.shapeId = shapeId;
			this.flags = flags;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>Whether the shape is the patriarch, the group that stands for the sheet.</summary>
		public bool IsPatriarch
		{
			get { return ( this.flags & PatriarchFlag ) != 0; }
		}

		public uint ShapeId
		{
			get { return this.shapeId; }
		}

		public override EscherRecordType Type
		{
			get { return EscherRecordType.Shape; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Makes the shape of the record's type with its id and flips: a group, a picture, a text box (a comment unless
		/// its OBJ record tells otherwise), a predefined shape, or an unknown shape of the type.
		/// </summary>
		public WorksheetShape CreateShape()
		{
			ShapeType type = (ShapeType)this.Instance;
			WorksheetShape shape;

			if ( ( this.flags & GroupFlag ) != 0 )
			{
				shape = new WorksheetShapeGroup( true );
			}
			else if ( type == ShapeType.PictureFrame )
			{
				shape = new WorksheetImage( false );
			}
			else if ( type == ShapeType.TextBox )
			{
				shape = new WorksheetCellComment();
			}
			else if ( Enum.IsDefined( typeof( PredefinedShapeType ), (PredefinedShapeType)type ) )
			{
				shape = WorksheetShape.CreatePredefinedShape( (PredefinedShapeType)type, false );
			}
			else
			{
				UnknownShape unknownShape = new UnknownShape();
				unknownShape.SetType( type, ST_ShapeType.rect );
				shape = unknownShape;
			}

			shape.ShapeId = this.shapeId;

			if ( ( this.flags & FlipHorizontalFlag ) != 0 )
				shape.FlippedHorizontally = true;

			if ( ( this.flags & FlipVerticalFlag ) != 0 )
				shape.FlippedVertically = true;

			return shape;
		}

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			this.shapeId = loadManager.CurrentRecordStream.ReadUInt32();
			this.flags = loadManager.CurrentRecordStream.ReadUInt32();
		}

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			base.Save( saveManager );
			saveManager.CurrentRecordStream.Write( this.shapeId );
			saveManager.CurrentRecordStream.Write( this.flags );
		}

		#endregion // Methods
	}
}
