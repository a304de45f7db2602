/*
 * Names what the validator reports in its property change notifications. The values are implicit
 * and counted from zero in declaration order, so Undefined is 0 and is the enum's default.
 */
using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Identifies the properties of the validator, its validation groups and settings in property change notifications.
	/// </summary>
	public enum ValidatorPropertyIds
	{
		Undefined,
		/// <summary>
		/// Inserting a member here shifts the value of every member after it.
		/// </summary>
		Action,
		Caption,
		Condition,
		DataType,
		EmptyValueCriteria,
		EnableNotification,
		Enabled,
		ErrorAppearance,
		ErrorImageAlignment,
		ErrorImageBlinkRate,
		ErrorImageBlinkStyle,
		ErrorImagePadding,
		ErrorImageSize,
		ErrorImageTransparentColor,
		Image,
		IsRequired,
		MergeErrorAppearanceCriteria,
		MessageBoxIcon,
		NotificationImage,
		NotificationMessageFormat,
		NotificationMessageMaxSize,
		NotificationSettings,
		RetainFocusOnError,
		Sound,
		Text,
		ValidateHiddenControls,
		ValidationGroup,
		ValidationGroupAdded,
		ValidationGroupControls,
		ValidationGroupEnabled,
		ValidationGroupName,
		ValidationGroupRemoved,
		ValidationGroups,
		ValidationGroupsCollectionCleared,
		ValidationPropertyDataSource,
		ValidationPropertyName,
		ValidationSettings,
		ValidationTrigger
	}
}
