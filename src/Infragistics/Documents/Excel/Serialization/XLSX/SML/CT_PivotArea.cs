/*
 * Maps one pivot area element: its attributes to and from a set of flags, a type, an axis, field
 * indexes and an offset string, plus References and ExtLst children. Read resets every attribute
 * value to its default and then overwrites it from the current element's attributes, returning the
 * results as out parameters for the caller to copy into the properties. Write opens the element
 * and emits attributes in name order, omitting only null values. SetProperty receives the child
 * objects as the reader builds them.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	internal class CT_PivotArea : ISupportSetProperty
	{
		#region Fields

		private CT_PivotAreaReferences referencesField;

		private CT_ExtensionList extLstField;

		private int? fieldField;

		private ST_PivotAreaType typeField;

		private bool dataOnlyField;

		private bool labelOnlyField;

		private bool grandRowField;

		private bool grandColField;

		private bool cacheIndexField;

		private bool outlineField;

		private string offsetField;

		private bool collapsedLevelsAreSubtotalsField;

		private ST_Axis? axisField;

		private uint? fieldPositionField;

		#endregion //Fields

		#region Constructors

		/// <summary>
		/// No defaults are set here, so the bool fields start false and a new instance does not
		/// carry DefaultOutline or DefaultDataOnly until they are assigned.
		/// </summary>
		public CT_PivotArea()
		{
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// References and ExtLst are filled only through SetProperty; Read and Write deal with
		/// attributes alone.
		/// </summary>
		public CT_PivotAreaReferences References
		{
			get
			{
				return this.referencesField;
			}
			set
			{
				this.referencesField = value;
			}
		}

		public CT_ExtensionList ExtLst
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

		public int? Field
		{
			get
			{
				return this.fieldField;
			}
			set
			{
				this.fieldField = value;
			}
		}

		public ST_PivotAreaType Type
		{
			get
			{
				return this.typeField;
			}
			set
			{
				this.typeField = value;
			}
		}

		public bool DataOnly
		{
			get
			{
				return this.dataOnlyField;
			}
			set
			{
				this.dataOnlyField = value;
			}
		}

		public bool LabelOnly
		{
			get
			{
				return this.labelOnlyField;
			}
			set
			{
				this.labelOnlyField = value;
			}
		}

		public bool GrandRow
		{
			get
			{
				return this.grandRowField;
			}
			set
			{
				this.grandRowField = value;
			}
		}

		public bool GrandCol
		{
			get
			{
				return this.grandColField;
			}
			set
			{
				this.grandColField = value;
			}
		}

		public bool CacheIndex
		{
			get
			{
				return this.cacheIndexField;
			}
			set
			{
				this.cacheIndexField = value;
			}
		}

		public bool Outline
		{
			get
			{
				return this.outlineField;
			}
			set
			{
				this.outlineField = value;
			}
		}

		/// <summary>
		/// Kept as raw text: Read copies it unparsed and Write emits it verbatim.
		/// </summary>
		public string Offset
		{
			get
			{
				return this.offsetField;
			}
			set
			{
				this.offsetField = value;
			}
		}

		public bool CollapsedLevelsAreSubtotals
		{
			get
			{
				return this.collapsedLevelsAreSubtotalsField;
			}
			set
			{
				this.collapsedLevelsAreSubtotalsField = value;
			}
		}

		public ST_Axis? Axis
		{
			get
			{
				return this.axisField;
			}
			set
			{
				this.axisField = value;
			}
		}

		public uint? FieldPosition
		{
			get
			{
				return this.fieldPositionField;
			}
			set
			{
				this.fieldPositionField = value;
			}
		}

		#endregion // Properties

		#region Constants

		/// <summary>
		/// Read starts each flag and the type at these Default constants, so an absent attribute
		/// takes its default value.
		/// </summary>
		internal const bool DefaultCollapsedLevelsAreSubtotals = false;

		internal const bool DefaultOutline = true;

		internal const bool DefaultCacheIndex = false;

		internal const bool DefaultGrandCol = false;

		internal const bool DefaultGrandRow = false;

		internal const bool DefaultLabelOnly = false;

		internal const bool DefaultDataOnly = true;

		internal const ST_PivotAreaType DefaultType = ST_PivotAreaType.normal;

		#endregion Constants
		#region Read

		/// <summary>
		/// Every output is first reset to its default or null, then set only for attributes that
		/// are present.
		/// </summary>
		internal static void Read
			( XmlPartManagerBase partManager
			, out int? field
			, out ST_PivotAreaType type
			, out bool dataOnly
			, out bool labelOnly
			, out bool grandRow
			, out bool grandCol
			, out bool cacheIndex
			, out bool outline
			, out string offset
			, out bool collapsedLevelsAreSubtotals
			, out ST_Axis? axis
			, out uint? fieldPosition
			)
		{
			// labelOnly, grandRow, grandCol, cacheIndex and collapsedLevelsAreSubtotals are reset
			// to literal false, which matches their Default constants today; changing one of those
			// constants would not change what Read returns.
			field = null;
			type = DefaultType;
			dataOnly = DefaultDataOnly;
			labelOnly = false;
			grandRow = false;
			grandCol = false;
			cacheIndex = false;
			outline = DefaultOutline;
			offset = null;
			collapsedLevelsAreSubtotals = false;
			axis = null;
			fieldPosition = null;

			// Names are matched after GetStrictQualifiedName maps them through the document
			// manager; any name not listed falls through the switch and is ignored.
			foreach (var item in partManager.XmlReadManager.CurrentElementAttributes)
			{
                var attributeName = item.AttributeName;
                var strictAttName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (strictAttName)
				{
					case "field":
						// field is signed, so text such as -2 parses, while non-numeric text makes
						// int.Parse throw FormatException.
						field = int.Parse(item.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;

					case "type":
						// Unrecognised text falls back to none.
						type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PivotAreaType>(item.Value, ST_PivotAreaType.none);
						break;

					case "dataOnly":
						dataOnly = ST_OnOff.ParseBool(item.Value);
						break;

					case "labelOnly":
						labelOnly = ST_OnOff.ParseBool(item.Value);
						break;

					case "grandRow":
						grandRow = ST_OnOff.ParseBool(item.Value);
						break;

					case "grandCol":
						grandCol = ST_OnOff.ParseBool(item.Value);
						break;

					case "cacheIndex":
						cacheIndex = ST_OnOff.ParseBool(item.Value);
						break;

					case "outline":
						outline = ST_OnOff.ParseBool(item.Value);
						break;

					case "offset":
						offset = item.Value;
						break;

					case "collapsedLevelsAreSubtotals":
						collapsedLevelsAreSubtotals = ST_OnOff.ParseBool(item.Value);
						break;

					case "axis":
						// Unrecognised axis text yields axisRow, so only an absent attribute
						// leaves axis null.
						axis = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_Axis>(item.Value, ST_Axis.axisRow);
						break;

					case "fieldPosition":
						// Negative or non-numeric text makes uint.Parse throw rather than leaving
						// fieldPosition null.
						fieldPosition = uint.Parse(item.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}   // switch (strictAttName)
			}   // foreach (var item in partManager.XmlReadManager.CurrentElementAttributes)
		}

		#endregion Read

		#region Write

		#region Write Methods

		/// <summary>
		/// Parameters follow attribute-name order, not Read's out order, so callers should match
		/// them by name. The element is opened but not closed, and References and ExtLst are not
		/// written here.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager
			, string elementName
			, ST_Axis? axis
			, int? field
			, uint? fieldPosition
			, bool cacheIndex
			, bool collapsedLevelsAreSubtotals
			, bool dataOnly
			, bool grandCol
			, bool grandRow
			, bool labelOnly
			, string offset
			, bool outline
			, ST_PivotAreaType type
			)
		{
			// starting element
			partManager.XmlWriteManager.WriteStartElement(elementName, null);

			// attributes
			string valueStr = null;
			string attName = null;

			// 1.) ST_Axis? 
			if (axis != null)
			{
				attName = "axis";
				valueStr = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_Axis>(axis.Value);
				partManager.XmlWriteManager.WriteAttribute(attName, valueStr);
			}

			// 2.) int? 
			if (field != null)
			{
				attName = "field";
				valueStr = field.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attName, valueStr);
			}

			// 3.) uint? 
			if (fieldPosition != null)
			{
				attName = "fieldPosition";
				valueStr = fieldPosition.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attName, valueStr);
			}

			// 4.) ST_OnOff (1) [Default: 0]
			attName = "cacheIndex";
			valueStr = ST_OnOff.ToString(cacheIndex);
			partManager.XmlWriteManager.WriteAttribute(attName, valueStr);

			// 5.) ST_OnOff (1) [Default: 0]
			attName = "collapsedLevelsAreSubtotals";
			valueStr = ST_OnOff.ToString(collapsedLevelsAreSubtotals);
			partManager.XmlWriteManager.WriteAttribute(attName, valueStr);

			// 6.) ST_OnOff (1) [Default: 1]
			attName = "dataOnly";
			valueStr = ST_OnOff.ToString(dataOnly);
			partManager.XmlWriteManager.WriteAttribute(attName, valueStr);

			// 7.) ST_OnOff (1) [Default: 0]
			attName = "grandCol";
			valueStr = ST_OnOff.ToString(grandCol);
			partManager.XmlWriteManager.WriteAttribute(attName, valueStr);

			// 8.) ST_OnOff (1) [Default: 0]
			attName = "grandRow";
			valueStr = ST_OnOff.ToString(grandRow);
			partManager.XmlWriteManager.WriteAttribute(attName, valueStr);

			// 9.) ST_OnOff (1) [Default: 0]
			attName = "labelOnly";
			valueStr = ST_OnOff.ToString(labelOnly);
			partManager.XmlWriteManager.WriteAttribute(attName, valueStr);

			// 10.) ST_Ref? 
			if (offset != null)
			{
				attName = "offset";
				valueStr = offset;
				partManager.XmlWriteManager.WriteAttribute(attName, valueStr);
			}

			// 11.) ST_OnOff (1) [Default: 1]
			attName = "outline";
			valueStr = ST_OnOff.ToString(outline);
			partManager.XmlWriteManager.WriteAttribute(attName, valueStr);

			// 12.) ST_PivotAreaType (Discriminated Union) [Default: normal]
			attName = "type";
			// A type of none, which Read gives when the attribute is unrecognised, is
			// written out as such rather than as normal.
			valueStr = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PivotAreaType>(type);
			partManager.XmlWriteManager.WriteAttribute(attName, valueStr);
		}

		#endregion Write Methods

		#endregion Write

		#region ISupportSetProperty Memebers

		/// <summary>
		/// Only ExtLst and References are accepted; the as casts store null for a value of another
		/// type, and any other property id is ignored.
		/// </summary>
		public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_ExtensionList;
					break;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.References:
					this.References = value as CT_PivotAreaReferences;
					break;

			}

		}

		#endregion ISupportSetProperty Memebers

		#region ToString

		public override string ToString()
		{
			Type type = this.GetType();
			if (type == null)
				return base.ToString();

			return type.Name;
		}

		#endregion ToString
	}
}
