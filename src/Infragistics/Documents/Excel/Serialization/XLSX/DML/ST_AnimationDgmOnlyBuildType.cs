namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// 20.1.10.3 ST_AnimationDgmOnlyBuildType (Diagram only Animation Types)
    ///
    /// The build types only a diagram has. The member names are the XLSX tokens.
    /// </summary>
    internal enum ST_AnimationDgmOnlyBuildType
    {
        /// <summary>
        /// Elements one at a time.
        /// </summary>
        one,

        /// <summary>
        /// Each level one element at a time.
        /// </summary>
        lvlOne,

        /// <summary>
        /// Each level at once.
        /// </summary>
        lvlAtOnce,
    }
}
