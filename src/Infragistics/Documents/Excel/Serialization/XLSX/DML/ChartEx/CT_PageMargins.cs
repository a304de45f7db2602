/*
 * Reads and writes a chart page-margins element whose six attributes (l, r, t, b, header and
 * footer) are doubles. Read copies the values from the current element's attributes into out
 * parameters, and Write opens an element with the cx prefix and emits all six attributes; the
 * class itself only holds the values between those two steps.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	using System;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
	using System.Globalization;
	
	/// <summary>
	/// Defines the PageMargins Class.
	/// </summary>
	/// <remarks>
	/// <para>This is a complex type.</para>
	/// </remarks>
	internal class CT_PageMargins
	{
		#region Private Members

		/// <summary>
		/// These are plain doubles with no null state, so after Read a missing attribute and an
		/// explicit 0 both leave 0.0.
		/// </summary>
		private double lField;

		private double rField;

		private double tField;

		private double bField;

		private double headerField;

		private double footerField;


		#endregion

		#region Public Properties

		/// <summary>
		/// Gets/Sets the value of the l property.
		/// </summary>
		public double L
		{
			get
			{
				return this.lField;
			}
			set
			{
				this.lField = value;
			}
		}

		/// <summary>
		/// Gets/Sets the value of the r property.
		/// </summary>
		public double R
		{
			get
			{
				return this.rField;
			}
			set
			{
				this.rField = value;
			}
		}

		/// <summary>
		/// Gets/Sets the value of the t property.
		/// </summary>
		public double T
		{
			get
			{
				return this.tField;
			}
			set
			{
				this.tField = value;
			}
		}

		/// <summary>
		/// Gets/Sets the value of the b property.
		/// </summary>
		public double B
		{
			get
			{
				return this.bField;
			}
			set
			{
				this.bField = value;
			}
		}

		/// <summary>
		/// Gets/Sets the value of the header property.
		/// </summary>
		public double Header
		{
			get
			{
				return this.headerField;
			}
			set
			{
				this.headerField = value;
			}
		}

		/// <summary>
		/// Gets/Sets the value of the footer property.
		/// </summary>
		public double Footer
		{
			get
			{
				return this.footerField;
			}
			set
			{
				this.footerField = value;
			}
		}


		#endregion

		#region Read/Write

		/// <summary>
		/// Scans the attributes of the element the read manager is currently positioned on, so the
		/// caller must position it first. Each recognized name overwrites its out value, so a
		/// repeated attribute keeps the last one, and unknown names are skipped.
		/// </summary>
		internal static void Read(
			XmlPartManagerBase partManager
			, out double l
			, out double r
			, out double t
			, out double b
			, out double header
			, out double footer
			)
		{
			l = 0.0;
			r = 0.0;
			t = 0.0;
			b = 0.0;
			header = 0.0;
			footer = 0.0;

			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string strictAttrName = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (strictAttrName)
				{
					case "l":
					{
						// The invariant culture makes "0.75" parse as 0.75 whatever the thread
						// culture is. Text that is not a number makes double.Parse throw, which
						// ends the whole read.
						l = double.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					}
					case "r":
					{
						r = double.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					}
					case "t":
					{
						t = double.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					}
					case "b":
					{
						b = double.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					}
					case "header":
					{
						header = double.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					}
					case "footer":
					{
						footer = double.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Opens the element without closing it, so the caller must write any children and the end
		/// tag. All six attributes are written unconditionally, in alphabetical order by name.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, double b, double footer, double header, double l, double r, double t )
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string szAttr = null;
			string attrName = null;

			attrName = "b";
			// The round-trip "R" format keeps every bit of the double, so 0.1 + 0.2 is written as
			// 0.30000000000000004 and reads back as the identical value.
			szAttr = b.ToString("R", CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);

			attrName = "footer";
			szAttr = footer.ToString("R", CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);

			attrName = "header";
			szAttr = header.ToString("R", CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);

			attrName = "l";
			szAttr = l.ToString("R", CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);

			attrName = "r";
			szAttr = r.ToString("R", CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);

			attrName = "t";
			szAttr = t.ToString("R", CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName, szAttr);
		}

		#endregion

		#region Overrides/Operators

		/// <summary>
		/// Returns the string representation of this type.
		/// </summary>
		/// <returns>The string represenatoion</returns>
		public override string ToString()
		{
			// Reports the runtime type name, so a subclass prints its own name.
			Type type = this.GetType();
			if (type != null)
				return type.Name;
			else
				return base.ToString();
		}


		#endregion

	}
}
