/*
 * Models a chart legend: its position, per-entry overrides, layout, overlay flag, shape and text
 * properties, and extensions. During loading, each parsed child arrives through SetProperty tagged
 * with an ElementPropertyIds value and is stored in the matching property. Single-valued children
 * replace whatever was there, while legend entries build up in a list. No XML is read or written
 * here, and stored values are not checked.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_Legend

	/// <summary>
	/// Legend
	/// </summary>
	internal class CT_Legend : ISupportSetProperty
	{
		#region — Contructor —

		// Default constructor
		public CT_Legend()
		{

		}

		#endregion

		#region — Public Properties —

		/// <summary>
		/// Legend Position
		/// </summary>
		public CT_LegendPos LegendPos
		{
			get
			{
				return this.legendPosField;
			}
			set
			{
				this.legendPosField = value;
			}
		}

		/// <summary>
		/// Legend Entries
		/// </summary>
		public List<CT_LegendEntry> LegendEntry
		{
			get
			{
				return this.legendEntryField;
			}
			set
			{
				this.legendEntryField = value;
			}
		}

		/// <summary>
		/// Manual Layout
		/// </summary>
		public CT_Layout Layout
		{
			get
			{
				return this.layoutField;
			}
			set
			{
				this.layoutField = value;
			}
		}

		/// <summary>
		/// Overlay Legend Value
		/// </summary>
		public CT_Boolean Overlay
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

		/// <summary>
		/// Shape Properties
		/// </summary>
		public CT_ShapeProperties_DML SpPr
		{
			get
			{
				return this.spPrField;
			}
			set
			{
				this.spPrField = value;
			}
		}

		/// <summary>
		/// Text Properties
		/// </summary>
		public CT_TextBody_DML TxPr
		{
			get
			{
				return this.txPrField;
			}
			set
			{
				this.txPrField = value;
			}
		}

		/// <summary>
		/// Extension List
		/// </summary>
		public List<CT_Extension> ExtLst
		{
			get
			{
				return this.extLstField;
			}
			set
			{
				this.extLstField = value;
			}
		}

		#endregion	// Public Properties

		#region — ToString() —

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		public override string ToString()
		{
			Type thisType = this.GetType();
			return thisType != null ? thisType.Name : base.ToString();
		}

		#endregion // ToString()

		#region — ISupportSetProperty —

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				// Ids not listed in this switch are ignored without error, and each `as` cast
				// stores null for a value of the wrong type.
				case ElementPropertyIds.LegendPos:
					this.LegendPos = value as CT_LegendPos;
					break;

				case ElementPropertyIds.LegendEntry:
					// Entries are appended, so the list keeps document order with one item per
					// entry child; this class never creates the list, so it has to be assigned
					// beforehand. A value that is not a CT_LegendEntry adds a null item.
					this.LegendEntry.Add(value as CT_LegendEntry);
					break;

				case ElementPropertyIds.Layout:
					this.Layout = value as CT_Layout;
					break;

				case ElementPropertyIds.Overlay:
					// Overlay is kept as a CT_Boolean object rather than a bool, so it stays null
					// until an overlay child is set.
					this.Overlay = value as CT_Boolean;
					break;

				case ElementPropertyIds.SpPr:
					this.SpPr = value as CT_ShapeProperties_DML;
					break;

				case ElementPropertyIds.TxPr:
					this.TxPr = value as CT_TextBody_DML;
					break;

				case ElementPropertyIds.ExtLst:
					// A later extension list replaces the earlier one.
					this.ExtLst = value as CT_ExtensionList;
					break;
			}
		} 

		#endregion

		#region — Private Properties —

		#region LegendPos

		private CT_LegendPos legendPosField;

		#endregion	// LegendPos

		#region LegendEntry

		/// <summary>
		/// Stays null until a list is assigned through LegendEntry.
		/// </summary>
		private List<CT_LegendEntry> legendEntryField;

		#endregion	// LegendEntry

		#region Layout

		private CT_Layout layoutField;

		#endregion	// Layout

		#region Overlay

		private CT_Boolean overlayField;

		#endregion	// Overlay

		#region SpPr

		private CT_ShapeProperties_DML spPrField;

		#endregion // SpPr

		#region TxPr

		private CT_TextBody_DML txPrField;

		#endregion	// TxPr

		#region ExtLst

		private List<CT_Extension> extLstField;

		#endregion	// ExtLst

		#endregion // Private Properties
	}

	#endregion	// CT_Legend
}
