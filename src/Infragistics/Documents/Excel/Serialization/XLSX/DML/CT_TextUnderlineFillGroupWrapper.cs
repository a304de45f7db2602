namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	/// <summary>
	/// Wraps a group of fill properties for an underline fill; the fill values live in Group, not
	/// in Item.
	/// </summary>
	internal class CT_TextUnderlineFillGroupWrapper : ISupportSetProperty
	{
		private object itemField;
				
		/// <summary>
		/// Gets/sets the group element
		/// </summary>
		public object Item
		{
			get 
			{
				return this.itemField;
			}
			set
			{
				this.itemField = value;
			}
		}

		/// <summary>
		/// Created on first access, so Group is never null to its callers.
		/// </summary>
		EG_FillProperties _group;
		/// <summary>
		/// Gets the Group Group
		/// </summary>
		public EG_FillProperties Group
		{
			get
			{
				if (this._group == null)
				{
					// Because the getter creates it, even a read of Group allocates an empty
					// EG_FillProperties.
					this._group = new EG_FillProperties();
					
				}
				return this._group;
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
			// Only ids that the fill group reports as its own are passed on; any other id is
			// ignored without an error.
			if (this.Group.HasProperty(propId))
            {
				this.Group.SetProperty(propId, value);
				return;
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
