namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	using System;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
	
	/// <summary>
	/// Defines the HeaderFooter Class.
	/// </summary>
	/// <remarks>
	/// <para>This is a complex type.</para>
	/// </remarks>
	internal class CT_HeaderFooter : ISupportSetProperty
	{
		#region Constants
		
			/// <summary>
			/// =false
			/// </summary>
			internal const bool DefaultDifferentFirst = false;

			/// <summary>
			/// =false
			/// </summary>
			internal const bool DefaultDifferentOddEven = false;

			/// <summary>
			/// =true
			/// </summary>
			internal const bool DefaultAlignWithMargins = true;

		#endregion

		#region Private Members

		private string oddHeaderField;

		private string oddFooterField;

		private string evenHeaderField;

		private string evenFooterField;

		private string firstHeaderField;

		private string firstFooterField;

		private bool? alignWithMarginsField;

		private bool? differentOddEvenField;

		private bool? differentFirstField;


		#endregion

		#region Public Properties

		/// <summary>
		/// Gets/Sets the value of the oddHeader property.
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
		/// Gets/Sets the value of the oddFooter property.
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
		/// Gets/Sets the value of the evenHeader property.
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
		/// Gets/Sets the value of the evenFooter property.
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
		/// Gets/Sets the value of the firstHeader property.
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
		/// Gets/Sets the value of the firstFooter property.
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
		/// Gets/Sets the value of the alignWithMargins property.
		/// </summary>
		/// <remarks>
		/// <para>Defaults to true</para>
		/// </remarks>
		public bool? AlignWithMargins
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
		/// Gets/Sets the value of the differentOddEven property.
		/// </summary>
		/// <remarks>
		/// <para>Defaults to false</para>
		/// </remarks>
		public bool? DifferentOddEven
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
		/// Gets/Sets the value of the differentFirst property.
		/// </summary>
		/// <remarks>
		/// <para>Defaults to false</para>
		/// </remarks>
		public bool? DifferentFirst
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


		#endregion

		#region Read/Write

		/// <summary>
		/// Reads only the three boolean attributes; the six header and footer strings come from
		/// child elements through SetProperty.
		/// </summary>
		internal static void Read(
			XmlPartManagerBase partManager
			, out bool? alignWithMargins
			, out bool? differentOddEven
			, out bool? differentFirst
			)
		{
			// Null means the attribute was absent, which leaves room to treat alignWithMargins as
			// true and the two flags as false.
			alignWithMargins = null;
			differentOddEven = null;
			differentFirst = null;

			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string strictAttrName = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (strictAttrName)
				{
					case "alignWithMargins":
					{
						alignWithMargins = ST_OnOff.ParseBool(attr.Value);
						break;
					}
					case "differentOddEven":
					{
						differentOddEven = ST_OnOff.ParseBool(attr.Value);
						break;
					}
					case "differentFirst":
					{
						differentFirst = ST_OnOff.ParseBool(attr.Value);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes only the non-null flags, in alphabetical order, under the "cx" prefix; the header
		/// and footer strings are not written here, and the element stays open for the caller.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, bool? alignWithMargins = null, bool? differentFirst = null, bool? differentOddEven = null )
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string szAttr = null;
			string attrName = null;

			if (alignWithMargins != null)
			{
				attrName = "alignWithMargins";
				szAttr = ST_OnOff.ToString(alignWithMargins.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);
			}

			if (differentFirst != null)
			{
				attrName = "differentFirst";
				szAttr = ST_OnOff.ToString(differentFirst.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);
			}

			if (differentOddEven != null)
			{
				attrName = "differentOddEven";
				szAttr = ST_OnOff.ToString(differentOddEven.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);
			}
		}

		#endregion

		#region ISupportSetProperty Members

			/// <summary>
			/// Takes the text of each header or footer child element; ids not listed are ignored,
			/// and a value that is not a string is stored as null.
			/// </summary>
			public void SetProperty(ElementPropertyIds propId, object value)
			{
				switch (propId)
				{
					case ElementPropertyIds.EvenFooter:
					{
						this.EvenFooter = value as string;
						break;
					}
					case ElementPropertyIds.EvenHeader:
					{
						this.EvenHeader = value as string;
						break;
					}
					case ElementPropertyIds.FirstFooter:
					{
						this.FirstFooter = value as string;
						break;
					}
					case ElementPropertyIds.FirstHeader:
					{
						this.FirstHeader = value as string;
						break;
					}
					case ElementPropertyIds.OddFooter:
					{
						this.OddFooter = value as string;
						break;
					}
					case ElementPropertyIds.OddHeader:
					{
						this.OddHeader = value as string;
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
