using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// The drawing group of the workbook globals ([MS-ODRAW] OfficeArtDggContainer): the clusters of shape ids of the
	/// drawings, the pictures the shapes of all sheets show (read into the load manager's images, which the shapes'
	/// picture properties refer to by their place), and the default properties of the shapes.
	/// </summary>
	internal class DrawingGroupContainer : EscherContainerBase
	{
		public DrawingGroupContainer( byte version, ushort instance, uint recordLength )
			: base( version, instance, recordLength )
		{
		}

		/// <summary>
		/// Makes the drawing group of the workbook being saved: the clusters of the shape ids the save manager gave,
		/// the pictures of the save manager, the properties the workbook read (those a new drawing group takes, else).
		/// </summary>
		public DrawingGroupContainer( WorkbookSaveManagerExcel2003 saveManager )
			: base( 0 )
		{
			Workbook workbook = saveManager.Workbook;

			this.Add( new DrawingGroup( saveManager ) );

			if ( saveManager.Images.Count > 0 )
				this.Add( new BStoreContainer( saveManager.Images ) );

			List<PropertyTableBase_PropertyValue> properties = workbook.DrawingProperties1;
			if ( properties == null )
			{
				properties = new List<PropertyTableBase_PropertyValue>();
				properties.Add( new PropertyTableBase_PropertyValue( PropertyType.TextBooleanProperties, 0x00080008u ) );
				properties.Add( new PropertyTableBase_PropertyValue( PropertyType.FillStyleColor, 0x08000041u ) );
				properties.Add( new PropertyTableBase_PropertyValue( PropertyType.LineStyleColor, 0x08000040u ) );
			}

			this.Add( new PropertyTable1( properties ) );

			if ( workbook.DrawingProperties3 != null && workbook.DrawingProperties3.Count > 0 )
				this.Add( new PropertyTable3( workbook.DrawingProperties3 ) );
		}

		public override EscherRecordType Type
		{
			get { return EscherRecordType.DrawingGroupContainer; }
		}
	}
}
