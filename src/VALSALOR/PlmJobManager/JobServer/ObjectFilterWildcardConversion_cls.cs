/*
 * Builds one newline-separated text block from a list of object filter patterns. Each non-blank
 * pattern is passed to the JF_ToolsSql wildcard converter, and the converted text is written on
 * its own line. If the converter reports wildcards, the line gets a LIKE marker first, plus an
 * escape tag when it also reports escaped characters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;

namespace VALSALOR.PlmJobManager.JobServer
{
    public class ObjectFilterWildcardConversion_cls
    {
        public static string ObjectListToWildcardString(IEnumerable<string> objectList_p)
        {
            var retStrB = new StringBuilder();
            
            foreach (string objfilter in objectList_p)
            {
                // Entries that are null, empty or whitespace-only are skipped, so they produce no
                // line at all.
                if (!String.IsNullOrEmpty(objfilter) && objfilter.Trim() != string.Empty)
                {
                    var convResult = VALSALOR.Tools.JF_ToolsSql
                                    .Sql_WildcardConvert_fromWindowsToSql_ext(objfilter, '\\', true);
                    if (convResult.ContainsWildcards)
                    {
                        // The marker is either "<LIKE>" or "<LIKE-ESCAPE:c>", where c is the
                        // converter's escape character, and it comes right before the converted
                        // text.
                        retStrB.Append("<LIKE");
                        if (convResult.ContainsEscapedCharacters)
                        {
                            retStrB.Append("-ESCAPE:").Append( convResult.EscapeCharacter);
                        }
                        retStrB.Append(">");
                    }

                    // Every written line ends with "\n", including the last one, so an input with
                    // no usable entries returns an empty string.
                    retStrB.Append( convResult.AsString).Append("\n");
                }

            }
            return retStrB.ToString();
        }
    }
}
