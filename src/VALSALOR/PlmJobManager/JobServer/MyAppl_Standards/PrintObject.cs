/*
 * Formats a labelled value for log output. The description is padded with dots to a fixed column
 * of 34 characters, and the value follows it. A StringBuilder value is printed as several lines,
 * with each continuation line indented to the value column. Any other value is turned into a
 * string, with trailing blanks and line breaks trimmed.
 */
using VALSALOR.Tools;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace VALSALOR.PlmJobManager.JobServer.MyAppl_Standards
{
	public class PrintObject
	{
		/// <summary>
		/// This is the width of the description column and also the indent for continuation lines,
		/// so both must stay equal for multi-line values to line up.
		/// </summary>
		public const int DescWith = 34;

		public static string ObjectText(string ObjectDescription_p, object ObjectValue_p)
		{
			string returnStr = "";
			if (ObjectValue_p == null)
			{
				ObjectValue_p = "";
			}
			string defaultStr;
			if (ObjectValue_p.GetType() == typeof(StringBuilder))
			{
				bool firstLine = true;
				defaultStr = "";
				string[] source = JF_Tools.CTypeTryDefault<string>(ObjectValue_p.ToString(), ref defaultStr).Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
				for (int num = 0; num < source.Length; num = checked(num + 1))
				{
					string Item3 = source[num];
					if (firstLine)
					{
						if (Operators.CompareString(Item3, "", true) == 0)
						{
							defaultStr = "";
							returnStr = JF_Tools.CTypeTryDefault<string>(ObjectValue_p.ToString(), ref defaultStr);
						}
						else
						{
							returnStr = Item3;
						}
					}
					else if (Operators.CompareString(Item3.Trim(), "", true) != 0)
					{
						returnStr = returnStr + "\r\n" + Strings.StrDup(DescWith, ' ') + Item3;
					}
					firstLine = false;
				}
			}
			else
			{
				defaultStr = "";
				returnStr = JF_Tools.CTypeTryDefault<string>(JF_ToolsString.StringTrimEndBlankCrLf(ObjectValue_p.ToString()), ref defaultStr);
			}
			return JF_ToolsString.StringPadRight(ObjectDescription_p, DescWith, '.', ": ", '~') + returnStr;
		}
	}
}
