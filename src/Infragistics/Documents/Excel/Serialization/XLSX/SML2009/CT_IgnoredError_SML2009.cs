/*
 * Models one ignored-error entry: a CT_Sqref range reference plus nine optional flags, each naming
 * a kind of cell error to ignore on that range. Read fills nine out parameters from the current
 * element's attributes, converting each with ST_OnOff.ParseBool. Write takes the same nine flags
 * as optional arguments and emits one attribute for each flag that has a value. Because the flags
 * are nullable, an absent attribute round-trips as absent rather than as false. Sqref and the
 * properties are plain storage; the static methods neither consult nor fill them.
 */
using Infragistics.Documents.Excel.Serialization.XLSX.Excel2006;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    /// <summary>
    /// Describes one or more ranges/cells which have errors of a given type
    /// </summary>
	internal class CT_IgnoredError_SML2009
	{
		/// <summary>
		/// The nine flags take these values, all false, when their attribute is absent. Read and
		/// Write below keep absence as null instead of substituting them.
		/// </summary>
		internal const bool DefaultCalculatedColumn = false;
		internal const bool DefaultListDataValidation = false;
		internal const bool DefaultEmptyCellReference = false;
		internal const bool DefaultUnlockedFormula = false;
		internal const bool DefaultFormulaRange = false;
		internal const bool DefaultFormula = false;
		internal const bool DefaultNumberStoredAsText = false;
		internal const bool DefaultTwoDigitTextYear = false;
		internal const bool DefaultEvalError = false;

        /// <summary>
        /// Range or cells the flags apply to; only stored and returned through Sqref.
        /// </summary>
        private CT_Sqref sqrefField;
        /// <summary>
        /// Each flag field below is null when the matching attribute was not present, and true or
        /// false otherwise.
        /// </summary>
        private bool? evalErrorField;
        private bool? twoDigitTextYearField;
        private bool? numberStoredAsTextField;
        private bool? formulaField;
        private bool? formulaRangeField;
        private bool? unlockedFormulaField;
        private bool? emptyCellReferenceField;
        private bool? listDataValidationField;
        private bool? calculatedColumnField;

        public CT_IgnoredError_SML2009()
        {
        }

        public CT_Sqref Sqref
        {
            get
            {
                return this.sqrefField;
            }
            set
            {
                this.sqrefField = value;
            }
        }
        
        public bool? EvalError
        {
            get
            {
                return this.evalErrorField;
            }
            set
            {
                this.evalErrorField = value;
            }
        }
        
        public bool? TwoDigitTextYear
        {
            get
            {
                return this.twoDigitTextYearField;
            }
            set
            {
                this.twoDigitTextYearField = value;
            }
        }
        
        public bool? NumberStoredAsText
        {
            get
            {
                return this.numberStoredAsTextField;
            }
            set
            {
                this.numberStoredAsTextField = value;
            }
        }
        
        public bool? Formula
        {
            get
            {
                return this.formulaField;
            }
            set
            {
                this.formulaField = value;
            }
        }
        
        public bool? FormulaRange
        {
            get
            {
                return this.formulaRangeField;
            }
            set
            {
                this.formulaRangeField = value;
            }
        }
        
        public bool? UnlockedFormula
        {
            get
            {
                return this.unlockedFormulaField;
            }
            set
            {
                this.unlockedFormulaField = value;
            }
        }
        
        public bool? EmptyCellReference
        {
            get
            {
                return this.emptyCellReferenceField;
            }
            set
            {
                this.emptyCellReferenceField = value;
            }
        }
        
        public bool? ListDataValidation
        {
            get
            {
                return this.listDataValidationField;
            }
            set
            {
                this.listDataValidationField = value;
            }
        }
        
        public bool? CalculatedColumn
        {
            get
            {
                return this.calculatedColumnField;
            }
            set
            {
                this.calculatedColumnField = value;
            }
        }

        /// <summary>
        /// Returns the flags through out parameters rather than setting properties, so the caller
        /// decides where the values go. All nine are assigned before the loop, as out parameters
        /// require, which makes every missing attribute come back as null.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out bool? evalError, out bool? twoDigitTextYear, out bool? numberStoredAsText, out bool? formula, out bool? formulaRange, out bool? unlockedFormula, out bool? emptyCellReference, out bool? listDataValidation, out bool? calculatedColumn)
        {
            evalError = default(bool?);
            twoDigitTextYear = default(bool?);
            numberStoredAsText = default(bool?);
            formula = default(bool?);
            formulaRange = default(bool?);
            unlockedFormula = default(bool?);
            emptyCellReference = default(bool?);
            listDataValidation = default(bool?);
            calculatedColumn = default(bool?);
            // One pass over the attributes of the element the reader is on. The order in the file
            // does not matter, since each attribute maps to its own out parameter.
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedName = attribute.AttributeName;
                // Unknown names fall through the switch with no effect, so extra attributes are
                // ignored rather than rejected.
                switch (qualifiedName.GetStrictQualifiedName(partManager.DocumentManager))
                {
					case "evalError":
						// The raw text goes straight to ST_OnOff.ParseBool with no handling added
						// here, so Read treats unexpected text however that call does.
						evalError = ST_OnOff.ParseBool(attribute.Value);
						break;
						case "twoDigitTextYear":
						twoDigitTextYear = ST_OnOff.ParseBool(attribute.Value);
						break;
						case "numberStoredAsText":
						numberStoredAsText = ST_OnOff.ParseBool(attribute.Value);
						break;
						case "formula":
						formula = ST_OnOff.ParseBool(attribute.Value);
						break;
						case "formulaRange":
						formulaRange = ST_OnOff.ParseBool(attribute.Value);
						break;
						case "unlockedFormula":
						unlockedFormula = ST_OnOff.ParseBool(attribute.Value);
						break;
						case "emptyCellReference":
						emptyCellReference = ST_OnOff.ParseBool(attribute.Value);
						break;
						case "listDataValidation":
						listDataValidation = ST_OnOff.ParseBool(attribute.Value);
						break;
						case "calculatedColumn":
						calculatedColumn = ST_OnOff.ParseBool(attribute.Value);
						break;
                }
            }
            
		}

		/// <summary>
		/// Parameters default to null so a caller can name only the flags it wants. For example,
		/// Write(partManager, elementName, formula: true) writes only the formula attribute.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, 
			bool? calculatedColumn = default(bool?), 
			bool? emptyCellReference = default(bool?), 
			bool? evalError = default(bool?), 
			bool? formula = default(bool?), 
			bool? formulaRange = default(bool?), 
			bool? listDataValidation = default(bool?), 
			bool? numberStoredAsText = default(bool?), 
			bool? twoDigitTextYear = default(bool?), 
			bool? unlockedFormula = default(bool?)
            )
        {
            // The start tag is written before any attribute, so this call must stay first.
            partManager.XmlWriteManager.WriteStartElement(elementName);
            // Every branch reuses tmpName and tmpValue but sets both before writing, so no value
            // carries over from one attribute to the next.
            string tmpValue = null;
            string tmpName = null;
            // Attributes are written in alphabetical order of name, which differs from the order
            // of Read's switch. Reading does not depend on order, so either order is accepted
            // back.
            if (calculatedColumn.HasValue)
            {
				tmpName = "calculatedColumn";
				// The cast unwraps the nullable; it runs only after HasValue is true, so it cannot
				// throw here.
				tmpValue = ST_OnOff.ToString((bool)calculatedColumn);
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
            }
            if (emptyCellReference.HasValue)
            {
				tmpName = "emptyCellReference";
				tmpValue = ST_OnOff.ToString((bool)emptyCellReference);
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
            }
            // A flag passed as false is still written, so an explicit false survives a read-write
            // round trip; only null is dropped.
            if (evalError.HasValue)
            {
				tmpName = "evalError";
				tmpValue = ST_OnOff.ToString((bool)evalError);
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
            }
            if (formula.HasValue)
            {
				tmpName = "formula";
				tmpValue = ST_OnOff.ToString((bool)formula);
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
            }
            if (formulaRange.HasValue)
            {
				tmpName = "formulaRange";
				tmpValue = ST_OnOff.ToString((bool)formulaRange);
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
            }
            if (listDataValidation.HasValue)
            {
				tmpName = "listDataValidation";
				tmpValue = ST_OnOff.ToString((bool)listDataValidation);
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
            }
            if (numberStoredAsText.HasValue)
            {
				tmpName = "numberStoredAsText";
				tmpValue = ST_OnOff.ToString((bool)numberStoredAsText);
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
            }
            // With twoDigitTextYear = true and every other flag null, the element gets exactly one
            // attribute.
            if (twoDigitTextYear.HasValue)
            {
				tmpName = "twoDigitTextYear";
				tmpValue = ST_OnOff.ToString((bool)twoDigitTextYear);
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
            }
            if (unlockedFormula.HasValue)
            {
				tmpName = "unlockedFormula";
				tmpValue = ST_OnOff.ToString((bool)unlockedFormula);
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
            }
		}
	}
}
