/*
 * Rebuilds the geography and binning parts of an extended chart from its XML, with one static
 * handler per element. Each handler casts the part manager to ObjectModelChartExPartManager and
 * uses Get to fetch the object built for the enclosing element. It returns without effect when no
 * such object is found. Otherwise it stores the new object on that parent, either in a property or
 * appended to a list, and, when the element can have children, calls Push so the children's
 * handlers can find it through their own Get calls. Handlers for list wrappers, such as CT_Clear's
 * result groups or CT_GeoData's polygons, build a wrapper around the parent's existing collection
 * instead of setting a property, so children land in that collection. Parents must therefore be
 * loaded and pushed before their children.
 */
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// Represents the ChartExDeserializer.
	/// </summary>
	internal partial class ChartExDeserializer
	{
		#region LoadBinCount
		/// <summary>
		/// Load the value for the BinCount property.
		/// </summary>
		public static void LoadBinCount( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			// The as-cast gives null for any other part manager type, and that null is passed
			// unchanged to Get and to the Read helpers.
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			// Asks Get for the CT_Binning created by the enclosing element's handler; without one
			// the bin count has nowhere to go and is dropped.
			var element = Get<CT_Binning>( objectModelPartManager, true );
			if ( element == null ) return;

			uint? value = null;
			// ReadBinCount hands the count back through the nullable out value rather than
			// returning it.
			CT_Binning.ReadBinCount( objectModelPartManager, out value );
			// Only a present value replaces BinCount, so an absent count leaves any existing
			// BinCount as it was; nothing is pushed because the count holds no nested elements.
			if ( value.HasValue )
			{
				element.BinCount = new CT_UnsignedInt { Val = value.Value };
			}
		}
		#endregion //LoadBinCount

		#region LoadGeoCache
		/// <summary>
		/// Load the value for the GeoCache property.
		/// </summary>
		public static void LoadGeoCache( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			string provider = null;
			// The provider attribute is read before the parent is looked up, so Read runs even
			// when no CT_Geography is found and its result is then discarded.
			CT_GeoCache.Read( objectModelPartManager, out provider );
			CT_GeoCache value = new CT_GeoCache
			{
				Provider = provider,
			};

			var element = Get<CT_Geography>( objectModelPartManager, true );
			if ( element == null ) return;

			element.GeoCache = value;
			// Pushing the cache is what lets LoadClear, which asks Get for a CT_GeoCache, attach
			// its CT_Clear to this object.
			Push( objectModelPartManager, value );
		}
		#endregion //LoadGeoCache

		#region LoadClear
		public static void LoadClear( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoCache>( objectModelPartManager, true );
			if ( element == null ) return;

			// The new CT_Clear is stored on the cache and pushed, because the four result-group
			// handlers below all ask Get for a CT_Clear.
			CT_Clear value = new CT_Clear();
			element.Clear = value;
			Push( objectModelPartManager, value );
		}
		#endregion //LoadClear

		#region LoadGeoLocationQueryResults
		public static void LoadGeoLocationQueryResults( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_Clear>( objectModelPartManager, true );
			if ( element == null ) return;

			// The wrapper is not assigned to any CT_Clear property; it is given the CT_Clear's
			// GeoLocationQueryResults collection and pushed, so LoadGeoLocationQueryResult appends
			// into that collection through the wrapper.
			CT_GeoLocationQueryResults value = new CT_GeoLocationQueryResults { GeoLocationQueryResult = element.GeoLocationQueryResults };
			Push( objectModelPartManager, value );
		}
		#endregion //LoadGeoLocationQueryResults

		#region LoadGeoDataEntityQueryResults
		public static void LoadGeoDataEntityQueryResults( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_Clear>( objectModelPartManager, true );
			if ( element == null ) return;

			// Same wrapping pattern as the location results: the CT_Clear's
			// GeoDataEntityQueryResults collection is exposed through a pushed wrapper for
			// LoadGeoDataEntityQueryResult to fill.
			CT_GeoDataEntityQueryResults value = new CT_GeoDataEntityQueryResults { GeoDataEntityQueryResult = element.GeoDataEntityQueryResults };
			Push( objectModelPartManager, value );
		}
		#endregion //LoadGeoDataEntityQueryResults

		#region LoadGeoDataPointToEntityQueryResults
		public static void LoadGeoDataPointToEntityQueryResults( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_Clear>( objectModelPartManager, true );
			if ( element == null ) return;

			// Wraps the CT_Clear's GeoDataPointToEntityQueryResults collection so that
			// LoadGeoDataPointToEntityQueryResult can append to it.
			CT_GeoDataPointToEntityQueryResults value = new CT_GeoDataPointToEntityQueryResults { GeoDataPointToEntityQueryResult = element.GeoDataPointToEntityQueryResults };
			Push( objectModelPartManager, value );
		}
		#endregion //LoadGeoDataPointToEntityQueryResults

		#region LoadGeoChildEntitiesQueryResults
		public static void LoadGeoChildEntitiesQueryResults( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_Clear>( objectModelPartManager, true );
			if ( element == null ) return;

			// Wraps the CT_Clear's GeoChildEntitiesQueryResults collection so that
			// LoadGeoChildEntitiesQueryResult can append to it.
			CT_GeoChildEntitiesQueryResults value = new CT_GeoChildEntitiesQueryResults { GeoChildEntitiesQueryResult = element.GeoChildEntitiesQueryResults };
			Push( objectModelPartManager, value );
		}
		#endregion //LoadGeoChildEntitiesQueryResults

		#region LoadGeoLocationQueryResult
		public static void LoadGeoLocationQueryResult( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoLocationQueryResults>( objectModelPartManager, true );
			if ( element == null ) return;

			CT_GeoLocationQueryResult value = new CT_GeoLocationQueryResult();
			// Each result element appends a new entry, so results keep document order; pushing
			// makes this result the parent for LoadGeoLocationQuery and LoadGeoLocations.
			element.GeoLocationQueryResult.Add( value );
			Push( objectModelPartManager, value );
		}
		#endregion //LoadGeoLocationQueryResult

		#region LoadGeoLocationQuery
		public static void LoadGeoLocationQuery( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoLocationQueryResult>( objectModelPartManager, true );
			if ( element == null ) return;

			CT_GeoLocationQuery value = new CT_GeoLocationQuery();
			// The query is set on its result but not pushed, so no handler here can use it as the
			// parent for nested elements.
			element.GeoLocationQuery = value;
		}
		#endregion //LoadGeoLocationQuery

		#region LoadGeoLocations
		public static void LoadGeoLocations( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoLocationQueryResult>( objectModelPartManager, true );
			if ( element == null ) return;

			CT_GeoLocations value = new CT_GeoLocations();
			// Pushed so that LoadGeoLocation, which asks Get for CT_GeoLocations, can set its
			// single location.
			element.GeoLocations = value;
			Push( objectModelPartManager, value );
		}
		#endregion //LoadGeoLocations

		#region LoadGeoLocation
		public static void LoadGeoLocation( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoLocations>( objectModelPartManager, true );
			if ( element == null ) return;

			CT_GeoLocation value = new CT_GeoLocation();
			// GeoLocation is a single property, so a second location inside the same
			// CT_GeoLocations replaces the first; pushing lets LoadAddress attach to this
			// location.
			element.GeoLocation = value;
			Push( objectModelPartManager, value );
		}
		#endregion //LoadGeoLocation

		#region LoadAddress
		public static void LoadAddress( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoLocation>( objectModelPartManager, true );
			if ( element == null ) return;

			// CT_Address.Read builds the whole address from the current element, so the address is
			// not pushed and has no child handler.
			CT_Address value = CT_Address.Read( objectModelPartManager );
			element.Address = value;
		}
		#endregion //LoadAddress

		#region LoadGeoDataEntityQueryResult
		public static void LoadGeoDataEntityQueryResult( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoDataEntityQueryResults>( objectModelPartManager, true );
			if ( element == null ) return;

			CT_GeoDataEntityQueryResult value = new CT_GeoDataEntityQueryResult();
			// Appended in document order and pushed so both LoadGeoDataEntityQuery and LoadGeoData
			// attach to this same result.
			element.GeoDataEntityQueryResult.Add( value );
			Push( objectModelPartManager, value );
		}
		#endregion //LoadGeoDataEntityQueryResult

		#region LoadGeoDataEntityQuery
		public static void LoadGeoDataEntityQuery( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoDataEntityQueryResult>( objectModelPartManager, true );
			if ( element == null ) return;

			ST_EntityType entityType;
			string entityId;
			// Read returns both attributes through out parameters, and they are stored on the
			// query without further checks.
			CT_GeoDataEntityQuery.Read( objectModelPartManager, out entityType, out entityId );
			CT_GeoDataEntityQuery value = new CT_GeoDataEntityQuery
			{
				EntityId = entityId,
				EntityType = entityType,
			};
			element.GeoDataEntityQuery = value;
		}
		#endregion //LoadGeoDataEntityQuery

		#region LoadGeoData
		public static void LoadGeoData( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoDataEntityQueryResult>( objectModelPartManager, true );
			if ( element == null ) return;

			// CT_GeoData.Read fills the object from the element's attributes; pushing it lets
			// LoadGeoPolygons and LoadCopyrights wrap its collections.
			CT_GeoData value = CT_GeoData.Read( objectModelPartManager );
			element.GeoData = value;
			Push( objectModelPartManager, value );
		}
		#endregion //LoadGeoData

		#region LoadGeoPolygons
		public static void LoadGeoPolygons( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoData>( objectModelPartManager, true );
			if ( element == null ) return;

			// The wrapper carries the CT_GeoData's GeoPolygons collection, so each polygon that
			// LoadGeoPolygon adds through the wrapper's GeoPolygon ends up there.
			CT_GeoPolygons value = new CT_GeoPolygons { GeoPolygon = element.GeoPolygons };
			Push( objectModelPartManager, value );
		}
		#endregion //LoadGeoPolygons

		#region LoadCopyrights
		public static void LoadCopyrights( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoData>( objectModelPartManager, true );
			if ( element == null ) return;

			CT_Copyrights value = new CT_Copyrights { Copyright = element.Copyrights };
			Push( objectModelPartManager, value );
		}
		#endregion //LoadCopyrights

		#region LoadGeoPolygon
		public static void LoadGeoPolygon( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoPolygons>( objectModelPartManager, true );
			if ( element == null ) return;

			// Each polygon is read whole by CT_GeoPolygon.Read and appended in document order; it
			// is not pushed.
			CT_GeoPolygon value = CT_GeoPolygon.Read( objectModelPartManager );
			element.GeoPolygon.Add( value );
		}
		#endregion //LoadGeoPolygon

		#region LoadCopyright
		public static void LoadCopyright( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_Copyrights>( objectModelPartManager, true );
			if ( element == null ) return;

			string value = GetString( objectModelPartManager );
			element.Copyright.Add( value );
		}
		#endregion //LoadCopyright

		#region LoadGeoDataPointToEntityQueryResult
		public static void LoadGeoDataPointToEntityQueryResult( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoDataPointToEntityQueryResults>( objectModelPartManager, true );
			if ( element == null ) return;

			CT_GeoDataPointToEntityQueryResult value = new CT_GeoDataPointToEntityQueryResult();
			// Appended and pushed so that LoadGeoDataPointQuery and LoadGeoDataPointToEntityQuery
			// both attach to this result.
			element.GeoDataPointToEntityQueryResult.Add( value );
			Push( objectModelPartManager, value );
		}
		#endregion //LoadGeoDataPointToEntityQueryResult

		#region LoadGeoDataPointQuery
		public static void LoadGeoDataPointQuery( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoDataPointToEntityQueryResult>( objectModelPartManager, true );
			if ( element == null ) return;

			// The point query is read whole by its Read method and set as a property; a repeated
			// element would replace it.
			CT_GeoDataPointQuery value = CT_GeoDataPointQuery.Read( objectModelPartManager );
			element.GeoDataPointQuery = value;
		}
		#endregion //LoadGeoDataPointQuery

		#region LoadGeoDataPointToEntityQuery
		public static void LoadGeoDataPointToEntityQuery( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoDataPointToEntityQueryResult>( objectModelPartManager, true );
			if ( element == null ) return;

			// Set on the same result as the point query; it is also read whole by its Read method
			// and not pushed.
			CT_GeoDataPointToEntityQuery value = CT_GeoDataPointToEntityQuery.Read( objectModelPartManager );
			element.GeoDataPointToEntityQuery = value;
		}
		#endregion //LoadGeoDataPointToEntityQuery

		#region LoadGeoChildEntitiesQueryResult
		public static void LoadGeoChildEntitiesQueryResult( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoChildEntitiesQueryResults>( objectModelPartManager, true );
			if ( element == null ) return;

			CT_GeoChildEntitiesQueryResult value = new CT_GeoChildEntitiesQueryResult();
			element.GeoChildEntitiesQueryResult.Add( value );
			Push( objectModelPartManager, value );
		}
		#endregion //LoadGeoChildEntitiesQueryResult

		#region LoadGeoChildEntitiesQuery
		public static void LoadGeoChildEntitiesQuery( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			string entityId = null;
			// The entity id is read before the parent lookup, so it is read even when the query is
			// later dropped for lack of a CT_GeoChildEntitiesQueryResult.
			CT_GeoChildEntitiesQuery.Read( objectModelPartManager, out entityId );
			CT_GeoChildEntitiesQuery value = new CT_GeoChildEntitiesQuery {
				EntityId = entityId
			};
			var element = Get<CT_GeoChildEntitiesQueryResult>( objectModelPartManager, true );
			if ( element == null ) return;

			element.GeoChildEntitiesQuery = value;
			// Pushed so that LoadGeoChildTypes, which asks Get for CT_GeoChildEntitiesQuery, can
			// wrap this query's type list.
			Push( objectModelPartManager, value );
		}
		#endregion //LoadGeoChildEntitiesQuery

		#region LoadGeoChildEntities
		public static void LoadGeoChildEntities( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoChildEntitiesQueryResult>( objectModelPartManager, true );
			if ( element == null ) return;

			// The wrapper exposes the result's GeoChildEntities collection as GeoHierarchyEntity,
			// which LoadGeoHierarchyEntity appends to.
			CT_GeoChildEntities value = new CT_GeoChildEntities { GeoHierarchyEntity = element.GeoChildEntities };
			Push( objectModelPartManager, value );
		}
		#endregion //LoadGeoChildEntities

		#region LoadGeoChildTypes
		public static void LoadGeoChildTypes( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoChildEntitiesQuery>( objectModelPartManager, true );
			if ( element == null ) return;

			// Wraps the query's GeoChildTypes collection as EntityType, the list LoadEntityType
			// adds parsed values to.
			CT_GeoChildTypes value = new CT_GeoChildTypes { EntityType = element.GeoChildTypes };
			Push( objectModelPartManager, value );
		}
		#endregion //LoadGeoChildTypes

		#region LoadEntityType
		public static void LoadEntityType( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoChildTypes>( objectModelPartManager, true );
			if ( element == null ) return;

			string innerText = GetString( objectModelPartManager );
			ST_EntityType value;
			// Parsing ignores case, so the text matches an ST_EntityType name in any letter case;
			// text matching no name, for example "xyz", falls back to Unsupported. Enum.TryParse
			// also accepts numeric text and comma-separated names.
			if ( !Enum.TryParse<ST_EntityType>( innerText, true, out value ) )
			{
				value = ST_EntityType.Unsupported;
			}
			// Values are appended in document order, and repeats are kept.
			element.EntityType.Add( value );
		}
		#endregion //LoadEntityType

		#region LoadGeoHierarchyEntity
		public static void LoadGeoHierarchyEntity( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			var element = Get<CT_GeoChildEntities>( objectModelPartManager, true );
			if ( element == null ) return;

			// Each hierarchy entity is read whole by its Read method and appended to the child
			// entities list in document order.
			CT_GeoHierarchyEntity value = CT_GeoHierarchyEntity.Read( objectModelPartManager );
			element.GeoHierarchyEntity.Add( value );
		}
		#endregion //LoadGeoHierarchyEntity

		#region LoadIdx
		/// <summary>
		/// Load the value for the Idx property.
		/// </summary>
		public static void LoadIdx( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager )
		{
			ObjectModelChartExPartManager objectModelPartManager = partManager as ObjectModelChartExPartManager;
			// The index list lives on the CT_Subtotals built by the enclosing element; without one
			// the index is dropped.
			var element = Get<CT_Subtotals>( objectModelPartManager, true );
			if ( element == null ) return;

			// ReadIdx returns null when no index is read, and in that case nothing is appended.
			uint? value = CT_Subtotals.ReadIdx( objectModelPartManager );
			if ( value.HasValue )
			{
				// Each index element adds one entry, so Idx keeps document order, including
				// repeated values.
				element.Idx.Add( value.Value );
			}
		}
		#endregion //LoadIdx

	}
}
