/*
 * Reads and writes the DrawingML blip fill element. Read builds an instance from the dpi and
 * rotWithShape attributes of the current element. Save calls Write to open the element and write
 * those attributes, then writes the blip, the source rectangle and the fill-mode group as
 * children, then closes the element. SetProperty keeps the Blip id here and passes every other id
 * on to the group.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// CT_BlipFillProperties_DML
	/// </summary>
	internal class CT_BlipFillProperties_DML : CT_BlipFillPropertiesBase, ISaveToXLSX, ISupportSetProperty
	{
		/// <summary>
		/// Stays null until the Group getter is first read.
		/// </summary>
		private EG_FillModeProperties _group;

		#region Constructors

		public CT_BlipFillProperties_DML()
		{
		}

		#endregion // Constructors

		#region public properties
		public CT_Blip_DML Blip { get; set; }
		public EG_FillModeProperties Group
		{
			get
			{
				// Because the getter creates the group on first access, Group is never null once
				// read, and reading it allocates.
				if(_group == null)
					_group = new EG_FillModeProperties();

				return _group;
			}
		}
		#endregion // public properties

		#region ISupportSetProperty members
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Any id other than Blip goes to the group, which is created if needed, even when the
			// group does not handle that id.
			if (propId == ElementPropertyIds.Blip)
				this.Blip = value as CT_Blip_DML;
			else
				this.Group.SetProperty(propId, value);
		}
		#endregion // ISupportSetProperty members

		#region Read/Write methods
		/// <summary>
		/// Only attributes are read here. Unknown names are ignored, and a missing attribute leaves
		/// its property null. UInt32.Parse throws on a non-numeric or negative dpi such as "-1".
		/// </summary>
		public static CT_BlipFillProperties_DML Read(XmlPartManagerBase pm)
		{
			var dpi = (System.UInt32?)null;
			var rotWithShape = (System.Boolean?)null;
			foreach (var attrValue in pm.XmlReadManager.CurrentElementAttributes)
			{
				var qName = attrValue.AttributeName.GetStrictQualifiedName(pm.DocumentManager);
				switch (qName)
				{
					case "dpi":
						dpi = System.UInt32.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;
					case "rotWithShape":
						rotWithShape = ST_OnOff.ParseBool(attrValue.Value);
						break;
				}
			}
			var instance = new CT_BlipFillProperties_DML()
			{
				Dpi = dpi,
				RotWithShape = rotWithShape,
			};

			return instance;
		}

		public static void Write(
			XmlPartManagerBase partManager,
			string elementName,
			 System.UInt32? dpi = null ,
			 System.Boolean? rotWithShape = null )
		{
			// The element is opened with the "a" prefix and left open so child elements can
			// follow. Save closes it at the end.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");

			string attrValue = null;
			string attrName = null;

			if (dpi.HasValue)
			{
				attrName = "dpi";
				attrValue = dpi.Value.ToString(CultureInfo.CurrentCulture);

				partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
			}

			if (rotWithShape.HasValue)
			{
				attrName = "rotWithShape";
				attrValue = ST_OnOff.ToString(rotWithShape.Value);

				partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
			}

			
		}
		#endregion // Read/Write methods

		#region Save implementation
		/// <summary>
		/// Saves the CT_BlipFillProperties_DML.
		/// </summary>
		/// <param name="partManager">The parts manager.</param>
		/// <param name="saveManager">The save manager.</param>
		/// <param name="writer">The writer used to write the contents of the xml file.</param>
		/// <param name="elementName">The name of the element in the xml file.</param>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// Attributes must be written before any child element, so Write runs first.
			Write(partManager, elementName, this.Dpi, this.RotWithShape);

			if (this.Blip != null)
				this.Blip.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/blip");

			if (this.SrcRect != null)
				DMLUtils.Write_CT_RelativeRect(partManager, this.SrcRect, "http://purl.oclc.org/ooxml/drawingml/main/srcRect");

			// This check always passes, since the getter never returns null.
			if (this.Group != null)
				Group.Save(partManager, saveManager, writer, elementName);

			writer.WriteEndElement();
		}

		string ISaveToXLSX.ElementName
		{
			get { return "http://purl.oclc.org/ooxml/drawingml/main/blipFill"; }
		}

		/// <summary>
		/// Proxy method to enable saving from the interface.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="writer">The writer object.</param>
		/// <param name="elementName">Name of the element.</param>
		/// <param name="saveManager">The save manager.</param>
		void ISaveToXLSX.Save(XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager)
		{
			// A save manager of any other type reaches Save as null.
			Save(partManager, saveManager as WorkbookSaveManagerExcel2007, writer, elementName);
		}

		#endregion // Save implementation
	}
}
