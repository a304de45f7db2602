/*
 * Models the DrawingML color elements (srgbClr, scrgbClr, hslClr, sysClr, schemeClr and prstClr)
 * as subclasses of one abstract base that owns a lazily created color-transform group. Each
 * subclass has a static Read that builds an instance from the current element's attributes. Read
 * keeps a default for any attribute that is absent and ignores attributes it does not know. Each
 * Save opens the namespaced element with prefix "a", writes the attributes, then the transform
 * group, then closes the element. SetProperty hands every property id and value on to the
 * transform group.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	#region CT_ColorBase

	/// <summary>
	/// Base for every color element: holds the shared transform group and declares the Save each
	/// subclass implements.
	/// </summary>
	internal abstract class CT_DMLColorBase
	{
		private EG_ColorTransform _group;
		/// <summary>
		/// Created on first access, so the getter never returns null, and any Save or SetProperty
		/// call creates an empty group if none exists yet.
		/// </summary>
		public EG_ColorTransform Group
		{
			get
			{
				if (_group == null)
					_group = new EG_ColorTransform();

				return _group;
			}
		}

		/// <summary>
		/// Returns the runtime type's name, so each subclass reports its own class name rather than
		/// the base name.
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType( );
			if (type == null)
				return base.ToString( );

			return type.Name;
		}

		/// <summary>
		/// Implementations write a complete element, from its start tag to its end tag, including
		/// the transform group as child content.
		/// </summary>
		public abstract void Save(XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer
		);
	}

	#endregion CT_ColorBase

	#region CT_SRgbColor_DML

	/// <summary>
	/// An sRGB color given as one hex value in the "val" attribute.
	/// </summary>
	internal class CT_SRgbColor_DML : CT_DMLColorBase, ISupportSetProperty
	{
		public ST_HexColorRGB Val { get; set; }

		/// <summary>
		/// Reads the "val" attribute of the element the reader is positioned on; if it is missing,
		/// the result keeps ST_HexColorRGB.Empty.
		/// </summary>
		internal static CT_SRgbColor_DML Read(XmlPartManagerBase partManager)
		{
			ST_HexColorRGB val = ST_HexColorRGB.Empty;

			foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attr.AttributeName;
				// Attribute names are matched as qualified strings, so an attribute outside the
				// expected names falls through the switch and is skipped.
				string attrLocalName = attrName.GetStrictQualifiedName(partManager.DocumentManager); 
				switch (attrLocalName)
				{
					case "val":
						val = ST_HexColorRGB.Parse(attr.Value);
						break;
				}
			}

			return new CT_SRgbColor_DML( ) { Val = val };
		}

		private static void WriteAttributes(XmlPartManagerBase partManager, ST_HexColorRGB val)
		{
			// The hex text comes from ST_HexColorRGB.ToString, so the written form is whatever
			// that type produces.
			string writeString = val.ToString();

			partManager.XmlWriteManager.WriteAttribute("val", writeString);
		}

		public override void Save(XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer
		)
		{
			// The start tag must be written before WriteAttributes, because attributes attach to
			// the element that is currently open.
			writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/srgbClr", "a");

			WriteAttributes(partManager, this.Val);

			// Group is created on demand, so this test always passes and the transform group is
			// always written, even when it is empty.
			if (this.Group != null)
				this.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement( );
		}

		/// <summary>
		/// Ignores propId itself and passes both arguments straight to the transform group.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			if (this.Group != null)
				this.Group.SetProperty(propId, value);
		}	

	}

	#endregion CT_SRgbColor_DML

	#region CT_ScRgbColor

	/// <summary>
	/// A color given as separate r, g and b integer components.
	/// </summary>
	internal class CT_ScRgbColor : CT_DMLColorBase, ISupportSetProperty
	{
		public int R { get; set; }

		public int G { get; set; }

		public int B { get; set; }

		/// <summary>
		/// Each component starts at 0 and stays 0 when its attribute is absent; Int32.Parse throws
		/// on text that is not an integer.
		/// </summary>
		internal static CT_ScRgbColor Read(XmlPartManagerBase partManager)
		{
			int r = 0, g = 0, b = 0;
			foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attr.AttributeName;
				string attrLocalName = attrName.GetStrictQualifiedName(partManager.DocumentManager); 
				switch (attrLocalName)
				{
					case "r":
						r = Int32.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "g":
						g = Int32.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "b":
						b = Int32.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}

			return new CT_ScRgbColor( ) { R = r, G = g, B = b };
		}

		/// <summary>
		/// Writes all three attributes every time, in the order r, g, b, including components that
		/// are 0.
		/// </summary>
		private static void WriteAttributes(XmlPartManagerBase partManager, int r, int g, int b)
		{
			string writeString = null;

			writeString = r.ToString(System.Globalization.CultureInfo.CurrentCulture);
			partManager.XmlWriteManager.WriteAttribute("r", writeString);

			writeString = g.ToString(System.Globalization.CultureInfo.CurrentCulture);
			partManager.XmlWriteManager.WriteAttribute("g", writeString);

			writeString = b.ToString(System.Globalization.CultureInfo.CurrentCulture);
			partManager.XmlWriteManager.WriteAttribute("b", writeString);
		}

		public override void Save(XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer
		)
		{
			// Writes an scrgbClr element holding r, g and b attributes, matching the scRGB type
			// read here.
			writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/scrgbClr", "a");

			WriteAttributes(partManager, this.R, this.G, this.B);

			if (this.Group != null)
				this.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement( );
		}

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			if (this.Group != null)
				this.Group.SetProperty(propId, value);
		}	
	}

	#endregion CT_ScRgbColor

	#region CT_HslColor

	/// <summary>
	/// A color given as hue, sat and lum integers, stored in H, S and L.
	/// </summary>
	internal class CT_HslColor : CT_DMLColorBase, ISupportSetProperty
	{
		public int H { get; set; }

		public int S { get; set; }

		public int L { get; set; }

		/// <summary>
		/// Reads the attributes "hue", "sat" and "lum"; any that are missing leave their component
		/// at 0.
		/// </summary>
		internal static CT_HslColor Read(XmlPartManagerBase partManager)
		{
			int hue = 0, sat = 0, lum = 0;
			foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attr.AttributeName;
				string attrLocalName = attrName.GetStrictQualifiedName(partManager.DocumentManager); 
				switch (attrLocalName)
				{
					case "hue":
						hue = Int32.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "sat":
						sat = Int32.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "lum":
						lum = Int32.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}

			return new CT_HslColor( ) { H = hue, S = sat, L = lum };
		}

		public override void Save(XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer
		)
		{
			writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/hslClr", "a");

			WriteAttributes(partManager, this.H, this.S, this.L);

			if (this.Group != null)
				this.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement( );
		}

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			if (this.Group != null)
				this.Group.SetProperty(propId, value);
		}

		/// <summary>
		/// Writes hue, sat and lum every time and in that order, with the same attribute names that
		/// Read accepts.
		/// </summary>
		private static void WriteAttributes(XmlPartManagerBase partManager, int hue, int sat, int lum)
		{
			string writeString = null;

			writeString = hue.ToString(System.Globalization.CultureInfo.CurrentCulture);
			partManager.XmlWriteManager.WriteAttribute("hue", writeString);

			writeString = sat.ToString(System.Globalization.CultureInfo.CurrentCulture);
			partManager.XmlWriteManager.WriteAttribute("sat", writeString);

			writeString = lum.ToString(System.Globalization.CultureInfo.CurrentCulture);
			partManager.XmlWriteManager.WriteAttribute("lum", writeString);
		}
	}

	#endregion CT_HslColor

	#region CT_SystemColor

	/// <summary>
	/// A system color, named by an enum value, with an optional last-computed hex color.
	/// </summary>
	internal class CT_SystemColor : CT_DMLColorBase, ISupportSetProperty
	{
		public ST_SystemColorVal Val { get; set; }

		/// <summary>
		/// Null when the lastClr attribute is absent, so Save can leave that attribute out.
		/// </summary>
		public ST_HexColorRGB? LastClr { get; set; }


		internal static CT_SystemColor Read(XmlPartManagerBase partManager)
		{
			// activeBorder is the value kept when val is missing, and it is also passed as the
			// fallback when parsing the enum.
			ST_SystemColorVal val = ST_SystemColorVal.activeBorder;
			ST_HexColorRGB? lastClr = null;

			foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attr.AttributeName;
				string attrLocalName = attrName.GetStrictQualifiedName(partManager.DocumentManager); 
				switch (attrLocalName)
				{
					case "val":
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SystemColorVal>(attr.Value, ST_SystemColorVal.activeBorder);
						break;
					case "lastClr":
						lastClr = ST_HexColorRGB.Parse(attr.Value);
						break;
				}
			}

			return new CT_SystemColor( ) { Val = val, LastClr = lastClr };
		}

		private static void WriteAttributes(XmlPartManagerBase partManager, ST_SystemColorVal val, ST_HexColorRGB? lastClr)
		{
			string writeString = null;
			
			writeString = val.ToString();
			partManager.XmlWriteManager.WriteAttribute("val", writeString);
			
			// lastClr is written only when a value is present, so a color read without it writes
			// back without it.
			if (lastClr != null)
			{
				writeString = lastClr.Value.ToString( );
				partManager.XmlWriteManager.WriteAttribute("lastClr", writeString);
			}
		}

		public override void Save(XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer
		)
		{
			writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/sysClr", "a");

			WriteAttributes(partManager, this.Val, this.LastClr);

			if (this.Group != null)
				this.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement( );
		}

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			if (this.Group != null)
				this.Group.SetProperty(propId, value);
		}
		
	}

	#endregion CT_SystemColor

	#region CT_SchemeColor_DML

	/// <summary>
	/// A theme scheme color, chosen by an enum value such as bg1.
	/// </summary>
	internal class CT_SchemeColor_DML : CT_DMLColorBase, ISupportSetProperty
	{
		public ST_SchemeColorVal Val { get; set; }

		internal static CT_SchemeColor_DML Read(XmlPartManagerBase partManager)
		{
			// bg1 is the value kept when val is missing, and it is also the fallback passed to the
			// enum parser.
			ST_SchemeColorVal val = ST_SchemeColorVal.bg1;

			foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attr.AttributeName;
				string attrLocalName = attrName.GetStrictQualifiedName(partManager.DocumentManager); 
				switch (attrLocalName)
				{
					case "val":
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SchemeColorVal>(attr.Value, ST_SchemeColorVal.bg1);
						break;
				}
			}

			return new CT_SchemeColor_DML() { Val = val };
		}

		public static void WriteAttributes(XmlPartManagerBase partManager, ST_SchemeColorVal val)
		{
			string writeString = null;
			
			writeString = val.ToString();
			partManager.XmlWriteManager.WriteAttribute("val", writeString);
		}

		public override void Save(XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer
		)
		{
			writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/schemeClr", "a");

			WriteAttributes(partManager, this.Val);

			if (this.Group != null)
				this.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement( );
		}

		/// <summary>
		/// Builds a scheme color with optional luminance modulation and offset; for example,
		/// Create(bg1, 0.75) sets only LumMod, and a null argument leaves that transform unset.
		/// </summary>
		public static CT_SchemeColor_DML Create(ST_SchemeColorVal val, double? lumMod = null, double? lumOff = null)
		{
			var color = new CT_SchemeColor_DML { Val = val };
			// Reaching through Group creates the transform group before the percentage is stored
			// on it.
			if (lumMod.HasValue)
				color.Group.LumMod = new CT_Percentage { Value = (ST_Percentage)lumMod.Value };
			if (lumOff.HasValue)
				color.Group.LumOff = new CT_Percentage { Value = (ST_Percentage)lumOff.Value };
			return color;
		}

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			if (this.Group != null)
				this.Group.SetProperty(propId, value);
		}	

	}

	#endregion CT_SchemeColor_DML

	#region CT_PresetColor

	/// <summary>
	/// A preset named color, chosen by an enum value.
	/// </summary>
	internal class CT_PresetColor : CT_DMLColorBase, ISupportSetProperty
	{
		public ST_PresetColorVal Val { get; set; }

		internal static CT_PresetColor Read(XmlPartManagerBase partManager)
		{
			// aliceBlue is the value kept when val is missing, and it is also the fallback passed
			// to the enum parser.
			ST_PresetColorVal val = ST_PresetColorVal.aliceBlue;

			foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attr.AttributeName;
				string attrLocalName = attrName.GetStrictQualifiedName(partManager.DocumentManager); 
				switch (attrLocalName)
				{
					case "val":
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PresetColorVal>(attr.Value, ST_PresetColorVal.aliceBlue);
						break;
				}
			}

			return new CT_PresetColor() { Val = val };
		}

		public static void WriteAttributes(XmlPartManagerBase partManager, ST_PresetColorVal val)
		{
			string writeString = null;
			
			writeString = val.ToString();
			partManager.XmlWriteManager.WriteAttribute("val", writeString);
		}

		public override void Save(XmlPartManagerBase partManager,
			WorkbookSaveManagerExcel2007 saveManager,
			XmlWriteManager writer
		)
		{
			writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/prstClr", "a");

			WriteAttributes(partManager, this.Val);

			if (this.Group != null)
				this.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement( );
		}

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			if (this.Group != null)
				this.Group.SetProperty(propId, value);
		}	

	}

	#endregion CT_PresetColor
}
