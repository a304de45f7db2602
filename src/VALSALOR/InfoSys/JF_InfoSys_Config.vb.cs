/*
 * Holds two callbacks, one that yields an application title and one that maps a string to a
 * string. The static CurrentConfiguration returns the assigned instance, or a newly built default
 * when none is set. The default title callback reads the assembly name from the application info,
 * and the default mapping callback ignores its input and returns an empty string.
 */
using System;
using System.Windows.Forms;
using VALSALOR.Tools.My;

namespace Valsalor.InfoSys
{
    public class JF_InfoSys_Config_cls
    {
        private Func<string> _ApplTitel_Factory;
        private Func<string, string> _SysLog_DPNE_Factory;
        private static JF_InfoSys_Config_cls CurrentConfiguration_lp;

        public JF_InfoSys_Config_cls(Func<string> applTitelFactory_p, Func<string, string> sysLog_DPNE_Generator_p)
        {// Constructor
            ApplTitel_Factory = applTitelFactory_p;
            SysLog_DPNE_Factory = sysLog_DPNE_Generator_p;
        }

        public Func<string> ApplTitel_Factory { get => _ApplTitel_Factory; set => _ApplTitel_Factory = value; }
        public Func<string, string> SysLog_DPNE_Factory { get => _SysLog_DPNE_Factory; set => _SysLog_DPNE_Factory = value; }

        public static JF_InfoSys_Config_cls GetDefault()
        {
            return new JF_InfoSys_Config_cls(() => MyProject.Application.Info.AssemblyName, SysLog_DPNE_FactoryDefault);
        }

        private static string SysLog_DPNE_FactoryDefault(string input)
        {
            return "";
        }

        public static JF_InfoSys_Config_cls CurrentConfiguration
        {
            get
            {
                // While nothing is assigned, each read builds a new default, so changes made to
                // that returned object are lost. Assign through the setter to keep them.
                if (CurrentConfiguration_lp is object)
                {
                    return CurrentConfiguration_lp;
                }
                else
                {
                    return JF_InfoSys_Config_cls.GetDefault();
                }
            }

            // Assigning null makes later reads fall back to a fresh default.
            set => CurrentConfiguration_lp = value;
        }
    }
}
