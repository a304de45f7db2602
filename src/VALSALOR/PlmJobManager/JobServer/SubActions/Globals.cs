/*
 * Holds one named, XML-persisted choice of action and subaction together with its parameter
 * object, edited through a property grid. Setting ActionPropertyGrid picks the factory's first
 * subaction, and setting SubactionPropertyGrid rebuilds Parameters from the factory, so each step
 * replaces what the later ones held. Parameters is untyped and excluded from XML, so it is
 * flattened into "Name:Value" lines in SerializedParameters before saving or cloning and rebuilt
 * from those lines after reading or cloning. The two static directory paths are shared by every
 * instance and feed file-name resolution and subaction lookup.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace VALSALOR.PlmJobManager.JobServer.SubActions
{
    /// <summary>
    /// The XmlSerializer writes only the public read/write properties not marked XmlIgnore: Name,
    /// Notes, Action, Subaction and SerializedParameters.
    /// </summary>
    [Serializable()]
    public class SubActionSettings_cls : ICloneable
    {
        [XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public const string Cat01_GeneralSettings = "01 General Settings";
        [XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public const string SubActionSettingsDir_D = "SubActionSettings";

        /// <summary>
        /// Both start empty, and as statics they are shared by all instances.
        /// </summary>
        private static string _SubActionSettingsDir_DP = "";
        private static string _BinPublic_ClientServer_DP = "";

        [XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public static VALSALOR.Tools.JF_ObjectSerialization_cls JF_ObjectSerialization_Obj = new VALSALOR.Tools.JF_ObjectSerialization_cls();

        [XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public static List<SubActionSettings_cls> SubActionSettingsListCurrent = new List<SubActionSettings_cls>();

        /// <summary>
        /// Only Notes gets a default; the other string fields stay null until set.
        /// </summary>
        public SubActionSettings_cls()
        {
            Notes = "";
        }

        [XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public static string SubActionSettingsDir_DP
        {
            get { return _SubActionSettingsDir_DP; }
            set { _SubActionSettingsDir_DP = value; }
        }

        [XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public static string BinPublic_ClientServer_DP
        {
            get { return _BinPublic_ClientServer_DP; }
            set { _BinPublic_ClientServer_DP = value; }
        }

        private string _Name;

        [System.ComponentModel.DisplayName("01 Name")]
        [System.ComponentModel.Description("defines the name of the parameter settings config")]
        [System.ComponentModel.Category(Cat01_GeneralSettings)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(1)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [System.ComponentModel.DisplayName("02 Parameter settings xml name")]
        [System.ComponentModel.Description("shows current parameter settings xml file name")]
        [System.ComponentModel.Category(Cat01_GeneralSettings)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(2)]
        [XmlIgnore()]
        public string XmlFile_NE
        {
            get
            {
                // Each part goes through FileNameRemoveForbiddenChars with "_" as the replacement
                // argument, so Name "Daily", action "Export" and subaction "Pdf" give
                // "Daily_#Export_#Pdf.xml".
                return string.Format("{0}_#{1}_#{2}.xml", VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(Name, "_"), VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(ActionPropertyGrid, "_"), VALSALOR.Tools.JF_ToolsFile.FileNameRemoveForbiddenChars(SubactionPropertyGrid, "_"));
            }
        }

        [System.ComponentModel.DisplayName("03 Parameter settings xml file")]
        [System.ComponentModel.Description("shows current parameter settings xml file path")]
        [System.ComponentModel.Category(Cat01_GeneralSettings)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(3)]
        [XmlIgnore()]
        public string XmlFile_DPNE
        {
            get
            {
                // While the static directory is still empty, Path.Combine returns just the bare
                // file name from XmlFile_NE.
                return System.IO.Path.Combine(SubActionSettingsDir_DP, XmlFile_NE);
            }
        }

        private string _Notes;

        [System.ComponentModel.DisplayName("04 Notes")]
        [System.ComponentModel.Category(Cat01_GeneralSettings)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(4)]
        [System.ComponentModel.Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Notes
        {
            get { return _Notes; }
            set { _Notes = value; }
        }

        private string _Action;

        [System.ComponentModel.DisplayName("05 Action")]
        [System.ComponentModel.Description("defines the action in the cmd tools")]
        [System.ComponentModel.Category(Cat01_GeneralSettings)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(5)]
        [System.ComponentModel.Editor(typeof(SubActions.Actions_TypeEditor_cls), typeof(System.Drawing.Design.UITypeEditor))]
        [XmlIgnore()]
        public string ActionPropertyGrid
        {
            get { return Action; }
            // A new action resets the subaction to the first one the factory lists, or to "" when
            // it lists none, and that in turn replaces Parameters, so earlier parameter values are
            // dropped.
            set
            {
                Action = value;
                var ListOfSubActions = SubActionSettingsFactory_cls.GetSubactions(value, BinPublic_ClientServer_DP);
                if (ListOfSubActions != null && ListOfSubActions.Count > 0)
                {
                    SubactionPropertyGrid = ListOfSubActions[0];
                }
                else
                {
                    SubactionPropertyGrid = "";
                }
            }
        }

        /// <summary>
        /// This is the persisted value; setting it, as XML deserialization does, skips the
        /// subaction and parameter cascade of ActionPropertyGrid.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string Action { get => _Action; set => _Action = value; }

        private string _Subaction;

        [System.ComponentModel.DisplayName("06 SubAction")]
        [System.ComponentModel.Description("defines the subaction in the cmd tools")]
        [System.ComponentModel.Category(Cat01_GeneralSettings)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(6)]
        [System.ComponentModel.Editor(typeof(SubActions.SubActions_TypeEditor_cls), typeof(System.Drawing.Design.UITypeEditor))]
        [XmlIgnore()]
        public string SubactionPropertyGrid
        {
            get { return Subaction; }
            set
            {
                Subaction = value;
                // The factory gets the current ActionPropertyGrid, so the action must already be
                // set for the right parameter object to be built.
                Parameters = SubActionSettingsFactory_cls.SubActionParametersObjGet(ActionPropertyGrid, value);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string Subaction { get => _Subaction; set => _Subaction = value; }

        private object _Parameters;

        [System.ComponentModel.DisplayName("07 Parameters")]
        [System.ComponentModel.Description("defines the parameters for the current subaction")]
        [System.ComponentModel.Category(Cat01_GeneralSettings)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(7)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [XmlIgnore()]
        public object Parameters
        {
            get { return _Parameters; }
            set
            {
                _Parameters = value;
            }
        }

        private string _SerializedParameters;

        [System.ComponentModel.Browsable(false)]
        public string SerializedParameters { get => _SerializedParameters; set => _SerializedParameters = value; }

        /// <summary>
        /// Flattens Parameters by reflection into one "Name:Value" line per public property, each
        /// ending in Environment.NewLine. A property holding null yields "Name:". Every property
        /// must hold a string, because the value is cast to string.
        /// </summary>
        public void SerializeParametersToString()
        {
            if (Parameters == null)
            {
                SerializedParameters = "";
                return;
            }
            var ParamProperties = Parameters.GetType().GetProperties();
            if (Parameters == null)
            {
                SerializedParameters = "";
                return;
            }
            var SerializedParametersTmp = new StringBuilder();
            foreach (System.Reflection.PropertyInfo p in ParamProperties)
            {
                string key = p.Name;
                string value_p = (string)p.GetValue(Parameters);
                SerializedParametersTmp.AppendLine(string.Format("{0}:{1}", key, value_p));
            }
            SerializedParameters = SerializedParametersTmp.ToString();
        }

        /// <summary>
        /// Builds a fresh parameter object for the stored action and subaction, then copies each
        /// parsed value onto the property of the same name. Keys with no matching property are
        /// ignored, and every value is assigned as a string.
        /// </summary>
        public void DeserializeParametersFromString()
        {
            Parameters = SubActionSettingsFactory_cls.SubActionParametersObjGet(ActionPropertyGrid, SubactionPropertyGrid);
            if (Parameters != null)
            {
                var ParamDictionary = ParamDictionaryGet();
                foreach (KeyValuePair<string, string> cds in ParamDictionary)
                {
                    var Param_Obj = Parameters.GetType().GetProperties().Where(p => p.Name.Equals(cds.Key)).FirstOrDefault();
                    if (Param_Obj != null)
                    {
                        Param_Obj.SetValue(Parameters, cds.Value, null);
                    }
                }
            }
        }

        /// <summary>
        /// A null SerializedParameters gives an empty dictionary, and an empty string also gives
        /// one because nothing matches.
        /// </summary>
        public Dictionary<string, string> ParamDictionaryGet()
        {
            if (SerializedParameters == null)
            {
                return new Dictionary<string, string>();
            }
            // The lazy name group stops at the first colon, so the value may itself contain
            // colons: "Path:C:\x" gives "Path" and "C:\x". The optional \r drops Windows line
            // endings, and lines without a colon are skipped. Repeated names make ToDictionary
            // throw ArgumentException.
            return System.Text.RegularExpressions.Regex.Matches(SerializedParameters, "^(?<ParamName>.+?):(?<Value>.*?)\r?$", System.Text.RegularExpressions.RegexOptions.Multiline).OfType<System.Text.RegularExpressions.Match>().ToDictionary(m => m.Groups["ParamName"].Value, m => m.Groups["Value"].Value);
        }

        /// <summary>
        /// Turns each pair into two entries, a "-" prefixed name and then its value, so
        /// "Input:a.txt" becomes "-Input", "a.txt".
        /// </summary>
        public List<string> ParamListOfStringGet()
        {
            List<string> ParamList = new List<string>();
            foreach (KeyValuePair<string, string> cds in ParamDictionaryGet())
            {
                ParamList.Add(string.Format("-{0}", cds.Key));
                ParamList.Add(string.Format("{0}", cds.Value));
            }
            return ParamList;
        }

        public void SaveAsXml(string WriteToFile_DPNE_p)
        {
            // This refreshes SerializedParameters from the live Parameters object, which the XML
            // writer can't store directly.
            SerializeParametersToString();
            JF_ObjectSerialization_Obj.WriteToXML_DPNE(this, WriteToFile_DPNE_p);
        }

        /// <summary>
        /// With deserializeParameters_p false, Parameters stays null and only SerializedParameters
        /// holds the values. A null read result is replaced by an empty instance.
        /// </summary>
        public static SubActionSettings_cls ReadFromXml(string ReadFromFile_DPNE_p, bool deserializeParameters_p = true)
        {
            var subactionSettings = JF_ObjectSerialization_Obj.ReadFromXML_DPNE<SubActionSettings_cls>(ReadFromFile_DPNE_p);
            if (deserializeParameters_p && subactionSettings != null)
            {
                subactionSettings.DeserializeParametersFromString();
            }
            if (subactionSettings == null)
            {
                subactionSettings = new SubActionSettings_cls();
            }
            return subactionSettings;
        }

        /// <summary>
        /// Uses the given path when that file exists. Otherwise, if a job root R is given, it
        /// searches R\SubActionSettings and all its subdirectories for that name. It returns ""
        /// when neither finds the file.
        /// </summary>
        public static string SettingsXmlFileDPNEGet(string SettingsXmlFile_p, string JobRoot_DP_p = null)
        {
            if (System.IO.File.Exists(SettingsXmlFile_p))
            {
                return SettingsXmlFile_p;
            }
            if (!string.IsNullOrEmpty(JobRoot_DP_p))
            {
                // scan job root
                var TestFilePath = Tools.JF_ToolsFile.FileFindFirstFileInSubDir(System.IO.Path.Combine(JobRoot_DP_p, SubActionSettingsDir_D), SettingsXmlFile_p, Microsoft.VisualBasic.FileIO.SearchOption.SearchAllSubDirectories);
                if (!string.IsNullOrEmpty(TestFilePath))
                {
                    return TestFilePath;
                }
            }
            return "";
        }

        public override string ToString()
        {
            // The non-short-circuit & evaluates both tests, and the generic label is used only
            // when both are empty.
            if (string.IsNullOrEmpty(SubactionPropertyGrid) & string.IsNullOrEmpty(Name))
            {
                return "SubAction parameters";
            }
            return string.Format("{0} / {1}", Name, SubactionPropertyGrid);
        }

        /// <summary>
        /// Makes a deep copy by an XmlSerializer round trip through memory and then rebuilds
        /// Parameters from the copied string. As a side effect it also refreshes
        /// SerializedParameters on this instance.
        /// </summary>
        public Object Clone()
        {
            try
            {
                // The object created here is replaced by the deserialized one.
                var sub_out = new SubActionSettings_cls();
                SerializeParametersToString();
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(SubActionSettings_cls));
                using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                {
                    serializer.Serialize(memoryStream, this);
                    memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                    sub_out = (SubActionSettings_cls)serializer.Deserialize(memoryStream);
                }
                sub_out.DeserializeParametersFromString();
                return sub_out;
            }
            catch (Exception ex)
            {
                // The exception is recorded in the Visual Basic error state, that state is cleared
                // at once, and callers receive null.
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
                return null;
            }
        }
    }

    /// <summary>
    /// Holds shared separator text: a value string and the description that goes with it.
    /// </summary>
    public class Globals
    {
        public const string SeperatorValue = "- - - - - - -";
        public const string SeperatorDescr = "Please dont insert value it is a paramter - group - seperator";
    }
}
