namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// 20.1.10.2 ST_AnimationChartOnlyBuildType (Chart only Animation Types)
    ///
    /// The build types only a chart has. The member names are the XLSX tokens.
    /// </summary>
    internal enum ST_AnimationChartOnlyBuildType
    {
        /// <summary>
        /// The chart by series.
        /// </summary>
        series,

        /// <summary>
        /// The chart by category.
        /// </summary>
        category,

        /// <summary>
        /// The chart by each element of each series.
        /// </summary>
        seriesEl,

        /// <summary>
        /// The chart by each element of each category.
        /// </summary>
        categoryEl,
    }
}
