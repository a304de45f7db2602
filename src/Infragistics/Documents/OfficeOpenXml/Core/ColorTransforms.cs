namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A transform applied to a DrawingML color (ECMA-376 Part 1, 20.1.2.3, EG_ColorTransform): each
	/// kind is its own class, visited through <see cref="IEG_ColorTransformVisitor{TArg, TResult}"/>.
	/// </summary>
	internal abstract class ColorTransformBase : IEG_ColorTransform
	{
		public abstract TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument);
	}

	/// <summary>
	/// The alpha color transform.
	/// </summary>
	internal sealed class ColorTransform_Alpha : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_Alpha(this, argument);
		}

		public ST_PositiveFixedPercentage Value { get; set; }
	}

	/// <summary>
	/// The alphaMod color transform.
	/// </summary>
	internal sealed class ColorTransform_AlphaMod : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_AlphaMod(this, argument);
		}

		public ST_PositivePercentage Value { get; set; }
	}

	/// <summary>
	/// The alphaOff color transform.
	/// </summary>
	internal sealed class ColorTransform_AlphaOff : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_AlphaOff(this, argument);
		}

		public ST_FixedPercentage Value { get; set; }
	}

	/// <summary>
	/// The blue color transform.
	/// </summary>
	internal sealed class ColorTransform_Blue : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_Blue(this, argument);
		}

		public ST_Percentage Value { get; set; }
	}

	/// <summary>
	/// The blueMod color transform.
	/// </summary>
	internal sealed class ColorTransform_BlueMod : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_BlueMod(this, argument);
		}

		public ST_Percentage Value { get; set; }
	}

	/// <summary>
	/// The blueOff color transform.
	/// </summary>
	internal sealed class ColorTransform_BlueOff : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_BlueOff(this, argument);
		}

		public ST_Percentage Value { get; set; }
	}

	/// <summary>
	/// The comp color transform.
	/// </summary>
	internal sealed class ColorTransform_Comp : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_Comp(this, argument);
		}
	}

	/// <summary>
	/// The gray color transform.
	/// </summary>
	internal sealed class ColorTransform_Gray : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_Gray(this, argument);
		}
	}

	/// <summary>
	/// The green color transform.
	/// </summary>
	internal sealed class ColorTransform_Green : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_Green(this, argument);
		}

		public ST_Percentage Value { get; set; }
	}

	/// <summary>
	/// The greenMod color transform.
	/// </summary>
	internal sealed class ColorTransform_GreenMod : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_GreenMod(this, argument);
		}

		public ST_Percentage Value { get; set; }
	}

	/// <summary>
	/// The greenOff color transform.
	/// </summary>
	internal sealed class ColorTransform_GreenOff : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_GreenOff(this, argument);
		}

		public ST_Percentage Value { get; set; }
	}

	/// <summary>
	/// The hue color transform.
	/// </summary>
	internal sealed class ColorTransform_Hue : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_Hue(this, argument);
		}

		public ST_PositiveFixedAngle Value { get; set; }
	}

	/// <summary>
	/// The hueMod color transform.
	/// </summary>
	internal sealed class ColorTransform_HueMod : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_HueMod(this, argument);
		}

		public ST_PositivePercentage Value { get; set; }
	}

	/// <summary>
	/// The hueOff color transform.
	/// </summary>
	internal sealed class ColorTransform_HueOff : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_HueOff(this, argument);
		}

		public ST_Angle Value { get; set; }
	}

	/// <summary>
	/// The inv color transform.
	/// </summary>
	internal sealed class ColorTransform_Inv : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_Inv(this, argument);
		}
	}

	/// <summary>
	/// The lum color transform.
	/// </summary>
	internal sealed class ColorTransform_Lum : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_Lum(this, argument);
		}

		public ST_Percentage Value { get; set; }
	}

	/// <summary>
	/// The lumMod color transform.
	/// </summary>
	internal sealed class ColorTransform_LumMod : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_LumMod(this, argument);
		}

		public ST_Percentage Value { get; set; }
	}

	/// <summary>
	/// The lumOff color transform.
	/// </summary>
	internal sealed class ColorTransform_LumOff : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_LumOff(this, argument);
		}

		public ST_Percentage Value { get; set; }
	}

	/// <summary>
	/// The red color transform.
	/// </summary>
	internal sealed class ColorTransform_Red : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_Red(this, argument);
		}

		public ST_Percentage Value { get; set; }
	}

	/// <summary>
	/// The redMod color transform.
	/// </summary>
	internal sealed class ColorTransform_RedMod : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_RedMod(this, argument);
		}

		public ST_Percentage Value { get; set; }
	}

	/// <summary>
	/// The redOff color transform.
	/// </summary>
	internal sealed class ColorTransform_RedOff : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_RedOff(this, argument);
		}

		public ST_Percentage Value { get; set; }
	}

	/// <summary>
	/// The sat color transform.
	/// </summary>
	internal sealed class ColorTransform_Sat : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_Sat(this, argument);
		}

		public ST_Percentage Value { get; set; }
	}

	/// <summary>
	/// The satMod color transform.
	/// </summary>
	internal sealed class ColorTransform_SatMod : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_SatMod(this, argument);
		}

		public ST_Percentage Value { get; set; }
	}

	/// <summary>
	/// The satOff color transform.
	/// </summary>
	internal sealed class ColorTransform_SatOff : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_SatOff(this, argument);
		}

		public ST_Percentage Value { get; set; }
	}

	/// <summary>
	/// The shade color transform.
	/// </summary>
	internal sealed class ColorTransform_Shade : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_Shade(this, argument);
		}

		public ST_PositiveFixedPercentage Value { get; set; }
	}

	/// <summary>
	/// The tint color transform.
	/// </summary>
	internal sealed class ColorTransform_Tint : ColorTransformBase
	{
		public override TResult Accept<TArg, TResult>(IEG_ColorTransformVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitColorTransform_Tint(this, argument);
		}

		public ST_PositiveFixedPercentage Value { get; set; }
	}
}
