/*
 * Holds a counted collection of pivot areas. Read takes the count attribute from the current
 * element, SetProperty appends each CT_PivotArea child as the reader supplies it, and Write opens
 * the element with a count supplied by the caller. The count and the list are kept separately and
 * never reconciled in this class.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	internal class CT_PivotAreas : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
		#region Fields

		/// <summary>
		/// Stays null until SetProperty receives the first PivotArea, so an element with no
		/// children leaves it null.
		/// </summary>
		private List<CT_PivotArea> pivotAreaField;

		private uint countField;

		#endregion //Fields

		public CT_PivotAreas()
		{
		}

		public List<CT_PivotArea> PivotArea
		{
			get
			{
				return this.pivotAreaField;
			}
			set
			{
				this.pivotAreaField = value;
			}
		}

		public uint Count
		{
			get
			{
				return this.countField;
			}
			set
			{
				this.countField = value;
			}
		}
		#region Read

		internal static void Read(XmlPartManagerBase partManager
			, out uint count )
		{
			// count is 0 when the attribute is absent; Read never compares it with the number of
			// PivotArea entries.
			count = 0;

			foreach (var item in partManager.XmlReadManager.CurrentElementAttributes)
			{
                var attributeName = item.AttributeName;
                var strictAttName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (strictAttName)
				{
					// 1.) uint 
					case "count":
						count = uint.Parse(item.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}   // switch (strictAttName)
			}   // foreach (var item in partManager.XmlReadManager.CurrentElementAttributes)
		}

		#endregion Read

		#region Write

		#region Write Methods

		internal static void Write(XmlPartManagerBase partManager, string elementName, uint count )
		{
			// starting element
			partManager.XmlWriteManager.WriteStartElement(elementName, null);

			// attributes
			string valueStr = null;
			string attName = null;

			// 1.) uint 
			attName = "count";
			// count is written on every call, even 0, and comes from the caller rather than from
			// the size of PivotArea.
			valueStr = count.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attName, valueStr);
		}

		#endregion Write Methods

		#endregion Write

		#region ISupportSetProperty Memebers

		public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.PivotArea:
					// Creates the list on first use; a value that is not a CT_PivotArea is added
					// as a null entry.
					if (this.PivotArea == null)
						this.PivotArea = new List<CT_PivotArea>();
					this.PivotArea.Add(value as CT_PivotArea);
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
