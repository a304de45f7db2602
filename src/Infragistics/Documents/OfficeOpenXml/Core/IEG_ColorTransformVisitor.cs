/*
 * A visitor with one method for each DrawingML color transform, from alpha to tint, so the kind of
 * a transform selects the code that handles it without type tests. IEG_ColorTransform.Accept
 * receives such a visitor with an argument of type TArg and returns the TResult of the call.
 * EG_ColorChoice keeps its transforms in a list in the order they were given, so a caller that
 * visits them in list order meets them in document order.
 */
using System.Drawing;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Both generic parameters are chosen by the caller: TArg is what every method receives as its
	/// second argument, whatever that parameter is named, and TResult is what each returns.
	/// </summary>
	internal interface IEG_ColorTransformVisitor<TArg, TResult>
	{
		/// <summary>
		/// The methods come in groups of three per channel (value, modulation, offset), then comp,
		/// gray and inv, which carry no value.
		/// </summary>
		TResult VisitColorTransform_Alpha(ColorTransform_Alpha value, TArg partManager);
		TResult VisitColorTransform_AlphaMod(ColorTransform_AlphaMod value, TArg partManager);
		TResult VisitColorTransform_AlphaOff(ColorTransform_AlphaOff value, TArg partManager);
		TResult VisitColorTransform_Blue(ColorTransform_Blue value, TArg partManager);
		TResult VisitColorTransform_BlueMod(ColorTransform_BlueMod value, TArg partManager);
		TResult VisitColorTransform_BlueOff(ColorTransform_BlueOff value, TArg partManager);
		TResult VisitColorTransform_Comp(ColorTransform_Comp value, TArg partManager);
		TResult VisitColorTransform_Gray(ColorTransform_Gray value, TArg partManager);
		TResult VisitColorTransform_Green(ColorTransform_Green value, TArg partManager);
		TResult VisitColorTransform_GreenMod(ColorTransform_GreenMod value, TArg partManager);
		TResult VisitColorTransform_GreenOff(ColorTransform_GreenOff value, TArg partManager);
		TResult VisitColorTransform_Hue(ColorTransform_Hue value, TArg partManager);
		TResult VisitColorTransform_HueMod(ColorTransform_HueMod value, TArg partManager);
		TResult VisitColorTransform_HueOff(ColorTransform_HueOff value, TArg partManager);
		TResult VisitColorTransform_Inv(ColorTransform_Inv value, TArg partManager);
		TResult VisitColorTransform_Lum(ColorTransform_Lum value, TArg partManager);
		TResult VisitColorTransform_LumMod(ColorTransform_LumMod value, TArg partManager);
		TResult VisitColorTransform_LumOff(ColorTransform_LumOff value, TArg partManager);
		TResult VisitColorTransform_Red(ColorTransform_Red value, TArg partManager);
		TResult VisitColorTransform_RedMod(ColorTransform_RedMod value, TArg partManager);
		TResult VisitColorTransform_RedOff(ColorTransform_RedOff value, TArg partManager);
		TResult VisitColorTransform_Sat(ColorTransform_Sat value, TArg partManager);
		TResult VisitColorTransform_SatMod(ColorTransform_SatMod value, TArg partManager);
		TResult VisitColorTransform_SatOff(ColorTransform_SatOff value, TArg partManager);
		TResult VisitColorTransform_Shade(ColorTransform_Shade value, TArg partManager);
		TResult VisitColorTransform_Tint(ColorTransform_Tint value, TArg partManager);
	}
}
