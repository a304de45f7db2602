/*
 * Holds the color scale of a conditional formatting rule as two lists, Cfvo and Color, which
 * SetProperty fills one child at a time. No attributes are read or written here.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	using System;
	using System.Collections.Generic;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Infragistics.Documents.Excel.Serialization.XLSX.SML;
	using Infragistics.Documents.Excel.Serialization.Excel2007;    
	using Infragistics.Documents.OfficeOpenXml.Excel;

    [CLSCompliant( false )]
	internal class CT_ColorScale : ISupportSetProperty
	{


		/// <summary>
		/// Both lists exist from construction, so SetProperty can append without a null check.
		/// </summary>
		public CT_ColorScale()
		{
			this.Cfvo = new List<CT_Cfvo>();
			this.Color = new List<ColorInfo>();
		}


		public System.Collections.Generic.List<CT_Cfvo> Cfvo
        { get; private set; }

		public System.Collections.Generic.List<ColorInfo> Color
		{ get; private set; }


        #region ISupportSetProperty Members

        /// <summary>
        /// Each Cfvo or Color child is appended in arrival order, so three cfvo children give a
        /// Cfvo.Count of 3. A value of the wrong type appends null, and other ids are ignored.
        /// </summary>
        public void SetProperty( ElementPropertyIds propId, object value )
        {
            switch ( propId )
            {
                case ElementPropertyIds.Cfvo:
                    this.Cfvo.Add( value as CT_Cfvo );
                    break;
                case ElementPropertyIds.Color:
                    this.Color.Add( value as ColorInfo );
                    break;
            }
        }

        #endregion //ISupportSetProperty Members


        [global::System.Runtime.ConstrainedExecution.ReliabilityContractAttribute(
          global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, 
          global::System.Runtime.ConstrainedExecution.Cer.None)]
        public override string ToString()
        {
            // Returns the runtime type name, such as CT_ColorScale.
            global::System.Type type = this.GetType();
            if (type != null)
                return type.Name;

            return base.ToString();
        }
    }
}
