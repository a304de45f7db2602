using System;
using System.IO;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// A cell holding a formula ([MS-XLS] Formula): the last result (FormulaValue), the flags, 4 unused bytes and the
	/// parsed formula. A formula whose one token points at another cell belongs to the shared or array formula of
	/// that cell; a text result is held by the STRING record after the formula's records.
	/// </summary>
	internal sealed class FORMULARecord : CellValueRecordBase
	{
		#region Constants

		private const ushort AlwaysCalculateFlag = 0x0001;
		private const ushort SharedFormulaFlag = 0x0008;

		#endregion // Constants

		#region Member Variables

		// Set while a formula's result is the text of the STRING record that follows.
		private bool _hasStringResult;

		#endregion // Member Variables

		#region Load

		protected override void LoadCellValue( WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue )
		{
			Biff8RecordStream stream = loadManager.CurrentRecordStream;
			byte[] result = stream.ReadBytesFromBuffer( 8, ref data, ref dataIndex );
			ushort flags = stream.ReadUInt16FromBuffer( ref data, ref dataIndex );
			stream.ReadUInt32FromBuffer( ref data, ref dataIndex );

			_hasStringResult = false;
			lastCalculatedCellValue = null;
			if ( result[ 6 ] == 0xFF && result[ 7 ] == 0xFF )
			{
				switch ( result[ 0 ] )
				{
					case 0x00: _hasStringResult = true; break;
					case 0x01: lastCalculatedCellValue = result[ 2 ] != 0; break;
					case 0x02: lastCalculatedCellValue = ErrorValue.FromValue( result[ 2 ] ); break;
					case 0x03: lastCalculatedCellValue = string.Empty; break;
				}
			}
			else
			{
				lastCalculatedCellValue = BitConverter.ToDouble( result, 0 );
			}

			Formula formula = loadManager.LoadFormula( FormulaType.Formula, ref data, ref dataIndex );
			if ( formula != null && ( flags & AlwaysCalculateFlag ) != 0 )
				formula.RecalculateAlways = true;

			cellValue = formula;
		}

		protected override void OnCellValueLoaded( WorkbookLoadManagerExcel2003 loadManager, WorksheetRow row, short columnIndex, object cellValue, object lastCalculatedCellValue )
		{
			bool hasStringResult = _hasStringResult;
			Formula formula = cellValue as Formula;
			if ( formula == null )
				return;

			WorksheetCellAddress address = new WorksheetCellAddress( row.Index, columnIndex );
			ExpToken expToken = formula.PostfixTokenList.Length == 1 ? formula.PostfixTokenList[ 0 ] as ExpToken : null;

			if ( expToken == null )
			{
				formula.ApplyTo( row, columnIndex, ApplyFormulaFlags.None );
			}
			else
			{
				// A cell of a shared or array formula: the formula is applied when the record that holds it is read
				// (SHRFMLA, ARRAY after the first cell), or now when it has been read.
				Formula sharedFormula;
				WorksheetCellAddress rootAddress = new WorksheetCellAddress( expToken.CellAddress.Row, expToken.CellAddress.Column );
				if ( loadManager.SharedFormulasInCurrentWorksheet.TryGetValue( rootAddress, out sharedFormula ) && sharedFormula != null )
				{
					sharedFormula.ApplyTo( row, columnIndex, ApplyFormulaFlags.None );
					loadManager.SharedFormulasInCurrentWorksheet[ address ] = row.GetCellFormulaInternal( columnIndex );
				}
				else
				{
					loadManager.PendingSharedFormulaRoots[ address ] = FORMULARecord.CreateCalcValue( lastCalculatedCellValue );
				}
			}

			if ( hasStringResult )
			{
				lastCalculatedCellValue = FORMULARecord.LoadStringResult( loadManager );
				if ( loadManager.PendingSharedFormulaRoots.ContainsKey( address ) )
					loadManager.PendingSharedFormulaRoots[ address ] = FORMULARecord.CreateCalcValue( lastCalculatedCellValue );
			}

			row.SetCachedCalculatedValue( columnIndex, FORMULARecord.CreateCalcValue( lastCalculatedCellValue ), false );
		}

		private static ExcelCalcValue CreateCalcValue( object value )
		{
			ErrorValue errorValue = value as ErrorValue;
			if ( errorValue != null )
				return new ExcelCalcValue( errorValue.ToCalcErrorValue() );

			return new ExcelCalcValue( value );
		}

		// Reads the records that follow the formula (the shared, array or table formula it starts) up to the STRING
		// record with its text result.
		private static string LoadStringResult( WorkbookLoadManagerExcel2003 loadManager )
		{
			Stream workbookStream = loadManager.WorkbookStream;
			while ( workbookStream.Position + 4 <= workbookStream.Length )
			{
				long position = workbookStream.Position;
				using ( Biff8RecordStream stream = new Biff8RecordStream( loadManager ) )
				{
					switch ( stream.RecordType )
					{
						case BIFF8RecordType.STRING:
							loadManager.LoadCurrentRecord();
							return loadManager.ContextStack.Pop() as string;

						case BIFF8RecordType.SHRFMLA:
						case BIFF8RecordType.ARRAY:
						case BIFF8RecordType.TABLE:
							loadManager.LoadCurrentRecord();
							break;

						default:
							workbookStream.Position = position;
							return null;
					}
				}
			}

			return null;
		}

		#endregion // Load

		#region Save

		protected override void SaveCellValue( WorkbookSaveManagerExcel2003 saveManager, MemoryStream initialData )
		{
			CellContext cellContext = saveManager.CurrentCellContext;
			Formula formula = cellContext.Value as Formula;

			byte[] result = FORMULARecord.GetFormulaValue( cellContext.CalculatedValue );
			initialData.Write( result, 0, 8 );

			ushort flags = 0;
			if ( formula != null && formula.RecalculateAlways )
				flags |= AlwaysCalculateFlag;

			initialData.Write( BitConverter.GetBytes( flags ), 0, 2 );
			initialData.Write( BitConverter.GetBytes( 0u ), 0, 4 );

			saveManager.CurrentRecordStream.Write( initialData );

			if ( formula != null )
				saveManager.SaveFormula( formula, true, false, false );
			else
				saveManager.CurrentRecordStream.Write( (ushort)0 );
		}

		// The last result of a formula as MS-XLS FormulaValue: a number, or a type byte with 0xFFFF in the last two
		// bytes (0: text in a STRING record, 1: boolean, 2: error, 3: empty text).
		private static byte[] GetFormulaValue( object value )
		{
			byte[] result = new byte[ 8 ];
			if ( value is double )
				return BitConverter.GetBytes( (double)value );

			result[ 6 ] = 0xFF;
			result[ 7 ] = 0xFF;

			if ( value is bool )
			{
				result[ 0 ] = 0x01;
				result[ 2 ] = (bool)value ? (byte)1 : (byte)0;
			}
			else if ( value is ErrorValue )
			{
				result[ 0 ] = 0x02;
				result[ 2 ] = ( (ErrorValue)value ).Value;
			}
			else if ( value == null || ( value as string ) == string.Empty )
			{
				result[ 0 ] = 0x03;
			}

			return result;
		}

		#endregion // Save

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.FORMULA; }
		}
	}
}
