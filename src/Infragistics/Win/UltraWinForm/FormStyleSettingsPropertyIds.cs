using System;

namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// The properties of a form manager's style settings, named in their change notifications.
	/// </summary>
	public enum FormStyleSettingsPropertyIds
	{
		/// <summary>Caption</summary>
		Caption,
		/// <summary>CaptionInactive</summary>
		CaptionInactive,
		/// <summary>CaptionAreaAppearance</summary>
		CaptionAreaAppearance,
		/// <summary>CaptionAreaActiveAppearance</summary>
		CaptionAreaActiveAppearance,
		/// <summary>CaptionButtonsAppearances</summary>
		CaptionButtonsAppearances,
		/// <summary>DefaultCaptionButtonsAppearances</summary>
		DefaultCaptionButtonsAppearances,
		/// <summary>FormBorderAppearance</summary>
		FormBorderAppearance,
		/// <summary>FormDisplayStyle</summary>
		FormDisplayStyle,
		/// <summary>IsGlassSupported</summary>
		IsGlassSupported,
		/// <summary>MaximizedMdiChildFormCaptionAreaAppearance</summary>
		MaximizedMdiChildFormCaptionAreaAppearance,
		/// <summary>MaximizedMdiChildFormCaptionButtonsAppearances</summary>
		MaximizedMdiChildFormCaptionButtonsAppearances,
		/// <summary>Style</summary>
		Style
	}
}
