namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The dash style of a chart border line.
	/// </summary>
	public enum LineStyle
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
