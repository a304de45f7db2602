/*
 * Reads and writes a chart page-setup element with nine optional attributes: paper size, first
 * page number, orientation, colour and draft flags, resolution and copy count. The outer Read
 * collects the attributes through the inner Read and packs them into a new instance. Write takes
 * the values as optional arguments and emits only those that are set. Every value is nullable, so
 * a missing attribute stays missing through a read and write cycle instead of turning into its
 * default. The Default constants record default values, but none of the code here applies them.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	using System;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
	using System.Globalization;
	
	/// <summary>
	/// Defines the PageSetup Class.
	/// </summary>
	/// <remarks>
	/// <para>This is a complex type.</para>
	/// </remarks>
	internal class CT_PageSetup
	{
		#region Constants
		
			/// <summary>
			/// =1
			/// </summary>
			internal const uint DefaultCopies = 1;

			/// <summary>
			/// =600
			/// </summary>
			internal const int DefaultVerticalDpi = 600;

			/// <summary>
			/// =600
			/// </summary>
			internal const int DefaultHorizontalDpi = 600;

			/// <summary>
			/// =false
			/// </summary>
			internal const bool DefaultUseFirstPageNumber = false;

			/// <summary>
			/// =false
			/// </summary>
			internal const bool DefaultDraft = false;

			/// <summary>
			/// =false
			/// </summary>
			internal const bool DefaultBlackAndWhite = false;

			/// <summary>
			/// =default
			/// </summary>
			internal const ST_PageOrientation DefaultOrientation = ST_PageOrientation._default;

			/// <summary>
			/// =1
			/// </summary>
			internal const uint DefaultFirstPageNumber = 1;

			/// <summary>
			/// =1
			/// </summary>
			internal const uint DefaultPaperSize = 1;

		#endregion

		#region Private Members

		/// <summary>
		/// Null means the attribute was absent. Read never substitutes the Default constants, so an
		/// absent paperSize leaves PaperSize null rather than 1.
		/// </summary>
		private uint? paperSizeField;

		private uint? firstPageNumberField;

		private ST_PageOrientation? orientationField;

		private bool? blackAndWhiteField;

		private bool? draftField;

		private bool? useFirstPageNumberField;

		private int? horizontalDpiField;

		private int? verticalDpiField;

		private uint? copiesField;


		#endregion

		#region Public Properties

		/// <summary>
		/// Gets/Sets the value of the paperSize property.
		/// </summary>
		/// <remarks>
		/// <para>Defaults to 1</para>
		/// </remarks>
		public uint? PaperSize
		{
			get
			{
				return this.paperSizeField;
			}
			set
			{
				this.paperSizeField = value;
			}
		}

		/// <summary>
		/// Gets/Sets the value of the firstPageNumber property.
		/// </summary>
		/// <remarks>
		/// <para>Defaults to 1</para>
		/// </remarks>
		public uint? FirstPageNumber
		{
			get
			{
				return this.firstPageNumberField;
			}
			set
			{
				this.firstPageNumberField = value;
			}
		}

		/// <summary>
		/// Gets/Sets the value of the orientation property.
		/// </summary>
		/// <remarks>
		/// <para>Defaults to default</para>
		/// </remarks>
		public ST_PageOrientation? Orientation
		{
			get
			{
				return this.orientationField;
			}
			set
			{
				this.orientationField = value;
			}
		}

		/// <summary>
		/// Gets/Sets the value of the blackAndWhite property.
		/// </summary>
		/// <remarks>
		/// <para>Defaults to false</para>
		/// </remarks>
		public bool? BlackAndWhite
		{
			get
			{
				return this.blackAndWhiteField;
			}
			set
			{
				this.blackAndWhiteField = value;
			}
		}

		/// <summary>
		/// Gets/Sets the value of the draft property.
		/// </summary>
		/// <remarks>
		/// <para>Defaults to false</para>
		/// </remarks>
		public bool? Draft
		{
			get
			{
				return this.draftField;
			}
			set
			{
				this.draftField = value;
			}
		}

		/// <summary>
		/// Gets/Sets the value of the useFirstPageNumber property.
		/// </summary>
		/// <remarks>
		/// <para>Defaults to false</para>
		/// </remarks>
		public bool? UseFirstPageNumber
		{
			get
			{
				return this.useFirstPageNumberField;
			}
			set
			{
				this.useFirstPageNumberField = value;
			}
		}

		/// <summary>
		/// Gets/Sets the value of the horizontalDpi property.
		/// </summary>
		/// <remarks>
		/// <para>Defaults to 600</para>
		/// </remarks>
		public int? HorizontalDpi
		{
			get
			{
				return this.horizontalDpiField;
			}
			set
			{
				this.horizontalDpiField = value;
			}
		}

		/// <summary>
		/// Gets/Sets the value of the verticalDpi property.
		/// </summary>
		/// <remarks>
		/// <para>Defaults to 600</para>
		/// </remarks>
		public int? VerticalDpi
		{
			get
			{
				return this.verticalDpiField;
			}
			set
			{
				this.verticalDpiField = value;
			}
		}

		/// <summary>
		/// Gets/Sets the value of the copies property.
		/// </summary>
		/// <remarks>
		/// <para>Defaults to 1</para>
		/// </remarks>
		public uint? Copies
		{
			get
			{
				return this.copiesField;
			}
			set
			{
				this.copiesField = value;
			}
		}


		#endregion

		#region Read/Write

		/// <summary>
		/// Runs the attribute scan, then copies each out value into a fresh instance. It reads no
		/// child elements, and the order of the assignments does not matter because the setters
		/// only store values.
		/// </summary>
		internal static CT_PageSetup Read( XmlPartManagerBase partManager )
		{
			uint? paperSize;
			uint? firstPageNumber;
			ST_PageOrientation? orientation;
			bool? blackAndWhite;
			bool? draft;
			bool? useFirstPageNumber;
			int? horizontalDpi;
			int? verticalDpi;
			uint? copies;

			// The out parameters follow the inner Read's declaration order, which differs from
			// Write's alphabetical parameter order, so positional argument lists cannot be copied
			// between the two.
			CT_PageSetup.Read(partManager, out paperSize, out firstPageNumber, out orientation, out blackAndWhite, out draft, out useFirstPageNumber, out horizontalDpi, out verticalDpi, out copies);

			CT_PageSetup instance = new CT_PageSetup();
			instance.PaperSize = paperSize;
			instance.FirstPageNumber = firstPageNumber;
			instance.Orientation = orientation;
			instance.BlackAndWhite = blackAndWhite;
			instance.Copies = copies;
			instance.Draft = draft;
			instance.UseFirstPageNumber = useFirstPageNumber;
			instance.HorizontalDpi = horizontalDpi;
			instance.VerticalDpi = verticalDpi;
			return instance;
		}

		/// <summary>
		/// Scans the attributes of the element the read manager is currently on. Each value starts
		/// as null and is replaced only when its name appears; a repeated name keeps the last
		/// value, and unrecognized names are ignored.
		/// </summary>
		internal static void Read(
			XmlPartManagerBase partManager
			, out uint? paperSize
			, out uint? firstPageNumber
			, out ST_PageOrientation? orientation
			, out bool? blackAndWhite
			, out bool? draft
			, out bool? useFirstPageNumber
			, out int? horizontalDpi
			, out int? verticalDpi
			, out uint? copies
			)
		{
			paperSize = null;
			firstPageNumber = null;
			orientation = null;
			blackAndWhite = null;
			draft = null;
			useFirstPageNumber = null;
			horizontalDpi = null;
			verticalDpi = null;
			copies = null;

			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string strictAttrName = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				// Matching is by exact, case-sensitive string comparison on the name returned by
				// GetStrictQualifiedName, so "PaperSize" would not match.
				switch (strictAttrName)
				{
					case "paperSize":
					{
						// uint.Parse rejects negative text: "-1" throws an OverflowException and
						// non-numeric text throws a FormatException, and either one ends the read.
						paperSize = uint.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					}
					case "firstPageNumber":
					{
						firstPageNumber = uint.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					}
					case "orientation":
					{
						// A shared helper converts the enum text, and it also receives
						// ST_PageOrientation._default as its second argument.
						orientation = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PageOrientation>(attr.Value, ST_PageOrientation._default);
						break;
					}
					case "blackAndWhite":
					{
						// On/off flags go through ST_OnOff.ParseBool rather than bool.Parse,
						// matching how Write formats them with ST_OnOff.ToString.
						blackAndWhite = ST_OnOff.ParseBool(attr.Value);
						break;
					}
					case "draft":
					{
						draft = ST_OnOff.ParseBool(attr.Value);
						break;
					}
					case "useFirstPageNumber":
					{
						useFirstPageNumber = ST_OnOff.ParseBool(attr.Value);
						break;
					}
					case "horizontalDpi":
					{
						// The DPI values are signed, so "-300" parses here, unlike the uint
						// attributes.
						horizontalDpi = int.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					}
					case "verticalDpi":
					{
						verticalDpi = int.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					}
					case "copies":
					{
						copies = uint.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Opens the element without closing it, so the caller writes any children and the end tag.
		/// Each attribute is written only when its argument is non-null, in alphabetical order, so
		/// a call that passes only copies: 2 produces just copies="2". A value equal to a default,
		/// such as copies 1, is still written explicitly.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, bool? blackAndWhite = null, uint? copies = null, bool? draft = null, uint? firstPageNumber = null, int? horizontalDpi = null, ST_PageOrientation? orientation = null, uint? paperSize = null, bool? useFirstPageNumber = null, int? verticalDpi = null )
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string szAttr = null;
			string attrName = null;

			if (blackAndWhite != null)
			{
				attrName = "blackAndWhite";
				szAttr = ST_OnOff.ToString(blackAndWhite.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);
			}

			if (copies != null)
			{
				attrName = "copies";
				// The invariant culture keeps the text independent of the thread culture, matching
				// the invariant parsing in Read.
				szAttr = copies.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);
			}

			if (draft != null)
			{
				attrName = "draft";
				szAttr = ST_OnOff.ToString(draft.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);
			}

			if (firstPageNumber != null)
			{
				attrName = "firstPageNumber";
				szAttr = firstPageNumber.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);
			}

			if (horizontalDpi != null)
			{
				attrName = "horizontalDpi";
				szAttr = horizontalDpi.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);
			}

			if (orientation != null)
			{
				attrName = "orientation";
				// The shared helper turns the enum value back into attribute text, the counterpart
				// of ParseAttributeEnumValue in Read.
				szAttr = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PageOrientation>(orientation.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);
			}

			if (paperSize != null)
			{
				attrName = "paperSize";
				szAttr = paperSize.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);
			}

			if (useFirstPageNumber != null)
			{
				attrName = "useFirstPageNumber";
				szAttr = ST_OnOff.ToString(useFirstPageNumber.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);
			}

			if (verticalDpi != null)
			{
				attrName = "verticalDpi";
				szAttr = verticalDpi.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);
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
			// Reports the runtime type name, so any subclass shows its own name.
			Type type = this.GetType();
			if (type != null)
				return type.Name;
			else
				return base.ToString();
		}


		#endregion

	}
}
