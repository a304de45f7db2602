/*
 * Defines plain data types for chart x values and box-and-whisker options. XValue holds a category
 * value as a number, a string or a string array, and derives an axis position from it, falling
 * back to its index when the number is NaN. GetXValuesResult gathers these values with their data
 * type and projects them to axis positions along with the range they span. BoxAndWhiskerSettings
 * is a set of display flags and a quartile method, fixed once the object is constructed.
 */
namespace Infragistics.Documents.Excel.Charts
{
    public class BoxAndWhiskerSettings
    {
        internal const bool DefaultShowInnerPoints = false;
        internal const bool DefaultShowOutlierPoints = true;
        internal const bool DefaultShowMeanMarkers = true;
        internal const bool DefaultShowMeanLine = false;
        internal const QuartileCalculation DefaultQuartileCalculation = QuartileCalculation.InclusiveMedian;
        
        /// <summary>
        /// Every value is fixed here, since each property setter is private.
        /// </summary>
        public BoxAndWhiskerSettings(
            bool showInnerPoints = DefaultShowInnerPoints, 
            bool showOutlierPoints = DefaultShowOutlierPoints, 
            bool showMeanMarkers = DefaultShowMeanMarkers, 
            bool showMeanLine = DefaultShowMeanLine, 
            QuartileCalculation quartileCalculation = QuartileCalculation.ExclusiveMedian)
        {
            this.ShowInnerPoints = showInnerPoints;
            this.ShowOutlierPoints = showOutlierPoints;
            this.ShowMeanMarkers = showMeanMarkers;
            this.ShowMeanLine = showMeanLine;
            this.QuartileCalculation = quartileCalculation;
        }
        public bool ShowInnerPoints { get; private set; }
        public bool ShowOutlierPoints { get; private set; }
        public bool ShowMeanMarkers { get; private set; }
        public bool ShowMeanLine { get; private set; }
        public QuartileCalculation QuartileCalculation { get; private set; }
    }
    internal class GetXValuesResult
    {
        public GetXValuesResult(System.Collections.Generic.List<XValue> values, XValuesDataType dataType)
        {
            this.DataType = dataType;
            this.Values = values;
        }
        public XValuesDataType DataType { get; private set; }
        public System.Collections.Generic.List<XValue> Values { get; private set; }
        /// <summary>
        /// Returns each value's XAxisValue in order and reports the smallest and largest through
        /// min and max; positions 3, 1 and 4 give min 1 and max 4. With no values, min stays
        /// double.MaxValue and max stays double.MinValue, so min ends up above max.
        /// </summary>
        public System.Collections.Generic.List<double> GetXAxisValues(out double min, out double max)
        {
            System.Collections.Generic.List<double> xValues = new System.Collections.Generic.List<double>(this.Values.Count);
            min = double.MaxValue;
            max = double.MinValue;

            for (int i = 0; i < this.Values.Count; i++ )
            {
                XValue xValue = this.Values[i];
                double xVal = xValue.XAxisValue;
                min = System.Math.Min(min, xVal);
                max = System.Math.Max(max, xVal);
                xValues.Add(xVal);
            }
            return xValues;
        }
    }
    internal class XValue
    {
        public int Index { get; set; }
        public double Number { get; set; }
        public string StringValue { get; set; }
        public string[] StringArrayValue { get; set; }
        /// <summary>
        /// A NaN number means the value has no numeric form, so its index is used instead; a string
        /// category at index 2 plots at 2.
        /// </summary>
        public double XAxisValue
        {
            get
            {
                if (double.IsNaN(this.Number))
                {
                    return this.Index;
                }
                return this.Number;
            }
        }

        /// <summary>
        /// Shows the number when it is not NaN, otherwise a non-empty string, otherwise the joined
        /// string array, which is empty when the array is null.
        /// </summary>
        public override string ToString()
        {
            if (!double.IsNaN(this.Number))
            {
                return string.Format("Number: {0}", this.Number);
            }
            if (!string.IsNullOrEmpty(this.StringValue))
            {
                return string.Format("String: {0}", this.StringValue);
            }
            string stringVal = this.ExplodeStringArray();
            return string.Format("StringArray: {0}", stringVal);
        }
        /// <summary>
        /// Joins the array with the delimiter between items, so {"A", "B"} gives "A, B". A null
        /// array yields an empty string, and a null item adds nothing between its delimiters.
        /// </summary>
        public string ExplodeStringArray(string delimiter = ", ")
        {
            if (this.StringArrayValue == null)
            {
                return string.Empty;
            }
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            for (int i = 0; i < this.StringArrayValue.Length; i++)
            {
                if (i > 0)
                {
                    builder.Append(delimiter);
                }
                string strVal = this.StringArrayValue[i];
                builder.Append(strVal);
            }

            return builder.ToString();
        }
    }
}
