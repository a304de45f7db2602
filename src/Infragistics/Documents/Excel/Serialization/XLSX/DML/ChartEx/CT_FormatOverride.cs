namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	using System;
	using System.Collections.Generic;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
	using System.Globalization;
	
	/// <summary>
	/// Defines the FormatOverride Class.
	/// </summary>
	/// <remarks>
	/// <para>This is a complex type.</para>
	/// </remarks>
	internal class CT_FormatOverride : ISupportSetProperty
	{
		#region Private Members

		private uint idxField;


		#endregion

		/// <summary>
		/// ExtLst is created up front so SetProperty can append to it without a null check.
		/// </summary>
		public CT_FormatOverride()
		{
			this.ExtLst = new List<CT_Extension>();
		}

		#region Public Properties

		/// <summary>
		/// Gets/Sets the value of the SpPr element.
		/// </summary>
		public CT_ShapeProperties_DML SpPr
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the value of the ExtLst element.
		/// </summary>
		public List<CT_Extension> ExtLst
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets/Sets the value of the idx property.
		/// </summary>
		public uint Idx
		{
			get
			{
				return this.idxField;
			}
			set
			{
				this.idxField = value;
			}
		}


		#endregion

		#region Read/Write

		/// <summary>
		/// An absent idx attribute reads as 0, the same as an explicit idx="0".
		/// </summary>
		internal static void Read(
			XmlPartManagerBase partManager
			, out uint idx
			)
		{
			idx = 0;

			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string strictAttrName = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (strictAttrName)
				{
					case "idx":
					{
						// A negative or non-numeric idx throws instead of being defaulted.
						idx = uint.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					}
				}
			}
		}

		/// <summary>
		/// idx is always written; the element stays open so the caller can add spPr and extLst
		/// children.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, uint idx )
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string szAttr = null;
			string attrName = null;

			attrName = "idx";
			szAttr = idx.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);
		}

		#endregion

		#region ISupportSetProperty Members

			/// <summary>
			/// Shape properties replace any earlier value, while extension entries accumulate;
			/// other ids are ignored.
			/// </summary>
			public void SetProperty(ElementPropertyIds propId, object value)
			{
				switch (propId)
				{
					case ElementPropertyIds.ExtLst:
					{
						this.ExtLst.Add(value as CT_Extension);
						break;
					}
					case ElementPropertyIds.SpPr:
					{
						this.SpPr = value as CT_ShapeProperties_DML;
						break;
					}

				}
			}

		#endregion

		#region Overrides/Operators

		/// <summary>
		/// Returns the string representation of this type.
		/// </summary>
		/// <returns>The string represenatoion</returns>
		public override string ToString()
		{
			Type type = this.GetType();
			if (type != null)
				return type.Name;
			else
				return base.ToString();
		}


		#endregion

	}
}
