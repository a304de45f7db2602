/*
 * Declares what a drop-down resize handle needs from its owner: its appearance and style, calls
 * fired before and after a resize, size scaling, and a preferred drop-down size it reads and sets.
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
	/// The owner of a drop-down resize handle.
	/// </summary>
	public interface IDropDownResizeHandleOwner
	{
		/// <summary>
		/// The appearance data and its property flags are both passed by ref.
		/// </summary>
		void ResolveDropDownResizeHandleAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags appearancePropFlags);
		EmbeddableElementDisplayStyle DisplayStyle { get; }
		DropDownResizeHandleStyle DropDownResizeHandleStyleResolved { get; }
		void FireBeforeDropDownResizeStart();
		void FireAfterDropDownResize();
		System.Drawing.Size GetScaledSize(System.Drawing.Size originalSize, bool scaleDown);
		Size PreferredDropDownSize { get; set; }
	}
}
