using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// The drawing group record of the workbook's drawing group ([MS-ODRAW] OfficeArtFDGGBlock): the shape id after the
	/// last one, the number of clusters of shape ids plus one, the number of shapes and drawings saved, then for each
	/// cluster of 1024 shape ids from 1024 on the drawing (the sheet, counted from 1) that uses it and how many of its
	/// ids it uses.
	/// </summary>
	internal class DrawingGroup : EscherRecordBase
	{
		private readonly uint maxShapeId;
		private readonly uint shapeCount;
		private readonly uint drawingCount;
		private readonly List<KeyValuePair<uint, uint>> clusters = new List<KeyValuePair<uint, uint>>();

		/// <summary>
		/// Makes the record from the shape ids the save manager gave the shapes of each sheet.
		/// </summary>
		public DrawingGroup( WorkbookSaveManagerExcel2003 saveManager )
			: base( 0, 0, 0 )
		{
			this.maxShapeId = saveManager.MaxShapeId;

			for ( int i = 0; i < saveManager.Sheets.Count; i++ )
			{
				SheetSerializationCache cache = saveManager.GetSheetSerializationCache( saveManager.Sheets[ i ] );
				this.shapeCount += (uint)cache.NumberOfShapes;
				if ( cache.NumberOfShapes > 1 )
					this.drawingCount++;

				for ( uint start = cache.PatriarchShapeId & ~1023u; start <= cache.MaxAssignedShapeId; start += 1024 )
					this.clusters.Add( new KeyValuePair<uint, uint>( (uint)( i + 1 ), Math.Min( cache.MaxAssignedShapeId, start + 1023 ) - start + 1 ) );
			}

			this.RecordLength = (uint)( 16 + 8 * this.clusters.Count );
		}

		public override EscherRecordType Type
		{
			get { return EscherRecordType.DrawingGroup; }
		}

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			base.Save( saveManager );

			Biff8RecordStream stream = saveManager.CurrentRecordStream;
			stream.Write( this.maxShapeId );
			stream.Write( (uint)( this.clusters.Count + 1 ) );
			stream.Write( this.shapeCount );
			stream.Write( this.drawingCount );

			foreach ( KeyValuePair<uint, uint> cluster in this.clusters )
			{
				stream.Write( cluster.Key );
				stream.Write( cluster.Value );
			}
		}
	}
}
