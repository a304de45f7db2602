/*
 * Holds a chartex chartData block as it is parsed. SetProperty receives each child value with its
 * property id. It keeps one external-data reference and appends every data and extension element
 * in the order received.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	///  Data Block
	/// </summary> 
	internal class CT_ChartData : ISupportSetProperty
	{
		#region Constructor
		/// <summary>
		/// Both lists are created here so SetProperty can append without a null check; DataBySeries
		/// is left null until something assigns it.
		/// </summary>
		public CT_ChartData()
		{
			this.ExtLst = new List<CT_Extension>();
			this.Data = new List<CT_Data>();
		}
		#endregion //Constructor
    
		#region Methods

		#region Public Methods

		#region SetProperty

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Ids other than these three are ignored. The as-casts yield null for a value of
			// another type, and that null is still added to the Data or ExtLst list.
			switch (propId)
			{
				case ElementPropertyIds.ExternalData:
					this.ExternalData = value as CT_ExternalDataEx;
					break;

				case ElementPropertyIds.Data:
					this.Data.Add(value as CT_Data);
					break;

				case ElementPropertyIds.ExtLst:
					this.ExtLst.Add(value as CT_Extension);
					break;
			}
		}
		#endregion
    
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

        #region Properties

        #region ExternalData

        public CT_ExternalDataEx ExternalData { get; set; }

		#endregion //ExternalData	
    
		#region Data

		public List<CT_Data> Data { get; private set; }

		#endregion //Data	
    
		#region DataBySeries

		public Dictionary<Series, CT_Data> DataBySeries { get; set; }

		#endregion //DataBySeries	
    
		#region ExtLst

		public List<CT_Extension> ExtLst { get; private set; } 

		#endregion //ExtLst	

        #endregion //Properties
    }
}
