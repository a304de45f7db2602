using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
		/// <summary>
		/// Chart model for a pie chart; series, vary-colors and other shared settings live in the
		/// lazily created Group.
		/// </summary>
		internal  class CT_PieChart : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty, IChart
	{
		private  CT_FirstSliceAng firstSliceAngField;
		private  System.Collections.Generic.List<CT_Extension> extLstField;
		private  EG_PieChartShared _group;
		public CT_PieChart() {}

		/// <summary>
		/// Gets or sets the value of the firstSliceAng property.
		/// </summary>
		
		public CT_FirstSliceAng FirstSliceAng
		{
			get {
				return this.firstSliceAngField;
			}
			set {
				this.firstSliceAngField = value;
			}
		}
		/// <summary>
		/// Gets the value of the extLst property.
		/// </summary>
		
		public  System.Collections.Generic.List<CT_Extension> ExtLst
		{
			get {
				return this.extLstField;
			}
			set {
				this.extLstField = value;
			}
		}
		public EG_PieChartShared Group
		{
			get
			{
				// Group is created on first read, so callers never see null, but reading it alone
				// adds an empty group.
				if((this._group == null))
				{
					this._group = new EG_PieChartShared();
				}
				return this._group;
			}
		}
		/// <summary>
		/// This api supports the product infrastructure and is not intended to be used directly from your code.
		/// </summary>
		/// <param name="propId"></param>
		/// <param name="value"></param>
		public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.FirstSliceAng:
					// A value of another type becomes null here instead of throwing.
					this.FirstSliceAng = value as CT_FirstSliceAng;
					return;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst:
					this.ExtLst = (List<CT_Extension>)(value as CT_ExtensionList);
					return;
				default:
					break;
			}

			// Properties not handled above go to the shared group; ids the group does not know are
			// ignored without error.
			if (this.Group.HasProperty(propId))
			{
				this.Group.SetProperty(propId, value);
			}
		}
		/// <summary>
		/// This API supports the product infrastructure and is not intended to be used directly from your code.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			var type = this.GetType();
			return (type != null) ? type.Name : base.ToString();
		}

		//--------------------------------------------------
			//-------------------IChart---------------------------
			//--------------------------------------------------
		Charts.ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
		{
			// Only the first series decides explosion, so a later exploded series alone leaves the
			// chart as Pie.
			var theSer = (Group.Ser.Count > 0) ? Group.Ser[0] : null;
			CT_UnsignedInt explosion = theSer != null ? theSer.Explosion : null;
			// A missing explosion element and an explicit zero both count as not exploded.
			if (explosion == null || explosion.Val == 0)
				return Charts.ChartType.Pie;
			return Charts.ChartType.PieExploded;
		}
		Charts.SeriesType IChart.SeriesType { get { return Charts.SeriesType.Pie; } }

		ST_Shape? IChart.ST_Shape { get { return null; } }

		List<ISeries> IChart.GetSeries()
		{
			return Group.Ser.ToISeriesList();
		}

		int? IChart.GetHoleSize()
		{
			return null;
		}

		int? IChart.GetFirstSliceAngle()
		{
			if (FirstSliceAng != null)
				return FirstSliceAng.Val;
			return null;
		}

		CT_ChartLines IChart.GetSerLines() { return null; }
		int? IChart.GetOverlap() { return null; }
		/// <summary>
		/// Null means the setting was absent, so callers can tell that apart from an explicit
		/// false.
		/// </summary>
		bool? IChart.GetVaryColors() { return Group.VaryColors == null ? (bool?)null : Group.VaryColors; }

		void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
		{
			depth = null;
			width = null;
		}

		List<CT_UnsignedInt> IChart.AxisIds { get { return null; } }
	}
}
