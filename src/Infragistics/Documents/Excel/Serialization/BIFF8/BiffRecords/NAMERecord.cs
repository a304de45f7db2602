using System;




namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Handles the defined-name record. Names flagged with the formula-hidden bit are dropped on
	/// load, and Save writes a zero formula length first and patches it once the formula has been
	/// written.
	/// </summary>
	internal class NAMERecord : Biff8RecordBase
	{
		#region Methods
		#region Public Methods

		#region Load

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// Per the mso specifications, the biff8 name record is a minimum of 14 bytes long, and has a variable length
			byte[] nameRecordData = new byte[0];

			int dataIndex = 0;
			// The buffer starts empty and the ReadXFromBuffer calls fill it as needed, so every
			// field must be read in record order even when its value is thrown away.
			ushort options = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref nameRecordData, ref dataIndex );
			
			bool isHidden = ( options & 0x01 ) == 0x01;
			bool isFunction = ( options & 0x02 ) == 0x02;
			bool isMacro = ( options & 0x04 ) == 0x04;
			bool isComplex = ( options & 0x08 ) == 0x08;
			bool isBuiltIn = ( options & 0x20 ) == 0x20;
			bool isFormulaHidden = ( options & 0x1000 ) == 0x1000;

			// If the name is hidden by means of the 0x1000 bit turned on, then don't try to import it
			if ( isFormulaHidden )
				return;

			// Keyboard shortcut
			loadManager.CurrentRecordStream.ReadByteFromBuffer( ref nameRecordData, ref dataIndex );

			byte nameLength = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref nameRecordData, ref dataIndex );
			ushort formulaLength = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref nameRecordData, ref dataIndex );
			// This two-byte field is read only to move past it, so that tabref lands at the right
			// offset.
			loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref nameRecordData, ref dataIndex );
			ushort tabref = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref nameRecordData, ref dataIndex );
			byte cchMenu = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref nameRecordData, ref dataIndex );
			byte cchDescription = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref nameRecordData, ref dataIndex );
			byte cchHelptopic = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref nameRecordData, ref dataIndex );
			byte cchStatusText = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref nameRecordData, ref dataIndex );

			// Read in the name
			string name = loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer( nameLength, ref nameRecordData, ref dataIndex ).UnformattedString;
			
			// Strip out the extra characters if this is a function name 
			// This name may or may not exist
			if ( isFunction && name.StartsWith( "_xlfn." ) )
				name = name.Substring( 6 );

			// Read in the formula ( NameValue )
			SingleTargetFormula formula = ( SingleTargetFormula )loadManager.LoadFormula( FormulaType.NameValue, formulaLength, ref nameRecordData, ref dataIndex );

			// Read in the Menu, Description, Helptext, and Statustext
			// Future-proofs this method should we need to access these props
			// They are important in Excel apps, but they do not exist in workbook apps ( ie, Excel + Add-ins )
			if ( cchMenu > 0 )
				loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer( cchMenu, ref nameRecordData, ref dataIndex );
			// The four optional strings are read only to advance dataIndex. They lie after the
			// formula, so skipping them here keeps the buffer position in step with the record.
			if ( cchDescription > 0 )
				loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer( cchDescription, ref nameRecordData, ref dataIndex );
			if ( cchHelptopic > 0 )
				loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer( cchHelptopic, ref nameRecordData, ref dataIndex );
			if ( cchStatusText > 0 )
				loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer( cchStatusText, ref nameRecordData, ref dataIndex );

			// Determine Scope of name
			// If tabref is 0, name has Book scope.
			object scope = loadManager.Workbook;
			// A tabref is 1-based: for example, tabref 3 maps to Worksheets[2].
			if ( tabref > 0 )
				scope = loadManager.Workbook.Worksheets[tabref - 1];

			// Cast name to BuiltInName enum, if this is a builtIn name
			if ( isBuiltIn )
				name = NamedReferenceBase.NameFromBuiltInName( ( BuiltInName )name[ 0 ] );

			// Register with Workbook
			NamedReference namedRef = new NamedReference( loadManager.Workbook.NamedReferences, scope, isHidden );
			// The name is set before AddNamedReference registers it, so the registered entry
			// already carries its final text.
			namedRef.Name = name;

			loadManager.Workbook.CurrentWorkbookReference.AddNamedReference( namedRef );

			// Set misc props
			namedRef.IsFunction = isFunction;
			// IsMacroName is taken from the 0x08 bit; the 0x04 bit read into isMacro is not used
			// here.
			namedRef.IsMacroName = isComplex;

			// Pass along to loadManager
			loadManager.FinalizeNamedReference( namedRef, formula, isHidden );
		}

		#endregion // Load
		
		#region Save

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			// Returns without writing anything when no named reference is on the context stack.
			NamedReferenceBase namedRefBase = saveManager.ContextStack.Get<NamedReferenceBase>( );
			if ( null == namedRefBase )
				return;

			string name = namedRefBase.Name;

			if ( namedRefBase.IsBuiltIn )
			{
				// A built-in name is stored as a single character holding the enum value. Load
				// turns it back through name[0].
				char builtInNameChar = ( char )namedRefBase.BuiltInName;
				name = builtInNameChar.ToString( );
			}

			// Prepare bitfield
			ushort bitField = 0;
			if ( namedRefBase.Hidden )
				bitField |= 0x01;
			if ( namedRefBase.IsFunction )
			{
				// The "_xlfn." prefix must be added before name.Length is written below, so the
				// length includes its 6 characters. Load strips the same prefix.
				name = "_xlfn." + name;
				bitField |= 0x02;
			}

			if ( namedRefBase.IsMacroName )
				bitField |= 0x08;


			// Writing out builtin name requires this bit to be set.
			if ( namedRefBase.IsBuiltIn )
				bitField |= 0x20;

			// Store record data in biff8 format
			saveManager.CurrentRecordStream.Write( bitField );			// The bitfield above
			saveManager.CurrentRecordStream.Write( (byte)0 );				// Keyboard shortcut - not supported
			// The length is cast to a byte, so names over 255 characters would be cut short in
			// this field.
			saveManager.CurrentRecordStream.Write( (byte)name.Length );		// The String Length
			// Placeholder at offset 4, which is overwritten once the formula size is known.
			saveManager.CurrentRecordStream.Write( (ushort)0 );			// Formula length, not yet known
			saveManager.CurrentRecordStream.Write( (ushort)0 );			// UnUsed - 2 bytes

			if ( namedRefBase.Scope is Workbook )
				saveManager.CurrentRecordStream.Write( (ushort)0 );		// Global scope
			else
			{
				int scopeIndex = saveManager.Sheets.IndexOf( (Worksheet)namedRefBase.Scope );
				// tabref is the 1-based index into saveManager.Sheets; 0 stands for workbook
				// scope.
				saveManager.CurrentRecordStream.Write( (ushort)( scopeIndex + 1 ) ); // tabref
			}

			saveManager.CurrentRecordStream.Write( (byte)0 );				// cchMenu
			saveManager.CurrentRecordStream.Write( (byte)0 );				// cchDescriptin
			saveManager.CurrentRecordStream.Write( (byte)0 );				// cchHelptopic
			saveManager.CurrentRecordStream.Write( (byte)0 );				// cchStatusText


			// Store the name as a XLUnicodeString
			saveManager.CurrentRecordStream.Write( name );

			// Lastly, save off the formula
			int formulaLength = 0;
			if ( namedRefBase.FormulaInternal != null )
				formulaLength = saveManager.SaveFormula( namedRefBase.FormulaInternal, false, false, true );

			// Return to the formula length field and write the length of the just written formula
			// Then seek to the end so subsequent writes will finish healthy
			saveManager.CurrentRecordStream.Position = 4;
			// Offset 4 is bitField (2 bytes) plus shortcut (1) plus name length (1). If the field
			// order above changes, this offset has to change with it.
			saveManager.CurrentRecordStream.Write( (ushort)formulaLength );
			// Seeks back to the end so that any later writes append rather than overwrite.
			saveManager.CurrentRecordStream.Position = saveManager.CurrentRecordStream.Length;
		}

		#endregion // Save

		#endregion // Public Methods
		#endregion // Methods

		#region Properties
		#region Public Properties

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.NAME; }
		}

		#endregion // Public Properties
		#endregion // Properties
	}
}
