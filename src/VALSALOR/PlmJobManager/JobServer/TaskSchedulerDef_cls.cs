/*
 * Models one task-scheduler entry and moves its data between a DataRow and typed properties.
 * Assigning TaskScheduler_Prop_TransferData_from_DataRow_AndSetDataRow stores the row and loads
 * every column into the properties. Most strings are trimmed, and flags and dates get defaults
 * supplied for conversion. TaskScheduler_Prop_TransferData_from_Prop_to_DataRow writes back only
 * the runtime state columns. The constructor calls ResetDataToDefault_Values to put the fields
 * into a known empty state, with JF_DateReset marking dates that were never set.
 */
using VALSALOR.Tools;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;


namespace VALSALOR.PlmJobManager.JobServer
{
	public class TaskSchedulerDef_cls
	{
		private bool _Active;

		private bool _ReDo;

		private string _Name;

		private string _Order;

		private string _Description;

		private string _TimeSchedule;

		private Guid _Id;

		private string _cmd;

		private string _cmdPara;

		private string _ProcessState;

		private string _TaskExcuteOnComputers;

		private string _ProcessStepControl;

		private string _ProcessLastMsg;

		private string _Note;

		/// <summary>
		/// JF_DateReset serves as the "not set" value for both run timestamps.
		/// </summary>
		private DateTime _ProcessLastRunStart;

		private DateTime _ProcessLastRunEnd;

		private TaskSchedulerDef_cls.TaskShedulerProcessType_Enum _ProcessType;

		/// <summary>
		/// This is filled from the row's ProcessTaskParameterPacket text through
		/// TaskParameterPacket.DeSerialize.
		/// </summary>
		private TaskParameterPacket _ProcessTaskParameterPacket;

		private string _ProcessOwner;

		private string _ProcessObjectsProcStateCol;

		/// <summary>
		/// This is the row last assigned through the transfer property, and it is held only in
		/// memory.
		/// </summary>
		private DataRow TaskScheduler_DataRow_lp;

		public string cmd
		{
			get
			{
				return this._cmd;
			}
			set
			{
				this._cmd = value;
			}
		}

