/*
 * Declares drawing resources handed out by a cache: pens, back brushes and hatch brushes by color,
 * and the nearest back and fore colors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Caches the pens and brushes used while drawing.
	/// </summary>
	public interface IDrawCache
	{
		Pen GetPen(DrawCache.PenType penType, Color color);
		/// <summary>
		/// Unlike GetPen, takes only a color and no pen type.
		/// </summary>
		Pen CreatePen(Color color);
		Brush GetBackBrush(Color color);
		System.Drawing.Drawing2D.HatchBrush GetHatchBrush(System.Drawing.Drawing2D.HatchStyle hatchStyle, Color foreColor, Color backColor);
		Color GetNearestBackColor(Color color);
		Color GetNearestForeColor(Color color);
	}
}
