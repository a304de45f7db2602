namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// A plain run of text with optional character properties.
	/// </summary>
	internal class CT_RegularTextRun_DML : ISupportSetProperty
	{
		private CT_TextCharacterProperties_DML rPrField;
		private string tField;

		/// <summary>
		/// Initializes a new instance of the <see cref="CT_RegularTextRun_DML"/> class
		/// </summary>
		public CT_RegularTextRun_DML()
		{
		}

		/// <summary>
		/// Gets/sets the rPr element
		/// </summary>
		public CT_TextCharacterProperties_DML RPr
		{
			get 
			{
				return this.rPrField;
			}
			set
			{
				this.rPrField = value;
			}
		}
		/// <summary>
		/// Gets/sets the t element
		/// </summary>
		public string T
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
        #region ISupportSetProperty Members

        /// <summary>
        /// Sets a property of the instance
        /// </summary>
        /// <param name="propId">the element property id</param>
        /// <param name="value">the property value</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // Any id other than RPr or T is ignored without an error.
                case ElementPropertyIds.RPr:
                    this.RPr = value as CT_TextCharacterProperties_DML;
                    break;
                case ElementPropertyIds.T:
                    // A value that is not a string sets T to null through the as cast.
                    this.T = value as string;
                    break;
            }
        }
        #endregion //ISupportSetProperty Members


                /// <summary>
        /// Returns the name of the type
        /// </summary>
        public override string ToString()
        {
            Type type = this.GetType();
            if (null != type)
                return type.Name;
            else
                return base.ToString();
        }
	}
}
