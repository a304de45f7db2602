/*
 * Reads and writes one data validation rule together with the cell ranges it covers. Load decodes
 * a 32-bit option word into the rule kind, operator and display flags, and builds the matching
 * rule subclass. It then reads four message strings, two length-prefixed formulas and a range
 * list, and registers the rule with the worksheet's regions. Save writes the same layout from a
 * rule and address list taken from the save context stack, filling in each formula's length after
 * the formula is written. DecodeDVString and EncodeDVString make empty messages round-trip through
 * a single NUL character.
 */
using System;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Class represents Excel DV record.
	/// </summary>
	/// <remarks>
	/// <para class="body">Data Validation Settings</para>
	/// </remarks>
	internal class DVRecord : Biff8RecordBase
	{
		#region Methods

		/// <summary>
		/// Loads this record from BIFF8 format.
		/// </summary>
		/// <param name="loadManager">Load manager class.</param>
		public override void Load(Serialization.WorkbookLoadManagerExcel2003 loadManager)
		{
			// Without a worksheet on the context stack, the record is skipped and nothing is read.
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if (worksheet == null)
				return;

			// recordBuffer and bufferIndex are passed by ref to every FromBuffer read and to
			// LoadFormula, so all of those calls share one read position.
			byte[] recordBuffer = new byte[0];
			int bufferIndex = 0;

			// Load DataValidationOptions
			uint flags = loadManager.CurrentRecordStream.ReadUInt32FromBuffer(ref recordBuffer, ref bufferIndex);
			// The option word is laid out as follows: bits 0-3 hold the kind, 4-6 the error style,
			// 7 the string-list flag, 8 allow blank, 9 suppress dropdown, 10-17 the IME mode, 18
			// the prompt box, 19 the error box and 20-23 the operator. For example, 0x000C0181
			// gives kind 1, error style 0, bits 7 and 8 set, both boxes shown and operator 0.
			DataValidationType validationType = (DataValidationType)(byte)((flags & 0xF));
			DataValidationErrorStyle errorStyle = (DataValidationErrorStyle)(byte)((flags & 0x70) >> 4);
			bool isForFormula = (flags & 0x80) != 0;
			bool allowBlank = (flags & 0x100) != 0;
			bool suppressCombo = (flags & 0x200) != 0;
			uint imeMode = (flags & 0xff << 10) >> 10;
			bool bShowPromptBox = (flags & 0x40000) != 0;
			bool bShowErrorBox = (flags & 0x80000) != 0;
			DataValidationOperatorType operatorType = (DataValidationOperatorType)(byte)((flags & (0xf << 20)) >> 20);

			DataValidationRule rule;
			switch (validationType)
			{
				case DataValidationType.AnyValue:
					rule = new AnyValueDataValidationRule();
					break;

				case DataValidationType.WholeNumber:
				case DataValidationType.Decimal:
				case DataValidationType.Date:
				case DataValidationType.Time:
				case DataValidationType.TextLength:
					// The comparison kinds build a two-bound rule for Between and NotBetween and a
					// one-bound rule for the six single comparisons; the operator and kind values
					// are cast directly into the rule's own enums.
					switch (operatorType)
					{
						case DataValidationOperatorType.Between:
						case DataValidationOperatorType.NotBetween:
							rule = new TwoConstraintDataValidationRule((TwoConstraintDataValidationOperator)operatorType, (DataValidationCriteria)validationType);
							break;
						case DataValidationOperatorType.Equal:
						case DataValidationOperatorType.NotEqual:
						case DataValidationOperatorType.GreaterThan:
						case DataValidationOperatorType.LessThan:
						case DataValidationOperatorType.GreaterThanOrEqual:
						case DataValidationOperatorType.LessThanOrEqual:
							rule = new OneConstraintDataValidationRule((OneConstraintDataValidationOperator)operatorType, (DataValidationCriteria)validationType);
							break;
						default:
							// An operator outside these eight adds no rule to the worksheet.
							return;
					}
					break;

				case DataValidationType.List:
					ListDataValidationRule list = new ListDataValidationRule();
					// Bit 9 set means the dropdown is suppressed, so ShowDropdown is its inverse.
					list.ShowDropdown = !suppressCombo;
					rule = list;
					break;

				case DataValidationType.Formula:
					rule = new CustomDataValidationRule();
					break;

				default:
					// A kind not handled above adds no rule.
					return;
			}
			rule.AllowNullInternal = allowBlank;
			rule.ErrorStyle = errorStyle;
			rule.ShowInputMessage = bShowPromptBox;
			rule.ShowErrorMessageForInvalidValue = bShowErrorBox;

			// The four strings come in a fixed order: prompt title, error title, prompt text,
			// error text. Each is read with a 16-bit length, and a lone NUL is turned back into an
			// empty string.
			string promptBoxTitle = loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer(LengthType.SixteenBit, ref recordBuffer, ref bufferIndex).UnformattedString;
			DecodeDVString(ref promptBoxTitle);
			rule.InputMessageTitle = promptBoxTitle;

			string errorBoxTitle = loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer(LengthType.SixteenBit, ref recordBuffer, ref bufferIndex).UnformattedString;
			DecodeDVString(ref errorBoxTitle);
			rule.ErrorMessageTitle = errorBoxTitle;

			string promptBoxDescription = loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer(LengthType.SixteenBit, ref recordBuffer, ref bufferIndex).UnformattedString;
			DecodeDVString(ref promptBoxDescription);
			rule.InputMessageDescription = promptBoxDescription;

			string errorBoxDescription = loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer(LengthType.SixteenBit, ref recordBuffer, ref bufferIndex).UnformattedString;
			DecodeDVString(ref errorBoxDescription);
			rule.ErrorMessageDescription = errorBoxDescription;

			// Each formula is preceded by a 16-bit byte size and two unused bytes, which are
			// skipped before LoadFormula reads sz1 bytes as the rule's formula type.
			ushort sz1 = loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref recordBuffer, ref bufferIndex);
			bufferIndex += 2; // Unused
			SingleTargetFormula formula1 = (SingleTargetFormula)loadManager.LoadFormula(rule.FormulaType, sz1, ref recordBuffer, ref bufferIndex);
			rule.SetFormula1(formula1, null);

			// For a string list saved with bit 7 set, the single string token holds items
			// separated by NUL, which are turned back into commas, so "Yes\0No" becomes "Yes,No".
			// Other token shapes are left as loaded.
			if (isForFormula)
			{
				if (formula1 != null && formula1.PostfixTokenList.Length == 1)
				{
					if (formula1.PostfixTokenList[0] is StrToken astr)
					{
						formula1.PostfixTokenList[0] = new StrToken(astr.Value.Replace('\0', ','));
					}
				}
			}

			ushort sz2 = loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref recordBuffer, ref bufferIndex);
			bufferIndex += 2; // Unused
			SingleTargetFormula formula2 = (SingleTargetFormula)loadManager.LoadFormula(rule.FormulaType, sz2, ref recordBuffer, ref bufferIndex);
			rule.SetFormula2(formula2, null);

			// Load Cell References
			System.Collections.Generic.List<CellAddressRange> cellAddresses = loadManager.CurrentRecordStream.ReadFormulaCellAddressRangeListFromBuffer(ref recordBuffer, ref bufferIndex);

			// Each stored range is resolved against this worksheet, and ranges that give no region
			// are dropped before the rule is added.
			WorksheetReferenceCollection worksheetRegions = new WorksheetReferenceCollection(worksheet);
			foreach (CellAddressRange addressRange in cellAddresses)
			{
				WorksheetRegion region = addressRange.GetTargetRegion(worksheet, -1, -1, false);
				if (region != null)
				{
					worksheetRegions.Add(region);
				}
			}

			worksheet.DataValidationRules.AddInternal(rule, worksheetRegions);
		}

		/// <summary>
		/// Saves this record to BIFF8 format.
		/// </summary>
		/// <param name="saveManager">Save manager class.</param>
		public override void Save(Serialization.WorkbookSaveManagerExcel2003 saveManager)
		{
			// Both the rule and its address list must be on the context stack; otherwise nothing
			// is written.
			DataValidationRule rule = saveManager.ContextStack.Get<DataValidationRule>();
			System.Collections.Generic.List<CellAddressRange> cellAddresses = saveManager.ContextStack.Get<System.Collections.Generic.List<CellAddressRange>>();
			if (rule == null || cellAddresses == null)
				return;

			ListDataValidationRule listRule = rule as ListDataValidationRule;
			Formula formula1 = rule.GetFormula1(null);

			// Write DataValidationOptions
			uint flags = 0U;
			flags |= (byte)rule.ValidationType;
			flags |= (uint)rule.ErrorStyle << 4;
			// A list whose first formula is one string token is written with commas replaced by
			// NUL and bit 7 set, the reverse of the load step. The formula is cloned first so the
			// rule's own tokens keep their commas.
			if (listRule != null && formula1 != null && formula1.PostfixTokenList.Length == 1 && formula1.PostfixTokenList[0] is StrToken)
			{
				formula1 = formula1.Clone();
				StrToken strToken = (StrToken)formula1.PostfixTokenList[0];
				formula1.PostfixTokenList[0] = new StrToken(strToken.Value.Replace(",", "\0"));
				flags |= 0x80;
			}
			if (rule.AllowNullInternal)
				flags |= 0x100;
			if (listRule != null && !listRule.ShowDropdown)	// NOTE: This flag if True means No Dropdown
				flags |= 0x200;
			if (rule.ShowInputMessage)
				flags |= 0x40000;
			if (rule.ShowErrorMessageForInvalidValue)
				flags |= 0x80000;
			// The operator goes in bits 20-23, matching the shift used on load.
			flags |= (uint)(byte)rule.OperatorType << 20;
			
			saveManager.CurrentRecordStream.Write(flags);

			// EncodeDVString writes an empty or null message as a single NUL, which DecodeDVString
			// reads back as an empty string.
			string inputMessageTitle = rule.InputMessageTitle;
			EncodeDVString(ref inputMessageTitle);
			saveManager.CurrentRecordStream.Write(inputMessageTitle, LengthType.SixteenBit);

			string errorMessageTitle = rule.ErrorMessageTitle;
			EncodeDVString(ref errorMessageTitle);
			saveManager.CurrentRecordStream.Write(errorMessageTitle, LengthType.SixteenBit);

			string inputMessageDescription = rule.InputMessageDescription;

			// Replace carriage return character with space character if any
			// before saving the InputMessage.
			inputMessageDescription = Utilities.RemoveCarriageReturns(inputMessageDescription);

			EncodeDVString(ref inputMessageDescription);
			saveManager.CurrentRecordStream.Write(inputMessageDescription, LengthType.SixteenBit);

			string errorMessageDescription = rule.ErrorMessageDescription;

			// Replace carriage return character with space character if any
			// before saving the ErrorMessage.
			errorMessageDescription = Utilities.RemoveCarriageReturns(errorMessageDescription);

			EncodeDVString(ref errorMessageDescription);
			saveManager.CurrentRecordStream.Write(errorMessageDescription, LengthType.SixteenBit);

			// Two zero words reserve the size and unused fields. After SaveFormula returns the
			// length, the stream seeks back to position1, writes the length over the reservation
			// and returns to the end. A null formula leaves a size of zero.
			long position1 = saveManager.CurrentRecordStream.Position;
			saveManager.CurrentRecordStream.Write((ushort)0);
			saveManager.CurrentRecordStream.Write((ushort)0);
			if (formula1 != null)
			{
				int length1 = saveManager.SaveFormula(formula1, false, false, false);
				long position2 = saveManager.CurrentRecordStream.Position;
				saveManager.CurrentRecordStream.Position = position1;
				saveManager.CurrentRecordStream.Write(length1);
				saveManager.CurrentRecordStream.Position = position2;
			}

			// The second formula uses the same reserve-and-patch steps at position3.
			long position3 = saveManager.CurrentRecordStream.Position;
			saveManager.CurrentRecordStream.Write((ushort)0);
			saveManager.CurrentRecordStream.Write((ushort)0);
			Formula formula2 = rule.GetFormula2(null);
			if (formula2 != null)
			{
				int length2 = saveManager.SaveFormula(formula2, false, false, false);
				long position2 = saveManager.CurrentRecordStream.Position;
				saveManager.CurrentRecordStream.Position = position3;
				saveManager.CurrentRecordStream.Write(length2);
				saveManager.CurrentRecordStream.Position = position2;
			}

			// Write returns a count of addresses, and that many are removed from the front of the
			// list taken from the context stack, so the caller is left with only the entries not
			// written here.
			int spaceLeft = saveManager.CurrentRecordStream.Write(cellAddresses, false);
			cellAddresses.RemoveRange(0, spaceLeft);
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Returns type of this record.
		/// </summary>
		public override BIFF8RecordType Type { get { return BIFF8RecordType.DV; } }

		#endregion // Properties

		#region Private Methods

		/// <summary>
		/// Only a string of exactly one NUL character is changed; every other string passes through
		/// unchanged.
		/// </summary>
		private static void DecodeDVString(ref string promptBoxTitle)
		{
			if (promptBoxTitle.Length == 1 && promptBoxTitle[0] == 0)
				promptBoxTitle = string.Empty;
		}

		/// <summary>
		/// Null and empty both become "\0", so a null message is read back as an empty string
		/// rather than null.
		/// </summary>
		private static void EncodeDVString(ref string promptBoxTitle)
		{
			if (String.IsNullOrEmpty(promptBoxTitle))
				promptBoxTitle = "\0";
		} //  EncodeDVString

		#endregion // Private Methods
	}
}
