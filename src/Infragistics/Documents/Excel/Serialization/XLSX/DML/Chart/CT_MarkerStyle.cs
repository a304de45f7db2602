/*
 * Defines small chart elements that each carry one "val" attribute (marker style, marker size,
 * picture format, picture stack unit, data label position), plus a picture options container. The
 * value types have static Read and Write methods that work on the part manager's current XML
 * element rather than on an instance. Read walks the current element's attributes, compares each
 * attribute's strict qualified name to "val", converts that text, and otherwise leaves a fixed
 * default. Write opens the named element in the "c" prefix and writes the "val" attribute, but
 * does not close the element, so the caller must end it. CT_PictureOptions is filled instead
 * through SetProperty, like the other ISupportSetProperty element classes.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Globalization;	
	
/// <summary>
/// CT_MarkerStyle
///</summary>
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    // CT_MarkerStyle
    internal class CT_MarkerStyle
    {
        
        /// <summary>
        /// Marker symbol enum value; instances carry it, while Read and Write work with the bare
        /// enum.
        /// </summary>
        private Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_MarkerStyle valField;
        
        /// <summary>
        /// Val
        /// </summary>
        public Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_MarkerStyle Val
        {
            get
            {
                return this.valField;
            }
            set
            {
                this.valField = value;
            }
        }

        #region Internal Methods  
		
		#region Methods  
		
		#region Read  
		
		#region CT_MarkerStyle  
		
		/// <summary>
		/// Element 'CT_MarkerStyle' reader method
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out ST_MarkerStyle val)
		{ 
			// Enumerates the attributes of whichever element the read manager is currently
			// positioned on, so the caller must position it on the marker style element first.
			List<AttributeValue>.Enumerator attrEnumerator = partManager.XmlReadManager.CurrentElementAttributes.GetEnumerator();
			
			// Default when the element has no val attribute.
			val = ST_MarkerStyle.none;
			
			while (attrEnumerator.MoveNext())
			{
				AttributeValue attr = attrEnumerator.Current;
				
				QualifiedNameInfo qnInfo = attr.AttributeName;
				
				// Compares against the strict qualified form resolved through the document
				// manager, not the raw attribute name.
				string strictQN = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);
				
				switch(strictQN) 
				{
				#region val
					
				case "val":

					// Text that is not a known marker style falls back to none instead of
					// throwing.
					val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_MarkerStyle>(attr.Value, ST_MarkerStyle.none);

					
				break;
					
				#endregion //val
				}
			}
		}
		#endregion //CT_MarkerStyle
	
		#endregion //Read  

		#region Write  

		#region CT_MarkerStyle  
		
		/// <summary>
		/// Element 'CT_MarkerStyle' writer method
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, ST_MarkerStyle val)
		{ 
			// Starts the element and leaves it open.
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			
			string attributeValue = null;
			
			
			
			#region val
			{ 
				string attributeName = null;
				
				attributeName = "val";

				// Converts the enum back to the attribute text that ParseAttributeEnumValue reads.
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_MarkerStyle>(val);

				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //val
		}
		#endregion //CT_MarkerStyle
	
		#endregion //Write  
	
		#endregion //Methods  
		
		#endregion //Internal Methods
		
		#region Object Overrides  
		
		#region ToString
		/// <summary>
		/// Returns the name of the type.
		/// </summary>
		public override string ToString()
		{
			System.Type t = this.GetType();
			if (null == t) 
			return base.ToString();
			return t.Name;
		}
		
		#endregion // ToString
		
		#endregion //Object Overrides
	}
	
	
	
	// CT_MarkerSize
	internal class CT_MarkerSize {
        /// <summary>
        /// Marker size constant of 5, available to callers.
        /// </summary>
        internal const byte DefaultVal = 5;
		private byte valField;
		public byte Val
		{
			get
			{
				return this.valField;
			}
			set
			{
				this.valField = value;
			}
		}

		#region Internal Methods

		#region Methods

		#region Read

		#region CT_MarkerSize

		/// <summary>
		/// Element 'CT_MarkerSize' reader method
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out byte val)
		{
			List<AttributeValue>.Enumerator attrEnumerator = partManager.XmlReadManager.CurrentElementAttributes.GetEnumerator();

			// Stays 0 when no val attribute is present.
			val = 0;

			while (attrEnumerator.MoveNext())
			{
				AttributeValue attr = attrEnumerator.Current;

				QualifiedNameInfo qnInfo = attr.AttributeName;

				string strictQN = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);

				switch (strictQN)
				{
					#region val

					case "val":

						// Parsed with the invariant culture, so "12" gives 12 in any locale. Text
						// outside 0 to 255 throws OverflowException, and non-numeric text throws
						// FormatException.
						val = byte.Parse(attr.Value, CultureInfo.InvariantCulture);

						break;

					#endregion //val
				}
			}
		}
		#endregion //CT_MarkerSize

		#endregion //Read

		#region Write

		#region CT_MarkerSize

		/// <summary>
		/// Element 'CT_MarkerSize' writer method
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, byte val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");

			string attributeValue = null;

			#region val
			{
				string attributeName = null;

				attributeName = "val";

				// Invariant formatting keeps the written number locale-independent, so 7 is
				// written as "7".
				attributeValue = val.ToString(CultureInfo.InvariantCulture);

				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //val
		}
		#endregion //CT_MarkerSize

		#endregion //Write

		#endregion //Methods

		#endregion //Internal Methods

		#region Object Overrides

		#region ToString
		/// <summary>
		/// Returns the name of the type.
		/// </summary>
		public override string ToString()
		{
			System.Type t = this.GetType();
			if (null == t)
				return base.ToString();
			return t.Name;
		}

		#endregion // ToString

		#endregion //Object Overrides
	}
	
    
    // CT_PictureOptions
    internal class CT_PictureOptions : ISupportSetProperty
    {
        
        /// <summary>
        /// Each of these stays null when its element is absent.
        /// </summary>
        private Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean applyToFrontField;
        
        private Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean applyToSidesField;
        
        private Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean applyToEndField;

        private Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureFormat pictureFormatField;

        private Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PictureStackUnit pictureStackUnitField;
        
        public CT_PictureOptions() {
        }
        
        /// <summary>
        /// ApplyToFront
        ///<para />(Apply To Front)
        ///</summary>
        public Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean ApplyToFront {
        get {
                return this.applyToFrontField;
            }
        set {
                this.applyToFrontField = value;
            }
        }
        
        /// <summary>
        /// ApplyToSides
        ///<para />(Apply To Sides)
        ///</summary>
        public Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean ApplyToSides {
        get {
                return this.applyToSidesField;
            }
        set {
                this.applyToSidesField = value;
            }
        }
        
        /// <summary>
        /// ApplyToEnd
        ///<para />(Apply To End)
        ///</summary>
        public Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean ApplyToEnd {
        get {
                return this.applyToEndField;
            }
        set {
                this.applyToEndField = value;
            }
        }

        /// <summary>
        /// PictureFormat
        ///<para />(Picture Format)
        ///</summary>
        public CT_PictureFormat PictureFormat
        {
            get
            {
                return this.pictureFormatField;
            }
            set
            {
                this.pictureFormatField = value;
            }
        }

        /// <summary>
        /// PictureStackUnit
        ///<para />(PictureStackUnit)
        ///</summary>
        public CT_PictureStackUnit PictureStackUnit
        {
            get
            {
                return this.pictureStackUnitField;
            }
            set
            {
                this.pictureStackUnitField = value;
            }
        }
        
        /// <summary>
        /// Used to set a property value on this object, (caller will not know the name of the property being set.)
        /// </summary>
        /// <param name="propId">Element/Attribute identifier</param>
        /// <param name="value">Property value</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Each case stores the value with "as", so a value of the wrong type becomes null. Ids
            // with no case are ignored.
            switch(propId)
            {
                case ElementPropertyIds.ApplyToEnd:
                    this.ApplyToEnd = value as CT_Boolean;
                    break;
                    
                case ElementPropertyIds.ApplyToFront:
                    this.ApplyToFront = value as CT_Boolean;
                    break;
                    
                case ElementPropertyIds.ApplyToSides:
                    this.ApplyToSides = value as CT_Boolean;
                    break;

                case ElementPropertyIds.PictureFormat:
                    this.PictureFormat = value as CT_PictureFormat;
                    break;

                case ElementPropertyIds.PictureStackUnit:
                    this.PictureStackUnit = value as CT_PictureStackUnit;
                    break;                            
            }
        }
        
        /// <summary>
        /// Returns the name of the type.
        /// </summary>
        public override string ToString()
        {
            System.Type t = this.GetType();
            if (null == t) 
                return base.ToString();
            
            return t.Name;
		}
    }
    
	
	// CT_PictureFormat
    internal class CT_PictureFormat
    {
        
        /// <summary>
        /// Picture format enum value; Read and Write work with the bare enum.
        /// </summary>
        private Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_PictureFormat valField;
        
        /// <summary>
        /// Val
        /// </summary>
        public Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_PictureFormat Val {
        get {
                return this.valField;
            }
        set {
                this.valField = value;
            }
        }

        #region Internal Methods  
		
		#region Methods  
		
		#region Read  
        
        #region CT_PictureFormat  
		
		/// <summary>
		/// Element 'CT_PictureFormat' reader method
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out ST_PictureFormat val)
		{ 
			List<AttributeValue>.Enumerator attrEnumerator = partManager.XmlReadManager.CurrentElementAttributes.GetEnumerator();
			
            // Default when no val attribute is present.
            val = ST_PictureFormat.stretch;
			
			while (attrEnumerator.MoveNext())
			{
				AttributeValue attr = attrEnumerator.Current;
				
				QualifiedNameInfo qnInfo = attr.AttributeName;
				
				string strictQN = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);
				
				switch(strictQN) 
				{
				#region val
					
				case "val":

                        // Unrecognised text also falls back to stretch instead of throwing.
                        val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PictureFormat>(attr.Value, ST_PictureFormat.stretch);

					
				break;
					
				#endregion //val
				}
			}
		}
        #endregion //CT_PictureFormat
				
		#endregion //Read  
        
		#region Write  
		
		#region CT_PictureFormat  
		
		/// <summary>
		/// Element 'CT_PictureFormat' writer method
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, ST_PictureFormat val)
		{ 
			// Starts the element and leaves it open for the caller to close.
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			
			string attributeValue = null;
			
			
			
			#region val
			{ 
				string attributeName = null;
				
				attributeName = "val";

                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PictureFormat>(val);
				
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //val
		}
        #endregion //CT_PictureFormat
				
		#endregion //Write  
		
		#endregion //Methods  
		
		#endregion //Internal Methods
		
		#region Object Overrides  

		#region ToString
		/// <summary>
		/// Returns the name of the type.
		/// </summary>
		public override string ToString()
		{
			System.Type t = this.GetType();
			if (null == t) 
			return base.ToString();
			return t.Name;
		}
		
		#endregion // ToString
		
		#endregion //Object Overrides
    }
    



	// CT_PictureStackUnit
    internal class CT_PictureStackUnit {
        
        /// <summary>
        /// Picture stack unit as a double.
        /// </summary>
        private double valField;
        
        /// <summary>
        /// Val
        /// </summary>
        public double Val {
        get {
                return this.valField;
            }
        set {
                this.valField = value;
            }
        }

        #region Internal Methods

        #region Methods

        #region Read

        #region CT_PictureStackUnit

        /// <summary>
        /// Element 'CT_PictureStackUnit' reader method
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out double val)
        {
            List<AttributeValue>.Enumerator attrEnumerator = partManager.XmlReadManager.CurrentElementAttributes.GetEnumerator();

            // Stays 0.0 when no val attribute is present.
            val = 0.0;

            while (attrEnumerator.MoveNext())
            {
                AttributeValue attr = attrEnumerator.Current;

                QualifiedNameInfo qnInfo = attr.AttributeName;

                string strictQN = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (strictQN)
                {
                    #region val

                    case "val":

                        // Parsed with the invariant culture, so "2.5" gives 2.5 regardless of
                        // locale. Non-numeric text throws FormatException.
                        val = double.Parse(attr.Value, CultureInfo.InvariantCulture);


                        break;

                    #endregion //val
                }
            }
        }
        #endregion //CT_PictureStackUnit

        #endregion //Read

        #region Write

        #region CT_PictureStackUnit

        /// <summary>
        /// Element 'CT_PictureStackUnit' writer method
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, double val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");

            string attributeValue = null;

            #region val
            {
                string attributeName = null;

                attributeName = "val";

                // Round-trip "R" format writes enough digits for the text to parse back to the
                // same double; for example, 0.1 is written as "0.1".
                attributeValue = val.ToString("R", CultureInfo.InvariantCulture);

                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
            #endregion //val
        }
        #endregion //CT_PictureStackUnit

        #endregion //Write

        #endregion //Methods

        #endregion //Internal Methods

        #region Object Overrides

        #region ToString
        /// <summary>
        /// Returns the name of the type.
        /// </summary>
        public override string ToString()
        {
            System.Type t = this.GetType();
            if (null == t)
                return base.ToString();
            return t.Name;
        }

        #endregion // ToString

        #endregion //Object Overrides
    }




	// CT_DLblPos
    internal class CT_DLblPos {
        
        /// <summary>
        /// Data label position enum value; Read and Write work with the bare enum.
        /// </summary>
        private Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_DLblPos valField;
        
        /// <summary>
        /// Val
        /// </summary>
        public Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.ST_DLblPos Val {
        get {
                return this.valField;
            }
        set {
                this.valField = value;
            }
        }

        #region Internal Methods  
		
		#region Methods  
		
		#region Read  
        
        #region CT_DLblPos  
		
		/// <summary>
		/// Element 'CT_DLblPos' reader method
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out ST_DLblPos val)
		{ 
			List<AttributeValue>.Enumerator attrEnumerator = partManager.XmlReadManager.CurrentElementAttributes.GetEnumerator();
			
            // Default when no val attribute is present.
            val = ST_DLblPos.bestFit;
			
			while (attrEnumerator.MoveNext())
			{
				AttributeValue attr = attrEnumerator.Current;
				
				QualifiedNameInfo qnInfo = attr.AttributeName;
				
				string strictQN = qnInfo.GetStrictQualifiedName(partManager.DocumentManager);
				
				switch(strictQN) 
				{
				#region val
					
				case "val":

                        // Unrecognised text falls back to bestFit as well.
                        val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DLblPos>(attr.Value, ST_DLblPos.bestFit);

					
				break;
					
				#endregion //val
				}
			}
		}
        #endregion //CT_DLblPos
				
		#endregion //Read  

		#region Write  
		
		#region CT_DLblPos  
		
		/// <summary>
		/// Element 'CT_DLblPos' writer method
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, ST_DLblPos val)
		{ 
			// Starts the element and leaves it open.
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			
			string attributeValue = null;
			
			
			
			#region val
			{ 
				string attributeName = null;
				
				attributeName = "val";

                // Inverse of the ParseAttributeEnumValue call in Read.
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_DLblPos>(val);
				
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //val
		}
        #endregion //CT_DLblPos
				
		#endregion //Write  
		
		#endregion //Methods  
		
		#endregion //Internal Methods
		
		#region Object Overrides  

		#region ToString
		/// <summary>
		/// Returns the name of the type.
		/// </summary>
		public override string ToString()
		{
			System.Type t = this.GetType();
			if (null == t) 
			return base.ToString();
			return t.Name;
		}
		
		#endregion // ToString
		
		#endregion //Object Overrides
    }
}
