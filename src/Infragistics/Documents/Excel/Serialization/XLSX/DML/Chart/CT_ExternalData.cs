/*
 * Carries a chart's external-data element: a relationship id and an auto-update flag. The static
 * Read pulls both from the current element's attributes into out parameters. Write emits the
 * element with only the relationship id. SetProperty lets the loader store a parsed autoUpdate
 * child as a CT_Boolean. The instance properties and the static helpers share no state, so callers
 * move values between them.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_ExternalData

	/// <summary>
	/// External Data Relationship Element
	/// </summary>
	internal class CT_ExternalData : ISupportSetProperty
	{
		#region — Contructor —

		// Default constructor
		public CT_ExternalData()
		{

		}

		#endregion

		#region — Public Properties —

		/// <summary>
		/// Auto Update
		/// </summary>
		public CT_Boolean AutoUpdate
		{
			get
			{
				return this.autoUpdateField;
			}
			set
			{
				this.autoUpdateField = value;
			}
		}

		/// <summary>
		/// Relationship Id
		/// </summary>
		public string Id
		{
			get
			{
				return this.idField;
			}
			set
			{
				this.idField = value;
			}
		}

		#endregion // Public Properties

		#region Internal Methods

		#region Read

		/// <summary>
		/// Read the attributes from the current element
		/// </summary>
		/// <param name="autoUpdate">Output Auto Update attribute</param>
		/// <param name="id">Output Relationship id attribute</param>
		internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out Nullable<bool> autoUpdate, out string id)
		{
			// Both outputs start null, so an absent attribute is reported as null rather than as
			// false or an empty string.
			autoUpdate = null;
			id = null;

			foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = attributeValue.AttributeName;
				// Names are compared with their namespace URI prepended, so id matches only in the
				// relationships namespace; `continue` moves straight to the next attribute, and
				// unmatched attributes are skipped.
				switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "http://schemas.openxmlformats.org/officeDocument/2006/relationships:id":
						id = attributeValue.Value;
						continue;
					case "http://purl.oclc.org/ooxml/drawingml/chart/autoUpdate":
						// The flag stays null unless this attribute is present.
						autoUpdate = ST_OnOff.ParseBool(attributeValue.Value);
						continue;
				}
			}
		}
				

		#endregion // Read

		#region Write

		/// <summary>
		/// Writes the start element with the c prefix and the relationship id attribute; the
		/// auto-update flag is not written here, and the element is left open.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, string id)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			string attributeValue = null;
			string attributeName = null;
			// A null id yields an element with no attributes at all.
			if (id != null)
			{
				attributeName = "http://schemas.openxmlformats.org/officeDocument/2006/relationships:id";
				attributeValue = id;
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
		} 

		#endregion // Write

		#endregion // Internal Methods

		#region — ToString() —

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		public override string ToString()
		{
			Type thisType = this.GetType();
			return thisType != null ? thisType.Name : base.ToString();
		}

		#endregion // ToString()

		#region — ISupportSetProperty —

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				// Only the AutoUpdate id is handled and every other id is ignored; a value that is
				// not a CT_Boolean sets AutoUpdate to null.
				case ElementPropertyIds.AutoUpdate:
					this.AutoUpdate = value as CT_Boolean;
					break;
			}
		} 

		#endregion

		#region — Private Properties —

		#region AutoUpdate

		private CT_Boolean autoUpdateField;

		#endregion // AutoUpdate

		#region Id

		/// <summary>
		/// Holds the relationship id; nothing in this class fills it, since Read returns the id
		/// through an out parameter.
		/// </summary>
		private string idField;

		#endregion	// Id

		#endregion	// — Private Properties —
	}

	#endregion	// CT_ExternalData
}
