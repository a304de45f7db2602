/*
 * Holds the single color of a solid fill and serves both as a shape or text fill and as a line
 * fill.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A fill of one color (ECMA-376 CT_SolidFillProperties, the solidFill element).
	/// </summary>
	internal class CT_SolidFillProperties : IEG_FillProperties, IEG_LineFillProperties
	{
		TResult IEG_FillProperties.Accept<TArg, TResult>(IEG_FillPropertiesVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_SolidFillProperties(this, argument);
		}

		/// <summary>
		/// A second explicit Accept lets line-fill visitors reach their own
		/// VisitCT_SolidFillProperties; which one runs depends only on the visitor interface
		/// passed.
		/// </summary>
		TResult IEG_LineFillProperties.Accept<TArg, TResult>(IEG_LineFillPropertiesVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_SolidFillProperties(this, argument);
		}

		/// <summary>
		/// Any EG_ColorChoice fits here, such as an RGB, scheme, system or preset color.
		/// </summary>
		public EG_ColorChoice Value { get; set; }
	}
}
