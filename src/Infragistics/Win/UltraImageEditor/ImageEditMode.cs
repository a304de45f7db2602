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
		DrawText,
		/// <summary>Paints the pixels under a brush of the editor's <see cref="UltraImageEditor.BrushType"/> and <see cref="UltraImageEditor.BrushSize"/>.</summary>
		DrawBrush,
		/// <summary>Sprays pixels around the mouse.</summary>
		DrawAirbrush,
		/// <summary>Draws an arc.</summary>
		DrawArc,
		/// <summary>Fills the rectangle between the press and the release with one colour.</summary>
		DrawFilledRectangle,
		/// <summary>Draws the outline of the ellipse in the rectangle between the press and the release.</summary>
		DrawEllipseOutline,
		/// <summary>Fills the ellipse in the rectangle between the press and the release with one colour.</summary>
		DrawFilledEllipse,
		/// <summary>Draws the ellipse in the rectangle between the press and the release, its outline in one colour and its inside in the other.</summary>
		DrawFilledEllipseWithOutline,
		/// <summary>Picks the colour of the pixel pressed as the drawing colour of the button.</summary>
		ColorSelect,
		/// <summary>Selects a rectangle of the image.</summary>
		SelectRectangle
	}
}
