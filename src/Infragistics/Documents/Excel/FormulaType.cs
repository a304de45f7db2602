/*
 * Lists the kinds of formula that parsing and evaluation can be told they are reading; None is
 * first, so it is the default value zero.
 */
namespace Infragistics.Documents.Excel
{
	public enum FormulaType
	{
		None,
		Normal,
		ConditionalFormatFormula,
		Formula,
		ConditionalFormatting,
		DataValidation,
		Defined,
		ArrayFormula,
		SingleCellRef,
		Name,
		NameValue,
		SharedArrayFormula,
		DefinedName,
		CF,
		NamedReference,
		ExternalNamedReference,
		Macro,
		Array,
		SharedParent,
		NamedReferenceFormula,
		ExternalNamedReferenceFormula,
		SharedFormula,
	}
}
