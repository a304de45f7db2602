/*
 * Describes one configurable rule for opening an object's file with an external program, edited in
 * a property grid through its category, display-name and order attributes. OpenFileRules selects a
 * rule by matching SiteIDs and ObjectTypes. OpenFileExecute then builds the command line: it
 * substitutes the rule's custom variables into Arguments, then replaces #PropertyName#
 * placeholders with property values read by reflection from the object passed in. It logs the rule
 * and the command, then starts the program, and a failed start is written to the info log instead
 * of being thrown.
 */
using Valsalor.InfoSys;
using VALSALOR.Tools;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// This is a plain property bag whose setters do not validate, so SiteIDs, ObjectTypes and
    /// Program_DPNE may be null or empty.
    /// </summary>
    [Serializable]
    public class OpenFileRule
    {
        private const string Cat01 = "Open File Rule";
        private string _RuleName;
        private bool _Active;
        /// <summary>
        /// A "*" entry matches any site, and other entries are compared with the site ID ignoring
        /// case.
        /// </summary>
        private string[] _SiteIDs;
        /// <summary>
        /// Entries are VB Like patterns tested against the upper-cased object type, so "UG*"
        /// matches "ugmaster", and a plain "*" matches every type.
        /// </summary>
        private string[] _ObjectTypes;
        /// <summary>
        /// This value is handed unchanged to Process.Start as the file name.
        /// </summary>
        private string _Program_DPNE;
        /// <summary>
        /// This is a template whose #Name# tokens are replaced first by custom variables and then
        /// by properties of the object being opened.
        /// </summary>
        private string _Arguments;
        private CustomVariables_cls _CustomVariables;

        [Category("Open File Rule")]
        [DisplayName("01 - Rule Name")]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(10)]
        [Description("defines the name of current Open File Rule")]
        public string RuleName
        {
            get
            {
                return this._RuleName;
            }
            set
            {
                this._RuleName = value;
            }
        }

        [Category("Open File Rule")]
        [DisplayName("02 - Rule is activ")]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(20)]
        [Description("defines if the current rule is activ or inactiv")]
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

        [Category("Open File Rule")]
        [DisplayName("03 - Site ID's")]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(30)]
        [Description("defines the site ID's where this 'file open' rule is valid for\r\nmultipple site id's can be defined (1 per line)\r\n* means that this rule is valid for all site id's, defined in JobManager\r\nExample:\r\ntc10\r\ntc11")]
        public string[] SiteIDs
        {
            get
            {
                return this._SiteIDs;
            }
            set
            {
                this._SiteIDs = value;
            }
        }

        [Category("Open File Rule")]
        [DisplayName("04 - Object Types")]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(40)]
        [Description("defines the object types where this 'file open' rule is valid for\r\nmultipple object types can be defined (1 per line)\r\n* means that this rule is valid for all object types\r\nExample:\r\nUGMASTER\r\n.tif\r\nUG*")]
        public string[] ObjectTypes
        {
            get
            {
                return this._ObjectTypes;
            }
            set
            {
                this._ObjectTypes = value;
            }
        }

        [Category("Open File Rule")]
        [DisplayName("05 - Program DPNE")]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(50)]
        [Description("defines the program that should be executed\r\nExample:\r\nC:\\windows\\system32\\notepad.exe")]
        public string Program_DPNE
        {
            get
            {
                return this._Program_DPNE;
            }
            set
            {
                this._Program_DPNE = value;
            }
        }

        [Category("Open File Rule")]
        [DisplayName("06 - Arguments")]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(60)]
        [Description("defines the arguments that are valid for the programm\r\nhint: gitter variables can be set for the current object\r\n      all properties of class Datasets_and_Irs_cls are allowed\r\n      check list box for all available gitter variables\r\nhint: you can define custom variables (at 07 - Custom Variables) and use them here as arguments\r\nExample: -arg1 abc -arg2 #ObjectPuid# #CustomVar1#")]
        [Editor(typeof(PropertyGitterVar_Append_cls), typeof(UITypeEditor))]
        public string Arguments
        {
            get
            {
                return this._Arguments;
            }
            set
            {
                this._Arguments = value;
            }
        }

        [Category("Open File Rule")]
        [DisplayName("07 - Custom Variables")]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(70)]
        [Description("defines custom variables, that can be used in '06 - Arguments'")]
        [Editor(typeof(CustomVariablesEditor), typeof(UITypeEditor))]
        public CustomVariables_cls CustomVariables
        {
            get
            {
                return this._CustomVariables;
            }
            set
            {
                this._CustomVariables = value;
            }
        }

        /// <summary>
        /// A new rule is active and valid for every site, but ObjectTypes and Program_DPNE stay
        /// null, so OpenFileRules never selects it until object types are set.
        /// </summary>
        public OpenFileRule()
        {
            this.RuleName = "";
            this.Active = true;
            this.SiteIDs = new string[1] { "*" };
            this.Arguments = "";
            this.CustomVariables = new CustomVariables_cls();
        }

        public override string ToString()
        {
            return string.Format("Rule: {0}", this.RuleName);
        }

        /// <summary>
        /// Custom variables are replaced before GitterVarReplace runs, and GitterVarReplace then
        /// works on that result. cliName_p is used only in the error message.
        /// </summary>
        public void OpenFileExecute(string cliName_p, object DsIr_Obj_p, ref JF_InfoSys InfoSys_p)
        {
            string Arguments = this.Arguments;
            string input = this.CustomVariables.CustomVarReplace(Arguments, RuntimeHelpers.GetObjectValue(DsIr_Obj_p));
            string Arguments2 = OpenFileRule.GitterVarReplace(input, RuntimeHelpers.GetObjectValue(DsIr_Obj_p));
            InfoSys_p.PrintTrennStrich(1);
            InfoSys_p.PrintObject("Open File via Rule", this.RuleName, true);
            InfoSys_p.PrintObject("Execute", string.Format("{0} {1}", this.Program_DPNE, Arguments2), true);
            try
            {
                // The started process is not waited for, so the method returns once the program
                // has launched.
                Process.Start(this.Program_DPNE, Arguments2);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                JF_InfoSys jfInfoSys = InfoSys_p;
                string input1 = JF_ErrHandler_cls.MyAppl_ExToStr(JF_ErrHandler_cls.Appl_ErrMsg_Enum.err0001_NotSpec, ex, "open file:" + cliName_p);
                jfInfoSys.PrintInfoLine(ref input1);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Replaces each #PropertyName# token, ignoring case, with the value of that public
        /// property of the object, and a null value becomes an empty string. For example, with
        /// ObjectPuid = "abc", the text "-p #objectpuid#" becomes "-p abc". Tokens that name no
        /// property are left as they are.
        /// </summary>
        public static string GitterVarReplace(string inputStr_p, object DsIr_Obj_p)
        {
            foreach (PropertyInfo objectProperty in DsIr_Obj_p.GetType().GetProperties())
            {
                PropertyInfo propertyInfo = objectProperty;
                try
                {
                    string name = propertyInfo.Name;
                    // The #ObjectType# token is filled from ObjectTypeEmptyRel instead. If the
                    // object has no such property, GetProperty returns null, GetValue throws, and
                    // the catch leaves the token unchanged.
                    if (name.Equals("ObjectType"))
                        propertyInfo = DsIr_Obj_p.GetType().GetProperty("ObjectTypeEmptyRel");
                    string oldValue = "#" + name + "#";
                    // This calls GetValue without an index, so an indexed property throws here and
                    // is skipped.
                    string newValue = propertyInfo.GetValue(RuntimeHelpers.GetObjectValue(DsIr_Obj_p)) == null ? "" : propertyInfo.GetValue(RuntimeHelpers.GetObjectValue(DsIr_Obj_p)).ToString();
                    inputStr_p = OpenFileRule.CaseInsesitiveReplace(inputStr_p, oldValue, newValue, StringComparison.CurrentCultureIgnoreCase);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }
            return inputStr_p;
        }

        /// <summary>
        /// Replaces every occurrence of oldValue from left to right, without overlapping matches
        /// and without rescanning inserted text. For example, s = "#A#-#a#", oldValue "#a#",
        /// newValue "1" with an ignore-case comparison gives "1-1".
        /// </summary>
        public static string CaseInsesitiveReplace(string s, string oldValue, string newValue, StringComparison comparisonType)
        {
            // A null or empty input gives an empty string, never null.
            if (string.IsNullOrEmpty(s))
                return "";
            // An empty search value would match at every position without advancing, so the input
            // is returned unchanged.
            if (string.IsNullOrEmpty(oldValue))
                return s;
            // The capacity is only an initial size, and the builder grows beyond 4096 as needed.
            StringBuilder stringBuilder = new StringBuilder(Math.Min(4096, s.Length));
            int length = 0;
            while (true)
            {
                int num = s.IndexOf(oldValue, length, comparisonType);
                if (num >= 0)
                {
                    stringBuilder.Append(s, length, num - length);
                    stringBuilder.Append(newValue);
                    // Searching resumes after the match, so inserted text is never searched again,
                    // even when newValue contains oldValue.
                    length = num + oldValue.Length;
                }
                else
                    break;
            }
            // This copies the tail after the last match, which is the whole string if nothing
            // matched.
            stringBuilder.Append(s, length, s.Length - length);
            return stringBuilder.ToString();
        }
    }
}
