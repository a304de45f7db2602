namespace JobManagerResultClassification
{
    using System.Xml.Serialization;

    /// <summary>
    /// For Res-Id
    /// </summary>
    public enum ResultStatus_enum
    {
        /// <summary>
        /// The OK
        /// </summary>
        [XmlEnum("1")]
        OK = 1,

        /// <summary>
        /// The WRN
        /// </summary>
        [XmlEnum("2")]
        WRN = 2,

        /// <summary>
        /// The ERR
        /// </summary>
        [XmlEnum("4")]
        ERR = 4,

        /// <summary>
        /// The UNK
        /// </summary>
        [XmlEnum("8")]
        UNK = 8,
        /// <summary>
        /// The EXP
        /// </summary>
        [XmlEnum("16")]
        EXP = 16
    }
}
