/*
 * Holds the settings the CheckBox settings manager reads from its command line: a root directory,
 * a config XML, two XML files, a compare switch, a difference text file and a start mode. The
 * constructor passes the process's command-line arguments and this instance to
 * Tools.ApplCLAs_Parse and stores the result in the inherited hasAnyValideArguments.
 */
using VALSALOR.Tools.CLA;
using JobManager.CmdTools.CheckBox.SettingsManager.My;

namespace JobManager.CmdTools.CheckBox.SettingsManager
{
 public class CommandLineArguments_cls : CLA_Base_cls
 {
  private string _JobMgr_Root_DP;
  private string _CBConfigXml;
  private string _CBXmlFile1;
  private string _CBXmlFile2;
  private bool _Compare;
  private string _CBDifTxtFileOriginal;
  private string _ApplMode;

  public CommandLineArguments_cls() : base()
  {
   // The parser takes an object by ref, and a class's this cannot be passed by ref, so the
   // instance is first copied into a local.
   object self = this;
   this.hasAnyValideArguments = Tools.ApplCLAs_Parse(MyProject.Application.CommandLineArgs, ref self);
  }

  [Tools.Param("", @"\\PLMServer\PLMShare\JobManagerV3", "Root directory of PLMJobManager")]
  public string JobMgr_Root_DP
  {
   get { return _JobMgr_Root_DP; }
   set { _JobMgr_Root_DP = value; }
  }

  [Tools.Param("", "CBMgrConfig.xml", "CB Settings Manager XML Settings File")]
  public string CBConfigXml
  {
   get { return _CBConfigXml; }
   set { _CBConfigXml = value; }
  }

  [Tools.Param("", @"V:\Testdaten\4711_RevA_#NX40.xml", "CB Xml File 1 to Compare")]
  public string CBXmlFile1
  {
   get { return _CBXmlFile1; }
   set { _CBXmlFile1 = value; }
  }

  [Tools.Param("", @"V:\Testdaten\4711_RevA_#NX80.xml", "CB Xml File 2 to Compare")]
  public string CBXmlFile2
  {
   get { return _CBXmlFile2; }
   set { _CBXmlFile2 = value; }
  }

  /// <summary>
  /// Compare is the only bool property, and its attribute passes false where the others pass a
  /// string.
  /// </summary>
  [Tools.Param(false, "True", "Starts the CB-Compare process")]
  public bool Compare
  {
   get { return _Compare; }
   set { _Compare = value; }
  }

  [Tools.Param("", @"V:\Testdaten\4711_RevA_#NX40_#NX80_CBDif.txt", "CB Dif txt file")]
  public string CBDifTxtFileOriginal
  {
   get { return _CBDifTxtFileOriginal; }
   set { _CBDifTxtFileOriginal = value; }
  }

  /// <summary>
  /// Unlike the other attributes, whose first argument is empty, this one passes "Setup".
  /// </summary>
  [Tools.Param("Setup", "Setup / View", "defines the mode in which the program will be started (Setup/View)")]
  public string ApplMode
  {
   get { return _ApplMode; }
   set { _ApplMode = value; }
  }
 }
}
