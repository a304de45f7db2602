/*
 * Carries the four attributes of a protected-range element and moves them to and from XML through
 * two static methods. Read walks the current element's attributes and returns each known one
 * through an out parameter, leaving null for any that is absent; attributes with other names are
 * skipped. Write opens the element and emits attributes only for non-null arguments, in the order
 * password, securityDescriptor, name, sqref. Both methods are static and never touch the instance
 * properties. Write does not close the element it starts, so the caller must end it.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Diagnostics.CodeAnalysis;
using DML = Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Excel2007 = Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	[CLSCompliant( false )]
	internal class CT_ProtectedRange
	{
		#region Par1

		#region Construction and Destruction
		#region Constructor

		public CT_ProtectedRange()
		{
		}

		#endregion Constructor

		#endregion Construction and Destruction

		#region Password

		public string Password
		{
			get;
			set;
		}

		#endregion Password

		#region Sqref

		public ST_Sqref Sqref
		{
			get;
			set;
		}

		#endregion Sqref

		#region Name

		public string Name
		{
			get;
			set;
		}

		#endregion Name

		#region SecurityDescriptor

		public string SecurityDescriptor
		{
			get;
			set;
		}

		#endregion SecurityDescriptor

		#endregion Par1

		#region Construction and Destruction

		#region Read

		/// <summary>
		/// Reads an instance of this object.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="password">Optional.</param>
		/// <param name="sqref">Required. </param>
		/// <param name="name">Optional.</param>
		/// <param name="securityDescriptor">Optional.</param>
		internal static void Read(
			XmlPartManagerBase partManager,
			out string password,
			out ST_Sqref sqref,
			out string name,
			out string securityDescriptor )
		{
			// Every out value starts as null so that an attribute missing from the element reads
			// back as null.
			password = null;
			sqref = null;
			name = null;
			securityDescriptor = null;

			// Parse attributes
			foreach ( AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes )
			{
				var qualifiedNameInfo = attr.AttributeName;
				// Each name is resolved through the document manager into its strict qualified
				// form before matching, so the case labels compare against that form.
				string attrName = qualifiedNameInfo.GetStrictQualifiedName( partManager.DocumentManager );
				switch ( attrName )
				{
					case "password":
						password = attr.Value;
						break;
					case "sqref":
						// Unlike the other three attributes, the sqref text is parsed into an
						// ST_Sqref here rather than kept as a string.
						sqref = ST_Sqref.Parse( attr.Value );
						break;
					case "name":
						name = attr.Value;
						break;
					case "securityDescriptor":
						securityDescriptor = attr.Value;
						break;
				}
			}
		}
		#endregion Read

		#region Write

		/// <summary>
		/// Writes an instance of this object.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="elementName">The element name of the content that will be written.</param>
		/// <param name="password">Optional.</param>
		/// <param name="securityDescriptor">Optional.</param>
		/// <param name="name">Optional.</param>
		/// <param name="sqref">Required. </param>
		internal static void Write(
			XmlPartManagerBase partManager,
			string elementName,
			string password,
			string securityDescriptor,
			string name,
			ST_Sqref sqref )
		{
			// Write start element
			partManager.XmlWriteManager.WriteStartElement( elementName );

			string value = null;
			string attrName = null;

			// Write optional attributes
			if ( password != null )
			{
				attrName = "password";
				value = password;
				partManager.XmlWriteManager.WriteAttribute( attrName, value );
			}

			// Write optional attributes
			if ( securityDescriptor != null )
			{
				attrName = "securityDescriptor";
				value = securityDescriptor;
				partManager.XmlWriteManager.WriteAttribute( attrName, value );
			}

			// Write optional attributes
			if ( name != null )
			{
				attrName = "name";
				value = name;
				partManager.XmlWriteManager.WriteAttribute( attrName, value );
			}

			// Write optional attributes
			if ( sqref != null )
			{
				// Although sqref is marked required, a null value only omits the attribute; the
				// element is still written without it.
				attrName = "sqref";
				value = sqref.ToXLSX();
				partManager.XmlWriteManager.WriteAttribute( attrName, value );
			}
		}
		#endregion Write

		#endregion Construction and Destruction

		#region ToString

		public override string ToString()
		{
			// Returns only the type name, so every instance prints the same text whatever its
			// attribute values are.
			Type type = this.GetType();
			if ( type == null )
				return base.ToString();

			return type.Name;
		}

		#endregion ToString
	}
}
