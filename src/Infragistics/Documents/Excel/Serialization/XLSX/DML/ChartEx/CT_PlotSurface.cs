using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Represents the background used on the plot area in the parent chart.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// This element contains the shape formatting properties which shall be applied to the plot surface within this chart.
    /// </para>
    /// </remarks>
    internal class CT_PlotSurface : ISupportSetProperty
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CT_PlotSurface"/> class
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Default values derived from schema
        /// </para>
        /// </remarks>
        public CT_PlotSurface()
        {
            // The extension list is created here and never replaced, so SetProperty can add to it.
            this.ExtLst = new List<CT_Extension>();
        }

        #endregion //Constructor

        #region Properties 
        #region SpPr

        /// <summary>
        /// Gets/sets the child element value
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This element specifies the shape properties for this element
        /// </para>
        /// </remarks>
        public CT_ShapeProperties_DML SpPr
        {
            get;
            set;
        }

        #endregion //SpPr    


        #region ExtLst

        /// <summary>
        /// Gets the list child element value
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This element specifies future extensions for this particular element.
        /// </para>
        /// </remarks>
        public List<CT_Extension> ExtLst
        {
            get;
            private set;
        }

        #endregion //ExtLst   
        #endregion Properties

        #region ToString

        public override string ToString()
        {
            Type type = this.GetType();

            if (type != null)
                return type.Name;

            return base.ToString();
        }

        #endregion //ToString

        #region ISupportSetProperty Members

        /// <summary>
        /// SpPr is replaced by the latest one read, while extensions are added in order. A value of
        /// the wrong type becomes null and any other property id is ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch(propId)
            {
                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst.Add(value as CT_Extension);
                    break;
            }
        }

        #endregion
    }
}
