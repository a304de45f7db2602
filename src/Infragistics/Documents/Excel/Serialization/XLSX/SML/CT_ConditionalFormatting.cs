using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using DML = Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Excel2007 = Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	/// <summary>
	/// A conditional formatting block: the cell ranges in sqref plus the rules that apply to them.
	/// </summary>
	[CLSCompliant( false )]
	internal class CT_ConditionalFormatting : ISupportSetProperty
	{
		#region Par1

		#region Constructor

		public CT_ConditionalFormatting()
		{
			// The list is created here and its setter is private, so SetProperty can append rules
			// without a null check.
			this.CfRule = new List<CT_CfRule>();
		}

		#endregion Constructor

		#region CfRule

		public List<CT_CfRule> CfRule
		{
			get;
			private set;
		}

		#endregion CfRule

		#region ExtLst

		public CT_ExtensionList ExtLst
		{
			get;
			set;
		}

		#endregion ExtLst

		#region Pivot

		internal const bool DefaultPivot = false;

		public bool Pivot
		{
			get;
			set;
		}

		#endregion Pivot

		#region Sqref

		public ST_Sqref Sqref
		{
			get;
			set;
		}

		#endregion Sqref

		#endregion Par1

		#region Construction and Destruction

		#region Read

		/// <summary>
		/// Reads an instance of this object.
		/// </summary>
		/// <param name="partManager"></param>
		/// <param name="pivot">Optional. Attribute is omitted for worksheets before SpreadsheetML 2009/9/main; A PivotTable or Slicer is generated on load only if the conditional formatting has its pivot attribute set to true.
		/// If the Reader application supports PivotTable timelines, and pivot is true, an association with PivotTable timelines is generated on load.</param>
		/// <param name="sqref">Required. </param>
		internal static void Read( XmlPartManagerBase partManager, out bool pivot, out ST_Sqref sqref )
		{
			// Attributes that are absent keep these values: pivot false and sqref null.
			pivot = false;
			sqref = null;

			// Parse attributes
			foreach ( AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes )
			{
				var qualifiedNameInfo = attr.AttributeName;
				string attrName = qualifiedNameInfo.GetStrictQualifiedName( partManager.DocumentManager );
				switch ( attrName )
				{
					case "pivot":
						// ST_OnOff.ParseBool turns the attribute text into a bool.
						pivot = ST_OnOff.ParseBool( attr.Value );
						break;
					case "sqref":
						sqref = ST_Sqref.Parse( attr.Value );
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
		/// <param name="pivot">Optional. Attribute is omitted for worksheets before SpreadsheetML 2009/9/main; A PivotTable or Slicer is generated on load only if the conditional formatting has its pivot attribute set to true.
		/// If the Reader application supports PivotTable timelines, and pivot is true, an association with PivotTable timelines is generated on load.</param>
		/// <param name="sqref">Required. </param>
		internal static void Write(
			XmlPartManagerBase partManager,
			string elementName,
			bool pivot,
			ST_Sqref sqref )
		{
			// Write start element
			partManager.XmlWriteManager.WriteStartElement( elementName );

			string value = null;
			string attrName = null;
			// Write optional attributes
			attrName = "pivot";
			// pivot is written every time, including when it is false, even though the comment
			// calls it optional.
			value = ST_OnOff.ToString( pivot );
			partManager.XmlWriteManager.WriteAttribute( attrName, value );

			// Write optional attributes
			if ( sqref != null )
			{
				attrName = "sqref";
				value = sqref.ToXLSX();
				partManager.XmlWriteManager.WriteAttribute( attrName, value );
			}
		}
		#endregion Write

		#endregion Construction and Destruction

		#region ISuportSetProperty Members

		public void SetProperty( ElementPropertyIds propId, object value )
		{
			switch ( propId )
			{
				case ElementPropertyIds.CfRule:
					// Rules are appended in the order they are read, which keeps their order in
					// the file. A value that is not a CT_CfRule is added as null.
					this.CfRule.Add( value as CT_CfRule );
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_ExtensionList;
					break;
			}
		}

		#endregion ISuportSetProperty Members

		#region ToString

		public override string ToString()
		{
			Type type = this.GetType();
			if ( type == null )
				return base.ToString();

			return type.Name;
		}

		#endregion ToString
	}
}
