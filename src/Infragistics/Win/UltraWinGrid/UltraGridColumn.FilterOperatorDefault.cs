using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		#region FilterOperatorDefaultValue

		/// <summary>
		/// The operator the column's filter cell starts with.
		/// </summary>
		public FilterOperatorDefaultValue FilterOperatorDefaultValue
		{
			get { return this.filterOperatorDefaultValue; }
			set
			{
				if ( this.filterOperatorDefaultValue != value )
				{
					GridUtils.ValidateEnum( "FilterOperatorDefaultValue", typeof( FilterOperatorDefaultValue ), value );

					this.filterOperatorDefaultValue = value;
					this.NotifyPropChange( PropertyIds.FilterOperatorDefaultValue );
				}
			}
		}

		/// <summary>
		/// The column's FilterOperatorDefaultValue; by default the filter cell starts with Equals.
		/// </summary>
		internal FilterOperatorDefaultValue FilterOperatorDefaultValueResolved
		{
			get
			{
				return FilterOperatorDefaultValue.Default == this.filterOperatorDefaultValue
					? FilterOperatorDefaultValue.Equals
					: this.filterOperatorDefaultValue;
			}
		}

		#endregion // FilterOperatorDefaultValue
	}
}
