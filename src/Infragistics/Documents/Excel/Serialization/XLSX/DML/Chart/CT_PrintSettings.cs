/*
 * Groups a chart's print settings: header and footer, page margins, page setup, and a relationship
 * reference for legacy header and footer drawings. SetProperty stores each parsed child in the
 * property matching its ElementPropertyIds value, replacing any earlier one, and other ids are
 * ignored. The XML of these children is handled by their own types, for example
 * CT_HeaderFooter_Chart.Read and Write for the header and footer flags.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_PrintSettings

	// CT_PrintSettings
	internal class CT_PrintSettings : ISupportSetProperty
	{
		#region — Contructor —

		// Default construtor
		public CT_PrintSettings()
		{

		}

		#endregion	// Constructor

		#region — Public Properties —

		/// <summary>
		/// Header and Footer Settings
		/// </summary>
		public CT_HeaderFooter_Chart HeaderFooter
		{
			// CT_HeaderFooter_Chart.Read reports alignWithMargins as true and the other two flags
			// as false when their attributes are absent.
			get
			{
				return this.headerFooterField;
			}
			set
			{
				this.headerFooterField = value;
			}
		}

		/// <summary>
		/// Page Margins
		/// </summary>
		public CT_PageMargins_Chart PageMargins
		{
			get
			{
				return this.pageMarginsField;
			}
			set
			{
				this.pageMarginsField = value;
			}
		}

		/// <summary>
		/// Print Setup
		/// </summary>
		public CT_PageSetup_Chart PageSetup
		{
			get
			{
				return this.pageSetupField;
			}
			set
			{
				this.pageSetupField = value;
			}
		}

		/// <summary>
		/// Legacy Header and Footers Drawing Items
		/// </summary>
		public CT_RelId LegacyDrawingHF
		{
			get
			{
				return this.legacyDrawingHFField;
			}
			set
			{
				this.legacyDrawingHFField = value;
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
				case ElementPropertyIds.HeaderFooter:
					// A value that is not of the expected type stores null in the property because
					// of the `as` cast; the same holds for the three cases below.
					this.HeaderFooter = value as CT_HeaderFooter_Chart;
					break;

				case ElementPropertyIds.PageMargins:
					this.PageMargins = value as CT_PageMargins_Chart;
					break;

				case ElementPropertyIds.PageSetup:
					this.PageSetup = value as CT_PageSetup_Chart;
					break;

				case ElementPropertyIds.LegacyDrawingHF:
					// Stores only the CT_RelId reference object as given.
					this.LegacyDrawingHF = value as CT_RelId;
					break;
			}
		} 

		#endregion

		#region — Private Properties —

		#region HeaderFooter

		private CT_HeaderFooter_Chart headerFooterField;

		#endregion	// HeaderFooter
		
		#region PageMargins

		private CT_PageMargins_Chart pageMarginsField;

		#endregion	// PageMargins

		#region PageSetup

		private CT_PageSetup_Chart pageSetupField;

		#endregion	// PageSetup

		#region LegacyDrawingHF

		private CT_RelId legacyDrawingHFField;

		#endregion	// LegacyDrawingHF

		#endregion	// Private Properties
	}

	#endregion	// CT_PrintSettings
}
