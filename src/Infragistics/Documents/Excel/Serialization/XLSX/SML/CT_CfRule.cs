/*
 * Models one conditional formatting rule element of a SpreadsheetML worksheet and moves its
 * attributes between XML and plain values. The static Read copies the attributes of the element
 * the reader is on into out parameters. The static Write starts a new element and writes those
 * values as attributes. Neither method reads or sets an instance. Child elements arrive through
 * SetProperty, which stores the color scale, data bar, icon set and extension list objects and
 * appends each formula string to Formula.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	using System;
	using System.Collections.Generic;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.Excel.Serialization.XLSX.SML;
	using Infragistics.Documents.Excel.Serialization.Excel2007;    
	using Infragistics.Documents.OfficeOpenXml.Excel;


    [CLSCompliant( false)]
	internal class CT_CfRule : ISupportSetProperty
	{

		/// <summary>
		/// Formula is created here so SetProperty can append to it straight away. Its private
		/// setter keeps this one list for the life of the object.
		/// </summary>
		public CT_CfRule()
		{
            this.Formula = new List<string>();
		}


        /// <summary>
        /// Holds formula text in the order SetProperty received it, so a rule with two formula
        /// children ends with two entries.
        /// </summary>
        public System.Collections.Generic.List<string> Formula
        { get; private set; }

		public CT_ColorScale ColorScale
		{ get; set; }

		public CT_DataBar DataBar
		{ get; set; }

		public CT_IconSet IconSet
		{ get; set; }

		public CT_ExtensionList ExtLst
		{ get; set; }

		public ST_CfType Type
		{ get; set; }

		public uint? DxfId
		{ get; set; }

		public int Priority
		{ get; set; }

		public bool? StopIfTrue
		{ get; set; }

		public bool? AboveAverage
		{ get; set; }

		public bool? Percent
		{ get; set; }

		public bool? Bottom
		{ get; set; }

		public ST_ConditionalFormattingOperator? Operator
		{ get; set; }

		public string Text
		{ get; set; }

		public ST_TimePeriod? TimePeriod
		{ get; set; }

		public uint? Rank
		{ get; set; }

		public int? StdDev
		{ get; set; }

		public bool? EqualAverage
		{ get; set; }



		/// <summary>
		/// Reads the current element's attributes into the out parameters. Their order differs from
		/// Write's parameter order, so callers must match them by name. An absent attribute keeps
		/// the value set at the start, so null means the attribute was missing rather than false.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager,
			out ST_CfType type,
			out uint? dxfId,
			out int priority,
			out bool? stopIfTrue,
			out bool? aboveAverage,
			out bool? percent,
			out bool? bottom,
			out ST_ConditionalFormattingOperator? @operator,
			out string text,
			out ST_TimePeriod? timePeriod,
			out uint? rank,
			out int? stdDev,
			out bool? equalAverage )
		{
			// Only type and priority start with non-null values: a rule with no type attribute
			// comes back as expression, and one with no priority comes back as 0.
			type = ST_CfType.expression;
			dxfId = null;
			priority = 0;
			stopIfTrue = null;
			aboveAverage = null;
			percent = null;
			bottom = null;
			@operator = null;
			text = null;
			timePeriod = null;
			rank = null;
			stdDev = null;
			equalAverage = null;
			
			// Attribute names not matched below are skipped. If a name repeats, the later value
			// overwrites the earlier one.
			foreach ( AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes )
			{
				QualifiedNameInfo qni = av.AttributeName;
				// Matching is done on the strict qualified name, which is resolved through the
				// document manager.
				string an = qni.GetStrictQualifiedName( partManager.DocumentManager );
				switch ( an )
				{
					case "type":
						type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_CfType>( av.Value, ST_CfType.expression);
						break;
					case "dxfId":
						// uint.Parse with the invariant culture throws on text that is not a whole
						// number in range, so dxfId="3" gives 3 while dxfId="-1" raises
						// OverflowException.
						dxfId = uint.Parse( av.Value, global::System.Globalization.CultureInfo.InvariantCulture );
						break;
					case "priority":
						priority = int.Parse( av.Value, global::System.Globalization.CultureInfo.InvariantCulture );
						break;
					case "stopIfTrue":
						stopIfTrue = ST_OnOff.ParseBool( av.Value );
						break;
					case "aboveAverage":
						aboveAverage = ST_OnOff.ParseBool( av.Value );
						break;
					case "percent":
						percent = ST_OnOff.ParseBool( av.Value );
						break;
					case "bottom":
						bottom = ST_OnOff.ParseBool( av.Value );
						break;
					case "operator":
						@operator = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ConditionalFormattingOperator>( av.Value, ST_ConditionalFormattingOperator.lessThan );
						break;
					case "text":
						// The text is kept exactly as given, and an empty attribute yields an
						// empty string rather than null.
						text = av.Value;
						break;
					case "timePeriod":
						timePeriod = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TimePeriod>( av.Value, ST_TimePeriod.today );
						break;
					case "rank":
						rank = uint.Parse( av.Value, global::System.Globalization.CultureInfo.InvariantCulture );
						break;
					case "stdDev":
						stdDev = int.Parse( av.Value, global::System.Globalization.CultureInfo.InvariantCulture );
						break;
					case "equalAverage":
						equalAverage = ST_OnOff.ParseBool( av.Value );
						break;
				}
			}
		}

		/// <summary>
		/// Starts an element named elementName and writes its attributes. No end element is written
		/// here, so child content and closing come after the call. A nullable argument produces an
		/// attribute only when it has a value, so passing null, not false, is how an attribute is
		/// left out.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, 
			string elementName,
			ST_ConditionalFormattingOperator? @operator,
			bool? aboveAverage,
			bool? bottom,
			uint? dxfId,
			bool? equalAverage,
			bool? percent,
			uint? rank,
			int? stdDev,
			bool? stopIfTrue,
			string text,
			ST_TimePeriod? timePeriod,
			int priority,
			ST_CfType type )
		{

			partManager.XmlWriteManager.WriteStartElement( elementName );

			string attValue = null;
			string attName = null;

			if ( @operator != null )
			{
				attName = "operator";
				attValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ConditionalFormattingOperator>( @operator.Value );
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( aboveAverage != null )
			{
				attName = "aboveAverage";
				attValue = ST_OnOff.ToString( aboveAverage.Value );
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( bottom != null )
			{
				attName = "bottom";
				attValue = ST_OnOff.ToString( bottom.Value );
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( dxfId != null )
			{
				attName = "dxfId";
				attValue = dxfId.Value.ToString( global::System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( equalAverage != null )
			{
				attName = "equalAverage";
				attValue = ST_OnOff.ToString( equalAverage.Value );
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( percent != null )
			{
				attName = "percent";
				attValue = ST_OnOff.ToString( percent.Value );
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( rank != null )
			{
				attName = "rank";
				attValue = rank.Value.ToString( global::System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( stdDev != null )
			{
				attName = "stdDev";
				attValue = stdDev.Value.ToString( global::System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( stopIfTrue != null )
			{
				attName = "stopIfTrue";
				attValue = ST_OnOff.ToString( stopIfTrue.Value );
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( text != null )
			{
				attName = "text";
				attValue = text;
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( timePeriod != null )
			{
				attName = "timePeriod";
				attValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TimePeriod>( timePeriod.Value );
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			// Priority and type are written in every case, so each written rule carries both, even
			// when priority is 0.
			attName = "priority";
			attValue = priority.ToString( global::System.Globalization.CultureInfo.InvariantCulture );
			partManager.XmlWriteManager.WriteAttribute( attName, attValue );

			attName = "type";
			attValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_CfType>( type );
			partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			
		}

		/// <summary>
		/// Write does not compare values against these defaults, so a non-null value equal to its
		/// default is still written.
		/// </summary>
		internal const bool DefaultEqualAverage = false;
		
		internal const bool DefaultBottom = false;
		
		internal const bool DefaultPercent = false;
		
		/// <summary>
		/// Unlike the other flags, aboveAverage defaults to true.
		/// </summary>
		internal const bool DefaultAboveAverage = true;
		
		internal const bool DefaultStopIfTrue = false;
		

        #region ISupportSetProperty Members

        /// <summary>
        /// Stores a parsed child element by its id. Formula appends, while the other listed ids
        /// replace the previous value, and any id not listed is ignored. Because of the as casts, a
        /// value of the wrong type is stored or appended as null instead of throwing.
        /// </summary>
        public void SetProperty( ElementPropertyIds propId, object value )
        {
            switch ( propId )
            {
                case ElementPropertyIds.ColorScale:
                    this.ColorScale = value as CT_ColorScale;
                    break;
                case ElementPropertyIds.DataBar:
                    this.DataBar = value as CT_DataBar;
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_ExtensionList;
                    break;
                case ElementPropertyIds.Formula:
                    this.Formula.Add( value as string );
                    break;
                case ElementPropertyIds.IconSet:
                    this.IconSet = value as CT_IconSet;
                    break;
            }
        }

        #endregion //ISupportSetProperty Members


        [global::System.Runtime.ConstrainedExecution.ReliabilityContractAttribute(
          global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, 
          global::System.Runtime.ConstrainedExecution.Cer.None)]
        public override string ToString()
        {
            // Returns the runtime type name without its namespace, such as CT_CfRule, or a
            // subclass name when called on a subclass.
            global::System.Type type = this.GetType();
            if (type != null)
                return type.Name;

            return base.ToString();
        }
    }
}
