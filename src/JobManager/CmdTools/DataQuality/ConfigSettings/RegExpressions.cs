/*
 * Runs a text through a configurable list of regular expressions for a data-quality check, after
 * filling #...# placeholders in each pattern from the current object's data. IsMatch stores the
 * given object in a field, then picks all-must-match or any-must-match mode from
 * allPatternsHaveToMatch. Each pattern goes through GitterVarReplace and is tested
 * case-insensitively against the upper-cased text. The attributes group and order the settings in
 * a property grid. The derived class adds a dataset type setting and its own summary text. The
 * private helpers read the stored object, so they depend on IsMatch having set it first.
 */
namespace JobManager.CmdTools.DataQuality.ConfigSettings
{
    using VALSALOR.Tools.OrderedPropertyGrid;
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml.Serialization;
    using System.ComponentModel;

    /// <summary>
    /// PropertySorter works with the PropertyOrder values below to fix the order of the settings in
    /// the grid, which the numbered display names also show.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    [DisplayName("Regular expression patterns")]
    public class RegExpressions_cls
    {
        bool _allPatternsHaveToMatch { get; set; }
        /// <summary>
        /// Stays null until the constructor runs. The public setter can still put null back, and
        /// then the loops and ToString would throw.
        /// </summary>
        string[] _regExpressionPatterns { get; set; }


        /// <summary>
        /// Set by IsMatch and read only by GitterVarReplace. XmlIgnore keeps this runtime object
        /// out of the serialized settings, and Browsable(false) keeps it out of the grid.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        private VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_Obj;



        //============================================================================================================
        // public methods exposed


        /// <summary>
        /// Initializes a new instance of the <see cref="RegExpressions_cls"/> class.
        /// </summary>
        public RegExpressions_cls()
        {
            // init defaults
            allPatternsHaveToMatch = true;
            // Starting with an empty array lets ToString report 0 patterns. IsMatch then gives
            // true in all-match mode and false in any-match mode.
            regExpressionPatterns = new string[] { };
        }



        [DisplayName("1. all patterns have to match")]
        [Description("defines if all patterns have to match or if any pattern has to match \r\ntrue -> all patterns have to match\r\nfalse -> any patterns have to match")]
        [CategoryAttribute("Multiple Reg Expressions")]
        [PropertyOrder(10)]
        public bool allPatternsHaveToMatch
        {
            get { return _allPatternsHaveToMatch; }
            set { this._allPatternsHaveToMatch = value; }
        }


        [DisplayName("2. regular expression patterns")]
        [Description("defines the list of regular expression patterns")]
        [CategoryAttribute("Multiple Reg Expressions")]
        [PropertyOrder(11)]
        public string[] regExpressionPatterns
        {
            get { return _regExpressionPatterns; }
            set { this._regExpressionPatterns = value; }
        }



        /// <summary>
        /// Checks the text against the patterns, after filling in the object placeholders.
        /// </summary>
        public bool IsMatch(string text_p, ref VALSALOR.PlmJobManager.JobServer.ObjectData_cls objectData_Obj_p)
        {
            // The object is kept in a field so GitterVarReplace can reach it. The ref parameter is
            // only read, never reassigned.
            objectData_Obj = objectData_Obj_p;

            if (allPatternsHaveToMatch)
            {
                return IsMatchAll(text_p);
            }
            else
            {
                return IsMatchAny(text_p);
            }
        }



        private bool IsMatchAll(string text_p)
        {
            // Stops at the first pattern that fails to match. With no patterns the loop never
            // runs, and the method returns true.
            foreach (var item1 in regExpressionPatterns)
                {
                    var RegExPattern1 = GitterVarReplace(item1);
                    // Upper-casing is redundant next to IgnoreCase, so lettercase never affects
                    // the result. For example, "^#ItemId#/" with ItemName "ab12" becomes "^ab12/",
                    // which matches "AB12/A". Inserted values are not escaped, so any regex syntax
                    // in them acts as part of the pattern.
                    if (!Regex.IsMatch(text_p.ToUpper(), RegExPattern1, RegexOptions.IgnoreCase))

                    return false;
                }
                return true;
        }

