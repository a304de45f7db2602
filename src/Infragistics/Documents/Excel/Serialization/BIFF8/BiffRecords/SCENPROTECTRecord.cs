/*
 * Stores, for the worksheet on the context stack, whether scenario editing is blocked. The flag is
 * a 16-bit value that is the inverse of Protection.AllowEditScenarios.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// <see cref="BIFF8RecordType.SCENPROTECT"/>
	/// </summary>
	internal class SCENPROTECTRecord : Biff8RecordBase
	{
		#region TargetOffline.Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords.SCENPROTECTRecord

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if ( worksheet == null )
				return;

			// Only exactly 1 counts as protected. A value of 0, or any other value such as 2,
			// leaves scenario editing allowed.
			worksheet.Protection.AllowEditScenarios = loadManager.CurrentRecordStream.ReadUInt16() != 0x0001;
		}

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
			if ( worksheet == null )
				return;

			// Writes 1 when scenario editing is disallowed and 0 when it is allowed, matching the
			// test in Load.
			saveManager.CurrentRecordStream.Write( System.Convert.ToUInt16( worksheet.Protection.AllowEditScenarios == false ) );
		}
	
		public override BIFF8RecordType Type {
			get {
				return BIFF8RecordType.SCENPROTECT;
			}
		}

		#endregion
	}
}
