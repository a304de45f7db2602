using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// The rules of a drawing ([MS-ODRAW] OfficeArtSolverContainer, the instance their number), after its shapes: the
	/// callout rules are kept with the shapes they attach to and written back from them.
	/// </summary>
	internal class SolverContainer : EscherContainerBase
	{
		public SolverContainer( byte version, ushort instance, uint recordLength )
			: base( version, instance, recordLength )
		{
		}

		public SolverContainer( List<IEscherRecord> rules )
			: base( (ushort)rules.Count )
		{
			foreach ( IEscherRecord rule in rules )
				this.Add( (EscherRecordBase)rule );
		}

		public override EscherRecordType Type
		{
			get { return EscherRecordType.SolverContainer; }
		}

		// The records of the last shape are complete once the rules come.
		protected override void OnLoading( WorkbookLoadManagerExcel2003 loadManager )
		{
			if ( loadManager.CurrentDrawing != null )
				loadManager.CurrentDrawing.FinishShape( loadManager );
		}

		protected override void OnChildLoaded( WorkbookLoadManagerExcel2003 loadManager, EscherRecordBase child )
		{
			CalloutRule rule = child as CalloutRule;
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if ( rule == null || worksheet == null )
				return;

			WorksheetShapeCollection owner;
			WorksheetShape shape = Worksheet.GetShapeById( worksheet.ShapesInternal, rule.ShapeId, out owner );
			if ( shape != null )
			{
				shape.CalloutRule = rule;
				rule.Shape = shape;
			}
		}
	}
}
