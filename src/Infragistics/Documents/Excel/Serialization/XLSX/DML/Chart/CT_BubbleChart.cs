/*
 * Models a bubble chart group read from chart markup and exposes it to the chart model through
 * IChart. A reader pushes child elements in through SetProperty, which either replaces
 * single-valued properties or appends to the Ser and AxId lists, so those lists must exist before
 * the first append. The IChart members then answer chart queries. The chart type comes from the
 * bubble3D flag, series are handed over as ISeries, and members that do not apply to bubbles
 * report null.
 */
using System;
using System.Collections.Generic;


// Disable the warning about obsolete members being used anywhere in this file. We use the obsolete members intentionally!
#pragma warning disable 0618, 0612, 3005
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
    /// Class CT_BubbleChart
    /// </summary>
    internal class CT_BubbleChart : ISupportSetProperty, IChart
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public CT_BubbleChart()
        {
        }
        #endregion Constructors

        #region Public Properties

        #region VaryColors

        /// <summary>
        /// Parsed varyColors flag; null when the element was absent, and GetVaryColors passes that
        /// on as null.
        /// </summary>
        private CT_Boolean varyColorsField;

        public CT_Boolean VaryColors
        {
            get
            {
                return this.varyColorsField;
            }
            set
            {
                this.varyColorsField = value;
            }
        }

        #endregion


        #region Ser

        /// <summary>
        /// Bubble series in document order. SetProperty appends to this list rather than replacing
        /// it, so it must be non-null before series are read.
        /// </summary>
        private List<CT_BubbleSer> serField;

        public List<CT_BubbleSer> Ser
        {
            get
            {
                return this.serField;
            }
            set
            {
                this.serField = value;
            }
        }

        #endregion


        #region DLbls

        /// <summary>
        /// Group-level data labels, replaced whole by SetProperty.
        /// </summary>
        private CT_DLbls dLblsField;

        public CT_DLbls DLbls
        {
            get
            {
                return this.dLblsField;
            }
            set
            {
                this.dLblsField = value;
            }
        }

        #endregion


        #region Bubble3D

        /// <summary>
        /// When present and resolved to true, GetChartType reports Bubble3DEffect instead of
        /// Bubble.
        /// </summary>
        private CT_Boolean bubble3DField;

        public CT_Boolean Bubble3D
        {
            get
            {
                return this.bubble3DField;
            }
            set
            {
                this.bubble3DField = value;
            }
        }

        #endregion


        #region BubbleScale

        /// <summary>
        /// Stored as read; no IChart member in this class consults it.
        /// </summary>
        private CT_BubbleScale bubbleScaleField;

        public CT_BubbleScale BubbleScale
        {
            get
            {
                return this.bubbleScaleField;
            }
            set
            {
                this.bubbleScaleField = value;
            }
        }

        #endregion


        #region ShowNegBubbles

        /// <summary>
        /// Stored as read; nothing in this class consults it either.
        /// </summary>
        private CT_Boolean showNegBubblesField;

        public CT_Boolean ShowNegBubbles
        {
            get
            {
                return this.showNegBubblesField;
            }
            set
            {
                this.showNegBubblesField = value;
            }
        }

        #endregion


        #region SizeRepresents

        private CT_SizeRepresents sizeRepresentsField;

        public CT_SizeRepresents SizeRepresents
        {
            get
            {
                return this.sizeRepresentsField;
            }
            set
            {
                this.sizeRepresentsField = value;
            }
        }

        #endregion


        #region AxId

        /// <summary>
        /// Ids of the axes this group plots on. SetProperty appends one entry per axId element, and
        /// IChart.AxisIds returns this same list.
        /// </summary>
        private List<CT_UnsignedInt> axIdField;

        public List<CT_UnsignedInt> AxId
        {
            get
            {
                return this.axIdField;
            }
            set
            {
                this.axIdField = value;
            }
        }

        #endregion


        #region ExtLst

        private List<CT_Extension> extLstField;

        public List<CT_Extension> ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }

        #endregion



        #endregion Public Properties
        #region ISupportSetProperty Members

        /// <summary>
        /// Sets the property.
        /// </summary>
        /// <param name="propId">The prop id.</param>
        /// <param name="value">The value.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Repeatable elements (AxId, Ser) are appended. Every other recognized id replaces its
            // property with an as-cast, so a value of the wrong type stores null. Ids not listed
            // are ignored.
            switch (propId)
            {
                case ElementPropertyIds.AxId:
                    this.AxId.Add(value as CT_UnsignedInt);
                    break;
                case ElementPropertyIds.Bubble3D:
                    this.Bubble3D = value as CT_Boolean;
                    break;
                case ElementPropertyIds.BubbleScale:
                    this.BubbleScale = value as CT_BubbleScale;
                    break;
                case ElementPropertyIds.DLbls:
                    this.DLbls = value as CT_DLbls;
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_ExtensionList;
                    break;
                case ElementPropertyIds.Ser:
                    this.Ser.Add(value as CT_BubbleSer);
                    break;
                case ElementPropertyIds.ShowNegBubbles:
                    this.ShowNegBubbles = value as CT_Boolean;
                    break;
                case ElementPropertyIds.SizeRepresents:
                    this.SizeRepresents = value as CT_SizeRepresents;
                    break;
                case ElementPropertyIds.VaryColors:
                    this.VaryColors = value as CT_Boolean;
                    break;

            }
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            Type me = this.GetType();
            if (me == null) return base.ToString();
            return me.Name;
        }

        #endregion

        #region IChart Members

        /// <summary>
        /// Only Bubble3D decides the type; chartSpace and ser are not consulted. Example: an absent
        /// bubble3D gives Bubble, and a bubble3D whose ValResolved is true gives Bubble3DEffect.
        /// </summary>
        Infragistics.Documents.Excel.Charts.ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
        {
            CT_Boolean bubbleType3DEffect = this.Bubble3D;

            bool is3DEffect = bubbleType3DEffect == null ? false : bubbleType3DEffect.ValResolved;

            return is3DEffect ? Infragistics.Documents.Excel.Charts.ChartType.Bubble3DEffect : Infragistics.Documents.Excel.Charts.ChartType.Bubble;
        }

        Infragistics.Documents.Excel.Charts.SeriesType IChart.SeriesType
        {
            get
            {
                return Infragistics.Documents.Excel.Charts.SeriesType.Bubble;
            }
        }

        /// <summary>
        /// No shape value applies to bubble groups, so this is always null.
        /// </summary>
        ST_Shape? IChart.ST_Shape
        {
            get { return null; }
        }

        /// <summary>
        /// Wraps each CT_BubbleSer as an ISeries via DMLChartUtils.
        /// </summary>
        List<ISeries> IChart.GetSeries()
        {
            return DMLChartUtils.ToISeriesList(this.Ser);
        }

        /// <summary>
        /// Hole size, first slice angle, series lines and overlap do not apply to bubbles, so these
        /// four members return null.
        /// </summary>
        int? IChart.GetHoleSize()
        {
            return null;
        }

        int? IChart.GetFirstSliceAngle()
        {
            return null;
        }

        CT_ChartLines IChart.GetSerLines()
        {
            return null;
        }

        int? IChart.GetOverlap()
        {
            return null;
        }

        /// <summary>
        /// Maps an absent element to null. Otherwise it converts through CT_Boolean's own
        /// conversion to bool?, which must exist for this cast to compile.
        /// </summary>
        bool? IChart.GetVaryColors()
        {
            return this.VaryColors == null ? null : (bool?)this.VaryColors;
        }

        /// <summary>
        /// Bubble groups have no gap depth or width, so both outputs are null.
        /// </summary>
        void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
        {
            depth = width = null;
        }

        /// <summary>
        /// Returns the live list, so callers see, and can change, the same entries SetProperty
        /// filled.
        /// </summary>
        List<CT_UnsignedInt> IChart.AxisIds
        {
            get { return this.AxId; }
        }

        #endregion
    }
}
