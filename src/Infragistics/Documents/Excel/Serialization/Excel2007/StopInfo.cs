namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	using System;
	using System.Diagnostics.CodeAnalysis;
        
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
	using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

    /// <summary>
    /// One gradient stop in its serialized form: a position along the gradient and the color at
    /// that point.
    /// </summary>
    internal sealed class StopInfo
	{
        #region Member Variables

        private double position;
        private ColorInfo colorInfo;

        #endregion // Member Variables

        #region Properties

        public double Position
        {
            get { return this.position; }
            set { this.position = value; }
        }

        public ColorInfo ColorInfo
        {
            get { return this.colorInfo; }
            set { this.colorInfo = value; }
        }

        #endregion // Properties

        #region Object Overrides

        /// <summary>
        /// Determines whether two Object instances are equal. 
        /// </summary>
        /// <param name="obj">The Object to compare with the current Object.</param>
        /// <returns>true if the specified Object is equal to current Object; otherwise, false</returns>
        public override bool Equals(object obj)
        {
            // Two stops are equal when both position and color are equal by value, so separate
            // instances with the same data compare equal.
            if (this == obj)
                return true;

            // Compare this type against the object
            StopInfo other = obj as StopInfo;
            if (other == null)
                return false;

            // Compare the top level properties
            return
                object.Equals(this.position, other.position) &&
                object.Equals(this.colorInfo, other.colorInfo);
        }

        /// <summary>
        /// Returns the hash code of the current instance.
        /// </summary>
        /// <returns>The hash code of the current instance.</returns>
        public override int GetHashCode()
        {
            int result = this.position.GetHashCode();

            // A null color adds nothing to the hash, which matches Equals treating two null colors
            // as equal.
            if (this.colorInfo != null)
                result = result ^ this.colorInfo.GetHashCode();

            return result;
        }

        #endregion // Object Overrides

        #region Methods

        /// <summary>
        /// The stop's Offset becomes the Position, and its color is converted as a cell-fill color.
        /// </summary>
        internal static StopInfo CreateStopInfo(WorkbookSaveManager saveManager, CellFillGradientStop stop)
        {
            StopInfo stopInfo = new StopInfo();
            stopInfo.ColorInfo = ColorInfo.CreateColorInfo(saveManager, stop.ColorInfo, ColorableItem.CellFill);
            stopInfo.Position = stop.Offset;

            return stopInfo;
        }

        internal CellFillGradientStop ToCellFillGradientStop(WorkbookLoadManager loadManager)
        {
            // A stop with no color loads as black.
            WorkbookColorInfo colorInfo = new WorkbookColorInfo(ColorsInternal.Black);

            if (this.ColorInfo != null)
                colorInfo = this.ColorInfo.ResolveColorInfo(loadManager);

            return new CellFillGradientStop(colorInfo, this.Position);
        }
        #endregion // Methods
    }
}
