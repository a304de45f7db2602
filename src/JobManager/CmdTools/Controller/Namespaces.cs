// Namespaces of the controller that tools name in a using line only (PartUtility_2018_04/PartUtility.cs,
// LOTAR_2014_02_01_LTIngest_TC.cs, RefileTc_2012_01/RfEvaluateResult_cls.cs, CBTools_2012_05/Main_cls.Initialise.cs);
// no type of them is used.
namespace JobManager.CmdTools.Controller.Manager.Lib { }
namespace JobManager.CmdTools.Controller.Manager.LogLib { }
namespace JobManager.CmdTools.Controller.Plm { }
namespace JobManager.CmdTools.Controller.CustomCmdTools { }
namespace JobManager.CmdTools.Controller.UnitTests { }
