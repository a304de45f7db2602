namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>
	/// The shape of a brush of the image editor.
	/// </summary>
	public enum BrushType
	{
		/// <summary>A square of the brush's size, centred on the pixel.</summary>
		Square,
		/// <summary>A disc of the brush's size, centred on the pixel.</summary>
		Circle
	}
}
