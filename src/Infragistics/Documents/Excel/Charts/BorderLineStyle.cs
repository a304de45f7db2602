namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The dash style of a chart line or border.
	/// </summary>
	public enum BorderLineStyle
	{
		Solid,
		Dot,
		DashDot,
		Dash,
		LargeDash,
		LargeDashDot,
		LargeDashDotDot,
		SysDash,
		SysDashDot,
		SysDashDotDot,
		SysDot,
		None,
	}
}
