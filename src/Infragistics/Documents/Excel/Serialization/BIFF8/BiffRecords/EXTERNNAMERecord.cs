/*
 * Reads and writes one name belonging to an external workbook reference. Load reads a flag word
 * and then takes one of two layouts. For an OLE or DDE link reference, it reads a 32-bit field and
 * the name, makes sure the named reference exists and records a link item. Otherwise, it reads a
 * sheet scope index and a name formula and attaches the formula to the resolved named reference.
 * Save takes the named reference from the context stack, finds or creates the matching link item
 * to derive the flags, and writes the same two layouts.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Class represents Excel EXTERNNAME record.
	/// </summary>
	/// <remarks>
	/// <para class="body">Defines global and external defined name</para>
	/// </remarks>
	internal class EXTERNNAMERecord : Biff8RecordBase
	{
		#region Methods

		/// <summary>
		/// Loads this record from BIFF8 format.
		/// </summary>
		/// <param name="loadManager">Load manager class.</param>
		public override void Load(Serialization.WorkbookLoadManagerExcel2003 loadManager)
		{
			// rbuf and bufIndex are passed by ref through every FromBuffer read and LoadFormula,
			// so they share one read position.
			byte[] rbuf = new byte[0];
			int bufIndex = 0;

			// The flag bits are: 0 built-in, 1 advise, 2 picture, 3 OLE, 4 OLE link. Save sets the
			// same bits.
			ushort grbit = loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref rbuf, ref bufIndex);
			bool fBuiltIn = Utilities.TestBit(grbit, 0);
			bool fWantAdvise = Utilities.TestBit(grbit, 1);
			bool fWantPict = Utilities.TestBit(grbit, 2);
			bool fOle = Utilities.TestBit(grbit, 3);
			bool fOleLink = Utilities.TestBit(grbit, 4);

			// OLE/DDE item:
			if (loadManager.CurrentExternalWorkbookReference is OleLinkWorkbookReference || loadManager.CurrentExternalWorkbookReference is DdeLinkWorkbookReference)
			{
				// The 32-bit field is read only to advance to the name, which has an 8-bit length.
				uint value = loadManager.CurrentRecordStream.ReadUInt32FromBuffer(ref rbuf, ref bufIndex);
				string customName = loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer(LengthType.EightBit, ref rbuf, ref bufIndex).UnformattedString;

				// If we call the overload with no creationContext then it will throw 
				// an NRE if the namedref doesn't exist.
				loadManager.CurrentExternalWorkbookReference.GetNamedReference(customName, loadManager.CurrentExternalWorkbookReference, true);

				// OLE items are created with their OLE flag false, while DDE items take bit 3. The
				// outer condition guarantees the DDE cast below is not null.
				OleLinkWorkbookReference oleLinkReference = loadManager.CurrentExternalWorkbookReference as OleLinkWorkbookReference;
				if (oleLinkReference != null)
					oleLinkReference.Items.Add(new OleItem(customName, false, fWantAdvise, fWantPict));
				else
				{
					DdeLinkWorkbookReference ddeLinkReference = loadManager.CurrentExternalWorkbookReference as DdeLinkWorkbookReference;
					ddeLinkReference.Items.Add(new DdeItem(customName, fOle, fWantAdvise, fWantPict));
				}
			}
			else
			{
				// ixti is zero for a name scoped to the whole external workbook and otherwise a
				// 1-based sheet index, so 3 resolves to sheet reference 2, matching Save's
				// FirstWorksheetIndex + 1.
				ushort ixti = loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref rbuf, ref bufIndex);

				// A reserved word is skipped.
				loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref rbuf, ref bufIndex);

				System.Collections.Generic.List<WorkbookReferenceBase> references = loadManager.WorkbookReferences;
				// The owning workbook is the last entry in WorkbookReferences, the one added most
				// recently before this record.
				WorkbookReferenceBase workbookReference = references[references.Count - 1];
				string customName = loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer(LengthType.EightBit, ref rbuf, ref bufIndex).UnformattedString;

				SingleTargetFormula formula =
					(SingleTargetFormula)loadManager.LoadFormula(FormulaType.Name, ref rbuf, ref bufIndex);

				object namedReferenceScope = workbookReference;

				if (ixti > 0)
				{
					namedReferenceScope = workbookReference.GetWorksheetReference(ixti - 1);
				}

				if (fBuiltIn)
				{
					// A built-in name is stored as a single character whose code is the built-in
					// name value; Save writes the same one-character form.
					customName = NamedReferenceBase.NameFromBuiltInName((BuiltInName)customName[0]);
				}

				// The name is resolved within the scope chosen above and given the loaded formula.
				NamedReferenceBase reference = workbookReference.GetNamedReference(customName, namedReferenceScope, true);
				reference.SetFormulaInternal(formula, false);
			}
		}

		/// <summary>
		/// Saves this record to BIFF8 format.
		/// </summary>
		/// <param name="saveManager">Save manager class.</param>
		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			// With no named reference on the context stack, nothing is written.
			NamedReferenceBase namedReference = saveManager.ContextStack.Get<NamedReferenceBase>();
			if (namedReference == null)
				return;

			bool fWantAdvise = false;
			bool fWantPict = false;
			bool fOle = false;
			bool fOleLink = false;

			OleLinkNamedReference oleLinkNamedReference = namedReference as OleLinkNamedReference;
			if (oleLinkNamedReference != null)
			{
				fOleLink = true;

				OleLinkWorkbookReference oleLinkWorkbookReference = oleLinkNamedReference.WorkbookReference as OleLinkWorkbookReference;
				if (oleLinkWorkbookReference != null)
				{
					OleItem oleItem = null;
					// Link items are matched to the name case-insensitively. A missing item is
					// created with advise on and added to the reference's Items, so saving can
					// grow that collection.
					foreach (OleItem item in oleLinkWorkbookReference.Items)
					{
						if (StringComparer.InvariantCultureIgnoreCase.Equals(item.Name, oleLinkNamedReference.Name))
						{
							oleItem = item;
							break;
						}
					}

					if (oleItem == null)
					{
						oleItem = new OleItem(oleLinkNamedReference.Name, false, true, false);
						oleLinkWorkbookReference.Items.Add(oleItem);
					}

					fWantAdvise = oleItem.Advise;
					fWantPict = oleItem.PreferPic;
				}
			}
			else if (namedReference is DdeLinkNamedReference)
			{
				DdeLinkNamedReference ddeLinkNamedReference = (DdeLinkNamedReference)namedReference;
				DdeLinkWorkbookReference ddeLinkWorkbookReference = ddeLinkNamedReference.WorkbookReference as DdeLinkWorkbookReference;
				if (ddeLinkWorkbookReference != null)
				{
					DdeItem niRef = null;
					foreach (DdeItem item in ddeLinkWorkbookReference.Items)
					{
						if (StringComparer.InvariantCultureIgnoreCase.Equals(item.Name, ddeLinkNamedReference.Name))
						{
							niRef = item;
							break;
						}
					}

					if (niRef == null)
					{
						// A new DDE item gets its OLE flag only when the name is StdDocumentName.
						niRef = new DdeItem(ddeLinkNamedReference.Name, ddeLinkNamedReference.Name == "StdDocumentName", false, false);
						ddeLinkWorkbookReference.Items.Add(niRef);
					}

					fWantAdvise = niRef.Advise;
					fWantPict = niRef.PreferPic;
					fOle = niRef.Ole;
				}
			}

			// Built-in names are written as the one-character code that Load turns back into a
			// name.
			string name = namedReference.Name;
			if (namedReference.IsBuiltIn)
				name = ((char)namedReference.BuiltInName).ToString();

			ushort grbit = 0;
			if (namedReference.IsBuiltIn)
				Utilities.SetBit(ref grbit, true, 0);
			if (fWantAdvise)
				Utilities.SetBit(ref grbit, true, 1);
			if (fWantPict)
				Utilities.SetBit(ref grbit, true, 2);
			if (fOle)
				Utilities.SetBit(ref grbit, true, 3);
			if (fOleLink)
				Utilities.SetBit(ref grbit, true, 4);

			saveManager.CurrentRecordStream.Write(grbit);

			// OLE object names use the link layout that Load reads: a zero 32-bit field and then
			// the name, with no formula.
			if (namedReference.Type == NameType.OleObject)
			{
				saveManager.CurrentRecordStream.Write(0U); // ixals
				saveManager.CurrentRecordStream.Write(name, LengthType.EightBit);
			}
			else
			{
				// The scope index is 0 for workbook-level names and otherwise the sheet's first
				// index plus one, so index 2 is written as 3.
				if (namedReference.Scope is WorkbookReferenceBase || namedReference.Scope is Workbook)
				{
					saveManager.CurrentRecordStream.Write((ushort)0);
				}
				else
				{
					saveManager.CurrentRecordStream.Write((ushort)(((WorksheetReference)namedReference.Scope).FirstWorksheetIndex + 1));
				}

				// This reserved word is skipped by Load.
				saveManager.CurrentRecordStream.Write((ushort)0);
				saveManager.CurrentRecordStream.Write(name, LengthType.EightBit);

				// A name without a formula (a name of an add-in, or one the file gave none) has an empty one.
				if (namedReference.FormulaInternal != null)
					saveManager.SaveFormula(namedReference.FormulaInternal, true, true, true);
				else
					saveManager.CurrentRecordStream.Write((ushort)0);
			}
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Returns type of this record.
		/// </summary>
		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.EXTERNNAME; }
		}

		#endregion // Properties
	}
}
