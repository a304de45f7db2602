/*
 * Holds the rule and variable lists used to rewrite strings, plus the modal grid editor for the
 * rule list. ReplacingRulesEditor opens a collection dialog on the Rules list of a cloned value
 * and returns a fresh ReplacingRules_cls on OK or the original on cancel.
 * ReplacingRules_cls.ReplaceExecute feeds a string through each ReplacingRule_cls in list order,
 * each rule working on the previous output. CustomVariables_cls.CustomVarReplace chains
 * CustomVariable_cls replacements the same way, passing an extra object to each.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using VALSALOR.Tools.OrderedPropertyGrid;


namespace VALSALOR.PlmJobManager.JobServer
{
    public class ReplacingRulesEditor : UITypeEditor
    {
        public ReplacingRulesEditor()
        {
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            ReplacingRules_cls newRules = new ReplacingRules_cls();
            // The dialog gets the Rules list of the CloneObject result; value itself is returned
            // only on cancel.
            ReplacingRules_cls replacingRules = (ReplacingRules_cls)VALSALOR.Tools.JF_Tools.CloneObject(value);
            JFCollectionEditor.JFCollectionEditorForm collectionEditorForm = new JFCollectionEditor.JFCollectionEditorForm();
            collectionEditorForm.JFCollectionEditorInitialize<ReplacingRule_cls>(replacingRules.Rules, ".xml",null,"", true, true, false);
            collectionEditorForm.Text = "Setup - Replacing Rules";
            if (collectionEditorForm.ShowDialog() == DialogResult.OK)
            {
                object TempList = collectionEditorForm.ValueGet();
                // ValueGet's result is treated as an IEnumerable<ReplacingRule_cls> and copied
                // into the new container's empty list.
                newRules.Rules.AddRange((System.Collections.Generic.IEnumerable<ReplacingRule_cls>)TempList);
            }
            else
            {
                newRules = (ReplacingRules_cls)value;
            }

            collectionEditorForm.Dispose();
            // The base implementation returns the object it is given, so the grid receives
            // newRules.
            return base.EditValue(context, provider, newRules);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }

    /// <summary>
    /// The constructor gives every new instance an empty Variables list, though the setter accepts
    /// whatever list is assigned, null included.
    /// </summary>
    [Serializable()]
    public class CustomVariables_cls
    {
        #region "Variables"
        private List<CustomVariable_cls> _Variables;
        #endregion

        #region "Constructors"
        public CustomVariables_cls()
        {
            this.Variables = new List<CustomVariable_cls>();
        }
        #endregion

        #region "Properties"
        public List<CustomVariable_cls> Variables
        {
            get
            {
                return this._Variables;
            }
            set
            {
                this._Variables = value;
            }
        }
        #endregion

        #region "Methods"
        public override string ToString()
        {
            return string.Format("{0} Custom Variables defined", this.Variables.Count);
        }

        /// <summary>
        /// Each variable works on the running result in list order, so the second sees the first's
        /// output; Convert.ToString makes each step's result the string for the next, and with no
        /// variables Input_p comes back as is.
        /// </summary>
        public string CustomVarReplace(string Input_p, object Object_p)
        {
            string tmpResult = Input_p;
            foreach (var CustVar in this.Variables)
            {
                tmpResult = Convert.ToString(CustVar.CustomVarReplace(tmpResult, Object_p));
            }
            return tmpResult;
        }
        #endregion
    }

    [Serializable()]
    public class ReplacingRules_cls
    {
        #region "Variables"
        private List<ReplacingRule_cls> _Rules;
        #endregion

        #region "Constructors"
        public ReplacingRules_cls()
        {
            this.Rules = new List<ReplacingRule_cls>();
        }
        #endregion

        #region "Properties"
        public List<ReplacingRule_cls> Rules
        {
            get
            {
                return this._Rules;
            }
            set
            {
                this._Rules = value;
            }
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// Order matters: rules A to B then B to C turn 4711/A into 4711/C, while the reverse order
        /// gives 4711/B; an empty list returns Input_p unchanged.
        /// </summary>
        public string ReplaceExecute(string Input_p)
        {
            string tmpResult = Input_p;
            //Execute all defined replacing rules
            foreach (ReplacingRule_cls ReplRule in this.Rules)
            {
                tmpResult = ReplRule.ReplaceExecute(tmpResult);
            }
            return tmpResult;
        }

        /// <summary>
        /// Count text shown in the grid, e.g. 2 Replacing Rules defined.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} Replacing Rules defined", this.Rules.Count);
        }
        #endregion
    }

    [Serializable()]
    public class ReplacingRule_cls
    {
        #region "Variables"
        /// <summary>
        /// Shared grid category for all four rule properties.
        /// </summary>
        private const string Cat01 = "Replacing Rule";
        private string _Name;
        private ReplacingRuleType _Type;
        private string _Search;
        private string _Replace;
        #endregion

        #region "Constructors"
        /// <summary>
        /// A new rule is a String_Replace with an empty Search, which ReplaceExecute skips, so it
        /// leaves input unchanged.
        /// </summary>
        public ReplacingRule_cls()
        {
            this.Name = "";
            this.Type = ReplacingRuleType.String_Replace;
            this.Search = "";
            this.Replace = "";
        }
        #endregion

        #region "Properties"
        [Category(Cat01)]
        [DisplayName("01 - Rule Name")]
        [PropertyOrder(10)]
        [Description("defines the name of the replacing rule")]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        [Category(Cat01)]
        [DisplayName("02 - Rule Type")]
        [PropertyOrder(20)]
        [Description("defines the type of this replacing rule\r\nString_Replace: replaces the search string with the replace string\r\n                Example:\r\n                Input..: 4711/A\r\n                Search.: A\r\n                Replace: B\r\n                Output.: 4711/B\r\nRegEx_Replace.: replaces the search string with the replace string with regular expressions\r\n                Example:\r\n                Input..: 4711/A\r\n                Search.: (.*)/(.*)\r\n                Replace: Item $1 Rev $2\r\n                Output.: Item 4711 Rev A")]
        public ReplacingRuleType Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                this._Type = value;
            }
        }

        [Category(Cat01)]
        [DisplayName("03 - Search")]
        [PropertyOrder(30)]
        [Description("defines the searched text\r\nfor type String_Replace -> searched text should be a string\r\n               Example:\r\n               Input..: 4711/A\r\n               Search.: A\r\n               Replace: B\r\n               Output.: 4711/B\r\nfor type RegEx_Replace  -> searched text should be regular expression\r\n               Example:\r\n               Input..: 4711/A\r\n               Search.: (.*)/(.*)\r\n               Replace: Item $1 Rev $2\r\n               Output.: Item 4711 Rev A")]
        public string Search
        {
            get
            {
                return this._Search;
            }
            set
            {
                this._Search = value;
            }
        }

        [Category(Cat01)]
        [DisplayName("04 - Replace")]
        [PropertyOrder(40)]
        [Description("defines the replacing text\r\nfor type String_Replace -> replacing text should be a string\r\n              Example:\r\n              Input..: 4711/A\r\n              Search.: A\r\n              Replace: B\r\n              Output.: 4711/B\r\nfor type RegEx_Replace  -> you can define reg ex variables with $1...n\r\n              Example:\r\n              Input..: 4711/A\r\n              Search.: (.*)/(.*)\r\n              Replace: Item $1 Rev $2\r\n              Output.: Item 4711 Rev A")]
        public string Replace
        {
            get
            {
                return this._Replace;
            }
            set
            {
                this._Replace = value;
            }
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// String_Replace replaces every occurrence, e.g. a/b/c with / and _ gives a_b_c; null or
        /// empty input or Search skip it, since string.Replace rejects a null or empty search.
        /// RegEx_Replace hands all three strings to Regex.Replace as they are: X-12 with
        /// (\w+)-(\d+) and $2:$1 gives 12:X, while null arguments or an invalid pattern throw there
        /// and reach the caller. Any other Type returns the input unchanged.
        /// </summary>
        public string ReplaceExecute(string Input_p)
        {
            string tmpResult = Input_p;
            switch (this.Type)
            {
                case ReplacingRuleType.String_Replace:
                    if (!string.IsNullOrEmpty(tmpResult) && !string.IsNullOrEmpty(this.Search))
                    {
                        tmpResult = tmpResult.Replace(this.Search, this.Replace);
                    }
                    break;
                case ReplacingRuleType.RegEx_Replace:
                    tmpResult = System.Text.RegularExpressions.Regex.Replace(tmpResult, this.Search, this.Replace);
                    break;
            }
            return tmpResult;
        }

        /// <summary>
        /// Returns Name, so a new rule has an empty label.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
        #endregion
    }
}
