/*
 * Static helpers that work on ObjectData_cls records. They find an item revision's PUID among
 * datasets, map a dataset type to an LT part code, and read the LT settings version from the
 * process environment. They also sum check runtimes from a CADIQ .iqs report, fill #name#
 * placeholders in text, and set one bit in a numeric result code. FillGitterVar also reads the
 * global job data to find the owning item revision. CadiqRuntimeGet logs its read and parse
 * failures and returns null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.IO;
using System.Runtime.CompilerServices;

using static VALSALOR.PlmJobManager.JobServer.NameMapping;
using VALSALOR.Tools;
using JobManager.CmdTools.Controller;
using JobManager.CmdTools.DomainModel;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Scriban;
using Scriban.Runtime;


namespace JobManager.CmdTools
{
    public class LOTAR_Tools_cls
	{
		private const string Y_LT_SETTINGS_VERSION_SeachPattern = "Y_LT_SETTINGS_VERSION=";

		public LOTAR_Tools_cls()
		{
		}

		/// <summary>
		/// Returns the ObjectPuid of the first list entry whose item name and revision both equal
		/// those of the given dataset, or "" when none matches. Neither ref argument is reassigned.
		/// </summary>
		public static string IrPuidFromDataSetGet(ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectDataSet_obj_p, ref List<VALSALOR.PlmJobManager.JobServer.ObjectData_cls> itemRevData_p)
		{
			string str = "";
			foreach (VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectDataClass in itemRevData_p)
			{
				if (!objectDataClass.ObjectIr.ItemName.Equals(objectDataSet_obj_p.ObjectIr.ItemName) || !objectDataClass.ObjectIr.Rev.Equals(objectDataSet_obj_p.ObjectIr.Rev))
				{
					continue;
				}
				str = objectDataClass.ObjectPuid;
				break;
			}
			return str;
		}

		/// <summary>
		/// The match is case-insensitive because both sides are uppercased, so a type "directmodel"
		/// matches DirectModel and yields "110". A type matching none of the four names yields ""
		/// and is still logged.
		/// </summary>
		public static string LTPartNumberGet(VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectDataSet_Obj_p)
		{
			string str = "";
			string upper = objectDataSet_Obj_p.ObjectType.ToUpper();
			if (Operators.CompareString(upper, UgDataSetTypeNamesTc_Enum.DirectModel.ToString().ToUpper(), false) == 0)
			{
				str = "110";
			}
			else if (Operators.CompareString(upper, UgDataSetTypeNamesTc_Enum.STEP.ToString().ToUpper(), false) == 0)
			{
				str = "110";
			}
			else if (Operators.CompareString(upper, UgDataSetTypeNamesTc_Enum.DirectModelAssembly.ToString().ToUpper(), false) == 0)
			{
				str = "115";
			}
			else if (Operators.CompareString(upper, UgDataSetTypeNamesTc_Enum.StepAssemblyFile.ToString().ToUpper(), false) == 0)
			{
				str = "110-115";
			}
			Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "LT Part", string.Format("[{0}] because object type for object [{1}] is [{2}]", str, objectDataSet_Obj_p.ObjectCliNameForOutput, objectDataSet_Obj_p.ObjectType));
			return str;
		}

		public static string LTSettingsVersionGet()
		{
			return JF_Tools_OS.GetEnvironmentVariable("Y_LT_SETTINGS_VERSION", EnvironmentVariableTarget.Process);
		}

		/// <summary>
		/// Sums the durations on those lines of the watch file's .iqs report that name the chosen
		/// check, and returns the total in seconds rounded to two decimals. Returns null when the
		/// report is missing, cannot be read or parsed, or has no matching line before "DIAGNOSTIC
		/// SUMMARY".
		/// </summary>
		public static double? CadiqRuntimeGet(CadiqWatchFile_cls CadiqWatchFile_Obj_p, LOTAR_Tools_cls.LotarCheckTyps lotarCheckType_p)
		{
			double? nullable;
			TimeSpan? nullable1 = null;
			string str;
			string str1 = "";
			// Any value other than Validation selects the Verification label.
			if (lotarCheckType_p == LOTAR_Tools_cls.LotarCheckTyps.Validation)
			{
				str1 = "LOTAR Validation";
			}
			else
			{
				str1 = "LOTAR Verification";
			}
			// The report is looked up under the watch file's directory by
			// FileFindFirstFileInSubDir, using the watch file's ParsePath_N name plus ".iqs". A
			// missing file is logged and falls through to the null result.
			string str2 = JF_ToolsFile.FileFindFirstFileInSubDir(JF_ToolsFile.ParsePath_DP(CadiqWatchFile_Obj_p.WatchFile_DPNE), string.Concat(JF_ToolsFile.ParsePath_N(CadiqWatchFile_Obj_p.WatchFile_DPNE), ".iqs"));
			if (File.Exists(str2))
			{
				string[] strArrays = new string[] { "" };
				try
				{
					strArrays = File.ReadAllLines(str2);
				}
				catch (Exception exception1)
				{
					ProjectData.SetProjectError(exception1);
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Concat("Error on reading file [", str2, "]"));
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exception1.Message);
					ProjectData.ClearProjectError();
					return null;
				}
				try
				{
					string[] strArrays1 = strArrays;
					for (int i = 0; i < checked(strArrays1.Length); i = checked(i + 1))
					{
						string str3 = strArrays1[i];
						if (str3.Contains("DIAGNOSTIC SUMMARY"))
						{
							// Lines from the summary onward are never summed, even if they contain
							// the label.
							break;
						}
						if (str3.Contains(str1))
						{
							// The total becomes zero on the first matching line, so a report whose
							// matching lines all read 0:00:00 returns 0 rather than null.
							if (!nullable1.HasValue)
							{
								nullable1 = new TimeSpan?(new TimeSpan(0L));
							}
							List<string> strs = new List<string>();
							string[] strArrays2 = str3.Trim().Split(new char[] { ' ' });
							strs.AddRange(strArrays2);
							strs.Reverse();
							// After the reverse, element 0 is the last space-separated token, read
							// as h:m:s. For example, lines ending "0:01:30" and "0:00:45" add up
							// to 135 seconds, returned as 135.
							str = strs[0];
							int num = 0;
							int num1 = 0;
							int num2 = 0;
							// A field that isn't a number becomes 0 through TryParse. A token with
							// fewer than two colons throws on the index instead, and the catch
							// turns that into null.
							int.TryParse(str.Split(new char[] { ':' })[0], out num);
							int.TryParse(str.Split(new char[] { ':' })[1], out num1);
							int.TryParse(str.Split(new char[] { ':' })[2], out num2);
							TimeSpan timeSpan = new TimeSpan(num, num1, num2);
							nullable1 = nullable1 + timeSpan;
						}
					}
				}
				catch (Exception exception3)
				{
					ProjectData.SetProjectError(exception3);
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Concat("Error on parsing file [", str2, "]"));
					Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, exception3.Message);
					ProjectData.ClearProjectError();
					return null;
				}
			}
			else
			{
				Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Concat("iqs file of [", JF_ToolsFile.ParsePath_NE(CadiqWatchFile_Obj_p.WatchFile_DPNE), "] couldn't be found"));
			}
			if (!nullable1.HasValue)
			{
				nullable = null;
			}
			else
			{
				nullable = new double?(Math.Round(nullable1.Value.TotalSeconds, 2));
			}
			return nullable;
		}

		/// <summary>
		/// Replaces each #name# placeholder with the matching property of the given object, one
		/// Replace after another on the running result. A substituted value that itself contains a
		/// later placeholder is therefore replaced too. Placeholders not listed here stay in the
		/// text.
		/// </summary>
		public static string FillGitterVar(string textToFill_p, VALSALOR.PlmJobManager.JobServer.ObjectData_cls ObjectDataItem_Obj)
		{
			string str = textToFill_p.Replace("#ItemId#", ObjectDataItem_Obj.ObjectIr.ItemName);
			str = str.Replace("#Rev#", ObjectDataItem_Obj.ObjectIr.Rev);
			str = str.Replace("#IrId#", ObjectDataItem_Obj.ObjectIr.Rev);
			str = str.Replace("#Ir_Puid#", ObjectDataItem_Obj.ObjectIr.ir_puid);
			str = str.Replace("#ObjectId#", ObjectDataItem_Obj.ObjectId);
			str = str.Replace("#ObjectName#", ObjectDataItem_Obj.ObjectName);
			str = str.Replace("#ObjectType#", ObjectDataItem_Obj.ObjectType);
			str = str.Replace("#ObjectOwningSiteId#", ObjectDataItem_Obj.ObjectOwningSiteID);
			str = str.Replace("#ObjectFromSiteId#", ObjectDataItem_Obj.ObjectFromSiteID);
			str = str.Replace("#ObjectCliName#", ObjectDataItem_Obj.ObjectCliName);
			str = str.Replace("#ObjectFs_Vol#", ObjectDataItem_Obj.ObjectFs_Vol);
			str = str.Replace("#ObjectFs_NE#", ObjectDataItem_Obj.ObjectFs_NE);
			str = str.Replace("#ObjectFs_DPNE#", ObjectDataItem_Obj.ObjectFs_DPNE);
			str = str.Replace("#ObjectGroup#", ObjectDataItem_Obj.ObjectGroup);
			str = str.Replace("#ObjectOwner#", ObjectDataItem_Obj.ObjectOwner);
			str = str.Replace("#ObjectPuid#", ObjectDataItem_Obj.ObjectPuid);
			str = str.Replace("#IrNameCLI#", ObjectDataItem_Obj.ObjectCliNameParse_Obj.IrNameCLI);
			str = str.Replace("#ItemIdCLI#", ObjectDataItem_Obj.ObjectCliNameParse_Obj.ItemIdCLI);
			str = str.Replace("#ObjectCreateDate#", ObjectDataItem_Obj.ObjectCreateDate.ToString());
			str = str.Replace("#ObjectFs_DPNE#", ObjectDataItem_Obj.ObjectFs_DPNE);
			str = str.Replace("#ObjectLastModDate#", ObjectDataItem_Obj.ObjectLastModDate.ToString());
			str = str.Replace("#ObjectLastModUser#", ObjectDataItem_Obj.ObjectLastModUser);
			str = str.Replace("#ObjectUgMaster_Type#", ObjectDataItem_Obj.ObjectUgMaster_Type);
			str = str.Replace("#ProcStateCol01#", ObjectDataItem_Obj.ProcStateCol01);
			str = str.Replace("#ProcStateCol02#", ObjectDataItem_Obj.ProcStateCol02);
			str = str.Replace("#ProcStateCol03#", ObjectDataItem_Obj.ProcStateCol03);
			str = str.Replace("#ProcStateCol04#", ObjectDataItem_Obj.ProcStateCol04);
			str = str.Replace("#ProcStateCol05#", ObjectDataItem_Obj.ProcStateCol05);
			str = str.Replace("#ProcStateCol06#", ObjectDataItem_Obj.ProcStateCol06);
			str = str.Replace("#ProcStateCol07#", ObjectDataItem_Obj.ProcStateCol07);
			str = str.Replace("#ProcStateCol08#", ObjectDataItem_Obj.ProcStateCol08);
			str = str.Replace("#ProcStateCol09#", ObjectDataItem_Obj.ProcStateCol09);
			str = str.Replace("#ProcStateCol10#", ObjectDataItem_Obj.ProcStateCol10);
			str = str.Replace("#ProcStateCol11#", ObjectDataItem_Obj.ProcStateCol11);
			str = str.Replace("#ProcStateCol12#", ObjectDataItem_Obj.ProcStateCol12);
			str = str.Replace("#ProcStateCol13#", ObjectDataItem_Obj.ProcStateCol13);
			str = str.Replace("#ProcStateCol14#", ObjectDataItem_Obj.ProcStateCol14);
			str = str.Replace("#ProcStateCol15#", ObjectDataItem_Obj.ProcStateCol15);
			str = str.Replace("#ProcStateCol16#", ObjectDataItem_Obj.ProcStateCol16);
			str = str.Replace("#ProcStateCol17#", ObjectDataItem_Obj.ProcStateCol17);
			str = str.Replace("#ProcStateCol18#", ObjectDataItem_Obj.ProcStateCol18);
			str = str.Replace("#ProcStateCol19#", ObjectDataItem_Obj.ProcStateCol19);
			str = str.Replace("#ProcStateCol20#", ObjectDataItem_Obj.ProcStateCol20);
			str = str.Replace("#ProcStateColRf#", ObjectDataItem_Obj.ProcStateColRf);
			// For #Ir.ObjectType#, the global job data is searched for an object of class "IR"
			// whose PUID equals this object's ir_puid. If none exists, the placeholder is left as
			// it is.
			VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectDataClass = CLAGlobal.Instance.JobData1ToProcess.ObjectDataSet_Obj.Values.Where<VALSALOR.PlmJobManager.JobServer.ObjectData_cls>((VALSALOR.PlmJobManager.JobServer.ObjectData_cls obj) => (Operators.CompareString(obj.ObjectClass, "IR", false) != 0 ? false : obj.ObjectPuid.Equals(ObjectDataItem_Obj.ObjectIr.ir_puid))).FirstOrDefault<VALSALOR.PlmJobManager.JobServer.ObjectData_cls>();
			if (objectDataClass != null)
			{
				string objectType = objectDataClass.ObjectType;
				// Only the part of the type before the first space is used; for example, "Part
				// Revision" becomes "Part".
				if (objectType.Contains(" "))
				{
					objectType = objectType.Substring(0, objectType.IndexOf(" "));
				}
				str = str.Replace("#Ir.ObjectType#", objectType);
			}
			return str;
		}

		/// <summary>
		/// Makes sure bit CustomErrResultCodeBit, counted from 1 at the least significant end, is
		/// set in currentResultCode, and returns the result as a decimal string. For example, 5
		/// (binary 101) with bit 2: reversed "101" has '0' at index 1, so 2 is added and "7" is
		/// returned. With bit 3 the bit is already set and "5" comes back.
		/// </summary>
		public static string GetResultCodeForCustomErrResultCodeBite(int currentResultCode, int CustomErrResultCodeBit)
		{
			string str = currentResultCode.ToString();
			bool flag = false;
			string str1 = Convert.ToString(currentResultCode, 2);
			// A binary string shorter than the bit position means that bit is zero, so it is added
			// without indexing.
			if (str1.Length < CustomErrResultCodeBit)
			{
				flag = true;
			}
			else if (Strings.StrReverse(str1)[checked(CustomErrResultCodeBit - 1)].Equals('0'))
			{
				flag = true;
			}
			if (flag)
			{
				// A position above 31, or a sum beyond int range, can fail the checked conversion
				// or addition with an OverflowException.
				double num = Math.Pow(2, checked(CustomErrResultCodeBit - 1));
				int num1 = checked(currentResultCode + (int)Math.Round(num));
				str = num1.ToString();
			}
			return str;
		}

		/// <summary>
		/// Chooses which label CadiqRuntimeGet looks for in the .iqs report.
		/// </summary>
		public enum LotarCheckTyps
		{
			Verification = 0,
			Validation = 1
		}
	}
}