        /// <summary>
        /// Returns true at the first match, and false when no pattern matches or the list is empty.
        /// </summary>
        private bool IsMatchAny(string text_p)
        {
            foreach (var item in regExpressionPatterns)
            {
                var RegExPattern = GitterVarReplace(item);
                if (Regex.IsMatch(text_p.ToUpper(), RegExPattern, RegexOptions.IgnoreCase))
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Applies plain, case-sensitive string replacements one after another, in this fixed
        /// order. Text inserted early can therefore be changed by a later token that it happens to
        /// contain. A token missing from the pattern leaves it unchanged. A null value removes the
        /// token, because string.Replace treats a null replacement as empty.
        /// </summary>
        private string GitterVarReplace(String text_p)
        {
            string GitterText = "";
            GitterText = text_p.Replace("#ItemId#", objectData_Obj.ObjectIr.ItemName);
            GitterText = GitterText.Replace("#Rev#", objectData_Obj.ObjectIr.Rev);
            GitterText = GitterText.Replace("#IrId#", objectData_Obj.ObjectIr.Rev);
            GitterText = GitterText.Replace("#Ir_Puid#", objectData_Obj.ObjectIr.ir_puid);

            GitterText = GitterText.Replace("#ObjectId#", objectData_Obj.ObjectId);
            GitterText = GitterText.Replace("#ObjectName#", objectData_Obj.ObjectName);
            GitterText = GitterText.Replace("#ObjectType#", objectData_Obj.ObjectType);
            GitterText = GitterText.Replace("#ObjectOwningSiteId#", objectData_Obj.ObjectOwningSiteID);
            GitterText = GitterText.Replace("#ObjectFromSiteId#", objectData_Obj.ObjectFromSiteID);
            GitterText = GitterText.Replace("#ObjectCliName#", objectData_Obj.ObjectCliName);
            GitterText = GitterText.Replace("#ObjectFs_Vol#", objectData_Obj.ObjectFs_Vol);
            GitterText = GitterText.Replace("#ObjectFs_NE#", objectData_Obj.ObjectFs_NE);
            GitterText = GitterText.Replace("#ObjectFs_DPNE#", objectData_Obj.ObjectFs_DPNE);

            GitterText = GitterText.Replace("#ObjectGroup#", objectData_Obj.ObjectGroup);
            GitterText = GitterText.Replace("#ObjectOwner#", objectData_Obj.ObjectOwner);
            GitterText = GitterText.Replace("#ObjectPuid#", objectData_Obj.ObjectPuid);

            // These values come from a nested object on the object data, which has to be non-null
            // for any pattern to be processed.
            GitterText = GitterText.Replace("#IrNameCLI#", objectData_Obj.ObjectCliNameParse_Obj.IrNameCLI);
            GitterText = GitterText.Replace("#ItemIdCLI#", objectData_Obj.ObjectCliNameParse_Obj.ItemIdCLI);

            // The date is formatted by DateTime.ToString under the current culture. A pattern
            // built around it has to expect that culture's format.
            GitterText = GitterText.Replace("#ObjectCreateDate#", objectData_Obj.ObjectCreateDate.ToString());

            GitterText = GitterText.Replace("#ObjectFs_DPNE#", objectData_Obj.ObjectFs_DPNE);

            GitterText = GitterText.Replace("#ObjectLastModDate#", objectData_Obj.ObjectLastModDate.ToString());
            GitterText = GitterText.Replace("#ObjectLastModUser#", objectData_Obj.ObjectLastModUser);
            GitterText = GitterText.Replace("#ObjectUgMaster_Type#", objectData_Obj.ObjectUgMaster_Type);
            GitterText = GitterText.Replace("#ProcStateCol01#", objectData_Obj.ProcStateCol01);
            GitterText = GitterText.Replace("#ProcStateCol02#", objectData_Obj.ProcStateCol02);
            GitterText = GitterText.Replace("#ProcStateCol03#", objectData_Obj.ProcStateCol03);
            GitterText = GitterText.Replace("#ProcStateCol04#", objectData_Obj.ProcStateCol04);
            GitterText = GitterText.Replace("#ProcStateCol05#", objectData_Obj.ProcStateCol05);
            GitterText = GitterText.Replace("#ProcStateCol06#", objectData_Obj.ProcStateCol06);
            GitterText = GitterText.Replace("#ProcStateCol07#", objectData_Obj.ProcStateCol07);
            GitterText = GitterText.Replace("#ProcStateCol08#", objectData_Obj.ProcStateCol08);
            GitterText = GitterText.Replace("#ProcStateCol09#", objectData_Obj.ProcStateCol09);
            GitterText = GitterText.Replace("#ProcStateCol10#", objectData_Obj.ProcStateCol10);
            GitterText = GitterText.Replace("#ProcStateCol11#", objectData_Obj.ProcStateCol11);
            GitterText = GitterText.Replace("#ProcStateCol12#", objectData_Obj.ProcStateCol12);
            GitterText = GitterText.Replace("#ProcStateCol13#", objectData_Obj.ProcStateCol13);
            GitterText = GitterText.Replace("#ProcStateCol14#", objectData_Obj.ProcStateCol14);
            GitterText = GitterText.Replace("#ProcStateCol15#", objectData_Obj.ProcStateCol15);
            GitterText = GitterText.Replace("#ProcStateCol16#", objectData_Obj.ProcStateCol16);
            GitterText = GitterText.Replace("#ProcStateCol17#", objectData_Obj.ProcStateCol17);
            GitterText = GitterText.Replace("#ProcStateCol18#", objectData_Obj.ProcStateCol18);
            GitterText = GitterText.Replace("#ProcStateCol19#", objectData_Obj.ProcStateCol19);
            GitterText = GitterText.Replace("#ProcStateCol20#", objectData_Obj.ProcStateCol20);
            GitterText = GitterText.Replace("#ProcStateColRf#", objectData_Obj.ProcStateColRf);

            return GitterText;
        }

        /// <summary>
        /// Summary text for the grid. For example, three patterns in all-match mode give "[defined
        /// patterns:3][matching type:all]".
        /// </summary>
        public override string ToString()
        {
            var matchType = "any";
            if (allPatternsHaveToMatch) matchType = "all";

            // Count() is the LINQ extension, which here just returns the array length.
            return string.Format("[defined patterns:{0}][matching type:{1}]", regExpressionPatterns.Count().ToString(), matchType);
        }
    }





    //====================================================================
    // here comes the dataset related part
    //--------------------------------------------------------------------
    [TypeConverter(typeof(PropertySorter))]
    [DisplayName("Regular expression patterns DS")]
    public class RegExpressionsDS_cls : RegExpressions_cls
    {
        /// <summary>
        /// Backing store for UGDatasetType. It is set to UGMASTER by the constructor.
        /// </summary>
        UGDatasetRegExEnum _UGDatasetType { get; set; }
        public RegExpressionsDS_cls()
        {
            // The base constructor has already set all-match mode and an empty pattern list when
            // this default is applied.
            UGDatasetType = UGDatasetRegExEnum.UGMASTER;
        }

        [DisplayName("3. UG dataset type")]
        [Description("defines the datasets type this rule is valid for")]
        [CategoryAttribute("Multiple Reg Expressions")]
        [PropertyOrder(12)]
        public UGDatasetRegExEnum UGDatasetType
        {
            get { return _UGDatasetType; }
            set { this._UGDatasetType = value; }
        }

        /// <summary>
        /// Same summary as the base class, with the dataset type added first. For example, UGMASTER
        /// with two patterns in any-match mode gives "[UGType:UGMASTER][patterns:2][matching
        /// type:any]".
        /// </summary>
        public override string ToString()
        {
            var matchType = "any";
            if (allPatternsHaveToMatch) matchType = "all";

            return string.Format("[UGType:{0}][patterns:{1}][matching type:{2}]", UGDatasetType.ToString(), regExpressionPatterns.Count(), matchType);
        }
    }


}
