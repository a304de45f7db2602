using System;

using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// A pivot cache of the workbook kept for the round trip: the data of its pivot cache definition part as loaded
	/// and the id the pivot tables refer to it by (the cacheId of a pivotCache element, ECMA-376 Part 1, 18.2.17).
	/// </summary>
	internal class PivotCacheInfo
	{
		private readonly RoundTripControlData _pivotCacheDefinitionData;
		private readonly uint _cacheId;

		internal PivotCacheInfo( RoundTripControlData pivotCacheDefinitionData, uint cacheId )
		{
			_pivotCacheDefinitionData = pivotCacheDefinitionData;
			_cacheId = cacheId;
		}

		internal uint CacheId
		{
			get { return _cacheId; }
		}

		internal RoundTripControlData PivotCacheDefinitionData
		{
			get { return _pivotCacheDefinitionData; }
		}
	}
}
