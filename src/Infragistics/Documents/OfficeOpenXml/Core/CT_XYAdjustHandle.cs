namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// An XY adjust handle of a custom geometry (ECMA-376 CT_XYAdjustHandle, the ahXY element): the guides it sets,
	/// their limits and the handle's position.
	/// </summary>
	internal class CT_XYAdjustHandle : IAdjustHandle, ISupportSetProperty
	{
		public ST_GeomGuideName? GdRefX { get; set; }
		public ST_GeomGuideName? GdRefY { get; set; }
		public ST_AdjCoordinate? MaxX { get; set; }
		public ST_AdjCoordinate? MaxY { get; set; }
		public ST_AdjCoordinate? MinX { get; set; }
		public ST_AdjCoordinate? MinY { get; set; }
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
