/*
 * Models a named user access rule as an array of conditions. Each condition compares the resolved
 * value of a variable such as %UserName% against a configured value. Assigning VarName resolves
 * the name through StringEnvironValuesGet into VarNameHasValue. EvalBoolean later compares that
 * stored text with VarValue using the chosen operator. Active and IncludeExclude are kept with
 * each condition but EvalBoolean reads neither. The PropertyOrder and Description attributes order
 * and label the members for the PropertySorter type converter.
 */
using VALSALOR.Tools;
using VALSALOR.Tools.OrderedPropertyGrid;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Xml.Serialization;


namespace VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig
{
    [TypeConverter(typeof(PropertySorter))]
    public class UserAccessRule_cls
    {
        //--- var's ---
        string Name_lp;
        /// <summary>
        /// This stays null until it is assigned, because the constructor sets only Name.
        /// </summary>
        EvalValues_cls[] AccessCond_lp;

        //--- constr ---
        public UserAccessRule_cls()
        {
            Name = "UserName";

        }

        [PropertyOrder(1)]
        [Description(
            "Name of Access Rule" + "\r\n" + 
            "Hint: the Name can be used to describe this AccessRule"
            )]
        public string Name { get => Name_lp; set => Name_lp = value; }

        [PropertyOrder(2)]
        [Description(
            "Defines List of Access Conditons in this Rule")]
        public EvalValues_cls[] AccessConditions { get => AccessCond_lp; set => AccessCond_lp = value; }


        [TypeConverter(typeof(PropertySorter))]
        public class EvalValues_cls
        {
            //--- vars --
            string Name_lp;
            bool Active_lp;
            InclExclude_Enum InclExclude_Enum_LP;

            string VarName_lp;
            /// <summary>
            /// Holds the resolved value of VarName. The VarName setter refreshes it only when the
            /// name changes. Because it is a public field, callers can also overwrite it directly.
            /// </summary>
            public string VarNameHasValue;
            string Operater_lp;
            string VarValue_lp;

            //--- constr ---
            public EvalValues_cls()
            {
                Name = "?User (Incl.)?";
                // Going through the property while the field is still null triggers resolution, so
                // VarNameHasValue is filled at construction. With VarValue '*' and operator
                // 'like', a new condition matches any value.
                VarName = "%UserName%";
                VarValue = "*";
                Operater = "like";
                IncludeExclude = InclExclude_Enum.Include;
                Active = true;
            }

            public bool EvalBoolean()
            {
                bool result = false;
                // The operator text must match exactly, including case. Any text not listed, such
                // as 'LIKE', leaves result false.
                switch (Operater)
                {
                    case "=":
                        result = VarNameHasValue.ToUpper() == VarValue.ToUpper();
                        break;
                    case "<":
                        {
                            string wVarNameHasValue = VarNameHasValue.ToUpper();
                            long defaultValue = 0L;
                            // '<' and '>' compare numerically rather than alphabetically. The left
                            // side is converted with 0 passed as its default and the right side
                            // with 1.
                            long left = JF_Tools.CTypeTryDefault<long>(wVarNameHasValue, ref defaultValue);
                            string wVarValue = VarValue.ToUpper();
                            defaultValue = 1L;
                            result = (left < JF_Tools.CTypeTryDefault<long>(wVarValue, ref defaultValue));
                            break;
                        }
                    case ">":
                        {
                            string wVarNameHasValue = VarNameHasValue.ToUpper();
                            long defaultValue = 0L;
                            long left = JF_Tools.CTypeTryDefault<long>(wVarNameHasValue, ref defaultValue);
                            string wVarValue = VarValue.ToUpper();
                            defaultValue = 1L;
                            result = (left > JF_Tools.CTypeTryDefault<long>(wVarValue, ref defaultValue));
                            break;
                        }
                    case "<>":
                        result = (VarNameHasValue.ToUpper() != VarValue.ToUpper());
                        break;
                    case "like":
                        // Both sides are uppercased before matching, so the Binary comparison acts
                        // case-insensitively: 'admin' against pattern 'a*' becomes 'ADMIN' Like
                        // 'A*', which is true.
                        result = LikeOperator.LikeString(VarNameHasValue.ToUpper(), VarValue.ToUpper(), CompareMethod.Binary);
                        break;
                }
                return result;
            }


            [PropertyOrder(1)]
            [Description(
                "Name of Access Rule" + "\r\n" + 
                "Hint: the Name can be used to describe this AccessRule"
                )]
            public string Name { get { return Name_lp; } set { Name_lp = value; } }


            [PropertyOrder(2)]
            [Description("is this Condition Active?")]
            public bool Active { get => Active_lp; set => Active_lp = value; }

            [PropertyOrder(2)]
            [Description("Defines if this Condition is a Include or a Exclude Condition")]
            public InclExclude_Enum IncludeExclude { get => InclExclude_Enum_LP; set => InclExclude_Enum_LP = value; }


            [PropertyOrder(11)]
            [Description("Name of Variable Use Example: %UserName% %TceSite%")]
            public string VarName
            {
                get
                {
                    return VarName_lp;
                }
                set
                {
                    // Null and empty count as equal here, so switching between them skips
                    // re-resolution. Any other change recomputes VarNameHasValue before the new
                    // name is stored.
                    if ( (VarName_lp ?? "") != (value ?? "") )
                    {
                        VarNameHasValue = JF_ToolsString.StringEnvironValuesGet(value);
                    }

                    VarName_lp = value;
                }
            }


            [PropertyOrder(12)]
            [Description("Compair operator")]
            public string Operater { get => Operater_lp; set => Operater_lp = value; }


            [PropertyOrder(13)]
            [Description("Value that will be compared with the Value of VarName")]
            public string VarValue { get => VarValue_lp; set => VarValue_lp = value; }



            //--- Enums --
            public enum InclExclude_Enum
            {
                Include,
                Exclude
            }
        }
    }
}
