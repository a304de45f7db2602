using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A color of a drawing: one of the color elements of ECMA-376 EG_ColorChoice, with the transforms
	/// applied to it in the order they were given.
	/// </summary>
	internal abstract class EG_ColorChoice
	{
		private readonly List<ColorTransformBase> _colorTransforms = new List<ColorTransformBase>();

		public List<ColorTransformBase> ColorTransforms
		{
			get { return _colorTransforms; }
		}

		public abstract TResult Accept<TArg, TResult>(IEG_ColorChoiceVisitor<TArg, TResult> visitor, TArg argument);
	}
}
