/*
 * Writes a color style variation element and hands its content and property updates to the
 * inherited Group. Save opens the element, lets Group write its children, then closes the element.
 * SetProperty forwards to that same Group, so Group must be set beforehand for either to do more
 * than produce an empty element.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
	#region CT_ColorStyleVariation Class

	internal class CT_ColorStyleVariation : CT_DMLColorBase, ISupportSetProperty
	{
		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="CT_ColorStyleVariation"/>.
		/// </summary>
		public CT_ColorStyleVariation()
		{
		}

		#endregion //Constructors	
        
		#region Methods

		#region Abstract/Virtual Implementations

		#region Save

		public override void Save(
            XmlPartManagerBase partManager,
            WorkbookSaveManagerExcel2007 saveManager,
            XmlWriteManager writer)
		{
            // Opens the variation element under the "cs" prefix before any child content is
            // written.
            writer.WriteStartElement(ChartStyleElements.variation, "cs");

			// With no Group the element is written empty, and WriteEndElement below still runs, so
			// the start element is always closed.
			if (null != this.Group)
				this.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		} 

		#endregion //Save

		#endregion // Abstract/Virtual Implementations

		#region ISupportSetProperty Members

		/// <summary>
		/// Sets the value for the specified property id.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Property ids are ignored when no Group exists.
			if (null != this.Group)
				this.Group.SetProperty(propId, value);
		}

		#endregion //ISupportSetProperty Members

		#region ToString

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Returns the runtime type name, so a subclass reports its own name.
			Type type = base.GetType();
			return type != null ? type.Name : base.ToString();
		} 

		#endregion //ToString

		#endregion //Methods	
    
	}

	#endregion //CT_ColorStyleVariation Class
}
