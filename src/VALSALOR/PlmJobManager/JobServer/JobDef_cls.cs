/*
 * Bundles everything that defines one job: site settings, control rule, file layout, target
 * computer, object counts, job identity, scheduling and script run condition. The constructor
 * builds the sub-objects in a fixed order and then clears the scalar state through
 * ResetToDefaultValue. Two derived flags combine the object count, the control rule and the site
 * setting.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig;
using VALSALOR.PlmJobManager.JobServer.ScriptingDef;

namespace VALSALOR.PlmJobManager.JobServer
{
    public class JobDef_cls
    {
        // ***** Job *****
        private ProcessGroupSettings ProcessGroupSettings_Obj_lp;
        private SiteDef_cls _SiteDef;

        // Rulle für Auftrag
        private JobControlRule_cls _JobControlRule;

        // ************ Job *****************
        private JobFile_cls _JobFiles;

        // JobComputer
        private JobComputer_cls _JobComputer;

        // Objekte
        public int JobPacket_ObjectCountDesired;     // gewünschte Anzahl zu bearbeitender Objekte
        public int JobPacket_ObjectCountDetected;    // erkannte Anzahl zu bearbeitender Objekte (für Batch)

        // Job
        public int JobNumber;
        public string JobName_UNIQUE;


        // Ausführung des Jobs ist terminiert
        private TaskSchedulerDef_cls _TaskSchedulerDef_Obj;

        public RunCondition_enum JobServerScript_RunCondition;



        public JobDef_cls(ProcessGroupSettings ProcessGroupSettings_Obj_p)
        {
            SiteDef = new SiteDef_cls();
            JobFiles = new JobFile_cls();
            JobComputer = new JobComputer_cls();

            ProcessGroupSettings_Obj = ProcessGroupSettings_Obj_p;
            // ProcessGroupSettings_Obj is assigned before this line because the rule's constructor
            // receives it.
            JobControlRule = new JobControlRule_cls(ProcessGroupSettings_Obj);

            // Must run after SiteDef exists, because it calls SiteDef.ResetToDefaultData.
            ResetToDefaultValue();
        }

        /// <summary>
        /// Resets the site data, counts, job number, name, run condition and schedule. JobFiles,
        /// JobComputer, JobControlRule and ProcessGroupSettings_Obj keep their current objects.
        /// </summary>
        public void ResetToDefaultValue()
        {
            SiteDef.ResetToDefaultData();

            JobPacket_ObjectCountDesired = 0;
            JobPacket_ObjectCountDetected = 0;
            JobNumber = 0;
            JobName_UNIQUE = "";

            JobServerScript_RunCondition = VALSALOR.PlmJobManager.JobServer.ScriptingDef.RunCondition_enum.Cond00_Default;
            TaskSchedulerDef_Obj = null;
        }


        public ProcessGroupSettings ProcessGroupSettings_Obj
        {
            get { return ProcessGroupSettings_Obj_lp; }
            set { ProcessGroupSettings_Obj_lp = value; }
        }

        public SiteDef_cls SiteDef
        {
            get { return _SiteDef; }
            set { _SiteDef = value; }
        }

        public JobControlRule_cls JobControlRule
        {
            get { return _JobControlRule; }
            set { _JobControlRule = value; }
        }



        public JobFile_cls JobFiles
        {
            get { return _JobFiles; }
            set { _JobFiles = value; }
        }


        public JobComputer_cls JobComputer
        {
            get { return _JobComputer; }
            set { _JobComputer = value; }
        }


        public TaskSchedulerDef_cls TaskSchedulerDef_Obj
        {
            get { return _TaskSchedulerDef_Obj; }
            set { _TaskSchedulerDef_Obj = value; }
        }


        /// <summary>
        /// Based on the detected count, not the desired one. For example, desired 10 and detected 0
        /// gives false.
        /// </summary>
        public bool JobPacket_ContainsObjects
        {
            get { return JobPacket_ObjectCountDetected > 0 ? true : false; }
        }


        /// <summary>
        /// True only for a refile rule when the site does not use the native file system.
        /// </summary>
        public bool RouleIs_TcRefileRule
        {
            get { return JobControlRule.RouleIs_RefileRoule && !SiteDef.NativeFileSysUsing_bol; }
        }
    }
}
