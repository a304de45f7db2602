/*
 * Holds the geography data of chart-extension XML: addresses, geo locations, location queries and
 * their results, a geocache with its clear lists, and the geography settings element. Reading
 * happens in two steps. Static Read methods walk the attributes of the element the reader is
 * currently positioned on, matching names exactly, and ignore attributes they don't recognise.
 * Child elements are then handed to the parent object one at a time through SetProperty, keyed by
 * ElementPropertyIds. Each static Write opens an element with "cx" as the second argument and
 * writes only non-null attributes, but never ends the element, so the caller writes any children
 * and closes it.
 */
using System;
using System.IO.Compression;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Plain holder for seven address strings. Each may be null, which stands for an absent
    /// attribute. Read(partManager) fills an instance from XML. Write does not take an instance; it
    /// takes the seven values as separate optional arguments.
    /// </summary>
    internal class CT_Address
    {
        #region members


            /// <summary>
            /// Each field stays null unless Read found the matching attribute, and Write leaves out
            /// any attribute whose value is null.
            /// </summary>
            private string address1Field;

            private string countryRegionField;

            private string adminDistrict1Field;

            private string adminDistrict2Field;

            private string postalCodeField;

            private string localityField;

            private string isoCountryCodeField;

        #endregion // members

        #region Public Properties

        public string Address1
            {
                get { return this.address1Field; }
                set { this.address1Field = value; }
            }

            public string CountryRegion
            {
                get { return this.countryRegionField; }
                set { this.countryRegionField = value; }
            }

            public string AdminDistrict1
            {
                get { return this.adminDistrict1Field; }
                set { this.adminDistrict1Field = value; }
            }

            public string AdminDistrict2
            {
                get { return this.adminDistrict2Field; }
                set { this.adminDistrict2Field = value; }
            }

            public string PostalCode
            {
                get { return this.postalCodeField; }
                set { this.postalCodeField = value; }
            }

            public string Locality
            {
                get { return this.localityField; }
                set { this.localityField = value; }
            }

        public string IsoCountryCode
            {
                get { return this.isoCountryCodeField; }
                set { this.isoCountryCodeField = value; }
            }

        #endregion // Public Properties

        #region Private Methods
        #region Internal Methods


        /// <summary>
        /// Builds a new instance from the current element's attributes by calling the out overload
        /// and copying each value into its property. An element with no recognised attributes
        /// yields an instance whose seven properties are all null.
        /// </summary>
        internal static CT_Address Read(XmlPartManagerBase partManager)
        {
            string address1;
            string countryRegion;
            string adminDistrict1;
            string adminDistrict2;
            string postalCode;
            string locality;
            string isoCountryCode;

            // The out overload does the parsing so that callers can get the raw values without
            // allocating an instance; this wrapper only packages them.
            Read(partManager, out address1, out countryRegion, out adminDistrict1, out adminDistrict2, out postalCode, out locality, out isoCountryCode);

            CT_Address instance = new CT_Address();
            instance.Address1 = address1;
            instance.CountryRegion = countryRegion;
            instance.AdminDistrict1 = adminDistrict1;
            instance.AdminDistrict2 = adminDistrict2;
            instance.IsoCountryCode = isoCountryCode;
            instance.PostalCode = postalCode;
            instance.Locality = locality;

            return instance;
        }

        /// <summary>
        /// Reads without creating an object. It has no return value; the seven strings come back
        /// through out parameters, in the order address1, countryRegion, adminDistrict1,
        /// adminDistrict2, postalCode, locality, isoCountryCode.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out string address1, out string countryRegion, out string adminDistrict1, out string adminDistrict2, out string postalCode, out string locality, out string isoCountryCode)
        {
            // Every out parameter must be assigned on every path, and an attribute that is missing
            // must read as null. So all seven are cleared before the loop, which then overwrites
            // only those it finds.
            address1 = null;
            countryRegion = null;
            adminDistrict1 = null;
            adminDistrict2 = null;
            postalCode = null;
            locality = null;
            isoCountryCode = null;

            // Walks every attribute on the element the reader is positioned on. A name that
            // matches no case falls through the switch and is skipped, so unknown attributes never
            // cause an error.
            foreach (AttributeValue attValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attNameInfo = attValue.AttributeName;
                // The resolved name is compared with a case-sensitive string switch, so only the
                // exact spellings below are recognised; for example "Address1" would be ignored.
                string attraName = attNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attraName)
                {
                    case "address1":
                        {
                            address1 = attValue.Value;
                            break;
                        }
                    case "countryRegion":
                        {
                            countryRegion = attValue.Value;
                            break;
                        }
                    case "adminDistrict1":
                        {
                            adminDistrict1 = attValue.Value;
                            break;
                        }
                    case "adminDistrict2":
                        {
                            adminDistrict2 = attValue.Value;
                            break;
                        }
                    case "postalCode":
                        {
                            postalCode = attValue.Value;
                            break;
                        }
                    case "locality":
                        {
                            locality = attValue.Value;
                            break;
                        }
                    case "isoCountryCode":
                        {
                            isoCountryCode = attValue.Value;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// The argument order here is not the out order of Read: countryRegion is second there but
        /// fifth here. All seven are strings, so passing Read's outputs by position compiles but
        /// swaps values. Named arguments avoid this. Any argument left out defaults to null and is
        /// not written.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, string address1 = null, string adminDistrict1 = null, string adminDistrict2 = null, string countryRegion = null, string isoCountryCode = null, string locality = null, string postalCode = null)
        {
            // Opens the element only. Nothing in this method ends it, so the caller must write any
            // child content and close the element after this returns.
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

            // These two locals are reused by each block below; they carry nothing from one
            // attribute to the next.
            string attributeValue = null;
            string attributeName = null;
            // Only a null value is skipped. An empty string is still written as an attribute with
            // an empty value. Attributes come out in alphabetical order (address1, adminDistrict1,
            // adminDistrict2, countryRegion, isoCountryCode, locality, postalCode), whatever order
            // the caller names the arguments in.
            if (address1 != null)
            {
                attributeName = "address1";
                attributeValue = address1;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (adminDistrict1 != null)
            {
                attributeName = "adminDistrict1";
                attributeValue = adminDistrict1;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (adminDistrict2 != null)
            {
                attributeName = "adminDistrict2";
                attributeValue = adminDistrict2;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (countryRegion != null)
            {
                attributeName = "countryRegion";
                attributeValue = countryRegion;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (isoCountryCode != null)
            {
                attributeName = "isoCountryCode";
                attributeValue = isoCountryCode;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (locality != null)
            {
                attributeName = "locality";
                attributeValue = locality;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (postalCode != null)
            {
                attributeName = "postalCode";
                attributeValue = postalCode;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
        }
        #endregion //Internal Methods
        #endregion //Private methods

        #region Overridden Methods

        /// <summary>
        /// Returns the type name for the object
        /// </summary>
        /// <returns>Type name for the object</returns>
        public override string ToString()
        {
            // GetType on an instance yields its runtime type, so this returns that type's short
            // name, for example "CT_Address", and a subclass would report its own name.
            Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }


        #endregion // Overridden Methods
    }

    /// <summary>
    /// One resolved location: optional latitude and longitude, an entity name, an entity type, and
    /// an optional Address child. The attributes come from the static Read through out parameters,
    /// and the Address arrives separately through SetProperty. There is no Read that returns an
    /// instance, so the caller creates the object and assigns the values.
    /// </summary>
    internal class CT_GeoLocation : ISupportSetProperty
    {
        #region members

            private CT_Address addressField;

            /// <summary>
            /// A null coordinate means the attribute was absent, and Write then leaves it out
            /// rather than writing a zero.
            /// </summary>
            private double? latitudeField;

            private double? longitudeField;

            private string entityNameField;

            /// <summary>
            /// Not nullable, unlike the coordinates, so it always holds a value, and Write always
            /// emits an entityType attribute.
            /// </summary>
            private ST_EntityType entityTypeField;

        #endregion //members

        #region Public Methods
        #region Constructor
        public CT_GeoLocation()
        {
        }
        #endregion //Constructor
        #endregion // Public Methods

        #region Public Properties

            public CT_Address Address
            {
                get { return this.addressField; }
                set { this.addressField = value; }
            }

            public double? Latitude
            {
                get { return this.latitudeField; }
                set { this.latitudeField = value; }
            }

            public double? Longitude
            {
                get { return this.longitudeField; }
                set { this.longitudeField = value; }
            }

            public string EntityName
            {
                get { return this.entityNameField; }
                set { this.entityNameField = value; }
            }

            public ST_EntityType EntityType
            {
                get { return this.entityTypeField; }
                set { this.entityTypeField = value; }
            }

        #endregion // Public Properties

        #region Internal Methods

        /// <summary>
        /// Parses the current element's attributes into out values. Coordinates are null when
        /// missing, entityName is null when missing, and entityType falls back to Address when
        /// missing.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out double? latitude, out double? longitude, out string entityName, out ST_EntityType entityType)
        {
            latitude = null;
            longitude = null;
            entityName = null;
            //ST_EntityType - Attribute - Default value specified within schema
            entityType = ST_EntityType.Address;

            // Same exact-name matching as the address reader: unrecognised attributes are skipped
            // without error.
            foreach (AttributeValue attValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attNameInfo = attValue.AttributeName;
                string attraName = attNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attraName)
                {
                    case "latitude":
                        {
                            // Parsing with the invariant culture means "47.6062" reads the same
                            // even under a thread culture that uses a comma as its decimal
                            // separator. A value Double.Parse cannot read throws, which stops the
                            // read of this element; there is no fallback to null.
                            latitude = Double.Parse(attValue.Value, CultureInfo.InvariantCulture);
                            break;
                        }
                    case "longitude":
                        {
                            longitude = Double.Parse(attValue.Value, CultureInfo.InvariantCulture);
                            break;
                        }
                    case "entityName":
                        {
                            entityName = attValue.Value;
                            break;
                        }
                    case "entityType":
                        {
                            // Passes ST_EntityType.Address to the helper, the same value that
                            // applies when the attribute is missing entirely.
                            entityType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_EntityType>(attValue.Value, ST_EntityType.Address);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Writes the location's attributes in the order latitude, longitude, entityName,
        /// entityType. The element is left open for the Address child and the closing tag.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, double? latitude, double? longitude, string entityName, ST_EntityType entityType)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

            string attributeValue = null;
            string attributeName = null;
            if (latitude != null)
            {
                attributeName = "latitude";
                // The "R" round-trip format with the invariant culture always uses a period and
                // gives enough digits for Double.Parse to rebuild the same double. For example,
                // -122.3321 is written as "-122.3321" and comes back as the identical value.
                attributeValue = latitude.Value.ToString("R", CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (longitude != null)
            {
                attributeName = "longitude";
                attributeValue = longitude.Value.ToString("R", CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (entityName != null)
            {
                attributeName = "entityName";
                attributeValue = entityName;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            // Written even when the value is the default. A location read without the attribute,
            // which Read sets to Address, therefore gets entityType written out explicitly.
            attributeName = "entityType";
            attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_EntityType>(entityType);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
        }
        #endregion // Internal Methods

        #region ISupportSetProperty Members

        /// <summary>
        /// Receives child elements during reading. Only the Address id is handled; any other id is
        /// ignored. The as cast gives null when the value is not a CT_Address, so such a call
        /// leaves Address null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Address:
                    Address = value as CT_Address;
                    break;
            }
        }

        #endregion  // ISupportSetProperty Members

        #region Overridden Methods

        /// <summary>
        /// Returns the type name for the object
        /// </summary>
        /// <returns>Type name for the object</returns>
        public override string ToString()
        {
            Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }


        #endregion // Overridden Methods
        
    }
    /// <summary>
    /// Container with no attributes of its own, so it has no Read or Write; its content arrives
    /// only through SetProperty. It holds a single CT_GeoLocation.
    /// </summary>
    internal class CT_GeoLocations : ISupportSetProperty
    {
        #region members

        private CT_GeoLocation geoLocationField;
        
        #endregion //members

        #region Public Methods

        #region Constructor
        public CT_GeoLocations()
        {
        }
        #endregion // Constructor
        #endregion // Public Methods

        #region Public Properties

        public CT_GeoLocation GeoLocation
        {
            get { return this.geoLocationField; }
            set { this.geoLocationField = value; }
        }
        #endregion // Public Properties

        #region ISupportSetProperty Members

        /// <summary>
        /// Each GeoLocation call replaces the stored value instead of adding to it, so if several
        /// are delivered only the last one remains.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.GeoLocation:
                    GeoLocation = value as CT_GeoLocation;
                    break;
            }
        }

        #endregion  // ISupportSetProperty Members

        #region Overridden Methods

        /// <summary>
        /// Returns the type name for the object
        /// </summary>
        /// <returns>Type name for the object</returns>
        public override string ToString()
        {
            Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }


        #endregion // Overridden Methods
        
    }

    /// <summary>
    /// The parameters of a location lookup: country or region, two district levels, a postal code
    /// and an entity type. It has no SetProperty because it takes no child elements. Its data moves
    /// only through the static Read and Write, and the caller sets the properties.
    /// </summary>
    internal class CT_GeoLocationQuery
    {
        #region members

        private string countryRegionField;

        private string adminDistrict1Field;

        private string adminDistrict2Field;

        private string postalCodeField;

        private ST_EntityType entityTypeField;

        #endregion //members

        #region Public Properties

        public string CountryRegion
        {
            get { return this.countryRegionField; }
            set { this.countryRegionField = value; }
        }

        public string AdminDistrict1
        {
            get { return this.adminDistrict1Field; }
            set { this.adminDistrict1Field = value; }
        }

        public string AdminDistrict2
        {
            get { return this.adminDistrict2Field; }
            set { this.adminDistrict2Field = value; }
        }

        public string PostalCode
        {
            get { return this.postalCodeField; }
            set { this.postalCodeField = value; }
        }

        public ST_EntityType EntityType
        {
            get { return this.entityTypeField; }
            set { this.entityTypeField = value; }
        }

        #endregion // Public Properties

        #region Internal Methods

        /// <summary>
        /// Same pattern as the location reader. Strings are null when missing, entityType defaults
        /// to Address, and unrecognised attributes are skipped.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out string countryRegion, out string adminDistrict1, out string adminDistrict2, out string postalCode, out ST_EntityType entityType)
        {
            countryRegion = null;
            adminDistrict1 = null;
            adminDistrict2 = null;
            postalCode = null;
            //ST_EntityType - Attribute - Default value specified within schema
            entityType = ST_EntityType.Address;

            foreach (AttributeValue attValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attNameInfo = attValue.AttributeName;
                string attraName = attNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attraName)
                {
                    case "countryRegion":
                        {
                            countryRegion = attValue.Value;
                            break;
                        }
                    case "adminDistrict1":
                        {
                            adminDistrict1 = attValue.Value;
                            break;
                        }
                    case "adminDistrict2":
                        {
                            adminDistrict2 = attValue.Value;
                            break;
                        }
                    case "postalCode":
                        {
                            postalCode = attValue.Value;
                            break;
                        }
                    case "entityType":
                        {
                            // As in CT_GeoLocation, Address is passed to the helper, matching the
                            // default that applies when the attribute is missing.
                            entityType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_EntityType>(attValue.Value, ST_EntityType.Address);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Parameter order differs from Read's out order: Read yields countryRegion first, but here
        /// it comes third, after the two district strings. Because all four are strings, a
        /// positional mix-up compiles without error.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, string adminDistrict1, string adminDistrict2, string countryRegion, string postalCode, ST_EntityType entityType)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

            string attributeValue = null;
            string attributeName = null;
            // Null strings are left out. The order written is adminDistrict1, adminDistrict2,
            // countryRegion, postalCode, and then entityType.
            if (adminDistrict1 != null)
            {
                attributeName = "adminDistrict1";
                attributeValue = adminDistrict1;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (adminDistrict2 != null)
            {
                attributeName = "adminDistrict2";
                attributeValue = adminDistrict2;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (countryRegion != null)
            {
                attributeName = "countryRegion";
                attributeValue = countryRegion;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (postalCode != null)
            {
                attributeName = "postalCode";
                attributeValue = postalCode;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            // As with CT_GeoLocation, entityType is written every time, including when it holds
            // the default Address.
            attributeName = "entityType";
            attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_EntityType>(entityType);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
        }
        #endregion // Internal Methods

        #region Overridden Methods

        /// <summary>
        /// Returns the type name for the object
        /// </summary>
        /// <returns>Type name for the object</returns>
        public override string ToString()
        {
            Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }


        #endregion // Overridden Methods
        
    }

    /// <summary>
    /// Pairs a query with the locations found for it. It has no attributes, and both parts arrive
    /// as children through SetProperty. Either part stays null if its element was never delivered.
    /// </summary>
    internal class CT_GeoLocationQueryResult : ISupportSetProperty
    {
        #region members

        private CT_GeoLocationQuery geoLocationQueryField;
        
        private CT_GeoLocations geoLocationsField;
        
        #endregion //members

        #region Public Methods

        #region Constructor
        public CT_GeoLocationQueryResult()
        {
        }
        #endregion // Constructor
        #endregion // Public Methods

        #region Public Properties

        public CT_GeoLocationQuery GeoLocationQuery
        {
            get { return this.geoLocationQueryField; }
            set { this.geoLocationQueryField = value; }
        }

        public CT_GeoLocations GeoLocations
        {
            get { return this.geoLocationsField; }
            set { this.geoLocationsField = value; }
        }
        #endregion // Public Properties

        #region ISupportSetProperty Members

        /// <summary>
        /// Handles two ids, and each call replaces the current value. A value of the wrong type
        /// turns into null through the as cast.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.GeoLocationQuery:
                    GeoLocationQuery = value as CT_GeoLocationQuery;
                    break;
                case ElementPropertyIds.GeoLocations:
                    GeoLocations = value as CT_GeoLocations;
                    break;
            }
        }

        #endregion  // ISupportSetProperty Members

        #region Overridden Methods

        /// <summary>
        /// Returns the type name for the object
        /// </summary>
        /// <returns>Type name for the object</returns>
        public override string ToString()
        {
            Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }


        #endregion // Overridden Methods
        
    }

    /// <summary>
    /// Collects four kinds of query results. The constructor creates every list, so none is ever
    /// null, and a clear element with no children leaves all four empty.
    /// </summary>
    internal class CT_Clear : ISupportSetProperty
    {
        public CT_Clear()
        {
            GeoChildEntitiesQueryResults = new List<CT_GeoChildEntitiesQueryResult>();
            GeoDataEntityQueryResults = new List<CT_GeoDataEntityQueryResult>();
            GeoDataPointToEntityQueryResults = new List<CT_GeoDataPointToEntityQueryResult>();
            GeoLocationQueryResults = new List<CT_GeoLocationQueryResult>();
        }
        /// <summary>
        /// The private setters keep each list instance fixed for the object's lifetime. Callers can
        /// still add to or remove from the lists, but cannot swap them for other lists.
        /// </summary>
        public List<CT_GeoLocationQueryResult> GeoLocationQueryResults { get; private set; }
        public List<CT_GeoDataEntityQueryResult> GeoDataEntityQueryResults { get; private set; }
        public List<CT_GeoDataPointToEntityQueryResult> GeoDataPointToEntityQueryResults { get; private set; }
        public List<CT_GeoChildEntitiesQueryResult> GeoChildEntitiesQueryResults { get; private set; }

        #region ISupportSetProperty Members

        /// <summary>
        /// Unlike the other SetProperty methods here, each call appends instead of replacing, so
        /// repeated children pile up in the order they are delivered. The as cast yields null for a
        /// value of another type, and that null is added as an entry, so readers of these lists may
        /// meet null items.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.GeoChildEntitiesQueryResults:
                    GeoChildEntitiesQueryResults.Add(value as CT_GeoChildEntitiesQueryResult);
                    break;
                case ElementPropertyIds.GeoDataEntityQueryResults:
                    GeoDataEntityQueryResults.Add(value as CT_GeoDataEntityQueryResult);
                    break;
                case ElementPropertyIds.GeoDataPointToEntityQueryResults:
                    GeoDataPointToEntityQueryResults.Add(value as CT_GeoDataPointToEntityQueryResult);
                    break;
                case ElementPropertyIds.GeoLocationQueryResults:
                    GeoLocationQueryResults.Add(value as CT_GeoLocationQueryResult);
                    break;
            }
        }

        #endregion  // ISupportSetProperty Members

        #region Overridden Methods

        /// <summary>
        /// Returns the type name for the object
        /// </summary>
        /// <returns>Type name for the object</returns>
        public override string ToString()
        {
            Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }


        #endregion // Overridden Methods

    }

    /// <summary>
    /// Cached geography data: a provider attribute read and written by the static methods, plus a
    /// Binary string and a Clear child that arrive through SetProperty.
    /// </summary>
    internal class CT_GeoCache : ISupportSetProperty
    {
        #region members

        private string providerField;
        
        #endregion //members

        #region Public Methods

        #region Constructor
        public CT_GeoCache()
        {
        }
        #endregion // Constructor
        #endregion // Public Methods

        #region Public Properties
        /// <summary>
        /// These two are filled only by SetProperty. Write below emits only the provider attribute,
        /// so any output for them must be written by the caller inside the open element.
        /// </summary>
        public string Binary { get; set; }
        public CT_Clear Clear { get; set; }

        public string Provider
        {
            get { return this.providerField; }
            set { this.providerField = value; }
        }

        #endregion // Public Properties

        #region Internal Methods

        /// <summary>
        /// Reads the single provider attribute; provider stays null when the attribute is missing,
        /// and other attributes are skipped.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out string provider)
        {
            provider = null;

            foreach (AttributeValue attValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attNameInfo = attValue.AttributeName;
                string attraName = attNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attraName)
                {
                    case "provider":
                        {
                            provider = attValue.Value;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Opens the element and writes provider only when it is non-null, then leaves the element
        /// open.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, string provider)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

            string attributeValue = null;
            string attributeName = null;
            if (provider != null)
            {
                attributeName = "provider";
                attributeValue = provider;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
        }
        #endregion // Internal Methods

        #region ISupportSetProperty Members

        /// <summary>
        /// Binary is taken as a string through the as cast, so a value of any other type sets
        /// Binary to null; Clear is handled the same way.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Binary:
                    Binary = value as string;
                    break;
                case ElementPropertyIds.Clear:
                    Clear = value as CT_Clear;
                    break;
            }
        }

        #endregion  // ISupportSetProperty Members

        #region Overridden Methods

        /// <summary>
        /// Returns the type name for the object
        /// </summary>
        /// <returns>Type name for the object</returns>
        public override string ToString()
        {
            Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }


        #endregion // Overridden Methods
        
    }

/// <summary>
/// The geography settings for a chart: optional projection and viewed-region enums, culture
/// language and region, attribution text, and an optional GeoCache child. Read(partManager) fills
/// the attributes, and the GeoCache arrives later through SetProperty.
/// </summary>
internal class CT_Geography : ISupportSetProperty
    {
        #region members

            private CT_GeoCache geoCacheField;

            /// <summary>
            /// Nullable so that a missing attribute stays distinct from any enum member. A null
            /// value means Write leaves the attribute out.
            /// </summary>
            private ST_GeoProjectionType? projectionTypeField;

            private ST_GeoMappingLevel? viewedRegionTypeField;

            private string cultureLanguageField;

            private string cultureRegionField;

            private string attributionField;

        #endregion //members

        #region Public Methods
        #region Constructor
        public CT_Geography()
        {
        }
        #endregion //Constructor
        #endregion // Public Methods

        #region Public Properties
        public CT_GeoCache GeoCache
            {
                get { return this.geoCacheField; }
                set { this.geoCacheField = value; }
            }

            public ST_GeoProjectionType? ProjectionType
            {
                get { return this.projectionTypeField; }
                set { this.projectionTypeField = value; }
            }

            public ST_GeoMappingLevel? ViewedRegionType
            {
                get { return this.viewedRegionTypeField; }
                set { this.viewedRegionTypeField = value; }
            }

            public string CultureLanguage
            {
                get { return this.cultureLanguageField; }
                set { this.cultureLanguageField = value; }
            }

            public string CultureRegion
            {
                get { return this.cultureRegionField; }
                set { this.cultureRegionField = value; }
            }

            public string Attribution
            {
                get { return this.attributionField; }
                set { this.attributionField = value; }
            }

        #endregion // Public Properties

        #region Private Methods
        #region Internal Methods


        /// <summary>
        /// Builds an instance from the current element's attributes. GeoCache is not set here; it
        /// stays null until the child element is passed in through SetProperty.
        /// </summary>
        internal static CT_Geography Read(XmlPartManagerBase partManager)
        {
            ST_GeoProjectionType? projectionType = null;
            ST_GeoMappingLevel? viewedRegionType = null;
            string cultureLanguage;
            string cultureRegion;
            string attribution;

            Read(partManager, out projectionType, out viewedRegionType, out cultureLanguage, out cultureRegion, out attribution);

            CT_Geography instance = new CT_Geography();
            instance.Attribution = attribution;
            instance.CultureLanguage = cultureLanguage;
            instance.CultureRegion = cultureRegion;
            instance.ProjectionType = projectionType;
            instance.ViewedRegionType = viewedRegionType;

            return instance;
        }

        /// <summary>
        /// Out order is projectionType, viewedRegionType, cultureLanguage, cultureRegion,
        /// attribution. Every value is null when its attribute is missing.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_GeoProjectionType? projectionType, out ST_GeoMappingLevel? viewedRegionType, out string cultureLanguage, out string cultureRegion, out string attribution)
        {
            projectionType = null;
            viewedRegionType = null;
            cultureLanguage = null;
            cultureRegion = null;
            attribution = null;

            foreach (AttributeValue attValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attNameInfo = attValue.AttributeName;
                string attraName = attNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attraName)
                {
                    case "projectionType":
                        {
                            // The helper receives mercator here and dataOnly for viewedRegionType.
                            // A parsed result is always a non-null value, so any attribute that is
                            // present leaves its nullable set.
                            projectionType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_GeoProjectionType>(attValue.Value, ST_GeoProjectionType.mercator);
                            break;
                        }
                    case "viewedRegionType":
                        {
                            viewedRegionType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_GeoMappingLevel>(attValue.Value, ST_GeoMappingLevel.dataOnly);
                            break;
                        }
                    case "cultureLanguage":
                        {
                            cultureLanguage = attValue.Value;
                            break;
                        }
                    case "cultureRegion":
                        {
                            cultureRegion = attValue.Value;
                            break;
                        }
                    case "attribution":
                        {
                            attribution = attValue.Value;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Takes attribution before cultureLanguage and cultureRegion, while Read yields it last.
        /// With three string parameters in a row, a positional mix-up compiles without error.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_GeoProjectionType? projectionType, ST_GeoMappingLevel? viewedRegionType, string attribution, string cultureLanguage, string cultureRegion)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

            string attributeValue = null;
            string attributeName = null;
            // The nullable enums are written only when set. Each is turned into its attribute text
            // by GetEnumAttributeString on the underlying value.
            if (projectionType != null)
            {
                attributeName = "projectionType";
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_GeoProjectionType>(projectionType.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (viewedRegionType != null)
            {
                attributeName = "viewedRegionType";
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_GeoMappingLevel>(viewedRegionType.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            // The strings are skipped only when null. The order written is projectionType,
            // viewedRegionType, attribution, cultureLanguage, cultureRegion, and the element stays
            // open for the geocache child.
            if (attribution != null)
            {
                attributeName = "attribution";
                attributeValue = attribution;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (cultureLanguage != null)
            {
                attributeName = "cultureLanguage";
                attributeValue = cultureLanguage;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            if (cultureRegion != null)
            {
                attributeName = "cultureRegion";
                attributeValue = cultureRegion;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
        }
        #endregion //Internal Methods
        #endregion //Private methods

        #region ISupportSetProperty Members

        /// <summary>
        /// Only the GeoCache id is handled, and a value that is not a CT_GeoCache sets GeoCache to
        /// null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.GeoCache:
                    GeoCache = value as CT_GeoCache;
                    break;
            }
        }

        #endregion  // ISupportSetProperty Members

        #region Overridden Methods

        /// <summary>
        /// Returns the type name for the object
        /// </summary>
        /// <returns>Type name for the object</returns>
        public override string ToString()
        {
            Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }


        #endregion // Overridden Methods

    }
}
