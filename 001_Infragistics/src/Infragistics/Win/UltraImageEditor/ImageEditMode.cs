namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>
	/// What a press and drag over the image editor's magnified view does to the image.
	/// </summary>
	public enum ImageEditMode
	{
		/// <summary>Sets the pixels the mouse goes over.</summary>
		DrawPoint,
		/// <summary>Draws a line from the press to the release.</summary>
		DrawLine,
		/// <summary>Draws the outline of the rectangle between the press and the release.</summary>
		DrawRectangleOutline,
		/// <summary>Draws the rectangle between the press and the release, its outline in one colour and its inside in the other.</summary>
		DrawFilledRectangleWithOutline,
		/// <summary>Fills the area of one colour around the pixel pressed.</summary>
		Fill,
		/// <summary>Clears the pixels under a square brush.</summary>
		Erase,
		/// <summary>Clears the pixels under a square brush whose colour is close to the drawing colour.</summary>
		EraseColor,
		/// <summary>Draws a text in a rectangle.</summary>
		DrawText
	}
}
