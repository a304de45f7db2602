/*
 * Holds a collection of result classification rules for editing in a property grid, with property
 * order set by the attached sorter type; one read/write property exposes the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace JobManagerResultClassification
{
    [Serializable()]
    [TypeConverter(typeof(VALSALOR.Tools.OrderedPropertyGrid.PropertySorter))]
    public class ResultClassiRules_cls
    {
        List<ResultClassiRule_cls> _ResultClassiRules_Obj;
        /// <summary>
        /// Starts with an empty list, so rules can be added without first assigning one.
        /// </summary>
        public ResultClassiRules_cls()
        {
            ResultClassiRules_Obj = new List<ResultClassiRule_cls>();
        }

        public ResultClassiRules_cls(List<ResultClassiRule_cls> ResultClassiRules_p)
        {
            ResultClassiRules_Obj = new List<ResultClassiRule_cls>();
            // Keeps the caller's list reference rather than a copy, so changes made through either
            // side are seen by both; a null argument leaves the property null.
            ResultClassiRules_Obj = ResultClassiRules_p;
        }

        [PropertyTab("Result Classification Rules")]
        [DisplayName("Result Classification Rules")]
        public List<ResultClassiRule_cls> ResultClassiRules_Obj
        {
            get { return _ResultClassiRules_Obj; }
            set { _ResultClassiRules_Obj = value; }
        }

    }
}
