/*
 * Declares what an editor asks of its ink provider: the ink popup button's size within a maximum
 * and its element, whether it shows, recognition availability, and the pen input panel.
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
	/// Provides the ink editor button of an editor.
	/// </summary>
	public interface IInkProvider
	{
		Size GetInkEditorPopupButtonSize(Size maxSize);
		InkEditorPopupButtonUIElement GetInkEditorPopupButtonUIElement(UIElement parent, UIElement existingElement);
		bool IsVisible { get; }
		ShowInkButton ShowInkButton { get; }
		bool IsInkRecognitionAvailable { get; }
		bool IsUltraPenInputPanelPoppedUp { get; }
		void PopupUltraPenInputPanel(UIElement element);
	}
}
