namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	using System;
	using System.Collections.Generic;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
	
	/// <summary>
	/// Defines the LegendEx Class.
	/// </summary>
	/// <remarks>
	/// <para>This is a complex type.</para>
	/// </remarks>
	internal class CT_LegendEx : ISupportSetProperty
	{
		#region Constants
		
			/// <summary>
			/// =false
			/// </summary>
			internal const bool DefaultOverlay = false;

			/// <summary>
			/// =ctr
			/// </summary>
			internal const ST_PosAlign DefaultAlign = ST_PosAlign.ctr;

			/// <summary>
			/// =r
			/// </summary>
			internal const ST_SidePos DefaultPos = ST_SidePos.r;

		#endregion

		#region Private Members

		private ST_SidePos? posField;

		private ST_PosAlign? alignField;

		private bool? overlayField;


		#endregion

		/// <summary>
		/// ExtLst starts as an empty list, but its setter is public, so assigning null would make
		/// SetProperty throw on the next extension entry.
		/// </summary>
		public CT_LegendEx()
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
		/// Gets/Sets the value of the TxPr element.
		/// </summary>
		public CT_TextBody_DML TxPr
		{
			get;
			set;
		}

		/// <summary>
		/// Gets/Sets the value of the ExtLst element.
		/// </summary>
		public List<CT_Extension> ExtLst
		{
			get;
			set;
		}

		/// <summary>
		/// Gets/Sets the value of the pos property.
		/// </summary>
		/// <remarks>
		/// <para>Defaults to r</para>
		/// </remarks>
		public ST_SidePos? Pos
		{
			get
			{
				return this.posField;
			}
			set
			{
				this.posField = value;
			}
		}

		/// <summary>
		/// Gets/Sets the value of the align property.
		/// </summary>
		/// <remarks>
		/// <para>Defaults to ctr</para>
		/// </remarks>
		public ST_PosAlign? Align
		{
			get
			{
				return this.alignField;
			}
			set
			{
				this.alignField = value;
			}
		}

		/// <summary>
		/// Gets/Sets the value of the overlay property.
		/// </summary>
		/// <remarks>
		/// <para>Defaults to false</para>
		/// </remarks>
		public bool? Overlay
		{
			get
			{
				return this.overlayField;
			}
			set
			{
				this.overlayField = value;
			}
		}


		#endregion

		#region Read/Write

		/// <summary>
		/// Builds a legend from attributes only; SpPr, TxPr and ExtLst arrive later through
		/// SetProperty.
		/// </summary>
		internal static CT_LegendEx Read( XmlPartManagerBase partManager )
		{
			ST_SidePos? pos;
			ST_PosAlign? align;
			bool? overlay;

			CT_LegendEx.Read(partManager, out pos, out align, out overlay);

			CT_LegendEx instance = new CT_LegendEx();
			instance.Align = align;
			instance.Overlay = overlay;
			instance.Pos = pos;
			return instance;
		}

		internal static void Read(
			XmlPartManagerBase partManager
			, out ST_SidePos? pos
			, out ST_PosAlign? align
			, out bool? overlay
			)
		{
			// Absent attributes stay null rather than taking DefaultPos, DefaultAlign or
			// DefaultOverlay.
			pos = null;
			align = null;
			overlay = null;

			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string strictAttrName = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (strictAttrName)
				{
					case "pos":
					{
						// An unrecognised pos falls back to l, not to DefaultPos (r), so bad input
						// and a missing attribute give different results.
						pos = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SidePos>(attr.Value, ST_SidePos.l);
						break;
					}
					case "align":
					{
						// An unrecognised align falls back to min, not to DefaultAlign (ctr).
						align = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PosAlign>(attr.Value, ST_PosAlign.min);
						break;
					}
					case "overlay":
					{
						overlay = ST_OnOff.ParseBool(attr.Value);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes only the non-null attributes, in alphabetical order, under the "cx" prefix; the
		/// caller closes the element after any children.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, ST_PosAlign? align = null, bool? overlay = null, ST_SidePos? pos = null )
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string szAttr = null;
			string attrName = null;

			if (align != null)
			{
				attrName = "align";
				szAttr = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PosAlign>(align.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);
			}

			if (overlay != null)
			{
				attrName = "overlay";
				szAttr = ST_OnOff.ToString(overlay.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);
			}

			if (pos != null)
			{
				attrName = "pos";
				szAttr = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_SidePos>(pos.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);
			}
		}

		#endregion

		#region ISupportSetProperty Members

			/// <summary>
			/// SpPr and TxPr take the last value given, while ExtLst collects each entry; a value
			/// of the wrong type is stored as null.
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
					case ElementPropertyIds.TxPr:
					{
						this.TxPr = value as CT_TextBody_DML;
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
