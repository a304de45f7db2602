/*
 * Reads a mapping workbook into a list of UG_Import_cls records and writes that list to an XML
 * file. prepareMappingList first finds each needed column by its header text in row 0 of the
 * worksheet at index 1. It then loads optional replacement rules into the static DicX and turns
 * the data rows of every worksheet into records. Each cell passes through ReadValueFromExcelCell,
 * which keeps a fixed set of ASCII characters and swaps every other character for its DicX text,
 * so DicX is filled before any row is read and carries over between calls. Failures come back
 * through ReturnObj with a null result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Infragistics.Documents.Excel;
using VALSALOR.Tools;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools
{
	/// <summary>
	/// Has only static members; the constructor does nothing, so no instance state exists.
	/// </summary>
	public class AttributeMappingList
	{
		/// <summary>
		/// Maps each character that ReadValueFromExcelCell does not keep to the text that replaces
		/// it. It is filled from the replacement rules, and with "?" for characters that have no
		/// rule. Being static, its entries stay for later calls in the same process.
		/// </summary>
		public static Dictionary<char, string> DicX = new Dictionary<char, string>();

		public AttributeMappingList() : base()
		{
		}

		/// <summary>
		/// Returns the records read from the workbook at MappingList_DPNE and also serialises them
		/// in Unicode to CLAs_Obj.MetaDataFromXML_DPNE. Any exception, including one raised by a
		/// missing header, sets ReturnObj.Ex and ReturnObj.ExMsg and makes the result null, and
		/// then no XML is written.
		/// </summary>
		public static List<UG_Import_cls> prepareMappingList(string MappingList_DPNE, ref JF_Return_cls ReturnObj, NxDataProcessing_2013_09.CLAs_cls CLAs_Obj)
		{
			Workbook Excel_WorkBook;
			List<UG_Import_cls> Result;
			int ColumnIndexOfMark;
			int ColumnIndexOfTyp;
			int ColumnIndexOfId;
			int ColumnIndexOfRevision;
			int ColumnIndexOfGroup;
			int ColumnIndexOfOwner;
			int ColumnIndexOfRole;
			int ColumnIndexOfPTC_ManufactoringID;
			int ColumnIndexOfFilename;
			int ColumnIndexOfSourceCADFile;
			int ColumnIndexOfMaterialNumber;
			int ColumnIndexOfCA2;
			int ColumnIndexOfCA3;
			int ColumnIndexOfRefPrt;
			int ColumnIndexOfChangeNumber;
			int ColumnIndexOfItemNameGer;
			int ColumnIndexOfRevisionNameGer;
			int ColumnIndexOfRevisionDescriptionGer;
			int ColumnIndexOfItemName;
			int ColumnIndexOfRevisionName;
			int ColumnIndexOfRevisionDescription;
			int ColumnIndexOfRawSize;
			int ColumnIndexNameOfMaterial;
			int ColumnIndexOfNxCadWeight;
			List<ReplaceCondition> ReplaceConditions;
			try
			{
				Excel_WorkBook = Workbook.Load(MappingList_DPNE, null);
				Result = new List<UG_Import_cls>();

				// Each header lookup takes the first cell of row 0 that matches. If none matches,
				// FirstOrDefault yields null and reading ColumnIndex throws, which ends the whole
				// call in the catch block. Most headers must equal the text after trimming and
				// lower-casing; the Contains lookups below only need to include it.
				ColumnIndexOfMark = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => Operators.CompareString(s.GetText().ToLower().Trim(), "mark".ToLower(), false) == 0).ColumnIndex;
				ColumnIndexOfTyp = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => Operators.CompareString(s.GetText().ToLower().Trim(), "item type".ToLower(), false) == 0).ColumnIndex;
				ColumnIndexOfId = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => Operators.CompareString(s.GetText().ToLower().Trim(), "item id".ToLower(), false) == 0).ColumnIndex;
				ColumnIndexOfRevision = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => Operators.CompareString(s.GetText().ToLower().Trim(), "Revision id".ToLower(), false) == 0).ColumnIndex;
				ColumnIndexOfGroup = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => Operators.CompareString(s.GetText().ToLower().Trim(), "group".ToLower(), false) == 0).ColumnIndex;
				ColumnIndexOfRole = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => Operators.CompareString(s.GetText().ToLower().Trim(), "role".ToLower(), false) == 0).ColumnIndex;
				ColumnIndexOfOwner = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => Operators.CompareString(s.GetText().ToLower().Trim(), "owner".ToLower(), false) == 0).ColumnIndex;
				ColumnIndexOfPTC_ManufactoringID = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => s.GetText().ToLower().Contains("PTC_Manufacturing_ID".ToLower())).ColumnIndex;
				ColumnIndexOfFilename = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => Operators.CompareString(s.GetText().ToLower().Trim(), "filename".ToLower(), false) == 0).ColumnIndex;
				ColumnIndexOfSourceCADFile = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => s.GetText().ToLower().Contains("sourcecadfile".ToLower())).ColumnIndex;
				ColumnIndexOfMaterialNumber = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => s.GetText().ToLower().Contains("materialnumber".ToLower())).ColumnIndex;
				ColumnIndexOfCA2 = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => Operators.CompareString(s.GetText().ToLower().Trim(), "dis_ca2".ToLower(), false) == 0).ColumnIndex;
				ColumnIndexOfCA3 = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => Operators.CompareString(s.GetText().ToLower().Trim(), "dis_ca3".ToLower(), false) == 0).ColumnIndex;
				ColumnIndexOfRefPrt = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => Operators.CompareString(s.GetText().ToLower().Trim(), "referenziertes prt".ToLower(), false) == 0).ColumnIndex;
				ColumnIndexOfChangeNumber = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => s.GetText().ToLower().Contains("change_number".ToLower())).ColumnIndex;
				// The name and description columns are told apart by the name text and by a DESCR
				// tag. For example, a header "Item name ger (DESCR1_R1)" matches here but not the
				// plain item-name lookup, which also needs "(DESCR2_R1)".
				ColumnIndexOfItemNameGer = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => s.GetText().ToLower().Contains("item name ger".ToLower()) & s.GetText().ToLower().Contains("(DESCR1_R1)".ToLower())).ColumnIndex;
				ColumnIndexOfRevisionNameGer = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => s.GetText().ToLower().Contains("ItemRevision name ger".ToLower()) & s.GetText().ToLower().Contains("(DESCR1_R1)".ToLower())).ColumnIndex;
				ColumnIndexOfRevisionDescriptionGer = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => s.GetText().ToLower().Contains("itemrevision description ger".ToLower())).ColumnIndex;
				ColumnIndexOfItemName = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => s.GetText().ToLower().Contains("item name".ToLower()) & s.GetText().ToLower().Contains("(DESCR2_R1)".ToLower())).ColumnIndex;
				ColumnIndexOfRevisionName = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => s.GetText().ToLower().Contains("itemrevision name".ToLower()) & s.GetText().ToLower().Contains("(DESCR2_R1)".ToLower())).ColumnIndex;
				ColumnIndexOfRevisionDescription = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => s.GetText().ToLower().Contains("itemrevision description".ToLower()) & s.GetText().ToLower().Contains("(DESCR2_R2)".ToLower())).ColumnIndex;
				ColumnIndexOfRawSize = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => Operators.CompareString(s.GetText().ToLower().Trim(), "raw size".ToLower(), false) == 0).ColumnIndex;
				ColumnIndexNameOfMaterial = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => Operators.CompareString(s.GetText().ToLower().Trim(), "material".ToLower(), false) == 0).ColumnIndex;
				ColumnIndexOfNxCadWeight = Excel_WorkBook.Worksheets[1].Rows[0].Cells.FirstOrDefault(s => s.GetText().ToLower().Contains("NX CAD weight".ToLower())).ColumnIndex;

				ReplaceConditions = new List<ReplaceCondition>();
				JF_ObjectSerialization_cls conditionSerialization = new JF_ObjectSerialization_cls();
				// Without a rules file the list stays empty, and DicX keeps only what earlier
				// calls put there.
				if (File.Exists(CLAs_Obj.ReplaceConditions_DPNE))
				{
					ReplaceConditions = conditionSerialization.ReadFromXML_DPNE<List<ReplaceCondition>>(CLAs_Obj.ReplaceConditions_DPNE, System.Text.Encoding.Unicode, null);
				}

				// The rules go into DicX before any row is read, so they apply to every cell in
				// this call. A rule matters only for characters that ReadValueFromExcelCell does
				// not keep; a rule for a kept character such as 'a' is never looked up.
				foreach (ReplaceCondition condition in ReplaceConditions)
				{
					// A repeated FromChar, or a character already held from an earlier call, is
					// overwritten with the latest value. Convert.ToChar needs FromChar to be
					// exactly one character.
					DicX[Convert.ToChar(condition.FromChar)] = condition.ToThatString;
				}

				// Rows of every worksheet are read, not only those of the sheet whose headers were
				// scanned. Each sheet uses the column indices found there.
				foreach (Worksheet row20 in Excel_WorkBook.Worksheets)
				{
					Worksheet row2 = row20;
					var holdEmplist = row2.Rows as IEnumerable<WorksheetRow>;


					foreach (WorksheetRow copy in holdEmplist)
					{
						// Row index 0 is skipped on every worksheet as a header row.
						if (copy.Index != 0)
						{
							// The first data row with an empty Filename cell ends the reading of
							// that worksheet. Later rows on it are ignored, and the outer loop
							// moves on to the next worksheet.
							if (Operators.CompareString(copy.Cells[ColumnIndexOfFilename].GetText(), "", false) == 0)
							{
								break;
							}

							UG_Import_cls model;
							model = new UG_Import_cls();

							model.Mark = ReadValueFromExcelCell(copy, ColumnIndexOfMark);

							model.ItemType = ReadValueFromExcelCell(copy, ColumnIndexOfTyp);

							model.ItemID = ReadValueFromExcelCell(copy, ColumnIndexOfId);

							model.Revision = ReadValueFromExcelCell(copy, ColumnIndexOfRevision);

							model.Group = ReadValueFromExcelCell(copy, ColumnIndexOfGroup);

							model.Owner = ReadValueFromExcelCell(copy, ColumnIndexOfOwner);

							model.Role = ReadValueFromExcelCell(copy, ColumnIndexOfRole);

							model.PTC_ManufactoringID = ReadValueFromExcelCell(copy, ColumnIndexOfPTC_ManufactoringID);

							model.Filename = ReadValueFromExcelCell(copy, ColumnIndexOfFilename);

							model.SourceCADFile = ReadValueFromExcelCell(copy, ColumnIndexOfSourceCADFile);

							model.MaterialNumber = ReadValueFromExcelCell(copy, ColumnIndexOfMaterialNumber);

							model.DIS_CA2 = ReadValueFromExcelCell(copy, ColumnIndexOfCA2);

							model.DIS_CA3 = ReadValueFromExcelCell(copy, ColumnIndexOfCA3);

							model.ref_prt = ReadValueFromExcelCell(copy, ColumnIndexOfRefPrt);

							model.ChangeNumber = ReadValueFromExcelCell(copy, ColumnIndexOfChangeNumber);

							model.ItemNameGer = ReadValueFromExcelCell(copy, ColumnIndexOfItemNameGer);

							model.ItemRevisionNameGer = ReadValueFromExcelCell(copy, ColumnIndexOfRevisionNameGer);

							model.ItemRevisionDescriptionGer = ReadValueFromExcelCell(copy, ColumnIndexOfRevisionDescriptionGer);

							model.ItemName = ReadValueFromExcelCell(copy, ColumnIndexOfItemName);

							model.ItemRevisionName = ReadValueFromExcelCell(copy, ColumnIndexOfRevisionName);

							model.ItemRevisionDescription = ReadValueFromExcelCell(copy, ColumnIndexOfRevisionDescription);

							model.RawSize = ReadValueFromExcelCell(copy, ColumnIndexOfRawSize);

							// A Material cell reading "not_defined" or "-", in any case and with
							// surrounding spaces, becomes an empty string. Any other value is
							// cleaned like the other cells.
							if (!(Operators.CompareString(copy.Cells[ColumnIndexNameOfMaterial].GetText().Trim().ToLower(), "not_defined", false) == 0 | Operators.CompareString(copy.Cells[ColumnIndexNameOfMaterial].GetText().Trim().ToLower(), "-", false) == 0))
							{

								model.Material = ReadValueFromExcelCell(copy, ColumnIndexNameOfMaterial);
							}
							else
							{

								model.Material = "";
							}

							model.NxCadWeight = ReadValueFromExcelCell(copy, ColumnIndexOfNxCadWeight);
							Result.Add(model);
						}

					}

				}

				// This write runs only after all worksheets are read; an exception at any earlier
				// step skips it.
				JF_ObjectSerialization_cls objSerialization = new JF_ObjectSerialization_cls();
				objSerialization.WriteToXML_DPNE(Result, CLAs_Obj.MetaDataFromXML_DPNE, System.Text.Encoding.Unicode);
			}
			catch (Exception ex)
			{
				// The ProjectData calls keep the Visual Basic error state in step with the caught
				// exception. The caller learns of the failure only through ReturnObj and the null
				// return.
				ProjectData.SetProjectError(ex);
				Exception Ex;
				Ex = ex;
				ReturnObj.Ex = Ex;
				ReturnObj.ExMsg = "Fehler beim Mapping der xls Datei: " + Ex.Message;
				Result = null;
				ProjectData.ClearProjectError();
			}
			return Result;
		}

		/// <summary>
		/// Returns the cell text at column ID of Row, with every character outside the kept set
		/// replaced by its DicX text. An empty cell gives an empty string.
		/// </summary>
		public static string ReadValueFromExcelCell(WorksheetRow Row, int ID)
		{
			string OriginalString;
			StringBuilder CleanupStringBuilder;
			string Result;
			OriginalString = Row.Cells[ID].GetText();
			CleanupStringBuilder = new StringBuilder();
			if (string.IsNullOrEmpty(OriginalString))
			{
				Result = "";
			}
			else
			{
				string text = OriginalString;
				for (int i = 0; i < text.Length; i = checked(i + 1))
				{
					char k = text[i];
					int keycode = Strings.Asc(k);
					// Kept codes are 47 to 62 (slash, digits, colon, semicolon, <, = and >), the
					// letters A to Z and a to z, and the characters _ . space ( ) , % + and -. A
					// question mark is not kept, so it too goes through DicX. For example, with no
					// rule for '#', "A#1" becomes "A?1", and with a rule mapping '#' to "Nr" it
					// becomes "ANr1".
					if (keycode >= 47 & keycode <= 62 | keycode >= 65 & keycode <= 90 | keycode >= 97 & keycode <= 122 | keycode == 95 | keycode == 46 | keycode == 32 | keycode == 40 | keycode == 41 | keycode == 44 | keycode == 37 | keycode == 43 | keycode == 45)
					{
						CleanupStringBuilder.Append(k);
					}
					else
					{
						// On its first sighting the character is mapped to "?". Its mapped text
						// is appended in its place.
						if (!DicX.ContainsKey(k))
						{
							DicX.Add(k, "?");
						}
						CleanupStringBuilder.Append(DicX[k]);
					}
				}
				Result = CleanupStringBuilder.ToString();
			}
			return Result;
		}
	}
}
