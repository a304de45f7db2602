/*
 * Holds the attribute values and child lists of a spreadsheet form-control properties element, and
 * converts those attributes between XML and typed values. Every attribute is kept as a nullable
 * value or a string, so null means "attribute absent" rather than a default. The static Read walks
 * the attributes of the element the reader is currently on and returns each one through an out
 * parameter. The static Write opens a new element and writes only the attributes whose arguments
 * are non-null. Neither method touches an instance, so copying values between an instance's
 * properties and these methods is up to the calling code.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


using System.Xml.Serialization;
using System.Globalization;

using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// Plain data holder: the constructor sets nothing, so every property starts as null until
	/// assigned, and no property validates or normalizes what it is given.
	/// </summary>
	internal class CT_FormControlPr
	{
		#region Constants/Statics

		/// <summary>
		/// Read and Write never consult these constants, so an absent attribute stays null instead
		/// of taking one of these values. Passing one of these values to Write still writes the
		/// attribute; for example dropLines 8 becomes dropLines="8".
		/// </summary>
		internal const bool DefaultColored = false;
		internal const uint DefaultDropLines = 8;
		internal const uint DefaultDx = 80;
		internal const bool DefaultFirstButton = false;
		internal const bool DefaultHoriz = false;
		internal const uint DefaultInc = 1;
		internal const bool DefaultJustLastX = false;
		internal const bool DefaultLockText = false;
		internal const uint DefaultMin = 0;
		internal const bool DefaultNoThreeD = false;
		internal const bool DefaultNoThreeD2 = false;
		/// <summary>
		/// The three enum defaults for seltype, textHAlign and textVAlign match the extra enum
		/// argument that Read passes for those same attributes. Keep them in step if either side
		/// changes.
		/// </summary>
		internal const ST_SelType DefaultSeltype = ST_SelType.single;
		internal const ST_TextHAlign DefaultTextHAlign = ST_TextHAlign.left;
		internal const ST_TextVAlign DefaultTextVAlign = ST_TextVAlign.top;
		internal const bool DefaultMultiLine = false;
		internal const bool DefaultVerticalBar = false;
		internal const bool DefaultPasswordEdit = false;
		#endregion //Constants/Statics

		#region Private members

		/// <summary>
		/// The two child lists are not read or written by Read or Write in this class, which handle
		/// attributes only.
		/// </summary>
		private CT_ListItems itemLstField;
		private CT_ExtensionList extLstField;
		//attributes
		private Nullable<ST_ObjectType> objectTypeField;
		private Nullable<ST_Checked> checkedField;
		private Nullable<bool> coloredField;
		private Nullable<uint> dropLinesField;
		private Nullable<ST_DropStyle> dropStyleField;
		private Nullable<uint> dxField;
		private Nullable<bool> firstButtonField;
		/// <summary>
		/// The four fmla strings and multiSel hold the attribute text exactly as read, with no
		/// parsing or checking here.
		/// </summary>
		private string fmlaGroupField;
		private string fmlaLinkField;
		private string fmlaRangeField;
		private string fmlaTxbxField;
		private Nullable<bool> horizField;
		private Nullable<uint> incField;
		private Nullable<bool> justLastXField;
		private Nullable<bool> lockTextField;
		private Nullable<uint> maxField;
		private Nullable<uint> minField;
		private string multiSelField;
		private Nullable<bool> noThreeDField;
		private Nullable<bool> noThreeD2Field;
		private Nullable<uint> pageField;
		private Nullable<uint> selField;
		private Nullable<ST_SelType> seltypeField;
		private Nullable<ST_TextHAlign> textHAlignField;
		private Nullable<ST_TextVAlign> textVAlignField;
		private Nullable<uint> valField;
		private Nullable<uint> widthMinField;
		private Nullable<ST_EditValidation> editValField;
		private Nullable<bool> multiLineField;
		private Nullable<bool> verticalBarField;
		private Nullable<bool> passwordEditField;
		#endregion //Private members

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public CT_FormControlPr()
		{
		}
		#endregion //Constructor

		#region Public Properties

		#region ItemLst
		/// <summary>
		/// Nothing in this class fills ItemLst; it is only a slot for the child list.
		/// </summary>
		public CT_ListItems ItemLst
		{
			get { return this.itemLstField; }
			set { this.itemLstField = value; }
		}
		#endregion //ItemLst

		#region ExtLst
		public CT_ExtensionList ExtLst
		{
			get { return this.extLstField; }
			set { this.extLstField = value; }
		}
		#endregion //ExtLst

		#region ObjectType
		public Nullable<ST_ObjectType> ObjectType
		{
			get { return this.objectTypeField; }
			set { this.objectTypeField = value; }
		}
		#endregion //ObjectType

		#region Checked
		public Nullable<ST_Checked> Checked
		{
			get { return this.checkedField; }
			set { this.checkedField = value; }
		}
		#endregion //Checked

		#region Colored
		public Nullable<bool> Colored
		{
			get { return this.coloredField; }
			set { this.coloredField = value; }
		}
		#endregion //Colored

		#region DropLines
		public Nullable<uint> DropLines
		{
			get { return this.dropLinesField; }
			set { this.dropLinesField = value; }
		}
		#endregion //DropLines

		#region DropStyle
		public Nullable<ST_DropStyle> DropStyle
		{
			get { return this.dropStyleField; }
			set { this.dropStyleField = value; }
		}
		#endregion //DropStyle

		#region Dx
		public Nullable<uint> Dx
		{
			get { return this.dxField; }
			set { this.dxField = value; }
		}
		#endregion //Dx

		#region FirstButton
		public Nullable<bool> FirstButton
		{
			get { return this.firstButtonField; }
			set { this.firstButtonField = value; }
		}
		#endregion //FirstButton

		#region FmlaGroup
		/// <summary>
		/// Stored verbatim; an empty string is a real value and is written back as an empty
		/// attribute, unlike null.
		/// </summary>
		public string FmlaGroup
		{
			get { return this.fmlaGroupField; }
			set { this.fmlaGroupField = value; }
		}
		#endregion //FmlaGroup

		#region FmlaLink
		public string FmlaLink
		{
			get { return this.fmlaLinkField; }
			set { this.fmlaLinkField = value; }
		}
		#endregion //FmlaLink

		#region FmlaRange
		public string FmlaRange
		{
			get { return this.fmlaRangeField; }
			set { this.fmlaRangeField = value; }
		}
		#endregion //FmlaRange

		#region FmlaTxbx
		public string FmlaTxbx
		{
			get { return this.fmlaTxbxField; }
			set { this.fmlaTxbxField = value; }
		}
		#endregion //FmlaTxbx

		#region Horiz
		public Nullable<bool> Horiz
		{
			get { return this.horizField; }
			set { this.horizField = value; }
		}
		#endregion //Horiz

		#region Inc
		public Nullable<uint> Inc
		{
			get { return this.incField; }
			set { this.incField = value; }
		}
		#endregion //Inc

		#region JustLastX
		public Nullable<bool> JustLastX
		{
			get { return this.justLastXField; }
			set { this.justLastXField = value; }
		}
		#endregion //JustLastX

		#region LockText
		public Nullable<bool> LockText
		{
			get { return this.lockTextField; }
			set { this.lockTextField = value; }
		}
		#endregion //LockText

		#region Max
		public Nullable<uint> Max
		{
			get { return this.maxField; }
			set { this.maxField = value; }
		}
		#endregion //Max

		#region Min
		public Nullable<uint> Min
		{
			get { return this.minField; }
			set { this.minField = value; }
		}
		#endregion //Min

		#region MultiSel
		/// <summary>
		/// Kept as raw text, unlike the numeric Sel, so any list format inside it is neither parsed
		/// nor checked here.
		/// </summary>
		public string MultiSel
		{
			get { return this.multiSelField; }
			set { this.multiSelField = value; }
		}
		#endregion //MultiSel

		#region NoThreeD
		public Nullable<bool> NoThreeD
		{
			get { return this.noThreeDField; }
			set { this.noThreeDField = value; }
		}
		#endregion //NoThreeD

		#region NoThreeD2
		public Nullable<bool> NoThreeD2
		{
			get { return this.noThreeD2Field; }
			set { this.noThreeD2Field = value; }
		}
		#endregion //NoThreeD2

		#region Page
		public Nullable<uint> Page
		{
			get { return this.pageField; }
			set { this.pageField = value; }
		}
		#endregion //Page

		#region Sel
		/// <summary>
		/// Unsigned, so a value read from XML is never negative; Read rejects text such as "-1" by
		/// throwing instead of storing it.
		/// </summary>
		public Nullable<uint> Sel
		{
			get { return this.selField; }
			set { this.selField = value; }
		}
		#endregion //Sel

		#region Seltype
		public Nullable<ST_SelType> Seltype
		{
			get { return this.seltypeField; }
			set { this.seltypeField = value; }
		}
		#endregion //Seltype

		#region TextHAlign
		public Nullable<ST_TextHAlign> TextHAlign
		{
			get { return this.textHAlignField; }
			set { this.textHAlignField = value; }
		}
		#endregion //TextHAlign

		#region TextVAlign
		public Nullable<ST_TextVAlign> TextVAlign
		{
			get { return this.textVAlignField; }
			set { this.textVAlignField = value; }
		}
		#endregion //TextVAlign

		#region Val
		public Nullable<uint> Val
		{
			get { return this.valField; }
			set { this.valField = value; }
		}
		#endregion //Val

		#region WidthMin
		public Nullable<uint> WidthMin
		{
			get { return this.widthMinField; }
			set { this.widthMinField = value; }
		}
		#endregion //WidthMin

		#region EditVal
		public Nullable<ST_EditValidation> EditVal
		{
			get { return this.editValField; }
			set { this.editValField = value; }
		}
		#endregion //EditVal

		#region MultiLine
		public Nullable<bool> MultiLine
		{
			get { return this.multiLineField; }
			set { this.multiLineField = value; }
		}
		#endregion //MultiLine

		#region VerticalBar
		public Nullable<bool> VerticalBar
		{
			get { return this.verticalBarField; }
			set { this.verticalBarField = value; }
		}
		#endregion //VerticalBar

		#region PasswordEdit
		public Nullable<bool> PasswordEdit
		{
			get { return this.passwordEditField; }
			set { this.passwordEditField = value; }
		}
		#endregion //PasswordEdit

		#endregion //Public Properties

		#region Methods

		#region Internal Methods

		#region Read

		/// <summary>
		/// Expects the part manager's reader to be positioned on the element whose attributes are
		/// wanted; it reads CurrentElementAttributes only and does not move the reader. The out
		/// parameters come in a different order from Write's parameters, so match them by name
		/// rather than by position.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager,
			out Nullable<ST_ObjectType> objectType,
			out Nullable<ST_Checked> @checked,
			out Nullable<bool> colored,
			out Nullable<uint> dropLines,
			out Nullable<ST_DropStyle> dropStyle,
			out Nullable<uint> dx,
			out Nullable<bool> firstButton,
			out string fmlaGroup,
			out string fmlaLink,
			out string fmlaRange,
			out string fmlaTxbx,
			out Nullable<bool> horiz,
			out Nullable<uint> inc,
			out Nullable<bool> justLastX,
			out Nullable<bool> lockText,
			out Nullable<uint> max,
			out Nullable<uint> min,
			out string multiSel,
			out Nullable<bool> noThreeD,
			out Nullable<bool> noThreeD2,
			out Nullable<uint> page,
			out Nullable<uint> sel,
			out Nullable<ST_SelType> seltype,
			out Nullable<ST_TextHAlign> textHAlign,
			out Nullable<ST_TextVAlign> textVAlign,
			out Nullable<uint> val,
			out Nullable<uint> widthMin,
			out Nullable<ST_EditValidation> editVal,
			out Nullable<bool> multiLine,
			out Nullable<bool> verticalBar,
			out Nullable<bool> passwordEdit)
		{
			// Every out parameter must be assigned before returning, and clearing them all first
			// means any attribute missing from the element comes back as null.
			objectType = null;
			@checked = null;
			colored = null;
			dropLines = null;
			dropStyle = null;
			dx = null;
			firstButton = null;
			fmlaGroup = null;
			fmlaLink = null;
			fmlaRange = null;
			fmlaTxbx = null;
			horiz = null;
			inc = null;
			justLastX = null;
			lockText = null;
			max = null;
			min = null;
			multiSel = null;
			noThreeD = null;
			noThreeD2 = null;
			page = null;
			sel = null;
			seltype = null;
			textHAlign = null;
			textVAlign = null;
			val = null;
			widthMin = null;
			editVal = null;
			multiLine = null;
			verticalBar = null;
			passwordEdit = null;

			// Each attribute is looked at once, in document order; if the same name appears twice,
			// the later value overwrites the earlier one.
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attributeName = attribute.AttributeName;

				// The name is resolved through the document manager before matching, so the switch
				// sees the resolved form of the name rather than any raw prefix from the XML.
				string localName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (localName)
				{
					// String attributes are copied as is; an empty attribute value comes back as
					// an empty string, not null.
					case "fmlaRange":
						fmlaRange = attribute.Value;
						break;
					case "checked":
						// Enum attributes go through ParseAttributeEnumValue with a per-type enum
						// value as its second argument: Unchecked here, Button for objectType,
						// single for seltype, text for editVal, top and left for the alignments,
						// and combo for dropStyle.
						@checked = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_Checked>(attribute.Value, ST_Checked.Unchecked);
						break;
					case "fmlaTxbx":
						fmlaTxbx = attribute.Value;
						break;
					case "fmlaGroup":
						fmlaGroup = attribute.Value;
						break;
					case "fmlaLink":
						fmlaLink = attribute.Value;
						break;
					case "objectType":
						objectType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ObjectType>(attribute.Value, ST_ObjectType.Button);
						break;
					case "verticalBar":
						// On/off attributes are converted by ST_OnOff.ParseBool; this method adds
						// no handling of its own for text that call does not accept.
						verticalBar = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "firstButton":
						firstButton = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "dx":
						// Numeric attributes use UInt32.Parse with the invariant culture, so a
						// value such as "1,000", "-1" or "4294967296" throws out of Read instead
						// of producing null. The exception escapes the loop, and attributes that
						// have not been reached yet are left null.
						dx = UInt32.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case "seltype":
						seltype = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SelType>(attribute.Value, ST_SelType.single);
						break;
					case "editVal":
						editVal = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_EditValidation>(attribute.Value, ST_EditValidation.text);
						break;
					case "justLastX":
						justLastX = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "textVAlign":
						textVAlign = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextVAlign>(attribute.Value, ST_TextVAlign.top);
						break;
					case "page":
						page = UInt32.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case "val":
						val = UInt32.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case "colored":
						colored = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "multiLine":
						multiLine = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "widthMin":
						widthMin = UInt32.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case "inc":
						inc = UInt32.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case "textHAlign":
						textHAlign = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextHAlign>(attribute.Value, ST_TextHAlign.left);
						break;
					case "noThreeD":
						noThreeD = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "dropLines":
						dropLines = UInt32.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case "horiz":
						horiz = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "dropStyle":
						dropStyle = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DropStyle>(attribute.Value, ST_DropStyle.combo);
						break;
					case "sel":
						sel = UInt32.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case "noThreeD2":
						noThreeD2 = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "min":
						min = UInt32.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case "max":
						max = UInt32.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case "lockText":
						lockText = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "passwordEdit":
						passwordEdit = ST_OnOff.ParseBool(attribute.Value);
						break;
					case "multiSel":
						multiSel = attribute.Value;
						break;
					// Unrecognized attribute names are ignored without error, so extra attributes
					// on the element do not stop the read.
					default:
						break;
				}
			}
		}
		#endregion //Read


		#region Write

		/// <summary>
		/// Every attribute parameter is optional and defaults to null, so callers can name just the
		/// attributes they need. The element name is supplied by the caller instead of being fixed
		/// here.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName,
			Nullable<ST_Checked> @checked = null,
			Nullable<bool> colored = null,
			Nullable<uint> dropLines = null,
			Nullable<ST_DropStyle> dropStyle = null,
			Nullable<uint> dx = null,
			Nullable<ST_EditValidation> editVal = null,
			Nullable<bool> firstButton = null,
			string fmlaGroup = null,
			string fmlaLink = null,
			string fmlaRange = null,
			string fmlaTxbx = null,
			Nullable<bool> horiz = null,
			Nullable<uint> inc = null,
			Nullable<bool> justLastX = null,
			Nullable<bool> lockText = null,
			Nullable<uint> max = null,
			Nullable<uint> min = null,
			Nullable<bool> multiLine = null,
			string multiSel = null,
			Nullable<bool> noThreeD = null,
			Nullable<bool> noThreeD2 = null,
			Nullable<ST_ObjectType> objectType = null,
			Nullable<uint> page = null,
			Nullable<bool> passwordEdit = null,
			Nullable<uint> sel = null,
			Nullable<ST_SelType> seltype = null,
			Nullable<ST_TextHAlign> textHAlign = null,
			Nullable<ST_TextVAlign> textVAlign = null,
			Nullable<uint> val = null,
			Nullable<bool> verticalBar = null,
			Nullable<uint> widthMin = null)
		{
			// Only the start tag is written here; the element is left open after its attributes,
			// so child content and the closing tag come from code that runs after this method
			// returns.
			partManager.XmlWriteManager.WriteStartElement(elementName);

			// These two locals are reused by every block below, and each block overwrites both
			// before writing.
			string attributeValue = null;
			string attributeTag = null;

			// Attributes are written in alphabetical order of name, not in Read's order or the
			// parameter order of Read. A null argument writes nothing, so the default for that
			// attribute is never spelled out.
			if (@checked != null)
			{
				attributeTag = "checked";
				// Enum values are turned into attribute text by GetEnumAttributeString, which is
				// paired with the ParseAttributeEnumValue call used for the same type in Read.
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_Checked>(@checked.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (colored != null)
			{
				attributeTag = "colored";
				// Booleans are written through ST_OnOff.ToString, the writing counterpart of the
				// ST_OnOff.ParseBool calls in Read.
				attributeValue = ST_OnOff.ToString(colored.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (dropLines != null)
			{
				attributeTag = "dropLines";
				// The invariant culture keeps numbers free of group separators or local digits;
				// for example 1000 is written as "1000" in any locale, which UInt32.Parse in Read
				// accepts again.
				attributeValue = dropLines.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (dropStyle != null)
			{
				attributeTag = "dropStyle";
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_DropStyle>(dropStyle.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (dx != null)
			{
				attributeTag = "dx";
				attributeValue = dx.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (editVal != null)
			{
				attributeTag = "editVal";
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_EditValidation>(editVal.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (firstButton != null)
			{
				attributeTag = "firstButton";
				attributeValue = ST_OnOff.ToString(firstButton.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			// Only null is skipped for string attributes, so an empty fmlaGroup is written as
			// fmlaGroup="" and Read would return it as an empty string.
			if (fmlaGroup != null)
			{
				attributeTag = "fmlaGroup";
				attributeValue = fmlaGroup;
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (fmlaLink != null)
			{
				attributeTag = "fmlaLink";
				attributeValue = fmlaLink;
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (fmlaRange != null)
			{
				attributeTag = "fmlaRange";
				attributeValue = fmlaRange;
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (fmlaTxbx != null)
			{
				attributeTag = "fmlaTxbx";
				attributeValue = fmlaTxbx;
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (horiz != null)
			{
				attributeTag = "horiz";
				attributeValue = ST_OnOff.ToString(horiz.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (inc != null)
			{
				attributeTag = "inc";
				attributeValue = inc.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (justLastX != null)
			{
				attributeTag = "justLastX";
				attributeValue = ST_OnOff.ToString(justLastX.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (lockText != null)
			{
				attributeTag = "lockText";
				attributeValue = ST_OnOff.ToString(lockText.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (max != null)
			{
				attributeTag = "max";
				attributeValue = max.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (min != null)
			{
				attributeTag = "min";
				attributeValue = min.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (multiLine != null)
			{
				attributeTag = "multiLine";
				attributeValue = ST_OnOff.ToString(multiLine.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			// multiSel is written as raw text after multiLine, which keeps the order alphabetical
			// and case-sensitive by attribute name.
			if (multiSel != null)
			{
				attributeTag = "multiSel";
				attributeValue = multiSel;
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (noThreeD != null)
			{
				attributeTag = "noThreeD";
				attributeValue = ST_OnOff.ToString(noThreeD.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (noThreeD2 != null)
			{
				attributeTag = "noThreeD2";
				attributeValue = ST_OnOff.ToString(noThreeD2.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			// objectType comes late here because the order is alphabetical, even though it is the
			// first out parameter of Read. The order of attributes within the element does not
			// change how Read matches them.
			if (objectType != null)
			{
				attributeTag = "objectType";
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ObjectType>(objectType.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (page != null)
			{
				attributeTag = "page";
				attributeValue = page.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			// passwordEdit sits between page and sel here, whereas Read returns it through its
			// last out parameter.
			if (passwordEdit != null)
			{
				attributeTag = "passwordEdit";
				attributeValue = ST_OnOff.ToString(passwordEdit.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (sel != null)
			{
				attributeTag = "sel";
				attributeValue = sel.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (seltype != null)
			{
				attributeTag = "seltype";
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_SelType>(seltype.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (textHAlign != null)
			{
				attributeTag = "textHAlign";
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TextHAlign>(textHAlign.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (textVAlign != null)
			{
				attributeTag = "textVAlign";
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TextVAlign>(textVAlign.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (val != null)
			{
				attributeTag = "val";
				attributeValue = val.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			if (verticalBar != null)
			{
				attributeTag = "verticalBar";
				attributeValue = ST_OnOff.ToString(verticalBar.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
			// After widthMin the method returns with the start element still open and nothing else
			// written.
			if (widthMin != null)
			{
				attributeTag = "widthMin";
				attributeValue = widthMin.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeTag, attributeValue);
			}
		}
		#endregion //Write

		#endregion //Internal Methods

		#endregion //Methods
	}
}
