/*
 * Holds the contents of one bubble chart series element and exposes them to chart-building code
 * through ISeries. A reader that knows only element ids fills it through SetProperty. Repeatable
 * children (data points, error bars, trendlines) are appended to lists, and single children
 * replace the previous value. Ids this class does not handle go to a lazily created
 * shared-properties group. ISeries consumers take X values from XVal and Y values from YVal, and
 * get bubble sizes parsed on demand from BubbleSize's numeric reference. Members that have no
 * meaning for bubble series (marker, picture options, explosion, smoothing) return null.
 */
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
using System.Collections.Generic;

/// <summary>
/// CT_BubbleSer
///<para />(Bubble Chart Series)
///</summary>
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// CT_BubbleSer
	// Bubble Chart Series
	internal class CT_BubbleSer : ISupportSetProperty, ISeries
	{
		/// <summary>
		/// Null when the element was absent; ISeries.InvertIfNegativeValue then reports false.
		/// </summary>
		private Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean invertIfNegativeField;

		/// <summary>
		/// Per-point overrides, one entry per dPt element. SetProperty appends to this list, so the
		/// list must be assigned before a dPt element is passed in.
		/// </summary>
		private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DPt> dPtField;

		private Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbls dLblsField;

		private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Trendline> trendlineField;

		/// <summary>
		/// Any number of error bar sets can be stored, but ISeries.CT_ErrBars surfaces only the
		/// first one.
		/// </summary>
		private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ErrBars> errBarsField;

		private Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AxDataSource xValField;

		private Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumDataSource yValField;

		/// <summary>
		/// Only its NumRef is read, by ISeries.GetBubbleSizes.
		/// </summary>
		private Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumDataSource bubbleSizeField;

		private Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean bubble3DField;

		private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension> extLstField;

		/// <summary>
		/// Backing field for Group, created on first access. SetProperty's default branch,
		/// SharedProps, Index and IsExplicitlyNoFill all read through Group.
		/// </summary>
		private EG_SerShared _group;
        
        public CT_BubbleSer()
		{			
		}
        
        /// <summary>
        /// InvertIfNegative
        ///<para />(Invert If Negative)
        ///</summary>
        public CT_Boolean InvertIfNegative
		{
			get
			{
				return this.invertIfNegativeField;
			}
			set
			{
				this.invertIfNegativeField = value;
			}
		}
        
        /// <summary>
        /// DataPoint
        ///<para />(Data Point)
        ///</summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DPt> DPt
		{
			get
			{
				return this.dPtField;
			}
			set
			{
				this.dPtField = value;
			}
		}
        
        /// <summary>
        /// DataLabels
        ///<para />(Data Labels)
        ///</summary>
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

        /// <summary>
        /// Trendline
        ///</summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Trendline> Trendline
		{
			get
			{
				return this.trendlineField;
			}
			set
			{
				this.trendlineField = value;
			}
		}
        
        /// <summary>
        /// ErrorBars
        ///<para />(Error Bars)
        ///</summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ErrBars> ErrBars
		{
			get
			{
				return this.errBarsField;
			}
			set
			{
				this.errBarsField = value;
			}
		}

		/// <summary>
        /// X Values
        ///<para />(X Values)
        ///</summary>
        public CT_AxDataSource XVal
		{
			get
			{
				return this.xValField;
			}
			set
			{
				this.xValField = value;
			}
		}
        
        /// <summary>
        /// Y Values
        ///<para />(Y Values)
        ///</summary>
        public CT_NumDataSource YVal
		{
			get
			{
				return this.yValField;
			}
			set
			{
				this.yValField = value;
			}
		}
        
        /// <summary>
        /// Bubble Sizes
        ///<para />(Bubble Sizes)
        ///</summary>
        public CT_NumDataSource BubbleSize
		{
			get
			{
				return this.bubbleSizeField;
			}
			set
			{
				this.bubbleSizeField = value;
			}
		}
        
        /// <summary>
        /// Bubble 3D Effect
        ///<para />(Bubble 3-D Effect)
        ///</summary>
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
        
        /// <summary>
        /// Extension List
        ///<para />(Extension List)
        ///</summary>
        public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension> ExtLst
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
		/// Gets a class which groups a collection of elements that contain shared data point properties in a chart.
		/// </summary>
		public EG_SerShared Group
		{
			get
			{
                // Lazy creation means Group never returns null, so callers can query HasProperty
                // without a null check.
                if (_group == null)
                    _group = new EG_SerShared();
                return _group;
			}
		}
		
		/// <summary>
		/// Used to set a property value on this object, (caller will not know the name of the property being set.)
		/// </summary>
		/// <param name="propId">Element/Attribute identifier</param>
		/// <param name="value">Property value</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Single-valued cases overwrite the current value, and list-valued cases add to it.
			// Because every case uses "as", a value of the wrong type stores null rather than
			// throwing.
			switch (propId)
			{
				case ElementPropertyIds.InvertIfNegative:
					this.InvertIfNegative = value as CT_Boolean;
					break;
				case ElementPropertyIds.DPt:
					// Each dPt element read adds one entry, so three dPt elements give three
					// entries in file order.
					this.DPt.Add(value as CT_DPt);
					break;
				case ElementPropertyIds.DLbls:
					this.DLbls = value as CT_DLbls;
					break;
				case ElementPropertyIds.ErrBars:
					this.ErrBars.Add(value as CT_ErrBars);
					break;
				case ElementPropertyIds.Trendline:
					this.Trendline.Add(value as CT_Trendline);
					break;
				case ElementPropertyIds.XVal:
					this.XVal = value as CT_AxDataSource;
					break;
				case ElementPropertyIds.YVal:
					this.YVal = value as CT_NumDataSource;
					break;
				case ElementPropertyIds.BubbleSize:
					this.BubbleSize = value as CT_NumDataSource;
					break;
				case ElementPropertyIds.Bubble3D:
					this.Bubble3D = value as CT_Boolean;
					break;
				case ElementPropertyIds.ExtLst:
					// Keeps only the inner list of the wrapper. A value that is not a
					// CT_ExtensionList sets ExtLst to null.
					this.ExtLst = (value as CT_ExtensionList)?.List;
					break;

				default:
					// Unhandled ids are forwarded only when the shared group reports it knows
					// them; anything else is dropped without error.
					if (this.Group.HasProperty(propId))
					{
						this.Group.SetProperty(propId, value);
						return;
					}
					break;
			}
		}

		#region ISeries Members

		/// <summary>
		/// Assigned by the owning chart; read by ISeries.Chart and by GetSeriesChartType for combo
		/// charts.
		/// </summary>
		internal IChart ParentChart { get; set; }

		IChart ISeries.Chart
		{
			get { return ParentChart; }
		}

		SeriesType ISeries.SeriesType
		{
			get { return SeriesType.Bubble; }
		}

		EG_SerShared ISeries.SharedProps
		{
			get { return this.Group; }
		}

		SeriesValues ISeries.GetBubbleSizes(Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
		{
			// Passes a null reference onward when the series has no bubble size element.
			var numRef = this.BubbleSize?.NumRef;
			// The "as" cast yields null if the parse result is not a SeriesValues.
			var seriesValues = DMLChartUtils.ParseNumRef(numRef, sheet, loadManager, false) as SeriesValues;
			return seriesValues;
		}

		CT_ErrBars ISeries.CT_ErrBars
		{
			get 
			{
				// Null when the list is unassigned or empty; otherwise the first element. For
				// example, two error bar sets give the first.
				return this.ErrBars != null && this.ErrBars.Count > 0
						? this.ErrBars[0]
						: null;
			}
		}

		bool ISeries.InvertIfNegativeValue
		{
			get
			{				
					// An absent element counts as false; otherwise the element's resolved value is
					// used.
					return this.InvertIfNegative != null
							? this.InvertIfNegative.ValResolved
							: false;
			}
		}

		CT_NumDataSource ISeries.CT_NumDataSource
		{
			get { return this.YVal; }
		}

		CT_AxDataSource ISeries.CT_AxDataSource
		{
			get { return this.XVal; }
		}

		/// <summary>
		/// Bubble series have no marker; this and the picture options, explosion and smoothing
		/// members below always return null.
		/// </summary>
		CT_Marker_Chart ISeries.CT_Marker
		{
			get { return null; }
		}

		CT_PictureOptions ISeries.CT_PictureOptions
		{
			get { return null; }
		}

		CT_UnsignedInt ISeries.GetExplosion()
		{
			return null;
		}

		CT_Boolean ISeries.GetSmooth()
		{
			return null;
		}

		int ISeries.Index
		{
			get
			{
				// Read from the shared group's idx element and cast to int, so idx val 2 gives
				// index 2.
				return (int)this.Group.Idx.Val;
			}
		}

		List<CT_Trendline> ISeries.GetTrendlines()
		{
			return this.Trendline;
		}

		CT_DLbls ISeries.GetDLbls(out CT_Extension_DataLabelsRange dataLabelsRangeExtension)
		{
            // The data label range extension is looked up in ExtLst on every call, alongside
            // returning DLbls.
            dataLabelsRangeExtension = CT_Extension_DataLabelsRange.GetDataLabelsRangeExtension((CT_ExtensionList)this.ExtLst);
            return this.DLbls;
        }
        List<CT_DPt> ISeries.GetDataPoints()
		{
			return this.DPt;
		}

		bool ISeries.IsExplicitlyNoFill
		{
			get
			{
				return DMLChartUtils.IsExplicitlyNoFill(this.Group);
			}
		}

		bool ISeries.IsBubble3D
		{
			get
			{				
					// Same rule as InvertIfNegativeValue: an absent element means false.
					return this.Bubble3D != null
							? this.Bubble3D.ValResolved
							: false;
			}
		}

		/// <summary>
		/// Three outcomes. For a combo parent, the parent chart decides this series' type. For a
		/// parent type with special series typing, the type comes from seriesType. Otherwise the
		/// series inherits the parent type unchanged.
		/// </summary>
		ChartType ISeries.GetSeriesChartType(ChartType parentChartType, SeriesType seriesType)
		{
			if (parentChartType == ChartType.Combo)
				return this.ParentChart.GetChartType(null, this);

			if (WorksheetChart.HasSpecialSeriesType(parentChartType))
				return WorksheetChart.ToChartType(seriesType);

			return parentChartType;
		}

		#endregion // ISeries Members
        
        /// <summary>
        /// Returns the name of the type.
        /// </summary>
        public override string ToString()
        {
            // Returns the runtime type name, so a derived type reports its own name.
            System.Type t = this.GetType();
            if (null == t) 
                return base.ToString();
            
            return t.Name;
        }
	}
}
