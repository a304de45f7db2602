/*
 * Runs one tool chosen by -Action. The command line is wrapped as CommandLineArguments and parsed
 * into CLAGlobal, which is registered in the Unity container before any tool is looked up, built
 * or run. Tools are the concrete ICmdTool classes of the contracts assembly, found by reflection
 * and keyed by their CmdToolName. The chosen tool's argument object comes from
 * -SubActionSettingsXML or from the command line, and further constructor parameters are filled by
 * ParameterValueGet. MainExecute then sets Result and ExitCode, and prints the outcome.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using JobManager.CmdTools.Contracts;
using JobManager.CmdTools.DomainModel;
using Unity;
using VALSALOR.Tools;
using VALSALOR.Tools.CLA;

namespace JobManager.CmdTools.Controller
{
    /// <summary>
    /// The command executing main controller: takes the command line of JobManagerCmdTools.exe,
    /// sets up the global arguments (CLAGlobal as the ICLAGlobal singleton), picks the tool whose
    /// CmdToolName equals -Action, builds its arguments from the command line or from
    /// -SubActionSettingsXML, runs its MainExecute and reports the result.
    /// </summary>
    public class MainController : IController
    {
        /// <summary>
        /// 0 when the tool's result is OK, 1 when it is not, 2 when no tool could be started.
        /// </summary>
        public int ExitCode { get; private set; }

        /// <summary>
        /// The result of the tool's MainExecute (null when no tool ran).
        /// </summary>
        public JF_Return_cls Result { get; private set; }

        public void MainExecute(ReadOnlyCollection<string> CommandLineParameters_p)
        {
            // These start values are what a caller sees when no tool matches and the method
            // returns early, and also before anything else has run.
            ExitCode = 2;
            Result = null;

            var commandLineArguments_l = new CommandLineArguments(CommandLineParameters_p);
            var claGlobal_l = new CLAGlobal(commandLineArguments_l);
            // This comes before the tool is created, so code that resolves ICLAGlobal from the
            // container during construction or MainExecute gets this very instance.
            JF_Unity.GetUnityContainer().RegisterInstance<ICLAGlobal>(claGlobal_l);

            Type cmdToolType_l = null;
            var cmdTools_l = CmdToolsGet();
            // The dictionary compares names case-insensitively, so "-Action abc" finds a tool
            // named "ABC". TryGetValue leaves cmdToolType_l null for an unknown name.
            if (!string.IsNullOrEmpty(claGlobal_l.Action))
            {
                cmdTools_l.TryGetValue(claGlobal_l.Action, out cmdToolType_l);
            }

            // The global help is printed even when the action is unknown. The tool's own parameter
            // help follows only after the tool has been built.
            if (claGlobal_l.Help)
            {
                Tools.PrintLineWithHeaderText(Tools.PrintType_enum.DoPrint, "JobManagerCmdTools: global parameters");
                Console.WriteLine(VALSALOR.Tools.CLA.Tools.HelpAutoDocu_Get(claGlobal_l));
            }

            if (claGlobal_l.JobParaDoPrint)
            {
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, VALSALOR.Tools.CLA.Tools.TransmittedCLAs_Get(commandLineArguments_l));
            }

            if (cmdToolType_l == null)
            {
                if (string.IsNullOrEmpty(claGlobal_l.Action))
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, "No action given. Please set parameter: -Action <CmdToolName>");
                }
                else
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrintERR, string.Format("Unknown action [-Action {0}]", claGlobal_l.Action));
                }
                Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "Accepted actions:");
                // The accepted names are listed in case-insensitive order, so "b" and "B" sort as
                // equals.
                foreach (string name_l in cmdTools_l.Keys.OrderBy(n => n, StringComparer.OrdinalIgnoreCase))
                {
                    Tools.PrintMsg(Tools.PrintType_enum.DoPrint, "  " + name_l);
                }
                PauseOnEnd(claGlobal_l);
                return;
            }

            // The try also covers building the tool, so a missing constructor
            // (MissingMethodException) or a throwing constructor ends up in Result like a failing
            // MainExecute does.
            try
            {
                CLA_Base_cls cmdToolCLAs_l;
                var cmdTool_l = CmdToolCreate(cmdToolType_l, commandLineArguments_l, claGlobal_l, out cmdToolCLAs_l);

                if (claGlobal_l.Help)
                {
                    Tools.PrintLineWithHeaderText(Tools.PrintType_enum.DoPrint, string.Format("{0}: parameters", cmdTool_l.CmdToolName));
                    Console.WriteLine(VALSALOR.Tools.CLA.Tools.HelpAutoDocu_Get(cmdToolCLAs_l));
                }

                Tools.PrintLineWithHeaderText(Tools.PrintType_enum.DoPrint, string.Format("Action:{0} SubAction:{1} {2}", cmdTool_l.CmdToolName, claGlobal_l.SubAction, cmdTool_l.VersionStamp), '=');
                if (!string.IsNullOrEmpty(claGlobal_l.Title))
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "Title", claGlobal_l.Title, false);
                }
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "JobRoot_DP", claGlobal_l.JobRoot_DP, false);

                if (claGlobal_l.JobData1ToProcessDoPrint)
                {
                    Tools.JobDataObjectsPrint(claGlobal_l.JobData1ToProcess, cmdTool_l.VersionStamp, "JobData1ToProcess", false);
                }

                Result = cmdTool_l.MainExecute();
            }
            catch (Exception ex)
            {
                // A tool that throws ends the run with its exception as the result.
                Exception inner_l = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                // Calls made through reflection (constructor.Invoke, GetByXml) wrap a thrown
                // exception in TargetInvocationException. The inner exception is stored instead,
                // so ErrMsg carries the message that was actually thrown.
                Result = new JF_Return_cls();
                Result.Ex = inner_l;
                Result.ErrMsg = inner_l.Message;
                Tools.PrintMsg(Tools.PrintType_enum.DoPrintEXC, inner_l, "Action stopped by an exception", true);
            }

            if (claGlobal_l.JobData2ResultsDoPrint)
            {
                // The result data is read back from its XML and printed even when the tool threw.
                claGlobal_l.JobData2Result_ReadFromXml();
                Tools.JobDataObjectsPrint(claGlobal_l.JobData2Result, "", "JobData2Result", false);
            }

            ResultPrint(claGlobal_l, Result);
            // A null Result gives 1 here; 0 needs a result that reports everything OK.
            ExitCode = Result != null && Result.ResultIsEverythingOk ? 0 : 1;
            PauseOnEnd(claGlobal_l);
        }

        static void ResultPrint(ICLAGlobal claGlobal_p, JF_Return_cls Result_p)
        {
            // The label is "Action/SubAction", for example "X/Y", and shows an empty part when
            // SubAction is empty.
            string action_l = string.Format("{0}/{1}", claGlobal_p.Action, claGlobal_p.SubAction);
            if (Result_p != null && Result_p.ResultIsEverythingOk)
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintOK, "Result of " + action_l, "OK", false);
            }
            else
            {
                Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Result of " + action_l, "ERR", false);
                // With a null result only the ERR line is printed, since there is no code or
                // message to show.
                if (Result_p != null)
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Result code", Result_p.ResultCode, false);
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrintERR, "Result message", Result_p.ResultMsgEvaluate, false);
                }
            }
        }

        static void PauseOnEnd(ICLAGlobal claGlobal_p)
        {
            if (claGlobal_p.PauseOnEnd)
            {
                Tools.WaitForKey("#PauseOnEnd: press any key to end ...");
            }
        }

        /// <summary>
        /// All tools of the library by their CmdToolName (case-insensitive).
        /// </summary>
        public static Dictionary<string, Type> CmdToolsGet()
        {
            // The first type found with a given name wins. Later types with the same name,
            // ignoring case, and types with an empty or null name are dropped, so the order
            // returned by GetTypes decides duplicates.
            var cmdTools_l = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
            foreach (var type_l in CmdToolTypesGet())
            {
                // CmdToolName returns a constant, so it is read from an instance whose constructor did not run.
                var instance_l = (ICmdTool)FormatterServices.GetUninitializedObject(type_l);
                string name_l = instance_l.CmdToolName;
                if (!string.IsNullOrEmpty(name_l) && !cmdTools_l.ContainsKey(name_l))
                {
                    cmdTools_l.Add(name_l, type_l);
                }
            }
            return cmdTools_l;
        }

        static IEnumerable<Type> CmdToolTypesGet()
        {
            // Only the assembly that declares ICmdTool is searched for tools.
            return LoadableTypesGet(typeof(ICmdTool).Assembly).Where(t => IsCmdTool(t));
        }

        /// <summary>
        /// The types of the assembly that load on this runtime (e.g. not those with WPF fields under Mono).
        /// </summary>
        static Type[] LoadableTypesGet(Assembly Assembly_p)
        {
            try
            {
                return Assembly_p.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // When some types fail to load, GetTypes throws. The types that did load are still
                // in ex.Types, and the failed ones are null entries, which are removed here.
                return ex.Types.Where(t => t != null).ToArray();
            }
        }

        /// <summary>
        /// A type whose field types cannot be loaded on this runtime (e.g. WPF under Mono) is no tool.
        /// </summary>
        static bool IsCmdTool(Type Type_p)
        {
            try
            {
                // The check can throw TypeLoadException for a type whose members cannot be
                // resolved; that type is then skipped rather than ending the scan.
                return Type_p.IsClass && !Type_p.IsAbstract && typeof(ICmdTool).IsAssignableFrom(Type_p);
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the tool's CLAs_cls (the type of the first parameter of its Main_cls constructor)
        /// from -SubActionSettingsXML (CLAs_cls.GetByXml) or from the command line, and the tool
        /// with the constructor it has.
        /// </summary>
        static ICmdTool CmdToolCreate(Type CmdToolType_p, CommandLineArguments CommandLineArguments_p, ICLAGlobal CLAGlobal_p, out CLA_Base_cls CmdToolCLAs_p)
        {
            // Among the constructors whose first parameter is a CLA_Base_cls, the one with the
            // most parameters is taken. For example, with (CLAs) and (CLAs, ICLAGlobal), the
            // second one wins. On a tie, the first in GetConstructors order is used.
            var constructor_l = CmdToolType_p.GetConstructors()
                .Where(c => c.GetParameters().Length > 0 && typeof(CLA_Base_cls).IsAssignableFrom(c.GetParameters()[0].ParameterType))
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault();
            if (constructor_l == null)
            {
                throw new MissingMethodException(CmdToolType_p.FullName, "constructor with the tool's arguments");
            }

            var parameters_l = constructor_l.GetParameters();
            Type clasType_l = parameters_l[0].ParameterType;
            // The out value is set before the rest of the values are made, so later parameters can
            // receive this same argument object.
            CmdToolCLAs_p = CLAsCreate(clasType_l, CommandLineArguments_p, CLAGlobal_p);

            var values_l = new object[parameters_l.Length];
            values_l[0] = CmdToolCLAs_p;
            for (int i_l = 1; i_l < parameters_l.Length; i_l++)
            {
                // A parameter that cannot be resolved is passed as null rather than failing.
                values_l[i_l] = ParameterValueGet(parameters_l[i_l].ParameterType, CmdToolCLAs_p, CLAGlobal_p);
            }
            return (ICmdTool)constructor_l.Invoke(values_l);
        }

        static CLA_Base_cls CLAsCreate(Type CLAsType_p, CommandLineArguments CommandLineArguments_p, ICLAGlobal CLAGlobal_p)
        {
            // The XML path is used only when the setting is non-empty and the type has a public
            // static GetByXml(string). Otherwise the command line is used, even if the XML setting
            // was given.
            if (!string.IsNullOrEmpty(CLAGlobal_p.SubActionSettingsXML))
            {
                var getByXml_l = CLAsType_p.GetMethod("GetByXml", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
                if (getByXml_l != null)
                {
                    Tools.PrintObjectValue(Tools.PrintType_enum.DoPrint, "SubActionSettingsXML", CLAGlobal_p.SubActionSettingsXML, false);
                    return (CLA_Base_cls)getByXml_l.Invoke(null, new object[] { CLAGlobal_p.SubActionSettingsXML });
                }
            }

            // The constructor chosen here takes CommandLineArguments first; the one with the most
            // parameters wins, as for the tool itself.
            var constructor_l = CLAsType_p.GetConstructors()
                .Where(c => c.GetParameters().Length > 0 && c.GetParameters()[0].ParameterType == typeof(CommandLineArguments))
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault();
            if (constructor_l == null)
            {
                throw new MissingMethodException(CLAsType_p.FullName, "constructor with the command line arguments");
            }
            var parameters_l = constructor_l.GetParameters();
            var values_l = new object[parameters_l.Length];
            values_l[0] = CommandLineArguments_p;
            for (int i_l = 1; i_l < parameters_l.Length; i_l++)
            {
                // No tool arguments exist yet, so null is passed, and only the globals or a
                // library implementation can fill these parameters.
                values_l[i_l] = ParameterValueGet(parameters_l[i_l].ParameterType, null, CLAGlobal_p);
            }
            return (CLA_Base_cls)constructor_l.Invoke(values_l);
        }

        /// <summary>
        /// A further constructor parameter: the globals, the tool's arguments, or a class of the
        /// library that implements the wanted interface and is built from the same values.
        /// </summary>
        static object ParameterValueGet(Type ParameterType_p, CLA_Base_cls CmdToolCLAs_p, ICLAGlobal CLAGlobal_p)
        {
            // IsAssignableFrom(typeof(CLAGlobal)) is true for CLAGlobal itself, its base types and
            // the interfaces it implements, including object. A parameter of type object therefore
            // receives the globals.
            if (ParameterType_p.IsAssignableFrom(typeof(CLAGlobal)) || ParameterType_p == typeof(ICLAGlobal))
            {
                return CLAGlobal_p;
            }
            // The tool's own argument object is passed for any parameter type it is an instance
            // of, such as CLA_Base_cls.
            if (CmdToolCLAs_p != null && ParameterType_p.IsInstanceOfType(CmdToolCLAs_p))
            {
                return CmdToolCLAs_p;
            }
            // The first concrete class in the parameter type's own assembly, in a namespace
            // starting "JobManager.", that fits the parameter type is used. If several classes
            // fit, GetTypes order decides which one.
            var implementation_l = LoadableTypesGet(ParameterType_p.Assembly)
                .FirstOrDefault(t => t.Namespace != null && t.Namespace.StartsWith("JobManager.") && t.IsClass && !t.IsAbstract && ParameterType_p.IsAssignableFrom(t));
            if (implementation_l == null)
            {
                return null;
            }
            // Constructors are tried from the most parameters down. Each parameter must be the
            // globals or the tool's arguments; the first parameter that is neither rejects that
            // constructor. A parameterless constructor always qualifies, because its loop has
            // nothing to check.
            foreach (var constructor_l in implementation_l.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var parameters_l = constructor_l.GetParameters();
                var values_l = new object[parameters_l.Length];
                bool allFound_l = true;
                for (int i_l = 0; i_l < parameters_l.Length; i_l++)
                {
                    var type_l = parameters_l[i_l].ParameterType;
                    if (type_l.IsAssignableFrom(typeof(CLAGlobal)) || type_l == typeof(ICLAGlobal))
                    {
                        values_l[i_l] = CLAGlobal_p;
                    }
                    else if (CmdToolCLAs_p != null && type_l.IsInstanceOfType(CmdToolCLAs_p))
                    {
                        values_l[i_l] = CmdToolCLAs_p;
                    }
                    else
                    {
                        allFound_l = false;
                        break;
                    }
                }
                if (allFound_l)
                {
                    return constructor_l.Invoke(values_l);
                }
            }
            // Reached only when every constructor of the implementation asks for something other
            // than the globals or the tool's arguments, including when it has no public
            // constructor.
            return null;
        }
    }
}
