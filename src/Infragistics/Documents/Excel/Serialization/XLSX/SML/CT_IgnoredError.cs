/*
 * Carries one ignored-error entry between worksheet XML and the object model: a cell range list
 * (ST_Sqref) and nine nullable flags. The static Read walks the attributes of the element the read
 * manager is currently on and returns each value through an out parameter, and the caller copies
 * those values into the properties. The static Write does the reverse from plain arguments and
 * never touches instance state. Read must run while the reader is positioned on the element, and
 * Write leaves the element open, so the caller ends it after Write returns. On both sides a null
 * value means the attribute is absent.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
    using Infragistics.Documents;
    using Infragistics.Documents.Excel;
    using Infragistics.Documents.Excel.CalcEngine;
    using Infragistics.Documents.Excel.Serialization;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel;
    using System;

    /// <summary>
    /// Holds one ignored-error entry: a cell range list plus one optional flag for each error kind.
    /// </summary>
    internal class CT_IgnoredError
    {
        #region Private Members

        /// <summary>
        /// Null means no range attribute was read or set, and the writer then omits it.
        /// </summary>
        private ST_Sqref sqrefField; 
        /// <summary>
        /// Each nullable flag keeps "absent" apart from an explicit false, so a round trip
        /// preserves exactly which attributes were present.
        /// </summary>
        private bool? evalErrorField; 
        private bool? twoDigitTextYearField; 
        private bool? numberStoredAsTextField; 
        private bool? formulaField; 
        private bool? formulaRangeField; 
        private bool? unlockedFormulaField; 
        private bool? emptyCellReferenceField; 
        private bool? listDataValidationField; 
        /// <summary>
        /// calculatedColumnField is the one flag whose attribute name comes from SML2009Attributes
        /// in both Read and Write; the other eight flags use SML2006Attributes.
        /// </summary>
        private bool? calculatedColumnField; 
        
        /// <summary>
        /// These false defaults are not applied by Read or Write; both leave absent flags as null.
        /// </summary>
        internal const bool DefaultCalculatedColumn = false;
        /// <summary>
        /// These nine constants match the nine nullable flags one for one, so a caller that needs a
        /// plain bool for a null flag can fall back to the matching constant.
        /// </summary>
        internal const bool DefaultListDataValidation = false;
        internal const bool DefaultEmptyCellReference = false;
        internal const bool DefaultUnlockedFormula = false;
        internal const bool DefaultFormulaRange = false;
        internal const bool DefaultFormula = false;
        internal const bool DefaultNumberStoredAsText = false;
        internal const bool DefaultTwoDigitTextYear = false;
        internal const bool DefaultEvalError = false;
        #endregion // Private Members						        

        #region Public Methods

		#region Properties
        /// <summary>
        /// The setter stores the given ST_Sqref reference itself. Later changes to that object's
        /// List therefore change what a caller would pass to Write.
        /// </summary>
        public ST_Sqref Sqref 
		{
			get
			{
				return sqrefField;
			}
			set
			{
				this.sqrefField = value;
			}
		}

        /// <summary>
        /// Like the other flag properties, this does no checking: null, true and false can all be
        /// stored. When the caller passes the value to Write, only null makes Write omit the
        /// attribute.
        /// </summary>
        public bool? EvalError
        {
            get
            {
                return evalErrorField; 
            }
            set
            {
                evalErrorField = value; 
            }
        }
        public bool? TwoDigitTextYear
        {
            get
            {
                return twoDigitTextYearField; 
            }
            set
            {
                twoDigitTextYearField = value; 
            }
        }
        public bool? NumberStoredAsText
        {
            get
            {
                return numberStoredAsTextField; 
            }
            set
            {
                numberStoredAsTextField = value; 
            }
        }
        public bool? Formula
        {
            get
            {
                return formulaField; 
            }
            set
            {
                formulaField = value; 
            }
        }
        public bool? FormulaRange
        {
            get
            {
                return formulaRangeField; 
            }
            set
            {
                formulaRangeField = value; 
            }
        }
        public bool? UnlockedFormula
        {
            get
            {
                return unlockedFormulaField; 
            }
            set
            {
                unlockedFormulaField = value; 
            }
        }
        public bool? EmptyCellReference
        {
            get
            {
                return emptyCellReferenceField; 
            }
            set
            {
                emptyCellReferenceField = value; 
            }
        }
        public bool? ListDataValidation
        {
            get
            {
                return listDataValidationField; 
            }
            set
            {
                listDataValidationField = value; 
            }
        }
        public bool? CalculatedColumn
        {
            get
            {
                return calculatedColumnField; 
            }
            set
            {
                calculatedColumnField = value; 
            }
        }
        #endregion // Properties						
        #endregion // Public Methods

        #region Private/Internal Methods

        #region Methods

        #region Read
        /// <summary>
        /// Resets every output to null first, so any attribute that is not present comes back as
        /// null rather than false.
        /// </summary>
        internal static void Read(
            XmlPartManagerBase partManager, 
            out ST_Sqref sqref,
            out bool? evalError,
            out bool? twoDigitTextYear, 
            out bool? numberStoredAsText, 
            out bool? formula,
            out bool? formulaRange, 
            out bool? unlockedFormula, 
            out bool? emptyCellReference, 
            out bool? listDataValidation, 
            out bool? calculatedColumn)
        {
            // C# requires every out parameter to be assigned before the method returns, so these
            // assignments also cover an element with no attributes, where the loop body never
            // runs.
            sqref = null;
            evalError = null;
            twoDigitTextYear = null;
            numberStoredAsText = null;
            formula = null;
            formulaRange = null;
            unlockedFormula = null;
            emptyCellReference = null;
            listDataValidation = null;
            calculatedColumn = null;

            // Attributes are handled in the order the read manager yields them. Each case assigns
            // without checking for an earlier value, so a repeated attribute keeps the value read
            // last.
            foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // The name is turned into a string below because the case labels are string
                // constants; the QualifiedNameInfo itself is never compared.
                QualifiedNameInfo attrNameInfo = attr.AttributeName;
                // The comparison is made against the strict qualified name; unknown attributes
                // fall to the default case and are dropped.
                string attrName = attrNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                // C# rejects duplicate case labels in one switch, so the SML2009 constant used
                // below must differ in value from each SML2006 constant listed here.
                switch (attrName)
                {
                    // ST_Sqref.Parse always returns an object, so a present sqref attribute gives
                    // a non-null output even when its text yields no list; in that case the
                    // object's List is null.
                    case (SML2006Attributes.sqref):
                        // Range text is split into its list items; see ST_Sqref.ParseInternal for
                        // how the text is broken up.
                        sqref = ST_Sqref.Parse(attr.Value);
                        break;
                    // Each flag case converts the attribute text with ST_OnOff.ParseBool, and the
                    // result replaces the null set above.
                    case (SML2006Attributes.evalError):
                        evalError = ST_OnOff.ParseBool(attr.Value);  
                        break;
                    case (SML2006Attributes.twoDigitTextYear):
                        twoDigitTextYear = ST_OnOff.ParseBool(attr.Value);  
                        break;
                    case (SML2006Attributes.numberStoredAsText):
                        numberStoredAsText = ST_OnOff.ParseBool(attr.Value);  
                        break;
                    case (SML2006Attributes.formula):
                        formula = ST_OnOff.ParseBool(attr.Value);  
                        break;
                    case (SML2006Attributes.formulaRange):
                        formulaRange = ST_OnOff.ParseBool(attr.Value);  
                        break;
                    case (SML2006Attributes.unlockedFormula):
                        unlockedFormula = ST_OnOff.ParseBool(attr.Value);  
                        break;
                    case (SML2006Attributes.emptyCellReference):
                        emptyCellReference = ST_OnOff.ParseBool(attr.Value);  
                        break;
                    case (SML2006Attributes.listDataValidation):
                        listDataValidation = ST_OnOff.ParseBool(attr.Value);  
                        break;
                    // This flag is matched by its SML2009 constant while the others use SML2006,
                    // so it must stay on that constant or it will never match.
                    case (SML2009Attributes.calculatedColumn):
                        calculatedColumn = ST_OnOff.ParseBool(attr.Value);  
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion Read

        #region Write
        /// <summary>
        /// The parameter order here differs from Read: the flags are written in alphabetical order,
        /// and sqref comes last.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName,
            bool? calculatedColumn,
            bool? emptyCellReference, 
            bool? evalError, 
            bool? formula, 
            bool? formulaRange, 
            bool? listDataValidation, 
            bool? numberStoredAsText, 
            bool? twoDigitTextYear, 
            bool? unlockedFormula,
            ST_Sqref sqref)
        {
            // Opens the element without closing it; the caller must end the element.
            partManager.XmlWriteManager.WriteStartElement(elementName, null);

            // Every block below reuses both locals and sets both before calling WriteAttribute, so
            // no value carries over from the previous attribute.
            string stringRepresentation = null;
            string attrName = null;

            // Attributes are written in the order of these blocks. For example, with only
            // evalError = true and a sqref holding ["A1", "B2:C3"], the element gets evalError
            // first and then sqref="A1 B2:C3", and all other flags are left out.
            if (calculatedColumn != null)
            {
                // Written using the SML2009 name to match what Read expects.
                attrName = SML2009Attributes.calculatedColumn;
                // Value is read only after the null test above, so it cannot throw
                // InvalidOperationException for an absent flag.
                stringRepresentation = ST_OnOff.ToString(calculatedColumn.Value);  
                partManager.XmlWriteManager.WriteAttribute(attrName, stringRepresentation);
            }
            // From here on, every flag takes its name from SML2006Attributes, matching the case
            // labels in Read.
            if (emptyCellReference != null)
            {
                attrName = SML2006Attributes.emptyCellReference;
                stringRepresentation = ST_OnOff.ToString(emptyCellReference.Value);  
                partManager.XmlWriteManager.WriteAttribute(attrName, stringRepresentation);
            }
            if (evalError != null)
            {
                attrName = SML2006Attributes.evalError;
                stringRepresentation = ST_OnOff.ToString(evalError.Value);  
                partManager.XmlWriteManager.WriteAttribute(attrName, stringRepresentation);
            }
            if (formula != null)
            {
                attrName = SML2006Attributes.formula;
                stringRepresentation = ST_OnOff.ToString(formula.Value);  
                partManager.XmlWriteManager.WriteAttribute(attrName, stringRepresentation);
            }
            if (formulaRange != null)
            {
                attrName = SML2006Attributes.formulaRange;
                stringRepresentation = ST_OnOff.ToString(formulaRange.Value);  
                partManager.XmlWriteManager.WriteAttribute(attrName, stringRepresentation);
            }
            if (listDataValidation != null)
            {
                attrName = SML2006Attributes.listDataValidation;
                stringRepresentation = ST_OnOff.ToString(listDataValidation.Value);  
                partManager.XmlWriteManager.WriteAttribute(attrName, stringRepresentation);
            }
            if (numberStoredAsText != null)
            {
                attrName = SML2006Attributes.numberStoredAsText;
                stringRepresentation = ST_OnOff.ToString(numberStoredAsText.Value);  
                partManager.XmlWriteManager.WriteAttribute(attrName, stringRepresentation);
            }
            if (twoDigitTextYear != null)
            {
                attrName = SML2006Attributes.twoDigitTextYear;
                stringRepresentation = ST_OnOff.ToString(twoDigitTextYear.Value);  
                partManager.XmlWriteManager.WriteAttribute(attrName, stringRepresentation);
            }
            if (unlockedFormula != null)
            {
                attrName = SML2006Attributes.unlockedFormula;
                stringRepresentation = ST_OnOff.ToString(unlockedFormula.Value);  
                partManager.XmlWriteManager.WriteAttribute(attrName, stringRepresentation);
            }

            // A null range is skipped. A range whose list is null gives a null string from ToXLSX,
            // and how WriteAttribute handles that depends on the writer.
            if (sqref != null)
            {

                // This uses the SML2006 name, which is the one Read's first case matches.
                attrName = SML2006Attributes.sqref;

                // CLR custom type
                stringRepresentation = sqref.ToXLSX();

                // ToXLSX joins the items with single spaces, so a sqref whose List is empty is
                // written as an empty attribute value instead of being left out.
                partManager.XmlWriteManager.WriteAttribute(attrName, stringRepresentation);
            }
        }
        #endregion Write


        #endregion Methods

        #region ToString

        /// <summary>
        /// Returns the Name of the runtime type, so a derived class reports its own name; no field
        /// values appear in the result.
        /// </summary>
        public override string ToString()
        {
            Type type = this.GetType();

            if (type != null)
            {
                return type.Name;
            }
            else
            {
                return base.ToString();
            }
        }
        #endregion ToString

        #endregion Private/Internal Methods	
    }
}
