namespace Infragistics.Documents.Excel
{
	// The visit of each kind of shape outline (the outlines' Accept overrides call these; the .xlsx drawing writer
	// turns an outline into line properties through it).
	internal interface IShapeOutlineVisitor<TArg, TResult>
	{
		TResult VisitNoOutline(ShapeOutlineNoOutline outline, TArg argument);
		TResult VisitSolid(ShapeOutlineSolid outline, TArg argument);
	}
}
