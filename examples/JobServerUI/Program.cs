using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win;
using Valsalor.InfoSys;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig;
using VALSALOR.PlmJobManager.JobServer.SettingsManager;

namespace JobServerUI
{
	/// <summary>
	/// The job server's UI parts on a form, the way the job server sets them up: its settings file (with an open-file
	/// rule) saved and loaded, its process groups, and the info panel that shows what it does. The only argument is
	/// a work folder for the installation tree with the settings, a part file and the log.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			string work_DP = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "JobServerUI"));
			Directory.CreateDirectory(Path.Combine(work_DP, "Viewer"));
			string part_DPNE = Path.Combine(work_DP, "4711_A.prt");
			File.WriteAllText(part_DPNE, "part 4711 revision A");

			// the settings file the job server names on its command line; its passwords are stored encrypted with the
			// installation's key
			var keyAndIV = VALSALOR.Tools.JF_Encryption.GenerateKeyAndIV();
			Environment.SetEnvironmentVariable("JobMgr_EncryptionKey", keyAndIV.KeyString);
			Environment.SetEnvironmentVariable("JobMgr_EncryptionIV", keyAndIV.IVString);
			string root_DP = Path.Combine(work_DP, "JobManagerV3");
			Directory.CreateDirectory(Path.Combine(root_DP, "01-BinServer"));
			Directory.CreateDirectory(Path.Combine(root_DP, "01-BinServer.Custom"));
			string settings_DPNE = Path.Combine(root_DP, "01-BinServer.Custom", "ServerSettings.xml");
			GlobalInststances.MyAppl_CommandLineArgs = new List<string> { "-ServerSettingsXML_DPNE", settings_DPNE }.AsReadOnly();
			var settings = new Settings_cls();
			settings.ServerSettings.MSSQL_DB_Dir = Path.Combine(work_DP, "MSSQL");
			var rule = new OpenFileRule { RuleName = "Part viewer", SiteIDs = new[] { "tc10" }, ObjectTypes = new[] { "UG*" }, Program_DPNE = "/bin/cp", Arguments = "\"#ObjectFs_DPNE#\" \"#ViewerDir#\"" };
			rule.CustomVariables.Variables.Add(new CustomVariable_cls { Name = "ViewerDir", Input = Path.Combine(work_DP, "Viewer") });
			settings.ServerSettings.OpenFileRules.Rules.Add(rule);
			settings.ServerSettings_Save();
			var loaded = new Settings_cls();
			loaded.ServerSettings_Load();

			var groups = new ProcessGroups
			{
				new ProcessGroup("ProcStateCol03") { Name = "Print", Active = true, AvailableInJobPlaner = true },
				new ProcessGroup("ProcStateCol04") { Name = "Old", Active = false },
				new ProcessGroup("ProcStateCol06") { Name = "Export", Active = true }
			};
			GlobalInststances.MyAppl_ProcessGroupSettings = new ProcessGroupSettings(groups);

			JF_InfoSys_Config_cls.CurrentConfiguration = new JF_InfoSys_Config_cls(() => GlobalInststances.MyAppl_Title, name => Path.Combine(work_DP, name + ".log"));
			var part = new Datasets_and_Irs_cls { ObjectFs_DPNE = part_DPNE, ObjectFromSiteID = "tc10", ObjectTypeEmptyRel = "UGMASTER", ObjectCliName = "@FS/4711_A.prt/FS" };

			Application.EnableVisualStyles();
			Application.Run(new JobServerForm(loaded, settings_DPNE, part));
		}
	}

	internal class JobServerForm : Form
	{
		private readonly InfoSys_uc InfoSysPanel;
		private JF_InfoSys InfoSys;

		public JobServerForm(Settings_cls settings_p, string settings_DPNE_p, Datasets_and_Irs_cls part_p)
		{
			this.Text = GlobalInststances.MyAppl_Title;
			this.ClientSize = new Size(900, 420);
			InfoSysPanel = new InfoSys_uc { Dock = DockStyle.Fill, SyslogFile_NE = "JobServer_Syslog" };
			this.Controls.Add(InfoSysPanel);
			InfoSys = new JF_InfoSys(InfoSysPanel);

			InfoSys.PrintObject("Settings", settings_DPNE_p);
			InfoSys.PrintObject("Open File Rules", settings_p.ServerSettings.OpenFileRules);
			foreach (ValueListItem item in GlobalInststances.JobControl_ProcStateCol_ValueList.ValueListItems)
			{
				InfoSys.PrintObject("Process group " + item.DataValue, GlobalInststances.JobControl_ProcStateCol_DisplayTextGet(item.DataValue.ToString()));
			}
			InfoSys.PrintObject("Process group ProcStateCol04", GlobalInststances.JobControl_ProcStateCol_DisplayTextGet("ProcStateCol04"));
			foreach (ValueListItem item in MyAppl_Shared.UGObjectTypes_As_Infragistics_Win_ValueList().ValueListItems)
			{
				InfoSys.PrintObject("Object type " + item.DataValue, item.DisplayText);
			}

			InfoSys.StatusBarProgressBarStart("Open file", part_p.ObjectCliName);
			OpenFileRule rule = settings_p.ServerSettings.OpenFileRules.OpenFileRuleByObjectTypeGet(part_p.ObjectFromSiteID, part_p.ObjectTypeEmptyRel);
			rule.OpenFileExecute(part_p.ObjectCliName, part_p, ref InfoSys);
			InfoSys.StatusBarProgressSetValue(60);

			// the grids' Excel and CSV export reads the settings and reports to the info panel through what the job
			// server hands it; the objects grid itself (its layout's bands and columns, its export) is refused by the
			// licence, as the panel shows
			MyAppl_Shared.Excel_CSV_Export_Obj_Init(() => InfoSys);
			try
			{
				this.Controls.Add(new VALSALOR.PlmJobManager.UIControls.UltraGridCustomControl { Name = "UltraGrid_tbl_Objects", Dock = DockStyle.Bottom });
			}
			catch (System.ComponentModel.LicenseException ex)
			{
				InfoSys.PrintObject("Objects grid", ex.Message);
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// the log's writer thread ends with the form
			InfoSys.Dispose();
			base.OnFormClosed(e);
		}
	}
}
