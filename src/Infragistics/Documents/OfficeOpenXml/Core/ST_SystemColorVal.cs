namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The values of the simple type SystemColorVal of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_SystemColorVal
	{
		scrollBar,
		background,
		activeCaption,
		inactiveCaption,
		menu,
		window,
		windowFrame,
		menuText,
		windowText,
		captionText,
		activeBorder,
		inactiveBorder,
		appWorkspace,
		highlight,
		highlightText,
		btnFace,
		btnShadow,
		grayText,
		btnText,
		inactiveCaptionText,
		btnHighlight,
		_3dDkShadow,
		_3dLight,
		infoText,
		infoBk,
		hotLight,
		gradientActiveCaption,
		gradientInactiveCaption,
		menuHighlight,
		menuBar,
	}
}
