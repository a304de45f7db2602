namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// A callout rule of a drawing ([MS-ODRAW] OfficeArtFCalloutRule): the rule's id and the id of the callout shape,
	/// written as the id the save gave the shape.
	/// </summary>
	internal class CalloutRule : EscherRecordBase
	{
		private uint ruleId;
		private uint shapeId;

		public CalloutRule( byte version, ushort instance, uint recordLength )
			: base( version, instance, recordLength )
		{
		}

		/// <summary>The shape the rule attaches to, once it is found.</summary>
		public WorksheetShape Shape { get; set; }

		public uint ShapeId
		{
			get { return this.shapeId; }
		}

		public override EscherRecordType Type
		{
			get { return EscherRecordType.CalloutRule; }
		}

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			this.ruleId = loadManager.CurrentRecordStream.ReadUInt32();
			this.shapeId = loadManager.CurrentRecordStream.ReadUInt32();
		}

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			base.Save( saveManager );
			saveManager.CurrentRecordStream.Write( this.ruleId );
			saveManager.CurrentRecordStream.Write( this.Shape != null ? this.Shape.ShapeId : this.shapeId );
		}
	}
}
