namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// [ISO/IEC 29500-1 1st Edition]
    /// 20.1.10.1 ST_AnimationBuildType (Animation Build Type)
    ///
    /// The build types shared by the diagram and chart build types. The member names are the XLSX tokens.
    /// </summary>
    internal enum ST_AnimationBuildType
    {
        /// <summary>
        /// Animate all at once.
        /// </summary>
        allAtOnce,
    }
}
