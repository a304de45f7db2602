/*
 * Defines a named placeholder that is edited in a property grid and substituted into text. The
 * name is always stored wrapped in '#' characters. When CustomVarReplace finds that name in a
 * string, it expands the Input template against a given object through
 * OpenFileRule.GitterVarReplace, passes the result through ReplacingRules.ReplaceExecute, and puts
 * the outcome in place of the name.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Collections = System.Collections.ObjectModel;
using Json = System.Runtime.Serialization.Json;
using IO = System.IO;
using Win = System.Windows;
using Microsoft.VisualBasic.CompilerServices;
using VALSALOR.Tools.OrderedPropertyGrid;







namespace VALSALOR.PlmJobManager.JobServer
{
    [Serializable()]
    public class CustomVariable_cls
    {
        /// <summary>
        /// Name_lp is set directly, bypassing the Name setter, so a new instance has an empty Name
        /// and CustomVarReplace leaves text unchanged until a name is assigned.
        /// </summary>
        public CustomVariable_cls()
        {
            Name_lp = "";
            Input = "";
            ReplacingRules = new ReplacingRules_cls();
        }
        private const string Cat01 = "Custom Variable";


        [Category(Cat01)]
        [DisplayName("01 - Custom Var Name")]
        [PropertyOrder(10)]
        [Description("defines the name of the custom variable")]
        public string Name
        {
            get
            {
                return (Conversions.ToString(Name_lp));
            }
            // Adds any missing leading or trailing '#', so "Foo" and "#Foo" both become "#Foo#",
            // and an empty value becomes "#" alone. The value must not be null, since StartsWith
            // is called on it.
            set
            {
                if (!value.StartsWith("#"))
                {
                    value = string.Format("#{0}", value);
                }
                if (!value.EndsWith("#"))
                {
                    value = string.Format("{0}#", value);
                }
                Name_lp = value;
            }
        }


        /// <summary>
        /// The backing store is typed object, and the Name getter turns it into a string with
        /// Conversions.ToString.
        /// </summary>
        private object _Name_lp;
        private object Name_lp
        {
            get
            {
                return _Name_lp;
            }
            set
            {
                _Name_lp = value;
            }
        }


        private string _Input;
        [Category(Cat01)]
        [DisplayName("02 - Input String")]
        [PropertyOrder(20)]
        [Description("defines the input string for the custom variable" + "\r\n" + "you can also define gitter variables of the current object" + "\r\n" + "Example: #ObjectClass#" + "\r\n" + "Hint: all properties of class Datasets_and_Irs_cls are allowed, check list box for all available gitter variables")]
        [Editor(typeof(PropertyGitterVar_Selector_cls), typeof(UITypeEditor))]
        public string Input
        {
            get
            {
                return _Input;
            }
            set
            {
                _Input = value;
            }
        }


        private ReplacingRules_cls _ReplacingRules;
        [Category(Cat01)]
        [DisplayName("03 - Replacing Rules")]
        [PropertyOrder(30)]
        [Description("defines the replacing rules to edit this custom variable")]
        [Editor(typeof(ReplacingRulesEditor), typeof(UITypeEditor))]
        public ReplacingRules_cls ReplacingRules
        {
            get
            {
                return _ReplacingRules;
            }
            set
            {
                _ReplacingRules = value;
            }
        }


        public override string ToString()
        {
            return Name;
        }


        /// <summary>
        /// Returns Input_p unchanged when Name is empty or does not occur in it. Otherwise Input is
        /// expanded once per call, and every occurrence of Name gets that same value. The result is
        /// always a string, though it is typed as object.
        /// </summary>
        public object CustomVarReplace(string Input_p, object Object_p)
        {
            string TextOutput = Input_p;
            if (!string.IsNullOrEmpty(Name) && Input_p.Contains(Name))
            {
                string TextReplaced = Input;
                TextReplaced = OpenFileRule.GitterVarReplace(TextReplaced, Object_p);
                string TextReplacingRules = ReplacingRules.ReplaceExecute(TextReplaced);
                TextOutput = TextOutput.Replace(Name, TextReplacingRules);
            }
            return TextOutput;
        }
    }


}
