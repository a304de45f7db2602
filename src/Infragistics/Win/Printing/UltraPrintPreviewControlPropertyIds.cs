/*
 * Identifies which property of a print preview control or its settings a property change
 * notification is about, with one member per property, listed alphabetically.
 */
using System;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Identifies the properties of the print preview controls and their settings in property change notifications.
	/// </summary>
	public enum UltraPrintPreviewControlPropertyIds
	{
		/// <summary>
		/// Values are implicit and start at zero here, so adding a member in its alphabetical place
		/// shifts the value of every member after it.
		/// </summary>
		AcceptsFocus,
		Appearance,
		AutoGeneratePreview,
		BackColor,
		BorderStyle,
		Columns,
		CurrentPageAppearance,
		CurrentPageNumberAppearance,
		CurrentPreviewPageAppearance,
		CurrentPreviewPageNumberAppearance,
		DisplayPreviewStatus,
		DockingBorderStyle,
		Document,
		Font,
		ForeColor,
		MaximumPreviewPages,
		MouseAction,
		MousePanning,
		PageAppearance,
		PageBorderSize,
		PageHeaderFont,
		PageHeaderHeight,
		PageHeaderLeft,
		PageHeaderLeftVisible,
		PageHeaderRight,
		PageHeaderRightVisible,
		PageHeaderSeparatorColor,
		PageHeaderSeparatorThickness,
		PageHeaderSeparatorVisible,
		PageNumberAppearance,
		PageNumberDisplayStyle,
		PageNumberSeparator,
		PageNumberSeparatorFont,
		PreviewControl,
		Rows,
		RulerFont,
		ScrollBarLook,
		ScrollMode,
		ScrollTipStyle,
		Settings,
		SettingsResolved,
		ShowHorizontalScrollBar,
		ShowVerticalScrollBar,
		UseAntiAlias,
		ViewBoxAppearance,
		ViewBoxDisplayStyle,
		ViewBoxDragMode,
		Zoom,
		ZoomMode
	}
}
