using System;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text;

using Microsoft.CSharp;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace VALSALOR.Tools.CLA
{



public class Tools
{

    /// <span class="code-comment">// Receives value of passed command line arguments paramter string</span>
    /// <span class="code-comment">// and converts it into the type of the propertie.</span>
    /// <span class="code-comment">// Returns the value as object.</span>
    public static object ConvertParamStringToPropertyTypeValue(string ParamStr_p, PropertyInfo pInfo)
    {
        object Valu = null;

        string Typ = pInfo.PropertyType.ToString();


        int IntVal = default;
        long LngVal = default;
        double DblVal = default;

        // Compares full type names, ignoring case, such as "System.Int32".
        if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Typ, typeof(Int32).ToString(), true) == 0)
        {
            if (JF_Tools.CTypeTry(ParamStr_p, ref IntVal))
                Valu = IntVal;
        }
        else if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Typ, typeof(Int64).ToString(), true) == 0)
        {
            if (JF_Tools.CTypeTry(ParamStr_p, ref LngVal))
                Valu = LngVal;
        }
        else if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Typ, typeof(Double).ToString(), true) == 0)
        {
            if (JF_Tools.CTypeTry(ParamStr_p, ref DblVal))
                Valu = DblVal;
        }
        else if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Typ, typeof(string).ToString(), true) == 0)
        {
            Valu = ParamStr_p;
        }

        return Valu;
    }

    /// <summary>
    /// Add structs support to your CLI class for simply store any value in list...
    /// </summary>
    public struct ParamValue_struc
    {
        public object Value;

        public ParamValue_struc(object Value_p)
        {
            this = default;
            Value = Value_p;
        }
    }

    public struct ParamProperty_Info
    {
        public ParamAttribute CLIParam;
        /// <span class="code-comment">// Wird das Attribut ParamAttribute auf die Property eines Objektes angewandt...</span>
        public PropertyInfo PropertyInfo;

        public ParamProperty_Info(ParamAttribute CLIParam, PropertyInfo PropertyInfo)
        {
            this = default;
            this.CLIParam = CLIParam;
            this.PropertyInfo = PropertyInfo;
        }
    }

    /// <span class="code-comment">// Add this attribute to write documentation to the class...</span>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class HelpIntroductionAttribute : System.Attribute
    {
        private string _Header;

        public HelpIntroductionAttribute(string header, string body)
        {
            Header = header;
            Body = body;
        }

        public string Header
        {
            get
            {
                return _Header;
            }

            set
            {
                _Header = value;
            }
        }

        private string _Body;

        public string Body
        {
            get
            {
                return _Body;
            }

            set
            {
                _Body = value;
            }
        }

    }

    /// <span class="code-comment">// Add this attribute to the properties that shall be mapped by command line arguments...</span>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class ParamAttribute : System.Attribute
    {
        private object _DefaultValue;

        private string _UsageExample;

        private string _UsageDescription;

        private string _DisplayName;

        /// <summary>
        /// DefaultValue is assigned to the property as is when defaults are applied, so its runtime
        /// type must match the property type, or SetValue throws.
        /// </summary>
        public ParamAttribute(object DefaultValue_p, string UsageExample_p, string UsageDescription_p, string DisplayName_p = null)
        {
            DefaultValue = DefaultValue_p;
            UsageExample = UsageExample_p;
            UsageDescription = UsageDescription_p;
            DisplayName = DisplayName_p;
        }

        public object DefaultValue
        {
            get
            {
                return _DefaultValue;
            }

            set
            {
                _DefaultValue = value;
            }
        }

        public string UsageExample
        {
            get
            {
                return _UsageExample;
            }

            set
            {
                _UsageExample = value;
            }
        }

        public string UsageDescription
        {
            get
            {
                return _UsageDescription;
            }

            set
            {
                _UsageDescription = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return _DisplayName;
            }

            set
            {
                _DisplayName = value;
            }
        }
    }



    /// <summary>
    /// Class-level introductions come first, then one block per annotated property, each preceded
    /// by a 45-dash rule. A null Body or UsageDescription throws here.
    /// </summary>
    public static string HelpAutoDocu_Get(object CLA_Class_p)
    {
        var SB = new StringBuilder();

        foreach (var HI in HelpIntroductions_Get(CLA_Class_p))
        {
            SB.AppendLine(HI.Header);
            // Turns the two-character sequence backslash-n from attribute text into real line
            // breaks.
            SB.AppendLine(HI.Body.Replace(@"\n", "\r\n"));
            SB.AppendLine();
        }

        foreach (var CLIParamPropertyInfo in ParamProperties_Get(CLA_Class_p, false).Values)
        {
            SB.AppendLine(" " + Microsoft.VisualBasic.Strings.StrDup(45, "-"));
            SB.AppendLine(PropertyInfoFormatedStringGet(CLIParamPropertyInfo));
        }

        return SB.ToString();
    }

    public static string PropertyInfoFormatedStringGet(ParamProperty_Info CLIParamPropertyInfo_p)
    {
        var SB = new StringBuilder();

        SB.AppendLine(" Parameter...: -" + CLIParamPropertyInfo_p.PropertyInfo.Name);
        // Continuation lines are indented 15 spaces, the width of " Description.: ", so wrapped
        // text lines up under the first line.
        SB.AppendLine(" Description.: " + CLIParamPropertyInfo_p.CLIParam.UsageDescription.Replace(@"\n", "\r\n").Replace("\r\n", "\r\n" + Microsoft.VisualBasic.Strings.StrDup(15, " ")));
        SB.AppendLine(" UsageExample: -" + CLIParamPropertyInfo_p.PropertyInfo.Name + " " + CLIParamPropertyInfo_p.CLIParam.UsageExample);

        return SB.ToString();
    }


    /// <summary>
    /// Assumes name/value pairs: odd items open a line and even items end it. A bool switch with no
    /// value shifts every later pair, and an odd count leaves the last item without a line break.
    /// </summary>
    public static string TransmittedCLAs_Get(ReadOnlyCollection<string> CLAs_p)
    {
        var SB = new StringBuilder("CommandLineArgs transmitted:");
        SB.AppendLine();

        var I = 0;


        foreach (var CLA in CLAs_p)
        {
            I = checked(I + 1);
            if (I % 2 == 0)
            {
                SB.AppendLine(" " + CLA);
            }
            else
            {
                SB.Append(CLA);
            }
        }

        return SB.ToString();
    }

    /// <summary>
    /// Liest die Hilfe Texte der übergebenen Class Property HelpIntroductionAttribute aus und liefert alle zurück...
    /// </summary>
    public static IEnumerable<HelpIntroductionAttribute> HelpIntroductions_Get(object Class_p)
    {
        var HelpIntroductions = new List<HelpIntroductionAttribute>();

        var ClassAttributes = Class_p.GetType().GetCustomAttributes(typeof(HelpIntroductionAttribute), false);

        for (var I = 0; I <= ClassAttributes.Length - 1; I++)
        {
            var HI = (HelpIntroductionAttribute)ClassAttributes[I];

            HelpIntroductions.Add(HI);
        }

        return HelpIntroductions;
    }


    /// <summary>
    /// Ermittel alle Properties der CLA-Klasse die mit dem Attribute ParamAttribute versehen worden sind...
    /// </summary>
    public static Dictionary<string, ParamProperty_Info> ParamProperties_Get(object Class_p, bool SetDefault)
    {

        var ParamAttributeProperties = new Dictionary<string, ParamProperty_Info>();

        PropertyInfo[] CLA_Properties = Class_p.GetType().GetProperties();

        for (var I0 = 0; I0 <= CLA_Properties.Length - 1; I0++)
        {
            var Property = CLA_Properties[I0];
            var Attributes = Property.GetCustomAttributes(typeof(ParamAttribute), false);

            for (var I1 = 0; I1 <= Attributes.Length - 1; I1++)
            {

                var CLIParam = (ParamAttribute)Attributes[I1];

                ParamAttributeProperties.Add(Property.Name.ToUpper(), new ParamProperty_Info(CLIParam, Property));

                // With SetDefault, every annotated property is reset to its default before
                // parsing, so switches that are not passed keep their defaults.
                if (SetDefault)
                    Property.SetValue(Class_p, CLIParam.DefaultValue, null);
            }
        }

        return ParamAttributeProperties;
    }



    /// <summary>
    /// Returns true if at least one switch matched an annotated property.
    /// </summary>
    public static bool ApplCLAs_Parse(ReadOnlyCollection<string> CLAs_p, ref object CLA_Obj_p)
    {
        var ClassParams = ParamProperties_Get(CLA_Obj_p, true);

        /// All CLA Parameters Dictionary
        var CLAsDict = new Dictionary<string, ParamValue_struc>();

        var IsValideParameter = false;

        int I1 = -1;

        // Value tokens are visited here too. They are skipped because they do not start with "-".
        // A value that starts with "-", such as a negative number, is taken as a switch and is
        // never assigned.
        foreach (var ArgItem in CLAs_p)
        {
            I1 = checked(I1 + 1);
            /// Does the item start with a dash '-'?
            if (ArgItem.StartsWith("-"))
            {
                /// Delete the leading dash
                var CLAName = ArgItem.Substring(1).ToUpper();

                if (ClassParams.ContainsKey(CLAName))
                {
                    IsValideParameter = true;

                    var PropertyInfo = ClassParams[CLAName].PropertyInfo;

                    /// Boolean Properties needs no values, if its ther, its set automatically to true
                    if (PropertyInfo.PropertyType == typeof(bool))
                    {
                        // Bool switches never consume the following token, even if it is a value.
                        PropertyInfo.SetValue(CLA_Obj_p, true, null);
                    }

                    /// Not a Boolean Property, we need the next CLA (Value of the parameter e.g. for CLA -Language DE the value is DE...) 
                    /// Determine the value...
                    else
                    {
                        if (I1 + 1 < CLAs_p.Count)
                        { /// Check index exists in CLAs_p...
                            if (!(CLAs_p[I1 + 1].StartsWith("-")))
                            {
                                /// Gets the string value and converts it depending on the property object type...
                                object objValue_p = ConvertParamStringToPropertyTypeValue(CLAs_p[I1 + 1], PropertyInfo);

                                if (objValue_p != null)
                                    /// Assign value to type...
                                    PropertyInfo.SetValue(CLA_Obj_p, objValue_p, null);
                            }
                        }
                    }
                }

                /// Writes all cmd parameters into a folio that may be used later for e.g. path creations...
                if (!CLAsDict.ContainsKey(CLAName))
                {
                    ParamValue_struc PVal = new ParamValue_struc
                    {
                        Value = ""
                    };

                    /// Check whether there is at least another value in CLAs_p
                    if (I1 + 2 <= CLAs_p.Count)
                    {
                        /// Check whether the next value is not another cli parameter, starting with -...
                        if (!(CLAs_p[I1 + 1].StartsWith("-")))
                        {
                            PVal.Value = CLAs_p[I1 + 1];

                            CLAsDict.Add(CLAName, PVal);
                        }
                    }
                }
            }
        }
        /// for items in argslist

        /// <span class="code-comment">// Replace all hash marks with collected values...</span>
        foreach (var ParamProp in ClassParams.Values)
        {
            if (ParamProp.PropertyInfo != null)
            {
                if (ParamProp.PropertyInfo.PropertyType != null)
                {
                    if (ParamProp.PropertyInfo.PropertyType == typeof(string))
                    {
                        // A string property whose value is null after defaults and parsing yields
                        // no placeholders here.
                        string PropValue = Conversions.ToString(ParamProp.PropertyInfo.GetValue(CLA_Obj_p, null));

                        IEnumerable<string> allUsedGitterVars = GetAllUsedGitterVarNames(PropValue);

                        foreach (var GitterVar in allUsedGitterVars)
                        {
                            // Names are looked up in upper case, but the replace uses the name
                            // exactly as written in the text. "#lang#" is filled from -LANG, and
                            // only that exact spelling is replaced.
                            if (CLAsDict.ContainsKey(GitterVar.ToUpper()))
                            {
                                PropValue = PropValue.Replace("#" + GitterVar + "#", Conversions.ToString(CLAsDict[GitterVar.ToUpper()].Value));
                                /// set back the replaced string...
                                ParamProp.PropertyInfo.SetValue(CLA_Obj_p, PropValue, null);
                            }
                        }
                        /// next gitter var...
                    }
                }
            }
        }
        /// next param prop
        return IsValideParameter;
    }




    /// <summary>
    /// Collects all the variable placeholders, used in the text within hash marks #, from the docmaker class path... e.g. "#Language#"...
    /// </summary>
    internal static IEnumerable<string> GetAllUsedGitterVarNames(string text)
    {
        var l = new List<string>();
        var FoundCLA = "";

        do
        {
            text = GetNextUsedGitterVarName(text, ref FoundCLA);

            if (!string.IsNullOrEmpty(FoundCLA))
                if (!l.Contains(FoundCLA))
                    l.Add(FoundCLA);
        }
        while (!string.IsNullOrEmpty(text));

        return l;
    }

    /// <summary>
    /// Finds the next used gitter variable e.g. "#MyVar#"
    /// </summary>
    internal static string GetNextUsedGitterVarName(string text, ref string foundGitterVarName)
    {
        if (string.IsNullOrEmpty(text))
            return null;

        var IndexGitterFirst = text.IndexOf('#');

        if (IndexGitterFirst == -1)
            return null;

        // A '#' as the last character cannot open a placeholder. This also keeps the search start
        // below within the valid range.
        if (IndexGitterFirst == unchecked(text.Length - 1))
            return null;

        // Starting at first+2 skips "##", so an empty name is never closing-matched.
        var IndexGitterSecond = text.IndexOf('#', IndexGitterFirst + 2);

        if (IndexGitterSecond < IndexGitterFirst)
            return null;

        var CLAStarts = IndexGitterFirst + 1;
        var CLAEnds = IndexGitterSecond - 1;

        // Accepts one-character names: for "#A#" start and end are both 1, so the name is "A".
        if (CLAEnds < CLAStarts)
            return null;

        var CLALength = CLAEnds - CLAStarts + 1;

        foundGitterVarName = text.Substring(CLAStarts, CLALength);

        // Nothing follows the closing '#'; null ends the caller's loop after this name is kept.
        if (text.Length <= IndexGitterSecond + 1)
            return null;

        return text.Substring(IndexGitterSecond + 1);
    }



}
}
