/*
 * Supplies a fixed version-stamp string through a static read-only property, with no other state
 * or logic.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace JobManager.CmdTools
{
    public class PartUtility_2018_04_Main_VersionStamp
    {
        public static string VersionStampStatic
        {
            get
            {
                return "(V2019-08-20.2/#LUp:K.Mor)";
            }
        }
    } //public class PartUtility_2018_04_Main_VersionStamp
} //namespace JobManager.CmdTools
