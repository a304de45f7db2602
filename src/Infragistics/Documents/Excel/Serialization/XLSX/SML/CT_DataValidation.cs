/*
 * Models one data validation element of a worksheet: the ranges it applies to, the kind of check,
 * its operator, the prompt and error texts, and up to two formulas. The static Read turns the
 * current element's attributes into out parameters. The static Write starts an element and writes
 * those values back as attributes. Both methods work on plain values, not on an instance. Formula1
 * and Formula2 are child content that arrives through SetProperty.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	using System;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.Excel.Serialization.XLSX.SML;
	using Infragistics.Documents.Excel.Serialization.Excel2007;    
	using Infragistics.Documents.OfficeOpenXml.Excel;


	[CLSCompliant( false )]
	internal class CT_DataValidation : ISupportSetProperty
	{
		public CT_DataValidation()
		{ }

		public string Formula1
		{ get; set; }

		public string Formula2
		{ get; set; }

		public ST_DataValidationType? Type
		{ get; set; }

		public ST_DataValidationErrorStyle? ErrorStyle
		{ get; set; }

		public ST_DataValidationImeMode? ImeMode
		{ get; set; }

		public ST_DataValidationOperator? Operator
		{ get; set; }

		public bool? AllowBlank
		{ get; set; }

		public bool? ShowDropDown
		{ get; set; }

		public bool? ShowInputMessage
		{ get; set; }

		public bool? ShowErrorMessage
		{ get; set; }

		public string ErrorTitle
		{ get; set; }

		public string Error
		{ get; set; }

		public string PromptTitle
		{ get; set; }

		public string Prompt
		{ get; set; }

		/// <summary>
		/// The sqref attribute text is turned into this value by ST_Sqref.Parse on reading and back
		/// into text by ToXLSX on writing.
		/// </summary>
		public ST_Sqref Sqref
		{ get; set; }



		/// <summary>
		/// Every out parameter starts as null, including type, so a missing attribute can be told
		/// apart from an explicit value. For example, an element with only sqref and type="list"
		/// returns null for every other output. The parameter order differs from Write's, so
		/// callers must match the values by name.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager,
			out ST_DataValidationType? type,
			out ST_DataValidationErrorStyle? errorStyle,
			out ST_DataValidationImeMode? imeMode,
			out ST_DataValidationOperator? @operator,
			out bool? allowBlank,
			out bool? showDropDown,
			out bool? showInputMessage,
			out bool? showErrorMessage,
			out string errorTitle,
			out string error,
			out string promptTitle,
			out string prompt,
			out ST_Sqref sqref )
		{
			type = null;
			errorStyle = null;
			imeMode = null;
			@operator = null;
			allowBlank = null;
			showDropDown = null;
			showInputMessage = null;
			showErrorMessage = null;
			errorTitle = null;
			error = null;
			promptTitle = null;
			prompt = null;
			sqref = null;
			
			// Unmatched attribute names are skipped, and a repeated name keeps its last value.
			foreach ( AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes )
			{
				QualifiedNameInfo qni = av.AttributeName;
				string an = qni.GetStrictQualifiedName( partManager.DocumentManager );
				switch ( an )
				{
					case "type":
						type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DataValidationType>( av.Value, ST_DataValidationType.none );
						break;
					case "errorStyle":
						errorStyle = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DataValidationErrorStyle>( av.Value, ST_DataValidationErrorStyle.stop );
						break;
					case "imeMode":
						imeMode = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DataValidationImeMode>( av.Value, ST_DataValidationImeMode.noControl );
						break;
					case "operator":
						@operator = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DataValidationOperator>( av.Value, ST_DataValidationOperator.between );
						break;
					case "allowBlank":
						allowBlank = ST_OnOff.ParseBool( av.Value );
						break;
					case "showDropDown":
						showDropDown = ST_OnOff.ParseBool( av.Value );
						break;
					case "showInputMessage":
						showInputMessage = ST_OnOff.ParseBool( av.Value );
						break;
					case "showErrorMessage":
						showErrorMessage = ST_OnOff.ParseBool( av.Value );
						break;
					case "errorTitle":
						// The four message strings are copied unchanged, so an empty attribute
						// yields an empty string, not null.
						errorTitle = av.Value;
						break;
					case "error":
						error = av.Value;
						break;
					case "promptTitle":
						promptTitle = av.Value;
						break;
					case "prompt":
						prompt = av.Value;
						break;
					case "sqref":
						sqref = ST_Sqref.Parse( av.Value );
						break;
				}
			}
		}

		/// <summary>
		/// Starts the element and writes each attribute whose argument is non-null. No attribute is
		/// required, so all-null arguments give an element with no attributes. No end element is
		/// written here, so the formulas and the closing tag follow the call.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, 
			string elementName,
			ST_DataValidationOperator? @operator,
			bool? allowBlank,
			string error,
			ST_DataValidationErrorStyle? errorStyle,
			string errorTitle,
			ST_DataValidationImeMode? imeMode,			
			string prompt,
			string promptTitle,
			bool? showDropDown,
			bool? showErrorMessage,
			bool? showInputMessage,
			ST_DataValidationType? type,
			ST_Sqref sqref )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName );

			string attValue = null;
			string attName = null;

			if ( @operator != null )
			{
				attName = "operator";
				attValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_DataValidationOperator>( @operator.Value );
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( allowBlank != null )
			{
				attName = "allowBlank";
				attValue = ST_OnOff.ToString( allowBlank.Value );
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			// String arguments are checked only for null, so an empty error text still produces
			// error="".
			if ( error != null )
			{
				attName = "error";
				attValue = error;
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( errorStyle != null )
			{
				attName = "errorStyle";
				attValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_DataValidationErrorStyle>( errorStyle.Value );
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( errorTitle != null )
			{
				attName = "errorTitle";
				attValue = errorTitle;
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( imeMode != null )
			{
				attName = "imeMode";
				attValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_DataValidationImeMode>( imeMode.Value );
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( prompt != null )
			{
				attName = "prompt";
				attValue = prompt;
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( promptTitle != null )
			{
				attName = "promptTitle";
				attValue = promptTitle;
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( showDropDown != null )
			{
				attName = "showDropDown";
				attValue = ST_OnOff.ToString( showDropDown.Value );
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( showErrorMessage != null )
			{
				attName = "showErrorMessage";
				attValue = ST_OnOff.ToString( showErrorMessage.Value );
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( showInputMessage != null )
			{
				attName = "showInputMessage";
				attValue = ST_OnOff.ToString( showInputMessage.Value );
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			if ( type != null )
			{
				attName = "type";
				attValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_DataValidationType>( type.Value );
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}

			// A null sqref drops the attribute; otherwise ToXLSX supplies its text.
			if ( sqref != null )
			{
				attName = "sqref";
				attValue = sqref.ToXLSX();
				partManager.XmlWriteManager.WriteAttribute( attName, attValue );
			}
		}

		#region Constants
		/// <summary>
		/// All four defaults are false. Write does not compare values against them, so showDropDown
		/// is still written when false is passed.
		/// </summary>
		internal const bool DefaultShowErrorMessage = false;
		internal const bool DefaultShowInputMessage = false;
		internal const bool DefaultShowDropDown = false;
		internal const bool DefaultAllowBlank = false;

		#endregion Constants



        #region ISupportSetProperty Members

        /// <summary>
        /// Formula1 and Formula2 each hold a single value, so a second call with the same id
        /// replaces the first. A non-string value is stored as null, and other ids are ignored.
        /// </summary>
        public void SetProperty( ElementPropertyIds propId, object value )
        {
            switch ( propId )
            {
                case ElementPropertyIds.Formula1:
                    this.Formula1 = value as string;
                    break;
                case ElementPropertyIds.Formula2:
                    this.Formula2 = value as string;
                    break;
            }
        }

        #endregion //ISupportSetProperty Members


        [global::System.Runtime.ConstrainedExecution.ReliabilityContractAttribute(
          global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, 
          global::System.Runtime.ConstrainedExecution.Cer.None)]
        public override string ToString()
        {
            // Returns the runtime type name, such as CT_DataValidation.
            global::System.Type type = this.GetType();
            if (type != null)
                return type.Name;

            return base.ToString();
        }
    }
}
