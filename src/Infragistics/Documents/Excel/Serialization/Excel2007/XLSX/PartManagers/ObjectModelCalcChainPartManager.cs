using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    /// <summary>
    /// Provides custom serialization of the cell dependency chain part.
    /// </summary>
    internal sealed class ObjectModelCalcChainPartManager : Infragistics.Documents.OfficeOpenXml.Excel.PartManagers.CalcChainPartManager
    {
        /// <summary>
        /// The singleton of the class.
        /// </summary>
        public static readonly ObjectModelCalcChainPartManager Instance = new ObjectModelCalcChainPartManager();



        /// <summary>
        /// Private so the single shared Instance is the only one ever created.
        /// </summary>
        private ObjectModelCalcChainPartManager()
        {
        }

        /// <summary>
        /// Serializes the cell dependency chain part.
        /// </summary>
        /// <param name="context"></param>
        protected override Infragistics.Documents.Core.WorkItem SaveCore(Object context)
        {
            // Don't save out the cell dependency chain.
            return null;
        }
    }
}
