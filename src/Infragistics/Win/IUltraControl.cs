/*
 * Declares what elements ask of their hosting control: selection manager, display settings,
 * component role and mouse enter and leave events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// What elements ask of the Ultra control that hosts them.
	/// </summary>
	public interface IUltraControl
	{
		ISelectionManager SelectionManager { get; }
		bool IsFlatMode { get; }
		bool SupportThemes { get; }
		Cursor DefaultCursor { get; }
		void FireMouseEnterElement(UIElementEventArgs e);
		void FireMouseLeaveElement(UIElementEventArgs e);
		/// <summary>
		/// Filters letting outside code change how elements draw, create children and choose
		/// cursors.
		/// </summary>
		IUIElementDrawFilter DrawFilter { get; }
		IUIElementCreationFilter CreationFilter { get; }
		IUIElementCursorFilter CursorFilter { get; }
		ComponentRole ComponentRole { get; }
	}
}
