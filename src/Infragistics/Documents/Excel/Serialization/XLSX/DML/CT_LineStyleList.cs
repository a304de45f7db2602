using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// CT_LineStyleList - This element contains a list of outlines that are referenced by an index value to compose a style matrix.
    /// <para>Contained within file Part drawings/drawing#.xml</para>
    /// </summary>
    internal class CT_LineStyleList
    {
        #region Construction
        /// <summary>
        /// The list starts empty, not null, so callers can add to it without checking.
        /// </summary>
        public CT_LineStyleList()
        {
            Ln = new List<CT_LineProperties_DML>();
        } 
        #endregion // Construction

        #region Public Properties

        #region Ln
        /// <summary>
        /// [Read/Write] Line Definition within a Line Style List. 
        /// <para>Element name: Ln, Multiple.</para>
        /// </summary>
        public List<CT_LineProperties_DML> Ln { get; set; } 

        #endregion // Ln

        #endregion // Public Properties
    }
}
