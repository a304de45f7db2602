using System.Drawing;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// The anchor of a shape in its group ([MS-ODRAW] OfficeArtChildAnchor): its rectangle in the coordinates the group
	/// record of the group gives (a save gives both in twips on the sheet).
	/// </summary>
	internal class ChildAnchor : EscherRecordBase
	{
		private Rectangle bounds;

		public ChildAnchor( byte version, ushort instance, uint recordLength )
			: base( version, instance, recordLength )
		{
		}

		public ChildAnchor( Rectangle bounds )
			: base( 0, 0, 16 )
		{
			this.bounds = bounds;
		}

		public override EscherRecordType Type
		{
			get { return EscherRecordType.ChildAnchor; }
		}

		/// <summary>
		/// The bounds of the shape in twips on the sheet, from the bounds of its group there and the group's
		/// coordinates (the group's bounds themselves when it gives none).
		/// </summary>
		public Rectangle GetBoundsInTwips( Rectangle groupBounds, Rectangle groupCoordinates )
		{
			if ( groupCoordinates.Width == 0 || groupCoordinates.Height == 0 )
				return groupBounds;

			double scaleX = (double)groupBounds.Width / groupCoordinates.Width;
			double scaleY = (double)groupBounds.Height / groupCoordinates.Height;
			return Rectangle.FromLTRB(
				groupBounds.X + (int)( ( this.bounds.Left - groupCoordinates.X ) * scaleX ),
				groupBounds.Y + (int)( ( this.bounds.Top - groupCoordinates.Y ) * scaleY ),
				groupBounds.X + (int)( ( this.bounds.Right - groupCoordinates.X ) * scaleX ),
				groupBounds.Y + (int)( ( this.bounds.Bottom - groupCoordinates.Y ) * scaleY ) );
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

		// A rectangle as left, top, right and bottom.
		internal static Rectangle ReadRectangle( Biff8RecordStream stream )
		{
			int left = stream.ReadInt32();
			int top = stream.ReadInt32();
			int right = stream.ReadInt32();
			int bottom = stream.ReadInt32();
			return Rectangle.FromLTRB( left, top, right, bottom );
		}

		internal static void WriteRectangle( Biff8RecordStream stream, Rectangle bounds )
		{
			stream.Write( bounds.Left );
			stream.Write( bounds.Top );
			stream.Write( bounds.Right );
			stream.Write( bounds.Bottom );
		}
	}
}
