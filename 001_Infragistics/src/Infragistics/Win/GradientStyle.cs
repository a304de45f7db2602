using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The style of the gradient an element's back color is drawn with.
	/// </summary>
	public enum GradientStyle
	{
		Default,
		None,
		Vertical,
		Horizontal,
		BackwardDiagonal,
		ForwardDiagonal,
		Elliptical,
		Rectangular,
		Circular,
		VerticalBump,
		HorizontalBump,
		GlassTop20,
		GlassTop37,
		GlassTop50,
		GlassTop20Bright,
		GlassTop37Bright,
		GlassTop50Bright,
		GlassBottom20,
		GlassBottom37,
		GlassBottom37Bright,
		GlassBottom50Bright,
		GlassLeft20,
		GlassLeft50,
		GlassLeft50Bright,
		HorizontalWithGlassTop50,
		VerticalWithGlassRight50,
		TopFrostGlowAlpha20,
		TopFrostGlowAlpha20Bright,
		TopFrostGlowAlpha37,
		TopFrostGlowAlpha37Bright,
		TopFrostGlowAlpha50,
		TopFrostGlowAlpha50Bright,
		BottomFrostGlowAlpha20,
		BottomFrostGlowAlpha20Bright,
		BottomFrostGlowAlpha37,
		BottomFrostGlowAlpha37Bright,
		BottomFrostGlowAlpha50,
		BottomFrostGlowAlpha50Bright,
		LeftFrostGlowAlpha20,
		LeftFrostGlowAlpha20Bright,
		LeftFrostGlowAlpha37,
		LeftFrostGlowAlpha37Bright,
		LeftFrostGlowAlpha50,
		LeftFrostGlowAlpha50Bright,
		RightFrostGlowAlpha20,
		RightFrostGlowAlpha20Bright,
		RightFrostGlowAlpha37,
		RightFrostGlowAlpha37Bright,
		RightFrostGlowAlpha50,
		RightFrostGlowAlpha50Bright
	}
}
