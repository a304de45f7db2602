using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;





namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// Represents the data for a single series
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// This element represents a single series and consists mainly of a reference to the values to be associated to this series.
	/// </para>
	/// </remarks>
	internal class CT_Series : ISupportSetProperty
	{
		#region Constants

		/// <summary>
		/// Default value for Hidden
		/// </summary>
		internal const bool DefaultHidden = false;

		#endregion //Constants

		#region Private Members

		private CT_Text txField;

		private CT_ValueColors valueColorsField;

		private CT_ValueColorPositions valueColorPositionsField;

		private CT_DataId dataIdField;

		private CT_SeriesLayoutProperties layoutPrField;

		private ST_SeriesLayout layoutIdField;

		private bool? hiddenField;

		private uint? ownerIdxField;

		private string uniqueIdField;

		private uint? formatIdxField;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="CT_Series"/> class
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Default values derived from schema
		/// </para>
		/// </remarks>
		public CT_Series()
		{
			// The lists are created once and their setters are private, so SetProperty can always
			// add to them.
			this.AxisIds = new List<ST_AxisId>();
			this.DataPoints = new List<CT_DataPoint>();
			this.ExtLst = new List<CT_Extension>();
		}

		#endregion //Constructor

		#region Internal Methods

		/// <summary>
		/// Settable by any caller and never read or written by the shown Read or Write methods.
		/// </summary>
		public int SerializationIndex { get; set; }

		#endregion //Internal Methods

		#region Public Methods

		#region Read
		/// <summary>
		/// Builds a series from its attributes only. Child elements come in later through
		/// SetProperty.
		/// </summary>
		internal static CT_Series Read(XmlPartManagerBase partManager)
		{
			ST_SeriesLayout layoutId;
			bool? hidden;
			uint? ownerIdx;
			string uniqueId;
			uint? formatIdx;

			CT_Series.Read(partManager, out layoutId, out hidden, out ownerIdx, out uniqueId, out formatIdx);

			// The unique id passes through the property setter. If the file gives no uniqueId, the
			// field stays null until the getter makes one.
			return new CT_Series() { LayoutId = layoutId, OwnerIdx = ownerIdx, UniqueId = uniqueId, FormatIdx = formatIdx, Hidden = hidden };
		}

		internal static void Read(XmlPartManagerBase partManager,
			out ST_SeriesLayout layoutId,
			out bool? hidden,
			out uint? ownerIdx,
			out string uniqueId,
			out uint? formatIdx
			)
		{
			// If layoutId is absent or not a valid value, boxWhisker is used.
			layoutId = ST_SeriesLayout.boxWhisker;
			hidden = default(bool?);
			ownerIdx = default(uint?);
			uniqueId = null;
			formatIdx = default(uint?);

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "layoutId":

						layoutId = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SeriesLayout>(attribute.Value, ST_SeriesLayout.boxWhisker);

						break;
					case "hidden":

						hidden = ST_OnOff.ParseBool(attribute.Value);

						break;
					case "ownerIdx":

						// ownerIdx and formatIdx parse as unsigned integers. Negative or
						// non-number text throws.
						ownerIdx = uint.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);

						break;
					case "uniqueId":

						uniqueId = attribute.Value;

						break;
					case "formatIdx":

						formatIdx = uint.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);

						break;
				}
			}
		}

		#endregion Read

		#region Write
		/// <summary>
		/// Opens the series element in the cx prefix and writes only its attributes. Optional
		/// attributes are written only when set, but layoutId is always written.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager,
			string elementName,

			uint? formatIdx,
			bool? hidden,
			uint? ownerIdx,
			string uniqueId,

			ST_SeriesLayout layoutId
			)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string value = null;
			string name = null;

			if (formatIdx != null)
			{
				name = "formatIdx";
				value = ((uint)formatIdx).ToString(System.Globalization.CultureInfo.InvariantCulture);

				partManager.XmlWriteManager.WriteAttribute(name, value);
			}

			if (hidden != null)
			{
				name = "hidden";
				value = ST_OnOff.ToString((bool)hidden);

				partManager.XmlWriteManager.WriteAttribute(name, value);
			}

			if (ownerIdx != null)
			{
				name = "ownerIdx";
				value = ((uint)ownerIdx).ToString(System.Globalization.CultureInfo.InvariantCulture);

				partManager.XmlWriteManager.WriteAttribute(name, value);
			}

			// This test reads the parameter and not the property getter, so a null uniqueId passed
			// by the caller writes no attribute.
			if (uniqueId != null)
			{
				name = "uniqueId";
				value = uniqueId;

				partManager.XmlWriteManager.WriteAttribute(name, value);
			}

			name = "layoutId";
			value = XmlNamespaceDefinitionBase.GetEnumAttributeString(layoutId);

			partManager.XmlWriteManager.WriteAttribute(name, value);
		}

		#endregion //Write

		#region ToString

		public override string ToString()
		{
			Type type = this.GetType();

			if (type != null)
				return type.Name;

			return base.ToString();
		}

		#endregion //ToString

		#endregion //Public Methods

		#region Properties

		#region Tx

		/// <summary>
		/// Gets/sets the Tx
		/// </summary>
		public CT_Text Tx
		{
			get { return this.txField; }

			set { this.txField = value; }
		}

		#endregion //Tx    


		#region SpPr

		/// <summary>
		/// Gets/sets the child element value
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This element specifies a set of shape properties which shall be applied to the parent data series.
		/// </para>
		/// </remarks>
		public CT_ShapeProperties_DML SpPr
		{
			get;
			set;
		}

		#endregion //SpPr    


		#region ValueColors

		/// <summary>
		/// Gets/sets the ValueColors
		/// </summary>
		public CT_ValueColors ValueColors
		{
			get { return this.valueColorsField; }

			set { this.valueColorsField = value; }
		}

		#endregion //ValueColors    


		#region ValueColorPositions

		/// <summary>
		/// Gets/sets the ValueColorPositions
		/// </summary>
		public CT_ValueColorPositions ValueColorPositions
		{
			get { return this.valueColorPositionsField; }

			set { this.valueColorPositionsField = value; }
		}

		#endregion //ValueColorPositions    


		#region DataPoints

		/// <summary>
		/// Gets the list child element value
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This element specifies a set of data points that are being formatted.
		/// </para>
		/// </remarks>
		public List<CT_DataPoint> DataPoints
		{
			get;
			private set;
		}

		#endregion //DataPoints    


		#region DataLabels

		/// <summary>
		/// Gets/sets the child element value
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This element specifies a set of data label properties which shall be applied to this data series.
		/// </para>
		/// </remarks>
		public CT_DataLabels DataLabels
		{
			get;
			set;
		}

		#endregion //DataLabels    


		#region DataId

		/// <summary>
		/// Gets/sets the child element value
		/// </summary>
		public CT_DataId DataId
		{
			get { return this.dataIdField; }

			set { this.dataIdField = value; }
		}

		#endregion //DataId    


		#region LayoutPr

		/// <summary>
		/// Gets/sets the LayoutPr
		/// </summary>
		public CT_SeriesLayoutProperties LayoutPr
		{
			get { return this.layoutPrField; }

			set { this.layoutPrField = value; }
		}

		#endregion //LayoutPr    


		#region AxisIds

		/// <summary>
		/// Gets the list child element value
		/// </summary>
		public List<ST_AxisId> AxisIds
		{
			get;
			private set;
		}

		#endregion //AxisIds    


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


		#region LayoutId

		/// <summary>
		/// Gets/sets the attribute value
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Specifies the type of layout for this series.
		/// </para>
		/// <para class="body">
		/// The <see cref="LayoutId"/> attribute is a enumeration value and must be one of the values defined by the <see cref="ST_SeriesLayout"/> enumeration.
		/// </para>
		/// </remarks>
		public ST_SeriesLayout LayoutId
		{
			get { return this.layoutIdField; }

			set { this.layoutIdField = value; }
		}

		#endregion //LayoutId    


		#region Hidden

		/// <summary>
		/// Gets/sets the attribute value
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Specifies whether this series shall be hidden within the chart. The existance of data values shall still exist within the chart data 
		/// set, but these values shall not be visible within the chart itself.
		/// </para>
		/// </remarks>
		public bool? Hidden
		{
			get { return this.hiddenField; }

			set { this.hiddenField = value; }
		}

		#endregion //Hidden    


		#region OwnerIdx

		/// <summary>
		/// Gets/sets the attribute value
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// A unique identifier to the owner of this series. Unlike the index attribute, which specifies the index of this series within all of the 
		/// series within this chart, this value specifies which series in a single chart space produced this series. Each chart can be defined to hold an arbitrary number 
		/// of series, but if the originating source reading the chart only has the ability to show chart series which belong to that source, further identification is required.
		/// </para>
		/// <para class="body">
		/// When this attribute is specified as 0 it shall be ignored for purposes of rendering or interpreting the chart.
		/// </para>
		/// </remarks>
		public uint? OwnerIdx
		{
			get { return this.ownerIdxField; }

			set { this.ownerIdxField = value; }
		}

		#endregion //OwnerIdx    


		#region UniqueId

		/// <summary>
		/// Gets/sets the attribute value
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// A unique identifier which can be used to tie together data within the chart space within resources stored on the server and the calling 
		/// application. A GUID is used as the unique identifier, which stores information about the calling application in a uniquely identifying 
		/// manner.
		/// </para>
		/// </remarks>
		public string UniqueId
		{
			// The first read of a null id creates a new GUID in braces form, for example
			// "{xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}", and stores it. Later reads return the same
			// value. Setting null causes a new GUID to be made on the next read.
			get
			{
				if (uniqueIdField == null)
				{
					Guid guid = Guid.NewGuid();
					uniqueIdField = guid.ToString("B");
				}

				return this.uniqueIdField;
			}

			set { this.uniqueIdField = value; }
		}

		#endregion //UniqueId    


		#region FormatIdx

		/// <summary>
		/// Gets/sets the attribute value
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Specifies the order in which to apply formatting to the specifically formatted data points within this series. During the rendering 
		/// process each of the series are processed with the incrementing index. First all series within this chart space are processed with a 
		/// format index of 0 (if possible for this chart). Once these are all processed then the series within this chart space are processed with a 
		/// formatting index of 1 and so on.
		/// For any data points which appear in multiple series, the formatting for the subsequent series shall be applied after the previous 
		/// processing passes have occurred. The result of these repeating processes shall be the ultimate visual rendering of the chart.
		/// </para>
		/// </remarks>
		public uint? FormatIdx
		{
			get { return this.formatIdxField; }

			set { this.formatIdxField = value; }
		}

		#endregion //FormatIdx    
		#endregion //Properties

		#region ISupportSetProperty Members

		/// <summary>
		/// Single children replace the one before. DataPt, AxisId and ExtLst add to their lists in
		/// the order they are read.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.Tx:
					this.Tx = value as CT_Text;
					break;
				case ElementPropertyIds.SpPr:
					this.SpPr = value as CT_ShapeProperties_DML;
					break;
				case ElementPropertyIds.ValueColors:
					this.ValueColors = value as CT_ValueColors;
					break;
				case ElementPropertyIds.ValueColorPositions:
					this.ValueColorPositions = value as CT_ValueColorPositions;
					break;
				case ElementPropertyIds.DataPt:
					this.DataPoints.Add(value as CT_DataPoint);
					break;
				case ElementPropertyIds.DataLabels:
					this.DataLabels = value as CT_DataLabels;
					break;
				case ElementPropertyIds.DataId:
					this.DataId = value as CT_DataId;
					break;
				case ElementPropertyIds.LayoutPr:
					this.LayoutPr = value as CT_SeriesLayoutProperties;
					break;
				case ElementPropertyIds.AxisId:
					// This is a direct cast, not an as cast, so a value that is not an ST_AxisId
					// throws instead of becoming null.
					this.AxisIds.Add((ST_AxisId)value);
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst.Add(value as CT_Extension);
					break;
			}
		}

		#endregion
	}
}
