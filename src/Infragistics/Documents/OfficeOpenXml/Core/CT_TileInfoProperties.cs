using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The tile fill mode of a picture fill (ECMA-376 CT_TileInfoProperties).
	/// </summary>
	internal class CT_TileInfoProperties : IEG_FillModeProperties
	{
		TResult IEG_FillModeProperties.Accept<TArg, TResult>(IEG_FillModePropertiesVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_TileInfoProperties(this, argument);
		}

		/// <summary>
		/// The algn attribute: where the tiles are aligned.
		/// </summary>
		public ST_RectAlignment? Algn { get; set; }

		/// <summary>
		/// The flip attribute: how alternate tiles are flipped.
		/// </summary>
		public ST_TileFlipMode? Flip { get; set; }

		/// <summary>
		/// The sx and sy attributes: the horizontal and vertical scale of the tiles.
		/// </summary>
		public ST_Percentage? Sx { get; set; }
		public ST_Percentage? Sy { get; set; }

		/// <summary>
		/// The tx and ty attributes: the horizontal and vertical offset of the tiles.
		/// </summary>
		public ST_Coordinate? Tx { get; set; }
		public ST_Coordinate? Ty { get; set; }

	}
}
