namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A transform of a DrawingML color (EG_ColorTransform), as the color helpers apply it: every
	/// <see cref="ColorTransformBase"/> is one.
	/// </summary>
	internal interface IEG_ColorTransform
	{
		TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument);
	}
}
