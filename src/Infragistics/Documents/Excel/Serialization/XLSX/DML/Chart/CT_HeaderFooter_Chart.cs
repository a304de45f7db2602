using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_HeaderFooter

	/// <summary>
	/// Header and Footer Settings
	/// </summary>
	internal class CT_HeaderFooter_Chart : ISupportSetProperty
	{

		#region Constants

		/// <summary>
		/// Value the header and footer flags take when the element carries no matching attribute,
		/// per these constants; Read below starts each flag from its constant.
		/// </summary>
		internal const bool DefaultDifferentFirst = false;
		internal const bool DefaultDifferentOddEven = false;
		/// <summary>
		/// Alignment with margins is the only flag whose constant default is true.
		/// </summary>
		internal const bool DefaultAlignWithMargins = true;

		#endregion // Constants

		#region — Contructor —

		// Default constructor
		public CT_HeaderFooter_Chart()
		{

		}

		#endregion

		#region — Public Properties —

		/// <summary>
		/// Odd Page Header
		/// </summary>
		public string OddHeader
		{
			get
			{
				return this.oddHeaderField;
			}
			set
			{
				this.oddHeaderField = value;
			}
		}

		/// <summary>
		/// Odd Page Footer
		/// </summary>
		public string OddFooter
		{
			get
			{
				return this.oddFooterField;
			}
			set
			{
				this.oddFooterField = value;
			}
		}

		/// <summary>
		/// Even Page Header
		/// </summary>
		public string EvenHeader
		{
			get
			{
				return this.evenHeaderField;
			}
			set
			{
				this.evenHeaderField = value;
			}
		}

		/// <summary>
		/// Even Page Footer
		/// </summary>
		public string EvenFooter
		{
			get
			{
				return this.evenFooterField;
			}
			set
			{
				this.evenFooterField = value;
			}
		}

		/// <summary>
		/// First Page Header
		/// </summary>
		public string FirstHeader
		{
			get
			{
				return this.firstHeaderField;
			}
			set
			{
				this.firstHeaderField = value;
			}
		}

		/// <summary>
		/// First Page Footer
		/// </summary>
		public string FirstFooter
		{
			get
			{
				return this.firstFooterField;
			}
			set
			{
				this.firstFooterField = value;
			}
		}

		/// <summary>
		/// Align with Margin
		/// </summary>
		public bool AlignWithMargins
		{
			get
			{
				return this.alignWithMarginsField;
			}
			set
			{
				this.alignWithMarginsField = value;
			}
		}

		/// <summary>
		/// Different Odd and Even
		/// </summary>
		public bool DifferentOddEven
		{
			get
			{
				return this.differentOddEvenField;
			}
			set
			{
				this.differentOddEvenField = value;
			}
		}

		/// <summary>
		/// Different First
		/// </summary>
		public bool DifferentFirst
		{
			get
			{
				return this.differentFirstField;
			}
			set
			{
				this.differentFirstField = value;
			}
		}

		#endregion // Public Properties

		#region Internal Methods

		/// <summary>
		/// Read the attributes from the current element
		/// </summary>
		/// <param name="alignWithMargins">Output Align with Margin attribute</param>
		/// <param name="differentOddEven">Output Different Odd and Even attribute</param>
		/// <param name="differentFirst">Output Different First attribute</param>
		internal static void Read(XmlPartManagerBase partManager, out bool alignWithMargins, out bool differentOddEven, out bool differentFirst)
		{
			// Each output starts at its default, so a missing attribute yields false, except
			// alignWithMargins, which yields true.
			alignWithMargins = DefaultAlignWithMargins;
			differentOddEven = false;
			differentFirst = false;

			// Only the attributes of the element the reader is positioned on are examined; child
			// elements such as oddHeader text are not consumed here.
			foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = attributeValue.AttributeName;
				// Names are compared in their strict qualified form, so these three unprefixed
				// names match only attributes without a namespace.
				switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "alignWithMargins":
						// ST_OnOff parsing turns the attribute text into a bool; if the attribute
						// appears twice, the later value wins.
						alignWithMargins = ST_OnOff.ParseBool(attributeValue.Value);
						continue;
					case "differentOddEven":
						differentOddEven = ST_OnOff.ParseBool(attributeValue.Value);
						continue;
					case "differentFirst":
						differentFirst = ST_OnOff.ParseBool(attributeValue.Value);
						// Unrecognized attributes fall through the switch and are ignored.
						continue;
				}
			}
		}

		/// <summary>
		/// Parameter order here is alignWithMargins, differentFirst, differentOddEven, unlike Read,
		/// which outputs differentOddEven before differentFirst; callers must match each order.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, bool alignWithMargins, bool differentFirst, bool differentOddEven)
		{
			// Opens the element in the "c" prefix namespace and does not close it, so the caller
			// writes any children and the end element.
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			string attributeValue = null;
			string attributeName = null;
			// All three flags are always written, even when they equal the defaults, and in this
			// fixed order.
			attributeName = "alignWithMargins";
			attributeValue = ST_OnOff.ToString(alignWithMargins);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			attributeName = "differentFirst";
			attributeValue = ST_OnOff.ToString(differentFirst);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			attributeName = "differentOddEven";
			attributeValue = ST_OnOff.ToString(differentOddEven);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
		} 

		#endregion // Internal Methods

		#region — ToString() —

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		public override string ToString()
		{
			Type thisType = this.GetType();
			// GetType never returns null, so this always yields the runtime type name, for example
			// "CT_HeaderFooter_Chart".
			return thisType != null ? thisType.Name : base.ToString();
		}

		#endregion // ToString()

		#region — ISupportSetProperty —

		/// <summary>
		/// Receives parsed child element text by property id; only the six header and footer
		/// strings are handled, and the boolean flags are set elsewhere.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.OddHeader:
					// The "as" cast stores null when the value is not a string rather than
					// throwing.
					this.OddHeader = value as string;
					break;
				case ElementPropertyIds.OddFooter:
					this.OddFooter = value as string;
					break;
				case ElementPropertyIds.EvenHeader:
					this.EvenHeader = value as string;
					break;
				case ElementPropertyIds.EvenFooter:
					this.EvenFooter = value as string;
					break;
				case ElementPropertyIds.FirstHeader:
					this.FirstHeader = value as string;
					break;
				case ElementPropertyIds.FirstFooter:
					this.FirstFooter = value as string;
					// Any other property id is ignored.
					break;
			}
		} 

		#endregion

		#region Private/Internal Properties

		#region OddHeader

		private string oddHeaderField;

		#endregion // OddHeader

		#region OddFooter

		private string oddFooterField;

		#endregion // OddFooter

		#region EvenHeader

		private string evenHeaderField;

		#endregion // EvenHeader

		#region EvenFooter

		private string evenFooterField;

		#endregion // EvenFooter

		#region FirstHeader

		private string firstHeaderField;

		#endregion // FirstHeader
		#region FirstFooter

		private string firstFooterField;

		#endregion // FirstFooter

		#region AlignWithMargins

		private bool alignWithMarginsField;

		#endregion // AlignWithMargins

		#region DifferentOddEven

		private bool differentOddEvenField;

		#endregion // DifferentOddEven

		#region DifferentFirst

		private bool differentFirstField;

		#endregion // DifferentFirst

		#endregion
	}

	#endregion // CT_HeaderFooter
}
