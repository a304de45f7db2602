using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// Wildcard match of a text against a pattern (? one character, * any run, # a digit, [..] a set), ignoring case.
    /// </summary>
    public static class Wildcard_cls
    {
        public static bool IsMatch(string Text_p, string Pattern_p)
        {
            return LikeOperator.LikeString(Text_p ?? "", Pattern_p ?? "", CompareMethod.Text);
        }
    }
}
