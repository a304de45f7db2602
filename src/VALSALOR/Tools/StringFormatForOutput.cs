using System;
using System.Text;

namespace VALSALOR.Tools
{
    /// <summary>
    /// Formats "Description.......: value" lines for console and log output, the label padded
    /// with dots to a column width so the values line up. JobServer.MyAppl_Standards.PrintObject
    /// does the same with the fixed width 34.
    /// </summary>
    public static class StringFormatForOutput
    {
        public const int DescWith = 34;

        /// <summary>
        /// A StringBuilder value is written as several lines, each further line indented to the
        /// value column; other values are written on one line without trailing blanks and line
        /// breaks. A label longer than the width is cut and ends with '~'.
        /// </summary>
        public static string ObjectText(string ObjectDescription_p, object ObjectValue_p, int DescWith_p = DescWith)
        {
            string returnStr = "";
            if (ObjectValue_p == null)
            {
                ObjectValue_p = "";
            }
            if (ObjectValue_p.GetType() == typeof(StringBuilder))
            {
                bool firstLine = true;
                string[] source = ObjectValue_p.ToString().Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string line_l in source)
                {
                    if (firstLine)
                    {
                        returnStr = line_l;
                    }
                    else if (line_l.Trim() != "")
                    {
                        returnStr = returnStr + "\r\n" + new string(' ', DescWith_p) + line_l;
                    }
                    firstLine = false;
                }
            }
            else
            {
                returnStr = JF_ToolsString.StringTrimEndBlankCrLf(ObjectValue_p.ToString());
            }
            return JF_ToolsString.StringPadRight(ObjectDescription_p, DescWith_p, '.', ": ", '~') + returnStr;
        }
    }
}
