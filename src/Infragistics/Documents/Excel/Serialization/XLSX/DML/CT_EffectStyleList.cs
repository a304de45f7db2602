using System.Xml.Serialization;
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>CT_EffectStyleList</summary>
    internal class CT_EffectStyleList : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
        #region Construction

		/// <summary>
		/// ctor.
		/// </summary>
		public CT_EffectStyleList()
		{
		}
		#endregion Construction

		#region Private Vars

		/// <summary>
		/// This field starts null and is only set through EffectStyle or the conversion from a
		/// list.
		/// </summary>
		private System.Collections.Generic.List<CT_EffectStyleItem> effectStyleField;

		#endregion //Private Vars	
	
		#region Public Properties

        /// <summary>
        /// the Effect Style property
        /// </summary>
        public System.Collections.Generic.List<CT_EffectStyleItem> EffectStyle 
		{
			get { return this.effectStyleField; }
			set { this.effectStyleField = value; }
		}

		#endregion //Public Properties

		#region ISupportSetProperty Members

        /// <summary>
        /// Each EffectStyle child is appended in document order. Repeats accumulate instead of
        /// replacing.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.EffectStyle:
                    // "as" adds a null entry for a value of the wrong type.
                    this.EffectStyle.Add(value as CT_EffectStyleItem);
                    break;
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
		#region conversion

		/// <summary>
		/// Converts from an instance of CT_EffectStyleList
		/// to a list of CT_EffectStyleItem
		/// </summary>
		public static implicit operator System.Collections.Generic.List<CT_EffectStyleItem>(CT_EffectStyleList instance)
		{
			// A null instance converts to null rather than throwing.
			if (instance == null)
				return null;

			// Returns the same list object, not a copy. Changes made through either side are
			// visible on both.
			return instance.EffectStyle;

		}

		/// <summary>
		/// Converts from a list of CT_EffectStyleItem
		/// to an instance of CT_EffectStyleList
		/// </summary>
        public static implicit operator CT_EffectStyleList(System.Collections.Generic.List<CT_EffectStyleItem> value)
		{
			// The list reference is stored directly, so the new instance shares it with the
			// caller. A null list gives an instance whose EffectStyle is null.
			CT_EffectStyleList newInstance = new CT_EffectStyleList();

			newInstance.effectStyleField = value;
			return newInstance;
		}

		#endregion	//conversion
	}

} 
