namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// Visits the kinds of anchor of a spreadsheet drawing (ECMA-376 EG_Anchor).
	/// </summary>
	internal interface IEG_AnchorVisitor<TArg, TResult>
	{
		TResult VisitCT_AbsoluteAnchor(CT_AbsoluteAnchor value, TArg argument);
		TResult VisitCT_OneCellAnchor(CT_OneCellAnchor value, TArg argument);
		TResult VisitCT_TwoCellAnchor(CT_TwoCellAnchor value, TArg argument);
	}
}
