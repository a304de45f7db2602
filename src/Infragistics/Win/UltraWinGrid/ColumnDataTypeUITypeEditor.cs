using System;
using System.ComponentModel ;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Custom DataTypeUITypeEditor which doesn't allow setting of the 
	/// drop down values for columns that are bound to a data source.
	/// </summary>
	[System.Security.Permissions.PermissionSet (System.Security.Permissions.SecurityAction.LinkDemand, Name="FullTrust")]
	[System.Security.Permissions.PermissionSet (System.Security.Permissions.SecurityAction.InheritanceDemand, Name="FullTrust")]
	public class ColumnDataTypeUITypeEditor : Infragistics.Win.Design.DataTypeUITypeEditor
	{
		/// <summary>
		/// Override of UITypeEditor.EditValue.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value) 
		{
			UltraGridColumn column = context.Instance as UltraGridColumn;
			
			// Non-column instances are returned unchanged.
			if ( null == column )
				return value;

			// Bound columns take their data type from the data source, so editing it throws.
			if ( column.IsBound )
				throw new NotSupportedException( Shared.SR.GetString("LE_NotSupportedException_102") );
			
			return base.EditValue( context, provider, value );
		}
	}
}
