/*
 * Models a protected range: a CT_Sqref range plus optional password, hash-algorithm fields, spin
 * count, name and security descriptor. Read collects the current element's attributes into out
 * parameters, keeping every text attribute verbatim and parsing only spinCount as an unsigned
 * integer. Write starts an element named elementName and writes each non-null argument back as an
 * attribute. Nothing is hashed or checked here; the values pass through as text. Sqref is only
 * stored by its property and is not touched by the static methods.
 */
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    using Excel2006 = Infragistics.Documents.Excel.Serialization.XLSX.Excel2006;

    internal class CT_ProtectedRange_SML2009
    {
        /// <summary>
        /// Cells covered by the protection; plain storage.
        /// </summary>
        private Excel2006.CT_Sqref sqrefField;
        private string passwordField;
        private string algorithmNameField;
        private string hashValueField;
        private string saltValueField;
        /// <summary>
        /// Null when the spinCount attribute is absent; otherwise a value from 0 to 4294967295.
        /// </summary>
        private uint? spinCountField;
        private string nameField;        
        private string securityDescriptorField;

        public CT_ProtectedRange_SML2009()
        {
        }

        public Excel2006.CT_Sqref Sqref
        {
            get
            {
                return this.sqrefField;
            }
            set
            {
                this.sqrefField = value;
            }
        }
        
        public string Password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }
       
        public string AlgorithmName
        {
            get
            {
                return this.algorithmNameField;
            }
            set
            {
                this.algorithmNameField = value;
            }
        }
       
        public string HashValue
        {
            get
            {
                return this.hashValueField;
            }
            set
            {
                this.hashValueField = value;
            }
        }
       
        public string SaltValue
        {
            get
            {
                return this.saltValueField;
            }
            set
            {
                this.saltValueField = value;
            }
        }
       
        public uint? SpinCount
        {
            get
            {
                return this.spinCountField;
            }
            set
            {
                this.spinCountField = value;
            }
        }
       
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
       
        public string SecurityDescriptor
        {
            get
            {
                return this.securityDescriptorField;
            }
            set
            {
                this.securityDescriptorField = value;
            }
        }

        /// <summary>
        /// All seven out parameters are set to null first, so an attribute missing from the element
        /// comes back as null.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out string password, out string algorithmName, out string hashValue, out string saltValue, out uint? spinCount, out string name, out string securityDescriptor)
        {
            password = null;
            algorithmName = null;
            hashValue = null;
            saltValue = null;
            spinCount = default(uint?);
            name = null;
            securityDescriptor = null;
            // Each known attribute name fills its own out parameter; other names are ignored.
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo qualifiedName = attribute.AttributeName;
                switch (qualifiedName.GetStrictQualifiedName(partManager.DocumentManager))
                {
					case "password":
						password = attribute.Value;
						break;
						case "algorithmName":
						algorithmName = attribute.Value;
						break;
						case "hashValue":
						hashValue = attribute.Value;
						break;
						case "saltValue":
						saltValue = attribute.Value;
						break;
						case "spinCount":
						// Parsed with the invariant culture, so "100000" gives 100000 on any
						// locale. Text that is empty, negative, non-numeric or above 4294967295
						// makes uint.Parse throw, and the exception propagates out of Read.
						spinCount = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
						case "name":
						name = attribute.Value;
						break;
						case "securityDescriptor":
						securityDescriptor = attribute.Value;
						break;
                }
            }
		}

		/// <summary>
		/// Every parameter is required, unlike the optional flags of other writers, so callers pass
		/// null for each attribute they want omitted. Attributes are written in parameter order,
		/// with name last.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, 
			string algorithmName, 
			string hashValue, 
			string password, 
			string saltValue, 
			string securityDescriptor, 
			uint? spinCount, 
			string name
            )
        {
            // The start tag must be written before the attributes that follow.
            partManager.XmlWriteManager.WriteStartElement(elementName);
            string tmpValue = null;
            string tmpName = null;
            // String attributes are written whenever they are non-null, so an empty string still
            // produces an attribute with empty text.
            if (algorithmName != null)
            {
				tmpName = "algorithmName";
				tmpValue = algorithmName;
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
            }
            if (hashValue != null)
            {
				tmpName = "hashValue";
				tmpValue = hashValue;
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
            }
            // The password text is written exactly as given; this method does no encoding or
            // hashing.
            if (password != null)
            {
				tmpName = "password";
				tmpValue = password;
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
            }
            if (saltValue != null)
            {
				tmpName = "saltValue";
				tmpValue = saltValue;
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
            }
            if (securityDescriptor != null)
            {
				tmpName = "securityDescriptor";
				tmpValue = securityDescriptor;
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
            }
            // A null spinCount is omitted; zero is a value and is written as "0".
            if (spinCount.HasValue)
            {
				tmpName = "spinCount";
				// Formatted with the invariant culture to match Read, so 100000 is written as
				// "100000" without group separators and parses back to the same value.
				tmpValue = spinCount.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
            }
            // Written last, after spinCount, matching the parameter order.
            if (name != null)
            {
				tmpName = "name";
				tmpValue = name;
				partManager.XmlWriteManager.WriteAttribute(tmpName, tmpValue);
            }
		}
	}
}
