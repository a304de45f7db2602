/*
 * Reads a semicolon-separated template file into a list of LTPiTemplateEntry_cls records while an
 * instance is being constructed. Each usable line is split into columns, its count column becomes
 * an LTPiEntrieCount_cls, and its search pattern has ${...} placeholders filled from the
 * ObjectData_cls passed by reference and the given SIP_DP value. A bad line is logged and skipped.
 * A failure to read the file marks the shared ProcessData_Obj with result code 300 and an
 * [LtZipGen:ERR] tag. CaseInsesitiveReplace does all of the placeholder substitution.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using JobManager.CmdTools.Controller;
using VALSALOR.PlmJobManager.JobServer;

namespace JobManager.CmdTools
{
	public class LOTAR_2014_02_01_LTPiTemplate_cls
	{
		//=======================================================================//
		#region "Variables"
		//=======================================================================//

		private List<LTPiTemplateEntry_cls> _LtPiEntries;
		//=======================================================================//

		#endregion "Variables"
		//=======================================================================//







		//=======================================================================//
		#region "Constructors"
		//=======================================================================//

		public LOTAR_2014_02_01_LTPiTemplate_cls(string ltPiTemplate_DPNE_p, ref ObjectData_cls objectData_obj_p, string SIP_DP_p)
		{
			// Must come before parsing, because LtPiTemplateParse adds each entry to this list.
			LtPiEntries = new List<LTPiTemplateEntry_cls>();
			LtPiTemplateParse(ltPiTemplate_DPNE_p, ref objectData_obj_p, SIP_DP_p);
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		#endregion "Constructors"
		//=======================================================================//









		//=======================================================================//
		#region "Properties"
		//=======================================================================//

		public List<LTPiTemplateEntry_cls> LtPiEntries
		{
			get { return _LtPiEntries; }
			set { _LtPiEntries = value; }
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		#endregion "Properties"
		//=======================================================================//







		//=======================================================================//
		#region "Methods"
		//=======================================================================//

		private void LtPiTemplateParse(string ltPiTemplate_DPNE_p, ref ObjectData_cls objectData_obj_p, string SIP_DP_p)
		{
			try {
				string[] ltPiTemplateLines = File.ReadAllLines(ltPiTemplate_DPNE_p);
				foreach (string ltPiTemplateLine in ltPiTemplateLines) {
					// Only lines that start with # or are exactly empty are skipped; a
					// whitespace-only line is parsed and ends in the per-line handler because it
					// has too few columns.
					if (!ltPiTemplateLine.StartsWith("#") & !ltPiTemplateLine.Equals("")) {

						try {
							LTPiTemplateEntry_cls lTPiTemplateEntry_obj = new LTPiTemplateEntry_cls();

							// Columns are positional: 0 presence, 1 count, 2 type, 3 search
							// pattern, 4 section, 5 subsection, 6 content name, 7 optional info. A
							// line with fewer than seven columns throws on the missing index and
							// is skipped. Example: "p;2+;File;${ITEM}.pdf;S;T;N" gives count 2
							// with moreFilesPossible true, type File, and the pattern with the
							// item name filled in.
							string[] lTplElements = ltPiTemplateLine.Split(';');
							lTPiTemplateEntry_obj.presence = lTplElements[0].Trim();
							lTPiTemplateEntry_obj.count = LtPiTemplateCountParse(lTplElements[1].Trim());
							// Enum.Parse matches a PiTypeEnum member name case-sensitively and
							// throws on an unknown name, which drops the line through the catch
							// below.
							lTPiTemplateEntry_obj.type = (PiTypeEnum)Enum.Parse(typeof(PiTypeEnum), lTplElements[2].Trim());
							lTPiTemplateEntry_obj.searchpattern = SearchPatternParse(lTplElements[3].Trim(), ref objectData_obj_p, SIP_DP_p);
							lTPiTemplateEntry_obj.AipSection = lTplElements[4].Trim();
							lTPiTemplateEntry_obj.AipSubSection = lTplElements[5].Trim();
							lTPiTemplateEntry_obj.LTContentName = lTplElements[6].Trim();
							// The info column is optional: indexing past the end throws, and the
							// entry gets an empty Info instead of being dropped.
							try {
								lTPiTemplateEntry_obj.Info = lTplElements[7].Trim();
							} catch (Exception) {
								lTPiTemplateEntry_obj.Info = "";
							}

							this.LtPiEntries.Add(lTPiTemplateEntry_obj);
						} catch (Exception ex) {
							Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on parsing ltPiTemplateLine: " + ltPiTemplateLine, true);
							Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
						}
					}
				}
			} catch (Exception ex) {
				Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "Error on Reading ltPiTemplateFile: " + ltPiTemplate_DPNE_p, true);
				Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex.Message, true);
				// Reached mainly when the file cannot be read; code 300 on the shared process data
				// lets the caller see the failure.
				objectData_obj_p.ProcessData_Obj.ProcessResultCode = "300";

				// The lazy .*? stops at the first closing bracket, so an existing tag such as
				// [LtZipGen:OK] becomes [LtZipGen:ERR] without eating later text; with no tag
				// present, the error tag is appended.
				Regex regex_obj = new Regex("\\[LtZipGen:.*?\\]");
				string newProceResultMsg = "[LtZipGen:ERR]";
				if (regex_obj.IsMatch(objectData_obj_p.ProcessData_Obj.ProcessResultMsg)) {
					objectData_obj_p.ProcessData_Obj.ProcessResultMsg = regex_obj.Replace(objectData_obj_p.ProcessData_Obj.ProcessResultMsg, newProceResultMsg);
				} else {
					objectData_obj_p.ProcessData_Obj.ProcessResultMsg += newProceResultMsg;
				}
			}
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		private LTPiEntrieCount_cls LtPiTemplateCountParse(string countValue_p)
		{
			LTPiEntrieCount_cls ltPiEntrieCount_obj = new LTPiEntrieCount_cls();
			int countValue_i;

			// A trailing + allows more matches. TrimEnd strips every trailing +, so "3+" and "3++"
			// both give value 3. TryParse sets 0 on failure, so "+" or "abc" yields value 0.
			if (countValue_p.EndsWith("+")) {
				ltPiEntrieCount_obj.moreFilesPossible = true;
				string countValue_s = countValue_p.TrimEnd('+');
				int.TryParse(countValue_s, out countValue_i);
				ltPiEntrieCount_obj.value = countValue_i;
			} else {
				ltPiEntrieCount_obj.moreFilesPossible = false;
				string countValue_s = countValue_p;
				int.TryParse(countValue_s, out countValue_i);
				ltPiEntrieCount_obj.value = countValue_i;
			}

			return ltPiEntrieCount_obj;
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		private string SearchPatternParse(string searchpattern_p, ref ObjectData_cls objectData_obj_p, string SIP_DP_p)
		{
			string cur_SearchPattern = searchpattern_p;

			// Fixed placeholders go first and match case-insensitively, so ${item} also matches;
			// once replaced, a same-named property placeholder below finds nothing left.
			cur_SearchPattern = CaseInsesitiveReplace(cur_SearchPattern, "${Ir.Puid}", objectData_obj_p.ObjectIr.ir_puid, StringComparison.CurrentCultureIgnoreCase);
			cur_SearchPattern = CaseInsesitiveReplace(cur_SearchPattern, "${ITEM}", objectData_obj_p.ObjectIr.ItemName, StringComparison.CurrentCultureIgnoreCase);
			cur_SearchPattern = CaseInsesitiveReplace(cur_SearchPattern, "${REV}", objectData_obj_p.ObjectIr.Rev, StringComparison.CurrentCultureIgnoreCase);
			cur_SearchPattern = CaseInsesitiveReplace(cur_SearchPattern, "${SIP_DP}", SIP_DP_p, StringComparison.CurrentCultureIgnoreCase);
			cur_SearchPattern = CaseInsesitiveReplace(cur_SearchPattern, "${SIP_DP}", objectData_obj_p.ObjectUgMaster_Type, StringComparison.CurrentCultureIgnoreCase);
			cur_SearchPattern = CaseInsesitiveReplace(cur_SearchPattern, "${JMgrDRALERIAId}", objectData_obj_p.ObjectAttr04, StringComparison.CurrentCultureIgnoreCase);
			cur_SearchPattern = CaseInsesitiveReplace(cur_SearchPattern, "${LT_PART_NUMBER}", LOTAR_Tools_cls.LTPartNumberGet(objectData_obj_p), StringComparison.CurrentCultureIgnoreCase);
			cur_SearchPattern = CaseInsesitiveReplace(cur_SearchPattern, "${Y_LT_SETTINGS_VERSION}", LOTAR_Tools_cls.LTSettingsVersionGet(), StringComparison.CurrentCultureIgnoreCase);

			// Next, every public property of ObjectData_cls is tried as ${PropertyName}; a null
			// value makes ToString throw, and the empty catch leaves that placeholder unchanged.
			PropertyInfo[] properties = typeof(ObjectData_cls).GetProperties();
			foreach (PropertyInfo Property in properties) {
				try {
					cur_SearchPattern = CaseInsesitiveReplace(cur_SearchPattern, "${" + Property.Name + "}", Property.GetValue(objectData_obj_p).ToString(), StringComparison.CurrentCultureIgnoreCase);
				} catch (Exception) {
				}
			}

			return cur_SearchPattern;
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		public static string CaseInsesitiveReplace(string s, string oldValue, string newValue, StringComparison comparisonType)
		{
			//Checks
			if (string.IsNullOrEmpty(s)) {
				// A null or empty input comes back as an empty string, not null.
				return "";
			}
			if (string.IsNullOrEmpty(oldValue)) {
				return s;
			}

			//Local vars
			System.Text.StringBuilder str_Builder = new System.Text.StringBuilder(Math.Min(4096, s.Length));

			//Find and replace
			int start_index = 0;
			// Each search starts after the previous match, so replacement text is never rescanned.
			// Example: s "a${ITEM}b", oldValue "${item}", newValue "X" finds index 1, appends "a"
			// and "X", moves to 8, finds nothing, and the tail "b" gives "aXb".
			while (true) {
				int index_Of = s.IndexOf(oldValue, start_index, comparisonType);
				if (index_Of < 0)
					break;

				str_Builder.Append(s, start_index, index_Of - start_index);
				str_Builder.Append(newValue);

				start_index = index_Of + oldValue.Length;
			}

			//Finish
			str_Builder.Append(s, start_index, s.Length - start_index);
			return str_Builder.ToString();
		}
		//= = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = = =

		#endregion "Methods"
		//=======================================================================//

	}
}
