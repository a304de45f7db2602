namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The ids of the row edit template dialog's settings, in its change notifications.
	/// </summary>
	public enum RowEditTemplateDialogSettingsPropertyIds
	{
		/// <summary>
		/// The dialog's AcceptButton setting.
		/// </summary>
		AcceptButton,
		/// <summary>
		/// The dialog's AutoScaleMode setting.
		/// </summary>
		AutoScaleMode,
		/// <summary>
		/// The dialog's AutoValidate setting.
		/// </summary>
		AutoValidate,
		/// <summary>
		/// The dialog's CancelButton setting.
		/// </summary>
		CancelButton,
		/// <summary>
		/// The dialog's Caption setting.
		/// </summary>
		Caption,
		/// <summary>
		/// The dialog's ControlBox setting.
		/// </summary>
		ControlBox,
		/// <summary>
		/// The dialog's FormBorderStyle setting.
		/// </summary>
		FormBorderStyle,
		/// <summary>
		/// The dialog's Icon setting.
		/// </summary>
		Icon,
		/// <summary>
		/// The dialog's MaximizeBox setting.
		/// </summary>
		MaximizeBox,
		/// <summary>
		/// The dialog's MaximumSize setting.
		/// </summary>
		MaximumSize,
		/// <summary>
		/// The dialog's MinimizeBox setting.
		/// </summary>
		MinimizeBox,
		/// <summary>
		/// The dialog's MinimumSize setting.
		/// </summary>
		MinimumSize,
		/// <summary>
		/// The dialog's Opacity setting.
		/// </summary>
		Opacity,
		/// <summary>
		/// The dialog's ShowIcon setting.
		/// </summary>
		ShowIcon
	}
}
