namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using System.Collections.Generic;
	using Infragistics.Documents.Excel.Charts;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// Series axis. Settings common to every axis kind live in EG_AxShared. Only the skip values
	/// and extensions belong to this type.
	/// </summary>
	internal class CT_SerAx : ISupportSetProperty, IAxis
	{
		private object itemField;
		private CT_Skip tickLblSkipField;
		private CT_Skip tickMarkSkipField;
		private List<CT_Extension> extLstField;
		private EG_AxShared _group;
		public CT_SerAx()
		{
		}


		public object Item
		{
			get
			{
				return this.itemField;
			}
			set
			{
				this.itemField = value;
			}
		}


		public CT_Skip TickLblSkip
		{
			get
			{
				return this.tickLblSkipField;
			}
			set
			{
				this.tickLblSkipField = value;
			}
		}


		public CT_Skip TickMarkSkip
		{
			get
			{
				return this.tickMarkSkipField;
			}
			set
			{
				this.tickMarkSkipField = value;
			}
		}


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

		/// <summary>
		/// Created on first access, so Group is never null. Even a read allocates it.
		/// </summary>
		public EG_AxShared Group
		{
			get
			{
				if (this._group == null)
					this._group = new EG_AxShared();

				return this._group;
			}
		}

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_ExtensionList;
					break;
				case ElementPropertyIds.TickLblSkip:
					this.TickLblSkip = value as CT_Skip;
					break;
				case ElementPropertyIds.TickMarkSkip:
					this.TickMarkSkip = value as CT_Skip;
					break;
				// Ids not handled here go to the shared group if it claims them, and anything else
				// is dropped. Reaching this branch creates Group.
				default:
					if (this.Group.HasProperty(propId))
						this.Group.SetProperty(propId, value);
					break;
			}
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			System.Type type = this.GetType();

			if (type != null)
				return type.Name;

			return base.ToString();
		}

		#region IAxis Members

		AxisType IAxis.AxisType
		{
			get { return AxisType.SeriesAxis; }
		}

		uint IAxis.Id
		{
			get { return Group.AxId.Val; }
		}

		uint IAxis.CrossAxId
		{
			get { return (uint)Group.CrossAx; }
		}

		EG_AxShared IAxis.SharedProps
		{
			get { return Group; }
		}

		/// <summary>
		/// A series axis has no crosses-between, units, alignment, offset or category type. Those
		/// members return fixed false or null.
		/// </summary>
		bool IAxis.AxisCrossesBetween
		{
			get { return false; }
		}

		System.Tuple<ST_TimeUnit?, bool> IAxis.BaseUnit
		{
			get { return null; }
		}

		CT_DispUnits IAxis.DispUnits
		{
			get { return null; }
		}

		ST_LblAlgn? IAxis.TickLabelAlignment
		{
			get { return null; }
		}

		bool? IAxis.TickLabelMultiLevel
		{
			get { return null; }
		}

		int? IAxis.TickLabelSkip
		{
			// Null when no skip element was set; otherwise the element's Val.
			get { return this.TickLblSkip == null ? null : this.TickLblSkip.Val; }
		}

		int? IAxis.TickMarkSkipValue
		{
			get { return this.TickMarkSkip == null ? null : this.TickMarkSkip.Val; }
		}

		int? IAxis.TickLabelOffset
		{
			get { return null; }
		}

		Charts.CategoryType? IAxis.CategoryType
		{
			get { return null; }
		}

		void IAxis.Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
		{
			// Children are written in this order: shared properties, label skip, mark skip. Group
			// is created on access, so the shared block is always written.
			writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/chart/serAx", null);
			if (this.Group != null)
				this.Group.Save(partManager, saveManager, writer, null);
			if (this.TickLblSkip != null)
				this.TickLblSkip.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tickLblSkip");
			if (this.TickMarkSkip != null)
				this.TickMarkSkip.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/tickMarkSkip");
			writer.WriteEndElement();
		}

		bool IAxis.TryGetMajorMinorUnit(out double? major, out double? minor)
		{
			// This axis kind has no major or minor units. It returns false with both outputs null.
			major = null;
			minor = null;
			return false;
		}

		bool IAxis.TryGetMajorMinorTimeUnit(out ST_TimeUnit? major, out ST_TimeUnit? minor)
		{
			major = null;
			minor = null;
			return false;
		}

		#endregion
	}
}
