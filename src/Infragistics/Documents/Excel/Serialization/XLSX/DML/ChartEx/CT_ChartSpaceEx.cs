/*
 * Represents the root chartSpace element of a chartex part, filled in through SetProperty one
 * child value at a time. Single-valued children replace any earlier value: chart, shape and text
 * properties, color mapping, chart data and print settings. Format overrides and extensions
 * accumulate in their lists in arrival order. SetProperty never touches NamedReferences or
 * Excel2007ChartData, so other code has to set or fill them.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	internal class CT_ChartSpaceEx : ISupportSetProperty
	{
		#region Private Members

		private CT_ChartData chartDataField;
		private CT_ChartEx chartField;
		private CT_ColorMapping clrMapOvrField;
		private CT_PrintSettingsEx printSettingsField;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// FmtOvrs, ExtLst and NamedReferences are created here and have private setters, so they
		/// are never null after construction; the other properties stay null until set.
		/// </summary>
		public CT_ChartSpaceEx()
		{
			this.FmtOvrs = new List<CT_FormatOverride>();
			this.ExtLst = new List<CT_Extension>();

			this.NamedReferences = new Dictionary<string, NamedReference>();
		}
		#endregion // Constructor

		#region Properties

		#region NamedReferences

		/// <summary>
		/// Uses the default string comparer, so key lookups are case-sensitive and ordinal; adding
		/// a key that is already present with Add throws.
		/// </summary>
		public Dictionary<string, NamedReference> NamedReferences { get; private set; }

		#endregion //NamedReferences

		#region Excel2007ChartData

		/// <summary>
		/// SetProperty does not assign this property, so it stays null unless other code sets it.
		/// </summary>
		public Excel2007ChartData Excel2007ChartData { get; set; }

		#endregion //Excel2007ChartData

		#region ChartData

		public CT_ChartData ChartData
		{
			get { return this.chartDataField; }
			set { this.chartDataField = value; }
		}

		#endregion //ChartData	
    
		#region Chart

		public CT_ChartEx Chart
		{
			get { return this.chartField; }
			set { this.chartField = value; }
		}

		#endregion //Chart	
    
		#region SpPr

		public CT_ShapeProperties_DML SpPr { get; set; }

		#endregion //SpPr	
    
		#region TxPr

		public CT_TextBody_DML TxPr { get; set; }

		#endregion //TxPr	
    
		#region ClrMapOvr

		public CT_ColorMapping ClrMapOvr
		{
			get { return this.clrMapOvrField; }
			set { this.clrMapOvrField = value; }
		}

		#endregion //ClrMapOvr	
    
		#region FmtOvrs

		public List<CT_FormatOverride> FmtOvrs { get; private set; }

		#endregion //FmtOvrs	
    
		#region PrintSettings

		public CT_PrintSettingsEx PrintSettings
		{
			get { return this.printSettingsField; }
			set { this.printSettingsField = value; }
		}

		#endregion //PrintSettings	
    
		#region ExtLst

		public List<CT_Extension> ExtLst { get; private set; }

		#endregion //ExtLst	
    
		#endregion //Properties

		#region Methods

		#region Public Methods

		#region SetProperty

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// A second Chart or ChartData value overwrites the first. A value of the wrong type
			// becomes null through the as-cast, which either clears the property or adds a null
			// list entry. Ids not listed here are dropped without error.
			switch (propId)
			{
				case ElementPropertyIds.Chart:
					this.Chart = value as CT_ChartEx;
					break;

				case ElementPropertyIds.SpPr:
					this.SpPr = value as CT_ShapeProperties_DML;
					break;

				case ElementPropertyIds.TxPr:
					this.TxPr = value as CT_TextBody_DML;
					break;

				case ElementPropertyIds.ClrMapOvr:
					this.ClrMapOvr = value as CT_ColorMapping;
					break;

				case ElementPropertyIds.ChartData:
					this.ChartData = value as CT_ChartData;
					break;

				case ElementPropertyIds.FmtOvrs:
					this.FmtOvrs.Add(value as CT_FormatOverride);
					break;

				case ElementPropertyIds.PrintSettings:
					this.PrintSettings = value as CT_PrintSettingsEx;
					break;

				case ElementPropertyIds.ExtLst:
					this.ExtLst.Add(value as CT_Extension);
					break;
			}
		}

		#endregion // SetProperty

		#region ToString

		public override string ToString()
		{
			System.Type type = this.GetType();
			if (type != null)
				return type.Name;

			return base.ToString();
		}

        #endregion // ToString

        #endregion //Public Methods

        #endregion //Methods

    }
}
