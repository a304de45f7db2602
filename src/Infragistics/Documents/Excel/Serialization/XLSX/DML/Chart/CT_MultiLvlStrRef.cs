/*
 * Represents a multi-level string reference used as a chart data source. It holds formula text in
 * F, cached multi-level string data and optional extensions. A reader fills it through
 * SetProperty; it has no read or write logic of its own.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// Class CT_MultiLvlStrRef
	/// </summary>
	internal class CT_MultiLvlStrRef : ISupportSetProperty
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public CT_MultiLvlStrRef()
        {
        }
		#endregion Constructors

		#region Public Properties

		#region F

		/// <summary>
		/// Formula text of the reference, kept as a plain string without parsing.
		/// </summary>
		private string fField;

		public string F
		{
			get
			{
				return this.fField;
			}
			set
			{
				this.fField = value;
			}
		}

		#endregion


		#region MultiLvlStrCache

		/// <summary>
		/// Cached multi-level string data read alongside the formula; it is not rebuilt from F
		/// here.
		/// </summary>
		private CT_MultiLvlStrData multiLvlStrCacheField;

		public CT_MultiLvlStrData MultiLvlStrCache
		{
			get
			{
				return this.multiLvlStrCacheField;
			}
			set
			{
				this.multiLvlStrCacheField = value;
			}
		}

		#endregion


		#region ExtLst

		private List<CT_Extension> extLstField;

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

		#endregion



		#endregion Public Properties
		#region ISupportSetProperty Members

		/// <summary>
		/// Sets the property.
		/// </summary>
		/// <param name="propId">The prop id.</param>
		/// <param name="value">The value.</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Each recognized id replaces its property with an as-cast, so a value of the wrong
			// type stores null. Any other id is ignored.
			switch (propId)
			{
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_ExtensionList;
					break;
				case ElementPropertyIds.F:
					this.F = value as string;
					break;
				case ElementPropertyIds.MultiLvlStrCache:
					this.MultiLvlStrCache = value as CT_MultiLvlStrData;
					break;

			}
		}
		
		#endregion

		#region Object Overrides

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			Type me = this.GetType();
			if (me == null) return base.ToString();
			return me.Name;
		}

		#endregion
	}
}
