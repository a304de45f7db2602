namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	#region Patch

	#region CT_GeoChildEntitiesQuery

	/// <summary>
	/// Holds the entityId attribute of a child-entities query; the requested child types arrive one
	/// at a time through SetProperty and are kept in arrival order.
	/// </summary>
	internal class CT_GeoChildEntitiesQuery : ISupportSetProperty
	{
		private string _entityId;

		/// <summary>
		/// Initializes a new instance of <see cref="CT_GeoChildEntitiesQuery"/>.
		/// </summary>
		public CT_GeoChildEntitiesQuery()
		{
			// The list is created here in case it is written out
			this.GeoChildTypes = new List<ST_EntityType>();
		}

		/// <summary>
		/// Gets the child types
		/// </summary>
		public List<ST_EntityType> GeoChildTypes { get; private set; }

		/// <summary>
		/// The EntityId of this element
		/// </summary>
		public string EntityId
		{
			get { return this._entityId; }
			set { this._entityId = value; }
		}

		/// <summary>
		/// Reads the attributes of this element
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is reading the content.</param>
		/// <param name="entityId">A <see cref="String"/> that represents the value of entityId</param>
		internal static void Read(XmlPartManagerBase partManager, out string entityId)
		{
			entityId = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo nameInfo = attribute.AttributeName;
				string attributeName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case "entityId":
						entityId = attribute.Value;
						break;
				}
			}
		}

		/// <summary>
		/// Writes the attributes of this element
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is writing the content.</param>
		/// <param name="elementName">The element name</param>
		/// <param name="entityId">A <see cref="String"/> that represents the value of entityId</param>
		internal static void Write(XmlPartManagerBase partManager, string elementName, string entityId)
		{
			// The element is opened under the cx prefix and never closed here, so the caller must
			// write any child content and then end the element itself.
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string attributeValue = null;
			string attributeName = null;

			// A null id writes no attribute at all, so reading the element back gives null again
			// rather than an empty string.
			if (entityId != null)
			{
				attributeName = "entityId";
				attributeValue = entityId;
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
		}

		#region ISupportSetProperty Members

		/// <summary>
		/// Sets the value of the specified property identifier to the specified value
		/// </summary>
		/// <param name="propId">The identifier of the property to be set</param>
		/// <param name="value">The value of the property</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				// Each call appends one child type, so a type sent twice is stored twice; no
				// duplicate check is done.
				case ElementPropertyIds.GeoChildTypes:
					// The direct cast throws if the value is not an ST_EntityType, unlike the "as"
					// casts used by the other SetProperty methods.
					this.GeoChildTypes.Add((ST_EntityType)value);
					break;
			}
		}

		#endregion //ISupportSetProperty Members

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="CT_GeoChildEntitiesQuery"/>.
		/// </summary>
		/// <returns></returns>
		/// <outsider>Helper</outsider>
		public override string ToString()
		{
			Type type = this.GetType();
			// GetType never returns null, so this always yields the bare class name.
			return type == null ? base.ToString() : type.Name;
		}
	}

	#endregion // CT_GeoChildEntitiesQuery

	#region CT_GeoChildEntitiesQueryResult

	/// <summary>
	/// Pairs a child-entities query with the entities it returned. Entities arrive one per
	/// SetProperty call; the query is a single reference.
	/// </summary>
	internal class CT_GeoChildEntitiesQueryResult : ISupportSetProperty
	{
		private CT_GeoChildEntitiesQuery _geoChildEntitiesQuery;

		/// <summary>
		/// Initializes a new instance of <see cref="CT_GeoChildEntitiesQueryResult"/>.
		/// </summary>
		public CT_GeoChildEntitiesQueryResult()
		{
			this.GeoChildEntities = new List<CT_GeoHierarchyEntity>();
		}

		/// <summary>
		/// The GeoChildEntitiesQuery of this element
		/// </summary>
		public CT_GeoChildEntitiesQuery GeoChildEntitiesQuery
		{
			get { return this._geoChildEntitiesQuery; }
			set { this._geoChildEntitiesQuery = value; }
		}

		/// <summary>
		/// The GeoChildEntities of this element
		/// </summary>
		public List<CT_GeoHierarchyEntity> GeoChildEntities { get; private set; }

		#region ISupportSetProperty Members

		/// <summary>
		/// Sets the value of the specified property identifier to the specified value
		/// </summary>
		/// <param name="propId">The identifier of the property to be set</param>
		/// <param name="value">The value of the property</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.GeoChildEntities:
					// The "as" cast turns a value of the wrong type into a null entry instead of
					// throwing, so the list may contain nulls that readers of GeoChildEntities
					// must tolerate.
					GeoChildEntities.Add(value as CT_GeoHierarchyEntity);
					break;

				case ElementPropertyIds.GeoChildEntitiesQuery:
					// A second query replaces the first; only the last one set is kept.
					this.GeoChildEntitiesQuery = value as CT_GeoChildEntitiesQuery;
					break;
			}
		}

		#endregion //ISupportSetProperty Members

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="CT_GeoChildEntitiesQueryResult"/>.
		/// </summary>
		/// <returns></returns>
		/// <outsider>Helper</outsider>
		public override string ToString()
		{
			Type type = this.GetType();
			return type == null ? base.ToString() : type.Name;
		}
	}

	#endregion // CT_GeoChildEntitiesQueryResult

	#region CT_GeoDataPointToEntityQuery

	/// <summary>
	/// Represents CT_GeoDataPointToEntityQuery schema type.
	/// </summary>
	internal class CT_GeoDataPointToEntityQuery
	{
		private ST_EntityType _entityType;
		private string _entityId;

		/// <summary>
		/// The EntityType of this element
		/// </summary>
		public ST_EntityType EntityType
		{
			get { return this._entityType; }
			set { this._entityType = value; }
		}

		/// <summary>
		/// The EntityId of this element
		/// </summary>
		public string EntityId
		{
			get { return this._entityId; }
			set { this._entityId = value; }
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="CT_GeoDataPointToEntityQuery"/>.
		/// </summary>
		/// <returns></returns>
		/// <outsider>Helper</outsider>
		public override string ToString()
		{
			Type type = this.GetType();
			return type == null ? base.ToString() : type.Name;
		}

		/// <summary>
		/// Builds a new instance from the attributes of the current element through the
		/// out-parameter overload below.
		/// </summary>
		internal static CT_GeoDataPointToEntityQuery Read(XmlPartManagerBase partManager)
		{
			ST_EntityType entityType = ST_EntityType.Address;
			string entityId = null;

			// The local defaults above are overwritten here, because the overload assigns both out
			// parameters before it reads anything.
			Read(partManager, out entityType, out entityId);

			CT_GeoDataPointToEntityQuery geoDataPointToEntityQuery = new CT_GeoDataPointToEntityQuery();
			geoDataPointToEntityQuery.EntityId = entityId;
			geoDataPointToEntityQuery.EntityType = entityType;

			return geoDataPointToEntityQuery;
		}

		internal static void Read(XmlPartManagerBase partManager, out ST_EntityType entityType, out string entityId)
		{
			// When entityType is missing, Address is used, and Write then emits it explicitly, so
			// a missing attribute comes back as entityType="Address" after a round trip.
			entityType = ST_EntityType.Address;
			entityId = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo nameInfo = attribute.AttributeName;
				string attributeName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case "entityType":
						// An unparseable or unknown entityType value falls back to Address rather
						// than throwing.
						entityType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_EntityType>(attribute.Value, ST_EntityType.Address);
						break;
					case "entityId":
						entityId = attribute.Value;
						break;
				}
			}
		}

		/// <summary>
		/// Writes entityId only when it is not null, but always writes entityType, since an enum
		/// has no absent state.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, string entityId, ST_EntityType entityType)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string attributeValue = null;
			string attributeName = null;

			if (entityId != null)
			{
				attributeName = "entityId";
				attributeValue = entityId;
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}

			attributeName = "entityType";
			attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(entityType);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
		}
	}

	#endregion // CT_GeoDataPointToEntityQuery

	#region CT_GeoDataPointQuery

	/// <summary>
	/// Represents CT_GeoDataPointQuery schema type.
	/// </summary>
	internal class CT_GeoDataPointQuery
	{
		private ST_EntityType _entityType;
		private double _latitude;
		private double _longitude;

		/// <summary>
		/// The EntityType of this element
		/// </summary>
		public ST_EntityType EntityType
		{
			get { return this._entityType; }
			set { this._entityType = value; }
		}

		/// <summary>
		/// The Latitude of this element
		/// </summary>
		public double Latitude
		{
			get { return this._latitude; }
			set { this._latitude = value; }
		}

		/// <summary>
		/// The Longitude of this element
		/// </summary>
		public double Longitude
		{
			get { return this._longitude; }
			set { this._longitude = value; }
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="CT_GeoDataPointQuery"/>.
		/// </summary>
		/// <returns></returns>
		/// <outsider>Helper</outsider>
		public override string ToString()
		{
			Type type = this.GetType();
			return type == null ? base.ToString() : type.Name;
		}

		internal static CT_GeoDataPointQuery Read(XmlPartManagerBase partManager)
		{
			ST_EntityType entityType = ST_EntityType.Address;
			double latitude = 0.0;
			double longitude = 0.0;

			Read(partManager, out entityType, out latitude, out longitude);

			CT_GeoDataPointQuery geoDataPointQuery = new CT_GeoDataPointQuery();
			geoDataPointQuery.EntityType = entityType;
			geoDataPointQuery.Latitude = latitude;
			geoDataPointQuery.Longitude = longitude;

			return geoDataPointQuery;
		}

		/// <summary>
		/// Missing latitude or longitude reads as 0.0, which cannot be told apart from a real zero
		/// coordinate.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out ST_EntityType entityType, out double latitude, out double longitude)
		{
			entityType = ST_EntityType.Address;
			latitude = 0.0;
			longitude = 0.0;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo nameInfo = attribute.AttributeName;
				string attributeName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case "entityType":
						entityType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_EntityType>(attribute.Value, ST_EntityType.Address);
						break;
					case "latitude":
						// The invariant culture keeps "47.6" parsing as a decimal point on
						// machines whose culture uses a comma; a malformed value throws
						// FormatException and aborts the read.
						latitude = Double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "longitude":
						longitude = Double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		/// <summary>
		/// All three attributes are always written, so a query read with missing coordinates is
		/// saved with explicit zeros.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_EntityType entityType, double latitude, double longitude)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string attributeValue = null;
			string attributeName = null;

			attributeName = "entityType";
			attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(entityType);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

			attributeName = "latitude";
			// The "R" round-trip format makes the text parse back to the same double, so 0.1 is
			// written as "0.1" and not as a value rounded to fifteen digits.
			attributeValue = latitude.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

			attributeName = "longitude";
			attributeValue = longitude.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
		}
	}

	#endregion // CT_GeoDataPointQuery

	#region CT_GeoDataPointToEntityQueryResult

	/// <summary>
	/// Represents CT_GeoDataPointToEntityQueryResult schema type.
	/// </summary>
	internal class CT_GeoDataPointToEntityQueryResult : ISupportSetProperty
	{
		/// <summary>
		/// Holds at most one point query and one point-to-entity query; setting either again
		/// replaces the earlier value.
		/// </summary>
		private CT_GeoDataPointQuery _geoDataPointQuery;
		private CT_GeoDataPointToEntityQuery _geoDataPointToEntityQuery;

		/// <summary>
		/// The GeoDataPointQuery of this element
		/// </summary>
		public CT_GeoDataPointQuery GeoDataPointQuery
		{
			get { return this._geoDataPointQuery; }
			set { this._geoDataPointQuery = value; }
		}

		/// <summary>
		/// The GeoDataPointToEntityQuery of this element
		/// </summary>
		public CT_GeoDataPointToEntityQuery GeoDataPointToEntityQuery
		{
			get { return this._geoDataPointToEntityQuery; }
			set { this._geoDataPointToEntityQuery = value; }
		}

		#region ISupportSetProperty Members

		/// <summary>
		/// Sets the value of the specified property identifier to the specified value
		/// </summary>
		/// <param name="propId">The identifier of the property to be set</param>
		/// <param name="value">The value of the property</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.GeoDataPointQuery:
					// The "as" cast turns a value of the wrong type into null, which clears the
					// property.
					GeoDataPointQuery = value as CT_GeoDataPointQuery;					
					break;

				case ElementPropertyIds.GeoDataPointToEntityQuery:
					GeoDataPointToEntityQuery = value as CT_GeoDataPointToEntityQuery;					
					break;
			}
		}

		#endregion //ISupportSetProperty Members

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="CT_GeoDataPointToEntityQueryResult"/>.
		/// </summary>
		/// <returns></returns>
		/// <outsider>Helper</outsider>
		public override string ToString()
		{
			Type type = this.GetType();
			return type == null ? base.ToString() : type.Name;
		}
	}

	#endregion // CT_GeoDataPointToEntityQueryResult

	#region CT_GeoData

	internal class CT_GeoData : ISupportSetProperty
	{
		private string _entityName;
		private string _entityId;
		private double _east;
		private double _west;
		private double _north;
		private double _south;

		/// <summary>
		/// Initializes a new instance of <see cref="CT_GeoData"/>.
		/// </summary>
		public CT_GeoData()
		{
			this.GeoPolygons = new List<CT_GeoPolygon>();
			this.Copyrights = new List<string>();
		}

		/// <summary>
		/// Gets the GeoPolygons
		/// </summary>
		public List<CT_GeoPolygon> GeoPolygons { get; private set; }

		/// <summary>
		/// Gets the Copyrights
		/// </summary>
		public List<string> Copyrights { get; private set; }

		/// <summary>
		/// The EntityName of this element
		/// </summary>
		public string EntityName
		{
			get { return this._entityName; }
			set { this._entityName = value; }
		}

		/// <summary>
		/// The EntityId of this element
		/// </summary>
		public string EntityId
		{
			get { return this._entityId; }
			set { this._entityId = value; }
		}

		/// <summary>
		/// The East of this element
		/// </summary>
		public double East
		{
			get { return this._east; }
			set { this._east = value; }
		}

		/// <summary>
		/// The West of this element
		/// </summary>
		public double West
		{
			get { return this._west; }
			set { this._west = value; }
		}

		/// <summary>
		/// The North of this element
		/// </summary>
		public double North
		{
			get { return this._north; }
			set { this._north = value; }
		}

		/// <summary>
		/// The South of this element
		/// </summary>
		public double South
		{
			get { return this._south; }
			set { this._south = value; }
		}

		internal static CT_GeoData Read(XmlPartManagerBase partManager)
		{
			string entityName = null;
			string entityId = null;
			// These initial values are discarded, because the overload below assigns every out
			// parameter first.
			double east = 0.0, west = 0.0, north = 0.0, south = 0.0;

			Read(partManager, out entityName, out entityId, out east, out west, out north, out south);

			CT_GeoData geoData = new CT_GeoData();
			geoData.East = east;
			geoData.West = west;
			geoData.North = north;
			geoData.South = south;
			geoData.EntityId = entityId;
			geoData.EntityName = entityName;

			return geoData;
		}

		/// <summary>
		/// Each bound that is absent stays 0.0, so an element with no bounds reads as a zero-size
		/// box at 0,0. Unknown attributes are ignored.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out string entityName, out string entityId, out double east, out double west, out double north, out double south)
		{
			entityName = null;
			entityId = null;
			east = 0.0;
			west = 0.0;
			north = 0.0;
			south = 0.0;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo nameInfo = attribute.AttributeName;
				string attributeName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case "entityName":
						entityName = attribute.Value;
						break;
					case "entityId":
						entityId = attribute.Value;
						break;
					case "east":
						// Parsed with the invariant culture so that a comma-decimal system culture
						// does not misread values; bad text throws FormatException.
						east = Double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "west":
						west = Double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "north":
						north = Double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "south":
						south = Double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		/// <summary>
		/// The parameter order differs from the Read overload (east, entityId, entityName, north,
		/// south, west), so arguments must be matched by name and not by position when callers
		/// switch between the two.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, double east, string entityId, string entityName, double north, double south, double west)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string attributeValue = null;
			string attributeName = null;

			// Attributes are written in alphabetical order. All four bounds are always written,
			// while the id and name are written only when not null.
			attributeName = "east";
			// The "R" format keeps the written bound exactly equal to the stored double when it is
			// read back.
			attributeValue = east.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

			if (entityId != null)
			{
				attributeName = "entityId";
				attributeValue = entityId;
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}

			if (entityName != null)
			{
				attributeName = "entityName";
				attributeValue = entityName;
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}

			attributeName = "north";
			attributeValue = north.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

			attributeName = "south";
			attributeValue = south.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

			attributeName = "west";
			attributeValue = west.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
		}

		#region ISupportSetProperty Members

		/// <summary>
		/// Sets the value of the specified property identifier to the specified value
		/// </summary>
		/// <param name="propId">The identifier of the property to be set</param>
		/// <param name="value">The value of the property</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.Copyrights:
					// A value that is not a string is added as null instead of being rejected.
					this.Copyrights.Add(value as string);
					break;
				case ElementPropertyIds.GeoPolygons:
					// A value that is not a CT_GeoPolygon likewise adds a null entry, so
					// GeoPolygons may contain nulls.
					this.GeoPolygons.Add(value as CT_GeoPolygon);
					break;
			}
		}

		#endregion //ISupportSetProperty Members

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="CT_GeoData"/>.
		/// </summary>
		/// <returns></returns>
		/// <outsider>Helper</outsider>
		public override string ToString()
		{
			Type type = this.GetType();
			return type == null ? base.ToString() : type.Name;
		}
	}

	#endregion // CT_GeoData

	#region CT_GeoDataEntityQuery

	/// <summary>
	/// Represents CT_GeoDataEntityQuery schema type.
	/// </summary>
	internal class CT_GeoDataEntityQuery
	{
		private ST_EntityType _entityType;
		private string _entityId;

		/// <summary>
		/// The EntityType of this element
		/// </summary>
		public ST_EntityType EntityType
		{
			get { return this._entityType; }
			set { this._entityType = value; }
		}

		/// <summary>
		/// The EntityId of this element
		/// </summary>
		public string EntityId
		{
			get { return this._entityId; }
			set { this._entityId = value; }
		}

		/// <summary>
		/// Reads the attributes of this element
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is reading the content.</param>
		/// <param name="entityType">A <see cref="ST_EntityType"/> that represents the value of entityType</param>
		/// <param name="entityId">A <see cref="String"/> that represents the value of entityId</param>
		internal static void Read(XmlPartManagerBase partManager, out ST_EntityType entityType, out string entityId)
		{
			// Read and Write are the same as for CT_GeoDataPointToEntityQuery: a missing or
			// unrecognised entityType becomes Address, and a missing entityId stays null.
			entityType = ST_EntityType.Address;
			entityId = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo nameInfo = attribute.AttributeName;
				string attributeName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case "entityType":
						entityType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_EntityType>(attribute.Value, ST_EntityType.Address);
						break;
					case "entityId":
						entityId = attribute.Value;
						break;
				}
			}
		}

		/// <summary>
		/// Writes the attributes of this element
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> that is writing the content.</param>
		/// <param name="elementName">The element name</param>
		/// <param name="entityId">A <see cref="String"/> that represents the value of entityId</param>
		/// <param name="entityType">A <see cref="ST_EntityType"/> that represents the value of entityType</param>
		internal static void Write(XmlPartManagerBase partManager, string elementName, string entityId, ST_EntityType entityType)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string attributeValue = null;
			string attributeName = null;

			if (entityId != null)
			{
				attributeName = "entityId";
				attributeValue = entityId;
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}

			// entityType is always written, even when it holds the Address fallback produced by
			// Read.
			attributeName = "entityType";
			attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(entityType);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="CT_GeoDataEntityQuery"/>.
		/// </summary>
		/// <returns></returns>
		/// <outsider>Helper</outsider>
		public override string ToString()
		{
			Type type = this.GetType();
			return type == null ? base.ToString() : type.Name;
		}
	}

	#endregion // CT_GeoDataEntityQuery

	#region CT_GeoDataEntityQueryResult

	/// <summary>
	/// Represents CT_GeoDataEntityQueryResult schema type.
	/// </summary>
	internal class CT_GeoDataEntityQueryResult : ISupportSetProperty
	{
		/// <summary>
		/// Pairs an entity query with the geographic data it produced. Each property holds only the
		/// last value set.
		/// </summary>
		private CT_GeoDataEntityQuery _geoDataEntityQuery;
		private CT_GeoData _geoData;

		/// <summary>
		/// The GeoDataEntityQuery of this element
		/// </summary>
		public CT_GeoDataEntityQuery GeoDataEntityQuery
		{
			get { return this._geoDataEntityQuery; }
			set { this._geoDataEntityQuery = value; }
		}

		/// <summary>
		/// The GeoData of this element
		/// </summary>
		public CT_GeoData GeoData
		{
			get { return this._geoData; }
			set { this._geoData = value; }
		}

		#region ISupportSetProperty Members

		/// <summary>
		/// Sets the value of the specified property identifier to the specified value
		/// </summary>
		/// <param name="propId">The identifier of the property to be set</param>
		/// <param name="value">The value of the property</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.GeoData:
					// The "as" cast clears GeoData when the value is of another type.
					GeoData = value as CT_GeoData;					
					break;

				case ElementPropertyIds.GeoDataEntityQuery:
					GeoDataEntityQuery = value as CT_GeoDataEntityQuery;					
					break;
			}
		}

		#endregion //ISupportSetProperty Members

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="CT_GeoDataEntityQueryResult"/>.
		/// </summary>
		/// <returns></returns>
		/// <outsider>Helper</outsider>
		public override string ToString()
		{
			Type type = this.GetType();
			return type == null ? base.ToString() : type.Name;
		}
	}

	#endregion // CT_GeoDataEntityQueryResult

	#region CT_GeoPolygon

	/// <summary>
	/// Represents CT_GeoPolygon schema type.
	/// </summary>
	internal class CT_GeoPolygon
	{
		/// <summary>
		/// The PolygonId of this element
		/// </summary>
		public string PolygonId { get; set; }

		/// <summary>
		/// The NumPoints of this element
		/// </summary>
		public int NumPoints { get; set; }

		/// <summary>
		/// The PcaRings of this element
		/// </summary>
		public string PcaRings { get; set; }

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="CT_GeoPolygon"/>.
		/// </summary>
		/// <returns></returns>
		/// <outsider>Helper</outsider>
		public override string ToString()
		{
			Type type = this.GetType();
			return type == null ? base.ToString() : type.Name;
		}

		internal static CT_GeoPolygon Read(XmlPartManagerBase partManager)
		{
			string polygonId = null;
			int numPoints = 0;
			string pcaRings = null;

			Read(partManager, out polygonId, out numPoints, out pcaRings);

			CT_GeoPolygon geoPolygon = new CT_GeoPolygon();
			geoPolygon.NumPoints = numPoints;
			geoPolygon.PcaRings = pcaRings;
			geoPolygon.PolygonId = polygonId;

			return geoPolygon;
		}

		/// <summary>
		/// A missing numPoints reads as 0. pcaRings is kept as opaque text and is neither parsed
		/// nor checked against numPoints.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out string polygonId, out int numPoints, out string pcaRings)
		{
			polygonId = null;
			numPoints = 0;
			pcaRings = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo nameInfo = attribute.AttributeName;
				string attributeName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case "polygonId":
						polygonId = attribute.Value;
						break;
					case "numPoints":
						// A value that is not an integer, or that lies outside the Int32 range,
						// throws here instead of being clamped.
						numPoints = Int32.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "pcaRings":
						pcaRings = attribute.Value;
						break;
				}
			}
		}

		/// <summary>
		/// numPoints is always written, while pcaRings and polygonId are written only when not
		/// null, so an absent count comes back as numPoints="0".
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, int numPoints, string pcaRings, string polygonId)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string attributeValue = null;
			string attributeName = null;

			attributeName = "numPoints";
			attributeValue = numPoints.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

			if (pcaRings != null)
			{
				attributeName = "pcaRings";
				attributeValue = pcaRings;
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}

			if (polygonId != null)
			{
				attributeName = "polygonId";
				attributeValue = polygonId;
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
		}
	}

	#endregion // CT_GeoPolygon

	#region CT_GeoHierarchyEntity

	/// <summary>
	/// Represents CT_GeoHierarchyEntity schema type.
	/// </summary>
	internal class CT_GeoHierarchyEntity
	{
		private string _entityName;
		private string _entityId;
		private ST_EntityType _entityType;

		/// <summary>
		/// The EntityName of this element
		/// </summary>
		public string EntityName
		{
			get { return this._entityName; }
			set { this._entityName = value; }
		}

		/// <summary>
		/// The EntityId of this element
		/// </summary>
		public string EntityId
		{
			get { return this._entityId; }
			set { this._entityId = value; }
		}

		/// <summary>
		/// The EntityType of this element
		/// </summary>
		public ST_EntityType EntityType
		{
			get { return this._entityType; }
			set { this._entityType = value; }
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="CT_GeoHierarchyEntity"/>.
		/// </summary>
		/// <returns></returns>
		/// <outsider>Helper</outsider>
		public override string ToString()
		{
			Type type = this.GetType();
			return type == null ? base.ToString() : type.Name;
		}

		internal static CT_GeoHierarchyEntity Read(XmlPartManagerBase partManager)
		{
			string entityName = null;
			string entityId = null;
			// This initial Unsupported value never survives, because the overload resets
			// entityType to Address before reading. A missing entityType therefore ends up as
			// Address.
			ST_EntityType entityType = ST_EntityType.Unsupported;

			Read(partManager, out entityName, out entityId, out entityType);

			CT_GeoHierarchyEntity geoHierarchyEntity = new CT_GeoHierarchyEntity();
			geoHierarchyEntity.EntityId = entityId;
			geoHierarchyEntity.EntityType = entityType;
			geoHierarchyEntity.EntityName = entityName;

			return geoHierarchyEntity;
		}

		/// <summary>
		/// A missing entityName or entityId stays null and is then left out by Write, so those
		/// attributes round-trip as absent.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out string entityName, out string entityId, out ST_EntityType entityType)
		{
			entityName = null;
			entityId = null;
			entityType = ST_EntityType.Address;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo nameInfo = attribute.AttributeName;
				string attributeName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case "entityName":
						entityName = attribute.Value;
						break;
					case "entityId":
						entityId = attribute.Value;
						break;
					case "entityType":
						// Unknown entityType text falls back to Address, the same default used
						// when the attribute is missing.
						entityType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_EntityType>(attribute.Value, ST_EntityType.Address);
						break;
				}
			}
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, string entityId, string entityName, ST_EntityType entityType)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string attributeValue = null;
			string attributeName = null;

			if (entityId != null)
			{
				attributeName = "entityId";
				attributeValue = entityId;
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}

			if (entityName != null)
			{
				attributeName = "entityName";
				attributeValue = entityName;
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}

			// entityType is always written, so an element read without one is saved as
			// entityType="Address".
			attributeName = "entityType";
			attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(entityType);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
		}
	}

	#endregion // CT_GeoHierarchyEntity

	#endregion // Patch
}
