/*
 * Holds one font collection: the Latin, Ea and Cs text fonts, a list of CT_SupplementalFont
 * entries and an extension list. SetProperty is the only way this code fills it. The single-font
 * ids replace their slot, while the Font id appends to the list.
 */
using System.Xml.Serialization;
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>CT_FontCollection</summary>
    internal class CT_FontCollection : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
		#region Construction

		/// <summary>
		/// ctor.
		/// </summary>
		public CT_FontCollection()
		{
		}
		#endregion Construction

		#region Private Vars

		/// <summary>
		/// Latin, Ea and Cs are independent slots; each is set by its own property id and is null
		/// until then.
		/// </summary>
		private Infragistics.Documents.OfficeOpenXml.Core.CT_TextFont latinField;

        private Infragistics.Documents.OfficeOpenXml.Core.CT_TextFont eaField;

        private Infragistics.Documents.OfficeOpenXml.Core.CT_TextFont csField;

        /// <summary>
        /// The constructor does not create this list; it is null until assigned through Font.
        /// </summary>
        private System.Collections.Generic.List<CT_SupplementalFont> fontField;

		private CT_OfficeArtExtensionList extLstField;

		#endregion //Private Vars	
	
		#region Public Properties

        /// <summary>
        /// the Latin property
        /// </summary>
        public Infragistics.Documents.OfficeOpenXml.Core.CT_TextFont Latin 
		{
			get { return this.latinField; }
			set { this.latinField = value; }
		}

        /// <summary>
        /// the Ea property
        /// </summary>
        public Infragistics.Documents.OfficeOpenXml.Core.CT_TextFont Ea 
		{
			get { return this.eaField; }
			set { this.eaField = value; }
		}

        /// <summary>
        /// the Cs property
        /// </summary>
        public Infragistics.Documents.OfficeOpenXml.Core.CT_TextFont Cs 
		{
			get { return this.csField; }
			set { this.csField = value; }
		}

        /// <summary>
        /// the Font property 
        /// </summary>
        public System.Collections.Generic.List<CT_SupplementalFont> Font 
		{
			get { return this.fontField; }
			set { this.fontField = value; }
		}

        /// <summary>
        /// the Ext List property 
        /// </summary>
        public CT_OfficeArtExtensionList ExtLst 
		{
			get { return this.extLstField; }
			set { this.extLstField = value; }
		}

		#endregion //Public Properties

		#region ISupportSetProperty Members

        /// <summary>
        /// Dispatches a parsed child by id. The as casts turn a wrongly typed value into null, so a
        /// Latin call carrying a CT_SupplementalFont stores null in Latin.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Cs:
                    this.Cs = value as Infragistics.Documents.OfficeOpenXml.Core.CT_TextFont;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Ea:
                    this.Ea = value as Infragistics.Documents.OfficeOpenXml.Core.CT_TextFont;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    break;
                // Appends instead of replacing, so several font children accumulate in order; for
                // example, two calls give Font.Count of 2. Font must be assigned beforehand
                // because this case creates no list.
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Font:
                    this.Font.Add(value as CT_SupplementalFont);
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Latin:
                    this.Latin = value as Infragistics.Documents.OfficeOpenXml.Core.CT_TextFont;
                    break;
                // Any other id is ignored without error.
                default:
                    break;
            }
        }

		#endregion

		/// <summary>
		/// returns a nlog-friendly string representation of this class instance
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			System.Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}
	}

} 
