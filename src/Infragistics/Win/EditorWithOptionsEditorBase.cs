namespace Infragistics.Win
{
	/// <summary>
	/// The design-time editor the option and toggle editors name for their content alignment
	/// properties: the framework's content alignment picker.
	/// </summary>
	internal static class EditorWithOptionsEditorBase
	{
		internal const string uiTypeEditorName = "System.Drawing.Design.ContentAlignmentEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
	}
}
