/*
 * Holds one metric entry (a name, an aggregator type that defaults to OBSERVATION, and an integer
 * value) and turns a list of such entries into a JSON string with JavaScriptSerializer.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.Controller;

namespace JobManager.CmdTools
{
    public class AppDynamicData_cls
    {
        private string _metricName;
        public string metricName { get { return _metricName; } set { _metricName = value; } }
        public string aggregatorType;
        public int value;

        public AppDynamicData_cls()
        {
            aggregatorType = "OBSERVATION";
        }

        /// <summary>
        /// If serialization throws, the exception is printed and an empty string is returned. The
        /// list is passed by ref but is only read.
        /// </summary>
        public static string PerfLogDataListToJson(ref List<AppDynamicData_cls> AppDynamicDataList_p)
        {
            string functionReturnValue = "";
            try {
                functionReturnValue = new JavaScriptSerializer().Serialize(AppDynamicDataList_p);
            }
            catch (Exception ex) {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, ex, "ex on serialize AppDynamicsPerfLogDataList to json", true);
            }
            return functionReturnValue;
        }
    }
}
