namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// Holds a picture bullet; its blip is filled through SetProperty while the element tree is
	/// read.
	/// </summary>
	internal class CT_TextBlipBullet : ISupportSetProperty
	{
		private CT_Blip_DML blipField;

		/// <summary>
		/// Initializes a new instance of the <see cref="CT_TextBlipBullet"/> class
		/// </summary>
		public CT_TextBlipBullet()
		{
		}

		/// <summary>
		/// Gets/sets the blip element
		/// </summary>
		public CT_Blip_DML Blip
		{
			get 
			{
				return this.blipField;
			}
			set
			{
				this.blipField = value;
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
            // Property ids other than Blip are ignored without an error.
            switch (propId)
            {
                case ElementPropertyIds.Blip:
                    // A value of any other type becomes null through the as cast instead of
                    // raising an error.
                    this.Blip = value as CT_Blip_DML;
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
