using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// 20.2.7.6 ST_AnimationChartBuildType (Animation Chart Build Type) 
    /// Chart Build Types
    /// 
    /// This simple type specifies the type of animation to be applied to a sub element in a chart.
    /// </summary>
    internal class ST_AnimationChartBuildType
    {
        /// <summary>
        /// At most one of the two values is set by ParseInternal; the shared build types are tried
        /// first.
        /// </summary>
        private ST_AnimationBuildType? _value1 = null;
        private ST_AnimationChartOnlyBuildType? _value2 = null;

        /// <summary>
        /// Value 1
        /// </summary>
        public ST_AnimationBuildType? Value1
        {
            get { return _value1; }
            set { _value1 = value; }
        }

        /// <summary>
        /// Value 2
        /// </summary>
        public ST_AnimationChartOnlyBuildType? Value2
        {
            get { return _value2; }
            set { _value2 = value; }
        }

        #region Parse (from XML)

        /// <summary>
        /// Parses the value of an XML attribute.
        /// </summary>
        /// <param name="attributeValue">The value of the attribute to parse.</param>
        /// <returns>A <see cref="ST_AnimationChartBuildType"/> with the parsed value.</returns>
        internal static ST_AnimationChartBuildType Parse(string attributeValue)
        {
            return ParseInternal(attributeValue);
        }

        #endregion Parse (from XML)

        #region ToXLSX

        /// <summary>
        /// Converts the current <see cref="ST_AnimationChartBuildType"/> to the format used int the XLSX file.
        /// </summary>
        /// <returns>A string with the converted data.</returns>
        internal string ToXLSX()
        {
            return ToXLSXInternal();
        }

        #endregion ToXLSX

        #region Private methods

        /// <summary>
        /// The general build-type enum is tried first, so a token found in both enums is stored in
        /// Value1. Matching ignores case, and numeric strings also parse.
        /// </summary>
        internal static ST_AnimationChartBuildType ParseInternal(string attributeValue)
        {
            ST_AnimationChartBuildType type = new ST_AnimationChartBuildType();

            ST_AnimationBuildType value1;

            if (Enum.TryParse(attributeValue, true, out value1))
                type.Value1 = value1;
            else
            {
                ST_AnimationChartOnlyBuildType value2;

                // When neither enum matches, the returned instance has both values null and is
                // never null itself.
                if (Enum.TryParse(attributeValue, true, out value2))
                    type.Value2 = value2;
            }

            return type;
        }

        /// <summary>
        /// Value1 wins if both are set. The enum member name is written as declared, so the member
        /// names must match the XLSX tokens. Returns null when nothing parsed.
        /// </summary>
        internal string ToXLSXInternal()
        {
            if (this.Value1.HasValue)
                return this.Value1.ToString();

            if (this.Value2.HasValue)
                return this.Value2.ToString();

            return null;
        }
        #endregion Private methods
    }
}
