/*
 * Holds a DrawingML text body while a workbook part is read and written: each parsed child reaches
 * SetProperty, which keeps the body properties, the list style and the paragraphs, and Save later
 * writes them back as one element. Paragraphs are kept and written in the order they were added.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System.Collections.Generic;
	using Infragistics.Documents.OfficeOpenXml.Core;

	internal class CT_TextBody_DML : ISupportSetProperty
	{
		#region Member Variables
		/// <summary>
		/// Created on first read of P, so callers never receive a null list.
		/// </summary>
		private List<CT_TextParagraph_DML> _p;
		#endregion //Member Variables

		#region Constructor
		public CT_TextBody_DML()
		{
		}
		#endregion //Constructor

		#region Properties

		#region BodyPr
		/// <summary>
		/// Gets/sets the BodyPr value.
		/// </summary>
		public CT_TextBodyProperties_DML BodyPr
		{
			get;
			set;
		}
		#endregion //BodyPr

		#region LstStyle
		/// <summary>
		/// Gets/sets the LstStyle value.
		/// </summary>
		public CT_TextListStyle_DML LstStyle
		{
			get;
			set;
		}
		#endregion //LstStyle

		#region P

		/// <summary>
		/// Returns the P value.
		/// </summary>
		public List<CT_TextParagraph_DML> P
		{
			get
			{
				if (this._p == null)
					this._p = new List<CT_TextParagraph_DML>();

				return this._p;
			}
		}
		#endregion //P

		#endregion Properties

		#region ISupportSetProperty Members

		/// <summary>
		/// Any other property id is ignored; because the casts use as, a value of another type is
		/// stored as null, and a second BodyPr or LstStyle replaces the first.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.BodyPr:
					this.BodyPr = value as CT_TextBodyProperties_DML;
					break;

				case ElementPropertyIds.LstStyle:
					this.LstStyle = value as CT_TextListStyle_DML;
					break;

				case ElementPropertyIds.P:
					this.P.Add(value as CT_TextParagraph_DML);
					break;
			}
		}

		#endregion

		#region Save
		/// <summary>
		/// Writes the start tag, then bodyPr, lstStyle and each paragraph in list order, then
		/// closes the tag; the caller supplies the element name, so the same code serves any
		/// element of this shape.
		/// </summary>
		public void Save(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, null);

			if(this.BodyPr != null)
				this.BodyPr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bodyPr");

			if(this.LstStyle != null)
				this.LstStyle.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lstStyle");


			// Reading P creates the list when needed, so this test always passes and a body
			// without paragraphs writes no p elements.
			if (this.P != null)
			{
				foreach (var listItem in this.P)
				{
					listItem.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/p");
				}
			}




			writer.WriteEndElement();
		}
		#endregion // Save
	}
}
