namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using System.Linq;
	using Infragistics.Documents.Excel.Serialization;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
	using System.Collections.Generic;

	/// <summary>
	/// Holds the tab stops of a paragraph in the order they appear.
	/// </summary>
	internal class CT_TextTabStopList : ISupportSetProperty
	{
		/// <summary>
		/// Not created by the constructor; it stays null until Tab is assigned or the list
		/// conversion is used.
		/// </summary>
		private System.Collections.Generic.List<CT_TextTabStop> tabField;

		/// <summary>
		/// Initializes a new instance of the <see cref="CT_TextTabStopList"/> class
		/// </summary>
		public CT_TextTabStopList()
		{
		}

		/// <summary>
		/// Gets/sets the tab element
		/// </summary>
		public System.Collections.Generic.List<CT_TextTabStop> Tab
		{
			get 
			{
				return this.tabField;
			}
			set
			{
				this.tabField = value;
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
                // Adds to the existing list; if Tab was never assigned this throws a
                // NullReferenceException. A value of the wrong type is added as null.
                case ElementPropertyIds.Tab:
                    this.Tab.Add(value as CT_TextTabStop);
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
		/// <summary>
        /// Extracts the value of the type from the instalce
        /// </summary>
        /// <param name="instance">the element class instance</param>
        /// <returns>the value</returns>
        public static implicit operator System.Collections.Generic.List<CT_TextTabStop>(CT_TextTabStopList instance)
        {
            // A null wrapper converts to a null list instead of throwing.
            if (null == instance)
                return null;
            return instance.Tab;
        }
        /// <summary>
        /// Creates an instance of the type from the specified value
        /// </summary>
        /// <param name="value">the value of the instance</param>
        public static implicit operator CT_TextTabStopList(System.Collections.Generic.List<CT_TextTabStop> value)
        {
            CT_TextTabStopList instance = new CT_TextTabStopList();
            // The list given is stored as is, so changes made through either reference show up in
            // both.
            instance.tabField = value;
            return instance;
        }
	}
}
