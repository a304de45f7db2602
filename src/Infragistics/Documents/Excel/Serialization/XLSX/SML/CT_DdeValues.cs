/*
 * Holds a block of DDE values with optional row and column counts and the list of CT_DdeValue
 * entries inside it. Read takes rows and cols from the current element's attributes, SetProperty
 * appends each child value in arrival order, and Write opens the element with the counts. Read and
 * Write are static and pass values through parameters, so the caller copies them to and from Rows,
 * Cols and Value.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	internal class CT_DdeValues : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
		#region Constants

		/// <summary>
		/// Read does not apply DefaultCols or DefaultRows; absent attributes come back as null.
		/// </summary>
		internal const uint DefaultCols = 1;

		internal const uint DefaultRows = 1;

		#endregion Constants

		public CT_DdeValues()
		{
			// The list is created here and its setter is private, so Value is never null and
			// SetProperty can add to it directly.
			this.Value = new List<CT_DdeValue>();
		}

		public List<CT_DdeValue> Value
		{
			get;
			private set;
		}
		public uint? Rows { get; set; }
		public uint? Cols { get; set; }
		#region Read

		/// <summary>
		/// Both outputs start null and are set only for attributes named rows or cols; other names
		/// are skipped.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager
			, out uint? rows, out uint? cols )
		{
			rows = null;
			cols = null;

			foreach (var item in partManager.XmlReadManager.CurrentElementAttributes)
			{
                var attributeName = item.AttributeName;
                var strictAttName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (strictAttName)
				{

					// 1.) uint ST_UnsignedInt (Minimum Rows) [Default: 1]
					case "rows":
						// uint.Parse with the invariant culture throws on text such as -1 or
						// 4294967296 instead of falling back to the default of 1.
						rows = uint.Parse(item.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;

					// 2.) uint ST_UnsignedInt (Minimum Columns) [Default: 1]
					case "cols":
						cols = uint.Parse(item.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}   // switch (strictAttName)
			}   // foreach (var item in partManager.XmlReadManager.CurrentElementAttributes)
		}

		#endregion Read

		#region Write

		#region Write Methods

		/// <summary>
		/// cols precedes rows here, the reverse of Read's out order, so callers should pass them by
		/// name. Each is written only when non-null, cols first, and the element is left open.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, uint? cols = default(uint?), uint? rows = null)
		{
			// starting element
			partManager.XmlWriteManager.WriteStartElement(elementName, null);

			// attributes
			string valueStr = null;
			string attName = null;

			// 1.) uint? (Minimum Column) 
			if (cols != null)
			{
				attName = "cols";
				valueStr = cols.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attName, valueStr);
			}

			// 2.) uint? (Minimum Row)
			if (rows != null)
			{
				attName = "rows";
				valueStr = rows.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attName, valueStr);
			}
		}

		#endregion Write Methods

		#endregion Write

		#region ISupportSetProperty Memebers

		public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Value:
					// A value that is not a CT_DdeValue is added as a null entry.
					this.Value.Add(value as CT_DdeValue);
					break;

			}

		}

		#endregion ISupportSetProperty Memebers

		#region ToString

		public override string ToString()
		{
			Type type = this.GetType();
			if (type == null)
				return base.ToString();

			return type.Name;
		}

		#endregion ToString
	}
}
