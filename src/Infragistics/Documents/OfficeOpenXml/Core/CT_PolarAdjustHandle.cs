namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A polar adjust handle of a custom geometry (ECMA-376 CT_PolarAdjustHandle, the ahPolar element): the guides it
	/// sets, their limits and the handle's position.
	/// </summary>
	internal class CT_PolarAdjustHandle : IAdjustHandle, ISupportSetProperty
	{
		public ST_GeomGuideName? GdRefAng { get; set; }
		public ST_GeomGuideName? GdRefR { get; set; }
		public ST_AdjAngle? MaxAng { get; set; }
		public ST_AdjCoordinate? MaxR { get; set; }
		public ST_AdjAngle? MinAng { get; set; }
		public ST_AdjCoordinate? MinR { get; set; }
		public CT_AdjPoint2D Pos { get; set; }

		/// <summary>
		/// The pos child element, as the reader hands it in.
		/// </summary>
		public void SetProperty( ElementPropertyIds propId, object value )
		{
			if ( propId == ElementPropertyIds.Pos )
				this.Pos = value as CT_AdjPoint2D;
		}
	}
}
