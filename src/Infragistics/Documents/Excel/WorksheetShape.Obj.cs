using System;
using Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords;

namespace Infragistics.Documents.Excel
{
	// The object of a shape in an .xls file (the sub-records of its OBJ record, [MS-XLS] Obj) and the settings of its
	// text record.
	public abstract partial class WorksheetShape
	{
		#region Obj

		/// <summary>
		/// The sub-records of the shape's OBJ record: those read from a file, or those a save makes.
		/// </summary>
		internal Obj Obj { get; set; }

		#endregion // Obj

		#region TxoOptionFlags, TxoRotation

		/// <summary>
		/// The option flags and the text rotation of the shape's TXO record as read ([MS-XLS] TxO): a save writes the
		/// bits the model does not set back as they were. A shape made through the API has its text aligned left and
		/// top, locked with the sheet (hAlignment 1, vAlignment 1, fLockText).
		/// </summary>
		internal ushort TxoOptionFlags { get; set; } = 0x0212;

		internal ushort TxoRotation { get; set; }

		#endregion // TxoOptionFlags, TxoRotation

		#region PopulateObjRecords

		/// <summary>
		/// Makes the sub-records of the shape's OBJ record unless the shape has those read from a file: the common
		/// properties (the object type of the shape's kind, its locked, print and published flags) and the sub-records
		/// its type needs - the group marker, the picture's clipboard format and flags, the comment's properties.
		/// </summary>
		internal void PopulateObjRecords()
		{
			if ( this.Obj != null && this.Obj.cmo != null )
				return;

			Obj obj = new Obj();
			obj.cmo = new FtCmo();
			obj.cmo.ot = this.GetObjectType();
			obj.cmo.optionFlags = (ushort)(
				( this.FLocksWithSheet ? 0x0001 : 0 ) |
				( this.FPublished ? 0x0008 : 0 ) |
				( this.FPrintsWithSheet ? 0x0010 : 0 ) );

			switch ( obj.cmo.ot )
			{
				case ObjectType.Group:
					obj.gmo = new FtGmo();
					break;

				case ObjectType.Picture:
					obj.pictFormat = new FtCf();
					obj.pictFormat.format = PictureClipboardFormat.Unspecified;
					obj.pictFlags = new FtPioGrbit( true );
					break;

				case ObjectType.Comment:
					obj.nts = new FtNts();
					obj.nts.guid = Guid.NewGuid();
					break;
			}

			this.Obj = obj;
		}

		private ObjectType GetObjectType()
		{
			if ( this is WorksheetCellComment )
				return ObjectType.Comment;

			if ( this is WorksheetImage )
				return ObjectType.Picture;

			if ( this is WorksheetShapeGroupBase )
				return ObjectType.Group;

			switch ( this.Type2003 )
			{
				case ShapeType.Line:
					return ObjectType.Line;

				case ShapeType.Rectangle:
					return ObjectType.Rectangle;

				case ShapeType.Ellipse:
					return ObjectType.Oval;

				case ShapeType.TextBox:
					return ObjectType.Text;

				default:
					return ObjectType.OfficeArtObject;
			}
		}

		#endregion // PopulateObjRecords
	}
}
