/*
 * A visitor over the four color kinds, scheme, sRGB, system and preset: EG_ColorChoice.Accept
 * takes one with an argument and returns its result.
 */
using System.Drawing;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal interface IEG_ColorChoiceVisitor<TArg, TResult>
	{
		TResult VisitCT_SchemeColor(CT_SchemeColor value, TArg workbook);
		TResult VisitCT_SRgbColor(CT_SRgbColor value, TArg workbook);
		TResult VisitCT_SysColor(CT_SysColor value, TArg workbook);
		TResult VisitCT_PresetColor(CT_PresetColor_Core value, TArg workbook);
	}
}
