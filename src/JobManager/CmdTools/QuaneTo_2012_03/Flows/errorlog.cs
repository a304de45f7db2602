/*
 * Defines an XML-serializable error log made of tasks. Each task holds date, time, main part, an
 * error count and its errors; each error holds an id, a description, a list of data strings and an
 * occurrence counter. Every constructor creates its lists and nested objects, so they are not null
 * after construction.
 */
using System.Collections.Generic;
using Microsoft.VisualBasic;
using System.Xml.Serialization;
using VALSALOR.PlmJobManager.JobServer;
using JobManager.CmdTools.QuaneTo_2012_03.Process;
using JobManager.CmdTools.Controller;
using VALSALOR.Tools;
using static VALSALOR.Tools.JF_ToolsFile;
using System.Xml.XPath;
using System.Xml;

namespace JobManager.CmdTools.QuaneTo_2012_03.Flows
{
    public class errorlog
    {
        /// <summary>
        /// XmlIgnore keeps this file definition out of the serialized XML.
        /// </summary>
        [XmlIgnore()]
        public VALSALOR.Tools.JF_FileDef_cls XML_fd_Obj { get; set; }

        public List<task> tasks { get; set; }

        public errorlog()
        {
            this.tasks = new List<task>();
            this.XML_fd_Obj = new VALSALOR.Tools.JF_FileDef_cls();
        }

        public class task {
            public string date { get; set; }
            public string time { get; set; }
            public string mainpart { get; set; }
            public string errorcount { get; set; }
            public List<error> errors { get; set; }

            public task() {
                errors = new List<error>();
            }

            public class error {
                public string errorid { get; set; }
                public string decription { get; set; }
                public datas_cls datas { get; set; }
                /// <summary>
                /// The counter starts at 0 for each new error.
                /// </summary>
                public int errorsUnicHappenNTime { get; set; }
                public error() {
                    datas = new datas_cls();
                    errorsUnicHappenNTime = 0;
                }
                public class datas_cls
               {
                    /// <summary>
                    /// XmlElement writes each string as a repeated "data" element directly inside
                    /// the datas element, with no extra wrapping element.
                    /// </summary>
                    [XmlElement(ElementName = "data")]
                    public List<string> data { get; set; }
                    public datas_cls()
                    {
                        data = new List<string>();
                    }
                }
            }
        }
    }
}
