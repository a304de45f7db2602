/*
 * Configuration that names an assembly file and a class in it implementing IParamsPanel, plus the
 * parameters that panel needs. Type converters let a property grid pick the names and show a
 * one-line summary. Names are validated by loading the file from the application base folder
 * through reflection and checking for the interface. ParamsPanelInstanceCreate runs both checks
 * and only then instantiates the class. The assembly drop-down scans the base folder's DLLs once
 * per converter instance, and the class drop-down rescans the chosen assembly on each request.
 * Parameters renders its entries as a command-line style string.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.ComponentModel;
using System.Reflection;
using System.Security.Permissions;
using System.IO;
using System.Resources;

using VALSALOR.Tools.OrderedPropertyGrid;


namespace VALSALOR.PlmJobManager.OnDemand.ParamsPanel.Contract
{
    public class ParameterPanelConfig
    {
        //  Paramspanel config properties follow next:

        private string _ParamsPanelAssemblyName;
        private string _ParamsPanelClassName;
        private Parameters _Parameters;

        /// <summary>
        /// Starts with empty names and an empty list rather than nulls, so the checks and the
        /// summary's Trim calls work on a new object.
        /// </summary>
        public ParameterPanelConfig() 
        { 
            this.Parameters = new Parameters();
            this.ParamsPanelAssemblyName = "";
            this.ParamsPanelClassName = "";
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so Parameters is set before the names are
        /// overwritten.
        /// </summary>
        public ParameterPanelConfig(string AssemblyName, string ClassName) 
            : this() 
        {
            this.ParamsPanelAssemblyName = AssemblyName;
            this.ParamsPanelClassName = ClassName;
        }


        /// <summary>
        /// The converter limits entry to the names found in the base folder, offered as an
        /// exclusive drop-down.
        /// </summary>
        [Description("Name of the Assembly (DLL) which contains the selected ParamsPanel Class")]
        [TypeConverter(typeof(AssemblyNamesTypeConverter))]
        [PropertyOrder(10)]
        public string ParamsPanelAssemblyName { get { return _ParamsPanelAssemblyName; } set { _ParamsPanelAssemblyName = value; } }
        /// <summary>
        /// Hidden from the grid; each read repeats the load-and-scan in
        /// TestForValidParamPanelAssembly.
        /// </summary>
        [Browsable(false)]
        public bool ParamPanelAssemblyOK { get { return ParameterPanelConfig.TestForValidParamPanelAssembly(this.ParamsPanelAssemblyName); } }
        /// <summary>
        /// True only if the file loads and declares at least one type implementing IParamsPanel;
        /// empty, null or unloadable input gives false. A relative path resolves against the
        /// application base folder, and the loaded assembly stays in the application domain.
        /// </summary>
        public static bool TestForValidParamPanelAssembly(string Assembly_DPNE)
        {
            try
            {
                if (Assembly_DPNE.Equals(""))   { return false; }
                // GetTypes throws when any type in the file can't be loaded, so such an assembly
                // counts as invalid even if it holds a panel class.
                Type[] types = System.Reflection.Assembly.LoadFrom(ParameterPanelConfig.AssemblyPathGet(Assembly_DPNE)).GetTypes();
                for (int i = 0; i < types.Length; i++)
                {
                    // GetInterface matches by the interface's full name, not by type identity.
                    if (types[i].GetInterface(typeof(IParamsPanel).FullName) != null) { return true; }
                }
            }
            catch (Exception ex) { return false; }
            return false;
        }  //  static method

        /// <summary>
        /// The assembly list offers file names from the application base folder, so a relative name
        /// resolves against that folder, not the current directory; a full path stays as it is.
        /// </summary>
        internal static string AssemblyPathGet(string AssemblyName)
        {
            // For a base folder App and the name Panels.dll the result is App\Panels.dll; a null
            // name throws, which the callers catch.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AssemblyName);
        }


        /// <summary>
        /// The class name must include its namespace, because TestForValidParamPanelClass passes it
        /// to Assembly.GetType.
        /// </summary>
        [Description("Name including Namespace of the selected ParamsPanel Class within " +
                     "the given Assembly\r\nRules: \r\n" +
                     "SingleChoice2OptionSetsParamsPanel_uc: Requires exactly 2 Parameters " +
                     "and each parameter requires atleast one available value!\r\n" +
                     "MultipleChoiceParamsPanel_uc: Requires atleast one Parameter\r\n" +
                     "SingleChoice1OptionSetParamsPanel_uc: Requires exactly 1 Parameter with atleast one available value\r\n" +
                     "ComboBoxParamsPanel_uc: Requires atleast 1 Parameter with atleast one available")]
        [TypeConverter(typeof(ClassNamesTypeConverter))]
        [PropertyOrder(20)]
        public string ParamsPanelClassName { get { return _ParamsPanelClassName; } set { _ParamsPanelClassName = value; } }
        //
        // ParamsPanelInstanceCreate()
        //
        // construct an intance of the configured ParamsPanel class
        public IParamsPanel ParamsPanelInstanceCreate()
        {
            // The class check loads the assembly again and confirms the type exists and implements
            // the interface, so creation below runs only on a name that resolved.
            if (ParamPanelAssemblyOK && ParamPanelClassOK)
            {
                // CreateInstanceFrom needs a public parameterless constructor and returns a handle
                // that Unwrap turns into the object; any failure, including the cast, returns
                // null.
                try { return (IParamsPanel)System.Activator.CreateInstanceFrom(ParameterPanelConfig.AssemblyPathGet(ParamsPanelAssemblyName), ParamsPanelClassName).Unwrap(); }
                catch (Exception ex) { return null; }
            }
            return null;
        }
        [Browsable(false)]
        public bool ParamPanelClassOK { get { return ParameterPanelConfig.TestForValidParamPanelClass(this.ParamsPanelAssemblyName, this.ParamsPanelClassName); } }
        public static bool TestForValidParamPanelClass(string AssemblyName, string ClassName)
        {
            try
            {
                // GetType returns null for an unknown class name and the next call then throws;
                // the catch turns that, a null name and a load failure into false.
                if (System.Reflection.Assembly.LoadFrom(ParameterPanelConfig.AssemblyPathGet(AssemblyName)).GetType(ClassName).GetInterface(typeof(IParamsPanel).FullName) != null) { return true; }
                return false;
            }
            catch (Exception) { return false; }
        }  //  static method


        /// <summary>
        /// Used for the summary count; Parameters.ParamValueLine renders these entries as a
        /// command-line string.
        /// </summary>
        [Description("Defines all required Parameters for this ProcessGroup")]
        [PropertyOrder(30)]
        public Parameters Parameters { get { return this._Parameters; } set { _Parameters = value; } }
    }

    public class ParameterPanelConfigConverter : PropertySorter
    {
        public ParameterPanelConfigConverter() { }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Only string targets are handled in ConvertTo; any other target goes to the base.
            if (destinationType == typeof(ParameterPanelConfig)) { return true; }
            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (value is ParameterPanelConfig)
                {
                    ParameterPanelConfig TEpropFU = (ParameterPanelConfig)value;
                    StringBuilder TEdisplayProperties = new StringBuilder();
                    // If  the Assemblyname and the Classname is empty return empty otherwise the distinct classname:
                    if ((TEpropFU.ParamsPanelAssemblyName.Trim() == "")& (TEpropFU.ParamsPanelClassName.Trim() == ""))
                    {
                        // Both names blank after trimming means no panel is configured, which is
                        // shown as the default label.
                        TEdisplayProperties.Append("[ParamsForm:default/none] ");
                    }  //  end if  assemblyname == ""
                    else if (TEpropFU.ParamPanelAssemblyOK & TEpropFU.ParamPanelClassOK)
                    {
                        // For "A.B.MyPanel" the last dot is at index 3, so the label shows
                        // "MyPanel"; a name with no dot gives -1, and Substring(0) keeps the whole
                        // name.
                        int TElastDot = (TEpropFU.ParamsPanelClassName.LastIndexOf('.'));
                        string TEpanelClassName = TEpropFU.ParamsPanelClassName.Substring(TElastDot + 1);
                        TEdisplayProperties.Append("[ParamsForm:" + TEpanelClassName + "] ");
                    }  //  end if valid
                    else if (TEpropFU.ParamPanelAssemblyOK)
                    {
                        // Reached when the assembly is valid but the class check failed.
                        TEdisplayProperties.Append("[ParamsForm:ClassNotFound!] ");
                    }  //  end if invalid
                    else { TEdisplayProperties.Append("[ParamsForm:ERROR] "); }
                    // A config with a valid panel and two parameters reads "[ParamsForm:MyPanel]
                    // [Parameters:2]".
                    if (TEpropFU.Parameters != null)
                    {
                        TEdisplayProperties.Append("[Parameters:" + TEpropFU.Parameters.Count.ToString() + "]");
                    }
                    else { TEdisplayProperties.Append("[Parameters:" + "0" + "]");}
                    return TEdisplayProperties.ToString();
                }  //  end if is ParameterPanelConfig
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }  //  end convert to string method
    }  //  end class  ParameterPanelConfigConverter

    #region " AssNames Typeconverter for ParameterPanelConfig "
    public class AssemblyNamesTypeConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
        /// <summary>
        /// Exclusive standard values make the grid offer only the listed names, with no free
        /// typing.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return GetAssemblyNamesValuesCollection();
        }

        /// <summary>
        /// Cached per converter instance, so the folder is scanned once; DLLs added later are not
        /// listed until a new converter instance is used.
        /// </summary>
        StandardValuesCollection ul = null;
        private StandardValuesCollection GetAssemblyNamesValuesCollection()
        {
            if (ul == null)
            {
                System.IO.DirectoryInfo startup_DI = new System.IO.DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                // Only *.dll files directly in the base folder; each is loaded into the
                // application domain while it is tested.
                System.IO.FileInfo[] startup_DLL_FI_arr = startup_DI.GetFiles("*.dll");
                List<string> AvailableAssemblies = new List<string>();
                foreach (FileInfo fi in startup_DLL_FI_arr)
                {
                    // Passes the bare file name, which TestForValidParamPanelAssembly resolves
                    // against this same folder.
                    if (ParameterPanelConfig.TestForValidParamPanelAssembly(fi.Name)) { AvailableAssemblies.Add(fi.Name); }
                }
                // With no match, a single message entry is offered so the drop-down is not empty.
                if (AvailableAssemblies.Count == 0) { AvailableAssemblies.Add("No Assembly containing an IParamsPanel implementation found"); }
                ul = new StandardValuesCollection(AvailableAssemblies);
            }
            return ul;
        }
        
    }  //  end class AssNamesTypeConverter
    #endregion  //  AssNames Typeconverter for ParameterPanelConfig


    #region "   ClassNames Typeconverter "
    public class ClassNamesTypeConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                // The edited instance must be a ParameterPanelConfig; any other instance, or a
                // null context, lands in the catch and shows one error entry.
                ParameterPanelConfig myParamPanel = ((ParameterPanelConfig)context.Instance);
                return GetClassNamesValuesCollection(myParamPanel.ParamsPanelAssemblyName);
            }
            catch (Exception ex) { return new StandardValuesCollection(new string[]{"Error fetching Classnames"}); }
        }
        private StandardValuesCollection GetClassNamesValuesCollection(string AssemblyName)
        {
            List<string> AvailableClasses = new List<string>();
            try
            {
                // Not cached, so the list always reflects the assembly name currently set.
                Type[] types = System.Reflection.Assembly.LoadFrom(ParameterPanelConfig.AssemblyPathGet(AssemblyName)).GetTypes();
                foreach (Type t in types)
                {
                    if (t.GetInterface(typeof(IParamsPanel).FullName) != null)
                    {
                        // Full names, namespace included, as ParamsPanelClassName needs for
                        // Assembly.GetType.
                        AvailableClasses.Add(t.FullName);
                    }
                }
            }
            catch (Exception ex) { return new StandardValuesCollection(new string[]{"Error loading Assembly [" + AssemblyName + "]"}); }
            if (AvailableClasses.Count == 0) { AvailableClasses.Add("No IParamsPanel implementation found in [" + AssemblyName + "]"); }
            return new StandardValuesCollection(AvailableClasses);
        }
    }  //  end class ClassNamesTypeConverter
    #endregion  //  class Typeconverter for ParameterPanelConfig

    #region "   Parameters    "
    public class Parameters : List<Parameter>
    {
        public Parameters() { }
        /// <summary>
        /// Find returns the first parameter whose Name equals ParamName by ordinal string
        /// comparison, or default(Parameter) when none matches.
        /// </summary>
        public Parameter ParamByName(string ParamName)
        { return this.Find(delegate(Parameter param) { return (param.Name == ParamName); }); }

        //   paramValueLine()
        //
        //   Returns a string contaning all parameters in the form  /PARAMNAME="VALUE"
        //   consecutive
        public string ParamValueLine()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Parameter param in this)
            {
                // Two parameters A = 1 and B = x give /A="1" /B="x".
                sb.Append("/" + param.Name);
                sb.Append("=\"" + param.Value + "\"");
                sb.Append(" ");
            }
            // Removes only the trailing separator, since the last value ends with its closing
            // quote; an empty list gives an empty string.
            return sb.ToString().TrimEnd(new char[] { ' ' });
        }
    }
    #endregion  //  class Parameters

}  //  NameSpace
