using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using JobManager.CmdTools.Controller;

namespace JobManager.Tests.CmdTools
{
    /// <summary>
    /// Runs the controller in the test process as the job server runs the program in a process of its own: the tools set
    /// process environment variables (temp, tmp, HOME, UGII_TMP_DIR, ...) and the working folder, which are put back
    /// afterwards so that one test's run does not reach into the next.
    /// </summary>
    public static class ProcessStateKeeper
    {
        public static MainController Run(IList<string> args)
        {
            var environment_l = Environment.GetEnvironmentVariables();
            string currentDir_l = Directory.GetCurrentDirectory();
            var controller = new MainController();
            try
            {
                controller.MainExecute(new List<string>(args).AsReadOnly());
            }
            finally
            {
                foreach (DictionaryEntry variable in Environment.GetEnvironmentVariables())
                {
                    if (!environment_l.Contains(variable.Key))
                        Environment.SetEnvironmentVariable((string)variable.Key, null);
                }
                foreach (DictionaryEntry variable in environment_l)
                {
                    Environment.SetEnvironmentVariable((string)variable.Key, (string)variable.Value);
                }
                if (Directory.Exists(currentDir_l))
                    Directory.SetCurrentDirectory(currentDir_l);
            }
            return controller;
        }
    }
}
