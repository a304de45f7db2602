/*
 * Holds one result-classification rule as editable, XML-serializable data: header fields,
 * conditions on a number or a text value, and the result to apply when the conditions match.
 * Attributes on each property set its property-grid category and order, sorted through
 * PropertySorter, and choose whether XmlSerializer writes it as an attribute or as a child
 * element. The constructor gives every string an empty value and creates both nested condition
 * objects and the job-control list, so a new rule has no null members. The static copy method
 * builds a new rule from an existing one, and ToString builds the one-line summary shown for the
 * rule.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Microsoft.VisualBasic;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools.OrderedPropertyGrid;

namespace JobManagerResultClassification {
    /// <summary>
    /// Serializable with a PropertySorter type converter, so a property grid lists the properties
    /// by their Category and PropertyOrder values instead of alphabetically.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(VALSALOR.Tools.OrderedPropertyGrid.PropertySorter))]
    public class ResultClassiRule_cls {


        private bool _Activ;

        private string _Name;
        private string _Key;
        private string _Description;
        private string _Note;
        private bool _IngonreConditions;

        /// <summary>
        /// Nullable lower bound; while it is null, ToString leaves the N.Min part out of the
        /// summary.
        /// </summary>
        private double? _ConditionNumber_Min;
        /// <summary>
        /// Nullable upper bound, shown in the grid and in ToString as Num.Max / N.Max; null leaves
        /// it out of the summary.
        /// </summary>
        private double? _ConditionNumber_MaxDoub;
        private ConditionNumCompareFor2Values_cls _ConditionNumCompareFor2Values;

        private string _ConditionTextContainsKey;
        private string _ConditionTextMatchesKey;
        private ConditionTextCompareFor2Values_cls _ConditionTextCompareFor2ValuesRegEx;

        private const string catResult03 = "03-Result if condition matches";

        private string _ResultCode;
        private ResultStatus_enum _ResultStatus;
        private bool _ResultHasWaring;
        private string _ResultMsg;
        private string _ResultMsgExtData;
        /// <summary>
        /// Job-control rules attached to this classification; the constructor starts it as an empty
        /// list, and copy gives the new rule its own list over the same entries.
        /// </summary>
        private List<JobControlActivStatus_cls> _JobControlActivStatusRules;

        /// <summary>
        /// Gives every member a defined value so grid editing, serialization and ToString work on a
        /// new rule: strings become empty, both nested condition objects are created with their own
        /// defaults, and the list starts empty.
        /// </summary>
        public ResultClassiRule_cls() {
            Activ = true;
            Name = "";
            Key = "";
            Description = "";
            Note = "";
            IngonreConditions = false;
            ConditionNumCompareFor2Values = new ConditionNumCompareFor2Values_cls();
            ConditionTextContainsKey = "";
            ConditionTextMatchesKey = "";
            ConditionTextCompareFor2ValuesRegEx = new ConditionTextCompareFor2Values_cls();
            ResultCode = "";
            // A new rule starts with ResultStatus_enum.UNK until a result status is chosen.
            ResultStatus = ResultStatus_enum.UNK;
            ResultHasWaring = false;
            ResultMsg = "";
            ResultMsgExtData = "";
            JobControlActivStatusRules = new List<JobControlActivStatus_cls>();
        }

        /// <summary>
        /// XmlAttribute makes XmlSerializer write the flag as an attribute of the rule element; the
        /// "\r" + "\n" pieces put line breaks into the grid's help text.
        /// </summary>
        [XmlAttribute()]
        [Category("01-Header")]
        [PropertyOrder(1)]
        [DisplayName("is Activ")]
        [Description("Activates/deaktivates Rule." + "\r" + "\n"
                   + "If value='true' Rule is active and will be used" + "\r" + "\n"
                   + "If value='false' Rule is deactivated and will not be evaluated"
                   )]
        public bool Activ {
            get {
                return _Activ;
            }
            set {
                _Activ = value;
            }
        }
        
        


        [XmlAttribute()]
        [Category("01-Header")]
        [PropertyOrder(1)]
        [DisplayName("Name")]
        public string Name {
            get {
                return _Name;
            }
            set {
                _Name = value;
            }
        }

        /// <summary>
        /// Written as an XML attribute and shown in the grid as the key of the result section.
        /// </summary>
        [XmlAttribute()]
        [Category("01-Header")]
        [PropertyOrder(2)]
        [DisplayName("Key (of Result.Section)")]
        public string Key {
            get {
                return _Key;
            }
            set {
                _Key = value;
            }
        }

        [XmlAttribute()]
        [Category("01-Header")]
        [PropertyOrder(3)]
        [DisplayName("Description")]
        public string Description {
            get {
                return _Description;
            }
            set {
                _Description = value;
            }
        }

        [XmlAttribute()]
        [Category("01-Header")]
        [PropertyOrder(4)]
        [DisplayName("Note")]
        public string Note {
            get {
                return _Note;
            }
            set {
                _Note = value;
            }
        }

        /// <summary>
        /// Without XmlAttribute this flag is serialized as a child element; its grid description
        /// says that when true the rule's result applies regardless of the conditions.
        /// </summary>
        [Category("02-Conditions")]
        [PropertyOrder(20)]
        [DisplayName("Ignore all conditions")]
        [Description("If this property is set to true, then all conditions will be ignored and the result of this rule will be used")]
        public bool IngonreConditions {
            get {
                return _IngonreConditions;
            }
            set {
                _IngonreConditions = value;
            }
        }


        #region conditions

        /// <summary>
        /// Serialized as a child element: XmlSerializer does not accept XmlAttribute on a nullable
        /// type, and a null value is written as a nil element.
        /// </summary>
        [Category("02-Conditions")]
        [PropertyOrder(21)]
        [DisplayName("Num.Min")]
        public double? ConditionNumber_Min {
            get {
                return _ConditionNumber_Min;
            }
            set {
                _ConditionNumber_Min = value;
            }
        }

        [Category("02-Conditions")]
        [PropertyOrder(22)]
        [DisplayName("Num.Max")]
        public double? ConditionNumber_MaxDoub {
            get {
                return _ConditionNumber_MaxDoub;
            }
            set {
                _ConditionNumber_MaxDoub = value;
            }
        }

        /// <summary>
        /// ExpandableObjectConverter lets the grid open the nested object and edit FirstNumber and
        /// SecondNumber in place; the collapsed row shows the nested ToString text.
        /// </summary>
        [Category("02-Conditions")]
        [PropertyOrder(23)]
        [DisplayName("Num.Compare for 2 values ")]
        [Description("define 2 number values" + "\r" + "\n"
                   + "if the defined values equal the input values, the result of this rule will be set")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ConditionNumCompareFor2Values_cls ConditionNumCompareFor2Values {
            get {
                return _ConditionNumCompareFor2Values;
            }
            set {
                _ConditionNumCompareFor2Values = value;
            }
        }


        /// <summary>
        /// Text condition shown as Txt.Contains; when empty or null ToString leaves it out of the
        /// summary.
        /// </summary>
        [Category("02-Conditions")]
        [PropertyOrder(24)]
        [DisplayName("Txt.Contains")]
        public string ConditionTextContainsKey {
            get {
                return _ConditionTextContainsKey;
            }
            set {
                _ConditionTextContainsKey = value;
            }
        }
        
        /// <summary>
        /// Text condition shown as Txt.Matches; as with Txt.Contains, an empty value is left out of
        /// the summary.
        /// </summary>
        [Category("02-Conditions")]
        [PropertyOrder(25)]
        [DisplayName("Txt.Matches")]
        public string ConditionTextMatchesKey {
            get {
                return _ConditionTextMatchesKey;
            }
            set {
                _ConditionTextMatchesKey = value;
            }
        }


        /// <summary>
        /// Holds the two regular expressions of the two-value text comparison; like the numeric
        /// pair it is expandable in the grid and serialized as a child element.
        /// </summary>
        [Category("02-Conditions")]
        [PropertyOrder(26)]
        [DisplayName("Txt.Compare for 2 values (via RegEx)")]
        [Description("define 2 regular expressions that have to match for the 2 given values" + "\r" + "\n"
                   + "if there is at least 1 matching expression for each input value, the values that are the result of the expressions will be compared" + "\r" + "\n"
                   + "Example:" + "\r" + "\n"
                   + "Input value 1: 0815" + "\r" + "\n"
                   + "Input value 2: _0815_" + "\r" + "\n"
                   + "Regex 1: _(.*)_ -> value 2 matches -> output is 0815" + "\r" + "\n"
                   + "Regex 2: (.*) -> value 1 matches -> output is 0815" + "\r" + "\n"
                   + "Compare of 2 output values 0815=0815 -> Result Cassification rule is valid")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ConditionTextCompareFor2Values_cls ConditionTextCompareFor2ValuesRegEx {
            get {
                return _ConditionTextCompareFor2ValuesRegEx;
            }
            set {
                _ConditionTextCompareFor2ValuesRegEx = value;
            }
        }


        #endregion

        #region results

        /// <summary>
        /// Written as an XML attribute; ToString puts this code at the front of the summary.
        /// </summary>
        [XmlAttribute()]
        [Description("Resultcode Of this Rule")]
        [Category("03-Result if condition matches")]
        [PropertyOrder(11)]
        public string ResultCode {
            get {
                return _ResultCode;
            }
            set {
                _ResultCode = value;
            }
        }
               
        /// <summary>
        /// Being an enum with XmlAttribute, it is written as the enum member's name.
        /// </summary>
        [XmlAttribute()]
        [Category("03-Result if condition matches")]
        [PropertyOrder(12)]
        public ResultStatus_enum ResultStatus {
            get {
                return _ResultStatus;
            }
            set {
                _ResultStatus = value;
            }
        }

        [XmlAttribute()]
        [Category("03-Result if condition matches")]
        [PropertyOrder(13)]
        public bool ResultHasWaring {
            get {
                return _ResultHasWaring;
            }
            set {
                _ResultHasWaring = value;
            }
        }

        [XmlAttribute()]
        [Category("03-Result if condition matches")]
        [PropertyOrder(14)]
        public string ResultMsg {
            get {
                return _ResultMsg;
            }
            set {
                _ResultMsg = value;
            }
        }

        [XmlAttribute()]
        [Category("03-Result if condition matches")]
        [PropertyOrder(15)]
        public string ResultMsgExtData {
            get {
                return _ResultMsgExtData;
            }
            set {
                _ResultMsgExtData = value;
            }
        }

        /// <summary>
        /// The grid edits this list through JobControlActivStatusEditor; without XmlAttribute the
        /// list is serialized as a child element holding one element per entry.
        /// </summary>
        [Category("03-Result if condition matches")]
        [PropertyOrder(16)]
        [DisplayName("Job Control Activ Status Rules")]
        [Description("You can define 'Job Control Activ Status Rules' that will be triggered, when this Result Classification matches")]
        [Editor(typeof(JobControlActivStatusEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public List<JobControlActivStatus_cls> JobControlActivStatusRules {
            get {
                return _JobControlActivStatusRules;
            }
            set {
                _JobControlActivStatusRules = value;
            }
        }


        /// <summary>
        /// Read-only help for the grid: the getter has no setter and XmlIgnore keeps it out of
        /// serialization, so it never round-trips through XML.
        /// </summary>
        [XmlAttribute()]
        [Category("03-Result if condition matches")]
        [PropertyOrder(20)]
        [DisplayName("Help (ReadOnly)")]
        [XmlIgnore()]
        public string[] Help {
            get {
                // A new array is built on every get, so changing the returned array never alters
                // what the next call returns.
                string[] mytmpRetObj = {"you can set values of ResultMsg;ResultMsgExtData via using #VarName#",
                                        "Example: ResultMsg=#Txt.Contains#",
                                        "Cond..: #Txt.Contains# #Txt.Contains.Value# #Txt.Matches# #Num.Min# #Num.Max#",
                                        "Header: #Name# #Key# #Description#",
                                        "Value.: #Value# #Txt.Line# #Num.Value#",
                                        "Value.: #Txt.ParseLeft#=#KeyWordFromLeft#,#Txt.ParseRight#=#KeyWordFromLeft#"
                                        };
                return mytmpRetObj;
            }
        }


        #endregion

        #region Methoden

        /// <summary>
        /// Builds a new rule and carries over the header fields Name, Key and Description, the
        /// result fields, the numeric bounds, the two text keys and the job-control list; every
        /// other property keeps the value the constructor gives it. A null argument throws a
        /// NullReferenceException on the first read.
        /// </summary>
        public static ResultClassiRule_cls copy(ResultClassiRule_cls ResultClassiRule_Obj_p) {
            // The new instance starts from the constructor defaults, including its own nested
            // condition objects.
            ResultClassiRule_cls mytmpRetobj = new ResultClassiRule_cls();

            mytmpRetobj.Name = ResultClassiRule_Obj_p.Name;
            mytmpRetobj.Key = ResultClassiRule_Obj_p.Key;
            mytmpRetobj.ResultCode = ResultClassiRule_Obj_p.ResultCode;
            mytmpRetobj.ResultMsg = ResultClassiRule_Obj_p.ResultMsg;
            mytmpRetobj.ResultHasWaring = ResultClassiRule_Obj_p.ResultHasWaring;
            mytmpRetobj.ResultMsgExtData = ResultClassiRule_Obj_p.ResultMsgExtData;
            mytmpRetobj.ResultStatus = ResultClassiRule_Obj_p.ResultStatus;

            mytmpRetobj.Description = ResultClassiRule_Obj_p.Description;
            mytmpRetobj.ConditionNumber_MaxDoub = ResultClassiRule_Obj_p.ConditionNumber_MaxDoub;
            mytmpRetobj.ConditionNumber_Min = ResultClassiRule_Obj_p.ConditionNumber_Min;
            mytmpRetobj.ConditionTextContainsKey = ResultClassiRule_Obj_p.ConditionTextContainsKey;
            mytmpRetobj.ConditionTextMatchesKey = ResultClassiRule_Obj_p.ConditionTextMatchesKey;

            // The list itself is copied, so adding or removing entries on one rule does not change
            // the other. The entries in it are still shared.
            mytmpRetobj.JobControlActivStatusRules = ResultClassiRule_Obj_p.JobControlActivStatusRules == null
                ? null
                : new List<JobControlActivStatus_cls>(ResultClassiRule_Obj_p.JobControlActivStatusRules);

            // Returns a separate rule object, so changing its scalar properties leaves the source
            // unchanged.
            return mytmpRetobj;
        }

        /// <summary>
        /// Builds a one-line summary from ResultCode, Name, the defined conditions and ResultMsg.
        /// Example: Min 1, Max 5, Contains "ERR", Name "R1", ResultCode "C1", ResultMsg "done"
        /// gives "C1 [Name:R1][Cond:N.Min:'1' N.Max:'5' txt.Contains:'ERR'][Msg:done]"; numbers use
        /// the current culture's formatting.
        /// </summary>
        public override string ToString() {
            // Collects the condition parts; each one is appended with a leading space.
            string mytmpRetVal = "";

            // A null bound is left out; a value of zero is still shown.
            if (ConditionNumber_Min != null) {
                mytmpRetVal = mytmpRetVal + " N.Min:'" + ConditionNumber_Min.ToString() + "'";
            }
            if (ConditionNumber_MaxDoub != null) {
                mytmpRetVal = mytmpRetVal + " N.Max:'" + ConditionNumber_MaxDoub.ToString() + "'";
            }
            // Empty or null text conditions are skipped, so a new rule adds no text parts.
            if (!string.IsNullOrEmpty(ConditionTextContainsKey)) {
                mytmpRetVal = mytmpRetVal + " txt.Contains:'" + ConditionTextContainsKey + "'";
            }
            if (!string.IsNullOrEmpty(ConditionTextMatchesKey)) {
                mytmpRetVal = mytmpRetVal + " txt.Matches:'" + ConditionTextMatchesKey + "'";
            }
            // Trim drops the leading space of the first part, so the Cond segment starts directly
            // with text.
            mytmpRetVal = mytmpRetVal.Trim();
            // With no condition set at all, the Cond segment shows a fixed marker instead of being
            // empty.
            if (mytmpRetVal == "") {
                mytmpRetVal = "!!-- not defined --!!";
            }
            
            // An empty or null Name drops the Name segment; both branches pass the same argument
            // array and pick different placeholders.
            if(!string.IsNullOrEmpty(Name)) { 
                // Placeholders {1} to {4} are used and index 0 is never referenced; null
                // ResultCode or ResultMsg become empty text in String.Format.
                mytmpRetVal =  System.String.Format("{1} [Name:{2}][Cond:{3}][Msg:{4}]",
                                                     new object[] {"\r\n", //0
                                                                   ResultCode, //1
                                                                   Name, //2
                                                                   mytmpRetVal, //3
                                                                   ResultMsg //4
                                                });
            } else {
                // Same layout without the Name segment, so index 2 is passed but not used here.
                mytmpRetVal =  System.String.Format("{1} [Cond:{3}][Msg:{4}]",
                                                     new object[] {"\r\n", //0
                                                                   ResultCode, //1
                                                                   Name, //2
                                                                   mytmpRetVal, //3
                                                                   ResultMsg //4
                                                });
            }
            // The result always holds the Cond and Msg segments, even when ResultCode is empty and
            // the string starts with a space.
            return mytmpRetVal;
        }


       
        

        #endregion

        /// <summary>
        /// Pair of numbers for the two-value numeric condition; both are plain doubles, so unlike
        /// the Min and Max bounds neither can be null.
        /// </summary>
        [Serializable()]
        public class ConditionNumCompareFor2Values_cls {
            private double _num1;
            private double _num2;

            /// <summary>
            /// Both numbers start at 0.0, so a new rule's numeric pair is 0 and 0 rather than
            /// undefined.
            /// </summary>
            public ConditionNumCompareFor2Values_cls() {
                FirstNumber = 0.0;
                SecondNumber = 0.0;
            }

            [DisplayName("Number 1")]
            [Description("defines value for input number 1")]
            public double FirstNumber {
                get {
                    return _num1;
                }
                set {
                    _num1 = value;
                }
            }


            [DisplayName("Number 2")]
            [Description("defines value for input number 2")]
            public double SecondNumber {
                get {
                    return _num2;
                }
                set {
                    _num2 = value;
                }
            }

            /// <summary>
            /// Collapsed text shown in the grid, e.g. 3 and 4.5 give "[Num1:3][Num2:4.5]" under a
            /// culture with a point as decimal separator.
            /// </summary>
            public override string ToString() {
                return string.Format("[Num1:{0}][Num2:{1}]", FirstNumber, SecondNumber);
            }
        }

        /// <summary>
        /// Pair of regular-expression strings for the two-value text condition; per its description
        /// each expression is matched against one input value and the captured outputs are
        /// compared.
        /// </summary>
        [Serializable()]
        public class ConditionTextCompareFor2Values_cls  {
            private string _RegEx1;
            private string _RegEx2;

            /// <summary>
            /// Both expressions start as empty strings rather than null, so ToString and
            /// serialization get defined values.
            /// </summary>
            public ConditionTextCompareFor2Values_cls() {
                RegEx1 = "";
                RegEx2 = "";
            }

            /// <summary>
            /// Per the description, the text the expression captures is the value used in the
            /// comparison, e.g. _(.*)_ on "_0815_" yields 0815.
            /// </summary>
            [DisplayName("Regular Expression 1")]
            [Description("defines a regular expression that should match for one of the input values" + "\r" + "\n"
                       + "the output of this reg ex will be used for comparison" + "\r" + "\n"
                       + "Input Value: _0815_" + "\r" + "\n"
                       + "Regex 1: _(.*)_ -> output is 0815")]
            public string RegEx1 {
                get {
                    return _RegEx1;
                }
                set {
                    _RegEx1 = value;
                }
            }

            [DisplayName("Regular Expression 2")]
            [Description("defines a regular expression that should match for the second input value" + "\r" + "\n"
                       + "the output of this reg ex will be used for comparison" + "\r" + "\n"
                       + "Input Value: -00815+" + "\r" + "\n"
                       + "Regex 2: -0(.*)+ -> output is 0815")]
            public string RegEx2 {
                get {
                    return _RegEx2;
                }
                set {
                    _RegEx2 = value;
                }
            }


            /// <summary>
            /// Collapsed text shown in the grid for the pair, e.g. "[RegEx1:_(.*)_][RegEx2:(.*)]";
            /// empty expressions give "[RegEx1:][RegEx2:]".
            /// </summary>
            public override string ToString() {
                return string.Format("[RegEx1:{0}][RegEx2:{1}]",
                                                RegEx1, //0
                                                RegEx2 //1
                                                );
            }

        }
    }
}
