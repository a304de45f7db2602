using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// A group of shapes ([MS-ODRAW] OfficeArtSpgrContainer): the container of the group's own shape first, then
	/// those of its shapes and groups. The group of all the shapes of a drawing starts with the patriarch, which stands
	/// for the sheet.
	/// </summary>
	internal class GroupContainer : EscherContainerBase
	{
		#region Member Variables

		private WorksheetShapeGroup group;

		#endregion // Member Variables

		#region Constructors

		public GroupContainer( byte version, ushort instance, uint recordLength )
			: base( version, instance, recordLength )
		{
		}

		/// <summary>
		/// Makes the group container of the group's shape container and its shapes (the shapes of a group, which are
		/// placed in it, or those of the sheet).
		/// </summary>
		public GroupContainer( WorkbookSaveManagerExcel2003 saveManager, ShapeContainer groupShape, List<WorksheetShape> shapes, bool areChildren )
			: base( 0 )
		{
			this.Add( groupShape );

			foreach ( WorksheetShape shape in shapes )
			{
				WorksheetShapeGroupBase shapeGroup = shape as WorksheetShapeGroupBase;
				if ( shapeGroup == null )
				{
					this.Add( new ShapeContainer( saveManager, shape, areChildren ) );
					continue;
				}

				this.Add( new GroupContainer( saveManager, new ShapeContainer( saveManager, shape, areChildren ),
					DrawingContainer.GetShapesToSave( saveManager, shapeGroup.ShapesInternal ), true ) );
			}
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The group the group's shape container made when read; null for the group of all the shapes of the sheet.
		/// </summary>
		public WorksheetShapeGroup Group
		{
			get { return this.group; }
			set { this.group = value; }
		}

		public override EscherRecordType Type
		{
			get { return EscherRecordType.GroupContainer; }
		}

		#endregion // Properties
	}
}
