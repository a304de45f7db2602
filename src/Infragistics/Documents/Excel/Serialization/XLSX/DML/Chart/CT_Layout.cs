/*
 * Holds a chart item's layout: an optional manual layout and an extension list. A loader fills it
 * through SetProperty as each child element is parsed; the class reads and writes no XML of its
 * own.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_Layout

	/// <summary>
	/// A manually layed out item.
	/// </summary>
	internal class CT_Layout : ISupportSetProperty
	{

		#region — Contructor —

		// Default construtor
		public CT_Layout()
		{

		}

		#endregion

		#region — Public Properties —

		/// <summary>
		/// Manual Layout
		/// </summary>
		public CT_ManualLayout ManualLayout
		{
			get
			{
				return this.manualLayoutField;
			}
			set
			{
				this.manualLayoutField = value;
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

		#region — Private Properties —

		#region ManualLayout

		private CT_ManualLayout manualLayoutField;

		#endregion	// ManualLayout

		#region ExtLst

		private List<CT_Extension> extLstField;

		#endregion	// ExtLst

		#endregion // Private Properties

		#region ISupportSetProperty

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				// Ids other than these two fall through with no effect, and a value of the wrong
				// type stores null because of the `as` casts.
				case ElementPropertyIds.ManualLayout:
					this.ManualLayout = value as CT_ManualLayout;
					break;

				case ElementPropertyIds.ExtLst:
					// The extension list arrives as a CT_ExtensionList and replaces any list
					// stored earlier rather than merging with it.
					this.ExtLst = value as CT_ExtensionList;
					break;
			}
		}

		#endregion // ISupportSetProperty
	} 

	#endregion	// CT_Layout
}