		public string cmdPara
		{
			get
			{
				return this._cmdPara;
			}
			set
			{
				this._cmdPara = value;
			}
		}

		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				this._Description = value;
			}
		}

		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				this._Name = value;
			}
		}

		/// <summary>
		/// For example, Name " Backup " and Description "daily" give "[Backup:'daily']". Both must
		/// be non-null, which the reset values ensure.
		/// </summary>
		public string NameDescription
		{
			get
			{
				string str;
				str = string.Concat(new string[] { "[", this.Name.Trim(), ":'", this.Description.Trim(), "']" });
				return str;
			}
		}

		public string NameDescriptionForPrint
		{
			get
			{
				string str;
				// Name is padded to 15 characters and Description to 25. Unlike NameDescription,
				// Name is not trimmed first.
				str = "[" + JF_ToolsString.StringPadRight(this.Name, 15, ' ', "", '~') + JF_ToolsString.StringPadRight(this.Description.Trim(), 25, ' ', "]", '~');
				return str;
			}
		}

		public string Note
		{
			get
			{
				return this._Note;
			}
			set
			{
				this._Note = value;
			}
		}

		public string Order
		{
			get
			{
				return this._Order;
			}
			set
			{
				this._Order = value;
			}
		}

		public string ProcessLastMsg
		{
			get
			{
				return this._ProcessLastMsg;
			}
			set
			{
				this._ProcessLastMsg = value;
			}
		}

		public DateTime ProcessLastRunEnd
		{
			get
			{
				return this._ProcessLastRunEnd;
			}
			set
			{
				this._ProcessLastRunEnd = value;
			}
		}

		public DateTime ProcessLastRunStart
		{
			get
			{
				return this._ProcessLastRunStart;
			}
			set
			{
				this._ProcessLastRunStart = value;
			}
		}

		public string ProcessObjectsProcStateCol
		{
			get
			{
				return this._ProcessObjectsProcStateCol;
			}
			set
			{
				this._ProcessObjectsProcStateCol = value;
			}
		}

		public string ProcessOwner
		{
			get
			{
				return this._ProcessOwner;
			}
			set
			{
				this._ProcessOwner = value;
			}
		}

		public string ProcessState
		{
			get
			{
				return this._ProcessState;
			}
			set
			{
				this._ProcessState = value;
			}
		}

		public TaskSchedulerDef_cls.TaskShedulerProcessType_Enum ProcessType
		{
			get
			{
				return this._ProcessType;
			}
			set
			{
				this._ProcessType = value;
			}
		}

		public string ProcessStepControl
		{
			get
			{
				return this._ProcessStepControl;
			}
			set
			{
				this._ProcessStepControl = value;
			}
		}

		public TaskParameterPacket ProcessTaskParameterPacket
		{
			get
			{
				return this._ProcessTaskParameterPacket;
			}
			set
			{
				this._ProcessTaskParameterPacket = value;
			}
		}

		public string TaskExcuteOnComputers
		{
			get
			{
				return this._TaskExcuteOnComputers;
			}
			set
			{
				this._TaskExcuteOnComputers = value;
			}
		}

		public string TimeSchedule
		{
			get
			{
				return this._TimeSchedule;
			}
			set
			{
				this._TimeSchedule = value;
			}
		}

		/// <summary>
		/// XmlIgnore keeps the row out of XML serialization. Assigning a row loads every property
		/// from it, while assigning null only clears the stored row and leaves the properties as
		/// they were.
		/// </summary>
		[XmlIgnore]
		public DataRow TaskScheduler_Prop_TransferData_from_DataRow_AndSetDataRow
		{
			get
			{
				return this.TaskScheduler_DataRow_lp;
			}
			set
			{
				this.TaskScheduler_DataRow_lp = value;
				if (this.TaskScheduler_DataRow_lp != null)
				{
					TaskSchedulerDef_cls taskSchedulerDefCl = this;
					// The ID cell must hold a Guid, or the cast throws.
					object item = this.TaskScheduler_DataRow_lp["ID"];
					taskSchedulerDefCl.Id = (item != null ? (Guid)item : new Guid());
					// Every named column must exist in the row's table, or the indexer throws.
					// Cells read with ToString turn DBNull into an empty string.
					this.Order = RuntimeHelpers.GetObjectValue(this.TaskScheduler_DataRow_lp["Order"]).ToString().Trim();
					TaskSchedulerDef_cls taskSchedulerDefCl1 = this;
					object item1 = this.TaskScheduler_DataRow_lp["Active"];
					bool flag = false;
					// false is supplied as the default when the Active cell is converted, and the
					// same holds for ReDo below.
					taskSchedulerDefCl1.Active = JF_Tools.CTypeTryDefault<bool>(RuntimeHelpers.GetObjectValue(item1), ref flag);
					TaskSchedulerDef_cls taskSchedulerDefCl2 = this;
					object obj = this.TaskScheduler_DataRow_lp["ReDo"];
					bool flag1 = false;
					taskSchedulerDefCl2.ReDo = JF_Tools.CTypeTryDefault<bool>(RuntimeHelpers.GetObjectValue(obj), ref flag1);
					this.Name = RuntimeHelpers.GetObjectValue(this.TaskScheduler_DataRow_lp["Name"]).ToString().Trim();
					this.Description = RuntimeHelpers.GetObjectValue(this.TaskScheduler_DataRow_lp["Description"]).ToString().Trim();
					this.Note = RuntimeHelpers.GetObjectValue(this.TaskScheduler_DataRow_lp["Note"]).ToString().Trim();
					this.TaskExcuteOnComputers = RuntimeHelpers.GetObjectValue(this.TaskScheduler_DataRow_lp["TaskExcuteOnComputers"]).ToString().Trim();
					// TimeSchedule, ProcessState and ProcessStepControl are not trimmed, so any
					// surrounding whitespace is kept.
					this.TimeSchedule = RuntimeHelpers.GetObjectValue(this.TaskScheduler_DataRow_lp["TimeSchedule"]).ToString();
					this.cmd = RuntimeHelpers.GetObjectValue(this.TaskScheduler_DataRow_lp["cmd"]).ToString().Trim();
					this.cmdPara = RuntimeHelpers.GetObjectValue(this.TaskScheduler_DataRow_lp["cmdPara"]).ToString().Trim();
					this.ProcessState = RuntimeHelpers.GetObjectValue(this.TaskScheduler_DataRow_lp["ProcessState"]).ToString();
					this.ProcessStepControl = RuntimeHelpers.GetObjectValue(this.TaskScheduler_DataRow_lp["ProcessStepControl"]).ToString();
					this.ProcessLastMsg = RuntimeHelpers.GetObjectValue(this.TaskScheduler_DataRow_lp["ProcessLastMsg"]).ToString().Trim();
					TaskSchedulerDef_cls taskSchedulerDefCl3 = this;
					object item2 = this.TaskScheduler_DataRow_lp["ProcessLastRunEnd"];
					// The JF_DateReset marker is supplied as the default for the date conversion.
					DateTime defaultDate = VALSALOR.Tools.JF_ToolsFile.JF_DateReset;
					taskSchedulerDefCl3.ProcessLastRunEnd = JF_Tools.CTypeTryDefault<DateTime>(RuntimeHelpers.GetObjectValue(item2), ref defaultDate);
					TaskSchedulerDef_cls taskSchedulerDefCl4 = this;
					object obj1 = this.TaskScheduler_DataRow_lp["ProcessLastRunStart"];
					// The default is set again here because it is passed by reference, and the
					// previous call could have changed it.
					defaultDate = VALSALOR.Tools.JF_ToolsFile.JF_DateReset;
					taskSchedulerDefCl4.ProcessLastRunStart = JF_Tools.CTypeTryDefault<DateTime>(RuntimeHelpers.GetObjectValue(obj1), ref defaultDate);
					// An empty cell gives TaskJob; see TaskShedulerProcessTypeStringToEnum.
					this.ProcessType = this.TaskShedulerProcessTypeStringToEnum(RuntimeHelpers.GetObjectValue(this.TaskScheduler_DataRow_lp["ProcessType"]).ToString());
					this.ProcessOwner = RuntimeHelpers.GetObjectValue(this.TaskScheduler_DataRow_lp["ProcessOwner"]).ToString().Trim();
					this.ProcessTaskParameterPacket = TaskParameterPacket.DeSerialize(RuntimeHelpers.GetObjectValue(this.TaskScheduler_DataRow_lp["ProcessTaskParameterPacket"]).ToString());
					this.ProcessObjectsProcStateCol = RuntimeHelpers.GetObjectValue(this.TaskScheduler_DataRow_lp["ProcessObjectsProcStateCol"]).ToString().Trim();
				}
			}
		}

		public bool Active
		{
			get
			{
				return this._Active;
			}
			set
			{
				this._Active = value;
			}
		}

		public bool ReDo
		{
			get
			{
				return this._ReDo;
			}
			set
			{
				this._ReDo = value;
			}
		}

		public Guid Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				this._Id = value;
			}
		}

		public TaskSchedulerDef_cls()
		{
			this.ResetDataToDefault_Values();
		}

		/// <summary>
		/// Empty text or "Task.Job" gives TaskJob and "JobPlaner.Job" gives JPJob, with these
		/// comparisons ignoring case. Any other text goes through Enum.Parse, and a parse failure
		/// gives TaskJob. For example, "JPJob" gives JPJob, "1" gives TaskJob, and "xyz" throws
		/// inside and returns TaskJob.
		/// </summary>
		public TaskSchedulerDef_cls.TaskShedulerProcessType_Enum TaskShedulerProcessTypeStringToEnum(string TaskShedulerProcessTypeString_p)
		{
			TaskSchedulerDef_cls.TaskShedulerProcessType_Enum taskShedulerProcessTypeEnum;
			try
			{
				if (Operators.CompareString(TaskShedulerProcessTypeString_p, "", true) == 0)
				{
					taskShedulerProcessTypeEnum = TaskSchedulerDef_cls.TaskShedulerProcessType_Enum.TaskJob;
				}
				else if (Operators.CompareString(TaskShedulerProcessTypeString_p, "Task.Job", true) == 0)
				{
					taskShedulerProcessTypeEnum = TaskSchedulerDef_cls.TaskShedulerProcessType_Enum.TaskJob;
				}
				else if (Operators.CompareString(TaskShedulerProcessTypeString_p, "JobPlaner.Job", true) != 0)
				{
					taskShedulerProcessTypeEnum = (TaskSchedulerDef_cls.TaskShedulerProcessType_Enum)Conversions.ToSByte(Enum.Parse(typeof(TaskSchedulerDef_cls.TaskShedulerProcessType_Enum), TaskShedulerProcessTypeString_p));
				}
				else
				{
					taskShedulerProcessTypeEnum = TaskSchedulerDef_cls.TaskShedulerProcessType_Enum.JPJob;
				}
			}
			catch (Exception exception1)
			{
				ProjectData.SetProjectError(exception1);
				taskShedulerProcessTypeEnum = TaskSchedulerDef_cls.TaskShedulerProcessType_Enum.TaskJob;
				ProjectData.ClearProjectError();
			}
			return taskShedulerProcessTypeEnum;
		}

		/// <summary>
		/// This writes back the state that changes while a task runs. Active, ProcessState, ReDo
		/// and ProcessStepControl are always written, and the last message and run times only when
		/// SetOnlyActiveAndProcessState_p is false. Columns such as Name or cmd are never written
		/// here.
		/// </summary>
		public void TaskScheduler_Prop_TransferData_from_Prop_to_DataRow(ref DataRow TaskScheduler_DataRow_p, bool SetOnlyActiveAndProcessState_p)
		{
			TaskScheduler_DataRow_p["Active"] = this.Active;
			TaskScheduler_DataRow_p["ProcessState"] = this.ProcessState;
			TaskScheduler_DataRow_p["ReDo"] = this.ReDo;
			TaskScheduler_DataRow_p["ProcessStepControl"] = this.ProcessStepControl;
			if (!SetOnlyActiveAndProcessState_p)
			{
				TaskScheduler_DataRow_p["ProcessLastMsg"] = this.ProcessLastMsg;
				// The end time is written only when it differs from JF_DateReset, so an unset
				// value keeps the cell's existing content. The start time is written even when
				// unset.
				if (DateTime.Compare(this.ProcessLastRunEnd, VALSALOR.Tools.JF_ToolsFile.JF_DateReset) != 0)
				{
					TaskScheduler_DataRow_p["ProcessLastRunEnd"] = this.ProcessLastRunEnd;
				}
				TaskScheduler_DataRow_p["ProcessLastRunStart"] = this.ProcessLastRunStart;
			}
		}

		/// <summary>
		/// The stored row is cleared first, and the setter skips loading for null, so the values
		/// set below stand. ProcessOwner and ProcessTaskParameterPacket are not touched here.
		/// </summary>
		public void ResetDataToDefault_Values()
		{
			this.TaskScheduler_Prop_TransferData_from_DataRow_AndSetDataRow = null;
			this.Id = new Guid();
			this.Order = "";
			this.Active = false;
			this.ReDo = false;
			this.Name = "";
			this.Description = "";
			this.Note = "";
			this.TaskExcuteOnComputers = "";
			this.TimeSchedule = "";
			this.cmd = "";
			this.cmdPara = "";
			this.ProcessState = "";
			this.ProcessStepControl = "";
			this.ProcessLastMsg = "";
			this.ProcessLastRunStart = VALSALOR.Tools.JF_ToolsFile.JF_DateReset;
			this.ProcessLastRunEnd = VALSALOR.Tools.JF_ToolsFile.JF_DateReset;
			this.ProcessType = TaskSchedulerDef_cls.TaskShedulerProcessType_Enum.TaskJob;
			this.ProcessObjectsProcStateCol = "";
		}

		/// <summary>
		/// This gives the form "[Name:'Description']".
		/// </summary>
		public override string ToString()
		{
			return this.NameDescription;
		}

		/// <summary>
		/// The values are stored as sbyte, with JPJob = 0 and TaskJob = 1. The string parser relies
		/// on these names and numbers.
		/// </summary>
		public enum TaskShedulerProcessType_Enum : sbyte
		{
			JPJob,
			TaskJob
		}
	}
}
