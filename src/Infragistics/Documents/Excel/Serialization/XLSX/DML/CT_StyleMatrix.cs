/*
 * Holds the DrawingML style-matrix types: the matrix itself with its four style lists, a list type
 * that gathers fill styles, and a preset shadow effect. Style lists collect children through
 * SetProperty, which appends every value that implements ISaveToXLSX. The static Write methods
 * open an element and write its attributes but leave it open. The caller, or the Save that
 * follows, writes the child content and then the end tag.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	#region CT_StyleMatrix

	/// <summary>
	/// Groups the fill, line, effect and background-fill style lists together with an optional
	/// name.
	/// </summary>
	internal class CT_StyleMatrix
	{
		public CT_FillStyleList			FillStyleLst	{ get; set; }
		public CT_LineStyleList			LnStyleLst		{ get; set; }
		public CT_EffectStyleList		EffectStyleLst	{ get; set; }
		public CT_BackgroundFillStyleList BgFillStyleLst { get; set; }
		public string Name { get; set; }

		/// <summary>
		/// Reads only the "name" attribute; name stays null when that attribute is absent.
		/// </summary>
		internal static void Read(
			XmlPartManagerBase partManager,
			out String name)
		{
			name = null;

			foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attrName = attr.AttributeName;
				string attrLocalName = attrName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrLocalName)
				{
					case "name":
						name = attr.Value;
						break;
				}
			}
		}

		/// <summary>
		/// Opens the element and leaves it open, so the caller must write the child lists and then
		/// the end tag.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName,
			string name = null)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");

			string writeValue = null;
			string attrName = null;

			// The name attribute is written only when a name is supplied.
			if (name != null)
			{
				attrName = "name";

				writeValue = name;

				partManager.XmlWriteManager.WriteAttribute(attrName, writeValue);
			}
		}

		public override string ToString()
		{
			Type type = this.GetType( );
			if (type == null)
				return base.ToString( );

			return type.Name;
		}
	}

	#endregion CT_StyleMatrix

	#region CT_FillStyleList

	/// <summary>
	/// A collection of fill style elements that the reader fills one entry at a time.
	/// </summary>
	internal class CT_FillStyleList : ISupportSetProperty
	{
		#region Member Variables

		private List<ISaveToXLSX> _list;

		#endregion Member Variables	

		#region Constructor

		public CT_FillStyleList( )
		{
		}

		#endregion Constructor

		#region Public Methods

		#region List

		/// <summary>
		/// The backing list is created on first access, so this property never returns null.
		/// </summary>
		public List<ISaveToXLSX> List
		{
			get
			{
				if (_list == null)
					_list = new List<ISaveToXLSX>();

				return _list;
			}
		}

		#endregion List

		/// <summary>
		/// Maps a style index to a zero-based list position. For example, 3 gives position 2 in the
		/// fill list, and 1002 gives position 1 in the background fill list.
		/// </summary>
		public static int AdjustIndex(uint value, out bool isBackground)
		{
			//	The styles less than 1001 are fill styles. From 1001 and up are background fill styles.
			isBackground = value > 1000;

			int idx = isBackground ? (int)(value - 1001) : (int)(value - 1);				

			return idx;
		}

		#region ISupportSetProperty Members

		/// <summary>
		/// The property id is ignored, and any value that does not implement ISaveToXLSX is
		/// dropped.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			ISaveToXLSX isave = value as ISaveToXLSX;
			if (isave != null)
				this.List.Add(isave);
		}
		#endregion ISupportSetProperty Members

		public override string ToString()
		{
			Type type = this.GetType( );
			if (type == null)
				return base.ToString( );

			return type.Name;
		}
		#endregion Public Methods

	}

	#endregion CT_FillStyleList

	/// <summary>
	/// Inherits all list behaviour and differs from the base only in type.
	/// </summary>
	internal class CT_BackgroundFillStyleList : CT_FillStyleList
	{
	}

	#region CT_ColorEffectBase

	/// <summary>
	/// Base for effects that carry one color choice, which is created on first access.
	/// </summary>
	internal class CT_ColorEffectBase
	{
		private EG_ColorChoice_DML _group;
		public EG_ColorChoice_DML Group
		{
			get
			{
				if (_group == null) 
					_group = new EG_ColorChoice_DML();

				return _group;
			}
		}

		public override string ToString()
		{
			Type type = this.GetType( );
			if (type == null)
				return base.ToString( );

			return type.Name;
		}
	}

	#endregion CT_ColorEffectBase

	#region CT_PresetShadowEffect
	/// <summary>
	/// A preset shadow, with an optional distance and direction and its color in the inherited
	/// group.
	/// </summary>
	internal class CT_PresetShadowEffect : CT_ColorEffectBase, ISupportSetProperty
	{
		#region Constructor

		public CT_PresetShadowEffect( )
		{
		}

		#endregion Constructor

		#region Members

		private ST_PresetShadowVal prstField;

		/// <summary>
		/// Null means the dist attribute was absent, so Write leaves it out.
		/// </summary>
		private System.Nullable<long> distField;

		/// <summary>
		/// Null means the dir attribute was absent, so Write leaves it out.
		/// </summary>
		private System.Nullable<int> dirField;
		
		internal const int DefaultDir = 0;
		internal const long DefaultDist = 0;
		
		#endregion Members

		#region Public
		public ST_PresetShadowVal Prst
		{
			get
			{
				return this.prstField;
			}
			set
			{
				this.prstField = value;
			}
		}

		public System.Nullable<long> Dist
		{
			get
			{
				return this.distField;
			}
			set
			{
				this.distField = value;
			}
		}

		public System.Nullable<int> Dir
		{
			get
			{
				return this.dirField;
			}
			set
			{
				this.dirField = value;
			}
		}

		#endregion Public

		/// <summary>
		/// Write opens the element and adds its attributes, the color group follows as child
		/// content, and WriteEndElement then closes the element that Write opened.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			Write(partManager, elementName, this.Dir, this.Dist, this.Prst);	
	
			if (this.Group != null)
				this.Group.Save(partManager, saveManager, writer, null);
		
			writer.WriteEndElement();
		}


		public void SetProperty(ElementPropertyIds propId, object value)
		{
			if (this.Group != null)
				this.Group.SetProperty(propId, value);
		}

		/// <summary>
		/// Returns shdw1 and two nulls for absent attributes; numeric attributes are parsed with
		/// the invariant culture and throw on malformed text.
		/// </summary>
		internal static void Read(
			XmlPartManagerBase partManager,
			out ST_PresetShadowVal prst,
			out System.Nullable<long> dist, 
			out System.Nullable<int> dir)
		{
			prst = ST_PresetShadowVal.shdw1;
			dist = null;
			dir = null;

			foreach (var attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				String attrValue = attr.Value;
				QualifiedNameInfo attrName = attr.AttributeName;
				string attrLocalName = attrName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attrLocalName)
				{
					case "prst":
						prst = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PresetShadowVal>(attrValue, ST_PresetShadowVal.shdw1);
						break;
					case "dist":						
						dist = Int64.Parse(attrValue, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "dir":
						dir = Int32.Parse(attrValue, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		/// <summary>
		/// Opens the element and writes its attributes in the order dir, dist, prst, leaving the
		/// element open for the caller.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, 
			System.Nullable<int> dir, System.Nullable<long> dist, ST_PresetShadowVal prst)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");

			string writeValue = null;
			string attrName = null;

            // dir and dist are optional, so each one is written only when it has a value.
            if (dir != null)
			{
				attrName = "dir";

                writeValue = ((int)dir).ToString(System.Globalization.CultureInfo.InvariantCulture);

				partManager.XmlWriteManager.WriteAttribute(attrName, writeValue);
			}
            if (dist != null)
			{
				attrName = "dist";
                writeValue = ((long)dist).ToString(System.Globalization.CultureInfo.InvariantCulture);

				partManager.XmlWriteManager.WriteAttribute(attrName, writeValue);
			}

			// prst is always written, even when it holds the shdw1 default.
			attrName = "prst";

			writeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PresetShadowVal>(prst);

			partManager.XmlWriteManager.WriteAttribute(attrName, writeValue);
			
		}

		public override string ToString()
		{
			Type type = this.GetType( );
			if (type == null)
				return base.ToString( );

			return type.Name;
		}
	}

	#endregion CT_PresetShadowEffect
}
