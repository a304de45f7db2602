namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// How a picture fills a bar or area.
	/// </summary>
	public enum PictureType
	{
		Stretch,
		Stack,
		Scale,
	}
}
