using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The ids of the properties whose changes BindableValueListPropertyID reports in its PropChangeInfo.
	/// </summary>
	public enum BindableValueListPropertyID
	{
		BindingContext,
		BindingContextControl,
		DataMember,
		DataSource,
		DisplayMember,
		ValueMember
	}
}
