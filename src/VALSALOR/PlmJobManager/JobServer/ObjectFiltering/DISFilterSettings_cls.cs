/*
 * Flag enums for filtering by process result, joining filter criteria, and choosing master types.
 */
using VALSALOR.Tools;
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace VALSALOR.PlmJobManager.JobServer.ObjectFiltering
{
    [Flags()]
    public enum ProcessResultFilter
    {
        /// <summary>
        /// OK is 1, WRN 2 and ERR 4, so OK_ERR is 5 and ALL is 7.
        /// </summary>
        OK = 1+0,
        WRN = 1 << 1,
        ERR = 1 << 2,
        OK_ERR = OK + ERR,
        ALL = OK + WRN + ERR
    };


    [Flags()]
    public enum DISOperator
    {
        And = 1,
        Or = And << 1
    };




    [Flags()]
    public enum UgMasterType
    {
        All = 0,
        SingleParts = 1 << 0,
        AssemblyParts = 1 << 1,
        NP = 1 << 2,
        NPwB = 1 << 3
    };
}
