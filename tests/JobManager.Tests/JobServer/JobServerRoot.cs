using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;

namespace JobManager.Tests.JobServer
{
    /// <summary>
    /// A JobManagerV3 installation tree in a temporary folder: 01-BinServer.Custom holds the server settings file
    /// the job server (and the tools through -JM_Setting_DPNE) name on their command line.
    /// </summary>
    internal sealed class JobServerRoot : IDisposable
    {
        public JobServerRoot()
        {
            Root_DP = Path.Combine(Path.GetTempPath(), "jobserver-" + Guid.NewGuid().ToString("N"), "JobManagerV3");
            Directory.CreateDirectory(Path.Combine(Root_DP, "01-BinServer"));
            Directory.CreateDirectory(Path.Combine(Root_DP, "01-BinServer.Custom"));
            ServerSettingsXML_DPNE = Path.Combine(Root_DP, "01-BinServer.Custom", "ServerSettings.xml");
            GlobalInststances.MyAppl_CommandLineArgs = new List<string> { "-ServerSettingsXML_DPNE", ServerSettingsXML_DPNE }.AsReadOnly();
            // the passwords of the settings are stored encrypted: this installation's own key
            KeyAndIV = JF_Encryption.GenerateKeyAndIV();
            Environment.SetEnvironmentVariable("JobMgr_EncryptionKey", KeyAndIV.KeyString);
            Environment.SetEnvironmentVariable("JobMgr_EncryptionIV", KeyAndIV.IVString);
        }

        public JF_Encryption.KeyAndIV KeyAndIV { get; }

        public string Root_DP { get; }

        public string ServerSettingsXML_DPNE { get; }

        public string Path_DPNE(params string[] parts)
        {
            var all = new List<string> { Root_DP };
            all.AddRange(parts);
            return Path.Combine(all.ToArray());
        }

        /// <summary>
        /// Runs an action that ends with the program's message box and closes the box when it shows.
        /// </summary>
        public static List<string> ClosedMessages { get; } = new List<string>();

        public static void WithMessageBoxesClosed(Action action_p)
        {
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in new List<Form>(GetOpenForms()))
                    {
                        var texts = new List<string> { form.Text };
                        foreach (Control c in form.Controls) texts.Add(c.Text);
                        ClosedMessages.Add(string.Join(" | ", texts));
                        form.Close();
                    }
                };
                timer.Start();
                action_p();
                timer.Stop();
            }
        }

        private static IEnumerable<Form> GetOpenForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }

        public void Dispose()
        {
            GlobalInststances.MyAppl_CommandLineArgs = new List<string>().AsReadOnly();
            Environment.SetEnvironmentVariable("JobMgr_EncryptionKey", null);
            Environment.SetEnvironmentVariable("JobMgr_EncryptionIV", null);
            try { Directory.Delete(Path.GetDirectoryName(Root_DP), true); } catch (IOException) { }
        }
    }
}
