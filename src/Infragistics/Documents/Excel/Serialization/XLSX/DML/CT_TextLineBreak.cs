namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// A line break that can carry its own character properties.
	/// </summary>
	internal class CT_TextLineBreak : ISupportSetProperty
	{
		private CT_TextCharacterProperties_DML rPrField;

		/// <summary>
		/// Initializes a new instance of the <see cref="CT_TextLineBreak"/> class
		/// </summary>
		public CT_TextLineBreak()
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
                case ElementPropertyIds.RPr:
                    // A value of any other type becomes null through the as cast.
                    this.RPr = value as CT_TextCharacterProperties_DML;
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
