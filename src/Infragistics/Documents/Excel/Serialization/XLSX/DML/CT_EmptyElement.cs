using System;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Inner content class for CT_EmptyElement.
	/// </summary>
	internal class CT_EmptyElement
	{
		
		
		
		
		
		/// <summary>
		/// Has no state; it stands for an element whose presence alone carries meaning.
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return type is null ? base.ToString() : type.Name;
		}
		

	  public CT_EmptyElement()
	  {
			
	  }

	}
}
