using System.Drawing;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// The group record of a group's shape container ([MS-ODRAW] OfficeArtFSPGR): the rectangle of the coordinates the
	/// anchors of the group's shapes are given in.
	/// </summary>
	internal class GroupShape : EscherRecordBase
	{
		private Rectangle bounds;

		public GroupShape( byte version, ushort instance, uint recordLength )
			: base( version, instance, recordLength )
		{
		}

		public GroupShape( Rectangle bounds )
			: base( 1, 0, 16 )
		{
			this.bounds = bounds;
		}

		public Rectangle Bounds
		{
			get { return this.bounds; }
		}

		public override EscherRecordType Type
		{
			get { return EscherRecordType.GroupShape; }
		}

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			this.bounds = ChildAnchor.ReadRectangle( loadManager.CurrentRecordStream );
		}

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			base.Save( saveManager );
			ChildAnchor.WriteRectangle( saveManager.CurrentRecordStream, this.bounds );
		}
	}
}
