/*
 * Static helpers for reducing a handle string to a comparable token and for labelling an entity by
 * the sheet and view it depends on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;




namespace JobManager.CmdTools.CheckBox
{
    public class ToolsForData_cls
    {
        public ToolsForData_cls()
        {
        }

        /// <summary>
        /// Null or empty input comes back unchanged; otherwise the input is trimmed, split on
        /// single spaces, and the last token goes to StringTrimRNChars with TrimRNChars, default 3.
        /// Example: '  A 17 x9 ' yields token 'x9'.
        /// </summary>
        public static string HandleForCompair(string Handel_p, int TrimRNChars = 3)
        {
            if (string.IsNullOrEmpty(Handel_p))
            {
                return Handel_p;
            }
            var h = Handel_p.Trim().Split(' ');
            return VALSALOR.Tools.JF_ToolsString.StringTrimRNChars(h[h.GetUpperBound(0)], TrimRNChars);
        }

        /// <summary>
        /// With no drawings the result is empty. Each drawing resets the result to
        /// 'Sheet:'+ViewDependent; if ViewDependent starts with that drawing's name, ignoring case,
        /// a view whose name equals ViewDependent (ignoring case) returns 'Sheet:X/View:X' at once.
        /// Example: ViewDependent 'S1_TOP', drawing 'S1' with view 's1_top' gives
        /// 'Sheet:S1_TOP/View:S1_TOP'.
        /// </summary>
        public static string ViewDependentData(List<Data_cls.Drawing> Drawings_p, 
                                               Data_cls.Entity_Type26 Ent_Obj_p)
        {
            string erg = "";
           
            foreach (Data_cls.Drawing Drawing_lp in Drawings_p)
            {
                erg = "Sheet:" + Ent_Obj_p.ViewDependent;
                var drawingSD = Ent_Obj_p.ViewDependent.ToUpper().StartsWith(Drawing_lp.Name.ToUpper());

                if (!drawingSD)
                {
                    continue;
                }

                foreach (Data_cls.View View_lp in Drawing_lp.Views)
                {
                    var viewsSD = string.Compare(View_lp.Name ?? "", Ent_Obj_p.ViewDependent ?? "", StringComparison.CurrentCultureIgnoreCase) == 0 && Ent_Obj_p.ViewDependent.ToUpper().StartsWith(Drawing_lp.Name.ToUpper());
                    if (viewsSD)
                    {
                        erg += "/View:" + Ent_Obj_p.ViewDependent;
                        return erg;
                    }
                }
            }

            return erg;
        }
    }
}
