/*
 * Reads and writes a style color element whose val attribute holds an ST_StyleColorVal, with child
 * color content handed to the inherited Group. Read builds the object from the current element's
 * attributes only. Save writes the element through ChartStyleUtils, appends the Group output, then
 * closes the innermost open element. SetProperty forwards property ids to that same Group.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
	#region CT_StyleColor Class

	internal class CT_StyleColor : CT_DMLColorBase, ISupportSetProperty
	{
		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="CT_StyleColor"/>.
		/// </summary>
		public CT_StyleColor()
		{
		}

		#endregion //Constructors	
    
		#region Properties

		#region Val

		/// <summary>
		/// Null when the val attribute was absent on read.
		/// </summary>
		public ST_StyleColorVal Val { get; set; }

		#endregion //Val	
    
		#endregion //Properties	
    
		#region Methods

		#region Read

		internal static CT_StyleColor Read(XmlPartManagerBase partManager)
		{
			ST_StyleColorVal val = null;

			// Only the val attribute is used and other attributes are skipped; if val appears more
			// than once, the last one wins.
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
                // get the qualified name info
                QualifiedNameInfo qInfo = attribute.AttributeName;

                // get the strict name for the attribute as it appears in the file
                string name = qInfo.GetStrictQualifiedName(partManager.DocumentManager);
				// Matching is an exact, case-sensitive comparison on the strict name.
				if (name == ChartStyleAttributes.val)
					{
                        // Parse never fails: unrecognized text is kept verbatim in Value3, so
                        // unusual input still round-trips.
                        val = ST_StyleColorVal.Parse(attribute.Value);
					}
			}

			CT_StyleColor result =
				new CT_StyleColor()
				{
					Val = val,
				};

			return result;
		} 

		#endregion //Read

		#region Abstract/Virtual Implementations

        #region Save

        public override void Save(
            XmlPartManagerBase partManager,
            WorkbookSaveManagerExcel2007 saveManager,
            XmlWriteManager writer)
		{
			ChartStyleUtils.Write_CT_StyleColor(
				partManager,
				ChartStyleElements.styleClr,
				Val);

			// Group output comes before WriteEndElement, so it is written inside the element begun
			// for styleClr.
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
			// Does nothing when Group is null.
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
			Type type = base.GetType();
			return type != null ? type.Name : base.ToString();
		} 

		#endregion //ToString

		#endregion //Methods	
	}

	#endregion //CT_StyleColor Class
}
